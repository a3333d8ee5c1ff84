using WeltaZo.Integration.DataObjects.Management;

namespace ckj
{
    /// <summary>
    /// The FIM properties of an account that has none stored: manual air waybills, no reference
    /// fields.
    /// </summary>
    internal static class FimAccountDefaults
    {
        public static FimAccountProperties CreateDefaults(Account account)
        {
            return new FimAccountProperties { AWBMode = FimAirWaybillMode.Manual };
        }
    }

    /// <summary>
    /// The air waybill of a package in a mode other than Reference: in Manual mode it is entered
    /// at FIMS by hand, so none is sent.
    /// </summary>
    internal static class FimAwbModeHelper
    {
        public static string GetAirWaybillNumber(string siteName, string accountNumber, FimAirWaybillMode mode)
        {
            return string.Empty;
        }
    }
}

namespace FimData
{
    using System;
    using WeltaZo.Data;
    using WeltaZo.Integration.Resources;

    /// <summary>
    /// The FIM properties of the accounts, one rstSiteAccountFim row a site account.
    /// </summary>
    internal static class FimAccountDataAccess
    {
        public static void SaveAccount(Account account)
        {
            var properties = account.AccountProperties == null ? null : account.AccountProperties.Item as FimAccountProperties;
            if (properties == null)
            {
                throw new WeltaZo.Integration.Exceptions.ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FimAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            DeleteAccount(account);
            Database.ExecuteNonQuery(DataSources.WeltaZo, "insert into rstSiteAccountFim (SiteAccount_Id, CustCode, ServiceID, AWBMode, AWBReferenceField, ShipperReferenceField) values (?, ?, ?, ?, ?, ?)",
                new StatementParameters().Add("@SiteAccountId", SiteAccountId(account)).Add("@CustCode", properties.CustCode).Add("@ServiceID", properties.ServiceID)
                    .Add("@AWBMode", properties.AWBMode.ToString()).Add("@AWBReferenceField", properties.AWBReferenceField).Add("@ShipperReferenceField", properties.ShipperReferenceField));
        }

        public static void DeleteAccount(Account account)
        {
            Database.ExecuteNonQuery(DataSources.WeltaZo, "delete from rstSiteAccountFim where SiteAccount_Id = ?", new StatementParameters().Add("@SiteAccountId", SiteAccountId(account)));
        }

        /// <summary>
        /// The account's FIM properties; an account without a row gets the defaults.
        /// </summary>
        public static FimAccountProperties GetAccountProperties(Account account)
        {
            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, "select CustCode, ServiceID, AWBMode, AWBReferenceField, ShipperReferenceField from rstSiteAccountFim where SiteAccount_Id = ?",
                new StatementParameters().Add("@SiteAccountId", SiteAccountId(account))))
            {
                if (!reader.Read())
                {
                    return ckj.FimAccountDefaults.CreateDefaults(account);
                }
                return new FimAccountProperties
                {
                    CustCode = reader["CustCode"].ToString(),
                    ServiceID = reader["ServiceID"].ToString(),
                    AWBMode = App.Shipping.Support.ShipmentHelpers.ParseEnum(reader["AWBMode"].ToString(), FimAirWaybillMode.Manual),
                    AWBReferenceField = reader["AWBReferenceField"].ToString(),
                    ShipperReferenceField = reader["ShipperReferenceField"].ToString()
                };
            }
        }

        private static int SiteAccountId(Account account)
        {
            return WeltaZo.Management.GenAccountDataAccess.GetSiteAccountId(account.SiteName, account.AccountNumber);
        }
    }
}
