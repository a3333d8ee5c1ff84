/*
 * Turns the web shipping screen's data, held in dsBaseClass objects and typed DataSet rows, into
 * requests for the shipping, closing and management services, and turns unsuccessful responses
 * into typed exceptions. Most public methods build an identifier from site, order, shipment and
 * package numbers and fill a request through private builders such as MakeShipmentExport,
 * MakePackageCommodityItem or ConvertDataRowToSpecialService. They then call one service method
 * and pass the reply to ProcessShippingResponse, ProcessClosingResponse or
 * ProcessManagingResponse. Ship calls that return a shipment copy it back into the caller's
 * dsBaseClass through ShipmentMapper. CloseCarrier closes each open account, then requests its EDI
 * file, either waiting for it or on a background task.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Plugins;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Core.Engine.PeripheralObjects;
using WeltaZo.Web.Core.Helpers;
using WeltaZo.Web.Core.Settings;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using WeltaZo.Integration.Exceptions;
using FreightItem = WeltaZo.Integration.DataObjects.Shipping.FreightItem;
using FreightUnit = WeltaZo.Integration.DataObjects.Shipping.FreightUnit;
using Message = WeltaZo.Integration.DataObjects.Shipping.Message;
using MessageType = WeltaZo.Integration.DataObjects.Shipping.MessageType;
using ManagementMessage = WeltaZo.Integration.DataObjects.Management.Message;
using ManagementMessageType = WeltaZo.Integration.DataObjects.Management.MessageType;
using PluginFreightItem = WeltaZo.Plugins.dsBaseClass.FreightItem;

namespace WeltaZo.Web.Core.Engine
{
    /// <summary>
    /// Keeps no per-call state between methods apart from the lookup table and the service clients
    /// created at construction. Every request object is built fresh inside the method that sends
    /// it, so calls on one instance do not depend on each other's order.
    /// </summary>
    sealed class ManagedObjectHelper
    {
        /// <summary>
        /// Maps the single-letter reference type codes stored on reference address rows to
        /// AddressType values. MakeAddress matches codes exactly and throws on an unknown one.
        /// InspectShipment matches them ignoring case and skips unknown codes. A row typed "b"
        /// therefore passes inspection but makes ShipOneOfOne and AddReferenceAddress throw.
        /// </summary>
        private List<ReferenceAddressLookupItem> lookup = new List<ReferenceAddressLookupItem>();
        /// <summary>
        /// The three service clients are obtained once per helper instance, when it is constructed,
        /// and every method reuses them. GetMessages is the exception: it asks ServiceLocator for a
        /// carrier extensions client on each call.
        /// </summary>
        private IShippingService shippingService = ServiceLoader.GetShippingService();
        private IClosingService closingService = ServiceLoader.GetClosingService();
        private IManagementService managingService = ServiceLoader.GetManagementService();

        /// <summary>
        /// Fills the lookup list in a fixed order. FindIndex and FirstOrDefault return the first
        /// match, so if a code were ever added twice the earlier entry would win.
        /// </summary>
        public ManagedObjectHelper()
        {
            lookup.Add(new ReferenceAddressLookupItem("B", AddressType.BillTo));
            lookup.Add(new ReferenceAddressLookupItem("C", AddressType.Consignee));
            lookup.Add(new ReferenceAddressLookupItem("D", AddressType.ConsignTo));
            lookup.Add(new ReferenceAddressLookupItem("E", AddressType.ReturnTo));
            lookup.Add(new ReferenceAddressLookupItem("H", AddressType.SoldTo));
            lookup.Add(new ReferenceAddressLookupItem("I", AddressType.IntermediateConsignee));
            lookup.Add(new ReferenceAddressLookupItem("N", AddressType.ContactInformation));
            lookup.Add(new ReferenceAddressLookupItem("Q", AddressType.Surrendered));
            lookup.Add(new ReferenceAddressLookupItem("P", AddressType.PreviousLocation));
            lookup.Add(new ReferenceAddressLookupItem("R", AddressType.PickupLocation));
            lookup.Add(new ReferenceAddressLookupItem("S", AddressType.Shipper));
            lookup.Add(new ReferenceAddressLookupItem("U", AddressType.ShippingOriginationRestrictedLocation));
        }

        /// <summary>
        /// Add a package to the web service "on the fly" as part of an ajax call
        /// </summary>
        public void AddPackage(dsBaseClass aPackage)
        {
            PackageRequest request = new PackageRequest();

            // PackageNumber comes straight from CurrentPackage, so the package is added under
            // whatever number the base class currently holds. Weight and ship date are parsed by
            // InputConverter, which is given the field name alongside the value.
            Package package = new Package();
            package.PackageIdentifier = new PackageIdentifier()
            {
                SiteName = aPackage.SiteName,
                OrderNumber = aPackage.OrderNumber,
                ShipmentNumber = aPackage.ShipmentNumber,
                PackageNumber = aPackage.CurrentPackage
            };


            package.ActualWeight = InputConverter.GetDecimalValue(aPackage.ActualWeight, "ActualWeight");
            package.Length = aPackage.Length;
            package.Width = aPackage.Width;
            package.Height = aPackage.Height;

            package.DimUOM = aPackage.DimUOM;


            // Freight class is sent only when positive; zero or a negative value leaves
            // FreightClass unset. This path sends the decimal's own ToString text, while
            // ShipOneOfOne snaps the class to a standard value through FormatFreightClassValue.
            if (HasFreightClass(aPackage.FreightClass))
                package.FreightClass = aPackage.FreightClass.ToString();

            package.ShipDateTime = new PackageShipDateTime { Date = InputConverter.GetDateTimeValue(aPackage.ShipDate, "ShipDateTime") };

            package.WeightUOM = GetWeightUnitOfMeasure(aPackage);

            package.Reference = new PackageReference();
            package.Reference.Packer = aPackage.Packer;
            package.Reference.Picker = aPackage.Picker;
            package.Reference.ReferenceP1 = aPackage.ReferenceP1;
            package.Reference.ReferenceP2 = aPackage.ReferenceP2;
            package.Reference.Shipper = aPackage.Shipper;

            request.Package = package;
            // Rates, tracking number and billed weight travel beside the package rather than on
            // it; GetPackageShippingAttributes decides which of them are left at their defaults.
            request.PackageShippingAttributes = GetPackageShippingAttributes(aPackage);

            // A failed result throws from ProcessShippingResponse. A successful response that
            // still carries messages is accepted without error because the non-strict overload is
            // used.
            ShippingResponse response = this.shippingService.AddPackage(request);
            ProcessShippingResponse(response);
        }

        /// <summary>
        /// Copies rate, tracking and weight values from the base class onto a new attribute object.
        /// The four rates are always sent, even when zero, while tracking number and ship weight
        /// are conditional.
        /// </summary>
        private PackageShippingAttributes GetPackageShippingAttributes(dsBaseClass aPackage)
        {
            PackageShippingAttributes pkgShipAttributes = new PackageShippingAttributes();

            // A null or empty tracking number leaves the attribute at its default instead of
            // sending an empty string.
            if (!String.IsNullOrEmpty(aPackage.TrackingNumber)) 
                pkgShipAttributes.TrackingNumber = aPackage.TrackingNumber;

            // Decimal.Round with two places uses banker's rounding (round half to even), so 12.345
            // becomes 12.34 while 12.355 becomes 12.36. Values with two or fewer decimals pass
            // through unchanged.
            pkgShipAttributes.ShipPubRate = Decimal.Round(aPackage.PubRate, 2);
            pkgShipAttributes.ShipNegRate = Decimal.Round(aPackage.NegRate, 2);
            pkgShipAttributes.AltShipPubRate = Decimal.Round(aPackage.AltPubRate, 2);
            pkgShipAttributes.AltShipNegRate = Decimal.Round(aPackage.AltNegRate, 2);

            // Only a positive ship weight is copied; zero or a negative value leaves the attribute
            // at its default.
            if (aPackage.ShipWeight > Decimal.Zero)
                pkgShipAttributes.ShipWeight = aPackage.ShipWeight;

            return pkgShipAttributes;
        }

        /// <summary>
        /// Any positive value counts as a freight class, including a fraction such as 0.5. Zero and
        /// negatives are treated as no class.
        /// </summary>
        private bool HasFreightClass(decimal freightClass)
        {
            if (freightClass <= 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Kilograms are chosen only when WeightUOM equals "KGS" after upper-casing, so "kgs" and
        /// "Kgs" qualify while "KG" or "kilograms" fall back to pounds. A null item or an empty
        /// unit also yields pounds.
        /// </summary>
        private WeightUnitOfMeasure GetWeightUnitOfMeasure(dsBaseClass item)
        {
            if (item == null) return WeightUnitOfMeasure.Lbs;
            if (String.IsNullOrEmpty(item.WeightUOM)) return WeightUnitOfMeasure.Lbs;

            if (item.WeightUOM.ToUpperInvariant().CompareTo("KGS") == 0)
                return WeightUnitOfMeasure.Kgs;

            return WeightUnitOfMeasure.Lbs;
        }

        /// <summary>
        /// Add SWOG to a package to the web service "on the fly" as part of an ajax call
        /// </summary>
        public void AddPackageSwog(string siteName, string orderNumber, string shipmentNumber, string packageNumber, SwogDataSet.SwogTableRow item)
        {
            // The package number arrives as text and is parsed by InputConverter.
            // MakeSwogOrderItem copies the row's own PackageNumber unchanged, independent of the
            // number placed in this identifier.
            SwogRequest request = new SwogRequest();
            request.PackageIdentifier = new PackageIdentifier
                {
                    SiteName = siteName,
                    OrderNumber = orderNumber,
                    ShipmentNumber = shipmentNumber,
                    PackageNumber = InputConverter.GetIntegerValue(packageNumber, "PackageNumber")
                };

            request.SwogOrder = MakeSwogOrderItem(item);

            ShippingResponse response = this.shippingService.AddSwog(request);
            ProcessShippingResponse(response);
        }

        /// <summary>
        /// Add PackageCommodities to a package to the web service "on the fly" as part of an ajax call
        /// </summary>
        public void AddPackageCommodity(string siteName, string orderNumber, string shipmentNumber, string packageNumber, DataRow item)
        {
            // Uses the same identifier pattern as the SWOG call. The row must carry every column
            // MakePackageCommodityItem reads, because the DataRow indexer throws ArgumentException
            // for a column name the table lacks.
            PackageCommodityRequest request = new PackageCommodityRequest();
            request.PackageIdentifier = new PackageIdentifier
                {
                    SiteName = siteName,
                    OrderNumber = orderNumber,
                    ShipmentNumber = shipmentNumber,
                    PackageNumber = InputConverter.GetIntegerValue(packageNumber, "PackageNumber")
                };

            request.PackageCommodity = MakePackageCommodityItem(item);

            ShippingResponse response = this.shippingService.AddPackageCommodity(request);
            ProcessShippingResponse(response);
        }

        /// <summary>
        /// Reads a fixed set of named columns into one commodity. DBNull values turn into empty
        /// strings through ToString. Numeric columns go through InputConverter, whose integer and
        /// decimal conversions are also given a field name.
        /// </summary>
        private PackageCommodity MakePackageCommodityItem(DataRow item)
        {
            PackageCommodity packageCommodity = new PackageCommodity();
            packageCommodity.PartNumber = item["PartNumber"].ToString();
            packageCommodity.InvoiceLineNumber = InputConverter.GetIntegerValue(item["InvoiceLineNumber"], "InvoiceLineNumber");
            packageCommodity.CommodityDesc = item["CommodityDescription"].ToString();
            packageCommodity.CommodityQuantity = InputConverter.GetIntegerValue(item["CommodityQuantity"], "CommodityQuantity");
            packageCommodity.CommodityUOM = item["CommodityUnitOfMeasure"].ToString();
            packageCommodity.CommodityWeight = InputConverter.GetDecimalValue(item["CommodityWeight"], "CommodityWeight");
            packageCommodity.CommodityValue = InputConverter.GetDecimalValue(item["CommodityValue"], "CommodityWeight");
            // FormatCurrencyType normalises the value to a three-letter code and defaults to USD
            // when the column is empty.
            packageCommodity.CommodityCurrencyType = FormatCurrencyType(item["CommodityCurrencyType"].ToString());
            packageCommodity.CommodityRemarks = item["CommodityRemarks"].ToString();
            packageCommodity.CountryOfManufacture = item["CountryOfManufacture"].ToString();
            packageCommodity.HarmonizedCode = item["HarmonizedCode"].ToString();
            packageCommodity.MarksAndNumbers = item["MarksAndNumbers"].ToString();
            packageCommodity.CommodityCONumber = item["CommodityCONumber"].ToString();
            packageCommodity.CommodityCOType = item["CommodityCOType"].ToString();
            packageCommodity.EECAgreement = InputConverter.IsTrue(item["EECAgreement"]);
            packageCommodity.EFTAAgreement = InputConverter.IsTrue(item["EFTAAgreement"]);
            packageCommodity.EFTAAgreement = InputConverter.IsTrue(item["NAFTAAgreement"]);
            // License fields are filled only when the exception symbol is not "NA" in any letter
            // case. An empty symbol still takes this branch and copies whatever the license
            // columns hold.
            if (item["LicenseExceptionSymbol"].ToString().ToUpper() != "NA")
            {
                packageCommodity.LicenseExceptionSymbol = item["LicenseExceptionSymbol"].ToString();
                packageCommodity.LicenseExportNumber = item["LicenseExportNumber"].ToString();
                packageCommodity.LicenseExpirationDate = InputConverter.GetDateTimeValue(item["LicenseExpirationDate"]);
            }
            packageCommodity.ECCN = item["ECCN"].ToString();
            packageCommodity.SEDRequired = InputConverter.IsTrue(item["SEDRequired"]);
            packageCommodity.SEDLineAmount = InputConverter.GetOptionalDecimalValue(item["SEDLineAmount"]);
            packageCommodity.ScheduleBCode = item["ScheduleBCode"].ToString();
            packageCommodity.ScheduleB1UOM = item["ScheduleB1UOM"].ToString();
            packageCommodity.ScheduleB1Quantity = InputConverter.GetIntegerValue(item["ScheduleB1Quantity"], "ScheduleB1Quantity");
            packageCommodity.ScheduleB2UOM = item["ScheduleB2UOM"].ToString();
            packageCommodity.ScheduleB2Quantity = InputConverter.GetIntegerValue(item["ScheduleB2Quantity"], "ScheduleB2Quantity");
            packageCommodity.SalesOrderNumber = item["OrderNumber"].ToString();
            packageCommodity.SalesOrderQuantity = InputConverter.GetIntegerValue(item["SalesOrderQuantity"], "SalesOrderQuantity");

            packageCommodity.NAFTAProducer = item["NAFTAProducer"].ToString();
            // The NAFTA preference criterion falls back to the PreferenceCriterionCode column when
            // its own column is empty or DBNull. For example, an empty NAFTAPrefCriterion with a
            // PreferenceCriterionCode of "B" sends "B".
            var tmp = item["NAFTAPrefCriterion"].ToString();
            if (string.IsNullOrEmpty(tmp))
                tmp = item["PreferenceCriterionCode"].ToString();

            packageCommodity.NAFTAPrefCriterion = tmp;

            // Net cost uses the same fallback and reads NetCostCode when NAFTANetCost is empty or
            // DBNull.
            tmp = item["NAFTANetCost"].ToString();
            if (string.IsNullOrEmpty(tmp))
                tmp = item["NetCostCode"].ToString();

            packageCommodity.NAFTANetCost = tmp;

            packageCommodity.NetCostRVCBegDate = item["NetCostRVCBegDate"].ToString();
            packageCommodity.NetCostRVCEndDate = item["NetCostRVCEndDate"].ToString();
            packageCommodity.ProducerOfGoodsCode = item["ProducerOfGoodsCode"].ToString();

            return packageCommodity;
        }

        /// <summary>
        /// Add a hazmat item to a package to the web service "on the fly" as part of an ajax call
        /// </summary>
        public void AddPackageHazmat(string siteName, string orderNumber, string shipmentNumber, string packageNumber, DataRow item)
        {
            // Sends one hazmat row for the given package. Unlike ShipOneOfOne, this path does not
            // first look for a hazardous-materials special service, so the row is sent whatever
            // services the package has.
            PackageHazmatRequest request = new PackageHazmatRequest();
            request.PackageIdentifier = new PackageIdentifier
            {
                SiteName = siteName,
                OrderNumber = orderNumber,
                ShipmentNumber = shipmentNumber,
                PackageNumber = InputConverter.GetIntegerValue(packageNumber, "PackageNumber")
            };
            request.PackageHazmat = MakePackageHazmatItem(item);

            ShippingResponse response = this.shippingService.AddPackageHazmat(request);
            ProcessShippingResponse(response);
        }

        /// <summary>
        /// Returns true as soon as any service name equals one of four names, ignoring case. Names
        /// must match in full, so "Hazardous Materials Ground" does not count. A null or empty
        /// collection, or items with blank names only, give false.
        /// </summary>
        private bool HasHazardousMaterialsSpecialService(IEnumerable<SpecialService> items)
        {
            if (items != null && items.Count() > 0)
            {
                foreach (SpecialService item in items)
                {
                    if (!String.IsNullOrEmpty(item.SpecialServiceName))
                    {
                        if (item.SpecialServiceName.Equals("Hazardous Materials", StringComparison.InvariantCultureIgnoreCase))
                            return true;

                        if (item.SpecialServiceName.Equals("Dangerous Goods", StringComparison.InvariantCultureIgnoreCase))
                            return true;

                        if (item.SpecialServiceName.Equals("Accessible Dangerous Goods", StringComparison.InvariantCultureIgnoreCase))
                            return true;

                        if (item.SpecialServiceName.Equals("Inaccessible Dangerous Goods", StringComparison.InvariantCultureIgnoreCase))
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Anything starting with USD becomes exactly "USD", so "usd dollars" gives "USD". Other
        /// values longer than three characters are cut to three letters and upper-cased: "euro"
        /// gives "EUR". Values of three characters or fewer are returned as given, so "cad" stays
        /// lower-case. Null or empty gives "USD".
        /// </summary>
        private string FormatCurrencyType(string input)
        {
            if (!string.IsNullOrEmpty(input))
            {
                if (input.StartsWith("USD", StringComparison.InvariantCultureIgnoreCase))
                    return "USD";

                if (input.Length > 3)
                    return input.Substring(0, 3).ToUpper();

                return input;
            }

            return "USD";
        }

        /// <summary>
        /// Maps the GH-prefixed hazmat columns onto a PackageHazmat. Text columns pass through
        /// ToString, flags through InputConverter.IsTrue and counts through the integer converter.
        /// The regulation indicator, packaging-type quantity and Q value use the separate optional
        /// converters instead.
        /// </summary>
        private PackageHazmat MakePackageHazmatItem(DataRow item)
        {
            PackageHazmat ph = new PackageHazmat 
            {
                RegulationIndicator = InputConverter.GetOptionalEnumValue<RegulationIndicator>(item["GHRegulationIndicator"]),
                ProperShippingName = item["GHProperShippingName"].ToString(),
                TechnicalName = item["GHTechnicalName"].ToString(),
                ClassDivisionNumber = item["GHClassDivisionNumber"].ToString(),
                SubriskClass = item["GHSubriskClass"].ToString(),
                UNIDNumber = item["GHUNIDNumber"].ToString(),
                ADRItemNumber = item["GHADRItemNumber"].ToString(),
                Quantity = InputConverter.GetDecimalValue(item["GHQuantity"], "GHQuantity"),
                UnitOfMeasure = item["GHUnitOfMeasure"].ToString(),
                ReportableQuantity = item["GHReportableQuantity"].ToString(),
                PackingType = item["GHPackingType"].ToString(),
                PackingGroup = item["GHPackingGroup"].ToString(),
                PackingInstructions = item["GHPackingInstructions"].ToString(),
                PackagingType = item["GHPackagingType"].ToString(),
                PackagingTypeQuantity = InputConverter.GetOptionalIntegerValue(item["GHPackagingTypeQuantity"]),
                LabelsRequired = item["GHLabelsRequired"].ToString(),
                TransportationMode = item["GHTransportationMode"].ToString(),
                HandlingInformation = item["GHHandlingInformation"].ToString(),
                AuthorizedContactName = item["GHAuthorizedContactName"].ToString(),
                AuthorizedContactTitle = item["GHAuthorizedContactTitle"].ToString(),
                EmergencyPhone = item["GHEmergencyPhone"].ToString(),
                PlaceOfSignature = item["GHPlaceOfSignature"].ToString(),
                DGPackagesInShipment = InputConverter.GetIntegerValue(item["GHDGPackagesInShipment"], "GHDGPackagesInShipment"),
                CargoAircraftOnlyFlag = InputConverter.IsTrue(item["GHCargoAircraftOnlyFlag"]),
                ConcentrationPercent = InputConverter.GetIntegerValue(item["GHConcentrationPercent"], "GHConcentrationPercent"),
                AllPackedInOneFlag = InputConverter.IsTrue(item["GHAllPackedInOneFlag"]),
                OverpackFlag = InputConverter.IsTrue(item["GHOverpackFlag"]),
                NumberOfOverpacks = InputConverter.GetIntegerValue(item["GHNumberOfOverpacks"], "GHNumberOfOverpacks"),
                ConsignOfOverpacks = item["GHConsignOfOverpacks"].ToString(),
                OuterContPackingType = item["GHOuterContPackingType"].ToString(),
                DGAuthorization = item["GHDGAuthorization"].ToString(),
                RARadionuclideName = item["GHRARadionuclideName"].ToString(),
                RAActivity = item["GHRAActivity"].ToString(),
                RAActivityMeasurement = item["GHRAActivityMeasurement"].ToString(),
                TransportIndex = item["GHTransportIndex"].ToString(),
                SurfaceReading = item["GHSurfaceReading"].ToString(),
                DimUnits = item["GHDimUnits"].ToString(),
                PhysicalForm = item["GHPhysicalForm"].ToString(),
                ChemicalFormFormula = item["GHChemicalFormFormula"].ToString(),
                RAMaterialsIndicator = item["GHRAMaterialsIndicator"].ToString(),
                ResponsibleParty = item["GHResponsibleParty"].ToString(),
                InfectiousPhone = item["GHInfectiousPhone"].ToString(),
                A81Flag = InputConverter.IsTrue(item["GHA81Flag"]),
                DGPackageLength = InputConverter.GetIntegerValue(item["GHDGPackageLength"], "GHDGPackageLength"),
                DGPackageWidth = InputConverter.GetIntegerValue(item["GHDGPackageWidth"], "GHDGPackageWidth"),
                DGPackageHeight = InputConverter.GetIntegerValue(item["GHDGPackageHeight"], "GHDGPackageWidth"),
                EmergencyPhoneContact = item["GHEmergencyPhoneContact"].ToString(),
                QValue = InputConverter.GetOptionalDecimalValue(item["GHQValue"]),
                RegulatoryQuantityCode = item["GHRegulatoryQuantityCode"].ToString()
            };

            return ph;
        }

        /// <summary>
        /// Add a package special service to the web service request on the fly as part of an ajax call
        /// </summary>
        public void AddPackageSpecialService(string siteName, string orderNumber, string shipmentNumber, string currentPackage, string carrierAbbreviation, string carrierServiceCode, string siteServiceCode, string specialServiceName, DataRow row)
        {
            // Builds a package-level special service from the row and the carrier and service
            // codes passed in. If ConvertDataRowToSpecialService rejects the row (null, not a
            // special-services row, or a blank name), the method returns without calling the
            // service and without an error.
            PackageSpecialServiceRequest request = new PackageSpecialServiceRequest();
            request.PackageIdentifier = new PackageIdentifier()
            {
                SiteName = siteName,
                OrderNumber = orderNumber,
                ShipmentNumber = shipmentNumber,
                PackageNumber = InputConverter.GetIntegerValue(currentPackage, "PackageNumber")
            };

            // This SiteService is attached to the special service itself and ties the option to
            // the given carrier abbreviation, carrier service code and site service code.
            SiteService siteService = new SiteService
            {
                CarrierAbbreviation = carrierAbbreviation,
                CarrierServiceCode = carrierServiceCode,
                SiteServiceCode = siteServiceCode
            };

            SpecialService specialService = ConvertDataRowToSpecialService(row, siteName, siteService, SpecialServiceType.PackageSpecialService);
            if (specialService != null)
            {
                request.SpecialService = specialService;
                ShippingResponse response = this.shippingService.AddPackageSpecialService(request);
                ProcessShippingResponse(response);
            }
        }

        /// <summary>
        /// Turns one special-services row into a SpecialService carrying exactly one option. It
        /// returns null for a null row, for a row of any other DataRow type, or for a blank service
        /// name; callers treat null as nothing to send. RequiresParameter is always set to true.
        /// </summary>
        private SpecialService ConvertDataRowToSpecialService(DataRow row, string siteName, SiteService siteService, SpecialServiceType specialServiceType)
        {
            if (row == null)
                return null;

            var ssRow = row as SpecialServicesDataSet.SpecialServicesTableRow;
            if (ssRow == null)
                return null;
            if (String.IsNullOrEmpty(ssRow.SpecialServiceName))
                return null;

            SpecialService result = new SpecialService();
            result.SiteName = siteName;
            result.SiteService = siteService;
            result.SpecialServiceType = specialServiceType;
            result.SpecialServiceName = ssRow.SpecialServiceName;
            result.RequiresParameter = true;
            // Nullable typed columns are tested with their Is...Null methods before reading,
            // because typed DataSet row getters throw StrongTypingException when the column holds
            // DBNull.
            result.ReferenceAddressRule = ssRow.IsRefAddrRuleNull() ? String.Empty : ssRow.RefAddrRule;
            result.ReferenceAddressDescription = ssRow.IsRefAddrDescNull() ? String.Empty : ssRow.RefAddrDesc;

            // The option starts with an empty name and value. It takes the row's type description
            // and type value only when SpecialServiceTypeValue is present and non-empty; otherwise
            // the empty option is still sent and carries any parameters.
            SpecialServiceOption ssOption = new SpecialServiceOption
            {
                Name = String.Empty,
                Value = String.Empty
            };

            if (!ssRow.IsSpecialServiceTypeValueNull() && !String.IsNullOrEmpty(ssRow.SpecialServiceTypeValue))
            {
                ssOption.Name = ssRow.SpecialServiceName;
                ssOption.Name = ssRow.IsSSTypeDescNull() ? String.Empty : ssRow.SSTypeDesc;
                ssOption.Value = ssRow.SpecialServiceTypeValue;
            }

            // Up to four parameters are added in a fixed order. Amount is added whenever it is not
            // null, so a zero amount is still sent. Value1 to Value3 follow when non-null and not
            // all whitespace. Each parameter takes its description from the matching SS...Desc
            // column, else its own name. Example: Amount 25, Value1 "  ", Value2 "X" produce
            // Amount and Value2 only.
            List<SpecialServiceParameter> parms = new List<SpecialServiceParameter>();
            if (!ssRow.IsAmountNull())
            {
                string description = ssRow.IsSSAmountDescNull() ? "Amount" : ssRow.SSAmountDesc;
                parms.Add(new SpecialServiceParameter { Value = ssRow.Amount.ToString(), Name = "Amount", Description = description });
            }

            if (!ssRow.IsValue1Null() && ssRow.Value1.Trim().Length > 0)
            {
                string description = ssRow.IsSSValue1DescNull() ? "Value1" : ssRow.SSValue1Desc;
                parms.Add(new SpecialServiceParameter { Value = ssRow.Value1, Name = "Value1", Description = description });
            }

            if (!ssRow.IsValue2Null() && ssRow.Value2.Trim().Length > 0)
            {
                string description = ssRow.IsSSValue2DescNull() ? "Value2" : ssRow.SSValue2Desc;
                parms.Add(new SpecialServiceParameter { Value = ssRow.Value2, Name = "Value2", Description = description });
            }

            if (!ssRow.IsValue3Null() && ssRow.Value3.Trim().Length > 0)
            {
                string description = ssRow.IsSSValue3DescNull() ? "Value3" : ssRow.SSValue3Desc;
                parms.Add(new SpecialServiceParameter { Value = ssRow.Value3, Name = "Value3", Description = description });
            }

            // With no parameters, the option's parameter array is left unset rather than set to an
            // empty array.
            if (parms.Count > 0)
                ssOption.SpecialServiceParameters = parms.ToArray();

            result.SpecialServiceOptions = new SpecialServiceOption[] { ssOption };
            return result;
        }

        /// <summary>
        /// Add a ref address special service to the web service request on the fly as part of an ajax call
        /// </summary>
        public void AddReferenceAddress(string siteName, string orderNumber, string shipmentNumber, string companyName, string contactName, string customer, string address1, string address2, string address3, string city, string state, string postalCode, string phoneNumber, string faxNumber, string emailAddress, string countryName, string referenceCode, string referenceNumber)
        {
            // Sends one reference address for the shipment identified by site, order and shipment
            // number.
            ReferenceAddressRequest request = new ReferenceAddressRequest();
            request.ShipmentIdentifier = new ShipmentIdentifier
            {
                SiteName = siteName,
                OrderNumber = orderNumber,
                ShipmentNumber = shipmentNumber
            };

            // MakeAddress runs first and throws for a reference code missing from the lookup, so
            // an unknown code fails before any service call; the remaining fields are copied as
            // given, with no postal-code formatting.
            request.Address = MakeAddress(referenceCode);
            request.Address.CompanyName = companyName;
            request.Address.ContactName = contactName;
            request.Address.CustomerName = customer;
            request.Address.AddressLine1 = address1;
            request.Address.AddressLine2 = address2;
            request.Address.AddressLine3 = address3;
            request.Address.City = city;
            request.Address.State = state;
            request.Address.PostalCode = postalCode;
            request.Address.PhoneNumber = phoneNumber;
            request.Address.FaxNumber = faxNumber;
            request.Address.EmailAddress = emailAddress;
            request.Address.CountryName = countryName;
            request.Address.ReferenceNumber = referenceNumber;

            ShippingResponse response = this.shippingService.AddReferenceAddress(request);
            ProcessShippingResponse(response);
        }

        /// <summary>
        /// Add a shipment special service to the web service "on the fly" as part of an ajax call
        /// </summary>
        public void AddShipmentSpecialService(string siteName, string orderNumber, string shipmentNumber, string carrierAbbreviation, string carrierServiceCode, string siteServiceCode, string specialServiceName, DataRow row)
        {
            // Shipment-level twin of AddPackageSpecialService. It uses the same row conversion and
            // the same silent return when the row is rejected, but is keyed only by the shipment
            // identifier.
            ShipmentSpecialServiceRequest request = new ShipmentSpecialServiceRequest();
            request.ShipmentIdentifier = new ShipmentIdentifier
            {
                SiteName = siteName,
                OrderNumber = orderNumber,
                ShipmentNumber = shipmentNumber
            };

            SiteService siteService = new SiteService
            {
                CarrierAbbreviation = carrierAbbreviation,
                CarrierServiceCode = carrierServiceCode,
                SiteServiceCode = siteServiceCode
            };

            SpecialService specialService = ConvertDataRowToSpecialService(row, siteName, siteService, SpecialServiceType.ShipmentSpecialService);
            if (specialService != null)
            {
                request.SpecialService = specialService;
                ShippingResponse response = this.shippingService.AddShipmentSpecialService(request);
                ProcessShippingResponse(response);
            }
        }

        /// <summary>
        /// Reads the site's address straight from the database through OleDb rather than through a
        /// service. It returns the first matching row. It returns null when the site name matches
        /// no row, or when the site's country id matches no country, because of the inner join.
        /// </summary>
        public SiteAddress GetSiteAddress(string siteName)
        {
            string sql = @"select 
	SiteName,
    SiteAddress1 AddressLine1, 
    SiteAddress2 AddressLine2,
    SiteAddress3 AddressLine3,
    SiteCity City,
    SiteState [State],
	SiteZip PostalCode,
	SitePhone PhoneNumber,
	SiteEmail EmailAddress,
	SiteContact ContactName,
	SiteAlias Alias,
	CountryName,
    Timezone,
    LocationID,
    LocationRef1,
    LocationRef2
from 
	rstSites 
	inner join rstCountries on CountryID = SiteCountry_ID and SiteName = ?
";
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    // OleDb binds parameters by position, so this single value fills the one ?
                    // placeholder in the query. The name given here plays no part in the matching.
                    cmd.Parameters.AddWithValue("@siteName", siteName);
                    using (OleDbDataReader r = cmd.ExecuteReader())
                    {
                        if (r.Read())
                        {
                            // SiteName comes from the argument rather than the row, and
                            // CompanyName is taken from the SiteAlias column. The SiteName column
                            // in the query is selected but never read.
                            return new SiteAddress
                            {
                                SiteName =  siteName,
                                AddressLine1 = r["AddressLine1"].ToString(),
                                AddressLine2 = r["AddressLine2"].ToString(),
                                AddressLine3 = r["AddressLine3"].ToString(),
                                City = r["City"].ToString(),
                                CompanyName = r["Alias"].ToString(),
                                ContactName = r["ContactName"].ToString(),
                                CountryName = r["CountryName"].ToString(),
                                EmailAddress = r["EmailAddress"].ToString(),
                                PhoneNumber = r["PhoneNumber"].ToString(),
                                PostalCode = r["PostalCode"].ToString(),
                                State = r["State"].ToString(),
                                Timezone = r["Timezone"].ToString(),
                                LocationID = r["LocationID"].ToString(),
                                LocationRef1 = r["LocationRef1"].ToString(),
                                LocationRef2 = r["LocationRef2"].ToString()
                            };
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Closes one carrier account and returns the close number from the service. A null
        /// response or a null AccountResponse throws ServiceNoResponseException.
        /// ProcessClosingResponse throws even on success when a Label message with text is present,
        /// and then no close number is returned.
        /// </summary>
        public string CloseAccount(string siteName, string carrierAbbreviation, string accountNumber)
        {
            CloseAccountRequest request = new CloseAccountRequest();
            request.AccountIdentifier = new AccountIdentifier
            {
                SiteName = siteName,
                CarrierAbbreviation = carrierAbbreviation,
                SiteAccountNumber = accountNumber
            };

            CloseAccountResponse response = this.closingService.CloseAccount(request);
            if (response == null)
                throw new ServiceNoResponseException();
            if (response.AccountResponse == null)
                throw new ServiceNoResponseException();

            ProcessClosingResponse(response.AccountResponse.ShippingResponse);

            return response.CloseNumber;

        }

        /// <summary>
        /// Closes every not-yet-closed account of one carrier at a site and requests an EDI file
        /// for each. Throws WeltaZoInstructionException when there is nothing to close. An
        /// exception from any CloseAccount stops the loop, leaving the later accounts open.
        /// </summary>
        public void CloseCarrier(string siteName, string carrierAbbreviation)
        {
            // The WaitForEdiResponse app setting is read once, before any account is closed, and
            // decides whether each transmit blocks this loop or runs on a background task.
            bool waitForResponse = InputHelper.MakeBoolean(ConfigurationManager.AppSettings["WaitForEdiResponse"]);
            List<string> notYetClosedAccountNumbers = GetNotYetClosedAccountNumbers(siteName, carrierAbbreviation);

            if (notYetClosedAccountNumbers.Count == 0)
                throw new WeltaZoInstructionException("No shipments to close", 0);

            foreach (string accountNumber in notYetClosedAccountNumbers)
            {
                string closeNumber = CloseAccount(siteName, carrierAbbreviation, accountNumber);

                // Only close numbers that parse to a positive integer lead to a transmit. For
                // example "0", "" or non-numeric text skip the EDI step for that account, while
                // "1234" goes on to it.
                if (InputHelper.MakeInt32OrZero(closeNumber) > 0)
                {
                    // When waiting, an error from TransmitFile propagates out and stops the
                    // remaining accounts. On the background branch the loop continues at once and
                    // the caller never sees the transmit's outcome.
                    if (waitForResponse)
                    {
                        // The three true flags ask TransmitFile to build a new EDI file and send
                        // it to the carrier.
                        TransmitFile(siteName, carrierAbbreviation, accountNumber, closeNumber, true, true, true);
                    }
                    else
                    {
                        // Purposefully fire and forget
                        Task.Factory.StartNew<int>(x => TransmitFile(siteName, carrierAbbreviation, accountNumber, closeNumber, true, true, true), TaskCreationOptions.LongRunning);
                    }
                }
            }
        }

        /// <summary>
        /// Lists the site's not-yet-closed rows through DataServices and keeps the carrier's rows
        /// with a DataTable.Select filter. Single quotes are doubled so the abbreviation stays
        /// inside the filter's string literal: "A'B" becomes 'A''B'. A null abbreviation becomes an
        /// empty string. Rows are not deduplicated, so an account on two rows is passed to
        /// CloseAccount once per row.
        /// </summary>
        private List<string> GetNotYetClosedAccountNumbers(string siteName, string carrierAbbreviation)
        {
            var model = new DataServices();
            var notYetClosed = model.ListNotYetClosed(siteName);
            var filter = string.Format("CarrierAbbreviation = '{0}'", (carrierAbbreviation ?? string.Empty).Replace("'", "''"));
            var notYetClosedAccountNumbers = notYetClosed.Tables[0].Select(filter).Select(a => a["AccountNumber"].ToString()).ToList();
            return notYetClosedAccountNumbers;
        }

        public void CreateOrder(string siteName, string orderNumber)
        {
            // not implemented for WeltaZo web service, this would be done at the EDI file level
        }

        /// <summary>
        /// CreateShipment and EditShipment send the same create request with
        /// ReplaceExistingShipment set, so editing rewrites the whole shipment rather than changing
        /// single fields.
        /// </summary>
        public void CreateShipment(dsBaseClass shipmentInfo)
        {
            MakeShipment(shipmentInfo, true);
        }

        public void EditShipment(dsBaseClass shipmentInfo)
        {
            MakeShipment(shipmentInfo, true);
        }

        /// <summary>
        /// Fetches the stored carrier label for one package and adapts it to the printer. Prefix
        /// and suffix are text placed before and after the label. extendedLabel is extra content
        /// combined through LabelModifier.ShiftDown with a fixed 406 argument.
        /// </summary>
        public ShippingLabel GetCarrierLabel(string siteName, string orderNumber, string shipmentNumber, string packageNumber, string printerModel, string prefix, string suffix, string extendedLabel)
        {
            GetPackageLabelRequest request = new GetPackageLabelRequest();
            // The label type requested from the service is derived from the printer model name by
            // PeripheralType.MakeLabelType.
            request.LabelType = PeripheralType.MakeLabelType(printerModel);
            request.PackageIdentifier = new PackageIdentifier
                {
                    SiteName = siteName,
                    OrderNumber = orderNumber,
                    ShipmentNumber = shipmentNumber,
                    PackageNumber = InputConverter.GetIntegerValue(packageNumber, "PackageNumber")
                };

            GetPackageLabelResponse response = this.shippingService.GetPackageLabel(request);
            // A null response throws ServiceNoResponseException, and a failed result throws before
            // any label handling starts.
            if (response == null)
                throw new ServiceNoResponseException();

            ProcessShippingResponse(response.ShippingResponse);

            // When the service returns no label bytes, a plain ASCII label is made from the prefix
            // followed by the suffix, so prefix "A" and suffix "B" give "AB". A non-empty extended
            // label is combined with that text through ShiftDown.
            if (response.PackageLabel == null || response.PackageLabel.Label == null || response.PackageLabel.Label.Length == 0)
            {
                if (!String.IsNullOrEmpty(extendedLabel))
                {
                    byte[] extLabelBytes = Encoding.ASCII.GetBytes(extendedLabel);
                    string defaultLabelContent = String.Format("{0}{1}", prefix, suffix);

                    return new ShippingLabel(LabelModifier.ShiftDown(Encoding.ASCII.GetBytes(defaultLabelContent), extLabelBytes, 406), ShippingLabel.ShipppingLabelFormat.Ascii);
                }

                return new ShippingLabel(Encoding.ASCII.GetBytes(String.Format("{0}{1}", prefix, suffix)), ShippingLabel.ShipppingLabelFormat.Ascii);
            }
            else
            {
                // PDF, PNG and EPL-with-image labels are returned unchanged, so prefix, suffix and
                // extendedLabel have no effect on them.
                if (response.PackageLabel.Encoding == LabelEncoding.Pdf)
                    return new ShippingLabel(response.PackageLabel.Label, ShippingLabel.ShipppingLabelFormat.Pdf);

                if (response.PackageLabel.Encoding == LabelEncoding.Png)
                    return new ShippingLabel(response.PackageLabel.Label, ShippingLabel.ShipppingLabelFormat.Png);

                if (response.PackageLabel.Encoding == LabelEncoding.EplWithImage)
                    return new ShippingLabel(response.PackageLabel.Label, ShippingLabel.ShipppingLabelFormat.EplWithImage);

                // For ZPL with image, the suffix is inserted before the label's end and then the
                // prefix before its start. Afterwards a non-null extended label, even an empty
                // string, takes the ShiftDown path. Only a null extended label leads to print
                // commands being stripped instead.
                if (response.PackageLabel.Encoding == LabelEncoding.ZplWithImage)
                {
                    byte[] label = response.PackageLabel.Label;

                    if (!String.IsNullOrEmpty(suffix))
                        label = LabelModifier.ZplWithImage.AlterBeforeEnd(label, suffix);

                    if (!String.IsNullOrEmpty(prefix))
                        label = LabelModifier.ZplWithImage.AlterBeforeStart(label, prefix);

                    if (extendedLabel != null)
                    {
                        byte[] extLabelBytes = Encoding.ASCII.GetBytes(extendedLabel);
                        return new ShippingLabel(LabelModifier.ShiftDown(label, extLabelBytes, 406), ShippingLabel.ShipppingLabelFormat.ZplWithImage);
                    }
                    else
                    {
                        // This uses the ZplWithImage variant of RemovePrintCommands rather than
                        // the general one used for plain text labels.
                        label = LabelModifier.ZplWithImage.RemovePrintCommands(label);
                        return new ShippingLabel(label, ShippingLabel.ShipppingLabelFormat.ZplWithImage);
                    }
                }

                // Any other encoding is handled as ASCII printer text. This test and the ZPL one
                // check only for null, while the no-label branch uses IsNullOrEmpty. An empty
                // extendedLabel is therefore ignored when no label came back, but triggers
                // ShiftDown here.
                if (extendedLabel != null)
                {
                    byte[] extLabelBytes = Encoding.ASCII.GetBytes(extendedLabel);

                    byte[] label = response.PackageLabel.Label;

                    // Unsure about mix-dalsalor with the label types, but leaving this alone for now, since Zebra200dpi seems to be the only one that uses it
                    if (printerModel == "Zebra200dpi")
                        return new ShippingLabel(LabelModifier.ShiftDown(LabelModifier.ZplWithImage.AlterBeforeEnd(label, suffix), extLabelBytes, 406), ShippingLabel.ShipppingLabelFormat.Ascii); 

                    // For printer models other than Zebra200dpi the label is edited as text. The
                    // suffix goes to the bottom through LabelModifier.Modifiy, the prefix is not
                    // applied in this branch, and the result is shifted together with the extended
                    // label.
                    StringBuilder zpl2 = new StringBuilder(Encoding.ASCII.GetString(label));

                    if (!String.IsNullOrEmpty(suffix))
                        LabelModifier.Modifiy(printerModel, zpl2, suffix, LabelModificationPosition.Bottom);

                    return new ShippingLabel(LabelModifier.ShiftDown(Encoding.ASCII.GetBytes(zpl2.ToString()), extLabelBytes, 406), ShippingLabel.ShipppingLabelFormat.Ascii);

                }
                else
                {
                    // Without an extended label, print commands are stripped first, then the
                    // prefix goes to the top and the suffix to the bottom, and finally the home
                    // position is reset for the printer model. Each step edits the text left by
                    // the one before it.
                    byte[] label = LabelModifier.RemovePrintCommands(response.PackageLabel.Label);

                    StringBuilder zpl = new StringBuilder(Encoding.ASCII.GetString(label));

                    if (!String.IsNullOrEmpty(prefix))
                        LabelModifier.Modifiy(printerModel, zpl, prefix, LabelModificationPosition.Top);

                    if (!String.IsNullOrEmpty(suffix))
                        LabelModifier.Modifiy(printerModel, zpl, suffix, LabelModificationPosition.Bottom);

                    LabelModifier.ResetHomePosition(printerModel, zpl);

                    return new ShippingLabel(Encoding.ASCII.GetBytes(zpl.ToString()), ShippingLabel.ShipppingLabelFormat.Ascii);
                }
            }
        }

        /// <summary>
        /// Passing null for extendedLabel selects the branches that strip print commands rather
        /// than the ShiftDown paths.
        /// </summary>
        public ShippingLabel GetCarrierLabel(string siteName, string orderNumber, string shipmentNumber, string packageNumber, string printerModel, string prefix, string suffix)
        {
            return GetCarrierLabel(siteName, orderNumber, shipmentNumber, packageNumber, printerModel, prefix, suffix, null);
        }

        /// <summary>
        /// Looks up a workstation by site and name through the management service and returns the
        /// settings of its first peripheral whose type matches exactly, case included. Only the
        /// first returned workstation is examined. The result is empty when there are no
        /// workstations, no peripherals or no match, and PeripheralProfileName is always an empty
        /// string.
        /// </summary>
        public StringDictionary GetWorkstationPeripheralInfo(string siteName, string workstationName, string peripheralType)
        {
            ListWorkstationsRequest request = new ListWorkstationsRequest();

            WorkstationFilterParameter filterForSiteName = new WorkstationFilterParameter
                {
                    WorkstationFilterAttribute = WorkstationFilterAttribute.SiteName,
                    WorkstationFilterValue = siteName
                };

            WorkstationFilterParameter filterForWorkstationName = new WorkstationFilterParameter
            {
                WorkstationFilterAttribute = WorkstationFilterAttribute.WorkstationName,
                WorkstationFilterValue = workstationName
            };

            // Both filters go out together in one array on a single request.
            request.WorkstationFilter = new WorkstationFilterParameter[] { filterForSiteName, filterForWorkstationName };

            ListWorkstationsResponse response = this.managingService.ListWorkstations(request);
            if (response == null)
                throw new ServiceNoResponseException();

            ProcessManagingResponse(response.ManagementResponse);

            // StringDictionary treats keys case-insensitively, so callers can read "port" or
            // "Port" alike.
            StringDictionary info = new StringDictionary();
            if (response.Workstations == null || response.Workstations[0].Peripherals == null)
                return info;

            Peripheral peripheral = response.Workstations[0].Peripherals.FirstOrDefault(x => x.PeripheralType == peripheralType);
            if (peripheral != null)
            {
                info.Add("WorkstationPeripheralName", peripheral.PeripheralType);
                info.Add("Port", peripheral.Port);
                info.Add("BitRate", peripheral.BitRate);
                info.Add("DataBits", peripheral.DataBits);
                info.Add("StopBits", peripheral.StopBits);
                info.Add("FlowControl", peripheral.FlowControl);
                info.Add("Parity", peripheral.Parity);
                info.Add("PeripheralProfileName", String.Empty);
                info.Add("PeripheralName", peripheral.PeripheralName);
                info.Add("ConnectMode", peripheral.ConnectMode);
                info.Add("CmdPrefix", peripheral.CmdPrefix);
                info.Add("Cmd", peripheral.Cmd);
                info.Add("CmdSuffix", peripheral.CmdSuffix);
                info.Add("VendorID", peripheral.VendorID);
                info.Add("ProductID", peripheral.ProductID);
                info.Add("ClientManagerPort", response.Workstations[0].ClientManagerPort);
            }

            return info;
        }

        /// <summary>
        /// Copies the freight dialog's details into the service's freight detail, then derives
        /// TotalHandlingUnits and its unit of measure. When freight units exist, their count and
        /// unit types replace the values copied from the dialog. Only when there are no units and
        /// the copied total is zero or less are the legacy freight items summed instead. A blank
        /// resulting unit is replaced by "Other".
        /// </summary>
        private ShipmentFreightDetail MakeShipmentFreightDetail(FreightDetails freightDetails)
        {
            // FreightTerms is sent as its ToString text. The TotalHandlingUnits and unit copied
            // here are provisional and may be overwritten below.
            ShipmentFreightDetail shipmentFreightDetail = new ShipmentFreightDetail
            {
                AdditionalWeight = freightDetails.AdditionalWeight,
                BOLNumber = freightDetails.BOLNumber,
                ConsigneeReference = freightDetails.ConsigneeReference,
                DeliveryInstructions = freightDetails.DeliveryInstructions,
                FreightTerms = freightDetails.FreightTerms.ToString(),
                HazmatContact = freightDetails.HazmatContact,
                HazmatPhone = freightDetails.HazmatPhone,
                LoadId = freightDetails.LoadId,
                QuoteId = freightDetails.QuoteId,
                ShipperReference = freightDetails.ShipperReference,
                TotalHandlingUnits = freightDetails.TotalHandlingUnits,
                TotalHandlingUnitsUOM = freightDetails.TotalHandlingUnitsUOM
            };

            List<FreightUnit> shipmentFreightUnits = new List<FreightUnit>();
            // FreightUnits is iterated directly, so a null collection throws here. Each unit is
            // copied field by field into the service's FreightUnit type.
            foreach (var unit in freightDetails.FreightUnits)
            {
                FreightUnit item = new FreightUnit
                {
                    DimHeight = unit.DimHeight,
                    DimLength = unit.DimLength,
                    DimUOM = unit.DimUOM,
                    DimWidth = unit.DimWidth,
                    Ref1 = unit.Ref1,
                    Ref2 = unit.Ref2,
                    UnitId = unit.UnitId,
                    UnitUOM = unit.UnitUOM,
                    Weight = unit.Weight,
                    WeightUOM = unit.WeightUOM
                };

                shipmentFreightUnits.Add(item);
            }

            shipmentFreightDetail.FreightUnits = shipmentFreightUnits.ToArray();

            // calculate handling units where appropriate
            if (shipmentFreightUnits.Count() > 0)
            {
                // Each freight unit counts as one handling unit. Unit types are trimmed and
                // upper-cased before comparing, so "plt" and " PLT" are the same value. Three
                // units typed "plt", "PLT " and "skid" give a total of 3 with unit "Mixed", while
                // three units all "plt" give "PLT".
                shipmentFreightDetail.TotalHandlingUnits = shipmentFreightUnits.Count();
                var uoms = shipmentFreightUnits.Select(x => (x.UnitUOM ?? string.Empty).Trim().ToUpper()).Distinct();
                if (uoms.Count() == 1)
                    shipmentFreightDetail.TotalHandlingUnitsUOM = uoms.FirstOrDefault();
                if (uoms.Count() > 1)
                    shipmentFreightDetail.TotalHandlingUnitsUOM = "Mixed";
            }

            // deprecated in favor of freight units
            List<FreightItem> items = new List<FreightItem>();
            // Legacy freight items are always copied to the request, even when freight units
            // exist. Each item's class is snapped to a standard value by FormatFreightClassValue,
            // so an unrecognised class is sent as an empty string.
            foreach (PluginFreightItem o in freightDetails.FreightItems)
            {
                FreightItem item = new FreightItem
                {
                    UnitId = o.UnitID,
                    DescriptionOfGoods = o.DescriptionOfGoods,
                    HandlingUnits = o.HandlingUnits,
                    HandlingUnitsUOM = o.HandlingUnitsUOM,
                    HazmatFlag = o.IsHazmat,
                    ItemId = o.ItemId,
                    ItemReference = o.ItemReference,
                    NmfcItem = o.NmfcItem,
                    SubUnits = o.SubUnits,
                    SubUnitsUOM = o.SubUnitsUOM,
                    Weight = o.Weight,
                    FreightClass = FormatFreightClassValue(o.FreightClass)
                };

                items.Add(item);
            }

            shipmentFreightDetail.FreightItems = items.ToArray();

            // calculate handling units where appropriate
            if (shipmentFreightUnits.Count() == 0 && shipmentFreightDetail.TotalHandlingUnits <= 0)
            {
                // Fallback: handling units are summed across items, so items with 2 "PLT" and 3
                // "plt" give 5 with unit "PLT". With no items at all the sum is 0 and no unit is
                // set here.
                shipmentFreightDetail.TotalHandlingUnits = items.Sum(x => x.HandlingUnits);
                var uoms = items.Select(x => (x.HandlingUnitsUOM ?? string.Empty).Trim().ToUpper()).Distinct();
                if (uoms.Count() == 1)
                    shipmentFreightDetail.TotalHandlingUnitsUOM = uoms.FirstOrDefault();
                if (uoms.Count() > 1)
                    shipmentFreightDetail.TotalHandlingUnitsUOM = "Mixed";
            }
            // Covers every remaining blank case: no units and no items, items whose units were all
            // blank (the single distinct value is an empty string), or a blank unit copied from
            // the dialog.
            if (string.IsNullOrWhiteSpace(shipmentFreightDetail.TotalHandlingUnitsUOM))
                shipmentFreightDetail.TotalHandlingUnitsUOM = "Other";

            return shipmentFreightDetail;
        }

        /// <summary>
        /// Set shipment level export info in the web service request "on the fly" as part of an ajax call
        /// </summary>
        public void SetShipmentExport(string siteName, string orderNumber, string shipmentNumber, DataRow exportInfo)
        {
            // Replaces the shipment's export information with the values in the given row. The row
            // must carry every column MakeShipmentExport reads.
            ShipmentExportRequest request = new ShipmentExportRequest();
            request.ShipmentIdentifier = new ShipmentIdentifier
            {
                SiteName = siteName,
                OrderNumber = orderNumber,
                ShipmentNumber = shipmentNumber
            };

            request.ShipmentExport = MakeShipmentExport(exportInfo);

            ShippingResponse response = this.shippingService.SetShipmentExport(request);
            ProcessShippingResponse(response);
        }

        /// <summary>
        /// Make a shipment export from the current dataset
        /// </summary>
        private ShipmentExport MakeShipmentExport(DataRow exportInfo)
        {
            // Builds the export block from one row of export data; SetShipmentExport, ShipOneOfOne
            // and InspectShipment all use it. Exporter and sender identification types are
            // converted from their stored codes by CarrierCodeConverter, while the recipient's
            // type is always EIN.
            ShipmentExport shipmentExport = new ShipmentExport();

            shipmentExport.ExporterIdentificationNumber = new IdentificationNumber();
            shipmentExport.ExporterIdentificationNumber.Number = exportInfo["ExporterEIN"].ToString();
            shipmentExport.ExporterIdentificationNumber.Type = CarrierCodeConverter.GetIdentificationNumberType(exportInfo["ExporterIDType"].ToString());

            shipmentExport.SenderIdentificationNumber = new IdentificationNumber();
            shipmentExport.SenderIdentificationNumber.Number = exportInfo["SenderEIN"].ToString();
            shipmentExport.SenderIdentificationNumber.Type = CarrierCodeConverter.GetIdentificationNumberType(exportInfo["SenderIDType"].ToString());

            shipmentExport.RecipientIdentificationNumber = new IdentificationNumber();
            shipmentExport.RecipientIdentificationNumber.Number = exportInfo["RecipientEIN"].ToString();
            shipmentExport.RecipientIdentificationNumber.Type = IdentificationNumberType.EIN;

            shipmentExport.IsPartiesRelated = InputConverter.IsTrue(exportInfo["PartiesRelated"]);
            shipmentExport.DescriptionOfGoods = exportInfo["DescriptionOfGoods"].ToString();
            shipmentExport.TermsOfShipment = InputConverter.GetOptionalEnumValue<TermsOfShipment>(exportInfo["TermsOfShipment"]);
            shipmentExport.ReasonForExport = exportInfo["ReasonForExport"].ToString();
            // Currency goes through FormatCurrencyType, so an empty currency column is sent as
            // USD.
            shipmentExport.CurrencyType = FormatCurrencyType(exportInfo["CurrencyType"].ToString());
            shipmentExport.CurrencyRate = exportInfo["CurrencyRate"].ToString();
            shipmentExport.UltimateDestinationCountryName = exportInfo["CountryOfUltimateDestination"].ToString();

            shipmentExport.CommodityOrigin = new ShipmentExportCommodityOrigin();
            shipmentExport.CommodityOrigin.CountryName = exportInfo["CommodityOriginCountry"].ToString();
            shipmentExport.CommodityOrigin.Code = exportInfo["COCode"].ToString();
            shipmentExport.CommodityOrigin.Type = InputConverter.GetOptionalEnumValue<CommodityOriginType>(exportInfo["COType"]);

            shipmentExport.FTSRExcemptionNumber = exportInfo["FTSRExcemptionNumber"].ToString();
            shipmentExport.XTNSuffixNumber = exportInfo["XTNSuffixNumber"].ToString();
            shipmentExport.IsDocumentsOnly = InputConverter.IsTrue(exportInfo["DocumentsOnlyFlag"]);
            // Document type is kept only when it is exactly "1" or "2". Any other text, including
            // " 1" or "3", is sent as an empty string.
            shipmentExport.DocumentType = GetDocumentTypeValue(exportInfo["DocumentType"].ToString());
            shipmentExport.IsNAFTA = InputConverter.IsTrue(exportInfo["NAFTAFlag"]);
            shipmentExport.CommercialInvoiceFlag = InputConverter.IsTrue(exportInfo["CIFlag"]);

            shipmentExport.CommercialInvoice = new ShipmentExportCommercialInvoice();
            shipmentExport.CommercialInvoice.FreightCharge = InputConverter.GetOptionalDecimalValue(exportInfo["CIFreightCharge"]);
            shipmentExport.CommercialInvoice.FreightChargeType = InputConverter.GetOptionalEnumValue<FreightChargeType>(exportInfo["CIFreightChargeType"]);
            shipmentExport.CommercialInvoice.InsuranceCharge = InputConverter.GetOptionalDecimalValue(exportInfo["CIInsuranceCharge"]);
            shipmentExport.CommercialInvoice.InsuranceChargeType = InputConverter.GetOptionalEnumValue<FreightChargeType>(exportInfo["CIInsuranceChargeType"]);
            shipmentExport.CommercialInvoice.MiscCharge = exportInfo["CIMiscCharge"].ToString();
            shipmentExport.CommercialInvoice.OtherCharge = InputConverter.GetOptionalDecimalValue(exportInfo["CIOtherCharge"]);
            shipmentExport.CommercialInvoice.DiscountRebate = InputConverter.GetOptionalDecimalValue(exportInfo["CIDiscountRebate"]);
            shipmentExport.CommercialInvoice.InvoiceNumber = exportInfo["CINumber"].ToString();
            shipmentExport.CommercialInvoice.InvoiceType = InputConverter.GetOptionalEnumValue<CommercialInvoiceType>(exportInfo["CIType"]);
            shipmentExport.CommercialInvoice.DeclarationStatement = exportInfo["CIDeclarationStatement"].ToString();
            shipmentExport.CommercialInvoice.DestControlStatement = exportInfo["CIDestControlStatement"].ToString();
            shipmentExport.CommercialInvoice.AdditionalComments = exportInfo["CIAdditionalComments"].ToString();

            shipmentExport.AESFilingStatus = InputConverter.GetOptionalEnumValue<AESFilingStatus>(exportInfo["AESFilingStatus"]);
            shipmentExport.AESTransNumber = exportInfo["AESTransNumber"].ToString();
            shipmentExport.IsRoutedTransaction = InputConverter.IsTrue(exportInfo["RoutedTransIndicator"]);

            // Unlike the optional enum reads above, this uses GetEnumValue with
            // ExportInformationCode.NLR passed as its second argument.
            shipmentExport.ExportInformationCode = InputConverter.GetEnumValue<ExportInformationCode>(exportInfo["ExportInformationCode"], ExportInformationCode.NLR);

            shipmentExport.IsPowerOfAttorney = InputConverter.IsTrue(exportInfo["PowerOfAttorney"]);

            shipmentExport.PackagingType = exportInfo["PackagingType"].ToString();
            shipmentExport.USStateofOriginCode = exportInfo["USStateofOriginCode"].ToString();
            shipmentExport.UltimateConsigneeType = exportInfo["UltimateConsigneeType"].ToString();
	        shipmentExport.AcSmtPowerOfAttorneyCategoryCd = exportInfo["AcSmtPowerOfAttorneyCategoryCd"].ToString();
	        shipmentExport.ForeignDomesticOriginInd = exportInfo["ForeignDomesticOriginInd"].ToString();
	        shipmentExport.AESExemptionLegend = exportInfo["AESExemptionLegend"].ToString();
            shipmentExport.LicenseType = exportInfo["LicenseType"].ToString();
            shipmentExport.LicenseLineValue = InputConverter.GetOptionalDecimalValue(exportInfo["LicenseLineValue"]);
            shipmentExport.DDTCEligiblePartyCertificationInd = exportInfo["DDTCEligiblePartyCertificationInd"].ToString();
            shipmentExport.DDTCQuantity = InputConverter.GetNumberOrZero(exportInfo["DDTCQuantity"].ToString());
            shipmentExport.DDTCRegistrationNum = exportInfo["DDTCRRegistrationNum"].ToString();
            shipmentExport.DDTCSignificantMilitaryEquipmentSMEInd = exportInfo["DDTCSignificantMilitaryEquipmentSMEInd"].ToString();
            shipmentExport.DDTCUnitofMeasureCode = exportInfo["DDTCUnitofMeasureCode"].ToString();
            shipmentExport.DDTCUSMLCategoryCode = exportInfo["DDTCUSMLCategoryCode"].ToString();

            return shipmentExport;
        }

        /// <summary>
        /// The comparison is ordinal and exact. The value must not be null, which holds for callers
        /// that pass DataRow values through ToString.
        /// </summary>
        private string GetDocumentTypeValue(string value)
        {
            if (!value.Equals("1") && !value.Equals("2"))
                return String.Empty;

            return value;
        }

        /// <summary>
        /// Ship a package in the web service "on the fly" as part of an ajax call
        /// </summary>
        public void ShipPackage(string siteName, string orderNumber, string shipmentNumber, Int32 packageNumber, DateTime shipDate)
        {
            // Ships one package with the given date. The response is checked, but nothing is
            // copied back anywhere; the dsBaseClass overload writes the returned shipment back.
            ShipPackageRequest request = new ShipPackageRequest();
            request.PackageIdentifier = new PackageIdentifier
            {
                SiteName = siteName,
                OrderNumber = orderNumber,
                ShipmentNumber = shipmentNumber,
                PackageNumber = packageNumber
            };

            request.ShipDateTime = new ShipPackageRequestShipDateTime { Date = shipDate };

            ShipPackageResponse response = this.shippingService.ShipPackage(request);

            ProcessShippingResponse(response.ShippingResponse);
        }

        /// <summary>
        /// Ships the current package of the base class. CurrentPackage goes through
        /// Convert.ToInt32, and a missing or unreadable ship date falls back to the current time
        /// through GetDateTimeOrNow. After the response check, ShipmentMapper fills the base class
        /// from the returned shipment for the current package.
        /// </summary>
        public void ShipPackage(dsBaseClass dsBase)
        {
            ShipPackageRequest request = new ShipPackageRequest();
            request.PackageIdentifier = new PackageIdentifier
            {
                SiteName = dsBase.SiteName,
                OrderNumber = dsBase.OrderNumber,
                ShipmentNumber = dsBase.ShipmentNumber,
                PackageNumber = Convert.ToInt32(dsBase.CurrentPackage)
            };

            request.ShipDateTime = new ShipPackageRequestShipDateTime { Date = InputConverter.GetDateTimeOrNow(dsBase.ShipDate) };

            // Allow WeltaZo to put shipment on hold after a manifest is transmitted.
            if (dsBase.HoldAfterShip) request.ShipPackageRequestBehaviour = new ShipPackageRequestBehaviour { Hold = true };

            ShipPackageResponse response = this.shippingService.ShipPackage(request);
            ProcessShippingResponse(response.ShippingResponse);

            ShipmentMapper.FillBaseClass(dsBase, response.Shipment, dsBase.CurrentPackage);
        } // end ShipPackage()

        /// <summary>
        /// Ship a shipment in the web service "on the fly" as part of an ajax call
        /// </summary>
        public void ShipShipment(string siteName, string orderNumber, string shipmentNumber, DateTime shipDate)
        {
            // Ships the whole shipment with only a ship date in the behavior. No freight
            // properties, FAK classes or hold flag are sent, and the returned shipment is
            // discarded after the check.
            ShipShipmentRequest request = new ShipShipmentRequest();
            request.ShipmentIdentifier = new ShipmentIdentifier
            {
                SiteName = siteName,
                OrderNumber = orderNumber,
                ShipmentNumber = shipmentNumber
            };

            request.ShipShipmentBehavior = new ShipShipmentBehavior 
            { 
                ShipDateTime = new ShipShipmentBehaviorShipDateTime
                {
                    Date = shipDate
                } 
            };

            ShipShipmentResponse response = this.shippingService.ShipShipment(request);

            ProcessShippingResponse(response.ShippingResponse);
        }

        /// <summary>
        /// Ship a shipment from a dsBaseClass.
        /// </summary>
        /// <param name="dsBase">A dsBaseClass instance.</param>
        public void ShipShipment(dsBaseClass dsBase)
        {
            // Ships the whole shipment using the behavior derived from the base class, which adds
            // freight properties and the hold flag. The result is then copied back through
            // ShipmentMapper for the current package.
            ShipShipmentRequest request = new ShipShipmentRequest();
            request.ShipmentIdentifier = new ShipmentIdentifier
            {
                SiteName = dsBase.SiteName,
                OrderNumber = dsBase.OrderNumber,
                ShipmentNumber = dsBase.ShipmentNumber
            };

            request.ShipShipmentBehavior = GetShipShipmentBehavior(dsBase);

            ShipShipmentResponse response = this.shippingService.ShipShipment(request);

            ProcessShippingResponse(response.ShippingResponse);

            ShipmentMapper.FillBaseClass(dsBase, response.Shipment, dsBase.CurrentPackage);
        } // end ShipShipment()

        /// <summary>
        /// Builds the ship behavior shared by ShipShipment and ShipOneOfOne. Freight properties are
        /// considered only when the freight dialog marked its details modified.
        /// FreightShipmentProperties is created lazily, so it stays null without a company, a
        /// positive discount, a positive minimum or any FAK class.
        /// </summary>
        private ShipShipmentBehavior GetShipShipmentBehavior(dsBaseClass dsBase)
        {
            // Create ShipShipmentBehavior
            ShipShipmentBehavior result = new ShipShipmentBehavior
            {
                // Create ShipShipmentBehaviorShipDateTime
                ShipDateTime = new ShipShipmentBehaviorShipDateTime
                {
                    Date = InputConverter.GetDateTimeOrNow(dsBase.ShipDate)
                }
            }; // End ShipShipmentBehavior

            // If the user modified the freight details
            if (dsBase.FreightDetails.IsModified)
            {
                // If the user specified a freight company, discount, or minimum charge:
                if (!String.IsNullOrEmpty(dsBase.FreightCompany) || dsBase.FreightDiscount > 0m || dsBase.FreightShipmentMinimumRate > 0m)
                {
                    // Create FreightShipmentProperties.
                    result.FreightShipmentProperties = new FreightShipmentProperties();
                    // Create FreightCompany.
                    if (!String.IsNullOrEmpty(dsBase.FreightCompany)) result.FreightShipmentProperties.FreightCompany = dsBase.FreightCompany;
                    // Create FreightDiscount.
                    if (dsBase.FreightDiscount > 0m) result.FreightShipmentProperties.FreightDiscount = new FreightShipmentPropertiesFreightDiscount { Amount = dsBase.FreightDiscount };
                    // Create FreightShipmentMinimumRate.
                    if (dsBase.FreightShipmentMinimumRate > 0m) result.FreightShipmentProperties.FreightShipmentMinimumRate = new FreightShipmentPropertiesFreightShipmentMinimumRate { Amount = dsBase.FreightShipmentMinimumRate };
                } // end if

                // Get all of the FAK classes for the items on this shipment.
                IEnumerable<FAK> fakClasses = GetFAKs(dsBase.FreightDetails);

                // If there is at least one FAK class needed:
                if (fakClasses.Count() > 0)
                {
                    // If FreightShipmentProperties was not declared earlier.
                    if (result.FreightShipmentProperties == null) result.FreightShipmentProperties = new FreightShipmentProperties();
                    // Put the FAK classes into FreightShipmentProperties.
                    result.FreightShipmentProperties.FAKs = fakClasses.ToArray();
                } // end if
            } // end if

            // Set outside the freight block, so the hold flag is sent whether or not the freight
            // details changed.
            result.ShipToHold = dsBase.HoldAfterShip;
            // Return result.
            return result;
        } // end GetShipShipmentBehavior()

        /// <summary>
        /// Builds an array of FAK instances for a user's alias request from a freight details instance.
        /// </summary>
        /// <param name="freightDetails">The freight details.</param>
        /// <returns>An array of FAK classes.</returns>
        private IEnumerable<FAK> GetFAKs(FreightDetails freightDetails)
        {
            // Create a dictionary of all FAKS for this shipment.
            Dictionary<String, FAK> fakClasses = new Dictionary<String, FAK>();

            // If there is at least one entry in the FreightFakMap table:
            if (freightDetails.FakMap.Count() > 0)
            {
                // For each item in the freight details instance:
                foreach (PluginFreightItem item in freightDetails.FreightItems)
                {
                    // Look into the FreightFakMap table for a matching freight item.
                    FreightFakMap fakMap = freightDetails.FakMap.FirstOrDefault(x => String.Compare(x.ActualFreightClass, item.FreightClass, false) == 0);

                    // If the map was found, and the item has no associated FAK class yet:
                    if (fakMap != null && !fakClasses.ContainsKey(item.FreightClass))
                        // Add the FAK class to the dictionary.
                        fakClasses.Add(item.FreightClass, new FAK
                        {
                            // Set the FreightClass to the FAK's by class.
                            FreightClass = item.FreightClass,
                            // Set the designated FAK class.
                            FAKClass = fakMap.FAKClass
                        });
                } // end foreach
            } // end if

            // Convert the dictionary's set of FAK classes (Values) into an array.
            return fakClasses.Values.ToArray();
        } // end GetFAKs()

	    /// <summary>
	    /// Reads the messages for one carrier account through the carrier extensions service. A
	    /// null response throws ArgumentNullException, and a failed management result throws
	    /// through ProcessManagingResponse. Otherwise the message array from the response is
	    /// returned as is.
	    /// </summary>
	    public MessageProperties[] GetMessages(string carrierAbbreviation,string accountName,string accountNumber,string siteName)
	    {
		    var request = new GetMessagesRequest
			    {
				    CarrierAccountIdentifier = new CarrierAccountIdentifier()
					    {
						    CarrierAbbreviation = carrierAbbreviation,
						    SiteAccountName = accountName,
						    SiteAccountNumber = accountNumber,
						    SiteName = siteName
					    }
			    };
		    var response = ServiceLocator.GetCarrierExtensionsService().GetMessages(request);
		    if (response == null) throw new ArgumentNullException(@"Message Response");
		    ProcessManagingResponse(response.ManagementResponse);
		    return response.Messages;
	    }

	    /// <summary>
	    /// Asks the closing service to produce and/or send the EDI file for a closed account.
	    /// Passing false for createEDI sets SendExistingEdi, and uploadEDIFile controls sending to
	    /// the carrier. The return value is always 0 and carries no result. Failures surface as
	    /// exceptions from ProcessClosingResponse, including a Label message on a successful
	    /// response.
	    /// </summary>
	    public int TransmitFile(
            string siteName,
            string carrierAbbreviation,
            string accountNumber,
            string closeNumber,
            bool createEDI,
            bool uploadEDIFile,
            bool overwrite)
        {
            CreateCloseEdiRequest request = new CreateCloseEdiRequest();
            request.SendEdiToCarrier = uploadEDIFile;
            request.SendExistingEdi = !createEDI;

            request.ClosedAccount = new ClosedAccount();
            request.ClosedAccount.CloseNumber = closeNumber;
            request.ClosedAccount.AccountIdentifier = new AccountIdentifier
            {
                CarrierAbbreviation = carrierAbbreviation,
                SiteAccountNumber = accountNumber,
                SiteName = siteName
            };

            ShippingResponse response =  this.closingService.CreateCloseEdi(request);
            ProcessClosingResponse(response);

            // no returned value available
            return 0;
        }

        /// <summary>
        /// Void a package in the web service "on the fly" as part of an ajax call
        /// </summary>
        public void VoidPackage(string siteName, string orderNumber, string shipmentNumber, Int32 packageNumber)
        {
            // Uses the strict response check: a successful void still throws if the response
            // carries any message. A Label note becomes ServiceInstructionException, and a message
            // numbered 0 to 799 becomes ServiceRuleException.
            VoidPackageRequest request = new VoidPackageRequest();
            request.PackageIdentifier = new PackageIdentifier
            {
                SiteName = siteName,
                OrderNumber = orderNumber,
                ShipmentNumber = shipmentNumber,
                PackageNumber = packageNumber
            };

            ShippingResponse response = this.shippingService.VoidPackage(request);

            ProcessShippingResponse(response, true);
        }

        /// <summary>
        /// Void a shipment in the web service "on the fly" as part of an ajax call
        /// </summary>
        public void VoidShipment(string siteName, string orderNumber, string shipmentNumber)
        {
            // Uses the same strict check as VoidPackage: any message on the response is raised as
            // an exception even when Result is true.
            VoidShipmentRequest request = new VoidShipmentRequest();
            request.ShipmentIdentifier = new ShipmentIdentifier
            {
                SiteName = siteName,
                OrderNumber = orderNumber,
                ShipmentNumber = shipmentNumber
            };

            ShippingResponse response = this.shippingService.VoidShipment(request);

            ProcessShippingResponse(response, true);
        }

        /// <summary>
        /// Ship using the web service's Ship Request without any modification from the user
        /// </summary>
        /// <param name="shipmentInfo">The payload of the orginal shipment or the one that the user modified.</param>
        public void ShipOneOfOne(dsBaseClass shipmentInfo)
        {
            // Ships a one-package shipment in a single Ship call. It builds the full shipment
            // (addresses, references, special services, reference addresses, export and freight
            // detail) plus one package for CurrentPackage with its hazmat, commodity and SWOG
            // lines. It then maps the result back into shipmentInfo.
            ShipRequest request = new ShipRequest();
            request.ShipBehavior = GetShipShipmentBehavior(shipmentInfo); // Behavior w/ Packages on Hold calculated from ShipToHold

            request.Shipment = new Shipment
            {
                ShipmentIdentifier = new ShipmentIdentifier
                {
                    SiteName = shipmentInfo.SiteName,
                    OrderNumber = shipmentInfo.OrderNumber,
                    ShipmentNumber = shipmentInfo.ShipmentNumber
                },
                PackageCountForLabels = shipmentInfo.TotalPackages,
                ShipmentHandlingCharge = shipmentInfo.ShipmentHandlingCharge
            }; // end Shipment

            // Only the date part of InHandDate is sent; a time such as 15:30 is dropped.
            if (shipmentInfo.InHandDate != null)
            {
                request.Shipment.InhandDate = new ShipmentInhandDate { Date = ((DateTime)shipmentInfo.InHandDate).Date };
            }

            // Two shapes of requested service are possible. With a resolved carrier, Item holds a
            // SiteService and the site account is always attached. Without one, Item holds the
            // bare requested-service string and no account is sent.
            SiteService siteService = new SiteService();

            // the freight carrier picker is now allowing the user to specify the requested carrier/service combo
            if (!String.IsNullOrEmpty(GetCarrierForRequestedService(shipmentInfo)))
            {
                siteService.CarrierAbbreviation = GetCarrierForRequestedService(shipmentInfo);
                siteService.SiteServiceCode = shipmentInfo.RequestedService;

                // set request shipment's requested service         
                request.Shipment.RequestedService = new RequestedService { Item = siteService };

                // always include the SiteAccount in this particular case
                request.Shipment.SiteAccount = new AccountIdentifier
                {
                    SiteName = shipmentInfo.SiteName,
                    CarrierAbbreviation = siteService.CarrierAbbreviation,
                    SiteAccountName = shipmentInfo.AccountName,
                    SiteAccountNumber = shipmentInfo.AccountNumber
                };
            }
            else
            {
                request.Shipment.RequestedService = new RequestedService
                {
                    Item = shipmentInfo.RequestedService
                };
            }

	        // State is upper-cased, which throws if ShipToState is null. AddressHelper formats the
	        // postal code for the ship-to country. The email is the first non-empty value of
	        // ShipToEmailAddress and EmailAddressTo, or null when both are empty.
	        var shipTo = new Address
				        {
					        AddressType = AddressType.ShipTo,
					        CompanyName = shipmentInfo.ShipToCompany,
					        ContactName = shipmentInfo.ShipToContact,
					        AddressLine1 = shipmentInfo.ShipToAddress1,
					        AddressLine2 = shipmentInfo.ShipToAddress2,
					        AddressLine3 = shipmentInfo.ShipToAddress3,
					        City = shipmentInfo.ShipToCity,
					        State = shipmentInfo.ShipToState.ToUpper(),
					        CountryName = shipmentInfo.ShipToCountry,
							PostalCode = AddressHelper.ApplyWellKnowFormatting(shipmentInfo.ShipToCountry, shipmentInfo.ShipToZip),
					        PhoneNumber = shipmentInfo.ShipToPhone,
					        CustomerName = shipmentInfo.ShipToCustomer,
					        EmailAddress = GetFirstValueOrNull(shipmentInfo.ShipToEmailAddress, shipmentInfo.EmailAddressTo),
					        ReferenceNumber = shipmentInfo.ShipToReference
				        };

	        request.Shipment.ShipToAddress = shipTo;
	        // MakeFromAddressOrNull returns null when every ship-from text field is empty; the
	        // request then carries no ship-from address.
	        request.Shipment.ShipFromAddress = MakeFromAddressOrNull(shipmentInfo);

            request.Shipment.ShippedAtWorkstation = shipmentInfo.WorkstationName;

            request.Shipment.Reference = new ShipmentReference
            {
                InternalShipmentNumber = shipmentInfo.InternalShipmentNumber,
                NonOrderShipment = shipmentInfo.NonOrderShipment,
                ProductCode = shipmentInfo.ProductCode,
                ReferenceS1 = shipmentInfo.ReferenceS1,
                ReferenceS2 = shipmentInfo.ReferenceS2,
                ReferenceS3 = shipmentInfo.ReferenceS3,
                ReferenceS4 = shipmentInfo.ReferenceS4,
                ShippedByUserName = shipmentInfo.UserName
            };

            // Shipment services are the rows flagged "S" in any letter case. They are built after
            // RequestedService is set, because ShipOneOfOneGetSpecialServices reads the site
            // service from it.
            IEnumerable<SpecialService> specialServices = ShipOneOfOneGetSpecialServicesForShipment(request.Shipment, shipmentInfo);
            if (specialServices.Count() > 0)
                request.Shipment.SpecialServices = specialServices.ToArray();

            // process reference addresses
            Dictionary<string, Address> referenceAddresses = new Dictionary<string, Address>();
            // Only the first row of each reference type is used: later rows with the same type are
            // ignored and rows with an empty type are skipped. MakeAddress throws for a type code
            // not in the lookup, which aborts the ship before any service call.
            foreach (ReferenceAddressDataSet.ReferenceAddressTableRow item in shipmentInfo.ReferenceAddressDataSet.ReferenceAddressTable)
            {
                if (!String.IsNullOrEmpty(item.ReferenceType))
                {
                    if (!referenceAddresses.ContainsKey(item.ReferenceType))
                    {
                        Address address = MakeAddress(item.ReferenceType);
                        address.CompanyName = item.Company;
                        address.ContactName = item.Contact;
                        address.CustomerName = item.Customer;
                        address.AddressLine1 = item.AddressLine1;
                        address.AddressLine2 = item.AddressLine2;
                        address.AddressLine3 = item.AddressLine3;
                        address.City = item.City;
                        address.State = item.State;
                        address.PostalCode = item.PostalCode;
                        address.PhoneNumber = item.PhoneNumber;
                        address.FaxNumber = item.FaxNumber;
                        address.EmailAddress = item.EmailAddress;
                        address.CountryName = item.CountryName;
                        address.ReferenceNumber = item.ReferenceNumber;

                        referenceAddresses.Add(item.ReferenceType, address);
                    }
                }
            }

            // ReferenceAddresses stays unset rather than becoming an empty array when no row
            // qualifies.
            if (referenceAddresses.Count > 0)
                request.Shipment.ReferenceAddresses = referenceAddresses.Values.ToArray();


            // process export info
            if (shipmentInfo.ShipmentExportDataSet != null && shipmentInfo.ShipmentExportDataSet.ShipmentExportTable != null && shipmentInfo.ShipmentExportDataSet.ShipmentExportTable.Rows.Count > 0)
            {
                // Only the first export row is used; any further rows are ignored.
                request.Shipment.ShipmentExport = MakeShipmentExport(shipmentInfo.ShipmentExportDataSet.ShipmentExportTable.Rows[0]);
            }

            // only if created in freight dialog
            if (shipmentInfo.FreightDetails.IsModified)
                request.Shipment.FreightDetail = MakeShipmentFreightDetail(shipmentInfo.FreightDetails);


            // process package
            Package package = new Package
            {
                PackageIdentifier = new PackageIdentifier
                {
                    SiteName = shipmentInfo.SiteName,
                    OrderNumber = shipmentInfo.OrderNumber,
                    ShipmentNumber = shipmentInfo.ShipmentNumber,
                    PackageNumber = shipmentInfo.CurrentPackage
                },
                ActualWeight = InputConverter.GetDecimalValue(shipmentInfo.ActualWeight, "ActualWeight"),
                Length = shipmentInfo.Length,
                Width = shipmentInfo.Width,
                Height = shipmentInfo.Height,
                DimUOM = shipmentInfo.DimUOM,
                FreightClass = FormatFreightClassValue(shipmentInfo.FreightClass.ToString()),
                ShipDateTime = new PackageShipDateTime { Date = InputConverter.GetDateTimeValue(shipmentInfo.ShipDate, "ShipDateTime") },
                WeightUOM = GetWeightUnitOfMeasure(shipmentInfo),
                Reference = new PackageReference { 
                    Packer = shipmentInfo.Packer,
                    Picker = shipmentInfo.Picker,
                    ReferenceP1 = shipmentInfo.ReferenceP1,
                    ReferenceP2 = shipmentInfo.ReferenceP2,
                    Shipper = shipmentInfo.Shipper
                }
            }; // end package

            // Package services are rows flagged "P" whose CurrentPackage equals the shipment's
            // CurrentPackage. Services recorded for other packages in the table are left out.
            IEnumerable<SpecialService> pkgSpecialServices = ShipOneOfOneGetSpecialServicesForPackage(request.Shipment, shipmentInfo);
            if (pkgSpecialServices.Count() > 0)
                package.SpecialServices = pkgSpecialServices.ToArray();


            // only process package hazmat if there were package hazmat items AND if hazmat special service exists
            if (HasHazardousMaterialsSpecialService(package.SpecialServices) 
                || HasHazardousMaterialsSpecialService(request.Shipment.SpecialServices))
            {
                // Hazmat rows are attached only when the package or the shipment carries one of
                // the hazardous-materials services; otherwise the hazmat table is ignored even if
                // it has rows. Every hazmat row goes onto this one package, with no package-number
                // filter.
                List<PackageHazmat> packageHazmatItems = new List<PackageHazmat>();
                foreach (HazmatDataSet.HazmatTableRow item in shipmentInfo.HazmatDataSet.HazmatTable)
                    packageHazmatItems.Add(MakePackageHazmatItem(item));

                if (packageHazmatItems.Count > 0) package.PackageHazmatList = packageHazmatItems.ToArray();
            }

            // All commodity rows are attached to this package with no package-number filter,
            // unlike the SWOG orders below and unlike InspectShipment.
            List<PackageCommodity> packageCommodityItems = new List<PackageCommodity>();
            foreach (PackageCommoditiesDataSet.PackageCommoditiesTableRow item in shipmentInfo.PackageCommoditiesDataSet.PackageCommoditiesTable)
                packageCommodityItems.Add(MakePackageCommodityItem(item));

            if (packageCommodityItems.Count > 0) package.PackageCommodityList = packageCommodityItems.ToArray();

            // process swog
            List<SwogOrder> swogList = new List<SwogOrder>();
            // SWOG orders are limited to the rows whose PackageNumber equals CurrentPackage.
            foreach (SwogDataSet.SwogTableRow item in shipmentInfo.SwogDataSet.SwogTable.Where(x => x.PackageNumber == shipmentInfo.CurrentPackage))
                swogList.Add(MakeSwogOrderItem(item));

            if (swogList.Count > 0) package.SwogOrders = swogList.ToArray();

            request.Shipment.Packages = new Package[] { package };

            // The nested ShippingResponse is checked before mapping, so a failed ship throws and
            // leaves shipmentInfo untouched.
            ShipResponse response = this.shippingService.Ship(request);
            ProcessShippingResponse(response.ShippingResponse);

            ShipmentMapper.FillBaseClass(shipmentInfo, response.Shipment);
        }

        /// <summary>
        /// Copies the row's fields one for one, including its own PackageNumber.
        /// </summary>
        private SwogOrder MakeSwogOrderItem(SwogDataSet.SwogTableRow item)
        {
 	        return new SwogOrder
            {
                OrderNumber = item.OrderNumber,
                PackageNumber = item.PackageNumber,
                ProductCode = item.ProductCode,
                SwogRef1 = item.SwogRef1,
                SwogRef2 = item.SwogRef2,
                SwogRef3 = item.SwogRef3,
                SwogRef4 = item.SwogRef4
            };
        }

        /// <summary>
        /// Package rows match when their flag is "P" in any letter case and their CurrentPackage
        /// equals the base class's CurrentPackage.
        /// </summary>
        private IEnumerable<SpecialService> ShipOneOfOneGetSpecialServicesForPackage(Shipment shipment, dsBaseClass dsBase)
        {
            var specialServices = dsBase.SpecialServicesDataSet.SpecialServicesTable.Where(x => string.Compare(@"P", x.ShipmentPackageFlag, true) == 0 && x.CurrentPackage == dsBase.CurrentPackage);
            return ShipOneOfOneGetSpecialServices(specialServices, shipment, SpecialServiceType.PackageSpecialService);
        }

        private IEnumerable<SpecialService> ShipOneOfOneGetSpecialServicesForShipment(Shipment shipment, dsBaseClass dsBase)
        {
            // Shipment rows match on an "S" flag in any letter case, with no package filter.
            var specialServices = dsBase.SpecialServicesDataSet.SpecialServicesTable.Where(x => string.Compare(@"S", x.ShipmentPackageFlag, true) == 0);
            return ShipOneOfOneGetSpecialServices(specialServices, shipment, SpecialServiceType.ShipmentSpecialService);
        }

        /// <summary>
        /// Converts each matching row using the shipment's site name and the SiteService found in
        /// RequestedService.Item, and drops the rows the converter rejects. It returns an empty
        /// list for null or empty input, so callers can test Count without a null check.
        /// </summary>
        private IEnumerable<SpecialService> ShipOneOfOneGetSpecialServices(
            EnumerableRowCollection<SpecialServicesDataSet.SpecialServicesTableRow> specialServices,
            Shipment shipment, 
            SpecialServiceType specialServiceType)
        {
            List<SpecialService> results = new List<SpecialService>();

            if (specialServices == null || specialServices.Count() == 0)
                return results;

            foreach (SpecialServicesDataSet.SpecialServicesTableRow specialService in specialServices)
            {
                string siteName = shipment.ShipmentIdentifier.SiteName;
                // The as-cast yields null when Item holds the bare requested-service string, so in
                // that case the converted services carry a null SiteService.
                SiteService siteService = (shipment.RequestedService.Item as SiteService);
                var item = ConvertDataRowToSpecialService(specialService, siteName, siteService, specialServiceType);
                if (item != null)
                {
                    results.Add(item);
                }
            }

            return results;
        }

        /// <summary>
        /// Lists system carriers through the management service only to read the preferred carrier
        /// abbreviation from the response.
        /// </summary>
        public string GetPreferredCarrierAbbreviation()
        {
            ListSystemCarriersResponse response = this.managingService.ListSystemCarriers(new ListSystemCarriersRequest());
            ProcessManagingResponse(response.ManagementResponse);
            return response.PreferredCarrierAbbreviation;
        }

        /// <summary>
        /// Returns the shipment held by the service after the standard response check. A null
        /// response throws ServiceNoResponseException.
        /// </summary>
        public Shipment GetShipment(string siteName, string orderNumber, string shipmentNumber)
        {
            GetShipmentRequest request = new GetShipmentRequest();
            request.ShipmentIdentifier = new ShipmentIdentifier
            {
                SiteName = siteName,
                OrderNumber = orderNumber,
                ShipmentNumber = shipmentNumber
            };

            GetShipmentResponse response = this.shippingService.GetShipment(request);
            if (response == null)
                throw new ServiceNoResponseException();

            ProcessShippingResponse(response.ShippingResponse);

            return response.Shipment;
        }

        /// <summary>
        /// Hold and Release have the same shape: a null response throws ServiceNoResponseException,
        /// and messages on a successful response are accepted.
        /// </summary>
        public void HoldShipment(string siteName, string orderNumber, string shipmentNumber)
        {
            HoldShipmentRequest request = new HoldShipmentRequest();
            request.ShipmentIdentifier = new ShipmentIdentifier
            {
                SiteName = siteName,
                OrderNumber = orderNumber,
                ShipmentNumber = shipmentNumber
            };

            ShippingResponse response = this.shippingService.HoldShipment(request);
            if (response == null)
                throw new ServiceNoResponseException();

            ProcessShippingResponse(response);
        }

        public void ReleaseShipment(string siteName, string orderNumber, string shipmentNumber)
        {
            ReleaseShipmentRequest request = new ReleaseShipmentRequest();
            request.ShipmentIdentifier = new ShipmentIdentifier
            {
                SiteName = siteName,
                OrderNumber = orderNumber,
                ShipmentNumber = shipmentNumber
            };

            ShippingResponse response = this.shippingService.ReleaseShipment(request);
            if (response == null)
                throw new ServiceNoResponseException();

            ProcessShippingResponse(response);
        }

        /// <summary>
        /// Creates an empty Address whose type comes from an exact, case-sensitive code lookup. For
        /// example "C" gives Consignee, while "c" throws "Unknown reference address type: c".
        /// Callers fill in the address fields afterwards.
        /// </summary>
        private Address MakeAddress(string addressTypeCode)
        {
            Address address = new Address();

            int index = lookup.FindIndex(delegate(ReferenceAddressLookupItem ati) { return ati.Code == addressTypeCode; });

            if (index == -1) throw new Exception(String.Format("Unknown reference address type: {0}", addressTypeCode));

            address.AddressType = lookup[index].Item;

            return address;
        }

        private string GetSpecialServiceValue(DataRow item, string field)
        {
            if (String.IsNullOrEmpty(field)) return String.Empty;
            if (item == null) return String.Empty;
            if (item.Table.Columns.Contains(field)) return item[field].ToString();

            string ssField = "SS" + field;
            if (item.Table.Columns.Contains(ssField)) return item[ssField].ToString();

            return String.Empty;
        }

        private SpecialService GetSpecialService(string siteName, SiteService service, string specialServiceName)
        {
            GetSpecialServiceRequest request = new GetSpecialServiceRequest
            {
                SiteName = siteName,
                CarrierAbbreviation = service.CarrierAbbreviation,
                SiteServiceCode = service.SiteServiceCode,
                SpecialServiceName = specialServiceName
            };

            GetSpecialServiceResponse response = this.shippingService.GetSpecialService(request);
            if (response == null)
                throw new ServiceNoResponseException();

            ProcessShippingResponse(response.ShippingResponse);

            if (response.SpecialService == null)
                throw new Exception("SpecialService not returned from the service");

            return response.SpecialService;
        }

        /// <summary>
        /// Builds a create-shipment request from the base class: identifier, package count,
        /// handling charge, in-hand date, requested carrier and service, optional account, ship-to
        /// and ship-from addresses, references and freight detail. Packages and special services
        /// are not part of it. AllowDuplicateOrder is always set, and replaceExisting decides
        /// whether an existing shipment with the same identifier is replaced.
        /// </summary>
        private void MakeShipment(dsBaseClass shipmentInfo, bool replaceExisting)
        {
            CreateShipmentRequest request = new CreateShipmentRequest
            {
                Shipment = new Shipment
                {
                    ShipmentIdentifier = new ShipmentIdentifier
                    {
                        SiteName = shipmentInfo.SiteName,
                        OrderNumber = shipmentInfo.OrderNumber,
                        ShipmentNumber = shipmentInfo.ShipmentNumber
                    },
                    PackageCountForLabels = shipmentInfo.TotalPackages,
                    ShipmentHandlingCharge = shipmentInfo.ShipmentHandlingCharge
                }
            }; // end Shipment

            if (shipmentInfo.InHandDate != null)
            {
                request.Shipment.InhandDate = new ShipmentInhandDate { Date = ((DateTime)shipmentInfo.InHandDate).Date };
            }

            SiteService siteService = new SiteService();
            // The carrier is always resolved here. A base class without CarrierAbbrev, or with a
            // rate shop group, costs a ListSiteCarriers call, and a service no site carrier offers
            // yields an empty abbreviation.
            siteService.CarrierAbbreviation = GetCarrierForRequestedService(shipmentInfo);
            siteService.SiteServiceCode = shipmentInfo.RequestedService;

            // set request shipment's requested service
            request.Shipment.RequestedService = new RequestedService 
            { 
                Item = siteService
            };

            // we are not singling out a specific account, then do not include it!
            // it is only needed on freight or rate shop requests!
            if (!String.IsNullOrEmpty(shipmentInfo.AccountNumber))
            {
                // The account is attached only when an account number is present; an account name
                // alone does not add it.
                request.Shipment.SiteAccount = new AccountIdentifier
                {
                    SiteName = shipmentInfo.SiteName,
                    CarrierAbbreviation = siteService.CarrierAbbreviation,
                    SiteAccountName = shipmentInfo.AccountName, 
                    SiteAccountNumber = shipmentInfo.AccountNumber
                };
            }

            Address address = new Address();
            address.AddressType = AddressType.ShipTo;
            address.CompanyName = shipmentInfo.ShipToCompany;
            address.ContactName = shipmentInfo.ShipToContact;
            address.AddressLine1 = shipmentInfo.ShipToAddress1;
            address.AddressLine2 = shipmentInfo.ShipToAddress2;
	        address.AddressLine3 = shipmentInfo.ShipToAddress3;
	        address.City = shipmentInfo.ShipToCity;

	        // State is sent upper-cased, so "ny" goes out as "NY"; a null state throws here.
	        address.State = shipmentInfo.ShipToState.ToUpper();

            address.CountryName = shipmentInfo.ShipToCountry;
            // AddressHelper formats the ZIP according to the ship-to country passed alongside it.
            address.PostalCode = AddressHelper.ApplyWellKnowFormatting(shipmentInfo.ShipToCountry, shipmentInfo.ShipToZip);
            address.PhoneNumber = shipmentInfo.ShipToPhone;
            address.CustomerName = shipmentInfo.ShipToCustomer;
            address.EmailAddress = GetFirstValueOrNull(shipmentInfo.ShipToEmailAddress, shipmentInfo.EmailAddressTo);
            address.ReferenceNumber = shipmentInfo.ShipToReference;
            request.Shipment.ShipToAddress = address;
            request.Shipment.ShipFromAddress = MakeFromAddressOrNull(shipmentInfo);

            request.Shipment.ShippedAtWorkstation = shipmentInfo.WorkstationName;

            request.Shipment.Reference = new ShipmentReference
            {
                InternalShipmentNumber = shipmentInfo.InternalShipmentNumber,
                NonOrderShipment = shipmentInfo.NonOrderShipment,
                ProductCode = shipmentInfo.ProductCode,
                ReferenceS1 = shipmentInfo.ReferenceS1,
                ReferenceS2 = shipmentInfo.ReferenceS2,
                ReferenceS3 = shipmentInfo.ReferenceS3,
                ReferenceS4 = shipmentInfo.ReferenceS4,
                ShippedByUserName = shipmentInfo.UserName
            };

            // Freight detail is attached only when the freight dialog marked its details modified.
            if (shipmentInfo.FreightDetails.IsModified)
                request.Shipment.FreightDetail = MakeShipmentFreightDetail(shipmentInfo.FreightDetails);


            request.CreateShipmentBehavior = new CreateShipmentBehavior
            {
                AllowDuplicateOrder = true,
                ReplaceExistingShipment = replaceExisting
            };

            CreateShipmentResponse response = this.shippingService.CreateShipment(request);
            ProcessShippingResponse(response);
        }

        /// <summary>
        /// Sends the whole order to the service's Inspect call without shipping it. It returns true
        /// when the inspection succeeds. When it fails it throws WeltaZoException carrying the last
        /// message's description.
        /// </summary>
        public bool InspectShipment(dsBaseClass shipmentInfo)
        {
            ShipRequest request = new ShipRequest
            {
                Shipment = new Shipment
                {
                    ShipmentIdentifier = new ShipmentIdentifier
                    {
                        SiteName = shipmentInfo.SiteName,
                        OrderNumber = shipmentInfo.OrderNumber,
                        ShipmentNumber = shipmentInfo.ShipmentNumber
                    },
                    PackageCountForLabels = shipmentInfo.TotalPackages,
                    ShipmentHandlingCharge = shipmentInfo.ShipmentHandlingCharge
                }
            }; // end Shipment

            // Carrier resolution works as in MakeShipment, and this same siteService object is
            // handed to every special service built below.
            SiteService siteService = new SiteService();
            siteService.CarrierAbbreviation = GetCarrierForRequestedService(shipmentInfo);
            siteService.SiteServiceCode = shipmentInfo.RequestedService;

            // set request shipment's requested service         
            request.Shipment.RequestedService = new RequestedService 
            { 
                Item = siteService
            };

            // we are not singling out a specific account, then do not include it!
            // it is only needed on freight or rate shop requests!
            if (!String.IsNullOrEmpty(shipmentInfo.AccountNumber))
            {
                request.Shipment.SiteAccount = new AccountIdentifier
                {
                    SiteName = shipmentInfo.SiteName,
                    CarrierAbbreviation = siteService.CarrierAbbreviation,
                    SiteAccountName = shipmentInfo.AccountName,
                    SiteAccountNumber = shipmentInfo.AccountNumber
                };
            }

            Address address = new Address();
            address.AddressType = AddressType.ShipTo;
            address.CompanyName = shipmentInfo.ShipToCompany;
            address.ContactName = shipmentInfo.ShipToContact;
            address.AddressLine1 = shipmentInfo.ShipToAddress1;
            address.AddressLine2 = shipmentInfo.ShipToAddress2;
	        address.AddressLine3 = shipmentInfo.ShipToAddress3;
	        address.City = shipmentInfo.ShipToCity;
            address.State = shipmentInfo.ShipToState.ToUpper();

            address.CountryName = shipmentInfo.ShipToCountry;
            address.PostalCode = AddressHelper.ApplyWellKnowFormatting(shipmentInfo.ShipToCountry, shipmentInfo.ShipToZip);
			address.PhoneNumber = shipmentInfo.ShipToPhone;
            address.CustomerName = shipmentInfo.ShipToCustomer;
            address.EmailAddress = GetFirstValueOrNull(shipmentInfo.ShipToEmailAddress, shipmentInfo.EmailAddressTo);
            address.ReferenceNumber = shipmentInfo.ShipToReference;
            request.Shipment.ShipToAddress = address;
            request.Shipment.ShipFromAddress = MakeFromAddressOrNull(shipmentInfo);

            request.Shipment.ShippedAtWorkstation = shipmentInfo.WorkstationName;

            request.Shipment.Reference = new ShipmentReference
            {
                InternalShipmentNumber = shipmentInfo.InternalShipmentNumber,
                NonOrderShipment = shipmentInfo.NonOrderShipment,
                ProductCode = shipmentInfo.ProductCode,
                ReferenceS1 = shipmentInfo.ReferenceS1,
                ReferenceS2 = shipmentInfo.ReferenceS2,
                ReferenceS3 = shipmentInfo.ReferenceS3,
                ReferenceS4 = shipmentInfo.ReferenceS4,
                ShippedByUserName = shipmentInfo.UserName
            };

            if (shipmentInfo.FreightDetails.IsModified)
                request.Shipment.FreightDetail = MakeShipmentFreightDetail(shipmentInfo.FreightDetails);


            List<SpecialService> shipmentSpecialServices = new List<SpecialService>();
            // Shipment services here match only an exact upper-case "S", unlike ShipOneOfOne,
            // which ignores case. Each row is converted with the resolved siteService.
            foreach (SpecialServicesDataSet.SpecialServicesTableRow item in shipmentInfo.SpecialServicesDataSet.SpecialServicesTable.Where(x => x.ShipmentPackageFlag == "S"))
                shipmentSpecialServices.Add(ConvertDataRowToSpecialService(item, shipmentInfo.SiteName, siteService, SpecialServiceType.ShipmentSpecialService));

            request.Shipment.SpecialServices = shipmentSpecialServices.ToArray();


            // only process export if it's specified!
            if (shipmentInfo.ShipmentExportDataSet != null && shipmentInfo.ShipmentExportDataSet.ShipmentExportTable != null && shipmentInfo.ShipmentExportDataSet.ShipmentExportTable.Rows.Count > 0)
            {
                // FirstOrDefault on the typed table returns the first export row; the Rows.Count
                // check guarantees there is one.
                request.Shipment.ShipmentExport = MakeShipmentExport(shipmentInfo.ShipmentExportDataSet.ShipmentExportTable.FirstOrDefault());
            }


            List<Address> referenceAddresses = new List<Address>();
            // Unlike ShipOneOfOne, reference codes are matched ignoring case and unknown codes are
            // skipped instead of throwing. Repeated types are all kept, and postal codes are
            // reformatted for the row's country.
            foreach (ReferenceAddressDataSet.ReferenceAddressTableRow ra in shipmentInfo.ReferenceAddressDataSet.ReferenceAddressTable)
            {
                ReferenceAddressLookupItem lookupItem = lookup.FirstOrDefault(x => string.Compare(x.Code, ra.ReferenceType, true) == 0);
                if (lookupItem != null)
                {
                    Address item = new Address
                    {
                        AddressType = lookupItem.Item,
                        CompanyName = ra.Company,
                        ContactName = ra.Contact,
                        AddressLine1 = ra.AddressLine1,
                        AddressLine2 = ra.AddressLine2,
                        AddressLine3 = ra.AddressLine3,
                        City = ra.City,
                        State = ra.State,
                        CountryName = ra.CountryName,
                        PostalCode = AddressHelper.ApplyWellKnowFormatting(ra.CountryName, ra.PostalCode),
                        PhoneNumber = ra.PhoneNumber,
                        CustomerName = ra.Customer,
                        EmailAddress = ra.EmailAddress,
                        ReferenceNumber = ra.ReferenceNumber
                    };
                    referenceAddresses.Add(item);
                }
            }
            request.Shipment.ReferenceAddresses = referenceAddresses.ToArray();

            // packages
            List<Package> packages = new List<Package>();
            // Builds one package per OrderPackages row, each with freight class "50" and the
            // current time as ship date. currentPackage is both the package number and the key for
            // picking commodity and special-service rows. Those tables must use the same 1-based
            // numbering as the order of the OrderPackages rows: the first row is package 1, the
            // second package 2.
            int currentPackage = 0;
            foreach (OrderPackagesDataSet.OrderPackagesTableRow row in shipmentInfo.OrderPackagesDataSet.OrderPackagesTable)
            {
                // package for hot swapping in package commodities that are specific to the order we are building!
                currentPackage++;
                Package package = new Package
                {
                    PackageIdentifier = new PackageIdentifier
                    {
                        SiteName = shipmentInfo.SiteName,
                        OrderNumber = shipmentInfo.OrderNumber,
                        ShipmentNumber = shipmentInfo.ShipmentNumber,
                        PackageNumber = currentPackage
                    },
                    ActualWeight = InputConverter.GetDecimalValue(row.Weight, "ActualWeight"),
                    Length = row.Length,
                    Width = row.Width,
                    Height = row.Height,
                    DimUOM = shipmentInfo.DimUOM,
                    FreightClass = "50",
                    ShipDateTime = new PackageShipDateTime { Date = InputConverter.GetDateTimeValue(DateTime.Now, "ShipDateTime") },
                    WeightUOM = GetWeightUnitOfMeasure(shipmentInfo),
                    Reference = new PackageReference()
                };
                package.Reference.Packer = shipmentInfo.Packer;
                package.Reference.Picker = shipmentInfo.Picker;
                package.Reference.ReferenceP1 = row.ReferenceP1;
                package.Reference.ReferenceP2 = row.ReferenceP2;
                package.Reference.Shipper = shipmentInfo.Shipper;

                // process commodities
                List<PackageCommodity> commodityItems = new List<PackageCommodity>();
                // When the commodities table exists, every package gets a commodity array, empty
                // if no row matches. When it is missing, PackageCommodityList stays unset.
                if (shipmentInfo.PackageCommoditiesDataSet != null && shipmentInfo.PackageCommoditiesDataSet.PackageCommoditiesTable != null)
                {
                    foreach (PackageCommoditiesDataSet.PackageCommoditiesTableRow item in shipmentInfo.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.PackageNumber == currentPackage))
                        commodityItems.Add(MakePackageCommodityItem(item));

                    package.PackageCommodityList = commodityItems.ToArray();
                }

                List<SpecialService> pkgSpecialServices = new List<SpecialService>();
                if (shipmentInfo.SpecialServicesDataSet != null && shipmentInfo.SpecialServicesDataSet.SpecialServicesTable != null)
                {
                    // Package services match an exact "P" and this package's number. Like the
                    // commodity list, SpecialServices becomes an empty array when nothing matches.
                    foreach (SpecialServicesDataSet.SpecialServicesTableRow item in shipmentInfo.SpecialServicesDataSet.SpecialServicesTable.Where(x => x.ShipmentPackageFlag == "P" && x.CurrentPackage == currentPackage))
                        pkgSpecialServices.Add(ConvertDataRowToSpecialService(item, shipmentInfo.SiteName, siteService, SpecialServiceType.PackageSpecialService));

                    package.SpecialServices = pkgSpecialServices.ToArray();
                }

                packages.Add(package);
            }

            request.Shipment.Packages = packages.ToArray();
            // Residential delivery is passed as a simple shipping option, which only this inspect
            // path sets.
            request.SimpleShippingOptions = new SimpleShippingOptions() { IsResidentialDelivery = shipmentInfo.IsResidential };

            InspectResponse response = shippingService.Inspect(request);
            // Only Result decides the outcome here; messages on a successful inspection are not
            // examined, unlike the shared response checks.
            if (!response.ShippingResponse.Result)
                throw new WeltaZoException(String.Format("Order Packages processing failed. {0}", response.ShippingResponse.Messages.LastOrDefault().Description));

            return response.ShippingResponse.Result;
        }

        /// <summary>
        /// Sends an existing Shipment object as a new shipment after FillShipment resets its totals
        /// and rebinds its special services. No CreateShipmentBehavior is set on this request.
        /// </summary>
        internal void CreateShipment(Shipment target)
        {
            FillShipment(target);
            CreateShipmentRequest request = new CreateShipmentRequest();
            request.Shipment = target;
            ShippingResponse response = this.shippingService.CreateShipment(request);
            ProcessShippingResponse(response);
        }

        /// <summary>
        /// Marks the package as New and clears its ship result through FillPackage before sending
        /// it as an added package.
        /// </summary>
        internal void AddPackage(Package target, SiteService s)
        {
            PackageRequest packageRequest = new PackageRequest();
            target.Status = WeltaZo.Integration.DataObjects.Shipping.PackageStatus.New;
            FillPackage(target, s);
            packageRequest.Package = target;
            ShippingResponse response = this.shippingService.AddPackage(packageRequest);
            ProcessShippingResponse(response);
        }

        /// <summary>
        /// Clears ShipResult first. Then, for every package special service, it sets the package's
        /// site name, zeroes both charges and attaches a fresh SiteService built from s by
        /// ConvertProperties, so each service gets its own object. A null service list returns
        /// right after the result is cleared.
        /// </summary>
        private void FillPackage(Package target, SiteService s)
        {
            target.ShipResult = null;
            if (target.SpecialServices == null) return;
            foreach (SpecialService item in target.SpecialServices)
            {
                item.SiteName = target.PackageIdentifier.SiteName;
                item.NegCharge = decimal.Zero;
                item.PubCharge = decimal.Zero;
                item.SiteService = ConvertProperties<SiteService, SiteService>(s);
            }
        }

        /// <summary>
        /// Zeroes every rate total on an existing ship result and sets total ship weight and total
        /// actual weight to one. It then gives each shipment special service the account's site
        /// name, zero charges and a SiteService copied from ShipResult.ShippingService.
        /// </summary>
        private void FillShipment(Shipment target)
        {
            if (target.ShipResult != null)
            {
                target.ShipResult.GrandTotalNegRate = decimal.Zero;
                target.ShipResult.GrandTotalPubRate = decimal.Zero;
                target.ShipResult.ShipmentHandlingCharge = decimal.Zero;
                target.ShipResult.ShipmentSpecialServiceNegRate = decimal.Zero;
                target.ShipResult.ShipmentSpecialServicePubRate = decimal.Zero;
                target.ShipResult.TotalPackageSpecialServiceNegRate = decimal.Zero;
                target.ShipResult.TotalPackageSpecialServicePubRate = decimal.Zero;
                target.ShipResult.TotalShipNegRate = decimal.Zero;
                target.ShipResult.TotalShipPubRate = decimal.Zero;
                target.ShipResult.TotalShipWeight = decimal.One;
                target.ShipResult.TotalActualWeight = decimal.One;
            }
            if (target.SpecialServices == null) return;
            foreach (SpecialService item in target.SpecialServices)
            {
                item.SiteName = target.SiteAccount.SiteName;
                item.NegCharge = decimal.Zero;
                item.PubCharge = decimal.Zero;
                item.SiteService = ConvertProperties<SiteService, SiteService>(target.ShipResult.ShippingService);
            }
        }

        /// <summary>
        /// Creates a new T2. For each public instance property of the source's runtime type, it
        /// copies the value into a T2 property of the same name, or failing that a public field of
        /// that name; names with no match are skipped. Matching is by name only, so a type mismatch
        /// makes SetValue throw.
        /// </summary>
        private static T2 ConvertProperties<T, T2>(T source) where T2 : class, new()
        {
            T2 target = new T2();
            var targetProperties = source.GetType().GetProperties();
            foreach (var property in targetProperties)
            {
                var targetProperty = target.GetType().GetProperty(property.Name);
                if (targetProperty != null)
                {
                    targetProperty.SetValue(target, property.GetValue(source, null), null);
                }
                else
                {
                    var field = target.GetType().GetField(property.Name);
                    if (field != null)
                    {
                        field.SetValue(target, property.GetValue(source, null));
                    }
                }
            }
            return target;
        }

        /// <summary>
        /// Builds the ship-from address from the From fields and keeps it only if at least one
        /// string property has text. CountryName is set to empty first so it does not count. When
        /// any field is present the country is set to "United States" whatever was entered; when
        /// all are empty the method returns null.
        /// </summary>
        private Address MakeFromAddressOrNull(dsBaseClass shipmentInfo)
        {
            Address address = new Address();
            address.AddressType = AddressType.ShipFrom;
            address.CompanyName = shipmentInfo.FromCompany;
            address.ContactName = shipmentInfo.FromContact;
            address.AddressLine1 = shipmentInfo.FromAddress1;
            address.AddressLine2 = shipmentInfo.FromAddress2;
            address.City = shipmentInfo.FromCity;
            address.State = shipmentInfo.FromState;
            address.PostalCode = shipmentInfo.FromZip;
            address.PhoneNumber = shipmentInfo.FromPhone;
            address.ReferenceNumber = shipmentInfo.FromReference;
            address.EmailAddress = shipmentInfo.EmailAddressFrom;
            address.CountryName = String.Empty; // set below

            // Reflection checks every public string property of Address, not only the ones
            // assigned above.
            foreach (var item in typeof(Address).GetProperties().Where(x => x.PropertyType == typeof(String)))
            {
                object val = item.GetValue(address, null);
                if (val != null && val.ToString().Length > 0)
                {
                    address.CountryName = "United States";
                    return address;
                }
            }

            return null;
        }

        /// <summary>
        /// Get the carrier abbreviation for the requested service (aka ShipService or ShipViaDesc)
        /// </summary>
        /// <param name="shipmentInfo">Required info.</param>
        /// <returns>Returns the carrier abbreviaton if it can be determined.</returns>
        private string GetCarrierForRequestedService(dsBaseClass shipmentInfo)
        {
            // A null base class throws ArgumentNullException with the name "ShipmentInfo".
            if (shipmentInfo == null)
                throw new ArgumentNullException("ShipmentInfo");

            // handle a passed in carrier/requested service combo
            if (String.IsNullOrEmpty(shipmentInfo.RateShopGroup) && !string.IsNullOrEmpty(shipmentInfo.CarrierAbbrev))
                    return shipmentInfo.CarrierAbbrev;

            // A carrier passed in with the base class is used only when no rate shop group is set.
            // Otherwise the site's carriers are listed through the management service, filtered by
            // the requested service.
            ListSiteCarriersRequest request = new ListSiteCarriersRequest{ SiteName = shipmentInfo.SiteName };

            CarrierFilterParameter filter = new CarrierFilterParameter { CarrierFilterAttribute = CarrierFilterAttribute.RequestedService, CarrierFilterValue = shipmentInfo.RequestedService };
            request.CarrierFilter = new CarrierFilterParameter[] { filter };

            ListSiteCarriersResponse response = this.managingService.ListSiteCarriers(request);
            if (response == null)
                throw new ServiceNoResponseException();
            ProcessManagingResponse(response.ManagementResponse);

            // An empty SiteCarriers result gives an empty string. Otherwise the first carrier of
            // the first entry wins: a service offered by carriers A and B, in that order, yields
            // A's abbreviation.
            if (response.SiteCarriers == null || response.SiteCarriers.Length == 0)
                return string.Empty;

            return response.SiteCarriers[0].Carriers[0].CarrierAbbreviation;
        }

        /// <summary>
        /// Turns a failed management result into the most specific exception it can, checking
        /// messages in priority order: the last Label message becomes ServiceInstructionException;
        /// else the last message numbered 0 to 799 becomes ServiceRuleException; else the last one
        /// numbered 800 or more becomes ServiceTransactionException. A null response throws
        /// ArgumentNullException, and a successful result returns at once even with messages
        /// present.
        /// </summary>
        private void ProcessManagingResponse(ManagementResponse response)
        {
            if (response == null)
                throw new ArgumentNullException("ManagingResponse");

            if (response.Result) return;

            if (response.Messages == null || response.Messages.Length == 0)
                throw new ArgumentException("Invalid ShippingResponse (no messages)");

            // label message
            ManagementMessage labelMessage = response.Messages.LastOrDefault(x => x.Type == ManagementMessageType.Label);
            // Label messages outrank everything else, even when a numbered rule message comes
            // after them.
            if (labelMessage != null) throw new ServiceInstructionException(labelMessage.Description) { ErrorNumber = labelMessage.Number };

            // invalid conditions
            ManagementMessage conditions = response.Messages.LastOrDefault(x => x.Number >= 0 && x.Number < 800);
            // Because rule messages are checked before transaction ones, messages numbered 5 and
            // 900 together raise ServiceRuleException 5, not a transaction error.
            if (conditions != null) throw new ServiceRuleException(conditions.Description) { ErrorNumber = conditions.Number };

            // get "extra" anything else we don't know about
            ManagementMessage theRest = response.Messages.LastOrDefault(x => x.Number >= 800);
            if (theRest != null)
            {
                // The -1 message is found with FirstOrDefault, unlike the others, and is used only
                // as the inner exception beneath a message numbered 800 or more.
                ManagementMessage innerMessage = response.Messages.FirstOrDefault(x => x.Number == -1);
                if (innerMessage != null)
                {
                    ServiceTransactionException innerException = new ServiceTransactionException(innerMessage.Description) { ErrorNumber = -1 };
                    throw new ServiceTransactionException(theRest.Description, innerException) { ErrorNumber = theRest.Number };
                }
                else
                {
                    throw new ServiceTransactionException(theRest.Description) { ErrorNumber = theRest.Number };
                }
            }

            // fall back exception
            ManagementMessage lastMessage = response.Messages.LastOrDefault();
            // Reached when no message is Label type and all are numbered below zero, for example a
            // lone -1 message. The exception text is the message type followed by its description.
            throw new Exception(String.Format("{0}: {1}", lastMessage.Type, lastMessage.Description));
        }

        /// <summary>
        /// Uses the same message ladder as the other checks, with one difference on success. The
        /// first Label message with a non-empty description is raised as
        /// WeltaZoInstructionException number 900, so a successful close still throws when the
        /// service attaches such a note.
        /// </summary>
        private void ProcessClosingResponse(ShippingResponse response)
        {
            if (response == null) 
                throw new ArgumentNullException("ClosingResponse");

            if (response.Result)
            {
                // Check for messages on the close response to show the user.
                if (response.Messages != null && response.Messages.Length > 0)
                {
                    Message info = response.Messages.FirstOrDefault(x => x.Type == MessageType.Label);
                    if (info != null && !String.IsNullOrEmpty(info.Description))
                        throw new WeltaZoInstructionException(info.Description, 900);
                }
                return;
            }

            // A failed closing response without messages throws ArgumentException, not the
            // ArgumentNullException used for a null response.
            if (response.Messages == null || response.Messages.Length == 0)
                throw new ArgumentException("Invalid ShippingResponse (no messages)");


            // label message
            Message labelMessage = response.Messages.LastOrDefault(x => x.Type == MessageType.Label);
            if (labelMessage != null) throw new ServiceInstructionException(labelMessage.Description) { ErrorNumber = labelMessage.Number };

            // invalid conditions
            Message conditions = response.Messages.LastOrDefault(x => x.Number >= 0 && x.Number < 800);
            if (conditions != null) throw new ServiceRuleException(conditions.Description) { ErrorNumber = conditions.Number };

            // get "extra" anything else we don't know about
            Message theRest = response.Messages.LastOrDefault(x => x.Number >= 800);
            if (theRest != null)
            {
                Message innerMessage = response.Messages.FirstOrDefault(x => x.Number == -1);
                if (innerMessage != null)
                {
                    ServiceTransactionException innerException = new ServiceTransactionException(innerMessage.Description) { ErrorNumber = -1 };
                    throw new ServiceTransactionException(theRest.Description, innerException) { ErrorNumber = theRest.Number };
                }
                else
                {
                    throw new ServiceTransactionException(theRest.Description) { ErrorNumber = theRest.Number };
                }
            }

            // fall back exception
            Message lastMessage = response.Messages.LastOrDefault();
            throw new Exception(String.Format("{0}: {1}", lastMessage.Type, lastMessage.Description));
        }

        /// <summary>
        /// Default check used by most callers: successful responses pass even when they carry
        /// messages.
        /// </summary>
        private void ProcessShippingResponse(ShippingResponse response)
        {
            ProcessShippingResponse(response, false);
        }

        /// <summary>
        /// With treatAnyMessageAsException false, success returns and a failure without messages
        /// throws. With it true, success passes only when there are no messages; otherwise every
        /// message runs through the same ladder and throws. A successful response whose messages
        /// match no earlier rule reaches the fallback Exception.
        /// </summary>
        private void ProcessShippingResponse(ShippingResponse response, bool treatAnyMessageAsException)
        {
            if (response == null) throw new ArgumentNullException("ShippingResponse");

            if (response.Result && !treatAnyMessageAsException) return;

            bool hasMessages = (response.Messages != null && response.Messages.Length > 0);

            // Unlike the closing and management checks, this one throws a plain Exception when a
            // failed result has no messages.
            if (!response.Result && !hasMessages)
                throw new Exception("Invalid ShippingResponse (no messages)");

            if (hasMessages)
            {
                // label message
                Message labelMessage = response.Messages.LastOrDefault(x => x.Type == MessageType.Label);
                if (labelMessage != null) throw new ServiceInstructionException(labelMessage.Description) { ErrorNumber = labelMessage.Number };

                // invalid conditions
                Message conditions = response.Messages.LastOrDefault(x => x.Number >= 0 && x.Number < 800);
                if (conditions != null) throw new ServiceRuleException(conditions.Description) { ErrorNumber = conditions.Number };

                // get "extra" anything else we don't know about
                Message theRest = response.Messages.LastOrDefault(x => x.Number >= 800);
                if (theRest != null)
                {
                    Message innerMessage = response.Messages.FirstOrDefault(x => x.Number == -1);
                    if (innerMessage != null)
                    {
                        ServiceTransactionException innerException = new ServiceTransactionException(innerMessage.Description) { ErrorNumber = -1 };
                        throw new ServiceTransactionException(theRest.Description, innerException) { ErrorNumber = theRest.Number };
                    }
                    else
                    {
                        throw new ServiceTransactionException(theRest.Description) { ErrorNumber = theRest.Number };
                    }
                }

                // fall back exception
                Message lastMessage = response.Messages.LastOrDefault();
                throw new Exception(String.Format("{0}: {1}", lastMessage.Type, lastMessage.Description));
            }
        }

        /// <summary>
        /// Same as GetFirstValueOrNull but never returns null: ("", null, "a") gives "a", and
        /// all-empty input gives an empty string.
        /// </summary>
        public static string GetFirstValueOrEmpty(params string[] values)
        {
            return GetFirstValueOrNull(values) ?? string.Empty;
        }

        /// <summary>
        /// Returns the first value that is neither null nor empty, or null when there is none:
        /// (null, "", "b") gives "b" and (null, "") gives null. A null array itself returns an
        /// empty string rather than null.
        /// </summary>
        public static string GetFirstValueOrNull(params string[] values)
        {
            if (values == null)
                return string.Empty;

            return values.FirstOrDefault(x => !string.IsNullOrEmpty(x));
        }

        /// <summary>
        /// The BSS expects the freight class to be a certain format!
        /// - it cannot be outside the defined freight class values
        /// - some routing systems do NOT want values like 54.5, in this case they 
        /// expect the value to be 55
        /// - an invalid freight value is not checked before it is submitted, so no error
        /// message comes back; the routing for the order simply does not arrive.
        /// </summary>
        private static string FormatFreightClassValue(string freightClass)
        {
            // Parses the text with GetOptionalDecimal, using zero when it yields no value, and
            // maps the number to a standard class. Zero maps to an empty string.
            decimal decFreightClass = freightClass.GetOptionalDecimal().GetValueOrDefault();
            return FreightClassFromDecimal(decFreightClass);
        }

        private static string FreightClassFromDecimal(decimal freightClass)
        {
            // The class is floored before matching, so any fraction is dropped: 92.9 becomes 92
            // and returns "92.5", 77.5 becomes 77 and returns "77.5", and 100.4 returns "100".
            // Values between the listed classes, such as 54 or 600, and negatives return an empty
            // string.
            decimal intFreightClass = Math.Floor(freightClass);

            if (intFreightClass == 50)
                return "50";

            if (intFreightClass == 55)
                return "55";

            if (intFreightClass == 60)
                return "60";

            if (intFreightClass == 65)
                return "65";

            if (intFreightClass == 70)
                return "70";

            if (intFreightClass == 77.5m || intFreightClass == 77)
                return "77.5";

            if (intFreightClass == 85)
                return "85";

            if (intFreightClass == 92.5m || intFreightClass == 92)
                return "92.5";

            if (intFreightClass == 100)
                return "100";

            if (intFreightClass == 110)
                return "110";

            if (intFreightClass == 125)
                return "125";

            if (intFreightClass == 150)
                return "150";

            if (intFreightClass == 175)
                return "175";

            if (intFreightClass == 200)
                return "200";

            if (intFreightClass == 250)
                return "250";

            if (intFreightClass == 300)
                return "300";

            if (intFreightClass == 400)
                return "400";

            if (intFreightClass == 500)
                return "500";

            return string.Empty;
        }
    }
}
