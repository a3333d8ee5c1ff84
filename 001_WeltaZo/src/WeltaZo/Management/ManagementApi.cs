namespace WeltaZo.Management
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Common;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using DataLayer;
#endif
    using App.Shipping.Support;
    using Bx;
    using global::DataAccess;
    using rN;
    using WeltaZo.Data;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.Resources;

    /// <summary>
    /// Maintains the setup database: licence sync for company, sites and licensed carriers, and the
    /// generic carriers with their services and special services. Carrier IDs of 9000 and up are
    /// generic; licensed carriers stay below 9000. Every "?" query binds its Args by position, so
    /// the order of Add calls must match the order of the markers. The parameter names only label
    /// the values.
    /// </summary>
    internal sealed class ManagementApi
    {
        /// <summary>
        /// Abbreviation of the generic carrier row. Licence sync never adds or removes a site link
        /// for it.
        /// </summary>
        private const string GenericCarrierAbbreviation = "GEN";

        private ManagementApi()
        {
        }

        static ManagementApi()
        {
        }

        #region Methods

        /// <summary>
        /// Reads the company with one row per site, because of the left join on rstSites. The
        /// company fields come from the first row only. A company with no site still gives one row,
        /// and its SiteName comes back as DBNull. DBNull.ToString() is an empty string, so
        /// SiteNames then holds a single empty entry. With no company row, every field stays unset
        /// and SiteNames is an empty array.
        /// </summary>
        public static Company GetCompanyFromDatabase()
        {
            const string CompanyQuery = @"
                    select 
	                    CompanyAlias,
	                    CompanyName,
	                    CompanyContact,
	                    CompanyAddress1,
	                    CompanyAddress2,
	                    CompanyAddress3,
	                    CompanyCity,
	                    CompanyState,
	                    CompanyZip,
	                    CountryName as CompanyCountryName,
	                    CompanyPhone,
	                    CompanyFax,
	                    CompanyEmail,
	                    SiteName
                    from 
	                    rstCompany
	                    inner join rstCountries on CompanyCountry_Id = CountryId
	                    left join rstSites on CompanyId = Company_Id
                    ";

            var company = new Company();

            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, CompanyQuery))
            {
                var siteNames = new List<string>();

                while (reader.Read())
                {
                    // Only the first row fills the company fields. Every row repeats them because
                    // of the site join.
                    if (siteNames.Count == 0)
                    {
                        company.Name = reader["CompanyName"].ToString();
                        company.Alias = reader["CompanyAlias"].ToString();
                        company.ContactName = reader["CompanyContact"].ToString();
                        company.AddressLine1 = reader["CompanyAddress1"].ToString();
                        company.AddressLine2 = reader["CompanyAddress2"].ToString();
                        company.AddressLine3 = reader["CompanyAddress3"].ToString();
                        company.City = reader["CompanyCity"].ToString();
                        company.State = reader["CompanyState"].ToString();
                        company.PostalCode = reader["CompanyZip"].ToString();
                        company.CountryName = reader["CompanyCountryName"].ToString();
                        company.PhoneNumber = reader["CompanyPhone"].ToString();
                        company.FaxNumber = reader["CompanyFax"].ToString();
                        company.EmailAddress = reader["CompanyEmail"].ToString();
                    }

                    // Runs for every row, including the first, so each site name is collected once
                    // per joined row.
                    siteNames.Add(reader["SiteName"].ToString());
                }

                company.SiteNames = siteNames.ToArray();
            }

            return company;
        }

        /// <summary>
        /// Updates the company address from the licence, then moves licensed carriers toward the
        /// licence list. Carriers missing from the database are added and database carriers missing
        /// from the licence are removed. Generic carriers (ID 9000 and up) are never looked at.
        /// </summary>
        public static void ManageCompanyCarriers(LicenseInfo info)
        {
            if (info == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.LicenseNotFound);
            }

            // The address is written before the carrier diff, so it is saved even when there is
            // nothing to add or remove.
            AddUpdateCompanyAddress(info);

            var companies = GetLicenseCompanyCarriers(info.CarrierAbbreviations);

            if (companies.Count == 0)
            {
                return;
            }

            foreach (var company in companies)
            {
                // The diff marks entries "Add" or "Remove". Comparing in upper case makes the
                // check independent of the casing the diff uses.
                if (company.Value.ToUpper() == "ADD")
                {
                    AddCompanyCarrier(company.Key);
                }

                // The generic carrier is never part of the licence diff (as in ManageSite).
                if (company.Value.ToUpper() == "REMOVE" && company.Key != GenericCarrierAbbreviation)
                {
                    // A failed removal is swallowed so that the remaining carriers are still
                    // processed. The carrier stays linked until a later sync succeeds.
                    try
                    {
                        DeleteCompanyCarrier(company.Key);
                    }
                    catch 
                    {
                        //ignore error
                    }
                }
            }
        }

        /// <summary>
        /// Same sync for one site, keyed by the site name carried in Address.CompanyName. The name
        /// must be non-empty because every site lookup joins on it.
        /// </summary>
        public static void ManageSite(LicenseInfo site)
        {
            if (site == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Site License Info");
            }

            if (site.Address == null || string.IsNullOrEmpty(site.Address.CompanyName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Site Name");
            }

            // The site row is created or updated first, so the carrier lookup and the adds below
            // can find it by name.
            AddUpdateSiteAddress(site);

            var carriers = GetLicenseSiteCarriers(site.Address.CompanyName, site.CarrierAbbreviations);

            if (carriers.Count == 0)
            {
                return;
            }

            foreach (var carrier in carriers)
            {
                // The generic carrier is skipped here. Its site link comes from
                // AddSiteCarrierFromGenericCarriers further down.
                if (carrier.Value.ToUpper() == "ADD" && carrier.Key != GenericCarrierAbbreviation)
                {
                    AddSiteCarrier(site.Address.CompanyName, carrier.Key);
                }

                if (carrier.Value.ToUpper() == "REMOVE")
                {
                    try
                    {
                        if (carrier.Key != GenericCarrierAbbreviation)
                        {
                            DeleteSiteCarrier(site.Address.CompanyName, carrier.Key);
                        }
                    }
                    catch 
                    {
                        //ignore error
                    }
                }
            }

            // Generic carriers are linked to the site only when at least one licensed carrier was
            // added. A sync that only removes carriers leaves them alone.
            if (carriers.Values.Any(x => x.ToUpper() == "ADD"))
            {
                AddSiteCarrierFromGenericCarriers(site.Address.CompanyName);
            }
        }

        #region Sites

        /// <summary>
        /// Deletes a site and everything under it in one serializable transaction. It refuses when
        /// the site has shipments. Children are deleted before parents: special services before
        /// services, services before site carriers, and everything before the site row.
        /// </summary>
        public static void DeleteAllSiteRelatedData(string siteName)
        {
            if (string.IsNullOrEmpty(siteName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }

            // Only shipments block the delete. Orders without shipments are removed by the script
            // below.
            if (CheckIfSiteRelatedDataExists(siteName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.SiteCannotBeDeleted, siteName);
            }

            // The history row is inserted first because its select reads SiteId and SiteName from
            // rstSites, and that row is gone after the last delete.
            var query = @"
                        insert into rstAdminHistory ([DateTime],ObjectType,ObjectName,EventType,ObjectID, UserName,SiteName) 
                        select ?,'Site',SiteName,'Removed',SiteId,space(0),space(0)
                        from rstSites where SiteName = ?
                        ;
                        delete from rstUserSites from rstUserSites inner join rstSites on SiteID = Site_Id and SiteName = ?
                        ; 
                        delete from rstRateShopGroups from rstRateShopGroups inner join rstSites on SiteID = Site_Id and SiteName = ?
                        ;
                        delete from rstSiteWorkstations from rstSiteWorkstations inner join rstSites on SiteID = Site_Id and SiteName = ?
                        ;
                        delete from rstSiteCarrierDefaults from rstSiteCarrierDefaults inner join rstSites on SiteID = Site_Id and SiteName = ?
                        ;
                        delete from rstSiteSpecialServices
                        from 
	                        rstSiteSpecialServices
	                        inner join rstSiteServices on SiteServiceID = SiteService_ID 
	                        inner join rstSiteCarriers on SiteCarrierID = SiteCarrier_ID
	                        inner join rstCarriers on CarrierId = Carrier_ID 
	                        inner join rstSites on rstSiteServices.Site_ID = rstSites.SiteID and SiteName = ?
                        ;
                        delete from rstSiteServices
                        from 
	                        rstSiteServices
	                        inner join rstSiteCarriers on SiteCarrierID = SiteCarrier_ID
	                        inner join rstCarriers on CarrierId = Carrier_ID 
                            inner join rstSites on rstSiteServices.Site_ID = rstSites.SiteID and SiteName = ?
                        ;
                        delete from rstSiteCarriers
                        from 
	                        rstSiteCarriers
	                        inner join rstCarriers on CarrierId = Carrier_ID 
	                        inner join rstSites on rstSiteCarriers.Site_ID = rstSites.SiteID and SiteName = ?
                        ;
                        delete from rstOrders from rstOrders inner join rstSites on SiteID= Site_ID and SiteName = ?
                        ;
                        delete from rstSites where SiteName = ?
                        ;
                            ";

            // One value per "?" in script order. The date feeds the history insert and the ten
            // copies of siteName feed the remaining markers in turn.
            var args = new StatementParameters();
            args.Add("@rstAdminHistoryDate", DateTime.Today);
            args.Add("@rstAdminHistorySiteName", siteName);
            args.Add("@rstUSerSitesSiteName", siteName);
            args.Add("@rstRateShopGroupsSiteName", siteName);
            args.Add("@rstWorkstationsSiteName", siteName);
            args.Add("@rstSiteCarrierDefaults", siteName);
            args.Add("@rstSiteSpecialServicesSiteName", siteName);
            args.Add("@rstSiteServicesSiteName", siteName);
            args.Add("@rstSiteCarriersSiteName", siteName);
            args.Add("@rstOrdersSiteName", siteName);
            args.Add("@rstSitesSiteName", siteName);

            // All statements commit or roll back together, so a failure part way leaves the site
            // intact.
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, args, true, IsolationLevel.Serializable);
        }

        #endregion

        #region Carriers

        /// <summary>
        /// Creates a generic carrier, links it to company 1 and to every site of that company, then
        /// adds its services and special services. The abbreviation must be unused.
        /// </summary>
        public static void AddGenericCarrier(Carrier carrier)
        {
            //******************
            //* validate the information
            //******************
            if (carrier == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "GenericCarrier");
            }

            if (string.IsNullOrEmpty(carrier.CarrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            var filter = new CarrierFilterParameter();
            filter.CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation;
            filter.CarrierFilterValue = carrier.CarrierAbbreviation;

            // Uniqueness is checked by abbreviation only. Two generic carriers may share a name.
            if (CarriersConfigurationServices.GetCarriers(new[] { filter }).Count > 0)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemAlreadyExists, "CarrierAbbreviation");
            }

            //******************
            //* database election to do all the inserts
            //******************

            var query = @"
                        insert into rstAdminHistory ([DateTime],ObjectType,ObjectName,EventType,ObjectID, UserName,SiteName) 
                        select ?,'CompanyCarrier',?,'Added',(select SystemCounter from rstSystem),space(0),space(0)
                        ;
                        insert into rstCarriers (CarrierID,CarrierName,CarrierAbbreviation) 
                        select
                            (select case when max(CarrierID) is null then 9000 else max(CarrierId) + 1 end from rstCarriers where carrierid >= 9000),
                            ?,
                            ?
                        ;
                        insert into rstCompanyCarriers (Company_ID,Carrier_ID,Active)
                        select 
                            1,
                            (select max(CarrierId) from rstCarriers),
                            ?
                        ;
                        insert into rstSiteCarriers (Site_ID, Carrier_ID, Active)
                        select
	                        SiteID
	                        ,CarrierID
	                        ,? 
                        from 
                            rstSites s
                            inner join rstCompanyCarriers cc on s.Company_Id = cc.Company_Id 
                            inner join rstCarriers c on c.CarrierID = cc.Carrier_ID and c.CarrierAbbreviation = ?
                        ;
                            ";

            // Name prefixes only. Binding still follows Add order against the "?" markers.
            var admin = "@rstAdminHistory";
            var carriers = "@rstCarriers";
            var companyCarriers = "@rstCompanyCarriers";
            var siteCarriers = "@rstSiteCarriers";

            var command = new Statement();
            var args = new StatementParameters();
            args.Add(admin + "Date", DateTime.Today);
            args.Add(admin + "ObjectName", carrier.CarrierAbbreviation);
            args.Add(carriers + "Name", carrier.CarrierName);
            args.Add(carriers + "Abbreviation", carrier.CarrierAbbreviation);
            // The same active flag is applied at company and at site level.
            args.Add(companyCarriers + "Active", Convert.ToInt32(carrier.IsActive));
            args.Add(siteCarriers + "Active", Convert.ToInt32(carrier.IsActive));
            args.Add(siteCarriers + "Abbreviation", carrier.CarrierAbbreviation);

            command.Append(query, args);
            // The carrier rows commit in their own transaction before any service is added. A
            // failing service therefore leaves the carrier and any services added before it in
            // place.
            Database.ExecuteNonQuery(DataSources.WeltaZo, command.Text, command.Parameters, true, IsolationLevel.Serializable);

            if (carrier.CarrierServices != null)
            {
                foreach (var item in carrier.CarrierServices)
                {
                    AddGenericCarrierService(carrier.CarrierAbbreviation, item);

                    if (item.CarrierSpecialServices != null)
                    {
                        foreach (var special in item.CarrierSpecialServices)
                        {
                            AddGenericSpecialService(carrier.CarrierAbbreviation, special);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one service to a generic carrier and creates its company, site and per-account
        /// configuration rows. It then copies the special services the carrier already has onto the
        /// new service.
        /// </summary>
        public static void AddGenericCarrierService(string carrierAbbreviation, CarrierService service)
        {
            //******************
            //* validate the information
            //******************
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (service == null || string.IsNullOrEmpty(service.ServiceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SerivceCode");
            }

            // A service code may exist only once per generic carrier.
            if (ManagementDataManager.CarrierServiceExists(carrierAbbreviation, service.ServiceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemAlreadyExists, "Service", service.ServiceCode);
            }

            //******************
            //* database election to do all the inserts
            //******************
            var query = new Statement();

            AddAppropriateCarrierServiceInserts(query, carrierAbbreviation, new[] { service });

            // Nothing is written when no insert was queued.
            if (query.Text.Length == 0)
            {
                return;
            }

            Database.ExecuteNonQuery(DataSources.WeltaZo, query.Text, query.Parameters, true, IsolationLevel.Serializable);
            // Runs in a separate transaction after the service rows exist, because its queries
            // find the service by abbreviation and code.
            AddProportionateSpecialService(carrierAbbreviation, service.ServiceCode);
        }

        /// <summary>
        /// Gives a new service the special services already attached to other services of the same
        /// carrier. It copies their package flag, their current pub rates (those with no
        /// expiration, except Fuel Surcharge) and active company and site links. Each insert skips
        /// rows that already exist, so running it twice adds nothing. Empty arguments make it do
        /// nothing.
        /// </summary>
        private static void AddProportionateSpecialService(string carrierAbbreviation, string serviceCode)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                return;
            }

            if (string.IsNullOrEmpty(serviceCode))
            {
                return;
            }

            var query = @"
declare @t table 
(
	id int identity,
	CarrierService_ID int,
	SpecialService_ID int,
	ShipmentPackageFlag varchar(1)
)
insert into @t(CarrierService_ID,SpecialService_ID,ShipmentPackageFlag)
select 
	CarrierServiceId,
	v.SpecialServiceId,
	v.ShipmentPackageFlag
from 
	rstCarriers 
	inner join rstCarrierServices on rstCarriers.CarrierId = rstCarrierServices.Carrier_Id and CarrierAbbreviation = ? and ServiceCode = ?
	inner join 
	(
		select distinct 
			CarrierId,
			SpecialServiceId,
			ShipmentPackageFlag
		from 
			rstCarriers 
			inner join rstCarrierServices on CarrierId = rstCarrierServices.Carrier_Id and CarrierAbbreviation = ? 
			inner join rstCarrierServicesSpecialServices on CarrierServiceId = 	rstCarrierServicesSpecialServices.CarrierService_Id 
			inner join rstSpecialServices on SpecialServiceID = rstCarrierServicesSpecialServices.SpecialService_Id and CarrierId = rstSpecialServices.Carrier_Id
	) v on v.CarrierId = rstCarriers.CarrierId 
;
insert into rstCarrierServicesSpecialServices(CarrierServiceSpecialServiceID,CarrierService_ID,SpecialService_ID,ShipmentPackageFlag)
select 
	(select max(CarrierServiceSpecialServiceID) + t.id from rstCarrierServicesSpecialServices),
	t.CarrierService_ID,
	t.SpecialService_ID,
	t.ShipmentPackageFlag
from 
	@t t
	left join rstCarrierServicesSpecialServices on rstCarrierServicesSpecialServices.CarrierService_Id = t.CarrierService_Id and rstCarrierServicesSpecialServices.SpecialService_Id = t.SpecialService_Id 
where 
	rstCarrierServicesSpecialServices.CarrierServiceSpecialServiceID is null 
;
insert into rstSpecialServicesPubRates(CarrierServiceSpecialService_ID,MinimumAmount,MaximumAmount,ChargeType,ChargeFee,ChargeUnit,MinimumCharge,MaximumCharge,CalculationField,EffectiveDate)
select 
    CarrierServiceSpecialServiceID,
    v.MinimumAmount,
    v.MaximumAmount,
    v.ChargeType,
    v.ChargeFee,
    v.ChargeUnit,
    v.MinimumCharge,
    v.MaximumCharge,
    v.CalculationField,
	getdate()
from
	@t t
	inner join rstCarrierServicesSpecialServices on rstCarrierServicesSpecialServices.CarrierService_Id = t.CarrierService_Id and rstCarrierServicesSpecialServices.SpecialService_Id = t.SpecialService_Id  
	inner join rstCarrierServices on rstCarrierServices.CarrierServiceId = t.CarrierService_Id
	inner join 
	(
		select distinct 
			CarrierId,
			SpecialServiceId,
			MinimumAmount,
			MaximumAmount,
			ChargeType,
			ChargeFee,
			ChargeUnit,
			MinimumCharge,
			MaximumCharge,
			CalculationField
		from 
			rstCarriers 
			inner join rstCarrierServices on CarrierId = rstCarrierServices.Carrier_Id and CarrierAbbreviation = ? 
			inner join rstCarrierServicesSpecialServices on CarrierServiceId = 	rstCarrierServicesSpecialServices.CarrierService_Id 
			inner join rstSpecialServices on SpecialServiceID = rstCarrierServicesSpecialServices.SpecialService_Id and CarrierId = rstSpecialServices.Carrier_Id and SpecialServiceName <> 'Fuel Surcharge'
			inner join rstSpecialServicesPubRates on CarrierServiceSpecialServiceID = rstSpecialServicesPubRates.CarrierServiceSpecialService_ID and rstSpecialServicesPubRates.ExpirationDate is null
	) v on v.CarrierId = rstCarrierServices.Carrier_Id and v.SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_ID
	left join rstSpecialServicesPubRates on CarrierServiceSpecialServiceID = rstSpecialServicesPubRates.CarrierServiceSpecialService_ID
where 
    rstSpecialServicesPubRates.CarrierServiceSpecialService_ID is null
;
insert into rstCompanySpecialServices(CompanyService_Id, CarrierServiceSpecialService_ID, Active)
select 
	CompanyServiceId,
	CarrierServiceSpecialServiceID,
	1
from 
	rstCarriers 
	inner join rstCarrierServices on CarrierId = rstCarrierServices.Carrier_Id and CarrierAbbreviation = ? and ServiceCode = ?
	inner join rstCarrierServicesSpecialServices on CarrierServiceId = 	rstCarrierServicesSpecialServices.CarrierService_Id
	inner join rstCompanyServices on CarrierServiceId = rstCompanyServices.CarrierService_id
	left join rstCompanySpecialServices on CarrierServiceSpecialServiceID = rstCompanySpecialServices.CarrierServiceSpecialService_ID
where 
	rstCompanySpecialServices.CompanySpecialServiceId is null 
;
insert into rstSiteSpecialServices(SiteService_Id, CarrierServiceSpecialService_ID, SpecialServiceType_Id, Active, Required)
select 
	SiteServiceID,
	CarrierServiceSpecialServiceID,
	Null,
	1,
	0
from 
	rstCarriers 
	inner join rstCarrierServices on CarrierId = rstCarrierServices.Carrier_Id and CarrierAbbreviation = ? and ServiceCode = ?
	inner join rstCarrierServicesSpecialServices on CarrierServiceId = 	rstCarrierServicesSpecialServices.CarrierService_Id
	inner join rstCompanyServices on CarrierServiceId = rstCompanyServices.CarrierService_id
	inner join rstSiteServices on CompanyServiceId = CompanyService_Id
	inner join rstSpecialServices on SpecialServiceId = SpecialService_Id 
	left join rstSiteSpecialServices on CarrierServiceSpecialServiceID = rstSiteSpecialServices.CarrierServiceSpecialService_ID
where 
	rstSiteSpecialServices.SiteSpecialServiceId is null 
;                           ";

            // Eight values for the eight "?" markers, in script order: abbreviation and code,
            // abbreviation, abbreviation, then abbreviation and code twice.
            var args = new StatementParameters();
            args.Add("@carrierAbbreviation", carrierAbbreviation);
            args.Add("@serviceCode", serviceCode);
            args.Add("@carrierAbbreviation", carrierAbbreviation);
            args.Add("@carrierAbbreviation", carrierAbbreviation);
            args.Add("@carrierAbbreviation", carrierAbbreviation);
            args.Add("@serviceCode", serviceCode);
            args.Add("@carrierAbbreviation", carrierAbbreviation);
            args.Add("@serviceCode", serviceCode);

            Database.ExecuteNonQuery(DataSources.WeltaZo, query, args, true, IsolationLevel.Serializable);
        }
        /// <summary>
        /// Queues, per service, the carrier service, company service, site service and service
        /// configuration inserts into the caller's batch. The later inserts find the service by
        /// abbreviation and code, so they must run after the first one in the same batch.
        /// </summary>
        private static void AddAppropriateCarrierServiceInserts(Statement query, string carrierAbbreviation, CarrierService[] services)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (services == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Services");
            }

            foreach (var item in services)
            {
                // Starts from every attribute name of CarrierServiceAttribute. UseWeight defaults
                // to "False" so that CWTAvailable is always a valid boolean.
                var dicProperties = ShipmentHelpers.fx(typeof(CarrierServiceAttribute));
                dicProperties[CarrierServiceAttribute.UseWeight.ToString()] = bool.FalseString;

                if (item.CarrierServiceConfiguration != null)
                {
                    foreach (var config in item.CarrierServiceConfiguration)
                    {
                        // Attributes the enum does not know are ignored.
                        if (dicProperties.ContainsKey(config.CarrierServiceAttribute.ToString()))
                        {
                            dicProperties[config.CarrierServiceAttribute.ToString()] = config.ServiceValue;
                        }
                    }
                }

                // Generic service IDs start at 900000. The first service gets 900000 and later
                // ones get max + 1. For example, with 900000 and 900001 taken, the next is 900002.
                // Each numeric limit left blank is stored as -1.
                var carrierService = @"
                                insert into rstCarrierServices (
			                                CarrierServiceID,
			                                Carrier_ID,
			                                ServiceCode,
			                                ServiceName,
			                                ServiceIndicator,
			                                ServiceType,
			                                ServiceLevel,
			                                ServiceTypeCode,
			                                MaxWeight,
			                                MaxLength,
			                                MaxWidth,
			                                MaxHeight,
			                                MaxLengthGirth,
			                                DefDimWeightFactor,
			                                DefDimMinVolume,
			                                DefDimMinWeight,
			                                DefCWTMinShipmentRate,
			                                DefCWTMinShipmentWeight,
			                                DefCWTMaxShipmentWeight,
			                                DefCWTMinPackageRate,
			                                DefCWTMinPackageWeight,
			                                DefCWTWeightFactor,
			                                CWTAvailable,
			                                EffectiveDate)
                                select
	                                (select case when max(CarrierServiceId)is null then 900000 else max(CarrierServiceId) + 1 end  from rstCarrierServices where CarrierServiceId >= 900000),
	                                (select CarrierId from rstCarriers where CarrierAbbreviation = ?),
	                                ?,
	                                ?,
	                                ?, 
	                                ?,
	                                ?,
	                                ?,
	                                case when len(?) = 0 then -1 else ? end,
	                                case when len(?) = 0 then -1 else ? end,
	                                case when len(?) = 0 then -1 else ? end,
	                                case when len(?) = 0 then -1 else ? end,
	                                case when len(?) = 0 then -1 else ? end,
	                                case when len(?) = 0 then -1 else ? end,
	                                case when len(?) = 0 then -1 else ? end,
	                                case when len(?) = 0 then -1 else ? end,
	                                case when len(?) = 0 then -1 else ? end,
	                                case when len(?) = 0 then -1 else ? end,
	                                case when len(?) = 0 then -1 else ? end,
	                                case when len(?) = 0 then -1 else ? end,
	                                case when len(?) = 0 then -1 else ? end,
	                                case when len(?) = 0 then -1 else ? end,
	                                ?,
	                                ?
                                    ;
                                    ";

                var args = new StatementParameters();
                args.Add("@CarrierAbbreviation", carrierAbbreviation);
                args.Add("@ServiceCode", item.ServiceCode);
                args.Add("@ServiceName", item.ServiceDescription);
                // "I" marks an international service and "D" a domestic one.
                args.Add("@ServiceIndicator", item.IsInternational ? "I" : "D");
                args.Add("@ServiceType", item.ServiceType.ToString());
                args.Add("@ServiceLevel", item.ServiceLevel);
                args.Add("@ServiceTypeCode", item.ServiceTypeCode);
                // Each limit is added twice, once for the len(?) test and once for the value, to
                // match the paired markers of the case expressions.
                args.Add("@MaxWeightTest", dicProperties[CarrierServiceAttribute.MaxWeight.ToString()]);
                args.Add("@MaxWeight", dicProperties[CarrierServiceAttribute.MaxWeight.ToString()]);
                args.Add("@MaxLengthTest", dicProperties[CarrierServiceAttribute.MaxLength.ToString()]);
                args.Add("@MaxLength", dicProperties[CarrierServiceAttribute.MaxLength.ToString()]);
                args.Add("@MaxWidthTest", dicProperties[CarrierServiceAttribute.MaxWidth.ToString()]);
                args.Add("@MaxWidth", dicProperties[CarrierServiceAttribute.MaxWidth.ToString()]);
                args.Add("@MaxHeightTest", dicProperties[CarrierServiceAttribute.MaxHeight.ToString()]);
                args.Add("@MaxHeight", dicProperties[CarrierServiceAttribute.MaxHeight.ToString()]);
                args.Add("@MaxLengthGirthTest", dicProperties[CarrierServiceAttribute.MaxLengthGirth.ToString()]);
                args.Add("@MaxLengthGirth", dicProperties[CarrierServiceAttribute.MaxLengthGirth.ToString()]);
                args.Add("@DefDimWeightFactorTest", dicProperties[CarrierServiceAttribute.DefDimWeightFactor.ToString()]);
                args.Add("@DefDimWeightFactor", dicProperties[CarrierServiceAttribute.DefDimWeightFactor.ToString()]);
                args.Add("@DefDimMinVolumeTest", dicProperties[CarrierServiceAttribute.DefDimMinVolume.ToString()]);
                args.Add("@DefDimMinVolume", dicProperties[CarrierServiceAttribute.DefDimMinVolume.ToString()]);
                args.Add("@DefDimMinWeightTest", dicProperties[CarrierServiceAttribute.DefDimMinWeight.ToString()]);
                args.Add("@DefDimMinWeight", dicProperties[CarrierServiceAttribute.DefDimMinWeight.ToString()]);
                args.Add("@DefCWTMinShipmentRateTest", dicProperties[CarrierServiceAttribute.DefCWTMinShipmentRate.ToString()]);
                args.Add("@DefCWTMinShipmentRate", dicProperties[CarrierServiceAttribute.DefCWTMinShipmentRate.ToString()]);
                args.Add("@DefCWTMinShipmentWeightTest", dicProperties[CarrierServiceAttribute.DefCWTMinShipmentWeight.ToString()]);
                args.Add("@DefCWTMinShipmentWeight", dicProperties[CarrierServiceAttribute.DefCWTMinShipmentWeight.ToString()]);
                args.Add("@DefCWTMaxShipmentWeightTest", dicProperties[CarrierServiceAttribute.DefCWTMaxShipmentWeight.ToString()]);
                args.Add("@DefCWTMaxShipmentWeight", dicProperties[CarrierServiceAttribute.DefCWTMaxShipmentWeight.ToString()]);
                args.Add("@DefCWTMinPackageRateTest", dicProperties[CarrierServiceAttribute.DefCWTMinPackageRate.ToString()]);
                args.Add("@DefCWTMinPackageRate", dicProperties[CarrierServiceAttribute.DefCWTMinPackageRate.ToString()]);
                args.Add("@DefCWTMinPackageWeightTest", dicProperties[CarrierServiceAttribute.DefCWTMinPackageWeight.ToString()]);
                args.Add("@DefCWTMinPackageWeight", dicProperties[CarrierServiceAttribute.DefCWTMinPackageWeight.ToString()]);
                args.Add("@DefCWTWeightFactorTest", dicProperties[CarrierServiceAttribute.DefCWTWeightFactor.ToString()]);
                args.Add("@DefCWTWeightFactor", dicProperties[CarrierServiceAttribute.DefCWTWeightFactor.ToString()]);
                // Throws when a UseWeight value supplied in the configuration is not "True" or
                // "False".
                args.Add("@CWTAvailable", Convert.ToInt32(Convert.ToBoolean(dicProperties[CarrierServiceAttribute.UseWeight.ToString()])));
                args.Add("@EffectiveDate", DateTime.Today);

                query.Append(carrierService, args);

                // Company 1 gets the service under its own carrier code as its company code. The
                // left join skips a service the company carrier already has.
                var companyService = @"
                        insert into rstCompanyServices (CompanyCarrier_ID,CarrierService_ID,Company_ID,Active,CompanyServiceCode,Description)
                        select 
                            CompanyCarrierId,
                            CarrierServiceId,
                            1,
                            1,
                            ServiceCode,
                            ServiceName
                        from 
                            rstCarriers 
                            inner join 	rstCarrierServices on CarrierId = rstCarrierServices.Carrier_Id 
                            inner join rstCompanyCarriers on CarrierId = rstCompanyCarriers.Carrier_Id 
                            left join rstCompanyServices on CarrierService_Id = CarrierServiceId and CompanyCarrierId = rstCompanyServices.CompanyCarrier_Id
                        where
                            CarrierAbbreviation = ? and ServiceCode = ? and 
                            CarrierService_Id is null
                        ;
                                                ";

                var rstCompanyServices = "@CompanyServices";

                var args2 = new StatementParameters();
                args2.Add(rstCompanyServices + "CarrierAbbreviation", carrierAbbreviation);
                args2.Add(rstCompanyServices + "CarrierServiceCode", item.ServiceCode);
                query.Append(companyService, args2);

                // Each site linked to the carrier gets the service, matched by company service
                // code. A company service already present at any site is skipped.
                var siteService = @"
                        insert into rstSiteServices (SiteCarrier_ID,Site_ID,CompanyService_ID,SiteServiceCode,Description,Active)
	                    select    
                            sc.SiteCarrierId,
	                        s.SiteId,
	                        cs.CompanyServiceId,
	                        cs.CompanyServiceCode,
	                        cs.[Description],
	                        1
                        from 
	                        rstSites s
	                        inner join rstSiteCarriers sc on s.SiteId = sc.Site_Id
	                        inner join rstCompanyCarriers cc on sc.Carrier_Id = cc.Carrier_Id
	                        inner join rstCarriers c on c.CarrierId = cc.Carrier_Id and CarrierAbbreviation = ?
	                        inner join rstCompanyServices cs on cs.CompanyCarrier_Id = cc.CompanyCarrierID and cs.CompanyServiceCode = ?
                            left join  rstSiteServices ss on ss.CompanyService_ID = cs.CompanyServiceID 
                        where 
							ss.CompanyService_ID is null   
                        order by CompanyServiceId
                        ;
                                        ";

                var args3 = new StatementParameters();
                args3.Add("@CarrierAbbreviation", carrierAbbreviation);
                args3.Add("@CarrierServiceCode", item.ServiceCode);
                query.Append(siteService, args3);

                // Creates default per-account limits from the service defaults. Only active sites,
                // site services, accounts and company services are included, and existing
                // configuration rows are left untouched.
                var configurations = @"
                        insert into rstServiceConfigurations 
                        (
                        CarrierService_ID,
                        SiteAccount_ID,
                        OverrideMaxWeight,
                        OverrideMaxDimensions,
                        DimWeightFactor,
                        DimMinVolume,
                        DimMinWeight,
                        CWTMinShipmentRate,
                        CWTMinShipmentWeight,
                        CWTMaxShipmentWeight,
                        CWTMinPackageRate,
                        CWTMinPackageWeight,
                        CWTWeightFactor,
                        CWTActive
                        )
                        select 
	                        CarrierServiceID,
	                        SiteAccountID, 
	                        0,
	                        0,
	                        DefDimWeightFactor,
	                        DefDimMinVolume,
	                        DefDimMinWeight,
	                        DefCWTMinShipmentRate,
	                        DefCWTMinShipmentWeight,
	                        DefCWTMaxShipmentWeight,
	                        DefCWTMinPackageRate,
	                        DefCWTMinPackageWeight,
	                        DefCWTWeightFactor,
	                        CWTAvailable
                        from 
	                        rstSites
	                        inner join rstSiteServices on SiteId = rstSiteServices.Site_Id and rstSites.Active = 1 and rstSiteServices.Active = 1
	                        inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id  and rstSiteAccounts.Active = 1
	                        inner join rstSiteCarriers on rstSiteAccounts.SiteCarrier_Id = SiteCarrierId 	
	                        inner join rstCompanyServices on CompanyService_Id = CompanyServiceID  and rstCompanyServices.Active = 1
	                        inner join rstCarrierServices on CarrierService_Id = CarrierServiceId 
	                        inner join rstCarriers on rstCarrierServices.Carrier_Id = CarrierID  and CarrierAbbreviation = ? and rstSiteCarriers.Carrier_Id = CarrierId and ServiceCode = ?
	                        left  join rstServiceConfigurations on rstServiceConfigurations.CarrierService_ID = CarrierServiceID and rstServiceConfigurations.SiteAccount_ID = SiteAccountID
                        where 
	                        rstServiceConfigurations.ServiceConfigurationID is null
                        ; 
                        ";

                var rstServiceConfigurations = "@Config";
                var args4 = new StatementParameters();
                args4.Add(rstServiceConfigurations + "CarrierAbbreviation", carrierAbbreviation);
                args4.Add(rstServiceConfigurations + "ServiceCode", item.ServiceCode);
                query.Append(configurations, args4);
            }
        }

        /// <summary>
        /// Adds one special service to a generic carrier, attaches it to every service of that
        /// carrier and links it at company and site level. Name, type and description are required.
        /// An empty type skips only the type row.
        /// </summary>
        public static void AddGenericSpecialService(string carrierAbbreviation, CarrierSpecialService specialService)
        {
            //******************
            //* validate the information
            //******************
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (specialService == null || string.IsNullOrEmpty(specialService.Name))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceName");
            }

            //******************
            //* database election to do all the inserts
            //******************
            var query = new Statement();

            AddAppropriateCarrierSpecialServiceInserts(query, carrierAbbreviation, new[] { specialService });

            // Nothing is run when no insert was queued.
            if (!query.HasContent)
            {
                return;
            }

            Database.ExecuteNonQuery(DataSources.WeltaZo, query.Text, query.Parameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Queues the inserts for each special service into the caller's batch. An entry whose name
        /// already exists for the carrier does not add a new rstSpecialServices row. The linking
        /// inserts still run for it, and its type row is added if that type is new.
        /// </summary>
        private static void AddAppropriateCarrierSpecialServiceInserts(Statement query, string carrierAbbreviation, CarrierSpecialService[] specialServices)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (specialServices == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServices");
            }

            foreach (var service in specialServices)
            {
                if (service.Name == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceName");
                }

                if (service.Type == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceType");
                }

                if (service.Description == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceDescription");
                }

                // When the batch holds the same name more than once, SSTypeRule becomes "R" and
                // SSTypeDesc becomes "Type". Otherwise the empty test value stores null in both.
                var typeValue = specialServices.Count(x => x.Name == service.Name) > 1 ? "Type" : string.Empty;

                var carrierSpecialService = @"
                                            insert into rstSpecialServices 
                                            (
                							SpecialServiceID,
                							Carrier_ID,
                							SpecialServiceName,
                							SSTypeRule,
                							SSTypeDesc,
                							SSAmountRule,
                							SSAmountDesc,
                							SSValue1Rule,
                							SSValue1Desc,
                							SSValue2Rule,
                							SSValue2Desc,
                							SSValue3Rule,
                							SSValue3Desc,
                							RefAddrRule,
                							RefAddrDesc
                                            ) 
                                            select  
                							(select case when max(SpecialServiceID)is null then 900000 else max(SpecialServiceID) + 1 end  from rstSpecialServices where SpecialServiceID >= 900000),
                							CarrierId,
                							?,
                							case when len(?) = 0 then Null else ? end,
                							case when len(?) = 0 then Null else ? end,
                							case when len(?) = 0 then Null else ? end,
                							case when len(?) = 0 then Null else ? end,
                							case when len(?) = 0 then Null else ? end,
                							case when len(?) = 0 then Null else ? end,
                							case when len(?) = 0 then Null else ? end,
                							case when len(?) = 0 then Null else ? end,
                							case when len(?) = 0 then Null else ? end,
                							case when len(?) = 0 then Null else ? end,
                							case when len(?) = 0 then Null else ? end,
                							case when len(?) = 0 then Null else ? end
                                            from 
	                                            rstCarriers 
	                                            left join rstSpecialServices on CarrierId = Carrier_Id and SpecialServiceName = ?
                                            where 
	                                            CarrierAbbreviation = ? and 
	                                            SpecialServiceId is null 
                                            ;
                                            ";

                // Rule and description columns come from the parameters. A blank field is stored
                // as null.
                var fields = new SpecialServiceTypeFields(service.CarrierSpecialServiceParameters);

                var args2 = new StatementParameters();
                args2.Add("@SpecialServiceName", service.Name);
                args2.Add("@TypeRuleTest", typeValue);
                args2.Add("@TypeRule", "R");
                args2.Add("@TypeDescTest", typeValue);
                args2.Add("@TypeDesc", "Type");
                args2.Add("@AmountRuleTest", fields.Amount);
                args2.Add("@AmountRule", fields.Amount);
                args2.Add("@AmountDescTest", fields.AmountDesc);
                args2.Add("@AmountDesc", fields.AmountDesc);
                args2.Add("@SSValue1RuleTest", fields.Bool);
                args2.Add("@SSValue1Rule", fields.Bool);
                args2.Add("@SSValue1DescTest", fields.BoolDesc);
                args2.Add("@SSValue1Desc", fields.BoolDesc);
                args2.Add("@SSValue2RuleTest", fields.Date);
                args2.Add("@SSValue2Rule", fields.Date);
                args2.Add("@SSValue2DescTest", fields.DateDesc);
                args2.Add("@SSValue2Desc", fields.DateDesc);
                args2.Add("@SSValue3RuleTest", fields.Text);
                args2.Add("@SSValue3Rule", fields.Text);
                args2.Add("@SSValue3DescTest", fields.TextDesc);
                args2.Add("@SSValue3Desc", fields.TextDesc);
                args2.Add("@RefAddrRuleTest", fields.Reference);
                args2.Add("@RefAddrRule", fields.Reference);
                args2.Add("@RefAddrDescTest", fields.ReferenceDesc);
                args2.Add("@RefAddrDesc", fields.ReferenceDesc);
                args2.Add("@FromSpecialServiceName", service.Name);
                args2.Add("@FromCarrierAbbreviation", carrierAbbreviation);

                query.Append(carrierSpecialService, args2);

                // Gives each of the carrier's services a consecutive ID: the current maximum plus
                // the rank of that service among the carrier's services. The maximum is used
                // without + 1 because the rank starts at 1. For example, with a maximum of 900005
                // and services 900000 and 900001, the links get 900006 and 900007. The rank counts
                // every service of the carrier, including ones already linked.
                var carrierSpecialServices = @"
                            insert into rstCarrierServicesSpecialServices
                            (
	                            CarrierServiceSpecialServiceID,
	                            CarrierService_ID,
	                            SpecialService_ID,
	                            ShipmentPackageFlag
                            )
                            select 
	                            (select case when max(CarrierServiceSpecialServiceID)is null then 900000 else max(CarrierServiceSpecialServiceID) end  from rstCarrierServicesSpecialServices where CarrierServiceSpecialServiceID >= 900000)
	                            +
	                            (
                                select
                                    count(*)
                                from 
                                    rstCarriers c2 
		                            inner join rstCarrierServices cs2 on c2.CarrierId = cs2.Carrier_Id and c2.CarrierAbbreviation = ?
		                            inner join rstSpecialServices ss2 on c2.CarrierId = ss2.Carrier_id and ss2.SpecialServiceName = ?
                                where 
                                    cs2.CarrierServiceID <= cs.CarrierServiceID
                                ),
                                cs.CarrierServiceID,
                                ss.SpecialServiceID,
                                ?
                            from	
	                            rstCarriers c 
	                            inner join rstCarrierServices cs on c.CarrierId = cs.Carrier_Id and c.CarrierAbbreviation = ?
                                inner join rstSpecialServices ss on c.CarrierId = ss.Carrier_id and ss.SpecialServiceName = ?
                                left join rstCarrierServicesSpecialServices on rstCarrierServicesSpecialServices.CarrierService_ID = cs.CarrierServiceID and ss.SpecialServiceID = rstCarrierServicesSpecialServices.SpecialService_ID
                            where 
                                CarrierServiceSpecialServiceID is null 
                            ;
                            insert into rstCompanySpecialServices 
                            (
	                            CompanyService_ID,
	                            CarrierServiceSpecialService_ID,
	                            Active
                            ) 
                            select 
	                            cs.CompanyServiceID,
	                            CarrierServiceSpecialServiceID,
	                            1
                            from 
	                            rstCompanyCarriers  cc
	                            inner join rstCompanyServices cs on cc.CompanyCarrierId = cs.CompanyCarrier_Id 
	                            inner join rstCarriers c on c.CarrierId = cc.Carrier_Id and c.CarrierAbbreviation = ?
	                            inner join rstSpecialServices ss on c.CarrierId = ss.Carrier_id and ss.SpecialServiceName = ?
	                            inner join rstCarrierServicesSpecialServices on rstCarrierServicesSpecialServices.CarrierService_ID = cs.CarrierService_ID and ss.SpecialServiceID = rstCarrierServicesSpecialServices.SpecialService_ID
	                            left join rstCompanySpecialServices on rstCompanySpecialServices.CompanyService_ID = cs.CompanyServiceID and CarrierServiceSpecialService_ID = CarrierServiceSpecialServiceID
                            where 
	                            CompanyService_Id is null
                            ;
                            insert into rstSiteSpecialServices 
                            (
                             SiteService_ID,
                             CarrierServiceSpecialService_ID,
                             Active
                            )
                            select 
	                            SiteServiceId,
	                            CarrierServiceSpecialServiceID,
	                            1
                            from
	                            rstSiteServices  
	                            inner join rstCompanyServices cs on CompanyService_ID = CompanyServiceID 
	                            inner join rstCompanyCarriers cc on cc.CompanyCarrierId = cs.CompanyCarrier_Id 
	                            inner join rstCarriers c on c.CarrierId = cc.Carrier_Id and c.CarrierAbbreviation = ?
	                            inner join rstSpecialServices ss on c.CarrierId = ss.Carrier_id and ss.SpecialServiceName = ?
	                            inner join rstCarrierServicesSpecialServices on rstCarrierServicesSpecialServices.CarrierService_ID = cs.CarrierService_ID and ss.SpecialServiceID = rstCarrierServicesSpecialServices.SpecialService_ID
	                            left join rstSiteSpecialServices on rstSiteSpecialServices.CarrierServiceSpecialService_ID = CarrierServiceSpecialServiceID
                            where 
	                            SiteService_Id is null
                            ;
                            insert into rstSpecialServicesPubRates(CarrierServiceSpecialService_ID,MinimumAmount,MaximumAmount,ChargeType,ChargeFee,ChargeUnit,MinimumCharge,MaximumCharge,CalculationField,EffectiveDate)
                            select 
	                            CarrierServiceSpecialServiceID,
	                            -1,
	                            -1,
 	                            'F',
	                            ?,
	                            -1,
	                            -1,
	                            -1,
	                            case when SpecialServiceName = 'Fuel Surcharge' then 'rstShipments.TotalShipPubCharge' else null end,
	                            ?
                            from 
	                            rstCarrierServicesSpecialServices
	                            inner join rstSpecialServices on SpecialServiceId = SpecialService_Id and SpecialServiceName = ?
	                            inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                                left join rstSpecialServicesPubRates on CarrierServiceSpecialServiceID = CarrierServiceSpecialService_ID
                            where 
	                            CarrierServiceSpecialService_ID is null
                            ";

                var carrierServicesSpecialServices = "@CarrierServicesInner";
                var companyServices = "@Company";
                var sitesServices = "@Site";
                var pubRates = "@PubRates";

                var args3 = new StatementParameters();
                args3.Add(carrierServicesSpecialServices + "Abbreivaton", carrierAbbreviation);
                args3.Add(carrierServicesSpecialServices + "Name", service.Name);
                // "P" marks a package-level special service and "S" a shipment-level one.
                args3.Add("@ShipmentPackageFlag", service.IsPackageLevel ? "P" : "S");
                args3.Add("@CarrierServicesAbbreivaton", carrierAbbreviation);
                args3.Add("@CarrierServicesName", service.Name);
                args3.Add(companyServices + "Abbreviation", carrierAbbreviation);
                args3.Add(companyServices + "Name", service.Name);
                args3.Add(sitesServices + "Abbreivation", carrierAbbreviation);
                args3.Add(sitesServices + "Name", service.Name);
                // The pub rate is a flat fee (ChargeType "F") of PubCharge, with every other limit
                // set to -1. Only a Fuel Surcharge gets TotalShipPubCharge as its calculation
                // field.
                args3.Add(pubRates + "Charge", service.PubCharge);
                args3.Add(pubRates + "Effective", DateTime.Today);
                args3.Add(pubRates + "SpecialServiceName", service.Name);
                args3.Add(pubRates + "CarrierAbbreviation", carrierAbbreviation);

                query.Append(carrierSpecialServices, args3);

                // A type row is added only when Type is non-empty. The left join skips a type
                // value the special service already has.
                if (!string.IsNullOrEmpty(service.Type))
                {
                    var specialServiceType = @"
                                insert into rstSpecialServicesTypes 
                                (
                                SpecialServiceTypeID,
                                SpecialService_ID,
                                TypeValue,
                                TypeDescription
                                )
                                select 
                                    (select case when max(SpecialServiceTypeID)is null then 900000 else max(SpecialServiceTypeID) + 1 end  from rstSpecialServicesTypes where SpecialServiceTypeID >= 900000),
                                    SpecialServiceId,
                                    ?,
                                    ?
                                from 
                                    rstCarriers 
                                    inner join rstSpecialServices on CarrierId = Carrier_Id and CarrierAbbreviation = ? and SpecialServiceName = ?
                                    left join rstSpecialServicesTypes on SpecialServiceId = SpecialService_Id and TypeValue = ?
                                where 
                                    SpecialServiceTypeID is null
                                ;
                                            ";

                    var args5 = new StatementParameters();
                    args5.Add("@Type", service.Type);
                    args5.Add("@TypeDesc", service.Description);
                    args5.Add("@CarrierAbbreviation", carrierAbbreviation);
                    args5.Add("@SpecialServiceName", service.Name);
                    args5.Add("@TypeTest", service.Type);

                    query.Append(specialServiceType, args5);
                }
            }
        }

        /// <summary>
        /// Renames a generic carrier. An empty or null new value keeps the current one, so either
        /// field can be changed on its own.
        /// </summary>
        public static void UpdateGenericCarrier(string carrierAbbreviation, string newCarrierAbbreviation, string newCarrierDescription)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (!ManagementDataManager.IsGenericCarrier(string.Empty, carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Generic CarrierAbbreviation");
            }

            if (newCarrierAbbreviation == null)
            {
                newCarrierAbbreviation = string.Empty;
            }

            if (newCarrierDescription == null)
            {
                newCarrierDescription = string.Empty;
            }

            var query = @"
                            update rstCarriers set 
                                    CarrierName = case when len(?) = 0 then CarrierName else ? end,
                                    CarrierAbbreviation = case when len(?) = 0 then CarrierAbbreviation else ? end
                            from 
	                            rstCarriers
                            where  
                                CarrierAbbreviation = ?
                            ";

            var args = new StatementParameters();
            args.Add("@CarrierNameTest", newCarrierDescription);
            args.Add("@CarrierName", newCarrierDescription);
            args.Add("@CarrierAbbreviationTest", newCarrierAbbreviation);
            args.Add("@CarrierAbbreviation", newCarrierAbbreviation);
            args.Add("@WhereCarrierAbbreviation", carrierAbbreviation);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, args, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Sets the active flag of a generic carrier on the listed sites. A null list becomes one
        /// empty name, and an empty name matches every site.
        /// </summary>
        public static void UpdateCarrierStatus(string[] siteNames, string carrierAbbreviation, bool isActive)
        {
            if (siteNames == null)
            {
                siteNames = new[] { string.Empty };
            }

            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (!ManagementDataManager.IsGenericCarrier(string.Empty, carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Generic CarrierAbbreviation");
            }

            var siteCarrierQuery = @"
                            update rstSiteCarriers set Active = ? 
                            from 
	                            rstSites 
	                            inner join rstSiteCarriers on SiteId = Site_ID and SiteName = case when len(?) = 0 then SiteName else ? end
	                            inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ;
                            ";

            var companyCarrier = @"
                            update rstCompanyCarriers set Active = ?
                            from 
                                rstCompanyCarriers
                                inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            where 1 = ?;
                            ";

            var command = new Statement();

            foreach (var siteName in siteNames)
            {
                var siteCarrierArgs = new StatementParameters();
                siteCarrierArgs.Add("@SiteActive", Convert.ToInt32(isActive));
                siteCarrierArgs.Add("@SiteNameTest", siteName);
                siteCarrierArgs.Add("@SiteName", siteName);
                siteCarrierArgs.Add("@SiteCarrierAbbreviation", carrierAbbreviation);

                command.Append(siteCarrierQuery, siteCarrierArgs);
            }

            var companyCarrierArgs = new StatementParameters();
            companyCarrierArgs.Add("@CompanyActive", Convert.ToInt32(isActive));
            companyCarrierArgs.Add("@CompanyCarrierAbbreviation", carrierAbbreviation);
            // The company-level row changes only when siteNames is an empty array ("where 1 = ?").
            // A null list has become one entry by this point, so it updates all sites but not the
            // company.
            companyCarrierArgs.Add("@CompanySiteName", Convert.ToInt32(siteNames.Length == 0));

            command.Append(companyCarrier, companyCarrierArgs);

            Database.ExecuteNonQuery(DataSources.WeltaZo, command.Text, command.Parameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Removes a generic carrier through the same stored procedure the licence sync uses.
        /// </summary>
        public static void DeleteGenericCarrier(string carrierAbbreviation)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (!ManagementDataManager.IsGenericCarrier(string.Empty, carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Generic CarrierAbbreviation");
            }

            DeleteCompanyCarrier(carrierAbbreviation);
        }

        /// <summary>
        /// Deletes a generic carrier service and its dependants, child tables first, unless it is
        /// in use. Site and company rows are matched by service code, so they must still carry the
        /// carrier's code.
        /// </summary>
        public static void DeleteGenericCarrierService(string carrierAbbreviation, CarrierService service)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (service == null || string.IsNullOrEmpty(service.ServiceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceName");
            }

            if (!ManagementDataManager.IsGenericCarrier(string.Empty, carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Generic CarrierAbbreviation");
            }

            if (ManagementDataManager.HasShipmentsForService(carrierAbbreviation, service.ServiceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ServiceCannotBeDeleted, service.ServiceCode);
            }

            var query = @"
                            delete from rstSiteSpecialServices
                            from 
	                            rstSiteSpecialServices
	                            inner join rstSiteServices on SiteServiceId = SiteService_Id and SiteServiceCode = ?
	                            inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceId = CarrierServiceSpecialService_Id
	                            inner join rstCarrierServices on CarrierServiceID = CarrierService_ID 
	                            inner join rstCarriers on Carrier_Id = CarrierId and CarrierAbbreviation = ? 
                            ;
                            delete from rstCompanySpecialServices
                            from 
	                            rstCompanySpecialServices
	                            inner join rstCompanyServices on CompanyServiceId = CompanyService_Id and CompanyServiceCode = ?
	                            inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceId = CarrierServiceSpecialService_Id
	                            inner join rstCarrierServices on CarrierServiceID = rstCarrierServicesSpecialServices.CarrierService_ID 
	                            inner join rstCarriers on Carrier_Id = CarrierId and CarrierAbbreviation = ? 
                            ;
                            delete from rstSiteServices 
                            from 
	                            rstSiteServices
	                            inner join rstSiteCarriers on SiteCarrier_Id = SiteCarrierID and SiteServiceCode = ?
	                            inner join rstCarriers on Carrier_Id = CarrierId and CarrierAbbreviation = ? 
                            ;
                            delete from rstCompanyServices 
                            from 
	                            rstCompanyServices 
	                            inner join rstCompanyCarriers on CompanyCarrierID = CompanyCarrierId and CompanyServiceCode = ?
	                            inner join rstCarriers on Carrier_Id = CarrierId and CarrierAbbreviation = ? 
                            ;
                            delete from rstCarrierServices 
                            from 
	                            rstCarrierServices inner join rstCarriers on Carrier_Id = CarrierId and ServiceCode = ? and CarrierAbbreviation = ?
                            ;
                            ";

            var siteSpecialServices = "@SiteSpecialService";
            var companySpecialServices = "@CompanySpecialService";
            var siteServices = "@SiteServices";
            var companyServices = "@CompanyServices";
            var carrierServices = "@CarrierServices";

            var args = new StatementParameters();
            args.Add(siteSpecialServices, service.ServiceCode);
            args.Add(siteSpecialServices + "CarrierAbbreviation", carrierAbbreviation);
            args.Add(companySpecialServices, service.ServiceCode);
            args.Add(companySpecialServices + "CarrierAbbreviation", carrierAbbreviation);
            args.Add(siteServices, service.ServiceCode);
            args.Add(siteServices + "CarrierAbbreviation", carrierAbbreviation);
            args.Add(companyServices, service.ServiceCode);
            args.Add(companyServices + "CarrierAbbreviation", carrierAbbreviation);
            args.Add(carrierServices, service.ServiceCode);
            args.Add(carrierServices + "CarrierAbbreviation", carrierAbbreviation);

            // The ten values pair up as code then abbreviation for each of the five statements, in
            // script order.
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, args, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Deletes a special service of a generic carrier together with its types, links and rates.
        /// Deletion is refused when the special service has shipments.
        /// </summary>
        public static void DeleteGenericSpecialService(string carrierAbbreviation, string specialServiceName)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(specialServiceName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceName");
            }

            if (!ManagementDataManager.IsGenericCarrier(string.Empty, carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Generic CarrierAbbreviation");
            }

            if (ManagementDataManager.HasShipmentsForSpecialService(carrierAbbreviation, specialServiceName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.SpecialServiceCannotBeDeleted, specialServiceName);
            }

            var query = @"
                            delete from rstSpecialServicesTypes
                            from 
	                            rstSpecialServicesTypes
	                            inner join rstSpecialServices on rstSpecialServicesTypes.SpecialService_Id = rstSpecialServices.SpecialServiceID and rstSpecialServices.SpecialServiceName = ?
	                            inner join rstCarriers on rstSpecialServices.Carrier_Id = rstCarriers.CarrierId and rstCarriers.CarrierAbbreviation = ? 
                            ;

                            delete from rstSpecialServices
                            from 
	                            rstSpecialServices
	                            inner join rstCarriers on rstSpecialServices.Carrier_Id = rstCarriers.CarrierId and rstSpecialServices.SpecialServiceName = ? and rstCarriers.CarrierAbbreviation = ?
                            ;
                            delete from rstSiteSpecialServices
                            from 
	                            rstSiteSpecialServices
	                            inner join rstCarrierServicesSpecialServices on rstCarrierServicesSpecialServices.CarrierServiceSpecialServiceId = rstSiteSpecialServices.CarrierServiceSpecialService_Id
	                            inner join rstSpecialServices on rstSpecialServices.SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_ID and rstSpecialServices.SpecialServiceName = ?
	                            inner join rstCarrierServices on rstCarrierServices.CarrierServiceID = rstCarrierServicesSpecialServices.CarrierService_ID 
	                            inner join rstCarriers on rstCarrierServices.Carrier_Id = CarrierId and rstCarriers.CarrierAbbreviation = ? 
                            ;
                            delete from rstCompanySpecialServices
                            from 
	                            rstCompanySpecialServices
	                            inner join rstCarrierServicesSpecialServices on rstCarrierServicesSpecialServices.CarrierServiceSpecialServiceId = rstCompanySpecialServices.CarrierServiceSpecialService_Id
	                            inner join rstSpecialServices on rstSpecialServices.SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_ID and rstSpecialServices.SpecialServiceName = ?
	                            inner join rstCarrierServices on CarrierServiceID = rstCarrierServicesSpecialServices.CarrierService_ID 
	                            inner join rstCarriers on rstCarrierServices.Carrier_Id = rstCarriers.CarrierId and rstCarriers.CarrierAbbreviation = ? 
                            ;
                            delete from rstSpecialServicesPubRates
                            from 
	                            rstSpecialServicesPubRates
                                inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceId = CarrierServiceSpecialService_Id
                                inner join rstSpecialServices on SpecialServiceId = SpecialService_ID and SpecialServiceName = ?
                                inner join rstCarrierServices on CarrierServiceID = CarrierService_ID 
                                inner join rstCarriers on rstCarrierServices.Carrier_Id = CarrierId and rstSpecialServices.Carrier_Id = CarrierId and CarrierAbbreviation = ?
                            ;
                            delete from rstSpecialServicesCorpRates
                            from 
	                            rstSpecialServicesCorpRates
                                inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceId = CarrierServiceSpecialService_Id
                                inner join rstSpecialServices on SpecialServiceId = SpecialService_ID and SpecialServiceName = ?
                                inner join rstCarrierServices on CarrierServiceID = CarrierService_ID 
                                inner join rstCarriers on rstCarrierServices.Carrier_Id = CarrierId and rstSpecialServices.Carrier_Id = CarrierId and CarrierAbbreviation = ?
                            ;
                            delete from rstSpecialServicesNegRates
                            from 
	                            rstSpecialServicesNegRates
                                inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceId = CarrierServiceSpecialService_Id
                                inner join rstSpecialServices on SpecialServiceId = SpecialService_ID and SpecialServiceName = ?
                                inner join rstCarrierServices on CarrierServiceID = CarrierService_ID 
                                inner join rstCarriers on rstCarrierServices.Carrier_Id = CarrierId and rstSpecialServices.Carrier_Id = CarrierId and CarrierAbbreviation = ? 
                            ;
                            delete from rstCarrierServicesSpecialServices
                            from 
	                            rstCarrierServicesSpecialServices 
	                            inner join rstSpecialServices on rstSpecialServices.SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_ID and rstSpecialServices.SpecialServiceName = ?
	                            inner join rstCarrierServices on rstCarrierServices.CarrierServiceID = rstCarrierServicesSpecialServices.CarrierService_ID 
	                            inner join rstCarriers on rstCarrierServices.Carrier_Id = rstCarriers.CarrierId and rstCarriers.CarrierAbbreviation = ? 
                            ;                          
                            
                            ";

            var siteSpecialServices = "@Site";
            var companySpecialServices = "@Company";
            var carrierSpecialServices = "@Carrier";
            var specialServiceCorp = "@CorpRates";
            var specialServiceNeg = "@NegRates";
            var specialServicePub = "@PubRates";
            var specialServiceTypes = "@SpecialServiceTypes";
            var specialServices = "@SpecialService";

            var args = new StatementParameters();
            // Binding follows Add order against the "?" markers, not these name prefixes. Every
            // statement takes the name first and the abbreviation second, so the values line up
            // because they alternate.
            args.Add(siteSpecialServices + "SpecialService", specialServiceName);
            args.Add(siteSpecialServices + "CarrierAbbreviation", carrierAbbreviation);
            args.Add(companySpecialServices + "SpecialService", specialServiceName);
            args.Add(companySpecialServices + "CarrierAbbreviation", carrierAbbreviation);
            args.Add(specialServicePub + "SpecialService", specialServiceName);
            args.Add(specialServicePub + "CarrierAbbreviation", carrierAbbreviation);
            args.Add(specialServiceCorp + "SpecialService", specialServiceName);
            args.Add(specialServiceCorp + "CarrierAbbreviation", carrierAbbreviation);
            args.Add(specialServiceNeg + "SpecialService", specialServiceName);
            args.Add(specialServiceNeg + "CarrierAbbreviation", carrierAbbreviation);
            args.Add(carrierSpecialServices + "SpecialService", specialServiceName);
            args.Add(carrierSpecialServices + "CarrierAbbreviation", carrierAbbreviation);
            args.Add(specialServiceTypes + "SpecialService", specialServiceName);
            args.Add(specialServiceTypes + "CarrierAbbreviation", carrierAbbreviation);
            args.Add(specialServices + "SpecialService", specialServiceName);
            args.Add(specialServices + "CarrierAbbreviation", carrierAbbreviation);

            Database.ExecuteNonQuery(DataSources.WeltaZo, query, args, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Sets the active flag of a service on one site, or on every site when siteName is empty
        /// or null. Only the all-sites case also updates the company service.
        /// </summary>
        public static void UpdateCarrierServiceStatus(string siteName, string carrierAbbreviation, string serviceCode, bool isActive)
        {
            if (siteName == null)
            {
                siteName = string.Empty;
            }

            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ServiceCode");
            }

            var query = @"
                            update rstSiteServices set Active = ? 
                            from 
                                rstSites
                                inner join rstSiteServices on SiteId = Site_Id and SiteName = case when len(?) = 0 then SiteName else ? end
                                inner join rstSiteCarriers on SiteCarrierId = SiteCarrier_Id and SiteServiceCode = ?
                                inner join rstCarriers on CarrierId = Carrier_Id  and CarrierAbbreviation = ?
                            ;
                            update rstCompanyServices set Active = ? 
                            from 
                                rstCompanyServices 
                                inner join rstCompanyCarriers on CompanyCarrierId = CompanyCarrier_Id and CompanyServiceCode = ?
                                inner join rstCarriers on CarrierId = Carrier_Id  and CarrierAbbreviation = ?
                            where 1 = ?
                            ;
                            ";

            var rstSiteServices = "@Site";
            var rstCompanyServices = "@Company";

            var args = new StatementParameters();
            args.Add(rstSiteServices + "Active", Convert.ToInt32(isActive));
            args.Add(rstSiteServices + "NameTest", siteName);
            args.Add(rstSiteServices + "Name", siteName);
            args.Add(rstSiteServices + "ServiceCode", serviceCode);
            args.Add(rstSiteServices + "CarrierAbbreviation", carrierAbbreviation);
            args.Add(rstCompanyServices + "Active", Convert.ToInt32(isActive));
            args.Add(rstCompanyServices + "ServiceCode", serviceCode);
            args.Add(rstCompanyServices + "CarrierAbbreviation", carrierAbbreviation);
            // 1 when no site was given. The company statement runs only under "where 1 = ?".
            args.Add(rstCompanyServices + "SiteName", Convert.ToInt32(siteName.Length == 0));

            Database.ExecuteNonQuery(DataSources.WeltaZo, query, args, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Replaces the configuration of one service for one site account. The old row is deleted
        /// and a new one inserted in the same transaction. A blank attribute falls back to the
        /// carrier service default. config must not be null because it is enumerated directly.
        /// </summary>
        public static void UpsertServiceConfiguration(string siteName, string carrierAbbreviation, string serviceCode, string accountNumber, CarrierServiceParameter[] config)
        {
            //******************
            //* validate the information
            //******************
            if (string.IsNullOrEmpty(siteName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }

            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ServiceCode");
            }

            if (string.IsNullOrEmpty(accountNumber))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "AccountNumber");
            }

            // Starts from every attribute name, with UseWeight defaulting to "False", so each Add
            // below finds its key.
            var dicProperties = ShipmentHelpers.fx(typeof(CarrierServiceAttribute));
            dicProperties[CarrierServiceAttribute.UseWeight.ToString()] = bool.FalseString;

            foreach (var param in config)
            {
                if (dicProperties.ContainsKey(param.CarrierServiceAttribute.ToString()))
                {
                    dicProperties[param.CarrierServiceAttribute.ToString()] = param.ServiceValue;
                }
            }

            //******************
            //* update service config
            //******************
            var query = @"
                            delete from rstServiceConfigurations 
                            from 
	                            rstSites
	                            inner join rstSiteServices on SiteId = rstSiteServices.Site_Id and rstSites.SiteName = ? and SiteServiceCode = ?
	                            inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id  and rstSiteAccounts.AccountNumber = ?
	                            inner join rstSiteCarriers on rstSiteAccounts.SiteCarrier_Id = SiteCarrierId
	                            inner join rstCompanyServices on CompanyService_Id = CompanyServiceID  
	                            inner join rstCarrierServices on CarrierService_Id = CarrierServiceId 
	                            inner join rstCarriers on rstCarrierServices.Carrier_Id = CarrierID  and CarrierAbbreviation = ?
	                            inner join rstServiceConfigurations on rstServiceConfigurations.CarrierService_ID = CarrierServiceID and rstServiceConfigurations.SiteAccount_ID = SiteAccountID
                            ;
                            insert into rstServiceConfigurations 
                            (
                            CarrierService_ID,
                            SiteAccount_ID,
                            OverrideMaxWeight,
                            OverrideMaxDimensions,
                            DimWeightFactor,
                            DimMinVolume,
                            DimMinWeight,
                            CWTMinShipmentRate,
                            CWTMinShipmentWeight,
                            CWTMaxShipmentWeight,
                            CWTMinPackageRate,
                            CWTMinPackageWeight,
                            CWTWeightFactor,
                            CWTActive
                            )
                            select 
	                            CarrierServiceID,
	                            SiteAccountID, 
	                            0,
	                            0,
	                            case when len(?) = 0 then DefDimWeightFactor else ? end,
	                            case when len(?) = 0 then DefDimMinVolume else ? end,
	                            case when len(?) = 0 then DefDimMinWeight else ? end,
	                            case when len(?) = 0 then DefCWTMinShipmentRate else ? end,
	                            case when len(?) = 0 then DefCWTMinShipmentWeight else ? end,
	                            case when len(?) = 0 then DefCWTMaxShipmentWeight else ? end,
	                            case when len(?) = 0 then DefCWTMinPackageRate else ? end,
	                            case when len(?) = 0 then DefCWTMinPackageWeight else ? end,
	                            case when len(?) = 0 then DefCWTWeightFactor else ? end,
	                            case when len(?) = 0 then CWTAvailable else ? end
                            from 
	                            rstSites
	                            inner join rstSiteServices on SiteId = rstSiteServices.Site_Id and rstSites.SiteName = ? and SiteServiceCode = ?
	                            inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id  and rstSiteAccounts.AccountNumber = ?
	                            inner join rstSiteCarriers on rstSiteAccounts.SiteCarrier_Id = SiteCarrierId
	                            inner join rstCompanyServices on CompanyService_Id = CompanyServiceID  
	                            inner join rstCarrierServices on CarrierService_Id = CarrierServiceId 
	                            inner join rstCarriers on rstCarrierServices.Carrier_Id = CarrierID  and  CarrierAbbreviation = ? 
                            ;
                            ";

            // Four delete values, twenty value pairs for the case expressions, then four insert
            // values, in script order.
            var args = new StatementParameters();
            args.Add("@DeleteSiteName", siteName);
            args.Add("@DeleteSiteServiceCode", serviceCode);
            args.Add("@DeleteAccountNumber", accountNumber);
            args.Add("@DeleteCarrierAbbreviation", carrierAbbreviation);

            args.Add("@DefDimWeightFactorTest", dicProperties[CarrierServiceAttribute.DefDimWeightFactor.ToString()]);
            args.Add("@DefDimWeightFactor", dicProperties[CarrierServiceAttribute.DefDimWeightFactor.ToString()]);
            args.Add("@DefDimMinVolumeTest", dicProperties[CarrierServiceAttribute.DefDimMinVolume.ToString()]);
            args.Add("@DefDimMinVolume", dicProperties[CarrierServiceAttribute.DefDimMinVolume.ToString()]);
            args.Add("@DefDimMinWeightTest", dicProperties[CarrierServiceAttribute.DefDimMinWeight.ToString()]);
            args.Add("@DefDimMinWeight", dicProperties[CarrierServiceAttribute.DefDimMinWeight.ToString()]);
            args.Add("@DefCWTMinShipmentRateTest", dicProperties[CarrierServiceAttribute.DefCWTMinShipmentRate.ToString()]);
            args.Add("@DefCWTMinShipmentRate", dicProperties[CarrierServiceAttribute.DefCWTMinShipmentRate.ToString()]);
            args.Add("@DefCWTMinShipmentWeightTest", dicProperties[CarrierServiceAttribute.DefCWTMinShipmentWeight.ToString()]);
            args.Add("@DefCWTMinShipmentWeight", dicProperties[CarrierServiceAttribute.DefCWTMinShipmentWeight.ToString()]);
            args.Add("@DefCWTMaxShipmentWeightTest", dicProperties[CarrierServiceAttribute.DefCWTMaxShipmentWeight.ToString()]);
            args.Add("@DefCWTMaxShipmentWeight", dicProperties[CarrierServiceAttribute.DefCWTMaxShipmentWeight.ToString()]);
            args.Add("@DefCWTMinPackageRateTes", dicProperties[CarrierServiceAttribute.DefCWTMinPackageRate.ToString()]);
            args.Add("@DefCWTMinPackageRate", dicProperties[CarrierServiceAttribute.DefCWTMinPackageRate.ToString()]);
            args.Add("@DefCWTMinPackageWeightTest", dicProperties[CarrierServiceAttribute.DefCWTMinPackageWeight.ToString()]);
            args.Add("@DefCWTMinPackageWeight", dicProperties[CarrierServiceAttribute.DefCWTMinPackageWeight.ToString()]);
            args.Add("@DefCWTWeightFactorTest", dicProperties[CarrierServiceAttribute.DefCWTWeightFactor.ToString()]);
            args.Add("@DefCWTWeightFactor", dicProperties[CarrierServiceAttribute.DefCWTWeightFactor.ToString()]);
            // The flag becomes 0 or 1, so its len() test is never 0 and the service default for
            // CWTAvailable is never used here.
            args.Add("@CWTAvailableTest", Convert.ToInt32(ShipmentHelpers.fy(dicProperties[CarrierServiceAttribute.UseWeight.ToString()])));
            args.Add("@CWTAvailable", Convert.ToInt32(ShipmentHelpers.fy(dicProperties[CarrierServiceAttribute.UseWeight.ToString()])));

            args.Add("@InsertSiteName", siteName);
            args.Add("@InsertSiteServiceCode", serviceCode);
            args.Add("@InsertAccountNumber", accountNumber);
            args.Add("@InsertCarrierAbbreviation", carrierAbbreviation);

            Database.ExecuteNonQuery(DataSources.WeltaZo, query, args, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Sets the active flag of a special service per listed site. A null list becomes one empty
        /// name, which matches every site. The company flag changes only for an empty name.
        /// </summary>
        public static void UpdateSpecialServiceStatus(string[] siteNames, string carrierAbbreviation, string specialServiceName, bool isActive)
        {
            if (siteNames == null)
            {
                siteNames = new[] { string.Empty };
            }

            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(specialServiceName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceName");
            }

            if (!ManagementDataManager.IsGenericCarrier(string.Empty, carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Generic CarrierAbbreviation");
            }

            var query = @"
                            update 	rstSiteSpecialServices set Active = ?
                            from 
	                            rstSites 
	                            inner join rstSiteServices on SiteId = Site_Id and SiteName = case when len(?) = 0 then SiteName else ? end 
	                            inner join rstSiteSpecialServices on SiteServiceId = SiteService_Id 
	                            inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialService_ID = CarrierServiceSpecialServiceID 
	                            inner join rstCarrierServices on CarrierServiceId = CarrierService_ID
	                            inner join rstCarriers on CarrierId = rstCarrierServices.Carrier_Id  and CarrierAbbreviation = ?
	                            inner join rstSpecialServices on CarrierId = rstSpecialServices.Carrier_ID and SpecialServiceNAme = ?
                            ;
                            update rstCompanySpecialServices set Active = ?
                            from 
	                            rstCompanySpecialServices
	                            inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialService_ID = CarrierServiceSpecialServiceID 
	                            inner join rstCarrierServices on CarrierServiceId = CarrierService_ID
	                            inner join rstCarriers on CarrierId = rstCarrierServices.Carrier_Id  and CarrierAbbreviation = ?
	                            inner join rstSpecialServices on CarrierId = rstSpecialServices.Carrier_ID and SpecialServiceNAme = ?
                            where 1 = ?
                            ;
                            ";

            var command = new Statement();

            foreach (var siteName in siteNames)
            {
                var siteSpecialService = "@Site";
                var compnaySpecialService = "@Company";

                var args = new StatementParameters();
                args.Add(siteSpecialService + "Active", Convert.ToInt32(isActive));
                args.Add(siteSpecialService + "NameTest", siteName);
                args.Add(siteSpecialService + "Name", siteName);
                args.Add(siteSpecialService + "CarrierAbbreviation", carrierAbbreviation);
                args.Add(siteSpecialService + "SpecialService", specialServiceName);
                args.Add(compnaySpecialService + "Active", Convert.ToInt32(isActive));
                args.Add(compnaySpecialService + "CarrierAbbreviation", carrierAbbreviation);
                args.Add(compnaySpecialService + "SpecialService", specialServiceName);
                // Computed per entry, so only an empty site name also updates the company rows.
                args.Add(compnaySpecialService + "SiteName", Convert.ToInt32(siteName.Length == 0));

                command.Append(query, args);
            }

            Database.ExecuteNonQuery(DataSources.WeltaZo, command.Text, command.Parameters, true, IsolationLevel.Serializable);
        }

        #endregion

        #region Misc.

        /// <summary>
        /// True only when the site has at least one shipment. Order and package counts are read but
        /// ignored.
        /// </summary>
        private static bool CheckIfSiteRelatedDataExists(string siteName)
        {
            if (string.IsNullOrEmpty(siteName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }

            var datatable = new DataTable();
            SiteRelatedDataCounts(siteName, datatable);
            if (Database.HasRows(datatable))
            {
                var count = datatable.Rows[0]["ShipmentCount"];
                if (!Database.IsNull(count))
                {
                    return (int)count > 0;
                }
            }

            return false;
        }

        private static void SiteRelatedDataCounts(string siteName, DataTable counts)
        {
            var query = @"
                    select 
                        count(orderid) as OrderCount,
                        count(shipmentid) as ShipmentCount,
                        count(packageid) as PackageCount 
                    from 
                        rstSites 
                        inner join rstOrders on SiteId = Site_Id and SiteName = ? 
                        left join rstShipments on OrderId = Order_Id 
                        left join rstPackages on ShipmentId = Shipment_ID
                    ";

            var args = new StatementParameters();
            args.Add("@SiteName", siteName);

            Database.Fill(DataSources.WeltaZo, counts, query, args);
        }

        /// <summary>
        /// Checks across all sites: an empty site name matches every site.
        /// </summary>
        private static bool CheckIfSpecialServiceRelatedDataExists(string carrierAbbreviation)
        {
            return CheckIfSpecialServiceRelatedDataExists(string.Empty, carrierAbbreviation);
        }

        /// <summary>
        /// siteName may be empty, which means all sites, but not null.
        /// </summary>
        private static bool CheckIfSpecialServiceRelatedDataExists(string siteName, string carrierAbbreviation)
        {
            if (siteName == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }

            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            var query = @"
                        select 
	                        count(1) 
                        from 
	                        rstShipments 
	                        inner join rstCarrierServices on CarrierServiceId = CarrierService_Id
	                        inner join rstCarriers on CarrierId = Carrier_ID and CarrierAbbreviation = ?
	                        inner join rstOrders on OrderId = Order_Id 
	                        inner join rstSites on SiteId = Site_Id and SiteName = case when len(?) = 0 then SiteName else ? end 
                            ";

            var args = new StatementParameters();
            args.Add("@CarrierAbbreviation", carrierAbbreviation);
            args.Add("@SiteNameTest", siteName);
            args.Add("@SiteName", siteName);

            var result = Database.ExecuteScalar(DataSources.WeltaZo, query, args);
            return !Database.IsNull(result) && (int)result > 0;
        }

        /// <summary>
        /// Compares the licence list with the licensed carriers (ID below 9000) of the company. It
        /// returns "Add" for licence entries missing from the database and "Remove" for database
        /// entries missing from the licence. Database matching ignores case, while the licence-side
        /// check is case-sensitive. The caller's list is changed in place.
        /// </summary>
        private static Dictionary<string, string> GetLicenseCompanyCarriers(List<string> carrierAbbreviations)
        {
            if (carrierAbbreviations == null)
            {
                carrierAbbreviations = new List<string>();
            }

            if (carrierAbbreviations.Count == 0)
            {
                // An empty licence list gets one empty entry, so the list is never empty when
                // compared.
                carrierAbbreviations.Add(string.Empty);
            }

            // The generic carrier is never part of the licence diff.
            carrierAbbreviations.RemoveAll(x => x.Equals(GenericCarrierAbbreviation));

            var query = @"
select 
    CarrierAbbreviation 
from 
    rstCompanyCarriers 
    inner join rstCarriers on CarrierId = Carrier_ID and Carrier_ID < ?
order by CarrierAbbreviation 
                            ";

            var args = new StatementParameters();
            args.Add("@upperBound", 9000);

            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, query, args))
            {
                var databaseList = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                while (reader.Read())
                {
                    databaseList.Add(reader["CarrierAbbreviation"].ToString());
                }

                var diffList = new Dictionary<string, string>();

                foreach (var item in carrierAbbreviations)
                {
                    if (!databaseList.Contains(item))
                    {
                        diffList.Add(item, "Add");
                    }
                }

                foreach (var item in databaseList)
                {
                    if (!carrierAbbreviations.Contains(item))
                    {
                        diffList.Add(item, "Remove");
                    }
                }

                return diffList;
            }
        }

        /// <summary>
        /// Same diff for one site's licensed carriers. An empty licence list marks every licensed
        /// carrier of the site "Remove".
        /// </summary>
        private static Dictionary<string, string> GetLicenseSiteCarriers(string siteName, List<string> carrierAbbreviations)
        {
            if (carrierAbbreviations == null)
            {
                carrierAbbreviations = new List<string>();
            }

            var query = @"
select 
    CarrierAbbreviation 
from 
	rstSites 
	inner join rstSiteCarriers on SiteID = Site_ID and SiteName = ?
    inner join rstCarriers on CarrierId = Carrier_ID and Carrier_ID < ?
order by CarrierAbbreviation
                            ";

            var args = new StatementParameters();
            args.Add("@siteName", siteName);
            args.Add("@upperBound", 9000);

            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, query, args))
            {
                var databaseList = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                while (reader.Read())
                {
                    databaseList.Add(reader["CarrierAbbreviation"].ToString());
                }

                var diffList = new Dictionary<string, string>();

                foreach (var item in carrierAbbreviations)
                {
                    if (!databaseList.Contains(item))
                    {
                        diffList.Add(item, "Add");
                    }
                }

                foreach (var item in databaseList)
                {
                    if (!carrierAbbreviations.Contains(item))
                    {
                        diffList.Add(item, "Remove");
                    }
                }

                return diffList;
            }
        }

        /// <summary>
        /// Overwrites the single company row with the licence address. A country name not found in
        /// rstCountries sets the country ID to null. info.Address must not be null.
        /// </summary>
        private static void AddUpdateCompanyAddress(LicenseInfo info)
        {
            var query = @"
                    update rstCompany set
	                    CompanyName = @CompanyName,
	                    CompanyContact = @CompanyContact,
	                    CompanyAddress1 = @CompanyAddress1,
	                    CompanyAddress2 = @CompanyAddress2,
	                    CompanyAddress3 = @CompanyAddress3,
	                    CompanyCity = @CompanyCity,
	                    CompanyState = @CompanyState,
	                    CompanyZip = @CompanyZip,
	                    CompanyCountry_ID = (select CountryID from rstCountries where CountryName = @CountryName),
	                    CompanyPhone = @CompanyPhone,
	                    CompanyFax = @CompanyFax,
	                    CompanyEmail = @CompanyEmail
                            ";

            var args = new StatementParameters();
            args.Add("@CompanyName", info.Address.CompanyName);
            args.Add("@CompanyContact", info.Address.ContactName);
            args.Add("@CompanyAddress1", info.Address.AddressLine1);
            args.Add("@CompanyAddress2", info.Address.AddressLine2);
            args.Add("@CompanyAddress3", info.Address.AddressLine3);
            args.Add("@CompanyCity", info.Address.City);
            args.Add("@CompanyState", info.Address.State);
            args.Add("@CompanyZip", info.Address.PostalCode);
            args.Add("@CountryName", info.Address.CountryName);
            args.Add("@CompanyPhone", info.Address.PhoneNumber);
            args.Add("@CompanyFax", info.Address.FaxNumber);
            args.Add("@CompanyEmail", info.Address.EmailAddress);

            using (var data = new DatabaseClient(DataSources.WeltaZo))
            {
                data.ExecuteNonQuery(query, args);
            }
        }

        private static void AddCompanyCarrier(string carrierAbbreviation)
        {
            var args = new StatementParameters();
            args.Add("@carrierAbbreviation", carrierAbbreviation);

            using (var data = new DatabaseClient(DataSources.WeltaZo))
            {
                data.ExecuteNonQueryProcedure("pelreto_AddCompanyCarrier", args);
            }
        }

        private static void DeleteCompanyCarrier(string carrierAbbreviation)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            var args = new StatementParameters();
            args.Add("@carrierAbbreviation", carrierAbbreviation);

            using (var data = new DatabaseClient(DataSources.WeltaZo))
            {
                data.ExecuteNonQueryProcedure("pelreto_DeleteCompanyCarrier", args);
            }
        }

        /// <summary>
        /// The licence address's CompanyName is used as the site name, matching the lookups in
        /// ManageSite.
        /// </summary>
        private static void AddUpdateSiteAddress(LicenseInfo info)
        {
            var args = new StatementParameters();
            args.Add("@siteName", info.Address.CompanyName);
            args.Add("@siteContact", info.Address.ContactName);
            args.Add("@siteAddress1", info.Address.AddressLine1);
            args.Add("@siteAddress2", info.Address.AddressLine2);
            args.Add("@siteAddress3", info.Address.AddressLine3);
            args.Add("@siteCity", info.Address.City);
            args.Add("@siteState", info.Address.State);
            args.Add("@siteZip", info.Address.PostalCode);
            args.Add("@siteCountry", info.Address.CountryName);
            args.Add("@sitePhone", info.Address.PhoneNumber);
            args.Add("@siteFax", info.Address.FaxNumber);
            args.Add("@siteEmail", info.Address.EmailAddress);

            using (var data = new DatabaseClient(DataSources.WeltaZo))
            {
                data.ExecuteNonQueryProcedure("pelreto_SetSiteInfo", args);
            }
        }

        private static void AddSiteCarrierFromGenericCarriers(string siteName)
        {
            var args = new StatementParameters();
            args.Add("@siteName", siteName);

            using (var data = new DatabaseClient(DataSources.WeltaZo))
            {
                data.ExecuteNonQueryProcedure("pelreto_AddSiteCarrierFromGenericCarriers", args);
            }
        }

        private static void AddSiteCarrier(string siteName, string carrierAbbreviation)
        {
            var args = new StatementParameters();
            args.Add("@siteName", siteName);
            args.Add("@carrierAbbreviation", carrierAbbreviation);

            using (var data = new DatabaseClient(DataSources.WeltaZo))
            {
                data.ExecuteNonQueryProcedure("pelreto_AddSiteCarrier", args);
            }
        }

        private static void DeleteSiteCarrier(string siteName, string carrierAbbreviation)
        {
            if (string.IsNullOrEmpty(siteName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }

            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            var args = new StatementParameters();
            args.Add("@siteName", siteName);
            args.Add("@carrierAbbreviation", carrierAbbreviation);

            using (var data = new DatabaseClient(DataSources.WeltaZo))
            {
                data.ExecuteNonQueryProcedure("pelreto_DeleteSiteCarrier", args);
            }
        }

        /// <summary>
        /// Adds an existing company service to every site linked to the carrier, then adds its
        /// special services at those sites. Existing rows are matched by site, site carrier and
        /// service code, so a site that already has that code is skipped. Empty arguments make it
        /// do nothing.
        /// </summary>
        public static void AddGenericServiceInSites(string carrierAbbreviation, string companyServiceCode)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                return;
            }

            if (string.IsNullOrEmpty(companyServiceCode))
            {
                return;
            }

            var query = @"
insert into rstSiteServices (SiteCarrier_ID,Site_ID,CompanyService_ID,SiteServiceCode,Description,Active)
select
    sc.SiteCarrierId,
    s.SiteId,
    cs.CompanyServiceId,
    cs.CompanyServiceCode,
    cs.[Description],
    1
from 
    rstSites s
    inner join rstSiteCarriers sc on s.SiteId = sc.Site_Id 
    inner join rstCompanyCarriers cc on sc.Carrier_Id = cc.Carrier_Id
    inner join rstCarriers c on c.CarrierId = cc.Carrier_Id and CarrierAbbreviation = ?
    inner join rstCompanyServices cs on cs.CompanyCarrier_Id = cc.CompanyCarrierID and CompanyServiceCode = ?
    left join rstSiteServices on rstSiteServices.Site_ID = s.SiteID and rstSiteServices.SiteCarrier_ID = sc.SiteCarrierID and rstSiteServices.SiteServiceCode = cs.CompanyServiceCode--rstSiteServices.CompanyService_ID = cs.CompanyServiceID
where 
	rstSiteServices.SiteServiceID is null    
;
insert into rstSiteSpecialServices (CarrierServiceSpecialService_ID,SiteService_ID,Active) 
select 
    CarrierServiceSpecialServiceID,
    SiteServiceID,
    1
from 
    rstSites 
    inner join rstSiteServices on SiteID = rstSiteServices.Site_ID 
    inner join rstCompanyServices on CompanyServiceId = rstSiteServices.CompanyService_Id and rstCompanyServices.Company_Id = 1 and CompanyServiceCode = ?
    inner join rstCarrierServices on CarrierServiceId = rstCompanyServices.CarrierService_Id 
    inner join rstCarriers on CarrierID = rstCarrierServices.Carrier_ID  and CarrierAbbreviation = ?
    inner join rstCarrierServicesSpecialServices on CarrierServiceId = rstCarrierServicesSpecialServices.CarrierService_ID
    left join rstSiteSpecialServices on rstSiteSpecialServices.SiteService_ID =rstSiteServices.SiteServiceID and rstSiteSpecialServices.CarrierServiceSpecialService_ID = rstCarrierServicesSpecialServices.CarrierServiceSpecialServiceID
where 
	rstSiteSpecialServices.SiteSpecialServiceID is null
;";

            var args = new StatementParameters();
            args.Add("@CarrierAbbreviation", carrierAbbreviation);
            args.Add("@CompanyServiceCode", companyServiceCode);
            args.Add("@CompanyServiceCodeSS", companyServiceCode);
            args.Add("@CarrierAbbreviationSS", carrierAbbreviation);

            Database.ExecuteNonQuery(DataSources.WeltaZo, query, args, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Adds a company service under a new code for an existing carrier service, plus a company
        /// link for each of its special services. A null description falls back to the carrier's
        /// ServiceName. Nothing prevents a duplicate code.
        /// </summary>
        public static void AddCompanyCarrierService(string carrierAbbreviation, string carrierServiceCode, string newServiceCode, string newServiceDescription)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(carrierServiceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierServiceCode");
            }

            if (string.IsNullOrEmpty(newServiceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "NewServicecode");
            }

            var query = @"
                                insert into rstCompanyServices (CompanyCarrier_ID, CarrierService_Id, Company_ID,Active,CompanyServiceCode,Description)
                                select 
	                                CompanyCarrierID,
	                                CarrierServiceId,
	                                Company_Id,
	                                1,
	                                ?,
	                                coalesce(?,ServiceName)
                                from 
	                                rstCompanyCarriers
	                                inner join rstCarriers on CarrierId = rstCompanyCarriers.Carrier_Id and CarrierAbbreviation = ?
	                                inner join rstCarrierServices on CarrierID = rstCarrierServices.Carrier_Id and ServiceCode = ?
                                ;
                                insert into rstCompanySpecialServices (CarrierServiceSpecialService_ID,CompanyService_ID,Active)
                                select 
	                                CarrierServiceSpecialServiceID,
	                                CompanyServiceID,
	                                1
                                from 
	                                rstCompanyServices 
	                                inner join rstCompanyCarriers on CompanyCarrierID = CompanyCarrier_ID
	                                inner join rstCarriers on rstCarriers.CarrierID = rstCompanyCarriers.Carrier_ID
	                                inner join rstCarrierServices on rstCarriers.CarrierId = rstCarrierServices.Carrier_ID and CarrierAbbreviation = ? and ServiceCode = ? and CarrierServiceId = rstCompanyServices.CarrierService_Id 
	                                inner join rstCarrierServicesSpecialServices on rstCarrierServicesSpecialServices.CarrierService_Id = rstCarrierServices.CarrierServiceID
                                ;";

            var args = new StatementParameters();
            args.Add("@CompanyServiceCode", newServiceCode);
            args.Add("@CompanyServiceDescription", newServiceDescription);
            args.Add("@CarrierAbbreviation", carrierAbbreviation);
            args.Add("@CarrierServiceCode", carrierServiceCode);
            args.Add("@CarrierAbbreviationSS", carrierAbbreviation);
            args.Add("@CarrierServiceCodeSS", carrierServiceCode);

            Database.ExecuteNonQuery(DataSources.WeltaZo, query, args, true, IsolationLevel.Serializable);
        }

        public static void DeleteCompanyCarrierService(string carrierAbbreviation, string serviceCode)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ServiceCode");
            }

            var args = new StatementParameters();
            args.Add("@carrierAbbreviation", carrierAbbreviation);
            args.Add("@serviceCode", serviceCode);

            using (var data = new DatabaseClient(DataSources.WeltaZo))
            {
                data.ExecuteNonQueryProcedure("pelreto_RemoveServiceCode", args);
            }
        }

        /// <summary>
        /// Removes one special service from a company service and from that service at every site,
        /// matched by code and name.
        /// </summary>
        public static void DeleteCompanyServiceSpecialService(string carrierAbbreviation, string serviceCode, string specialServiceName)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ServiceCode");
            }

            if (string.IsNullOrEmpty(specialServiceName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceName");
            }

            var query = @"
                                    delete rstCompanySpecialServices 
                                    from 
	                                    rstCompanySpecialServices 
	                                    inner join rstCompanyServices on CompanyServiceID = CompanyService_ID  and CompanyServiceCode = ?
	                                    inner join rstCompanyCarriers on CompanyCarrierId = CompanyCarrier_ID 
	                                    inner join rstCarriers on CarrierId = Carrier_ID and CarrierAbbreviation = ?
	                                    inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceId = CarrierServiceSpecialService_Id
	                                    inner join rstSpecialServices on SpecialServiceId = SpecialService_Id and SpecialServiceName = ?
                                    ;
                                    delete rstSiteSpecialServices 
                                    from 
                                        rstSites 
                                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
                                        inner join rstSiteServices on SiteId = rstSiteServices.Site_Id and SiteCarrierId = SiteCarrier_ID 
                                        inner join rstCompanyServices on CompanyServiceId = CompanyService_Id
	                                    inner join rstCarrierServices on CarrierServiceId = rstCompanyServices.CarrierService_Id and CompanyServiceCode = ?
	                                    inner join rstCarriers on CarrierId = rstCarrierServices.Carrier_ID and CarrierAbbreviation = ?
                                        inner join rstSiteSpecialServices on SiteServiceId = SiteService_Id 
                                        inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceId = CarrierServiceSpecialService_Id
                                        inner join rstSpecialServices on SpecialServiceId = SpecialService_Id and SpecialServiceName = ?
                                    ";

            var args = new StatementParameters();
            args.Add("@ServiceCode", serviceCode);
            args.Add("@CarrierAbbreviation", carrierAbbreviation);
            args.Add("@SpecialServiceName", specialServiceName);
            args.Add("@ServiceCodeForSite", serviceCode);
            args.Add("@CarrierAbbreviationForSite", carrierAbbreviation);
            args.Add("@SpecialServiceNameForSite", specialServiceName);

            Database.ExecuteNonQuery(DataSources.WeltaZo, query, args, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Links one special service to a company service. Existing links are skipped, so repeated
        /// calls add nothing.
        /// </summary>
        public static void AddCarrierCompanySpecialServiceInformation(string carrierAbbreviation, string serviceCode, string specialServiceName)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ServiceCode");
            }

            if (string.IsNullOrEmpty(specialServiceName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceName");
            }

            var query = @"
                                insert into rstCompanySpecialServices(CompanyService_Id,CarrierServiceSpecialService_Id,Active)
                                select 
	                                CompanyServiceId,
	                                CarrierServiceSpecialServiceId,
	                                1
                                from 
	                                rstCompanyServices 
	                                inner join rstCompanyCarriers on CompanyCarrierId = CompanyCarrier_ID and CompanyServiceCode = ?
	                                inner join rstCarriers on CarrierId = Carrier_ID and CarrierAbbreviation = ?
	                                inner join rstCarrierServices on CarrierId = rstCarrierServices.Carrier_Id and CarrierServiceId = rstCompanyServices.CarrierService_Id
	                                inner join rstCarrierServicesSpecialServices on CarrierServiceId = rstCarrierServicesSpecialServices.CarrierService_Id
	                                inner join rstSpecialServices on SpecialServiceId = SpecialService_Id and SpecialServiceName = ?
	                                left join rstCompanySpecialServices on CompanyServiceId = rstCompanySpecialServices.CompanyService_ID  and CarrierServiceSpecialServiceId = rstCompanySpecialServices.CarrierServiceSpecialService_Id
                                where 
	                                rstCompanySpecialServices.CompanySpecialServiceId is null
                                    ";

            var args = new StatementParameters();
            args.Add("@ServiceCode", serviceCode);
            args.Add("@CarrierAbbreviation", carrierAbbreviation);
            args.Add("@SpecialServiceName", specialServiceName);

            Database.ExecuteNonQuery(DataSources.WeltaZo, query, args, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Changes the code and description of an existing company service. An empty description
        /// resets it to the carrier's ServiceName.
        /// </summary>
        public static void UpdateCompanyCarrierServiceInformation(string carrierAbbreviation, string serviceCode, string newServiceCode, string newServiceDescription)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ServiceCode");
            }

            if (string.IsNullOrEmpty(newServiceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "NewServiceCode");
            }

            if (!DoesCompanyCarrierServiceExist(carrierAbbreviation, serviceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemDoesNotExist, "ServiceCode", serviceCode);
            }

            var query = @"
                            update rstCompanyServices set 
	                            CompanyServiceCode = ?,
	                            rstCompanyServices.Description = case when len(?) = 0 then rstCarrierServices.ServiceName else ? end
                            from
	                            rstCompanyServices
	                            inner join rstCompanyCarriers on CompanyCarrierId = CompanyCarrier_ID and CompanyServiceCode = ?
	                            inner join rstCarriers on CarrierId = Carrier_ID and CarrierAbbreviation = ?
	                            inner join rstCarrierServices on CarrierId = rstCarrierServices.Carrier_Id and CarrierServiceId = rstCompanyServices.CarrierService_Id 
                            ";

            var args = new StatementParameters();
            args.Add("@NewServiceCode", newServiceCode);
            args.Add("@NewDescriptionTest", newServiceDescription);
            args.Add("@NewDescription", newServiceDescription);
            args.Add("@ServiceCode", serviceCode);
            args.Add("@CarrierAbbreviation", carrierAbbreviation);

            Database.ExecuteNonQuery(DataSources.WeltaZo, query, args, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// True when the company has at least one service with this code for the carrier.
        /// </summary>
        internal static bool DoesCompanyCarrierServiceExist(string carrierAbbreviation, string serviceCode)
        {
            var query = @"
                            select 
	                            count(1)
                            from 
	                            rstCompanyServices
	                            inner join rstCompanyCarriers on CompanyCarrierId = CompanyCarrier_ID and CompanyServiceCode = ?
	                            inner join rstCarriers on CarrierId = Carrier_ID and CarrierAbbreviation = ?
                            ";

            var args = new StatementParameters();
            args.Add("@serviceCode", serviceCode);
            args.Add("@carrierAbbreviation", carrierAbbreviation);

            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, args);
            if (Database.IsNull(result))
            {
                return false;
            }

            return ((int)result) > 0;
        }

        /// <summary>
        /// Lists fuel surcharge rates. A null abbreviation is sent as an empty string.
        /// </summary>
        public static List<FuelSurchargeRate> GetFuelSurchargeRates(string carrierAbbreviation)
        {
            var args = new StatementParameters();
            args.Add("@carrierAbbreviation", carrierAbbreviation ?? string.Empty);

            using (var data = new DatabaseClient(DataSources.WeltaZo))
            {
                var list = new List<FuelSurchargeRate>();

                using (var r = data.ExecuteReaderProcedure("pelreto_FuelSurchargeSelect", args))
                {
                    while (r.Read())
                    {
                        var item = new FuelSurchargeRate();
                        item.CarrierAbbreviation = r["CarrierAbbreviation"].ToString();
                        // An unknown category is read as International.
                        item.FuelSurchargeType = ShipmentHelpers.ParseEnum<FuelSurchargeType>(r["Category"].ToString(), FuelSurchargeType.International);
                        item.FuelSurchargePercent = Convert.ToDecimal(r["FuelSurchargePercent"]);

                        // An empty date leaves the property null. DBNull gives an empty string
                        // from ToString().
                        if (r["EffectiveDate"].ToString().Length > 0)
                        {
                            item.EffectiveDate = new FuelSurchargeRateEffectiveDate { Date = Convert.ToDateTime(r["EffectiveDate"]) };
                        }

                        if (r["ExpirationDate"].ToString().Length > 0)
                        {
                            item.ExpirationDate = new FuelSurchargeRateExpirationDate { Date = Convert.ToDateTime(r["ExpirationDate"]) };
                        }

                        list.Add(item);
                    }

                    return list;
                }
            }
        }

        #endregion

        #endregion
    }
}
