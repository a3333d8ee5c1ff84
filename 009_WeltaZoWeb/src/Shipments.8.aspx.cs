/*
 * Code-behind for the Shipments page: it registers browser scripts that open reports, extensions
 * and the quick-rate popup, rebuilds held package contents for packing stations, checks an in-hand
 * date against the estimated delivery date, enforces stop orders and turns text box input into
 * numbers. Most methods read and write the page's dsBase shipment object, so they depend on it
 * being bound from the form first, as btnRate_Click does before rating. Event handlers catch every
 * exception and pass it to ExceptionHandler, which wraps, logs and shows it in the error panel.
 * Report and popup scripts are registered under fixed or per-setting keys, so ASP.NET emits each
 * keyed block only once per response.
 */
using CardPointe;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.ObjectsDatabase;
using WeltaZo.Plugins.Payment;
using WeltaZo.Plugins.ReportPackingCost;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.CustomerService;
using WeltaZo.Web.Examples;
using WeltaZo.Web.Shipping;
using WeltaZo.Web.Support;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WeltaZo.Web
{
    public partial class Shipments : BasePage
    {

        #region private members
        /// <summary>
        /// Helper instances are created with each page object, so each request gets its own and
        /// they keep no state between postbacks.
        /// </summary>
        private DataServices dataServices = new DataServices();
        private WeltaZo.Web.Core.Shipping shipping = new Core.Shipping();
        private Rating rating = new Core.Rating();
        private History history = new History();
        private SpecialServiceHelper specialServiceHelper = new SpecialServiceHelper();

        private partial class CommonSettings
        {
            /// <summary>
            /// Public fields with no logic: each bool starts false and each string starts null
            /// until something assigns it.
            /// </summary>
            public bool AddressBookSelected;
            public bool AutoIncrementShipmentNumber;
            public bool UseNegRateForPackageTotalAmt;
            public string AfterLookupNextField;
            public bool PrintLabel;
            public bool PrintToFile;
            public bool EnableStopOrderChecking;
            public bool RequireDimensionsForParcelCarriers;
            public bool RequireDimensionsForGenericCarriers;
            public bool AddressPatternsEnabled;
            public bool RecentSettingsEnabled;
            public string RecentSettingsTemplate;
            public bool ShowRecallAndReturnsOptions;
            public string CarrierDropDownGrouping;
            public bool ShowPackageContents;
            public bool HideQuickRate;
            public bool UseLastShipDate;
            public string ShipmentNumberWhenEmpty;
            public bool DoTotalOrderRateShop;
            public bool DisableShipmentPageBrowserAutocomplete;
            public bool OnlyPowerUsersCanShipHazmat;
        }
        #endregion

        /// <summary>
        /// Emits client scripts that open reports for the shipment in dsBase, from both the generic
        /// report list on dsBase and the stored report settings table.
        /// </summary>
        private void PrintReports(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            // NEW GENERIC REPORTING
            if (dsBase.ReportType == "Generic" && string.IsNullOrEmpty(dsBase.ReportName) == false)
            {
                // Report names are separated by semicolons with empty entries dropped, so "A;;B"
                // gives two reports, registered under the keys opengenrpt0 and opengenrpt1.
                var reportNames = dsBase.ReportName.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < reportNames.Length; i++)
                {
                    var script = Web.Components.ReportHelper.ScriptToOpenReport(reportNames[i], dsBase);
                    ClientScript.RegisterClientScriptBlock(typeof(Page), "opengenrpt" + i, script, false);
                }
            }

            // OLD REPORT SETTINGS
            var site = new dsSecurity();
            // If no settings come back, or the set has no tables, only the generic reports above
            // are opened.
            var dsReports = ReportSettingsHelper.GetReportSettings();

            if (dsReports != null && dsReports.Tables.Count != 0)
            {
                foreach (DataRow drSetting in dsReports.Tables[0].Rows)
                {
                    // For DALSALOR, a commercial invoice report is skipped when the shipment
                    // carries a "Paperless Invoice" special service, matched without regard to
                    // case.
                    if (dsBase.CarrierAbbrev == "DALSALOR" && string.Compare("Commercial Invoice", drSetting["ReportName"].ToString(), true) == 0)
                    {
                        if (dsBase.SpecialServicesDataSet.SpecialServicesTable.Any(x => string.Compare(x.SpecialServiceName, "Paperless Invoice", true) == 0))
                        {
                            continue; // skip it
                        }
                    }
                    // For FDX, each of commercial invoice, certificate of origin and pro forma
                    // invoice is skipped when the matching "Electronic Trade Document" special
                    // service is present; report names are matched by their ending, so any prefix
                    // is allowed.
                    if (dsBase.CarrierAbbrev == "FDX")
                    {
                        if (drSetting["ReportName"].ToString().EndsWith("Commercial Invoice", StringComparison.OrdinalIgnoreCase))
                        {
                            if (dsBase.SpecialServicesDataSet.SpecialServicesTable.Any(x => string.Compare(x.SpecialServiceName, "Electronic Trade Document - Commercial Invoice", true) == 0))
                            {
                                continue; // skip it
                            }
                        }

                        if (drSetting["ReportName"].ToString().EndsWith("Certificate of Origin", StringComparison.OrdinalIgnoreCase))
                        {
                            if (dsBase.SpecialServicesDataSet.SpecialServicesTable.Any(x => string.Compare(x.SpecialServiceName, "Electronic Trade Document - Certificate of Origin", true) == 0))
                            {
                                continue; // skip it
                            }
                        }

                        if (drSetting["ReportName"].ToString().EndsWith("Pro Forma Invoice", StringComparison.OrdinalIgnoreCase))
                        {
                            if (dsBase.SpecialServicesDataSet.SpecialServicesTable.Any(x => string.Compare(x.SpecialServiceName, "Electronic Trade Document - Pro forma Invoice", true) == 0))
                            {
                                continue; // skip it
                            }
                        }
                    }

                    string oscrpt;

                    // A setting applies only when both its service code and its site name equal
                    // those of the shipment, ignoring case.
                    if (dsBase.RequestedService.Equals(drSetting["SiteServiceCode"].ToString(), StringComparison.InvariantCultureIgnoreCase)
                        && dsBase.SiteName.Equals(drSetting["SiteName"].ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        oscrpt = Components.ReportHelper.ScriptToOpenReport(drSetting["ReportName"].ToString(), dsBase);
                        // The key includes the setting's id, so two settings for the same report
                        // still give two scripts, while a repeat of the same id is registered only
                        // once.
                        ClientScript.RegisterClientScriptBlock(typeof(Page), "openrpt" + drSetting["ReportSettingsId"].ToString(), oscrpt, false);
                    }
                }
            }
        }
        /// <summary>
		/// used before special service form loaded(basically anywhere the form is displayed)
		/// </summary>
		private void LoadFormEditor(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            // Reads the weight field without the flag that btnRate_Click passes as true.
            dsBase.ActualWeight = ParseWeightField(false);

            DataSet dsReports = ReportSettingsHelper.GetReportSettings();

            // Without report settings the method returns here, so neither the extension form nor
            // the bill of lading nor the packing contents are opened.
            if (dsReports == null || dsReports.Tables.Count == 0)
            {
                return;
            }

            // bring up the extension first (non-modal)
            LoadExtensionForm(dsBase);

            // Every setting whose report name ends with "Bill Of Lading" and matches the
            // shipment's service and site fires the bill of lading handler, so more than one match
            // triggers it more than once.
            foreach (DataRow drSetting in dsReports.Tables[0].Rows)
            {
                // auto-open the bol
                if (drSetting["ReportName"].ToString().EndsWith("Bill Of Lading") && !string.IsNullOrEmpty(dsBase.RequestedService) && dsBase.RequestedService.Equals(drSetting["SiteServiceCode"].ToString(), StringComparison.InvariantCultureIgnoreCase)
                    && dsBase.SiteName.Equals(drSetting["SiteName"].ToString(), StringComparison.InvariantCultureIgnoreCase)) // auto-open the BoL
                {
                    lnkBillOfLading_Click(this, new EventArgs());
                }
            }

            PackingSettings settings = PackingSettingsHelper.GetSettings(dsBase.WorkstationName);
            // Package contents open automatically only on a packing station and only while the
            // IsPacking session value is unset.
            if ((settings.IsPackingStation) && Session["IsPacking"] == null)
            {
                // Both the table check and the row count check must pass; an empty or missing
                // commodities table skips the packing step.
                if (dsBase.PackageCommoditiesDataSet?.PackageCommoditiesTable != null)
                {
                    if (dsBase.PackageCommoditiesDataSet?.PackageCommoditiesTable.Rows.Count > 0)
                    {
                        // Recalls skip reloading held contents but still open the package contents
                        // view.
                        if (!dsBase.IsRecall)
                        {
                            GetHoldPackageContents(dsBase);
                        }
                        lnkPackageContents_Click(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds package rows and assigned commodity quantities from contents held for this
        /// site, order and shipment, and returns at once when nothing is held.
        /// </summary>
        private void GetHoldPackageContents(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            var packageContents = dataServices.GetPackageContentsHold(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber);
            if (packageContents == null || packageContents.Count == 0)
            {
                return;
            }

            var holdPackageNumber = 0;
            foreach (var item in packageContents)
            {
                // Package number, weight and dimensions are parsed with int.Parse and
                // decimal.Parse, so a non-numeric stored value throws.
                int pcknum = int.Parse(item["PackageNumber"].ToString());
                // From package 2 on, the previous package is passed to
                // UpdatePackageContentsForNewPackage before this item is applied.
                if (pcknum >= 2)
                {
                    // we need to check for the 'update package contents' that got placed under the previous package.
                    UpdatePackageContentsForNewPackage(dsBase, pcknum - 1);
                }

                // A new package row is added only when the package number differs from the
                // previous item's, so held items for packages 1, 1, 2 add two package rows.
                if (holdPackageNumber != pcknum)
                {
                    holdPackageNumber = pcknum;
                    WeltaZo.Plugins.dsBaseClass.OrderPackagesDataSet.OrderPackagesTableRow opRow = dsBase.OrderPackagesDataSet.OrderPackagesTable.NewOrderPackagesTableRow();
                    opRow.Weight = decimal.Parse(item["PackageWeight"].ToString());
                    opRow.Length = int.Parse(item["PackageLength"].ToString());
                    opRow.Width = int.Parse(item["PackageWidth"].ToString());
                    opRow.Height = int.Parse(item["PackageHeight"].ToString());
                    opRow.PackageNumber = int.Parse(pcknum.ToString());
                    dsBase.OrderPackagesDataSet.OrderPackagesTable.AddOrderPackagesTableRow(opRow);
                    dsBase.OrderPackagesDataSet.AcceptChanges();

                    // Current and total package counts follow the latest new package, so in the
                    // example above both end at 2.
                    dsBase.CurrentPackage = holdPackageNumber;
                    dsBase.TotalPackages = holdPackageNumber;
                }

                WeltaZo.Plugins.dsBaseClass.PackageCommoditiesDataSet.PackageCommoditiesTableRow pcRow;
                // The commodity row is found by package number, invoice line and part number; with
                // no match the held quantity is ignored.
                pcRow = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable
                    .Where(x => x.PackageNumber == pcknum && x.InvoiceLineNumber == item["InvoiceLineNumber"].ToString() && x.PartNumber == item["PartNumber"].ToString())
                    .FirstOrDefault();

                if (pcRow != null)
                {
                    pcRow.CommodityQuantity = int.Parse(item["AssignedQuantity"].ToString());

                }
            }
            // Accepting changes makes the updated quantities the current values of the commodities
            // table.
            dsBase.PackageCommoditiesDataSet.AcceptChanges();
        }

        /// <summary>
        /// Changes commodity rows of the given package and returns without change when that package
        /// already has commodity rows.
        /// </summary>
        private void UpdatePackageContentsForNewPackage(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase, int packageNumber)
        {
            if (dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Any(x => x.PackageNumber == packageNumber))
            {
                return;
            }

            foreach (var item in dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.PackageNumber == packageNumber).ToList()
            )
            {
                // Rows with a quantity and nothing remaining are left as they are.
                if (item.CommodityQuantity > 0 && item.RemainingQuantity == 0)
                {
                    continue;
                }

                // Rows with no quantity are moved to the package after the current one.
                if (item.CommodityQuantity == 0)
                {
                    item.PackageNumber = dsBase.CurrentPackage + 1;
                    continue;
                }

                // A row with both a quantity and a remainder gets an empty copy on the next
                // package, holding the remaining quantity with a commodity quantity of zero.
                if (item.CommodityQuantity > 0 && item.RemainingQuantity > 0)
                {
                    //this is a 'by commodity' newly added row
                    WeltaZo.Plugins.dsBaseClass.PackageCommoditiesDataSet.PackageCommoditiesTableRow newRow = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.NewPackageCommoditiesTableRow();
                    newRow.PackageNumber = packageNumber + 1;
                    newRow.CommodityQuantity = 0;
                    newRow.SalesOrderQuantity = item.SalesOrderQuantity;
                    newRow.RemainingQuantity = item.RemainingQuantity;
                    newRow.Added = item.Added;
                    newRow.OrderNumber = item.OrderNumber;
                    newRow.PartNumber = item.PartNumber;
                    newRow.InvoiceLineNumber = item.InvoiceLineNumber;
                    //copy existing data
                    if (!item.IsLicenseExceptionSymbolNull()) { newRow.LicenseExceptionSymbol = item.LicenseExceptionSymbol; }
                    if (!item.IsLicenseExpirationDateNull()) { newRow.LicenseExpirationDate = item.LicenseExpirationDate; }
                    if (!item.IsLicenseExportNumberNull()) { newRow.LicenseExportNumber = item.LicenseExportNumber; }
                    if (!item.IsCommodityCOTypeNull()) { newRow.CommodityCOType = item.CommodityCOType; }
                    if (!item.IsCommodityCONumberNull()) { newRow.CommodityCONumber = item.CommodityCONumber; }
                    if (!item.IsCommodityDescriptionNull()) { newRow.CommodityDescription = item.CommodityDescription; }
                    if (!item.IsCountryOfManufactureNull()) { newRow.CountryOfManufacture = item.CountryOfManufacture; }
                    if (!item.IsCommodityValueNull()) { newRow.CommodityValue = item.CommodityValue; }
                    if (!item.IsCommodityUnitOfMeasureNull()) { newRow.CommodityUnitOfMeasure = item.CommodityUnitOfMeasure; }
                    if (!item.IsCommodityWeightNull()) { newRow.CommodityWeight = item.CommodityWeight; }
                    if (!item.IsECCNNull()) { newRow.ECCN = item.ECCN; }
                    if (!item.IsHarmonizedCodeNull()) { newRow.HarmonizedCode = item.HarmonizedCode; }
                    if (!item.IsCommodityCurrencyTypeNull()) { newRow.CommodityCurrencyType = item.CommodityCurrencyType; }
                    if (!item.IsCommodityRemarksNull()) { newRow.CommodityRemarks = item.CommodityRemarks; }
                    if (!item.IsMarksAndNumbersNull()) { newRow.MarksAndNumbers = item.MarksAndNumbers; }
                    if (!item.IsSEDLineAmountNull()) { newRow.SEDLineAmount = item.SEDLineAmount; }
                    if (!item.IsEECAgreementNull()) { newRow.EECAgreement = item.EECAgreement; }
                    if (!item.IsEFTAAgreementNull()) { newRow.EFTAAgreement = item.EFTAAgreement; }
                    if (!item.IsNAFTAAgreementNull()) { newRow.NAFTAAgreement = item.NAFTAAgreement; }
                    if (!item.IsSEDRequiredNull()) { newRow.SEDRequired = item.SEDRequired; }
                    if (!item.IsScheduleB1QuantityNull()) { newRow.ScheduleB1Quantity = item.ScheduleB1Quantity; }
                    if (!item.IsScheduleB1UOMNull()) { newRow.ScheduleB1UOM = item.ScheduleB1UOM; }
                    if (!item.IsScheduleB2QuantityNull()) { newRow.ScheduleB2Quantity = item.ScheduleB2Quantity; }
                    // The last two schedule fields fall back to an empty string when the source
                    // value is null.
                    if (!item.IsScheduleB2UOMNull()) { newRow.ScheduleB2UOM = item.ScheduleB2UOM ?? string.Empty; }
                    if (!item.IsScheduleBCodeNull()) { newRow.ScheduleBCode = item.ScheduleBCode ?? string.Empty; }

                    dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.AddPackageCommoditiesTableRow(newRow);
                }
            }
            dsBase.PackageCommoditiesDataSet.AcceptChanges();
        }

        private void LoadExtensionForm(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            // Opens the extension only when the report type is "Extension", compared ignoring
            // case, and a report name is set.
            if (!string.IsNullOrEmpty(dsBase.ReportType) && dsBase.ReportType.Equals("Extension", StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(dsBase.ReportName))
            {
                var script = Web.Components.ReportHelper.ScriptToOpenExtension(dsBase.ReportName, dsBase);
                ClientScript.RegisterClientScriptBlock(typeof(Page), "openext", script, false);
            }
        }

        #region buttons
        /// <summary>
        /// Binds the form into dsBase, validates the destination and then emits scripts that load
        /// rate results into the quick-rate popup.
        /// </summary>
        protected void btnRate_Click(object sender, System.EventArgs e)
        {
            try
            {
                var actualWeight = ParseWeightField(true);
                dsBase.ActualWeight = actualWeight;
                this.BindToBaseClass();

                // Any exception from binding, carrier checks or validation goes to
                // ExceptionHandler, and then no popup scripts are emitted.
                this.CheckForCarrierSelection(dsBase);
                if (!string.IsNullOrEmpty(dsBase.ShipToCountry))
                {
                    // A United States destination is recognised by name, by "USA" or "US", or by
                    // the numeric code "840", ignoring case.
                    if (dsBase.ShipToCountry.Equals("United States", StringComparison.InvariantCultureIgnoreCase) ||
                        dsBase.ShipToCountry.Equals("USA", StringComparison.InvariantCultureIgnoreCase) ||
                        dsBase.ShipToCountry.Equals("US", StringComparison.InvariantCultureIgnoreCase) ||
                        dsBase.ShipToCountry.Equals("840", StringComparison.InvariantCultureIgnoreCase))
                    {
                        StandardPostalServiceStateZipCodeInfo stateZip;
                        // A state and zip pair that fails to parse is an error only when the zip
                        // is empty; a zip that is present but fails to parse passes through.
                        if (!StandardPostalServiceStateZipCodeInfo.TryParse(dsBase.ShipToState, dsBase.ShipToZip, out stateZip))
                        {
                            if (string.IsNullOrEmpty(dsBase.ShipToZip))
                            { throw new ArgumentException("Ship to zip is required"); }
                        }
                    }
                }

                dsBase.AccountName = this.GetSelectedAccountName();
                dsBase.AccountNumber = ddlAccount.SelectedItem == null ? string.Empty : ddlAccount.SelectedItem.Value;

                // The random number goes into the query string of the rate view URL, so each
                // request for the popup uses a new address.
                var rid = AppHelper.GetRandomNumber();

                var initScript = "$().ready(function() {" +
                "$('#qrBox').jqm({ ajax: 'RateResultView.aspx?rid=" + rid + @"', ajaxText: '<div align=""center""><img src=""Content/Images/working.gif"" alt=""loading rates"" /></div>'," +
                 "target: 'div.jqmQRContent',overlay: 50, overlayClass: 'qrOverlay' }); ";
                // The init script leaves the ready function open and the closing "});" is added
                // here; it must be registered before the show script, so the popup is set up
                // before it is shown.
                this.ClientScript.RegisterClientScriptBlock(typeof(Page), "InitQR", initScript + "});", true);

                var showScript = "$().ready(function() {$('#qrBox').jqmShow(); });";
                this.ClientScript.RegisterClientScriptBlock(typeof(Page), "ShowQR", showScript, true);
            }
            catch (Exception ex)
            {
                ExceptionHandler(ex);
            }
        }

        /// <summary>
        /// Exceptions that are not TransactionException are wrapped so logging and display have one
        /// type to handle.
        /// </summary>
        private void ExceptionHandler(Exception ex)
        {
            var error = ex as TransactionException;
            if (error == null) { error = new TransactionException(ex); }
            var logger = new TransactionExceptionLogger();
            logger.Log(error);
            this.ShowSimpleErrorMessage(error);
        }
        #endregion

        /// <summary>
        /// Null input does nothing; otherwise the message, source and a preview title are shown and
        /// the panel is made visible.
        /// </summary>
        private void ShowSimpleErrorMessage(TransactionException exception)
        {
            if (exception != null)
            {
                this.ErrorMessage.Text = exception.Message;
                // The source label is set only for non-application errors and is not cleared
                // otherwise, so HideErrorMessage is what empties it.
                if (exception.SourceType != TransactionExceptionSourceType.Application)
                {
                    this.ErrorSource.Text = "source - plugin";
                }

                // Titles longer than 65 characters are cut and given "...", so a 70-character
                // title is shown as 68 characters.
                if (exception.ErrorTitle.Length > 65)
                {
                    this.ErrorPreviewLabel.Text = exception.ErrorTitle.Substring(0, 65) + "...";
                }
                else
                {
                    this.ErrorPreviewLabel.Text = exception.ErrorTitle;
                }

                // An empty or whitespace preview falls back to a generic text, so the panel always
                // has a visible title.
                if (string.IsNullOrWhiteSpace(this.ErrorPreviewLabel.Text))
                {
                    this.ErrorPreviewLabel.Text = "Unable to perform action";
                }

                this.ErrorPanel.Visible = true;
            }
        }

        private void HideErrorMessage()
        {
            this.ErrorMessage.Text = string.Empty;
            this.ErrorSource.Text = string.Empty;
            this.ErrorPreviewLabel.Text = string.Empty;
            this.ErrorPanel.Visible = false;
        }

        /// <summary>
        /// Null or empty maps and absent keys all give an empty string, never null from this
        /// method.
        /// </summary>
        private static string GetValueOrEmpty(Dictionary<string, string> map, string key)
        {
            if (map == null || map.Count == 0) { return string.Empty; }
            if (map.ContainsKey(key))
            {
                return map[key];
            }

            return string.Empty;
        }

        /// <summary>
        /// Only text that bool.TryParse accepts counts, so "True" or "false" parse in any case,
        /// while "yes", "1" or a missing key give false.
        /// </summary>
        private static bool GetBoolean(Dictionary<string, string> map, string key)
        {
            string val = GetValueOrEmpty(map, key);
            if (val.Length == 0) { return false; }
            bool bVal;
            if (bool.TryParse(val, out bVal))
            {
                return bVal;
            }

            return false;
        }

        private void CheckInHandDate(DateTime? inhand)
        {
            CheckInHandDate(inhand, false);
        }

        /// <summary>
        /// When attemptToBind is set and no date was passed, the in-hand date is read from the
        /// form; a null date or an empty service stops the check.
        /// </summary>
        private void CheckInHandDate(DateTime? inhand, bool attemptToBind)
        {
            if (inhand == null && attemptToBind)
            {
                inhand = this.GetInhandDateFromForm();
            }

            if (inhand == null) { return; }

            if (string.IsNullOrEmpty(dsBase.RequestedService))
            {
                return;
            }

            // Missing service levels, and SDD services, are filled from a transit-time lookup,
            // except FDX, which returns before any delivery date is computed.
            if (dsBase.ServiceLevel == 0 || string.Compare(dsBase.CarrierAbbrev, "SDD", true) == 0)
            {
                // try to find the transit for the region
                if (string.Compare(dsBase.CarrierAbbrev, "FDX", true) == 0)
                {
                    // skip it MK 5567 - FedEx Transit times for Canadian Shipments - avoid long stuff for just .ca
                    return;
                }
                else
                {
                    dsBase.ServiceLevel = rating.TransitTimes(dsBase.SiteName, dsBase.ShipToCity, dsBase.ShipToState, dsBase.ShipToZip, dsBase.ShipToCountry, "0", dsBase.CarrierAbbrev, dsBase.RequestedService, dsBase.AccountName, dsBase.AccountNumber);
                }
            }

            // The ship date is parsed with the current culture, and an unparseable value throws.
            DateTime shipDate = System.DateTime.Parse(dsBase.ShipDate);
            // hard-coded for priority to add a day...ehhh! (carriers giving bad service levels for these odd ones)
            bool priorityOvernight = false;
            // These carriers and UPSSP services are treated like Saturday delivery when the
            // delivery date is computed.
            if (dsBase.CarrierAbbrev == "PBI" || dsBase.CarrierAbbrev == "POS" || dsBase.CarrierAbbrev == "STP" || dsBase.CarrierAbbrev == "END" || dsBase.CarrierAbbrev == "PWT"
                || dsBase.ActualService == "UPSSP" || dsBase.ActualService == "UPSSP1" || dsBase.ActualService == "UPSSPBPM" || dsBase.ActualService == "UPSSPM")
            {
                priorityOvernight = true;
            }


            // 5928 - Saturday Delivery check - PAC
            bool hasSaturdayDeliveryService = dsBase.SpecialServicesDataSet.SpecialServicesTable.FirstOrDefault(x => x.SpecialServiceName.Equals("Saturday Delivery", StringComparison.InvariantCultureIgnoreCase)) != null;
            bool isSaturdayDelivery = dsBase.PlanForSaturdayDelivery || hasSaturdayDeliveryService || priorityOvernight;

            // Saturday delivery counts when planned on the shipment, when a "Saturday Delivery"
            // special service is present, or for the carriers above.
            dsBase.DeliveryDateTime = dataServices.GetDeliveryDate(shipDate, dsBase.ServiceLevel, isSaturdayDelivery);

            if (dsBase.DeliveryDateTime == null) { return; }

            // now we have to check the deliveryDate, and if the priorityOvernightCorrection bumped it up to 3 days, we have to correct the date by a business day.
            if (inhand.Value.Date.CompareTo(dsBase.DeliveryDateTime.Value.Date) < 0)
            {
                // now we're going to see if there's some sort of adjustment to update the date
                ShipNotes.Add(dsBase, dsBase.RequestedService, string.Format("Time and Transit - may not make in hand date '{0}'", inhand.Value.ToShortDateString()), ShippingNoteType.Warning);
                // Notes are reloaded so the new warning shows in the current response.
                this.ReloadShippingNotes();
            }
        }

        private void AddCarrierServiceNotes()
        {
            // Adds an information note on customs identification only for DALSALOR shipments to
            // China, matched by name, two-letter code or numeric code 156.
            if (string.Compare(dsBase.CarrierAbbrev, "DALSALOR", true) == 0)
            {
                // MK 5446 -> Chinese regulations
                if (dsBase.ShipToCountry.Equals("China", StringComparison.OrdinalIgnoreCase) ||
                dsBase.ShipToCountry.Equals("CN", StringComparison.OrdinalIgnoreCase) ||
                dsBase.ShipToCountry.Equals("CN", StringComparison.OrdinalIgnoreCase) ||
                dsBase.ShipToCountry.Equals("156", StringComparison.OrdinalIgnoreCase))
                {
                    ShipNotes.Add(dsBase, "China Customs Regulations", "If Shipper ID and ID Type and/or Consignee ID and ID Type is not provided in the China International " +
                        "Shipment, the shipment may be held in customs", ShippingNoteType.Information);
                }
            }
        }

        private DateTime? GetInhandDateFromForm()
        {
            // Only a TextBox with the ID "InHandDate" inside Panel1 is read; any other control
            // type gives null.
            var ctl = Panel1.FindControl("InHandDate");
            if (ctl != null && ctl is TextBox)
            {
                return this.GetOptionalDate(((TextBox)ctl).Text);
            }

            return null;
        }

        public static String DoParseDimensionInput
        {
            get
            {
                // A missing setting counts as false, and the value is lowercased, so the property
                // yields text such as "true" or "false".
                var parse = SettingsHelper.GetApplicationSetting("EnableDimensionParsingForScannedInput") ?? bool.FalseString;
                return parse.ToLower();
            }
        }

        #region validation stuff
        /// <summary>
        /// Throws a StopOrderException when a stop order matching the shipment exists and is not
        /// released, adding its stop message when there is one.
        /// </summary>
        private void EnforceStopOrders()
        {
            StopOrder stopOrder = StopOrderHelper.GetStopOrder(dsBase.SiteName, dsBase.OrderNumber, dsBase.InternalShipmentNumber,
                dsBase.RequestedService, dsBase.CustomerPreference, dsBase.ShipToCustomer, dsBase.ShipToState, dsBase.ShipToZip,
                dsBase.ReferenceS1, dsBase.ReferenceS2, dsBase.ReferenceS3, dsBase.ReferenceS4);
            if (stopOrder != null && !stopOrder.IsReleased)
            {
                if (!string.IsNullOrEmpty(stopOrder.StopMessage))
                {
                    throw new WeltaZo.Plugins.StopOrderException(string.Format("Order: {0} has been stopped from processing. {1}", dsBase.OrderNumber, stopOrder.StopMessage));
                }
                else
                {
                    throw new WeltaZo.Plugins.StopOrderException(string.Format("Order: {0} has been stopped from processing.", dsBase.OrderNumber));
                }
            }
        }
        #endregion

        #region control-numeric-conversions

        /// <summary>
        /// Rounds half away from zero, so 2.5 gives 3; any nonzero value that rounds to zero or
        /// less, such as 0.4 or -3, gives 1.
        /// </summary>
        private int GetValueForDimension(TextBox ctl)
        {
            try
            {
                // Empty or unparseable text becomes 0 here, so the method returns 0, and a value
                // too large for an int is caught and also gives 0.
                var val = GetDecimalOrZero(ctl.Text);
                if (val == 0) { return 0; }
                var ourVal = Convert.ToInt32(Math.Round(val, MidpointRounding.AwayFromZero));
                return ourVal <= 0 ? 1 : ourVal;
            }
            catch { return 0; }
        }

        private int GetNumericOrOne(TextBox ctl)
        {
            return GetNumeric(ctl, 1);
        }

        private int GetNumericOrZero(TextBox ctl)
        {
            return GetNumeric(ctl, 0);
        }

        /// <summary>
        /// A null control throws; text that int.TryParse rejects, such as "1.5", returns the
        /// default cast to int.
        /// </summary>
        private int GetNumeric(TextBox ctl, decimal defaultValue)
        {
            if (ctl == null)
            {
                throw new ArgumentNullException("TextBox");
            }

            int val;
            if (ctl.Text.Length > 0 && int.TryParse(ctl.Text, out val))
            {
                return val;
            }

            return (int)defaultValue;
        }

        /// <summary>
        /// Unlike the other overload, a null control returns the fallback, and values above
        /// doNotExceed throw with the friendly name; there is no lower bound.
        /// </summary>
        private int GetNumeric(TextBox ctl, int whenNullOrEmptyOrInvalid, int doNotExceed, string friendlyName)
        {
            int val;
            if (ctl != null && ctl.Text.Length > 0 && int.TryParse(ctl.Text, out val))
            {
                if (val > doNotExceed)
                {
                    throw new ArgumentException(string.Format("{0} exceeds the maximum value.", friendlyName ?? "Value"));
                }

                return val;
            }

            return whenNullOrEmptyOrInvalid;
        }

        private decimal GetDecimalOrZero(object value)
        {
            // Null, DBNull and empty text all give 0 before the string overload is tried.
            if (value == null || value == System.DBNull.Value || string.IsNullOrEmpty(value.ToString()))
            {
                return 0;
            }

            return GetDecimalOrZero(value.ToString());
        }

        private decimal GetDecimalOrZero(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            decimal dcml;
            // Parsing uses NumberStyles.Any with the invariant culture, so "1,234.50" gives
            // 1234.50 and "(5)" gives -5; anything else that fails gives 0.
            if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out dcml))
            {
                return dcml;
            }

            return 0;
        }
        #endregion

        /// <summary>
        /// Opens special services for the package level; failures go to ExceptionHandler and show
        /// in the error panel.
        /// </summary>
        protected void Linkbutton1_Click(object sender, EventArgs e)
        {
            try
            {
                this.OpenSpecialServices("package");
            }
            catch (Exception ex)
            {
                ExceptionHandler(ex);
            }
        }

        protected void OpenRecentShipmentButton_Click(object sender, EventArgs e)
        {
        }
    }
}
