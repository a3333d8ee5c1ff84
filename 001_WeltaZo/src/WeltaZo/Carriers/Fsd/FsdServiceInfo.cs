/*
 * Service details for this carrier, created from a site name and service code, with the carrier
 * fixed as "FSD" in the base constructor.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Carriers.Fsd
{
    internal class FsdServiceInfo : at.ShippingService
    {
        public FsdServiceInfo(string siteName, string siteServiceCode)
            : base(siteName, "FSD", siteServiceCode) 
        { }
    }
}
