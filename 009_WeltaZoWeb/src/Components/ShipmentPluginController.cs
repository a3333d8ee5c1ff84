/*
 * Adapts an IShipmentsPlugin2 to the IShipmentsPlugin hooks and adds the shipping work around each
 * call. Lookup gathers order data from the session or the shipment, lets the plugin fill it,
 * resolves the requested service, fills default export and commodity rows when the shipment needs
 * them, and can ship on the spot. Ship hooks build package and shipment data-out objects with
 * freight-out amounts, and After_Ship may record the package through a stored procedure before the
 * plugin sees it. SWOG adds turn one-time session data into commodities and a linked child order.
 * Most hooks rewrap failures as ShipmentTransactionException carrying site, order, shipment and
 * package.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using WeltaZo.Plugins;
using WeltaZo.Plugins.DataIn;
using WeltaZo.Plugins.DataOut;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.FreightOut;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Core;
using WeltaZo.Web.Support;
using Newtonsoft.Json;
using System.Web;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// Holds no per-shipment state of its own. Everything about a shipment travels in the
    /// dsBaseClass passed to each call, apart from the ASP.NET session values read during lookup
    /// and SWOG add.
    /// </summary>
    public class ShipmentPluginController : IShipmentsPlugin
    {
        /// <summary>
        /// The plugin that receives every hook. Its exceptions are wrapped by the methods below,
        /// except where a handler rethrows a type unchanged.
        /// </summary>
        private readonly IShipmentsPlugin2 actualPlugin;
        /// <summary>
        /// When true, IsValidAutoShip refuses, so a lookup flagged DoShipOnLookup only adds an
        /// informational note instead of shipping.
        /// </summary>
        private readonly bool autoShipDisabled;

        /// <summary>
        /// Auto-ship stays allowed through this constructor.
        /// </summary>
        public ShipmentPluginController(IShipmentsPlugin2 actualPlugin)
            : this(actualPlugin, false)
        {
        }

        public ShipmentPluginController(IShipmentsPlugin2 actualPlugin, bool autoShipDisabled)
        {
            this.actualPlugin = actualPlugin;
            this.autoShipDisabled = autoShipDisabled;
        }

        public void ResetPage()
        {
            // No shipment is at hand here, so failures are wrapped in the plain
            // TransactionException without order details.
            try
            {
                actualPlugin.ResetPage();
            }
            catch (Exception ex)
            {
                throw new TransactionException(TransactionExceptionSourceType.ShipmentPlugin, "ResetPage", ex);
            }
        }

        /// <summary>
        /// Reads order data that an earlier request left as JSON under session key "DSHC-GetOrder".
        /// This method leaves the key in place. A missing key, empty text or JSON that fails to
        /// deserialize all give null, and On_Lookup then builds the data from the shipment instead.
        /// </summary>
        private LookupDataIn GetFromSession()
        {
            try
            {
                var json = HttpContext.Current.Session["DSHC-GetOrder"] as string;
                if (!string.IsNullOrEmpty(json))
                {
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<LookupDataIn>(json);
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Works like GetFromSession for key "DSHC-GetOrderSwog", except the finally removes the
        /// key whether reading succeeded, failed or found nothing. Each value stored there is
        /// therefore read by at most one Before_SWOG_Add call.
        /// </summary>
        private LookupDataIn GetFromSessionSwog()
        {
            try
            {
                var json = HttpContext.Current.Session["DSHC-GetOrderSwog"] as string;
                if (!string.IsNullOrEmpty(json))
                {
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<LookupDataIn>(json);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                HttpContext.Current.Session.Remove("DSHC-GetOrderSwog");
            }
            return null;
        }

        /// <summary>
        /// Lookup runs in this order: recall or plugin lookup, service resolution, export and
        /// commodity defaults, then optional auto-ship. ResolveRequestedService must run before
        /// DoMergeExportInfo and IsValidAutoShip, because it may set RateShopGroup, and a rate shop
        /// group turns off both the export merge and auto-ship.
        /// </summary>
        public dsBaseClass On_Lookup(dsBaseClass dsBase)
        {
            try
            {
                // A recall replaces dsBase with the stored shipment, and the plugin's On_Lookup is
                // not called on this path.
                if (dsBase.IsRecall)
                {
                    dsBase = RecallLookup(dsBase);
                }
                else
                {
                    // Session data from an earlier request takes precedence. A fresh object is
                    // built from the shipment's own fields only when none is there. The plugin
                    // fills or changes dataIn, and Map copies the result back onto dsBase.
                    var dataIn = GetFromSession();
                    if (dataIn == null)
                        dataIn = DataInMapper.Create(dsBase);
                    actualPlugin.On_Lookup(dsBase, dataIn);
                    DataInMapper.Map(dataIn, dsBase);
                }

                ResolveRequestedService(dsBase);

                // Default Shipment Export and Package Commodities
                if (DoMergeExportInfo(dsBase))
                {
                    // Defaults are merged before the shipment's own ExportInfo, so ExportInfo
                    // values win where both are set; the commodity merge follows the same order.
                    // Before_International runs last, so the plugin sees the filled rows.
                    MergeDefaultShipmentExport(dsBase, dsBase.CarrierAbbrev);
                    if (dsBase.HasExportInfo)
                    {
                        MergeExportInfo(dsBase);
                    }
                    // Tested separately from the export decision because a Puerto Rico ship-to
                    // alone does not bring in commodity defaults.
                    if (DoMergeCommodityInfo(dsBase))
                    {
                        MergeDefaultCommodity(dsBase, dsBase.CarrierAbbrev);
                    }
                    if (dsBase.HasExportInfo)
                    {
                        MergeCommodityInfo(dsBase);
                    }

                    Before_International(dsBase);
                }

                // Auto-ship ships inside the lookup, then runs the post-ship hooks as they would
                // run after a normal ship.
                if (dsBase.DoShipOnLookup)
                {
                    if (IsValidAutoShip(dsBase))
                    {
                        // Fills any missing dimension from the Dimensions text before the carrier
                        // call.
                        SetDims(dsBase);
                        var spHelper = new SpecialServiceHelper();
                        spHelper.SetPreShipSpecialServices(dsBase, false);
                        // Label printing is held back while auto-ship runs. The catch below clears
                        // the flag again if shipping fails.
                        dsBase.SuppressShippingPrintLabel = true;
                        AppHelper.DailyPickupPluginController.On_Ship(dsBase, null);

                        try
                        {
                            // Validation and the quick ship share one try. A failure in either
                            // clears label suppression, adds a warning note and surfaces as
                            // DoShipOnLookupException carrying the original message and exception,
                            // so After_Ship is not reached.
                            BasicFieldValidator.ValidateAutoShipInformation(dsBase);
                            new Shipping().BaseQuickShip(dsBase);
                        }
                        catch (Exception ex)
                        {
                            dsBase.SuppressShippingPrintLabel = false;
                            dsBase.ShippingNotes.Add(new ShippingNote() { Title = "Auto Ship", Message = "Auto Ship transaction not complete.", ShippingNoteType = ShippingNoteType.Warning });
                            throw new DoShipOnLookupException(ex.Message, ex);
                        }

                        // After_Ship records the package and calls the plugin. After_Last_Package
                        // follows only when the shipment reports all packages shipped.
                        After_Ship(dsBase);

                        if (dsBase.AllPackagesShipped)
                        {
                            After_Last_Package(dsBase);
                        }
                    }
                    else
                    {
                        // Reached when auto-ship is turned off for this controller, the shipment
                        // is in planning, or a rate shop group is set.
                        dsBase.ShippingNotes.Add(new ShippingNote() { Title = "Auto Ship", Message = "Auto Ship unavailable for this shipment.", ShippingNoteType = ShippingNoteType.Information });
                    }
                }

                return dsBase;
            }
            catch (ShipmentTransactionException)
            {
                // Already carries shipment context, as RecallLookup's wrapper does, so it passes
                // through rather than being wrapped twice.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped with the shipment's site, order, shipment and
                // current package, tagged "On_Lookup".
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "On_Lookup", ex);
            }
        }

        /// <summary>
        /// Decides whether lookup fills shipment export data. A rate shop group returns false
        /// first. Otherwise the result is true when the service is international, the ship-to is
        /// military or territory with CN22, or the country is Puerto Rico, and
        /// ApplyDefaultShipmentExport equals "True". It is also true when export rows already exist
        /// or ExportInfo is present. Example: a domestic service with no rows and no ExportInfo
        /// gives false.
        /// </summary>
        private bool DoMergeExportInfo(dsBaseClass dsBase)
        {
            if (!string.IsNullOrEmpty(dsBase.RateShopGroup))
                return false;
            if (dsBase.ServiceIsInternational || AddressPatterns.IsShipToMilitaryOrTerritoryWithCn22(dsBase) || CountryHelper.IsPuertoRico(dsBase.ShipToCountry))
            {
                if (SettingsHelper.ApplicationSettingEquals("ApplyDefaultShipmentExport", bool.TrueString))
                {
                    return true;
                }
            }
            if (AppHelper.HasRows(dsBase.ShipmentExportDataSet))
                return true;
            if (dsBase.HasExportInfo)
                return true;
            return false;
        }

        /// <summary>
        /// Makes the same decision for commodity rows, using ApplyDefaultPackageCommodity and
        /// PackageCommoditiesDataSet, without the Puerto Rico case.
        /// </summary>
        private bool DoMergeCommodityInfo(dsBaseClass dsBase)
        {
            if (!string.IsNullOrEmpty(dsBase.RateShopGroup))
                return false;
            if (dsBase.ServiceIsInternational || AddressPatterns.IsShipToMilitaryOrTerritoryWithCn22(dsBase))
            {
                if (SettingsHelper.ApplicationSettingEquals("ApplyDefaultPackageCommodity", bool.TrueString))
                {
                    return true;
                }
            }
            if (AppHelper.HasRows(dsBase.PackageCommoditiesDataSet))
                return true;
            if (dsBase.HasExportInfo)
                return true;
            return false;
        }

        /// <summary>
        /// Handles one export row per shipment. With no row, it builds one from fixed values and
        /// overwrites it with any site and carrier defaults whose key names a column. With a row,
        /// defaults fill only columns that are DBNull or empty text. In both cases the ship-to
        /// country then replaces the destination, and ExportInfo is applied last.
        /// </summary>
        private void MergeDefaultShipmentExport(dsBaseClass dsBase, string carrier)
        {
            if (dsBase.ShipmentExportDataSet.ShipmentExportTable.Rows.Count == 0)
            {
                var export = CreateEmptyShipmentExport(dsBase);
                var defaultFields = International.GetDefaults(ObjectType.ShipmentExport, dsBase.SiteName, carrier);
                if (defaultFields != null)
                {
                    foreach (var pair in defaultFields)
                    {
                        // Default keys that match no column are ignored.
                        if (export.Table.Columns.Contains(pair.Key))
                        {
                            // Values are converted to the column's type, so unparsable numbers
                            // become 0 or null as ConvertToType describes.
                            export[pair.Key] = ConvertToType(export.Table.Columns[pair.Key].DataType, pair.Value);
                        }
                    }
                }

                export.CountryOfUltimateDestination = dsBase.ShipToCountry;

                ApplySimpleExportInfo(dsBase, export);

                // The row joins the table only after it is fully filled. AcceptChanges then marks
                // the whole dataset unchanged.
                dsBase.ShipmentExportDataSet.ShipmentExportTable.AddShipmentExportTableRow(export);
                dsBase.ShipmentExportDataSet.AcceptChanges();
                return;
            }

            // When rows are present, only the first row is merged, and any further rows are left
            // untouched.
            var first = dsBase.ShipmentExportDataSet.ShipmentExportTable.FirstOrDefault();
            if (first != null)
            {
                var defaultFields = International.GetDefaults(ObjectType.ShipmentExport, dsBase.SiteName, carrier);
                if (defaultFields != null)
                {
                    foreach (var pair in defaultFields)
                    {
                        if (first.Table.Columns.Contains(pair.Key))
                        {
                            // A default never overwrites a value already present. A 0 or false
                            // counts as present, because only DBNull and empty text are treated as
                            // missing.
                            if (first[pair.Key] == DBNull.Value || string.IsNullOrEmpty(first[pair.Key].ToString()))
                                first[pair.Key] = ConvertToType(first.Table.Columns[pair.Key].DataType, pair.Value);
                        }
                    }
                }

                // The destination country is overwritten here even when the row already had one.
                first.CountryOfUltimateDestination = dsBase.ShipToCountry;

                ApplySimpleExportInfo(dsBase, first);

                dsBase.ShipmentExportDataSet.AcceptChanges();
                return;
            }
        }

        /// <summary>
        /// Applies ExportInfo without site defaults. It adds a fixed-value row when none exists;
        /// otherwise it updates only the first row. On_Lookup calls it right after
        /// MergeDefaultShipmentExport when ExportInfo is present.
        /// </summary>
        private void MergeExportInfo(dsBaseClass dsBase)
        {
            if (dsBase.ShipmentExportDataSet.ShipmentExportTable.Rows.Count == 0)
            {
                var export = CreateEmptyShipmentExport(dsBase);

                ApplySimpleExportInfo(dsBase, export);

                dsBase.ShipmentExportDataSet.ShipmentExportTable.AddShipmentExportTableRow(export);
                dsBase.ShipmentExportDataSet.AcceptChanges();
                return;
            }

            var first = dsBase.ShipmentExportDataSet.ShipmentExportTable.FirstOrDefault();
            if (first != null)
            {
                ApplySimpleExportInfo(dsBase, first);

                dsBase.ShipmentExportDataSet.AcceptChanges();
                return;
            }
        }

        /// <summary>
        /// Copies only ExportInfo values that are set: empty text and nullable values without a
        /// value leave the row's current value. Does nothing when the shipment has no ExportInfo.
        /// </summary>
        private void ApplySimpleExportInfo(dsBaseClass dsBase, ShipmentExportDataSet.ShipmentExportTableRow export)
        {
            if (dsBase.HasExportInfo)
            {
                if(!string.IsNullOrEmpty(dsBase.ExportInfo.InternationalDescriptionOfGoods))
                    export.DescriptionOfGoods = dsBase.ExportInfo.InternationalDescriptionOfGoods;

                if (dsBase.ExportInfo.InternationalDocumentsOnly.HasValue)
                    export.DocumentsOnlyFlag = dsBase.ExportInfo.InternationalDocumentsOnly.Value;

                if (!string.IsNullOrEmpty(dsBase.ExportInfo.InternationalReasonForExport))
                    export.ReasonForExport = dsBase.ExportInfo.InternationalReasonForExport;
            }
        }

        /// <summary>
        /// Builds a detached row with every column given a non-null value, so later typed property
        /// reads do not meet DBNull. Text defaults to empty, money to 0 and flags to false. The
        /// commercial invoice number is the shipment number, and the destination is the ship-to
        /// country.
        /// </summary>
        private ShipmentExportDataSet.ShipmentExportTableRow CreateEmptyShipmentExport(dsBaseClass dsBase)
        {
            var export = dsBase.ShipmentExportDataSet.ShipmentExportTable.NewShipmentExportTableRow();
            export.AESFilingStatus = string.Empty;
            export.AESTransNumber = string.Empty;
            export.CIAdditionalComments = string.Empty;
            export.CIDeclarationStatement = string.Empty;
            export.CIDestControlStatement = string.Empty;
            export.CIDiscountRebate = 0.0M;
            export.CIFlag = false;
            export.CIFreightCharge = 0.0M;
            export.CIFreightChargeType = string.Empty;
            export.CIInsuranceCharge = 0.0M;
            export.CIInsuranceChargeType = string.Empty;
            export.CIMiscCharge = string.Empty;
            export.CINumber = dsBase.ShipmentNumber;
            export.CIOtherCharge = 0.0M;
            export.CIType = string.Empty;
            export.COCode = string.Empty;
            // Fixed origin and currency. In the new-row path of MergeDefaultShipmentExport, a
            // configured default with a matching column key replaces them.
            export.CommodityOriginCountry = "UNITED STATES";
            export.COType = string.Empty;
            export.CountryOfUltimateDestination = dsBase.ShipToCountry;
            export.CurrencyRate = string.Empty;
            export.CurrencyType = "USD - United States";
            export.DescriptionOfGoods = string.Empty;
            export.DocumentsOnlyFlag = false;
            export.DocumentType = "2";
            export.ExporterEIN = string.Empty;
            export.ExporterIDType = string.Empty;
            export.ExportInformationCode = string.Empty;
            export.FTSRExcemptionNumber = string.Empty;
            export.NaftaFlag = false;
            export.PackagingType = string.Empty;
            export.PartiesRelated = false;
            export.PowerOfAttorney = false;
            export.ReasonForExport = string.Empty;
            export.RecipientEIN = string.Empty;
            export.RoutedTransIndicator = false;
            export.SenderEIN = string.Empty;
            export.SenderIDType = string.Empty;
            export.TermsOfShipment = "Not Applicable";
            export.XTNSuffixNumber = string.Empty;
            return export;
        }

        /// <summary>
        /// Commodity counterpart of MergeDefaultShipmentExport, except that when rows exist it
        /// fills every row, not just the first. Defaults of "-1" for ScheduleB1UOM and
        /// ScheduleB2UOM are stored as "X", the same value CreateEmptyCommodity uses.
        /// </summary>
        private void MergeDefaultCommodity(dsBaseClass dsBase, string carrier)
        {
            if (dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Rows.Count == 0)
            {
                var commodity = CreateEmptyCommodity(dsBase);

                var defaultFields = International.GetDefaults(ObjectType.PackageCommodities, dsBase.SiteName, carrier);
                if (defaultFields != null)
                {
                    foreach (var pair in defaultFields)
                    {
                        if (commodity.Table.Columns.Contains(pair.Key))
                        {
                            // Example: a default ScheduleB2UOM of "-1" is stored as "X". Any other
                            // value for these keys goes through the normal conversion below.
                            if (pair.Key == "ScheduleB1UOM" || pair.Key == "ScheduleB2UOM")
                            {
                                if (pair.Value == "-1")
                                {
                                    commodity[pair.Key] = ConvertToType(commodity.Table.Columns[pair.Key].DataType, "X");
                                    continue;
                                }
                            }

                            commodity[pair.Key] = ConvertToType(commodity.Table.Columns[pair.Key].DataType, pair.Value);
                        }
                    }
                }

                // Set after the defaults loop, so a default keyed OrderNumber or PackageNumber
                // cannot move the new row to another order or package.
                commodity.OrderNumber = dsBase.OrderNumber;
                commodity.PackageNumber = dsBase.CurrentPackage;

                ApplySimpleCommodityInfo(dsBase, commodity);

                dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.AddPackageCommoditiesTableRow(commodity);
                dsBase.PackageCommoditiesDataSet.AcceptChanges();
            }
            else
            {
                foreach (PackageCommoditiesDataSet.PackageCommoditiesTableRow commodity in dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable)
                {
                    // Defaults are fetched again for each existing row.
                    var defaultFields = International.GetDefaults(ObjectType.PackageCommodities, dsBase.SiteName, carrier);
                    if (defaultFields != null)
                    {
                        foreach (var pair in defaultFields)
                        {
                            if (commodity.Table.Columns.Contains(pair.Key))
                            {
                                // As in the export merge, only DBNull or empty text counts as
                                // missing.
                                if (commodity[pair.Key] == DBNull.Value || string.IsNullOrEmpty(commodity[pair.Key].ToString()))
                                {
                                    if (pair.Key == "ScheduleB1UOM" || pair.Key == "ScheduleB2UOM")
                                    {
                                        if (pair.Value == "-1")
                                        {
                                            commodity[pair.Key] = ConvertToType(commodity.Table.Columns[pair.Key].DataType, "X");
                                            continue;
                                        }
                                    }

                                    commodity[pair.Key] = ConvertToType(commodity.Table.Columns[pair.Key].DataType, pair.Value);
                                }
                            }
                        }
                    }

                    commodity.OrderNumber = dsBase.OrderNumber;
                    // Every row's order number is forced to the shipment's. Rows with a package
                    // number below 1 take the current package: 0 with CurrentPackage 2 becomes 2,
                    // while 3 stays 3.
                    commodity.PackageNumber = commodity.PackageNumber < 1 ? dsBase.CurrentPackage : commodity.PackageNumber;
                }

                dsBase.PackageCommoditiesDataSet.AcceptChanges();
            }
        }

        /// <summary>
        /// Mirrors MergeExportInfo for commodities: ExportInfo goes onto a new fixed-value row, or
        /// onto only the first existing row.
        /// </summary>
        private void MergeCommodityInfo(dsBaseClass dsBase)
        {
            if (dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Rows.Count == 0)
            {
                var export = CreateEmptyCommodity(dsBase);

                ApplySimpleCommodityInfo(dsBase, export);

                dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.AddPackageCommoditiesTableRow(export);
                dsBase.PackageCommoditiesDataSet.AcceptChanges();
                return;
            }

            var first = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.FirstOrDefault();
            if (first != null)
            {
                ApplySimpleCommodityInfo(dsBase, first);

                dsBase.PackageCommoditiesDataSet.AcceptChanges();
                return;
            }
        }

        /// <summary>
        /// Only set values are copied. CommodityHarmonizeCode feeds HarmonizedCode, and
        /// CommodityNameOrPartNumber feeds PartNumber. Does nothing without ExportInfo.
        /// </summary>
        private void ApplySimpleCommodityInfo(dsBaseClass dsBase, PackageCommoditiesDataSet.PackageCommoditiesTableRow commodity)
        {
            if (dsBase.HasExportInfo)
            {
                if (!string.IsNullOrEmpty(dsBase.ExportInfo.CommodityCountryOfManufacture))
                    commodity.CountryOfManufacture = dsBase.ExportInfo.CommodityCountryOfManufacture;

                if(!string.IsNullOrEmpty(dsBase.ExportInfo.CommodityDescription))
                    commodity.CommodityDescription = dsBase.ExportInfo.CommodityDescription;

                if(!string.IsNullOrEmpty(dsBase.ExportInfo.CommodityHarmonizeCode))
                    commodity.HarmonizedCode = dsBase.ExportInfo.CommodityHarmonizeCode;

                if (!string.IsNullOrEmpty(dsBase.ExportInfo.CommodityNameOrPartNumber))
                    commodity.PartNumber = dsBase.ExportInfo.CommodityNameOrPartNumber;

                if(dsBase.ExportInfo.CommodityQuantity.HasValue)
                    commodity.CommodityQuantity = dsBase.ExportInfo.CommodityQuantity.Value;

                if (dsBase.ExportInfo.CommodityValue.HasValue)
                    commodity.CommodityValue = dsBase.ExportInfo.CommodityValue.Value;

                if (dsBase.ExportInfo.CommodityWeight.HasValue)
                    commodity.CommodityWeight = dsBase.ExportInfo.CommodityWeight.Value;
            }
        }

        /// <summary>
        /// Builds a detached row with every column non-null. The unit of measure is "EA", both
        /// Schedule B units are "X", the country of manufacture comes from the ship-to country, and
        /// Added is set true.
        /// </summary>
        private PackageCommoditiesDataSet.PackageCommoditiesTableRow CreateEmptyCommodity(dsBaseClass dsBase)
        {
            var commodity = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.NewPackageCommoditiesTableRow();
            commodity.OrderNumber = dsBase.OrderNumber;
            commodity.PackageNumber = dsBase.CurrentPackage;
            commodity.PartNumber = string.Empty;
            commodity.InvoiceLineNumber = string.Empty;
            commodity.CommodityDescription = string.Empty;
            commodity.CommodityUnitOfMeasure = "EA";
            commodity.CommodityQuantity = 0;
            commodity.CommodityValue = 0.0M;
            commodity.CommodityWeight = 0.0M;
            commodity.CommodityCurrencyType = string.Empty;
            commodity.CountryOfManufacture = dsBase.ShipToCountry;
            commodity.HarmonizedCode = string.Empty;
            commodity.ECCN = string.Empty;
            commodity.LicenseExceptionSymbol = string.Empty;
            commodity.LicenseExpirationDate = string.Empty;
            commodity.LicenseExportNumber = string.Empty;
            commodity.CommodityCOType = string.Empty;
            commodity.CommodityCONumber = string.Empty;
            commodity.EECAgreement = false;
            commodity.EFTAAgreement = false;
            commodity.NAFTAAgreement = false;
            commodity.SEDRequired = false;
            commodity.ScheduleB1Quantity = 0;
            commodity.ScheduleB1UOM = "X";
            commodity.ScheduleB2Quantity = 0;
            commodity.ScheduleB2UOM = "X";
            commodity.ScheduleBCode = string.Empty;
            commodity.Added = true;
            return commodity;
        }
        
        /// <summary>
        /// Converts default text to a column's type. Non-nullable numbers fall back to 0 when
        /// parsing fails ("solmeren" to int gives 0), and nullable ones fall back to null. Parsing uses
        /// the current culture.
        /// </summary>
        private object ConvertToType(Type t, string value)
        {
            // Strings pass through unchanged, including null.
            if (t == typeof(string))
                return value;
            // TryParse leaves temp at 0 on failure, and that 0 is returned.
            if (t == typeof(int))
            {
                int temp;
                int.TryParse(value, out temp);
                return temp;
            }
            if (t == typeof(int?))
            {
                int temp;
                if (int.TryParse(value, out temp))
                {
                    return temp;
                }
                return null;
            }
            if (t == typeof(decimal))
            {
                decimal temp;
                decimal.TryParse(value, out temp);
                return temp;
            }
            if (t == typeof(decimal?))
            {
                decimal temp;
                if (decimal.TryParse(value, out temp))
                {
                    return temp;
                }
                return null;
            }
            if (t == typeof (bool))
            {
                // Text is matched against the listed words, ignoring case. "yes" or "ON" gives
                // true; "0", "No" or "2" gives false, as does empty or null text.
                if (!string.IsNullOrEmpty(value))
                    return new[] { "1", "Y", "Yes", "T", "True", "On" }.Contains(value, StringComparer.InvariantCultureIgnoreCase);
                return false;
            }
            if (t == typeof (bool?))
            {
                // For bool?, only null gives null. Empty text is compared with the list and gives
                // false.
                if (value != null)
                    return new[] { "1", "Y", "Yes", "T", "True", "On" }.Contains(value, StringComparer.InvariantCultureIgnoreCase);
                return null;
            }
            if (t == typeof(short))
            {
                short temp;
                short.TryParse(value, out temp);
                return temp;
            }
            if (t == typeof(short?))
            {
                short temp;
                if (short.TryParse(value, out temp))
                {
                    return temp;
                }
                return null;
            }
            // Any other type gets Activator.CreateInstance. For value types such as DateTime that
            // is the type's default, and the text is not parsed.
            return Activator.CreateInstance(t);
        }

        /// <summary>
        /// Public and static, so it runs without a controller instance; Before_Lookup and On_Lookup
        /// both call it. It normalises the ship-to country and, unless a rate shop group is already
        /// set, resolves RequestedService against the site's services.
        /// </summary>
        public static void ResolveRequestedService(dsBaseClass dsBase)
        {
            if (!string.IsNullOrEmpty(dsBase.ShipToCountry))
            {
                // The country is replaced only when the lookup returns a name; values it cannot
                // name are kept as they are.
                var countryName = CountryHelper.GetCountryName(dsBase.ShipToCountry, false);
                if (!string.IsNullOrEmpty(countryName))
                    dsBase.ShipToCountry = countryName;
            }

            if (!string.IsNullOrEmpty(dsBase.RateShopGroup))
                return;

            // Without a site or a requested service nothing more can be resolved, so the carrier
            // fields stay as they were.
            if (string.IsNullOrEmpty(dsBase.SiteName) || string.IsNullOrEmpty(dsBase.RequestedService))
                return;

            // A site service match fills carrier, service code, level, international flag,
            // description and type code, and returns here. The rate shop group check below runs
            // only when no site service matches.
            var siteService = SiteCarrierHelper.GetSiteServiceSummary(dsBase.SiteName, dsBase.RequestedService);
            if (siteService != null)
            {
                dsBase.CarrierAbbrev = siteService.CarrierAbbreviation;
                dsBase.ActualService = siteService.CarrierServiceCode;
                dsBase.ServiceLevel = siteService.ServiceLevel;
                dsBase.ServiceIsInternational = siteService.ServiceIsInternational;
                dsBase.SiteServiceDesc = siteService.SiteServiceName;
                dsBase.ServiceTypeCode = siteService.ServiceTypeCode;
                return;
            }

            // Example: RequestedService "ground" with a group named "GROUND" sets RateShopGroup to
            // "ground". That later stops export merging and auto-ship for this shipment.
            if (dsBase.RateShopGroupNames.Contains(dsBase.RequestedService, StringComparer.OrdinalIgnoreCase))
                dsBase.RateShopGroup = dsBase.RequestedService;
        }

        /// <summary>
        /// Fills all three dimensions from the Dimensions text when any one is 0, but only when
        /// that text parses to dimensions. Otherwise the existing values stay, even if some are 0.
        /// </summary>
        private void SetDims(dsBaseClass dsBase)
        {
            if (dsBase.Length == 0 || dsBase.Width == 0 || dsBase.Height == 0)
            {
                if (!string.IsNullOrEmpty(dsBase.Dimensions))
                {
                    var dims = DimensionInfo.Parse(dsBase.Dimensions);
                    if (dims.HasDimensions)
                    {
                        dsBase.Length = dims.LengthInt;
                        dsBase.Width = dims.WidthInt;
                        dsBase.Height = dims.HeightInt;
                    }
                }
            }
        }

        /// <summary>
        /// Loads a stored shipment by order number, then restores onto the result the values from
        /// the current request that the recall must not replace.
        /// </summary>
        private dsBaseClass RecallLookup(dsBaseClass dsBase)
        {
            try
            {
                // Checked before the inner try, so this message reaches the outer wrapper
                // unchanged.
                if (string.IsNullOrEmpty(dsBase.OrderNumber))
                {
                    throw new OrderNotFoundException("Order number required to recall a shipment.");
                }
                try
                {
                    // Captured before RecallShipment runs, so the current request's weight,
                    // dimensions, station, user and date can be restored onto its result.
                    var weight = dsBase.ActualWeight;
                    var length = dsBase.Length;
                    var width = dsBase.Width;
                    var height = dsBase.Height;
                    var workstation = dsBase.WorkstationName;
                    var peripheral = dsBase.PeripheralName;
                    var printer = dsBase.PeripheralPort;
                    var userGroup = dsBase.UserGroup;
                    var userName = dsBase.UserName;
                    var date = dsBase.ShipDate;
                    dsBase.BoxSizeName = string.Empty;

                    var history = new History();
                    var result = history.RecallShipment(dsBase);
                    // Weight is kept when its ceiling is above 0. For example, 0.2 rounds up to 1
                    // and is kept, while 0 or -0.5 gives 0 and the recalled weight stays.
                    if (Math.Ceiling(weight) > 0m)
                        result.ActualWeight = weight;
                    // Dimensions are kept only as a full set; 10 x 8 x 0 leaves the recalled
                    // dimensions in place.
                    if (length != 0 && width != 0 && height != 0)
                    {
                        result.Length = length;
                        result.Width = width;
                        result.Height = height;
                    }
                    // Station, printer, user group, user and ship date always come from the
                    // current request.
                    result.WorkstationName = workstation;
                    result.PeripheralName = peripheral;
                    result.PeripheralPort = printer;
                    result.UserGroup = userGroup;
                    result.UserName = userName;
                    result.ShipDate = date;
                    return result;
                }
                catch
                {
                    // Any failure inside the recall, whatever its type, becomes
                    // OrderNotFoundException. That exception and the one above are then wrapped by
                    // the outer catch, tagged "RecallLookup".
                    throw new OrderNotFoundException("Recall could not find the shipment.");
                }
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "RecallLookup", ex);
            }
        }

        /// <summary>
        /// Tests the controller setting, then planning mode, then the rate shop group; a shipment
        /// is auto-shipped only if it passes all three.
        /// </summary>
        private bool IsValidAutoShip(dsBaseClass dsBase)
        {
            if (autoShipDisabled)
                return false;

            if (dsBase.IsPlanning)
                return false;

            if (!string.IsNullOrEmpty(dsBase.RateShopGroup))
                return false;

            return true;
        }

        /// <summary>
        /// Recalls skip the plugin here because On_Lookup handles them through RecallLookup. The
        /// plugin may return a different object, and the service is resolved on the returned one.
        /// </summary>
        public dsBaseClass Before_Lookup(dsBaseClass dsBase)
        {
            try
            {
                if (!dsBase.IsRecall)
                {
                    dsBase = actualPlugin.Before_Lookup(dsBase);

                    ResolveRequestedService(dsBase);
                }
                return dsBase;
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "Before_Lookup", ex);
            }
        }

        public dsBaseClass After_Lookup(dsBaseClass dsBase)
        {
            try
            {
                return actualPlugin.After_Lookup(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "After_Lookup", ex);
            }
        }

        public dsBaseClass Before_Ship(dsBaseClass dsBase)
        {
            try
            {
                return actualPlugin.Before_Ship(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "Before_Ship", ex);
            }
        }

        /// <summary>
        /// Stamps the current user and workstation, builds the package data-out, adds freight-out,
        /// records the package, then passes it to the plugin. Freight must be calculated before
        /// RecordPackage because the stored procedure receives the freight-out amounts. A recording
        /// failure stops the plugin call and is wrapped like any other error.
        /// </summary>
        public dsBaseClass After_Ship(dsBaseClass dsBase)
        {
            try
            {
                dsBase.ShippedByUser = dsBase.UserName;
                dsBase.ShippedAtWorkstation = dsBase.WorkstationName;

                PackageDataOut pdo = DataOutMapper.MapPackage(dsBase);
                FreightOutCalculator.CalculatePackageFreightOut(dsBase, pdo);

                RecordPackage(pdo, dsBase.ShippedByUser, dsBase.ShippedAtWorkstation);

                return actualPlugin.After_Ship(dsBase, pdo);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "After_Ship", ex);
            }
        }

        /// <summary>
        /// Shipment freight-out is calculated from both package and shipment data-out before the
        /// plugin sees them; After_Last_Package repeats the same steps.
        /// </summary>
        public dsBaseClass On_Shipment_Totals(dsBaseClass dsBase)
        {
            try
            {
                var packageDataOut = DataOutMapper.MapPackage(dsBase);
                var shipmentDataOut = DataOutMapper.MapShipment(dsBase);
                FreightOutCalculator.CalculateShipmentFreightOut(dsBase, shipmentDataOut, packageDataOut);

                return actualPlugin.On_Shipment_Totals(dsBase, packageDataOut, shipmentDataOut);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "On_Shipment_Totals", ex);
            }
        }

        public dsBaseClass After_Last_Package(dsBaseClass dsBase)
        {
            try
            {
                var packageDataOut = DataOutMapper.MapPackage(dsBase);
                var shipmentDataOut = DataOutMapper.MapShipment(dsBase);
                FreightOutCalculator.CalculateShipmentFreightOut(dsBase, shipmentDataOut, packageDataOut);

                return actualPlugin.After_Last_Package(dsBase, packageDataOut, shipmentDataOut);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "After_Last_Package", ex);
            }
        }

        public dsBaseClass After_Peripherals(dsBaseClass dsBase)
        {
            try
            {
                return actualPlugin.After_Peripherals(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "After_Peripherals", ex);
            }
        }

        public void On_VoidShipment(dsBaseClass dsBase)
        {
            try
            {
                var shipmentDataOut = DataOutMapper.MapShipment(dsBase);
                // The shipment data-out is marked VOID before the plugin receives it.
                shipmentDataOut.Status = "VOID";
                actualPlugin.On_VoidShipment(dsBase, shipmentDataOut);
            }
            catch (HostVoidException)
            {
                // HostVoidException is rethrown unwrapped, so callers can catch it by its own
                // type; every other failure is wrapped.
                throw;
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "On_VoidShipment", ex);
            }
        }

        public void On_VoidPackage(dsBaseClass dsBase)
        {
            try
            {
                var packageDataOut = DataOutMapper.MapPackage(dsBase);
                // Package-level counterpart: the package data-out is marked VOID before the plugin
                // receives it.
                packageDataOut.Status = "VOID";
                actualPlugin.On_VoidPackage(dsBase, packageDataOut);
            }
            catch (HostVoidException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "On_VoidPackage", ex);
            }
        }

        public dsBaseClass GetShippingNotes(dsBaseClass dsBase)
        {
            try
            {
                return actualPlugin.GetShippingNotes(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "GetShippingNotes", ex);
            }
        }

        public dsBaseClass GetDropDownListValues(dsBaseClass dsBase)
        {
            try
            {
                return actualPlugin.GetDropDownListValues(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "GetDropDownListValues", ex);
            }
        }

        public dsBaseClass SetDropDownListValues(dsBaseClass dsBase)
        {
            try
            {
                return actualPlugin.SetDropDownListValues(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "SetDropDownListValues", ex);
            }
        }

        /// <summary>
        /// When the session holds SWOG order data, this adds that order's line items as commodities
        /// of this shipment. It then builds a copy of the shipment for the child order, lets the
        /// plugin and three checks approve it, and merges the child's SWOG row into this shipment.
        /// Without session data the plugin handles the call alone.
        /// </summary>
        public dsBaseClass Before_SWOG_Add(dsBaseClass dsBase)
        {
            try
            {
                var dataIn = GetFromSessionSwog();
                if (dataIn != null)
                {
                    // A null LineItems list adds no commodities.
                    foreach (var lineItem in dataIn.LineItems ?? Enumerable.Empty<LineItem>())
                    {
                        // MakeCommodityTableRow leaves CountryOfManufacture empty; the line item
                        // supplies it below.
                        var commodity = MakeCommodityTableRow(dsBase);
                        // Each row is tagged with the line item's own sales order number, not the
                        // shipment's.
                        commodity.OrderNumber = lineItem.SalesOrderNumber;
                        commodity.PartNumber = lineItem.PartNumber;
                        commodity.InvoiceLineNumber = lineItem.InvoiceLineNumber.ToString();
                        commodity.CommodityDescription = lineItem.CommodityDesc;
                        commodity.CommodityWeight = lineItem.CommodityWeight;
                        commodity.HarmonizedCode = lineItem.HarmonizedCode;
                        commodity.ECCN = lineItem.ECCN;
                        commodity.CommodityUnitOfMeasure = lineItem.CommodityUOM;
                        commodity.CommodityValue = Convert.ToDecimal(lineItem.CommodityValue);
                        commodity.CommodityCurrencyType = lineItem.CommodityCurrencyType;
                        commodity.CountryOfManufacture = lineItem.CommodityCountryOfManufacture;
                        commodity.CommodityRemarks = lineItem.CommodityRemarks ?? string.Empty;
                        commodity.MarksAndNumbers = lineItem.MarksAndNumbers ?? string.Empty;
                        // With a sales order quantity, the remaining quantity is the difference:
                        // 10 ordered and 4 here leaves 6.
                        if (lineItem.SalesOrderQuantity != 0)
                        {
                            commodity.CommodityQuantity = lineItem.CommodityQuantity;
                            commodity.SalesOrderQuantity = lineItem.SalesOrderQuantity;
                            commodity.RemainingQuantity = lineItem.SalesOrderQuantity - lineItem.CommodityQuantity;
                        }
                        else
                        {
                            // With no sales order quantity, a packing station starts the row at 0
                            // packed with the whole quantity remaining. Elsewhere the whole
                            // quantity counts as packed and 0 remains.
                            if (PackingSettingsHelper.GetSettings(dsBase.WorkstationName).IsPackingStation)
                            {
                                commodity.CommodityQuantity = 0;
                                commodity.SalesOrderQuantity = lineItem.CommodityQuantity;
                                commodity.RemainingQuantity = lineItem.CommodityQuantity;
                            }
                            else
                            {
                                commodity.CommodityQuantity = lineItem.CommodityQuantity;
                                commodity.SalesOrderQuantity = lineItem.CommodityQuantity;
                                commodity.RemainingQuantity = 0;
                            }
                        }
                        // Rows are added but not yet accepted, so the RejectChanges below can
                        // remove them if the child order fails its checks.
                        dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.AddPackageCommoditiesTableRow(commodity);
                    }

                    // The copy includes the new commodity rows. Mapping the session data onto it
                    // makes it describe the child order, while dsBase still describes the primary
                    // one.
                    var newdsBase = AppHelper.DeepCopy(dsBase);
                    DataInMapper.Map(dataIn, newdsBase);
                    // The child's SWOG table is emptied, so only the row built below is merged
                    // back.
                    newdsBase.SwogDataSet.SwogTable.Clear();

                    SwogDataSet.SwogTableRow row = newdsBase.SwogDataSet.SwogTable.FindByOrderNumberProductCodePackageNumber(newdsBase.OrderNumber, newdsBase.ProductCode ?? string.Empty, newdsBase.PackageNumber);

                    if (row == null)
                    {
                        // The row links master and child. Site, shipment, package and date come
                        // from the primary shipment; order number and product code come from the
                        // child.
                        row = newdsBase.SwogDataSet.SwogTable.NewSwogTableRow();
                        row.SiteName = dsBase.SiteName;
                        row.MasterOrderNumber = dsBase.OrderNumber;
                        row.OrderNumber = newdsBase.OrderNumber;
                        row.ShipmentNumber = dsBase.ShipmentNumber;
                        row.ProductCode = newdsBase.ProductCode ?? string.Empty;
                        row.PackageNumber = dsBase.PackageNumber;
                        row.CreatedDateTime = dsBase.ShipDate;

                        // Only for host type "Dorveren" are the internal shipment number and
                        // ReferenceP2 stored as SWOG references.
                        if (TelmeLinSettings.UseDsClientManagerForHostType == "Dorveren")
                        {
                            row.SwogRef1 = dsBase.InternalShipmentNumber;
                            row.SwogRef2 = dsBase.ReferenceP2;
                        }

                        newdsBase.SwogDataSet.SwogTable.AddSwogTableRow(row);
                    }
                    newdsBase.SwogDataSet.AcceptChanges();



                    try
                    {
                        // The plugin sees the child copy first. Its ReferenceP8, P7 and P6
                        // indicators then turn on the address, service and billing account checks
                        // against the primary shipment.
                        actualPlugin.Before_SWOG_Add(newdsBase);

                        if (StringsAndNumbers.GetIndicator(newdsBase.ReferenceP8) && !OrderAddressFieldsMatch(dsBase, newdsBase))
                        {
                            throw new PluginException(typeof(IShipmentsPlugin2), "SWOG order must have the same SHIP TO address as the primary order");
                        }

                        if (StringsAndNumbers.GetIndicator(newdsBase.ReferenceP7) && !OrderFieldsMatch(dsBase.RequestedService, newdsBase.RequestedService))
                        {
                            throw new PluginException(typeof(IShipmentsPlugin2), "SWOG order must have the same requested service as the primary order");
                        }

                        // The billing check is skipped when the child has no billing account.
                        if (StringsAndNumbers.GetIndicator(newdsBase.ReferenceP6) && !string.IsNullOrEmpty(newdsBase.BillingAccountNumber) && !OrderFieldsMatch(dsBase.BillingAccountNumber, newdsBase.BillingAccountNumber))
                        {
                            throw new PluginException(typeof(IShipmentsPlugin2), "SWOG order must have the same billing account as the primary order");
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure from the plugin or the checks rolls back the uncommitted
                        // commodity changes, including the rows added above, before the error is
                        // rethrown and wrapped.
                        dsBase.PackageCommoditiesDataSet.RejectChanges();
                        throw;
                    }

                    // The line item rows are committed only after the child order has passed every
                    // check.
                    dsBase.PackageCommoditiesDataSet.AcceptChanges();

                    // Records the child order on the primary shipment.
                    dsBase.ChildOrderNumber = newdsBase.OrderNumber;
                    dsBase.ChildProductCode = newdsBase.ProductCode;

                    if (newdsBase.SwogDataSet.SwogTable.Rows.Count > 0)
                    {
                        dsBase.SwogDataSet.SwogTable.Merge(newdsBase.SwogDataSet.SwogTable);
                    }
                    if (newdsBase.SwogDataSet.SwogTable.Where(x => x.PackageNumber == dsBase.CurrentPackage).Any())
                    {
                        dsBase.SwogDataSet.SwogTable.Merge(newdsBase.SwogDataSet.SwogTable);
                    }
                    return dsBase;
                }
                else
                {
                    // With no one-time session data, the plugin receives the shipment itself.
                    return actualPlugin.Before_SWOG_Add(dsBase);
                }
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "Before_SWOG_Add", ex);
            }
        }

        public dsBaseClass After_SWOG_Add(dsBaseClass dsBase)
        {
            try
            {
                return actualPlugin.After_SWOG_Add(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "After_SWOG_Add", ex);
            }
        }

        public dsBaseClass Before_International(dsBaseClass dsBase)
        {
            try
            {
                return actualPlugin.Before_International(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "Before_International", ex);
            }
        }

        public dsBaseClass After_International(dsBaseClass dsBase)
        {
            try
            {
                return actualPlugin.After_International(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "After_International", ex);
            }
        }

        public dsBaseClass Before_RateShop(dsBaseClass dsBase)
        {
            try
            {
                return actualPlugin.Before_RateShop(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "Before_RateShop", ex);
            }
        }

        public dsBaseClass After_RateShop(dsBaseClass dsBase)
        {
            try
            {
                return actualPlugin.After_RateShop(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentPlugin, "After_RateShop", ex);
            }
        }

        /// <summary>
        /// Recording is off when the DisableRecordPackage app setting parses as true; text that is
        /// false or not a boolean falls through. It is then on only when
        /// UseDsClientManagerForHostMesssages matches bool.TrueString through
        /// SettingsHelper.IsEqual. The property is virtual, so a subclass can change the rule.
        /// </summary>
        protected virtual bool RecordPackageEnabled
        {
            get
            {
                var dsRecordPackage = ConfigurationManager.AppSettings["DisableRecordPackage"];
                if (!string.IsNullOrEmpty(dsRecordPackage))
                {
                    bool dsRecord;
                    if (bool.TryParse(dsRecordPackage, out dsRecord))
                    {
                        if (dsRecord)
                            return false;
                    }
                }
                if (SettingsHelper.IsEqual(bool.TrueString, TelmeLinSettings.UseDsClientManagerForHostMesssages))
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Writes one summary row per shipped package through the pelreto_RecordPackageSummary
        /// stored procedure. It opens and disposes its own connection on each call and returns at
        /// once when recording is off.
        /// </summary>
        protected virtual void RecordPackage(PackageDataOut pdo, string user, string workstation)
        {
            if (!RecordPackageEnabled)
                return;

            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (var command = new OleDbCommand("pelreto_RecordPackageSummary", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    // The OleDb provider binds stored procedure parameters by position, not by
                    // name. These must stay in the same order as the parameters of
                    // pelreto_RecordPackageSummary; the names here are only labels.
                    command.Parameters.AddWithValue("@SiteName", pdo.SiteName);
                    command.Parameters.AddWithValue("@OrderNumber", pdo.OrderNumber);
                    command.Parameters.AddWithValue("@ShipmentNumber", pdo.ShipmentNumber);
                    command.Parameters.AddWithValue("@PackageNumber", pdo.PackageNumber);
                    command.Parameters.AddWithValue("@TotalPackages", pdo.TotalPackages);
                    command.Parameters.AddWithValue("@TrackingNumber", pdo.TrackingNumber);
                    command.Parameters.AddWithValue("@ShipWeight", pdo.ShipWeight);
                    // The ship time is sent as epoch time through EpochtimeConverter, not as a
                    // date value.
                    command.Parameters.AddWithValue("@ShipTimestamp", EpochtimeConverter.ConvertToEpochTime(pdo.ShipDateTime));
                    command.Parameters.AddWithValue("@FreightOutPub", pdo.FreightOutAmountPub);
                    command.Parameters.AddWithValue("@FreightOutNeg", pdo.FreightOutAmountNeg);
                    command.Parameters.AddWithValue("@ReferenceP1", pdo.ReferenceP1);
                    command.Parameters.AddWithValue("@ReferenceP2", pdo.ReferenceP2);
                    command.Parameters.AddWithValue("@ShippedBy", user);
                    command.Parameters.AddWithValue("@ShippedAt", workstation);
                    command.Parameters.AddWithValue("@Height", pdo.Height);
                    command.Parameters.AddWithValue("@Width", pdo.Width);
                    command.Parameters.AddWithValue("@Length", pdo.Length);

                    command.ExecuteNonQuery();
                }
            }
        }

        private static bool OrderAddressFieldsMatch(dsBaseClass x, dsBaseClass y)
        {
            if (x == null || y == null)
                return false;

            if (!string.IsNullOrWhiteSpace(x.ShipToCompany) && !OrderFieldsMatch(x.ShipToCompany, y.ShipToCompany))
                return false;

            if (!string.IsNullOrWhiteSpace(x.ShipToCustomer) && !OrderFieldsMatch(x.ShipToCustomer, y.ShipToCustomer))
                return false;

            if (!OrderFieldsMatch(x.ShipToAddress1, y.ShipToAddress1))
                return false;

            if (!OrderFieldsMatch(x.ShipToCity, y.ShipToCity))
                return false;

            if (!OrderFieldsMatch(x.ShipToState, y.ShipToState))
                return false;

            if (!OrderFieldsMatch(x.ShipToZip, y.ShipToZip))
                return false;

            return true;
        }

        /// <summary>
        /// Null on either side is a mismatch, even when both are null.
        /// </summary>
        private static bool OrderFieldsMatch(string x, string y)
        {
            if (x == null || y == null)
                return false;

            return x.Trim().Equals(y.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Uses the same defaults as CreateEmptyCommodity, except CountryOfManufacture is empty
        /// instead of the ship-to country. It is static and used by Before_SWOG_Add.
        /// </summary>
        private static PackageCommoditiesDataSet.PackageCommoditiesTableRow MakeCommodityTableRow(dsBaseClass dsBase)
        {
            var row = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.NewPackageCommoditiesTableRow();
            row.OrderNumber = dsBase.OrderNumber;
            row.PackageNumber = dsBase.CurrentPackage;
            row.PartNumber = string.Empty;
            row.InvoiceLineNumber = string.Empty;
            row.CommodityDescription = string.Empty;
            row.CommodityUnitOfMeasure = "EA";
            row.CommodityQuantity = 0;
            row.CommodityValue = 0.0M;
            row.CommodityWeight = 0.0M;
            row.CommodityCurrencyType = string.Empty;
            row.CountryOfManufacture = string.Empty;
            row.HarmonizedCode = string.Empty;
            row.ECCN = string.Empty;
            row.LicenseExceptionSymbol = string.Empty;
            row.LicenseExpirationDate = string.Empty;
            row.LicenseExportNumber = string.Empty;
            row.CommodityCOType = string.Empty;
            row.CommodityCONumber = string.Empty;
            row.EECAgreement = false;
            row.EFTAAgreement = false;
            row.NAFTAAgreement = false;
            row.SEDRequired = false;
            row.ScheduleB1Quantity = 0;
            row.ScheduleB1UOM = "X";
            row.ScheduleB2Quantity = 0;
            row.ScheduleB2UOM = "X";
            row.ScheduleBCode = string.Empty;
            row.Added = true;
            return row;
        }
    }
}
