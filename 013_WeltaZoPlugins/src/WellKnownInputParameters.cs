/*
 * Builds fresh sets of input parameters for common operations. Every call creates new objects, so
 * filling in Values on one set does not affect another. Each set starts with a SiteName marked
 * Auto, and the other entries keep the default Prompt. The sets use HashSet's default reference
 * equality rather than InputParameterEqualityComparer, so adding a second parameter with an
 * existing key creates another entry. Every Value starts null, so validating an unfilled set with
 * InputParameterValidator reports one violation per entry.
 */
using System.Collections.Generic;

namespace WeltaZo.Plugins {
    public sealed class WellKnownInputParameters {
        /// <summary>
        /// The private constructor blocks instances, and every member is static.
        /// </summary>
        private WellKnownInputParameters() {
        }
        
        public static HashSet<InputParameter> MakeSimpleShipmentParameters()
        {
            return new HashSet<InputParameter>()
            {
                new TextInputParameter()
                {
                    // This is the only Auto entry. Validating this unfilled three-entry set yields
                    // three violations.
                    Key = "SiteName",
                    Label = "Site Name", 
                    SetValueType = SetValueType.Auto
                },
                new TextInputParameter()
                {
                    Key = "OrderNumber",
                    Label = "Order Number"
                },
                new TextInputParameter()
                {
                    Key = "ShipmentNumber",
                    Label = "Shipment Number"
                }
            };
        }

        public static HashSet<InputParameter> MakeSimplePackageParameters()
        {
            return new HashSet<InputParameter>() 
            {
                new TextInputParameter()
                {
                    // Has the same keys as the shipment set plus PackageNumber.
                    Key = "SiteName", 
                    Label = "Site Name", 
                    SetValueType = SetValueType.Auto
                },
                new TextInputParameter()
                {
                    Key = "OrderNumber", 
                    Label = "Order Number"
                },
                new TextInputParameter()
                {
                    Key = "ShipmentNumber", 
                    Label = "Shipment Number"
                },
                new TextInputParameter()
                {
                    Key = "PackageNumber", 
                    Label = "Package Number"
                }
            };
        }

        public static HashSet<InputParameter> MakeSiteCarrierDateRangeParameters()
        {
            return new HashSet<InputParameter>()
            {
                new TextInputParameter()
                {
                    // BeginDate and EndDate are date parameters, so assigning a Value that
                    // DateTime.TryParse rejects throws ArgumentException.
                    Key = "SiteName", 
                    Label = "Site Name", 
                    SetValueType = SetValueType.Auto
                },
                new TextInputParameter()
                {
                    Key = "CarrierAbbreviation",
                    Label = "Carrier Abbreviation"
                },
                new DateTimeInputParameter()
                {
                    Key = "BeginDate",
                    Label = "Begin Date"
                },
                new DateTimeInputParameter()
                {
                    Key = "EndDate",
                    Label = "EndDate"
                }
            };
        }

        public static HashSet<InputParameter> MakeCloseManifestParameters()
        {
            return new HashSet<InputParameter>()
            {
                new TextInputParameter()
                {
                    // Keys are SiteName, AccountNumber and CloseNumber.
                    Key = "SiteName", 
                    Label = "Site Name", 
                    SetValueType = SetValueType.Auto
                },
                new TextInputParameter()
                {
                    Key = "AccountNumber",
                    Label = "Account Number"
                },
                new TextInputParameter()
                {
                    Key = "CloseNumber",
                    Label = "Close Number"
                },
            };
        }

        public static HashSet<InputParameter> MakeCarrierManifestParameters()
        {
            return new HashSet<InputParameter>()
            {
                new TextInputParameter()
                {
                    // Has the close-manifest keys plus CarrierAbbreviation.
                    Key = "SiteName", 
                    Label = "Site Name", 
                    SetValueType = SetValueType.Auto
                },
                new TextInputParameter()
                {
                    Key = "CarrierAbbreviation",
                    Label = "Carrier Abbreviation"
                },
                new TextInputParameter()
                {
                    Key = "AccountNumber",
                    Label = "Account Number"
                },
                new TextInputParameter()
                {
                    Key = "CloseNumber",
                    Label = "Close Number"
                }
            };
        }
    }
}
