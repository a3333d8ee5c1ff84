using System;
using WeltaZo.Data;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Management;

namespace aGE
{
    /// <summary>
    /// The UPG accounts' properties, kept in rstSiteAccountUpg, one column a property.
    /// </summary>
    internal static class YS
    {
        private const string Columns = "ShipperNumber, TransactionMode, BOLFormat, ShipperReferenceField, ConsigneeReferenceField, EmailNotificationSubject, EmailNotificationUndeliverableAddress, LabelRef1Text, LabelRef1Field, LabelRef2Text, LabelRef2Field, LabelRef3Text, LabelRef3Field";

        /// <summary>
        /// The account's UPG properties; an account without a row gets the defaults (test mode).
        /// </summary>
        public static UpgAccountProperties aGF(Account account)
        {
            var properties = new UpgAccountProperties();
            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, "select " + Columns + " from rstSiteAccountUpg where SiteAccount_Id = ?",
                new StatementParameters().Add("@SiteAccountId", SiteAccountId(account))))
            {
                if (reader.Read())
                {
                    foreach (string column in Columns.Split(new[] { ", " }, StringSplitOptions.None))
                    {
                        var property = typeof(UpgAccountProperties).GetProperty(column);
                        string value = reader[column].ToString();
                        if (property.PropertyType == typeof(string))
                        {
                            property.SetValue(properties, value);
                        }
                        else if (value.Length > 0)
                        {
                            property.SetValue(properties, Enum.Parse(property.PropertyType, value, true));
                        }
                    }
                }
            }
            return properties;
        }

        /// <summary>
        /// Stores the account's UPG properties (AccountProperties.Item), replacing its row.
        /// </summary>
        public static void aGG(Account account)
        {
            var properties = account.AccountProperties == null ? null : account.AccountProperties.Item as UpgAccountProperties;
            if (properties == null)
            {
                throw new WeltaZo.Integration.Exceptions.ManagementException(WeltaZo.Integration.Resources.MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.UpgAccountProperties"), WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required));
            }
            aGJ(account);
            var parameters = new StatementParameters().Add("@SiteAccountId", SiteAccountId(account));
            foreach (string column in Columns.Split(new[] { ", " }, StringSplitOptions.None))
            {
                parameters.Add("@" + column, Convert.ToString(typeof(UpgAccountProperties).GetProperty(column).GetValue(properties)));
            }
            Database.ExecuteNonQuery(DataSources.WeltaZo, "insert into rstSiteAccountUpg (SiteAccount_Id, " + Columns + ") values (?" + new string(',', 13).Replace(",", ", ?") + ")", parameters);
        }

        public static void aGJ(Account account)
        {
            Database.ExecuteNonQuery(DataSources.WeltaZo, "delete from rstSiteAccountUpg where SiteAccount_Id = ?", new StatementParameters().Add("@SiteAccountId", SiteAccountId(account)));
        }

        private static int SiteAccountId(Account account)
        {
            return WeltaZo.Management.GenAccountDataAccess.GetSiteAccountId(account.SiteName, account.AccountNumber);
        }
    }
}
