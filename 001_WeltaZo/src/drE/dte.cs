using WeltaZo.Carriers.Cal.OntracService.Api.Rate;
using WeltaZo.Integration.DataObjects.Management;

namespace drE
{
    /// <summary>
    /// Carrier account mode helpers
    /// </summary>
    internal class dte
    {
        #region External Account

        /// <summary>
        /// Gets a value indicating whether this instance is external account.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <returns>
        ///   <c>true</c> if this instance is external account; otherwise, <c>false</c>.
        /// </returns>
        public static bool dtf(Account account)
        {
            // CAL properties stored on the account come first; otherwise the properties from
            // drD.Vf are used.
            if (account.AccountProperties != null)
            {
                CalAccountProperties calProps = account.AccountProperties.Item as CalAccountProperties;
                if (calProps != null) return dtf(calProps);
            }
            return dtf(drD.Vf(account));
        }

        /// <summary>
        /// Gets a value indicating whether this instance is external account.
        /// </summary>
        /// <param name="props">The props.</param>
        /// <returns>
        ///   <c>true</c> if this instance is external account; otherwise, <c>false</c>.
        /// </returns>
        public static bool dtf(CalAccountProperties props)
        {
            // Missing properties count as a non-external account.
            if (props == null) return false;
            return props.AccountMode == CalAccountMode.External;
        }

        /// <summary>
        /// Gets a value indicating whether [is external account].
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="siteAccountName">Name of the site account.</param>
        /// <param name="siteAccountNumber">The site account number.</param>
        /// <returns>
        ///   <c>true</c> if [is external account] [the specified site name]; otherwise, <c>false</c>.
        /// </returns>
        public static bool dtf(string siteName, string siteAccountName, string siteAccountNumber)
        {
            // An account that cannot be found counts as non-external, so fees are charged.
            CalAccountProperties props = GetAccountProperties(siteName, siteAccountName, siteAccountNumber);
            if (props == null) return false;
            return props.AccountMode == CalAccountMode.External;
        }

        /// <summary>
        /// Gets the acct props.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="siteAccountName">Name of the site account.</param>
        /// <param name="siteAccountNumber">The site account number.</param>
        private static CalAccountProperties GetAccountProperties(string siteName, string siteAccountName, string siteAccountNumber)
        {
            // With no account name and no account number, the site's CAL account from mg is used;
            // otherwise the account is looked up by its full identifier.
            WeltaZo.Integration.Managers.Site service = at.dD.dK.eA(siteName);
            if (string.IsNullOrEmpty(siteAccountNumber) && string.IsNullOrEmpty(siteAccountName))
            {
                Account acct = service.GetDefaultSiteAccount("CAL");
                if (acct == null) return null;
                // Properties that are not CalAccountProperties give null here; a null
                // AccountProperties is not checked on this path.
                return acct.AccountProperties.Item as CalAccountProperties;
            }

            var accountIdentifier = new WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier()
            {
                CarrierAbbreviation = "CAL",
                SiteAccountName = siteAccountName,
                SiteAccountNumber = siteAccountNumber,
                SiteName = siteName
            };
            Account a = service.GetAccount(accountIdentifier);
            if (a == null) return null;
            return a.AccountProperties.Item as CalAccountProperties;
        }

        #endregion

    }
}
