using System;
using System.Linq;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using Shipment = WeltaZo.Core.Shipment;

namespace caM
{
    /// <summary>
    /// The GGI carrier module (ground freight through the ABOL service): its accounts, the ground
    /// freight shipper and the label it kept.
    /// </summary>
    internal class cbd : ShippingServices.CarrierModule
    {
        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new GgiAccountRepository();
        }

        public override ShippingServices.PackageShipper GetPackageShipper(Shipment shipment, Package package)
        {
            return new WeltaZo.Business.Providers.GroundFreightShipper(shipment, package);
        }

        public override ShippingServices.CloseProcessor GetCloseProcessor()
        {
            return new WeltaZo.CarrierCoreServices.ShipmentClose();
        }

        /// <summary>
        /// The label GGI gave when the package shipped (PDF, PNG or EPL, as the workstation's label
        /// printer asked).
        /// </summary>
        public override PackageLabel GetPackageLabel(Shipment shipment, Package package, LabelType labelType)
        {
            using (var store = new zq.ShippingDocumentTBL())
            {
                byte[] label = store.getDocument(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber) ?? new byte[0];
                bool pdf = label.Length > 3 && label[0] == '%' && label[1] == 'P' && label[2] == 'D' && label[3] == 'F';
                return new PackageLabel
                {
                    Package = package,
                    PackageIdentifier = package.PackageIdentifier,
                    LabelType = labelType,
                    Encoding = pdf ? LabelEncoding.Pdf : LabelEncoding.Base64,
                    Label = label
                };
            }
        }
    }

    /// <summary>
    /// The GGI rating module: a package is rated by a GGI quote (GroundFreightRateProvider).
    /// </summary>
    internal class cbe : Fz.DefaultRatingModule
    {
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip,
            string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight,
            decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            string originCountry = new NE.PS(siteName, siteServiceCode).Qc(countryIsoType);
            return new WeltaZo.Business.Providers.GroundFreightRateProvider(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry,
                originCountry, countryIsoType, actualWeight, length, width, height, shipDate, declaredValue, isResidential, isSaturdayDelivery);
        }
    }

    /// <summary>
    /// The GGI accounts: their properties are kept by GgiAccountPropertiesFactory.
    /// </summary>
    internal class GgiAccountRepository : App.Shipping.Support.AccountManagerBase
    {
        protected override void SaveAccount(Account account)
        {
            WeltaZo.Business.Sites.GgiAccountPropertiesFactory.Instance.Save(account);
        }

        protected override void UpdateAccount(Account account)
        {
            WeltaZo.Business.Sites.GgiAccountPropertiesFactory.Instance.Save(account);
        }

        protected override void DeleteAccount(Account account)
        {
            WeltaZo.Business.Sites.GgiAccountPropertiesFactory.Instance.Delete(account);
        }

        protected override object CreateProperties(Account account)
        {
            return WeltaZo.Business.Sites.GgiAccountPropertiesFactory.Instance.Create(account);
        }
    }
}

namespace WeltaZo.Business.Sites
{
    /// <summary>
    /// The GGI properties of the accounts, one rstSiteAccountGgi row a site account; an account
    /// without a row gets the defaults (production).
    /// </summary>
    internal class GgiAccountPropertiesFactory
    {
        public static readonly GgiAccountPropertiesFactory Instance = new GgiAccountPropertiesFactory();

        private const string Columns = "GgiApiKey, GgiLoginName, GgiPassword, TransactionMode, BillingAccountNumber, BillingAccountZipCode, BillType, AddlPackageReference1, AddlPackageReference2, AddlPackageReference3, AddlPackageReference4, AddlPackageReference5, AddlPackageReference6, AddlPackageReference7, AddlPackageReference8";

        public GgiAccountProperties Create(Account account)
        {
            var properties = new GgiAccountProperties();
            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, "select " + Columns + " from rstSiteAccountGgi where SiteAccount_Id = ?", new StatementParameters().Add("@SiteAccountId", SiteAccountId(account))))
            {
                if (reader.Read())
                {
                    foreach (string column in Names())
                    {
                        var property = typeof(GgiAccountProperties).GetProperty(column);
                        property.SetValue(properties, property.PropertyType == typeof(string) ? (object)reader[column].ToString() : App.Shipping.Support.ShipmentHelpers.ParseEnum(reader[column].ToString(), GgiTransactionMode.Production));
                    }
                }
            }
            return properties;
        }

        public void Save(Account account)
        {
            var properties = account.AccountProperties == null ? null : account.AccountProperties.Item as GgiAccountProperties;
            if (properties == null)
            {
                throw new WeltaZo.Integration.Exceptions.ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.GgiAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            Delete(account);
            var parameters = new StatementParameters().Add("@SiteAccountId", SiteAccountId(account));
            foreach (string column in Names())
            {
                parameters.Add("@" + column, Convert.ToString(typeof(GgiAccountProperties).GetProperty(column).GetValue(properties)));
            }
            Database.ExecuteNonQuery(DataSources.WeltaZo, "insert into rstSiteAccountGgi (SiteAccount_Id, " + Columns + ") values (?" + string.Concat(Names().Select(x => ", ?")) + ")", parameters);
        }

        public void Delete(Account account)
        {
            Database.ExecuteNonQuery(DataSources.WeltaZo, "delete from rstSiteAccountGgi where SiteAccount_Id = ?", new StatementParameters().Add("@SiteAccountId", SiteAccountId(account)));
        }

        private static string[] Names()
        {
            return Columns.Split(new[] { ", " }, StringSplitOptions.None);
        }

        private static int SiteAccountId(Account account)
        {
            return WeltaZo.Management.GenAccountDataAccess.GetSiteAccountId(account.SiteName, account.AccountNumber);
        }
    }
}
