/*
 * Produces the invoice number for a UMI close. Dock to stock accounts take the base class number.
 * Other accounts get an SCN built from two properties of the linked DALSALOR Ready account plus a
 * seven-digit sequence that is read and advanced in rstSiteAccountUMI. When a close is rolled
 * back, the sequence is stepped back before the base rollback runs.
 */
using Bx;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using System;
using System.Data;
using WeltaZo.Data;

namespace bqc
{
    internal class UmiInvoiceNumberProvider : WeltaZo.CarrierCoreServices.ShipmentClose
    {
        protected override String GetInvoiceNumber(Account account)
        {
            var accountProps = account.AccountProperties.Item as UmiAccountProperties;

            // Accounts without UmiAccountProperties attached stop here, before any database work.
            if (accountProps == null) throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.UMIAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            
            if (accountProps.TransactionMode == UmiTransactionMode.DockToStock)
            {
                return base.GetInvoiceNumber(account);
            }
            
            // The linked account is looked up at the same site by the UMI properties'
            // DalsalorReadyAccountNumber.
            DalsalorAccountProperties p = GetDalsalorAccountProperties(account.SiteName, accountProps);

            if (p == null) throw new CarrierModuleException("Unable to lookup DALSALOR Ready Account for UMI SCN");

            // The first statement returns the current sequence, or 1 when it is null, and the
            // second stores the next value, wrapping after 9999999. A stored 9999999 is returned
            // and replaced by 1. With no matching site and account row, nothing is selected or
            // updated.
            string sqlString = @"
                    select 
	                    coalesce(SCNSequence,1) as Sequence 
                    from 
	                    rstSites 
	                    inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? 
	                    inner join rstSiteAccountUMI on SiteAccountID = SiteAccount_ID and AccountNumber = ?
                    ;
                    update rstSiteAccountUMI set 
	                    SCNSequence = case when IsNull(SCNSequence,1) + 1 > 9999999 then 1 else IsNull(SCNSequence,1) + 1 end 
                    from 
	                    rstSites 
	                    inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? 
	                    inner join rstSiteAccountUMI on SiteAccountID = SiteAccount_ID and AccountNumber = ?
                    ;
                    ";
            StatementParameters pc = new StatementParameters();
            pc.Add("@siteNameA", account.SiteName);
            pc.Add("@accountNumberA", account.AccountNumber);
            pc.Add("@siteNameB", account.SiteName);
            pc.Add("@accountNumberB", account.AccountNumber);
			//If this is run at the same time as the close function, we need to make sure that we are running in serializable transaction level
			//so when the close is transmitted it would not be seen by this (and we get duplicate closes uploaded
            Object obj = Database.ExecuteScalar(DataSources.WeltaZo, sqlString, pc, IsolationLevel.Serializable);

            if (obj == null) throw new CarrierModuleException("Unable to generate sequence for UMI SCN");

            String dalsalor_miacct = ase.AseIntegrationUtilities.GetProperty(p, "miAcctNo");
            String dalsalor_mirpf = ase.AseIntegrationUtilities.GetProperty(p, "miRPF");
            // The sequence is left-padded with zeros to seven characters, so 42 becomes "0000042";
            // the wrap above keeps it within seven digits.
            string scn = string.Format("{0}{1}{2}", dalsalor_miacct, dalsalor_mirpf, obj.ToString().PadLeft(7, '0'));
            return scn;
        }
        /// <summary>
        /// Sets SCNSequence to the given value minus one, or to 1 when that would be zero or less:
        /// 42 gives 41, and 1 gives 1. The value fills both leading placeholders, then site name
        /// and account number fill the join conditions.
        /// </summary>
        protected void RollbackSequence(Account account, string invoiceNumber)
        {
            string sqlString = @"
                        update rstSiteAccountUMI set 
	                        SCNSequence = case when ? - 1 <=0 then 1 else ? -1 end 
                        from 
	                        rstSites 
	                        inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? 
	                        inner join rstSiteAccountUMI on SiteAccountID = SiteAccount_ID and AccountNumber = ?
                        ;
                        ";
            StatementParameters pc = new StatementParameters();
            pc.Add("@InvoiceNumberA", invoiceNumber);
            pc.Add("@InvoiceNumberB", invoiceNumber);
            pc.Add("@SiteName", account.SiteName);
            pc.Add("@AccountNumber", account.AccountNumber);
            Database.ExecuteNonQuery(DataSources.WeltaZo, sqlString, pc);
        }
        /// <summary>
        /// Creates the DALSALOR account company code/"MIAcctNo"/"UMI DALSALOR Ready Account number" specialized structure used with UMI SCN's
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="p"></param>
        protected DalsalorAccountProperties GetDalsalorAccountProperties(String siteName, UmiAccountProperties p)
        {
            AccountIdentifier account = new AccountIdentifier { CarrierAbbreviation = "DALSALOR", SiteAccountNumber = p.DalsalorReadyAccountNumber, SiteName = siteName };
            var siteAccount = at.dD.dK.eA(account.SiteName).GetAccount(account);

            // Returns null when the found account has no properties or they are not
            // DalsalorAccountProperties; GetInvoiceNumber turns that into a
            // CarrierModuleException.
            if (siteAccount.AccountProperties == null || siteAccount.AccountProperties.Item == null) return null;

            return siteAccount.AccountProperties.Item as DalsalorAccountProperties;
        }



        protected override void RollbackClose(Account account, Int32 closeNumber, string invoiceNumber, DateTime closeDateTime)
        {
            RollbackSequence(account, invoiceNumber);
            base.RollbackClose(account, closeNumber, invoiceNumber, closeDateTime);
        }
    }
}
