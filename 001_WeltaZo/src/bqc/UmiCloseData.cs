using Bx;
using WeltaZo.Integration.Resources;
using System;
using System.Data;

namespace bqc
{
    internal sealed class UmiCloseData
    {
        private UmiCloseData() { }

        /// <summary>
        /// Fills ds using the stored procedure, then calls AcceptChanges so the loaded rows are not
        /// marked as added.
        /// </summary>
        public static void ExtractPackageLevelDetail(DataSet ds, String siteName, int closeNumber, String accountNumber)
        {
            using (DI dataProvider = new DI(DataSources.WeltaZo))
            {
                CO parameters = new CO();
                parameters.bi("@siteName", siteName);
                parameters.bi("@closeNumber", closeNumber);
                parameters.bi("@accountNumber", accountNumber);
                parameters.bi("@clientSoftwareVersion", WeltaZo.Carriers.Umi.UmiDalsalorReadyConstants.ShippingSoftwareVersion);
                dataProvider.DN("pelreto_ExtractUmiPackageLevelDetail", parameters, ds);
            }
            ds.AcceptChanges();
        }

        /// <summary>
        /// Adds one 'TransmitFile' log row for each site account with this account number. If no
        /// account matches, nothing is inserted and no error is raised.
        /// </summary>
        public static void LogTransmit(String closeNumber, String accountNumber, Boolean success)
        {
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
            // The SQL uses positional ? markers, so these parameters must be added in the same
            // order as the markers; their names are not used to match them.
            CO pc = new CO();
            pc.bi("@CloseNumber", closeNumber);
            // Uses local time, not UTC.
            pc.bi("@DateTime", DateTime.Now);
            pc.bi("@Success", (success ? "Successful" : "Failed"));
            pc.bi("@AccountNumber", accountNumber);
            BY.Ck(DataSources.WeltaZo, sqlString, pc);
        }
    }
}
