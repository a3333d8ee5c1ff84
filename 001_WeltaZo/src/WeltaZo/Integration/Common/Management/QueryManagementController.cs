using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Integration.Common.Management
{
    using Database = WeltaZo.Data.Database;

    /// <summary>
    /// The paged searches of the management console over carriers, services, sites and site
    /// accounts. An empty or null text filter and a null flag leave that value unfiltered; text
    /// matches ignore case. startPage is the one-based position of the first item returned,
    /// maxRows the most items returned, and TotalRecords counts every match.
    /// </summary>
    internal static class QueryManagementController
    {
        /// <summary>
        /// Carriers 9000 and up are the generic ones.
        /// </summary>
        private const int FirstGenericCarrierId = 9000;

        /// <summary>
        /// The carriers of the system; a licensed carrier is one the company has. Without an
        /// isLicensed value only the licensed carriers are listed.
        /// </summary>
        public static CarrierInfoResult FindCarrier(string carrierAbbreviation, string carrierName, bool? isActive, bool? isGeneric, bool? isLicensed, int startPage, int maxRows)
        {
            const string Query = @"
                select c.CarrierAbbreviation, c.CarrierName, c.CarrierID, max(cc.Active) as Active, count(cc.CompanyCarrierId) as Licensed
                from rstCarriers c left join rstCompanyCarriers cc on cc.Carrier_Id = c.CarrierID
                group by c.CarrierAbbreviation, c.CarrierName, c.CarrierID
                order by c.CarrierAbbreviation";

            var items = Read(Query, null, r => new { Info = NewCarrierInfo(r), Name = r["CarrierName"].ToString(), Licensed = Convert.ToInt32(r["Licensed"]) > 0 })
                .Where(x => Matches(x.Info.CarrierAbbreviation, carrierAbbreviation) && Matches(x.Name, carrierName)
                    && Matches(x.Info.IsActive, isActive) && Matches(x.Info.IsGeneric, isGeneric) && x.Licensed == (isLicensed ?? true))
                .Select(x => x.Info);

            List<CarrierInfo> page = Page(items, startPage, maxRows, out int total);
            return new CarrierInfoResult { CarrierInfo = page.ToArray(), TotalRecords = total };
        }

        /// <summary>
        /// The carriers of one site, or of all sites when siteName is empty (active when active at
        /// any of them). Site carriers are licensed ones.
        /// </summary>
        public static CarrierInfoResult FindSiteCarrier(string siteName, string carrierAbbreviation, string carrierName, bool? isActive, bool? isGeneric, bool? isLicensed, int startPage, int maxRows)
        {
            const string Query = @"
                select c.CarrierAbbreviation, c.CarrierName, c.CarrierID, max(sc.Active) as Active
                from rstSites s
                    inner join rstSiteCarriers sc on sc.Site_Id = s.SiteId
                    inner join rstCarriers c on c.CarrierID = sc.Carrier_Id
                where (? = '' or s.SiteName = ?)
                group by c.CarrierAbbreviation, c.CarrierName, c.CarrierID
                order by c.CarrierAbbreviation";

            var items = Read(Query, SiteParameters(siteName), r => new { Info = NewCarrierInfo(r), Name = r["CarrierName"].ToString() })
                .Where(x => isLicensed != false && Matches(x.Info.CarrierAbbreviation, carrierAbbreviation) && Matches(x.Name, carrierName)
                    && Matches(x.Info.IsActive, isActive) && Matches(x.Info.IsGeneric, isGeneric))
                .Select(x => x.Info);

            List<CarrierInfo> page = Page(items, startPage, maxRows, out int total);
            return new CarrierInfoResult { CarrierInfo = page.ToArray(), TotalRecords = total };
        }

        /// <summary>
        /// The services of the company's carriers: each service of the carrier with the company
        /// service made of it, if any (its code, description and active flag).
        /// </summary>
        public static CarrierServiceInfoResult FindCarrierService(string carrierAbbreviation, int startPage, int maxRows)
        {
            const string Query = @"
                select c.CarrierAbbreviation, cs.ServiceCode as CarrierServiceCode, cs.ServiceName as CarrierServiceName, cs.ServiceIndicator,
                    cos.CompanyServiceCode as ServiceCode, cos.Description as ServiceDescription, cos.Active
                from rstCarriers c
                    inner join rstCompanyCarriers cc on cc.Carrier_Id = c.CarrierID
                    inner join rstCarrierServices cs on cs.Carrier_ID = c.CarrierID
                    left join rstCompanyServices cos on cos.CompanyCarrier_ID = cc.CompanyCarrierId and cos.CarrierService_ID = cs.CarrierServiceID
                order by c.CarrierAbbreviation, cs.ServiceCode, cos.CompanyServiceCode";

            return FindServices(Query, null, carrierAbbreviation, startPage, maxRows);
        }

        /// <summary>
        /// The company services of the carrier, which sites can take up: both codes are the
        /// company service code.
        /// </summary>
        public static CarrierServiceInfoResult FindSiteCarrierService(string carrierAbbreviation, int startPage, int maxRows)
        {
            const string Query = @"
                select c.CarrierAbbreviation, cos.CompanyServiceCode as CarrierServiceCode, cs.ServiceName as CarrierServiceName, cs.ServiceIndicator,
                    cos.CompanyServiceCode as ServiceCode, cos.Description as ServiceDescription, cos.Active
                from rstCompanyServices cos
                    inner join rstCompanyCarriers cc on cc.CompanyCarrierId = cos.CompanyCarrier_ID
                    inner join rstCarriers c on c.CarrierID = cc.Carrier_Id
                    inner join rstCarrierServices cs on cs.CarrierServiceID = cos.CarrierService_ID
                order by c.CarrierAbbreviation, cos.CompanyServiceCode";

            return FindServices(Query, null, carrierAbbreviation, startPage, maxRows);
        }

        /// <summary>
        /// The site services of one site, or of all sites when siteName is empty: the site
        /// service code with the company service code it is made of.
        /// </summary>
        public static CarrierServiceInfoResult FindCarrierServiceAtSite(string siteName, string carrierAbbreviation, int startPage, int maxRows)
        {
            const string Query = @"
                select c.CarrierAbbreviation, cos.CompanyServiceCode as CarrierServiceCode, cs.ServiceName as CarrierServiceName, cs.ServiceIndicator,
                    ss.SiteServiceCode as ServiceCode, ss.Description as ServiceDescription, ss.Active
                from rstSites s
                    inner join rstSiteServices ss on ss.Site_Id = s.SiteId
                    inner join rstCompanyServices cos on cos.CompanyServiceId = ss.CompanyService_ID
                    inner join rstCarrierServices cs on cs.CarrierServiceID = cos.CarrierService_ID
                    inner join rstCarriers c on c.CarrierID = cs.Carrier_ID
                where (? = '' or s.SiteName = ?)
                order by c.CarrierAbbreviation, ss.SiteServiceCode";

            return FindServices(Query, SiteParameters(siteName), carrierAbbreviation, startPage, maxRows);
        }

        /// <summary>
        /// The sites with the carriers they have; a site matches a carrier filter when it has that
        /// carrier.
        /// </summary>
        public static SiteInfoResult FindSite(string siteName, string siteZip, string carrierAbbreviation, bool? isActive, int startPage, int maxRows)
        {
            const string Query = @"
                select s.SiteName, s.SiteZip, s.Active, c.CarrierAbbreviation
                from rstSites s
                    left join rstSiteCarriers sc on sc.Site_Id = s.SiteId
                    left join rstCarriers c on c.CarrierID = sc.Carrier_Id
                order by s.SiteName, c.CarrierAbbreviation";

            var rows = Read(Query, null, r => new { Name = r["SiteName"].ToString(), Zip = r["SiteZip"].ToString(), Active = IsTrue(r["Active"]), Carrier = r["CarrierAbbreviation"].ToString() });
            var items = rows.GroupBy(x => x.Name)
                .Select(g => new { Zip = g.First().Zip, Info = new SiteInfo { SiteName = g.Key, IsActive = g.First().Active, CarrierAbbreviations = g.Select(x => x.Carrier).Where(x => x.Length > 0).ToArray() } })
                .Where(x => Matches(x.Info.SiteName, siteName) && Matches(x.Zip, siteZip) && Matches(x.Info.IsActive, isActive)
                    && (string.IsNullOrEmpty(carrierAbbreviation) || x.Info.CarrierAbbreviations.Any(c => Matches(c, carrierAbbreviation))))
                .Select(x => x.Info);

            List<SiteInfo> page = Page(items, startPage, maxRows, out int total);
            return new SiteInfoResult { SiteInfo = page.ToArray(), TotalRecords = total };
        }

        /// <summary>
        /// The carrier accounts of the sites.
        /// </summary>
        public static SiteAccountInfoResult FindSiteAccount(string siteName, string carrierAbbreviation, string accountName, string accountNumber, bool? isActive, bool? isDefault, int startPage, int maxRows)
        {
            const string Query = @"
                select s.SiteName, c.CarrierAbbreviation, a.AccountName, a.AccountNumber, a.Active, a.DefaultAccount, a.HasShipment
                from rstSiteAccounts a
                    inner join rstSiteCarriers sc on sc.SiteCarrierID = a.SiteCarrier_ID
                    inner join rstSites s on s.SiteId = sc.Site_Id
                    inner join rstCarriers c on c.CarrierID = sc.Carrier_Id
                order by s.SiteName, c.CarrierAbbreviation, a.AccountName";

            var items = Read(Query, null, r => new SiteAccountInfo
                {
                    SiteName = r["SiteName"].ToString(),
                    CarrierAbbreviation = r["CarrierAbbreviation"].ToString(),
                    AccountName = r["AccountName"].ToString(),
                    AccountNumber = r["AccountNumber"].ToString(),
                    IsActive = IsTrue(r["Active"]),
                    IsDefault = IsTrue(r["DefaultAccount"]),
                    HasShipment = IsTrue(r["HasShipment"])
                })
                .Where(x => Matches(x.SiteName, siteName) && Matches(x.CarrierAbbreviation, carrierAbbreviation) && Matches(x.AccountName, accountName)
                    && Matches(x.AccountNumber, accountNumber) && Matches(x.IsActive, isActive) && Matches(x.IsDefault, isDefault));

            List<SiteAccountInfo> page = Page(items, startPage, maxRows, out int total);
            return new SiteAccountInfoResult { SiteAccountInfo = page.ToArray(), TotalRecords = total };
        }

        private static CarrierServiceInfoResult FindServices(string query, StatementParameters parameters, string carrierAbbreviation, int startPage, int maxRows)
        {
            var items = Read(query, parameters, r => new CarrierServiceInfo
                {
                    CarrierAbbreviation = r["CarrierAbbreviation"].ToString(),
                    CarrierServiceCode = r["CarrierServiceCode"].ToString(),
                    CarrierServiceName = r["CarrierServiceName"].ToString(),
                    ServiceCode = r["ServiceCode"].ToString(),
                    ServiceDescription = r["ServiceDescription"].ToString(),
                    IsActive = IsTrue(r["Active"]),
                    IsInternational = string.Equals(r["ServiceIndicator"].ToString(), "I", StringComparison.OrdinalIgnoreCase)
                })
                .Where(x => Matches(x.CarrierAbbreviation, carrierAbbreviation));

            List<CarrierServiceInfo> page = Page(items, startPage, maxRows, out int total);
            return new CarrierServiceInfoResult { CarrierServiceInfo = page.ToArray(), TotalRecords = total };
        }

        private static CarrierInfo NewCarrierInfo(IDataRecord record)
        {
            return new CarrierInfo
            {
                CarrierAbbreviation = record["CarrierAbbreviation"].ToString(),
                IsActive = IsTrue(record["Active"]),
                IsGeneric = Convert.ToInt32(record["CarrierID"]) >= FirstGenericCarrierId
            };
        }

        private static StatementParameters SiteParameters(string siteName)
        {
            var parameters = new StatementParameters();
            parameters.Add("@SiteNameTest", siteName ?? string.Empty);
            parameters.Add("@SiteName", siteName ?? string.Empty);
            return parameters;
        }

        private static List<T> Read<T>(string query, StatementParameters parameters, Func<IDataRecord, T> create)
        {
            var list = new List<T>();
            using (IDataReader reader = parameters == null ? Database.ExecuteReader(DataSources.WeltaZo, query) : Database.ExecuteReader(DataSources.WeltaZo, query, parameters))
            {
                while (reader.Read())
                {
                    list.Add(create(reader));
                }
            }

            return list;
        }

        private static List<T> Page<T>(IEnumerable<T> items, int startPage, int maxRows, out int total)
        {
            List<T> all = items.ToList();
            total = all.Count;
            return all.Skip(Math.Max(startPage, 1) - 1).Take(Math.Max(maxRows, 0)).ToList();
        }

        private static bool Matches(string value, string filter)
        {
            return string.IsNullOrEmpty(filter) || string.Equals(value, filter, StringComparison.OrdinalIgnoreCase);
        }

        private static bool Matches(bool value, bool? filter)
        {
            return filter == null || value == filter.Value;
        }

        private static bool IsTrue(object value)
        {
            return !Database.IsNull(value) && Convert.ToBoolean(value);
        }
    }
}
