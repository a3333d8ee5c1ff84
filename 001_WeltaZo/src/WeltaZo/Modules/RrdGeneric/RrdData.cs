using System;
using System.Data;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Modules.RrdGeneric
{
    /// <summary>
    /// The RR Donnelley data: an account's RRD properties (rstSiteAccountRrd) and the packages of a
    /// close for the close file.
    /// </summary>
    class RrdData
    {
        public static readonly RrdData Instance = new RrdData();

        public static readonly CloseData Close = new CloseData();

        private const string Columns = "ShipperId, TrackingNumberBegin, TrackingNumberCurrent, TrackingNumberEnd, CostCenterRefField, CustomerRefText, CustomerRefField, FtpServerName, FtpLogin, FtpPassword, LabelRef1Text, LabelRef1Field, LabelRef2Text, LabelRef2Field, LabelRef3Text, LabelRef3Field";

        /// <summary>
        /// The account's RRD properties; an account without a row gets empty properties.
        /// </summary>
        public RrdAccountProperties GetAccountProperties(Account account)
        {
            var properties = new RrdAccountProperties();
            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, "select " + Columns + " from rstSiteAccountRrd where SiteAccount_Id = ?",
                new StatementParameters().Add("@SiteAccountId", SiteAccountId(account))))
            {
                if (reader.Read())
                {
                    foreach (var property in typeof(RrdAccountProperties).GetProperties())
                    {
                        if (property.PropertyType == typeof(string) && Columns.Contains(property.Name))
                        {
                            property.SetValue(properties, reader[property.Name].ToString());
                        }
                    }
                }
            }
            return properties;
        }

        /// <summary>
        /// Stores the account's RRD properties in place of those it had.
        /// </summary>
        public void SaveAccountProperties(Account account)
        {
            var properties = account.AccountProperties == null ? null : account.AccountProperties.Item as RrdAccountProperties;
            if (properties == null)
            {
                throw new Integration.Exceptions.ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.RrdAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            DeleteAccountProperties(account);
            var parameters = new StatementParameters().Add("@SiteAccountId", SiteAccountId(account));
            foreach (string column in Columns.Split(new[] { ", " }, StringSplitOptions.None))
            {
                parameters.Add("@" + column, typeof(RrdAccountProperties).GetProperty(column).GetValue(properties));
            }
            Database.ExecuteNonQuery(DataSources.WeltaZo, "insert into rstSiteAccountRrd (SiteAccount_Id, " + Columns + ") values (?" + new string(',', 16).Replace(",", ", ?") + ")", parameters);
        }

        public void DeleteAccountProperties(Account account)
        {
            Database.ExecuteNonQuery(DataSources.WeltaZo, "delete from rstSiteAccountRrd where SiteAccount_Id = ?", new StatementParameters().Add("@SiteAccountId", SiteAccountId(account)));
        }

        private static int SiteAccountId(Account account)
        {
            return WeltaZo.Management.GenAccountDataAccess.GetSiteAccountId(account.SiteName, account.AccountNumber);
        }

        internal class CloseData
        {
            /// <summary>
            /// One row a package of the close: its tracking number, service, weight, ship date and
            /// recipient.
            /// </summary>
            public void GetPackageInformation(DataTable target, string siteName, string closeNumber, string accountNumber)
            {
                Database.Fill(DataSources.WeltaZo, target, @"
                    select p.TrackingNumber, cs.ServiceCode, p.ActualWeight, p.ShipDateTime, sh.ShipToCompany as RecipientCompany,
                        sh.ShipToCustomer as RecipientName, sh.ShipToAddress1 as RecipientAddress1, sh.ShipToAddress2 as RecipientAddress2,
                        sh.ShipToCity as RecipientCity, sh.ShipToState as RecipientState, sh.ShipToZip as RecipientZip,
                        co.CountryName as RecipientCountry, sh.ShipToPhone as RecipientPhone
                    from rstPackages p
                        inner join rstShipments sh on sh.ShipmentId = p.Shipment_Id
                        inner join rstOrders o on o.OrderId = sh.Order_ID
                        inner join rstSites s on s.SiteId = o.Site_ID and s.SiteName = ?
                        inner join rstSiteAccounts sa on sa.SiteAccountId = sh.SiteAccount_ID and sa.AccountNumber = ?
                        left join rstCarrierServices cs on cs.CarrierServiceID = sh.CarrierService_Id
                        left join rstCountries co on co.CountryId = sh.ShipToCountry_Id
                    where p.CloseNumber = ?
                    order by p.PackageID",
                    new StatementParameters().Add("@SiteName", siteName).Add("@AccountNumber", accountNumber).Add("@CloseNumber", closeNumber));
            }
        }
    }
}
