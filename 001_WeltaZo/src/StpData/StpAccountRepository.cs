using System;
using System.Data;
using System.Linq;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Management;
using Bx;
using aLe;
using aLn;
using at;

namespace StpData
{
	sealed class StpAccountRepository
	{
		static StpAccountRepository() { }
		StpAccountRepository() { }

		public static StpAccountProperties GetAccountProperties(Account anAccount)
		{
			// The parameters are positional, so the order of the bi calls below must match the ?
			// marks: account number, site name, carrier abbreviation.
			const string sql = @"
                        select 
	                        rstSiteAccountStp.Username,
                            rstSiteAccountStp.Password,
                            rstSiteAccountStp.ReferenceField,
                            rstSiteAccountStp.SampleOnly,
                            rstSiteAccountStp.CostCodeField,
                            rstSiteAccountStp.FromAddressMode
                        from 
	                        rstSiteAccounts 
	                        inner join rstSiteAccountStp on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                        inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                        inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";
			var parameters = new CO();
			parameters.bi("@AccountNumber", anAccount.AccountNumber);
			parameters.bi("@SiteName", anAccount.SiteName);
			parameters.bi("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

			using (var reader = BY.Cn(DataSources.WeltaZo, sql, parameters))
			{
				var accountProperties = new StpAccountProperties();
				// With no stored row the account gets the default credentials from aLh.WS and is
				// forced to sample-only, so callers always get a non-null result.
				if (reader.Read() == false)
				{
					var credentials = aLh.WS(null, null);
					accountProperties.SignupEndPoint = credentials.aLo;
					accountProperties.Username = credentials.Username;
					accountProperties.Password = credentials.Password;
					accountProperties.SampleOnly = true;
					accountProperties.FromAddressMode = FromAddressMode.Default;
					return accountProperties;
				}
				var creds = aLh.WS(reader["Username"].ToString(), reader["Password"].ToString());
				accountProperties.Username = creds.Username;
				accountProperties.Password = creds.Password;
				accountProperties.ReferenceField = reader["ReferenceField"].ToString();
				accountProperties.CostCodeField = reader["CostCodeField"].ToString();
				accountProperties.SignupEndPoint = creds.aLo;
				accountProperties.SampleOnly = Convert.ToBoolean(reader["SampleOnly"]);
				// An unreadable or empty FromAddressMode falls back to Default instead of
				// throwing.
				accountProperties.FromAddressMode = eW.fv<FromAddressMode>(reader["FromAddressMode"].ToString(), FromAddressMode.Default);
				return accountProperties;
			}
		}

		public static void SaveAccountProperties(Account anAccount)
		{
			var accountProperties = anAccount.AccountProperties.Item as StpAccountProperties;
			if (accountProperties == null)
			{
				throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.StpAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}
			// Delete then insert in one batch replaces any existing row, so saving twice leaves
			// one row, not two.
			const string sql = @"
                            delete from rstSiteAccountStp
                            from 
	                            rstSiteAccountStp
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            insert into rstSiteAccountStp(
                                SiteAccount_ID,
                                Username,
                                Password,
                                ReferenceField,
                                SampleOnly,
                                CostCodeField,
                                FromAddressMode
                            )
                            select 
                                (select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?),
                                ?,
                                ?,
                                case when len(?) = 0 then null else ? end,
                                ?,
                                case when len(?) = 0 then null else ? end,
                                ?
                            ";

			// Thirteen positional parameters in the exact order of the ? marks; the names are only
			// labels.
			var parameters = new CO();
			parameters.bi("@DelSiteName", anAccount.SiteName);
			parameters.bi("@DelAccountNumber", anAccount.AccountNumber);
			parameters.bi("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);
			parameters.bi("@SiteName", anAccount.SiteName);
			parameters.bi("@AccountNumber", anAccount.AccountNumber);
			parameters.bi("@Username", accountProperties.Username);
			parameters.bi("@Password", accountProperties.Password);
			parameters.bi("@ReferenceFieldTest", accountProperties.ReferenceField);
			parameters.bi("@ReferenceField", accountProperties.ReferenceField);
			parameters.bi("@SampleOnly", accountProperties.SampleOnly);
			parameters.bi("@CostCodeFieldTest", accountProperties.CostCodeField);
			parameters.bi("@CostCodeField", accountProperties.CostCodeField);
			parameters.bi("@FromAddressMode", accountProperties.FromAddressMode);

			// Serializable isolation keeps a concurrent save from slipping in between the delete
			// and the insert.
			BY.Ck(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
			aLd.kC();
		}

		public static void DeleteAccountProperties(Account anAccount)
		{
			const string sql = @"
                            delete from rstSiteAccountStp
                            from 
	                            rstSiteAccountStp
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";

			var parameters = new CO();
			parameters.bi("@DelSiteName", anAccount.SiteName);
			parameters.bi("@DelAccountNumber", anAccount.AccountNumber);
			parameters.bi("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

			BY.Ck(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
			aLd.kC();
		}

		/// <summary>
		/// Writes one log row for each site account that matches site name and account number; if
		/// none match, nothing is written and no error is raised.
		/// </summary>
		public static void LogPurchaseSucceeded(string siteName, string accountNumber, decimal amount, string transactionId)
		{
			const string sql = @"
                            INSERT INTO rstCarrierLog
                            (
	                            SiteAccount_ID,
	                            CloseNumber,
	                            LogDateTime,
	                            EventDesc,
                                Status,
	                            ErrorNumber,
                                ErrorDesc
                            )
                            select 
	                            SiteAccountId,
	                            null,
	                            ?,
	                            'PurchasePostage',
                                'Successful',
	                            ?,
                                ?
                            from 
                                rstSites 
	                            inner join rstSiteAccounts on SiteId = Site_Id and SiteName = ?
                            where 
	                            AccountNumber = ?
                            ";

			var parameters = new CO();
			parameters.bi("@DateTime", DateTime.Now);
			// Order must follow the ? marks: time, amount, transaction id, site, account.
			parameters.bi("@Amount", amount);
			parameters.bi("@TransactionId", transactionId);
			parameters.bi("@Sitename", siteName);
			parameters.bi("@AccountNumber", accountNumber);

			BY.Ck(DataSources.WeltaZo, sql, parameters);
		}

		public static void LogPurchaseFailed(string siteName, string accountNumber, string description, string integratorTxID)
		{
			const string sql = @"
                            INSERT INTO rstCarrierLog
                            (
	                            SiteAccount_ID,
	                            CloseNumber,
	                            LogDateTime,
	                            EventDesc,
                                Status,
                                ErrorNumber,
                                ErrorDesc
                            )
                            select 
	                            SiteAccountId,
	                            null,
	                            ?,
	                            'PurchasePostage',
                                'Failed',
                                ?,
                                ?
                            from 
                                rstSites 
	                            inner join rstSiteAccounts on SiteId = Site_Id and SiteName = ?
                            where 
	                            AccountNumber = ?
                            ";

			var parameters = new CO();
			parameters.bi("@DateTime", DateTime.Now);
			parameters.bi("@IntegratorTxID", integratorTxID);
			parameters.bi("@Description", description);
			parameters.bi("@Sitename", siteName);
			parameters.bi("@AccountNumber", accountNumber);

			BY.Ck(DataSources.WeltaZo, sql, parameters);
		}

		public static StpAccountProperties GetDefaultAccountProperties()
		{
			// Prefers the active default STP account at the 'SOLMEREN Rating' site; the Pos column
			// ranks it ahead of any other site's default account.
			const string sql = @"
                            select top 1
	                            v.SiteName,
	                            v.AccountName,
	                            v.AccountNumber
                            from 
                            (
	                            select top 1 
		                            1 as Pos,
		                            SiteName,
		                            AccountName,
		                            AccountNumber
	                            from 
		                            rstSites 
		                            inner join rstSiteAccounts on SiteId = Site_Id and SiteName = 'SOLMEREN Rating' and IsNull(rstSiteAccounts.Active,0) = 1 and IsNull(DefaultAccount,0) = 1
		                            inner join rstSiteAccountStp on SiteAccountId = SiteAccount_Id 
	                            union select top 1 
		                            2 as Pos,
		                            SiteName,
		                            AccountName,
		                            AccountNumber
	                            from 
		                            rstSites 
		                            inner join rstSiteAccounts on SiteId = Site_Id and SiteName <> 'SOLMEREN Rating' and IsNull(rstSiteAccounts.Active,0) = 1 and IsNull(DefaultAccount,0) = 1
		                            inner join rstSiteAccountStp on SiteAccountId = SiteAccount_Id 
                            ) v
                            order by Pos
                            ";

			using (var reader = BY.Cn(DataSources.WeltaZo, sql))
			{
				if (reader.Read())
				{
					return GetAccountProperties(new Account
					{
						CarrierAbbreviation = "STP",
						SiteName = reader["SiteName"].ToString(),
						AccountName = reader["AccountName"].ToString(),
						AccountNumber = reader["AccountNumber"].ToString()
					});
				}
			}

			// Null means no active default STP account exists anywhere.
			return null;
		}
	}
}
