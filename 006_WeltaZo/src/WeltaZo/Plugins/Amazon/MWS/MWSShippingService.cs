/*
 * Holds one mapping between an Amazon shipping service and a site service code.
 */
namespace WeltaZo.Plugins.Amazon.MWS
{
    public class MWSShippingService
    {
        public string ShippingServiceId { get; set; }
        public string ShippingServiceName { get; set; }
        public string SiteServiceCode { get; set; }
        public bool Enabled { get; set; }
    }
}
