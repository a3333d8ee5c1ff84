using System;
using System.Data;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using Database;
using DhlDefaults;
using Utilities;
#endif
using WeltaZo.Data;
using WeltaZo.Carrier.Dhl;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace DhlIntegration
{
	/// <summary>
	/// Provides functionality to maintain DHL accounts.
	/// </summary>
	internal sealed class DhlAccountManager
	{
		/// <summary>
		/// Gets a DHL account.
		/// </summary>
		/// <param name="anAccount">The account information.</param>
		/// <returns>The DHL account information.</returns>
		public static DhlAccountProperties GetAccount(Account anAccount)
		{
			// The placeholders are positional, so the parameters below must be added in the order
			// AccountNumber, SiteName, CarrierAbbreviation to match the join conditions; their
			// names are not used for binding.
			string sql = @"
                        select 
	                        rstSiteAccountDhl.ShipperAccountNumber,
                            rstSiteAccountDhl.UserName,
                            rstSiteAccountDhl.Password,
                            rstSiteAccountDhl.LabelMode,
                            rstSiteAccountDhl.TransactionMode,
                            rstSiteAccountDhl.ShipmentRef1,
                            rstSiteAccountDhl.ShipmentRef1Field,
                            rstSiteAccountDhl.ShipmentRef2,
                            rstSiteAccountDhl.ShipmentRef2Field,
                            rstSiteAccountDhl.ShipmentRef3,
                            rstSiteAccountDhl.ShipmentRef3Field,
                            rstSiteAccountDhl.LabelRef1,
                            rstSiteAccountDhl.LabelRef1Field,
                            rstSiteAccountDhl.AccountType,
                            rstSiteAccountDHL.ecsPickupNumber,
                            rstSiteAccountDHL.ecsDistributionCenter,
                            rstSiteAccountDHL.ecsBillingReference1,
                            rstSiteAccountDHL.ecsBillingReference2,
                            rstSiteAccountDHL.ecsOrderSource,
                            rstSiteAccountDHL.ecsMerchantId,
                            rstSiteAccountDHL.ecsCustomLabelText1,
                            rstSiteAccountDHL.ecsCustomLabelText2,
                            rstSiteAccountDHL.ecsPackageDescription,
                            rstSiteAccountDHL.ecsPackageReference,
                            rstSiteAccountDHL.ecsPackageId,
                            rstSiteAccountDHL.ecsDefaultServiceEndorsement
                        from 
	                        rstSiteAccounts 
	                        inner join rstSiteAccountDhl on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                        inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                        inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

			// Reordering these Add calls silently swaps values between the join conditions,
			// because binding follows position in the SQL text.
			StatementParameters parameters = new StatementParameters();
			parameters.Add("@AccountNumber", anAccount.AccountNumber);
			parameters.Add("@SiteName", anAccount.SiteName);
			parameters.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

			using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, sql, parameters))
			{
				DhlAccountProperties properties = new DhlAccountProperties();

				// When no row matches, defaults are returned instead of failing, so callers never
				// receive null from this method.
				if (!reader.Read())
				{
					// Credentials come from the production defaults, yet the returned mode is
					// forced to Test below; ShipperAccountNumber and the reference fields stay at
					// their property defaults.
					DhlProvider defaults = DhlProviderFactory.GetProvider(null, null, DhlTransactionMode.Production);

					properties.UserName = defaults.UserName;
					properties.Password = defaults.Password;
					properties.TransactionMode = DhlTransactionMode.Test;
					properties.AccountType = DhlAccountType.Express;

					return properties;
				}

				properties.ShipperAccountNumber = reader["ShipperAccountNumber"].ToString();
				properties.UserName = reader["UserName"].ToString();
				properties.Password = reader["Password"].ToString();
				// The comparison ignores case, so "pdf" and "PDF" both turn on PDF labels; any
				// other stored value, including null, gives false.
				properties.AlwaysPdfLabels = string.Compare("PDF", reader["LabelMode"].ToString(), true) == 0;
				// An unrecognised or empty TransactionMode value falls back to Production.
				properties.TransactionMode = App.Shipping.Support.ShipmentHelpers.ParseEnum(reader["TransactionMode"].ToString(), DhlTransactionMode.Production);
                properties.Reference1Code = reader["ShipmentRef1"].ToString();
				properties.Reference1Field = reader["ShipmentRef1Field"].ToString();
				properties.Reference2Code = reader["ShipmentRef2"].ToString();
				properties.Reference2Field = reader["ShipmentRef2Field"].ToString();
				properties.Reference3Code = reader["ShipmentRef3"].ToString();
				properties.Reference3Field = reader["ShipmentRef3Field"].ToString();
				properties.LabelReferenceCode = reader["LabelRef1"].ToString();
				properties.LabelReferenceField = reader["LabelRef1Field"].ToString();
				// An unrecognised or empty AccountType value falls back to Express.
				properties.AccountType = App.Shipping.Support.ShipmentHelpers.ParseEnum(reader["AccountType"].ToString(), DhlAccountType.Express);
				properties.EcsPickupNumber = reader["ecsPickupNumber"].ToString();
				properties.EcsDistributionCenter = reader["ecsDistributionCenter"].ToString();
				properties.EcsBillingReference1 = reader["ecsBillingReference1"].ToString();
				properties.EcsBillingReference2 = reader["ecsBillingReference2"].ToString();
				properties.EcsOrderSource = reader["ecsOrderSource"].ToString();
				properties.EcsMerchantId = reader["ecsMerchantId"].ToString();
				properties.EcsCustomLabelText1 = reader["ecsCustomLabelText1"].ToString();
				properties.EcsCustomLabelText2 = reader["ecsCustomLabelText2"].ToString();
				properties.EcsPackageDescription = reader["ecsPackageDescription"].ToString();
				properties.EcsPackageReference = reader["ecsPackageReference"].ToString();
				properties.EcsPackageId = reader["ecsPackageId"].ToString();
				properties.EcsDefaultServiceEndorsement = reader["ecsDefaultServiceEndorsement"].ToString();

				return properties;
			}
		}

		/// <summary>
		/// Saves a DHL account.
		/// </summary>
		/// <param name="anAccount">The account information.</param>		
		public static void SaveAccount(Account anAccount)
		{
			// The type is checked before any database work, so a missing or wrong property object
			// fails before lookups run.
			if (!(anAccount.AccountProperties.Item is DhlAccountProperties))
			{
				throw new ManagementException(
					MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.DhlAccountProperties"),
					MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}

			// This throws when the site has no account with this number, so saving requires the
			// site account row to exist already.
			int siteAccountId = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
			bool exists = AccountExists(anAccount.SiteName, anAccount.AccountNumber);

			// Interning makes every equal account number share one lock object within this
			// process, serialising saves for the same number; the existence check above runs
			// before the lock is taken.
			lock (string.Intern(anAccount.AccountNumber))
			{
				// An existing DHL row is updated in place; otherwise a new row is inserted for the
				// same site account id.
				if (exists)
				{
					UpdateAccount(siteAccountId, anAccount);
					return;
				}

				InsertAccount(siteAccountId, anAccount);
			}
		}

		/// <summary>
		/// Updates an existing account.
		/// </summary>
		/// <param name="siteAccountId">The id of the site account.</param>
		/// <param name="anAccount">The account information.</param>
		private static void UpdateAccount(int siteAccountId, Account anAccount)
		{
			DhlAccountProperties properties = anAccount.AccountProperties.Item as DhlAccountProperties;
			if (properties == null)
			{
				throw new ManagementException(
					MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.DhlAccountProperties"),
					MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}

			// The order of placeholders here must match the order of the Add calls below, ending
			// with the site account id for the where clause.
			string sql = @"update rstSiteAccountDhl set 
                                ShipperAccountNumber = ?,
                                UserName = ?,
                                Password = ?,
                                LabelMode = ?,
                                TransactionMode = ?,
                                ShipmentRef1 = ?,
                                ShipmentRef1Field = ?,
                                ShipmentRef2 = ?,
                                ShipmentRef2Field = ?,
                                ShipmentRef3 = ?,
                                ShipmentRef3Field = ?,
                                LabelRef1 = ?,
                                LabelRef1Field = ?,
                                AccountType = ?,
                                ecsPickupNumber =  ?,
                                ecsDistributionCenter =  ?,
                                ecsBillingReference1 =  ?,
                                ecsBillingReference2 =  ?,
                                ecsOrderSource =  ?,
                                ecsMerchantId =  ?,
                                ecsCustomLabelText1 =  ?,
                                ecsCustomLabelText2 =  ?,
                                ecsPackageDescription =  ?,
                                ecsPackageReference  =  ?,
                                ecsPackageId =  ?,
                                ecsDefaultServiceEndorsement =  ?
                             Where
                                SiteAccount_id = ?
                            ";

			// Binding is positional, so the mixed "@" and unprefixed names have no effect on which
			// column receives which value.
			StatementParameters parameters = new StatementParameters();
			parameters.Add("@ShipperAccountNumber", properties.ShipperAccountNumber);
			parameters.Add("@UserName", properties.UserName);
			parameters.Add("@Password", properties.Password);
			// Only "PDF" and "ANY" are written; GetAccount reads anything other than "PDF" as
			// false, so the round trip keeps the flag.
			parameters.Add("@LabelMode", properties.AlwaysPdfLabels == true ? "PDF" : "ANY");
			parameters.Add("@TransactionMode", properties.TransactionMode);
			parameters.Add("@ShipmentRef1", properties.Reference1Code);
			parameters.Add("@ShipmentRef1Field", properties.Reference1Field);
			parameters.Add("@ShipmentRef2", properties.Reference2Code);
			parameters.Add("@ShipmentRef2Field", properties.Reference2Field);
			parameters.Add("@ShipmentRef3", properties.Reference3Code);
			parameters.Add("@ShipmentRef3Field", properties.Reference3Field);
			parameters.Add("@LabelRef1", properties.LabelReferenceCode);
			parameters.Add("@LabelRef1Field", properties.LabelReferenceField);
			parameters.Add("@AccountType", properties.AccountType);
			parameters.Add("ecsPickupNumber", properties.EcsPickupNumber);
			parameters.Add("ecsDistributionCenter", properties.EcsDistributionCenter);
			parameters.Add("ecsBillingReference1", properties.EcsBillingReference1);
			parameters.Add("ecsBillingReference2", properties.EcsBillingReference2);
			parameters.Add("ecsOrderSource", properties.EcsOrderSource);
			parameters.Add("ecsMerchantId", properties.EcsMerchantId);
			parameters.Add("ecsCustomLabelText1", properties.EcsCustomLabelText1);
			parameters.Add("ecsCustomLabelText2", properties.EcsCustomLabelText2);
			parameters.Add("ecsPackageDescription", properties.EcsPackageDescription);
			parameters.Add("ecsPackageReference ", properties.EcsPackageReference);
			parameters.Add("ecsPackageId", properties.EcsPackageId);
			parameters.Add("ecsDefaultServiceEndorsement", properties.EcsDefaultServiceEndorsement);
			parameters.Add("@SiteAccountID", siteAccountId);

			// The write runs in a serializable transaction.
			Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, System.Data.IsolationLevel.Serializable);
		}

		/// <summary>
		/// Inserts a new account.
		/// </summary>
		/// <param name="siteAccountId">The id of the site account.</param>
		/// <param name="anAccount">The account information.</param>
		private static void InsertAccount(int siteAccountId, Account anAccount)
		{
			DhlAccountProperties properties = anAccount.AccountProperties.Item as DhlAccountProperties;
			if (properties == null)
			{
				throw new ManagementException(
					MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.DhlAccountProperties"),
					MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}

			// The site account id is the first column, so its parameter is added first below; the
			// remaining order mirrors the update.
			string sql = @"insert into rstSiteAccountDhl
                            (
                                SiteAccount_ID,
                                ShipperAccountNumber,
                                UserName,
                                Password,
                                LabelMode,
                                TransactionMode,
                                ShipmentRef1,
                                ShipmentRef1Field,
                                ShipmentRef2,
                                ShipmentRef2Field,
                                ShipmentRef3,
                                ShipmentRef3Field,
                                LabelRef1,
                                LabelRef1Field,
                                AccountType,
                                ecsPickupNumber,
                                ecsDistributionCenter,
                                ecsBillingReference1,
                                ecsBillingReference2,
                                ecsOrderSource,
                                ecsMerchantId,
                                ecsCustomLabelText1,
                                ecsCustomLabelText2,
                                ecsPackageDescription,
                                ecsPackageReference,
                                ecsPackageId,
                                ecsDefaultServiceEndorsement
                            )
                            values
                            (
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?
                            )
                            ";

			// The 27 Add calls must stay in the same order as the 27 columns listed in the insert.
			StatementParameters parameters = new StatementParameters();
			parameters.Add("@SiteAccountID", siteAccountId);
			parameters.Add("@ShipperAccountNumber", properties.ShipperAccountNumber);
			parameters.Add("@UserName", properties.UserName);
			parameters.Add("@Password", properties.Password);
			parameters.Add("@LabelMode", properties.AlwaysPdfLabels == true ? "PDF" : "ANY");
			parameters.Add("@TransactionMode", properties.TransactionMode);
			parameters.Add("@ShipmentRef1", properties.Reference1Code);
			parameters.Add("@ShipmentRef1Field", properties.Reference1Field);
			parameters.Add("@ShipmentRef2", properties.Reference2Code);
			parameters.Add("@ShipmentRef2Field", properties.Reference2Field);
			parameters.Add("@ShipmentRef3", properties.Reference3Code);
			parameters.Add("@ShipmentRef3Field", properties.Reference3Field);
			parameters.Add("@LabelRef1", properties.LabelReferenceCode);
			parameters.Add("@LabelRef1Field", properties.LabelReferenceField);
			parameters.Add("@AccountType", properties.AccountType);
			parameters.Add("ecsPickupNumber", properties.EcsPickupNumber);
			parameters.Add("ecsDistributionCenter", properties.EcsDistributionCenter);
			parameters.Add("ecsBillingReference1", properties.EcsBillingReference1);
			parameters.Add("ecsBillingReference2", properties.EcsBillingReference2);
			parameters.Add("ecsOrderSource", properties.EcsOrderSource);
			parameters.Add("ecsMerchantId", properties.EcsMerchantId);
			parameters.Add("ecsCustomLabelText1", properties.EcsCustomLabelText1);
			parameters.Add("ecsCustomLabelText2", properties.EcsCustomLabelText2);
			parameters.Add("ecsPackageDescription", properties.EcsPackageDescription);
			parameters.Add("ecsPackageReference ", properties.EcsPackageReference);
			parameters.Add("ecsPackageId", properties.EcsPackageId);
			parameters.Add("ecsDefaultServiceEndorsement", properties.EcsDefaultServiceEndorsement);

			Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, System.Data.IsolationLevel.Serializable);
		}

		/// <summary>
		/// Deletes a DHL account.
		/// </summary>
		/// <param name="anAccount">The account information.</param>
		public static void DeleteAccount(Account anAccount)
		{
			// Parameters bind by position: site name, account number, carrier abbreviation,
			// matching the join conditions in that order.
			string sql = @"
                            delete from rstSiteAccountDhl
                            from 
	                            rstSiteAccountDhl
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";

			StatementParameters parameters = new StatementParameters();
			parameters.Add("@DelSiteName", anAccount.SiteName);
			parameters.Add("@DelAccountNumber", anAccount.AccountNumber);
			parameters.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

			// A delete that matches no row completes without error.
			Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, System.Data.IsolationLevel.Serializable);
		}

		/// <summary>
		/// Gets the id for the site account.
		/// </summary>
		/// <param name="siteName">The name of the site.</param>
		/// <param name="accountNumber">The account number.</param>
		/// <returns>The id of the site account.</returns>
		public static int GetSiteAccountId(string siteName, string accountNumber)
		{
			// A match on site name and account number alone, not on carrier; if several rows
			// match, the scalar takes the first.
			string sql = @"select 
                                SiteAccountId 
                            from 
                                rstSiteAccounts 
                                inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

			StatementParameters parameters = new StatementParameters();
			parameters.Add("@SiteName", siteName);
			parameters.Add("@AccountNumber", accountNumber);

			object value = Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);
			if (value == null || value == DBNull.Value)
			{
				throw new ManagementException(
					MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "DHL Account"),
					MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
			}

			// The direct cast requires SiteAccountId to be a 32-bit integer column; another
			// numeric type would throw here.
			return (int)value;
		}

		/// <summary>
		/// Gets a value indicating if a DHL account exists.
		/// </summary>
		/// <param name="siteName">The name of the site.</param>
		/// <param name="accountNumber">The account number.</param>
		/// <returns><see langword="true"/> if a DHL account exists; otherwise, <see langword="false"/>.</returns>
		public static bool AccountExists(string siteName, string accountNumber)
		{
			// Counts DHL rows for the site account; zero means SaveAccount inserts rather than
			// updates.
			string sql = @"
                                select 
	                                count(1)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountDhl on SiteAccountId = SiteAccount_Id 
                                ";

			StatementParameters parameters = new StatementParameters();
			parameters.Add("@SiteName", siteName);
			parameters.Add("@AccountNumber", accountNumber);

			object value = Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);
			if (value == null || value == DBNull.Value)
			{
				return false;
			}

			// The cast assumes count returns a 32-bit integer.
			return ((int)value) > 0;
		}

		/// <summary>
		/// Gets a DHL account.
		/// </summary>
		/// <param name="fromZip">The from zip code to get the account information.</param>
		/// <returns>The DHL account information.</returns>
		public static DhlAccountProperties GetAccountByZip(string fromZip)
		{
			// Three ranked candidates, each an active Express account: Pos 1 from the fixed site
			// name in the query, Pos 2 from a site whose zip matches, Pos 3 from any site.
			// Ordering by Pos picks the first that exists.
			string sql = @"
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
		                            inner join rstSiteAccounts on SiteId = Site_Id and IsNull(rstSiteAccounts.Active,0) = 1 
		                            inner join rstSiteAccountDhl on SiteAccountId = SiteAccount_Id and AccountType = 'Express'
                                where 
			                        SiteName = 'SOLMEREN Rating'
	                            union select top 1 
		                            2 as Pos,
		                            SiteName,
		                            AccountName,
		                            AccountNumber
	                            from 
		                            rstSites 
		                            inner join rstSiteAccounts on SiteId = Site_Id and IsNull(rstSiteAccounts.Active,0) = 1 
		                            inner join rstSiteAccountDhl on SiteAccountId = SiteAccount_Id and AccountType = 'Express'
                                where 
			                        SiteZip = ?
		                        union select top 1 
		                            3 as Pos,
		                            SiteName,
		                            AccountName,
		                            AccountNumber
	                            from 
		                            rstSites 
		                            inner join rstSiteAccounts on SiteId = Site_Id and IsNull(rstSiteAccounts.Active,0) = 1 
		                            inner join rstSiteAccountDhl on SiteAccountId = SiteAccount_Id and AccountType = 'Express'
                            ) v
                            order by Pos
                            ";

			// One placeholder only, so one parameter; its name does not matter for positional
			// binding.
			StatementParameters parameters = new StatementParameters();
			parameters.Add("@SiteZip1", fromZip);

			using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, sql, parameters))
			{
				// The chosen account is loaded in full through GetAccount, which can still fall
				// back to defaults if the carrier join finds nothing.
				if (reader.Read())
				{
                    // Fetch the account information.
                    Account account = new Account()
						{
							CarrierAbbreviation = "DHL",
							SiteName = reader["SiteName"].ToString(),
							AccountName = reader["AccountName"].ToString(),
							AccountNumber = reader["AccountNumber"].ToString(),
						};

                    // Return the DHL account properties.
                    return DhlAccountManager.GetAccount(account);
				}

				// Null is returned only when no active Express DHL account exists at all.
				return null;
			}
		}

		/// <summary>
		/// Converts the specified value to a <see cref="bool"/>.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>The converted value.</returns>
		private static bool? ToNullableBoolean(object value)
		{
			// Any value whose text is not "true" or "false" in any letter case gives null rather
			// than throwing.
			if (value == null)
			{
				return null;
			}

			bool aBool;
			if (bool.TryParse(value.ToString(), out aBool))
			{
				return aBool;
			}

			return null;
		}
	}
}
