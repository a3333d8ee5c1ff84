/*
 * Copies a Shipment object graph into a dsBaseClass record and its typed data sets. The graph
 * covers identifiers, requested service, account, addresses, references, rates, special services,
 * freight, hazmat, export, commodity and SWOG data. Callers either pass a package directly or let
 * FindPackage choose one by package number or by status priority (shipped, estimated or closed
 * first, then void, then not started); every public overload ends in the three-argument
 * FillBaseClass. That method writes scalar fields on the target first and then runs helpers that
 * read those fields back, so its step order matters: CarrierAbbrev must be set before the export
 * row and the package rows are built, and CurrentPackage before the SWOG flag. Each data set it
 * touches is cleared or replaced before refilling and finished with AcceptChanges, so the rows end
 * up in the Unchanged state.
 */
namespace WeltaZo.Web.Core.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.DataObjects.Utilities;
    using WeltaZo.Integration.Integration.Util;
    using WeltaZo.Integration.Resources.Logging;

    using WeltaZo.Plugins.dsBaseClass;
    using WeltaZo.Plugins.Helpers;

    using Address = Integration.DataObjects.Shipping.Address;
    using Package = Integration.DataObjects.Shipping.Package;
    using FreightUnit = Integration.DataObjects.Shipping.FreightUnit;
    using FreightItem = Integration.DataObjects.Shipping.FreightItem;

    /// <summary>
    /// Static-only mapper. The private constructor means it can't be instantiated, so all work goes
    /// through the static NewBaseClass and FillBaseClass overloads, and no state is kept between
    /// calls.
    /// </summary>
    internal sealed class ShipmentMapper
    {
        static ShipmentMapper()
        {
        }

        /// <summary>
        /// Private so that no instance can be created; every member is static.
        /// </summary>
        private ShipmentMapper()
        {
        }

        /// <summary>
        /// Creates a fresh target and maps the given package as-is. A null package is rejected by
        /// FillBaseClass with ArgumentNullException, so the caller must resolve the package first.
        /// </summary>
        public static dsBaseClass NewBaseClass(Shipment shipment, Package package)
        {
            var target = new dsBaseClass();
            FillBaseClass(target, shipment, package);
            return target;
        }

        /// <summary>
        /// Lets FindPackage(shipment) choose the package by status priority. If Packages is null or
        /// no package has one of the four looked-for statuses, the package is null and
        /// FillBaseClass throws ArgumentNullException.
        /// </summary>
        public static dsBaseClass NewBaseClass(Shipment shipment)
        {
            var target = new dsBaseClass();
            var package = FindPackage(shipment);
            FillBaseClass(target, shipment, package);
            return target;
        }

        /// <summary>
        /// Chooses the package with number currentPackage. For example, if package 2 appears once
        /// as Void and once as Shipped, the Shipped one is mapped; if no package carries that
        /// number, FillBaseClass throws ArgumentNullException.
        /// </summary>
        public static dsBaseClass NewBaseClass(Shipment shipment, int currentPackage)
        {
            var target = new dsBaseClass();
            var package = FindPackage(shipment, currentPackage);
            FillBaseClass(target, shipment, package);
            return target;
        }

        /// <summary>
        /// Same selection as the numbered NewBaseClass overload, but refills an existing target.
        /// Fields whose source is null in the shipment are not overwritten, so values from an
        /// earlier fill can remain on the target.
        /// </summary>
        public static void FillBaseClass(dsBaseClass target, Shipment shipment, int currentPackage)
        {
            var package = FindPackage(shipment, currentPackage);
            FillBaseClass(target, shipment, package);
        }

        /// <summary>
        /// Refills an existing target using the status-priority package choice of
        /// FindPackage(shipment); a shipment without a suitable package ends in
        /// ArgumentNullException.
        /// </summary>
        public static void FillBaseClass(dsBaseClass target, Shipment shipment)
        {
            var package = FindPackage(shipment);
            FillBaseClass(target, shipment, package);
        }

        /// <summary>
        /// Populates the specified target.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="shipment">The shipment.</param>
        /// <param name="package">The package.</param>
        public static void FillBaseClass(dsBaseClass target, Shipment shipment, Package package)
        {
            // All three inputs are required; the checks run before any field on target is touched,
            // so a failed call leaves the target unchanged.
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            if (shipment == null)
            {
                throw new ArgumentNullException("Shipment");
            }

            if (package == null)
            {
                throw new ArgumentNullException("Package");
            }

            // Mutates the caller's shipment: an empty identifier is attached so that the later
            // reads of SiteName, OrderNumber and ShipmentNumber here and in the helper methods
            // never dereference null.
            if (shipment.ShipmentIdentifier == null)
            {
                shipment.ShipmentIdentifier = new ShipmentIdentifier();
            }

            // Also mutates the caller's package, giving it package number 1. Because of that, a
            // package without an identifier is treated as the first package, which lets the
            // freight block below copy the freight detail for it.
            if (package.PackageIdentifier == null)
            {
                package.PackageIdentifier = new PackageIdentifier() { PackageNumber = 1 };
            }

            // The workstation name is written to two target fields with the same value.
            target.WorkstationName = shipment.ShippedAtWorkstation;
            target.ShippedAtWorkstation = shipment.ShippedAtWorkstation;
            target.SiteName = shipment.ShipmentIdentifier.SiteName;
            target.OrderNumber = shipment.ShipmentIdentifier.OrderNumber;
            target.ShipmentNumber = shipment.ShipmentIdentifier.ShipmentNumber;
            target.ShipmentTimezone = shipment.ShipmentTimezone;
            // Only a SiteService item supplies the carrier abbreviation and service fields. Any
            // other item kind leaves them as they were; SelectActualService separately handles an
            // item that is a plain string.
            if (shipment.RequestedService != null && (shipment.RequestedService.Item is SiteService))
            {
                var item = (SiteService)shipment.RequestedService.Item;
                target.CarrierAbbrev = item.CarrierAbbreviation;
                target.RequestedService = item.SiteServiceCode;
                target.ShipMethod = item.CarrierServiceDescription;
                target.SiteServiceDesc = item.SiteServiceDescription;
            }

            if (shipment.SiteAccount != null)
            {
                // The account's carrier abbreviation is only a fallback. If the requested service
                // already supplied one, it is kept.
                if (string.IsNullOrEmpty(target.CarrierAbbrev))
                {
                    target.CarrierAbbrev = shipment.SiteAccount.CarrierAbbreviation;
                }

                target.AccountNumber = shipment.SiteAccount.SiteAccountNumber;
                target.AccountName = shipment.SiteAccount.SiteAccountName;
            }

            // When ShipFromAddress is null, the From fields keep whatever the target already held;
            // for a new target that means their defaults.
            if (shipment.ShipFromAddress != null)
            {
                target.FromCompany = shipment.ShipFromAddress.CompanyName;
                target.FromContact = shipment.ShipFromAddress.ContactName;
                target.FromAddress1 = shipment.ShipFromAddress.AddressLine1;
                target.FromAddress2 = shipment.ShipFromAddress.AddressLine2;
                target.FromCity = shipment.ShipFromAddress.City;
                target.FromState = shipment.ShipFromAddress.State;
                target.FromZip = shipment.ShipFromAddress.PostalCode;
                target.FromPhone = shipment.ShipFromAddress.PhoneNumber;
                target.FromReference = shipment.ShipFromAddress.ReferenceNumber;
                target.EmailAddressFrom = shipment.ShipFromAddress.EmailAddress;
            }

            // Same pattern for the ship-to address: a null address leaves every ShipTo field as it
            // was on the target.
            if (shipment.ShipToAddress != null)
            {
                target.ShipToCompany = shipment.ShipToAddress.CompanyName;
                target.ShipToCustomer = shipment.ShipToAddress.CustomerName; 
                target.ShipToContact = shipment.ShipToAddress.ContactName;
                target.ShipToAddress1 = shipment.ShipToAddress.AddressLine1;
                target.ShipToAddress2 = shipment.ShipToAddress.AddressLine2;
                target.ShipToAddress3 = shipment.ShipToAddress.AddressLine3;
                target.ShipToCity = shipment.ShipToAddress.City;
                target.ShipToState = shipment.ShipToAddress.State;
                target.ShipToZip = shipment.ShipToAddress.PostalCode;
                target.ShipToCountry = shipment.ShipToAddress.CountryName;
                target.ShipToPhone = shipment.ShipToAddress.PhoneNumber;
                target.ShipToEmailAddress = shipment.ShipToAddress.EmailAddress;
                target.ShipToReference = shipment.ShipToAddress.ReferenceNumber;                
            }

            // The reference address set is cleared and rebuilt only when the shipment has at least
            // one reference address. With a null or empty list, rows from an earlier fill stay in
            // place.
            if (HasElements(shipment.ReferenceAddresses))
            {
                target.ReferenceAddressDataSet.Clear();
                foreach (Address address in shipment.ReferenceAddresses)
                {
                    var dr =
                       target.ReferenceAddressDataSet.ReferenceAddressTable.NewReferenceAddressTableRow();
                    dr.Company = address.CompanyName;
                    dr.Contact = address.ContactName;
                    dr.Customer = address.CustomerName;
                    dr.AddressLine1 = address.AddressLine1;
                    dr.AddressLine2 = address.AddressLine2;
                    dr.AddressLine3 = address.AddressLine3;
                    dr.City = address.City;
                    dr.State = address.State;
                    dr.PostalCode = address.PostalCode;
                    dr.PhoneNumber = address.PhoneNumber;
                    dr.FaxNumber = address.FaxNumber;
                    dr.EmailAddress = address.EmailAddress;
                    dr.CountryName = address.CountryName;
                    // The address type enum is turned into the stored reference type code by
                    // AddressTypeMapper.
                    dr.ReferenceType = AddressTypeMapper.GetAddressTypeCode(address.AddressType);
                    dr.ReferenceNumber = address.ReferenceNumber;
                    target.ReferenceAddressDataSet.Tables[0].Rows.Add(dr);
                }

                // Marks the rebuilt rows as unchanged, so the set carries no pending inserts.
                target.ReferenceAddressDataSet.AcceptChanges();
            }

            // UserName and ShippedByUser both take the shipped-by user name. Later, the shipment
            // and package row builders fall back to target.UserName when Reference is null.
            if (shipment.Reference != null)
            {
                target.NonOrderShipment = shipment.Reference.NonOrderShipment;
                target.InternalShipmentNumber = shipment.Reference.InternalShipmentNumber;
                target.ProductCode = shipment.Reference.ProductCode;
                target.ReferenceS1 = shipment.Reference.ReferenceS1;
                target.ReferenceS2 = shipment.Reference.ReferenceS2;
                target.ReferenceS3 = shipment.Reference.ReferenceS3;
                target.ReferenceS4 = shipment.Reference.ReferenceS4;
                target.UserName = shipment.Reference.ShippedByUserName;
                target.ShippedByUser = shipment.Reference.ShippedByUserName;
            }
            
            // AllPackagesShipped counts the packages with Shipped, Estimated or Closed status and
            // compares the count with PackageCountForLabels. For example, three packages with two
            // Shipped and one NotStarted, against a label count of 3, give 2 >= 3, which is false.
            // A label count of 0 makes the flag true. With a null Packages array the flag is not
            // written at all.
            if (shipment.Packages != null)
            {
                var shippedPackages = GetShippingPackages(shipment.Packages).Count();

                target.AllPackagesShipped = shippedPackages >= shipment.PackageCountForLabels;                
            }

            // TotalPackages comes from the label count, not from the length of the Packages array.
            target.TotalPackages = shipment.PackageCountForLabels;
            // CurrentPackage must be set before SetAllPackagesSwog runs, because that method
            // compares SWOG rows against it to decide IsSWOG.
            target.CurrentPackage = package.PackageIdentifier.PackageNumber;
            target.Length = package.Length;
            target.Width = package.Width;
            target.Height = package.Height;
            target.DimUOM = package.DimUOM;
            target.ActualWeight = package.ActualWeight;
            target.WeightUOM = package.WeightUOM.ToString();
            // Without a package ship time, the current local date and time (including the time of
            // day) is used. Otherwise only the Date part of ShipDateTime is used. Both are
            // formatted with the current culture's default DateTime format.
            target.ShipDate = package.ShipDateTime == null ? DateTime.Now.ToString() : package.ShipDateTime.Date.ToString();

            // Picker, packer, shipper and the package references come from the mapped package
            // only. SetPackageDataSet later copies these same values into every package row.
            if (package.Reference != null)
            {
                target.Picker = package.Reference.Picker;
                target.Packer = package.Reference.Packer;
                target.Shipper = package.Reference.Shipper;
                target.ReferenceP1 = package.Reference.ReferenceP1;
                target.ReferenceP2 = package.Reference.ReferenceP2;
            }

            target.ShipmentHandlingCharge = shipment.ShipmentHandlingCharge;
            target.PackageHandlingCharge = package.PackageHandlingCharge;
            // ActualWeight is written again with the same value as above; the result does not
            // depend on either write.
            target.ActualWeight = package.ActualWeight;
            if (package.ShipResult != null)
            {
                target.ShipWeight = package.ShipResult.ShipWeight;
                target.TrackingNumber = package.ShipResult.TrackingNumber;
                // Chooses between shipment-level and package-level rates. For example, if this
                // package has pub and neg rates of 0, the shipment result has TotalShipPubRate 25,
                // and no package carries both rates above 0, then PubRate becomes 25. Otherwise
                // the package's own rates are used.
                if (IsShipmentRated(shipment, package.ShipResult))
                {
                    target.PubRate = shipment.ShipResult.TotalShipPubRate;
                    target.NegRate = shipment.ShipResult.TotalShipNegRate;
                }
                else
                {
                    target.PubRate = package.ShipResult.ShipPubRate;
                    target.NegRate = package.ShipResult.ShipNegRate;
                }

                target.SSPubRate = package.ShipResult.PackageSpecialServicePubRate;
                target.SSNegRate = package.ShipResult.PackageSpecialServiceNegRate;

                // NOTE - Should not add commodity value and freight charge
                target.PackageTotalPubAmount = target.PubRate + target.PackageHandlingCharge + package.ShipResult.PackageSpecialServicePubRate;                
                // The package totals are rate plus package handling charge plus package
                // special-service rate. PackageHandlingCharge is read back from the target field
                // that was just assigned from the package.
                target.PackageTotalNegAmount = target.NegRate + target.PackageHandlingCharge + package.ShipResult.PackageSpecialServiceNegRate;
                // When the shipment result names a shipping service, it overrides the ShipMethod
                // and SiteServiceDesc taken from the requested service. It also supplies
                // ActualService, which SetPackageDataSet uses as its fallback.
                if (shipment.ShipResult != null && shipment.ShipResult.ShippingService != null)
                {
                    target.ActualService = shipment.ShipResult.ShippingService.CarrierServiceCode;
                    target.ShipMethod = shipment.ShipResult.ShippingService.CarrierServiceDescription;
                    target.SiteServiceDesc = shipment.ShipResult.ShippingService.SiteServiceDescription;
                    // Shipment-level special-service charges are added only once every label is
                    // accounted for. Example: pub rate 10, handling 2 and package special-service
                    // pub 1 give 13. If AllPackagesShipped is true and the shipment
                    // special-service pub rate is 4, the total becomes 17.
                    if (target.AllPackagesShipped)
                    {
                        target.PackageTotalPubAmount = target.PackageTotalPubAmount + shipment.ShipResult.ShipmentSpecialServicePubRate;                                                
                        target.PackageTotalNegAmount = target.PackageTotalNegAmount + shipment.ShipResult.ShipmentSpecialServiceNegRate;
                    }
                }
            }

            // The residential flag looks at the requested service and at the special services of
            // the shipment and of the first non-void package, not at the package being mapped.
            target.IsResidential = IsResidential(shipment);
            if (package != null)
            {
                // IsUnboxed reads only the mapped package's own special services; a null list
                // gives false.
                target.IsUnboxed = IsUnboxed(package.SpecialServices);
            }

            // The special services table is emptied on every call. Shipment-level services are
            // then stored under package number 1, and each package's services under that package's
            // own number. IsCOD is only ever set to true by AddSpecialServices and is not reset
            // here.
            target.SpecialServicesDataSet.SpecialServicesTable.Clear();
            if(shipment.SpecialServices != null)
            {
                AddSpecialServices(target, 1, shipment.ShipmentIdentifier.ShipmentNumber, shipment.SpecialServices);
            }

            // Every package is visited regardless of status, including void and not-started ones.
            // Each one is expected to carry a PackageIdentifier.
            foreach (var shipmentPackage in shipment.Packages)
            {
                if (shipmentPackage.SpecialServices != null)
                {
                    AddSpecialServices(target, shipmentPackage.PackageIdentifier.PackageNumber, shipmentPackage.PackageIdentifier.ShipmentNumber, shipmentPackage.SpecialServices);
                }
            }

            // Commits the special-service rows. This includes any rows that AddSpecialServices
            // re-added with package number 0 after a constraint failure.
            target.SpecialServicesDataSet.SpecialServicesTable.AcceptChanges();

            // Freight detail is copied only when the mapped package is number 1. For other
            // packages, target.FreightDetails is left exactly as it was.
            if (package.PackageIdentifier.PackageNumber == 1 
                && shipment.FreightDetail != null)
            {
                target.FreightDetails.BOLNumber = shipment.FreightDetail.BOLNumber;
                FreightTerms terms;
                // Enum.TryParse here is case-sensitive and fails on null or unknown text; in those
                // cases the terms default to Prepaid.
                target.FreightDetails.FreightTerms =
                    Enum.TryParse(shipment.FreightDetail.FreightTerms, out terms)
                        ? terms
                        : FreightTerms.Prepaid;
                target.FreightDetails.DeliveryInstructions = shipment.FreightDetail.DeliveryInstructions;
                target.FreightDetails.HazmatContact = shipment.FreightDetail.HazmatContact;
                target.FreightDetails.HazmatPhone = shipment.FreightDetail.HazmatPhone;
                // A missing handling unit count is stored as 0.
                target.FreightDetails.TotalHandlingUnits = shipment.FreightDetail.TotalHandlingUnits ?? 0;
                target.FreightDetails.TotalHandlingUnitsUOM = shipment.FreightDetail.TotalHandlingUnitsUOM;
                target.FreightDetails.ShipperReference = shipment.FreightDetail.ShipperReference;
                target.FreightDetails.ConsigneeReference = shipment.FreightDetail.ConsigneeReference;
                target.FreightDetails.AdditionalWeight = shipment.FreightDetail.AdditionalWeight;

                // The freight units are cleared before the null check, so a FreightDetail without
                // units leaves the target with none rather than with stale ones.
                target.FreightDetails.ClearFreightUnits();
                if (shipment.FreightDetail.FreightUnits != null)
                {
                    foreach (FreightUnit fu in shipment.FreightDetail.FreightUnits)
                    {
                        var unit = new Plugins.dsBaseClass.FreightUnit
                        {
                            DimHeight = fu.DimHeight,
                            DimLength = fu.DimLength,
                            DimUOM = fu.DimUOM,
                            DimWidth = fu.DimWidth,
                            Ref1 = fu.Ref1,
                            Ref2 = fu.Ref2,
                            UnitId = fu.UnitId,
                            UnitUOM = fu.UnitUOM,
                            Weight = fu.Weight,
                            WeightUOM = fu.WeightUOM,
                        };

                        target.FreightDetails.AddFreightUnit(unit);
                    }
                }

                // Freight items follow the same clear-then-refill rule as the units.
                target.FreightDetails.ClearFreightItems();
                if (shipment.FreightDetail.FreightItems != null)
                {
                    foreach (FreightItem fi in shipment.FreightDetail.FreightItems)
                    {
                        var freightItem = new Plugins.dsBaseClass.FreightItem
                        {
                            ItemId = fi.ItemId,
                            HandlingUnits = fi.HandlingUnits,
                            DescriptionOfGoods = fi.DescriptionOfGoods,
                            NmfcItem = fi.NmfcItem,
                            Weight = fi.Weight,
                            FreightClass = fi.FreightClass,
                            SubUnits = fi.SubUnits,
                            SubUnitsUOM = fi.SubUnitsUOM,
                            ItemReference = fi.ItemReference,
                            IsHazmat = fi.HazmatFlag,
                            HandlingUnitsUOM = fi.HandlingUnitsUOM,
                            UnitID = fi.UnitId,
                        };

                        target.FreightDetails.AddFreightItem(freightItem);
                    }
                }
            }

            // A non-empty hazmat list sets IsHazmat and rebuilds the hazmat set with one row per
            // item. An empty or null list neither clears the set nor resets IsHazmat, so values
            // from an earlier fill on a reused target remain.
            if (HasElements(package.PackageHazmatList))
            {
                target.IsHazmat = true;
                target.HazmatDataSet.Clear();
                // Count() is evaluated on each loop pass and items are read by index, so the list
                // must support the indexer used here.
                for (int packageHazmatIndex = 0; packageHazmatIndex < package.PackageHazmatList.Count(); packageHazmatIndex++)
                {
                    var item = package.PackageHazmatList[packageHazmatIndex];
                    var row = target.HazmatDataSet.HazmatTable.NewHazmatTableRow();
                    row.SiteName = shipment.ShipmentIdentifier.SiteName;
                    // The lookup ID is the proper shipping name followed directly by the technical
                    // name with no separator; string.Concat treats a null part as empty.
                    row.GHItemLookupID = string.Concat(item.ProperShippingName, item.TechnicalName);
                    // A missing regulation indicator is stored as the name of the Undefined member
                    // instead of as null.
                    row.GHRegulationIndicator = item.RegulationIndicator.HasValue ?
                        item.RegulationIndicator.Value.ToString() : RegulationIndicator.Undefined.ToString();
                    row.GHProperShippingName = item.ProperShippingName;
                    row.GHTechnicalName = item.TechnicalName;
                    row.GHClassDivisionNumber = item.ClassDivisionNumber;
                    row.GHSubriskClass = item.SubriskClass;
                    row.GHUNIDNumber = item.UNIDNumber;
                    row.GHADRItemNumber = item.ADRItemNumber;
                    row.GHQuantity = item.Quantity;
                    row.GHUnitOfMeasure = item.UnitOfMeasure;
                    row.GHReportableQuantity = item.ReportableQuantity;
                    row.GHPackingType = item.PackingType;
                    row.GHPackingGroup = item.PackingGroup;
                    row.GHPackingInstructions = item.PackingInstructions;
                    row.GHPackagingType = item.PackagingType;
                    row.GHPackagingTypeQuantity = item.PackagingTypeQuantity;
                    row.GHLabelsRequired = item.LabelsRequired;
                    row.GHTransportationMode = item.TransportationMode;
                    row.GHHandlingInformation = item.HandlingInformation;
                    row.GHAuthorizedContactName = item.AuthorizedContactName;
                    row.GHAuthorizedContactTitle = item.AuthorizedContactTitle;
                    row.GHEmergencyPhone = item.EmergencyPhone;
                    row.GHPlaceOfSignature = item.PlaceOfSignature;
                    row.GHDGPackagesInShipment = item.DGPackagesInShipment;
                    row.GHCargoAircraftOnlyFlag = item.CargoAircraftOnlyFlag;
                    row.GHConcentrationPercent = item.ConcentrationPercent;
                    row.GHAllPackedInOneFlag = item.AllPackedInOneFlag;
                    // Nullable overpack flag and Q value fall back to their type defaults (false
                    // or zero) when unset.
                    row.GHOverpackFlag = item.OverpackFlag.GetValueOrDefault();
                    row.GHNumberOfOverpacks = item.NumberOfOverpacks;
                    row.GHConsignOfOverpacks = item.ConsignOfOverpacks;
                    row.GHOuterContPackingType = item.OuterContPackingType;
                    row.GHDGAuthorization = item.DGAuthorization;
                    row.GHRARadionuclideName = item.RARadionuclideName;
                    // The radioactive activity text and transport index are converted to numbers
                    // through InputConverter before they are stored.
                    row.GHRAActivity = InputConverter.ConvertToDecimalOrZero(item.RAActivity);
                    row.GHRAActivityMeasurement = item.RAActivityMeasurement;
                    row.GHTransportIndex = InputConverter.GetNumberOrZero(item.TransportIndex);
                    row.GHSurfaceReading = item.SurfaceReading;
                    row.GHDimUnits = item.DimUnits;
                    row.GHPhysicalForm = item.PhysicalForm;
                    row.GHChemicalFormFormula = item.ChemicalFormFormula;
                    row.GHRAMaterialsIndicator = item.RAMaterialsIndicator;
                    row.GHResponsibleParty = item.ResponsibleParty;
                    row.GHInfectiousPhone = item.InfectiousPhone;
                    row.GHA81Flag = item.A81Flag;
                    row.GHDGPackageLength = item.DGPackageLength;
                    row.GHDGPackageWidth = item.DGPackageWidth;
                    row.GHDGPackageHeight = item.DGPackageHeight;
                    row.GHQValue = item.QValue.GetValueOrDefault();
                    row.GHEmergencyPhoneContact = item.EmergencyPhoneContact;
                    row.GHRegulatoryQuantityCode = item.RegulatoryQuantityCode;
                    target.HazmatDataSet.HazmatTable.AddHazmatTableRow(row);
                }

                target.HazmatDataSet.AcceptChanges();
            }

            // NOTE - Export yes
            if (shipment.ShipmentExport != null)
            {
                // The export set holds exactly one row per fill; it is cleared first so that
                // repeated fills don't accumulate rows.
                target.ShipmentExportDataSet.Clear();
                var row = target.ShipmentExportDataSet.ShipmentExportTable.NewShipmentExportTableRow();

                // Unlike the sender and recipient numbers below, the exporter identification
                // number is read without a null check. Any shipment with ShipmentExport must
                // therefore carry an ExporterIdentificationNumber, or a NullReferenceException is
                // thrown.
                row.ExporterEIN = shipment.ShipmentExport.ExporterIdentificationNumber.Number;
                row.PartiesRelated = shipment.ShipmentExport.IsPartiesRelated;
                row.DescriptionOfGoods = shipment.ShipmentExport.DescriptionOfGoods;
                // Optional enum values are stored as their member names, or as an empty string
                // when unset.
                row.TermsOfShipment = shipment.ShipmentExport.TermsOfShipment.HasValue ? shipment.ShipmentExport.TermsOfShipment.Value.ToString() : string.Empty;
                row.ReasonForExport = shipment.ShipmentExport.ReasonForExport;
                row.CurrencyType = shipment.ShipmentExport.CurrencyType;
                row.CountryOfUltimateDestination = shipment.ShipmentExport.UltimateDestinationCountryName;
                // Commodity origin fields are written only when an origin is present; otherwise
                // those columns keep the new row's defaults.
                if (shipment.ShipmentExport.CommodityOrigin != null)
                {
                    row.CommodityOriginCountry = shipment.ShipmentExport.CommodityOrigin.CountryName;
                    row.COType = shipment.ShipmentExport.CommodityOrigin.Type.HasValue ? shipment.ShipmentExport.CommodityOrigin.Type.Value.ToString() : string.Empty;
                    row.COCode = shipment.ShipmentExport.CommodityOrigin.Code;
                }

                row.DocumentsOnlyFlag = shipment.ShipmentExport.IsDocumentsOnly;
                row.DocumentType = shipment.ShipmentExport.DocumentType;
                row.CIFlag = shipment.ShipmentExport.CommercialInvoiceFlag;
                if (shipment.ShipmentExport.CommercialInvoice != null)
                {
                    // Null freight, insurance, other and discount amounts become 0. MiscCharge is
                    // copied as it is.
                    row.CIFreightCharge = shipment.ShipmentExport.CommercialInvoice.FreightCharge ?? 0;
                    row.CIInsuranceCharge = shipment.ShipmentExport.CommercialInvoice.InsuranceCharge ?? 0;
                    row.CIOtherCharge = shipment.ShipmentExport.CommercialInvoice.OtherCharge ?? 0;
                    row.CIMiscCharge = shipment.ShipmentExport.CommercialInvoice.MiscCharge;
                    // Unlike most optional enums in this row, missing charge types are stored as
                    // null rather than as an empty string.
                    row.CIFreightChargeType = shipment.ShipmentExport.CommercialInvoice.FreightChargeType.HasValue ? shipment.ShipmentExport.CommercialInvoice.FreightChargeType.Value.ToString() : null;
                    row.CIInsuranceChargeType = shipment.ShipmentExport.CommercialInvoice.InsuranceChargeType.HasValue ? shipment.ShipmentExport.CommercialInvoice.InsuranceChargeType.Value.ToString() : null;
                    row.PackagingType = shipment.ShipmentExport.PackagingType;
                    row.CIDiscountRebate = shipment.ShipmentExport.CommercialInvoice.DiscountRebate ?? 0;
                    row.CINumber = shipment.ShipmentExport.CommercialInvoice.InvoiceNumber;
                    row.CIDeclarationStatement = shipment.ShipmentExport.CommercialInvoice.DeclarationStatement;
                    // The invoice type is stored by name when set and as null when not.
                    row.CIType = shipment.ShipmentExport.CommercialInvoice.InvoiceType.HasValue ? shipment.ShipmentExport.CommercialInvoice.InvoiceType.GetValueOrDefault(CommercialInvoiceType.Undefined).ToString() : null;
                    row.CIDestControlStatement = shipment.ShipmentExport.CommercialInvoice.DestControlStatement;
                    row.CIAdditionalComments = shipment.ShipmentExport.CommercialInvoice.AdditionalComments;
                }

                // NOTE - DALSALOR level requirement (Shipment does not know carrier at this point)
                var hasAESStatus = InputConverter.GetOptionalEnumValue<AESFilingStatus>(
                    shipment.ShipmentExport.AESFilingStatus);
                // The AES filing status is resolved in precedence order. A status that
                // InputConverter can read as an AESFilingStatus value wins. Otherwise, a target
                // CarrierAbbrev equal to "DALSALOR" (case-insensitive), together with a non-empty
                // goods description, gives "Z". Everything else gives an empty string. This relies
                // on CarrierAbbrev having been set earlier in this method.
                if (hasAESStatus.HasValue)
                {
                    row.AESFilingStatus = hasAESStatus.Value.ToString();
                }
                else if (string.Compare(target.CarrierAbbrev, "DALSALOR", true) == 0
                    && !string.IsNullOrEmpty(shipment.ShipmentExport.DescriptionOfGoods))
                {
                    row.AESFilingStatus = "Z";
                }
                else
                {
                    row.AESFilingStatus = string.Empty;
                }

                row.AESTransNumber = shipment.ShipmentExport.AESTransNumber;
                row.RoutedTransIndicator = shipment.ShipmentExport.IsRoutedTransaction;
                // A missing export information code is stored as the name of the Undefined member.
                row.ExportInformationCode = shipment.ShipmentExport.ExportInformationCode.GetValueOrDefault(ExportInformationCode.Undefined).ToString();
                row.PowerOfAttorney = shipment.ShipmentExport.IsPowerOfAttorney;
                // Sender and recipient identification numbers are optional; when absent, their
                // columns keep the row defaults.
                if (shipment.ShipmentExport.SenderIdentificationNumber != null)
                {
                    row.SenderEIN = shipment.ShipmentExport.SenderIdentificationNumber.Number;
                }

                if (shipment.ShipmentExport.RecipientIdentificationNumber != null)
                {
                    row.RecipientEIN = shipment.ShipmentExport.RecipientIdentificationNumber.Number;
                }

                row.CurrencyRate = shipment.ShipmentExport.CurrencyRate;
                row.FTSRExcemptionNumber = shipment.ShipmentExport.FTSRExcemptionNumber;
                row.XTNSuffixNumber = shipment.ShipmentExport.XTNSuffixNumber;
                row.NaftaFlag = shipment.ShipmentExport.IsNAFTA;
                row.DDTCEligiblePartyCertificationInd = shipment.ShipmentExport.DDTCEligiblePartyCertificationInd;
                row.DDTCQuantity = shipment.ShipmentExport.DDTCQuantity;
                row.DDTCRRegistrationNum = shipment.ShipmentExport.DDTCRegistrationNum;
                row.DDTCSignificantMilitaryEquipmentSMEInd = shipment.ShipmentExport.DDTCSignificantMilitaryEquipmentSMEInd;
                row.DDTCUnitofMeasureCode = shipment.ShipmentExport.DDTCUnitofMeasureCode;
                row.DDTCUSMLCategoryCode = shipment.ShipmentExport.DDTCUSMLCategoryCode;

                // Adds the single export row and commits it.
                target.ShipmentExportDataSet.ShipmentExportTable.AddShipmentExportTableRow(row);
                target.ShipmentExportDataSet.AcceptChanges();
            }

            // These helpers read fields already set on the target: SWOG uses CurrentPackage, the
            // shipment set copies ship-to, references and order data, and the package set uses
            // CarrierAbbrev and others. They must therefore run last, after all scalar
            // assignments.
            SetAllPackagesSwog(target, shipment);
            SetAllPackageCommodities(target, shipment);
            SetShipmentDataSet(target, shipment);
            SetPackageDataSet(target, shipment);
        }        
        
        /// <summary>
        /// Reports whether rates exist only at shipment level, in which case the caller uses the
        /// shipment totals for this package. A null shipment, a null shipment result or a null
        /// package result all give false.
        /// </summary>
        private static bool IsShipmentRated(Shipment shipment, PackageShipResult packageResult)
        {
            if (shipment == null)
            {
                return false;
            }

            var result = shipment.ShipResult;
            if (result == null
                || packageResult == null)
            {
                return false;
            }

            // If any package has both a pub and a neg rate above zero, rating is treated as per
            // package and the shipment totals are not used. A package with only one of the two
            // rates above zero does not count.
            if (shipment.Packages != null)
            {
                // check if any package has per package rates
                var perPackageRate = shipment.Packages.Any(x => (x.ShipResult != null && x.ShipResult.ShipPubRate > 0 && x.ShipResult.ShipNegRate > 0));
                if (perPackageRate)
                {
                    return false;
                }
            }

            // True only when this package has zero pub and neg rates while the shipment has a
            // positive pub or neg total. Example: package 0/0 with shipment totals pub 30 and neg
            // 0 gives true; package 5/0 gives false.
            var shipmentRated = (packageResult.ShipNegRate == 0
                                && packageResult.ShipPubRate == 0
                                && (result.TotalShipPubRate > 0 || result.TotalShipNegRate > 0));

            return shipmentRated;
        }

        /// <summary>
        /// A package is treated as unboxed when its special services include any of three names,
        /// matched case-insensitively by SpecialServiceExists; a null list gives false.
        /// </summary>
        private static bool IsUnboxed(IEnumerable<SpecialService> pss)
        {
            if (pss == null)
            {
                return false;
            }

            if (SpecialServiceExists("Nonstandard Container", pss, null))
            {
                return true;
            }

            if (SpecialServiceExists("Unboxed Parcel", pss, null))
            {
                return true;
            }

            if (SpecialServiceExists("Additional Handling", pss, null))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Residential is true for an exact, case-sensitive match of carrier "FDX" with service
        /// code "FDXH" on a SiteService request. It is also true when "Residential Delivery"
        /// appears among the shipment's special services or those of the first non-void package.
        /// </summary>
        private static bool IsResidential(Shipment shipment)
        {
            if (shipment == null)
            {
                return false;
            }

            if (shipment.RequestedService != null)
            {
                var ss = shipment.RequestedService.Item as SiteService;
                // The as-cast yields null for a non-SiteService item, which skips this check
                // instead of throwing.
                if (ss != null && ss.CarrierAbbreviation == "FDX" && ss.CarrierServiceCode == "FDXH")
                {
                    return true;
                }
            }

            // NOTE - Shipment or First Package (Multipiece)
            if (SpecialServiceExists("Residential Delivery", shipment.SpecialServices, SelectPackageSpecialServices(shipment)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the special services of the first package in array order whose status is not
        /// Void. It returns null when there is no such package; SpecialServiceExists accepts that
        /// null.
        /// </summary>
        private static IEnumerable<SpecialService> SelectPackageSpecialServices(Shipment shipment)
        {
            if (shipment != null && shipment.Packages != null)
            {
                var item = shipment.Packages.FirstOrDefault(x => (x.Status != PackageStatus.Void));
                if (item != null)
                {
                    return item.SpecialServices;
                }
            }

            return null;
        }

        /// <summary>
        /// Looks for nameToFind in the shipment list first and then in the package list, using
        /// ordinal case-insensitive equality. A null or empty name gives false. Every entry that is
        /// compared must have a non-null SpecialServiceName, or Equals throws.
        /// </summary>
        private static bool SpecialServiceExists(string nameToFind, 
            IEnumerable<SpecialService> list1,  // shipment
            IEnumerable<SpecialService> list2)  // package
        {
            if (string.IsNullOrEmpty(nameToFind))
            {
                return false;
            }

            if (list1 != null && list1.Count() > 0 && list1.Any(
                                    x => x.SpecialServiceName.Equals(nameToFind, StringComparison.OrdinalIgnoreCase))
                )
            {
                return true;
            }

            if (list2 != null && list2.Count() > 0 && list2.Any(
                                    x => x.SpecialServiceName.Equals(nameToFind, StringComparison.OrdinalIgnoreCase))
                )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only for a non-null sequence with at least one element. Count() may enumerate the
        /// whole sequence.
        /// </summary>
        private static bool HasElements<T>(IEnumerable<T> elements)
        {
            if (elements != null && elements.Count() > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Keeps packages with Shipped, Estimated or Closed status. The Where is lazy, so it is
        /// re-evaluated each time the result is enumerated. Null or empty input gives an empty
        /// array rather than null.
        /// </summary>
        private static IEnumerable<Package> GetShippingPackages(Package[] packages)
        {
            if (HasElements(packages))
            {
                return packages.Where(x => x.Status == PackageStatus.Shipped ||
                                         x.Status == PackageStatus.Estimated ||
                                         x.Status == PackageStatus.Closed);
            }

            return new Package[0];
        }        

        /// <summary>
        /// Unlike the other sets, the commodities set is not cleared. For each shipping package
        /// with a commodity list, rows with that package number are removed and rebuilt, while rows
        /// for every other package number are kept.
        /// </summary>
        private static void SetAllPackageCommodities(dsBaseClass target, Shipment shipment)
        {
            foreach (var shipmentPackage in GetShippingPackages(shipment.Packages))
            {
                if (shipmentPackage.PackageCommodityList != null)
                {
                    // DataTable.Select with a filter such as "PackageNumber=2" returns the
                    // matching rows as an array.
                    var rows = target.PackageCommoditiesDataSet.Tables[0].Select(string.Format("PackageNumber={0}",
                        shipmentPackage.PackageIdentifier.PackageNumber));
                    if (rows != null && rows.Length > 0)
                    {
                        foreach (var toBeDeleted in rows)
                        {
                            // Removing rows is done while iterating the array returned by Select,
                            // not the table's row collection, so the loop is not disturbed by the
                            // removals.
                            target.PackageCommoditiesDataSet.Tables[0].Rows.Remove(toBeDeleted);
                        }
                    }

                    foreach (var item in shipmentPackage.PackageCommodityList)
                    {
                        var dr = target.PackageCommoditiesDataSet.PackageCommoditiesTable.NewPackageCommoditiesTableRow();
                        dr.PartNumber = item.PartNumber;
                        dr.InvoiceLineNumber = item.InvoiceLineNumber.ToString();
                        dr.CommodityDescription = item.CommodityDesc;
                        dr.CommodityQuantity = item.CommodityQuantity;
                        dr.CommodityUnitOfMeasure = item.CommodityUOM;
                        dr.CommodityWeight = item.CommodityWeight;
                        dr.CommodityValue = item.CommodityValue;
                        dr.CommodityCurrencyType = item.CommodityCurrencyType;
                        dr.CommodityRemarks = item.CommodityRemarks;
                        dr.CountryOfManufacture = item.CountryOfManufacture;
                        dr.HarmonizedCode = item.HarmonizedCode;
                        dr.MarksAndNumbers = item.MarksAndNumbers;
                        dr.CommodityCONumber = item.CommodityCONumber;
                        dr.CommodityCOType = item.CommodityCOType;
                        dr.EECAgreement = item.EECAgreement;
                        dr.EFTAAgreement = item.EFTAAgreement;
                        dr.NAFTAAgreement = item.NAFTAAgreement;
                        dr.LicenseExceptionSymbol = item.LicenseExceptionSymbol;
                        dr.LicenseExportNumber = item.LicenseExportNumber;
                        // A null or DateTime.MinValue expiration date is stored as an empty
                        // string; any other date is stored in the current culture's default
                        // format.
                        dr.LicenseExpirationDate = item.LicenseExpirationDate != null && item.LicenseExpirationDate != DateTime.MinValue ? item.LicenseExpirationDate.Value.ToString() : string.Empty;                        
                        dr.ECCN = item.ECCN;
                        dr.SEDRequired = item.SEDRequired;
                        dr.SEDLineAmount = item.SEDLineAmount ?? 0;
                        dr.ScheduleBCode = item.ScheduleBCode;
                        dr.ScheduleB1UOM = item.ScheduleB1UOM;
                        // Schedule B quantities are narrowed to short by explicit casts.
                        dr.ScheduleB1Quantity = (short)item.ScheduleB1Quantity;
                        dr.ScheduleB2UOM = item.ScheduleB2UOM;
                        dr.ScheduleB2Quantity = (short)item.ScheduleB2Quantity;
                        dr.PackageNumber = shipmentPackage.PackageIdentifier.PackageNumber;
                        dr.Added = true;
                        // A commodity without its own sales order number inherits the shipment's
                        // order number.
                        dr.OrderNumber = item.SalesOrderNumber ?? shipment.ShipmentIdentifier.OrderNumber;
                        dr.SalesOrderQuantity = item.SalesOrderQuantity;
                        // Remaining quantity is clamped at zero. Ordered 10 and packed 4 give 6;
                        // ordered 10 and packed 12 give 0.
                        dr.RemainingQuantity = Math.Max(item.SalesOrderQuantity - item.CommodityQuantity, 0);
                        dr.ProducerOfGoodsCode = item.ProducerOfGoodsCode;
                        dr.NAFTAPrefCriterion = item.NAFTAPrefCriterion;
                        // NOTE - PackageCommodity.PreferenceCriterionCode
                        dr.PreferenceCriterionCode = item.NAFTAPrefCriterion;
                        dr.NAFTAProducer = item.NAFTAProducer;
                        dr.NAFTANetCost = item.NAFTANetCost;
                        // NOTE - PackageCommodity.NetCostCode
                        dr.NetCostCode = item.NAFTANetCost;
                        dr.NetCostRVCBegDate = item.NetCostRVCBegDate;
                        dr.NetCostRVCEndDate = item.NetCostRVCEndDate;

                        target.PackageCommoditiesDataSet.PackageCommoditiesTable.AddPackageCommoditiesTableRow(dr);
                    }
                }
            }

            // Commits both the added rows and the earlier removals.
            target.PackageCommoditiesDataSet.AcceptChanges();
        }

        /// <summary>
        /// Rebuilds the SWOG set from all shipping packages. Each row takes its package number from
        /// the SWOG order, not from the package that holds it, and CreatedDateTime is today's date
        /// at midnight as a string.
        /// </summary>
        private static void SetAllPackagesSwog(dsBaseClass target, Shipment shipment)
        {
            target.SwogDataSet.Clear();
            foreach (var item in GetShippingPackages(shipment.Packages))
            {
                if (item.SwogOrders != null)
                {
                    foreach (var order in item.SwogOrders)
                    {
                        var dr = target.SwogDataSet.SwogTable.NewSwogTableRow();
                        dr.MasterOrderNumber = shipment.ShipmentIdentifier.OrderNumber;
                        dr.OrderNumber = order.OrderNumber;
                        dr.ShipmentNumber = shipment.ShipmentIdentifier.ShipmentNumber;
                        dr.ProductCode = order.ProductCode;
                        dr.PackageNumber = order.PackageNumber;
                        dr.CreatedDateTime = DateTime.Today.ToString();
                        dr.SiteName = shipment.ShipmentIdentifier.SiteName;
                        dr.SwogRef1 = order.SwogRef1;
                        dr.SwogRef2 = order.SwogRef2;
                        dr.SwogRef3 = order.SwogRef3;
                        dr.SwogRef4 = order.SwogRef4;

                        target.SwogDataSet.Tables[0].Rows.Add(dr);
                    }
                }
            }

            target.SwogDataSet.AcceptChanges();
            // IsSWOG depends on CurrentPackage, set earlier in FillBaseClass. For example, rows
            // for packages 1 and 3 with CurrentPackage 2 give false.
            target.IsSWOG = target.SwogDataSet.SwogTable.Count(x => x.PackageNumber == target.CurrentPackage) > 0;
        }

        /// <summary>
        /// The shipment set is replaced with a new instance on every call. It stays empty when
        /// there are no packages or none has a ShipResult. Otherwise it gets one row per package of
        /// any status, including packages without a result. Packages must be non-null here.
        /// </summary>
        private static void SetShipmentDataSet(dsBaseClass target, Shipment shipment)
        {
            target.ShipmentDataSet = new ShipmentDataSet();
            if(shipment.Packages.Count() == 0)
            {
                return;
            }

            if (shipment.Packages.FirstOrDefault(x => x.ShipResult != null) == null)
            {
                return;
            }

            foreach (var shipmentPackage in shipment.Packages)
            {                
                var dr = target.ShipmentDataSet.ShipmentTable.NewShipmentTableRow();
                // The actual service is the same for every row; SelectActualService documents the
                // precedence.
                dr.ActualService = SelectActualService(shipment);
                dr.ActualWeight = (float)shipmentPackage.ActualWeight;
                // The alternate service and rates are read from the target as it stands;
                // FillBaseClass does not set them.
                dr.AlternateService = target.AlternateService;
                dr.AltShipNegRate = target.AltNegRate;
                dr.AltShipPubRate = target.AltPubRate;
                if (shipmentPackage.ShipResult != null && shipmentPackage.ShipResult.CloseResult != null)
                {
                    dr.CloseDateTime = shipmentPackage.ShipResult.CloseResult.CloseDateTime;
                    dr.CloseNumber = shipmentPackage.ShipResult.CloseResult.CloseNumber;
                }

                dr.CountryName = target.ShipToCountry;
                if (shipmentPackage.ShipResult != null && shipmentPackage.ShipResult.DeliveryDateTime != null)
                {
                    dr.DeliveryDateTime = shipmentPackage.ShipResult.DeliveryDateTime.Date;
                }

                // The description comes from the shipment result's shipping service, or an empty
                // string when there is none.
                dr.Description = shipment.ShipResult != null && shipment.ShipResult.ShippingService != null ? shipment.ShipResult.ShippingService.CarrierServiceDescription : string.Empty;
                dr.DimUOM = shipmentPackage.DimUOM;
                dr.DimWeight = (float)(shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.DimWeight : 0);
                dr.DimWeightFactor = shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.DimWeightFactor : 0;                

                // The package freight class text is parsed by
                // InputConverter.GetOptionalDecimalValue. When no value results, the column is set
                // to DBNull instead of 0.
                var nullableDimWeight = InputConverter.GetOptionalDecimalValue(shipmentPackage.FreightClass);
                if (nullableDimWeight.HasValue)
                {
                    dr.FreightClass = (float)(decimal)nullableDimWeight;
                }
                else
                {
                    dr.SetFreightClassNull();
                }

                // Grand totals come from the shipment result when present. Otherwise they are
                // summed over closed, estimated or shipped packages that have results, as ship
                // rate plus special-service rate plus handling charge. Example: neg 10+1+2 and
                // 5+0+0 give 18. Void and not-started packages are skipped, and the same sum is
                // recomputed for each row.
                if (shipment.ShipResult != null)
                {
                    dr.GrandTotalNegRate = shipment.ShipResult.GrandTotalNegRate;
                    dr.GrandTotalPubRate = shipment.ShipResult.GrandTotalPubRate;
                }
                else
                {
                    decimal grandTotalNegRate = 0;
                    decimal grandTotalPubRate = 0;
                    foreach (var pkg in shipment.Packages)
                    {
                        if (pkg.Status == PackageStatus.Closed
                            || pkg.Status == PackageStatus.Estimated
                            || pkg.Status == PackageStatus.Shipped)
                        {
                            if (pkg.ShipResult != null)
                            {
                                grandTotalNegRate = grandTotalNegRate + (pkg.ShipResult.ShipNegRate + pkg.ShipResult.PackageSpecialServiceNegRate) + pkg.PackageHandlingCharge;
                                grandTotalPubRate = grandTotalPubRate + pkg.ShipResult.ShipPubRate + pkg.ShipResult.PackageSpecialServicePubRate + pkg.PackageHandlingCharge;
                            }
                        }
                    }

                    dr.GrandTotalNegRate = grandTotalNegRate;
                    dr.GrandTotalPubRate = grandTotalPubRate;
                }

                dr.Height = shipmentPackage.Height;
                // The invoice reference is converted to a number through InputConverter; a package
                // without a Reference gets 0.
                dr.InvoiceNumber = shipmentPackage.Reference != null ? InputConverter.GetNumberOrZero(shipmentPackage.Reference.InvoiceNumber) : 0;
                dr.Length = shipmentPackage.Length;
                dr.NonOrderShipment = target.NonOrderShipment;
                dr.OrderNumber = target.OrderNumber;
                // The oversize code is copied when present and otherwise set to DBNull.
                if (shipmentPackage.ShipResult != null && shipmentPackage.ShipResult.OversizeCode != null)
                {
                    dr.OversizeCode = shipmentPackage.ShipResult.OversizeCode.Value;
                }
                else
                {
                    dr.SetOversizeCodeNull();
                }

                dr.PackageHandlingCharge = shipmentPackage.PackageHandlingCharge;
                // Package numbers are stored as strings in this table.
                dr.PackageNumber = shipmentPackage.PackageIdentifier.PackageNumber.ToString();
                dr.Packer = shipmentPackage.Reference != null ? shipmentPackage.Reference.Packer : string.Empty;
                dr.Picker = shipmentPackage.Reference != null ? shipmentPackage.Reference.Picker : string.Empty;
                dr.PkgSSNegRate = shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.PackageSpecialServiceNegRate : 0;
                dr.PkgSSPubRate = shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.PackageSpecialServicePubRate : 0;
                dr.PkgSSPubRate1 = shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.PackageSpecialServicePubRate : 0;
                dr.ProductCode = target.ProductCode;
                dr.ReferenceP1 = shipmentPackage.Reference != null ? shipmentPackage.Reference.ReferenceP1 : string.Empty;
                dr.ReferenceP2 = shipmentPackage.Reference != null ? shipmentPackage.Reference.ReferenceP2 : string.Empty;
                dr.ReferenceS1 = target.ReferenceS1;
                dr.ReferenceS2 = target.ReferenceS2;
                dr.ReferenceS3 = target.ReferenceS3;
                dr.ReferenceS4 = target.ReferenceS4;
                dr.ReturnTrackingNumber = shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.ReturnTrackingNumber : string.Empty;
                // A missing ship time is stored as DBNull; a present one is stored as its Date
                // part only.
                if (shipmentPackage.ShipResult != null && shipmentPackage.ShipResult.ShipDateTime != null)
                {
                    dr.ShipDateTime = shipmentPackage.ShipResult.ShipDateTime.Date;
                }
                else
                {
                    dr.SetShipDateTimeNull();
                }

                // The shipment handling charge here comes from the shipment result, not from the
                // shipment's own ShipmentHandlingCharge used on the target.
                dr.ShipmentHandlingCharge = shipment.ShipResult != null ? shipment.ShipResult.ShipmentHandlingCharge : 0;
                dr.ShipmentNumber = target.ShipmentNumber;
                dr.ShipNegRate = shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.ShipNegRate : 0;
                dr.Shipper = shipmentPackage.Reference != null ? shipmentPackage.Reference.Shipper : string.Empty;
                dr.ShipPubRate = shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.ShipPubRate : 0;
                dr.ShipToAddress1 = target.ShipToAddress1;
                dr.ShipToAddress2 = target.ShipToAddress2;
                dr.ShipToAddress3 = target.ShipToAddress3;
                dr.ShipToCity = target.ShipToCity;
                dr.ShipToCompany = target.ShipToCompany;
                dr.ShipToContact = target.ShipToContact;
                dr.ShipToCustomer = target.ShipToCustomer;
                dr.ShipToPhone = target.ShipToPhone;
                dr.ShipToReference = target.ShipToReference;
                dr.ShipToState = target.ShipToState;
                dr.ShipToZip = target.ShipToZip;
                dr.ShipWeight = (float)(shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.ShipWeight : 0);
                dr.ShipWeight1 = (float)(shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.ShipWeight : 0);
                // Status is stored as the upper-cased enum member name, for example SHIPPED.
                dr.Status = shipmentPackage.Status.ToString().ToUpper();
                dr.TotalActualWeight = (float)(shipment.ShipResult != null ? shipment.ShipResult.TotalActualWeight : 0);
                dr.TotalPackages = shipment.PackageCountForLabels;
                dr.TotalPkgSSPubRate = shipment.ShipResult != null ? shipment.ShipResult.TotalPackageSpecialServicePubRate : 0;
                dr.TotalShipNegRate = shipment.ShipResult != null ? shipment.ShipResult.TotalShipNegRate : 0;
                dr.TotalShipPubRate = shipment.ShipResult != null ? shipment.ShipResult.TotalShipPubRate : 0;
                dr.TotalShipWeight = (float)(shipment.ShipResult != null ? shipment.ShipResult.TotalShipWeight : 0);
                dr.TrackingNumber = shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.TrackingNumber : string.Empty;
                // The user name falls back to target.UserName, which holds whatever value the
                // target had when the shipment has no Reference.
                dr.UserName = shipment.Reference != null ? shipment.Reference.ShippedByUserName : target.UserName;
                dr.VoidNumber = (shipmentPackage.ShipResult != null && shipmentPackage.ShipResult.VoidResult != null) ? shipmentPackage.ShipResult.VoidResult.VoidNumber : 0;
                dr.WeightUOM = shipmentPackage.WeightUOM.ToString();
                dr.Width = shipmentPackage.Width;

                target.ShipmentDataSet.ShipmentTable.AddShipmentTableRow(dr);
            }

            // Commits all rows built for the new shipment set.
            target.ShipmentDataSet.AcceptChanges();
        }

        /// <summary>
        /// The package set is cleared and rebuilt with one row per package that has a ShipResult,
        /// of any status. Columns this mapper has no source for are set to DBNull explicitly. The
        /// carrier name is looked up from target.CarrierAbbrev, so that field must already be set.
        /// </summary>
        private static void SetPackageDataSet(dsBaseClass target, Shipment shipment)
        {
            target.PackageDataSet.Clear();
            var info = SimpleCarrierInfoHelper.GetSimpleCarrierInfo(target.CarrierAbbrev);

            foreach (var shipmentPackage in shipment.Packages)
            {
                if (shipmentPackage.ShipResult != null)
                {
                    var row = target.PackageDataSet.PackageTable.NewPackageTableRow();
                    row.AccountName = target.AccountName;
                    row.AccountNumber = target.AccountNumber;
                    // The actual service comes from the shipment result when available, and
                    // otherwise falls back to the value FillBaseClass placed on the target.
                    row.ActualService = shipment.ShipResult != null && shipment.ShipResult.ShippingService != null ? shipment.ShipResult.ShippingService.CarrierServiceCode : target.ActualService;
                    // ActualWeight, and below it Packer, Picker, Shipper and the P references,
                    // come from the target. Every row therefore repeats the mapped package's
                    // values, whereas dimensions and rates come from each row's own package.
                    row.ActualWeight = (float)target.ActualWeight;
                    row.AlternateService = target.AlternateService;
                    row.AltShipNegRate = target.AltNegRate;
                    row.AltShipPubRate = target.AltPubRate;
                    if (shipment.SpecialServices != null)
                    {
                        // The billing options are found as the first shipment special service
                        // whose name ends with "Billing Options" (case-insensitive). Its first
                        // option supplies the billing type and description, and the "Value2"
                        // parameter of that option supplies the billing account.
                        var bp = shipment.SpecialServices
                                      .FirstOrDefault(x => x.SpecialServiceName.EndsWith("Billing Options", StringComparison.InvariantCultureIgnoreCase));
                        if (bp != null && bp.SpecialServiceOptions != null && bp.SpecialServiceOptions.Count() > 0)
                        {
                            row.BillingAccountNumber = GetSpecialServiceParameterValue(bp, "Value2");
                            row.BillingType = bp.SpecialServiceOptions[0].Value;
                            row.BillingTypeDesc = bp.SpecialServiceOptions[0].Name;
                        }
                    }

                    // The carrier abbreviation here comes only from the shipment result's service
                    // and is empty without one; it does not fall back to target.CarrierAbbrev.
                    row.CarrierAbbreviation = shipment.ShipResult != null && shipment.ShipResult.ShippingService != null ? shipment.ShipResult.ShippingService.CarrierAbbreviation : string.Empty;
                    row.CarrierName = info != null && info.NameInfo != null ? info.NameInfo.CarrierName : string.Empty;
                    // Database key, email and bookkeeping columns have no source in the shipment
                    // and are set to DBNull explicitly.
                    row.SetCarrierService_IDNull();
                    if (shipmentPackage.ShipResult != null && shipmentPackage.ShipResult.CloseResult != null)
                    {
                        row.CloseDateTime = shipmentPackage.ShipResult.CloseResult.CloseDateTime;
                        row.CloseNumber = shipmentPackage.ShipResult.CloseResult.CloseNumber;
                    }

                    row.SetConsolFlagNull();
                    row.SetConsolShipNegRateNull();
                    row.SetConsolShipPubRateNull();
                    row.SetCounterNull();
                    row.CountryName = target.ShipToCountry;
                    row.SetCreationDateTimeNull();
                    if (shipmentPackage.ShipResult != null && shipmentPackage.ShipResult.DeliveryDateTime != null)
                    {
                        row.DeliveryDateTime = shipmentPackage.ShipResult.DeliveryDateTime.Date;
                    }

                    row.Description = shipment.ShipResult != null && shipment.ShipResult.ShippingService != null ? shipment.ShipResult.ShippingService.CarrierServiceDescription : string.Empty;
                    row.DimUOM = shipmentPackage.DimUOM;
                    row.DimWeight = (float)(shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.DimWeight : 0);
                    row.DimWeightFactor = shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.DimWeightFactor : 0;
                    row.SetEmailAddressBccNull();
                    row.SetEmailAddressCcNull();
                    row.SetEmailAddressFromNull();
                    row.SetEmailAddressToNull();
                    row.SetEmailSentNull();
                    row.SetEmailSentDateTimeNull();
                    var nullableDimWeight = InputConverter.GetOptionalDecimalValue(shipmentPackage.FreightClass);
                    if (nullableDimWeight.HasValue)
                    {
                        row.FreightClass = (float)(decimal)nullableDimWeight;
                    }
                    else
                    {
                        row.SetFreightClassNull();
                    }

                    row.FromAddress1 = target.FromAddress1;
                    row.FromCity = target.FromCity;
                    row.FromCompany = target.FromCompany;
                    row.FromContact = target.FromContact;
                    row.FromPhone = target.FromPhone;
                    row.FromReference = target.FromReference;
                    row.FromState = target.FromState;
                    row.FromZip = target.FromZip;
                    // Same grand-total rule as in SetShipmentDataSet: the shipment result's totals
                    // when present, else a sum over closed, estimated and shipped packages with
                    // results.
                    if (shipment.ShipResult != null)
                    {
                        row.GrandTotalNegRate = shipment.ShipResult.GrandTotalNegRate;
                        row.GrandTotalPubRate = shipment.ShipResult.GrandTotalPubRate;
                    }
                    else
                    {
                        decimal grandTotalNegRate = 0;
                        decimal grandTotalPubRate = 0;
                        foreach (var pkg in shipment.Packages)
                        {
                            if (pkg.Status == PackageStatus.Closed
                                || pkg.Status == PackageStatus.Estimated
                                || pkg.Status == PackageStatus.Shipped)
                            {
                                if (pkg.ShipResult != null)
                                {
                                    grandTotalNegRate = grandTotalNegRate + (pkg.ShipResult.ShipNegRate + pkg.ShipResult.PackageSpecialServiceNegRate) + pkg.PackageHandlingCharge;
                                    grandTotalPubRate = grandTotalPubRate + pkg.ShipResult.ShipPubRate + pkg.ShipResult.PackageSpecialServicePubRate + pkg.PackageHandlingCharge;
                                }
                            }
                        }

                        row.GrandTotalNegRate = grandTotalNegRate;
                        row.GrandTotalPubRate = grandTotalPubRate;
                    }

                    row.Height = shipmentPackage.Height;
                    // The in-hand date is taken from the target, which FillBaseClass does not set,
                    // and is stored as DBNull when absent.
                    if (target.InHandDate.HasValue)
                    {
                        row.InhandDate = target.InHandDate.Value;
                    }
                    else
                    {
                        row.SetInhandDateNull();
                    }

                    row.InternalShipmentNumber = target.InternalShipmentNumber;
                    row.InvoiceNumber = shipmentPackage.Reference != null ? InputConverter.GetNumberOrZero(shipmentPackage.Reference.InvoiceNumber) : 0;
                    row.SetLastUpdateDateTimeNull();
                    row.Length = shipmentPackage.Length;
                    row.MasterTrackingNumber = shipment.ShipResult != null ? shipment.ShipResult.MasterTrackingNumber : string.Empty;
                    row.NonOrderShipment = target.NonOrderShipment;
                    row.OrderNumber = target.OrderNumber;
                    if (shipmentPackage.ShipResult != null && shipmentPackage.ShipResult.OversizeCode != null)
                    {
                        row.OversizeCode = shipmentPackage.ShipResult.OversizeCode.Value;
                    }
                    else
                    {
                        row.SetOversizeCodeNull();
                    }

                    row.PackageHandlingCharge = shipmentPackage.PackageHandlingCharge;
                    row.SetPackageIDNull();
                    row.PackageNumber = shipmentPackage.PackageIdentifier.PackageNumber.ToString();
                    row.Packer = target.Packer;
                    row.Picker = target.Picker;
                    row.PkgSSNegRate = shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.PackageSpecialServiceNegRate : 0;
                    row.PkgSSPubRate = shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.PackageSpecialServicePubRate : 0;
                    row.ProductCode = target.ProductCode;
                    row.ReferenceP1 = target.ReferenceP1;
                    row.ReferenceP2 = target.ReferenceP2;
                    row.ReferenceS1 = target.ReferenceS1;
                    row.ReferenceS2 = target.ReferenceS2;
                    row.ReferenceS3 = target.ReferenceS3;
                    row.ReferenceS4 = target.ReferenceS4;
                    row.RequestedService = target.RequestedService;
                    row.SetReservedField1Null();
                    row.SetReservedField2Null();
                    row.SetReservedFieldS1Null();
                    row.ReturnTrackingNumber = shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.ReturnTrackingNumber : string.Empty;
                    row.RouteCode = shipment.ShipResult != null ? shipment.ShipResult.RouteCode : string.Empty;
                    row.SetSequenceNull();
                    row.ServiceName = shipment.ShipResult != null && shipment.ShipResult.ShippingService != null ? shipment.ShipResult.ShippingService.CarrierServiceDescription : string.Empty;
                    // Unlike the shipment set, a missing ship time leaves the column at the new
                    // row's default instead of setting DBNull.
                    if (shipmentPackage.ShipResult != null && shipmentPackage.ShipResult.ShipDateTime != null)
                    {
                        row.ShipDateTime = shipmentPackage.ShipResult.ShipDateTime.Date;
                    }

                    row.SetShipment_IDNull();
                    // The shipment handling charge is the shipment's own value copied to the
                    // target, not the one in the shipment result.
                    row.ShipmentHandlingCharge = target.ShipmentHandlingCharge;
                    row.SetShipmentIDNull();
                    row.ShipmentNumber = target.ShipmentNumber;
                    row.ShipNegRate = shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.ShipNegRate : 0;
                    row.ShipPubRate = shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.ShipPubRate : 0;
                    row.Shipper = target.Shipper;
                    row.ShipperAccountNumber = target.AccountNumber;
                    row.ShipToAddress1 = target.ShipToAddress1;
                    row.ShipToAddress2 = target.ShipToAddress2;
                    row.ShipToAddress3 = target.ShipToAddress3;
                    row.ShipToCity = target.ShipToCity;
                    row.ShipToCompany = target.ShipToCompany;
                    row.ShipToContact = target.ShipToContact;
                    row.SetShipToCountry_IDNull();
                    row.ShipToCustomer = target.ShipToCustomer;
                    row.ShipToPhone = target.ShipToPhone;
                    row.ShipToReference = target.ShipToReference;
                    row.ShipToState = target.ShipToState;
                    row.ShipToZip = target.ShipToZip;
                    row.ShipWeight = (float)(shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.ShipWeight : 0);
                    row.SetSiteAccount_IDNull();
                    row.SpmtSSNegRate = shipment.ShipResult != null ? shipment.ShipResult.ShipmentSpecialServiceNegRate : 0;
                    row.SpmtSSPubRate = shipment.ShipResult != null ? shipment.ShipResult.ShipmentSpecialServicePubRate : 0;
                    row.Status = shipmentPackage.Status.ToString().ToUpper();
                    // The SWOG flag is per package: true when that package has at least one SWOG
                    // order, whatever its status.
                    row.SWOGFlag = shipmentPackage.SwogOrders != null && shipmentPackage.SwogOrders.Count() > 0;
                    row.TotalActualWeight = (float)(shipment.ShipResult != null ? shipment.ShipResult.TotalActualWeight : 0);
                    row.SetTotalAltShipNegRateNull();
                    row.SetTotalAltShipPubRateNull();
                    row.TotalPackages = shipment.PackageCountForLabels;
                    row.TotalPkgSSPubRate = shipment.ShipResult != null ? shipment.ShipResult.TotalPackageSpecialServicePubRate : 0;
                    row.TotalPkgSSNegRate = shipment.ShipResult != null ? shipment.ShipResult.TotalPackageSpecialServiceNegRate : 0;
                    row.TotalShipNegRate = shipment.ShipResult != null ? shipment.ShipResult.TotalShipNegRate : 0;
                    row.TotalShipPubRate = shipment.ShipResult != null ? shipment.ShipResult.TotalShipPubRate : 0;
                    row.TotalShipWeight = (float)(shipment.ShipResult != null ? shipment.ShipResult.TotalShipWeight : 0);
                    row.TrackingNumber = shipmentPackage.ShipResult != null ? shipmentPackage.ShipResult.TrackingNumber : string.Empty;
                    row.UserName = shipment.Reference != null ? shipment.Reference.ShippedByUserName : target.UserName;
                    row.VoidNumber = (shipmentPackage.ShipResult != null && shipmentPackage.ShipResult.VoidResult != null) ? shipmentPackage.ShipResult.VoidResult.VoidNumber : 0;
                    row.WeightUOM = shipmentPackage.WeightUOM.ToString();
                    row.Width = shipmentPackage.Width;
                    row.SetWorkstation_IDNull();
                    // The zone comes from the shipment result and is 0 without one.
                    row.Zone_ID = shipment.ShipResult != null ? shipment.ShipResult.Zone : 0;

                    target.PackageDataSet.PackageTable.AddPackageTableRow(row);
                }
            }

            // Commits the rebuilt package rows.
            target.PackageDataSet.AcceptChanges();
        }

        /// <summary>
        /// Adds the special services.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="packageNumber">The package number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <param name="items">The items.</param>
        private static void AddSpecialServices(dsBaseClass target, int packageNumber, string shipmentNumber, IEnumerable<SpecialService> items)
        {
            // Any "Collect On Delivery" or "Electronic Collect On Delivery" entry, compared
            // case-insensitively, sets IsCOD on the target; the flag is never cleared here.
            foreach (var item in items)
            {
                if (item.SpecialServiceName.Equals("Collect On Delivery", StringComparison.InvariantCultureIgnoreCase) 
                    || item.SpecialServiceName.Equals("Electronic Collect On Delivery", StringComparison.InvariantCultureIgnoreCase))
                {
                    target.IsCOD = true;
                }

                var row = target.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
                row.SpecialServiceName = item.SpecialServiceName;
                row.SpecialServiceTypeValue = GetSpecialServiceTypeValue(item);
                row.SSTypeDesc = GetSpecialServiceTypeDescription(item);
                // The amount is read from the "Amount" parameter of the first option and converted
                // to a decimal through InputConverter.
                row.Amount = InputConverter.ConvertToDecimalOrZero(GetSpecialServiceParameterValue(item, "Amount"));
                row.Value1 = GetSpecialServiceParameterValue(item, "Value1");
                row.Value2 = GetSpecialServiceParameterValue(item, "Value2");                
                row.Value3 = GetSpecialServiceParameterValue(item, "Value3");                
                row.RefAddrDesc = GetSpecialServiceParameterValue(item, "RefAddr");
                // PerShipment services are flagged "P" and every other type "S".
                row.ShipmentPackageFlag = item.SpecialServiceType == SpecialServiceType.PerShipment ? "P" : "S";
                row.CurrentPackage = packageNumber;

                // If the table rejects the row with a ConstraintException, it is retried with
                // package number 0. If that also fails, the error is logged and the service is
                // skipped, so one bad entry never aborts the fill.
                try
                {
                    target.SpecialServicesDataSet.SpecialServicesTable.Rows.Add(row);
                }
                catch (ConstraintException)
                {
                    try
                    {
                        row.CurrentPackage = 0;
                        target.SpecialServicesDataSet.SpecialServicesTable.Rows.Add(row);
                    }
                    catch (Exception ex)
                    {
                        new SimpleLogging().Log(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Precedence for the actual service: first the shipment result's carrier service code,
        /// then the requested SiteService's carrier service code, then its site service code, then
        /// a requested item that is a plain string. When none applies, it returns an empty string,
        /// never null, unless a string item is itself null.
        /// </summary>
        private static string SelectActualService(Shipment shipment)
        {
            if (shipment != null)
            {
                if (shipment.ShipResult != null && shipment.ShipResult.ShippingService != null)
                {
                    return shipment.ShipResult.ShippingService.CarrierServiceCode;
                }

                if (shipment.RequestedService != null && shipment.RequestedService.Item != null)
                {
                    if (shipment.RequestedService.Item is SiteService)
                    {
                        var item = shipment.RequestedService.Item as SiteService;
                        if (item != null)
                        {
                            if (!string.IsNullOrEmpty(item.CarrierServiceCode))
                            {
                                return item.CarrierServiceCode;
                            }

                            if (!string.IsNullOrEmpty(item.SiteServiceCode))
                            {
                                return item.SiteServiceCode;
                            }
                        }
                    }

                    if (shipment.RequestedService.Item is string)
                    {
                        return (string)shipment.RequestedService.Item;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the Name of the first option, or an empty string when there are no options.
        /// </summary>
        private static string GetSpecialServiceTypeDescription(SpecialService item)
        {
            if (item.SpecialServiceOptions == null || item.SpecialServiceOptions.Length == 0)
            {
                return string.Empty;
            }

            return item.SpecialServiceOptions[0].Name;
        }

        /// <summary>
        /// Returns the Value of the first option, or an empty string when there are no options.
        /// </summary>
        private static string GetSpecialServiceTypeValue(SpecialService item)
        {
            if (item.SpecialServiceOptions == null || item.SpecialServiceOptions.Length == 0)
            {
                return string.Empty;
            }

            return item.SpecialServiceOptions[0].Value;
        }

        /// <summary>
        /// Only the first option's parameters are searched, using exact, case-sensitive name
        /// matching; the first match wins. A missing option, parameter list or parameter all give
        /// an empty string.
        /// </summary>
        private static string GetSpecialServiceParameterValue(SpecialService item, string parameterName)
        {
            if (item.SpecialServiceOptions == null || item.SpecialServiceOptions.Length == 0)
            {
                return string.Empty;
            }

            if (item.SpecialServiceOptions[0].SpecialServiceParameters == null 
                || item.SpecialServiceOptions[0].SpecialServiceParameters.Length == 0)
            {
                return string.Empty;
            }

            var parameter = item.SpecialServiceOptions[0].SpecialServiceParameters.FirstOrDefault(x => x.Name == parameterName);
            if(parameter == null)
            {
                return string.Empty;
            }

            return parameter.Value;            
        }

        /// <summary>
        /// Filters by package number, skipping packages without an identifier, and then applies
        /// status priority: Shipped, Estimated or Closed first, then Void, then NotStarted.
        /// Example: for number 2 with a Void copy and a Closed copy, the Closed one is returned. It
        /// returns null when nothing matches.
        /// </summary>
        private static Package FindPackage(Shipment shipment, int packageNumber)
        {
            Package item = null;
            if (shipment != null && shipment.Packages != null)
            {
                var packages = shipment.Packages.Where(x => (x.PackageIdentifier != null && x.PackageIdentifier.PackageNumber == packageNumber));
                if (packages != null)
                {
                    item = packages.FirstOrDefault(x => x.Status == PackageStatus.Shipped || x.Status == PackageStatus.Estimated || x.Status == PackageStatus.Closed);
                    if (item == null)
                    {
                        item = packages.FirstOrDefault(x => x.Status == PackageStatus.Void);
                    }

                    if (item == null)
                    {
                        item = packages.FirstOrDefault(x => x.Status == PackageStatus.NotStarted);
                    }
                }
            }

            return item;
        }

        /// <summary>
        /// Applies the same status priority across all packages, taking the first match in array
        /// order within a tier. Example: [Void #1, NotStarted #2, Shipped #3] returns #3. It
        /// returns null when no package has one of these statuses.
        /// </summary>
        private static Package FindPackage(Shipment shipment)
        {
            Package item = null;
            if (shipment != null && shipment.Packages != null)
            {
                item = shipment.Packages.FirstOrDefault(x => x.Status == PackageStatus.Shipped || x.Status == PackageStatus.Estimated || x.Status == PackageStatus.Closed);
                if (item == null)
                {
                    item = shipment.Packages.FirstOrDefault(x => x.Status == PackageStatus.Void);
                }

                if (item == null)
                {
                    item = shipment.Packages.FirstOrDefault(x => x.Status == PackageStatus.NotStarted);
                }
            }

            return item;
        }
    }
}
