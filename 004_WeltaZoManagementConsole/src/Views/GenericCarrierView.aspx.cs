/*
 * Serves an ASP.NET Web Forms page that either adds a generic carrier or edits an existing one,
 * along with its domestic and international services and its special services. On first load the
 * Mode query value sets IsNew in view state. BindCarriers and BindData then fill the carrier
 * dropdown and the form, and the special services grid binds to the template list, with each row
 * checked against the database. On save, SaveGenericCarrier_Click validates the input and collects
 * list items and grid rows that are both enabled and selected. It then either adds a new carrier
 * after a duplicate check or renames the existing one and adds the new services. Services and
 * special services already stored are rendered checked and disabled, so later saves collect only
 * newly chosen ones. Several lookups run OleDb queries directly against rstCarriers and related
 * tables, with positional ? parameters.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.Plugins;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.Security.AntiXss;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.WebPages;

namespace WeltaZo.ManagementConsole.Views
{
    public partial class GenericCarrierView : BasePage
    {
        #region ASP.Net events

        /// <summary>
        /// Passes the Carriers tab name to the base page constructor.
        /// </summary>
        public GenericCarrierView()
            : base(TabNames.Carriers)
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding runs only on the first request, because controls restore themselves from
            // view state on postbacks. Rebinding would also append the carrier entries to the
            // dropdown a second time.
            if (!Page.IsPostBack)
            {
                // Without a Mode value IsNew is never written, and its getter then reports true,
                // so a bare request opens in add mode.
                if (!string.IsNullOrEmpty(Request.Params["Mode"]))
                {
                    // The comparison ignores case, so "new" or "NEW" also select add mode; any
                    // other value, such as "Edit", selects edit mode.
                    IsNew = string.Compare(Request.Params["Mode"], "New", ignoreCase: true) == 0;
                }

                // The grid binds after BindData on purpose. Its RowDataBound handler reads
                // EditCarrierAbbreviation, which falls back to the abbreviation textbox that
                // BindData fills.
                BindCarriers();
                BindData();
                AvailableSpecialServiceItems.DataSource = GenericCarrierHelper.SpecialServiceTemplates;
                AvailableSpecialServiceItems.DataBind();
            }
        }

        /// <summary>
        /// Fills the carrier dropdown in edit mode only; in add mode the panel stays hidden and the
        /// list stays empty.
        /// </summary>
        protected void BindCarriers()
        {
            if (IsNew)
            {
                return;
            }

            GenericCarrierListPanel.Visible = true;

            // populate the DropDownList.
            var carriers = ServiceHelperDB.GetGenericCarrierNames();
            // Each entry shows "Key - Value" and carries Key as its value. For example, the pair
            // ("ABC", "Sample") gives the text "ABC - Sample" and the value "ABC".
            GenericCarrierList.Items.AddRange(carriers
                .Select(x => new ListItem(string.Format("{0} - {1}", x.Key, x.Value), x.Key))
                .ToArray());

            // set a default entry to null.
            GenericCarrierList.Items.Insert(0, "-- Select --");

            // With no abbreviation to edit, the placeholder inserted at index 0 stays selected.
            if (EditCarrierAbbreviation.Length == 0)
            {
                return;
            }

            FormHelper.SetListSelectionByValue(GenericCarrierList, EditCarrierAbbreviation);
        }

        /// <summary>
        /// Add mode only preselects a default service; edit mode sets the title and link and loads
        /// the stored carrier.
        /// </summary>
        protected void BindData()
        {
            if (IsNew)
            {
                // Requires the domestic list to hold at least one item; otherwise Items[0] throws.
                // A new carrier therefore starts with the first domestic service chosen.
                DomesticServiceList.Items[0].Selected = true;
                return;
            }

            AddGenericCarrierTitle.Text = "Edit Generic Carrier ";

            // The navigate url will be replaced during the next postback if the carrier exists in the database.
            CarrierServiceDetailLink.Visible = true;
            // The link text is HTML-encoded and the query value below is URL-encoded, so the
            // abbreviation is placed as data into the markup and the URL.
            CarrierServiceDetailLink.Text = AntiXssEncoder.HtmlEncode(EditCarrierAbbreviation, false);
            CarrierServiceDetailLink.NavigateUrl = "~/Views/CarrierDetailView.aspx?CarrierAbbreviation=" + AntiXssEncoder.UrlEncode(EditCarrierAbbreviation);

            // Edit mode with no abbreviation, for example Mode=Edit without CarrierAbbreviation,
            // leaves the form blank.
            if (EditCarrierAbbreviation.Length == 0)
            {
                return;
            }

            var carrier = ServiceHelper.GetSystemCarrier(EditCarrierAbbreviation);
            // An abbreviation with no stored carrier also leaves the fields empty.
            if (carrier == null)
            {
                return;
            }

            // carrier
            CarrierName.Text = carrier.CarrierName;
            // This must be set before SetSelectedServices, which builds each service code from
            // this textbox. Later postbacks without a query value also read the abbreviation back
            // from here through EditCarrierAbbreviation.
            CarrierAbbreviation.Text = carrier.CarrierAbbreviation;
            SetSelectedServices(carrier.CarrierServices);
        }

        #endregion
        #region Page Properties

        /// <summary>
        /// Request.Params searches the query string, form fields, cookies and server variables.
        /// When none holds CarrierAbbreviation, the textbox value is returned. In that case it
        /// equals CarrierAbbreviation.Text, so the rename check in SaveGenericCarrier_Click sees no
        /// change of abbreviation.
        /// </summary>
        protected string EditCarrierAbbreviation
        {
            get
            {
                if (!string.IsNullOrEmpty(Request.Params["CarrierAbbreviation"]))
                {
                    return Request.Params["CarrierAbbreviation"];
                }

                return CarrierAbbreviation.Text;
            }
        }

        /// <summary>
        /// Kept in view state so the mode survives postbacks. A missing entry counts as add mode.
        /// </summary>
        protected bool IsNew
        {
            get
            {
                if (ViewState["IsNew"] == null)
                {
                    return true;
                }
                else
                {
                    return Convert.ToBoolean(ViewState["IsNew"]);
                }
            }
            set
            {
                ViewState["IsNew"] = value;
            }
        }

        #endregion
        #region Other events

        /// <summary>
        /// Each failing check marks a validator invalid, which makes Page.IsValid false at the
        /// gates below. All error scripts share the key "notifyP", and ClientScriptManager emits
        /// only the first block registered per type and key. Only the first error found is
        /// therefore shown as a notification.
        /// </summary>
        protected void SaveGenericCarrier_Click(object sender, EventArgs e)
        {
            if (CarrierName.Text.Length == 0)
            {
                CarrierNameRequired.IsValid = false;
                CarrierNameRequired.Text = "";
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyP", "$(document).ready(function(){$.dsNotification('error', 'Carrier Name Required', 0);});", addScriptTags: true);
            };

            // Names longer than 50 characters are rejected; for example, 51 characters fail here
            // even though the required check passed.
            if (CarrierName.Text.Length > 50)
            {
                CarrierNameRequired.IsValid = false;
                CarrierNameRequired.Text = "";
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyP", "$(document).ready(function(){$.dsNotification('error', 'Carrier Name too long', 0);});", addScriptTags: true);
            };

            if (CarrierAbbreviation.Text.Length == 0)
            {
                CarrierAbbreviationRequired.IsValid = false;
                CarrierAbbreviationRequired.Text = "";
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyP", "$(document).ready(function(){$.dsNotification('error', 'Carrier Abbreviation Required', 0);});", addScriptTags: true);
            }

            // An empty abbreviation is reported only by the required check above. A non-empty one
            // must be exactly 3 characters, so "AB" or "ABCD" fail here.
            if (CarrierAbbreviation.Text.Length > 0 && CarrierAbbreviation.Text.Length != 3)
            {
                CarrierAbbreviationLength.IsValid = false;
                CarrierAbbreviationLength.Text = "";
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyP", "$(document).ready(function(){$.dsNotification('error', 'Abbreviations must be 3 characters', 0);});", addScriptTags: true);
            }

            // The first gate stops before any database lookup runs.
            if (!Page.IsValid)
            {
                return;
            }

            // The uniqueness and character checks apply only to new carriers, because an edited
            // carrier's abbreviation already exists.
            if (IsNew)
            {
                if (ServiceHelper.GetSystemCarrier(this.CarrierAbbreviation.Text) != null)
                {
                    this.CarrierAbbreviationValid.IsValid = false;
                    this.CarrierAbbreviationValid.Text = "";
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyP", "$(document).ready(function(){$.dsNotification('error', 'Carrier Abbreviation already in use.', 0);});", addScriptTags: true);
                }

                // Any character that is not a letter or digit fails. For example, "A-1" marks the
                // format validator invalid, with no notification script.
                if (CarrierAbbreviation.Text.Any(x => !char.IsLetterOrDigit(x)))
                {
                    this.CarrierAbbreviationFormat.IsValid = false;
                }
            };

            // The second gate covers the add-mode checks just above.
            if (!Page.IsValid)
            {
                return;
            }

            // get the selected special services
            List<WeltaZo.Integration.DataObjects.Management.CarrierSpecialService> specialServices = GetSelectedSpecialServices();

            // get the selected services.
            List<WeltaZo.Integration.DataObjects.Management.CarrierService> services = GetSelectedServices();
            // Every service gets the same special services. ToArray makes a new array for each
            // service, but the CarrierSpecialService objects in it are shared.
            services.ForEach((item) =>
            {
                item.CarrierSpecialServices = specialServices.ToArray();
            });

            if (IsNew)
            {
                // A result of 1 means the abbreviation exists and 2 means the name exists. The
                // abbreviation is tested first, so when both match the result is 1.
                int result = CheckCarrierAbbreviationAndName(CarrierAbbreviation.Text, CarrierName.Text);
                if (result > 0)
                {
                    if (result == 1)
                    {
                        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyP", "$(document).ready(function(){$.dsNotification('error', 'Carrier Abbreviation already in use.', 0);});", addScriptTags: true);
                        return;
                    }
                    if (result == 2)
                    {
                        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyP", "$(document).ready(function(){$.dsNotification('error', 'Carrier Name already in use', 0);});", addScriptTags: true);
                        return;
                    }
                    // Any other positive result gets a generic message; no carrier is added on any
                    // positive result.
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyP", "$(document).ready(function(){$.dsNotification('error', 'Unable to set carrier name or abbreviation', 0);});", addScriptTags: true);
                    return;
                }

                // The new carrier is saved active, with its services and their attached special
                // services, in a single AddGenericCarrier call.
                WeltaZo.Integration.DataObjects.Management.Carrier carrier = new WeltaZo.Integration.DataObjects.Management.Carrier
                {
                    CarrierName = CarrierName.Text,
                    CarrierAbbreviation = CarrierAbbreviation.Text,
                    IsActive = true,
                    CarrierServices = services.ToArray(),
                };

                ServiceHelper.AddGenericCarrier(carrier);
            }
            else
            {
                // The stored name is read so that a rename can be detected below.
                string currentCarrierName = GetCarrierName(EditCarrierAbbreviation);

                // check if changes need made to carrier name or abbreviation.
                if (string.Compare(EditCarrierAbbreviation, CarrierAbbreviation.Text, ignoreCase: true) != 0 || string.Compare(currentCarrierName, CarrierName.Text, ignoreCase: true) != 0)
                {
                    // Both comparisons ignore case, so changing only letter case, for example
                    // "abc" to "ABC", does not trigger an edit.
                    ServiceHelper.EditGenericCarrier(EditCarrierAbbreviation, CarrierAbbreviation.Text, CarrierName.Text);
                }

                // add the selected services
                foreach (WeltaZo.Integration.DataObjects.Management.CarrierService item in services)
                {
                    item.CarrierAbbreviation = CarrierAbbreviation.Text; // this could be a new carrier abbreviation.
                    ServiceHelper.AddGenericCarrierService(item);
                    // Marks the matching list item selected and disabled, so GetSelectedServices
                    // will not collect it again on the next save.
                    SetServiceAdded(item);
                }

                // With no new services, each checked special service is added directly for the
                // carrier. The grid is then rebound so that RowDataBound re-queries the database
                // and disables rows now stored.
                if (services.Count == 0)
                {
                    foreach (WeltaZo.Integration.DataObjects.Management.CarrierSpecialService item in specialServices)
                    {
                        ServiceHelper.AddGenericCarrierSpecialService(CarrierAbbreviation.Text, item);
                    }

                    AvailableSpecialServiceItems.DataSource = GenericCarrierHelper.SpecialServiceTemplates;
                    AvailableSpecialServiceItems.DataBind();
                }
                else
                {
                    // add fuel surcharge
                    WeltaZo.Integration.DataObjects.Management.CarrierSpecialService fuelSurcharge = specialServices.FirstOrDefault(x => x.Name == "Fuel Surcharge");
                    // When new services were added, the only special service passed separately to
                    // AddGenericCarrierSpecialService here is the fuel surcharge, if checked.
                    if (fuelSurcharge != null)
                    {
                        ServiceHelper.AddGenericCarrierSpecialService(CarrierAbbreviation.Text, fuelSurcharge);

                        // refresh the special services items user control with the new fuel surcharge
                        AvailableSpecialServiceItems.DataSource = GenericCarrierHelper.SpecialServiceTemplates;
                        AvailableSpecialServiceItems.DataBind();
                    }
                }
            };

            // A carrier just added switches to edit mode and the page is rebound. The dropdown was
            // left empty in add mode, so BindCarriers does not duplicate entries.
            // EditCarrierAbbreviation falls back to the textbox, so the new carrier is selected
            // and loaded.
            if (IsNew)
            {
                IsNew = false;

                BindCarriers();
                BindData();
                AvailableSpecialServiceItems.DataSource = GenericCarrierHelper.SpecialServiceTemplates;
                AvailableSpecialServiceItems.DataBind();
            }

            // Uses the key "notify", which differs from the error key, so this success message is
            // registered separately.
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Saved.');});", addScriptTags: true);
        }

        /// <summary>
        /// Matches list items by suffix of the service code. For example, the code "ABC1A" ends
        /// with the item value "1A", so that item is checked and disabled.
        /// </summary>
        protected void SetServiceAdded(WeltaZo.Integration.DataObjects.Management.CarrierService service)
        {
            if (service == null || string.IsNullOrEmpty(service.CarrierServiceCode))
            {
                return;
            }

            // The IsInternational flag chooses which list is scanned; the other list is left
            // untouched.
            if (service.IsInternational)
            {
                foreach (ListItem item in InternationalServiceList.Items)
                {
                    if (service.CarrierServiceCode.EndsWith(item.Value))
                    {
                        item.Selected = true;
                        item.Enabled = false;
                    }
                }
            }
            else
            {
                foreach (ListItem item in DomesticServiceList.Items)
                {
                    if (service.CarrierServiceCode.EndsWith(item.Value))
                    {
                        item.Selected = true;
                        item.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// For each list item a probe service is built with the code abbreviation + item value. It
        /// is looked up in the stored services using CarrierServiceNameComparer. Items found are
        /// checked and disabled so they are not re-added on save.
        /// </summary>
        protected void SetSelectedServices(IEnumerable<CarrierService> services)
        {
            if (services == null)
            {
                return;
            }

            foreach (ListItem item in this.DomesticServiceList.Items)
            {
                WeltaZo.Integration.DataObjects.Management.CarrierService service = new WeltaZo.Integration.DataObjects.Management.CarrierService()
                {
                    CarrierServiceCode = CarrierAbbreviation.Text + item.Value,
                };

                if (services.Contains(service, new CarrierServiceNameComparer()))
                {
                    item.Selected = true;
                    item.Enabled = false;
                }
            }

            foreach (ListItem item in this.InternationalServiceList.Items)
            {
                WeltaZo.Integration.DataObjects.Management.CarrierService service = new WeltaZo.Integration.DataObjects.Management.CarrierService()
                {
                    CarrierServiceCode = CarrierAbbreviation.Text + item.Value,
                };
                if (services.Contains(service, new CarrierServiceNameComparer()))
                {
                    item.Selected = true;
                    item.Enabled = false;
                }
            }
        }

        protected List<WeltaZo.Integration.DataObjects.Management.CarrierService> GetSelectedServices()
        {
            // ensure at least one carrier service is selected.
            // when adding a carrier, always add domestic.
            if (IsNew && DomesticServiceList.SelectedItem == null && InternationalServiceList.SelectedItem == null)
            {
                // SelectedItem is null when nothing in a list is selected, so a new carrier with
                // no choice gets the first domestic service.
                DomesticServiceList.Items[0].Selected = true;
            }

            // get the selected services.
            List<WeltaZo.Integration.DataObjects.Management.CarrierService> services = new List<WeltaZo.Integration.DataObjects.Management.CarrierService>();

            // Only items both enabled and selected are collected; disabled items are services
            // already stored.
            foreach (ListItem item in DomesticServiceList.Items)
            {
                if (item.Enabled && item.Selected)
                {
                    // get the values that need inserted into the database.
                    string serviceCode = CarrierAbbreviation.Text + item.Value;
                    string serviceDescription = item.Text;

                    WeltaZo.Integration.DataObjects.Management.CarrierService service = new WeltaZo.Integration.DataObjects.Management.CarrierService
                    {
                        CarrierAbbreviation = CarrierAbbreviation.Text,
                        IsActive = true,
                        CarrierServiceCode = serviceCode,
                        CarrierServiceDescription = serviceDescription,
                        ServiceCode = serviceCode,
                        ServiceDescription = serviceDescription,
                        ServiceLevel = GetServiceLevelFromListItem(item),
                        ServiceType = WeltaZo.Integration.DataObjects.Management.CarrierServiceType.Normal,
                        ServiceTypeCode = GetServiceTypeCodeFromListItem(item),
                    };
                    services.Add(service);
                }

            }

            foreach (ListItem item in InternationalServiceList.Items)
            {
                // International services take the same fields as domestic ones, plus
                // IsInternational = true.
                if (item.Enabled && item.Selected)
                {
                    // get the values that need inserted into the database.
                    string serviceCode = CarrierAbbreviation.Text + item.Value;
                    string serviceDescription = item.Text;

                    WeltaZo.Integration.DataObjects.Management.CarrierService service = new WeltaZo.Integration.DataObjects.Management.CarrierService
                    {
                        CarrierAbbreviation = CarrierAbbreviation.Text,
                        IsInternational = true,
                        IsActive = true,
                        CarrierServiceCode = serviceCode,
                        CarrierServiceDescription = serviceDescription,
                        ServiceCode = serviceCode,
                        ServiceDescription = serviceDescription,
                        ServiceLevel = GetServiceLevelFromListItem(item),
                        ServiceType = WeltaZo.Integration.DataObjects.Management.CarrierServiceType.Normal,
                        ServiceTypeCode = GetServiceTypeCodeFromListItem(item),
                    };
                    services.Add(service);
                }

            }

            return services;
        }

        /// <summary>
        /// Returns the item value as the type code, except that a missing value or one starting
        /// with "X" gives an empty string. For example, "2A" stays "2A" and "X5" gives "".
        /// </summary>
        private string GetServiceTypeCodeFromListItem(ListItem item)
        {
            if (item == null || string.IsNullOrEmpty(item.Value))
            {
                return string.Empty;
            }

            if (item.Value.StartsWith("X"))
            {
                return string.Empty;
            }

            return item.Value;
        }

        /// <summary>
        /// Returns "-1" when there is no value; otherwise the level comes from the switch below.
        /// </summary>
        private string GetServiceLevelFromListItem(ListItem item)
        {
            if (item == null)
            {
                return "-1";
            }

            if (string.IsNullOrEmpty(item.Value))
            {
                return "-1";
            }

            // Every "I" is removed before matching. For example, "I2B" becomes "2B" and maps to
            // "2", "1" maps to "1", and an unlisted value such as "X5" maps to "0".
            string test = item.Value.Replace("I", string.Empty);
            switch (test)
            {
                case "1":
                case "1A":
                case "1B":
                case "1C":
                    return "1";
                case "2":
                case "2A":
                case "2B":
                case "2C":
                    return "2";
                case "3":
                case "3A":
                case "3B":
                case "3C":
                    return "3";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Gets a list of selected special services from the special services items control.
        /// </summary>
        /// <returns></returns>
        protected List<WeltaZo.Integration.DataObjects.Management.CarrierSpecialService> GetSelectedSpecialServices()
        {
            // Row index i is used as the template index. This relies on the grid rows being in the
            // same order as GenericCarrierHelper.SpecialServiceTemplates, which is the list the
            // grid binds to. GridView.Rows holds data rows only.
            List<WeltaZo.Integration.DataObjects.Management.CarrierSpecialService> services = new List<WeltaZo.Integration.DataObjects.Management.CarrierSpecialService>();
            for (int i = 0; i < this.AvailableSpecialServiceItems.Rows.Count; i++)
            {
                CheckBox selected = this.AvailableSpecialServiceItems.Rows[i].FindControl("AddItemCheckBox") as CheckBox;
                // Disabled checkboxes belong to special services already stored for the carrier
                // (see RowDataBound), so only newly checked rows are collected.
                if (selected != null && selected.Enabled && selected.Checked)
                {
                    WeltaZo.Integration.DataObjects.Management.CarrierSpecialService specialService = WeltaZo.ManagementConsole.Components.GenericCarrierHelper.GetSpecialServiceTemplate(i);
                    if (specialService != null)
                    {
                        TextBox pubCharge = this.AvailableSpecialServiceItems.Rows[i].FindControl("ItemPubCharge") as TextBox;

                        // The published charge is read from the row's textbox through
                        // FormHelper.GetDecimalValue.
                        specialService.PubCharge = FormHelper.GetDecimalValue(pubCharge);
                        specialService.IsActive = true;

                        // set missing type values to empty.
                        specialService.Type = specialService.Type ?? "";
                        services.Add(specialService);
                    }
                }
            }

            return services;
        }

        protected void GenericCarrierList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Builds a redirect back to this page in edit mode. Choosing the placeholder at index
            // 0 sends only Mode=Edit, which opens a blank edit form.
            NameValueCollection queryString = new NameValueCollection();
            queryString.Add("Mode", "Edit");

            if (GenericCarrierList.SelectedIndex > 0)
            {
                queryString.Add("CarrierAbbreviation", GenericCarrierList.SelectedValue);
            }

            string uri = "~/Views/GenericCarrierView.aspx" + queryString.ToQueryString();

            // Redirects only when the built URL is local to this host.
            if (new HttpRequestWrapper(Request).IsUrlLocalToHost(uri))
            {
                Response.Redirect(uri);
            }
        }

        /// <summary>
        /// Add the Special Service check boxes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void AvailableSpecialServiceItems_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            // Header and footer rows carry no data item and are skipped.
            if (e.Row.RowType != DataControlRowType.DataRow)
            {
                return;
            }

            WeltaZo.Integration.DataObjects.Management.CarrierSpecialService item = e.Row.DataItem as WeltaZo.Integration.DataObjects.Management.CarrierSpecialService;
            if (item == null)
            {
                return;
            }

            // these are used to mark the row as being part of the specialService.
            bool hasSpecialService = EditCarrierAbbreviation.Length > 0 && this.HasSpecialService(EditCarrierAbbreviation, item.Name, item.Description);

            // The database lookup above runs only when an abbreviation exists, so add mode makes
            // no query. Each data row otherwise costs one query. A row already stored is checked
            // and disabled, which GetSelectedSpecialServices relies on to skip it.
            if (EditCarrierAbbreviation.Length > 0)
            {
                CheckBox selected = e.Row.FindControl("AddItemCheckBox") as CheckBox;
                if (selected != null)
                {
                    if (hasSpecialService)
                    {
                        selected.Checked = true;
                        selected.Enabled = false;
                    }
                }
            };

            Label text = e.Row.FindControl("NameAndTypeDescription") as Label;
            if (text != null)
            {
                // The label shows the name, or "Name - Description" when the two differ.
                text.Text = GetAvailableSpecialServiceLabelText(item);
            }

            TextBox pubCharge = e.Row.FindControl("ItemPubCharge") as TextBox;
            if (pubCharge != null)
            {
                // New rows default to a charge of "0"; stored rows are blanked and disabled below.
                pubCharge.Text = "0";

                if (hasSpecialService)
                {
                    pubCharge.Text = string.Empty; // any values will be updated from the database.
                    pubCharge.Enabled = false;
                    Label pubChargeLabel = e.Row.FindControl("ItemPubChargeLabel") as Label;
                    if (pubChargeLabel != null)
                    {
                        pubChargeLabel.Enabled = false;
                    }
                }

                // customize the controls for the fuel surcharge - Can't customize this in the item datasource.
                if (item.Name == "Fuel Surcharge")
                {
                    // The fuel surcharge has no charge textbox or label. Its charges are edited
                    // through a link to FuelSurchargeView instead.
                    pubCharge.Visible = false;
                    Label pubChargeLabel = e.Row.FindControl("ItemPubChargeLabel") as Label;
                    if (pubChargeLabel != null)
                    {
                        pubChargeLabel.Visible = false;
                    }

                    HyperLink fuelSurchargeLink = e.Row.FindControl("EditFuelSurchargeLink") as HyperLink;
                    if (fuelSurchargeLink != null)
                    {
                        fuelSurchargeLink.Visible = true;
                        fuelSurchargeLink.Enabled = false;
                        // The link stays disabled until there is a carrier abbreviation. It then
                        // opens FuelSurchargeView for that carrier with EffectiveOnly=false.
                        if (EditCarrierAbbreviation.Length > 0)
                        {
                            fuelSurchargeLink.Enabled = true;
                            fuelSurchargeLink.NavigateUrl = string.Format("FuelSurchargeView.aspx?CarrierAbbreviation={0}&EffectiveOnly=false", FormHelper.FormatParameter(EditCarrierAbbreviation));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Names are compared ignoring case. "Billing Options" and "Collect On Delivery" are
        /// matched by both name and type description. Every other special service is matched by
        /// name alone.
        /// </summary>
        protected bool HasSpecialService(string carrierAbbreviation, string name, string description)
        {
            if (string.Compare(name, "Billing Options", ignoreCase: true) == 0)
            {
                // The Billing Options special service has 3 service types. To avoid extra overhead just verify the description.
                return this.HasSpecialServiceDef(carrierAbbreviation, name, description);
            }

            if (string.Compare(name, "Collect On Delivery", ignoreCase: true) == 0)
            {
                // The Collect On Delivery special service has 2 service types. To avoid extra overhead just verify the description.
                return this.HasSpecialServiceDef(carrierAbbreviation, name, description);
            }

            return this.HasSpecialServiceDef(carrierAbbreviation, name);
        }

        protected string GetAvailableSpecialServiceLabelText(WeltaZo.Integration.DataObjects.Management.CarrierSpecialService item)
        {
            if (item == null)
            {
                return string.Empty;
            }

            // An empty description, or one equal to the name ignoring case, gives just the name.
            // Otherwise, for example, the name "Collect On Delivery" with the description "Cash"
            // gives "Collect On Delivery - Cash".
            if (string.IsNullOrEmpty(item.Description))
            {
                return item.Name;
            }

            if (string.Compare(item.Name, item.Description, ignoreCase: true) == 0)
            {
                return item.Name;
            }

            return string.Format("{0} - {1}", item.Name, item.Description);
        }

        #endregion
        #region SQL

        protected int CheckCarrierAbbreviationAndName(string carrierAbbreviation, string carrierName)
        {
            // The query returns 1 if the abbreviation exists, else 2 if the name exists, else 0,
            // always as one int value. The nolock hints read without waiting on locks.
            string sql = "if exists(select 1 from rstCarriers (nolock) where CarrierAbbreviation = ?) begin\r\n    select 1 as result\r\nend else if exists(select 1 from rstCarriers (nolock) where CarrierName = ?) begin\r\n    select 2 as result\r\nend else begin\r\n    select 0 as result\r\nend";

            using (OleDbConnection con = new OleDbConnection(Connections.WeltaZo))
            {
                con.Open();
                using (OleDbCommand cmd = new OleDbCommand(sql, con))
                {
                    // OleDb binds ? markers by position, not by name, so the parameters must be
                    // added in the same order as the markers appear.
                    cmd.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);
                    cmd.Parameters.AddWithValue("@carrierName", carrierName);
                    return (int)cmd.ExecuteScalar();
                }
            }
        }

        protected string GetCarrierName(string carrierAbbreviation)
        {
            // Reads the stored name for one abbreviation; the result is converted with ToString.
            string sql = @"select CarrierName from rstCarriers where CarrierAbbreviation = ?";

            using (OleDbConnection con = new OleDbConnection(Connections.WeltaZo))
            {
                con.Open();
                using (OleDbCommand cmd = new OleDbCommand(sql, con))
                {
                    cmd.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);
                    return cmd.ExecuteScalar().ToString();
                }
            }
        }

        protected bool HasSpecialServiceDef(string carrierAbbreviation, string specialServiceName)
        {
            // Joins carriers to their special services by carrier id and yields 1 when the carrier
            // has a special service with this name, else 0.
            string sql = "if exists(select 1\r\nfrom \r\n\trstCarriers \r\n\tinner join rstSpecialServices on CarrierID = Carrier_ID and CarrierAbbreviation = ? and SpecialServiceName = ?\r\n) begin \r\n\tselect 1 as result \r\nend else begin select 0 as result end";

            using (OleDbConnection con = new OleDbConnection(Connections.WeltaZo))
            {
                con.Open();
                using (OleDbCommand cmd = new OleDbCommand(sql, con))
                {
                    cmd.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);
                    cmd.Parameters.AddWithValue("@specialServiceName", specialServiceName);
                    return 1 == (int)cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Used for special services with sub types -- like the Billing Options and Collect On Delivery
        /// </summary>
        /// <param name="carrierAbbreviation"></param>
        /// <param name="specialServiceName"></param>
        /// <param name="specialServiceTypeDescription"></param>
        /// <returns></returns>
        protected bool HasSpecialServiceDef(string carrierAbbreviation, string specialServiceName, string specialServiceTypeDescription)
        {
            // Adds the service types table by left join, but the WHERE filter on TypeDescription
            // drops rows without a matching type. A match therefore needs the name and the type
            // description both present.
            string sql = "if exists(select 1\r\nfrom \r\n\trstCarriers \r\n\tinner join rstSpecialServices on CarrierID = Carrier_ID and CarrierAbbreviation = ? \r\n\tleft join rstSpecialServicesTypes on SpecialServiceID = SpecialService_ID\r\nwhere \r\n\tSpecialServiceName = ? and TypeDescription = ?\r\n) begin \r\n\tselect 1 as result \r\nend else begin select 0 as result end ";

            using (OleDbConnection con = new OleDbConnection(Connections.WeltaZo))
            {
                con.Open();
                using (OleDbCommand cmd = new OleDbCommand(sql, con))
                {
                    cmd.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);
                    cmd.Parameters.AddWithValue("@specialServiceName", specialServiceName);
                    cmd.Parameters.AddWithValue("@specialServiceTypeDescription", specialServiceTypeDescription);
                    return 1 == (int)cmd.ExecuteScalar();
                }
            }
        }

        #endregion
    }
}
