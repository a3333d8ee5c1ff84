/*
 * Holds the addresses of the pricing, printing, account and locator services, all under the same
 * v1_5 path.
 */
namespace LsoServiceSupport
{
    internal sealed class LsoServiceUrls
    {
        public static string PricingServiceUrl = "https://services.lso.com/partnershippingservices/v1_5/PricingService.asmx";
        public static string PrintingServiceUrl = "https://services.lso.com/partnershippingservices/v1_5/PrintingService.asmx";
        public static string AccountServiceUrl = "https://services.lso.com/partnershippingservices/v1_5/AccountService.asmx";
        public static string LocatorServiceUrl = "https://services.lso.com/partnershippingservices/v1_5/LocatorService.asmx";

        /// <summary>
        /// The private constructor stops instances from being created. The fields are static and
        /// not readonly, so code can reassign them.
        /// </summary>
        private LsoServiceUrls()
        {
        }
    }
}
