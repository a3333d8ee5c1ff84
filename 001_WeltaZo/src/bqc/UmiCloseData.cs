/*
 * Reads and records UMI close data in the WeltaZo database. One method fills a DataSet from the
 * package level detail stored procedure for a site, close and account. The other logs whether a
 * file transmit succeeded.
 */
using Bx;
using WeltaZo.Integration.Resources;
using System;
using System.Data;
using WeltaZo.Data;

namespace bqc
{
    internal sealed class UmiCloseData
    {
        private UmiCloseData() { }

        public static void ExtractPackageLevelDetail(DataSet ds, String siteName, int closeNumber, String accountNumber)
        {
            using (Bx.DatabaseClient dataProvider = new Bx.DatabaseClient(DataSources.WeltaZo))
            {
                StatementParameters parameters = new StatementParameters();
                parameters.Add("@siteName", siteName);
                parameters.Add("@closeNumber", closeNumber);
                parameters.Add("@accountNumber", accountNumber);
                // The running shipping software version is sent along with the close keys.
                parameters.Add("@clientSoftwareVersion", WeltaZo.Carriers.Dalsalor.Dalsalor5.DalsalorVersionInfo.ShippingSoftwareVersion);
                dataProvider.FillProcedure("pelreto_ExtractUmiPackageLevelDetail", parameters, ds);
            }
            // Marks every filled row Unchanged, so the set starts with no pending changes.
            ds.AcceptChanges();
        }

        public static void LogTransmit(String closeNumber, String accountNumber, Boolean success)
        {
            // Inserts one log row for each rstSiteAccounts row with this account number, and none
            // when no row matches; EventDesc is fixed to 'TransmitFile'.
            String sqlString = @"
                            INSERT INTO rstCarrierLog
                            (
	                            SiteAccount_ID,
	                            CloseNumber,
	                            LogDateTime,
	                            EventDesc,
	                            Status
                            )
                            select 
	                            SiteAccountId,
	                            ?,
	                            ?,
	                            'TransmitFile',
	                            ?
                            from 
	                            rstSiteAccounts 
                            where 
	                            AccountNumber = ?
                            ";
            // The parameter names do not appear in the SQL, so the order of the Add calls is what
            // pairs values with the four placeholders: close number, time, status, then account.
            StatementParameters pc = new StatementParameters();
            pc.Add("@CloseNumber", closeNumber);
            pc.Add("@DateTime", DateTime.Now);
            pc.Add("@Success", (success ? "Successful" : "Failed"));
            pc.Add("@AccountNumber", accountNumber);
            Database.ExecuteNonQuery(DataSources.WeltaZo, sqlString, pc);
        }
    }
}
