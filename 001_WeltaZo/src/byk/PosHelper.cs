using WeltaZo.Core;

using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Management;
using NE;

#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using at.dD;
#endif
using qg;
using Shipment = WeltaZo.Core.Shipment;
using AccountIdentifier = WeltaZo.Integration.DataObjects.Rating.AccountIdentifier;

namespace byk
{
    /// <summary>
    /// Static helpers only; no instances are created.
    /// </summary>
    internal sealed class PosHelper
    {
        static PosHelper() {}
        private PosHelper() {}

        public static bool UsesAccountTrackingNumbers(Shipment shipment)
        {
            PosAccountProperties accountProperties = GetPosAccountProperties(shipment);

            // Missing properties count as not using account tracking numbers.
            if (accountProperties != null && accountProperties.TrackingNumberMode == UspsTrackingNumberMode.FetchFromAccount)
            {
                return true;
            }

            return false;
        }

        public static bool UsesAccountTrackingNumbers(Account account)
        {
            PosAccountProperties accountProperties = GetPosAccountProperties(account);

            if (accountProperties != null && accountProperties.TrackingNumberMode == UspsTrackingNumberMode.FetchFromAccount)
            {
                return true;
            }

            return false;
        }

        public static bool UsesApi2Configuration(Account account)
        {
            PosAccountProperties accountProperties = GetPosAccountProperties(account);

            // Missing properties count as not using Api2.
            if (accountProperties != null && accountProperties.ConfigurationMode == UspsConfigurationMode.Api2)
            {
                return true;
            }

            return false;
        }

        public static bool UsesApi2Configuration(AccountIdentifier accountIdentifier)
        {
            PosAccountProperties accountProperties = GetPosAccountProperties(accountIdentifier);

            if (accountProperties != null && accountProperties.ConfigurationMode == UspsConfigurationMode.Api2)
            {
                return true;
            }

            return false;
        }

        public static bool UsesApi2Configuration(Shipment shipment)
        {
            PosAccountProperties accountProperties = GetPosAccountProperties(shipment);

            if (accountProperties != null && accountProperties.ConfigurationMode == UspsConfigurationMode.Api2)
            {
                return true;
            }

            return false;
        }

        public static bool UsesApi2Configuration(string sitename, string carrierAbbreviation, string siteAccountName, string siteAccountNumber)
        {
            PosAccountProperties accountProperties = GetPosAccountProperties(sitename, carrierAbbreviation, siteAccountName, siteAccountNumber);

            if (accountProperties != null && accountProperties.ConfigurationMode == UspsConfigurationMode.Api2)
            {
                return true;
            }

            return false;
        }

        public static PosAccountProperties GetPosAccountProperties(Shipment shipment)
        {
            // Looks the account up through its site. When the account has no properties,
            // bJH.YS.bJI supplies them.
            Account account = at.dD.dK.eA(shipment.SiteName).GetAccount(shipment.ShipmentInfo.SiteAccount);
            if (account.AccountProperties == null || account.AccountProperties.Item == null)
                return bJH.YS.bJI(account);

            // "as" yields null when the properties are of another type, and the callers above then
            // return false.
            return account.AccountProperties.Item as PosAccountProperties;
        }

        public static PosAccountProperties GetPosAccountProperties(Account account)
        {
            // Properties already attached to the account are used without a lookup.
            if (account.AccountProperties != null && account.AccountProperties.Item != null)
            {
                return account.AccountProperties.Item as PosAccountProperties;
            }

            Account cachedAccount = at.dD.dK.eA(account.SiteName).GetAccount(account);
            if (cachedAccount.AccountProperties == null || cachedAccount.AccountProperties.Item == null)
                return bJH.YS.bJI(account);

            return cachedAccount.AccountProperties.Item as PosAccountProperties;
        }

        public static PosAccountProperties GetPosAccountProperties(string sitename, string carrierAbbreviation, string siteAccountName, string siteAccountNumber)
        {
            return GetPosAccountProperties(at.dD.dK.eA(sitename).GetAccountByIdentifier(carrierAbbreviation, siteAccountName, siteAccountNumber));
        }

        public static PosAccountProperties GetPosAccountProperties(AccountIdentifier accountIdentifier)
        {
            return GetPosAccountProperties(at.dD.dK.eA(accountIdentifier.SiteName).GetAccountByIdentifier(accountIdentifier.CarrierAbbreviation, accountIdentifier.SiteAccountName, accountIdentifier.SiteAccountNumber));
        }

        public static PosAccountProperties GetPosAccountProperties(qZ context)
        {
            // A null context, or one without shipment data or a site account, gives null.
            if( context != null && context.gC != null && context.gC.SiteAccount != null )
            {
                Account account = at.dD.dK.eA(context.gC.ShipmentIdentifier.SiteName).GetAccount(context.gC.SiteAccount);
                if (account.AccountProperties == null || account.AccountProperties.Item == null)
                    return bJH.YS.bJI(account);

                return account.AccountProperties.Item as PosAccountProperties;
            }

            return null;
        }
    }
}
