using System;
using System.Linq;
using WeltaZo.Data;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Management;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Utilities.Extensions;
#endif
using WeltaZo.Integration.Exceptions;
using System.Data;

namespace WeltaZo.Carriers.Lso.Repository
{
  /// <summary>
  /// Static data access for the carrier-specific rows in rstSiteAccountLSO. The SQL uses positional
  /// "?" markers, so parameters bind by the order they are added; the names passed to AddInputParam
  /// do not affect matching.
  /// </summary>
  sealed class LsoAccountRepository
  {
    /// <summary>
    /// Returns default properties, not null, when no row matches. The defaults are Begin "000000",
    /// Current "000001" and End "999999".
    /// </summary>
    public static LsoAccountProperties GetAccountProperties(Account anAccount)
    {
      #region Imports

      LsoAccountProperties lsoAccount = null;

      string sql = @"
                        select 
                            rstSiteAccountLSO.LsoMode,
                            rstSiteAccountLSO.LsoLabelType,
                            ISNULL(rstSiteAccountLSO.EnablePublishRateRequest, 0 ) as EnablePublishRateRequest,
                            rstSiteAccountLSO.CustomerNumber,
                            rstSiteAccountLSO.BillingReference1,
                            rstSiteAccountLSO.BillingReference2,
                            rstSiteAccountLSO.BillingReference3,
                            rstSiteAccountLSO.BillingReference4,
	                        rstSiteAccountLSO.TrackingNumberBegin,
	                        rstSiteAccountLSO.TrackingNumberCurrent,
	                        rstSiteAccountLSO.TrackingNumberEnd,
	                        rstSiteAccountLSO.FtpServerName,
	                        rstSiteAccountLSO.FtpLogin,
	                        rstSiteAccountLSO.FtpPassword,
                            rstSiteAccountLSO.LabelRef1Text,
                            rstSiteAccountLSO.LabelRef1Field,
                            rstSiteAccountLSO.LabelRef2Text,
                            rstSiteAccountLSO.LabelRef2Field,
                            rstSiteAccountLSO.LabelRef3Text,
                            rstSiteAccountLSO.LabelRef3Field,
                            rstSiteAccountLSO.MexicoServiceEnabled,
                            rstSiteAccountLso.PlusServiceEnabled,
                            rstSiteAccountLso.NoonServiceEnabled,
                            rstSiteAccountLso.IsSimple,
                            rstSiteAccountLso.IsVerified,
                            rstSiteAccountLso.BillingAccountNumber
                        from 
	                        rstSiteAccounts 
	                        inner join rstSiteAccountLSO on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                        inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                        inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

      // The order here must match the order of the "?" markers in the SQL above: account number,
      // site name, carrier abbreviation.
      StatementParameters param = new StatementParameters();
      param.Add("@AccountNumber", anAccount.AccountNumber);
      param.Add("@SiteName", anAccount.SiteName);
      param.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);
      #endregion

      using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, sql, param))
      {
        if (!reader.Read())
        {
          return new LsoAccountProperties()
          {
            TrackingNumberBegin = "0".PadLeft(6, '0'),
            TrackingNumberCurrent = "1".PadLeft(6, '0'),
            TrackingNumberEnd = "9".PadLeft(6, '9')
          };
        }

        lsoAccount = new LsoAccountProperties();
        // Mode and label type fall back to None when the stored text is null or does not match an
        // enum name.
        lsoAccount.LsoMode = App.Shipping.Support.ShipmentHelpers.ParseEnum<LsoMode>(reader["LsoMode"].ToString(), LsoMode.None);
        lsoAccount.LsoLabelType = App.Shipping.Support.ShipmentHelpers.ParseEnum<LsoLabelType>(reader["LsoLabelType"].ToString(), LsoLabelType.None);
        lsoAccount.EnablePublishRateRequest = Convert.ToBoolean(reader["EnablePublishRateRequest"]);
        lsoAccount.CustomerNumber = reader["CustomerNumber"].ToString().Trim();
        lsoAccount.BillingReference1 = reader["BillingReference1"].ToString();
        lsoAccount.BillingReference2 = reader["BillingReference2"].ToString();
        lsoAccount.BillingReference3 = reader["BillingReference3"].ToString();
        lsoAccount.BillingReference4 = reader["BillingReference4"].ToString();
        // Tracking numbers are padded to six characters. Begin and Current are padded with zeros,
        // for example "42" becomes "000042". End is padded with nines, so "42" becomes "999942".
        // Values longer than six characters are left as they are.
        lsoAccount.TrackingNumberBegin = reader["TrackingNumberBegin"].ToString().PadLeft(6, '0');
        lsoAccount.TrackingNumberCurrent = reader["TrackingNumberCurrent"].ToString().PadLeft(6, '0');
        lsoAccount.TrackingNumberEnd = reader["TrackingNumberEnd"].ToString().PadLeft(6, '9');
        lsoAccount.FtpServerName = reader["FtpServerName"].ToString();
        lsoAccount.FtpLogin = reader["FtpLogin"].ToString();
        lsoAccount.FtpPassword = reader["FtpPassword"].ToString();
        lsoAccount.LabelRef1Text = reader["LabelRef1Text"].ToString();
        lsoAccount.LabelRef1Field = reader["LabelRef1Field"].ToString();
        lsoAccount.LabelRef2Text = reader["LabelRef2Text"].ToString();
        lsoAccount.LabelRef2Field = reader["LabelRef2Field"].ToString();
        lsoAccount.LabelRef3Text = reader["LabelRef3Text"].ToString();
        lsoAccount.LabelRef3Field = reader["LabelRef3Field"].ToString();
        // These flags are nullable. A DBNull value reads as an empty string and becomes null, not
        // false.
        lsoAccount.MexicoServiceEnabled = GetCsa1IsSet(reader["MexicoServiceEnabled"]);
        lsoAccount.PlusServiceEnabled = GetCsa1IsSet(reader["PlusServiceEnabled"]);
        lsoAccount.NoonServiceEnabled = GetCsa1IsSet(reader["NoonServiceEnabled"]);
        lsoAccount.IsSimple = GetCsa1IsSet(reader["IsSimple"]);
        lsoAccount.IsVerified = GetCsa1IsSet(reader["IsVerified"]);
        lsoAccount.BillingAccountNumber = reader["BillingAccountNumber"].ToString();
      }

      return lsoAccount;
    }

    /// <summary>
    /// Looks up the site account id by site and account number, without checking the carrier. If no
    /// row matches, it throws a not-found ManagementException.
    /// </summary>
    public static Int32 GetLsoAccountId(string siteName, string accountNumber)
    {
      string sql = "select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

      StatementParameters param = new StatementParameters();
      param.Add("@SiteName", siteName);
      param.Add("@AccountNumber", accountNumber);

      object results = Database.ExecuteScalar(DataSources.WeltaZo, sql, param);
      if (results == null || results == DBNull.Value)
      {
        throw new ManagementException(
            MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "Lso Account"),
            MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
      }

      // The cast assumes the column is a 32-bit int. Any other type would throw
      // InvalidCastException.
      return (int)results;
    }

    /// <summary>
    /// Returns true only when an LSO row exists for the site account. The unboxing cast expects
    /// count(1) to come back as an int.
    /// </summary>
    public static Boolean DoesLsoAccountExist(string siteName, string accountNumber)
    {
      string sql = @"
                                select 
	                                count(1)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountLSO on SiteAccountId = SiteAccount_Id 
                                ";

      StatementParameters param = new StatementParameters();
      param.Add("@SiteName", siteName);
      param.Add("@AccountNumber", accountNumber);

      object results = Database.ExecuteScalar(DataSources.WeltaZo, sql, param);
      if (results == null || results == DBNull.Value) { return false; }

      return (int)results > 0 ? true : false;
    }

    /// <summary>
    /// Inserts the LSO row when it is missing and updates it otherwise. It throws if the properties
    /// are not LsoAccountProperties, or if the site account itself does not exist.
    /// </summary>
    public static void SaveLsoAccount(Account anAccount)
    {
      var ap = anAccount.AccountProperties.Item as LsoAccountProperties;
      if (ap == null)
      {
        throw new ManagementException(
            MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.LsoAccountProperties"),
            MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
      }

      // Both lookups run before the lock is taken, so the existence check can be stale by the time
      // the insert or update runs.
      var siteAccountId = GetLsoAccountId(anAccount.SiteName, anAccount.AccountNumber);
      var doesLsoAccountExist = DoesLsoAccountExist(anAccount.SiteName, anAccount.AccountNumber);

      // Locking on the interned account number serializes saves of the same account number within
      // this process only. Unrelated code that locks the same interned string would also block
      // here.
      lock (String.Intern(anAccount.AccountNumber))
      {
        if (doesLsoAccountExist)
        {
          UpdateExistingLsoAccount(siteAccountId, anAccount);
        }
        else
        {
          CreateLsoAccount(siteAccountId, anAccount);
        }
      }
    }

    /// <summary>
    /// Each optional column binds its value twice, once for the test and once for the result. That
    /// is why every such property is added two times in a row below.
    /// </summary>
    private static void CreateLsoAccount(Int32 siteAccountId, Account anAccount)
    {
      var lProperties = anAccount.AccountProperties.Item as LsoAccountProperties;

      if (lProperties == null)
      {
        throw new ManagementException(
            MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.LsoAccountProperties"),
            MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
      }

      string sql = @"
                          insert into rstSiteAccountLSO
                          (
                                SiteAccount_ID,
                                LsoMode,
                                LsoLabelType,
                                EnablePublishRateRequest,
                                CustomerNumber,
                                BillingReference1,
                                BillingReference2,
                                BillingReference3,
                                BillingReference4,
                                TrackingNumberBegin,
                                TrackingNumberCurrent,
                                TrackingNumberEnd,
                                FtpServerName,
                                FtpLogin,
                                FtpPassword,
                                LabelRef1Text,
                                LabelRef1Field,
                                LabelRef2Text,
                                LabelRef2Field,
                                LabelRef3Text,
                                LabelRef3Field,
                                MexicoServiceEnabled,
                                PlusServiceEnabled,
                                NoonServiceEnabled,
                                IsSimple,
                                IsVerified,
                                BillingAccountNumber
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
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when NullIf(?,-1) is null then 0 else ? end,
                                case when NullIf(?,-1) is null then 0 else ? end,
                                case when NullIf(?,-1) is null then 0 else ? end,
                                case when NullIf(?,-1) is null then 0 else ? end,
                                case when NullIf(?,-1) is null then 0 else ? end,
                                case when len(?) = 0 then null else ? end
                            )
                            ";

      // Parameter order must follow the column order of the insert, with each "Test" entry placed
      // directly before its matching value.
      StatementParameters param = new StatementParameters();
      param.Add("@SiteAccountId", siteAccountId);
      param.Add("@LsoMode", lProperties.LsoMode);
      param.Add("@LsoLabelType", lProperties.LsoLabelType);
      param.Add("@EnablePublishRateRequest", lProperties.EnablePublishRateRequest);
      param.Add("@CustomerNumber", lProperties.CustomerNumber);
      param.Add("@BillingReference1", lProperties.BillingReference1);
      param.Add("@BillingReference2", lProperties.BillingReference2);
      param.Add("@BillingReference3", lProperties.BillingReference3);
      param.Add("@BillingReference4", lProperties.BillingReference4);
      param.Add("@TrackingNumberBegin", lProperties.TrackingNumberBegin);
      param.Add("@TrackingNumberCurrent", lProperties.TrackingNumberCurrent);
      param.Add("@TrackingNumberEnd", lProperties.TrackingNumberEnd);
      param.Add("@FtpServerNameTest", lProperties.FtpServerName);
      param.Add("@FtpServerName", lProperties.FtpServerName);
      param.Add("@FtpLoginTest", lProperties.FtpLogin);
      param.Add("@FtpLogin", lProperties.FtpLogin);
      param.Add("@FtpPasswordTest", lProperties.FtpPassword);
      param.Add("@FtpPassword", lProperties.FtpPassword);
      param.Add("@LabelRef1TextTest", lProperties.LabelRef1Text);
      param.Add("@LabelRef1Text", lProperties.LabelRef1Text);
      param.Add("@LabelRef1FieldTest", lProperties.LabelRef1Field);
      param.Add("@LabelRef1Field", lProperties.LabelRef1Field);
      param.Add("@LabelRef2TextTest", lProperties.LabelRef2Text);
      param.Add("@LabelRef2Text", lProperties.LabelRef2Text);
      param.Add("@LabelRef2FieldTest", lProperties.LabelRef2Field);
      param.Add("@LabelRef2Field", lProperties.LabelRef2Field);
      param.Add("@LabelRef3TextTest", lProperties.LabelRef3Text);
      param.Add("@LabelRef3Text", lProperties.LabelRef3Text);
      param.Add("@LabelRef3FieldTest", lProperties.LabelRef3Field);
      param.Add("@LabelRef3Field", lProperties.LabelRef3Field);
      param.Add("@MexicoServiceEnabledTest", GetCsa1ByBoolValue(lProperties.MexicoServiceEnabled));
      param.Add("@MexicoServiceEnabled", GetCsa1ByBoolValue(lProperties.MexicoServiceEnabled));
      param.Add("@PlusServiceEnabledTest", GetCsa1ByBoolValue(lProperties.PlusServiceEnabled));
      param.Add("@PlusServiceEnabled", GetCsa1ByBoolValue(lProperties.PlusServiceEnabled));
      param.Add("@NoonServiceEnabledTest", GetCsa1ByBoolValue(lProperties.NoonServiceEnabled));
      param.Add("@NoonServiceEnabled", GetCsa1ByBoolValue(lProperties.NoonServiceEnabled));
      param.Add("@IsSimpleTest", GetCsa1ByBoolValue(lProperties.IsSimple));
      param.Add("@IsSimple", GetCsa1ByBoolValue(lProperties.IsSimple));
      param.Add("@IsVerifiedTest", GetCsa1ByBoolValue(lProperties.IsVerified));
      param.Add("@IsVerified", GetCsa1ByBoolValue(lProperties.IsVerified));
      param.Add("@BillingAccountNumberTest", lProperties.BillingAccountNumber);
      param.Add("@BillingAccountNumber", lProperties.BillingAccountNumber);

      Database.ExecuteNonQuery(DataSources.WeltaZo, sql, param, true, IsolationLevel.Serializable);
    }

    /// <summary>
    /// Overwrites every column except the tracking numbers, which this statement never changes.
    /// </summary>
    private static void UpdateExistingLsoAccount(Int32 siteAccountId, Account anAccount)
    {
      var lProperties = anAccount.AccountProperties.Item as LsoAccountProperties;

      if (lProperties == null)
      {
        throw new ManagementException(
            MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.LsoAccountProperties"),
            MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
      }

      string sql = @"update rstSiteAccountLSO set 
    LsoMode = NullIf(?,''),
    LsoLabelType = ?,
    EnablePublishRateRequest = NullIf(?,''),
	CustomerNumber = ?,
    BillingReference1 = ?,
    BillingReference2 = ?,
    BillingReference3 = ?,
    BillingReference4 = ?,
    FtpServerName = ?,
    FtpLogin = ?,
    FtpPassword = ?,
    LabelRef1Text = ?,
    LabelRef1Field = ?,
    LabelRef2Text = ?,
    LabelRef2Field = ?,
    LabelRef3Text = ?,
    LabelRef3Field = ?,
    MexicoServiceEnabled = NullIf(?,-1),
    PlusServiceEnabled = NullIf(?,-1),
    NoonServiceEnabled = NullIf(?,-1),
    IsSimple = NullIf(?,-1),
    IsVerified = NullIf(?,-1),
    BillingAccountNumber = NullIf(?,'')
where 
	SiteAccount_ID = ?
";

      StatementParameters param = new StatementParameters();
      param.Add("@LsoMode", lProperties.LsoMode);
      param.Add("@LsoLabelType", lProperties.LsoLabelType);
      param.Add("@EnablePublishRateRequest", lProperties.EnablePublishRateRequest);
      param.Add("@CustomerNumber", lProperties.CustomerNumber);
      param.Add("@BillingReference1", lProperties.BillingReference1);
      param.Add("@BillingReference2", lProperties.BillingReference2);
      param.Add("@BillingReference3", lProperties.BillingReference3);
      param.Add("@BillingReference4", lProperties.BillingReference4);
      param.Add("@FtpServerName", lProperties.FtpServerName);
      param.Add("@FtpLogin", lProperties.FtpLogin);
      param.Add("@FtpPassword", lProperties.FtpPassword);
      param.Add("@LabelRef1Text", lProperties.LabelRef1Text);
      param.Add("@LabelRef1Field", lProperties.LabelRef1Field);
      param.Add("@LabelRef2Text", lProperties.LabelRef2Text);
      param.Add("@LabelRef2Field", lProperties.LabelRef2Field);
      param.Add("@LabelRef3Text", lProperties.LabelRef3Text);
      param.Add("@LabelRef3Field", lProperties.LabelRef3Field);
      param.Add("@MexicoServiceEnabled", GetCsa1ByBoolValue(lProperties.MexicoServiceEnabled));
      param.Add("@PlusServiceEnabled", GetCsa1ByBoolValue(lProperties.PlusServiceEnabled));
      param.Add("@NoonServiceEnabled", GetCsa1ByBoolValue(lProperties.NoonServiceEnabled));
      param.Add("@IsSimple", GetCsa1ByBoolValue(lProperties.IsSimple));
      param.Add("@IsVerified", GetCsa1ByBoolValue(lProperties.IsVerified));
      param.Add("@BillingAccountNumber", lProperties.BillingAccountNumber);
      // The site account id binds last because its "?" is in the WHERE clause, after all the SET
      // markers.
      param.Add("@SiteAccountId", siteAccountId);

      Database.ExecuteNonQuery(DataSources.WeltaZo, sql, param, true, IsolationLevel.Serializable);
    }

    /// <summary>
    /// Sets IsVerified for the site and account number, without filtering by carrier. If no row
    /// matches, nothing changes and no error is raised.
    /// </summary>
    public static void UpdateLsoAccountIsVerified(Account anAccount, bool isVerified)
    {
      string sql = @"
                            update rstSiteAccountLSO set 
	                            IsVerified = ?
                            from 
                                rstSites 
                                inner join rstSiteAccounts on SiteId = Site_Id and SiteName = ?
                                inner join rstSiteAccountLso on SiteAccountId = SiteAccount_Id and AccountNumber = ?
                            ";

      StatementParameters param = new StatementParameters();
      param.Add("@IsVerified", isVerified);
      param.Add("@SiteName", anAccount.SiteName);
      param.Add("@AccountNumber", anAccount.AccountNumber);

      Database.ExecuteNonQuery(DataSources.WeltaZo, sql, param, true, IsolationLevel.Serializable);
    }

    /// <summary>
    /// Deletes only the LSO settings row; the site account row is kept. The joins limit the delete
    /// to sites linked to the given carrier abbreviation.
    /// </summary>
    public static void DeleteLsoAccount(Account anAccount)
    {
      string sql = @"
                            delete from rstSiteAccountLSO
                            from 
	                            rstSiteAccountLSO
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";

      // Parameter order must match the markers: site name, account number, carrier abbreviation.
      StatementParameters param = new StatementParameters();
      param.Add("@DelSiteName", anAccount.SiteName);
      param.Add("@DelAccountNumber", anAccount.AccountNumber);
      param.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

      Database.ExecuteNonQuery(DataSources.WeltaZo, sql, param, true, IsolationLevel.Serializable);
    }

    #region Private Methods

    /// <summary>
    /// Reads a bit column as a nullable bool. Any value that is not the text "True" or "False",
    /// including DBNull, becomes null.
    /// </summary>
    private static bool? GetCsa1IsSet(object value)
    {
      if (value == null) { return null; }
      bool output;
      return bool.TryParse(value.ToString(), out output) ? output : (bool?)null;
    }

    /// <summary>
    /// Encodes a nullable bool for the SQL above: true is 1, false is 0, and null is -1, which the
    /// statements treat as "unset".
    /// </summary>
    private static int GetCsa1ByBoolValue(bool? property)
    {
      if (property.HasValue)
      {
        return property.Value ? 1 : 0;
      }

      return -1;
    }

    #endregion

  }
}
