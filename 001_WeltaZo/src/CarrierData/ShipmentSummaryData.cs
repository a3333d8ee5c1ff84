/*
 * Returns one page of shipment summaries for a site, chosen either by a carrier close or by a
 * shipping day, together with the total number of matching shipments. Each method sends a single
 * SQL batch of two statements. The first numbers the grouped shipment rows with ROW_NUMBER and
 * keeps only the requested range, and the second counts every grouped row under the same joins and
 * filters. The reader maps the page rows to ShipmentSummary objects, then moves to the second
 * result set to fill TotalRecords.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using Bx;
using System.Collections.Generic;
using at;
using System.Linq;
using WeltaZo.Data;
using App.Shipping.Support;
namespace CarrierData {
    /// <summary>
    /// Has only static methods, and each call opens and closes its own connection.
    /// </summary>
    internal sealed class ShipmentSummaryData {
        #region Methods
        /// <summary>
        /// Selects shipments whose packages carry the given close number for the site and carrier,
        /// as recorded in rstCloseSummary; all three filter values must match exactly. startPage is
        /// the 1-based row number where the page begins and maxRows is the page size, and both feed
        /// the RowNum range.
        /// </summary>
        public static ShipmentSummaryResult GetShipmentSummariesByClose(string siteName, string closeNumber, int startPage, int maxRows, string carrierAbbreviation) {
            // Joining rstPackages gives one row per package, and grouping by every selected column
            // plus ShipmentID collapses these to one row per shipment; ROW_NUMBER runs after
            // grouping, ordered by site, order and shipment number. LeadTrackingNumber is the
            // smallest tracking number among the shipment's packages with no VoidNumber,
            // IsInternational is 1 when the service indicator is 'I', and IsHazmat is 1 when the
            // exists check against rstPackageHazmat finds a row. AccountNumber and ShippingDay
            // come from the matching close summary. The second statement repeats the inner query
            // without the row range, so its count covers all pages.
            var selectCommandText = @"
                        select 
	                        * 
                        from 
	                        (
	                        select 
		                        ROW_NUMBER() OVER
                                (ORDER BY 
			                        rstSites.SiteName,
			                        OrderNumber,
			                        ShipmentNumber
                                ) as RowNum,
		                        rstSites.SiteName,
		                        rstOrders.OrderNumber,
		                        rstShipments.ShipmentNumber,
		                        rstShipments.TotalPackages,
		                        rstShipments.ShipmentStatus,
		                        rstCarriers.CarrierAbbreviation,
		                        rstShipments.ActualService,
		                        rstShipments.GrandTotalNegRate,
		                        rstShipments.GrandTotalPubRate,
		                        rstShipments.TotalActualWeight,
		                        rstShipments.MasterTrackingNumber,
		                        (select Min(TrackingNumber) from rstShipments t1 (nolock) inner join rstPackages t2 (nolock) on t1.ShipmentID = t2.Shipment_ID and t2.VoidNumber is null and t1.ShipmentID = rstShipments.ShipmentID)   as LeadTrackingNumber,
		                        rstCloseSummary.AccountNumber,
		                        rstCloseSummary.CloseDateTime as ShippingDay,
		                        case when rstCarrierServices.ServiceIndicator = 'I' then 1 else 0 end as IsInternational,
		                        case when exists(select 1 from rstPackages t1 (nolock) inner join rstPackageHazmat t2 on t1.PackageID = t2.Package_ID and t1.Shipment_ID = ShipmentID) then 1 else 0 end as IsHazmat
	                        from 
		                        rstSites (nolock)
		                        inner join rstOrders (nolock) on rstSites.SiteId = rstOrders.Site_ID  
		                        inner join rstShipments (nolock) on rstOrders.OrderID = rstShipments.Order_ID 
		                        inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID 
		                        inner join rstCarrierServices (nolock) on rstCarrierServices.CarrierServiceID = rstShipments.CarrierService_ID 
		                        inner join rstCarriers (nolock) on rstCarriers.CarrierID = rstCarrierServices.Carrier_ID 
		                        inner join rstCloseSummary (nolock) on rstCloseSummary.SiteName = rstSites.SiteName and rstCloseSummary.CarrierAbbreviation = rstCarriers.CarrierAbbreviation and rstCloseSummary.CloseNumber = rstPackages.CloseNumber
	                        where 
		                        rstCloseSummary.SiteName = @siteName and 
		                        rstCloseSummary.CarrierAbbreviation = @carrierAbbreviation and 
		                        rstCloseSummary.CloseNumber = @CloseNumber 
	                        group by 
		                        rstSites.SiteName,
		                        rstOrders.OrderNumber,
		                        rstShipments.ShipmentNumber,
		                        rstShipments.TotalPackages,
		                        rstShipments.ShipmentStatus,
		                        rstCarriers.CarrierAbbreviation,
		                        rstShipments.ActualService,
		                        rstShipments.GrandTotalNegRate,
		                        rstShipments.GrandTotalPubRate,
		                        rstShipments.TotalActualWeight,
		                        rstShipments.MasterTrackingNumber,
		                        rstCloseSummary.AccountNumber,
		                        rstCloseSummary.CloseDateTime,
		                        rstCarrierServices.ServiceIndicator,
		                        rstShipments.ShipmentID
	                        ) v 
                        where 
	                         v.RowNum BETWEEN @startPage AND @maxRows
                        ;
                        select 
	                        Count(1) 
                        from 
	                        (
	                        select 
		                        ROW_NUMBER() OVER
                                (ORDER BY 
			                        rstSites.SiteName,
			                        OrderNumber,
			                        ShipmentNumber
                                ) as RowNum,
		                        rstSites.SiteName,
		                        rstOrders.OrderNumber,
		                        rstShipments.ShipmentNumber,
		                        rstShipments.TotalPackages,
		                        rstShipments.ShipmentStatus,
		                        rstCarriers.CarrierAbbreviation,
		                        rstShipments.ActualService,
		                        rstShipments.GrandTotalNegRate,
		                        rstShipments.GrandTotalPubRate,
		                        rstShipments.TotalActualWeight,
		                        rstShipments.MasterTrackingNumber,
		                        (select Min(TrackingNumber) from rstShipments t1 (nolock) inner join rstPackages t2 (nolock) on t1.ShipmentID = t2.Shipment_ID and t2.VoidNumber is null and t1.ShipmentID = rstShipments.ShipmentID)   as LeadTrackingNumber,
		                        rstCloseSummary.AccountNumber,
		                        rstCloseSummary.CloseDateTime as ShippingDay,
		                        case when rstCarrierServices.ServiceIndicator = 'I' then 1 else 0 end as IsInternational,
		                        case when exists(select 1 from rstPackages t1 (nolock) inner join rstPackageHazmat t2 on t1.PackageID = t2.Package_ID and t1.Shipment_ID = ShipmentID) then 1 else 0 end as IsHazmat
	                        from 
		                        rstSites (nolock)
		                        inner join rstOrders (nolock) on rstSites.SiteId = rstOrders.Site_ID  
		                        inner join rstShipments (nolock) on rstOrders.OrderID = rstShipments.Order_ID 
		                        inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID 
		                        inner join rstCarrierServices (nolock) on rstCarrierServices.CarrierServiceID = rstShipments.CarrierService_ID 
		                        inner join rstCarriers (nolock) on rstCarriers.CarrierID = rstCarrierServices.Carrier_ID 
		                        inner join rstCloseSummary (nolock) on rstCloseSummary.SiteName = rstSites.SiteName and rstCloseSummary.CarrierAbbreviation = rstCarriers.CarrierAbbreviation and rstCloseSummary.CloseNumber = rstPackages.CloseNumber
	                        where 
		                        rstCloseSummary.SiteName = @siteName and 
		                        rstCloseSummary.CarrierAbbreviation = @carrierAbbreviation and 
		                        rstCloseSummary.CloseNumber = @CloseNumber 
	                        group by 
		                        rstSites.SiteName,
		                        rstOrders.OrderNumber,
		                        rstShipments.ShipmentNumber,
		                        rstShipments.TotalPackages,
		                        rstShipments.ShipmentStatus,
		                        rstCarriers.CarrierAbbreviation,
		                        rstShipments.ActualService,
		                        rstShipments.GrandTotalNegRate,
		                        rstShipments.GrandTotalPubRate,
		                        rstShipments.TotalActualWeight,
		                        rstShipments.MasterTrackingNumber,
		                        rstCloseSummary.AccountNumber,
		                        rstCloseSummary.CloseDateTime,
		                        rstCarrierServices.ServiceIndicator,
		                        rstShipments.ShipmentID
	                        ) v ";
		
            // The batch runs through SqlConnection and SqlCommand directly, so one SqlDataReader
            // can walk both result sets.
            using (var conn = new SqlConnection(ConnectionStringConverter.ToSqlConnectionString(DataSources.WeltaZo))) {
                conn.Open();
                // One command text holds both statements, separated by a semicolon.
                using (var cmd = new SqlCommand(selectCommandText, conn)) {
                    cmd.Parameters.AddWithValue("@siteName", siteName);
                    cmd.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);
                    cmd.Parameters.AddWithValue("@closeNumber", closeNumber);
                    cmd.Parameters.AddWithValue("@startPage", startPage);
                    // The upper RowNum bound is the last row of the page: startPage 21 with
                    // maxRows 10 gives 30, so BETWEEN returns rows 21 to 30 inclusive, and
                    // startPage 1 with maxRows 0 gives 0, an empty page.
                    cmd.Parameters.AddWithValue("@maxRows", startPage + maxRows - 1);
                    // The reader yields the page rows first and the count second, and the reads
                    // below follow that order.
                    using (var reader = cmd.ExecuteReader()) {
                        var result = new ShipmentSummaryResult();
                        var summaries = new List<ShipmentSummary>();
                        // Each row maps to one ShipmentSummary; text columns go through ToString,
                        // so a NULL column becomes an empty string.
                        while (reader.Read()) {
                            var summary = new ShipmentSummary();
                            summary.SiteName = reader["SiteName"].ToString();
                            summary.OrderNumber = reader["OrderNumber"].ToString();
                            summary.ShipmentNumber = reader["ShipmentNumber"].ToString();
                            // Numeric columns go through Convert, which turns the provider's
                            // numeric types into int and decimal.
                            summary.TotalPackages = Convert.ToInt32(reader["TotalPackages"]);
                            // The raw status column is passed to ShipmentHelpers.ParseEnum with
                            // ShipmentStatus.Closed as the second argument.
                            summary.Status = ShipmentHelpers.ParseEnum<ShipmentStatus>(reader["ShipmentStatus"], ShipmentStatus.Closed);
                            summary.CarrierAbbreviation = reader["CarrierAbbreviation"].ToString();
                            summary.CarrierService = reader["ActualService"].ToString();
                            // Negotiated and published costs come from the shipment's grand-total
                            // columns and weight from its actual-weight column.
                            summary.TotalNegCost = Convert.ToDecimal(reader["GrandTotalNegRate"]);
                            summary.TotalPubCost = Convert.ToDecimal(reader["GrandTotalPubRate"]);
                            summary.TotalWeight = Convert.ToDecimal(reader["TotalActualWeight"]);
                            summary.MasterTrackingNumber = reader["MasterTrackingNumber"].ToString();
                            // LeadTrackingNumber is NULL when every package of the shipment has a
                            // VoidNumber, and then maps to an empty string.
                            summary.LeadTrackingNumber = reader["LeadTrackingNumber"].ToString();
                            summary.AccountNumber = reader["AccountNumber"].ToString();
                            // ShippingDay keeps the column's text form rather than a typed value.
                            summary.ShippingDay = reader["ShippingDay"].ToString();
                            // The 0 or 1 produced by the CASE expressions converts to false or
                            // true.
                            summary.IsInternational = Convert.ToBoolean(reader["IsInternational"]);
                            summary.IsHazardous = Convert.ToBoolean(reader["IsHazmat"]);
                            summaries.Add(summary);
                        }
                        // Stored as an array even when the page is empty, so an empty page gives a
                        // zero-length array, not null.
                        result.ShipmentSummaries = summaries.ToArray();
                        // Moves to the count statement only after every page row has been read; if
                        // no second result set or no row arrives, TotalRecords keeps whatever
                        // value the new ShipmentSummaryResult holds.
                        if (reader.NextResult() && reader.Read()) {
                            // The count covers grouped shipments on all pages: with 45 matches and
                            // maxRows 10 it is 45, while the page holds at most 10.
                            result.TotalRecords = reader.GetInt32(0);
                        }
                        return result;
                    }
                }
            }
        }
        /// <summary>
        /// Selects a site's shipments whose packages fall on the shipping day identified by year
        /// and dayOfYear in rstShippingDay, optionally narrowed to one carrier. Paging works
        /// exactly as in GetShipmentSummariesByClose.
        /// </summary>
        public static ShipmentSummaryResult GetShipmentSummariesByShippingDay(string siteName, int year, int dayOfYear, int startPage, int maxRows, string carrierAbbreviation) {
            // Packages reach rstShippingDay through ShippingDay_ID, and the account comes from
            // rstSiteAccounts, joined on both the shipment's site account and the same site. The
            // carrier test compares the column with coalesce(NullIf(@carrierAbbreviation,''), the
            // column itself): an empty abbreviation becomes NULL, the column is then compared with
            // itself and every carrier passes, while a value such as 'X' keeps only that carrier.
            // ShippingDay here is the day record's shipping date. Grouping and numbering follow
            // the close query, and the second statement counts the same grouped rows without the
            // page range.
            var selectCommandText = @"
                        select 
	                        * 
                        from 
	                        (
	                        select 
		                        ROW_NUMBER() OVER
                                (ORDER BY 
			                        SiteName,
			                        OrderNumber,
			                        ShipmentNumber
                                ) as RowNum,
		                        rstSites.SiteName,
		                        rstOrders.OrderNumber,
		                        rstShipments.ShipmentNumber,
		                        rstShipments.TotalPackages,
		                        rstShipments.ShipmentStatus,
		                        rstCarriers.CarrierAbbreviation,
		                        rstShipments.ActualService,
		                        rstShipments.GrandTotalNegRate,
		                        rstShipments.GrandTotalPubRate,
		                        rstShipments.TotalActualWeight,
		                        rstShipments.MasterTrackingNumber,
		                        (select Min(TrackingNumber) from rstShipments t1 (nolock) inner join rstPackages t2 (nolock) on t1.ShipmentID = t2.Shipment_ID and t2.VoidNumber is null and t1.ShipmentID = rstShipments.ShipmentID)   as LeadTrackingNumber,
		                        rstSiteAccounts.AccountNumber,
		                        rstShippingDay.ShippingDate as ShippingDay,
		                        case when rstCarrierServices.ServiceIndicator = 'I' then 1 else 0 end as IsInternational,
		                        case when exists(select 1 from rstPackages t1 (nolock) inner join rstPackageHazmat t2 on t1.PackageID = t2.Package_ID and t1.Shipment_ID = ShipmentID) then 1 else 0 end as IsHazmat
	                        from 
		                        rstSites (nolock)
		                        inner join rstOrders (nolock) on rstSites.SiteId = rstOrders.Site_ID  
		                        inner join rstShipments (nolock) on rstOrders.OrderID = rstShipments.Order_ID 
		                        inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID 
		                        inner join rstShippingDay (nolock) on rstShippingDay.ShippingDayID = rstPackages.ShippingDay_ID 	
		                        inner join rstSiteAccounts (nolock) on rstSiteAccounts.SiteAccountID = rstShipments.SiteAccount_ID and rstSites.SiteID = rstSiteAccounts.Site_ID
		                        inner join rstCarrierServices (nolock) on rstCarrierServices.CarrierServiceID = rstShipments.CarrierService_ID 
		                        inner join rstCarriers (nolock) on rstCarriers.CarrierID = rstCarrierServices.Carrier_ID 
	                        where 
		                        rstSites.SiteName = @siteName and 
		                        rstCarriers.CarrierAbbreviation = coalesce(NullIf(@carrierAbbreviation,''),rstCarriers.CarrierAbbreviation) and 
		                        rstShippingDay.ShippingYear = @year and 
		                        rstShippingDay.ShippingDayOfYear = @dayOfYear
	                        group by 
		                        rstSites.SiteName,
		                        rstOrders.OrderNumber,
		                        rstShipments.ShipmentNumber,
		                        rstShipments.TotalPackages,
		                        rstShipments.ShipmentStatus,
		                        rstCarriers.CarrierAbbreviation,
		                        rstShipments.ActualService,
		                        rstShipments.GrandTotalNegRate,
		                        rstShipments.GrandTotalPubRate,
		                        rstShipments.TotalActualWeight,
		                        rstShipments.MasterTrackingNumber,
		                        rstSiteAccounts.AccountNumber,
		                        rstShippingDay.ShippingDate,
		                        rstCarrierServices.ServiceIndicator,
		                        rstShipments.ShipmentID
	                        ) v 
                        where 
	                         v.RowNum BETWEEN @startPage AND @maxRows
                        ;
                        select 
	                        Count(1) 
                        from 
	                        (
	                        select 
		                        ROW_NUMBER() OVER
                                (ORDER BY 
			                        SiteName,
			                        OrderNumber,
			                        ShipmentNumber
                                ) as RowNum,
		                        rstSites.SiteName,
		                        rstOrders.OrderNumber,
		                        rstShipments.ShipmentNumber,
		                        rstShipments.TotalPackages,
		                        rstShipments.ShipmentStatus,
		                        rstCarriers.CarrierAbbreviation,
		                        rstShipments.ActualService,
		                        rstShipments.GrandTotalNegRate,
		                        rstShipments.GrandTotalPubRate,
		                        rstShipments.TotalActualWeight,
		                        rstShipments.MasterTrackingNumber,
		                        (select Min(TrackingNumber) from rstShipments t1 (nolock) inner join rstPackages t2 (nolock) on t1.ShipmentID = t2.Shipment_ID and t2.VoidNumber is null and t1.ShipmentID = rstShipments.ShipmentID)   as LeadTrackingNumber,
		                        rstSiteAccounts.AccountNumber,
		                        rstShippingDay.ShippingDate as ShippingDay,
		                        case when rstCarrierServices.ServiceIndicator = 'I' then 1 else 0 end as IsInternational,
		                        case when exists(select 1 from rstPackages t1 (nolock) inner join rstPackageHazmat t2 on t1.PackageID = t2.Package_ID and t1.Shipment_ID = ShipmentID) then 1 else 0 end as IsHazmat
	                        from 
		                        rstSites (nolock)
		                        inner join rstOrders (nolock) on rstSites.SiteId = rstOrders.Site_ID  
		                        inner join rstShipments (nolock) on rstOrders.OrderID = rstShipments.Order_ID 
		                        inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID 
		                        inner join rstShippingDay (nolock) on rstShippingDay.ShippingDayID = rstPackages.ShippingDay_ID 	
		                        inner join rstSiteAccounts (nolock) on rstSiteAccounts.SiteAccountID = rstShipments.SiteAccount_ID and rstSites.SiteID = rstSiteAccounts.Site_ID
		                        inner join rstCarrierServices (nolock) on rstCarrierServices.CarrierServiceID = rstShipments.CarrierService_ID 
		                        inner join rstCarriers (nolock) on rstCarriers.CarrierID = rstCarrierServices.Carrier_ID 
	                        where 
		                        rstSites.SiteName = @siteName and 
		                        rstCarriers.CarrierAbbreviation = coalesce(NullIf(@carrierAbbreviation,''),rstCarriers.CarrierAbbreviation) and 
		                        rstShippingDay.ShippingYear = @year and 
		                        rstShippingDay.ShippingDayOfYear = @dayOfYear
	                        group by 
		                        rstSites.SiteName,
		                        rstOrders.OrderNumber,
		                        rstShipments.ShipmentNumber,
		                        rstShipments.TotalPackages,
		                        rstShipments.ShipmentStatus,
		                        rstCarriers.CarrierAbbreviation,
		                        rstShipments.ActualService,
		                        rstShipments.GrandTotalNegRate,
		                        rstShipments.GrandTotalPubRate,
		                        rstShipments.TotalActualWeight,
		                        rstShipments.MasterTrackingNumber,
		                        rstSiteAccounts.AccountNumber,
		                        rstShippingDay.ShippingDate,
		                        rstCarrierServices.ServiceIndicator,
		                        rstShipments.ShipmentID
	                        ) v ";

            // Same direct connection and two-result batch as the close query.
            using (var conn = new SqlConnection(ConnectionStringConverter.ToSqlConnectionString(DataSources.WeltaZo))) {
                conn.Open();
                using (var cmd = new SqlCommand(selectCommandText, conn)) {
                    // A null site or carrier is sent as an empty string, and an empty carrier
                    // means no carrier filter.
                    cmd.Parameters.AddWithValue("@siteName", siteName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation ?? string.Empty);
                    // year and dayOfYear are matched exactly against ShippingYear and
                    // ShippingDayOfYear.
                    cmd.Parameters.AddWithValue("@year", year);
                    cmd.Parameters.AddWithValue("@dayOfYear", dayOfYear);
                    cmd.Parameters.AddWithValue("@startPage", startPage);
                    // Same upper-bound arithmetic: startPage 1 with maxRows 25 gives 25, returning
                    // rows 1 to 25.
                    cmd.Parameters.AddWithValue("@maxRows", startPage + maxRows - 1);
                    // As in the close query, the page rows must be read before moving on to the
                    // count.
                    using (var reader = cmd.ExecuteReader()) {
                        var result = new ShipmentSummaryResult();
                        var summaries = new List<ShipmentSummary>();
                        // Mapping matches the close query column for column; only the sources
                        // differ, with AccountNumber taken from the site account and ShippingDay
                        // from the shipping date.
                        while (reader.Read()) {
                            var summary = new ShipmentSummary();
                            summary.SiteName = reader["SiteName"].ToString();
                            summary.OrderNumber = reader["OrderNumber"].ToString();
                            summary.ShipmentNumber = reader["ShipmentNumber"].ToString();
                            summary.TotalPackages = Convert.ToInt32(reader["TotalPackages"]);
                            // The status column again goes to ShipmentHelpers.ParseEnum with
                            // ShipmentStatus.Closed as the second argument.
                            summary.Status = ShipmentHelpers.ParseEnum<ShipmentStatus>(reader["ShipmentStatus"], ShipmentStatus.Closed);
                            summary.CarrierAbbreviation = reader["CarrierAbbreviation"].ToString();
                            summary.CarrierService = reader["ActualService"].ToString();
                            summary.TotalNegCost = Convert.ToDecimal(reader["GrandTotalNegRate"]);
                            summary.TotalPubCost = Convert.ToDecimal(reader["GrandTotalPubRate"]);
                            summary.TotalWeight = Convert.ToDecimal(reader["TotalActualWeight"]);
                            summary.MasterTrackingNumber = reader["MasterTrackingNumber"].ToString();
                            // Empty when the shipment has no package without a VoidNumber.
                            summary.LeadTrackingNumber = reader["LeadTrackingNumber"].ToString();
                            summary.AccountNumber = reader["AccountNumber"].ToString();
                            summary.ShippingDay = reader["ShippingDay"].ToString();
                            summary.IsInternational = Convert.ToBoolean(reader["IsInternational"]);
                            summary.IsHazardous = Convert.ToBoolean(reader["IsHazmat"]);
                            summaries.Add(summary);
                        }
                        // An empty page still yields a zero-length array.
                        result.ShipmentSummaries = summaries.ToArray();
                        // The count is read only after the page rows, with the same fallback when
                        // the second result set yields no row.
                        if (reader.NextResult() && reader.Read()) {
                            result.TotalRecords = reader.GetInt32(0);
                        }
                        return result;
                    }
                }
            }
        }
        #endregion
    }
}
