using System;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources.Logging;

namespace App.Shipping.Support
{
    internal class AccountEventLogger
    {
        protected readonly CarrierAccountIdentifier carrierAccount;

        /// <summary>
        /// Maps AccountName to SiteAccountName and AccountNumber to SiteAccountNumber.
        /// </summary>
        public AccountEventLogger(Account account) : this(new CarrierAccountIdentifier() {SiteName = account.SiteName, CarrierAbbreviation = account.CarrierAbbreviation, SiteAccountName = account.AccountName, SiteAccountNumber = account.AccountNumber}) { }

        public AccountEventLogger(CarrierAccountIdentifier identifier)
        {
            this.carrierAccount = identifier;
        }

        public virtual void LogResult(string description, bool success)
        {
            // true is written as "Successful", false as "Failed".
            this.LogMessage(description, success ? "Successful" : "Failed");
        }

        public virtual void LogMessage(string description, string message)
        {
            try
            {
                // SiteAccountName is not passed on; entries carry the site, carrier and account
                // number only.
                rN.CarriersConfigurationServices.CarrierConfigurationLogEvent(this.carrierAccount.SiteName, this.carrierAccount.CarrierAbbreviation, this.carrierAccount.SiteAccountNumber, description, message);
            }
            catch (Exception ex)
            {
                // Swallow
                SimpleLogging logger = new SimpleLogging();
                // A failure to write the entry is logged here and not passed to the caller.
                logger.Log(ex);
            }
        }
    }
}
