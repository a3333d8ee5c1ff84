using System;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Tests.Database;

namespace WeltaZo.Tests.Core
{
    /// <summary>
    /// A site of its own with one carrier (given its abbreviation and a fixture carrier id below 9000)
    /// and a default account A1 of it, in the database that database/start.sh loads.
    /// </summary>
    internal class CarrierSite
    {
        public readonly string Site = "O" + Guid.NewGuid().ToString("N").Substring(0, 12);
        public readonly int SiteAccountId;

        public CarrierSite(int carrierId, string carrierAbbreviation)
        {
            // The core caches in HttpRuntime.Cache, whose first use hands the configuration over to the web's.
            System.Web.HttpRuntime.Cache.Get(Site);
            ClientConfiguration.Restore();
            Execute(@"insert into rstCompany (CompanyID, CompanyName, CompanyAlias, CompanyCity, CompanyCountry_ID)
                select 1, 'Test Company', 'TC', 'Dayton', CountryID from rstCountries where CountryName = 'United States' and not exists (select 1 from rstCompany where CompanyID = 1)",
                new StatementParameters());
            // The given id, or the next one below 9000 when other fixtures' carriers took it.
            Execute("insert into rstCarriers (CarrierID, CarrierName, CarrierAbbreviation) select x.id, ?, ? from (select greatest(?, coalesce(max(CarrierID), 0) + 1) id from rstCarriers where CarrierID < 9000) x where not exists (select 1 from rstCarriers where CarrierAbbreviation = ?)",
                new StatementParameters().Add("@name", carrierAbbreviation).Add("@abbreviation", carrierAbbreviation).Add("@id", carrierId).Add("@same", carrierAbbreviation));
            Execute("insert into rstSites (SiteName, Company_Id, SiteAddress1, SiteCity, SiteState, SiteZip, SiteCountry_Id, Active) select ?, 1, '1 Main Street', 'Columbus', 'OH', '43215', CountryID, 1 from rstCountries where IsoAlpha2 = 'US'",
                new StatementParameters().Add("@site", Site));
            Execute("insert into rstSiteCarriers (Active, Site_Id, Carrier_Id) select 1, SiteID, (select min(CarrierID) from rstCarriers where CarrierAbbreviation = ?) from rstSites where SiteName = ?",
                new StatementParameters().Add("@carrier", carrierAbbreviation).Add("@site", Site));
            Execute("insert into rstSiteAccounts (AccountName, AccountNumber, Site_Id, DefaultAccount, Active, HasShipment, RatingOriginZip, SiteCarrier_ID) select 'Main', 'A1', SiteID, 1, 1, 0, '43215', (select max(SiteCarrierID) from rstSiteCarriers where Site_Id = SiteID) from rstSites where SiteName = ?",
                new StatementParameters().Add("@site", Site));
            SiteAccountId = Convert.ToInt32(WeltaZo.Data.Database.ExecuteScalar(DataSources.WeltaZo, "select SiteAccountID from rstSiteAccounts inner join rstSites on SiteID = Site_Id where SiteName = ?",
                new StatementParameters().Add("@site", Site)));
        }

        public AccountIdentifier Account(string carrierAbbreviation)
        {
            return new AccountIdentifier { SiteName = Site, CarrierAbbreviation = carrierAbbreviation, SiteAccountName = "Main", SiteAccountNumber = "A1" };
        }

        /// <summary>
        /// A service of the site's carrier under the given site service code: the carrier's service code (the
        /// service's abbreviation) and service type code (the code the carrier's own systems know).
        /// </summary>
        public CarrierSite AddService(string siteServiceCode, string serviceCode, string serviceTypeCode)
        {
            Execute(@"set @site = (select SiteID from rstSites where SiteName = ?);
                set @sc = (select max(SiteCarrierID) from rstSiteCarriers where Site_Id = @site);
                insert into rstCarrierServices (Carrier_ID, ServiceCode, ServiceName, ServiceTypeCode, ServiceIndicator, ServiceLevel, ServiceType, EffectiveDate)
                    select Carrier_Id, ?, ?, ?, 'D', 1, 'Package', '2000-01-01' from rstSiteCarriers where SiteCarrierID = @sc;
                insert into rstCompanyServices (CompanyServiceCode, Active, Company_Id, Description, CarrierService_ID) values (?, 1, 1, ?, last_insert_id());
                insert into rstSiteServices (SiteServiceCode, Site_Id, Active, Description, SiteCarrier_ID, CompanyService_ID) values (?, @site, 1, ?, @sc, last_insert_id());",
                new StatementParameters().Add("@site", Site).Add("@code", serviceCode).Add("@name", serviceCode).Add("@type", serviceTypeCode)
                    .Add("@company", serviceCode).Add("@description", serviceCode).Add("@siteService", siteServiceCode).Add("@siteDescription", siteServiceCode));
            return this;
        }

        /// <summary>
        /// The account's carrier properties, kept by the carrier module's own account repository.
        /// </summary>
        public CarrierSite SetProperties(ShippingServices.CarrierModule module, string carrierAbbreviation, object properties)
        {
            module.GetAccountRepository().ModifyAccount(new WeltaZo.Integration.DataObjects.Management.Account
            {
                SiteName = Site, CarrierAbbreviation = carrierAbbreviation, AccountName = "Main", AccountNumber = "A1",
                AccountProperties = new WeltaZo.Integration.DataObjects.Management.AccountProperties { Item = properties }
            });
            return this;
        }

        /// <summary>
        /// An order O1 of the site on the account and site service given, from the site to Chicago, with one package of
        /// 4.2 lb (10 x 8 x 6 in) shipping today and the special services given.
        /// </summary>
        public WeltaZo.Core.Shipment NewShipment(string carrierAbbreviation, string siteServiceCode, params SpecialService[] specialServices)
        {
            var package = new Package
            {
                PackageIdentifier = new PackageIdentifier { SiteName = Site, OrderNumber = "O1", ShipmentNumber = "1", PackageNumber = 1 },
                ActualWeight = 4.2m, Length = 10, Width = 8, Height = 6,
                ShipDateTime = new PackageShipDateTime { Date = DateTime.Today },
                ShipResult = new PackageShipResult { ShipDateTime = new PackageShipResultShipDateTime { Date = DateTime.Today } }
            };
            return new WeltaZo.Core.Shipment(new Shipment
            {
                ShipmentIdentifier = new ShipmentIdentifier { SiteName = Site, OrderNumber = "O1", ShipmentNumber = "1" },
                SiteAccount = Account(carrierAbbreviation),
                RequestedService = new RequestedService { Item = new SiteService { CarrierAbbreviation = carrierAbbreviation, SiteServiceCode = siteServiceCode } },
                ShipFromAddress = new Address { CompanyName = "Sender", ContactName = "Sam Sender", AddressLine1 = "1 Main Street", City = "Columbus", State = "OH", PostalCode = "43215", CountryName = "United States", PhoneNumber = "6145550100" },
                ShipToAddress = new Address { CompanyName = "Receiver", ContactName = "Lee Ann Park", AddressLine1 = "2 Lake Street", City = "Chicago", State = "IL", PostalCode = "60601-1234", CountryName = "United States", PhoneNumber = "312-555-0100", EmailAddress = "lee@example.com" },
                PackageCountForLabels = 1,
                SpecialServices = specialServices,
                ShipResult = new ShipmentShipResult(),
                Packages = new[] { package }
            }, 1);
        }

        /// <summary>
        /// A special service chosen on a shipment, with the option value and parameters (Amount, Value1, Value2,
        /// Value3) given.
        /// </summary>
        public static SpecialService Option(string name, string optionValue = null, string amount = null, string value1 = null, string value2 = null, string value3 = null)
        {
            return new SpecialService
            {
                SpecialServiceName = name,
                SpecialServiceOptions = new[]
                {
                    new SpecialServiceOption
                    {
                        Value = optionValue,
                        SpecialServiceParameters = new[]
                        {
                            new SpecialServiceParameter { Name = "Amount", Value = amount },
                            new SpecialServiceParameter { Name = "Value1", Value = value1 },
                            new SpecialServiceParameter { Name = "Value2", Value = value2 },
                            new SpecialServiceParameter { Name = "Value3", Value = value3 }
                        }
                    }
                }
            };
        }

        public static void Execute(string sql, StatementParameters parameters)
        {
            WeltaZo.Data.Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters);
        }
    }
}
