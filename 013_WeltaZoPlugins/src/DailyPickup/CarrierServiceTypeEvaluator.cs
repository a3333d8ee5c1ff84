/*
 * Sorts a carrier and service into the Ground, Air or International pickup group. Carriers in a
 * fixed abbreviation list are ground-only and always map to Ground. For any other carrier, an
 * international service maps to International, service level 0 maps to Ground, and any other level
 * maps to Air. Both GetServiceType overloads apply this same rule; one of them reads its inputs
 * from a dsBase object.
 */
using System.Linq;

namespace WeltaZo.Plugins.DailyPickup {
    public static class CarrierServiceTypeEvaluator {
        /// <summary>
        /// Matched against the upper-cased input, so entries here must be upper case.
        /// </summary>
        static string[] GroundOnlyCarriers =
            new string[] { "SDD", "EAC", "DLV", "FSD", "LSO", "DEL", "RSD" };

        /// <summary>
        /// Ground-only carriers get just "Ground"; every other carrier gets all three type names.
        /// </summary>
        public static string[] GetCarrierServiceTypes(string carrierAbbreviation) {
            if (CarrierServiceTypeEvaluator.ServiceIsGroundOnly(carrierAbbreviation)) {
                return new string[1] { "Ground" };
            }
            else {
                return new string[3] { "Ground", "Air", "International" };
            }
        }

        public static bool ServiceIsGroundOnly(string carrierAbbreviation) {
            // Matching ignores case, so "lso" matches "LSO". A null abbreviation throws, because
            // ToUpper is called on it.
            if (GroundOnlyCarriers.Contains(carrierAbbreviation.ToUpper())) {
                return true;
            }
            else {
                return false;
            }
        }
        public static PickupTimeSetting.ServiceGroup GetServiceType(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase) {
            if (ServiceIsGroundOnly(dsBase.CarrierAbbrev)) {
                return PickupTimeSetting.ServiceGroup.Ground;
            }
            else {
                if (dsBase.ServiceIsInternational) {
                    return PickupTimeSetting.ServiceGroup.International;
                }
                else {
                    if (dsBase.ServiceLevel == 0) {
                        return PickupTimeSetting.ServiceGroup.Ground;
                    }
                    else {
                        return PickupTimeSetting.ServiceGroup.Air;
                    }
                }
            }
        }
        public static PickupTimeSetting.ServiceGroup GetServiceType(string carrierAbbreviation, bool isInternational, int serviceLevel) {
            if (ServiceIsGroundOnly(carrierAbbreviation)) {
                return PickupTimeSetting.ServiceGroup.Ground;
            }
            else {
                if (isInternational) {
                    return PickupTimeSetting.ServiceGroup.International;
                }
                else {
                    if (serviceLevel == 0) {
                        return PickupTimeSetting.ServiceGroup.Ground;
                    }
                    else {
                        return PickupTimeSetting.ServiceGroup.Air;
                    }
                }
            }
        }
    }
}
