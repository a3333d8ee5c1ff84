/*
 * Chooses which GSO carrier web service object handles an account. CreateHandler asks
 * MockConnector whether the GSO certification entry is set to mock mode, and returns the fake
 * service if it is or the real service if not.
 */
using WeltaZo.Integration.DataObjects;
using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;

namespace GsoAccounts
{
    internal sealed class AccountHandlerFactory
    {
        static AccountHandlerFactory() { }
        private AccountHandlerFactory() { }
        /// <summary>
        /// Both service types receive the same account, and the mock check runs again on every
        /// call.
        /// </summary>
        public static RuntimeMapper.Resources.CarrierSourceCode.GSO.IGSOCarrierWebService CreateHandler(Account account)
        {
            if (MockConnector())
            {
                return new RuntimeMapper.Resources.CarrierSourceCode.GSO.CustomFakeGSOCarrierWebService(account);
            }
            else
            {
                return new RuntimeMapper.Resources.CarrierSourceCode.GSO.CustomGSOCarrierWebService(account);
            }
        }

        /// <summary>
        /// Determines is the MIRETO connector is set to Mock mode
        /// </summary>
        /// <returns>True if mock interface enabled</returns>
        private static bool MockConnector()
        {
            // SingleOrDefault gives null when no entry has the abbreviation GSO in any case, and
            // throws if more than one entry does.
            var config = WeltaZoConfig.GetCertificationInfo().SingleOrDefault(c => c.Abbreviation.Equals("GSO", StringComparison.CurrentCultureIgnoreCase));
            // Mock mode needs an enabled entry whose Data is "Mock" in any case, so "mock" counts;
            // a disabled entry or empty Data gives the real service.
            return config != null && config.Enabled && !string.IsNullOrEmpty(config.Data) && config.Data.Equals("Mock", StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
