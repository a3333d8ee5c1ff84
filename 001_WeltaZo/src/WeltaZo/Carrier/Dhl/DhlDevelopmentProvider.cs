/*
 * Provider that sends the caller's credentials to the test endpoint, the one the certification
 * provider also uses.
 */
namespace WeltaZo.Carrier.Dhl
{
    internal class DhlDevelopmentProvider : DhlProvider
    {
        public DhlDevelopmentProvider(string userName, string password)
        {
            UserName = userName;
            Password = password;
            ServiceUri = "https://xmlpitest-ea.dhl.com/XMLShippingServlet";
        }
    }
}
