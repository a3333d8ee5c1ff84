    using System;
    using System.Linq;

    namespace cxP
    {
        internal sealed partial class FdxServiceMap
        {
            private FdxServiceMap()
            {
            }
            public static cpM Lookup(string carrierServiceCode)
            {
                return App.Shipping.Support.CacheAccessor.GetOrLoad<cpM>(new cqz(carrierServiceCode), new Fz.br.Load<cpM>(FdxServiceMap.LoadService));
            }
            private static cpM LoadService(App.Shipping.Support.CacheKey key)
            {
                // Only a cqz key carries a service code; any other key type is rejected.
                cqz p = key as cqz;
                if (p == null)
                    throw new Exception("Invalid cache key for FDX service map");
                // Service codes match case-insensitively, so a code differing from the list entry
                // only in letter case still resolves.
                cpM b = cpL().FirstOrDefault<cpM>(x => string.Compare(x.aDi, p.aDi, true) == 0);
                // An unknown code throws instead of returning null, so callers never receive a
                // missing service.
                if (b == null)
                    throw new Exception("Invalid FDX ServiceCode");
                return b;
            }
        }
        
    }
