using System;
using System.Data;
using System.Data.OleDb;

#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using Renrefen.WeltaZo.Carriers.Configurations;
using Renrefen.WeltaZo.Carriers.DalsalorLink;
#endif
using Bx;
using WeltaZo.Data;
using WeltaZo.Integration.Resources;
using Newtonsoft.Json;

namespace Renrefen.WeltaZo.Carriers.Providers
{
	/// <summary>
	/// Database access for the DALSALOR package level detail.
	/// </summary>
	internal sealed class DataSetController
	{
		private DataSetController() { }

		/// <summary>
		/// Fills the dataset with the DALSALOR package level detail of a close.
		/// </summary>
		public static void FillPackageLevelDetail(DataSet ds, String siteName, Int32 closeNumber, String accountNumber)
		{
            using (var database = new DatabaseClient(DataSources.WeltaZo))
			{
				var parameters = new StatementParameters();
				parameters.Add("@siteName", siteName);
				parameters.Add("@closeNumber", closeNumber);
				parameters.Add("@accountNumber", accountNumber);
				parameters.Add("@clientSoftwareVersion", global::WeltaZo.Carriers.Dalsalor.Dalsalor5.DalsalorVersionInfo.ShippingSoftwareVersion);

				// The stored procedure fills the tables in a fixed order, and
				// DalsalorFileProvider.Build depends on that table order.
				database.FillProcedure("pelreto_ExtractDalsalorPackageLevelDetail", parameters, ds);
			}

			// Accepting the changes makes every loaded row Unchanged, so nothing reads as pending.
			ds.AcceptChanges();
		}

		public static void RecordFileTransactionResult(string closeNumber, string accountNumber, bool success)
		{
			// OLE DB binds the ? markers by position, so the parameters must be added in the same
			// order as they appear. The row is written only if the account number matches a row in
			// rstSiteAccounts.
			const string recordFileResult = @"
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
			var parameters = new StatementParameters();
			parameters.Add("@CloseNumber", closeNumber);
			parameters.Add("@DateTime", DateTime.Now);
			parameters.Add("@Success", success ? "Successful" : "Failed");
			parameters.Add("@AccountNumber", accountNumber);

			Database.ExecuteNonQuery(DataSources.WeltaZo, recordFileResult, parameters);
		}
	}
}
