using WeltaZo.Integration.DataObjects.Shipping;
using at;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using bor;
#endif
using qg;

namespace boo
{
    /// <summary>
    /// Holds validations for PMD.
    /// </summary>
    internal sealed class PmdValidationRules
    {
        private PmdValidationRules()
        {
        }

        /// <summary>
        /// Returns true whenever data is missing, so absent shipment, service or address never
        /// blocks validation.
        /// </summary>
        public static bool IsSaturdayDeliveryAvailable(qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC == null || context.gC.RequestedService == null)
            {
                return true;
            }

            if (context.gC.ShipToAddress == null)
            {
                return true;
            }

            var serviceOptions = new App.Shipping.Support.ShipmentReferenceLookup(context.gE);

            // Availability is checked only when Saturday Delivery was requested; otherwise the
            // rule passes.
            if (serviceOptions.ContainsName("Saturday Delivery"))
            {
                var siteService = context.gC.RequestedService.Item as SiteService;
                if (siteService != null)
                {
                    // A qualifier is built only to obtain the site's lookup key for the postal
                    // code search.
                    var richCodeInfo = WeltaZo.Management.PMD.PmdRouteManager.GetRoute(new blO.PmdSpecialServiceQualifier(context.bX, siteService.SiteServiceCode).ServiceCode,
                        context.gC.ShipToAddress.PostalCode);
                    // Postal codes with no lookup entry are treated as available.
                    if (richCodeInfo != null)
                    {
                        return richCodeInfo.SaturdayDelivery;
                    }
                }
            }

            return true;
        }
    }
}
