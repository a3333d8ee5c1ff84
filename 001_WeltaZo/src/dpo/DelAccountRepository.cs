using System;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;

namespace dpo
{
    /// <summary>
    /// The DEL accounts: their properties are kept in rstSiteAccountDel, one column a property.
    /// </summary>
    internal class DelAccountRepository : App.Shipping.Support.AccountManagerBase
    {
        private const string Columns = "TransactionMode, PickupContactName, PickupContactPhone, PickupContactEmail, PickupReadyTime, ServiceType, ParcelType, VehicleType, ReferenceNumber1, ReferenceNumber2, LabelRef1Text, LabelRef1Field, LabelRef2Text, LabelRef2Field, LabelRef3Text, LabelRef3Field";

        protected override void SaveAccount(Account account)
        {
            var properties = account.AccountProperties == null ? null : account.AccountProperties.Item as DelAccountProperties;
            if (properties == null)
            {
                throw new WeltaZo.Integration.Exceptions.ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.DelAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            DeleteAccount(account);
            var parameters = new StatementParameters().Add("@SiteAccountId", SiteAccountId(account));
            foreach (string column in Columns.Split(new[] { ", " }, StringSplitOptions.None))
            {
                parameters.Add("@" + column, Convert.ToString(typeof(DelAccountProperties).GetProperty(column).GetValue(properties)));
            }
            Database.ExecuteNonQuery(DataSources.WeltaZo, "insert into rstSiteAccountDel (SiteAccount_Id, " + Columns + ") values (?" + new string(',', 16).Replace(",", ", ?") + ")", parameters);
        }

        protected override void UpdateAccount(Account account)
        {
            SaveAccount(account);
        }

        protected override void DeleteAccount(Account account)
        {
            Database.ExecuteNonQuery(DataSources.WeltaZo, "delete from rstSiteAccountDel where SiteAccount_Id = ?", new StatementParameters().Add("@SiteAccountId", SiteAccountId(account)));
        }

        /// <summary>
        /// The account's DEL properties; an account without a row gets empty properties in test mode.
        /// </summary>
        protected override object CreateProperties(Account account)
        {
            var properties = new DelAccountProperties { TransactionMode = AccountType.Test };
            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, "select " + Columns + " from rstSiteAccountDel where SiteAccount_Id = ?",
                new StatementParameters().Add("@SiteAccountId", SiteAccountId(account))))
            {
                if (reader.Read())
                {
                    properties.TransactionMode = App.Shipping.Support.ShipmentHelpers.ParseEnum(reader["TransactionMode"].ToString(), AccountType.Test);
                    foreach (string column in Columns.Split(new[] { ", " }, StringSplitOptions.None))
                    {
                        var property = typeof(DelAccountProperties).GetProperty(column);
                        if (property.PropertyType == typeof(string))
                        {
                            property.SetValue(properties, reader[column].ToString());
                        }
                    }
                }
            }
            return properties;
        }

        private static int SiteAccountId(Account account)
        {
            return WeltaZo.Management.GenAccountDataAccess.GetSiteAccountId(account.SiteName, account.AccountNumber);
        }
    }
}
