/*
 * Defines the serializable connection settings and rate limits. Limits keeps a maximum declared
 * value plus a plain rate and three bundle rates for each of domestic and international shipping.
 * GetBundleRate chooses one of these rates from the bundle id and whether the shipment is
 * international.
 */
using System;

namespace WeltaZo.Plugins.Assurant {
    [Serializable]
    public class AssurantConnection {
        public AssurantMode Mode { get; set; }
        public bool UseCustomPlugin { get; set; }
        public string PersonSourceId { get; set; }
        public int ExtPersonSourceId { get; set; }
        public string SourceUsername { get; set; }
        public string SourcePassword { get; set; }
        public string ExtPolicyId { get; set; }
        public string PersonEmail { get; set; }
        public bool Enabled { get; set; }
    }

    [Serializable]
    public class Limits {
        public decimal MaxDeclaredValue { get; set; }
        public decimal DomesticRate { get; set; }
        public decimal DomesticPurchaseProtectionRate { get; set; }
        public decimal DomesticReturnProtectionRate { get; set; }
        public decimal DomesticPurchaseAndReturnProtectionRate { get; set; }
        public decimal InternationalRate { get; set; }
        public decimal InternationalPurchaseProtectionRate { get; set; }
        public decimal InternationalReturnProtectionRate { get; set; }
        public decimal InternationalPurchaseAndReturnProtectionRate { get; set; }
        /// <summary>
        /// Picks the rate in two steps. It first tries an exact bundle-id match within the domestic
        /// or international group. If that fails, it returns that group's plain rate.
        /// </summary>
        public decimal GetBundleRate(bool isInternational, string bundleId) {
            // A null or empty bundle id skips the bundle lookup and falls through to the plain
            // rate.
            if (!String.IsNullOrEmpty(bundleId)) {
                if (isInternational) {
                    // Only the ids "3", "5" and "10" match here. For example, an international
                    // shipment with "5" returns InternationalReturnProtectionRate.
                    switch (bundleId) {
                        case "3":
                            return InternationalPurchaseProtectionRate;
                        case "5":
                            return InternationalReturnProtectionRate;
                        case "10":
                            return InternationalPurchaseAndReturnProtectionRate;
                    }
                }
                else {
                    switch (bundleId) {
                        case "3":
                            return DomesticPurchaseProtectionRate;
                        case "5":
                            return DomesticReturnProtectionRate;
                        case "10":
                            return DomesticPurchaseAndReturnProtectionRate;
                    }
                }
            }
            // This is reached for any other bundle id as well. For example, a domestic shipment
            // with "7" returns DomesticRate.
            if (!isInternational) {
                return DomesticRate;
            }
            else {
                return InternationalRate;
            }
        }
    }
}
