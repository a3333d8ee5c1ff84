using System;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;

namespace WeltaZo.CarrierCoreServices
{
    /// <summary>
    /// The standard close of an account: the account's shipped and voided packages that no close
    /// holds yet (or those of a close subset) get the account's next close number, and the close
    /// gets its summary. Carriers add their own steps in Close, which follows.
    /// </summary>
    internal class ShipmentClose : ShippingServices.CloseProcessor
    {
        // The packages of the account that are open to close (shipped or voided, with no close
        // number); with a subset, only its tracking numbers.
        private const string OpenPackages = @"
                        from rstPackages p
                            inner join rstShipments sh on sh.ShipmentId = p.Shipment_Id
                            inner join rstOrders o on o.OrderId = sh.Order_ID
                            inner join rstSites s on s.SiteId = o.Site_ID and s.SiteName = ?
                            inner join rstSiteAccounts sa on sa.SiteAccountId = sh.SiteAccount_ID and sa.AccountNumber = ?
                        where p.STATUS in ('SHIP', 'VOID') and p.CloseNumber is null
                            and (? = 0 or p.TrackingNumber in (select cs.TrackingNumber from rstCloseAccountSubset cs where cs.SubsetID = ? and cs.SiteAccountID = sa.SiteAccountId))";

        private int subsetId;
        private string invoiceNumber;

        public override string CloseAccount(Account account)
        {
            return this.CloseAccountBatch(0, account);
        }

        /// <summary>
        /// An account with nothing open to close gets no close: the close number is empty.
        /// </summary>
        public override string CloseAccountBatch(int subsetId, Account account)
        {
            this.subsetId = subsetId;
            if (Convert.ToInt32(Database.ExecuteScalar(DataSources.WeltaZo, "select count(*)" + OpenPackages, this.AddAccountParameters(new StatementParameters(), account))) == 0)
            {
                return string.Empty;
            }

            var parameters = new StatementParameters();
            parameters.Add("@SiteName", account.SiteName);
            parameters.Add("@CarrierAbbreviation", account.CarrierAbbreviation);
            parameters.Add("@AccountNumber", account.AccountNumber);
            object last = Database.ExecuteScalar(DataSources.WeltaZo, "select max(cast(CloseNumber as decimal(18,0))) from rstCloseSummary where SiteName = ? and CarrierAbbreviation = ? and AccountNumber = ?", parameters);
            int closeNumber = Database.IsNull(last) ? 1 : Convert.ToInt32(last) + 1;

            this.invoiceNumber = this.GetInvoiceNumber(account);
            DateTime closeDateTime = DateTime.Now;
            try
            {
                this.ClosePackages(account, closeNumber, closeDateTime);
                this.Close(account, closeNumber, closeDateTime);
            }
            catch
            {
                this.RollbackClose(account, closeNumber, this.invoiceNumber, closeDateTime);
                throw;
            }
            return closeNumber.ToString();
        }

        /// <summary>
        /// The invoice number of the close; the standard close has none.
        /// </summary>
        protected virtual string GetInvoiceNumber(Account account)
        {
            return string.Empty;
        }

        /// <summary>
        /// The steps of a carrier that follow the close of the packages; the standard close has
        /// none.
        /// </summary>
        protected virtual void Close(Account account, int closeNumber, DateTime closeDateTime)
        {
        }

        /// <summary>
        /// Closes the open packages (shipped ones become CLOSE, voided ones keep VOID) and writes
        /// the close summary.
        /// </summary>
        private void ClosePackages(Account account, int closeNumber, DateTime closeDateTime)
        {
            var parameters = new StatementParameters();
            parameters.Add("@CloseNumber", closeNumber.ToString());
            parameters.Add("@CloseDateTime", closeDateTime);
            parameters.Add("@InvoiceNumber", this.invoiceNumber);
            this.AddAccountParameters(parameters, account);
            Database.ExecuteNonQuery(DataSources.WeltaZo, @"
                        update rstPackages set STATUS = case when STATUS = 'SHIP' then 'CLOSE' else STATUS end,
                            CloseNumber = ?, CloseDateTime = ?, InvoiceNumber = nullif(?, '')
                        where PackageID in (select PackageID from (select p.PackageID" + OpenPackages + ") x)", parameters);

            parameters = new StatementParameters();
            parameters.Add("@SiteName", account.SiteName);
            parameters.Add("@CarrierAbbreviation", account.CarrierAbbreviation);
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@CloseNumber", closeNumber.ToString());
            parameters.Add("@CloseDateTime", closeDateTime);
            parameters.Add("@InvoiceNumber", this.invoiceNumber);
            parameters.Add("@SiteNameB", account.SiteName);
            parameters.Add("@AccountNumberB", account.AccountNumber);
            parameters.Add("@CloseNumberB", closeNumber.ToString());
            Database.ExecuteNonQuery(DataSources.WeltaZo, @"
                        insert into rstCloseSummary (SiteName, CarrierAbbreviation, AccountNumber, CloseNumber, CloseDateTime, InvoiceNumber, PackageCount, LastPackageDateTime, IsTransmitted)
                        select ?, ?, ?, ?, ?, nullif(?, ''), count(*), max(p.ShipDateTime), 0
                        from rstPackages p
                            inner join rstShipments sh on sh.ShipmentId = p.Shipment_Id
                            inner join rstOrders o on o.OrderId = sh.Order_ID
                            inner join rstSites s on s.SiteId = o.Site_ID and s.SiteName = ?
                            inner join rstSiteAccounts sa on sa.SiteAccountId = sh.SiteAccount_ID and sa.AccountNumber = ?
                        where p.CloseNumber = ?", parameters);
        }

        /// <summary>
        /// A close that failed is undone: its packages are open again and its summary is gone.
        /// </summary>
        protected virtual void RollbackClose(Account account, int closeNumber, string invoiceNumber, DateTime closeDateTime)
        {
            var parameters = new StatementParameters();
            parameters.Add("@SiteName", account.SiteName);
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@CloseNumber", closeNumber.ToString());
            Database.ExecuteNonQuery(DataSources.WeltaZo, @"
                        update rstPackages set STATUS = case when STATUS = 'CLOSE' then 'SHIP' else STATUS end,
                            CloseNumber = null, CloseDateTime = null, InvoiceNumber = null
                        where PackageID in (select PackageID from (select p.PackageID
                            from rstPackages p
                                inner join rstShipments sh on sh.ShipmentId = p.Shipment_Id
                                inner join rstOrders o on o.OrderId = sh.Order_ID
                                inner join rstSites s on s.SiteId = o.Site_ID and s.SiteName = ?
                                inner join rstSiteAccounts sa on sa.SiteAccountId = sh.SiteAccount_ID and sa.AccountNumber = ?
                            where p.CloseNumber = ?) x)", parameters);

            parameters = new StatementParameters();
            parameters.Add("@SiteName", account.SiteName);
            parameters.Add("@CarrierAbbreviation", account.CarrierAbbreviation);
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@CloseNumber", closeNumber.ToString());
            Database.ExecuteNonQuery(DataSources.WeltaZo, "delete from rstCloseSummary where SiteName = ? and CarrierAbbreviation = ? and AccountNumber = ? and CloseNumber = ?", parameters);
        }

        private StatementParameters AddAccountParameters(StatementParameters parameters, Account account)
        {
            parameters.Add("@SiteName", account.SiteName);
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@SubsetTest", this.subsetId);
            parameters.Add("@SubsetId", this.subsetId);
            return parameters;
        }
    }
}
