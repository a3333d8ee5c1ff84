/*
 * Builds the server side of the Shipments page: it draws a dynamic input form from a per-site,
 * per-workstation template, wires the scale and dimensioner buttons to client-side device scripts,
 * and emits keyboard shortcut JavaScript switched by application settings. AddControls fetches the
 * template and calls DrawForm, which creates the lookup buttons (loading the scale and dimmer as a
 * side effect), adds one labeled panel per template item, then numbers the fixed controls through
 * SetTabIndex. InitScale and InitDimmer read those scale and dimmer fields, so they only find a
 * device once the lookup button has been created. MakeBaseClass returns the shipment state kept in
 * Session["dsBase"], and the DoShipOnLookupVisible and HoldAfterShipVisible keys set while drawing
 * decide which toggles it carries over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.dsService;
using WeltaZo.Web.Core;
using WeltaZo.Web.Components;
using WeltaZo.Web.Management;
using WeltaZo.Web.Components.DomainControls;

using ds = WeltaZo.Plugins.dsBaseClass;
using ui = System.Web.UI.WebControls;
using sw = WeltaZo.Web.Core;
using WeltaZo.Web.Core.Engine.dsPeripherals;

namespace WeltaZo.Web
{
    public partial class Shipments : BasePage
    {
        /// <summary>
        /// Assembles one keydown handler, doHotKeys, from up to four optional blocks and registers
        /// it once under the key "DoHotKeys". Each block is included unless its Disable... setting
        /// holds a non-false value, so with no settings present all four shortcuts are active.
        /// </summary>
        private void SetHotKeys()
        {
            StringBuilder myJavaScript = new StringBuilder();
            // keyPressed lives outside the handler, so it persists for the life of the page and
            // lets the ship shortcuts fire once per page load.
            myJavaScript.AppendLine(@"var keyPressed = {}; 
                                function doHotKeys(e) {");

            if (ApplicationSettingIsNullOrEmptyOrFalse("DisableEnterKeyForLookup"))
            {
                // Enter (keyCode 13) pressed inside the OrderNumber box clicks ClientLookupButton
                // instead of submitting the form; Enter elsewhere falls through to the later
                // checks.
                string scripteor = @"
                       if (e.keyCode == 13) {
                           var element = e.srcElement || e.target;
                           if (element.id == 'OrderNumber') {
                               var btn = document.getElementById('ClientLookupButton');
                               if (btn) {
                                   btn.click();
                               }
                               return false;
                           }
                       }
                        ";

                myJavaScript.AppendLine(scripteor);
            }

            if (ApplicationSettingIsNullOrEmptyOrFalse("DisableAsteriskKeyForScale"))
            {
                // The keypad asterisk (keyCode 106) clicks both WeighButton and ReadDimsButton
                // when they exist, so one key reads weight and dimensions together.
                string scriptast = @"
                       if (e.keyCode == 106) {
                           var w = document.getElementById('WeighButton');
                           if (w) {
                               w.click();
                           }
                           var r = document.getElementById('ReadDimsButton');
                           if (r) {
                               r.click();
                           }
                           return false;
                       }
                        ";

                myJavaScript.AppendLine(scriptast);
            }

            if (ApplicationSettingIsNullOrEmptyOrFalse("DisablePlusKeyForShip"))
            {
                // The keypad plus (keyCode 107) clicks ShipButton only on its first press, because
                // the first press stores false and false == null is false in JavaScript; later
                // presses fall through to return true and behave normally.
                string scriptplus = @"
                        if (e.keyCode == 107 && keyPressed[e.keyCode] == null) {
                                keyPressed[e.keyCode] = false;
                               var b = document.getElementById('ShipButton');
                               if (b) {
                                   b.click();
                               }
                               return false;
                           }
                        ";

                myJavaScript.AppendLine(scriptplus);
            }

            if (ApplicationSettingIsNullOrEmptyOrFalse("DisableEqualsKeyForShip"))
            {
                // Same one-shot rule as the plus key, for the main keyboard equals key (keyCode
                // 187); the two keys are tracked separately in keyPressed.
                string scriptequal = @"
                        if (e.keyCode == 187 && keyPressed[e.keyCode] == null) {
                            keyPressed[e.keyCode] = false;
                           var b = document.getElementById('ShipButton');
                           if (b) {
                               b.click();
                           }
                           return false;
                       }
                        ";
                myJavaScript.AppendLine(scriptequal);
            }

            // Returning true lets every key not handled above keep its default behavior, while the
            // blocks that return false make jQuery cancel the default action and stop propagation.
            myJavaScript.AppendLine("return true;}");

            myJavaScript.AppendLine("$(document).keydown(doHotKeys);");

            if (myJavaScript.Length > 0)
                ClientScript.RegisterClientScriptBlock(typeof(Page), "DoHotKeys", myJavaScript.ToString(), true);
        }

        private void ReloadShippingNotes()
        {
            // A startup script runs after the form markup, so the ShippingNotesList element
            // already exists when LoadShippingNotes is called; the fixed key keeps it from being
            // registered twice in one request.
            Page.ClientScript.RegisterStartupScript(this.GetType(), "LoadShippingNotes", @"<script type='text/javascript'>LoadShippingNotes('ShippingNotesList');</script>");
        }

        /// <summary>
        /// Treats a missing or empty setting as false. Examples: null or "" gives true, "FALSE"
        /// gives true, "True" gives false, and any other text such as "yes" also gives false, which
        /// turns the related hotkey off.
        /// </summary>
        private static bool ApplicationSettingIsNullOrEmptyOrFalse(string setting)
        {
            var settingValue = SettingsHelper.GetApplicationSetting(setting);
            if (string.IsNullOrEmpty(settingValue))
                return true;
            return
                settingValue.Equals(bool.FalseString, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Chooses between three paths. A QR request (qr=1, a non-empty qrid parameter and a
        /// session qrid) or an active packing session reuses the object already in
        /// Session["dsBase"]; otherwise a fresh object is built from session values and stored
        /// back. When the session holds no object, the QR and packing paths fall through to the
        /// rebuild.
        /// </summary>
        private ds.dsBaseClass MakeBaseClass()
        {
            //we established in shipments this was QR
            if (Request.Params["qr"] != null && Request.Params["qr"] == "1" && Session["qrid"] != null && !String.IsNullOrEmpty(Request.Params["qrid"]))
            {
                dsBaseClass thisBaseClass = Session["dsBase"] as dsBaseClass;
                if (thisBaseClass != null)
                    return thisBaseClass;
            }
            // The cast assumes Session["IsPacking"] holds a bool whenever it is set.
            if ((Session["IsPacking"] != null) && (bool)Session["IsPacking"])
            {
                dsBaseClass ClassForPacking = Session["dsBase"] as dsBaseClass;
                if (ClassForPacking != null)
                {
                    ClassForPacking.CurrentPackage = 1; // Packing always starts a new inner package
                    return ClassForPacking;
                }
            }
            // Both flags default to false, so a first visit with no prior state leaves the toggles
            // off.
            bool bDoShipOnLookup = false;
            bool bHoldAfterShip = false;

            // The previous object is read only to copy the two user toggles; everything else in it
            // is discarded.
            var thisDSB = Session["dsBase"] as dsBaseClass;
            if (thisDSB != null)
            {
                bDoShipOnLookup = thisDSB.DoShipOnLookup;
                bHoldAfterShip = thisDSB.HoldAfterShip;
            }


            dsBaseClass NewDSB = new dsBaseClass
            {
                SiteName       = (Session["SiteName"] as string ?? string.Empty),
                WorkstationName   = (Session["WorkstationName"] as string ?? string.Empty),
                PeripheralName = (Session["PeripheralName"] as string ?? string.Empty),
                PeripheralPort = (Session["PeripheralPort"] as string ?? string.Empty),
                UserName       = (Session["UserName"] as string ?? string.Empty),
                UserGroup      = (Session["UserGroup"] as string ?? string.Empty)
            };

            // Rate shop groups are looked up by SiteName, so the site must be set in the
            // initializer first.
            NewDSB.RateShopGroupNames = SiteCarrierHelper.ListRateShopGroups(NewDSB.SiteName);

            // Without a SiteAddress in session the site address fields are left at their defaults.
            var SiteAddress = Session["SiteAddress"] as SiteAddress;
            if (SiteAddress != null)
            {
                NewDSB.SiteAddressLine1 = SiteAddress.AddressLine1;
                NewDSB.SiteAddressLine2 = SiteAddress.AddressLine2;
                NewDSB.SiteAddressLine3 = SiteAddress.AddressLine3;
                NewDSB.SiteAlias        = SiteAddress.CompanyName;
                NewDSB.SiteCity         = SiteAddress.City;
                NewDSB.SiteContact      = SiteAddress.ContactName;
                NewDSB.SiteCountryName  = SiteAddress.CountryName;
                NewDSB.SiteEmailAddress = SiteAddress.EmailAddress;
                NewDSB.SitePhoneNumber  = SiteAddress.PhoneNumber;
                NewDSB.SitePostalCode   = SiteAddress.PostalCode;
                NewDSB.SiteState        = SiteAddress.State;
                NewDSB.SiteTimezone     = SiteAddress.Timezone;
                NewDSB.SiteLocationID   = SiteAddress.LocationID;
                NewDSB.SiteLocationRef1 = SiteAddress.LocationRef1;
                NewDSB.SiteLocationRef2 = SiteAddress.LocationRef2;
            }

            // Make sure a bunch of vars are set --
            NewDSB.IsFirstPackage = true; // always start clean with this being the first package in the shipment!
            // The toggles are carried over only when DrawForm saw a control with that ID and set
            // the visible flag to "1"; otherwise the new object keeps its defaults.
            if ((Session["DoShipOnLookupVisible"] as string ?? "0" ) == "1")
            {
                NewDSB.DoShipOnLookup = bDoShipOnLookup;
            }

            if ((Session["HoldAfterShipVisible"] as string ?? "0") == "1")
            {
                NewDSB.HoldAfterShip = bHoldAfterShip;
            }

            // Replaces the session copy, so later requests see the clean first-package state.
            Session["dsBase"] = NewDSB;

            return NewDSB;
        }

        /// <summary>
        /// Must run after CreateLookupButton has filled scale. The button is hidden when no scale
        /// is configured; for named scales the client call depends on ConnectMode: USB passes
        /// vendor and product IDs, Serial2 passes full serial settings plus command prefix, command
        /// and suffix, and any other mode uses ReadMyScale.
        /// </summary>
        protected void InitScale()
        {
            if (scale == null || string.IsNullOrEmpty(scale.PeripheralName) || !scale.PeripheralAdded)
            {
                WeighButton.Visible = false;
                return;
            }

            // The "Generic Scale" name is checked case-insensitively and routes to GenericScale
            // with fixed extra arguments.
            if (!scale.PeripheralName.Equals("Generic Scale", StringComparison.InvariantCultureIgnoreCase))
            {
                if (scale.ConnectMode == "USB")
                {
                    string attr = string.Format(
                        "ReadUSBScale('{0}','{1}','{2}');return false;", 
                        scale.PeripheralName,
                        scale.VendorID,
                        scale.ProductID);

                    // Each onclick ends with return false so clicking reads the device on the
                    // client without posting back.
                    WeighButton.Attributes.Add("onclick", attr);
                }
                else if (scale.ConnectMode == "Serial2")
                {
                    string attr = string.Format(
                        "ReadSerialScale('{0}','{1}',{2},{3},'{4}',{5},'{6}','{7}','{8}','{9}');return false;",
                        scale.Port,
                        scale.PeripheralName,
                        scale.BitRate,
                        scale.DataBits,
                        scale.Parity,
                        scale.StopBits,
                        string.Empty,
                        scale.CmdPrefix,
                        scale.Cmd,
                        scale.CmdSuffix);

                    WeighButton.Attributes.Add("onclick", attr);
                }
                else
                {
                    WeighButton.Attributes.Add("onclick", "ReadMyScale('Y','" + scale.Port + "','" + scale.PeripheralName + "'," + scale.BitRate.ToString() + "," + scale.DataBits.ToString() + ",'" + scale.Parity + "'," + scale.StopBits.ToString() + " );return false;");
                }
            }
            else
            {
                WeighButton.Attributes.Add("onclick", "GenericScale('Y','" + scale.Port + "','" + scale.BitRate.ToString() + "','" + scale.DataBits.ToString() + "','" + scale.Parity + "','" + scale.StopBits.ToString() + "','W','" + false.ToString() + "','7','','','','','1','0' );return false;");
            }
            WeighButton.Visible = true;
        }

        /// <summary>
        /// OrderNumber is created at runtime by DrawForm inside Panel1, so it can only be found
        /// through Panel1 after the form has been drawn.
        /// </summary>
        protected void SetFocusToOrderNumber()
        {
            // I wish there was an easier way, but since the panel is loaded dynamically...
            System.Web.UI.Control ctrl = Panel1.FindControl("OrderNumber");
            if (ctrl != null)
            {
                ctrl.Focus();
                TextBox tb = ctrl as TextBox;
                // Selecting the text on focus lets a new order number overwrite the previous one.
                if (tb != null)
                    tb.Attributes.Add("onfocus", "this.select();");
            }
        }

        /// <summary>
        /// Mirrors InitScale: the button appears only for an added dimensioner with a name. "Data
        /// Trak Dimmer" uses GetDimensions; any other device name is passed to
        /// GetDimensionsByNamedDevice.
        /// </summary>
        protected void InitDimmer()
        {
            if (dimmer != null && !string.IsNullOrEmpty(dimmer.PeripheralName) && dimmer.PeripheralAdded)
            {
                if (dimmer.PeripheralName.Equals("Data Trak Dimmer", StringComparison.InvariantCultureIgnoreCase))
                {
                    ReadDimsButton.Attributes.Add("onclick", "GetDimensions('Y','" + dimmer.Port + "'," + dimmer.BitRate.ToString() + "," + dimmer.DataBits.ToString() + ",'" + dimmer.Parity + "'," + dimmer.StopBits.ToString() + ");return false;");
                }
                else
                {
                    // This sets up the GetDimensionsByNamedDevice for execution, passing the name of the device
                    ReadDimsButton.Attributes.Add("onclick", "GetDimensionsByNamedDevice('" + dimmer.PeripheralName + "','Y','" + dimmer.Port + "'," + dimmer.BitRate.ToString() + "," + dimmer.DataBits.ToString() + ",'" + dimmer.Parity + "'," + dimmer.StopBits.ToString() + ");return false;");
                }
                ReadDimsButton.Visible = true;
            }
            else
                ReadDimsButton.Visible = false;
        }

        /// <summary>
        /// On postback the dynamic panel content does not survive, so it is rebuilt here when the
        /// view state key is absent.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            if (ViewState["controsladded"] == null)
            {
                // dsBase is loaded before AddControls because DrawForm passes it to
                // PopulateCustomDDL for custom lists.
                dsBase = Session["dsBase"] as dsBaseClass;
                AddControls();
            }

            // The unlock script is queued only when the session value equals "True" exactly, as
            // produced by bool.TrueString.
            if ((Session["UnlockControls"] as string ?? string.Empty) == bool.TrueString)
                ClientScript.RegisterClientScriptBlock(typeof(Page), "UnlockControls", "$(document).ready(function() { UnlockControls(); });", true);

        } // End LoadViewState

        /// <summary>
        /// Reads the page template for the current site and workstation, with empty strings when
        /// the session lacks them.
        /// </summary>
        private void AddControls()
        {
            string SiteName = Session["SiteName"] as string ?? string.Empty;
            string WorkstationName = Session["WorkstationName"] as string ?? string.Empty;

            ShipmentPageTemplate template =
                ShipmentsPageSetupHelper.GetShipmentsPageTemplate(SiteName, WorkstationName);

            // The lock state is kept in session for later requests; the unlock button is offered
            // only when something on the form is read-only or locked.
            Session["LockedCarrierFields"] = template.LockCarrierFields;
            UnlockControlsButton.Visible = (template.HasReadOnly || template.LockCarrierFields);

            DrawForm(SiteName, template);
        } // End AddControls

        private void DrawForm(string siteName, ShipmentPageTemplate template)
        {
            // Locked carrier fields disable carrier, account and service selection; the "Lockable"
            // class marks the service list for the client-side unlock.
            if (template.LockCarrierFields)
            {
                ddlCarrier.Enabled = false;
                ddlAccount.Enabled = false;
                ServiceList1.Enabled = false;
                ServiceList1.CssClass = "Lockable";
            }

            // TabCount numbers controls in visual order. Example: LookupButton takes 1, three
            // template items take 2, 3 and 4, and SetTabIndex then starts at 5.
            short TabCount = 1;

            // Always add the lookup button
            Button LookupButton = CreateLookupButton();
            LookupButton.TabIndex = TabCount++;

            // Also add the client lookup button
            Button ClientLookupButton = CreateClientLookupButton();
            // When the client lookup button exists it takes the same tab slot and the server
            // LookupButton is hidden by style, yet still rendered with its Click handler.
            if (ClientLookupButton != null)
            {
                ClientLookupButton.TabIndex = LookupButton.TabIndex;
                LookupButton.Attributes.Add("style", "display:none;");
            }

            bool bUnlocked = false;
            var unlockedObj = Session["unlocked"];
            if (unlockedObj != null)
                 bUnlocked = (bool)unlockedObj;

            // Items are drawn in ascending Position order, each in its own panel with a label and
            // its control.
            foreach (ShipmentPageInputItem item in template.inputItems.OrderBy(x => x.Position))
            {
                // An unlocked session clears Readonly on every item before its control is created.
                if (bUnlocked)
                    item.Readonly = false;

                Panel panel = new Panel();

                IDomainControl domainControl = DomainControlFactory.Create(item);

                // The template name is HTML-encoded before it is shown as label text.
                Label label = new Label { Text = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(item.Name, false) };
                label.Font.Bold = item.Bold;
                panel.Controls.Add(label);

                WebControl webControl = domainControl.GetControl();
                webControl.TabIndex = TabCount++;

                if (webControl is DropDownList)
                {
                    DropDownList webDropDownListControl = webControl as DropDownList;
                    // The country list defaults to "UNITED STATES"; with AutoPostBack off its
                    // change handler runs on the next postback rather than immediately.
                    if (webControl.ID == "ShipToCountry")
                    {
                        webDropDownListControl.SelectedValue = "UNITED STATES";
                        webDropDownListControl.AutoPostBack = false;
                        webDropDownListControl.SelectedIndexChanged += ddlCountry_SelectedIndexChanged;
                    }
                    else if (webControl.ID == "CustomerPreference")
                    {
                        webDropDownListControl.AutoPostBack = false;
                        webDropDownListControl.Items.AddRange(ListOfCustomerPreference.ToListItems(siteName));
                        // The "--Select--" item with an empty value is inserted at index 0 after
                        // the site preferences, so it appears first.
                        webDropDownListControl.Items.Insert(0, new ListItem("--Select--", string.Empty));
                    }
                    else if (webControl.ID == "RecallOption")
                    {
                        webDropDownListControl.AutoPostBack = false;
                        // One item per RecallOption enum name; a ListItem built from text alone
                        // uses that text as its value too.
                        webDropDownListControl.Items.AddRange(Enum.GetNames(typeof (RecallOption)).Select(x=> new ListItem(x)).ToArray());
                    }
                    else
                    {
                        webDropDownListControl.AutoPostBack = false;
                        webDropDownListControl.SelectedIndexChanged += ddlCustomList_SelectedIndexChanged;
                        PopulateCustomDDL(dsBase,webDropDownListControl.ID,webDropDownListControl);
                    }
                }

                // These flags tell MakeBaseClass the toggle is on the form, allowing it to keep
                // the user's previous choice.
                if (webControl.ID == "DoShipOnLookup")
                {
                    Session["DoShipOnLookupVisible"] = "1";
                }

                if (webControl.ID == "HoldAfterShip")
                {
                    Session["HoldAfterShipVisible"] = "1";
                }

                panel.Controls.Add(webControl);

                if (domainControl.SecondaryControl() != null)
                {
                    panel.Controls.Add(domainControl.SecondaryControl());
                }

                // The order number field is matched case-insensitively, narrowed to 165 pixels,
                // and followed in the same panel by the lookup buttons.
                if (string.Compare(item.Field, "OrderNumber", true) == 0)
                {
                    webControl.Width = 165;
                    panel.Controls.Add(LookupButton);
                    if ( ClientLookupButton != null )
                        panel.Controls.Add(ClientLookupButton);
                }

                Panel1.Controls.Add(panel);
            }

            // Marks the dynamic controls as added for this view state.
            ViewState["controlsadded"] = true;
            // Passing the next free number makes the fixed controls follow the template items in
            // tab order.
            SetTabIndex(TabCount);

        }

        /// <summary>
        /// Besides building the server lookup button, loads the workstation's scale and dimensioner
        /// into fields used later by InitScale and InitDimmer; both stay unset unless site and
        /// workstation names are present.
        /// </summary>
        private Button CreateLookupButton()
        {
            ui.Button LookupButton = new ui.Button
            {
                ID = "LookupButton",
                CssClass = "btn btn-primary btn-sm",
                Text = "Lookup",
                Width = 80,
                UseSubmitBehavior = false
            };

            LookupButton.Attributes.Add("autocomplete", "off");
            LookupButton.Attributes.Add("style", "font-size:8pt;");
            LookupButton.Click += LookupButton_Click;

            // This is a great spot to load up the scale objects, upon which to use the 'Weigh' button
            string SiteName = Session["SiteName"] as string ?? string.Empty;
            string WorkstationName = Session["WorkstationName"] as string ?? string.Empty;

            if (SiteName.Length > 0 && WorkstationName.Length > 0)
            {
                scale = WorkstationPeripheralHelper.GetScale(SiteName, WorkstationName);
                dimmer = WorkstationPeripheralHelper.GetDimensioner(SiteName, WorkstationName);
            }
            return LookupButton;
        }

        /// <summary>
        /// The client button runs DoLookupAction with the site and workstation names and returns
        /// false, so no postback occurs.
        /// </summary>
        private Button CreateClientLookupButton()
        {
            Button ClientLookupButton = new Button
            {
                ID = "ClientLookupButton",
                CssClass = "btn btn-primary btn-sm",
                Text = "Lookup",
                Width = 80,
                UseSubmitBehavior = false
            };
            ClientLookupButton.Attributes.Add("autocomplete", "off");
            ClientLookupButton.Attributes.Add("style", "font-size:8pt;");
            // Get the sitename and workstation name from session state!
            string SiteName = Session["SiteName"] as string ?? string.Empty;
            string WorkstationName = Session["WorkstationName"] as string ?? string.Empty;

            ClientLookupButton.OnClientClick = "DoLookupAction('" + SiteName + "','" + WorkstationName + "');return false;";
            return ClientLookupButton;
        }

        /// <summary>
        /// Numbers the fixed controls in sequence; TabCount is passed by value, so the caller's
        /// count is unchanged. Example: starting at 5, the sixteen controls take 5 to 20, with
        /// txtShipDate at 5 and btnSwog at 20.
        /// </summary>
        private void SetTabIndex(short TabCount)
        {
            txtShipDate.TabIndex = TabCount++;
            txtCurrentPackage.TabIndex = TabCount++;
            txtTotalPackages.TabIndex = TabCount++;
            chkReprocess.TabIndex = TabCount++;
            txtWeight.TabIndex = TabCount++;
            // WeighButton and ReadDimsButton receive tabindex as a raw attribute rather than
            // through the TabIndex property.
            WeighButton.Attributes.Add("tabindex", TabCount++.ToString());
            ddlBoxSizes.TabIndex = TabCount++;
            txtLength.TabIndex = TabCount++;
            txtWidth.TabIndex = TabCount++;
            txtHeight.TabIndex = TabCount++;
            ReadDimsButton.Attributes.Add("tabindex", TabCount++.ToString());
            ResetButton.TabIndex = TabCount++;
            btnSpecialServices.TabIndex = TabCount++;
            ShipButton.TabIndex = TabCount++;
            chkPrintLabel.TabIndex = TabCount++;
            btnSwog.TabIndex = TabCount++;
        } // End SetTabIndex
    }
}
