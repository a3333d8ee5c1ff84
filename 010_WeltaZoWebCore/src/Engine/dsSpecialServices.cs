/*
 * Reads special-service definitions and their type choices, and writes collect-on-delivery amounts
 * and handling charges into the shipment and package tables. Lookups go through the shared
 * DataServices instance and are copied into DataSets. Collect-on-delivery updates go through
 * DatabaseClient, and the handling-charge methods open their own OLE DB connections. Every write
 * uses ? markers, so each method adds values in the exact order the markers appear.
 * UpdatePackageHandlingCharge either hands off to SetFixedPackageHandlingCharge or computes a
 * percentage, and for the last package it rebuilds the shipment grand totals.
 */
using System;
using System.Linq;
using System.Data.Common;
using System.Data.OleDb;

using WeltaZo.Integration.Database;
using WeltaZo.Plugins.dsBaseClass;
using System.Data;
using WeltaZo.Plugins.Helpers;

namespace WeltaZo.Web.Core.Engine
{
    class dsSpecialServices
    {
        /// <summary>
        /// Both lookup methods share this one DataServices instance.
        /// </summary>
        DataServices dataServices = new DataServices();

        public dsSpecialServices()
        {
        }

        #region SpecialServices Methods
        /// <summary>
        /// Always returns a dataset. Its SpecialServicesTable holds one row copied from the first
        /// result row when the lookup finds anything, and is empty otherwise. Any further result
        /// rows are ignored, and NULL columns become empty strings through ToString.
        /// </summary>
        public SpecialServicesDataSet GetSpecialService(string siteName, string requestedService, string specialServiceName)
        {
            SpecialServicesDataSet SSDS = new SpecialServicesDataSet();
            SpecialServicesDataSet.SpecialServicesTableRow fromSSDR = SSDS.SpecialServicesTable.NewSpecialServicesTableRow();

            DataSet dataSet = dataServices.ListSpecialServiceByName(siteName, requestedService, specialServiceName);

            if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                fromSSDR.SpecialServiceName = dataSet.Tables[0].Rows[0]["SpecialServiceName"].ToString();
                fromSSDR.ShipmentPackageFlag = dataSet.Tables[0].Rows[0]["ShipmentPackageFlag"].ToString();
                fromSSDR.SSAmountRule = dataSet.Tables[0].Rows[0]["SSAmountRule"].ToString();
                fromSSDR.SSAmountDesc = dataSet.Tables[0].Rows[0]["SSAmountDesc"].ToString();
                fromSSDR.SSValue1Rule = dataSet.Tables[0].Rows[0]["SSValue1Rule"].ToString();
                fromSSDR.SSValue1Desc = dataSet.Tables[0].Rows[0]["SSValue1Desc"].ToString();
                fromSSDR.SSValue2Rule = dataSet.Tables[0].Rows[0]["SSValue2Rule"].ToString();
                fromSSDR.SSValue2Desc = dataSet.Tables[0].Rows[0]["SSValue2Desc"].ToString();
                fromSSDR.SSValue3Rule = dataSet.Tables[0].Rows[0]["SSValue3Rule"].ToString();
                fromSSDR.SSValue3Desc = dataSet.Tables[0].Rows[0]["SSValue3Desc"].ToString();
                fromSSDR.RefAddrRule = dataSet.Tables[0].Rows[0]["RefAddrRule"].ToString();
                fromSSDR.RefAddrDesc = dataSet.Tables[0].Rows[0]["RefAddrDesc"].ToString();
                fromSSDR.SSTypeRule = dataSet.Tables[0].Rows[0]["SSTypeRule"].ToString();
                fromSSDR.SSTypeDesc = dataSet.Tables[0].Rows[0]["SSTypeDesc"].ToString();

                fromSSDR.CurrentPackage = 0;

                // NewSpecialServicesTableRow creates a detached row that joins the table only
                // here, so an empty lookup result leaves the table empty.
                SSDS.SpecialServicesTable.AddSpecialServicesTableRow(fromSSDR);

            }

            return SSDS;
        }

        /// <summary>
        /// The returned DataSet always contains the SSTypeData table. That table stays empty when
        /// the lookup returns null or no tables. Each source row is copied as strings into
        /// TypeValue and TypeDescription.
        /// </summary>
        public DataSet GetSpecialServiceTypes(string siteName, string requestedService, string speacialServiceName)
        {
            DataSet returnDS = new DataSet();

            DataTable dt = BuildSSTypeData();

            returnDS.Tables.Add(dt);

            DataSet ds = dataServices.ListSpecialServiceTypes(siteName, requestedService, speacialServiceName);

            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    DataRow drNew = dt.NewRow();
                    drNew["TypeDescription"] = dr["TypeDescription"].ToString();
                    drNew["TypeValue"] = dr["TypeValue"].ToString();
                    // TypeValue is the primary key, so a second source row with the same TypeValue
                    // makes Rows.Add throw a ConstraintException.
                    dt.Rows.Add(drNew);
                }
                // AcceptChanges marks the copied rows Unchanged, so they read as loaded data
                // rather than pending additions.
                dt.AcceptChanges();
            }

            return returnDS;
        }

        private DataTable BuildSSTypeData()
        {
            DataTable dt = new DataTable("SSTypeData");

            // Build Schema
            dt.Columns.Add("TypeValue", Type.GetType("System.String"));
            dt.Columns.Add("TypeDescription", Type.GetType("System.String"));
            // Keying on TypeValue allows one row per type value and enables Rows.Find.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["TypeValue"] };

            return dt;
        }

        /// <summary>
        /// Adds CODAmount to the existing ssAmount of every collect-on-delivery or electronic
        /// collect-on-delivery row on the matching package, skipping packages with status VOID or
        /// CLOSE. Example: ssAmount 25.00 plus CODAmount 10.00 gives 35.00, and a negative amount
        /// subtracts. Returns whatever DatabaseClient.ExecuteNonQuery reports.
        /// </summary>
        public int UpdateCODAmount(String siteName, String orderNumber, String shipmentNumber, String packageNumber, decimal CODAmount)
        {
            string sql = @"update rstPackageSpecialServices set ssAmount = ssAmount + ? from 
						rstSites
						inner join rstOrders on SiteId = Site_Id and SiteName = ?
						inner join rstShipments	on OrderId = Order_ID and OrderNumber = ? and ShipmentNumber = ?
						inner join rstPackages on ShipmentId = Shipment_Id and Status not in ('VOID','CLOSE')
						inner join rstPackageSpecialServices on PackageId = Package_Id 
						inner join rstSpecialServices on SpecialServiceId = SpecialService_Id and SpecialServiceName in ('Collect On Delivery','Electronic Collect On Delivery')
						left join rstSpecialServicesTypes on SpecialServiceTypeID = SpecialServiceType_ID
					where 
						PackageNumber = ?";

            // Values are added in the same order as the ? markers: amount, then site, order,
            // shipment and package.
            var parms = new QueryParameters();
            parms.Add("@CODAmount", CODAmount);
            parms.Add("@siteName", siteName);
            parms.Add("@orderNumber", orderNumber);
            parms.Add("@shipmentNumber", shipmentNumber);
            parms.Add("@packageNumber", packageNumber);

            return DatabaseClient.ExecuteNonQuery(Plugins.Connections.WeltaZo, sql, parms);
        }

        /// <summary>
        /// Uses the same joins and filters as UpdateCODAmount but overwrites ssAmount with
        /// totalAmount, so 25.00 becomes 10.00 for a total of 10.00. The ExecuteNonQuery result is
        /// discarded.
        /// </summary>
        public void UpdateCODAmountSetTotal(String siteName, String orderNumber, String shipmentNumber, String packageNumber, decimal totalAmount)
        {
            string sql = @"
					update rstPackageSpecialServices set  ssamount = ?
					from 
						rstSites
						inner join rstOrders on SiteId = Site_Id and SiteName = ?
						inner join rstShipments	on OrderId = Order_ID and OrderNumber = ? and ShipmentNumber = ?
						inner join rstPackages on ShipmentId = Shipment_Id and Status not in ('VOID','CLOSE')
						inner join rstPackageSpecialServices on PackageId = Package_Id 
						inner join rstSpecialServices on SpecialServiceId = SpecialService_Id and SpecialServiceName in ('Collect On Delivery','Electronic Collect On Delivery')
						left join rstSpecialServicesTypes on SpecialServiceTypeID = SpecialServiceType_ID
					where 
						PackageNumber = ?
					;
					";

            var parms = new QueryParameters();
            parms.Add("@totalAmount", totalAmount);
            parms.Add("@siteName", siteName);
            parms.Add("@orderNumber", orderNumber);
            parms.Add("@shipmentNumber", shipmentNumber);
            parms.Add("@packageNumber", packageNumber);

            DatabaseClient.ExecuteNonQuery(Plugins.Connections.WeltaZo, sql, parms);
        }
        #endregion

        /// <summary>
        /// Recomputes a shipment's handling charge as rate percent, writes it, adjusts both grand
        /// totals and returns the new charge from the OUTPUT clause. None returns 0 without
        /// touching the database. Published and Negotiated take the percentage of the freight
        /// total; the fixed options take it of the grand total less the previous charge. A rate
        /// that Convert.ToDecimal cannot parse throws FormatException.
        /// </summary>
        public decimal UpdateShipmentHandlingCharge(
            String siteName, String orderNumber, String shipmentNumber,
            HandlingChargeTypeOption option, String rate)
        {
            if (option == HandlingChargeTypeOption.None)
                return 0;

            // These column names are spliced into the SQL text in place of the @ tokens. Only
            // Published selects TotalShipPubRate and only Fixed_Published selects
            // GrandTotalPubRate; every other option uses the negotiated column.
            var shippingRate = (option == HandlingChargeTypeOption.Published ? "TotalShipPubRate" : "TotalShipNegRate");
            var grandTotalRate = (option == HandlingChargeTypeOption.Fixed_Published ? "GrandTotalPubRate" : "GrandTotalNegRate");
            // useFreight is bound as 1 or 0 into each "case when 1 = ?" and selects the
            // freight-based branch.
            var useFreight = (option == HandlingChargeTypeOption.Published || option == HandlingChargeTypeOption.Negotiated);

            // SQL Server evaluates every SET expression against the row as it was before the
            // update, so subtracting the old ShipmentHandlingCharge (IsNull as 0) backs out the
            // prior charge before the new one is added. Example, Published at rate 10:
            // TotalShipPubRate 50.00 gives a charge of 5.00, and a GrandTotalPubRate of 120.00
            // that held an old charge of 4.00 becomes 116.00 + 5.00 = 121.00.
            var sql = @"
                            update rstShipments set 
	                            GrandTotalPubRate = (GrandTotalPubRate - IsNull(ShipmentHandlingCharge,0)) + case when 1 = ? then round((@TotalShipPubRate / 100) * ?,2) else round(((@GrandTotalPubRate - IsNull(ShipmentHandlingCharge,0)) / 100) * ?,2) end, 
	                            GrandTotalNegRate = (GrandTotalNegRate - IsNull(ShipmentHandlingCharge,0)) + case when 1 = ? then round((@TotalShipPubRate / 100) * ?,2) else round(((@GrandTotalPubRate - IsNull(ShipmentHandlingCharge,0)) / 100) * ?,2) end,
                                ShipmentHandlingCharge = case when 1 = ? then round((@TotalShipPubRate / 100) * ?,2) else round((@GrandTotalPubRate / 100) * ?,2) end                                 
                                output inserted.ShipmentHandlingCharge
                            from  
	                            rstSites
	                            inner join rstOrders on SiteId = Site_ID and SiteName = ?
	                            inner join rstShipments on OrderID = Order_ID and OrderNumber = ? and ShipmentNumber = ?
                            ;
                             ";

            // The @ tokens are replaced as text with column names, because parameters cannot stand
            // for column identifiers.
            sql = sql.Replace("@TotalShipPubRate", shippingRate).Replace("@GrandTotalPubRate", grandTotalRate);

            using (var connection = new OleDbConnection(Plugins.Connections.WeltaZo))
            {
                connection.Open();

                using (var command = new OleDbCommand(sql, connection))
                {
                    // Twelve values fill twelve markers in text order. Each of the three SET
                    // expressions takes the freight flag, the freight percentage and the
                    // grand-total percentage, followed by site, order and shipment.
                    command.Parameters.AddWithValue("@UseFrieghtA", Convert.ToInt32(useFreight));
                    command.Parameters.AddWithValue("@RateA", Convert.ToDecimal(rate));
                    command.Parameters.AddWithValue("@RateGTA", Convert.ToDecimal(rate));

                    command.Parameters.AddWithValue("@UseFrieghtB", Convert.ToInt32(useFreight));
                    command.Parameters.AddWithValue("@RateB", Convert.ToDecimal(rate));
                    command.Parameters.AddWithValue("@RateGTB", Convert.ToDecimal(rate));

                    command.Parameters.AddWithValue("@UseFrieghtC", Convert.ToInt32(useFreight));
                    command.Parameters.AddWithValue("@RateC", Convert.ToDecimal(rate));
                    command.Parameters.AddWithValue("@RateGTC", Convert.ToDecimal(rate));

                    command.Parameters.AddWithValue("@SiteName", siteName);
                    command.Parameters.AddWithValue("@OrderNumber", orderNumber);
                    command.Parameters.AddWithValue("@ShipmentNumber", shipmentNumber);

                    // If no shipment matches, ExecuteScalar returns null and the unboxing cast
                    // throws.
                    return (decimal)command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Sets one package's handling charge and returns it. With None, rate is a fixed amount (0
        /// if it does not parse), written by SetFixedPackageHandlingCharge. Otherwise rate is a
        /// percentage of the package's published or negotiated columns, and when isLastPkg is true
        /// the shipment grand totals are rebuilt afterwards.
        /// </summary>
        public decimal UpdatePackageHandlingCharge(
            String siteName, String orderNumber, String shipmentNumber, int packageNumber,
            HandlingChargeTypeOption option, String rate, bool isLastPkg, bool isOneOfOne)
        {
            if (option == HandlingChargeTypeOption.None)
            {
                decimal decRate;
                if (!decimal.TryParse(rate,out decRate)) { decRate = 0; }
                SetFixedPackageHandlingCharge(siteName, orderNumber, shipmentNumber, packageNumber, decRate, (isOneOfOne || isLastPkg));
                return decRate;
            }

            var shippingRate = @"ShipPubRate";
            var pkgSSRate = @"PkgSSPubRate";
            var shpmtSSRate = @"SpmtSSPubRate";
            // Both negotiated options switch all three spliced column names to their negotiated
            // forms.
            if (option == HandlingChargeTypeOption.Negotiated || option == HandlingChargeTypeOption.Fixed_Negotiated)
            {
                shippingRate = @"ShipNegRate";
                pkgSSRate = @"PkgSSNegRate";
                shpmtSSRate = @"SpmtSSNegRate";
            }

            var useFreight = (option == HandlingChargeTypeOption.Published || option == HandlingChargeTypeOption.Negotiated);
            
            // Used for Published and Negotiated. Both branches compute the same expression, so the
            // charge is rate percent of the shipping rate whatever isLastPkg is. Example:
            // ShipPubRate 40.00 at rate 5 gives 2.00.
            var sql = @"
                            update rstPackages set 
	                            PackageHandlingCharge = case when 0 = ? 
		                            then round(@ShipPubRate * ? / 100,2)
		                            else round(@ShipPubRate * ? / 100,2)
	                            end
                                output inserted.PackageHandlingCharge
                            from  
	                            rstSites
	                            inner join rstOrders on SiteId = Site_ID and SiteName = ?
	                            inner join rstShipments on OrderID = Order_ID and OrderNumber = ? and ShipmentNumber = ?
	                            inner join rstPackages on ShipmentId = Shipment_Id and PackageNumber = ?
                            ;
                            ";

            // Used for the fixed options, with "case when 0 = ?" receiving isLastPkg. A non-last
            // package takes rate percent of its shipping rate plus its package special services.
            // The last package also adds shipment special services. Example at rate 10:
            // ShipNegRate 40, PkgSSNegRate 5 and SpmtSSNegRate 15 give 4.50 for a non-last package
            // and 6.00 for the last.
            var sqlLast = @"
                            update rstPackages set 
	                            PackageHandlingCharge = case when 0 = ? 
		                            then round((@ShipPubRate + IsNull(@PkgSSPubRate,0)) * ? / 100,2)
		                            else round((@ShipPubRate + IsNull(@PkgSSPubRate,0) + IsNull(@SpmtSSPubRate,0)) * ? / 100,2)
	                            end
                            output inserted.PackageHandlingCharge
                            from  
	                            rstSites
	                            inner join rstOrders on SiteId = Site_ID and SiteName = ?
	                            inner join rstShipments on OrderID = Order_ID and OrderNumber = ? and ShipmentNumber = ?
	                            inner join rstPackages on ShipmentId = Shipment_Id and PackageNumber = ?
                            ;
                            ";

            // Rebuilds each grand total as handling charge plus shipment special services plus
            // total shipping and package special-service rates plus the sum of
            // PackageHandlingCharge over packages with a null VoidNumber. GROUP BY gives one row
            // per subquery, and a shipment with no such packages yields no row, so the total
            // becomes NULL.
            var sqlShpmt = @"
                                update rstShipments set 
                                GrandTotalPubRate = (select s.ShipmentHandlingCharge + s.SpmtSSPubRate + s.TotalShipPubRate + s.TotalPkgSSPubRate + SUM(p.PackageHandlingCharge)
			                            from  
				                            rstSites
				                            inner join rstOrders o on rstSites.SiteId = o.Site_ID and SiteName = ?
				                            inner join rstShipments s on o.OrderID = s.Order_ID and o.OrderNumber = ? and s.ShipmentNumber = ?
				                            inner join rstPackages p on s.ShipmentId = p.Shipment_Id and p.VoidNumber is null 
			                            group by 
				                            s.GrandTotalPubRate, 
				                            s.ShipmentHandlingCharge,
				                            s.SpmtSSPubRate,
				                            s.TotalShipPubRate,
				                            s.TotalPkgSSPubRate
			                            ),
	                            GrandTotalNegRate = (select s.ShipmentHandlingCharge + s.SpmtSSNegRate + s.TotalShipNegRate + s.TotalPkgSSNegRate + SUM(p.PackageHandlingCharge)
			                            from  
				                            rstSites
				                            inner join rstOrders o on rstSites.SiteId = o.Site_ID and SiteName = ?
				                            inner join rstShipments s on o.OrderID = s.Order_ID and o.OrderNumber = ? and s.ShipmentNumber = ?
				                            inner join rstPackages p on s.ShipmentId = p.Shipment_Id and p.VoidNumber is null 
			                            group by 
				                            s.GrandTotalPubRate, 
				                            s.ShipmentHandlingCharge,
				                            s.SpmtSSNegRate,
				                            s.TotalShipNegRate,
				                            s.TotalPkgSSNegRate
			                            )  
                            from  
                                rstSites
                                inner join rstOrders o on rstSites.SiteId = o.Site_ID and SiteName = ?
                                inner join rstShipments s on o.OrderID = s.Order_ID and o.OrderNumber = ? and s.ShipmentNumber = ? 
                            ";
            decimal hCharge = 0;
            using (var connection = new OleDbConnection(Plugins.Connections.WeltaZo))
            {
                connection.Open();

                using (var command = new OleDbCommand(((useFreight) ? sql : sqlLast).Replace("@ShipPubRate", shippingRate).Replace("@PkgSSPubRate", pkgSSRate).Replace("@SpmtSSPubRate", shpmtSSRate), connection))
                {
                    // Seven values in marker order: the last-package flag, the two percentages,
                    // then site, order, shipment and package number.
                    command.Parameters.AddWithValue("@LastPkg", isLastPkg);

                    command.Parameters.AddWithValue("@RatePkg", Convert.ToDecimal(rate));
                    command.Parameters.AddWithValue("@RateLastPkg", Convert.ToDecimal(rate));

                    command.Parameters.AddWithValue("@PkgSiteName", siteName);
                    command.Parameters.AddWithValue("@PkgOrderNumber", orderNumber);
                    command.Parameters.AddWithValue("@PkgShipmentNumber", shipmentNumber);
                    command.Parameters.AddWithValue("@PkgPackageNumber", packageNumber);

                    // A package that matches nothing makes ExecuteScalar return null, so this cast
                    // throws before any shipment total changes.
                    hCharge = (decimal)command.ExecuteScalar();
                }

                // This runs after the package update, so the new charge is already in the SUM.
                // Site, order and shipment are added three times: for the published subquery, the
                // negotiated subquery and the outer join.
                if (isLastPkg)
                {
                    using (var command = new OleDbCommand(sqlShpmt, connection))
                    {
                        command.Parameters.AddWithValue("@ShpmtPubSiteName", siteName);
                        command.Parameters.AddWithValue("@ShpmtPubOrderNumber", orderNumber);
                        command.Parameters.AddWithValue("@ShpmtPubShipmentNumber", shipmentNumber);

                        command.Parameters.AddWithValue("@ShpmtNegSiteName", siteName);
                        command.Parameters.AddWithValue("@ShpmtNegOrderNumber", orderNumber);
                        command.Parameters.AddWithValue("@ShpmtNegShipmentNumber", shipmentNumber);

                        command.Parameters.AddWithValue("@ShpmtSiteName", siteName);
                        command.Parameters.AddWithValue("@ShpmtOrderNumber", orderNumber);
                        command.Parameters.AddWithValue("@ShpmtShipmentNumber", shipmentNumber);

                        command.ExecuteNonQuery();
                    }
                }

                return hCharge;
            }
        }

        /// <summary>
        /// Writes amount as the package's handling charge. A second statement in the same batch
        /// then adds that stored charge to both shipment grand totals only when isOneOfOne is true.
        /// The caller passes isOneOfOne || isLastPkg into this flag.
        /// </summary>
        private void SetFixedPackageHandlingCharge(
            String siteName, String orderNumber, String shipmentNumber, int packageNumber,
            decimal amount, bool isOneOfOne)
        {
            var sql = @"
                            update rstPackages set 
                                PackageHandlingCharge = ?
                            from                                
                                rstSites
	                            inner join rstOrders on SiteId = Site_ID and SiteName = ?
	                            inner join rstShipments on OrderID = Order_ID and OrderNumber = ? and ShipmentNumber = ?
	                            inner join rstPackages on ShipmentId = Shipment_Id and PackageNumber = ?
                            ;
                            update rstShipments set 
                                GrandTotalPubRate = case when 1 = ? then GrandTotalPubRate + PackageHandlingCharge else GrandTotalPubRate end, 
	                            GrandTotalNegRate = case when 1 = ? then GrandTotalNegRate + PackageHandlingCharge else GrandTotalNegRate end
                            from  
	                            rstSites
	                            inner join rstOrders on SiteId = Site_ID and SiteName = ?
	                            inner join rstShipments on OrderID = Order_ID and OrderNumber = ? and ShipmentNumber = ?
	                            inner join rstPackages on ShipmentId = Shipment_Id and PackageNumber = ?
                            ";

            using (var connection = new OleDbConnection(Plugins.Connections.WeltaZo))
            {
                connection.Open();

                using (var command = new OleDbCommand(sql, connection))
                {
                    // Eleven positional values: amount and the four package keys for the first
                    // statement, then the flag twice (once per grand total) and the four keys
                    // again.
                    command.Parameters.AddWithValue("@Amount", amount);

                    command.Parameters.AddWithValue("@PkgSiteName", siteName);
                    command.Parameters.AddWithValue("@PkgOrderNumber", orderNumber);
                    command.Parameters.AddWithValue("@PkgShipmentNumber", shipmentNumber);
                    command.Parameters.AddWithValue("@PkgPackageNumber", packageNumber);

                    command.Parameters.AddWithValue("@ShpPubLastPkg", isOneOfOne);
                    command.Parameters.AddWithValue("@ShpNegIsLastPkg", isOneOfOne);
                    command.Parameters.AddWithValue("@ShpSiteName", siteName);
                    command.Parameters.AddWithValue("@ShpOrderNumber", orderNumber);
                    command.Parameters.AddWithValue("@ShpShipmentNumber", shipmentNumber);
                    command.Parameters.AddWithValue("@ShpPackageNumber", packageNumber);

                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
