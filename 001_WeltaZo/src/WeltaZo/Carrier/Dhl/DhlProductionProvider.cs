/*
 * Provider that sends the caller's credentials to the live endpoint; the header values come from
 * the base constructor.
 */
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carrier.Dhl
{
    internal class DhlProductionProvider : DhlProvider
    {
        public DhlProductionProvider(string userName, string password)
        {
            UserName = userName;
            Password = password;
			ServiceUri = "https://xmlpi-ea.dhl.com/XMLShippingServlet";
        }
    }
}
