/*
 * Holds one static test shipping URL, set in the static constructor; the private constructor
 * prevents instances.
 */
namespace dfx
{
    internal sealed class DhlEndpoints
    {
        public static string TestShippingUrl;

        static DhlEndpoints()
        {
            TestShippingUrl = "https://xmlpitest-ea.dhl.com/XMLShippingServlet";
        }

        private DhlEndpoints()
        {
        }
    }
}
