/*
 * Lets a user add, change and remove special services for the current package, and stores them in
 * the SpecialServicesDataSet of the dsBaseClass held in session. On the first load the page reads
 * the level from the query string, shows the carrier and service description, binds the services
 * already chosen and fills the service dropdown through PopulateDropDownList. Picking a service
 * runs LoadSS, which uses Get to fetch that service's rule row and shows only the type list, text
 * boxes and address button its rules ask for. btnSet_Click then writes those inputs into a row
 * found by service name and current package. Rule rows are cached for one request in
 * HttpContext.Items, and popups are sent as scripts through Literal1.
 */
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Security.AntiXss;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WeltaZo.Web
{
    public class SpecialService : BasePage
    {
        /// <summary>
        /// Lists the special services for a site and requested service, by package, by shipment or
        /// all; PopulateDropDownList picks one of these by level code.
        /// </summary>
        protected DataServices dataServices = new DataServices();
        /// <summary>
        /// Supplies the service types and the site rule row for one special service; LoadSS and Get
        /// call it with the current dropdown value.
        /// </summary>
        protected dsSpecialServices ss = new dsSpecialServices();

        protected CustomValidator ShipErrors;
        /// <summary>
        /// Shipment state taken from Session["dsBase"] on every load. It holds site, carrier,
        /// requested service, current package, flags and the chosen special services table that the
        /// grid binds to.
        /// </summary>
        protected dsBaseClass dsBase;
        protected HtmlForm Form1;
        protected Button btnSet;
        protected RadioButton rdPackageSS;
        protected RadioButton rsShipmentSS;
        protected Label lblSet;
        protected Button btnBillingAddress;
        protected RadioButton rdAll;
        protected DropDownList ddlSpecialServices;
        protected GridView ssGridView;
        protected LinkButton btnClose;
        /// <summary>
        /// Carries the popup scripts written by the click handlers and ExceptionHandler. Page_Load
        /// clears it on every request, so a popup opens only on the response that set it.
        /// </summary>
        protected Literal Literal1;
        protected Label lblServiceName;
        /// <summary>
        /// ExceptionHandler sets this validator's message and marks it invalid to show short error
        /// messages inline.
        /// </summary>
        protected CustomValidator ShipError;
        protected Table Table1;
        protected Label lblDDL;
        /// <summary>
        /// Type choices for the selected service. Its Visible state tells btnSet_Click whether to
        /// save a type value.
        /// </summary>
        protected DropDownList ddlServiceTypes;
        protected Label lblTxt;
        /// <summary>
        /// Amount input, shown only when the service has an amount rule. btnSet_Click parses it
        /// with GetSSAmount.
        /// </summary>
        protected TextBox txtService;
        protected Label lblTxt1;
        /// <summary>
        /// Free-value inputs 1 to 3. Each is shown only when its matching SSValueNRule is
        /// non-empty, and it is saved into Value1 to Value3.
        /// </summary>
        protected TextBox txtService1;
        protected Label lblTxt2;
        protected TextBox txtService2;
        protected Label lblTxt3;
        protected TextBox txtService3;
        protected Image CarrierLogo;
        protected Label ComplianceNoticeLabel;
        protected Label Label1;
        protected Label ServiceDescription;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Cleared before anything else so a popup script from an earlier response is not sent
            // again on a later postback.
            Literal1.Text = "";
            dsBase = Session["dsBase"] as dsBaseClass;
            // With no session state, a fresh dsBaseClass serves this request only, because it is
            // not written back to Session here.
            if (dsBase == null)
            {
                dsBase = new dsBaseClass();
            }

            // Setup runs only on the first GET. On postbacks the control state comes back from
            // ViewState and the event handlers rebuild what changed.
            if (!Page.IsPostBack)
            {
                // SetLevel must run before PopulateDropDownList, because GetLevelCode reads the
                // radio buttons it checks.
                SetLevel();
                SetDescriptions(dsBase);

                if (dsBase.SpecialServicesDataSet.HasRows())
                {
                    BindSpecialServiceGrid();
                }

                // The Close button runs only client script, which closes the popup window the page
                // is opened in.
                btnClose.Attributes.Add("onclick", "javascript:window.close();");
                PopulateDropDownList(GetLevelCode());
            }
        }

        private void SetDescriptions(dsBaseClass dsBase)
        {
            // The heading is carrier abbreviation and requested service joined by " - ",
            // HTML-encoded because both come from shipment data.
            lblSet.Text = AntiXssEncoder.HtmlEncode(dsBase.CarrierAbbrev + " - " + dsBase.RequestedService, false);

            var service = SiteCarrierHelper.ListServiceData(dsBase.SiteName, dsBase.RequestedService);

            // With no matching site service, or one with no site code, the description stays
            // empty.
            if (service == null || service.SiteServiceCode == null)
            {
                ServiceDescription.Text = string.Empty;
            }
            else
            {
                // A compliance description from the carrier and carrier service code is preferred.
                // Without one, the encoded site service name is shown.
                var description = CompliantServiceDescriptions.GetComplianceDescription(service.CarrierAbbreviation, service.CarrierServiceCode);

                if (!string.IsNullOrEmpty(description))
                {
                    // Set without encoding, so the text from CompliantServiceDescriptions is
                    // written as it stands and may carry markup.
                    ServiceDescription.Text = description;
                }
                else
                {
                    ServiceDescription.Text = AntiXssEncoder.HtmlEncode(service.SiteServiceName, false);
                }
            }

            string highlights = CompliantServiceDescriptions.ComplianceNotice(dsBase.CarrierAbbrev);

            // The notice label is only ever switched on here. With no notice it keeps its markup
            // default.
            if (!string.IsNullOrEmpty(highlights))
            {
                ComplianceNoticeLabel.Text = AntiXssEncoder.HtmlEncode(highlights, false);
                ComplianceNoticeLabel.Visible = true;
            }

            // Only whether a compliance logo value exists is checked. The image shown is always
            // the fixed path on the next lines, not the returned value.
            if (!string.IsNullOrEmpty(CompliantServiceDescriptions.ComplianceLogo(dsBase.CarrierAbbrev)))
            {
                CarrierLogo.Visible = true;
                CarrierLogo.ImageUrl = "~/Content/Images/FedExLogo.png";
            }
        }

        private void SetLevel()
        {
            // Request.Params covers query string, form, cookies and server variables, so "level"
            // can come from any of them.
            var levelCode = Request.Params["level"];

            if (!string.IsNullOrEmpty(levelCode))
            {
                // The match ignores case, so "SHIPMENT" and "Package" work. A missing or unknown
                // level falls through and selects rdAll.
                if ("shipment".Equals(levelCode, StringComparison.InvariantCultureIgnoreCase))
                {
                    rsShipmentSS.Checked = true;
                    return;
                }
                else if ("package".Equals(levelCode, StringComparison.InvariantCultureIgnoreCase))
                {
                    rdPackageSS.Checked = true;
                    return;
                }
            }
            rdAll.Checked = true;
        }

        private string GetLevelCode()
        {
            // Maps the radio state to the codes PopulateDropDownList and the grid's
            // ShipmentPackageFlag comparison use: shipment gives "S", package gives "P", and all
            // gives an empty string.
            if (rsShipmentSS.Checked)
            {
                return "S";
            }
            else if (rdPackageSS.Checked)
            {
                return "P";
            }
            else
            {
                return string.Empty;
            }
        }

        #region Web Form Designer generated code

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so anything it wires is in place before
            // the Init event is raised.
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        #endregion

        private void BindSpecialServiceGrid()
        {
            // Shows only rows for the package now being edited. For example, CurrentPackage 2
            // gives the filter "CurrentPackage=2" over table 0 of the chosen services.
            DataView view = new DataView(dsBase.SpecialServicesDataSet.Tables[0]
                 , string.Format("CurrentPackage={0}", dsBase.CurrentPackage)
                               , string.Empty
                               , DataViewRowState.CurrentRows);

            ssGridView.DataSource = view;
            ssGridView.DataBind();
        }

        private void LoadSS()
        {
            DataSet specialservices = new DataSet();
            DataSet ds = new DataSet();

            try
            {
                // The Set button shows as soon as a service is being loaded. ResetControls hides
                // it again when the selection changes.
                btnSet.Visible = true;
                // Type choices and the rule row are looked up by the selected item's Value, which
                // stays the service name even when the text is compliance wording.
                specialservices = ss.GetSpecialServiceTypes(dsBase.SiteName, dsBase.RequestedService, ddlSpecialServices.SelectedItem.Value);
                SpecialServicesDataSet.SpecialServicesTableRow spr = Get(dsBase.SiteName, dsBase.RequestedService, ddlSpecialServices.SelectedItem.Value);
                // Get can hand back a row with only defaults when the site has no definition. In
                // that case reading its fields may throw, and the catch below reports it.
                lblServiceName.Text = AntiXssEncoder.HtmlEncode(spr.SpecialServiceName, false);
                lblServiceName.Visible = true;

                // With no type rows the type list is hidden, so btnSet_Click saves an empty type
                // value.
                if (specialservices.Tables[0].Rows.Count > 0)
                {
                    DataView types = GetBindableTypes(dsBase.CarrierAbbrev, ddlSpecialServices.SelectedItem.Value, specialservices.Tables[0]);

                    ddlServiceTypes.DataSource = types;
                    ddlServiceTypes.DataTextField = "TypeDescription";
                    ddlServiceTypes.DataValueField = "TypeValue";
                    ddlServiceTypes.DataBind();
                    ddlServiceTypes.Visible = true;
                    // Runs after DataBind so the preferred value can be found among the bound
                    // items.
                    SetSpecialServiceTypeSelection(ddlServiceTypes, dsBase.CarrierAbbrev, ddlSpecialServices.SelectedItem.Value);
                }
                else
                {
                    ddlServiceTypes.Visible = false;
                }

                // All inputs are hidden first and shown again below only where a rule asks for
                // them. lblDDL ends up visible if any input or button is shown.
                lblDDL.Text = AntiXssEncoder.HtmlEncode(spr.SSTypeDesc, false);
                lblDDL.Visible = false;
                lblTxt.Visible = false;
                txtService.Visible = false;
                lblTxt1.Visible = false;
                txtService1.Visible = false;
                lblTxt2.Visible = false;
                txtService2.Visible = false;
                lblTxt3.Visible = false;
                txtService3.Visible = false;


                // These three names are the hazmat services. For the four listed carriers the
                // address button becomes the hazmat form launcher, which btnBillingAddress_Click
                // routes by name.
                if (spr.SpecialServiceName == "Hazardous Materials" || spr.SpecialServiceName == "Accessible Dangerous Goods" || spr.SpecialServiceName == "Inaccessible Dangerous Goods")
                {
                    if (dsBase.CarrierAbbrev == "UHS" || dsBase.CarrierAbbrev == "DALSALOR" || dsBase.CarrierAbbrev == "FDX" || dsBase.CarrierAbbrev == "SDD")
                    {
                        btnBillingAddress.Text = "Hazardous Materials";
                        btnBillingAddress.Visible = true;
                        lblDDL.Visible = true;
                    }
                }

                // Each non-empty rule shows its own label and text box, and the label text is the
                // rule's encoded description.
                if (spr.SSAmountRule != string.Empty)
                {
                    lblTxt.Text = AntiXssEncoder.HtmlEncode(spr.SSAmountDesc, false);
                    lblDDL.Visible = true;
                    lblTxt.Visible = true;
                    txtService.Visible = true;
                }
                if (spr.SSValue1Rule != string.Empty)
                {
                    lblTxt1.Text = AntiXssEncoder.HtmlEncode(spr.SSValue1Desc, false);
                    lblTxt1.Visible = true;
                    lblDDL.Visible = true;
                    txtService1.Visible = true;
                }
                if (spr.SSValue2Rule != string.Empty)
                {
                    lblTxt2.Text = AntiXssEncoder.HtmlEncode(spr.SSValue2Desc, false);
                    lblTxt2.Visible = true;
                    lblDDL.Visible = true;
                    txtService2.Visible = true;
                }
                if (spr.SSValue3Rule != string.Empty)
                {
                    lblTxt3.Text = AntiXssEncoder.HtmlEncode(spr.SSValue3Desc, false);
                    lblTxt3.Visible = true;
                    lblDDL.Visible = true;
                    txtService3.Visible = true;
                }
                // Runs after the hazmat block, so a reference address rule replaces the "Hazardous
                // Materials" button text with RefAddrDesc.
                if (spr.RefAddrRule != string.Empty)
                {
                    btnBillingAddress.Text = AntiXssEncoder.HtmlEncode(spr.RefAddrDesc, false);
                    btnBillingAddress.Visible = true;
                    lblDDL.Visible = true;
                }
                else
                {
                    // With no address rule the button is hidden, except for hazmat services, so
                    // the hazmat button set above stays visible.
                    if (spr.SpecialServiceName != "Hazardous Materials" && spr.SpecialServiceName != "Accessible Dangerous Goods" && spr.SpecialServiceName != "Inaccessible Dangerous Goods")
                    {
                        btnBillingAddress.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as no selected item or no result table, is reported through
                // ExceptionHandler rather than ending the request.
                ExceptionHandler(ex);
            }
            finally
            {
                // The empty using blocks dispose both DataSets whether or not the try block threw.
                using (specialservices)
                using (ds)
                {
                }
            }
        }

        /// <summary>
        /// For DALSALOR billing option services only, the types are listed in descending TypeValue
        /// order, which changes which type is first and selected by default. Every other case keeps
        /// the table's default view.
        /// </summary>
        private DataView GetBindableTypes(string carrierAbbreviation, string specialServiceName, DataTable specialServiceTypes)
        {
            // Both checks ignore case, so "dalsalor" with "billing options" also gets the
            // descending order. For example, types with TypeValue 1, 2 and 3 list as 3, 2, 1, and
            // 3 becomes the default.
            if (string.Compare(carrierAbbreviation, "DALSALOR", true) == 0)
            {
                if (string.Compare(specialServiceName, "Billing Options", true) == 0 || string.Compare(specialServiceName, "International Billing Options", true) == 0)
                {
                    return new DataView(specialServiceTypes, string.Empty, "TypeValue DESC", DataViewRowState.CurrentRows);
                }
            }

            return specialServiceTypes.DefaultView;
        }

        private void SetSpecialServiceTypeSelection(DropDownList list, string carrierAbbreviation, string specialServiceName)
        {
            // For carrier "FDX" with either Ship Alert service, the type whose value is "en" is
            // preselected. In every other case the first bound type stays selected.
            if (string.Compare(carrierAbbreviation, "FDX", true) == 0)
            {
                if (string.Compare(specialServiceName, "Ship Alert", true) == 0 || string.Compare(specialServiceName, "Ship Alert For Shipper", true) == 0)
                {
                    AppHelper.SetListSelectionByValue(list, "en");
                }
            }
        }

        private SpecialServicesDataSet.SpecialServicesTableRow Get(string siteName, string requestedService, string specialServiceName)
        {
            // The lookup and the cached row always use package 0, so one definition row per
            // service name serves every package.
            int currentPackage = 0;

            // The cache lives in HttpContext.Items, so it lasts only for the current request, and
            // each postback queries the site again.
            SpecialServicesDataSet ds = GetAvailableSpecialServices();
            SpecialServicesDataSet.SpecialServicesTableRow spr = ds.SpecialServicesTable.FindBySpecialServiceNameCurrentPackage(specialServiceName, currentPackage);

            if (spr != null)
            {
                // A hit means Get already loaded this service earlier in the same request.
                return spr;
            }
            else
            {
                spr = ds.SpecialServicesTable.NewSpecialServicesTableRow();
                // The fallback query reads site, service and the selected dropdown value from
                // dsBase and ddlSpecialServices, not from the method's arguments. Callers must
                // therefore have the same service selected in the dropdown.
                var siteSpecialService = ss.GetSpecialService(dsBase.SiteName, dsBase.RequestedService, ddlSpecialServices.SelectedItem.Value);

                // Only the first row of the first table is copied. All columns go through
                // ToString, so a DBNull column becomes an empty string.
                if (siteSpecialService != null && siteSpecialService.Tables.Count > 0 && siteSpecialService.Tables[0].Rows.Count > 0)
                {
                    spr.SpecialServiceName = siteSpecialService.Tables[0].Rows[0]["SpecialServiceName"].ToString();
                    spr.ShipmentPackageFlag = siteSpecialService.Tables[0].Rows[0]["ShipmentPackageFlag"].ToString();
                    spr.SSAmountRule = siteSpecialService.Tables[0].Rows[0]["SSAmountRule"].ToString();
                    spr.SSAmountDesc = siteSpecialService.Tables[0].Rows[0]["SSAmountDesc"].ToString();
                    spr.SSValue1Rule = siteSpecialService.Tables[0].Rows[0]["SSValue1Rule"].ToString();
                    spr.SSValue1Desc = siteSpecialService.Tables[0].Rows[0]["SSValue1Desc"].ToString();
                    spr.SSValue2Rule = siteSpecialService.Tables[0].Rows[0]["SSValue2Rule"].ToString();
                    spr.SSValue2Desc = siteSpecialService.Tables[0].Rows[0]["SSValue2Desc"].ToString();
                    spr.SSValue3Rule = siteSpecialService.Tables[0].Rows[0]["SSValue3Rule"].ToString();
                    spr.SSValue3Desc = siteSpecialService.Tables[0].Rows[0]["SSValue3Desc"].ToString();
                    spr.RefAddrRule = siteSpecialService.Tables[0].Rows[0]["RefAddrRule"].ToString();
                    spr.RefAddrDesc = siteSpecialService.Tables[0].Rows[0]["RefAddrDesc"].ToString();
                    spr.SSTypeRule = siteSpecialService.Tables[0].Rows[0]["SSTypeRule"].ToString();
                    spr.SSTypeDesc = siteSpecialService.Tables[0].Rows[0]["SSTypeDesc"].ToString();
                    spr.CurrentPackage = currentPackage;
                    // The row goes into the cache only when the site returned data. Otherwise a
                    // detached row with defaults is returned and the next call queries again.
                    ds.SpecialServicesTable.AddSpecialServicesTableRow(spr);
                }
                return spr;
            }
        }

        private SpecialServicesDataSet GetAvailableSpecialServices()
        {
            // A request-scoped cache of rule rows shared by Get and ssGrid_ItemDataBound. It is
            // created on first use in each request.
            var dataset = Context.Items["AvailableSpecialServices"] as SpecialServicesDataSet;

            if (dataset == null)
            {
                dataset = new SpecialServicesDataSet();
                Context.Items["AvailableSpecialServices"] = dataset;
            }

            return dataset;
        }

        private void PopulateDropDownList(string ssShowType)
        {
            DataSet userData = new DataSet();
            try
            {
                // "P" lists package services and "S" lists shipment services. Any other code,
                // including an empty string, lists all services.
                if (ssShowType == "P")
                {
                    userData = dataServices.ListSpecialServicesByPackage(dsBase.SiteName, dsBase.RequestedService);
                }
                else if (ssShowType == "S")
                {
                    userData = dataServices.ListSpecialServicesByShipment(dsBase.SiteName, dsBase.RequestedService);
                }
                else
                {
                    userData = dataServices.ListSpecialServicesAll(dsBase.SiteName, dsBase.RequestedService);
                }

                // Clearing first means the placeholder is always added at index 0. That is why the
                // handlers treat SelectedIndex 0 as "nothing chosen".
                ddlSpecialServices.Items.Clear();
                if (ddlSpecialServices.Items.FindByText("- Select A Special Service -") == null)
                {
                    ddlSpecialServices.Items.Add("- Select A Special Service -");
                    ddlSpecialServices.SelectedIndex = 0;
                }
                else
                {
                    ddlSpecialServices.SelectedIndex = 0;
                }

                // Under FedEx or DALSALOR compliance, the item text can be carrier wording while the
                // value stays the service name. Later removals therefore match by value, and
                // btnSet_Click saves SelectedItem.Value.
                for (int i = 0; i < userData.Tables[0].Rows.Count; i++)
                {
                    // Compliance is checked for each row, but only for the current carrier. For
                    // "FDX", rows whose mapped item has empty text are left out of the list.
                    if (dsBase.CarrierAbbrev.Equals("FDX", StringComparison.OrdinalIgnoreCase) && CompliantServiceDescriptions.IsComplianceEnabled("FDX"))
                    {
                        var listItem = FdxCompliantSpecialServiceDescriptions.GetListItem(dsBase.RequestedService, userData.Tables[0].Rows[i]["SpecialServiceName"].ToString());

                        if (!string.IsNullOrEmpty(listItem.Text))
                        {
                            ddlSpecialServices.Items.Add(listItem);
                        }
                    }
                    else if (dsBase.CarrierAbbrev.Equals("DALSALOR", StringComparison.OrdinalIgnoreCase) && CompliantServiceDescriptions.IsComplianceEnabled("DALSALOR"))
                    {
                        // For DALSALOR, every row is added with the item returned by the helper,
                        // whatever its text.
                        ddlSpecialServices.Items.Add(DalsalorCompliantSpecialServiceDescriptions.GetListItem(dsBase.RequestedService, userData.Tables[0].Rows[i]["SpecialServiceName"].ToString()));
                    }
                    else
                    {
                        // Without compliance, text and value are both the service name.
                        ddlSpecialServices.Items.Add(userData.Tables[0].Rows[i]["SpecialServiceName"].ToString());
                    }
                }

                // When the ship date parses to a Saturday, the "Saturday Delivery" item is taken
                // off the list, matched by value.
                if (ShipDateIsSaturday())
                {
                    var saturdayDelivery = ddlSpecialServices.Items.FindByValue("Saturday Delivery");

                    if (saturdayDelivery != null)
                    {
                        ddlSpecialServices.Items.Remove(saturdayDelivery);
                    }
                }

                // A null result from IsGenericCarrier counts as false, so the fixed names in
                // NotSelectableNames are removed for any carrier not confirmed as generic.
                if (!Plugins.Helpers.SimpleCarrierInfoHelper.IsGenericCarrier(this.dsBase.CarrierAbbrev).GetValueOrDefault())
                {
                    foreach (var specialServiceName in NotSelectableNames())
                    {
                        var item = ddlSpecialServices.Items.FindByValue(specialServiceName);

                        if (item != null)
                        {
                            ddlSpecialServices.Items.Remove(item);
                        }
                    }
                }

                // Under "FDX" compliance, "Signature Required" is also taken off the list.
                if (dsBase.CarrierAbbrev.Equals("FDX", StringComparison.OrdinalIgnoreCase) && CompliantServiceDescriptions.IsComplianceEnabled("FDX"))
                {
                    var item = ddlSpecialServices.Items.FindByValue("Signature Required");

                    if (item != null)
                    {
                        ddlSpecialServices.Items.Remove(item);
                    }
                }

                // Under FedEx or DALSALOR compliance, the list is re-sorted by displayed text after all
                // removals. The placeholder is sorted along with the other items.
                if (dsBase.CarrierAbbrev.Equals("FDX", StringComparison.OrdinalIgnoreCase) && CompliantServiceDescriptions.IsComplianceEnabled("FDX"))
                {
                    // The items are copied out before Clear so they can be re-added in order of
                    // their displayed text.
                    var list = ddlSpecialServices.Items.OfType<ListItem>().ToList();

                    ddlSpecialServices.Items.Clear();
                    ddlSpecialServices.Items.AddRange(list.OrderBy(x => x.Text).ToArray());
                }

                if (dsBase.CarrierAbbrev.Equals("DALSALOR", StringComparison.OrdinalIgnoreCase) && CompliantServiceDescriptions.IsComplianceEnabled("DALSALOR"))
                {
                    var list = ddlSpecialServices.Items.OfType<ListItem>().ToList();

                    ddlSpecialServices.Items.Clear();
                    ddlSpecialServices.Items.AddRange(list.OrderBy(x => x.Text).ToArray());
                }
            }
            catch (Exception ex)
            {
                // Failures while listing, such as no table in the result, are reported and leave
                // the list as far as it got.
                ExceptionHandler(ex);
            }
            finally
            {
                using (userData) { }
            }
        }

        protected IEnumerable<string> NotSelectableNames()
        {
            // Names matched against item values. None of them can be picked from the list for a
            // non-generic carrier.
            return new string[]
            {
                "Additional Handling - Weight",
                "Additional Handling - Length",
                "Additional Handling - Width",
                "Additional Handling Dom1-1",
                "Additional Handling Dom1-2",
                "Additional Handling Dom1-3",
                "Additional Handling Dom2",
                "Additional Handling - Weight Dom1-1",
                "Additional Handling - Weight Dom1-2",
                "Additional Handling - Weight Dom1-3",
                "Additional Handling - Weight Dom2",
                "Additional Handling - Length Dom1-1",
                "Additional Handling - Length Dom1-2",
                "Additional Handling - Length Dom1-3",
                "Additional Handling - Length Dom2",
                "Additional Handling - Width Dom1-1",
                "Additional Handling - Width Dom1-2",
                "Additional Handling - Width Dom1-3",
                "Additional Handling - Width Dom2",
                "Large Package Surcharge Dom1-1",
                "Large Package Surcharge Dom1-2",
                "Large Package Surcharge Dom1-3",
                "Large Package Surcharge Dom2",
                "Large Package Surcharge Residential Dom1-1",
                "Large Package Surcharge Residential Dom1-2",
                "Large Package Surcharge Residential Dom1-3",
                "Large Package Surcharge Residential Dom2",
                "Delivery Area Surcharge",
                "Delivery Area Surcharge - Extended",
                "Delivery Area Surcharge - ODA",
                "Delivery Area Surcharge Residential",
                "Extended Area Surcharge",
                "Extended Area Surcharge Residential",
                "Extended Service Area Surcharge",
                "Fuel Surcharge",
                "Ground Label Print Mode",
                "Large Package Surcharge",
                "Large Package Surcharge Residential",
                "Non-Machinable Charge",
                "Non-standard dimensions Length 1",
                "Non-standard dimensions Length 2",
                "Non-standard dimensions Volume",
                "Remote Area Surcharge",
                "Remote Area Surcharge - AK",
                "Remote Area Surcharge - Extended",
                "Remote Area Surcharge - HI",
                "Ship Alert",
                "Returns Plus Call Tag Service",
                "Third Party Billing Service",
            };
        }

        protected bool ShipDateIsSaturday()
        {
            DateTime shipDate;

            // The parse uses the current culture. A null, empty or unparsable ShipDate returns
            // false, so Saturday Delivery stays in the list.
            return DateTime.TryParse(dsBase.ShipDate, out shipDate) &&
                    shipDate.DayOfWeek == DayOfWeek.Saturday;
        }

        protected void ddlSpecialServices_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Inputs are reset before the new service loads, so values typed for the previous
            // service are not carried over.
            ResetControls();

            // Index 0 is the placeholder, so choosing it only clears the inputs.
            if (ddlSpecialServices.SelectedIndex > 0)
                LoadSS();
        }

        private void ResetControls()
        {
            // Clears the type items and every text box and hides all per-service inputs and
            // buttons. LoadSS shows them again as the rules ask.
            ddlServiceTypes.Items.Clear();
            ddlServiceTypes.Visible = false;
            lblTxt.Visible = false;
            txtService.Text = string.Empty;
            txtService.Visible = false;
            lblServiceName.Visible = false;
            lblDDL.Text = "";
            lblDDL.Visible = false;
            lblTxt1.Visible = false;
            txtService1.Visible = false;
            txtService1.Text = string.Empty;
            lblTxt2.Visible = false;
            txtService2.Visible = false;
            txtService2.Text = string.Empty;
            lblTxt3.Visible = false;
            txtService3.Visible = false;
            txtService3.Text = string.Empty;
            btnBillingAddress.Visible = false;
            btnSet.Visible = false;
        }

        protected void btnSet_Click(object sender, EventArgs e)
        {
            // Nothing is saved while the placeholder is selected.
            if (ddlSpecialServices.SelectedIndex > 0)
            {
                // Creates the services dataset when it is missing or has no tables, so the Find
                // below has a table to search.
                if (dsBase.SpecialServicesDataSet == null || dsBase.SpecialServicesDataSet.Tables.Count <= 0)
                {
                    dsBase.SpecialServicesDataSet = new SpecialServicesDataSet();
                }

                bool newrow = false;
                // An existing row for the same service and current package is updated in place.
                // Only a new row is added at the end.
                SpecialServicesDataSet.SpecialServicesTableRow spr = dsBase.SpecialServicesDataSet.SpecialServicesTable.FindBySpecialServiceNameCurrentPackage(ddlSpecialServices.SelectedItem.Value, dsBase.CurrentPackage);

                if (spr == null)
                {
                    spr = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
                    newrow = true;
                }

                // These flags are set on dsBase here. Removing a row in ssGridView_RowCommand
                // clears IsCOD, but nothing on this page clears IsResidential or
                // PlanForSaturdayDelivery.
                if (ddlSpecialServices.SelectedItem.Value == "Collect On Delivery" || ddlSpecialServices.SelectedItem.Value == "Electronic Collect On Delivery")
                {
                    dsBase.IsCOD = true;
                }

                if (ddlSpecialServices.SelectedItem.Value == "Residential Delivery")
                {
                    dsBase.IsResidential = true;
                }

                if (ddlSpecialServices.SelectedItem.Value == "Saturday Delivery")
                {
                    dsBase.PlanForSaturdayDelivery = true;
                }

                // The site rule row decides which inputs are saved, so it matches the inputs
                // LoadSS displayed for the same rules.
                SpecialServicesDataSet.SpecialServicesTableRow siteSpecialService = Get(dsBase.SiteName, dsBase.RequestedService, ddlSpecialServices.SelectedItem.Value);
                spr.SpecialServiceName = ddlSpecialServices.SelectedItem.Value;
                spr.CurrentPackage = dsBase.CurrentPackage;
                spr.ShipmentNumber = dsBase.ShipmentNumber;
                spr.ShipmentPackageFlag = siteSpecialService.ShipmentPackageFlag;

                // The type list's visibility comes back from ViewState as LoadSS left it. A hidden
                // list saves an empty type.
                if (ddlServiceTypes.Visible)
                    spr.SpecialServiceTypeValue = ddlServiceTypes.SelectedItem.Value.ToString();
                else
                    spr.SpecialServiceTypeValue = string.Empty;

                // When there is no amount rule, Amount is not set, so an updated row keeps its
                // earlier amount. Value1 to Value3 are cleared instead.
                if (siteSpecialService.SSAmountRule != null && siteSpecialService.SSAmountRule != string.Empty)
                    spr.Amount = GetSSAmount(txtService.Text);

                if (siteSpecialService.SSValue1Rule != null && siteSpecialService.SSValue1Rule != string.Empty)
                    spr.Value1 = txtService1.Text;
                else
                    spr.Value1 = string.Empty;

                if (siteSpecialService.SSValue2Rule != null && siteSpecialService.SSValue2Rule != string.Empty)
                    spr.Value2 = txtService2.Text;
                else
                    spr.Value2 = string.Empty;

                if (siteSpecialService.SSValue3Rule != null && siteSpecialService.SSValue3Rule != string.Empty)
                    spr.Value3 = txtService3.Text;
                else
                    spr.Value3 = "";

                // RefAddrRule is copied even when empty, so the saved row records whether an
                // address rule applied.
                if (siteSpecialService.RefAddrRule != null)
                    spr.RefAddrRule = siteSpecialService.RefAddrRule;
                else
                    spr.RefAddrRule = string.Empty;

                // The new row is added only after its name and package are filled, since those are
                // what FindBySpecialServiceNameCurrentPackage searches on.
                if (newrow)
                    dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(spr);

                // The grid is rebound so the added or changed row shows at once.
                BindSpecialServiceGrid();
            }
        }

        private decimal GetSSAmount(string amount)
        {
            // Amounts that cannot be parsed fall back to zero.
            return GetSSAmount(amount, 0.00M);
        }

        private decimal GetSSAmount(string amount, decimal defaultValue)
        {
            // default to 0.0 if invalid
            try
            {
                // Spaces are stripped, and the parse allows a decimal point, thousands separators
                // and a currency symbol, but no sign. Under an en-US culture "$1, 250.50" becomes
                // "$1,250.50" and then 1250.50, while "-5" throws FormatException and the default
                // is returned.
                return Decimal.Parse(amount.ToString().Trim().Replace(" ", ""), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowCurrencySymbol);
            }
            catch (ArgumentNullException)
            {
                return defaultValue;
            }
            catch (FormatException)
            {
                return defaultValue;
            }
            catch (OverflowException)
            {
                return defaultValue;
            }
        }

        protected void btnBillingAddress_Click(object sender, EventArgs e)
        {
            try
            {
                // Each branch saves dsBase into Session before opening its popup, so the opened
                // page reads the current shipment state.
                if (ddlSpecialServices.SelectedItem.Value == "Hazardous Materials")
                {
                    Session["dsBase"] = dsBase;
                    string hazmatPath = string.Empty;

                    // "FDX" and "SDD" have their own hazmat forms, and every other carrier uses
                    // the DALSALOR form.
                    switch (dsBase.CarrierAbbrev.ToUpper())
                    {
                        case "FDX":
                            hazmatPath = "HazmatFDXG";
                            break;
                        case "SDD":
                            hazmatPath = "HazmatSDD";
                            break;
                        default:
                            hazmatPath = "HazmatDALSALOR";
                            break;
                    }

                    // The page name is put into the script, for example "HazmatSDD.aspx" when the
                    // carrier abbreviation is "sdd" in any case.
                    string popup = "<script language='JavaScript'>window.open('{0}.aspx','','');</script>";
                    Literal1.Text = string.Format(popup, hazmatPath);
                }
                else if (dsBase.CarrierAbbrev == "FDX" & (ddlSpecialServices.SelectedItem.Value == "Accessible Dangerous Goods" || ddlSpecialServices.SelectedItem.Value == "Inaccessible Dangerous Goods"))
                {
                    Session["dsBase"] = dsBase;
                    Literal1.Text = "<script language='JavaScript'>window.open('HazmatFDX.aspx','','');</script>";
                }
                else
                {
                    // The reference address type is chosen from the selected service's value and
                    // stored on dsBase for BillingAddress.aspx to read.
                    dsBase.ReferenceType = ReferenceAddressHelper.GetReferenceAddressType(ddlSpecialServices.SelectedItem.Value);
                    Session["dsBase"] = dsBase;
                    string popup = "<script language='JavaScript'>";
                    popup += "window.open('BillingAddress.aspx','','width=515,height=600');";
                    popup += "</script>";
                    Literal1.Text = popup;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler(ex);
            }
        }

        protected void rdAll_CheckedChanged(object sender, EventArgs e)
        {
            // Each level button clears the inputs and rebuilds the list with its code: "" for all,
            // "S" for shipment, "P" for package.
            this.ResetControls();
            this.PopulateDropDownList("");
        }

        protected void rsShipmentSS_CheckedChanged(object sender, EventArgs e)
        {
            this.ResetControls();
            this.PopulateDropDownList("S");
        }

        protected void rdPackageSS_CheckedChanged(object sender, EventArgs e)
        {
            this.ResetControls();
            this.PopulateDropDownList("P");
        }

        private void ExceptionHandler(Exception ex)
        {
            // The exception type and message are saved in session, where ErrorDisplay.aspx can
            // read them.
            Session["Error_id"] = ex.GetType().ToString();
            Session["ErrorMessage"] = ex.Message;

            // Messages over 100 characters open the ErrorDisplay popup. A 120-character message
            // opens the popup, while a 40-character one shows in the ShipError validator.
            if (ex.Message.ToString().Length > 100)
            {
                string popup = "<script language='JavaScript'>";
                popup += "window.open('ErrorDisplay.aspx','','width=525,height=575');";
                popup += "</script>";
                Literal1.Text = popup;
            }
            else
            {
                ShipError.ErrorMessage = ex.Message;
                ShipError.Enabled = true;
                ShipError.IsValid = false;
            }
        }
        private void ssGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Hazmat rows keep their edit control untouched. Cell 1 holds the service name.
            if (IsHazmat(e.Item.Cells[1].Text))
                return;

            // Nothing changes unless Session["ReturnDataList"] is set.
            if (Session["ReturnDataList"] == null)
                return;

            SpecialServicesDataSet sset = GetAvailableSpecialServices();
            // Reads only the request cache at package 0, so a row is found only if Get already
            // loaded that service in this request.
            SpecialServicesDataSet.SpecialServicesTableRow spr = sset.SpecialServicesTable.FindBySpecialServiceNameCurrentPackage(e.Item.Cells[1].Text, 0);

            if (spr != null)
            {
                // A service with any type, amount or value rule has something to edit and keeps
                // its button.
                if (spr.SSTypeRule.Length > 0 || spr.SSAmountRule.Length > 0
                    || spr.SSValue1Rule.Length > 0 || spr.SSValue2Rule.Length > 0
                        || spr.SSValue3Rule.Length > 0)
                {
                    return;
                }
                else
                {
                    // With nothing to edit, the EditService button in cell 2 is hidden and the
                    // NotApplicable text is shown.
                    Button button = e.Item.Cells[2].FindControl("EditService") as Button;

                    if (button != null)
                    {
                        button.Visible = false;
                    }

                    Literal literal = e.Item.Cells[2].FindControl("NotApplicable") as Literal;

                    if (literal != null)
                    {
                        literal.Visible = true;
                    }
                }
            }
        }

        private bool IsHazmat(string specialServiceName)
        {
            // The match is exact and case-sensitive, unlike the case-insensitive hazmat check in
            // ssGridView_RowCommand.
            return specialServiceName == "Hazardous Materials" || specialServiceName == "Accessible Dangerous Goods" || specialServiceName == "Inaccessible Dangerous Goods";
        }

        protected void ssGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument carries the grid row index. Commands with no argument are ignored.
            if (e.CommandArgument == null || e.CommandArgument.ToString().Length == 0)
            {
                return;
            }

            int rowindex = Convert.ToInt32(e.CommandArgument);

            if (string.Compare(e.CommandName, "Change", true) == 0)
            {
                // The two data-key values are placed in the array name first, the order Rows.Find
                // needs to match the table's primary key columns.
                string specialServiceType = ssGridView.DataKeys[rowindex].Values[0].ToString();
                string specialServiceName = ssGridView.DataKeys[rowindex].Values[1].ToString();
                string[] keys = { specialServiceName, specialServiceType };

                DataRow tableRow = dsBase.SpecialServicesDataSet.Tables[0].Rows.Find(keys);

                if (tableRow == null)
                {
                    return;
                }

                // When the row's ShipmentPackageFlag differs from the current level code, the list
                // is rebuilt with all services and rdAll is checked. For example, level "S" and
                // flag "P" give a full list.
                if (GetLevelCode() != tableRow["ShipmentPackageFlag"].ToString())
                {
                    rdAll.Checked = true;
                    PopulateDropDownList(string.Empty);
                }

                // The item whose text equals the stored name is selected, and LoadSS rebuilds the
                // inputs for it. Saved values are then copied into the type list and the visible
                // text boxes.
                ddlSpecialServices.ClearSelection();
                if (ddlSpecialServices.Items.FindByText(specialServiceName) != null)
                {
                    ddlSpecialServices.Items.FindByText(specialServiceName).Selected = true;
                    LoadSS();
                }

                // The saved type is selected only if LoadSS bound a type with that value.
                // Otherwise the default selection stays.
                if (tableRow["SpecialServiceTypeValue"] != null && tableRow["SpecialServiceTypeValue"] != System.DBNull.Value)
                {
                    ddlServiceTypes.ClearSelection();
                    string specialServiceTypeValue = tableRow["SpecialServiceTypeValue"].ToString();

                    if (ddlServiceTypes.Items.FindByValue(specialServiceTypeValue) != null)
                    {
                        ddlServiceTypes.Items.FindByValue(specialServiceTypeValue).Selected = true;
                    }
                }

                // Only visible boxes are filled, which are the ones the service's rules call for.
                // Saving with btnSet_Click then updates the same row.
                if (txtService.Visible)
                {
                    txtService.Text = tableRow["Amount"].ToString();
                }

                if (txtService1.Visible)
                {
                    txtService1.Text = tableRow["Value1"].ToString();
                }

                if (txtService2.Visible)
                {
                    txtService2.Text = tableRow["Value2"].ToString();
                }

                if (txtService3.Visible)
                {
                    txtService3.Text = tableRow["Value3"].ToString();
                }
            }

            if (string.Compare(e.CommandName, "Remove", true) == 0)
            {
                string specialServiceType = ssGridView.DataKeys[rowindex].Values[0].ToString();
                string specialServiceName = ssGridView.DataKeys[rowindex].Values[1].ToString();
                string[] keys = { specialServiceName, specialServiceType };

                // Remove it
                DataRow tableRow = dsBase.SpecialServicesDataSet.Tables[0].Rows.Find(keys);

                if (tableRow != null)
                {
                    // Rows.Remove takes the row out of the table. AcceptChanges then marks every
                    // remaining row in the dataset as unchanged.
                    dsBase.SpecialServicesDataSet.Tables[0].Rows.Remove(tableRow);
                    dsBase.SpecialServicesDataSet.AcceptChanges();

                    // Removing a COD, hazmat or signature service resets the matching dsBase flag.
                    // The name checks ignore case.
                    if (specialServiceName.Equals("Collect On Delivery", StringComparison.InvariantCultureIgnoreCase) ||
                        specialServiceName.Equals("Electronic Collect On Delivery", StringComparison.InvariantCultureIgnoreCase))
                    {
                        dsBase.IsCOD = false;
                    }

                    if (specialServiceName.Equals("Hazardous Materials", StringComparison.InvariantCultureIgnoreCase) ||
                        specialServiceName.Equals("Accessible Dangerous Goods", StringComparison.InvariantCultureIgnoreCase) ||
                        specialServiceName.Equals("Inaccessible Dangerous Goods", StringComparison.InvariantCultureIgnoreCase))
                    {
                        dsBase.IsHazmat = false;
                    }

                    if (IsSignatureService(specialServiceName))
                    {
                        dsBase.SignatureRequired = SignatureOption.None;
                    }
                }

                // The grid is rebound whether or not the row was found, so it matches the table.
                BindSpecialServiceGrid();
            }
        }

        protected bool IsSignatureService(string specialServiceName)
        {
            // Null, empty or whitespace names count as not a signature service.
            if (string.IsNullOrWhiteSpace(specialServiceName))
            {
                return false;
            }

            // The name is compared without case against the fixed list, so "signature required"
            // returns true and SignatureRequired is reset to None on removal.
            return new string[]
            {
                "Adult Signature",
                "Adult Signature Required",
                "Adult Signature Restricted Delivery",
                "Certified Mail Adult Signature Required",
                "Certified Mail Adult Signature Restricted Delivery",
                "Commercial Signature Required",
                "Delivery Confirmation Adult Signature Required",
                "Delivery Confirmation Signature Required",
                "Delivery Signature",
                "Direct Signature Required",
                "Indirect Signature Required",
                "Residential Signature Required",
                "Signature Confirmation",
                "Signature Confirmation Restricted Delivery",
                "Signature Options Adult Signature Required",
                "Signature Options Direct Signature Required",
                "Signature Options Indirect Signature Required",
                "Signature Options Service Default",
                "Signature Required"
            }.Any(new Func<string, bool>((x) => x.Equals(specialServiceName, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// When wired to the grid, this empty handler lets Edit commands pass. GridView throws if
        /// it raises RowEditing with no handler attached.
        /// </summary>
        protected void ssGridView_RowEditing(object sender, GridViewEditEventArgs e)
        {

        }
    }

}
