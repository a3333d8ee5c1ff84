/*
 * Reads and writes the site-administration data of a shipping system: sites, site services,
 * carrier accounts, rate shop groups, workstations, peripherals, peripheral profiles, and the
 * links between users, sites and workstations. The class is used through static members only,
 * since its constructor is private. Most methods build SQL text with positional ? markers, bind
 * values through StatementParameters in marker order, and run the text against the same data
 * source through Database. Readers map rows into data objects, and some call sibling loaders
 * afterwards, such as GetSites filling services and name lists and GetWorkstations filling
 * peripherals. Writers check arguments and existence first, throwing faults from
 * ShipmentHelpers.CreateFault, then often gather several statements into a Statement batch through
 * private Add* helpers so that one ExecuteNonQuery call carries them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using Bx;
using at;
using WeltaZo.Data;
using App.Shipping.Support;

namespace DataAccess {
    /// <summary>
    /// Manager for website management objects.
    /// </summary>
    internal sealed class ManagementDataManager {

        
        /// <summary>
        /// <para>
        /// Constructor.
        /// </para>
        /// </summary>
        private ManagementDataManager() {
        }
        
        
        /// <summary>
        /// <para>
        /// Gets available site services by site name and filter parameters.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="filter">Filter parameters.</param>
        public static System.Collections.Generic.List<SiteService> GetSiteServices(string siteName, SiteServiceFilterParameter[] filter) {
            // A null or empty filter array goes to GetAllSiteServices and anything else goes to
            // GetFilteredSiteServices, and the two paths return different sets. The unfiltered
            // query has no Active or generic-carrier condition, so inactive site services come
            // back too. The filtered query sets Active and IsGenericCarrier defaults before
            // applying the caller's entries. A filter naming only an unrelated attribute therefore
            // still applies those defaults.
            if (((filter == null) 
                        || (filter.Length == 0))) {
                // LoadSiteServices passes an empty array on purpose, so every site object built by
                // GetSites receives the unfiltered list from this branch.
                return ManagementDataManager.GetAllSiteServices(siteName);
            }
            else {
                // The filter array is passed through as given; GetFilteredSiteServices folds it
                // into a dictionary, so its order matters only when an attribute repeats, and then
                // the last entry wins.
                return ManagementDataManager.GetFilteredSiteServices(siteName, filter);
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Gets all site services for a site.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        private static System.Collections.Generic.List<SiteService> GetAllSiteServices(string siteName) {
            // An empty or null site name is rejected before any query runs, and the fault names
            // the parameter "siteName". LoadSiteServices reaches this check for a site whose Name
            // is empty.
            if (string.IsNullOrEmpty(siteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "siteName");
            }
            // The inner joins run from site to site service to company service to carrier service
            // to carrier, so a site service is returned only if every link in that chain exists.
            // NullIf turns a stored ServiceLevel of -1 into NULL. The datediff condition keeps
            // services whose ExpirationDate is today or later, and also services without one,
            // because a NULL date is replaced by the bound date. With today as the bound date, an
            // expiration two days ago gives -2 and the row is dropped; today's date gives 0 and
            // the row is kept.
            string query = @"
                            select 
	                            SiteName,
	                            rstCarriers.CarrierAbbreviation,
	                            rstSiteServices.SiteServiceCode,
	                            rstSiteServices.[Description] as SiteServiceDescription,
	                            rstCarrierServices.ServiceCode,
	                            rstCarrierServices.ServiceName,
                                rstCarrierServices.ServiceType,
								rstCarrierServices.ServiceTypeCode,
								NullIf(rstCarrierServices.ServiceLevel,-1) as ServiceLevel
                            from 
	                            rstSites
	                            inner join rstSiteServices on rstSites.SiteId = rstSiteServices.Site_Id
	                            inner join rstCompanyServices on rstSiteServices.CompanyService_ID = rstCompanyServices.CompanyServiceId
	                            inner join rstCarrierServices on rstCompanyServices.CarrierService_ID = rstCarrierServices.CarrierServiceID
	                            inner join rstCarriers on rstCarrierServices.Carrier_Id = rstCarriers.CarrierId
                            where 
	                            rstSites.SiteName = ? and
                                datediff(d, ?,case when rstCarrierServices.ExpirationDate is not null then rstCarrierServices.ExpirationDate else ? end) >= 0
                            ";
            // The names passed to Add do not appear in the SQL. Each value fills the next ? marker
            // in the order it is added, so these three values line up with the site name marker
            // and the two date markers, top to bottom.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            // This date is the start point of datediff, counted in days. Using DateTime.Today,
            // which has no time part, makes the comparison depend on the calendar day only.
            parameters.Add("@ExpirationDate", DateTime.Today);
            // This second copy of today replaces a NULL ExpirationDate inside the case expression.
            // datediff then compares today with today, gives 0, and the row passes the ">= 0"
            // test.
            parameters.Add("@ExpirationDateIsNull", DateTime.Today);
            // The reader is disposed when the using block ends, including on the return inside it,
            // so the list is fully built before the reader closes.
            using (System.Data.IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters)) {
                List<SiteService> list = new List<SiteService>();
                // Each row becomes one SiteService. Every column is read through ToString, and
                // DBNull.ToString() gives an empty string, so a NULL column reaches the caller as
                // "" rather than null.
                while (reader.Read()) {
                    SiteService item = new SiteService();
                    item.SiteName = reader["SiteName"].ToString();
                    item.CarrierAbbreviation = reader["CarrierAbbreviation"].ToString();
                    // The SQL column ServiceCode feeds CarrierServiceCode and ServiceName feeds
                    // CarrierServiceDescription. The property names differ from the column names,
                    // so keep this mapping in step with GetFilteredSiteServices.
                    item.CarrierServiceCode = reader["ServiceCode"].ToString();
                    item.CarrierServiceDescription = reader["ServiceName"].ToString();
                    item.SiteServiceCode = reader["SiteServiceCode"].ToString();
                    item.SiteServiceDescription = reader["SiteServiceDescription"].ToString();
                    item.ServiceType = reader["ServiceType"].ToString();
                    item.ServiceTypeCode = reader["ServiceTypeCode"].ToString();
                    // ServiceLevel was passed through NullIf in SQL, so a stored -1 arrives here
                    // as DBNull and becomes "" on the object.
                    item.ServiceLevel = reader["ServiceLevel"].ToString();
                    list.Add(item);
                }
                // If no rows match, the result is an empty list, never null.
                return list;
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Gets all site services for a site and filter parameters.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="filter">Filter parameters.</param>
        private static System.Collections.Generic.List<SiteService> GetFilteredSiteServices(string siteName, SiteServiceFilterParameter[] filter) {
            // The site-name check is repeated here because this method builds its own query and
            // needs a name for the first marker.
            if (string.IsNullOrEmpty(siteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "siteName");
            }
            // GetSiteServices sends null and empty arrays to the other method. A direct caller
            // that passes null gets a fault naming "filter".
            if ((filter == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "filter");
            }
            // The query shape is "column = case when len(?) = 0 then column else ? end": an empty
            // value compares the column with itself, and any other value requires an exact match.
            // A column holding NULL fails "column = column", so ServiceTypeCode is wrapped to '-1'
            // on both sides to keep rows with no code when that filter is empty. For the CarrierId
            // condition, a flag value of 1 sets the lower bound to 9000, the threshold
            // IsGenericCarrier uses; any other value sets it to 0. The query holds 23 markers in
            // all.
            string query = @"
                            select 
	                            SiteName,
	                            rstCarriers.CarrierAbbreviation,
	                            rstSiteServices.SiteServiceCode,
	                            rstSiteServices.[Description] as SiteServiceDescription,
	                            rstCarrierServices.ServiceCode,
	                            rstCarrierServices.ServiceName,
                                rstCarrierServices.ServiceType,
								rstCarrierServices.ServiceTypeCode,
								NullIf(rstCarrierServices.ServiceLevel,-1) as ServiceLevel
                            from 
	                            rstSites
	                            left join rstSiteServices on rstSites.SiteId = rstSiteServices.Site_Id
	                            left join rstCompanyServices on rstSiteServices.CompanyService_ID = rstCompanyServices.CompanyServiceId
	                            left join rstCarrierServices on rstCompanyServices.CarrierService_ID = rstCarrierServices.CarrierServiceID
	                            left join rstCarriers on rstCarrierServices.Carrier_Id = rstCarriers.CarrierId
                            where 
	                            rstSites.SiteName = ? and
	                            rstCarriers.CarrierAbbreviation = case when len(?) = 0 then rstCarriers.CarrierAbbreviation else ? end and
	                            rstCarrierServices.ServiceCode  = case when len(?) = 0 then rstCarrierServices.ServiceCode else ? end and
	                            rstCarrierServices.ServiceName  = case when len(?) = 0 then rstCarrierServices.ServiceName else ? end and
                                rstCarrierServices.ServiceType  = case when len(?) = 0 then rstCarrierServices.ServiceType else ? end and
                                case when rstCarrierServices.ServiceTypeCode is null then '-1' else rstCarrierServices.ServiceTypeCode end  = case when len(?) = 0 then case when rstCarrierServices.ServiceTypeCode is null then '-1' else rstCarrierServices.ServiceTypeCode end else ? end and
                                rstCarrierServices.ServiceLevel  = case when len(?) = 0 then rstCarrierServices.ServiceLevel else ? end and	
	                            rstSiteServices.SiteServiceCode = case when len(?) = 0 then rstSiteServices.SiteServiceCode else ? end and
	                            rstSiteServices.[Description] = case when len(?) = 0 then rstSiteServices.[Description] else ? end and
	                            rstSiteServices.Active = case when len(?) = 0 then rstSiteServices.Active else ? end and
                                rstCarriers.CarrierId >= case when len(?) = 0 then rstCarriers.CarrierId else case when ? = 1 then 9000 else 0 end end and 
                                datediff(d, ?,case when rstCarrierServices.ExpirationDate is not null then rstCarrierServices.ExpirationDate else ? end) >= 0
                            ";
            // The dictionary comes from ShipmentHelpers.fx for the filter enum type, and is looked
            // up by the enum member names. StringDictionary stores keys in lower case, so these
            // lookups ignore case.
            StringDictionary dic = ShipmentHelpers.fx(typeof(SiteServiceFilterAttribute));
            // These two entries are set before the loop so that a caller-supplied Active or
            // IsGenericCarrier value replaces them. Without a caller value, the filter still
            // carries "True" for Active and "False" for IsGenericCarrier.
            dic[SiteServiceFilterAttribute.Active.ToString()] = bool.TrueString;
            dic[SiteServiceFilterAttribute.IsGenericCarrier.ToString()] = bool.FalseString;
            // Attributes whose name is not a key in the dictionary are ignored. If an attribute
            // appears more than once, the last value wins because each one overwrites the entry.
            foreach(SiteServiceFilterParameter item in filter) {
                if (dic.ContainsKey(item.SiteServiceFilterAttribute.ToString())) {
                    dic[item.SiteServiceFilterAttribute.ToString()] = item.SiteServiceFilterValue;
                }
            }
            // The values below are added in marker order: the site name first, then a test value
            // and a compare value for each condition, in the order the conditions appear in the
            // SQL. Reordering a pair or a condition shifts every value after it.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            // The same dictionary value fills both markers of a condition. The first is read by
            // len() to decide whether the filter applies, and the second is the value compared.
            parameters.Add("@CarrierAbbreviationTest", dic[SiteServiceFilterAttribute.CarrierAbbreviation.ToString()]);
            parameters.Add("@CarrierAbbreviationName", dic[SiteServiceFilterAttribute.CarrierAbbreviation.ToString()]);
            parameters.Add("@ServiceCodeTest", dic[SiteServiceFilterAttribute.CarrierServiceCode.ToString()]);
            parameters.Add("@ServiceCode", dic[SiteServiceFilterAttribute.CarrierServiceCode.ToString()]);
            // The CarrierServiceDescription filter attribute is matched against the ServiceName
            // column, the same column that later fills CarrierServiceDescription on the result.
            parameters.Add("@ServiceNameTest", dic[SiteServiceFilterAttribute.CarrierServiceDescription.ToString()]);
            parameters.Add("@ServiceName", dic[SiteServiceFilterAttribute.CarrierServiceDescription.ToString()]);
            parameters.Add("@ServiceTypeTest", dic[SiteServiceFilterAttribute.ServiceType.ToString()]);
            parameters.Add("@ServiceType", dic[SiteServiceFilterAttribute.ServiceType.ToString()]);
            // A given ServiceTypeCode is compared with the wrapped column, so a service with no
            // code matches the value "-1" as well as an empty filter.
            parameters.Add("@ServiceTypeCodeTest", dic[SiteServiceFilterAttribute.ServiceTypeCode.ToString()]);
            parameters.Add("@ServiceTypeCode", dic[SiteServiceFilterAttribute.ServiceTypeCode.ToString()]);
            parameters.Add("@ServiceLevelTest", dic[SiteServiceFilterAttribute.ServiceLevel.ToString()]);
            parameters.Add("@ServiceLevel", dic[SiteServiceFilterAttribute.ServiceLevel.ToString()]);
            parameters.Add("@SiteServiceCodeTest", dic[SiteServiceFilterAttribute.SiteServiceCode.ToString()]);
            parameters.Add("@SiteServiceCode", dic[SiteServiceFilterAttribute.SiteServiceCode.ToString()]);
            parameters.Add("@SiteServiceDescriptionTest", dic[SiteServiceFilterAttribute.SiteServiceDescription.ToString()]);
            parameters.Add("@SiteServiceDescription", dic[SiteServiceFilterAttribute.SiteServiceDescription.ToString()]);
            // Active is passed through ShipmentHelpers.fy and then Convert.ToInt32, so both of its
            // markers receive integers rather than the dictionary's text.
            parameters.Add("@ActiveTest", Convert.ToInt32(ShipmentHelpers.fy(dic[SiteServiceFilterAttribute.Active.ToString()])));
            parameters.Add("@Active", Convert.ToInt32(ShipmentHelpers.fy(dic[SiteServiceFilterAttribute.Active.ToString()])));
            // The IsGenericCarrier value feeds the CarrierId condition: the first copy goes to the
            // len() test and the second to the "? = 1" test that picks the 9000 or 0 bound.
            parameters.Add("@IsGenericCarrierTest", Convert.ToInt32(ShipmentHelpers.fy(dic[SiteServiceFilterAttribute.IsGenericCarrier.ToString()])));
            parameters.Add("@IsGenericCarrier", Convert.ToInt32(ShipmentHelpers.fy(dic[SiteServiceFilterAttribute.IsGenericCarrier.ToString()])));
            parameters.Add("@ExpirationDate", DateTime.Today);
            parameters.Add("@ExpirationDateIsNull", DateTime.Today);
            // Row mapping matches GetAllSiteServices field for field, so both paths hand callers
            // identical SiteService shapes. A column added to one query needs the same change in
            // the other.
            using (System.Data.IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters)) {
                List<SiteService> list = new List<SiteService>();
                while (reader.Read()) {
                    SiteService item = new SiteService();
                    item.SiteName = reader["SiteName"].ToString();
                    item.CarrierAbbreviation = reader["CarrierAbbreviation"].ToString();
                    item.CarrierServiceCode = reader["ServiceCode"].ToString();
                    item.CarrierServiceDescription = reader["ServiceName"].ToString();
                    item.SiteServiceCode = reader["SiteServiceCode"].ToString();
                    item.SiteServiceDescription = reader["SiteServiceDescription"].ToString();
                    item.ServiceType = reader["ServiceType"].ToString();
                    item.ServiceTypeCode = reader["ServiceTypeCode"].ToString();
                    item.ServiceLevel = reader["ServiceLevel"].ToString();
                    list.Add(item);
                }
                // If the filters match nothing, the result is an empty list.
                return list;
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Gets site for the given site name.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        public static Site GetSite(string siteName) {
            // GetSite puts the name into a one-entry SiteName filter and reuses GetSites. The
            // result therefore also carries the services and name arrays that GetSites loads.
            SiteFilterParameter filter = new SiteFilterParameter();
            filter.SiteFilterAttribute = SiteFilterAttribute.SiteName;
            filter.SiteFilterValue = siteName;
            List<Site> sites = ManagementDataManager.GetSites(new SiteFilterParameter[] {
                        filter});
            // GetSites selects distinct rows, so a name matches at most one row per distinct set
            // of site columns. The first element is returned.
            if ((sites.Count > 0)) {
                return sites[0];
            }
            else {
                // When nothing matches, including a site with no carrier links, which GetSites'
                // inner join drops, a SiteNotFound fault carrying the requested name is thrown.
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Management.SiteNotFound, siteName);
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Gets sites using the given parameters.
        /// </para>
        /// </summary>
        /// <param name="filter">Filter parameter.</param>
        public static System.Collections.Generic.List<Site> GetSites(SiteFilterParameter[] filter) {
            // A null array is refused, but an empty one is accepted and returns every site that
            // passes the joins.
            if ((filter == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "filter");
            }
            // The joins to rstSiteCarriers and rstCarriers repeat a site once per linked carrier,
            // and "select distinct" folds those copies back into one row. A site without a country
            // row or without any carrier link does not appear. The carrier condition keeps sites
            // linked to the requested carrier. A NULL LogRateHistory is turned into 0 in SQL so
            // that Convert.ToBoolean later gets a value.
            string query = @"
                            select distinct
                                SiteName,
                                SiteAlias,
                                SiteContact,
                                SiteAddress1,
                                SiteAddress2,
                                SiteAddress3,
                                SiteCity,
                                SiteState,
                                SiteZip,
                                CountryName,
                                SitePhone,
                                SiteFax,
                                SiteEmail,
                                EIN,
                                rstSites.Active,
                                case when LogRateHistory is null then 0 else LogRateHistory end as LogRateHistory,
                                Timezone,
                                LocationID,
                                LocationRef1,
                                LocationRef2
                            from 
                                rstSites
                                inner join rstCountries on rstSites.SiteCountry_Id = rstCountries.CountryID
                                inner join rstSiteCarriers on SiteID = Site_ID 
                                inner join rstCarriers on CarrierID = Carrier_ID 
                            where 
                                rstSites.SiteName = case when len(?) = 0 then rstSites.SiteName else ? end and
                                rstCarriers.CarrierAbbreviation = case when len(?) = 0 then rstCarriers.CarrierAbbreviation else ? end
                            ";
            // The dictionary holds the SiteName and CarrierAbbreviation values bound below. Active
            // is not a SQL condition here; it is tested per row in code.
            StringDictionary dic = ShipmentHelpers.fx(typeof(SiteFilterAttribute));
            // Null means no Active filter. If several Active entries are given, the last one is
            // kept.
            string filterActive = null;
            foreach (SiteFilterParameter item in filter) {
                // The Active attribute is taken out of the dictionary path because the query has
                // no marker for it.
                if ((item.SiteFilterAttribute == SiteFilterAttribute.Active)) {
                    filterActive = item.SiteFilterValue;
                }
                else {
                    // Other attributes without a matching dictionary key are ignored.
                    if (dic.ContainsKey(item.SiteFilterAttribute.ToString())) {
                        dic[item.SiteFilterAttribute.ToString()] = item.SiteFilterValue;
                    }
                }
            }
            // Four values for four markers: a test value and a compare value for SiteName, then
            // the same pair for CarrierAbbreviation.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteNameTest", dic[SiteFilterAttribute.SiteName.ToString()]);
            parameters.Add("@SiteName", dic[SiteFilterAttribute.SiteName.ToString()]);
            parameters.Add("@CarrierAbbreviationTest", dic[SiteFilterAttribute.CarrierAbbreviation.ToString()]);
            parameters.Add("@CarrierAbbreviation", dic[SiteFilterAttribute.CarrierAbbreviation.ToString()]);
            // Sites are gathered first and enriched after the reader closes, so the loaders below
            // never run while this reader is still open.
            List<Site> siteList = new List<Site>();
            using (System.Data.IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters)) {
                while (reader.Read()) {
                    // Filter out site where the active requested doesn't match the site active status
                    if (((string.IsNullOrEmpty(filterActive) 
                                || (ShipmentHelpers.fi(filterActive) == false))
                                || (bool.Parse(filterActive) == Convert.ToBoolean(reader["Active"])))) {
                        // The row is kept when no Active filter was given, when ShipmentHelpers.fi
                        // returns false for it, or when the parsed value equals the row's Active
                        // flag. bool.Parse runs only if the first two tests fail. It accepts
                        // "True" or "False" in any case, with surrounding white space, and throws
                        // FormatException for anything else.
                        Site item = new Site();
                        item.Name = reader["SiteName"].ToString();
                        item.Alias = reader["SiteAlias"].ToString();
                        item.ContactName = reader["SiteContact"].ToString();
                        item.AddressLine1 = reader["SiteAddress1"].ToString();
                        item.AddressLine2 = reader["SiteAddress2"].ToString();
                        item.AddressLine3 = reader["SiteAddress3"].ToString();
                        item.City = reader["SiteCity"].ToString();
                        item.State = reader["SiteState"].ToString();
                        item.PostalCode = reader["SiteZip"].ToString();
                        item.CountryName = reader["CountryName"].ToString();
                        item.PhoneNumber = reader["SitePhone"].ToString();
                        item.FaxNumber = reader["SiteFax"].ToString();
                        item.EmailAddress = reader["SiteEmail"].ToString();
                        item.EIN = reader["EIN"].ToString();
                        // Convert.ToBoolean throws InvalidCastException on DBNull. Active is read
                        // without a fallback, while LogRateHistory is made non-null in the SQL.
                        item.IsActive = Convert.ToBoolean(reader["Active"]);
                        item.LogRateHistory = Convert.ToBoolean(reader["LogRateHistory"]);
                        item.Timezone = reader["Timezone"].ToString();
                        item.LocationID = reader["LocationID"].ToString();
                        item.LocationRef1 = reader["LocationRef1"].ToString();
                        item.LocationRef2 = reader["LocationRef2"].ToString();
                        siteList.Add(item);
                    }
                }
            }
            // Each site costs four to five more queries. LoadSiteServices must run before
            // LoadSiteCarrierAbbreviations, because the latter derives its list from site.Services
            // when services exist and queries only when they do not.
            foreach(Site site in siteList) {
                ManagementDataManager.LoadSiteServices(site);
                ManagementDataManager.LoadSiteCarrierAbbreviations(site);
                ManagementDataManager.LoadSiteRateShopGroupNames(site);
                ManagementDataManager.LoadSiteUserNames(site);
                ManagementDataManager.LoadSiteWorkstationNames(site);
            }
            // The list order follows the reader order, and the query has no order by clause.
            return siteList;
        }
        
        
        /// <summary>
        /// <para>
        /// Gets services for the given site object.
        /// </para>
        /// </summary>
        /// <param name="site">Site.</param>
        private static void LoadSiteServices(Site site) {
            // The empty filter array routes to GetAllSiteServices, so Services includes inactive
            // site services. A site with an empty Name makes that call throw a siteName fault.
            site.Services = ManagementDataManager.GetSiteServices(site.Name, new SiteServiceFilterParameter[0]).ToArray();
        }
        
        
        /// <summary>
        /// <para>
        /// Gets site workstation peripherals for the given workstation.
        /// </para>
        /// </summary>
        /// <param name="workstation">Workstation.</param>
        private static void LoadWorkstationPeripherals(Workstation workstation) {
            // Null workstations and workstations without a name are left unchanged, so their
            // Peripherals value is never set here.
            if (((workstation == null) 
                        || string.IsNullOrEmpty(workstation.WorkstationName))) {
                return;
            }
            // The WorkstationName filter matters beyond selection: GetPeripherals copies port,
            // serial and command settings onto each Peripheral only when that filter is non-empty.
            PeripheralFilterParameter filter = new PeripheralFilterParameter();
            filter.PeripheralFilterAttribute = PeripheralFilterAttribute.WorkstationName;
            filter.PeripheralFilterValue = workstation.WorkstationName;
            workstation.Peripherals = ManagementDataManager.GetPeripherals(new PeripheralFilterParameter[] {
                        filter}).ToArray();
        }
        
        
        /// <summary>
        /// <para>
        /// Gets carrier abbreviations for the given site.
        /// </para>
        /// </summary>
        /// <param name="site">Site.</param>
        private static void LoadSiteCarrierAbbreviations(Site site) {
            // When services are loaded, carrier abbreviations are taken from them without another
            // query. Distinct removes repeats and OrderBy sorts with the default string comparer;
            // for example, services on carriers "BB", "AA" and "BB" give ["AA", "BB"]. This list
            // covers only carriers that have at least one site service.
            if (((site.Services != null) 
                        && (site.Services.Count() > 0))) {
                IEnumerable<string> carrierAbbreviations = site.Services.Select(x => x.CarrierAbbreviation).Distinct();
                if ((carrierAbbreviations != null)) {
                    site.CarrierAbbreviations = carrierAbbreviations.OrderBy(x => x).ToArray();
                    return;
                }
            }
            // This fallback runs when a site has no services. It lists every carrier linked to the
            // site in rstSiteCarriers, sorted by the one selected column, and returns nothing for
            // a site whose Active flag is not 1.
            string query = @"
                            select 
	                            rstCarriers.CarrierAbbreviation
                            from 
	                            rstSites
                                inner join rstSiteCarriers on SiteId = Site_Id
                                inner join rstCarriers on Carrier_Id = CarrierId
                            where 
	                            rstSites.SiteName = ? and 
	                            rstSites.Active = 1
                            order by 1;
                            ";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", site.Name);
            using (System.Data.IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters)) {
                List<string> carrierAbbreviations = new List<string>();
                while (reader.Read()) {
                    carrierAbbreviations.Add(reader[0].ToString());
                }
                // With no rows, the property receives an empty array rather than null.
                site.CarrierAbbreviations = carrierAbbreviations.ToArray();
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Gets rate shop group names for the given site.
        /// </para>
        /// </summary>
        /// <param name="site">Site.</param>
        private static void LoadSiteRateShopGroupNames(Site site) {
            // Only groups with Active = 1 are named, sorted by name, so an inactive group that
            // GetRateShopGroups returns is missing from this array.
            string query = @"
                            select 
	                            GroupName
                            from 
	                            rstRateshopGroups inner join rstSites on rstSites.SiteId = rstRateShopGroups.Site_Id 
                            where 
	                            rstSites.SiteName = ? and 
	                            rstRateShopGroups.Active = 1
                            order by 1;
                            ";
            StatementParameters parameters = new StatementParameters();
            // One marker for the site name.
            parameters.Add("@SiteName", site.Name);
            using (System.Data.IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters)) {
                List<string> rateshopGroupNames = new List<string>();
                while (reader.Read()) {
                    rateshopGroupNames.Add(reader[0].ToString());
                }
                site.RateShopGroupNames = rateshopGroupNames.ToArray();
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Gets user names using the given site.
        /// </para>
        /// </summary>
        /// <param name="site">Site.</param>
        private static void LoadSiteUserNames(Site site) {
            // Users reach a site through rstUserSites, and only users with Active = 1 are listed,
            // sorted by user name.
            string query = @"
                            select 
	                            UserName
                            from 
	                            rstUsers 
	                            inner join rstUserSites on rstUsers.UserId = rstUserSites.User_Id
	                            inner join rstSites on rstUserSites.Site_Id = rstSites.SiteId 
                            where 
	                            rstSites.SiteName = ? and 
	                            rstUsers.Active = 1
                            order by 1;
                            ";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", site.Name);
            // An empty result gives an empty array.
            using (System.Data.IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters)) {
                List<string> userNames = new List<string>();
                while (reader.Read()) {
                    userNames.Add(reader[0].ToString());
                }
                site.UserNames = userNames.ToArray();
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Gets workstation names for the given site.
        /// </para>
        /// </summary>
        /// <param name="site">Site.</param>
        private static void LoadSiteWorkstationNames(Site site) {
            // Workstations reach a site through rstSiteWorkstations, and only workstations with
            // Active = 1 are listed, sorted by name.
            string query = @"
                            select 
	                            WorkstationName
                            from 
	                            rstWorkStations 
	                            inner join rstSiteWorkstations on WorkstationID = Workstation_ID 
	                            inner join rstSites on SiteId = rstSiteWorkstations.Site_Id 
                            where 
	                            rstSites.SiteName = ? and 
	                            rstWorkStations.Active = 1
                            order by 1;
                            ";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", site.Name);
            // An empty result gives an empty array.
            using (System.Data.IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters)) {
                List<string> workstationNames = new List<string>();
                while (reader.Read()) {
                    workstationNames.Add(reader[0].ToString());
                }
                site.WorkstationNames = workstationNames.ToArray();
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Gets rate shop groups using the given parameters.
        /// </para>
        /// </summary>
        /// <param name="filter">Filter parameter.</param>
        public static System.Collections.Generic.List<RateShopGroup> GetRateShopGroups(RateShopGroupFilterParameter[] filter) {
            // Unlike the other Get* methods, a null filter is accepted here and treated as no
            // filter, which returns every group of every site.
            if ((filter == null)) {
                filter = new RateShopGroupFilterParameter[0];
            }
            // Sites join groups with an inner join, so sites without groups do not appear. The
            // left joins keep groups that have no services, which come back as one row with NULL
            // service and account columns. The NULL AccountName and AccountNumber are wrapped to
            // '' on both sides so that an empty filter still keeps those rows. Results are sorted
            // by SiteName, then GroupName. There are ten markers.
            string query = @"
                        select 
	                        SiteName,
	                        GroupName, 
	                        rstRateShopGroups.[Description],
	                        rstRateShopGroups.Active,
	                        rstSiteServices.SiteServiceCode,
	                        rstSiteServices.[Description] as SiteServiceDescription,
	                        rstCarrierServices.ServiceCode,
	                        rstCarrierServices.ServiceName,
	                        rstCarriers.CarrierAbbreviation,
                            rstSiteAccounts.AccountName,
                            rstSiteAccounts.AccountNumber
                        from 
                                rstSites
                                inner join rstRateShopGroups on rstSites.SiteId = rstRateShopGroups.Site_Id 
                                left join rstRateShopGroupServices on rstRateShopGroups.RateShopGroupId = rstRateShopGroupServices.RateShopGroup_Id
                                left join rstSiteServices on rstRateShopGroupServices.SiteService_Id = rstSiteServices.SiteServiceId
                                left join rstCompanyServices on rstSiteServices.CompanyService_ID = rstCompanyServices.CompanyServiceId
                                left join rstCarrierServices on rstCompanyServices.CarrierService_ID = rstCarrierServices.CarrierServiceID
                                left join rstSiteAccounts on rstRateShopGroupServices.SiteAccount_Id = rstSiteAccounts.SiteAccountId  
                                left join rstCarriers on rstCarrierServices.Carrier_Id = rstCarriers.CarrierId
                        where 
                                rstSites.SiteName = case when len(?) = 0 then rstSites.SiteName else ? end and 	
                                rstRateShopGroups.GroupName = case when len(?) = 0 then rstRateShopGroups.GroupName else ? end and
                                rstRateShopGroups.Active = case when len(?) = 0 then rstRateShopGroups.Active else ? end and
                                case when rstSiteAccounts.AccountName is null then '' else rstSiteAccounts.AccountName end = case when len(?) = 0 then case when rstSiteAccounts.AccountName is null then '' else rstSiteAccounts.AccountName end else ? end and 
                                case when rstSiteAccounts.AccountNumber is null then '' else rstSiteAccounts.AccountNumber end = case when len(?) = 0 then case when rstSiteAccounts.AccountNumber is null then '' else rstSiteAccounts.AccountNumber end else ? end
                        order by 1,2
                        ";
            // The filter values are folded into the dictionary; unknown attributes are ignored and
            // a repeated attribute keeps its last value.
            StringDictionary dic = ShipmentHelpers.fx(typeof(RateShopGroupFilterAttribute));
            foreach(RateShopGroupFilterParameter item in filter) {
                if (dic.ContainsKey(item.RateShopGroupFilterAttribute.ToString())) {
                    dic[item.RateShopGroupFilterAttribute.ToString()] = item.RateShopGroupFilterValue;
                }
            }
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteNameTest", dic[RateShopGroupFilterAttribute.SiteName.ToString()]);
            parameters.Add("@SiteName", dic[RateShopGroupFilterAttribute.SiteName.ToString()]);
            parameters.Add("@GroupNameTest", dic[RateShopGroupFilterAttribute.GroupName.ToString()]);
            parameters.Add("@GroupName", dic[RateShopGroupFilterAttribute.GroupName.ToString()]);
            // The Active test marker gets the dictionary text, while the compare marker gets the
            // value from ShipmentHelpers.fy. The "is a filter given" decision therefore looks at
            // the raw text.
            parameters.Add("@ActiveTest", dic[RateShopGroupFilterAttribute.Active.ToString()]);
            parameters.Add("@Active", ShipmentHelpers.fy(dic[RateShopGroupFilterAttribute.Active.ToString()]));
            parameters.Add("@AccountNameTest", dic[RateShopGroupFilterAttribute.AccountName.ToString()]);
            parameters.Add("@AccountName", dic[RateShopGroupFilterAttribute.AccountName.ToString()]);
            parameters.Add("@AccountNumberTest", dic[RateShopGroupFilterAttribute.AccountNumber.ToString()]);
            parameters.Add("@AccountNumber", dic[RateShopGroupFilterAttribute.AccountNumber.ToString()]);
            using (System.Data.IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters)) {
                // Groups are collected per site name, and within a site a group is identified by
                // its GroupName. The same group name at two sites stays two groups.
                Dictionary<string, List<RateShopGroup>> dictionary = new Dictionary<string, List<RateShopGroup>>();
                while (reader.Read()) {
                    string siteName = reader["SiteName"].ToString();
                    if ((dictionary.ContainsKey(siteName) == false)) {
                        dictionary.Add(siteName, new List<RateShopGroup>());
                    }
                    // A SiteService is built for every row, even for a group with no services. The
                    // left-joined NULL columns then become empty strings, and the checks below
                    // decide whether the service is kept.
                    SiteService service = new SiteService();
                    service.SiteName = reader["SiteName"].ToString();
                    service.CarrierAbbreviation = reader["CarrierAbbreviation"].ToString();
                    service.CarrierServiceCode = reader["ServiceCode"].ToString();
                    service.CarrierServiceDescription = reader["ServiceName"].ToString();
                    service.SiteServiceCode = reader["SiteServiceCode"].ToString();
                    service.SiteServiceDescription = reader["SiteServiceDescription"].ToString();
                    // Each row's account columns are attached to its service, so the same site
                    // service listed with two accounts gives two SiteService entries.
                    service.SiteServiceAccount = new SiteServiceAccount();
                    service.SiteServiceAccount.SiteAccountName = reader["AccountName"].ToString();
                    service.SiteServiceAccount.SiteAccountNumber = reader["AccountNumber"].ToString();
                    // The lambda reads the reader's current GroupName while FirstOrDefault runs,
                    // which happens at once, before the next Read. The search is linear over that
                    // site's groups.
                    RateShopGroup item = dictionary[siteName].FirstOrDefault(x => (x.Name == reader["GroupName"].ToString()));
                    if ((item == null)) {
                        // The first row seen for a group supplies its Active flag and Description.
                        // Later rows for the same group contribute services only.
                        item = new RateShopGroup();
                        item.SiteName = siteName;
                        item.Name = reader["GroupName"].ToString();
                        item.IsActive = Convert.ToBoolean(reader["Active"]);
                        item.Description = reader["Description"].ToString();
                        // A service is attached only when the row carries a site service code. A
                        // group whose first row has none is created without assigning Services.
                        if ((string.IsNullOrEmpty(service.SiteServiceCode) == false)) {
                            item.Services = new SiteService[] {
                                    service};
                        }
                        dictionary[siteName].Add(item);
                    }
                    else {
                        // Later services are appended by copying the current array into a list and
                        // back, which gives a new array each time.
                        if ((string.IsNullOrEmpty(service.SiteServiceCode) == false)) {
                            List<SiteService> services = new List<SiteService>(item.Services);
                            services.Add(service);
                            item.Services = services.ToArray();
                        }
                    }
                }
                // The groups of all sites are flattened into one list. Dictionary does not
                // document its enumeration order, so the SQL order by is reflected only through
                // the order in which keys and groups were added.
                return dictionary.SelectMany(x => x.Value).ToList();
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Inserts a site sccount.
        /// </para>
        /// </summary>
        /// <param name="account">Account.</param>
        public static void InsertAccount(Account account) {
            // The account object and its name, number and carrier abbreviation are required.
            // SiteName is checked by AccountExists, which throws when it is empty.
            if ((account == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account");
            }
            if (string.IsNullOrEmpty(account.AccountName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account.AccountName");
            }
            if (string.IsNullOrEmpty(account.AccountNumber)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account.AccountNumber");
            }
            if (string.IsNullOrEmpty(account.CarrierAbbreviation)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account.CarrierAbbreviation");
            }
            // Duplicates are detected on the combination of site, carrier, account name and
            // account number. An account with the same number but a different name passes this
            // check.
            if (ManagementDataManager.AccountExists(account.SiteName, account.CarrierAbbreviation, account.AccountName, account.AccountNumber)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Management.ItemAlreadyExists, "Account");
            }
            // The batch runs three statements in order. First, if the new account is flagged
            // default, any default account for the same site and carrier is cleared. Second,
            // rstSystem.SystemCounter is incremented. Third, the new counter value is used as
            // SiteAccountID for the inserted row. For DefaultAccount, the HasAccount count forces
            // 1 when the site and carrier have no accounts yet, so the first account always
            // becomes the default; otherwise the caller's flag is used. If the site is not linked
            // to the carrier, the select yields no row and nothing is inserted.
            string query = @"
                            update rstSiteAccounts set 
	                            DefaultAccount = case when DefaultAccount = 1 and 1 = ? then 0  else  DefaultAccount end 
                            from 
	                            rstSiteAccounts
	                            inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                            inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id and SiteCarrierId = SiteCarrier_Id 
	                            inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ;
                            update rstSystem set SystemCounter = SystemCounter + 1
                            ;
                            insert into rstSiteAccounts
                            (
                                SiteAccountID,
                                SiteCarrier_ID,
                                Site_ID,
                                AccountNumber,
                                AccountName,
                                Active,
                                DefaultAccount,
                                RatingOriginZip
                            )
                            select 
                                (select SystemCounter from rstSystem),
                                SiteCarrierId,
                                SiteId,
                                ?,
                                ?,
                                ?,
                                case 
		                            when HasAccount is null then 1 
		                            when HasAccount = 0 then 1 
		                            else ?
                                end,
                                ?
                            from 
                                rstSiteCarriers 
                                inner join rstSites on SiteID = Site_Id and SiteName = ?
                                inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation =?
                                left join 
	                                (
		                                select 
			                                Count(1) as HasAccount, 
			                                SiteId as HasSiteId,
			                                SiteCarrierId as HasSiteCarrierId
		                                from 
			                                rstSiteAccounts
			                                inner join rstSites on SiteId = rstSiteAccounts.Site_Id
			                                inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id and SiteCarrierId = SiteCarrier_Id
		                                group by 
			                                SiteId,
			                                SiteCarrierId	 
	                                ) v on v.HasSiteId = SiteId and v.HasSiteCarrierId = SiteCarrierId
                            ";
            // The text and parameters are placed in a Statement so that its Text and Parameters go
            // out together in one ExecuteNonQuery call.
            Statement batch = new Statement();
            StatementParameters parameters = new StatementParameters();
            // IsDefault becomes 0 or 1 for the "1 = ?" test. With 1, every default account of the
            // site and carrier is set to 0 before the insert; with 0, the first update leaves
            // every row unchanged.
            parameters.Add("@NewStatusValue", Convert.ToInt32(account.IsDefault));
            // The next two values scope the clearing update to the account's site and carrier.
            parameters.Add("@NewStatusSiteName", account.SiteName);
            parameters.Add("@NewStatusCarrierAbbreviation", account.CarrierAbbreviation);
            // The following six values fill the select list in column order: number, name, active
            // flag, default flag for the case expression, rating origin ZIP, then the site and
            // carrier that locate the rstSiteCarriers row.
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@AccountName", account.AccountName);
            parameters.Add("@Active", Convert.ToInt32(account.IsActive));
            parameters.Add("@DefaultAccount", Convert.ToInt32(account.IsDefault));
            parameters.Add("@RatingOriginZip", account.RatingOriginZip);
            parameters.Add("@SiteName", account.SiteName);
            parameters.Add("@CarrierAbbreviation", account.CarrierAbbreviation);
            batch.Append(query, parameters);
            // The whole batch runs with IsolationLevel.Serializable, so the counter increment and
            // the read of the new counter go out in the same call.
            Database.ExecuteNonQuery(DataSources.WeltaZo, batch.Text, batch.Parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Deletes an account from our system.
        /// </para>
        /// </summary>
        /// <param name="account">Site account.</param>
        public static void DeleteAccount(Account account) {
            // Like InsertAccount, this method requires the name, number and carrier, and it needs
            // SiteName through AccountExists.
            if ((account == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account");
            }
            if (string.IsNullOrEmpty(account.AccountName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account.AccountName");
            }
            if (string.IsNullOrEmpty(account.AccountNumber)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account.AccountNumber");
            }
            if (string.IsNullOrEmpty(account.CarrierAbbreviation)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account.CarrierAbbreviation");
            }
            // A missing account raises ItemDoesNotExist naming the account, before any delete is
            // sent.
            if ((ManagementDataManager.AccountExists(account.SiteName, account.CarrierAbbreviation, account.AccountName, account.AccountNumber) == false)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Management.ItemDoesNotExist, "Account", account.AccountName);
            }
            // HasShipment is read from the object the caller passes, not from the database.
            // GetAccounts fills it from the HasShipment column, and UpdateAccountHasShipments
            // writes that column.
            if (account.HasShipment) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Management.AccountCannotBeDeleted, account.AccountNumber);
            }
            // Service configuration rows and carrier log rows that point to the account through
            // SiteAccount_Id are deleted before the account row itself. Each statement finds the
            // account by site name, account number and carrier abbreviation; the account name
            // plays no part in the deletes.
            string query = @"
                            delete from rstServiceConfigurations
                            from 
	                            rstServiceConfigurations
                                inner join rstSiteAccounts on SiteAccountId = rstServiceConfigurations.SiteAccount_Id
                                inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            delete from rstCarrierLog
                            from 
	                            rstCarrierLog
	                            inner join rstSiteAccounts on SiteAccountId = SiteAccount_Id
	                            inner join rstSites on SiteId = Site_Id 
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID
                            where
	                            SiteName = ? and 
	                            AccountNumber = ? and
	                            CarrierAbbreviation = ?
                            ;
                            delete from rstSiteAccounts
                            from 
	                            rstSiteAccounts
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ";
            // Nine values, three per statement, in the order site name, account number, carrier
            // abbreviation. That order matches each statement's markers.
            Statement batch = new Statement();
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@ServiceConfigurationsSiteName", account.SiteName);
            parameters.Add("@ServiceConfigurationsAccountNumber", account.AccountNumber);
            parameters.Add("@ServiceConfigurationsCarrierAbbreviation", account.CarrierAbbreviation);
            parameters.Add("@CarrierLogSiteName", account.SiteName);
            parameters.Add("@CarrierLogAccountNumber", account.AccountNumber);
            parameters.Add("@CarrierLogCarrierAbbreviation", account.CarrierAbbreviation);
            parameters.Add("@AccountsSiteName", account.SiteName);
            parameters.Add("@AccountsAccountNumber", account.AccountNumber);
            parameters.Add("@AccountsCarrierAbbreviation", account.CarrierAbbreviation);
            batch.Append(query, parameters);
            // All three deletes go out in one batch with IsolationLevel.Serializable.
            Database.ExecuteNonQuery(DataSources.WeltaZo, batch.Text, batch.Parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Updates the given account for the given site.
        /// </para>
        /// </summary>
        /// <param name="account">Site account.</param>
        public static void UpdateAccount(Account account) {
            // The same argument and existence checks as DeleteAccount apply, except that
            // HasShipment is not checked, so accounts with shipments can be updated.
            if ((account == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account");
            }
            if (string.IsNullOrEmpty(account.AccountName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account.AccountName");
            }
            if (string.IsNullOrEmpty(account.AccountNumber)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account.AccountNumber");
            }
            if (string.IsNullOrEmpty(account.CarrierAbbreviation)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account.CarrierAbbreviation");
            }
            if ((ManagementDataManager.AccountExists(account.SiteName, account.CarrierAbbreviation, account.AccountName, account.AccountNumber) == false)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Management.ItemDoesNotExist, "Account", account.AccountName);
            }
            // The first update clears the default flag on every account of the site and carrier,
            // including this one, when the new flag is 1. The second then writes this account's
            // Active and DefaultAccount. For example, with A1 as the default and A2 updated to
            // default, A1 ends at 0 and A2 at 1. Updating the current default to IsDefault false
            // clears it and leaves the pair with no default.
            string query = @"
                            update rstSiteAccounts set 
	                            DefaultAccount = case when DefaultAccount = 1 and 1 = ? then 0  else  DefaultAccount end 
                            from 
	                            rstSiteAccounts
	                            inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                            inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id and SiteCarrierId = SiteCarrier_Id 
	                            inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ;
                            update rstSiteAccounts set Active = ?, DefaultAccount = ?
                            from 
	                            rstSiteAccounts
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ?
                            ";
            // Eight values: three for the clearing update, then active, default, site, account
            // number and carrier for the second update, matching marker order.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@NewStatusValue", Convert.ToInt32(account.IsDefault));
            parameters.Add("@NewStatusSiteName", account.SiteName);
            parameters.Add("@NewStatusCarrierAbbreviation", account.CarrierAbbreviation);
            parameters.Add("@Active", Convert.ToInt32(account.IsActive));
            parameters.Add("@DefaultAccount", Convert.ToInt32(account.IsDefault));
            parameters.Add("@SiteName", account.SiteName);
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@CarrierAbbreviation", account.CarrierAbbreviation);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Sets account name.
        /// </para>
        /// </summary>
        /// <param name="account">Site account.</param>
        /// <param name="newAccountName">Account name.</param>
        public static void SetAccountName(Account account, string newAccountName) {
            // The new name is required alongside the current name, number and carrier.
            if ((account == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account");
            }
            if (string.IsNullOrEmpty(newAccountName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "NewAccountName");
            }
            if (string.IsNullOrEmpty(account.AccountName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account.AccountName");
            }
            if (string.IsNullOrEmpty(account.AccountNumber)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account.AccountNumber");
            }
            if (string.IsNullOrEmpty(account.CarrierAbbreviation)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account.CarrierAbbreviation");
            }
            // The current record is found by its old name together with the site, carrier and
            // number. The update below, however, matches by site, number and carrier only.
            if ((ManagementDataManager.AccountExists(account.SiteName, account.CarrierAbbreviation, account.AccountName, account.AccountNumber) == false)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Management.ItemDoesNotExist, "Account", account.AccountName);
            }
            // Every account row at the site with this number and carrier gets the new name,
            // whatever its old name.
            string query = @"update rstSiteAccounts set AccountName = ?
	                            from 
		                            rstSiteAccounts
		                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
		                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
		                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ?
                            ";
            // The new name comes first because its marker is in the SET clause, ahead of the join
            // markers.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@NewAccountName", newAccountName);
            parameters.Add("@SiteName", account.SiteName);
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@CarrierAbbreviation", account.CarrierAbbreviation);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Gets a collection of sitea accounts for the given site name.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        public static System.Collections.Generic.List<Account> GetAccounts(string siteName) {
            // A null site name becomes empty, which turns the SiteName condition into a no-op and
            // lists the accounts of all sites.
            if ((siteName == null)) {
                siteName = string.Empty;
            }
            // Accounts join site carriers and carriers with inner joins, so an account whose
            // carrier link is gone does not appear. Rows are sorted by site name, carrier
            // abbreviation, then account name.
            string query = @"
                    select 
	                    rstSites.SiteName,
	                    rstCarriers.CarrierAbbreviation,
 	                    rstSiteAccounts.AccountName,
      	                rstSiteAccounts.AccountNumber,
      	                rstSiteAccounts.DefaultAccount,
      	                rstSiteAccounts.Active,
      	                rstSiteAccounts.RatingOriginZip,
                        rstSiteAccounts.HasShipment
                    from 
	                    rstSites
	                    inner join rstSiteAccounts on rstSites.SiteId = rstSiteAccounts.Site_Id 
	                    inner join rstSiteCarriers on rstSiteAccounts.SiteCarrier_Id = rstSiteCarriers.SiteCarrierID
	                    inner join rstCarriers on rstSiteCarriers.Carrier_Id = rstCarriers.CarrierId
                    where 
	                    rstSites.SiteName = case when len(?) = 0 then rstSites.SiteName else ? end 
                    order by 1,2,3
                    ";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteNameTest", siteName);
            parameters.Add("@SiteName", siteName);
            using (System.Data.IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters)) {
                List<Account> list = new List<Account>();
                while (reader.Read()) {
                    Account item = new Account();
                    item.SiteName = reader["SiteName"].ToString();
                    item.CarrierAbbreviation = reader["CarrierAbbreviation"].ToString();
                    item.AccountName = reader["AccountName"].ToString();
                    item.AccountNumber = reader["AccountNumber"].ToString();
                    // DefaultAccount, Active and HasShipment go through Convert.ToBoolean, which
                    // throws InvalidCastException on DBNull, so these columns must hold values.
                    item.IsDefault = Convert.ToBoolean(reader["DefaultAccount"]);
                    item.IsActive = Convert.ToBoolean(reader["Active"]);
                    item.RatingOriginZip = reader["RatingOriginZip"].ToString();
                    item.HasShipment = Convert.ToBoolean(reader["HasShipment"]);
                    list.Add(item);
                }
                return list;
            }
        }

        /// <summary>
        /// <para>
        /// Gets a bool indicating if a carrier is generic.
        /// </para>
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier Abbreviation.</param>
        public static bool IsGenericCarrier(string siteName, string carrierAbbreviation) {
            // A carrier counts as generic when its CarrierId is 9000 or above, the same bound
            // GetFilteredSiteServices applies.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("CarrierAbbreviation", carrierAbbreviation);
            // ExecuteScalar gives null when no carrier has the abbreviation, and
            // Convert.ToInt32(null) is 0, so an unknown abbreviation returns false instead of
            // throwing. If several carriers share the abbreviation, the first row's value is used.
            int result = Convert.ToInt32(Database.ExecuteScalar(DataSources.WeltaZo, "Select case when CarrierId >= 9000 then 1 else 0 end from rstCarriers where carrierAbbreviation = ?", parameters));
            return (result == 1);
        }


        /// <summary>
        /// <para>
        /// Gets workstations using the given filter.
        /// </para>
        /// </summary>
        /// <param name="filter">Filter parameters.</param>
        public static System.Collections.Generic.List<Workstation> GetWorkstations(WorkstationFilterParameter[] filter) {
            // A null filter is refused with a "filter" fault; an empty array returns every
            // workstation.
            if ((filter == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "filter");
            }
            // The left joins keep workstations without sites or users and repeat each workstation
            // once per site and user pair. The order by WorkstationName keeps a workstation's rows
            // together, which the grouping loop below depends on. SiteName is coalesced to an
            // empty string so that workstations without a site pass when the site filter is empty.
            string query = @"
                        select 
	                        WorkstationName,
	                        WorkstationDescription,
	                        rstWorkstations.Active,
	                        SiteName,
	                        UserName,
                            ClientManagerPort
                        from 
	                        rstWorkstations
	                        left join rstSiteWorkstations on WorkstationId = rstSiteWorkstations.Workstation_Id
                            left join rstSites on rstSiteWorkstations.Site_ID = rstSites.SiteId
	                        left join rstUserWorkstations on rstWorkstations.WorkstationID = rstUserWorkstations.Workstation_ID
	                        left join rstUsers on rstUserWorkstations.User_ID = rstUsers.UserID
                        where
	                        coalesce(rstSites.SiteName,space(0)) = case when len(?) = 0 then coalesce(rstSites.SiteName, space(0)) else ? end and
	                        WorkstationName = case when len(?) = 0 then WorkstationName else ? end and
	                        rstWorkstations.Active = case when len(?) = 0 then rstWorkstations.Active else ? end
                        order by WorkstationName
                          ";
            // The filter values are folded into the dictionary; unknown attributes are ignored and
            // the last repeat wins.
            StringDictionary dic = ShipmentHelpers.fx(typeof(WorkstationFilterAttribute));
            foreach(WorkstationFilterParameter item in filter) {
                if (dic.ContainsKey(item.WorkstationFilterAttribute.ToString())) {
                    dic[item.WorkstationFilterAttribute.ToString()] = item.WorkstationFilterValue;
                }
            }
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteNameTest", dic[WorkstationFilterAttribute.SiteName.ToString()]);
            parameters.Add("@SiteName", dic[WorkstationFilterAttribute.SiteName.ToString()]);
            parameters.Add("@WorkstationNameTest", dic[WorkstationFilterAttribute.WorkstationName.ToString()]);
            parameters.Add("@WorkstationName", dic[WorkstationFilterAttribute.WorkstationName.ToString()]);
            // The IsActive entry is reduced to "1" or "" through ShipmentHelpers.fy. The filter
            // can therefore ask for active workstations or leave Active unfiltered, but cannot
            // select inactive ones.
            parameters.Add("@IsActiveTest", ShipmentHelpers.fy(dic[WorkstationFilterAttribute.IsActive.ToString()]) ? "1" : string.Empty);
            parameters.Add("@IsActive", ShipmentHelpers.fy(dic[WorkstationFilterAttribute.IsActive.ToString()]) ? "1" : string.Empty);
            using (System.Data.IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters)) {
                // These lists collect the distinct users and sites of the workstation currently
                // being read, and are flushed into it when the name changes.
                List<string> userNames = new List<string>();
                List<string> siteNames = new List<string>();
                string lastName = string.Empty;
                // This placeholder is never added to the list. It only receives a flush if names
                // were gathered before the first real workstation, which does not happen because
                // both lists start empty.
                Workstation item = new Workstation();
                List<Workstation> list = new List<Workstation>();
                while (reader.Read()) {
                    // Parse result into workstations.
                    if ((lastName != reader["WorkstationName"].ToString())) {
                        // The previous workstation is finished before the next one starts. For
                        // example, rows (WS1, u1, s1), (WS1, u2, s1), (WS2, "", "") give WS1 the
                        // users [u1, u2] and the sites [s1]. WS2's arrays are left unset.
                        if ((userNames.Count > 0)) {
                            item.UserNames = userNames.ToArray();
                        }
                        if ((siteNames.Count > 0)) {
                            item.SiteNames = siteNames.ToArray();
                        }
                        // The new name becomes the break key, and the lists are cleared only after
                        // their contents were copied into the previous item.
                        lastName = reader["WorkstationName"].ToString();
                        userNames.Clear();
                        siteNames.Clear();
                        item = new Workstation();
                        item.WorkstationName = lastName;
                        item.WorkstationDescription = reader["WorkstationDescription"].ToString();
                        item.IsActive = Convert.ToBoolean(reader["Active"]);
                        item.ClientManagerPort = reader["ClientManagerPort"].ToString();
                        // The item is added at once; its name arrays are filled later, when its
                        // group ends or after the loop.
                        list.Add(item);
                    }
                    // If user name not empty add it to the array.
                    if (((reader["UserName"].ToString().Length > 0) 
                        && (userNames.Contains(reader["UserName"].ToString()) == false))) {
                        // The site and user join repeats each user once per site, so Contains
                        // keeps a single copy. A NULL user name from the left join becomes "" and
                        // is skipped by the length test.
                        userNames.Add(reader["UserName"].ToString());
                    }
                    // If site name not empty add it to the array.
                    if (((reader["SiteName"].ToString().Length > 0) 
                        && (siteNames.Contains(reader["SiteName"].ToString()) == false))) {
                        // Sites repeat once per user in the same way, and the same Contains check
                        // removes repeats.
                        siteNames.Add(reader["SiteName"].ToString());
                    }
                }
                // The last workstation never sees a name change, so its collected users and sites
                // are assigned here.
                if ((list.Count > 0)) {
                    if ((userNames.Count > 0)) {
                        list[(list.Count - 1)].UserNames = userNames.ToArray();
                    }
                    if ((siteNames.Count > 0)) {
                        list[(list.Count - 1)].SiteNames = siteNames.ToArray();
                    }
                }
                // Each workstation costs one more query for its peripherals. Workstations without
                // a name are skipped inside the loader.
                foreach(Workstation workstation in list) {
                    ManagementDataManager.LoadWorkstationPeripherals(workstation);
                }
                return list;
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Gets peripheral for the given peripheral name.
        /// </para>
        /// </summary>
        /// <param name="peripheralName">Peripheral name.</param>
        public static Peripheral GetPeripheral(string peripheralName) {
            // The name goes in as a PeripheralName filter. In GetPeripherals, that value fills the
            // markers of the WorkstationPeripheralName condition.
            PeripheralFilterParameter filter = new PeripheralFilterParameter();
            filter.PeripheralFilterAttribute = PeripheralFilterAttribute.PeripheralName;
            filter.PeripheralFilterValue = peripheralName;
            List<Peripheral> peripherals = ManagementDataManager.GetPeripherals(new PeripheralFilterParameter[] {
                        filter});
            // With no WorkstationName filter, the first match carries catalog fields only, and the
            // per-workstation settings stay unset.
            if ((peripherals.Count > 0)) {
                return peripherals[0];
            }
            // When nothing matches, a NotFound fault carrying the requested name is thrown.
            throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.NotFound, peripheralName);
        }
        
        
        /// <summary>
        /// <para>
        /// Gets peripherals using the given parameters.
        /// </para>
        /// </summary>
        /// <param name="filter">Filter parameter.</param>
        public static System.Collections.Generic.List<Peripheral> GetPeripherals(PeripheralFilterParameter[] filter) {
            // A null filter is refused; an empty array lists every peripheral, one row per
            // distinct link.
            if ((filter == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "filter");
            }
            // The left outer joins keep peripherals that have no workstation link. GROUP BY over
            // all selected columns removes duplicate rows the way DISTINCT would, and results are
            // sorted by PeripheralName. When a peripheral has no link and its filter is empty,
            // both sides of the WorkstationPeripheralName condition become '' and the row is kept.
            // When a name is given, an unlinked peripheral gives NULL on the left and fails the
            // comparison. The WorkstationName condition follows the same rule.
            string query = @"
                        select 
	                        PeripheralName,
	                        PeripheralType,
	                        Manufacturer,
	                        ModelNumber,
                            rstWorkstationPeripherals.WorkstationPeripheralName,
                            rstWorkstationPeripherals.WorkstationPeripheralDesc,
	                        rstWorkstationPeripherals.Port,
	                        rstWorkstationPeripherals.BitRate,
	                        rstWorkstationPeripherals.Parity,
	                        rstWorkstationPeripherals.DataBits,
	                        rstWorkstationPeripherals.StopBits,
	                        rstWorkstationPeripherals.FlowControl,
	                        rstWorkstationPeripherals.WindowsDeviceName,
	                        ConnectMode,
	                        rstWorkstationPeripherals.CmdPrefix,
	                        rstWorkstationPeripherals.Cmd,
	                        rstWorkstationPeripherals.CmdSuffix,
	                        rstWorkstationPeripherals.VendorID,
	                        rstWorkstationPeripherals.ProductID
                        from 
	                        rstPeripherals
	                        left outer join rstWorkstationPeripherals on PeripheralID = rstWorkstationPeripherals.Peripheral_ID
	                        left outer join rstWorkstations on rstWorkstationPeripherals.Workstation_ID = WorkstationID
                        where 
	                        --rstPeripherals.PeripheralName = case when len(?) = 0 then rstPeripherals.PeripheralName else ? end and
                            case when rstWorkstationPeripherals.WorkstationPeripheralName is null and len(?) = 0 then space(0) else WorkstationPeripheralName end = case when rstWorkstationPeripherals.WorkstationPeripheralName is null then space(0) else case when len(?) = 0 then WorkstationPeripheralName else ? end end and 
	                        rstPeripherals.PeripheralType  = case when len(?) = 0 then rstPeripherals.PeripheralType else ? end and
	                        rstPeripherals.Manufacturer  = case when len(?) = 0 then rstPeripherals.Manufacturer else ? end and	
	                        rstPeripherals.ModelNumber  = case when len(?) = 0 then rstPeripherals.ModelNumber else ? end and 
	                        case when rstWorkstations.WorkstationID is null and len(?) = 0 then space(0) else WorkstationName end = case when rstWorkstations.WorkstationID is null then space(0) else case when len(?) = 0 then WorkstationName else ? end end 
                        group by 
	                        PeripheralName,
	                        PeripheralType,
	                        Manufacturer,
	                        ModelNumber,
                            rstWorkstationPeripherals.WorkstationPeripheralName,
                            rstWorkstationPeripherals.WorkstationPeripheralDesc,
	                        rstWorkstationPeripherals.Port,
	                        rstWorkstationPeripherals.BitRate,
	                        rstWorkstationPeripherals.Parity,
	                        rstWorkstationPeripherals.DataBits,
	                        rstWorkstationPeripherals.StopBits,
	                        rstWorkstationPeripherals.FlowControl,
	                        rstWorkstationPeripherals.WindowsDeviceName,
	                        ConnectMode,
	                        rstWorkstationPeripherals.CmdPrefix,
	                        rstWorkstationPeripherals.Cmd,
	                        rstWorkstationPeripherals.CmdSuffix,
	                        rstWorkstationPeripherals.VendorID,
	                        rstWorkstationPeripherals.ProductID
                        order by PeripheralName  	
                          ";
            // The filter values are folded into the dictionary; unknown attributes are ignored and
            // the last repeat wins.
            StringDictionary dic = ShipmentHelpers.fx(typeof(PeripheralFilterAttribute));
            foreach(PeripheralFilterParameter item in filter) {
                if (dic.ContainsKey(item.PeripheralFilterAttribute.ToString())) {
                    dic[item.PeripheralFilterAttribute.ToString()] = item.PeripheralFilterValue;
                }
            }
            // The active conditions hold twelve markers, and twelve values are added below in the
            // same order.
            StatementParameters parameters = new StatementParameters();
            // The three PeripheralName values fill, in turn, the len() test on the left of the
            // WorkstationPeripheralName condition, the len() test on the right, and the value
            // compared.
            parameters.Add("@PeripheralNameTestA", dic[PeripheralFilterAttribute.PeripheralName.ToString()]);
            parameters.Add("@PeripheralNameTestB", dic[PeripheralFilterAttribute.PeripheralName.ToString()]);
            parameters.Add("@PeripheralName", dic[PeripheralFilterAttribute.PeripheralName.ToString()]);
            // Type, manufacturer and model each take a test value and a compare value.
            parameters.Add("@PeripheralTypeTest", dic[PeripheralFilterAttribute.PeripheralType.ToString()]);
            parameters.Add("@PeripheralType", dic[PeripheralFilterAttribute.PeripheralType.ToString()]);
            parameters.Add("@ManufacturerTest", dic[PeripheralFilterAttribute.Manufacturer.ToString()]);
            parameters.Add("@Manufacturer", dic[PeripheralFilterAttribute.Manufacturer.ToString()]);
            parameters.Add("@ModelNumberTest", dic[PeripheralFilterAttribute.ModelNumber.ToString()]);
            parameters.Add("@ModelNumber", dic[PeripheralFilterAttribute.ModelNumber.ToString()]);
            // The three WorkstationName values fill the workstation condition in the same left
            // test, right test, compare order as the PeripheralName trio.
            parameters.Add("@WorkstationNameTestA", dic[PeripheralFilterAttribute.WorkstationName.ToString()]);
            parameters.Add("@WorkstationNameTestB", dic[PeripheralFilterAttribute.WorkstationName.ToString()]);
            parameters.Add("@WorkstationName", dic[PeripheralFilterAttribute.WorkstationName.ToString()]);
            using (System.Data.IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters)) {
                List<Peripheral> list = new List<Peripheral>();
                while (reader.Read()) {
                    // Each grouped row becomes its own Peripheral. Without a workstation filter, a
                    // peripheral linked to several workstations may therefore appear once per
                    // distinct link, with identical visible fields.
                    Peripheral item = new Peripheral();
                    item.PeripheralName = reader["PeripheralName"].ToString();
                    item.PeripheralType = reader["PeripheralType"].ToString();
                    item.Manufacturer = reader["Manufacturer"].ToString();
                    item.ModelNumber = reader["ModelNumber"].ToString();
                    item.ConnectMode = reader["ConnectMode"].ToString();
                    // Link-level settings such as port, serial parameters and commands are copied
                    // only when a workstation was named. Otherwise rows from different
                    // workstations would mix their settings under a single catalog peripheral.
                    if (dic[PeripheralFilterAttribute.WorkstationName.ToString()].Length > 0) {
                        item.WorkstationPeripheralName = reader["WorkstationPeripheralName"].ToString();
                        item.WorkstationPeripheralDesc = reader["WorkstationPeripheralDesc"].ToString();
                        item.Port = reader["Port"].ToString();
                        item.BitRate = reader["BitRate"].ToString();
                        item.Parity = reader["Parity"].ToString();
                        item.DataBits = reader["DataBits"].ToString();
                        item.StopBits = reader["StopBits"].ToString();
                        item.FlowControl = reader["FlowControl"].ToString();
                        item.WindowsDeviceName = reader["WindowsDeviceName"].ToString();
                        item.CmdPrefix = reader["CmdPrefix"].ToString();
                        item.Cmd = reader["Cmd"].ToString();
                        item.CmdSuffix = reader["CmdSuffix"].ToString();
                        item.VendorID = reader["VendorID"].ToString();
                        item.ProductID = reader["ProductID"].ToString();
                    }
                    list.Add(item);
                }
                return list;
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Gets peripheral profiles using the given parameters.
        /// </para>
        /// </summary>
        /// <param name="filter">Filter parameter.</param>
        public static System.Collections.Generic.List<PeripheralProfile> GetPeripheralProfiles(ProfileFilterParameter[] filter) {
            // A null filter is refused; an empty array returns every profile together with every
            // catalog peripheral.
            if ((filter == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "filter");
            }
            // The first select returns stored profiles with their linked peripherals and per-link
            // settings. The union adds one pseudo-profile per catalog peripheral, named after the
            // peripheral, using the peripheral type as description and NULL settings. UNION drops
            // identical rows. Both halves filter by the same name, and the rows are sorted by
            // profile name so that each profile's rows are adjacent.
            string query = @"
                        select 
	                        PeripheralProfileName,
	                        PeripheralProfileDesc,
	                        PeripheralName,
	                        PeripheralType,
	                        Manufacturer,
	                        ModelNumber,
	                        Port,
	                        BitRate,
	                        Parity,
	                        DataBits,
	                        StopBits,
	                        FlowControl,
	                        WindowsDeviceName,
	                        ConnectMode,
	                        CmdPrefix,
	                        Cmd,
	                        CmdSuffix,
	                        VendorID,
	                        ProductID
                        from 
	                        rstPeripheralProfiles
	                        left join rstPeripheralProfilePeripherals on PeripheralProfileId = PeripheralProfile_Id
	                        left join rstPeripherals on Peripheral_Id = PeripheralID
                        where 
	                        rstPeripheralProfiles.PeripheralProfileName = case when len(?) = 0 then rstPeripheralProfiles.PeripheralProfileName else ? end
                        union 
	                        select 
                            PeripheralName as PeripheralProfileName,
                            PeripheralType as PeripheralProfileDesc,
                            PeripheralName,
                            PeripheralType,
                            Manufacturer,
                            ModelNumber,
                            null as Port,
                            null as BitRate,
                            null as Parity,
                            null as DataBits,
                            null as StopBits,
                            null as FlowControl,
                            null as WindowsDeviceName,
                            ConnectMode,
	                        null as CmdPrefix,
	                        null as Cmd,
	                        null as CmdSuffix,
	                        null as VendorID,
	                        null as ProductID
	                        from 
		                        rstPeripherals
	                        where 
		                        PeripheralName = case when len(?) = 0 then PeripheralName else ? end
                        order by PeripheralProfileName  	
                          ";
            // The filter values are folded into the dictionary; only the Name entry is used below.
            StringDictionary dic = ShipmentHelpers.fx(typeof(ProfileFilterAttribute));
            foreach(ProfileFilterParameter item in filter) {
                if (dic.ContainsKey(item.ProfileFilterAttribute.ToString())) {
                    dic[item.ProfileFilterAttribute.ToString()] = item.ProfileFilterValue;
                }
            }
            StatementParameters parameters = new StatementParameters();
            // The name is bound four times: a test value and a compare value for the
            // stored-profile half, then the same pair for the peripheral half.
            parameters.Add("@NameTestA", dic[ProfileFilterAttribute.Name.ToString()]);
            parameters.Add("@NameA", dic[ProfileFilterAttribute.Name.ToString()]);
            parameters.Add("@NameTestB", dic[ProfileFilterAttribute.Name.ToString()]);
            parameters.Add("@NameB", dic[ProfileFilterAttribute.Name.ToString()]);
            using (System.Data.IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters)) {
                List<PeripheralProfile> list = new List<PeripheralProfile>();
                // The peripherals of the profile currently being read are collected here and
                // flushed into it when the profile name changes.
                List<Peripheral> children = new List<Peripheral>();
                string lastName = string.Empty;
                PeripheralProfile item = new PeripheralProfile();
                while (reader.Read()) {
                    // Parse result into profiles.
                    if ((lastName != reader["PeripheralProfileName"].ToString())) {
                        // The previous profile receives its peripherals before the next profile
                        // starts. For example, rows (P1, a), (P1, b), (P2, c) give P1 the
                        // peripherals [a, b], and P2 receives [c] after the loop.
                        if ((children.Count > 0)) {
                            item.Peripherals = children.ToArray();
                        }
                        // Profiles are split on a change of name alone. A stored profile and a
                        // pseudo-profile with the same name therefore merge into one entry.
                        lastName = reader["PeripheralProfileName"].ToString();
                        children.Clear();
                        item = new PeripheralProfile();
                        item.Name = lastName;
                        item.Description = reader["PeripheralProfileDesc"].ToString();
                        list.Add(item);
                    }
                    // Add a new peripheral for profiles.
                    Peripheral child = new Peripheral();
                    // Every row adds a child. A stored profile with no linked peripherals yields
                    // one all-NULL row from the left joins, so it still gets one Peripheral whose
                    // fields are all empty strings.
                    child.PeripheralName = reader["PeripheralName"].ToString();
                    child.PeripheralType = reader["PeripheralType"].ToString();
                    child.Manufacturer = reader["Manufacturer"].ToString();
                    child.ModelNumber = reader["ModelNumber"].ToString();
                    // For pseudo-profiles these settings are NULL in SQL and arrive here as empty
                    // strings.
                    child.Port = reader["Port"].ToString();
                    child.BitRate = reader["BitRate"].ToString();
                    child.Parity = reader["Parity"].ToString();
                    child.DataBits = reader["DataBits"].ToString();
                    child.StopBits = reader["StopBits"].ToString();
                    child.FlowControl = reader["FlowControl"].ToString();
                    child.WindowsDeviceName = reader["WindowsDeviceName"].ToString();
                    child.ConnectMode = reader["ConnectMode"].ToString();
                    child.CmdPrefix = reader["CmdPrefix"].ToString();
                    child.Cmd = reader["Cmd"].ToString();
                    child.CmdSuffix = reader["CmdSuffix"].ToString();
                    child.VendorID = reader["VendorID"].ToString();
                    child.ProductID = reader["ProductID"].ToString();
                    children.Add(child);
                }
                // The last profile never sees a name change, so its peripherals are assigned here.
                // The list is non-empty whenever children were collected, so the index is in
                // range.
                if ((children.Count > 0)) {
                    list[(list.Count - 1)].Peripherals = children.ToArray();
                }

                // Exclude profile entries that has label printers not supported.
                if (ManagementDataManager.ExcludeNotSupportedPrinters == true) {
                    // Four profile names are excluded. They are compared with each profile's Name,
                    // so a pseudo-profile named after a peripheral with one of these names is
                    // removed as well as a stored profile with that name.
                    string[] notSupportLabelPrinterNames = new string[] {
                        "Sato CL203dpi Series Printer",
                        "Datamax ProdigyMax Printer",
                        "Zebra200dpi EPL",
                        "Eltron200dpi"
                    };
                    // The comparison ignores case, so a name that differs only in letter case is
                    // removed too.
                    list.RemoveAll(x => notSupportLabelPrinterNames.Contains(x.Name, StringComparer.OrdinalIgnoreCase));
                }

                // The list keeps the SQL order, minus any removed entries.
                return list;
            }
        }

        /// <summary>
        /// <para>
        /// Gets a bool indicating whether to exclude not supported printer profiles.
        /// </para>
        /// </summary>
        private static bool ExcludeNotSupportedPrinters {
            // The setting is read on every access rather than cached, so a configuration change
            // takes effect on the next call.
            get {
                string value = global::System.Configuration.ConfigurationManager.AppSettings["ShowNotSupportedPrinterNames"];
                bool result;
                // A value that parses as true turns the exclusion off. A missing setting, "false",
                // or text TryParse rejects, such as "yes", all leave the exclusion on. TryParse
                // ignores case, so "TRUE" counts as true.
                if (value != null && Boolean.TryParse(value, out result)) {
                    if (result == true) {
                        // Show not supported printers!
                        return false;
                    }
                }
                // Exclude printer profile entries that has label printers not supported.
                return true;
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Determines if a user exists for the
        /// given user name.
        /// </para>
        /// </summary>
        /// <param name="userName">User name.</param>
        internal static bool UserExists(string userName) {
            // Empty names are refused before querying.
            if (string.IsNullOrEmpty(userName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "UserName");
            }
            string query = "select count(1) from rstUsers where rstUsers.UserName = ?";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@userName", userName);
            // count(1) always produces one row. The (int) cast unboxes the scalar, so the provider
            // must return the count as Int32.
            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);
            if (Database.IsNull(result)) {
                return false;
            }
            // Any count above zero means the user exists; duplicate user names still return true.
            return ((int)(result) > 0);
        }
        
        
        /// <summary>
        /// <para>
        /// Determines if an account exists for the
        /// given account, carrier and site.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="carrierAbbreviation">Carrier Abbreviation.</param>
        /// <param name="accountName">Account name.</param>
        /// <param name="accountNumber">Account number.</param>
        internal static bool AccountExists(string siteName, string carrierAbbreviation, string accountName, string accountNumber) {
            // Only siteName is validated here. The callers of this method check the other three
            // values themselves.
            if (string.IsNullOrEmpty(siteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "siteName");
            }
            // Site and carrier are matched by name through the joins, and the account by both
            // AccountName and AccountNumber. An account with the same number but another name does
            // not count.
            string query = @"
                            select 
                                count(1)
                            from 
                                rstSiteAccounts 
                                inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ?
                                inner join rstSiteCarriers on SiteCarrierId = SiteCarrier_Id 
                                inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation =?
                            where 
                                AccountName = ? and AccountNumber = ?
                            ";
            // Four values in marker order: site, carrier, account name, account number.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@siteName", siteName);
            parameters.Add("@CarrierAbbreviation", carrierAbbreviation);
            parameters.Add("@AccountName", accountName);
            parameters.Add("@AccountNumber", accountNumber);
            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);
            if (Database.IsNull(result)) {
                return false;
            }
            return ((int)(result) > 0);
        }
        
        
        /// <summary>
        /// <para>
        /// Determines if a site exists for the
        /// given name.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        internal static bool SiteExists(string siteName) {
            // Empty names are refused before querying.
            if (string.IsNullOrEmpty(siteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "siteName");
            }
            // A site counts as existing whatever its Active flag.
            string query = "select count(1) from rstSites where SiteName = ?";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@name", siteName);
            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);
            if (Database.IsNull(result)) {
                return false;
            }
            return ((int)(result) > 0);
        }
        
        
        /// <summary>
        /// <para>
        /// Determines if the given carrier service
        /// code exists for the given carrier abbreviation.
        /// </para>
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier Abbreviation.</param>
        /// <param name="serviceCode">Service code.</param>
        internal static bool CarrierServiceExists(string carrierAbbreviation, string serviceCode) {
            // No argument checks are made here. An empty or unknown carrier or code matches
            // nothing, and the result is false.
            string query = "select count(1) from rstCarrierServices inner join rstCarriers on CarrierId = Carrier_ID and CarrierAbbreviation = ? and ServiceCode = ?";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@carrierAbbreviation", carrierAbbreviation);
            parameters.Add("@serviceCode", serviceCode);
            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);
            if (Database.IsNull(result)) {
                return false;
            }
            return ((int)(result) > 0);
        }
        
        
        /// <summary>
        /// <para>
        /// Determines if the given carrier service
        /// code exists for the site's company.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="carrierAbbreviation">Carrier Abbreviation.</param>
        /// <param name="serviceCode">Service code.</param>
        internal static bool CompanyServiceExists(string siteName, string carrierAbbreviation, string serviceCode) {
            // The chain runs from the site to its company, the company's services, the company's
            // carriers with the given abbreviation, and finally the carrier service with the given
            // code. All of it must exist for the count to be positive.
            string query = @"
                            select 
                                count(1)
                            from 
                                rstSites
                                inner join rstCompany on CompanyId = rstSites.Company_Id and SiteName = ?
                                inner join rstCompanyServices on rstCompanyServices.Company_Id = CompanyId
                                inner join rstCompanyCarriers on CompanyCarrierId = CompanyCarrier_Id 
                                inner join rstCarriers on CarrierId = rstCompanyCarriers.Carrier_ID and CarrierAbbreviation = ?
                                inner join rstCarrierServices on CarrierId = rstCarrierServices.Carrier_Id and CarrierServiceId = CarrierService_Id and  rstCarrierServices.ServiceCode = ?
                            ";
            // Three values in marker order: site, carrier, service code.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@siteName", siteName);
            parameters.Add("@carrierAbbreviation", carrierAbbreviation);
            parameters.Add("@serviceCode", serviceCode);
            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);
            if (Database.IsNull(result)) {
                return false;
            }
            return ((int)(result) > 0);
        }
        
        
        /// <summary>
        /// <para>
        /// Determines if the given site service
        /// code exists for the site.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="carrierAbbreviation">Carrier Abbreviation.</param>
        /// <param name="serviceCode">Service code.</param>
        internal static bool SiteServiceExists(string siteName, string carrierAbbreviation, string serviceCode) {
            // The service code here is the site's own SiteServiceCode, not the carrier's code. An
            // empty carrier abbreviation makes the carrier condition a no-op, so the code is then
            // matched under any carrier.
            string query = @"
                            select 
	                            count(1)
                            from 
	                            rstSites
	                            inner join rstSiteServices on SiteId = Site_ID and SiteName = ? and SiteServiceCode = ? 
	                            inner join rstSiteCarriers on SiteCarrierId = SiteCarrier_ID 
	                            inner join rstCarriers on CarrierId = Carrier_ID and CarrierAbbreviation = case when len(?) = 0 then CarrierAbbreviation else ? end  
                            ";
            // The order follows the markers: site, site service code, then the carrier test and
            // compare values.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@siteName", siteName);
            parameters.Add("@serviceCode", serviceCode);
            parameters.Add("@carrierAbbreviationTest", carrierAbbreviation);
            parameters.Add("@carrierAbbreviation", carrierAbbreviation);
            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);
            if (Database.IsNull(result)) {
                return false;
            }
            return ((int)(result) > 0);
        }
        
        
        /// <summary>
        /// <para>
        /// Determines if there are shipments using the 
        /// given carrier and service code.
        /// </para>
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier Abbreviation.</param>
        /// <param name="serviceCode">Service code.</param>
        internal static bool HasShipmentsForService(string carrierAbbreviation, string serviceCode) {
            // Shipments are matched through their carrier service's code and carrier, across all
            // sites.
            string query = @"
                        select 
	                        count(*)
                        from 
	                        rstshipments
	                        inner join rstCarrierServices on CarrierServiceID = CarrierService_Id  and ServiceCode = ?
	                        inner join rstCarriers on CarrierId = Carrier_Id  and CarrierAbbreviation = ?
                            ";
            // The service code comes first because its marker sits in the first join.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@serviceCode", serviceCode);
            parameters.Add("@carrierAbbreviation", carrierAbbreviation);
            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);
            if (Database.IsNull(result)) {
                return false;
            }
            return ((int)(result) > 0);
        }
        
        
        /// <summary>
        /// <para>
        /// Update site account.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="accountNumber">AccountNumber.</param>
        /// <param name="hasShipments">Has shipments.</param>
        public static void UpdateAccountHasShipments(string siteName, string accountNumber, bool hasShipments) {
            // The update matches rows by site and account number only, so accounts with this
            // number under different carriers at the site are all updated.
            string query = @"
                            update rstSiteAccounts set HasShipment = ?
                            from 
	                            rstSites 
	                            inner join rstSiteAccounts on SiteId = Site_Id and SiteName = ? and AccountNumber = ?
                            ";
            StatementParameters parameters = new StatementParameters();
            // The bool is bound as is, without the Convert.ToInt32 step the other writers use.
            parameters.Add("@hasShipments", hasShipments);
            parameters.Add("@siteName", siteName);
            parameters.Add("@accountNumber", accountNumber);
            // No isolation level is passed, unlike most writers in this class.
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters);
        }
        
        
        /// <summary>
        /// <para>
        /// Determines if there are shipments using the 
        /// given carrier and special service.
        /// </para>
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier Abbreviation.</param>
        /// <param name="specialServiceName">Special service name.</param>
        internal static bool HasShipmentsForSpecialService(string carrierAbbreviation, string specialServiceName) {
            // The result adds two counts: package-level uses of the special service and
            // shipment-level uses, both limited to shipments on the given carrier. For example,
            // two package records and one shipment record give 3, so the method returns true.
            string query = @"
                            select
                            (
                            select 
                            count( PackageSpecialServiceId )
                            from 
	                            rstShipments 
	                            inner join rstCarrierServices on CarrierServiceID = CarrierService_Id  
	                            inner join rstCarriers on CarrierId = Carrier_Id  and CarrierAbbreviation = ?
	                            inner join rstPackages on ShipmentId = Shipment_Id 
	                            inner join rstPackageSpecialServices on PackageId = Package_Id 
	                            inner join rstSpecialServices  on SpecialServiceId = rstPackageSpecialServices.SpecialService_Id  and SpecialServiceName = ?
                            )
                            + 
                            (select 
                            count( ShipmentSpecialServiceId )
                            from 
	                            rstShipments 
	                            inner join rstCarrierServices on CarrierServiceID = CarrierService_Id  
	                            inner join rstCarriers on CarrierId = Carrier_Id  and CarrierAbbreviation = ?
	                            inner join rstShipmentSpecialServices on ShipmentId = Shipment_Id 
	                            inner join rstSpecialServices  on SpecialServiceId = rstShipmentSpecialServices.SpecialService_Id  and SpecialServiceName = ?
                            )

                            ";
            // The carrier and special service values are bound twice, once for each subquery, in
            // marker order.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@PackageCarrierAbbreviation", carrierAbbreviation);
            parameters.Add("@PackageSpecialService", specialServiceName);
            parameters.Add("@ShipmentCarrierAbbreviation", carrierAbbreviation);
            parameters.Add("@ShipmentSpecialService", specialServiceName);
            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);
            if (Database.IsNull(result)) {
                return false;
            }
            return ((int)(result) > 0);
        }
        
        
        /// <summary>
        /// <para>
        /// Determines if a workstation exists for the
        /// given name.
        /// </para>
        /// </summary>
        /// <param name="workstationName">Workstation name.</param>
        internal static bool WorkstationExists(string workstationName) {
            // Empty names are refused before querying; the Active flag is not considered.
            if (string.IsNullOrEmpty(workstationName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "workstationName");
            }
            string query = "select count(1) from rstworkstations where workstationName = ?";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@name", workstationName);
            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);
            if (Database.IsNull(result)) {
                return false;
            }
            return ((int)(result) > 0);
        }
        
        
        /// <summary>
        /// <para>
        /// Determines if a workstation peripheral
        /// relationship exists for the given
        /// name.
        /// </para>
        /// </summary>
        /// <param name="workstationName">Workstation name.</param>
        /// <param name="peripheralName">Peripheral name.</param>
        internal static bool WorkstationPeripheralExists(string workstationName, string peripheralName) {
            // Both names are required.
            if (string.IsNullOrEmpty(workstationName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "WorkstationName");
            }
            if (string.IsNullOrEmpty(peripheralName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "PeripheralName");
            }
            // The peripheral name is compared with WorkstationPeripheralName, the name stored for
            // this workstation's link, not with the catalog PeripheralName.
            // AddInsertWorkstationPeripheral stores PeripheralName there when no link name is
            // given.
            string query = @"select 
                                count(1)
                            from 
                                rstWorkstationPeripherals
                                inner join rstWorkstations on WorkstationId = Workstation_Id and WorkstationName = ? and WorkstationPeripheralName = ?
                            ";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@workstationName", workstationName);
            parameters.Add("@peripheralName", peripheralName);
            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);
            if (Database.IsNull(result)) {
                return false;
            }
            return ((int)(result) > 0);
        }
        
        
        /// <summary>
        /// <para>
        /// Determines if a peripheral exists for the
        /// given name and type.
        /// </para>
        /// </summary>
        /// <param name="peripheralName">Peripheral name.</param>
        /// <param name="peripheralType">Peripheral type.</param>
        internal static bool PeripheralExists(string peripheralName, string peripheralType) {
            // The name is required, while the type is compared as passed, so an empty type matches
            // only rows whose type equals it.
            if (string.IsNullOrEmpty(peripheralName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "PeripheralName");
            }
            string query = "select count(1) from rstPeripherals where PeripheralName = ? and PeripheralType = ?";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@name", peripheralName);
            parameters.Add("@type", peripheralType);
            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);
            if (Database.IsNull(result)) {
                return false;
            }
            return ((int)(result) > 0);
        }
        
        
        /// <summary>
        /// <para>
        /// Determines if a peripheral profile exists for the
        /// given name.
        /// </para>
        /// </summary>
        /// <param name="profileName">Profile name.</param>
        internal static bool PeripheralProfileExists(string profileName) {
            // Empty names are refused before querying.
            if (string.IsNullOrEmpty(profileName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "PeripheralProfileName");
            }
            string query = "select count(1) from rstPeripheralProfiles where PeripheralProfileName = ?";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@name", profileName);
            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);
            if (Database.IsNull(result)) {
                return false;
            }
            return ((int)(result) > 0);
        }
        
        
        /// <summary>
        /// <para>
        /// Inserts a peripheral profile.
        /// </para>
        /// </summary>
        /// <param name="profile">Peripheral profile.</param>
        public static void InsertPeripheralProfile(PeripheralProfile profile) {
            // The single-argument overload never replaces an existing profile.
            InsertPeripheralProfile(profile, false);
        }
        
        
        /// <summary>
        /// <para>
        /// Inserts a peripheral profile.
        /// </para>
        /// </summary>
        /// <param name="profile">Peripheral profile.</param>
        /// <param name="replaceExisting">Determines whether to replace existing peripheral profile.</param>
        public static void InsertPeripheralProfile(PeripheralProfile profile, bool replaceExisting) {
            // A null profile is refused; the profile's own name is not validated here.
            if ((profile == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "PeripheralProfile");
            }
            // Every statement is collected into this batch and sent in the single call at the end,
            // so a fault thrown while building it leaves the database untouched.
            Statement batch = new Statement();
            if (replaceExisting) {
                // When replacing, the deletes of the old profile's links and row are placed first
                // in the batch, so the insert that follows sees no row with the old name.
                ManagementDataManager.AddDeletePeripheralProfile(batch, profile.Name);
            }
            // The profile row is inserted before its links, because each link statement looks up
            // the profile ID by name and must find this row.
            string query = @"
                                insert into rstPeripheralProfiles (Company_Id, PeripheralProfileName,PeripheralProfileDesc)
                                select 
	                                1,
	                                ?,
	                                ?
                                ;
                                ";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@PeripheralProfileName", profile.Name);
            parameters.Add("@PeripheralProfileDesc", profile.Description);
            batch.Append(query, parameters);
            // A profile without peripherals is inserted with no links.
            if ((profile.Peripherals != null)) {
                foreach(Peripheral peripheral in profile.Peripherals) {
                    // Each peripheral needs a name, type and port, and must already exist in the
                    // catalog by name and type. The first failure throws before anything is sent.
                    if (string.IsNullOrEmpty(peripheral.PeripheralName)) {
                        throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Peripheral.PeripheralName");
                    }
                    if (string.IsNullOrEmpty(peripheral.PeripheralType)) {
                        throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Peripheral.PeripheralType");
                    }
                    if (string.IsNullOrEmpty(peripheral.Port)) {
                        throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Peripheral.Port");
                    }
                    if ((ManagementDataManager.PeripheralExists(peripheral.PeripheralName, peripheral.PeripheralType) == false)) {
                        throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Management.ItemDoesNotExist, "Peripheral", peripheral.PeripheralName);
                    }
                    // The profile and peripheral IDs are resolved by name through subselects when
                    // the batch runs, so they pick up the profile inserted earlier in the same
                    // batch. The remaining fourteen markers take the per-link settings in column
                    // order.
                    string query1 = @"
                                    insert into rstPeripheralProfilePeripherals
                                    (
	                                    PeripheralProfile_Id,
	                                    Peripheral_ID,
	                                    Port,
	                                    BitRate,
	                                    Parity,
	                                    DataBits,
	                                    StopBits,
	                                    FlowControl,
	                                    WindowsDeviceName,
                                        CmdPrefix,
                                        Cmd,
                                        CmdSuffix,
                                        VendorID,
                                        ProductID
                                    )
                                    select 
	                                    (select PeripheralProfileId from rstPeripheralProfiles where PeripheralProfileName = ?),
	                                    (select PeripheralID from rstPeripherals where PeripheralName = ? and PeripheralType = ?),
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
                                        ?
                                    ";
                    // Fifteen values: the profile name, the peripheral name and type for the
                    // lookups, then the twelve settings in the order of the insert's column list.
                    StatementParameters parameters1 = new StatementParameters();
                    parameters1.Add("@PeripheralProfileName", profile.Name);
                    parameters1.Add("@PeripheralName", peripheral.PeripheralName);
                    parameters1.Add("@PeripheralType", peripheral.PeripheralType);
                    parameters1.Add("@Port", peripheral.Port);
                    parameters1.Add("@BitRate", peripheral.BitRate);
                    parameters1.Add("@Parity", peripheral.Parity);
                    parameters1.Add("@DataBits", peripheral.DataBits);
                    parameters1.Add("@StopBits", peripheral.StopBits);
                    parameters1.Add("@FlowControl", peripheral.FlowControl);
                    parameters1.Add("@WindowsDeviceName", peripheral.WindowsDeviceName);
                    parameters1.Add("@CmdPrefix", peripheral.CmdPrefix);
                    parameters1.Add("@Cmd", peripheral.Cmd);
                    parameters1.Add("@CmdSuffix", peripheral.CmdSuffix);
                    parameters1.Add("@VendorID", peripheral.VendorID);
                    parameters1.Add("@ProductID", peripheral.ProductID);
                    batch.Append(query1, parameters1);
                }
            }
            // The deletes, the profile insert and all link inserts go out together with
            // IsolationLevel.Serializable.
            Database.ExecuteNonQuery(DataSources.WeltaZo, batch.Text, batch.Parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Deletes a peripheral profile.
        /// </para>
        /// </summary>
        /// <param name="profile">Peripheral profile.</param>
        public static void DeletePeripheralProfile(PeripheralProfile profile) {
            // This overload checks the object and then deletes by its Name, which the string
            // overload validates.
            if ((profile == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "PeripheralProfile");
            }
            ManagementDataManager.DeletePeripheralProfile(profile.Name);
        }
        
        
        /// <summary>
        /// <para>
        /// Deletes a peripheral profile.
        /// </para>
        /// </summary>
        /// <param name="profileName">Profile name.</param>
        public static void DeletePeripheralProfile(string profileName) {
            // An empty name is refused before the batch is built.
            if (string.IsNullOrEmpty(profileName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "ProfileName");
            }
            Statement batch = new Statement();
            // The helper always appends both deletes. An unknown name simply deletes no rows.
            ManagementDataManager.AddDeletePeripheralProfile(batch, profileName);
            if (batch.HasContent) {
                Database.ExecuteNonQuery(DataSources.WeltaZo, batch.Text, batch.Parameters, true, System.Data.IsolationLevel.Serializable);
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Deletes a peripheral profile.
        /// </para>
        /// </summary>
        /// <param name="batch">Batch to add transaction.</param>
        /// <param name="profileName">Profile name.</param>
        private static void AddDeletePeripheralProfile(Statement batch, string profileName) {
            // Link rows are deleted before the profile row, using the profile name to find both.
            string query = @"
                    delete from rstPeripheralProfilePeripherals from rstPeripheralProfilePeripherals inner join  rstPeripheralProfiles on PeripheralProfileID = PeripheralProfile_ID where PeripheralProfileName = ?
                    ;
                    delete from rstPeripheralProfiles where PeripheralProfileName = ?
                    ";
            // Both markers take the same profile name.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@rstPeripheralProfilePeripherals", profileName);
            parameters.Add("@rstPeripheralProfiles", profileName);
            batch.Append(query, parameters);
        }
        
        
        /// <summary>
        /// <para>
        /// Assigns users to the given workstation.
        /// </para>
        /// </summary>
        /// <param name="workstationName">Workstation name.</param>
        /// <param name="userNames">User names.</param>
        public static void AssignWorkstationUsers(string workstationName, string[] userNames) {
            // The workstation name and array are required, and the workstation must exist.
            if (string.IsNullOrEmpty(workstationName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "WorkstationName");
            }
            if ((userNames == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "UserNames");
            }
            if ((ManagementDataManager.WorkstationExists(workstationName) == false)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Management.ItemDoesNotExist, "Workstation", workstationName);
            }
            Statement batch = new Statement();
            // Each user name is checked while the batch is built, so an unknown user throws before
            // anything runs. An empty array adds nothing, and the HasContent test then skips the
            // database call.
            ManagementDataManager.AddAssignWorkstationUsers(batch, workstationName, userNames);
            if (batch.HasContent) {
                Database.ExecuteNonQuery(DataSources.WeltaZo, batch.Text, batch.Parameters, true, System.Data.IsolationLevel.Serializable);
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Assigns users to the given workstation.
        /// </para>
        /// </summary>
        /// <param name="batch">Batch to add transaction.</param>
        /// <param name="workstationName">Workstation name.</param>
        /// <param name="userNames">User names assigned to give workstation.</param>
        private static void AddAssignWorkstationUsers(Statement batch, string workstationName, string[] userNames) {
            // A null array adds nothing. InsertWorkstation relies on this when a workstation has
            // no UserNames.
            if ((userNames == null)) {
                return;
            }
            // The inner select resolves the user and workstation IDs by name, and the left join
            // keeps the pair only when no rstUserWorkstations row links them yet. Assigning an
            // existing pair again therefore inserts nothing.
            string query = @"
                            insert into rstUserWorkstations 
                            (
	                            User_Id, 
	                            Workstation_Id
                            )
                            select UserId,WorkstationID from
                            (
                            select 
	                            (select userId from rstUsers where username = ?) UserId,
	                            (select workstationid from rstWorkstations where WorkstationName = ?) WorkstationID
                            ) v left join rstUserWorkstations on User_Id = v.UserId and Workstation_ID = v.WorkstationID
                            where 
	                            rstUserWorkstations.UserWorkstationID is null
                            ;
                            ";
            foreach(string userName in userNames) {
                // UserExists also throws on an empty name, so blank entries in the array stop the
                // whole assignment.
                if ((ManagementDataManager.UserExists(userName) == false)) {
                    throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Management.ItemDoesNotExist, "User", userName);
                }
                // Two values per user, in marker order: user name, then workstation name.
                StatementParameters parameters = new StatementParameters();
                parameters.Add("@UserName", userName);
                parameters.Add("@WorkstationName", workstationName);
                batch.Append(query, parameters);
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Unassigns users to the given workstation.
        /// </para>
        /// </summary>
        /// <param name="workstationName">Workstation name.</param>
        /// <param name="userNames">User names.</param>
        public static void UnassignWorkstationUsers(string workstationName, string[] userNames) {
            // The workstation and array are required, but nothing is checked for existence.
            // Unknown names simply delete no rows.
            if (string.IsNullOrEmpty(workstationName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "WorkstationName");
            }
            if ((userNames == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "UserNames");
            }
            // The statement deletes the link identified by both the user name and the workstation
            // name.
            string query = @"
                        delete from rstUserWorkstations
                        from 
	                        rstUserWorkstations 
	                        inner join rstUsers on UserId = User_ID and userName = ?
	                        inner join rstWorkstations on WorkstationId = Workstation_Id  and workstationName = ?
                        ";
            Statement batch = new Statement();
            // One delete is appended per user name, each with its own user and workstation values.
            foreach(string userName in userNames) {
                StatementParameters parameters = new StatementParameters();
                parameters.Add("@UserName", userName);
                parameters.Add("@WorkstationName", workstationName);
                batch.Append(query, parameters);
            }
            Database.ExecuteNonQuery(DataSources.WeltaZo, batch.Text, batch.Parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Legacy assigns a user to the sites and workstations
        /// they will be allowed to check out.
        /// </para>
        /// </summary>
        /// <param name="userName">User name.</param>
        public static void LegacyAssignUser(string userName) {
            // The first insert links the user to every site that has at least one workstation
            // linked through rstSiteWorkstations. The second links the user to every workstation
            // linked to any site. The cross join pairs the user's ID with each candidate, and the
            // left join drops pairs that already exist. An unknown user name gives an empty user
            // set, so nothing is inserted.
            string query = @"
insert into rstUserSites (User_ID, Site_ID)	
select u.UserID, ws.Site_ID
from 
	(select UserId from rstUsers where UserName = ?) u 
	cross join 
	(select distinct Site_ID from rstSiteWorkstations inner join rstWorkstations on WorkstationID = Workstation_Id) ws
	left join 
	rstUserSites us on u.UserID = us.[User_ID] and ws.Site_Id = us.Site_ID 
where 
	us.UserSiteID is null 
;
insert into rstUserWorkstations (User_ID, Workstation_ID)
select u.UserID, ws.WorkstationID
from 
	(select UserId from rstUsers where UserName = ?) u 
	cross join 
	(select distinct WorkstationID from rstSiteWorkstations inner join rstWorkstations on WorkstationID = Workstation_Id) ws
	left join 
	rstUserWorkstations uw on u.UserID = uw.[User_ID] and ws.WorkstationID = uw.Workstation_ID
where 
	uw.UserWorkstationID is null 
;
                            ";
            // The same user name fills the marker of each statement.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@userSite", userName);
            parameters.Add("@userWorkstation", userName);
            // No isolation level is passed to this call.
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters);
        }
        
        
        /// <summary>
        /// <para>
        /// Legacy assigns a user to the given site and workstations it will be allowed to check out.
        /// </para>
        /// </summary>
        /// <param name="userName">User name.</param>
        /// <param name="siteName">Site name.</param>
        public static void LegacyAssignUserToSite(string userName, string siteName) {
            // Both inserts are limited to the named site. The user gets that site and each
            // workstation linked to it, but the site link is added only if the site has at least
            // one workstation link, because the candidate sites come from rstSiteWorkstations.
            string query = @"
insert into rstUserSites (User_ID, Site_ID)	
select u.UserID, ws.Site_ID
from 
	(select UserId from rstUsers where UserName = ?) u 
	cross join 
	(select distinct Site_ID from rstSiteWorkstations inner join rstSites on SiteID = Site_Id where SiteName = ?) ws
	left join 
	rstUserSites us on u.UserID = us.[User_ID] and ws.Site_Id = us.Site_ID 
where 
	us.UserSiteID is null 
;
insert into rstUserWorkstations (User_ID, Workstation_ID)
select u.UserID, ws.Workstation_ID
from 
	(select UserId from rstUsers where UserName = ?) u 
	cross join 
	(select distinct Workstation_ID from rstSiteWorkstations inner join rstSites on SiteID = Site_Id where SiteName = ?) ws
	left join 
	rstUserWorkstations uw on u.UserID = uw.[User_ID] and ws.Workstation_ID = uw.Workstation_ID
where 
	uw.UserWorkstationID is null 
;";
            // The values alternate user, site, user, site to match the two statements' markers.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@userSitesUser", userName);
            parameters.Add("@userSitesSite", siteName);
            parameters.Add("@userWorkstationUser", userName);
            parameters.Add("@userWorkstationSite", siteName);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters);
        }
        
        
        /// <summary>
        /// <para>
        /// Legacy assigns a user to the given workstation and the sites
        /// they will be allowed to check out.
        /// </para>
        /// </summary>
        /// <param name="userName">User name.</param>
        /// <param name="workstationName">Workstation name.</param>
        public static void LegacyAssignUserToWorkstation(string userName, string workstationName) {
            // Both inserts are limited to the named workstation. The user gets every site that
            // workstation is linked to, and the workstation itself if it is linked to at least one
            // site.
            string query = @"
insert into rstUserSites (User_ID, Site_ID)	
select u.UserID, ws.Site_ID
from 
	(select UserId from rstUsers where UserName = ?) u 
	cross join 
	(select distinct Site_ID from rstSiteWorkstations inner join rstWorkstations on WorkstationID = Workstation_Id where WorkstationName = ?) ws
	left join 
	rstUserSites us on u.UserID = us.[User_ID] and ws.Site_Id = us.Site_ID 
where 
	us.UserSiteID is null 
;
insert into rstUserWorkstations (User_ID, Workstation_ID)
select u.UserID, ws.Workstation_ID
from 
	(select UserId from rstUsers where UserName = ?) u 
	cross join 
	(select distinct Workstation_ID from rstSiteWorkstations inner join rstWorkstations on WorkstationID = Workstation_Id where WorkstationName = ?) ws
	left join 
	rstUserWorkstations uw on u.UserID = uw.[User_ID] and ws.Workstation_ID = uw.Workstation_ID
where 
	uw.UserWorkstationID is null 
;";
            // The values alternate user, workstation, user, workstation in marker order.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@userSitesUser", userName);
            parameters.Add("@userSitesWorkstation", workstationName);
            parameters.Add("@userWorkstationUser", userName);
            parameters.Add("@userWorkstation", workstationName);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters);
        }
        
        
        /// <summary>
        /// <para>
        /// Legacy assigns a user to the given site's workstation and the sites
        /// they will be allowed to check out.
        /// </para>
        /// </summary>
        /// <param name="userName">User name.</param>
        /// <param name="siteName">Site name.</param>
        /// <param name="workstationName">Workstation name.</param>
        public static void LegacyAssignUserToSiteWorkstation(string userName, string siteName, string workstationName) {
            // Links are added only if the workstation is linked to the named site. In that case
            // the user gets that one site and that one workstation.
            string query = @"
insert into rstUserSites (User_ID, Site_ID)	
select u.UserID, ws.Site_ID
from 
	(select UserId from rstUsers where UserName = ?) u 
	cross join 
	(select distinct Site_ID from rstSites inner join rstSiteWorkstations on SiteID = Site_ID inner join rstWorkstations on WorkstationID = Workstation_Id where SiteName = ? and WorkstationName = ?) ws
	left join 
	rstUserSites us on u.UserID = us.[User_ID] and ws.Site_Id = us.Site_ID 
where 
	us.UserSiteID is null 
;
insert into rstUserWorkstations (User_ID, Workstation_ID)
select u.UserID, ws.Workstation_ID
from 
	(select UserId from rstUsers where UserName = ?) u 
	cross join 
	(select distinct Workstation_ID from rstSites inner join rstSiteWorkstations on SiteID = Site_ID inner join rstWorkstations on WorkstationID = Workstation_Id where SiteName = ? and WorkstationName = ?) ws
	left join 
	rstUserWorkstations uw on u.UserID = uw.[User_ID] and ws.Workstation_ID = uw.Workstation_ID
where 
	uw.UserWorkstationID is null 
;";
            // Six values: user, site and workstation for the first insert, then the same three for
            // the second.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@userSitesUser", userName);
            parameters.Add("@userSitesSite", siteName);
            parameters.Add("@userSitesWorkstation", workstationName);
            parameters.Add("@userWorkstationUser", userName);
            parameters.Add("@userWorkstationSite", siteName);
            parameters.Add("@userWorkstation", workstationName);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters);
        }
        
        
        /// <summary>
        /// <para>
        /// Legacy deletes a user to site and user to workstation mappings.
        /// </para>
        /// </summary>
        /// <param name="userName">User name.</param>
        public static void LegacyDeleteUserMappings(string userName) {
            // Every site link and every workstation link of the user are removed.
            string query = @"
delete rstUserSites
from 
    rstUserSites 
    inner join rstUsers on UserID = [User_ID]
where 
    UserName = ?
;
delete rstUserWorkstations
from 
    rstUserWorkstations 
    inner join rstUsers on UserID = [User_ID]
where 
    UserName = ?
;
";
            // The same user name fills each statement's marker.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@userSite", userName);
            parameters.Add("@userWorkstation", userName);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters);
        }
        
        
        /// <summary>
        /// <para>
        /// Legacy deletes a user to site and user to workstation mappings
        /// for the given site and its workstations.
        /// </para>
        /// </summary>
        /// <param name="userName">User name.</param>
        /// <param name="siteName">Site name.</param>
        public static void LegacyDeleteUserSiteMappings(string userName, string siteName) {
            // The first delete removes the user's link to the named site. The second removes the
            // user's links to every workstation linked to that site, even when such a workstation
            // is also linked to another site.
            string query = @"
delete rstUserSites
from 
    rstUserSites 
    inner join rstUsers on UserID = [User_ID]
    inner join rstSites on SiteID = Site_ID 
where 
    UserName = ? and SiteName = ?
;
delete rstUserWorkstations 
from 
	rstSites 
	inner join rstSiteWorkstations on SiteID = rstSiteWorkstations.Site_Id 
	inner join rstUserWorkstations on rstUserWorkstations.Workstation_ID = 	rstSiteWorkstations.Workstation_Id
	inner join rstUsers on UserID = User_ID 
where 
	UserName = ? and SiteName = ?
";
            // The values run user, site, user, site in marker order.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@userSiteUser", userName);
            parameters.Add("@userSiteSite", siteName);
            parameters.Add("@userWorkstationUser", userName);
            parameters.Add("@userWorkstationSite", siteName);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters);
        }
        
        
        /// <summary>
        /// <para>
        /// Legacy deletes a user to site and user to workstation mappings
        /// for the given workstation and returns the user's remaining site names.
        /// </para>
        /// </summary>
        /// <param name="userName">User name.</param>
        /// <param name="workstationName">Workstation name.</param>
        public static System.Collections.Generic.IEnumerable<System.String> LegacyDeleteUserWorkstationMappings(string userName, string workstationName) {
            // First, user-site links are removed for sites of the named workstation that the user
            // does not still reach through another workstation. In the query, x holds the
            // workstation's sites, y holds the user's sites through other workstations, and rows
            // of x without a match in y are removed. Second, the user-workstation link is deleted.
            // Last, the sites the user still reaches through workstations are selected. For
            // example, if WS1 is on site A and WS2 on sites A and B, removing WS2 drops B and
            // returns [A].
            string query = @"
delete rstUserSites 
from 
	rstUsers 
	inner join rstUserSites on UserID = rstUserSites.User_ID and UserName = ?
	inner join 
	(
	select 
		x.SiteID	
	from 
	(
		select 
				SiteId,
				SiteName
			from 
				rstSites 
				inner join rstSiteWorkstations on SiteID = Site_ID 
				inner join rstWorkstations on WorkstationID = Workstation_Id where  WorkstationName = ?
	) x 
	left join 
	(
		select 
			SiteId,
			SiteName 
		from 
			rstUsers
			inner join rstUserWorkstations on rstUsers.UserId = rstUserWorkstations.User_Id
			inner join rstWorkstations on rstUserWorkstations.Workstation_Id = rstWorkstations.WorkstationId
			inner join rstSiteWorkstations on rstSiteWorkstations.Workstation_Id = rstWorkstations.WorkstationId
			inner join rstSites on SiteID = Site_ID 
		where 
			rstUsers.UserName = ? and WorkstationName <> ?
	) y on x.SiteId = y.SiteId 
	where 
		y.SiteId is null 
) v on rstUserSites.Site_ID = v.SiteID
;
delete rstUserWorkstations 
from 
	rstWorkstations 
	inner join rstUserWorkstations on rstUserWorkstations.Workstation_ID = 	rstWorkstations.WorkstationId
	inner join rstUsers on UserID = User_ID 
where 
	UserName = ? and WorkstationName = ?
;
select distinct SiteName 
from 
		rstUsers
		inner join rstUserWorkstations on rstUsers.UserId = rstUserWorkstations.User_Id
		inner join rstWorkstations on rstUserWorkstations.Workstation_Id = rstWorkstations.WorkstationId
		inner join rstSiteWorkstations on rstSiteWorkstations.Workstation_Id = rstWorkstations.WorkstationId
		inner join rstSites on SiteID = Site_ID 
	where 
		rstUsers.UserName = ?
;
";
            // Seven values for seven markers: user and workstation for x and y in the first
            // delete, the pair for the second delete, then the user for the final select.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@UserA", userName);
            parameters.Add("@WrksA", workstationName);
            parameters.Add("@UserB", userName);
            parameters.Add("@WrksB", workstationName);
            parameters.Add("@UserC", userName);
            parameters.Add("@WrksC", workstationName);
            parameters.Add("@UserD", userName);
            // The rows read are the distinct site names from the final select, which are computed
            // from workstation links rather than from rstUserSites.
            using (System.Data.IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters)) {
                List<string> list = new List<string>();
                while (reader.Read()) {
                    list.Add(reader[0].ToString());
                }
                return list;
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Inserts the given site service.
        /// </para>
        /// </summary>
        /// <param name="service">Site service.</param>
        public static void InsertSiteService(SiteService service) {
            // The service object, site name, carrier, carrier service code and site service code
            // are all required.
            if ((service == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteService");
            }
            if (string.IsNullOrEmpty(service.SiteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteService.SiteName");
            }
            if (string.IsNullOrEmpty(service.CarrierAbbreviation)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteService.CarrierAbbreviation");
            }
            if (string.IsNullOrEmpty(service.CarrierServiceCode)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteService.CarrierServiceCode");
            }
            if (string.IsNullOrEmpty(service.SiteServiceCode)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteService.SiteServiceCode");
            }
            // The site service code must be new for the site and carrier; a duplicate raises
            // ItemAlreadyExists naming the code.
            if ((ManagementDataManager.SiteServiceExists(service.SiteName, service.CarrierAbbreviation, service.SiteServiceCode) == true)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Management.ItemAlreadyExists, "SiteServiceCode", service.SiteServiceCode);
            }
            // The site's company must offer the carrier service, otherwise ItemDoesNotExist is
            // raised naming the carrier code.
            if ((ManagementDataManager.CompanyServiceExists(service.SiteName, service.CarrierAbbreviation, service.CarrierServiceCode) == false)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Management.ItemDoesNotExist, "CarrierServiceCode", service.CarrierServiceCode);
            }
            // A null description is turned into an empty string, which the SQL reads as "use the
            // default description".
            if (string.IsNullOrEmpty(service.SiteServiceDescription)) {
                service.SiteServiceDescription = string.Empty;
            }
            // The first insert creates an active site service. Its description is the caller's
            // text, or, when that is empty, the company service's Description or else the
            // carrier's ServiceName, through coalesce. The caller's carrier service code is
            // matched against CompanyServiceCode. The second insert finds the new site service by
            // site and site service code and copies every special service of its carrier service
            // into rstSiteSpecialServices as active and not required. It must therefore follow the
            // first insert.
            string query = @"
                    insert into rstSiteServices (Site_ID, SiteCarrier_ID, CompanyService_ID,Active, SiteServiceCode, Description)
                    select 
	                    SiteId,
	                    SiteCarrierID,
	                    CompanyServiceID,
	                    1,
	                    ?,
	                    case when len(?) = 0 then coalesce([Description],ServiceName) else ? end 
                    from 
	                    rstSites
	                    inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_ID  and SiteName = ?
                        inner join rstCompanyServices on rstCompanyServices.Company_ID = rstSites.Company_Id and rstCompanyServices.Active = 1 and rstCompanyServices.CompanyServiceCode = ?
                        inner join rstCompanyCarriers on CompanyCarrier_Id = CompanyCarrierId 
                        inner join rstCarriers on rstCarriers.CarrierID = rstCompanyCarriers.Carrier_ID and rstCarriers.CarrierID = rstSiteCarriers.Carrier_ID and CarrierAbbreviation = ?
                        inner join rstCarrierServices on CarrierServiceId = rstCompanyServices.CarrierService_Id 
                    ;
                    insert into rstSiteSpecialServices (CarrierServiceSpecialService_ID,SiteService_ID,Active,Required) 
                    select 
	                    CarrierServiceSpecialServiceID,
	                    SiteServiceID,
	                    1,
                        0
                    from 
	                    rstSites 
	                    inner join rstSiteServices on SiteID = rstSiteServices.Site_ID and SiteName = ? and SiteServiceCode = ?
	                    inner join rstCompanyServices on CompanyServiceId = rstSiteServices.CompanyService_Id and rstCompanyServices.Company_Id = 1 and rstCompanyServices.CompanyServiceCode = ?
	                    inner join rstCarrierServices on CarrierServiceId = rstCompanyServices.CarrierService_Id 
	                    inner join rstCarriers on CarrierID = rstCarrierServices.Carrier_ID and CarrierAbbreviation = ?
	                    inner join rstCarrierServicesSpecialServices on CarrierServiceId = rstCarrierServicesSpecialServices.CarrierService_ID
                    ;
                    ";
            // Ten values in marker order: code, description test and value, site, service code and
            // carrier for the first insert, then site, site service code, service code and carrier
            // for the second.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteServiceCode", service.SiteServiceCode);
            parameters.Add("@SiteServiceDescriptionTest", service.SiteServiceDescription);
            parameters.Add("@SiteServiceDescription", service.SiteServiceDescription);
            parameters.Add("@SiteName", service.SiteName);
            parameters.Add("@ServiceCode", service.CarrierServiceCode);
            parameters.Add("@CarrierAbbreviation", service.CarrierAbbreviation);
            parameters.Add("@SpecialServicesSiteName", service.SiteName);
            parameters.Add("@SpecialServicesSiteServicecode", service.SiteServiceCode);
            parameters.Add("@SpecialServicesServicecode", service.CarrierServiceCode);
            parameters.Add("@SpecialServicesCarrierAbbreviation", service.CarrierAbbreviation);
            // Both inserts go out in one call with IsolationLevel.Serializable.
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Updates code and service name for the given site service.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="carrierAbbreviation">Carrier Abbreviation.</param>
        /// <param name="siteServiceCode">Site service code.</param>
        /// <param name="newSiteServiceCode">New Site service code.</param>
        /// <param name="newSiteServiceDescription">New site service description.</param>
        public static void UpdateSiteService(string siteName, string carrierAbbreviation, string siteServiceCode, string newSiteServiceCode, string newSiteServiceDescription) {
            // The site, carrier and current code are required, and the current site service must
            // exist. The new values may be empty.
            if (string.IsNullOrEmpty(siteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }
            if (string.IsNullOrEmpty(carrierAbbreviation)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }
            if (string.IsNullOrEmpty(siteServiceCode)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteServiceCode");
            }
            if ((ManagementDataManager.SiteServiceExists(siteName, carrierAbbreviation, siteServiceCode) == false)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Management.ItemDoesNotExist, "SiteServiceCode", siteServiceCode);
            }
            // An empty new code restores the company service code, and an empty new description
            // restores the company service description. For example, passing "" and "Next day"
            // resets the code and sets the description to "Next day".
            string query = @"
                            update rstSiteServices set
	                            SiteServiceCode = case when len(?) = 0 then CompanyServiceCode else ? end,
	                            rstSiteServices.[Description] = case when len(?) = 0 then rstCompanyServices.[Description] else ? end
                            from 
	                            rstSites 
	                            inner join rstSiteServices on SiteID = rstSiteServices.Site_ID and SiteName = ? and SiteServiceCode =?
	                            inner join rstSiteCarriers on SiteCarrierID = SiteCarrier_ID 
	                            inner join rstCarriers on CarrierId = rstSiteCarriers.Carrier_ID and CarrierAbbreviation = ?
    	                            inner join rstCompanyServices on CompanyServiceId = CompanyService_Id 
                            ";
            // Seven values: new code test and value, new description test and value, then site,
            // current code and carrier for the row lookup.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@NewSiteServiceCodeTest", newSiteServiceCode);
            parameters.Add("@NewSiteServiceCode", newSiteServiceCode);
            parameters.Add("@NewDescriptionTest", newSiteServiceDescription);
            parameters.Add("@NewDescription", newSiteServiceDescription);
            parameters.Add("@SiteName", siteName);
            parameters.Add("@SiteServiceCode", siteServiceCode);
            parameters.Add("@CarrierAbbreviation", carrierAbbreviation);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters, true, System.Data.IsolationLevel.Serializable);
        }

        
        /// <summary>
        /// <para>
        /// Deletes a site service.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="carrierAbbreviation">Carrier Abbreviation.</param>
        /// <param name="siteServiceCode">Site service code.</param>
        public static void DeleteSiteService(string siteName, string carrierAbbreviation, string siteServiceCode) {
            // The three identifying values are required, but nothing is checked for existence. An
            // unknown service deletes no rows.
            if (string.IsNullOrEmpty(siteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }
            if (string.IsNullOrEmpty(carrierAbbreviation)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }
            if (string.IsNullOrEmpty(siteServiceCode)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteServiceCode");
            }
            // Dependent rows are removed first: customer preferences, report settings, then site
            // special services. The site service row goes last. Each statement matches the service
            // by site name, carrier abbreviation and site service code.
            string query = @"
                        delete from rstCustomerPreference
                        from 
                            rstCustomerPreference
                            inner join rstSiteServices on SiteService_Id = SiteServiceId and SiteServiceCode = ?
                            inner join rstSites on SiteId = rstSiteServices.Site_Id and SiteName = ?
                            inner join rstSiteCarriers on SiteCarrierId = SiteCarrier_ID 
                            inner join rstCarriers on CarrierId = Carrier_ID and CarrierAbbreviation = ?
                        ;
                        delete rstReportSettings
                        from 
	                        rstReportSettings 
	                        inner join rstSiteServices on SiteServiceID = SiteService_Id 
	                        inner join rstSites on SiteId = Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteCarrierId = SiteCarrier_Id and SiteId = rstSiteCarriers.Site_ID 
	                        inner join rstCarriers on CarrierId = Carrier_ID and CarrierAbbreviation = ?
                        where 
	                        SiteServiceCode = ?
                        ;
                        delete from rstSiteSpecialServices
                        from 
                            rstSiteSpecialServices
                            inner join rstSiteServices on SiteService_Id = SiteServiceID and SiteServiceCode = ?
                            inner join rstSiteCarriers on SiteCarrier_Id = SiteCarrierId 
                            inner join rstCarriers on Carrier_Id = CarrierID and CarrierAbbreviation = ?
                            inner join rstSites on SiteId = rstSiteServices.Site_Id and SiteName = ?
                        ;
                        delete from rstSiteServices
                        from 
                            rstSiteServices
                            inner join rstSites on SiteId = rstSiteServices.Site_Id and SiteName = ? and SiteServiceCode = ?
                            inner join rstSiteCarriers on SiteCarrier_Id = SiteCarrierId 
                            inner join rstCarriers on Carrier_Id = CarrierID and CarrierAbbreviation = ?
                        ;
                        ";
            // Twelve values, three per statement. The order inside each trio follows that
            // statement's markers, which is why the trios are not all in the same order.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@CPSiteServiceCode", siteServiceCode);
            parameters.Add("@CPSiteName", siteName);
            parameters.Add("@CPCarrierAbbreviation", carrierAbbreviation);
            parameters.Add("@RSSiteServiceCode", siteServiceCode);
            parameters.Add("@RSSiteName", siteName);
            parameters.Add("@RSCarrierAbbreviation", carrierAbbreviation);
            parameters.Add("@SSSiteServiceCode", siteServiceCode);
            parameters.Add("@SSCarrierAbbreviation", carrierAbbreviation);
            parameters.Add("@SSSiteName", siteName);
            parameters.Add("@SiteName", siteName);
            parameters.Add("@SiteServiceCode", siteServiceCode);
            parameters.Add("@CarrierAbbreviation", carrierAbbreviation);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Deletes a site service special service.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="carrierAbbreviation">Carrier Abbreviation.</param>
        /// <param name="serviceCode">Service code.</param>
        /// <param name="specialServiceName">Special service name.</param>
        public static void DeleteSiteSpecialService(string siteName, string carrierAbbreviation, string serviceCode, string specialServiceName) {
            // All four values are required.
            if (string.IsNullOrEmpty(siteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }
            if (string.IsNullOrEmpty(carrierAbbreviation)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }
            if (string.IsNullOrEmpty(serviceCode)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "ServiceCode");
            }
            if (string.IsNullOrEmpty(specialServiceName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceName");
            }
            // The service code is matched against the site's SiteServiceCode. The special service
            // is reached through the carrier-service link table by its name, and only the site's
            // row for it is deleted.
            string query = @"
                                    delete rstSiteSpecialServices 
                                    from 
	                                    rstSites 
	                                    inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                                    inner join rstSiteServices on SiteId = rstSiteServices.Site_Id and SiteCarrierId = SiteCarrier_ID and SiteServiceCode = ?
	                                    inner join rstCarriers on CarrierId = Carrier_ID and CarrierAbbreviation = ?
	                                    inner join rstSiteSpecialServices on SiteServiceId = SiteService_Id 
	                                    inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceId = CarrierServiceSpecialService_Id
	                                    inner join rstSpecialServices on SpecialServiceId = SpecialService_Id and SpecialServiceName = ?
                                    where 
	                                    SiteName = ?
                                    ;
                             ";
            // The values go in marker order: service code, carrier, special service name, then the
            // site name used in the where clause.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@ServiceCode", serviceCode);
            parameters.Add("@CarrierAbbreviation", carrierAbbreviation);
            parameters.Add("@SpecialServiceName", specialServiceName);
            parameters.Add("@SiteName", siteName);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Inserts a site service special service.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="carrierAbbreviation">Carrier Abbreviation.</param>
        /// <param name="serviceCode">Service code.</param>
        /// <param name="specialServiceName">Special service name.</param>
        public static void InsertSiteSpecialService(string siteName, string carrierAbbreviation, string serviceCode, string specialServiceName) {
            // All four values are required.
            if (string.IsNullOrEmpty(siteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }
            if (string.IsNullOrEmpty(carrierAbbreviation)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }
            if (string.IsNullOrEmpty(serviceCode)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "ServiceCode");
            }
            if (string.IsNullOrEmpty(specialServiceName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceName");
            }
            // The special service must be linked to the carrier service behind the site service,
            // which is found by its SiteServiceCode. The left join with "SiteSpecialServiceId is
            // null" skips pairs already present, so a repeated call adds nothing.
            string query = @"
                                    insert into rstSiteSpecialServices(SiteService_Id,CarrierServiceSpecialService_Id,Active)
                                    select 
	                                    SiteServiceId,
	                                    CarrierServiceSpecialServiceId,
	                                    1
                                    from 
	                                    rstSites 
	                                    inner join rstSiteServices on SiteId = rstSiteServices.Site_Id and SiteServiceCode = ?
	                                    inner join rstCompanyServices on CompanyServiceId = CompanyService_Id 
	                                    inner join rstCompanyCarriers on CompanyCarrierId = CompanyCarrier_ID
	                                    inner join rstCarriers on CarrierId = Carrier_ID and CarrierAbbreviation = ?
	                                    inner join rstCarrierServices on CarrierId = rstCarrierServices.Carrier_Id and CarrierServiceId = rstCompanyServices.CarrierService_Id
	                                    inner join rstCarrierServicesSpecialServices on CarrierServiceId = rstCarrierServicesSpecialServices.CarrierService_Id
	                                    inner join rstSpecialServices on SpecialServiceId = SpecialService_Id and SpecialServiceName = ?
	                                    left join rstSiteSpecialServices on SiteServiceId = rstSiteSpecialServices.SiteService_ID  and CarrierServiceSpecialServiceId = rstSiteSpecialServices.CarrierServiceSpecialService_Id
                                    where 
	                                    SiteName = ? and 
	                                    SiteSpecialServiceId is null
                                    ;
                             ";
            // The order matches the markers: code, carrier, special service name, site.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@ServiceCode", serviceCode);
            parameters.Add("@CarrierAbbreviation", carrierAbbreviation);
            parameters.Add("@SpecialServiceName", specialServiceName);
            parameters.Add("@SiteName", siteName);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Assigns the given workstations to the given site.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="workstationNames">Workstation names.</param>
        public static void AssignSiteWorkstations(string siteName, string[] workstationNames) {
            // The site name and array are required. The site's existence is not checked: for an
            // unknown site the insert selects no row.
            if (string.IsNullOrEmpty(siteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }
            if ((workstationNames == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "WorkstationNames");
            }
            Statement batch = new Statement();
            foreach(string workstationName in workstationNames) {
                // Each workstation must exist. The first unknown one throws before anything is
                // sent, so none of the list is assigned.
                if ((ManagementDataManager.WorkstationExists(workstationName) == false)) {
                    throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Management.ItemDoesNotExist, "WorkstationName", workstationName);
                }
                ManagementDataManager.AddAssignSiteWorkstation(batch, siteName, workstationName);
            }
            // An empty array builds no statements, and the database call is skipped.
            if (batch.HasContent) {
                Database.ExecuteNonQuery(DataSources.WeltaZo, batch.Text, batch.Parameters, true, System.Data.IsolationLevel.Serializable);
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Assigns the given workstation to the given site.
        /// </para>
        /// </summary>
        /// <param name="batch">Batch to add transaction.</param>
        /// <param name="siteName">Site name.</param>
        /// <param name="workstationName">Workstation name.</param>
        private static void AddAssignSiteWorkstation(Statement batch, string siteName, string workstationName) {
            // There is no column list, so the selected SiteId and WorkstationId fill the table's
            // insertable columns in their declared order. The left join with "Workstation_Id is
            // null" skips a pair that is already linked.
            string query = @"
                                insert into rstSiteWorkstations 
                                select  
	                                s.SiteId,
	                                w.WorkstationId
                                from 
	                                (select SiteId from rstSites where siteName = ?) s
	                                cross join 
	                                (select WorkstationId from rstWorkstations where WorkstationName = ?) w
	                                left join rstSiteWorkstations sw on s.SiteID = sw.Site_Id and w.WorkstationID = sw.Workstation_Id
                                where
	                                sw.Workstation_Id is null
                                    ";
            // Two values in marker order: site name, then workstation name.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@siteName", siteName);
            parameters.Add("@workstationName", workstationName);
            batch.Append(query, parameters);
        }

        /// <summary>
        /// <para>
        /// Unassigns the given workstations to the given site.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="workstationNames">Workstation names.</param>
        public static void UnassignSiteWorkstations(string siteName, string[] workstationNames) {
            // The site name and array are required. Unknown names match no rows and delete
            // nothing.
            if (string.IsNullOrEmpty(siteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }
            if ((workstationNames == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "WorkstationNames");
            }
            string query = @"
                                delete from rstSiteWorkstations
                                from 
        	                        rstSiteWorkstations 
        	                        inner join rstSites on SiteId = Site_ID and siteName = ?
        	                        inner join rstWorkstations on WorkstationId = Workstation_Id  and workstationName = ?
                                ";
            Statement batch = new Statement();
            // One delete per workstation name, each carrying the site name.
            foreach(string workstationName in workstationNames) {
                StatementParameters parameters = new StatementParameters();
                parameters.Add("@siteName", siteName);
                parameters.Add("@workstationName", workstationName);
                batch.Append(query, parameters);
            }
            Database.ExecuteNonQuery(DataSources.WeltaZo, batch.Text, batch.Parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Inserts a new rate shop group entry.
        /// </para>
        /// </summary>
        /// <param name="group">Rate shop group.</param>
        public static void InsertRateShopGroup(RateShopGroup group) {
            // The group's site name and name are required.
            if (string.IsNullOrEmpty(group.SiteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "RateShopGroup.SiteName");
            }
            if (string.IsNullOrEmpty(group.Name)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "RateShopGroup.Name");
            }
            // The new RateShopGroupId is the current maximum plus one, or 1 when the table is
            // empty, through IsNull. The site ID is looked up by name, and the description and
            // active flag come from the group.
            string query = @"
                                   insert into rstRateShopGroups 
                                    (
                                        RateShopGroupId,
	                                    Site_ID,
	                                    GroupName,
	                                    [Description],
	                                    Active
                                    ) 
                                    select
                                        (select IsNUll(max(RateShopGroupId), 0) + 1 from rstRateShopGroups), 
	                                    (select SiteId from rstSites where SiteName = ?),
	                                    ?,
	                                    ?,
	                                    ?
                                    ;
                                    ";
            Statement batch = new Statement();
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", group.SiteName);
            parameters.Add("@GroupName", group.Name);
            parameters.Add("@Desc", group.Description);
            // IsActive is stored as 0 or 1.
            parameters.Add("@Active", Convert.ToInt32(group.IsActive));
            batch.Append(query, parameters);
            // The service links are appended after the group insert because each link statement
            // looks up the group ID by site name and group name.
            ManagementDataManager.AddRateShopGroupServices(batch, group);
            Database.ExecuteNonQuery(DataSources.WeltaZo, batch.Text, batch.Parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Updates a rate sop group entry.
        /// </para>
        /// </summary>
        /// <param name="group">Rate shop group.</param>
        public static void UpdateRateShopGroup(RateShopGroup group) {
            // The same required fields are checked as on insert.
            if (string.IsNullOrEmpty(group.SiteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "RateShopGroup.SiteName");
            }
            if (string.IsNullOrEmpty(group.Name)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "RateShopGroup.Name");
            }
            Statement batch = new Statement();
            // This adds service links only. It does not change the group's description or active
            // flag and does not remove existing links, for which UpdateRateShopGroupActive and
            // DeleteRateShopGroupServices exist.
            ManagementDataManager.AddRateShopGroupServices(batch, group);
            Database.ExecuteNonQuery(DataSources.WeltaZo, batch.Text, batch.Parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Adds a transaction to update rate shop group.
        /// </para>
        /// </summary>
        /// <param name="batch">Batch to add transaction.</param>
        /// <param name="group">Rate shop group.</param>
        private static void AddRateShopGroupServices(Statement batch, RateShopGroup group) {
            // A null group or null Services adds nothing, so the caller's batch may remain empty.
            if (((group == null) 
                        || (group.Services == null))) {
                return;
            }
            // A missing name or site name also adds nothing here, without a fault.
            if ((string.IsNullOrEmpty(group.Name) 
                        || string.IsNullOrEmpty(group.SiteName))) {
                return;
            }
            // Each link gets the current maximum RateShopGroupServiceID plus one, or 1 for an
            // empty table, through coalesce. The statements run in sequence, so each one sees the
            // previous insert; with a maximum of 10, two services get 11 and 12. The group is
            // found by site and group name. The site service is found by code, and the account by
            // carrier and AccountNumber. If any of these fails to match, no row is inserted.
            string stmt = @" insert into rstRateShopGroupServices 
                                    (
                                        RateShopGroupServiceID,
	                                    RateShopGroup_ID,
	                                    SiteService_ID,
	                                    SiteAccount_ID
                                    )
                                    select 
                                        (select coalesce(max(RateShopGroupServiceID),0) + 1 from rstRateShopGroupServices),
	                                    (select RateShopGroupID from rstRateShopGroups inner join rstSites on SiteId = Site_ID and SiteName = ? and GroupName = ?),
	                                    SiteServiceId,	
	                                    SiteAccountId 
                                    from 
	                                    rstSites 
	                                    inner join rstSiteServices on rstSiteServices.Site_Id = SiteId and SiteName = ?
	                                    inner join rstSiteCarriers on rstSiteCarriers.Site_Id = SiteId and SiteServiceCode = ?
	                                    inner join rstCarriers on Carrier_Id = CarrierId and CarrierAbbreviation = ? 
	                                    inner join rstSiteAccounts on rstSiteAccounts.Site_Id = SiteID and rstSiteAccounts.SiteCarrier_ID = SiteCarrierId and AccountNumber = ?
                                ;
                                ";
            // Each service needs a SiteServiceAccount, because its SiteAccountNumber picks the
            // account row.
            foreach(SiteService service in group.Services) {
                StatementParameters parameters = new StatementParameters();
                // Six values in marker order: site and group for the group lookup, site for the
                // service join, then the service code, carrier and account number.
                parameters.Add("@SiteName", group.SiteName);
                parameters.Add("@GroupName", group.Name);
                parameters.Add("@SerivceSiteName", group.SiteName);
                parameters.Add("@SiteServiceCode", service.SiteServiceCode);
                parameters.Add("@CarrierAbbreviation", service.CarrierAbbreviation);
                parameters.Add("@AccountNumber", service.SiteServiceAccount.SiteAccountNumber);
                batch.Append(stmt, parameters);
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Deletes rate shop group services.
        /// </para>
        /// </summary>
        /// <param name="group">Rate shop group.</param>
        public static void DeleteRateShopGroupServices(RateShopGroup group) {
            // Missing input returns silently without a fault, unlike DeleteRateShopGroup.
            if ((group == null)) {
                return;
            }
            if (string.IsNullOrEmpty(group.SiteName)) {
                return;
            }
            if (string.IsNullOrEmpty(group.Name)) {
                return;
            }
            // A group with no services has nothing to remove, so no statement is built.
            if (((group.Services == null) 
                        || (group.Services.Count() == 0))) {
                return;
            }
            // Links are matched by group name, site name, site service code and carrier. The
            // rstSiteAccounts join requires that the site has a default account for the carrier.
            // It does not compare the link's own SiteAccount_Id.
            string stmt = @" delete from rstRateShopGroupServices
                                from 
	                                rstRateShopGroups
	                                inner join rstRateShopGroupServices on RateShopGroupID = RateShopGroup_ID and GroupName = ?
	                                inner join rstSites on SiteId = rstRateShopGroups.Site_Id and SiteName = ?
	                                inner join rstSiteServices on SiteID = rstSiteServices.Site_Id and rstRateShopGroupServices.SiteService_Id = SiteServiceId and  SiteServiceCode = ?
	                                inner join rstSiteCarriers on SiteCarrierId = SiteCarrier_Id
	                                inner join rstCarriers on Carrier_Id = CarrierId and CarrierAbbreviation = ? 
	                                inner join rstSiteAccounts on rstSiteAccounts.Site_Id = SiteID and rstSiteAccounts.SiteCarrier_ID = SiteCarrierId and DefaultAccount = 1
                                ;
                                ";
            Statement batch = new Statement();
            // Four values per service, in marker order: group, site, site service code, carrier.
            foreach(SiteService service in group.Services) {
                StatementParameters parameters = new StatementParameters();
                parameters.Add("@GroupName", group.Name);
                parameters.Add("@SiteName", group.SiteName);
                parameters.Add("@SiteServiceCode", service.SiteServiceCode);
                parameters.Add("@CarrierAbbreviation", service.CarrierAbbreviation);
                batch.Append(stmt, parameters);
            }
            // The deletes for all listed services go out in one call.
            Database.ExecuteNonQuery(DataSources.WeltaZo, batch.Text, batch.Parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Deletes rate shop group.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="groupName">Rate shop group name.</param>
        public static void DeleteRateShopGroup(string siteName, string groupName) {
            // The site and group names are required.
            if (string.IsNullOrEmpty(siteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }
            if (string.IsNullOrEmpty(groupName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "RateShopGroupName");
            }
            // The group's service links are removed first, then the group row, both matched by
            // site name and group name.
            string query = @" delete from rstRateShopGroupServices
                                from 
	                                rstRateShopGroups
	                                inner join rstRateShopGroupServices on RateShopGroupID = RateShopGroup_ID and GroupName = ?
	                                inner join rstSites on SiteId = Site_Id and SiteName = ? 
                                ;
                                delete from rstRateShopGroups
                                from 
                                rstRateShopGroups
                                inner join rstSites on SiteId = Site_Id and SiteName = ? and GroupName = ?
                                ;
                                ";
            // The same names are added twice because the two statements' markers ask for group,
            // site, then site, group. The duplicate names given to Add have no effect.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@GroupName", groupName);
            parameters.Add("@SiteName", siteName);
            parameters.Add("@SiteName", siteName);
            parameters.Add("@GroupName", groupName);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Updates site active flag.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="isActive">Is site active.</param>
        public static void UpdateSiteActive(string siteName, bool isActive) {
            // The site name is required; an unknown name updates no rows.
            if (string.IsNullOrEmpty(siteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }
                   string query = @" update rstSites set Active = ? where SiteName = ?";
            StatementParameters parameters = new StatementParameters();
            // The flag is stored as 0 or 1.
            parameters.Add("@Active", Convert.ToInt32(isActive));
            parameters.Add("@SiteName", siteName);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters, true, System.Data.IsolationLevel.Serializable);
        }

        /// <summary>
        /// <para>
        /// Updates site info with provided values.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="data">json serailizable dictionary.</param>
        public static void UpdateSiteInfo(string siteName, string data) {
            // The site name is required, but its existence is not checked; for an unknown site,
            // each update changes no rows.
            if (string.IsNullOrEmpty(siteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }

            // The data is expected to be a JSON object of string keys and string values.
            Dictionary<string, string> dic = JsonHelper.Deserialize<Dictionary<string, string>>(data);
            Statement batch = new Statement();
            // Only twelve keys produce an UPDATE, each naming its column in fixed text and binding
            // the value as a parameter. Other keys are ignored silently, and the switch compares
            // keys with exact case. For example, {"SiteCity": "X", "Foo": "Y"} gives one
            // statement. Fields such as SiteState, SiteZip and SiteFax, which GetSites reads,
            // cannot be changed here.
            foreach (var pair in dic) {
                string key = pair.Key;
                switch (key) {
                    case "SiteAlias": {
                        StatementParameters parameters = new StatementParameters();
                        // The value marker comes before the site name marker in each statement.
                        parameters.Add("@PropVal", pair.Value);
                        parameters.Add("@SiteName", siteName);
                        batch.Append("UPDATE rstSites SET SiteAlias = ? WHERE SiteName = ?", parameters);
                        break;
                    }
                    case "SiteCity": {
                        StatementParameters parameters = new StatementParameters();
                        parameters.Add("@PropVal", pair.Value);
                        parameters.Add("@SiteName", siteName);
                        batch.Append("UPDATE rstSites SET SiteCity = ? WHERE SiteName = ?", parameters);
                        break;
                    }
                    case "SiteContact": {
                        StatementParameters parameters = new StatementParameters();
                        parameters.Add("@PropVal", pair.Value);
                        parameters.Add("@SiteName", siteName);
                        batch.Append("UPDATE rstSites SET SiteContact = ? WHERE SiteName = ?", parameters);
                        break;
                    }
                    case "SitePhone": {
                        StatementParameters parameters = new StatementParameters();
                        parameters.Add("@PropVal", pair.Value);
                        parameters.Add("@SiteName", siteName);
                        batch.Append("UPDATE rstSites SET SitePhone = ? WHERE SiteName = ?", parameters);
                        break;
                    }
                    case "SiteEmail": {
                        StatementParameters parameters = new StatementParameters();
                        parameters.Add("@PropVal", pair.Value);
                        parameters.Add("@SiteName", siteName);
                        batch.Append("UPDATE rstSites SET SiteEmail = ? WHERE SiteName = ?", parameters);
                        break;
                    }
                    case "SiteAddress1": {
                        StatementParameters parameters = new StatementParameters();
                        parameters.Add("@PropVal", pair.Value);
                        parameters.Add("@SiteName", siteName);
                        batch.Append("UPDATE rstSites SET SiteAddress1 = ? WHERE SiteName = ?", parameters);
                        break;
                    }
                    case "SiteAddress2": {
                        StatementParameters parameters = new StatementParameters();
                        parameters.Add("@PropVal", pair.Value);
                        parameters.Add("@SiteName", siteName);
                        batch.Append("UPDATE rstSites SET SiteAddress2 = ? WHERE SiteName = ?", parameters);
                        break;
                    }
                    case "SiteAddress3": {
                        StatementParameters parameters = new StatementParameters();
                        parameters.Add("@PropVal", pair.Value);
                        parameters.Add("@SiteName", siteName);
                        batch.Append("UPDATE rstSites SET SiteAddress3 = ? WHERE SiteName = ?", parameters);
                        break;
                    }
                    case "Timezone": {
                        StatementParameters parameters = new StatementParameters();
                        parameters.Add("@PropVal", pair.Value);
                        parameters.Add("@SiteName", siteName);
                        batch.Append("UPDATE rstSites SET Timezone = ? WHERE SiteName = ?", parameters);
                        break;
                    }
                    case "LocationID": {
                        StatementParameters parameters = new StatementParameters();
                        parameters.Add("@PropVal", pair.Value);
                        parameters.Add("@SiteName", siteName);
                        batch.Append("UPDATE rstSites SET LocationID = ? WHERE SiteName = ?", parameters);
                        break;
                    }
                    case "LocationRef1": {
                        StatementParameters parameters = new StatementParameters();
                        parameters.Add("@PropVal", pair.Value);
                        parameters.Add("@SiteName", siteName);
                        batch.Append("UPDATE rstSites SET LocationRef1 = ? WHERE SiteName = ?", parameters);
                        break;
                    }
                    case "LocationRef2": {
                        StatementParameters parameters = new StatementParameters();
                        parameters.Add("@PropVal", pair.Value);
                        parameters.Add("@SiteName", siteName);
                        batch.Append("UPDATE rstSites SET LocationRef2 = ? WHERE SiteName = ?", parameters);
                        break;
                    }
                }
            }
            // When no recognized key was present, nothing is sent to the database.
            if (!batch.HasContent)
                return;
            
            // The per-field updates go out together in one call.
            Database.ExecuteNonQuery(DataSources.WeltaZo, batch.Text, batch.Parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        /// <summary>
        /// <para>
        /// Updates rate shop group is active.
        /// </para>
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="groupName">Rate Shop group name.</param>
        /// <param name="isActive">Is site active.</param>
        public static void UpdateRateShopGroupActive(string siteName, string groupName, bool isActive) {
            // The site and group names are required; an unknown pair updates no rows.
            if (string.IsNullOrEmpty(siteName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }
            if (string.IsNullOrEmpty(groupName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "RateShopGroupName");
            }
            string query = @" update rstRateShopGroups set Active = ?
                            from 
                                rstRateShopGroups
                                inner join rstSites on SiteId = rstRateShopGroups.Site_Id and SiteName = ? and GroupName = ?
                                ";
            StatementParameters parameters = new StatementParameters();
            // The flag is stored as 0 or 1 and applied to the group matched by site and group
            // name.
            parameters.Add("@Active", Convert.ToInt32(isActive));
            parameters.Add("@SiteName", siteName);
            parameters.Add("@GroupName", groupName);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters, true, System.Data.IsolationLevel.Serializable);
        }

        
        /// <summary>
        /// <para>
        /// Inserts a workstation.
        /// </para>
        /// </summary>
        /// <param name="workstation">Workstation.</param>
        public static void InsertWorkstation(Workstation workstation) {
            // The single-argument overload always takes the insert path.
            ManagementDataManager.InsertWorkstation(workstation, false);
        }
        
        
        /// <summary>
        /// <para>
        /// Inserts a workstation.
        /// </para>
        /// </summary>
        /// <param name="workstation">Workstation.</param>
        /// <param name="replaceExisting">Determines whether to replace existing workstation.</param>
        public static void InsertWorkstation(Workstation workstation, bool replaceExisting) {
            // The workstation and its name are required.
            if ((workstation == null)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Workstation");
            }
            if (string.IsNullOrEmpty(workstation.WorkstationName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "WorkstationName");
            }
            Statement batch = new Statement();
            // Replacing clears the existing site, user and peripheral links and updates the row's
            // attributes; otherwise a new row is inserted. Either way, the links below are rebuilt
            // from the object.
            if (replaceExisting) {
                ManagementDataManager.AddUpdateWorkstation(batch, workstation.WorkstationName, workstation.WorkstationDescription, workstation.IsActive, workstation.ClientManagerPort);
            }
            else {
                ManagementDataManager.AddInsertWorkstation(batch, workstation);
            }
            // The user links come after the workstation statement because they look up the
            // workstation ID by name when the batch runs. Unknown users throw here, before
            // anything is sent.
            ManagementDataManager.AddAssignWorkstationUsers(batch, workstation.WorkstationName, workstation.UserNames);
            if ((workstation.SiteNames != null)) {
                // Each site name gets an insert-if-missing link statement. The site names are not
                // validated, so an unknown site links nothing.
                foreach(string siteName in workstation.SiteNames) {
                    ManagementDataManager.AddAssignSiteWorkstation(batch, siteName, workstation.WorkstationName);
                }
            }
            if ((workstation.Peripherals != null)) {
                // Each peripheral is linked by catalog name and type. A peripheral without a name
                // throws before anything is sent.
                foreach(Peripheral peripheral in workstation.Peripherals) {
                    ManagementDataManager.AddInsertWorkstationPeripheral(batch, workstation.WorkstationName, peripheral);
                }
            }
            // The batch has content after the insert or update step, so it is sent with
            // IsolationLevel.Serializable.
            if (batch.HasContent) {
                Database.ExecuteNonQuery(DataSources.WeltaZo, batch.Text, batch.Parameters, true, System.Data.IsolationLevel.Serializable);
            }
        }
        
        /// <summary>
        /// Appends one insert that links a catalog peripheral to a workstation unless that pair is
        /// already linked. The link name defaults to the peripheral name and its description to the
        /// peripheral type. An empty Port is stored as '' and other empty settings as NULL.
        /// </summary>
        private static void AddInsertWorkstationPeripheral(Statement batch, string workstationName, Peripheral peripheral) {
            // The peripheral name is required, because it selects the catalog row together with
            // the type.
            if (string.IsNullOrEmpty(peripheral.PeripheralName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "PeripheralName");
            }
                   // The cross join pairs every workstation with every catalog peripheral. The
                   // where clause keeps the pair with the given workstation name, peripheral name
                   // and type, and the left join drops it when a link already exists. A second
                   // link for the same pair is therefore skipped whatever its link name. Active is
                   // always written as 1.
                   string query = @"
                        insert into rstWorkstationPeripherals(Workstation_Id, Peripheral_Id,WorkstationPeripheralName,WorkstationPeripheralDesc,Port,BitRate,Parity,DataBits,StopBits,FlowControl,WindowsDeviceName,Active,CmdPrefix,Cmd,CmdSuffix,VendorID,ProductID)
                        select 
	                        w.WorkstationID,
	                        p.PeripheralID,
	                        ?,
	                        ?,
	                        case when len(?) = 0 then '' else ? end,
	                        case when len(?) = 0 then null else ? end,
	                        case when len(?) = 0 then null else ? end,
	                        case when len(?) = 0 then null else ? end,
	                        case when len(?) = 0 then null else ? end,
	                        case when len(?) = 0 then null else ? end,
	                        case when len(?) = 0 then null else ? end,
	                        1,
	                        case when len(?) = 0 then null else ? end,
	                        case when len(?) = 0 then null else ? end,
	                        case when len(?) = 0 then null else ? end,
	                        case when len(?) = 0 then null else ? end,
	                        case when len(?) = 0 then null else ? end
                        from 
	                        (select WorkstationId,WorkstationName from rstWorkstations) w cross join (select PeripheralID,PeripheralName, PeripheralType from rstPeripherals) p 
	                        left join rstWorkStationPeripherals wp on w.WorkstationID = wp.Workstation_ID and p.PeripheralID = wp.Peripheral_ID
                        where 
	                        wp.WorkstationPeripheralID is null and 
	                        w.WorkstationName = ? and 
	                        p.PeripheralName = ? and 
	                        p.PeripheralType = ?
                        ;	
                            ";
            StatementParameters parameters = new StatementParameters();
            // The ?? operator replaces only null: an empty link name or description is stored as
            // empty, not as the default.
            parameters.Add("@WorkstationPeripherlaName", peripheral.WorkstationPeripheralName ?? peripheral.PeripheralName);
            parameters.Add("@WorkstationPeripherlaDesc", peripheral.WorkstationPeripheralDesc ?? peripheral.PeripheralType);
            // Each setting is bound twice, once for the len() test and once as the stored value.
            // Empty text therefore selects '' for Port and NULL for the rest.
            parameters.Add("@PortTest", peripheral.Port);
            parameters.Add("@Port", peripheral.Port);
            parameters.Add("@BitRateTest", peripheral.BitRate);
            parameters.Add("@BitRate", peripheral.BitRate);
            parameters.Add("@ParityTest", peripheral.Parity);
            parameters.Add("@Parity", peripheral.Parity);
            parameters.Add("@DataBitsTest", peripheral.DataBits);
            parameters.Add("@DataBits", peripheral.DataBits);
            parameters.Add("@StopBitsTest", peripheral.StopBits);
            parameters.Add("@StopBits", peripheral.StopBits);
            parameters.Add("@FlowControlTest", peripheral.FlowControl);
            parameters.Add("@FlowControl", peripheral.FlowControl);
            parameters.Add("@WindowsDeviceNameTest", peripheral.WindowsDeviceName);
            parameters.Add("@WindowsDeviceName", peripheral.WindowsDeviceName);
            parameters.Add("@CmdPrefixTest", peripheral.CmdPrefix);
            parameters.Add("@CmdPrefix", peripheral.CmdPrefix);
            parameters.Add("@CmdTest", peripheral.Cmd);
            parameters.Add("@Cmd", peripheral.Cmd);
            parameters.Add("@CmdSuffixTest", peripheral.CmdSuffix);
            parameters.Add("@CmdSuffix", peripheral.CmdSuffix);
            parameters.Add("@VendorIDTest", peripheral.VendorID);
            parameters.Add("@VendorID", peripheral.VendorID);
            parameters.Add("@ProductIDTest", peripheral.ProductID);
            parameters.Add("@ProductID", peripheral.ProductID);
            // The last three values fill the where clause: workstation name, peripheral name,
            // peripheral type.
            parameters.Add("@WorkstationName", workstationName);
            parameters.Add("@PeripheralName", peripheral.PeripheralName);
            parameters.Add("@PeripheralType", peripheral.PeripheralType);
            batch.Append(query, parameters);
        }
        
        
        /// <summary>
        /// <para>
        /// Inserts peripherals for the given workstations.
        /// </para>
        /// </summary>
        /// <param name="peripheral">Peripheral.</param>
        /// <param name="workstationNames">Workstation names.</param>
        public static void InsertWorkstationPeripheral(Peripheral peripheral, string[] workstationNames) {
            // The two-argument overload never replaces existing links.
            ManagementDataManager.InsertWorkstationPeripheral(peripheral, workstationNames, false);
        }
        
        
        /// <summary>
        /// <para>
        /// Inserts peripherals for the given workstations.
        /// </para>
        /// </summary>
        /// <param name="peripheral">Peripheral.</param>
        /// <param name="workstationNames">Workstation names.</param>
        /// <param name="replaceExisting">Determines whether to replace the existing peripheral.</param>
        public static void InsertWorkstationPeripheral(Peripheral peripheral, string[] workstationNames, bool replaceExisting) {
            // The peripheral name and a non-empty workstation list are required, and the
            // peripheral must exist by name and type.
            if (string.IsNullOrEmpty(peripheral.PeripheralName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "PeripheralName");
            }
            if (((workstationNames == null) 
                        || (workstationNames.Length == 0))) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "WorkstationName");
            }
            if ((ManagementDataManager.PeripheralExists(peripheral.PeripheralName, peripheral.PeripheralType) == false)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Management.ItemDoesNotExist, "Peripheral", peripheral.PeripheralName);
            }
            Statement batch = new Statement();
            if (replaceExisting) {
                // When replacing, the deletes are placed before the inserts in the same batch. The
                // value passed is WorkstationPeripheralName, and the delete compares it with the
                // catalog PeripheralName.
                ManagementDataManager.AddDeleteWorkstationPeripheral(batch, peripheral.WorkstationPeripheralName, workstationNames);
            }
            foreach(string name in workstationNames) {
                // Without replacement, a workstation that already has a link named like the
                // peripheral throws ItemAlreadyExists. The check runs while the batch is built, so
                // nothing has been sent yet.
                if (((replaceExisting == false) 
                            && (ManagementDataManager.WorkstationPeripheralExists(name, peripheral.PeripheralName) == true))) {
                    throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Management.ItemAlreadyExists, "Peripheral", peripheral.PeripheralName);
                }
                ManagementDataManager.AddInsertWorkstationPeripheral(batch, name, peripheral);
            }
            // The deletes and inserts go out together with IsolationLevel.Serializable.
            Database.ExecuteNonQuery(DataSources.WeltaZo, batch.Text, batch.Parameters, true, System.Data.IsolationLevel.Serializable);
        }
        
        
        /// <summary>
        /// <para>
        /// Deletes a workstation peripheral reference.
        /// </para>
        /// </summary>
        /// <param name="peripheralName">Peripheral name.</param>
        /// <param name="workstationNames">Workstation names.</param>
        public static void DeleteWorkstationPeripheral(string peripheralName, string[] workstationNames) {
            // The peripheral name and a non-empty workstation list are required. Unknown names
            // delete nothing.
            if (string.IsNullOrEmpty(peripheralName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "PeripheralName");
            }
            if (((workstationNames == null) 
                        || (workstationNames.Length == 0))) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "WorkstationName");
            }
            Statement batch = new Statement();
            ManagementDataManager.AddDeleteWorkstationPeripheral(batch, peripheralName, workstationNames);
            if (batch.HasContent) {
                Database.ExecuteNonQuery(DataSources.WeltaZo, batch.Text, batch.Parameters, true, System.Data.IsolationLevel.Serializable);
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Deletes a workstation peripheral reference.
        /// </para>
        /// </summary>
        /// <param name="batch">Batch to add transaction.</param>
        /// <param name="peripheralName">Peripheral name.</param>
        /// <param name="workstationNames">Workstation names.</param>
        private static void AddDeleteWorkstationPeripheral(Statement batch, string peripheralName, string[] workstationNames) {
            // The link is found by workstation name and catalog PeripheralName, so every link of
            // that peripheral on the workstation is removed, whatever its link name.
            string query = @"
                            delete from rstWorkstationPeripherals 
                            from 
                                rstWorkstationPeripherals
                                inner join rstWorkstations on WorkstationId = rstWorkstationPeripherals.Workstation_Id and WorkstationName = ?
                                inner join rstPeripherals on PeripheralId = rstWorkstationPeripherals.Peripheral_Id and PeripheralName = ? 
                            ;
                            ";
            // One delete is appended per workstation, each binding the workstation name before the
            // peripheral name, to match the markers.
            foreach(string workstationName in workstationNames) {
                StatementParameters parameters = new StatementParameters();
                parameters.Add("@workstionName", workstationName);
                parameters.Add("@peripheralName", peripheralName);
                batch.Append(query, parameters);
            }
        }
        
        
        /// <summary>
        /// <para>
        /// Inserts a workstation.
        /// </para>
        /// </summary>
        /// <param name="batch">Batch to add transaction.</param>
        /// <param name="workstation">Workstation to insert.</param>
        private static void AddInsertWorkstation(Statement batch, Workstation workstation) {
            // The shared rstSystem.SystemCounter is incremented first, and its new value becomes
            // the WorkStationID, the same pattern InsertAccount uses for account IDs. Both
            // statements sit in the caller's batch, so the increment and the read go out in the
            // same call.
            string query = @"
                         update rstSystem set SystemCounter = SystemCounter + 1
                        ;
                       insert into rstWorkstations 
                        (
                            WorkStationID,
	                        WorkstationName,
	                        WorkstationDescription,        
	                        Active,
                            ClientManagerPort
                        )
                        select 
                            (select SystemCounter from rstSystem),
	                        ?,
	                        ?,
	                        ?,
                            ?
                        ;
                        ";
            StatementParameters parameters = new StatementParameters();
            // The four values fill the name, description, active and port markers in column order.
            parameters.Add("@WorkstationName", workstation.WorkstationName);
            parameters.Add("@ComputerName", workstation.WorkstationDescription);
            parameters.Add("@Active", Convert.ToInt32(workstation.IsActive));
            parameters.Add("@ClientManagerPort", workstation.ClientManagerPort);
            batch.Append(query, parameters);
        }

        /// <summary>
        /// <para>
        /// Deletes the given workstation.
        /// </para>
        /// </summary>
        /// <param name="workstationName">Workstation name.</param>
        public static void DeleteWorkstation(string workstationName) {
            // The name is required. Its existence is not checked before the procedure call.
            if (string.IsNullOrEmpty(workstationName)) {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "WorkstationName");
            }
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@WorkstationName", workstationName);
            // Deletion is left to the stored procedure pelreto_WorkstationDelete; this method only
            // checks the name.
            using (DatabaseClient runner = new DatabaseClient(DataSources.WeltaZo)) {
                // The DatabaseClient is disposed by the using block after the procedure returns or
                // throws.
                runner.ExecuteNonQueryProcedure("pelreto_WorkstationDelete", parameters);
            }
        }
        
        /// <summary>
        /// <para>
        /// Updates the given workstation.
        /// </para>
        /// <para>
        /// Deletes all assigned sites, users and peripherals.
        /// </para>
        /// </summary>
        /// <param name="batch">Batch to add transaction.</param>
        /// <param name="workstationName">Workstation name.</param>
        /// <param name="workstationDescription">Workstation description.</param>
        /// <param name="isActive">Is workstation active.</param>
        /// <param name="clientManagerPort">Client manager port.</param>
        private static void AddUpdateWorkstation(Statement batch, string workstationName, string workstationDescription, bool isActive, string clientManagerPort) {
            // All site, user and peripheral links of the workstation are deleted first, and then
            // its description, active flag and client manager port are updated. The row is found
            // by name, and the name itself is not changed. InsertWorkstation then re-adds the
            // links from the object in the same batch.
            string query = @" 
                            delete from rstSiteWorkstations
                            from 
	                            rstSiteWorkstations
	                            inner join rstWorkstations on WorkstationId = Workstation_Id and WorkstationName = ?
                            ;
                            delete from rstUserWorkstations
                            from 
	                            rstUserWorkstations
	                            inner join rstWorkstations on WorkstationId = Workstation_Id and WorkstationName = ?
                            ;
                            delete from rstWorkstationPeripherals
                            from 
	                            rstWorkstationPeripherals
	                            inner join rstWorkstations on WorkstationId = Workstation_Id and WorkstationName = ?
                            ;
                            update rstWorkstations set 
                                    WorkstationDescription = ?,
                                    Active = ?,
                                    ClientManagerPort = ?
                            where 
                                WorkstationName = ?
                            ;
                                ";
            // Seven values: the workstation name once for each delete, then description, active
            // flag and port for the SET clause, and the name for the where clause.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@rstSiteWorkstations", workstationName);
            parameters.Add("@rstUserWorkstations", workstationName);
            parameters.Add("@rstWorkstationPeripherals", workstationName);
            parameters.Add("@WorkstationsDesc", workstationDescription);
            parameters.Add("@WorkstationsActive", Convert.ToInt32(isActive));
            parameters.Add("@ClientManagerPort", clientManagerPort);
            parameters.Add("@rstWorkstations", workstationName);
            batch.Append(query, parameters);
        }
    }
}
