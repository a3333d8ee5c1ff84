/*
 * Runs the order lookup on the shipping page and binds the result to the form. LookupButton_Click
 * rebuilds the page's dsBase from the form and applies any Ship Link or address book event
 * arguments. It registers client scripts for the workstation's scale and dimensioner, then passes
 * dsBase through the shipment plugin's Before_Lookup, On_Lookup, GetShippingNotes and After_Lookup
 * stages, with shipment numbering and address checks in between. SetData, reached through
 * DoSetData, copies dsBase onto the controls, picks the carrier and service lists and stores
 * dsBase in Session["dsBase"]. Small helpers fill an empty shipment number or customer preference
 * from settings, select list items and move focus after the lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WeltaZo.Web.Core.Commands;
using WeltaZo.Web.Core.Commands.EventArgs;
using WeltaZo.Web.Core.Commands.Handlers;
using System.Web;
using System.Web.Services;
using Commands = WeltaZo.Web.Core.Commands;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.Settings;
using WeltaZo.Payments.ThirdParty;
using WeltaZo.Web.Components;
using WeltaZo.Web.Components.Recall;
using WeltaZo.Web.Components.ShipLink;
using WeltaZo.Web.Components.ShippingNoteActions;
using WeltaZo.Web.Controls;
using WeltaZo.Web.Core.Engine.ShipDLL;
using WeltaZo.Web.Core.Engine.PlugInStuff;
using WeltaZo.Web.Core.Engine.dsPeripherals;
using WeltaZo.Web.Management;
using UserRole = WeltaZo.Web.Components.UserRole;

namespace WeltaZo.Web
{
    public partial class Shipments : BasePage
    {
        #region Delegate Handlers

        //// delegate handlers

        void LookupButton_Click(object sender, EventArgs e)
        {
            // Every failure in the lookup goes to the catch block at the end, including the
            // ArgumentExceptions thrown below for a wrong site or a missing order number; that
            // block puts focus back on the order number field before reporting.
            try
            {
                HideErrorMessage();

                // The previous order and shipment numbers are kept before dsBase is rebuilt, so
                // the first numbering check can tell a new lookup from a repeat of the same one;
                // both stay empty when there was no earlier dsBase.
                var beforeOrderNumber = string.Empty;
                var beforeShipmentNumber = string.Empty;
                if (dsBase != null)
                {
                    beforeOrderNumber = dsBase.OrderNumber;
                    beforeShipmentNumber = dsBase.ShipmentNumber;
                }

                // MakeBaseClass and BindToBaseClass replace the page's dsBase with a new object
                // filled from the form. The package counts as the first one unless the queries
                // further down say otherwise.
                dsBase = MakeBaseClass();
                dsBase.IsFirstPackage = true;
                BindToBaseClass();

                // Stop-order checking runs only when enabled in the common settings, and it runs
                // before any event arguments replace the order number.
                if (commonSettings.EnableStopOrderChecking)
                {
                    EnforceStopOrders();
                }

                #region init args

                // A Ship Link message overrides the order typed into the form. An invalid request
                // is ignored, so the values bound from the form stay in place.
                if (e is ShipLinkLookupEventArgs)
                {
                    var request = ShipLinkRequestHelper.FromMessage((e as ShipLinkLookupEventArgs).Message);
                    if (request.IsValid)
                    {
                        // The site check ignores case and is skipped when the request names no
                        // site; a request for another site throws.
                        if (!string.IsNullOrEmpty(request.SiteName))
                            if (string.Compare(dsBase.SiteName, request.SiteName, true) != 0)
                                throw new ArgumentException("Ship Link Request must be for the current site");

                        dsBase.AddressBookShipment = false;

                        dsBase.OrderNumber = request.OrderNumber;
                        // A blank shipment number from the request is copied only for recalls. For
                        // a non-recall request with an empty ShipmentNumber, the number bound from
                        // the form is kept.
                        if (!string.IsNullOrEmpty(request.ShipmentNumber) || request.IsRecall)
                            dsBase.ShipmentNumber = request.ShipmentNumber;
                        dsBase.IsRecall = request.IsRecall;
                        dsBase.DoShipOnLookup = request.IsAutoShip;
                        dsBase.RecallOption = request.RecallOption;
                    }
                }

                // An address book lookup ticks the checkbox and uses the address book id as the
                // order number, which LoadAddressBook receives further down.
                if (e is AddressBookLookupEventArgs)
                {
                    chkAddressBook.Checked = true;
                    dsBase.AddressBookShipment = true;
                    dsBase.OrderNumber = (e as AddressBookLookupEventArgs).AddressBookLookupId;
                }

                // This check comes after both event-argument branches, so an order number supplied
                // by either one satisfies it.
                if (String.IsNullOrEmpty(dsBase.OrderNumber))
                {
                    throw new ArgumentException("Please enter an Order Number");
                }

                #endregion init args


                #region Set Peripherals

                // Peripheral scripts are registered only when the session holds both a site name
                // and a workstation name; a missing session value becomes an empty string and
                // skips this whole block.
                string peripheralSite = Session["SiteName"] as string ?? string.Empty;
                string peripheralDevice = Session["WorkstationName"] as string ?? string.Empty;
                if (peripheralSite.Length > 0 && peripheralDevice.Length > 0)
                {
                    // Initialize the scale and dimmer if exists
                    //Scale
                    scale = WorkstationPeripheralHelper.GetScale(peripheralSite, peripheralDevice);

                    if (scale.PeripheralAdded)
                    {
                        int Braud = scale.BitRate; // Get the Braud
                        int DBits = scale.DataBits; // Get the Data bits
                        string Parity = scale.Parity; // Get the Parity
                        int SBits = scale.StopBits; // Get the Stop Bits

                        // Check for generic or 3rd party....
                        if (scale.PeripheralName != null)
                        {
                            // The name is compared upper-cased, so "Generic Scale" in any letter
                            // case takes the generic branch. Any other named scale is dispatched
                            // by ConnectMode, and a scale with a null name registers no script.
                            if (scale.PeripheralName.ToUpper() != "GENERIC SCALE")
                            {
                                // USB scales are identified to the client by vendor and product
                                // id. "Serial2" scales pass the port, the line settings and the
                                // command prefix, command and suffix. Any other mode falls through
                                // to ReadMyScale.
                                if (scale.ConnectMode == "USB")
                                {
                                    // Each script has its own registration key, and
                                    // ClientScriptManager ignores a second startup script with the
                                    // same type and key. Only one script per key is emitted on a
                                    // page.
                                    ClientScript.RegisterStartupScript(this.GetType(), "USBScaleScript", @"$( document ).ready(function() { " +
                                        string.Format("ReadUSBScale('{0}','{1}','{2}');", scale.PeripheralName, scale.VendorID, scale.ProductID
                                        ) + "});", true);
                                }
                                else if (scale.ConnectMode == "Serial2")
                                {
                                    ClientScript.RegisterStartupScript(this.GetType(), "SerialScaleScript", "$( document ).ready(function() {" +
                                        string.Format(" ReadSerialScale('{0}','{1}',{2},{3},'{4}',{5},'{6}','{7}','{8}','{9}');",
                                        scale.Port, scale.PeripheralName, scale.BitRate, scale.DataBits, scale.Parity, scale.StopBits, string.Empty, scale.CmdPrefix, scale.Cmd, scale.CmdSuffix
                                        ) + "});", true);
                                }
                                else
                                {
                                    ClientScript.RegisterStartupScript(this.GetType(), "MyScaleScaleScript", "$( document ).ready(function() { ReadMyScale('Y','" + scale.Port + "','" + scale.PeripheralName + "','" + scale.BitRate.ToString() + "','" + scale.DataBits.ToString() + "','" + scale.Parity + "','" + scale.StopBits.ToString() + "' ); }); ", true);
                                }
                            }
                            else
                            {
                                //Generic Scale
                                ClientScript.RegisterStartupScript(this.GetType(), "GenericScaleScript", "$( document ).ready(function() {GenericScale('Y', '" + scale.Port + "', '" + scale.BitRate.ToString() + "', '" + scale.DataBits.ToString() + "', '" + scale.Parity + "', '" + scale.StopBits.ToString() + "', 'W', '" + false.ToString() + "', '7', '', '', '', '', '1', '0'); });", true);
                            }
                        }
                    }
                    
                    //Dimmer
                    dimmer = WorkstationPeripheralHelper.GetDimensioner(peripheralSite, peripheralDevice);

                    // The dimensioner is checked separately from the scale, so one workstation can
                    // emit both scripts.
                    if (dimmer.PeripheralAdded)
                    {
                        int Braud = dimmer.BitRate; // Get the Braud
                        int DBits = dimmer.DataBits; // Get the Data bits
                        string Parity = dimmer.Parity; // Get the Parity
                        int SBits = dimmer.StopBits; // Get the Stop Bits

                        ClientScript.RegisterStartupScript(this.GetType(), "GetDimensionsByNamedDeviceScript", "$( document ).ready(function() { GetDimensionsByNamedDevice('" + dimmer.PeripheralName + "','Y','" + dimmer.Port + "'," + dimmer.BitRate.ToString() + "," + dimmer.DataBits.ToString() + ",'" + dimmer.Parity + "'," + dimmer.StopBits.ToString() + ");});", true);
                    }
                }
                #endregion Set Peripherals 

                // The order and shipment numbers are saved before the plugin stages, so the second
                // numbering check can see whether a plugin changed them.
                string orderNumber = dsBase.OrderNumber;
                string shipmentNumber = dsBase.ShipmentNumber;
                // Before_Lookup may return a different dsBase object, so the field is reassigned
                // from its result.
                dsBase = shipmentPlugin.Before_Lookup(dsBase);
                // For non-recall lookups a shipment number is made when none is set, or when the
                // order or shipment differs from the previous lookup by a case-sensitive
                // comparison. For example, moving from order "A1" to "A2" calls
                // MakeShipmentNumber. With auto-increment off, that call returns the current
                // number unchanged.
                if (!dsBase.IsRecall)
                {
                    if (String.IsNullOrEmpty(dsBase.ShipmentNumber) || string.Compare(dsBase.OrderNumber, beforeOrderNumber) != 0 || string.Compare(dsBase.ShipmentNumber, beforeShipmentNumber) != 0)
                    {
                        dsBase.ShipmentNumber = MakeShipmentNumber(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber);
                    }
                }

                // LoadAddressBook replaces dsBase entirely. If the loaded record has no shipment
                // number, the next one for the site and order is taken from ShipmentNumberHelper
                // whatever the auto-increment setting is.
                if (dsBase.AddressBookShipment)
                {
                    dsBase = LoadAddressBook(dsBase.OrderNumber);
                    if (String.IsNullOrEmpty(dsBase.ShipmentNumber))
                    {
                        dsBase.ShipmentNumber = WeltaZo.Plugins.Helpers.ShipmentNumberHelper.GetNext(dsBase.SiteName, dsBase.OrderNumber).ToString();
                    }
                }

                // The first-package and all-shipped flags are queried again only when
                // auto-increment is off and the shipment number now differs, ignoring case, from
                // the one saved before Before_Lookup. Otherwise IsFirstPackage keeps the value it
                // had.
                if (!commonSettings.AutoIncrementShipmentNumber && string.Compare(shipmentNumber, dsBase.ShipmentNumber, true) != 0)
                {
                    dsBase.IsFirstPackage = QueryIsFirstPackage(dsBase);
                    dsBase.AllPackagesShipped = QueryAllPackagesShipped(dsBase);
                }
                // On_Lookup runs after the numbering above, so the plugin sees the shipment number
                // already chosen.
                dsBase = shipmentPlugin.On_Lookup(dsBase);

                // CustomerPreference is filled only if it is still empty, and the default BOL
                // settings are applied before the suppression check so they are set even for
                // suppressed shipments.
                SetCustomerPreferenceAutoMap(dsBase);

                BOLSettingsHelper.ApplyDefaultBOLSettings(dsBase);

                // A suppressed shipment ends the lookup here. A label may be printed, and for
                // ship-on-lookup requests the shipment is recorded in the recent list. Then the
                // session and the inputs are reset.
                if (dsBase.SuppressShipping || dsBase.SuppressShippingPrintLabel)
                {
                    if (dsBase.SuppressShippingPrintLabel)
                    {
                        FindLabelPrinterAndPrintLabel(dsBase);
                    }

                    if (dsBase.DoShipOnLookup)
                    {
                        // TotalPubRate and TotalNegRate are read from the first package row. An
                        // empty package table makes First() throw, and the catch block reports
                        // that error.
                        recent.Add(new RecentShipmentInfo
                        {
                            SiteName = dsBase.SiteName,
                            OrderNumber = dsBase.OrderNumber,
                            ShipmentNumber = dsBase.ShipmentNumber,
                            CarrierAbbreviation = dsBase.CarrierAbbrev,
                            ServiceCode = dsBase.ActualService,
                            TotalPackages = dsBase.TotalPackages,
                            LastAccess = DateTime.Now,
                            CurrentPackage = dsBase.CurrentPackage,
                            TotalPubRate = dsBase.PackageDataSet.PackageTable.First().GrandTotalPubRate,
                            TotalNegRate = dsBase.PackageDataSet.PackageTable.First().GrandTotalNegRate,
                            BillingType = dsBase.BillingType.ToString()
                        });

                        // The whole recent list is stored in base64 under one "data" value for 30
                        // days. HttpOnly hides the cookie from page scripts.
                        HttpCookie cookie = new HttpCookie("PELRETO.RecentShpmts");
                        cookie.Values["data"] = recent.ToBase64();
                        cookie.Expires = DateTime.Now.AddDays(30);
                        cookie.Secure = false;
                        cookie.HttpOnly = true;
                        cookie.Shareable = false;
                        Response.Cookies.Set(cookie);

                        // The displayed history is rebound from recent after the cookie is
                        // written.
                        BindRecentHistory();
                    }

                    // The session is reset first, then the weight, the dimensions and the text
                    // boxes, so the form is left empty for the next order.
                    ResetSessions();
                    ResetWeightAndDims();
                    ClearTextBoxes();
                    return;
                }

                // GetShippingNotes may return a new dsBase, so its result replaces the field.
                dsBase = shipmentPlugin.GetShippingNotes(dsBase);


                // This second numbering check compares, ignoring case, against the numbers saved
                // before Before_Lookup, so changes made by On_Lookup or GetShippingNotes also lead
                // to a new number.
                if (!dsBase.IsRecall)
                {
                    if (String.IsNullOrEmpty(dsBase.ShipmentNumber) || string.Compare(dsBase.OrderNumber, orderNumber, true) != 0 || string.Compare(dsBase.ShipmentNumber, shipmentNumber, true) != 0)
                    {
                        dsBase.ShipmentNumber = MakeShipmentNumber(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber);
                    }
                }

                // A PO Box flag already set by an earlier stage is kept; only a false flag is
                // tested against the address patterns.
                if (commonSettings.AddressPatternsEnabled)
                {
                    if (!dsBase.IsPoBox)
                    {
                        dsBase.IsPoBox = AddressPatterns.IsPoBox(dsBase);
                    }

                    if (dsBase.IsPoBox)
                    {
                        ShipNotes.Add(dsBase, "Ship To Address", "PO Box Delivery", ShippingNoteType.ToAddressInformation);
                    }

                    // Found state info adds a note for military or territory addresses. With no
                    // state info, a United States address that has a state or a zip gets an error
                    // note. A United States address with neither field gets no note.
                    var stateInfo = AddressPatterns.GetDomesticStateInfo(dsBase);
                    if (stateInfo != null)
                    {
                        if (stateInfo.StateCategory == WeltaZo.Plugins.Helpers.StandardPostalServiceStateZipCodeInfo.Category.Military)
                        {
                            ShipNotes.Add(dsBase, "Ship To Address", "U.S. Military Mail", ShippingNoteType.ToAddressInformation);
                        }

                        if (stateInfo.StateCategory == WeltaZo.Plugins.Helpers.StandardPostalServiceStateZipCodeInfo.Category.Territory)
                        {
                            ShipNotes.Add(dsBase, "Ship To Address", "U.S. Territory", ShippingNoteType.ToAddressInformation);
                        }
                    }
                    else if (AddressPatterns.IsUnitedStates(dsBase.ShipToCountry))
                    {
                        if (!string.IsNullOrEmpty(dsBase.ShipToState) || !string.IsNullOrEmpty(dsBase.ShipToZip))
                        {
                            ShipNotes.Add(dsBase, "Ship To Address", "State and zip code may not match", ShippingNoteType.ToAddressError);
                        }
                    }
                }

                // The empty-number rule has to run before DoSetData, so that the form and
                // Session["dsBase"] show the final shipment number.
                FinalizeShipmentNumber(dsBase);
                DoSetData(dsBase);

                // Daily pickup handling runs only when no rate shop group is set. The plugin
                // reports through recordUpdated whether it changed dsBase, and the form is bound
                // again only in that case.
                if (String.IsNullOrEmpty(dsBase.RateShopGroup))
                {
                    string reqService = dsBase.RequestedService;
                    bool recordUpdated;
                    dailyPickupPlugin.On_Lookup(dsBase, null, out recordUpdated);
                    if (recordUpdated)
                    {
                        DoSetData(dsBase);
                    }
                }

                // The note count before and after After_Lookup decides whether the notes panel
                // must be reloaded; a null notes collection counts as zero.
                var prevNotesCount = CurrentShippingNotesCount(dsBase);
                dsBase = shipmentPlugin.After_Lookup(dsBase);

                if (prevNotesCount != CurrentShippingNotesCount(dsBase))
                {
                    ReloadShippingNotes();
                }

                // Focus is set last, once all binding is done.
                AfterLookupSetNextInput();
            }
            catch (Exception ex)
            {
                SetFocusToOrderNumber();
                // For a ship-on-lookup failure the flag is cleared and the form rebound, so the
                // looked-up shipment is shown without shipping it again. Errors from SetData are
                // already sent to ExceptionHandler by DoSetData. The inner catch absorbs anything
                // else, and the original exception is still reported.
                if (ex is DoShipOnLookupException)
                {
                    try
                    {
                        dsBase.DoShipOnLookup = false;
                        DoSetData(dsBase);
                    }
                    catch (Exception)
                    {
                        // do not show these errors because exception was logged in the plugin layer
                    }
                    ExceptionHandler(ex);
                }
                else
                {
                    ExceptionHandler(ex);
                }
            }
        }

        /// <summary>
        /// Runs only when the shipment number is empty. "Option1" leaves it empty, "Option2" sets
        /// "0", "Option3" sets "1" and "Option4" copies the order number; any other setting value
        /// also leaves it empty.
        /// </summary>
        private void FinalizeShipmentNumber(dsBaseClass dsBase)
        {
            if (String.IsNullOrEmpty(dsBase.ShipmentNumber))
            {
                switch (commonSettings.ShipmentNumberWhenEmpty)
                {
                    case "Option1":
                        break;

                    case "Option2":
                        dsBase.ShipmentNumber = "0";
                        break;

                    case "Option3":
                        dsBase.ShipmentNumber = "1";
                        break;

                    case "Option4":
                        dsBase.ShipmentNumber = dsBase.OrderNumber;
                        break;
                }
            }
        }

        /// <summary>
        /// Maps CustomerPreference only when it is empty. Options "2" and "3" copy one field even
        /// if that field is empty. Options "4" and "5" try one field, then the other, and leave the
        /// preference empty if both are. For example, option "5" with an empty FromCompany and
        /// ShipToCustomer "Acme" gives "Acme". Unknown options change nothing.
        /// </summary>
        private void SetCustomerPreferenceAutoMap(dsBaseClass dsBase)
        {
            if (!String.IsNullOrEmpty(dsBase.CustomerPreference))
            {
                return;
            }

            string customerPreferenceOption = AppHelper.CustomerPreferenceOption;
            switch (customerPreferenceOption)
            {
                case "1":
                    // Do Not Map
                    break;
                case "2":
                    // Ship To Customer
                    dsBase.CustomerPreference = dsBase.ShipToCustomer;
                    break;
                case "3":
                    // From Company
                    dsBase.CustomerPreference = dsBase.FromCompany;
                    break;
                case "4":
                    // Ship To Customer then From Company
                    if (!String.IsNullOrEmpty(dsBase.ShipToCustomer))
                    {
                        dsBase.CustomerPreference = dsBase.ShipToCustomer;
                    }
                    else if (!String.IsNullOrEmpty(dsBase.FromCompany))
                    {
                        dsBase.CustomerPreference = dsBase.FromCompany;
                    }
                    break;
                case "5":
                    // From Company Then Ship to Customer
                    if (!String.IsNullOrEmpty(dsBase.FromCompany))
                    {
                        dsBase.CustomerPreference = dsBase.FromCompany;
                    }
                    else if (!String.IsNullOrEmpty(dsBase.ShipToCustomer))
                    {
                        dsBase.CustomerPreference = dsBase.ShipToCustomer;
                    }
                    break;
            }
        }

        /// <summary>
        /// Treats a null notes collection as zero notes, so the before-and-after comparison in the
        /// lookup never reads a null collection.
        /// </summary>
        private int CurrentShippingNotesCount(dsBaseClass dsBase)
        {
            return (null == dsBase.ShippingNotes) ? 0 : dsBase.ShippingNotes.Count();
        }

        /// <summary>
        /// Returns second when first is null or empty, otherwise first; second is returned as it
        /// is, even when it is null too.
        /// </summary>
        private string SelectFirst(string first, string second)
        {
            if (String.IsNullOrEmpty(first))
            {
                return second;
            }
            else
            {
                return first;
            }
        }

        /// <summary>
        /// The control named by AfterLookupNextField is looked for in Form1 first, then in Panel1.
        /// A found control gets focus, and a text box also selects its text when focused. With no
        /// setting or no match, focus goes to the weight box when neither the read-dims nor the
        /// weigh button is visible; otherwise it goes back to the order number.
        /// </summary>
        private void AfterLookupSetNextInput()
        {
            if (!String.IsNullOrEmpty(commonSettings.AfterLookupNextField))
            {
                Control foundControl = Form1.FindControl(commonSettings.AfterLookupNextField);
                if (null != foundControl)
                {
                    foundControl.Focus();
                    TextBox t = foundControl as TextBox;
                    if (null != t)
                    {
                        t.Attributes.Add("onfocus", "this.select();");
                    }

                    return;
                }
                else
                {
                    foundControl = Panel1.FindControl(commonSettings.AfterLookupNextField);
                    if (null != foundControl)
                    {
                        foundControl.Focus();
                        TextBox t = foundControl as TextBox;
                        if (null != t)
                        {
                            t.Attributes.Add("onfocus", "this.select();");
                        }

                        return;
                    }
                }
            }

            if (!ReadDimsButton.Visible && !WeighButton.Visible)
            {
                txtWeight.Focus();
                txtWeight.Attributes.Add("onfocus", "this.select();");
            }
            else
            {
                SetFocusToOrderNumber();
            }
        }

        /// <summary>
        /// Picks the first visible input device for the next package: the read-dims button, then
        /// the weigh button, then the weight text box with its text selected.
        /// </summary>
        private void SetFocusForNextPackage()
        {
            if (ReadDimsButton.Visible)
            {
                ReadDimsButton.Focus();
            }
            else if (WeighButton.Visible)
            {
                WeighButton.Focus();
            }
            else
            {
                txtWeight.Focus();
                txtWeight.Attributes.Add("onfocus", "this.select();");
            }
        }

        /// <summary>
        /// A missing or empty list is left untouched. Otherwise any selection is cleared first, so
        /// a null text or no match leaves nothing selected. The first item whose text matches,
        /// ignoring case, is selected.
        /// </summary>
        private void SetListSelectionByText(DropDownList list, string text)
        {
            if ((list == null) || (list.Items == null) || (list.Items.Count == 0))
                return;

            list.ClearSelection();
            if (null == text)
            {
                return;
            }

            foreach (ListItem item in list.Items)
            {
                if (String.Compare(item.Text, text, true) == 0)
                {
                    item.Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Works like the text version but matches item values, ignoring case. A null value gets no
        /// early return; it simply matches no item, so the list is left with no selection.
        /// </summary>
        private void SetListSelectionByValue(DropDownList list, string value)
        {
            if ((list == null) || (list.Items == null) || (list.Items.Count == 0))
                return;

            list.ClearSelection();
            foreach (ListItem item in list.Items)
            {
                if (String.Compare(item.Value, value, true) == 0)
                {
                    item.Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Uses full binding, so any SetData failure is sent to ExceptionHandler.
        /// </summary>
        private void DoSetData(dsBaseClass dsBase)
        {
            DoSetData(dsBase, true);
        }

        /// <summary>
        /// With fullBinding false, every SetData exception, including a missing site-service
        /// mapping, is swallowed without being reported.
        /// </summary>
        private void DoSetData(dsBaseClass dsBase, bool fullBinding)
        {
            try
            {
                SetData(dsBase);
            }
            catch (Exception ex)
            {
                if (fullBinding)
                {
                    ExceptionHandler(ex);
                }
            }
        }


        /// <summary>
        /// Binds one control by its ID to the dsBase property of the same name. This method reads
        /// the page's dsBase field, not SetData's argument; the lookup passes that same field. A
        /// check box is ticked only when the value parses as true.
        /// </summary>
        private void SetDataFields(WebControl ctl, LoginRole role)
        {
            if (ctl is TextBox)
            {
                ((TextBox)ctl).Text = BindingHelper.FindPropertyValue(dsBase, ctl.ID);
            }
            else if (ctl is CheckBox)
            {
                ((CheckBox)ctl).Checked = GetBoolean(BindingHelper.FindPropertyValue(dsBase, ctl.ID));
            }
            else if (ctl is DropDownList)
            {
                DropDownList ddl = ctl as DropDownList;
                if (ctl.ID.Equals("ShipToCountry"))
                {
                    // A non-empty country is rewritten in dsBase as its full country name, or
                    // "UNITED STATES" when the lookup gives null, so that the list can be matched
                    // by item text.
                    if (dsBase.ShipToCountry != string.Empty)
                    {
                        dsBase.ShipToCountry = CountryHelper.GetCountryName(dsBase.ShipToCountry, false) ?? "UNITED STATES"; // surface full name in case of NULL
                        SetListSelectionByText(ddl, dsBase.ShipToCountry);
                    }
                }
                else if (ctl.ID.Equals("BillToCountry"))
                {
                    if (dsBase.BillToCountry != string.Empty)
                    {
                        dsBase.BillToCountry = CountryHelper.GetCountryName(dsBase.BillToCountry, false) ?? "UNITED STATES";  // surface full name in case of NULL
                        SetListSelectionByText(ddl, dsBase.BillToCountry);
                    }
                }
                else if (ctl.ID.Equals("CustomerPreference"))
                {
                    SetListSelectionByText(ddl, dsBase.CustomerPreference ?? string.Empty);
                }
                else if (ctl.ID.Equals("RecallOption"))
                {
                    // The text of RecallOption must equal an item's text for it to be selected.
                    SetListSelectionByText(ddl, dsBase.RecallOption.ToString());
                }
                else
                {
                    // Any other drop-down list is filled and selected by PopulateCustomDDL from
                    // its id.
                    PopulateCustomDDL(dsBase, ctl.ID, ddl);
                }
            }
        }

        private void SetData(dsBaseClass dsBase)
        {
            // A null dsBase clears the session copy and binds nothing to the form.
            if (dsBase == null)
            {
                Session["dsBase"] = null;
                return;
            }

            // BEGIN HACK - Needs to be re-engineered !!!
            // Packing -> Recall -> Transfer calls into the Lookup with IsRecall set to true.
            // this causes a 'rebinding' to occur, which wipes all packages from the in-memory dataset
            // here the packages are re-created to retain them for the package handling below
            if (dsBase.IsRecall)
            {
                // On a packing station, each package row is copied into OrderPackagesDataSet and
                // the package data set is emptied, so the order-package branch below finds the
                // packages. int.Parse throws on a package number that is not an integer.
                var settings = PackingSettingsHelper.GetSettings(dsBase.WorkstationName);
                if (settings.IsPackingStation)
                {
                    foreach (var package in dsBase.PackageDataSet.PackageTable.ToList())
                    {
                        var dto = dsBase.OrderPackagesDataSet.OrderPackagesTable.NewOrderPackagesTableRow();
                        dto.PackageNumber = int.Parse(package.PackageNumber);
                        dto.Weight = Convert.ToDecimal(package.ActualWeight);
                        dto.Length = package.Length;
                        dto.Width = package.Width;
                        dto.Height = package.Height;

                        dsBase.OrderPackagesDataSet.OrderPackagesTable.AddOrderPackagesTableRow(dto);
                    }

                    // AcceptChanges marks the copied rows and the cleared table as unchanged.
                    dsBase.OrderPackagesDataSet.AcceptChanges();

                    dsBase.PackageDataSet.Clear();
                    dsBase.PackageDataSet.AcceptChanges();
                }

            }
            // END HACK

            if (AppHelper.HasRows(dsBase.OrderPackagesDataSet))
            {
                // When order packages exist, TotalPackages becomes their row count; for example,
                // three rows give three.
                chkNonOrder.Checked = dsBase.NonOrderShipment;
                chkAddressBook.Checked = dsBase.AddressBookShipment;
                dsBase.TotalPackages = dsBase.OrderPackagesDataSet.OrderPackagesTable.Rows.Count;

                // BEGIN HACK - Needs to be re-engineered
                if ((Session["IsPacking"] != null && (bool)Session["IsPacking"]) || (dsBase.IsRecall && PackingSettingsHelper.GetSettings(dsBase.WorkstationName).IsPackingStation))
                {
                    // For packing, weight and dimensions come from the first order package, and
                    // one note reports the package count. The old note is removed first, so
                    // binding again does not add a second copy.
                    var packageTable = dsBase.OrderPackagesDataSet.OrderPackagesTable;
                    var package = packageTable.First();
                    dsBase.ActualWeight = package.Weight;
                    dsBase.Length = package.Length;
                    dsBase.Width = package.Width;
                    dsBase.Height = package.Height;
                    dsBase.Dimensions = DimensionInfo.ConvertToDimensionsString(dsBase.Length, dsBase.Width, dsBase.Height);

                    ShipNotes.Remove(dsBase, "Packed Shipment®");
                    ShipNotes.Add(dsBase, "Packed Shipment®", "Shipping " + dsBase.TotalPackages + " packages", ShippingNoteType.ToAddressInformation);
                }
                // END HACK
                else
                {
                    // Otherwise ConsumeNextOrderPackage(false) is called, and a rate-shop note
                    // with the package count replaces any earlier one.
                    ConsumeNextOrderPackage(false);
                    ShipNotes.Remove(dsBase, "Total Order Rate Shop®");
                    ShipNotes.Add(dsBase, "Total Order Rate Shop®", dsBase.TotalPackages + " packages", ShippingNoteType.ToAddressInformation);
                }
            }

            LoginRole parentRole = AppHelper.ConvertToLoginRole(dsBase.UserGroup);

            // Only WebControl children of the WebControls directly inside Panel1 are bound.
            // Controls nested deeper and children that are not WebControls are skipped.
            foreach (WebControl mainPanel in this.Panel1.Controls.OfType<WebControl>())
            {
                if (mainPanel.Controls != null)
                {

                    if (mainPanel.Controls.Count > 0)
                    {
                        foreach (WebControl ctrl in mainPanel.Controls.OfType<WebControl>())
                        {
                            SetDataFields(ctrl, parentRole);
                        }
                    }
                }
            }


            // These fields are written only for values above their thresholds, more than one label
            // or a positive number. A zero leaves whatever text the box already had.
            if (dsBase.LabelQuantity > 1)
            {
                txtTotalNumLabels.Text = dsBase.LabelQuantity.ToString();
            }

            if (dsBase.CurrentPackage > 0)
            {
                txtCurrentPackage.Text = dsBase.CurrentPackage.ToString();
            }

            if (dsBase.TotalPackages > 0)
            {
                txtTotalPackages.Text = dsBase.TotalPackages.ToString();
            }

            if (dsBase.Length > 0)
            {
                txtLength.Text = dsBase.Length.ToString();
            }

            if (dsBase.Width > 0)
            {
                txtWidth.Text = dsBase.Width.ToString();
            }

            if (dsBase.Height > 0)
            {
                txtHeight.Text = dsBase.Height.ToString();
            }

            if (dsBase.ActualWeight > 0.0M)
            {
                // The weight is rounded to four decimals and shown with at least two: 12.5 gives
                // "12.50", 3.14159 gives "3.1416", and 0.5 gives ".50", since the integer part
                // uses optional digits.
                txtWeight.Text = Math.Round(dsBase.ActualWeight, 4).ToString("####.00##");
            }

            // With no optional ship date the box keeps its current text.
            DateTime? shipDate = GetOptionalDate(dsBase.ShipDate);
            if (shipDate != null)
            {
                txtShipDate.Text = shipDate.Value.ToShortDateString();
            }

            SetBoxCount(GetOptionalNumberOneOrGreater(dsBase.DuplicateBoxCount));
            SetCustomerPreference(dsBase);

            // A set rate shop group is selected directly. Otherwise a requested service that
            // matches a rate shop group name, ignoring case, is moved into RateShopGroup and
            // RequestedService is cleared. Otherwise the site-service mapping gives the carrier
            // abbreviation from its first row. No requested service counts as found.
            var siteServiceMappingFound = false;
            if (!String.IsNullOrEmpty(dsBase.RateShopGroup))
            {
                siteServiceMappingFound = true;
                SetListSelectionByText(ddlCarrier, dsBase.RateShopGroup);
                PopulateServiceAndAccount();
            }
            else
            {

                if (!String.IsNullOrEmpty(dsBase.RequestedService))
                {
                    if (dsBase.RateShopGroupNames.Contains(dsBase.RequestedService, StringComparer.OrdinalIgnoreCase))
                    {
                        siteServiceMappingFound = true;
                        dsBase.RateShopGroup = dsBase.RequestedService;
                        dsBase.RequestedService = String.Empty;
                        SetListSelectionByText(ddlCarrier, dsBase.RateShopGroup);
                        PopulateServiceAndAccount();
                    }
                    else
                    {
                        DataSet carrierAbbreviationCollection = SiteCarrierHelper.ListCarrierAbbreviationBySiteService(dsBase.SiteName, dsBase.RequestedService);
                        if (carrierAbbreviationCollection.Tables[0].Rows.Count > 0)
                        {
                            siteServiceMappingFound = true;
                            dsBase.CarrierAbbrev = carrierAbbreviationCollection.Tables[0].Rows[0]["CarrierAbbreviation"].ToString();
                            SetListSelectionByText(ddlCarrier, dsBase.CarrierAbbrev);
                            PopulateServiceAndAccount();
                        }
                        else
                        {
                            siteServiceMappingFound = false;
                        }
                    }
                }
                else
                {
                    siteServiceMappingFound = true;
                }
            }

            // These steps also run when no mapping was found, so the form and Session["dsBase"]
            // are already updated before the exception below.
            PopulateBoxSizes();

            LoadFormEditor(dsBase);

            ReloadShippingNotes();

            Session["dsBase"] = dsBase;

            // An unmapped service resets the carrier list to its first item, clears the account
            // and service lists, reloads the notes and throws. For example, service "X" gives "X -
            // Site Service Not Found", which DoSetData reports under full binding.
            if (!siteServiceMappingFound)
            {
                this.ddlCarrier.SelectedIndex = 0;
                this.ddlAccount.Items.Clear();
                this.ServiceList1.ClearList();
                ReloadShippingNotes();
                throw new SiteServiceMappingNotFoundException(dsBase.RequestedService + " - Site Service Not Found");
            }
        }

        /// <summary>
        /// With auto-increment off the given number is returned unchanged, even if empty. With it
        /// on, a missing site or order gives an empty string; otherwise the next number for that
        /// site and order comes from ShipmentNumberHelper.
        /// </summary>
        private string MakeShipmentNumber(string siteName, string orderNumber, string shipmentNumber)
        {
            if (!commonSettings.AutoIncrementShipmentNumber)
            {
                return shipmentNumber;
            }

            if (string.IsNullOrEmpty(siteName) || string.IsNullOrEmpty(orderNumber))
            {
                return string.Empty;
            }

            return WeltaZo.Plugins.Helpers.ShipmentNumberHelper.GetNext(siteName, orderNumber).ToString();
        }

        /// <summary>
        /// Boolean.TryParse accepts "true" or "false" in any case with surrounding spaces; null,
        /// empty text and any other value give false.
        /// </summary>
        private bool GetBoolean(string value)
        {
            bool temp = false;
            if (Boolean.TryParse(value, out temp))
            {
                return temp;
            }
            return false;
        }


        #endregion Delegate Handlers
    }
}
