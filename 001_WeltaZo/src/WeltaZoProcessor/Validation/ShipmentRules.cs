/*
 * Static boolean rules that each inspect a qg.qZ context and report whether one shipment condition
 * holds. Each rule returns true when the context or the member it reads, gC or gE, is null, so
 * missing data passes. Three rules cross-check special service names against the hazmat list or
 * against a signature option, and one caps the hazmat entries. IsEzrAllowed also reads the site
 * service's IsExpress flag and, for express services only, the stored SDD account properties.
 */
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
namespace WeltaZoProcessor.Validation
{
    internal sealed class ShipmentRules
    {
        private ShipmentRules()
        {
        }
        static ShipmentRules()
        {
        }
        /// <summary>
        /// Express return is refused only when the requested service is a site service, its cutoff
        /// flag IsExpress is exactly true, and the account has stored properties with AllowEZR not set.
        /// Every other path allows it.
        /// </summary>
        public static bool IsEzrAllowed(qg.qZ context)
        {
            if (context == null || context.gC == null) return true;
            var siteService = context.gC.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
            if (siteService == null) return true;
            // Only IsExpress is read from this DalsalorService, built from the site name and site
            // service code; the account lookup below runs only when it is true.
            var endOfDayCutoff = new aOv.DalsalorService(context.gC.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);
            if (endOfDayCutoff.IsExpress == true)
            {
                var sddAccount = at.dD.dK.eA(context.gC.SiteAccount.SiteName).GetAccount(context.gC.SiteAccount);
                if (sddAccount.AccountProperties != null) return (sddAccount.AccountProperties.Item as SddAccountProperties).AllowEZR.GetValueOrDefault();
            }
            return true;
        }
        public static bool HasSignatureForSignatureCard(qg.qZ context)
        {
            if (context == null || context.gE == null) return true;
            if (context.gE.SpecialServices == null || context.gE.SpecialServices.Count() == 0) return true;
            var specialServices = new List<SpecialService>(context.gE.SpecialServices);
            // Names match ignoring case. With "Hard Copy Signature Card" and "Adult Signature
            // Required" the rule is true; with the card alone it is false.
            if (specialServices.Exists(accessorial => string.Compare(accessorial.SpecialServiceName, "hard copy signature card", true) == 0) == true)
                return specialServices.Exists(accessorial => accessorial.SpecialServiceName.EndsWith("signature required", System.StringComparison.OrdinalIgnoreCase)) == true;
            return true;
        }
        public static bool HasHazmatSpecialService(qg.qZ context)
        {
            if (context == null || context.gE == null) return true;
            if (context.gE.PackageHazmatList != null && context.gE.PackageHazmatList.Count() > 0)
            {
                // With hazmat entries present but no special services at all, the rule fails; one
                // entry plus a "Hazardous Materials" service passes.
                if (context.gE.SpecialServices == null || context.gE.SpecialServices.Count() == 0) return false;
                var specialServices = new List<SpecialService>(context.gE.SpecialServices);
                return specialServices.Exists(accessorial => string.Compare(accessorial.SpecialServiceName, "hazardous materials", true) == 0);
            }
            return true;
        }
        public static bool HasHazmatDetails(qg.qZ context)
        {
            if (context == null || context.gE == null) return true;
            if (context.gE.SpecialServices != null && context.gE.SpecialServices.Count() > 0)
            {
                var specialServices = new List<SpecialService>(context.gE.SpecialServices);
                if (specialServices.Exists(accessorial => string.Compare(accessorial.SpecialServiceName, "hazardous materials", true) == 0) == true)
                {
                    // This is the converse of HasHazmatSpecialService: a "hazardous materials"
                    // service with a null or empty hazmat list fails.
                    if (context.gE.PackageHazmatList == null || context.gE.PackageHazmatList.Count() == 0) return false;
                }
            }
            return true;
        }
        public static bool IsHazmatCountWithinLimit(qg.qZ context)
        {
            if (context == null || context.gE == null) return true;
            if (context.gE.PackageHazmatList == null) return true;
            // At most three entries pass, so a list of 3 gives true and 4 gives false; a null list
            // already passed on the line above.
            return context.gE.PackageHazmatList.Length <= 3;
        }
    }
}
