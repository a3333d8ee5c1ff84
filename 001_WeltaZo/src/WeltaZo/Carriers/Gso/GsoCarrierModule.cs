using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using Shipment = WeltaZo.Core.Shipment;

namespace GsoAccounts
{
    /// <summary>
    /// The GSO carrier module: accounts, the JSON API shipper and voider, the close that releases
    /// the day's tracking number allocations, the label and the rules.
    /// </summary>
    internal class cas : ShippingServices.CarrierModule
    {
        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new GsoAccountRepository();
        }

        public override ShippingServices.PackageShipper GetPackageShipper(Shipment shipment, Package package)
        {
            return new WeltaZo.Carriers.Gso.GsoJsonShipper(shipment, package);
        }

        public override ShippingServices.PackageProcessor GetPackageProcessor()
        {
            return new GsoPackageVoider();
        }

        public override ShippingServices.CloseProcessor GetCloseProcessor()
        {
            return new WeltaZo.Carriers.Gso.ScheduledCloseProcedure();
        }

        public override PackageLabel GetPackageLabel(Shipment shipment, Package package, LabelType labelType)
        {
            return new WeltaZo.Carriers.Gso.ShipperLabel(shipment, package, labelType).GetLabel();
        }
    }

    /// <summary>
    /// Voids a GSO package: the shipment is deleted at GSO before the package is voided here.
    /// </summary>
    internal class GsoPackageVoider : WeltaZo.Core.Processing.PackageVoider
    {
        public override void VoidPackage(Shipment shipment, int packageNumber)
        {
            var package = shipment.GetPackage(packageNumber);
            if (package != null && package.ShipResult != null && !string.IsNullOrEmpty(package.ShipResult.TrackingNumber))
            {
                var account = at.dD.dK.eA(shipment.SiteName).GetAccount(shipment.ShipmentInfo.SiteAccount);
                AccountHandlerFactory.CreateHandler(account).VoidShipment(package.ShipResult.TrackingNumber);
            }
            base.VoidPackage(shipment, packageNumber);
        }
    }
}

namespace bYE
{
    /// <summary>
    /// The GSO rating module: packages are rated by zone where the rate tables have the zone, else
    /// by a GSO rate quote (GsoJsonRater); under half a pound ships free (SiteRateCalculator).
    /// </summary>
    internal class cat : Fz.DefaultRatingModule
    {
        public override WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            return new GsoAccounts.SiteRateCalculator(siteName, siteServiceCode, siteAccountNumber);
        }

        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip,
            string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight,
            decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            string originCountry = new NE.PS(siteName, siteServiceCode).Qc(countryIsoType);
            return new WeltaZo.Carriers.Gso.GsoJsonRater(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry,
                originCountry, countryIsoType, actualWeight, length, width, height, shipDate, CreateShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber), declaredValue, isResidential, isSaturdayDelivery);
        }
    }
}

/// <summary>
/// A GSO shipping service of a site.
/// </summary>
internal class cau : at.ShippingService
{
    public cau(string siteName, string siteServiceCode)
        : base(siteName, "GSO", siteServiceCode)
    {
    }

    /// <summary>
    /// The GSO service code a package is sent with: the service's own code, or for a Saturday
    /// delivery the code that the GSO carrier setting SaturdayServiceCode names (when set).
    /// </summary>
    public string bIY(bool isSaturdayDelivery)
    {
        if (isSaturdayDelivery)
        {
            string saturday = new CarrierData.RegionalCarrierProperties("GSO").GetProperty("SaturdayServiceCode");
            if (!string.IsNullOrEmpty(saturday))
            {
                return saturday;
            }
        }
        return ServiceCode;
    }

    /// <summary>
    /// The special services GSO charges on every package (its fuel surcharge), where the site
    /// offers them.
    /// </summary>
    public List<SpecialService> aeX(Shipment shipment, Package package)
    {
        var services = new List<SpecialService>();
        SpecialService fuel = GetSpecialServiceByName("Fuel Surcharge");
        if (fuel != null)
        {
            services.Add(fuel);
        }
        return services;
    }
}

namespace GsoAccountData
{
    /// <summary>
    /// The GSO account properties: one rstSiteAccountGSO row a site account (its API token too).
    /// </summary>
    internal static class GsoAccountStore
    {
        private static readonly string[] Properties = { "GsoUserName", "GsoUserPassword", "BillingAccountNumber", "ShipmentReference", "AddnShipperReference", "AddnShipperReference2", "NotificationMessage", "LabelRef1Text", "LabelRef1Field", "LabelRef2Text", "LabelRef2Field", "LabelRef3Text", "LabelRef3Field" };

        private static string Column(string property)
        {
            return property == "AddnShipperReference" ? "AddnShipperReference1" : property;
        }

        public static GsoAccountProperties GetAccountProperties(Account account)
        {
            var properties = new GsoAccountProperties();
            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, "select " + string.Join(", ", Properties.Select(Column)) + " from rstSiteAccountGSO where SiteAccount_ID = ?", new StatementParameters().Add("@SiteAccountId", SiteAccountId(account))))
            {
                if (reader.Read())
                {
                    foreach (string property in Properties)
                    {
                        typeof(GsoAccountProperties).GetProperty(property).SetValue(properties, reader[Column(property)].ToString());
                    }
                }
            }
            return properties;
        }

        public static void SaveAccountProperties(Account account)
        {
            var properties = account.AccountProperties == null ? null : account.AccountProperties.Item as GsoAccountProperties;
            if (properties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.GsoAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            DeleteAccountProperties(account);
            var parameters = new StatementParameters().Add("@SiteAccountId", SiteAccountId(account));
            foreach (string property in Properties)
            {
                parameters.Add("@" + property, Convert.ToString(typeof(GsoAccountProperties).GetProperty(property).GetValue(properties)));
            }
            Database.ExecuteNonQuery(DataSources.WeltaZo, "insert into rstSiteAccountGSO (SiteAccount_ID, " + string.Join(", ", Properties.Select(Column)) + ") values (?" + string.Concat(Properties.Select(p => ", ?")) + ")", parameters);
        }

        public static void DeleteAccountProperties(Account account)
        {
            Database.ExecuteNonQuery(DataSources.WeltaZo, "delete from rstSiteAccountGSO where SiteAccount_ID = ?", new StatementParameters().Add("@SiteAccountId", SiteAccountId(account)));
        }

        private static int SiteAccountId(Account account)
        {
            return WeltaZo.Management.GenAccountDataAccess.GetSiteAccountId(account.SiteName, account.AccountNumber);
        }
    }
}

namespace RuntimeMapper.Resources.CarrierSourceCode.GSO
{
    /// <summary>
    /// The GSO API for one account (the service itself, or the certification stand-in that
    /// AccountHandlerFactory picks).
    /// </summary>
    internal interface IGSOCarrierWebService
    {
        CarrierResponse CreateShipment(WeltaZo.Integration.Managers.Site site, Shipment shipment, Package package, cau service, string trackingNumber);

        void VoidShipment(string trackingNumber);

        GsoRatesAndTransitResult PackageRate(WeltaZo.Integration.Managers.Site site, Shipment shipment, Package package, cau service);

        GsoRatesAndTransitResult PackageRate(string serviceTypeCode, string fromZip, string shipToZip, decimal weight, int length, int width, int height, DateTime shipdate, decimal declaredValue);

        void GetTransitTime();
    }

    /// <summary>
    /// A GSO API token and when it expires.
    /// </summary>
    internal class GsoToken
    {
        public string Token { get; set; }

        public DateTime Expiration { get; set; }
    }
}
