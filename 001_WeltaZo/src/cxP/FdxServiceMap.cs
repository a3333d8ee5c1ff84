    /*
     * Maps a carrier service code to its FwsServiceMapping through the shared cache accessor,
     * passing LoadService as the loader for a key built from the code. The loader searches the
     * catalog's default options and throws on an unknown key type or code.
     */
    using System;
    using System.Linq;

    namespace cxP
    {
        internal sealed partial class FdxServiceMap
        {
            private FdxServiceMap()
            {
            }
            public static FwsServiceMapping Lookup(string carrierServiceCode)
            {
                return App.Shipping.Support.CacheAccessor.GetOrLoad<FwsServiceMapping>(new FwsServiceMapKey(carrierServiceCode), new App.Shipping.Support.CacheAccessor.Load<FwsServiceMapping>(FdxServiceMap.LoadService));
            }
            private static FwsServiceMapping LoadService(App.Shipping.Support.CacheKey key)
            {
                // Only a FwsServiceMapKey key carries a service code; any other key type is rejected.
                FwsServiceMapKey p = key as FwsServiceMapKey;
                if (p == null)
                    throw new Exception("Invalid cache key for FDX service map");
                // Case-insensitive; the first matching default option wins.
                FwsServiceMapping b = FedExServiceCatalog.ServiceOptions.CreateDefaultOptions().FirstOrDefault<FwsServiceMapping>(x => string.Compare(x.CarrierServiceCode, p.CarrierServiceCode, true) == 0);
                // Unknown codes raise an error rather than returning null.
                if (b == null)
                    throw new Exception("Invalid FDX ServiceCode");
                return b;
            }
        }
        
    }
