/*
 * Gets the current product code from ServiceTest and keeps it in CacheManager under one fixed key.
 * GetCode returns the cached string. GetCodeNumber turns that string into a one-bit flag. Reset
 * drops the entry, so the next lookup asks the service again.
 */
using WeltaZo.Web.Core.Engine;

namespace WeltaZo.Web.Components
{
    public sealed class CurrentProductLookup
    {
        private CurrentProductLookup()
        {
        }

        static CurrentProductLookup()
        {
        }

        /// <summary>
        /// Maps the cached product code to a single bit: PELRETO 1, SOLVETOR 2, DSC 4, DSL 8. Only all-upper
        /// or all-lower spellings match. Mixed case, null or any other code gives 0.
        /// </summary>
        public static int GetCodeNumber()
        {
            // Reading through GetCode means a cached code is reused until Reset is called.
            switch (GetCode())
            {
                case "PELRETO":
                case "pelreto":
                    return 0x01;
                case "SOLVETOR":
                case "solvetor":
                    return 0x02;
                case "DSC":
                case "dsc":
                    return 0x04;
                case "DSL":
                case "dsl":
                    return 0x08;
                default:
                    return 0;
            }
        }

        public static string GetCode()
        {
            // DoGetCode is handed over as the function that produces the value. The key object is
            // rebuilt on each call, but its name never changes.
            return CacheManager.Get(new CurrentProductLookupCacheKey(), DoGetCode);
        }

        /// <summary>
        /// The key argument is not used.
        /// </summary>
        private static string DoGetCode(CacheKey key)
        {
            return ServiceTest.GetCurrentProductCode();
        }

        public static void Reset()
        {
            // The removal uses string as the value type, to match what GetCode stores.
            CacheManager.Remove<string>(new CurrentProductLookupCacheKey());
        }
    }

    internal class CurrentProductLookupCacheKey : CacheKey
    {
        public CurrentProductLookupCacheKey()
            : base("Current.Product.Lookup")
        {
            
        }
    }
}
