/*
 * Reads and writes the stored Endicia settings of a site account in rstSiteAccountEnd, keyed by
 * site name, account number and carrier abbreviation, and records postage purchase outcomes in
 * rstCarrierLog. Every method is static and makes its own Database call against
 * DataSources.WeltaZo. GetAccountProperties turns a row into EndAccountProperties and falls back
 * to sample-only settings when no row exists, and GetDefaultAccountProperties finds a default
 * account and then reuses GetAccountProperties. SaveAccountProperties replaces the row with a
 * delete followed by an insert, and both it and DeleteAccountProperties clear the ProxyCache
 * account properties cache afterwards.
 */
using Bx;
using cUD;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using System;
using System.Data;
using WeltaZo.Data;

namespace WeltaZo.End.Persistence
{
    internal sealed class EndAccountRepository
    {
        /// <summary>
        /// Holds only static methods; the private constructor stops instances being created.
        /// </summary>
        private EndAccountRepository()
        {
        }

        /// <summary>
        /// Get the Endicia account properties for a given account
        /// </summary>
        /// <param name="anAccount">Account</param>
        public static EndAccountProperties GetAccountProperties(Account anAccount)
        {
            // Joins the account's Endicia row to its site and requires the site to have a carrier
            // with the given abbreviation. The carrier is matched through the site's carriers, not
            // through the account itself. Only the first returned row is read below.
            string selectQuery =
                @"
                        select 
	                        rstSiteAccountEnd.AccountID,
                            rstSiteAccountEnd.PassPhrase,
                            rstSiteAccountEnd.Reference1Field,
                            rstSiteAccountEnd.Reference2Field,
                            rstSiteAccountEnd.Reference3Field,
                            rstSiteAccountEnd.Reference4Field,
                            rstSiteAccountEnd.CostCenterField,
                            rstSiteAccountEnd.RubberStamp1Field,
                            rstSiteAccountEnd.RubberStamp2Field,
                            rstSiteAccountEnd.RubberStamp3Field,
                            rstSiteAccountEnd.SampleOnly,
                            rstSiteAccountEnd.FromAddressMode
                        from 
	                        rstSiteAccounts 
	                        inner join rstSiteAccountEnd on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                        inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                        inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

            // The ? markers are filled in the order the values are added: account number, site
            // name, carrier abbreviation, matching their order in the query.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@AccountNumber", anAccount.AccountNumber);
            parameters.Add("@SiteName", anAccount.SiteName);
            parameters.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            // The reader is disposed when the using block ends, including on the early return.
            using (IDataReader dataReader = Database.ExecuteReader(DataSources.WeltaZo, selectQuery, parameters))
            {
                EndAccountProperties properties = new EndAccountProperties();

                // With no stored row, the credentials come from EndiciaCredentials.Create(null, null), and the
                // account is forced to SampleOnly with the ActorIsFrom from-address mode.
                if (!dataReader.Read())
                {
                    WeltaZo.Carriers.End.EndiciaCredentials credentialsNotSet =
                        WeltaZo.Carriers.End.EndiciaCredentials.Create(null, null);
                    properties.AccountID = credentialsNotSet.AccountID;
                    properties.PassPhrase = credentialsNotSet.PassPhrase;
                    properties.SampleOnly = true;
                    properties.SignupEndPoint = credentialsNotSet.SignupEndPoint;
                    properties.FromAddressMode = FromAddressMode.ActorIsFrom;
                    // In this fallback, the reference, cost center and rubber stamp fields keep
                    // whatever values a new EndAccountProperties starts with.
                    return properties;
                }

                // The stored account ID and passphrase pass through EndiciaCredentials.Create, and the returned
                // credentials are used rather than the raw column values.
                WeltaZo.Carriers.End.EndiciaCredentials credentials =
                    WeltaZo.Carriers.End.EndiciaCredentials.Create(
                        dataReader["AccountID"].ToString(),
                        dataReader["PassPhrase"].ToString());

                properties.AccountID = credentials.AccountID;
                properties.PassPhrase = credentials.PassPhrase;
                // Text columns go through ToString, so a database null becomes an empty string
                // here. SaveAccountProperties turns empty text back into null when writing.
                properties.Reference1Field = dataReader["Reference1Field"].ToString();
                properties.Reference2Field = dataReader["Reference2Field"].ToString();
                properties.Reference3Field = dataReader["Reference3Field"].ToString();
                properties.Reference4Field = dataReader["Reference4Field"].ToString();
                properties.CostCenterField = dataReader["CostCenterField"].ToString();
                properties.RubberStamp1Field = dataReader["RubberStamp1Field"].ToString();
                properties.RubberStamp2Field = dataReader["RubberStamp2Field"].ToString();
                properties.RubberStamp3Field = dataReader["RubberStamp3Field"].ToString();
                // A null SampleOnly column makes Convert.ToBoolean throw InvalidCastException,
                // unlike the text columns above.
                properties.SampleOnly = Convert.ToBoolean(dataReader["SampleOnly"]);
                // SignupEndPoint is not a column in the query; it comes from the credentials
                // object.
                properties.SignupEndPoint = credentials.SignupEndPoint;
                // ActorIsFrom is passed as the fallback value for the stored mode text.
                properties.FromAddressMode = App.Shipping.Support.ShipmentHelpers
                    .ParseEnum<FromAddressMode>(
                        dataReader["FromAddressMode"].ToString(), FromAddressMode.ActorIsFrom);

                return properties;
            }
        }

        /// <summary>
        /// Save the Endicia account properties
        /// </summary>
        /// <param name="anAccount">Account</param>
        public static void SaveAccountProperties(Account anAccount)
        {
            // get End credentials
            EndAccountProperties endProperties = anAccount.AccountProperties.Item as EndAccountProperties;
            // The as cast yields null both when Item is null and when it holds some other
            // properties type. Either case raises a ManagementException with the
            // parameter-required message.
            if (endProperties == null)
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required,
                        "Account.AccountProperties.EndAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));


            #region Save Query
            // Replaces the account's row in one command text. The delete removes any existing row
            // matched by site, account number and carrier, then the insert adds a fresh one. The
            // inserted SiteAccount_ID comes from a subquery that matches only site name and
            // account number. Each optional text field goes through case when len(?) = 0 then
            // null, so an empty value is stored as null. Because SQL Server's len ignores trailing
            // blanks, a value made only of spaces is stored as null too.
            string saveQuery =
                @"
                            delete from rstSiteAccountEnd
                            from 
	                            rstSiteAccountEnd
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            insert into rstSiteAccountEnd(
                                SiteAccount_ID,
                                AccountID,
                                PassPhrase,
                                Reference1Field,
                                Reference2Field,
                                Reference3Field,
                                Reference4Field,
                                CostCenterField,
                                RubberStamp1Field,
                                RubberStamp2Field,
                                RubberStamp3Field,
                                SampleOnly,
                                FromAddressMode
                            )
                            select 
                                (select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?),
                                ?,
                                ?,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                ?,
                                ?
                            ";
            #endregion
            // Values fill the ? markers in order, so these Add calls must mirror the query: three
            // for the delete, two for the site account subquery, then the column values.
            StatementParameters saveQueryParameters = new StatementParameters();
            saveQueryParameters.Add("@DelSiteName",anAccount.SiteName);
            saveQueryParameters.Add("@DelAccountNumber",anAccount.AccountNumber);
            saveQueryParameters.Add("@DelCarrierAbbreviation",anAccount.CarrierAbbreviation);

            // These two feed the SiteAccount_ID subquery. They repeat values already added for the
            // delete because each marker needs its own entry.
            saveQueryParameters.Add("@SiteName",anAccount.SiteName);
            saveQueryParameters.Add("@AccountNumber",anAccount.AccountNumber);
            saveQueryParameters.Add("@AccountID",endProperties.AccountID);
            saveQueryParameters.Add("@PassPhrase",endProperties.PassPhrase);
            // Each optional field is added twice because its case expression uses two markers, one
            // for the len test and one for the stored value. With Reference1Field empty, len gives
            // 0 and null is stored.
            saveQueryParameters.Add("@Reference1FieldTest",endProperties.Reference1Field);
            saveQueryParameters.Add("@Reference1Field",endProperties.Reference1Field);
            saveQueryParameters.Add("@Reference2FieldTest",endProperties.Reference2Field);
            saveQueryParameters.Add("@Reference2Field",endProperties.Reference2Field);
            saveQueryParameters.Add("@Reference3FieldTest",endProperties.Reference3Field);
            saveQueryParameters.Add("@Reference3Field",endProperties.Reference3Field);
            saveQueryParameters.Add("@Reference4FieldTest",endProperties.Reference4Field);
            saveQueryParameters.Add("@Reference4Field",endProperties.Reference4Field);
            saveQueryParameters.Add("@CostCenterFieldTest",endProperties.CostCenterField);
            saveQueryParameters.Add("@CostCenterField",endProperties.CostCenterField);
            saveQueryParameters.Add("@RubberStamp1FieldTest",endProperties.RubberStamp1Field);
            saveQueryParameters.Add("@RubberStamp1Field",endProperties.RubberStamp1Field);
            saveQueryParameters.Add("@RubberStamp2FieldTest",endProperties.RubberStamp2Field);
            saveQueryParameters.Add("@RubberStamp2Field",endProperties.RubberStamp2Field);
            saveQueryParameters.Add("@RubberStamp3FieldTest",endProperties.RubberStamp3Field);
            saveQueryParameters.Add("@RubberStamp3Field",endProperties.RubberStamp3Field);
            // SampleOnly and FromAddressMode fill the last two markers and are stored without the
            // empty-to-null test.
            saveQueryParameters.Add("@SampleOnly",endProperties.SampleOnly);
            saveQueryParameters.Add("@FromAddressMode",endProperties.FromAddressMode);

            // The delete and insert are sent together and run at Serializable isolation.
            Database.ExecuteNonQuery(DataSources.WeltaZo,saveQuery,saveQueryParameters,true,IsolationLevel.Serializable);
            // Runs ProxyCache.ClearAccountPropertiesCache after the write.
            WeltaZo.Carriers.Stp.ProxyCache.ClearAccountPropertiesCache();
        }

        /// <summary>
        /// Delete the Endicia account properties
        /// </summary>
        /// <param name="anAccount">Account</param>
        public static void DeleteAccountProperties(Account anAccount)
        {
            #region Delete Query
            // Uses the same joins and marker order as the delete in SaveAccountProperties: site
            // name, account number, carrier abbreviation. If no row matches, nothing is deleted
            // and no error is raised.
            string deleteQuery =
                @"
                            delete from rstSiteAccountEnd
                            from 
	                            rstSiteAccountEnd
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";
            #endregion
            StatementParameters deleteQueryParameters = new StatementParameters();
            deleteQueryParameters.Add("@DelSiteName",anAccount.SiteName);
            deleteQueryParameters.Add("@DelAccountNumber",anAccount.AccountNumber);
            deleteQueryParameters.Add("@DelCarrierAbbreviation",anAccount.CarrierAbbreviation);
            // Runs at the same Serializable isolation as the save.
            Database.ExecuteNonQuery(DataSources.WeltaZo,deleteQuery,deleteQueryParameters,true,IsolationLevel.Serializable);
            // As after a save, the ProxyCache account properties cache is cleared once the row is
            // gone.
            WeltaZo.Carriers.Stp.ProxyCache.ClearAccountPropertiesCache();
        }

        /// <summary>
        /// Add carrier log
        /// </summary>
        public static void LogPurchaseSucceeded(string siteName, string accountNumber, decimal amount, string transactionId)
        {
            #region Save Query
            // Inserts one 'PurchasePostage' row with status 'Successful' for each site account
            // matching the site name and account number. With no match, nothing is written and no
            // error is raised. The carrier is not part of the match.
            string saveQuery =
                @"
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
            #endregion
            // By marker order, the timestamp goes to LogDateTime, the purchase amount to
            // ErrorNumber and the transaction ID to ErrorDesc.
            StatementParameters saveQueryParameters = new StatementParameters();
            // DateTime.Now records the server's local time, not UTC.
            saveQueryParameters.Add("@DateTime",DateTime.Now);
            saveQueryParameters.Add("@Amount",amount);
            saveQueryParameters.Add("@TransactionId",transactionId);
            saveQueryParameters.Add("@Sitename",siteName);
            saveQueryParameters.Add("@AccountNumber",accountNumber);

            // Runs without the explicit Serializable isolation used by the save and delete.
            Database.ExecuteNonQuery(DataSources.WeltaZo,saveQuery,saveQueryParameters);
        }

        /// <summary>
        /// Add carrier log
        /// </summary>
        public static void LogPurchaseFailed(string siteName, string accountNumber, string description, string integratorTxID)
        {
            #region Save Query
            // The same insert as LogPurchaseSucceeded, but with status 'Failed'.
            string saveQuery =
                @"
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
            #endregion
            // By marker order, the integrator transaction ID goes to ErrorNumber and the
            // description to ErrorDesc.
            StatementParameters saveQueryParameters = new StatementParameters();
            saveQueryParameters.Add("@DateTime",DateTime.Now);
            saveQueryParameters.Add("@IntegratorTxID",integratorTxID);
            saveQueryParameters.Add("@Description",description);
            saveQueryParameters.Add("@Sitename",siteName);
            saveQueryParameters.Add("@AccountNumber",accountNumber);

            Database.ExecuteNonQuery(DataSources.WeltaZo,saveQuery,saveQueryParameters);
        }

        /// <summary>
        /// Used to get the account properties for the default End account. The default account of the 'SOLMEREN Rating' site is preferred
        /// </summary>
        public static EndAccountProperties GetDefaultAccountProperties()
        {
            #region Query
            // Each inner branch takes at most one active default account that has stored settings.
            // Pos 1, the 'SOLMEREN Rating' site, sorts ahead of Pos 2, any other site. With no such
            // account the method returns null.
            string query =
                @"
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
		                            inner join rstSiteAccountEnd on SiteAccountId = SiteAccount_Id 
	                            union select top 1 
		                            2 as Pos,
		                            SiteName,
		                            AccountName,
		                            AccountNumber
	                            from 
		                            rstSites 
		                            inner join rstSiteAccounts on SiteId = Site_Id and SiteName <> 'SOLMEREN Rating' and IsNull(rstSiteAccounts.Active,0) = 1 and IsNull(DefaultAccount,0) = 1
		                            inner join rstSiteAccountEnd on SiteAccountId = SiteAccount_Id 
                            ) v
                            order by Pos
                            ";
            #endregion
            // Neither inner top 1 has its own order by, so when a site has several qualifying
            // accounts the database decides which one is used. The outer order by only ranks the
            // two branches.
            using(IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo,query))
            {
                if (reader.Read())
                {
                    //get default account
                    Account account = new Account
                    {
                        CarrierAbbreviation = "END", 
                        SiteName = reader["SiteName"].ToString(),
                        AccountName = reader["AccountName"].ToString(),
                        AccountNumber = reader["AccountNumber"].ToString()
                    };

                    // The carrier abbreviation is fixed to END so that GetAccountProperties can
                    // repeat the lookup. That second query also requires the site to carry END,
                    // and if it finds no row the result is the sample-only fallback rather than
                    // null.
                    return GetAccountProperties(account);
                }
                else
                {
                    // Returns null, not a fallback object, when no default account exists, so
                    // callers must check for it.
                    return null;
                }
            }
        }

        /// <summary>
        ///  Used to save the passphrase of an account
        /// </summary>
        public static void SavePassPhrase(string siteName, string accountNumber, string passPhrase)
        {
            //check validity
            if (string.IsNullOrEmpty(siteName)) return;
            if (string.IsNullOrEmpty(accountNumber)) return;
            if (string.IsNullOrEmpty(passPhrase)) return;

            #region Query
            // Any empty argument above returns silently without touching the database. The update
            // matches only site name and account number, with no carrier condition, and changes
            // the passphrase of every rstSiteAccountEnd row joined to them.
            string query =
                @"
                            update rstSiteAccountEnd set 
	                            PassPhrase = ? 
                            from 
	                            rstSites 
	                            inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteAccountEND on SiteAccountID = SiteAccount_Id
                            ";
            #endregion
            // Marker order is passphrase, site name, account number, matching the order of the Add
            // calls.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@PassPhrase",passPhrase);
            parameters.Add("@SiteName",siteName);
            parameters.Add("@AccountNumber",accountNumber);

            // Zero affected rows means no Endicia row exists for that site and account. This is
            // raised as a CarrierModuleException rather than ignored.
            if (Database.ExecuteNonQuery(DataSources.WeltaZo,query,parameters) == 0)
                throw new CarrierModuleException("Update Passphrase failed. Account was not modified");
        }
    }
}
