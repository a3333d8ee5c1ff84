using System;
using System.Linq;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carrier.Dhl
{
    internal sealed class DhlProviderFactory
    {
        #region constructors
        private DhlProviderFactory()
        {
        }
        #endregion

        #region get implementation
        /// <summary>
        /// Gets the provider implementation. Defaults to production when not specified.
        /// </summary>
        public static DhlProvider GetProvider()
        {
            return GetProvider(null, null, DhlTransactionMode.Production);
        }
        /// <summary>
        /// Gets the provider implementation for a specified user name, password and mode.
        /// </summary>
        public static DhlProvider GetProvider(string userName, string password, DhlTransactionMode mode)
        {
            // An enabled DHL certification entry overrides the requested mode and the caller's
            // credentials.
            if (IsCertificationEnabled())
            {
                return (new DhlCertificationProvider());
            }

            // Every mode other than Development falls through to production.
            if (mode == DhlTransactionMode.Development)
            {
                return (new DhlDevelopmentProvider(userName, password));
            }
            return (new DhlProductionProvider(userName, password));
        }
        /// <summary>
        /// Determines whether certification is enabled for DHL
        /// </summary>
        private static bool IsCertificationEnabled()
        {
            // Matches the DHL entry by abbreviation, ignoring case; with no entry, certification
            // counts as disabled.
            CertificationInfo info = WeltaZoConfig.GetCertificationInfo().ToList().FirstOrDefault(c => c.Abbreviation.Equals("DHL", StringComparison.CurrentCultureIgnoreCase));
            if (info != null && info.Enabled)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
