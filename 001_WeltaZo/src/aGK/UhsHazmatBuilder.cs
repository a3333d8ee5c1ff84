/*
 * Adds hazardous-materials data to one package of a shipment request. Customize runs only when the
 * shipment carries the hazardous materials accessorial and the package has at least one hazmat
 * entry. It then fills a package-level summary from the whole list and builds one HazMatType
 * record per entry. TrimOrNull blanks out empty text, and GetQValue supplies the summary's Q
 * value.
 */
using at;
using WeltaZo.Carriers.Uhs;
using WeltaZo.Carriers.Uhs.Proxy.Ship;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Linq;

namespace aGK
{
    class UhsHazmatBuilder : WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.IPackageRequestCustomizer
    {
        readonly Package _package;
        readonly App.Shipping.Support.ShipmentReferenceLookup _accessorials;

        public UhsHazmatBuilder(Package package, App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            _package = package;
            _accessorials = accessorials;
        }

        public void Customize(PackageType packageRequest)
        {
            // Both guards must pass; otherwise the package request is left unchanged.
            if (!_accessorials.ContainsName("Hazardous Materials"))
            {
                return;
            }
            if (_package.PackageHazmatList == null || _package.PackageHazmatList.Length == 0)
            {
                return;
            }

            // Summary flags are Y when any entry sets them and null otherwise, while the outer
            // packaging type is taken from the first entry only.
            packageRequest.HazMatPackageInformation = new HazMatPackageInformationType
            {
                AllPackedInOneIndicator = _package.PackageHazmatList.Any(x => x.AllPackedInOneFlag) ? "Y" : null,
                OuterPackagingType = _package.PackageHazmatList[0].PackagingType,
                OverPackedIndicator = _package.PackageHazmatList.Any(x => x.OverpackFlag.GetValueOrDefault()) ? "Y" : null,
                QValue = GetQValue(_package.PackageHazmatList)
            };

            // Created if missing because the HazMat array is written onto it below.
            if (packageRequest.PackageServiceOptions == null)
                packageRequest.PackageServiceOptions = new PackageServiceOptionsType();

            // Counter for ChemicalRecordIdentifier: the pre-increment gives entries the
            // identifiers 1, 2, 3 and so on in list order.
            int recordNumber = 0;
            List<HazMatType> items = new List<HazMatType>();
            foreach (PackageHazmat packageHazmat in _package.PackageHazmatList)
            {
                // Each entry maps field by field. The ADR packing group letter is only sent when
                // an ADR item number is present, and the regulation set falls back to DOT49CFR
                // when none is given. The packaging count is formatted with no decimals (3 becomes
                // 3) and the quantity with one (5 becomes 5.0).
                HazMatType item = new HazMatType
                {
                    AdditionalDescription = TrimOrNull(packageHazmat.RegulatoryQuantityCode),
                    aDRItemNumber = TrimOrNull(packageHazmat.ADRItemNumber),
                    aDRPackingGroupLetter = !string.IsNullOrEmpty(packageHazmat.ADRItemNumber) ? TrimOrNull(packageHazmat.PackingGroup) : null,
                    ChemicalRecordIdentifier = (++recordNumber).ToString(),
                    ClassDivisionNumber = TrimOrNull(packageHazmat.ClassDivisionNumber),
                    CommodityRegulatedLevelCode = TrimOrNull(packageHazmat.RegulatoryQuantityCode),
                    EmergencyContact = packageHazmat.EmergencyPhoneContact,
                    EmergencyPhone = packageHazmat.EmergencyPhone,
                    HazardLabelRequired = TrimOrNull(packageHazmat.LabelsRequired),
                    IDNumber = packageHazmat.UNIDNumber,
                    LocalProperShippingName = null,
                    LocalTechnicalName = null,
                    PackagingGroupType = TrimOrNull(packageHazmat.PackingGroup),
                    PackagingInstructionCode = TrimOrNull(packageHazmat.PackingInstructions),
                    PackagingType = TrimOrNull(packageHazmat.PackagingType),
                    PackagingTypeQuantity = packageHazmat.PackagingTypeQuantity.ToString("0"),
                    ProperShippingName = TrimOrNull(packageHazmat.ProperShippingName),
                    Quantity = packageHazmat.Quantity.ToString("0.0"),
                    RecordIdentifier1 = null,
                    RecordIdentifier2 = null,
                    RecordIdentifier3 = null,
                    ReferenceNumber = null,
                    RegulationSet = (packageHazmat.RegulationIndicator ?? RegulationIndicator.DOT49CFR).ToString(),
                    ReportableQuantity = packageHazmat.ReportableQuantity,
                    SubRiskClass = packageHazmat.SubriskClass,
                    TechnicalName = packageHazmat.TechnicalName,
                    TransportationMode = packageHazmat.TransportationMode,
                    TransportCategory = TrimOrNull(packageHazmat.TransportIndex),
                    TunnelRestrictionCode = null,
                    UOM = packageHazmat.UnitOfMeasure
                };
                items.Add(item);
            }
            packageRequest.PackageServiceOptions.HazMat = items.ToArray();
        }

        /// <summary>
        /// Returns null for null or empty input and the trimmed text otherwise, so a value of only
        /// spaces comes back as an empty string, not null.
        /// </summary>
        private string TrimOrNull(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            return value.Trim();
        }

        /// <summary>
        /// Returns the Q value of the first entry that is both all-packed-in-one and has a Q value,
        /// formatted with one decimal (0.5 stays 0.5), or null when no entry qualifies.
        /// </summary>
        private string GetQValue(PackageHazmat[] items)
        {
            PackageHazmat item = _package.PackageHazmatList.FirstOrDefault(x => x.AllPackedInOneFlag && x.QValue != null);
            if (item != null)
            {
                return item.QValue.Value.ToString("0.0");
            }
            return null;
        }
    }
}
