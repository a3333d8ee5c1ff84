/*
 * Reads and writes shipping setup and shipment data in a SQL Server database over OLE DB. The data
 * covers sites, carriers, accounts, services, rate-shop groups, special services, form layouts,
 * box and freight-unit presets, package status and held package contents. Every database method
 * opens its own connection from a connection string, runs one parameterised command or
 * multi-statement batch, and returns a new DataSet, a scalar turned into a bool or string, or
 * nothing for writes. The class keeps no state between calls, so methods can be called in any
 * order. Parameters are positional ? markers, so values must be added in the order the markers
 * appear in the SQL, whatever names they are given.
 */
using WeltaZo.Plugins;
using Data = WeltaZo.Integration.Resources.DataSources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace WeltaZo.Web.Core.Engine
{
    /// <summary>
    /// Stateless gateway with no fields. Most public methods are virtual so a derived class can
    /// replace one query at a time. The internal methods, GetGenericCarrierAccountInfo, the two PDF
    /// checks and the three package-contents methods are not virtual.
    /// </summary>
    internal class DataServicesWorker
    {
        /// <summary>
        /// Nothing to set up, because every method builds its own connection and command on each
        /// call.
        /// </summary>
        public DataServicesWorker()
        { }

        /// <summary>
        /// Runs a stored procedure with the timezone ID and returns the first column of the first
        /// row it selects as text. It returns an empty string when the procedure returns no row or
        /// a database null.
        /// </summary>
        public virtual string SetServerTimezoneHistory(string timezoneID)
        {
            var cmdText = "pelreto_SetServerTimezoneHistory";
            // The using block closes and disposes the connection even if Open or the query throws.
            // Every method below follows this same pattern.
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(cmdText, conn))
                {
                    // Setting StoredProcedure makes OLE DB treat cmdText as a procedure name
                    // rather than as SQL text.
                    cmd.CommandType = CommandType.StoredProcedure;
                    // A null ID is sent as an empty string, so the procedure always receives a
                    // value rather than a database null.
                    cmd.Parameters.AddWithValue("@timezoneID", timezoneID ?? string.Empty);

                    // ExecuteScalar yields null when the result set has no rows and DBNull.Value
                    // when the first cell is SQL NULL. Both cases fall through to the empty-string
                    // return.
                    object oID = cmd.ExecuteScalar();
                    if (oID != null && oID != DBNull.Value)
                    {
                        return oID.ToString();
                    }
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Every site except the one named 'SOLMEREN Rating' is listed.
        /// </summary>
        public virtual DataSet ListSites()
        {
            // There is no parameter here. The excluded site name is a fixed literal in the SQL, so
            // changing it means editing this text.
            var commandText =
                "select SiteName, SiteID from rstSites where SiteName <> 'SOLMEREN Rating'";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    var ds = new DataSet();
                    // Fill runs the query on the already-open connection and puts the rows in a
                    // table named "Table". A site list with no matches gives an empty table, not
                    // an empty DataSet.
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        public virtual DataSet ListSiteByName(string siteName)
        {
            // Returns one site with its company and country names. The rows come from inner joins,
            // so a site whose company or country row is missing yields no row at all.
            const string commandText =
                @"
                            select 
	                            CompanyAlias,
	                            CompanyName,
	                            SiteAlias,
	                            SiteName,
	                            SiteContact,
	                            SiteAddress1,
	                            SiteAddress2,
	                            SiteAddress3,
	                            SiteCity,
	                            SiteState,
	                            SiteZip,
	                            rstCountries.CountryName,
	                            SitePhone,
	                            SiteFax,
	                            SiteEmail
                            from
	                            rstCompany  
	                            inner join rstSites on CompanyId = Company_Id and SiteName = ?
	                            inner join rstCountries on rstCountries.CountryID = rstSites.SiteCountry_Id
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    // The single ? in the join condition takes this value. The "@SiteName" name is
                    // only a label for OLE DB.
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Looks up one site service code at one site and resolves it through the site carrier,
        /// company service and company carrier down to the carrier service. The result carries
        /// carrier, company and carrier-level codes side by side.
        /// </summary>
        public virtual DataSet ListServiceData(string siteName, string siteServiceCode)
        {
            // The carrier join requires the same CarrierId on both the company-carrier link and
            // the site-carrier link. A service is returned only when both links point at one
            // carrier. Inactive rows are not filtered out; the Active column is returned for the
            // caller to check.
            const string commandText =
                @"
                            SELECT 
	                            rstSiteServices.SiteServiceCode, 
	                            rstSiteServices.Description, 
	                            rstCarrierServices.ServiceName,
	                            rstCarrierServices.ServiceLevel,
	                            rstSiteServices.Active, 
	                            rstCarriers.CarrierAbbreviation,
                                rstCarriers.CarrierName,
	                            rstCompanyServices.CompanyServiceCode,
	                            rstCarrierServices.ServiceCode as CarrierServiceCode,
                                rstCarrierServices.ServiceIndicator,
                                rstCarrierServices.ServiceType,
                                rstCarrierServices.ServiceTypeCode
                            FROM 
	                            rstSites 
	                            inner join rstSiteServices on SiteId = Site_Id and SiteName = ? and SiteServiceCode = ?
	                            inner join rstSiteCarriers on SiteCarrierId = SiteCarrier_Id 
	                            inner join rstCompanyServices on CompanyServiceId = CompanyService_Id 
	                            inner join rstCompanyCarriers on CompanyCarrierId = CompanyCarrier_Id 
	                            inner join rstCarriers on CarrierId = rstCompanyCarriers.Carrier_ID  and CarrierId = rstSiteCarriers.Carrier_ID 
	                            inner join rstCarrierServices on CarrierId = rstCarrierServices.Carrier_Id and CarrierServiceId = CarrierService_Id 
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    // Order matters: the first ? (SiteName) is in the rstSiteServices join and the
                    // second (SiteServiceCode) is on the same line, so siteName must be added
                    // first.
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@siteServiceCode", siteServiceCode);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Same join chain and columns as ListServiceData. The filter is by carrier abbreviation
        /// instead of service code, so this returns every service of one carrier at the site.
        /// </summary>
        public virtual DataSet ListCarrierServiceData(string siteName, string carrierAbbreviation)
        {
            // The ? for CarrierAbbreviation sits in the rstCarriers join, which comes after the
            // SiteName ? in the text. That is why the site name is added first below.
            const string commandText =
                @"SELECT 
                            	rstSiteServices.SiteServiceCode, 
                            	rstSiteServices.Description, 
                            	rstCarrierServices.ServiceName,
                            	rstCarrierServices.ServiceLevel,
                            	rstSiteServices.Active, 
                            	rstCarriers.CarrierAbbreviation,
                                rstCarriers.CarrierName,
                            	rstCompanyServices.CompanyServiceCode,
                            	rstCarrierServices.ServiceCode as CarrierServiceCode,
                                rstCarrierServices.ServiceIndicator,
                                rstCarrierServices.ServiceType,
                                rstCarrierServices.ServiceTypeCode
                            FROM 
                            	rstSites 
                            	inner join rstSiteServices on SiteId = Site_Id and SiteName = ?
                            	inner join rstSiteCarriers on SiteCarrierId = SiteCarrier_Id 
                            	inner join rstCompanyServices on CompanyServiceId = CompanyService_Id 
                            	inner join rstCompanyCarriers on CompanyCarrierId = CompanyCarrier_Id 
                            	inner join rstCarriers on CarrierId = rstCompanyCarriers.Carrier_ID  and CarrierId = rstSiteCarriers.Carrier_ID and CarrierAbbreviation = ?
                            	inner join rstCarrierServices on CarrierId = rstCarrierServices.Carrier_Id and CarrierServiceId = CarrierService_Id 
                            ";

            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbDataAdapter adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@siteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);
                    DataSet ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Returns the carrier row for one abbreviation at a site, but only when the site carrier,
        /// at least one of its site accounts and the company carrier are all active.
        /// </summary>
        public virtual DataSet ListSiteCarriersByAbbreviation(string siteName, string carrierAbbreviation)
        {
            // The rstSiteAccounts join can give one row per account. The GROUP BY on the carrier
            // columns collapses them, so a carrier with three active accounts still comes back as
            // one row.
            const string commandText =
                @"
                            select 
	                            rstCarriers.CarrierID,	
	                            rstCarriers.CarrierName,
	                            rstCarriers.CarrierAbbreviation, 
	                            rstSiteCarriers.Active
                            from 
	                            rstSites 
	                            inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id and SiteName = ?
	                            inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and SiteCarrierId = rstSiteAccounts.SiteCarrier_Id
	                            inner join rstCarriers on CarrierId = rstSiteCarriers.Carrier_Id and CarrierAbbreviation = ?
	                            inner join rstCompanyCarriers on CarrierId = rstCompanyCarriers.Carrier_Id 
                            where 
	                            rstSiteCarriers.Active = 1 and 
	                            rstSiteAccounts.Active = 1 and 
	                            rstCompanyCarriers.Active = 1
                            Group By
	                            rstCarriers.CarrierID,	
	                            rstCarriers.CarrierName,
	                            rstCarriers.CarrierAbbreviation, 
	                            rstSiteCarriers.Active
                            Order By 
	                            rstCarriers.CarrierAbbreviation 
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Lists the active accounts of one carrier at a site, one row per account. The active
        /// filters are the same as in ListSiteCarriersByAbbreviation but without grouping.
        /// </summary>
        public virtual DataSet ListSiteAccounts(string siteName, string carrierAbbreviation)
        {
            // DefaultAccount and RatingOriginZip are returned as stored. Nothing here checks how
            // many accounts are marked default.
            const string commandText =
                @"
                            select 
	                            rstCarriers.CarrierAbbreviation,
                                rstCarriers.CarrierName,
	                            rstSiteAccounts.AccountNumber,
	                            rstSiteAccounts.AccountName,
	                            rstSiteAccounts.Active,
	                            rstSiteAccounts.DefaultAccount,
	                            rstSiteAccounts.RatingOriginZip
                            from 
	                            rstSites 
	                            inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id and SiteName = ?
	                            inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and SiteCarrierId = rstSiteAccounts.SiteCarrier_Id
	                            inner join rstCarriers on CarrierId = rstSiteCarriers.Carrier_Id and CarrierAbbreviation = ?
	                            inner join rstCompanyCarriers on CarrierId = rstCompanyCarriers.Carrier_Id 
                            where 
	                            rstSiteCarriers.Active = 1 and 
	                            rstSiteAccounts.Active = 1 and 
	                            rstCompanyCarriers.Active = 1
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);

                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Reads the generic-carrier settings for one account, identified by site name, carrier
        /// abbreviation and account number. It needs an rstSiteAccountGEN row, because that join is
        /// an inner join.
        /// </summary>
        public DataSet GetGenericCarrierAccountInfo(string siteName, string carrierAbbreviation, string accountNumber)
        {
            // IsNull turns a missing flag into 0, so a NULL Rated or FreightRateActive reads as
            // 'N'. Only a stored 1 gives 'Y'. The (nolock) hints read without taking shared locks
            // and can see uncommitted rows.
            string commandText =
                @"select 
                            	CarrierAbbreviation, 
                            	AccountNumber,
                            	case IsNull(t3.Rated,0) when 1 then 'Y' else 'N' end as Rated,
                            	case IsNull(t3.FreightRateActive, 0) when 1 then 'Y' else 'N' end as FreightRateActive,
                            	t3.TrackingNumberType
                            from 
                            	rstSites (nolock) t1
                            	inner join rstSiteAccounts (nolock) t2 on t1.SiteId = t2.Site_ID 
                            	inner join rstSiteAccountGEN (nolock) t3 on t2.SiteAccountID = t3.SiteAccount_ID
                            	inner join rstSiteCarriers (nolock) t4 on t1.SiteID = t4.Site_ID and t2.SiteCarrier_ID = t4.SiteCarrierID 
                            	inner join rstCarriers (nolock) t5 on t4.Carrier_ID = t5.CarrierID 
                            where 
                            	t1.SiteName = ? and 
                            	t5.CarrierAbbreviation = ? and 
                            	t2.AccountNumber = ?";


            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    // The three values fill the WHERE clause in order: site name, carrier
                    // abbreviation, then account number.
                    adapter.SelectCommand.Parameters.AddWithValue("@siteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);
                    adapter.SelectCommand.Parameters.AddWithValue("@accountNumber", accountNumber);

                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Lists the distinct carriers behind the services of one rate-shop group, found by site
        /// name and group name. The result is deduplicated by GROUP BY and sorted by abbreviation.
        /// </summary>
        public virtual DataSet ListRateShopGroupCarriers(string siteName, string rateShopGroupName)
        {
            // Both ? markers sit in the rstSites join condition, so the site name must be added
            // before the group name.
            const string commandText =
                @"
                            select 
	                            CarrierAbbreviation,
	                            CarrierName 
                            from 
	                            rstRateShopGroups 
	                            inner join rstSites on SiteName = ? and GroupName = ?
	                            inner join rstRateShopGroupServices on RateShopGroupId = RateShopGroup_Id
	                            inner join rstSiteServices on SiteServiceId = SiteService_Id 
	                            inner join rstSiteCarriers on SiteCarrierId= SiteCarrier_Id 
	                            inner join rstCarriers on CarrierId = Carrier_ID 
                            group by 
	                            CarrierAbbreviation,
	                            CarrierName 
                            order by 
	                            CarrierAbbreviation
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@rateShopGroupName", rateShopGroupName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Lists the active rate-shop groups of a site, sorted by name. IsNull(Active,0)=1 leaves
        /// out groups whose Active flag is NULL as well as those set to 0.
        /// </summary>
        public virtual DataSet ListRateShopGroups(string siteName)
        {
            // The site name filter is part of the join condition, not a WHERE clause. With an
            // inner join the effect is the same.
            const string commandText =
                @"
                            select 
	                            t.GroupName,
	                            t.[Description]
                            from 
	                            rstSites s
	                            inner join rstRateShopGroups t on s.SiteID = t.Site_ID and s.SiteName = ? and IsNull(t.[Active],0) = 1
                            order by 
	                            t.GroupName
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Fetches one group by name at a site. Unlike ListRateShopGroups there is no Active
        /// filter, so an inactive group is still found here.
        /// </summary>
        public virtual DataSet ListRateShopGroupByName(string siteName, string groupName)
        {
            const string commandText =
                @"
                            select 
	                            t.GroupName,
	                            t.[Description]
                            from 
	                            rstSites s
	                            inner join rstRateShopGroups t on s.SiteID = t.Site_ID and s.SiteName = ? and GroupName = ?
                            order by 
	                            t.GroupName
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@groupName", groupName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Returns a DataSet of services defined for the specified site and rating group, the Dataset has the following
        /// fields SiteServiceCode, Description, CarrierServiceCode, CarrierServiceName, AccountNumber, AccountName, CarrierAbbreviation
        /// </summary>
        /// <param name="siteName">Name of the site currently open</param>
        /// <param name="rateShopGroup">Name of the rating group</param>
        public virtual DataSet ListServicesInRateShopGroup(string siteName, string rateShopGroup)
        {
            // Each service in the group is paired with the account stored on its group entry. Site
            // service, company service, site and account must all be active, and the carrier
            // service must have no expiration date. Any one failing drops that row.
            const string commandText =
                @"SELECT 
	                                rstSiteServices.SiteServiceCode, 
	                                rstSiteServices.Description,
	                                rstCarrierServices.ServiceCode AS CarrierServiceCode, 
	                                rstCarrierServices.ServiceName AS CarrierServiceName,
	                                rstSiteAccounts.AccountNumber, 
	                                rstSiteAccounts.AccountName,
                                    rstCarriers.CarrierAbbreviation
                                FROM 
                                    rstRateShopGroups
                                    inner join rstRateShopGroupServices on rstRateShopGroups.RateShopGroupID = rstRateShopGroupServices.RateShopGroup_ID
                                    inner join rstSiteServices on rstRateShopGroupServices.SiteService_ID = rstSiteServices.SiteServiceID and rstSiteServices.Active = 1
                                    inner join rstSiteCarriers on rstSiteServices.SiteCarrier_ID = rstSiteCarriers.SiteCarrierID
                                    inner join rstCompanyServices on rstSiteServices.CompanyService_ID = rstCompanyServices.CompanyServiceID and rstCompanyServices.Active = 1
                                    inner join rstSites on rstSiteServices.Site_ID = rstSites.SiteID and rstSites.Active = 1
                                    inner join rstCompanyCarriers on rstCompanyCarriers.CompanyCarrierID = rstCompanyServices.CompanyCarrier_ID
                                    inner join rstCarrierServices on rstCompanyServices.CarrierService_ID = rstCarrierServices.CarrierServiceID and rstCarrierServices.ExpirationDate is null
                                    inner join rstSiteAccounts on rstRateShopGroupServices.SiteAccount_ID = rstSiteAccounts.SiteAccountID and rstSiteAccounts.Active = 1
                                    inner join rstCarriers on rstCompanyCarriers.Carrier_ID = rstCarriers.CarrierID
                                WHERE 
                                    rstRateShopGroups.GroupName = ? AND
                                    rstSites.SiteName = ?
                                ORDER BY 
                                    rstSiteServices.SiteServiceCode
                                ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    // The WHERE clause tests GroupName before SiteName, so the group is bound
                    // first here. This is the reverse of the order the method parameters are
                    // declared in.
                    adapter.SelectCommand.Parameters.AddWithValue("@rateShopGroup", rateShopGroup);
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// IsNullOrEmpty means an empty string is rejected with ArgumentNullException just like
        /// null, before any connection is opened.
        /// </summary>
        public virtual DataSet ListSiteServiceCodesBySiteCarrier(string siteName, string siteCarrier)
        {
            if (string.IsNullOrEmpty(siteName))
                throw new ArgumentNullException("siteName");
            if (string.IsNullOrEmpty(siteCarrier))
                throw new ArgumentNullException("siteCarrier");

            // Both the site service and the company service must be active, and the carrier must
            // match the abbreviation through both the company and site carrier links.
            const string commandText =
                @"
                            SELECT 
	                            rstSiteServices.SiteServiceCode, 
	                            rstSiteServices.Description, 
	                            rstCarrierServices.ServiceName,
	                            rstCarrierServices.ServiceLevel,
	                            rstSiteServices.Active, 
	                            rstCarriers.CarrierAbbreviation,
	                            rstCompanyServices.CompanyServiceCode,
	                            rstCarrierServices.ServiceCode as CarrierServiceCode
                            FROM 
	                            rstSites 
	                            inner join rstSiteServices on SiteId = Site_Id and SiteName = ? and rstSiteServices.Active = 1
	                            inner join rstSiteCarriers on SiteCarrierId = SiteCarrier_Id 
	                            inner join rstCompanyServices on CompanyServiceId = CompanyService_Id and rstCompanyServices.Active = 1
	                            inner join rstCompanyCarriers on CompanyCarrierId = CompanyCarrier_Id 
	                            inner join rstCarriers on CarrierId = rstCompanyCarriers.Carrier_ID  and CarrierId = rstSiteCarriers.Carrier_ID and CarrierAbbreviation = ?
	                            inner join rstCarrierServices on CarrierId = rstCarrierServices.Carrier_Id and CarrierServiceId = CarrierService_Id 
                            Where 
                                datediff(d,getdate(),Isnull(rstCarrierServices.ExpirationDate,getdate())) >= 0
                            Order By 
	                            rstCarrierServices.ServiceIndicator,
	                            rstSiteServices.SiteServiceCode
                            ";
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@siteCarrier", siteCarrier);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Only a null site name is rejected. An empty name passes and simply matches no site.
        /// </summary>
        public virtual DataSet ListCloseInfo(string siteName, DateTime beginDate, DateTime endDate)
        {
            if (siteName == null)
                throw new ArgumentNullException("siteName");
            // Lists close summaries for a site whose close day falls inside the date range. The
            // account name comes from rstSiteAccounts matched on site, site carrier and account
            // number. CloseDay and CloseTime are text from CONVERT styles 107 (month name, day,
            // year) and 108 (hh:mi:ss).
            const string commandText =
                @"
                            select 
	                            rstCloseSummary.SiteName,
	                            rstCloseSummary.CarrierAbbreviation,
	                            rstSiteAccounts.AccountName,
                                rstCloseSummary.AccountNumber,
                                rstCloseSummary.CloseNumber,
                                rstCloseSummary.CloseDateTime,
                                convert(varchar(12),rstCloseSummary.CloseDateTime,107) as CloseDay,
                                convert(varchar(8),rstCloseSummary.CloseDateTime,108) as CloseTime,
                                rstCloseSummary.PackageCount as Packages    
                            from 
	                            rstCloseSummary (nolock) 
	                            inner join rstSites (nolock) on rstCloseSummary.SiteName = rstSites.SiteName and rstSites.SiteName = ?
	                            inner join rstSiteCarriers (nolock) on rstSites.SiteId = rstSiteCarriers.Site_ID
	                            inner join rstCarriers (nolock) on rstCarriers.CarrierID = rstSiteCarriers.Carrier_ID and rstCloseSummary.CarrierAbbreviation = rstCarriers.CarrierAbbreviation  
	                            inner join rstSiteAccounts (nolock) on rstSiteAccounts.Site_ID = rstSites.SiteID and rstSiteAccounts.SiteCarrier_ID = rstSiteCarriers.SiteCarrierID and rstSiteAccounts.AccountNumber = rstCloseSummary.AccountNumber
                            where 
                                datediff(d,rstCloseSummary.CloseDateTime,?)<= 0 AND datediff(d,rstCloseSummary.CloseDateTime,?) >= 0 
                            order by 
                                rstCloseSummary.CloseNumber desc, rstCloseSummary.CarrierAbbreviation, rstCloseSummary.AccountNumber
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    // The dates go in as typed OleDbType.Date parameters rather than through
                    // AddWithValue inference. Their order must match the two ? markers: begin
                    // first, then end.
                    adapter.SelectCommand.Parameters.Add(new OleDbParameter("@BeginDate", OleDbType.Date) { Value = beginDate });
                    adapter.SelectCommand.Parameters.Add(new OleDbParameter("@EndDate", OleDbType.Date) { Value = endDate });
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Returns every column and row of the country table, unfiltered and in whatever order the
        /// server gives.
        /// </summary>
        public virtual DataSet ListCountries()
        {
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter("select * From rstCountries", conn))
                {
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Returns the account or accounts flagged DefaultAccount=1 for one carrier at a site. If
        /// several are flagged, all are returned, sorted by name.
        /// </summary>
        public virtual DataSet ListSiteAccountDefault(string siteName, string siteCarrier)
        {
            const string commandText =
                @"
                            select 
	                            rstSiteAccounts.AccountNumber,
	                            rstSiteAccounts.AccountName
                            from 
	                            rstSites 
	                            inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and DefaultAccount = 1
	                            inner join rstSiteCarriers on SiteCarrierID = SiteCarrier_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            order by 
	                            rstSiteAccounts.AccountName
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteCarrier", siteCarrier);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Like ListSiteAccountDefault, but inner-joins the generic-account table. A default
        /// account without an rstSiteAccountGEN row is therefore left out. FreightCompany and
        /// FreightDiscount are named explicitly and also come again through rstSiteAccountGEN.*.
        /// </summary>
        public virtual DataSet ListSiteGenericAccount(string siteName, string siteCarrier)
        {
            const string commandText =
                @"
                            select 
	                            rstSiteAccounts.AccountNumber,
	                            rstSiteAccounts.AccountName,
	                            rstSiteAccountGEN.FreightCompany,
	                            rstSiteAccountGEN.FreightDiscount,
	                            rstSiteAccountGEN.*
                            from 
	                            rstSites 
	                            inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and DefaultAccount = 1
	                            inner join rstSiteCarriers on SiteCarrierID = SiteCarrier_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ?
	                            inner join rstSiteAccountGEN on SiteAccountID = SiteAccount_ID
                            order by 
	                            rstSiteAccounts.AccountName
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteCarrier", siteCarrier);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Returns the special services that are active on a site service and apply to the whole
        /// shipment. Those are the links flagged 'S', sorted by name.
        /// </summary>
        public virtual DataSet ListSpecialServicesByShipment(string siteName, string siteServiceCode)
        {
            // ShipmentPackageFlag separates shipment-level ('S') from package-level ('P') special
            // services. ListSpecialServicesByPackage uses the same query with 'P'.
            const string commandText =
                @"
                            select 
	                            rstSpecialServices.*
                            from 
	                            rstSites 
	                            inner join rstSiteServices on SiteID = Site_ID and SiteName = ?
	                            inner join rstSiteSpecialServices on SiteServiceID = SiteService_ID and SiteServiceCode = ?
	                            inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceID = CarrierServiceSpecialService_ID 
	                            inner join rstSpecialServices on SpecialServiceID = SpecialService_ID
                            where 
	                            rstSiteSpecialServices.Active = 1 and 
	                            rstCarrierServicesSpecialServices.ShipmentPackageFlag = 'S'
                            order by 
	                            rstSpecialServices.SpecialServiceName
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@siteServiceCode", siteServiceCode);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Package-level twin of ListSpecialServicesByShipment. The only difference is the 'P' flag
        /// in the WHERE clause.
        /// </summary>
        public virtual DataSet ListSpecialServicesByPackage(string siteName, string siteServiceCode)
        {
            const string commandText =
                                           @"
                            select 
	                            rstSpecialServices.*
                            from 
	                            rstSites 
	                            inner join rstSiteServices on SiteID = Site_ID and SiteName = ?
	                            inner join rstSiteSpecialServices on SiteServiceID = SiteService_ID and SiteServiceCode = ?
	                            inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceID = CarrierServiceSpecialService_ID 
	                            inner join rstSpecialServices on SpecialServiceID = SpecialService_ID
                            where 
	                            rstSiteSpecialServices.Active = 1 and 
	                            rstCarrierServicesSpecialServices.ShipmentPackageFlag = 'P'
                            order by 
	                            rstSpecialServices.SpecialServiceName
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@siteServiceCode", siteServiceCode);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Returns all active special services of a site service at both the shipment and package
        /// level. Each row carries its rule and description columns, the site's Required and type
        /// settings, and the level flag.
        /// </summary>
        public virtual DataSet ListSpecialServicesAll(string siteName, string siteServiceCode)
        {
            // The last two joins check that the carrier-service link belongs to the same carrier
            // service as the site service's company service. They also check that the special
            // service belongs to the same carrier, so services of other carriers cannot leak in.
            const string commandText =
                @"
                            SELECT 
	                            rstSpecialServices.SpecialServiceID,
	                            rstSpecialServices.Carrier_ID,
	                            rstSpecialServices.SpecialServiceName,
	                            rstSpecialServices.SSTypeRule,
	                            rstSpecialServices.SSTypeDesc,
	                            rstSpecialServices.SSAmountRule,
	                            rstSpecialServices.SSAmountDesc,
	                            rstSpecialServices.SSValue1Rule,
	                            rstSpecialServices.SSValue1Desc,
	                            rstSpecialServices.SSValue2Rule,
	                            rstSpecialServices.SSValue2Desc,
	                            rstSpecialServices.SSValue3Rule,
	                            rstSpecialServices.SSValue3Desc,
	                            rstSpecialServices.RefAddrRule,
	                            rstSpecialServices.RefAddrDesc,
	                            rstSiteSpecialServices.Active, 
	                            rstSiteSpecialServices.Required, 
	                            rstSiteSpecialServices.SpecialServiceType_ID, 
	                            rstCarrierServicesSpecialServices.ShipmentPackageFlag 
                            FROM 
	                            rstSites 
	                            inner join rstSiteServices on SiteId = Site_Id and SiteName = ? and SiteServiceCode = ?
	                            inner join rstSiteSpecialServices on SiteServiceId = SiteService_ID and rstSiteSpecialServices.Active = 1
	                            inner join rstCompanyServices on CompanyServiceId = CompanyService_Id 
	                            inner join rstCarrierServices on CarrierServiceId = rstCompanyServices.CarrierService_ID 
	                            inner join rstCarriers on CarrierId = rstCarrierServices.Carrier_Id 
	                            inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceID = rstSiteSpecialServices.CarrierServiceSpecialService_ID and CarrierServiceId = rstCarrierServicesSpecialServices.CarrierService_ID 
	                            inner join rstSpecialServices on SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_Id and CarrierId = rstSpecialServices.Carrier_ID 
                            ORDER BY 
	                            rstSpecialServices.SpecialServiceName
                            ";

            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbDataAdapter adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@siteServiceCode", siteServiceCode);
                    // The extra braces only open a nested block scope and do not change when Fill
                    // runs or what is returned.
                    DataSet ds = new DataSet();
                    {
                        adapter.Fill(ds);
                        return ds;
                    }
                }
            }
        }

        /// <summary>
        /// Finds one active special service by name for a site service. The name filter sits in the
        /// rstSpecialServices join, the third ? in the text, so it is added last.
        /// </summary>
        public virtual DataSet ListSpecialServiceByName(string siteName, string siteServiceCode, string specialServiceName)
        {
            // rstSpecialServices.* is followed by the site-level Active, Required and type
            // columns. The level flag shows whether the match is a shipment or package service.
            const string commandText = @"
                            select 
                                rstSpecialServices.*,
                                rstSiteSpecialServices.Active,
	                            rstSiteSpecialServices.[Required],
	                            rstSiteSpecialServices.SpecialServiceType_ID,
	                            rstCarrierServicesSpecialServices.ShipmentPackageFlag
                            from 
                                rstSites 
                                inner join rstSiteServices on SiteID = Site_ID and SiteName = ?
                                inner join rstSiteSpecialServices on SiteServiceID = SiteService_ID and SiteServiceCode = ?
                                inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceID = rstSiteSpecialServices.CarrierServiceSpecialService_ID 
                                inner join rstSpecialServices on SpecialServiceID = SpecialService_ID and SpecialServiceName = ?
                            where 
                                rstSiteSpecialServices.Active = 1
                            order by 
                                rstSpecialServices.SpecialServiceName
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@siteServiceCode", siteServiceCode);
                    adapter.SelectCommand.Parameters.AddWithValue("@specialServiceName", specialServiceName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Lists every active special service of a site service with its rule columns. The optional
        /// type is the one chosen in the site setup. Required services are sorted first, then by
        /// name.
        /// </summary>
        public virtual DataSet ListSpecialServicesAvailable(string siteName, string siteServiceCode)
        {
            // The left join to rstSpecialServicesTypes keeps services that have no preset type.
            // For those, HasRequiredType is 0 and the type value and description are empty
            // strings. Coalesce turns a NULL Required into 0 for IsRequired.
            const string commandText = @"
                            select 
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
	                            RefAddrDesc,
                                ShipmentPackageFlag,
	                            case when SpecialServiceTypeId is not null then '1' else 0 end as HasRequiredType,
	                            case when SpecialServiceTypeId is not null then TypeValue else '' end as RequiredTypeValue,
	                            case when SpecialServiceTypeId is not null then TypeDescription else '' end as RequiredTypeDescription,
                                coalesce(rstSiteSpecialServices.Required,0) as IsRequired
                            from 
	                            rstSites 
	                            inner join rstSiteServices on SiteId = Site_Id and SiteName = ? and SiteServiceCode = ? 
	                            inner join rstSiteSpecialServices on SiteServiceId = SiteService_Id and rstSiteSpecialServices.Active = 1 
	                            inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceID = CarrierServiceSpecialService_ID
	                            inner join rstSpecialServices on SpecialServiceId = SpecialService_Id 
	                            left join rstSpecialServicesTypes on SpecialServiceTypeId = rstSiteSpecialServices.SpecialServiceType_Id
                            order by 
	                            rstSiteSpecialServices.Required desc, SpecialServiceName
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    // Null arguments become empty strings, so a null site or service code runs the
                    // query and returns an empty table instead of binding a database null.
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@siteServiceCode", siteServiceCode ?? string.Empty);

                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Same columns as ListSpecialServicesAvailable but limited to services with Required = 1
        /// in the join. There is no IsRequired column and no ORDER BY.
        /// </summary>
        public virtual DataSet ListSpecialServicesRequired(string siteName, string siteServiceCode)
        {
            const string commandText = @"
                            select 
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
	                            RefAddrDesc,
                                ShipmentPackageFlag,
	                            case when SpecialServiceTypeId is not null then '1' else 0 end as HasRequiredType,
	                            case when SpecialServiceTypeId is not null then TypeValue else '' end as RequiredTypeValue,
	                            case when SpecialServiceTypeId is not null then TypeDescription else '' end as RequiredTypeDescription
                            from 
	                            rstSites 
	                            inner join rstSiteServices on SiteId = Site_Id and SiteName = ? and SiteServiceCode = ? 
	                            inner join rstSiteSpecialServices on SiteServiceId = SiteService_Id and rstSiteSpecialServices.Active = 1 and rstSiteSpecialServices.Required = 1
	                            inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceID = CarrierServiceSpecialService_ID
	                            inner join rstSpecialServices on SpecialServiceId = SpecialService_Id 
	                            left join rstSpecialServicesTypes on SpecialServiceTypeId = rstSiteSpecialServices.SpecialServiceType_Id
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@siteServiceCode", siteServiceCode ?? string.Empty);

                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Returns the required special services of a site service that have not yet been selected
        /// on a given package or on its shipment. Each one is returned with its rule columns and
        /// the preset type, if any.
        /// </summary>
        internal virtual DataSet ListRequiredAndMissingSpecialServices(string siteName, string siteServiceCode, string orderNumber, string shipmentNumber, int packageNumber)
        {
            // The left join to subquery v and the filter v.SpecialServiceId IS NULL act as an
            // anti-join. A required service survives only when no package-level or shipment-level
            // selection with the same ID exists. UNION merges the two selection lists. The match
            // is on the special service ID alone, so choosing a different type value still counts
            // as selected.
            const string commandText =
                @"
                            select 
	                            rstSpecialServices.SpecialServiceID,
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
	                            RefAddrDesc,
	                            rstCarrierServicesSpecialServices.ShipmentPackageFlag,
	                            case when SpecialServiceTypeId is not null then '1' else 0 end as HasRequiredType,
	                            case when SpecialServiceTypeId is not null then TypeValue else '' end as RequiredTypeValue,
	                            case when SpecialServiceTypeId is not null then TypeDescription else '' end as RequiredTypeDescription
                            from 
	                            rstSites 
	                            inner join rstSiteServices on SiteId = Site_Id and SiteName = ? and SiteServiceCode = ? 
	                            inner join rstSiteSpecialServices on SiteServiceId = SiteService_Id and rstSiteSpecialServices.Active = 1 and rstSiteSpecialServices.Required = 1
	                            inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceID = CarrierServiceSpecialService_ID
	                            inner join rstSpecialServices on SpecialServiceId = SpecialService_Id 
	                            left join rstSpecialServicesTypes on SpecialServiceTypeId = rstSiteSpecialServices.SpecialServiceType_Id
	                            left join 
	                            (
		                            select 
			                            SpecialServiceID,
			                            ShipmentPackageFlag,
			                            case when SpecialServiceTypeId is not null then TypeValue else '' end as SelectedTypeValue
		                            from 
			                            rstSites 
			                            inner join rstOrders on SiteId = Site_Id and SiteName = ? and OrderNumber = ?
			                            inner join rstShipments on OrderId = Order_Id and ShipmentNumber = ?
			                            inner join rstPackages on ShipmentId = Shipment_Id and PackageNumber = ?
			                            inner join rstPackageSpecialServices on PackageId = Package_Id 
			                            inner join rstSpecialServices on SpecialServiceId = rstPackageSpecialServices.SpecialService_Id 
			                            inner join rstSiteServices on RequestedService = SiteServiceCode
			                            inner join rstCompanyServices on CompanyServiceId = CompanyService_Id 
			                            inner join rstCarrierServicesSpecialServices on rstCompanyServices.CarrierService_Id = rstCarrierServicesSpecialServices.CarrierService_Id and SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_Id and ShipmentPackageFlag = 'P'
			                            left join rstSpecialServicesTypes on SpecialServiceTypeId = rstPackageSpecialServices.SpecialServiceType_Id 
		                            union
		                            select 
			                            SpecialServiceID,
			                            ShipmentPackageFlag,
			                            case when SpecialServiceTypeId is not null then TypeValue else '' end as SelectedTypeValue
		                            from 
			                            rstSites 
			                            inner join rstOrders on SiteId = Site_Id and SiteName = ? and OrderNumber = ?
			                            inner join rstShipments on OrderId = Order_Id and ShipmentNumber = ? 
			                            inner join rstShipmentSpecialServices on ShipmentId = Shipment_Id 
			                            inner join rstSpecialServices on SpecialServiceId = rstShipmentSpecialServices.SpecialService_Id 
			                            inner join rstSiteServices on RequestedService = SiteServiceCode
			                            inner join rstCompanyServices on CompanyServiceId = CompanyService_Id 
			                            inner join rstCarrierServicesSpecialServices on rstCompanyServices.CarrierService_Id = rstCarrierServicesSpecialServices.CarrierService_Id and SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_Id and ShipmentPackageFlag = 'S'
			                            left join rstSpecialServicesTypes on SpecialServiceTypeId = rstShipmentSpecialServices.SpecialServiceType_Id 
	                            ) v on rstSpecialServices.SpecialServiceId = v.SpecialServiceId --and case when SpecialServiceTypeId is not null then TypeValue else '' end = v.SelectedTypeValue
                            where 
	                            v.SpecialServiceId is null  
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    // Nine ? markers in text order: outer site and service code; package branch
                    // site, order, shipment, package number; shipment branch site, order,
                    // shipment. The repeated site, order and shipment values are added again for
                    // each branch because positions, not names, bind them.
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@siteServiceCode", siteServiceCode ?? string.Empty);

                    adapter.SelectCommand.Parameters.AddWithValue("@InnerPackageSite", siteName ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@InnerPackageOrder", orderNumber ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@InnerPackageShipment", shipmentNumber ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@InnerPackagePackage", packageNumber);

                    adapter.SelectCommand.Parameters.AddWithValue("@InnerShipmentSite", siteName ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@InnerShipmentOrder", orderNumber ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@InnerShipmentShipment", shipmentNumber ?? string.Empty);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Lists the type values defined for one named special service on a site service. This is
        /// the set a caller can choose from when a service has types.
        /// </summary>
        public virtual DataSet ListSpecialServiceTypes(string siteName, string siteServiceCode, string specialServiceName)
        {
            // The ORDER BY left-pads each TypeValue with zeros to a length of 100 so that numeric
            // text sorts by number. For example, '9' and '10' become 99 zeros plus '9' and 98
            // zeros plus '10', so 9 sorts before 10.
            const string commandText =
                @"
                            select
	                            rstSpecialServicesTypes.SpecialServiceTypeId,
	                            rstSpecialServicesTypes.SpecialService_Id,
	                            rstSpecialServicesTypes.TypeValue,
	                            rstSpecialServicesTypes.TypeDescription
                            from 
	                            rstSites
	                            inner join rstSiteServices on SiteId = rstSiteServices.Site_Id and SiteName = ? and SiteServiceCode = ?
	                            inner join rstSiteSpecialServices on SiteServiceId = SiteService_Id 
	                            inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceId = CarrierServiceSpecialService_Id 
	                            inner join rstSpecialServices on SpecialServiceID = rstCarrierServicesSpecialServices.SpecialService_Id and SpecialServiceName = ?
	                            inner join rstSpecialServicesTypes on SpecialServiceID = rstSpecialServicesTypes.SpecialService_Id 
                            order by 
	                            replicate('0', 100  - datalength(cast(TypeValue as varchar))) + cast(TypeValue as varchar)
                            ";
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@siteServiceCode", siteServiceCode);
                    adapter.SelectCommand.Parameters.AddWithValue("@specialServiceName", specialServiceName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Returns the carrier abbreviation and ID behind one site service code at a site. The path
        /// runs through the site carrier that owns the service.
        /// </summary>
        public virtual DataSet ListCarrierAbbreviationBySiteService(string siteName, string siteServiceCode)
        {
            const string commandText =
                @"
                            select 
	                            CarrierAbbreviation,
	                            CarrierID 
                            from 
	                            rstSites 
	                            inner join rstSiteCarriers on SiteID = Site_ID and SiteName = ? 
	                            inner join rstSiteServices on SiteCarrierID = SiteCarrier_ID and SiteServiceCode = ?
	                            inner join rstCarriers on CarrierID = Carrier_ID 
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@siteServiceCode", siteServiceCode);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// All three arguments are required; null or empty throws ArgumentNullException before the
        /// database is touched.
        /// </summary>
        public virtual DataSet ListSiteCarrierRating(string siteName, string carrierAbbreviation, string accountNumber)
        {
            if (string.IsNullOrEmpty(siteName))
                throw new ArgumentNullException("siteName");
            if (string.IsNullOrEmpty(carrierAbbreviation))
                throw new ArgumentNullException("carrierAbbreviation");
            if (string.IsNullOrEmpty(accountNumber))
                throw new ArgumentNullException("accountNumber");

            // IsRated is 1 when either the package or freight rating flag is 1. IsPackageRated is
            // 0 whenever freight rating is active, otherwise the Rated flag. For example, Rated=1
            // and FreightRateActive=1 gives IsRated 1, IsPackageRated 0, IsFreightRated 1. The
            // left join means an account with no generic row still returns, with those rating
            // columns NULL or 0.
            const string commandText = @"
						select 
							CarrierName,
							CarrierID,
							CarrierAbbreviation, 
							rstSiteCarriers.Active,
							case when Rated = 1 or FreightRateActive = 1 then 1 else 0 end as IsRated,
							case when FreightRateActive = 1 then 0 else Rated end as IsPackageRated, 
							FreightRateActive as IsFreightRated
						FROM 
							rstCarriers
							inner join rstCompanyCarriers on rstCarriers.CarrierID = rstCompanyCarriers.Carrier_ID and rstCompanyCarriers.Active = 1 and CarrierAbbreviation = ?
							inner join rstSiteCarriers on rstSiteCarriers.Carrier_ID = rstCompanyCarriers.Carrier_ID and rstSiteCarriers.Active = 1
							inner join rstSites on rstSiteCarriers.Site_ID = rstSites.SiteID and rstSites.Active = 1 and SiteName = ? 
							inner join rstSiteAccounts on rstSiteAccounts.SiteCarrier_ID = rstSiteCarriers.SiteCarrierID and AccountNumber = ?
							left join rstSiteAccountGen on SiteAccountId = SiteAccount_ID
						";


            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    // The abbreviation ? comes first in the SQL, in the rstCompanyCarriers join,
                    // then SiteName, then AccountNumber. That is why the bind order differs from
                    // the parameter list.
                    adapter.SelectCommand.Parameters.AddWithValue("@CarrierAbbreviation", carrierAbbreviation);
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@AccountNumber", accountNumber);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Lists the carriers that have an active company link, active site link and at least one
        /// active account at an active site. Carriers with CarrierID below 9000 are labelled
        /// standard, and 9000 and above are labelled generic.
        /// </summary>
        public virtual DataSet ListCarrierAbbreviationBySite(string siteName)
        {
            // UNION removes duplicate rows, so a carrier with several accounts appears once in its
            // half. The ORDER BY applies to the combined result: Pos 0 (standard) rows come before
            // Pos 1 (generic), each half sorted by abbreviation.
            const string commandText =
                @"select 
                        	    CarrierAbbreviation,
                        		'Standard Carrier' as CarrierType, 
                        		0 as Pos
                            from 
                        	    rstCarriers
                        	    inner join rstCompanyCarriers on CarrierId = rstCompanyCarriers.Carrier_ID and rstCompanyCarriers.Active = 1
                        	    inner join rstSiteCarriers on rstCompanyCarriers.Carrier_ID = rstSiteCarriers.Carrier_ID and rstSiteCarriers.Active = 1
                        	    inner join rstSites on SiteId = rstSiteCarriers.Site_ID and rstSites.Active = 1
                        	    inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and SiteCarrierId = rstSiteAccounts.SiteCarrier_Id and rstSiteAccounts.Active = 1
                            where 
                        		CarrierID < 9000 and 
                        	    rstSites.SiteName = ?
                        union select 
                        	    CarrierAbbreviation,
                        		'Generic Carrier' as CarrierType, 
                        		1 as Pos
                            from 
                        	    rstCarriers
                        	    inner join rstCompanyCarriers on CarrierId = rstCompanyCarriers.Carrier_ID and rstCompanyCarriers.Active = 1
                        	    inner join rstSiteCarriers on rstCompanyCarriers.Carrier_ID = rstSiteCarriers.Carrier_ID and rstSiteCarriers.Active = 1
                        	    inner join rstSites on SiteId = rstSiteCarriers.Site_ID and rstSites.Active = 1
                        	    inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and SiteCarrierId = rstSiteAccounts.SiteCarrier_Id and rstSiteAccounts.Active = 1
                            where 
                        		CarrierID >= 9000 and 
                        	    rstSites.SiteName = ?  
                        	order by 
                        	pos, 
                        	CarrierAbbreviation

                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    // The same site name fills the ? in each half of the UNION, so it is added
                    // twice under two labels.
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName1", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName2", siteName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Loads the control layout for a page setup. It prefers the rows for the site and
        /// workstation profile, then the site's 'default' profile, then the site-independent
        /// default. Only the first result table that has rows is returned.
        /// </summary>
        public virtual DataSet ListFormProfileBySite(string SiteName, string PageSetupName, string WorkstationProfile)
        {
            // The batch holds two statements, so Fill creates two tables. The first unions the
            // exact profile with the site's 'default' profile, but the not-exists check admits
            // defaults only when the site has no rows at all for that profile on any page. The
            // second holds rows with a NULL site. The trailing ORDER BY belongs to the second
            // statement.
            const string commandText =
                @"
						SELECT 
							SiteName,
							PageSetupName,
							WorkstationProfile, 
							ControlType,
							CTL_Position,
							TextBox_ID,
							TextBoxName, 
							TextBold,
							TextBoxWidth,
							TextBoxCssClass, 
							Label_ID,
							LabelName,
							LabelBold, 
							LabelWidth,
							LabelCssClass,
							DefaultValue 
						FROM 
							rstFormProfile 
						WHERE 
							PageSetupName = ? AND 
							SiteName = ? AND 
							WorkstationProfile = ?
						union  
							SELECT 
								SiteName,
								PageSetupName,
								WorkstationProfile, 
								ControlType,
								CTL_Position,
								TextBox_ID,
								TextBoxName, 
								TextBold,
								TextBoxWidth,
								TextBoxCssClass, 
								Label_ID,
								LabelName,
								LabelBold, 
								LabelWidth,
								LabelCssClass,
								DefaultValue 
							FROM 
								rstFormProfile 
							WHERE 
								PageSetupName = ? AND 
								SiteName = ? AND 
								WorkstationProfile ='default' and 
								not exists(select sitename from rstFormProfile where sitename = ? and WorkstationProfile =?)
                        ; 
							SELECT 
								SiteName,
								PageSetupName,
								WorkstationProfile, 
								ControlType,
								CTL_Position,
								TextBox_ID,
								TextBoxName, 
								TextBold,
								TextBoxWidth,
								TextBoxCssClass, 
								Label_ID,
								LabelName,
								LabelBold, 
								LabelWidth,
								LabelCssClass,
								DefaultValue 
							FROM 
								rstFormProfile 
							WHERE 
								PageSetupName = ? AND 
								SiteName is null and 
								WorkstationProfile ='default'
						ORDER BY 
							CTL_Position
						";

            // The DataSet is declared outside the using blocks so it is still available for
            // choosing a table after the connection has closed.
            var ds = new DataSet();
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    // Eight ? markers in text order: page, site, profile; page, site, the site and
                    // profile inside the not-exists check; page for the global defaults. The names
                    // only document which slot each one fills.
                    adapter.SelectCommand.Parameters.AddWithValue("@PageSetupName", PageSetupName ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", SiteName ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@WorkstationProfile", WorkstationProfile ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@DefaultPageSetupName", PageSetupName ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@DefaultSiteNameA", SiteName ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@DefaultSiteNameB", SiteName ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@DefaultWorkstationProfile", WorkstationProfile ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@PageSetupName3", PageSetupName ?? string.Empty);
                    adapter.Fill(ds);
                }
            }

            // An empty DataSet is returned when the batch produced no result tables at all.
            if (ds == null || ds.Tables.Count == 0)
                return new DataSet();

            // The tables are tried in batch order, so the specific or site-default set wins over
            // the global defaults whenever it has at least one row.
            foreach (DataTable t in ds.Tables)
            {
                if (t.Rows.Count > 0)
                {
                    // Copy is needed because a DataTable can belong to only one DataSet. Adding
                    // the original table to the new set would throw.
                    return new DataSet() { Tables = { t.Copy() } };
                }
            }

            // When no table has rows, a copy of the first, empty table is returned. Callers still
            // get the column schema.
            return new DataSet() { Tables = { ds.Tables[0].Copy() } };
        }

        /// <summary>
        /// Returns true when the group has at least one shown form whose ViewName matches. Group
        /// and view name are the only inputs.
        /// </summary>
        public virtual bool CanAccessViewName(string groupName, string viewName)
        {
            const string commandText =
                @"
                            Select 
                                COUNT(1)
                            FROM
                                rstFormList 
                                inner join rstFormsUserGroups on rstFormList.FormListID = rstFormsUserGroups.FormList_ID
                                inner join rstUserGroups on rstFormsUserGroups.UserGroup_ID = rstUserGroups.UserGroupID
                            Where 
                                rstUserGroups.UserGroupName = ? AND
                                rstFormList.Show = 1 AND 
                                rstFormList.ViewName = ?
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(commandText, conn))
                {
                    cmd.Parameters.AddWithValue("@GroupName", groupName);
                    cmd.Parameters.AddWithValue("@ViewName", viewName);
                    object oID = cmd.ExecuteScalar();
                    if (oID != null && oID != DBNull.Value)
                    {
                        // COUNT returns an int, so the boxed result unboxes directly. A NULL or
                        // missing result counts as no access.
                        return ((int)oID) > 0;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Lists the shown forms linked to a user group, with their menu details. Only groupName is
        /// bound; siteName is not used in the query.
        /// </summary>
        public virtual DataSet ListMenuItemsByGroup(string siteName, string groupName)
        {
            const string commandText =
                @"
                            Select 
	                            FormName,
	                            ViewName, 
	                            UserGroupID,
	                            FormType,
	                            MenuName
                            FROM
	                            rstFormList 
	                            inner join rstFormsUserGroups on rstFormList.FormListID = rstFormsUserGroups.FormList_ID
	                            inner join rstUserGroups on rstFormsUserGroups.UserGroup_ID = rstUserGroups.UserGroupID
                            Where 
	                            rstUserGroups.UserGroupName = ? AND
	                            rstFormList.Show = 1
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@GroupName", groupName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Returns the start form stored for a user on a workstation, or an empty string when none
        /// is stored. Null arguments are sent as empty strings.
        /// </summary>
        public virtual string GetStartFormSetting(string userName, string workstationName)
        {
            string cmdText = " select StartFormName from rstStartForm where UserName = ? and WorkstationName = ?";

            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(cmdText, conn))
                {
                    cmd.Parameters.AddWithValue("@userName", userName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@workstationName", workstationName ?? string.Empty);
                    object oResult = cmd.ExecuteScalar();
                    if (oResult != null && oResult != DBNull.Value)
                    {
                        return oResult.ToString();
                    }
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Lists the workstations linked to a site through rstSiteWorkstations, with their
        /// ClientManagerPort, sorted by name. No Active flags are checked.
        /// </summary>
        public virtual DataSet ListWorkStationsBySite(string siteName)
        {
            const string commandText =
                @"
                            select 
	                            WorkstationName,
	                            WorkstationID,
                                ClientManagerPort
                            from 
	                            rstSites 
	                            inner join rstSiteWorkstations on SiteID = Site_ID and SiteName = ?
	                            inner join rstWorkstations on WorkstationID = Workstation_Id 
                            order by 
	                            WorkstationName
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Returns the search fields configured for a site. If the site has none, the rows stored
        /// under the site name 'default' are returned instead. Rows are sorted by SearchOrder.
        /// </summary>
        public virtual DataSet ListHistorySearchFieldsBySite(string siteName)
        {
            // The not-exists check makes the fallback all-or-nothing. A site with even one field
            // of its own gets none of the defaults, so the two halves never mix.
            string commandTextFormat =
                @"select 
                             	UserDefinedName,
                             	SearchFieldName,
                             	SearchOrder
                             from 
                             	rstSearchFields
                             where 
                             	SiteName = ?
                             union 
                             select 
                             	UserDefinedName,
                             	SearchFieldName,
                             	SearchOrder
                             from 
                             	rstSearchFields defaults
                             where 
                             	SiteName = 'default' and not exists(select 1 from rstSearchFields where rstSearchFields.SiteName = ?)
                             order by SearchOrder
							";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandTextFormat, conn))
                {
                    // One value for the site filter and one for the not-exists check, in that
                    // order.
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteNameA", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteNameB", siteName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Lists each workstation paired with each attached peripheral whose type is 'Label
        /// Printer'. A workstation with two printers gives two rows. Rows are sorted by
        /// workstation, then printer, by column position.
        /// </summary>
        public virtual DataSet ListWorkstationsWithLabelPrinters()
        {
            const string commandText =
                @"
                            select 
                                WorkstationName,
                                PeripheralName as LabelPrinter
                            from 
                                rstWorkstations 
                                inner join rstWorkstationPeripherals on WorkstationID = Workstation_ID
                                inner join rstPeripherals on PeripheralId = Peripheral_Id and  PeripheralType = 'Label Printer'
                            order by 1,2
                    ";
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Null or empty user names throw ArgumentNullException before any query runs.
        /// </summary>
        public virtual DataSet ListUserSiteWorkstation(string userName)
        {
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentNullException("userName");

            // Returns the site and workstation pairs a user may use. The site, user and
            // workstation must be active, the user must be linked to both, and the workstation
            // must belong to that same site (w.Site_Id = s.SiteId).
            const string cmdText =
                @"
                            select 
	                            UserName,
	                            SiteName,
	                            WorkstationName
                            	
                            from 
	                            rstSites s
	                            inner join rstUserSites us on s.SiteId = us.Site_Id  and s.Active = 1
	                            inner join rstUsers u on us.User_Id = u.UserId and u.Active = 1 
	                            inner join rstUserWorkstations uw on  u.UserId = uw.User_Id 
	                            inner join rstWorkstations w on uw.Workstation_Id = w.WorkstationId and w.Site_Id = s.SiteId and w.Active = 1
                                
                            where 
	                            u.UserName = ?
                    ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(cmdText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@userName", userName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Returns true when the shipment has no package yet in SHIP, HOLD or CLOSE status, meaning
        /// the next package shipped is the first. OPEN or VOID packages do not count.
        /// </summary>
        public virtual bool QueryIsFirstPackage(string siteName, string orderNumber, string shipmentNumber)
        {
            // The IF EXISTS batch always selects exactly one int: 1 when a matching package
            // exists, 0 otherwise. A site, order or shipment that does not exist also gives 0, so
            // this method then returns true.
            const string query =
                       @"if exists(select 1	
                            from 
                                rstSites (nolock)
                                inner join rstOrders (nolock) on SiteId = Site_ID and SiteName = ? and OrderNumber = ?
                                inner join rstShipments (nolock) on OrderID= Order_Id and ShipmentNumber =  ?
                                inner join rstPackages (nolock) on ShipmentId = Shipment_ID and [Status] in('SHIP','HOLD','CLOSE')
                            ) begin select 1 as [Exists] end else begin select 0 as [Exists] end 
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@SiteName", siteName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@OrderNumber", orderNumber ?? string.Empty);
                    cmd.Parameters.AddWithValue("@ShipmentNumber", shipmentNumber ?? string.Empty);
                    object oResult = cmd.ExecuteScalar();
                    if (oResult == null || oResult == DBNull.Value)
                    {
                        return false;
                    }

                    // An Exists value of 0 means no package has been shipped yet, which is why 0
                    // maps to true.
                    return ((int)oResult) == 0;
                }
            }
        }

        /// <summary>
        /// Returns true when the count of SHIP, HOLD or CLOSE packages equals the shipment's
        /// TotalPackages.
        /// </summary>
        public virtual bool QueryAllPackagesShipped(string siteName, string orderNumber, string shipmentNumber)
        {
            // Grouping by TotalPackages gives one row holding TotalPackages minus the counted
            // packages. For example, 3 total with 3 shipped gives 0 (true), and 2 shipped gives 1
            // (false). If no package has those statuses the inner join yields no row,
            // ExecuteScalar returns null, and the result is false.
            const string query =
                @"select	
	                            TotalPackages - Count(PackageID)
                            from 
                                rstSites (nolock)
                                inner join rstOrders (nolock) on SiteId = Site_ID and SiteName = ? and OrderNumber = ? 
                                inner join rstShipments (nolock) on OrderID= Order_Id and ShipmentNumber =  ?
                                inner join rstPackages (nolock) on ShipmentId = Shipment_ID and [Status] in('SHIP','HOLD','CLOSE')
                            group by 
                                TotalPackages
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@SiteName", siteName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@OrderNumber", orderNumber ?? string.Empty);
                    cmd.Parameters.AddWithValue("@ShipmentNumber", shipmentNumber ?? string.Empty);
                    object oResult = cmd.ExecuteScalar();
                    if (oResult == null || oResult == DBNull.Value)
                    {
                        return false;
                    }

                    return ((int)oResult) == 0;
                }
            }
        }

        /// <summary>
        /// Same check as QueryAllPackagesShipped, except OPEN packages also count. It tells whether
        /// every expected package has been recorded, whether or not it has shipped yet.
        /// </summary>
        public virtual bool QueryAllPackagesRecorded(string siteName, string orderNumber, string shipmentNumber)
        {
            const string query =
                @"select	
	                            TotalPackages - Count(PackageID)
                            from 
                                rstSites (nolock)
                                inner join rstOrders (nolock) on SiteId = Site_ID and SiteName = ? and OrderNumber = ? 
                                inner join rstShipments (nolock) on OrderID= Order_Id and ShipmentNumber =  ?
                                inner join rstPackages (nolock) on ShipmentId = Shipment_ID and [Status] in('OPEN','SHIP','HOLD','CLOSE')
                            group by 
                                TotalPackages
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@SiteName", siteName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@OrderNumber", orderNumber ?? string.Empty);
                    cmd.Parameters.AddWithValue("@ShipmentNumber", shipmentNumber ?? string.Empty);
                    object oResult = cmd.ExecuteScalar();
                    if (oResult == null || oResult == DBNull.Value)
                    {
                        return false;
                    }

                    return ((int)oResult) == 0;
                }
            }
        }

        /// <summary>
        /// Returns one row per package of a shipment, with order, ship-to, rate, weight and
        /// tracking fields. The ship-to country name and carrier service name are joined in.
        /// Columns listed twice come back in the filled table with a numeric suffix on the later
        /// copy.
        /// </summary>
        public virtual DataSet ListShipmentInfoOnly(string siteName, string orderNumber, string shipmentNumber)
        {
            const string commandText = @"
                            SELECT 
	                            rstOrders.OrderNumber,
	                            rstShipments.ShipmentNumber,
	                            rstShipments.ShipToCustomer,
	                            rstShipments.ProductCode,
	                            rstShipments.ShipToCompany,
	                            rstShipments.ShipToContact,
	                            rstShipments.ShipToAddress1,
	                            rstShipments.ShipToAddress2,
	                            rstShipments.ShipToAddress3,
	                            rstShipments.ShipToCity,
	                            rstShipments.ShipToState,
	                            rstCountries.CountryName,
	                            rstShipments.ShipToZip,
	                            rstShipments.ShipToPhone,
	                            rstShipments.NonOrderShipment,
	                            rstShipments.ShipToReference,
	                            rstShipments.TotalShipPubRate,
	                            rstShipments.TotalShipNegRate,
	                            rstShipments.GrandTotalPubRate,
	                            rstShipments.GrandTotalNegRate,
	                            rstPackages.TrackingNumber,
	                            ltrim(rtrim(rstPackages.Status)) as Status,
	                            rstShipments.ActualService,
	                            rstShipments.TotalPackages,
	                            rstShipments.UserName,
	                            rstShipments.TotalActualWeight,
	                            rstShipments.TotalShipWeight,
	                            rstShipments.ShipmentHandlingCharge,
	                            rstPackages.Picker,
	                            rstPackages.Packer,
	                            rstPackages.ShipPubRate,
	                            rstPackages.ShipNegRate,
	                            rstPackages.AltShipPubRate,
	                            rstPackages.AltShipNegRate,
	                            rstPackages.CloseDateTime,
	                            rstPackages.CloseNumber,
	                            rstPackages.ReferenceP1,
	                            rstPackages.ReferenceP2,
	                            rstPackages.CreationDateTime,
	                            rstPackages.ShipDateTime,
	                            rstShipments.TotalPkgSSPubRate,
	                            rstPackages.PackageHandlingCharge,
	                            rstPackages.ShipWeight,
	                            rstPackages.PackageNumber,
	                            rstPackages.CreationDateTime,
	                            rstPackages.ActualWeight,
	                            rstPackages.ShipWeight,
	                            rstPackages.PkgSSPubRate,
	                            rstPackages.Length,
	                            rstPackages.Width,
	                            rstPackages.Height,
	                            rstCarrierServices.ServiceName as [Description],
                                rstPackages.DeliveryDateTime,
                                rstPackages.VoidNumber,
                                rstPackages.PkgSSPubRate,
                                rstPackages.PkgSSNegRate,
                                rstPackages.DimWeightFactor,
                                rstPackages.FreightClass,
                                rstPackages.OversizeCode,
                                rstPackages.InvoiceNumber,
                                rstPackages.ReturnTrackingNumber,
                                rstPackages.DimUOM,
                                rstPackages.WeightUOM,
                                rstPackages.Shipper,
                                rstPackages.DimWeight,
                                rstShipments.AlternateService,
                                rstShipments.ReferenceS1,
                                rstShipments.ReferenceS2,
                                rstShipments.ReferenceS3,
                                rstShipments.ReferenceS4
                            FROM 
	                            rstSites 
	                            inner join rstOrders on SiteID = rstOrders.Site_Id and SiteName = ? 
	                            inner join rstShipments on OrderId = Order_Id and OrderNumber = ? and ShipmentNumber = ?
	                            inner join rstPackages on ShipmentId = Shipment_Id
	                            inner join rstCountries on CountryId = ShipToCountry_ID
	                            inner join rstCarrierServices on CarrierServiceId = rstShipments.CarrierService_Id 
                            order by 
	                            replicate('0',datalength(cast(rstShipments.TotalPackages as varchar)) - datalength(cast(rstPackages.PackageNumber as varchar))) + cast(rstPackages.PackageNumber as varchar),
                                rstPackages.Status DESC
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@OrderNumber", orderNumber);
                    adapter.SelectCommand.Parameters.AddWithValue("@ShipmentNumber", shipmentNumber);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Deletes every form-profile row for the site and workstation profile, across all page
        /// setups. Null arguments become empty strings.
        /// </summary>
        public virtual void DeleteWebPageSetupForWorkstation(string siteName, string workstationName)
        {
            string cmdText = "delete from rstFormProfile where SiteName = ? and WorkstationProfile = ?";

            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(cmdText, conn))
                {
                    cmd.Parameters.AddWithValue("@SiteName", siteName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@WorkstationName", workstationName ?? string.Empty);
                    cmd.ExecuteNonQuery();
                }

            }
        }

        /// <summary>
        /// Returns 1 on success
        /// </summary>
        public virtual int AddWebPageSetup(string sSiteName, DataSet dsProperties)
        {
            //Delete previous data
            const string deleteCommand =
                           @"DELETE FROM rstFormProfile WHERE PageSetupName = ? and SiteName = ? and WorkstationProfile = ?";

            // The first table's first row provides the page setup name and workstation profile
            // used to clear the old layout. An empty table makes Rows[0] throw before anything is
            // deleted. The table's site value is ignored in favour of sSiteName.
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(deleteCommand, conn))
                {
                    cmd.Parameters.AddWithValue("@DelPage", dsProperties.Tables[0].Rows[0]["PageSetupName"].ToString());
                    cmd.Parameters.AddWithValue("@DelSiteName", sSiteName);
                    cmd.Parameters.AddWithValue("@DelWorkstationName", dsProperties.Tables[0].Rows[0]["WorkstationProfile"].ToString());
                    cmd.ExecuteNonQuery();
                }
            }

            //Insert data

            foreach (DataRow row in dsProperties.Tables[0].Rows)
            {
                // Rows marked Deleted are skipped because reading fields of a deleted DataRow
                // throws. Added, modified and unchanged rows are all inserted.
                if (row.RowState != DataRowState.Deleted)
                {
                    const string insertCommand = "INSERT INTO rstFormProfile (" +
                                                 "SiteName," +
                                                 "PageSetupName," +
                                                 "WorkstationProfile," +
                                                 "ControlType," +
                                                 "CTL_Position," +
                                                 "TextBox_ID," +
                                                 "TextBoxName," +
                                                 "TextBold," +
                                                 "TextBoxWidth," +
                                                 "TextBoxCssClass," +
                                                 "Label_ID," +
                                                 "LabelName," +
                                                 "LabelBold," +
                                                 "LabelWidth," +
                                                 "LabelCssClass) " +
                                                 "Values(" +
                                                 "?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";

                    // Each row is inserted on its own new connection, with no transaction around
                    // the delete and the inserts. A failure partway leaves the rows inserted so
                    // far in place.
                    using (var conn = new OleDbConnection(Connections.WeltaZo))
                    {
                        conn.Open();
                        using (var cmd = new OleDbCommand(insertCommand, conn))
                        {
                            cmd.Parameters.AddWithValue("@SiteName", sSiteName);
                            cmd.Parameters.AddWithValue("@PageSetupName", row["PageSetupName"].ToString());
                            cmd.Parameters.AddWithValue("@WorkstationProfile", row["WorkstationProfile"].ToString());
                            cmd.Parameters.AddWithValue("@ControlType", row["ControlType"].ToString());
                            cmd.Parameters.AddWithValue("@CTL_Position", row["CTL_Position"].ToString());
                            cmd.Parameters.AddWithValue("@TextBox_ID", row["TextBox_ID"].ToString());
                            cmd.Parameters.AddWithValue("@TextBoxName", row["TextBoxName"].ToString());
                            // The bold flags go through Convert.ToBoolean, so they accept bool or
                            // convertible values. A DBNull in the column throws. Every other field
                            // is sent as its ToString text.
                            cmd.Parameters.AddWithValue("@TextBold", Convert.ToBoolean(row["TextBold"]));
                            cmd.Parameters.AddWithValue("@TextBoxWidth", row["TextBoxWidth"].ToString());
                            cmd.Parameters.AddWithValue("@TextBoxCssClass", row["TextBoxCssClass"].ToString());
                            cmd.Parameters.AddWithValue("@Label_ID", row["Label_ID"].ToString());
                            cmd.Parameters.AddWithValue("@LabelName", row["LabelName"].ToString());
                            cmd.Parameters.AddWithValue("@LabelBold", Convert.ToBoolean(row["LabelBold"]));
                            cmd.Parameters.AddWithValue("@LabelWidth", row["LabelWidth"].ToString());
                            cmd.Parameters.AddWithValue("@LabelCssClass", row["LabelCssClass"].ToString());
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            // No path returns any other value. Any failure surfaces as an exception instead.
            return 1;
        }

        /// <summary>
        /// Gets the Delivery Date
        /// </summary>
        /// <param name="shipDate">Date of shipment</param>
        /// <param name="ServiceLevel">Service Level in days</param>
        /// <param name="saturdayDelivery">true if service available</param>
        /// <returns>Delivery Date</returns>
        public virtual DateTime GetDeliveryDate(DateTime shipDate, int ServiceLevel, bool saturdayDelivery)
        {
            // ServiceLevel whole days are added to the ship date, and the time of day is kept.
            // Only the day the result lands on is adjusted, so weekend days in between count as
            // transit days. For example, Friday plus 3 is Monday and is returned unchanged.
            var deliveryDate = shipDate.Add(new TimeSpan(ServiceLevel, 0, 0, 0));
            // A Saturday landing is kept only when Saturday delivery is allowed and the level is 1
            // or 2. Otherwise it moves to Monday. For example, Friday plus 1 is Saturday: kept if
            // saturdayDelivery is true, Monday if false. Thursday plus 2 lands on Saturday too,
            // while Wednesday plus 3 moves to Monday even with saturdayDelivery.
            if (deliveryDate.DayOfWeek == DayOfWeek.Saturday)
            {
                if (saturdayDelivery)
                {
                    if (ServiceLevel == 1 || ServiceLevel == 2)
                    {
                        return deliveryDate;
                    }
                }
                return deliveryDate.Add(new TimeSpan(2, 0, 0, 0));
            }
            // A Sunday landing moves to Monday whatever saturdayDelivery says. For example, Friday
            // plus 2 is Sunday and returns Monday.
            if (deliveryDate.DayOfWeek == DayOfWeek.Sunday)
            {
                return deliveryDate.Add(new TimeSpan(1, 0, 0, 0));
            }

            return deliveryDate;
        }

        /// <summary>
        /// Returns true when the shipment has at least one reference address of the given type. The
        /// shipment is found by order and shipment number alone, with no site filter. Null
        /// arguments become empty strings.
        /// </summary>
        public virtual bool HasReferenceAddress(string orderNumber, string shipmentNumber, string referenceType)
        {
            // The tables are joined through WHERE conditions rather than JOIN clauses. The ?
            // markers bind order number, shipment number and reference type in that order.
            const string queryText =
                                           "\r\n" +
                                       "" +
                                       "        select \r\n" +
                                       "        	Count(1)\r\n" +
                                       "        from \r\n" +
                                       "        	rstOrders, \r\n" +
                                       "        	rstShipments, \r\n" +
                                       "        	rstShipmentReferenceAddresses \r\n" +
                                       "        where \r\n" +
                                       "        	rstOrders.OrderId = rstShipments.Order_ID and \r\n" +
                                       "        	rstOrders.OrderNumber = ? and \r\n" +
                                       "        	rstShipments.ShipmentNumber= ? and\r\n" +
                                       "        	rstShipmentReferenceAddresses.Shipment_ID = rstShipments.ShipmentID and \r\n" +
                                       "        	rstShipmentReferenceAddresses.ReferenceType = ?\r\n" +
                                       "        ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(queryText, conn))
                {
                    cmd.Parameters.AddWithValue("@orderNumber", orderNumber ?? string.Empty);
                    cmd.Parameters.AddWithValue("@shipmentNumber", shipmentNumber ?? string.Empty);
                    cmd.Parameters.AddWithValue("@referenceType", referenceType ?? string.Empty);
                    object oResult = cmd.ExecuteScalar();
                    if (oResult == null || oResult == DBNull.Value)
                    {
                        return false;
                    }

                    return ((int)oResult) > 0;
                }
            }
        }

        /// <summary>
        /// Returns true when serviceCode matches either a site service code or a rate-shop group
        /// name.
        /// </summary>
        public virtual bool IsSiteServiceOrRateShopGroup(string siteName, string serviceCode)
        {
            // Each half counts the rstSites rows that have a matching service or group through a
            // left join; the WHERE removes the unmatched ones. UNION ALL keeps both counts even
            // when they are equal, and the outer SUM adds them. For example, 1 service match plus
            // 0 group matches gives 1, which is true.
            const string queryText =
                                               "\r\n" +
                                           "" +
                                           "        select sum(v.s)\r\n" +
                                           "        from\r\n" +
                                           "        (\r\n" +
                                           "        select \r\n" +
                                           "        	count(1) as s\r\n" +
                                           "        from \r\n" +
                                           "        	rstSites\r\n" +
                                           "        	left join rstSiteServices on SiteId = rstSiteServices.Site_Id and SiteServiceCode = ?\r\n" +
                                           "        where \r\n" +
                                           "        	SiteServiceID is not null \r\n" +
                                           "        union all\r\n" +
                                           "        select \r\n" +
                                           "        	count(1) as s\r\n" +
                                           "        from \r\n" +
                                           "        	rstSites\r\n" +
                                           "        	left join rstRateShopGroups on SiteId = rstRateShopGroups.Site_Id and GroupName = ?\r\n" +
                                           "        where \r\n" +
                                           "        	RateShopGroupID is not null \r\n" +
                                           "        ) v\r\n" +
                                           "        ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(queryText, conn))
                {
                    // The same code is bound twice, first for the service code ? and then for the
                    // group name ?.
                    cmd.Parameters.AddWithValue("@SiteService", serviceCode ?? string.Empty);
                    cmd.Parameters.AddWithValue("@RateShopGroup", serviceCode ?? string.Empty);

                    object oResult = cmd.ExecuteScalar();
                    if (oResult == null || oResult == DBNull.Value)
                    {
                        return false;
                    }

                    return ((int)oResult) > 0;
                }
            }
        }

        /// <summary>
        /// Sets the status of every package of the shipment that is currently SHIP or HOLD.
        /// Packages in any other status, such as OPEN, CLOSE or VOID, are left as they are.
        /// </summary>
        public virtual void SetShipmentStatus(string siteName, string orderNumber, string shipmentNumber, string status)
        {
            // This uses the T-SQL UPDATE ... FROM form, so the joins pick which rstPackages rows
            // change. The SET ? comes first in the text, which is why status is the first
            // parameter added.
            const string queryText = @"
                    update rstPackages set STATUS = ? 
                    from 
	                    rstSites
	                    inner join rstOrders on rstSites.SiteId = rstOrders.Site_Id 
	                    inner join rstShipments on rstOrders.OrderId = rstShipments.Order_ID
                        inner join rstPackages on rstShipments.ShipmentId = rstPackages.Shipment_Id 
                    where 
	                    rstSites.SiteName = ? and 
	                    rstOrders.OrderNumber = ? and 
                        rstShipments.ShipmentNumber = ? and 
                        rstPackages.Status in ('SHIP','HOLD');
                    ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(queryText, conn))
                {
                    cmd.Parameters.AddWithValue("@status", status);
                    cmd.Parameters.AddWithValue("@siteName", siteName);
                    cmd.Parameters.AddWithValue("@orderNumber", orderNumber);
                    cmd.Parameters.AddWithValue("@shipmentNumber", shipmentNumber);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Same update as SetShipmentStatus but narrowed to one package number. Only a SHIP or HOLD
        /// package changes. Calling it on an OPEN package updates nothing and raises no error.
        /// </summary>
        public virtual void SetPackageStatus(string siteName, string orderNumber, string shipmentNumber, string packageNumber, string status)
        {
            const string queryText = @"
                    update rstPackages set STATUS = ? 
                    from 
	                    rstSites
	                    inner join rstOrders on rstSites.SiteId = rstOrders.Site_Id 
	                    inner join rstShipments on rstOrders.OrderId = rstShipments.Order_ID
                        inner join rstPackages on rstShipments.ShipmentId = rstPackages.Shipment_Id 
                    where 
	                    rstSites.SiteName = ? and 
	                    rstOrders.OrderNumber = ? and 
                        rstShipments.ShipmentNumber = ? and 
                        rstPackages.PackageNumber = ? and
                        rstPackages.Status in ('SHIP','HOLD');
                    ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(queryText, conn))
                {
                    cmd.Parameters.AddWithValue("@status", status);
                    cmd.Parameters.AddWithValue("@siteName", siteName);
                    cmd.Parameters.AddWithValue("@orderNumber", orderNumber);
                    cmd.Parameters.AddWithValue("@shipmentNumber", shipmentNumber);
                    cmd.Parameters.AddWithValue("@packageNumber", packageNumber);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reads the shipment status from ShipmentHistorySummary and upper-cases it. A missing row,
        /// NULL or empty value is reported as "OPEN". If several rows match, ExecuteScalar takes
        /// the first.
        /// </summary>
        public virtual string GetShipmentStatus(string siteName, string orderNumber, string shipmentNumber)
        {
            const string queryText =
                @"
                            select 
                                [Status] 
                            from 
                                ShipmentHistorySummary
                            where 
                                SiteName = ?
                                and OrderNumber = ?
                                and ShipmentNumber = ?
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(queryText, conn))
                {
                    cmd.Parameters.AddWithValue("@SiteName", siteName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@OrderNumber", orderNumber ?? string.Empty);
                    cmd.Parameters.AddWithValue("@ShipmentNumber", shipmentNumber ?? string.Empty);
                    var result = cmd.ExecuteScalar();
                    // The length check makes an empty string from the database fall back to "OPEN"
                    // as well.
                    if (result != null && result != DBNull.Value && result.ToString().Length > 0)
                    {
                        return result.ToString().ToUpper();
                    }

                    return "OPEN";
                }
            }
        }

        /// <summary>
        /// Returns one status word for a package number, chosen by precedence: CLOSE, then SHIP,
        /// then HOLD, then VOID, otherwise OPEN. The query returns every matching row, so if two
        /// rows share the number, the higher-ranked status wins.
        /// </summary>
        public virtual string GetPackageStatus(string siteName, string orderNumber, string shipmentNumber, string packageNumber)
        {
            const string queryText =
                @"
                    select 
	                    Status 
                    from 
	                    rstSites (nolock)
	                    inner join rstOrders (nolock) on rstSites.SiteId = rstOrders.Site_Id 
	                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_ID
                        inner join rstPackages (nolock) on rstShipments.ShipmentId = rstPackages.Shipment_Id 
                    where 
	                    rstSites.SiteName = ? and 
	                    rstOrders.OrderNumber = ? and 
                        rstShipments.ShipmentNumber = ? and 
                        rstPackages.PackageNumber = ?
                    ";

            var ds = new DataSet();
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(queryText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@OrderNumber", orderNumber);
                    adapter.SelectCommand.Parameters.AddWithValue("@ShipmentNumber", shipmentNumber);
                    adapter.SelectCommand.Parameters.AddWithValue("@packageNumber", packageNumber);
                    adapter.Fill(ds);
                }
            }

            // No row for the package means it has not been recorded, so it is reported as "OPEN".
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return "OPEN";
            }

            // DataTable.Select filters the rows in memory. The checks run in precedence order and
            // return at the first match, so a package with rows in both CLOSE and VOID reports
            // CLOSE.
            if (ds.Tables[0].Select("Status = 'CLOSE'").Length > 0)
            {
                return "CLOSE";
            }

            if (ds.Tables[0].Select("Status = 'SHIP'").Length > 0)
            {
                return "SHIP";
            }

            if (ds.Tables[0].Select("Status = 'HOLD'").Length > 0)
            {
                return "HOLD";
            }

            if (ds.Tables[0].Select("Status = 'VOID'").Length > 0)
            {
                return "VOID";
            }

            return "OPEN";
        }


        /// <summary>
        /// Lists every report setting with its site, carrier abbreviation and site service code,
        /// resolved through the site service and its site carrier. Rows are sorted by the first
        /// four columns by position.
        /// </summary>
        internal DataSet GetReportSettings()
        {
            // The rstSites join requires the site service and the site carrier to belong to the
            // same site.
            const string commandText =
                      @"
                            select 
	                            SiteName,
	                            CarrierAbbreviation,
	                            SiteServiceCode,
	                            ReportName,
                                ReportSettingsId
                            from 
	                            rstReportSettings
	                            inner join rstSiteServices on SiteServiceId = SiteService_Id 
	                            inner join rstSiteCarriers on SiteCarrierId = SiteCarrier_Id 
	                            inner join rstCarriers on CarrierId = Carrier_Id 
	                            inner join rstSites on SiteId= rstSiteServices.Site_Id and SiteId= rstSiteCarriers.Site_Id
                            order by 1,2,3,4
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Links a report name to a site service. If the pair already exists, or the site and code
        /// do not resolve, nothing is inserted and no error is raised.
        /// </summary>
        internal void AddReportSetting(string siteName, string siteServiceCode, string reportName)
        {
            // INSERT ... SELECT produces one row per matching site service. The left join with
            // ReportSettingsId IS NULL drops services that already have this report name, which
            // keeps (SiteService_Id, ReportName) unique when inserting through this method.
            const string commandText =
                        @"insert into rstReportSettings(SiteService_Id,ReportName)
                             select 
                                 SiteServiceId,
                                 ?
                             from 
                                 rstSites
                                 inner join rstSiteServices on SiteId = Site_Id and SiteName = ? and SiteServiceCode = ? 
                             	left join rstReportSettings on SiteServiceId = SiteService_Id and ReportName = ? 
                             where 
                             	ReportSettingsId is null
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(commandText, conn))
                {
                    // The report name appears twice, first as the inserted value and last in the
                    // duplicate check, so it is bound in the first and fourth slots.
                    cmd.Parameters.AddWithValue("@reportName", reportName);
                    cmd.Parameters.AddWithValue("@siteName", siteName);
                    cmd.Parameters.AddWithValue("@SiteServiceCode", siteServiceCode);
                    cmd.Parameters.AddWithValue("@reportName2", reportName);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes one report setting by its ID. An unknown ID deletes nothing and raises no error.
        /// </summary>
        internal void DeleteReportSetting(int id)
        {
            const string commandText = @"delete from rstReportSettings where ReportSettingsId = ?";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(commandText, conn))
                {
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Lists the box presets of a site. BoxSize joins the three dimensions as text with 'x'
        /// between them, in the order length x width x height.
        /// </summary>
        internal DataSet GetBoxSizes(string siteName)
        {
            const string commandText =
                        @"
                            select 
	                            BoxName,
	                            BoxLength,
	                            BoxWidth,
	                            BoxHeight,
                                BoxWeight,
                                BoxId,
                                cast(BoxLength as varchar) + 'x' + cast(BoxWidth as varchar)  + 'x' + cast(BoxHeight as varchar)  as BoxSize
                            from 
	                            rstBoxes
	                            inner join rstSites on SiteId= Site_Id and SiteName = ?
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Saves a box preset by name for a site. Any existing box with that name at the site is
        /// deleted first, so saving again replaces it rather than duplicating it.
        /// </summary>
        internal void AddBoxSize(string siteName, string boxName, decimal length, decimal width, decimal height, decimal weight)
        {
            // The batch is a DELETE followed by INSERT ... SELECT, sent as one command without a
            // transaction. The insert pulls SiteId from rstSites, so an unknown site name inserts
            // nothing.
            const string commandText =
                        @"
                            delete rstBoxes
                            from 
                                rstBoxes
	                            inner join rstSites on SiteId= Site_Id and SiteName = ? and BoxName = ?
                            ;
                            insert into rstBoxes(BoxName,BoxLength,BoxWidth,BoxHeight,BoxWeight, Site_Id)
                            select 
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                SiteId
                            from 
                                rstSites
                            where SiteName = ?
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(commandText, conn))
                {
                    // Eight slots in text order: the delete's site and box name, then the five
                    // inserted values, then the site name for the insert's WHERE.
                    cmd.Parameters.AddWithValue("@DelSiteName", siteName);
                    cmd.Parameters.AddWithValue("@DelBoxName", boxName);
                    cmd.Parameters.AddWithValue("@BoxName", boxName);
                    cmd.Parameters.AddWithValue("@BoxLength", length);
                    cmd.Parameters.AddWithValue("@BoxWidth", width);
                    cmd.Parameters.AddWithValue("@BoxHeight", height);
                    cmd.Parameters.AddWithValue("@BoxWeight", weight);
                    cmd.Parameters.AddWithValue("@SiteName", siteName);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes one box preset by ID, whatever site it belongs to. An unknown ID deletes
        /// nothing.
        /// </summary>
        internal void DeleteBoxSize(int id)
        {
            const string commandText = @"delete from rstBoxes where BoxId = ?";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(commandText, conn))
                {
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.ExecuteNonQuery();
                }
            }
        }



        /// <summary>
        /// Lists every freight unit preset of a site with its dimensions, weight, units of measure
        /// and two reference fields.
        /// </summary>
        internal DataSet GetFreightUnits(string siteName)
        {
            const string commandText =
                        @"
                            select 
	                            FreightUnitID,
	                            UnitID,
                                UnitUOM,
	                            DimLength,
	                            DimWidth,
                                DimHeight,
                                DimUOM,
                                [Weight],
                                WeightUOM,
                                Ref1,
                                Ref2
                            from 
	                            rstFreightUnits
	                            inner join rstSites on SiteId= Site_Id and SiteName = ?
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Same columns as GetFreightUnits, narrowed to one UnitID at the site. Since
        /// AddFreightUnit replaces by UnitID, this normally returns at most one row.
        /// </summary>
        internal DataSet LookupFreightUnits(string siteName, string lookupId)
        {
            const string commandText =
                @"
                            select 
	                            FreightUnitID,
	                            UnitID,
                                UnitUOM,
	                            DimLength,
	                            DimWidth,
                                DimHeight,
                                DimUOM,
                                [Weight],
                                WeightUOM,
                                Ref1,
                                Ref2
                            from 
	                            rstFreightUnits
	                            inner join rstSites on SiteId= Site_Id and SiteName = ?
                                where rstFreightUnits.UnitID = ?
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@UnitID", lookupId);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Saves a freight unit by UnitID for a site, replacing any existing unit with that ID
        /// there. It follows the same delete-then-insert batch pattern as AddBoxSize.
        /// </summary>
        internal void AddFreightUnit(string siteName, string unitId, string unitUOM, decimal length, decimal width, decimal height, string dimUOM, decimal weight, string weightUOM, string ref1, string ref2)
        {
            // NullIf(ltrim(rtrim(?)),'') stores blank references as NULL. For example, a ref of "
            // " trims to '' and becomes NULL, while " A1 " is stored as 'A1'.
            const string commandText =
                        @"
                            delete rstFreightUnits
                            from 
                                rstFreightUnits
	                            inner join rstSites on SiteId= Site_Id and SiteName = ? and UnitID = ?
                            ;
                            insert into rstFreightUnits(UnitID,UnitUOM,DimLength,DimWidth, DimHeight, DimUOM,Weight,WeightUOM, Ref1,Ref2, Site_Id)
                            select 
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                NullIf(ltrim(rtrim(?)),''),
                                NullIf(ltrim(rtrim(?)),''),
                                SiteId
                            from 
                                rstSites
                            where SiteName = ?
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(commandText, conn))
                {
                    cmd.Parameters.AddWithValue("@DelSiteName", siteName);
                    cmd.Parameters.AddWithValue("@DelUnitID", unitId);
                    cmd.Parameters.AddWithValue("@UnitID", unitId);
                    cmd.Parameters.AddWithValue("@UnitUOM", unitUOM);
                    cmd.Parameters.AddWithValue("@DimLength", length);
                    cmd.Parameters.AddWithValue("@DimWidth", width);
                    cmd.Parameters.AddWithValue("@DimHeight", height);
                    // Null units of measure fall back to "IN" for dimensions and "LB" for weight.
                    // Null references become empty strings, which the SQL then turns into NULL.
                    cmd.Parameters.AddWithValue("@DimUOM", dimUOM ?? "IN");
                    cmd.Parameters.AddWithValue("@Weight", weight);
                    cmd.Parameters.AddWithValue("@WeightUOM", weightUOM ?? "LB");
                    cmd.Parameters.AddWithValue("@ref1", ref1 ?? string.Empty);
                    cmd.Parameters.AddWithValue("@ref2", ref2 ?? string.Empty);
                    cmd.Parameters.AddWithValue("@SiteName", siteName);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes one freight unit by its ID. An unknown ID deletes nothing.
        /// </summary>
        internal void DeleteFreightUnit(int id)
        {
            const string commandText = @"delete from rstFreightUnits where FreightUnitID = ?";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(commandText, conn))
                {
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.ExecuteNonQuery();
                }
            }
        }


        /// <summary>
        /// Null or empty site names are rejected with ArgumentNullException before the query runs.
        /// </summary>
        public virtual DataSet ListNotYetClosed(string siteName)
        {

            if (string.IsNullOrEmpty(siteName))
                throw new ArgumentNullException("siteName");

            // Groups the site's SHIP-status packages per carrier and account. It returns the
            // package count, the latest ship time split into CONVERT style 107 day text and 108
            // time text, and a timezone ID. The left join picks the history row whose start is at
            // or before the ship time and whose end is NULL or later. Max() reduces these to one
            // ID per group.
            const string commandText =
                       @"
                           select 
                                rstSites.SiteName,
                                rstCarriers.CarrierAbbreviation,
                                rstSiteAccounts.AccountName,
                                rstSiteAccounts.AccountNumber,
                                Count(rstPackages.PackageNumber) as Packages,
                                Max(rstPackages.ShipDateTime) as LastShipped,
                                convert(varchar(12),Max(rstPackages.ShipDateTime),107) as LastShippedDay,
                                convert(varchar(8),Max(rstPackages.ShipDateTime),108) as LastShippedTime,
                                Max(TZ.TimezoneID) as ShipmentTimezone
                            from 
                                rstSites (nolock)
                                inner join rstSiteCarriers (nolock) on rstSiteCarriers.Site_ID = rstSites.SiteID and rstSites.SiteName = ?
                                inner join rstCarriers (nolock) on rstSiteCarriers.Carrier_ID = rstCarriers.CarrierID
                                inner join rstSiteAccounts (nolock) on SiteId = rstSiteAccounts.Site_Id and rstSiteAccounts.SiteCarrier_ID = rstSiteCarriers.SiteCarrierID
                                inner join rstShipments (nolock) on rstSiteAccounts.SiteAccountId = rstShipments.SiteAccount_Id 
                                inner join rstPackages (nolock)  on rstShipments.ShipmentId = rstPackages.Shipment_Id and rstPackages.[Status] = 'SHIP'
                                LEFT JOIN rstServerTimezoneHistory TZ ON rstPackages.ShipDateTime >= TZ.StartDate AND (TZ.EndDate IS NULL OR rstPackages.ShipDateTime < TZ.EndDate)

                            group by 
                                rstSites.SiteName,
                                rstCarriers.CarrierAbbreviation,
                                rstSiteAccounts.AccountName,
                                rstSiteAccounts.AccountNumber
                            order by 
                                rstCarriers.CarrierAbbreviation,
                                rstSiteAccounts.AccountName
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(commandText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Returns the logged error message for one package, or an empty string when nothing is
        /// logged. Every argument is bound as given, without null replacement.
        /// </summary>
        public virtual string CheckLabelError(string siteName, string orderNumber, string shipmentNumber, string packageNumber)
        {
            // The joins only confirm that the site, order, shipment and package exist together
            // with the log row. The message is taken from rstErrorLog, and ExecuteScalar keeps
            // just the first row's message if several are logged.
            const string commandText =
                "Select\r\n\t                            rstErrorLog.ErrorMessage\r\n                            From\r\n\t                            rstSites (nolock)\r\n\t                            inner join rstOrders (nolock) on SiteId = Site_Id\r\n\t                            inner join rstShipments (nolock) on OrderId = Order_Id\r\n\t                            inner join rstPackages (nolock) on ShipmentId = Shipment_Id\r\n\t                            inner join rstErrorLog (nolock) on rstErrorLog.SiteName = rstSites.SiteName AND rstErrorLog.OrderNumber = rstOrders.Ordernumber\r\n\t\t                            AND rstErrorLog.ShipmentNumber = rstShipments.ShipmentNumber AND rstErrorLog.PackageNumber = rstPackages.PackageNumber\r\n                            Where\r\n\t                            rstErrorLog.SiteName = ?\r\n\t                                AND rstErrorLog.OrderNumber = ?\r\n\t                                AND rstErrorLog.ShipmentNumber = ?\r\n\t                                AND rstErrorLog.PackageNumber = ?";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(commandText, conn))
                {
                    cmd.Parameters.AddWithValue("@siteName", siteName);
                    cmd.Parameters.AddWithValue("@orderNumber", orderNumber);
                    cmd.Parameters.AddWithValue("@shipmentNumber", shipmentNumber);
                    cmd.Parameters.AddWithValue("@packageNumber", packageNumber);

                    // Null (no row) and DBNull (NULL message) both give an empty string.
                    object o = cmd.ExecuteScalar();
                    if (o == null || o == DBNull.Value)
                    {
                        return "";
                    }

                    return o.ToString();
                }
            }
        }


        /// <summary>
        /// return whether the shipping document for a shipment exists in a pdf format
        /// </summary>
        public bool HasPdfShippingDocument(string siteName, string orderNumber, string shipmentNumber)
        {
            // Counts the shipment's documents whose type has the content type 'application/pdf'.
            // The method returns true when the count is above zero.
            const string cmdText =
                                           "\r\n                                select \r\n" +
                                       "\t                                Count(1) \r\n                                from \r\n" +
                                       "\t                                ShippingDocument t1\r\n" +
                                       "\t                                inner join ShippingDocumentType t2 on t1.ShippingDocumentTypeId = t2.ShippingDocumentTypeId and t2.ContentType = 'application/pdf'\r\n" +
                                       "                                where \r\n" +
                                       "\t                                t1.SiteName = ? and \r\n" +
                                       "\t                                t1.OrderNumber = ? and \r\n" +
                                       "\t                                t1.ShipmentNumber = ?\r\n                                ";
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(cmdText, conn))
                {
                    cmd.Parameters.AddWithValue("@siteName", siteName);
                    cmd.Parameters.AddWithValue("@orderNumber", orderNumber);
                    cmd.Parameters.AddWithValue("@shipmentNumber", shipmentNumber);
                    object oResult = cmd.ExecuteScalar();
                    if (oResult != null && oResult != DBNull.Value)
                    {
                        return ((int)oResult) > 0;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// return whether the multi-part shipping document for a package of a shipment exists in a pdf format
        /// </summary>
        public bool HasMultiPdfShippingDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            // Per-package form of the PDF check. It reads the multi-part document table and also
            // filters on the package number, bound fourth.
            const string cmdText =
                                           "\r\n                                select \r\n" +
                                       "\t                                Count(1) \r\n                                from \r\n" +
                                       "\t                                MultiPartShippingDocument t1\r\n" +
                                       "\t                                inner join ShippingDocumentType t2 on t1.ShippingDocumentTypeId = t2.ShippingDocumentTypeId and t2.ContentType = 'application/pdf'\r\n" +
                                       "                                where \r\n" +
                                       "\t                                t1.SiteName = ? and \r\n" +
                                       "\t                                t1.OrderNumber = ? and \r\n" +
                                       "\t                                t1.ShipmentNumber = ? and\r\n                                    t1.PackageNumber = ?\r\n                                ";
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(cmdText, conn))
                {
                    cmd.Parameters.AddWithValue("@siteName", siteName);
                    cmd.Parameters.AddWithValue("@orderNumber", orderNumber);
                    cmd.Parameters.AddWithValue("@shipmentNumber", shipmentNumber);
                    cmd.Parameters.AddWithValue("@packageNumber", packageNumber);
                    object oResult = cmd.ExecuteScalar();
                    if (oResult != null && oResult != DBNull.Value)
                    {
                        return ((int)oResult) > 0;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Lists the user names linked to a site, sorted alphabetically. No Active flags are
        /// applied to users or sites.
        /// </summary>
        public virtual DataSet ListUsersBySite(string siteName)
        {
            const string cmdText =
                                           "\r\n                            select \r\n                                UserName\r\n                            from \r\n                                rstUserSites \r\n                                inner join rstUsers on rstUsers.UserID = rstUserSites.User_ID\r\n                            \tinner join rstSites on rstSites.SiteID = rstUserSites.Site_ID\r\n                            Where rstSites.SiteName = ?\r\n                            order by \r\n                                UserName\r\n                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var adapter = new OleDbDataAdapter(cmdText, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Uses Data.WeltaZo as its connection, not Connections.WeltaZo like the other methods.
        /// Returns the count as text, with "0" when the scalar is missing or empty.
        /// </summary>
        public virtual string GetUABCountByName(string userName)
        {
            const string cmdText =
                                           "\r\n                            SELECT \r\n                                COUNT(1) \r\n                            FROM \r\n                                rstUserAddressBook\r\n                            WHERE \r\n                                UserName = ?\r\n                            ";
            using (var conn = new OleDbConnection(Data.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(cmdText, conn))
                {
                    cmd.Parameters.AddWithValue("@UserName", userName ?? string.Empty);
                    object result = cmd.ExecuteScalar();
                    // The length check adds nothing for a COUNT result, which is always a number.
                    // It only matters if the scalar's text is empty.
                    if (result != null && result != DBNull.Value && result.ToString().Length > 0)
                    {
                        return result.ToString();
                    }

                    return "0";
                }
            }
        }

        /// <summary>
        /// Returns the Mode value of the user's address-book header as text. It returns "0" when
        /// the user has no header row or the Mode is NULL.
        /// </summary>
        public virtual string HasUserAddressBook(string userName)
        {
            const string cmdText =
                @"
                            Select Mode
                            From rstUserAddressBookHeader
                            Where UserName = ?
                            ";
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(cmdText, conn))
                {
                    cmd.Parameters.AddWithValue("@UserName", userName);
                    var result = cmd.ExecuteScalar();
                    if (result != null && result != DBNull.Value)
                    {
                        return result.ToString();
                    }

                    return "0";
                }
            }
        }



        /// <summary>
        /// Looks up the ClientManagerPort of a named workstation linked to a named site.
        /// </summary>
        public virtual string GetSiteWorkstationClientManagerPort(string siteName, string workstationName)
        {
            const string commandText =
                @"select 
	t3.ClientManagerPort
from 
	rstSites t1 (nolock)
	inner join rstSiteWorkstations t2 (nolock) on t1.SiteID = t2.Site_Id and t1.SiteName = ?
	inner join rstWorkstations t3 (nolock) on t2.Workstation_Id = t3.WorkstationID and t3.WorkstationName = ?
                            ";

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(commandText, conn))
                {
                    cmd.Parameters.AddWithValue("@siteName", siteName);
                    cmd.Parameters.AddWithValue("@workstationName", workstationName);
                    var result = cmd.ExecuteScalar();
                    if (result != null && result != DBNull.Value)
                    {
                        return result.ToString();
                    }
                    // Returns null rather than an empty string when no workstation matches or the
                    // port is NULL, so callers must check for null.
                    return null;
                }
            }
        }

        /// <summary>
        /// Passes the action, shipment keys and a JSON array string to a stored procedure. The
        /// procedure decides what to save or remove.
        /// </summary>
        public bool SavePackageContentsHold(string action, string siteName, string orderNumber, string shipmentNumber, string JsonArrayString)
        {
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand("pelreto_SavePackageContentsHold", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@action", action);
                    cmd.Parameters.AddWithValue("@siteName", siteName);
                    cmd.Parameters.AddWithValue("@orderNumber", orderNumber);
                    cmd.Parameters.AddWithValue("@shipmentNumber", shipmentNumber);
                    cmd.Parameters.AddWithValue("@jsonArray", JsonArrayString);
                    cmd.ExecuteNonQuery();
                }
            }

            // Returns true whenever the procedure runs without throwing. A database error comes
            // out as an exception, not as false.
            return true;
        }

        /// <summary>
        /// Asks a stored procedure to purge held package contents. The age threshold defaults to 30
        /// days. Like SavePackageContentsHold, it reports failure only by throwing.
        /// </summary>
        public bool CleanPackageContentsHold(int deleteDaysOlderThan = 30)
        {
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand("pelreto_CleanPackageContentsHold", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@deleteDaysOlderThan", deleteDaysOlderThan);
                    cmd.ExecuteNonQuery();
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the held, not-yet-shipped contents lines of a shipment, sorted by package number,
        /// into a list of dictionaries. An empty list means nothing is held.
        /// </summary>
        public List<Dictionary<string, object>> GetPackageContentsHold(string siteName, string orderNumber, string shipmentNumber)
        {
            List<Dictionary<string, object>> lstContents = new List<Dictionary<string, object>>();

            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                string cmdString =
                "\r\n" +
                "                    SELECT * \r\n" +
                "                    FROM PACKAGE_CONTENTS_HOLD\r\n" +
                "                    WHERE SiteName = ?\r\n" +
                "                    AND OrderNumber = ?\r\n" +
                "                    AND ShipmentNumber = ?\r\n" +
                "                    AND IsShipped = 0\r\n" +
                "                    ORDER BY PackageNumber \r\n" +
                "                ";

                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(cmdString, conn))
                {
                    cmd.Parameters.AddWithValue("@siteName", siteName);
                    cmd.Parameters.AddWithValue("@orderNumber", orderNumber);
                    cmd.Parameters.AddWithValue("@shipmentNumber", shipmentNumber);
                    // The reader is read forward once. Each named column is looked up by name, so
                    // a column missing from PACKAGE_CONTENTS_HOLD throws IndexOutOfRangeException
                    // while the row is read.
                    OleDbDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        // Only these eleven columns are copied, under the same key names. A NULL
                        // column is stored as DBNull.Value, not as null.
                        Dictionary<string, object> rec = new Dictionary<string, object>()
                        {
                            { "SiteName", rdr["SiteName"] },
                            { "OrderNumber", rdr["OrderNumber"] },
                            { "ShipmentNumber", rdr["ShipmentNumber"] },
                            { "PackageNumber", rdr["PackageNumber"] },
                            { "PackageWeight", rdr["PackageWeight"] },
                            { "PackageLength", rdr["PackageLength"] },
                            { "PackageWidth", rdr["PackageWidth"] },
                            { "PackageHeight", rdr["PackageHeight"] },
                            { "InvoiceLineNumber", rdr["InvoiceLineNumber"] },
                            { "PartNumber", rdr["PartNumber"] },
                            { "AssignedQuantity", rdr["AssignedQuantity"] },
                        };

                        lstContents.Add(rec);
                    }
                }
            }

            // The list is built fully before the connection closes, so callers can use it after
            // this method returns.
            return lstContents;
        }
    }
}
