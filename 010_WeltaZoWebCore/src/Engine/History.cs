/*
 * Reads and edits carrier shipping history through parameterised SQL against the WeltaZo
 * connection, and rebuilds shipment objects from that history so they can be recalled, reshipped
 * or turned into returns. Query methods each build one SQL string with unnamed ? placeholders,
 * fill a QueryParameters list in placeholder order and hand both to DatabaseClient. Void methods
 * go through the shared dsApp_Services instance. RecallShipment loads a stored shipment into a
 * dsBaseClass, may give it a fresh shipment number and then, for return options, hands it to
 * AddReturns. AddReturns swaps the carrier service and rebuilds the special services table with
 * the private row helpers.
 */
using System;
using System.Data;
using System.Linq;
using WeltaZo.Integration.Database;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;

namespace WeltaZo.Web.Core.Engine
{
    /// <summary>
    /// Stateless apart from the dsApp_Services field, so one instance can serve several calls in
    /// turn.
    /// </summary>
    internal class History
	{


        #region Declarations

        /// <summary>
        /// Created once per History and used by VoidPackageByPackageNumber and VoidShipment to
        /// carry out voids.
        /// </summary>
        private dsApp_Services app = new dsApp_Services();
        #endregion

        #region Constructors

        public History()
        { 
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Looks up a site account by matching one value against either AccountName or
        /// AccountNumber, and returns its SiteAccountId or -1 when no row matches. The same
        /// criteria string is bound to both ? marks, so an account number that equals another
        /// account's name can match that other account.
        /// </summary>
        private int GetSiteAccountId(string criteria)
        {
            string strSql=@"select SiteAccountId from rstSiteAccounts where AccountName = ? or AccountNumber = ?";
            QueryParameters parameters = new QueryParameters();
            parameters.Add("@AccountName", criteria);
            parameters.Add("@AccountNumber", criteria);

            object result = DatabaseClient.ExecuteScalar(Connections.WeltaZo, strSql, parameters);

            // A missing row gives null and a NULL column gives DBNull; both map to -1, which
            // ListCloseCarrierHistory reads as "no account filter".
            if (result == null || result == DBNull.Value) return -1;
            return (int)result;
        }

        #endregion


		/// <summary>
		/// Lists closed packages for one site, grouped by carrier, account, close number and close
		/// time, with package counts, last ship time and whether a successful TransmitFile log
		/// exists for that account and close. siteName is required; an empty carrier means all
		/// carriers, and empty account name and number mean all accounts.
		/// </summary>
		public DataSet ListCloseCarrierHistory(string siteName, string carrierAbbreviation, string accountName, string accountNumber, DateTime beginDate, DateTime endDate)
		{
		    if (string.IsNullOrEmpty(siteName))
		    {
		        throw new ArgumentNullException("siteName");
		    }

            // The ? marks bind by position: site, carrier test, carrier value, account test,
            // account value, begin date, end date. The derived table v keeps one row per account
            // and close number that has a successful TransmitFile event, so the left join yields
            // 'Sent' when such a row exists and 'Not Sent' otherwise. datediff in days compares
            // calendar days, so a close at 09:00 on the begin day still passes even if beginDate
            // holds 14:00 on that day.
            string strSql = @"
                             select 
                                    SiteName,
                                    CarrierAbbreviation,
                                    (select accountnumber from rstsiteaccounts where siteaccountid =rstShipments.SiteAccount_Id) as AccountNumber,
                                    rstPackages.CloseNumber,
                                    Count(PackageNumber) as Packages,
                                    Max(ShipDateTime) as LastShipped,
                                    convert(varchar(12),Max(ShipDateTime),107) as LastShippedDay,
                                    convert(varchar(8),Max(ShipDateTime),108) as LastShippedTime,
		                            convert(varchar(12),Max(CloseDateTime),107) as CloseDay,
                                    convert(varchar(8),Max(CloseDateTime),108) as CloseTime,
		                            case when v.SiteAccount_Id is not null then 'Sent' else 'Not Sent' end as TransmitStatus,
                                    Max(CloseDateTime) as CloseDateTime
                                from 
		                            rstSites (nolock)
		                            inner join rstOrders (nolock) on SiteId = rstOrders.Site_Id
		                            inner join rstShipments (nolock) on OrderId = rstShipments.Order_Id 
                                    inner join rstPackages (nolock) on ShipmentId = rstPackages.Shipment_Id  and rstPackages.[Status] = 'CLOSE'
                                    inner join rstCarrierServices (nolock) on CarrierServiceId = rstShipments.CarrierService_Id 
                                    inner join rstCarriers (nolock) on CarrierId = rstCarrierServices.Carrier_Id
		                            left join 
                                    (select 
                                        l.SiteAccount_Id,
                                        l.CloseNumber,
                                        max(l.LogDateTime) as LastEventTime
                                    from 
                                        rstCarrierLog (nolock) l
                                    where 
                                        l.EventDesc = 'TransmitFile' and l.[Status] = 'Successful'
                                    group by 
                                        l.SiteAccount_Id,
                                        l.CloseNumber
                                    ) v on v.SiteAccount_ID = rstShipments.SiteAccount_Id and v.CloseNumber = rstPackages.CloseNumber 
                            where 
	                             SiteName = ? and 
	                             CarrierAbbreviation = case when  ? ='*' then CarrierAbbreviation else ? end and 
	                             rstShipments.SiteAccount_Id = case when  ? = '-1' then rstShipments.SiteAccount_Id else ? end and 
	                             (datediff(d,?,CloseDateTime) >= 0 and datediff(d,?,CloseDateTime) <= 0)
                            group by 
                                SiteName,
                                CarrierAbbreviation,
                                rstShipments.SiteAccount_Id,
	                            rstPackages.CloseNumber,
                                rstPackages.CloseDateTime,
	                            v.SiteAccount_Id
                            ";

		   
            // -1 is the sentinel that the SQL compares against '-1' to skip the account filter.
            int siteAccountId = -1;
		    if (!string.IsNullOrEmpty(accountNumber))
		    {
		        siteAccountId = GetSiteAccountId(accountNumber);
		    }
            // Runs after the account-number lookup, so when both are given the account name
            // decides. If a lookup finds no row it returns -1 and the query covers all accounts.
            if (!string.IsNullOrEmpty(accountName))
            {
                siteAccountId = GetSiteAccountId(accountName);
            }

            // Add order must follow the ? order in strSql; the names passed to Add do not pick the
            // slot.
            QueryParameters parameters = new QueryParameters();
            parameters.Add("@siteName", siteName);
            // An empty or null carrier becomes '*', which makes the CASE compare
            // CarrierAbbreviation with itself and so match every carrier.
            parameters.Add("@CarrierAbbreviationA", string.IsNullOrEmpty(carrierAbbreviation) ? "*" : carrierAbbreviation);
            parameters.Add("@CarrierAbbreviationB", carrierAbbreviation);
            // The account id is added twice because the SQL reads it once for the '-1' test and
            // once as the value to match.
            parameters.Add("@siteAccountIdA", siteAccountId);
            parameters.Add("@siteAccountIdB", siteAccountId);
            parameters.Add("@beginDate", beginDate);
            parameters.Add("@endDate", endDate);
            return DatabaseClient.GetDataSet(Connections.WeltaZo, strSql, parameters);
			
		}

		/// <summary>
		/// Returns one row per package of a single shipment, chosen by site name, order number and
		/// shipment number, with addresses, carrier, service and tracking data. When a
		/// bill-of-lading row exists its delivery carrier SCAC and name replace ActualService and
		/// ServiceName through coalesce.
		/// </summary>
		public DataSet ShipmentDetail(string siteName, string orderNumber, string shipmentNumber)
		{

			// The ORDER BY left-pads PackageNumber with zeros to the width of TotalPackages so
			// text order matches numeric order: with 12 packages, package 3 becomes '03' and sorts
			// before '10'. The GROUP BY lists every selected column, which folds rows that would
			// otherwise repeat when a joined table holds more than one match.
			string strSql = @"
                        Select  
	                        OrderNumber,
	                        ShipmentNumber,
	                        TotalPackages,
	                        coalesce(rstShipmentBOL.DeliveryCarrierSCAC,ActualService) as ActualService,
	                        CarrierAbbreviation,
	                        [Status],
	                        ShipDateTime,
	                        TrackingNumber,
	                        PackageNumber,
	                        ShipToCompany,
	                        ShipToContact,
	                        ShipToAddress1,
	                        ShipToAddress2,
	                        ShipToAddress3,
	                        ShipToCity,
	                        ShipToState,
	                        ShipToZip,
	                        CountryName,
	                        coalesce(rstShipmentBOL.DeliveryCarrierName,ServiceName) as ServiceName,
	                        FromCompany,
	                        FromContact,
	                        FromAddress1,
	                        FromCity,
	                        FromState,
	                        FromZip,
	                        FromPhone,
	                        FromReference,
	                        ShipToPhone,
	                        NonOrderShipment,
                            CloseDateTime
                        from 
	                        rstSites (nolock)
	                        inner join rstOrders (nolock) on SiteId = rstOrders.Site_Id and SiteName = ? and OrderNumber = ?
	                        inner join rstShipments (nolock) on OrderId = Order_Id and ShipmentNumber = ?
	                        inner join rstPackages (nolock) on ShipmentId = Shipment_Id 	
	                        inner join rstCarrierServices (nolock) on CarrierServiceId = rstShipments.CarrierService_Id 
	                        inner join rstCarriers (nolock) on CarrierId = Carrier_Id 
	                        inner join rstSiteAccounts (nolock) on SiteId = rstSiteAccounts.Site_Id and SiteAccountId = rstShipments.SiteAccount_Id 
	                        inner join rstCountries (nolock) on CountryId = rstShipments.ShipToCountry_Id
                            left join rstShipmentBOL (nolock) on ShipmentId = rstShipmentBOL.Shipment_Id
                        group by 
							OrderNumber,
	                        ShipmentNumber,
	                        TotalPackages,
	                        rstShipmentBOL.DeliveryCarrierSCAC,
	                        ActualService,
	                        CarrierAbbreviation,
	                        [Status],
	                        ShipDateTime,
	                        TrackingNumber,
	                        PackageNumber,
	                        ShipToCompany,
	                        ShipToContact,
	                        ShipToAddress1,
	                        ShipToAddress2,
	                        ShipToAddress3,
	                        ShipToCity,
	                        ShipToState,
	                        ShipToZip,
	                        CountryName,
	                        rstShipmentBOL.DeliveryCarrierName,
	                        ServiceName,
	                        FromCompany,
	                        FromContact,
	                        FromAddress1,
	                        FromCity,
	                        FromState,
	                        FromZip,
	                        FromPhone,
	                        FromReference,
	                        ShipToPhone,
	                        NonOrderShipment,
                            CloseDateTime
                        order by 
	                        replicate('0',datalength(cast(totalpackages as varchar)) - datalength(cast(packagenumber as varchar))) + cast(packagenumber as varchar)
                        ";

			// Parameters are positional: site name, order number, shipment number, matching the
			// three ? marks in the join conditions.
			QueryParameters parameters = new QueryParameters();
			parameters.Add("@siteName", siteName);
			parameters.Add("@orderNumber", orderNumber);
			parameters.Add("@shipmentNumber", shipmentNumber);
            return DatabaseClient.GetDataSet(Connections.WeltaZo, strSql, parameters);
		}

		/// <summary>
		/// Returns the history search fields for a site, or the 'default' site's fields when the
		/// site has none, ordered by SearchOrder. Every call also renumbers SearchOrder in
		/// rstSearchFields for all sites before it selects.
		/// </summary>
		public DataSet ListHistorySearchFieldsBySite(string siteName)
		{
			// Step one copies all rows into @resort. Step two gives rows whose SearchOrder is 0
			// and whose TableName is all digits and under 10 characters (so it fits an int) that
			// number as SearchOrder. Step three renumbers each site 1..n by SearchOrder, then
			// SearchFieldName descending. Example: A (0, TableName '5'), B (2), C (2) become A=5,
			// then C=1, B=2, A=3. Step four writes the new orders back to rstSearchFields.
			string strSql = @"
declare @resort table 
(
	SiteName varchar(50),
	SearchFieldName varchar(50),
	SearchOrder int null 
)
insert into @resort
select 
		SiteName,
		SearchFieldName, 
		SearchOrder 
from 
	rstSearchFields 
;
update @resort set 
	SearchOrder = cast(v.Position as int)
from 
	@resort t
	inner join 
	(
		select 
			SiteName,
			SearchFieldName,
			cast(t.TableName as int) as Position
		from
			rstSearchFields t
		where	
			IsNumeric(t.TableName  + '.e0') = 1 and 
			t.TableName like '[0-9]%' and 
			len(t.TableName) < 10 and 
			t.SearchOrder = 0
	) v on t.SiteName = v.SiteName and t.SearchFieldName = v.SearchFieldName 
;
update @resort set 
	SearchOrder = v.Position 
from 
	@resort t
	inner join 
	(
		select 
			ROW_NUMBER() OVER(Partition by SiteName ORDER BY SearchOrder, SearchFieldName DESC) Position, 
			SiteName,
			SearchFieldName, 
			SearchOrder 
		from 
			@resort t 
	) 	v on t.SiteName = v.SiteName and t.SearchFieldName = v.SearchFieldName 
;
update rstSearchFields set 
	SearchOrder = t2.SearchOrder 
from 
	rstSearchFields t1 
	inner join @resort t2 
	on t1.SiteName = t2.SiteName and t1.SearchFieldName = t2.SearchFieldName 
;
select
    SiteName, 
	UserDefinedName,
	SearchFieldName,
	SearchOrder
from 
	rstSearchFields
where 
	SiteName = ?
union 
select 
    defaults.SiteName,
	defaults.UserDefinedName,
	defaults.SearchFieldName,
	defaults.SearchOrder
from 
	rstSearchFields defaults
where 
	SiteName = 'default' and not exists(select 1 from rstSearchFields where rstSearchFields.SiteName = ?)
order by SearchOrder
							";

            // The site name fills both ? marks, one for the site's own rows and one for the NOT
            // EXISTS check that decides whether defaults are used; null becomes an empty string,
            // which matches no named site, so the defaults are returned unless a site with an
            // empty name exists.
            QueryParameters parameters = new QueryParameters();
            parameters.Add("@siteNameA", siteName ?? string.Empty);
            parameters.Add("@siteNameB", siteName ?? string.Empty);
            return DatabaseClient.GetDataSet(Connections.WeltaZo, strSql, parameters);
            
		}
        //------------------------------------------------------------------------------------
        //Adds a SearchField
        //------------------------------------------------------------------------------------
		public void AddSearchField(
			string siteName, 
			string formName,
			string searchFieldName, 
			string userDefinedName, 
			int searchOrder,
            string tableName)
		{
			// Values bind by position, so the Add calls below follow the column list, with
			// tableName before searchOrder.
			string strSql = "INSERT INTO rstSearchFields (SiteName,FormName,SearchFieldName,UserDefinedName,TableName,SearchOrder)Values(?,?,?,?,?,?)";

			QueryParameters parameters = new QueryParameters();
			parameters.Add("@siteName", siteName);
			parameters.Add("@formName", formName);
			parameters.Add("@searchFieldName", searchFieldName);
			parameters.Add("@userDefinedName", userDefinedName);
			parameters.Add("@tableName", tableName);
			parameters.Add("@searchOrder", searchOrder);

            // Performs a plain insert with no existence check, so nothing here stops a second row
            // for the same site, form and field name.
            DatabaseClient.ExecuteNonQuery(Connections.WeltaZo, strSql, parameters);
		}
        //-----------------------------------------------------------------------------------
        //Removes a Search Field
        //-----------------------------------------------------------------------------------
        public void RemoveSearchField(
            string siteName,
            string formName,
            string searchFieldName)
        {
            // Removes every row matching site, form and field name; no rows match means nothing is
            // deleted and no error is raised here.
            string strSql = @"DELETE FROM rstSearchFields WHERE SiteName = ? AND FormName = ? AND SearchFieldName = ?";

            QueryParameters parameters = new QueryParameters();
            parameters.Add("@siteName", siteName);
            parameters.Add("@formName", formName);
            parameters.Add("@searchFieldName", searchFieldName);

            DatabaseClient.ExecuteNonQuery(Connections.WeltaZo, strSql, parameters);
        }
        //-----------------------------------------------------------------------------------
        //Edits a search field
        //-----------------------------------------------------------------------------------
        public void EditSearchField(
            string siteName,
            string formName,
            string searchFieldName,
            string userDefinedName,
            string searchOrder)
        {
            // Only SearchOrder is changed. A later ListHistorySearchFieldsBySite call renumbers
            // all orders per site, so the stored value may be replaced by its rank.
            string strSql = @"UPDATE rstSearchFields SET SearchOrder = ? WHERE SiteName = ? AND FormName = ? AND SearchFieldName = ?";

            QueryParameters parameters = new QueryParameters();
            // The order of these Add calls matches the SQL: the SET value first, then the three
            // WHERE keys.
            parameters.Add("@searchOrder", searchOrder);
            parameters.Add("@siteName", siteName);
            parameters.Add("@formName", formName);
            parameters.Add("@searchFieldName", searchFieldName);

            DatabaseClient.ExecuteNonQuery(Connections.WeltaZo, strSql, parameters);
        }
        //------------------------------------------------------------------------------------
        //Uses a SQL query to pull all swog information from rstSwog in a where clause
        //for the packages of a master order.
        //------------------------------------------------------------------------------------
        public DataSet ListSwogByMaster(string siteName, string orderNumber, string shipmentNumber)
        {
            // orderNumber is matched against MasterOrderNumber, so the rows are the swog records
            // grouped under that master order for the given shipment. The ORDER BY pads
            // PackageNumber to 50 characters and OrderNumber to 80 with leading zeros so numeric
            // strings sort by value: '7' sorts before '12' because it becomes ...07 against ...12.
            string strSql = @"
                            select 
                                SwogId,
                                SiteName,
                                MasterOrderNumber,
                                OrderNumber,
                                ShipmentNumber,
                                ProductCode,
                                PackageNumber,
                                CreatedDateTime,
                                SwogRef1,
                                SwogRef2,
                                SwogRef3,
                                SwogRef4
                            from 
                                rstSwog 
                            where SiteName = ? and MasterOrderNumber = ? and ShipmentNumber = ?
                            order by 
	                            replicate('0', 50  - datalength(cast(PackageNumber as varchar))) + cast(PackageNumber as varchar),
	                            replicate('0', 80  - datalength(cast(OrderNumber as varchar))) + cast(OrderNumber as varchar),
	                            ProductCode ASC

                            ";
            QueryParameters parameters = new QueryParameters();
            parameters.Add("@siteName", siteName);
            parameters.Add("@orderNumber", orderNumber);
            parameters.Add("@shipmentNumber", shipmentNumber);
            return DatabaseClient.GetDataSet(Connections.WeltaZo, strSql,parameters);
        }
        //------------------------------------------------------------------------------------
        //Package Special Service: Pulls the package special services of a shipment
        //from the database.
        //------------------------------------------------------------------------------------
        public DataSet PackageSpecialServices(string siteName, string orderNumber, string shipmentNumber)
        {
            // One row per special service attached to a package of the shipment, with the
            // package's number, status and tracking number. Left joins keep services that have no
            // type row and shipments whose carrier service or carrier is missing; those columns
            // come back null. Rows are ordered by package number padded to the width of
            // TotalPackages, then by service name.
            string strSql = @"
							SELECT 
								rstSpecialServices.SpecialServiceName AS SpecialServiceName, 
								rstSpecialServicesTypes.TypeDescription AS Type,
								rstSpecialServicesTypes.TypeValue AS TypeValue,
								rstPackageSpecialServices.SSAmount AS Amount,
								rstspecialservices.SSValue1Desc,
								rstPackageSpecialServices.SSValue1 As Value1,
								rstspecialservices.SSValue2Desc,
								rstPackageSpecialServices.SSValue2 As Value2,
								rstspecialservices.SSValue3Desc,
								rstPackageSpecialServices.SSValue3 As Value3,
								rstspecialservices.SSAmountDesc,
								rstPackageSpecialServices.SSPubCharge As PubCharge,
								rstPackageSpecialServices.SSNegCharge As NegCharge,
								rstPackages.PackageNumber,
								rstPackages.Status,
								rstPackages.TrackingNumber,
                                rstCarriers.CarrierAbbreviation
							FROM 
								rstSites (nolock)
								inner join rstOrders (nolock) on SiteId = Site_Id and SiteName = ?
								inner join rstShipments (nolock) on OrderId = Order_Id and OrderNumber = ?
								inner join rstPackages (nolock) on ShipmentId = Shipment_Id and ShipmentNumber = ?
								inner join rstPackageSpecialServices (nolock) on PackageId = Package_Id
								inner join rstSpecialServices (nolock) on SpecialServiceId = SpecialService_Id 
								left join rstSpecialServicesTypes (nolock) on SpecialServiceTypeId = SpecialServiceType_Id
                                left join rstCarrierServices (nolock) on CarrierServiceID = rstShipments.CarrierService_ID 
								left join rstCarriers (nolock) on CarrierID = rstCarrierServices.Carrier_ID
                        order by 
	                        replicate('0',datalength(cast(totalpackages as varchar)) - datalength(cast(packagenumber as varchar))) + cast(packagenumber as varchar),
                            SpecialServiceName
							";

			// Positional binding: site name, order number, shipment number, in the order the ?
			// marks appear in the joins.
			QueryParameters parameters = new QueryParameters();
			parameters.Add("@siteName", siteName);
			parameters.Add("@orderNumber", orderNumber);
			parameters.Add("@shipmentNumber", shipmentNumber);
            return DatabaseClient.GetDataSet(Connections.WeltaZo, strSql,parameters);
        }
        //------------------------------------------------------------------------------------
        //Shipment Special Service: Pulls the shipment special services from the database.
        //------------------------------------------------------------------------------------
        public DataSet ShipmentSpecialServices(string siteName, string orderNumber, string shipmentNumber)
        {
        	// Returns the shipment-level special services of one shipment. The carrier comes from
        	// the special service's own Carrier_ID through an inner join, so a service without a
        	// matching carrier row is left out. No ORDER BY is given, so row order is whatever the
        	// database returns.
        	string strSql = @"
							SELECT 
								rstSpecialServices.SpecialServiceName AS SpecialServiceName,
                                rstspecialservices.SSTypeDesc,
								rstSpecialServicesTypes.TypeDescription AS Type,
								rstSpecialServicesTypes.TypeValue AS TypeValue,
								rstShipmentSpecialServices.SSAmount AS Amount,
								rstspecialservices.SSValue1Desc,
								rstShipmentSpecialServices.SSValue1 As Value1,
								rstspecialservices.SSValue2Desc,
								rstShipmentSpecialServices.SSValue2 As Value2,
								rstspecialservices.SSValue3Desc,
								rstShipmentSpecialServices.SSValue3 As Value3,
								rstspecialservices.SSAmountDesc,
								rstShipmentSpecialServices.SSPubCharge As PubCharge,
								rstShipmentSpecialServices.SSNegCharge As NegCharge,
                                rstCarriers.CarrierAbbreviation
							FROM 
								rstSites (nolock)
								inner join rstOrders (nolock) on SiteId = Site_Id and SiteName = ?
								inner join rstShipments (nolock) on OrderId = Order_Id and OrderNumber = ?
								inner join rstShipmentSpecialServices (nolock) on ShipmentId = Shipment_Id and ShipmentNumber = ?
								inner join rstSpecialServices (nolock) on SpecialServiceId = SpecialService_Id 
								left join rstSpecialServicesTypes (nolock) on SpecialServiceTypeId = SpecialServiceType_Id 
                                inner join rstCarriers (nolock) on CarrierID = rstSpecialServices.Carrier_ID
							";

			QueryParameters parameters = new QueryParameters();
			parameters.Add("@siteName", siteName);
			parameters.Add("@orderNumber", orderNumber);
			parameters.Add("@shipmentNumber", shipmentNumber);
            return DatabaseClient.GetDataSet(Connections.WeltaZo, strSql,parameters);
        }
        //------------------------------------------------------------------------------------
        // Last shipment number: knows what the last shipment number is for an order.
        //------------------------------------------------------------------------------------
        public string LastShipmentNumber(string siteName, string orderNumber)
        {
			// Picks one shipment number for the order, taking the latest ShippingDayID first and
			// the highest ShipmentNumber within it. Inner joins to rstPackages and rstShippingDay
			// mean only shipments that have packages linked to a shipping day are considered.
			string strSql = @"select TOP 1
	ShipmentNumber as [Last]
from 
	rstSites (nolock) 
	inner join rstOrders (nolock) on SiteID = Site_ID and SiteName = ?
	inner join rstShipments (nolock) on OrderID = Order_ID and OrderNumber = ?
	inner join rstPackages (nolock) on ShipmentId = Shipment_ID 
	inner join rstShippingDay on ShippingDayID = ShippingDay_ID 
order by 
	ShippingDayID desc, ShipmentNumber desc 
;";

            QueryParameters parameters = new QueryParameters();
            parameters.Add("@siteName", siteName);
            parameters.Add("@orderNumber", orderNumber);

            // Convert.ToString turns a null result into an empty string, so a missing row and an
            // empty value are handled alike below.
            string result = Convert.ToString(DatabaseClient.ExecuteScalar(Connections.WeltaZo, strSql, parameters));

            if (!string.IsNullOrEmpty(result)) return result;

            // With no qualifying shipment the order is treated as having shipment "1";
            // RecallShipment relies on this when the caller gives no shipment number.
            return "1";
        }
		//-----------------------------------------------------------------------------------
		// Voids a package by its package number.
		//-----------------------------------------------------------------------------------
		public int VoidPackageByPackageNumber(string siteName, string orderNumber, string shipmentNumber, string sPackageNumber)
		{
		    // Any failure from dsApp_Services is rethrown as ArgumentException with only the
		    // message kept, so callers see one exception type and the original exception is not
		    // attached as an inner exception.
		    try
		    {
		        return app.VoidPackage(siteName, orderNumber, shipmentNumber, sPackageNumber);
		    }
		    catch (Exception ex)
		    {
		       	throw new ArgumentException(ex.Message);
		    }
			
		}

        /// <summary>
        /// Passes straight to dsApp_Services; exceptions from it reach the caller unchanged, unlike
        /// the package void above.
        /// </summary>
        public void VoidShipment(string siteName, string orderNumber, string shipmentNumber)
        {
            app.VoidShipment(siteName, orderNumber, shipmentNumber);
        }
        /// <summary>
        /// True when the text parses as a DateTime under the current culture, e.g. "2/3/2020" in an
        /// en-US culture.
        /// </summary>
        private static bool IsDate(string value)
        {
            DateTime dateValue;
            return DateTime.TryParse(value, out dateValue);
        }

        /// <summary>
        /// Uses the search arguments to build a ManagedObject from the History
        /// Returns dsBase with current package set
        /// </summary>
        public dsBaseClass GetShippedPackage(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            // Builds the shipment through ManagedObjectHelper and maps it with only the requested
            // package as the current one. Both failure paths throw the same message, e.g. "Shipped
            // package not found: 1001-2-3".
            ManagedObjectHelper mo = new ManagedObjectHelper();
            Shipment shipment = mo.GetShipment(siteName, orderNumber, shipmentNumber);

            if (shipment.Packages == null)
            {
                throw new Exception(String.Format("Shipped package not found: {0}-{1}-{2}", orderNumber, shipmentNumber, packageNumber));
            }
            // Takes the first package with that number whose status is Closed, Pending or Printed;
            // a package with any other status counts as not found.
            Package package = shipment.Packages.FirstOrDefault(x => x.PackageIdentifier.PackageNumber == packageNumber
                                                                       && (x.Status == PackageStatus.Closed
                                                                           || x.Status == PackageStatus.Pending
                                                                           || x.Status == PackageStatus.Printed));
            if (package == null)
            {
                throw new Exception(String.Format("Shipped package not found: {0}-{1}-{2}", orderNumber, shipmentNumber, packageNumber));
            }

            return ShipmentMapper.NewBaseClass(shipment, package);
        }

        /// <summary>
        /// Uses the search arguments to build a ManagedObject from the History
        /// </summary>
        public dsBaseClass GetShipment(string siteName, string orderNumber, string shipmentNumber)
        {
            // Unlike GetShippedPackage, no package is chosen and no check is made on
            // shipment.Packages.
            ManagedObjectHelper mo = new ManagedObjectHelper();
            Shipment shipment = mo.GetShipment(siteName, orderNumber, shipmentNumber);
            return ShipmentMapper.NewBaseClass(shipment);
        }

        /// <summary>
        /// Loads a stored shipment into the caller's dsBase and prepares it for the chosen
        /// RecallOption; the same object is returned. An empty ShipmentNumber is first replaced by
        /// LastShipmentNumber, which yields "1" when the order has no shipment. The mapping uses
        /// the old number, so every option that assigns a new number keeps the recalled data and
        /// only changes the number it will ship under.
        /// </summary>
        public dsBaseClass RecallShipment(dsBaseClass dsBase)
        {
            ManagedObjectHelper mo = new ManagedObjectHelper();

            if (String.IsNullOrEmpty(dsBase.ShipmentNumber))
            {
                dsBase.ShipmentNumber = LastShipmentNumber(dsBase.SiteName, dsBase.OrderNumber);
            }

            Shipment shipment = mo.GetShipment(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber);
            // Must run before the option blocks, since they read CarrierAbbrev, TotalPackages,
            // FreightDetails and ActualService that this call fills in.
            ShipmentMapper.FillBaseClass(dsBase, shipment, dsBase.CurrentPackage);

            // RecallOnly keeps the existing shipment number; for a generic carrier with modified
            // freight details a note warns that processing will replace the existing shipment.
            if (dsBase.RecallOption == RecallOption.RecallOnly)
            {
                // Adding note to dsBase for UI notifications
                if (SimpleCarrierInfoHelper.IsGenericCarrier(dsBase.CarrierAbbrev) == true &&
                    dsBase.FreightDetails.IsModified)
                {
                    dsBase.ShippingNotes.Add(new ShippingNote()
                    {
                        Title = "LTL Recall",
                        ShippingNoteType = ShippingNoteType.ShippingNote,
                        Message = "Processesing this Shipment Number will replace the existing shipment."
                    });
                }
            }

            if (dsBase.RecallOption == RecallOption.ShipAsNew)
            {
                // ShipAsNew only changes the number; nothing else in dsBase is altered here.
                dsBase.ShipmentNumber = ShipmentNumberHelper.GetNext(dsBase.SiteName, dsBase.OrderNumber).ToString();
            }

            if (dsBase.RecallOption == RecallOption.AutoShip)
            {
                // The new number is assigned before any later step, so notes and rows added
                // afterwards carry it.
                dsBase.ShipmentNumber = ShipmentNumberHelper.GetNext(dsBase.SiteName, dsBase.OrderNumber).ToString();

                // Set to initiate ship on form load of .NET Shipment Page
                dsBase.DoShipOnLookup = true;

                // multi-piece shipments can't be auto shipped, so change to follow through and add a note
                if (dsBase.TotalPackages > 1)
                {
                    // The flag is set then cleared for more than one package, so a 3-package
                    // recall ends with DoShipOnLookup false and one note, while a 1-package recall
                    // keeps it true.
                    dsBase.DoShipOnLookup = false;
                    dsBase.ShippingNotes.Add(new ShippingNote()
                    {
                        Title = "Shipment Recall",
                        ShippingNoteType = ShippingNoteType.ShippingNote,
                        Message = "Auto Ship not available for multi-piece shipments"
                    });
                }
            }


            if (dsBase.RecallOption == RecallOption.AsReturns)
            {
                // The new number must be set before AddReturns, because the special service rows
                // it creates copy dsBase.ShipmentNumber.
                dsBase.ShipmentNumber = ShipmentNumberHelper.GetNext(dsBase.SiteName, dsBase.OrderNumber).ToString();

                // Apply the rules for returns
                AddReturns(dsBase);
                
            }

            if (dsBase.RecallOption == RecallOption.AsReturnsAutoShip)
            {
                // Same order as AsReturns: number first, then AddReturns, so added rows use the
                // new number; then the multi-package check can switch auto ship off again.
                dsBase.ShipmentNumber = ShipmentNumberHelper.GetNext(dsBase.SiteName, dsBase.OrderNumber).ToString();

                // Set to initiate ship on form load of .NET Shipment Page
                dsBase.DoShipOnLookup = true;

                // Apply the rules for returns
                AddReturns(dsBase);

                // multi-piece shipments can't be auto shipped, so change to follow through and add a note
                if (dsBase.TotalPackages > 1)
                {
                    dsBase.DoShipOnLookup = false;
                    dsBase.ShippingNotes.Add(new ShippingNote()
                    {
                        Title = "Shipment Recall",
                        ShippingNoteType = ShippingNoteType.ShippingNote,
                        Message = "Auto Ship not available for multi-piece shipments"
                    });
                }
            }

            return dsBase;
        }

        /// <summary>
        /// Turns a recalled shipment into a return for its carrier: for most listed carriers it
        /// clears the special services, sets a return service and adds the rows that carrier needs,
        /// then calls AcceptChanges so the rebuilt table becomes its new baseline. An unlisted
        /// carrier leaves services and requested service as they are and only gets a warning note.
        /// </summary>
        private static void AddReturns(dsBaseClass dsBase)
        {
            switch (dsBase.CarrierAbbrev)
            {
                case "DHL":
                    // DHL is only changed when the ship-to country text equals "UNITED STATES"
                    // exactly; any other value falls to break with no change and no note.
                    if (dsBase.ShipToCountry == "UNITED STATES")
                    {
                        dsBase.SpecialServicesDataSet.SpecialServicesTable.Clear();

                        // The service is chosen by weight: 0.5 gives DHLSMPRL, while exactly 1 or
                        // more gives DHLSMPRG.
                        if (dsBase.ActualWeight < 1)
                        {
                            dsBase.RequestedService = "DHLSMPRL";
                        }
                        else
                        {
                            dsBase.RequestedService = "DHLSMPRG";
                        }
                        dsBase.SpecialServicesDataSet.AcceptChanges();
                    }
                    break;
                case "END":
                    dsBase.SpecialServicesDataSet.SpecialServicesTable.Clear();
                    dsBase.RequestedService = "ENDPOSPSP";
                    // One shipment-level row tied to the current package; Value3 is empty through
                    // the two-argument overload.
                    AddShipmentSpecialService(dsBase, "Endicia Pay-On-Use Returns");
                    dsBase.SpecialServicesDataSet.AcceptChanges();
                    break;
                case "FDX":
                    dsBase.SpecialServicesDataSet.SpecialServicesTable.Clear();
                    dsBase.RequestedService = "FDXG";
                    // Package-level, so one row per package from 1 to TotalPackages.
                    AddPackageSpecialService(dsBase, "Print Return Label");
                    dsBase.SpecialServicesDataSet.AcceptChanges();
                    break;
                case "SDD":
                    dsBase.SpecialServicesDataSet.SpecialServicesTable.Clear();
                    dsBase.RequestedService = "SDD1";
                    AddPackageSpecialService(dsBase, "Call Tag");
                    dsBase.SpecialServicesDataSet.AcceptChanges();
                    break;
                case "UHS":
                    dsBase.SpecialServicesDataSet.SpecialServicesTable.Clear();
                    // The requested service is kept as it is
                    AddShipmentSpecialService(dsBase, "Returns Print Return Label", "Returned Goods");

                    // These services require a sensor id
                    if (dsBase.ActualService.StartsWith("UHSPG") || dsBase.ActualService.StartsWith("UHSPP"))
                    {
                        // Added after the shipment row, one row per package, only for services
                        // whose code starts with UHSPG or UHSPP.
                        AddPackageSpecialService(dsBase, "Sensor ID");
                    }
                    dsBase.SpecialServicesDataSet.AcceptChanges();
                    break;
                case "DALSALOR":
                    dsBase.SpecialServicesDataSet.SpecialServicesTable.Clear();
                    // This carrier's returns go out under the UPSG service with the same
                    // return-label row as UHS but without the sensor rows.
                    dsBase.RequestedService = "UPSG";
                    AddShipmentSpecialService(dsBase, "Returns Print Return Label", "Returned Goods");
                    dsBase.SpecialServicesDataSet.AcceptChanges();
                    break;
                case "UMI":
                    // These two carriers only switch service; no special service rows are added
                    // after the clear.
                    dsBase.SpecialServicesDataSet.SpecialServicesTable.Clear();
                    dsBase.RequestedService = "UPSMIRS";
                    dsBase.SpecialServicesDataSet.AcceptChanges();
                    break;
                case "POS":
                    dsBase.SpecialServicesDataSet.SpecialServicesTable.Clear();
                    dsBase.RequestedService = "POSRS";
                    dsBase.SpecialServicesDataSet.AcceptChanges();
                    break;
                default:
                    // Special services and requested service are left as recalled; only a Warning
                    // note tells the user to pick another carrier service.
                    dsBase.ShippingNotes.Add(new ShippingNote()
                    {
                        ShippingNoteType = ShippingNoteType.Warning,
                        Title = "Returns",
                        Message = "Current carrier does not offer returns service. Please select a different carrier service for returns shipment."
                    });
                    break;
            }
        }

        /// <summary>
        /// Shorthand for a shipment-level row with an empty Value3.
        /// </summary>
        private static void AddShipmentSpecialService(dsBaseClass dsBase, string specialServiceName)
        {
            AddShipmentSpecialService(dsBase, specialServiceName, string.Empty);
        }

        private static void AddShipmentSpecialService(dsBaseClass dsBase, string specialServiceName, string value3)
        {
            // Builds one row flagged "S" for shipment level, tied to the current package and the
            // shipment number dsBase holds at the time of the call, and adds it to the table; no
            // duplicate check is made.
            SpecialServicesDataSet.SpecialServicesTableRow row = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
            row.CurrentPackage = dsBase.CurrentPackage;
            row.ShipmentNumber = dsBase.ShipmentNumber;
            row.ShipmentPackageFlag = "S";
            row.SpecialServiceName = specialServiceName;
            row.Value3 = value3;
            dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(row);
        }

        /// <summary>
        /// Adds one row flagged "P" per package, numbered 1 through TotalPackages: with 3 packages
        /// rows 1, 2 and 3 are added, and with 0 packages none. Value3 is not set on these rows.
        /// </summary>
        private static void AddPackageSpecialService(dsBaseClass dsBase, string specialServiceName)
        {
            for (int i = 1; i <= dsBase.TotalPackages; i++)
            {
                SpecialServicesDataSet.SpecialServicesTableRow row = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
                row.CurrentPackage = i;
                row.ShipmentNumber = dsBase.ShipmentNumber;
                row.ShipmentPackageFlag = "P";
                row.SpecialServiceName = specialServiceName;
                dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(row);
            }
        }
    }
}
