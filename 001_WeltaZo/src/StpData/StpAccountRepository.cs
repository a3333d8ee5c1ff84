using System;
using System.Data;
using System.Linq;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Management;
using Bx;
using aLe;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using aLn;
#endif
using at;
using WeltaZo.Data;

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
			var parameters = new StatementParameters();
			parameters.Add("@AccountNumber", anAccount.AccountNumber);
			parameters.Add("@SiteName", anAccount.SiteName);
			parameters.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

			using (var reader = Database.ExecuteReader(DataSources.WeltaZo, sql, parameters))
			{
				var accountProperties = new StpAccountProperties();
				// With no stored row the account gets the default credentials from aLh.WS and is
				// forced to sample-only, so callers always get a non-null result.
				if (reader.Read() == false)
				{
					var credentials = WeltaZo.Carriers.Stp.ProxyBuilder.WS(null, null);
					accountProperties.SignupEndPoint = credentials.EndPointUrl;
					accountProperties.Username = credentials.Username;
					accountProperties.Password = credentials.Password;
					accountProperties.SampleOnly = true;
					accountProperties.FromAddressMode = FromAddressMode.Default;
					return accountProperties;
				}
				var creds = WeltaZo.Carriers.Stp.ProxyBuilder.WS(reader["Username"].ToString(), reader["Password"].ToString());
				accountProperties.Username = creds.Username;
				accountProperties.Password = creds.Password;
				accountProperties.ReferenceField = reader["ReferenceField"].ToString();
				accountProperties.CostCodeField = reader["CostCodeField"].ToString();
				accountProperties.SignupEndPoint = creds.EndPointUrl;
				accountProperties.SampleOnly = Convert.ToBoolean(reader["SampleOnly"]);
				// An unreadable or empty FromAddressMode falls back to Default instead of
				// throwing.
				accountProperties.FromAddressMode = App.Shipping.Support.ShipmentHelpers.ParseEnum<FromAddressMode>(reader["FromAddressMode"].ToString(), FromAddressMode.Default);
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
			var parameters = new StatementParameters();
			parameters.Add("@DelSiteName", anAccount.SiteName);
			parameters.Add("@DelAccountNumber", anAccount.AccountNumber);
			parameters.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);
			parameters.Add("@SiteName", anAccount.SiteName);
			parameters.Add("@AccountNumber", anAccount.AccountNumber);
			parameters.Add("@Username", accountProperties.Username);
			parameters.Add("@Password", accountProperties.Password);
			parameters.Add("@ReferenceFieldTest", accountProperties.ReferenceField);
			parameters.Add("@ReferenceField", accountProperties.ReferenceField);
			parameters.Add("@SampleOnly", accountProperties.SampleOnly);
			parameters.Add("@CostCodeFieldTest", accountProperties.CostCodeField);
			parameters.Add("@CostCodeField", accountProperties.CostCodeField);
			parameters.Add("@FromAddressMode", accountProperties.FromAddressMode);

			// Serializable isolation keeps a concurrent save from slipping in between the delete
			// and the insert.
			Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
			WeltaZo.Carriers.Stp.ProxyCache.ClearAccountPropertiesCache();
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

			var parameters = new StatementParameters();
			parameters.Add("@DelSiteName", anAccount.SiteName);
			parameters.Add("@DelAccountNumber", anAccount.AccountNumber);
			parameters.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

			Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
			WeltaZo.Carriers.Stp.ProxyCache.ClearAccountPropertiesCache();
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

			var parameters = new StatementParameters();
			parameters.Add("@DateTime", DateTime.Now);
			// Order must follow the ? marks: time, amount, transaction id, site, account.
			parameters.Add("@Amount", amount);
			parameters.Add("@TransactionId", transactionId);
			parameters.Add("@Sitename", siteName);
			parameters.Add("@AccountNumber", accountNumber);

			Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters);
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

			var parameters = new StatementParameters();
			parameters.Add("@DateTime", DateTime.Now);
			parameters.Add("@IntegratorTxID", integratorTxID);
			parameters.Add("@Description", description);
			parameters.Add("@Sitename", siteName);
			parameters.Add("@AccountNumber", accountNumber);

			Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters);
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

			using (var reader = Database.ExecuteReader(DataSources.WeltaZo, sql))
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
