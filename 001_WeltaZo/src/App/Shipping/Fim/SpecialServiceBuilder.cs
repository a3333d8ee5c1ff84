using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Shipping;

namespace App.Shipping.Fim
{
    /// <summary>
    /// The special services every FIM package carries (its air waybill), as the site's FIM service
    /// offers them.
    /// </summary>
    internal class SpecialServiceBuilder
    {
        private readonly string siteName;
        private readonly string siteServiceCode;

        public SpecialServiceBuilder(string siteName, string siteServiceCode)
        {
            this.siteName = siteName;
            this.siteServiceCode = siteServiceCode;
        }

        public List<SpecialService> Build(WeltaZo.Core.Shipment shipment, Package package)
        {
            var specialServices = new List<SpecialService>();
            var service = new at.ShippingService(siteName, "FIM", siteServiceCode);
            foreach (string name in new[] { RequiredAccessorialNames.AWB })
            {
                SpecialService specialService = service.GetSpecialServiceByName(name);
                if (specialService != null)
                {
                    specialServices.Add(specialService);
                }
            }
            return specialServices;
        }

        public static class RequiredAccessorialNames
        {
            public const string AWB = "AWB";
        }
    }
}
