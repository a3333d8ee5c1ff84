/*
 * Stores, updates and removes package rows and their child hazmat, commodity, special-service and
 * rstSwog rows, using inline SQL or pelreto_ stored procedures. Most lookups find a package by its
 * natural key, walking rstSites, rstOrders, rstShipments and rstPackages on site name, order
 * number, shipment number and package number. The child inserts and SaveShipResults take an
 * internal package id instead, the kind AddPackage gets back from pelreto_AddPackage and stores on
 * Package.InternalIdentifier. DeletePackageSpecialService and SaveShipResults group their
 * statements in one DataWriter transaction, while DeleteOrderPackage sends its log insert and
 * deletes as a single batch. The inline-SQL deletes and updates change nothing and raise no error
 * when the key matches no row.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;

using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;

using MessageKeys = WeltaZo.Integration.Resources.MessageKeys;
using App.Shipping.Support;
using Bx;
using WeltaZo.Data;

namespace WeltaZo.Integration.Data
{
    /// <summary>
    /// Static data access for packages and the rows hung off them: hazmat lines, commodities,
    /// package special services and rstSwog split-order links. Each call opens its own DatabaseClient
    /// on the WeltaZo source, so separate calls share no transaction.
    /// </summary>
    internal sealed class PackageDataProvider
    {
        /// <summary>
        /// Private so no instance is ever made; every member is static and the only state is what
        /// sits in the database.
        /// </summary>
        private PackageDataProvider()
        {
        }

        #region Methods

        #region Swog

        /// <summary>
        /// Upserts one rstSwog row keyed on six columns: site, the package identifier's order
        /// number (stored as MasterOrderNumber), shipment number, package number, and the swog's
        /// own order number and product code. The exists check takes an update lock on the row it
        /// finds before the batch decides between update and insert. On update only the four
        /// SwogRef columns change; CreatedDateTime is set from the server clock on insert only, so
        /// re-saving a row keeps its creation time.
        /// </summary>
        public static void SaveSwogOrder(PackageIdentifier identifier, SwogOrder swog)
        {
            // NullIf stores an empty ref as NULL, so an empty or null SwogRef is stored as NULL,
            // and on update an empty one clears the stored value instead of keeping it. Example:
            // refs 'A', '', null, 'B' are stored as A, NULL, NULL, B.
            var cmd = @"if exists(select 1 from rstSwog with (updlock) where SiteName = @siteName and MasterOrderNumber = @primaryOrderNumber and ShipmentNumber = @shipmentNumber and PackageNumber = @packageNumber and OrderNumber = @orderNumber and ProductCode = @productCode)
begin 
	update rstSwog set 
		SwogRef1 = Nullif(@swogRef1, ''),
		SwogRef2 = NullIf(@swogRef2, ''),
		SwogRef3 = NullIf(@swogRef3, ''),
		SwogRef4 = NullIf(@swogRef4, '')
	where 
		SiteName = @siteName and MasterOrderNumber = @primaryOrderNumber and ShipmentNumber = @shipmentNumber and PackageNumber = @packageNumber and OrderNumber = @orderNumber and ProductCode = @productCode
end else begin 
	insert into rstSwog(SiteName,MasterOrderNumber,OrderNumber,ShipmentNumber,ProductCode,PackageNumber,CreatedDateTime,SwogRef1,SwogRef2,SwogRef3,SwogRef4)
	values(@siteName,@primaryOrderNumber,@orderNumber,@shipmentNumber,@productCode,@packageNumber,GETDATE(),NullIf(@swogRef1, ''),NullIf(@swogRef2, ''),NullIf(@swogRef3, ''),NullIf(@swogRef4, ''))   
end 
                    ";

            var parms = new StatementParameters();
            parms.Add("@siteName", identifier.SiteName);
            // The package identifier's OrderNumber fills @primaryOrderNumber, which lands in
            // MasterOrderNumber, while the split order's number comes from swog.OrderNumber;
            // swapping the two would key the row under the wrong order and the exists check would
            // then miss an existing row.
            parms.Add("@primaryOrderNumber", identifier.OrderNumber);
            parms.Add("@shipmentNumber", identifier.ShipmentNumber);
            parms.Add("@packageNumber", identifier.PackageNumber);
            parms.Add("@orderNumber", swog.OrderNumber);
            parms.Add("@productCode", swog.ProductCode);
            parms.Add("@swogRef1", swog.SwogRef1);
            parms.Add("@swogRef2", swog.SwogRef2);
            parms.Add("@swogRef3", swog.SwogRef3);
            parms.Add("@swogRef4", swog.SwogRef4);

            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                db.ExecuteNonQuery(cmd, parms);
            }
        }

        /// <summary>
        /// Removes rstSwog rows that match the site, the swog's order number, its product code and
        /// the package number. MasterOrderNumber and ShipmentNumber are not part of the filter, so
        /// every row with that combination goes, whatever master order or shipment it sits under. A
        /// key with no match deletes nothing.
        /// </summary>
        public static void DeleteSwogOrder(PackageIdentifier identifier, SwogOrder swog)
        {
            var cmd = @"
                    delete 
                    from 
                        rstSwog 
                    where 
                        SiteName = @siteName and 
                        OrderNumber = @orderNumber and
                        ProductCode = @productCode and 
                        PackageNumber = @packageNumber
                    ";

            var parms = new StatementParameters();
            parms.Add("@siteName", identifier.SiteName);
            parms.Add("@orderNumber", swog.OrderNumber);
            parms.Add("@productCode", swog.ProductCode);
            parms.Add("@packageNumber", identifier.PackageNumber);

            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                db.ExecuteNonQuery(cmd, parms);
            }
        }

        #endregion

        #region DeletePackageHazmat

        /// <summary>
        /// Deletes every hazmat row on the package whose ProperShippingName equals the given name.
        /// AddPackageHazmat matches rows on proper shipping name plus technical name, so several
        /// rows sharing a proper shipping name but differing in technical name are all removed by
        /// one call here.
        /// </summary>
        public static void DeletePackageHazmat(PackageIdentifier identifier, string properShippingName)
        {
            // The delete targets rstPackageHazmat through the joined from clause, so only hazmat
            // rows reachable from the named site, order, shipment and package can be removed; rows
            // on other packages with the same name are untouched.
            var cmd = @"
                    delete 
	                    rstPackageHazmat 
                    from 
	                    rstSites (nolock)
	                    inner join rstOrders (nolock) on rstSites.SiteId = rstOrders.Site_Id 
	                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_ID 
                        inner join rstPackages (nolock) on rstShipments.ShipmentId = rstPackages.Shipment_Id
                        inner join rstPackageHazmat (nolock) on rstPackages.PackageId = rstPackageHazmat.Package_ID
                    where 
	                    rstSites.SiteName = @siteName and 
	                    rstOrders.OrderNumber = @orderNumber and 
                        rstShipments.ShipmentNumber = @shipmentNumber and 
                        rstPackages.PackageNumber = @packageNumber and 
                        rstPackageHazmat.ProperShippingName = @properShippingName
                    ";

            var parms = new StatementParameters();
            parms.Add("@siteName", identifier.SiteName);
            parms.Add("@orderNumber", identifier.OrderNumber);
            parms.Add("@shipmentNumber", identifier.ShipmentNumber);
            parms.Add("@packageNumber", identifier.PackageNumber);
            parms.Add("@properShippingName", properShippingName);

            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                db.ExecuteNonQuery(cmd, parms);
            }
        }

        #endregion

        #region DeletePackageCommodity

        /// <summary>
        /// Deletes every commodity line on the package with the given PartNumber, found through the
        /// same site, order, shipment and package join as the hazmat delete. Several lines for one
        /// part are all removed together, and a part number with no line on the package deletes
        /// nothing.
        /// </summary>
        public static void DeletePackageCommodity(PackageIdentifier identifier, string partNumber)
        {
            var cmd = @"
                    delete 
	                    rstPackageCommodities 
                    from 
	                    rstSites (nolock)
	                    inner join rstOrders (nolock) on rstSites.SiteId = rstOrders.Site_Id 
	                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_ID 
                        inner join rstPackages (nolock) on rstShipments.ShipmentId = rstPackages.Shipment_Id
                        inner join rstPackageCommodities (nolock) on rstPackages.PackageId = rstPackageCommodities.Package_ID
                    where 
	                    rstSites.SiteName = @siteName and 
	                    rstOrders.OrderNumber = @orderNumber and 
                        rstShipments.ShipmentNumber = @shipmentNumber and 
                        rstPackages.PackageNumber = @packageNumber and 
                        rstPackageCommodities.PartNumber = @partNumber
                    ";

            var parms = new StatementParameters();
            parms.Add("@siteName", identifier.SiteName);
            parms.Add("@orderNumber", identifier.OrderNumber);
            parms.Add("@shipmentNumber", identifier.ShipmentNumber);
            parms.Add("@packageNumber", identifier.PackageNumber);
            parms.Add("@partNumber", partNumber);

            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                db.ExecuteNonQuery(cmd, parms);
            }
        }

        #endregion

        #region DeletePackageSpecialService

        /// <summary>
        /// Removes one package special service and takes its charges back out of the package and
        /// shipment totals. A read on its own connection first collects the ids and the stored
        /// SSPubCharge and SSNegCharge; the writes then run on a DataWriter inside one transaction.
        /// Only the first matching row is used, so if a package carried the same service name
        /// twice, one call removes one of them.
        /// </summary>
        public static void DeletePackageSpecialService(PackageIdentifier identifier, string specialServiceName)
        {
            // Nullable ids let the code tell a missing row apart from a real id; the charges start
            // at 0 so a NULL stored charge subtracts nothing later.
            int? packageId = null, shipmentId = null, packageSpecialServiceId = null;
            decimal pubCharge = 0, negCharge = 0;

            // The join runs from the site down to the special service by name, so one row carries
            // the package's ShipmentId and PackageId, the link row's id and its stored charges,
            // which is everything the delete and the total adjustments need.
            var cmd = @"select 
                            ShipmentId,
                            PackageId, 
                            PackageSpecialServiceId,
                            rstPackageSpecialServices.SSPubCharge,
                            rstPackageSpecialServices.SSNegCharge
                        from 
                            rstSites (nolock)
                            inner join  rstOrders (nolock) on rstSites.SiteId = rstOrders.Site_Id
                            inner join rstShipments (nolock) on rstOrders.OrderId= rstShipments.Order_Id 
                            inner join rstPackages (nolock) on rstShipments.ShipmentId= rstPackages.Shipment_ID
                            inner join rstPackageSpecialServices (nolock) on rstPackages.PackageID = rstPackageSpecialServices.Package_ID
                            inner join rstSpecialServices (nolock) on  rstPackageSpecialServices.SpecialService_ID = rstSpecialServices.SpecialServiceID
                        where 
                            rstSites.SiteName = @SelectSiteName and 
                            rstOrders.OrderNumber = @SelectOrderNumber and 
                            rstShipments.ShipmentNumber = @SelectShipmentNumber and 
                            rstPackages.PackageNumber = @SelectPackageNumber and 
                            rstSpecialServices.SpecialServiceName = @SelectSpecialServiceName
                        ;";

            var parms = new StatementParameters();
            parms.Add("@SelectSiteName", identifier.SiteName);
            parms.Add("@SelectOrderNumber", identifier.OrderNumber);
            parms.Add("@SelectShipmentNumber", identifier.ShipmentNumber);
            parms.Add("@SelectPackageNumber", identifier.PackageNumber);
            parms.Add("@SelectSpecialServiceName", specialServiceName);

            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                using (var reader = db.ExecuteReader(cmd, parms))
                {
                    // Only the first row is read. A NULL charge column becomes 0, so it neither
                    // triggers the total adjustment nor changes the amounts subtracted.
                    if (reader.Read())
                    {
                        packageId = (int)reader["PackageID"];
                        shipmentId = (int)reader["ShipmentID"];
                        packageSpecialServiceId = (int)reader["PackageSpecialServiceId"];
                        pubCharge = reader["SSPubCharge"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["SSPubCharge"]);
                        negCharge = reader["SSNegCharge"] == DBNull.Value ? 0 : Convert.ToDecimal(reader["SSNegCharge"]);
                    }
                }
            }

            // No matching service means nothing to delete: return before a DataWriter is opened,
            // so the call is a no-op.
            if (!packageSpecialServiceId.HasValue)
                return;

            using (var db = new DataWriter(DataSources.WeltaZo))
            {
                // The delete and both total updates run inside this one transaction so they reach
                // the database together at the Commit below.
                db.BeginTransaction();

                var deleteParams = new StatementParameters();
                deleteParams.Add("@pkgssid", packageSpecialServiceId);
                db.ExecuteNonQuery("delete rstPackageSpecialServices where PackageSpecialServiceID = @pkgssid;", deleteParams);

                // Totals are adjusted only when at least one charge is positive. Example: stored
                // charges pub 5.00 and neg 3.50, package PkgSSPubRate 12.00 and PkgSSNegRate 8.00;
                // the package ends at 7.00 and 4.50. With both charges 0 the link row is deleted
                // and no totals are touched.
                if (pubCharge > 0 || negCharge > 0)
                {
                    var packageCommand = @"update rstPackages set 
	                                        PkgSSPubRate = PkgSSPubRate - @pub,
	                                        PkgSSNegRate = PkgSSNegRate - @neg
                                        where 
                                            rstPackages.PackageID = @pkgid;";

                    var packageParams = new StatementParameters();
                    packageParams.Add("@pub", pubCharge);
                    packageParams.Add("@neg", negCharge);
                    packageParams.Add("@pkgid", packageId.Value);
                    db.ExecuteNonQuery(packageCommand, packageParams);

                    // The shipment's TotalPkgSS and GrandTotal figures drop by the same pub and
                    // neg amounts as the package; in the example above each pub figure falls by
                    // 5.00 and each neg figure by 3.50, keeping the shipment in step with the
                    // package row changed just before.
                    var shipmentCommand = @"update rstShipments set 
	                                        TotalPkgSSPubRate = TotalPkgSSPubRate - @pub,
	                                        TotalPkgSSNegRate = TotalPkgSSNegRate - @neg,
	                                        GrandTotalPubRate = GrandTotalPubRate - @pub,
	                                        GrandTotalNegRate = GrandTotalNegRate - @neg
                                        where 
                                            rstShipments.ShipmentID = @shpmtid;";

                    var shipmentParams = new StatementParameters();
                    shipmentParams.Add("@pub", pubCharge);
                    shipmentParams.Add("@neg", negCharge);
                    shipmentParams.Add("@shpmtid", shipmentId.Value);
                    db.ExecuteNonQuery(shipmentCommand, shipmentParams);
                }

                db.Commit();
            }
        }

        #endregion

        #region DeleteOrderPackage

        /// <summary>
        /// Throws the Required parameter exception for a null identifier or an empty SiteName,
        /// OrderNumber or ShipmentNumber, checked in that order so the first missing part is the
        /// one named. PackageNumber is not checked.
        /// </summary>
        private static void ValidatePackageIdentifier(PackageIdentifier identifier)
        {
            if (identifier == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PackageIdentifier");

            if (string.IsNullOrEmpty(identifier.SiteName))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PackageIdentifier.SiteName");

            if (string.IsNullOrEmpty(identifier.OrderNumber))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PackageIdentifier.OrderNumber");

            if (string.IsNullOrEmpty(identifier.ShipmentNumber))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PackageIdentifier.ShipmentNumber");

        }

        /// <summary>
        /// Checks whether the package exists.
        /// </summary>
        public static bool PackageExists(PackageIdentifier identifier)
        {
            // The if exists wrapper makes the batch return exactly one row with one column PE: 1
            // when at least one package row matches the key and 0 when none does, however many
            // rows match.
            var cmd = "if exists(select PackageId " +
                    "from " +
                        "rstSites (nolock)" +
                        "inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID " +
                        "inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id " +
                        "inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID" +
                    " where " +
                        "rstSites.SiteName = @siteName and " +
                        "rstOrders.OrderNumber = @orderNumber and " +
                        "rstShipments.ShipmentNumber = @shipmentNumber and " +
                        "rstPackages.PackageNumber = @packageNumber) begin select 1 PE end else begin select 0 PE end" +
                    $"{Environment.NewLine}";
            
            // The same four key values feed the lookup; there is no argument check, so a null
            // identifier throws NullReferenceException here.
            var parms = new StatementParameters();
            parms.Add("@siteName", identifier.SiteName);
            parms.Add("@orderNumber", identifier.OrderNumber);
            parms.Add("@shipmentNumber", identifier.ShipmentNumber);
            parms.Add("@packageNumber", identifier.PackageNumber);

            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                var scalarResult = db.ExecuteScalar(cmd, parms);

                // Guards against a NULL scalar; with the if/else batch above the value is 1 or 0,
                // and only 1 maps to true.
                if (DatabaseClient.IsNull(scalarResult))
                    return false;

                return (int)scalarResult > 0;
            }
        }
        
        /// <summary>
        /// Writes an audit row and then removes a package and all its children in one batch. It
        /// returns early when PackageExists finds no row; that check runs on its own connection
        /// before the batch is sent. The statements run in this order: insert into
        /// rstPackageDeleteLog, delete hazmat, special services, commodities and rstSwog rows, then
        /// the rstPackages row, so rows that reference the package through Package_ID are gone
        /// before it.
        /// </summary>
        public static void DeleteOrderPackage(PackageIdentifier identifier)
        {
            if (!PackageExists(identifier))
                return;

            string cmdTemplate = string.Empty;
            StatementParameters parms = new StatementParameters();
            
            // The log insert copies package and shipment fields plus the server time, but only for
            // a package with no VoidNumber and a TrackingNumber, so a package never tracked or
            // already voided leaves no log row. The final rstPackages delete also requires
            // VoidNumber to be null: for a voided package the children and rstSwog rows go but the
            // package row stays. The rstSwog delete matches MasterOrderNumber and PackageNumber
            // with no shipment filter.
            cmdTemplate = $"" +
                    $" insert into rstPackageDeleteLog " +
                    $"(" +
                    $" SiteName,{Environment.NewLine}" +
                    $" OrderNumber,{Environment.NewLine}" +
                    $" ShipmentNumber,{Environment.NewLine}" +
                    $" PackageNumber,{Environment.NewLine}" +
                    $" TrackingNumber,{Environment.NewLine}" +
                    $" ReturnTrackingNumber,{Environment.NewLine}" +
                    $" MasterTrackingNumber,{Environment.NewLine}" +
                    $" ActualWeight,{Environment.NewLine}" +
                    $" [Length],{Environment.NewLine}" +
                    $" Width,{Environment.NewLine}" +
                    $" Height,{Environment.NewLine}" +
                    $" ReferenceP1,{Environment.NewLine}" +
                    $" ReferenceP2,{Environment.NewLine}" +
                    $" ReservedField1,{Environment.NewLine}" +
                    $" ReservedField2,{Environment.NewLine}" +
                    $" ReservedFieldS1,{Environment.NewLine}" +
                    $" ReferenceS1,{Environment.NewLine}" +
                    $" ReferenceS2,{Environment.NewLine}" +
                    $" ReferenceS3,{Environment.NewLine}" +
                    $" ReferenceS4,{Environment.NewLine}" +
                    $" DeleteDateTime{Environment.NewLine}" +
                    $")" +
                    $"select {Environment.NewLine}" +
                    $" rstSites.SiteName,{Environment.NewLine}" +
                    $" rstOrders.OrderNumber,{Environment.NewLine}" +
                    $" rstShipments.ShipmentNumber,{Environment.NewLine}" +
                    $" rstPackages.PackageNumber,{Environment.NewLine}" +
                    $" rstPackages.TrackingNumber,{Environment.NewLine}" +
                    $" rstPackages.ReturnTrackingNumber,{Environment.NewLine}" +
                    $" rstShipments.MasterTrackingNumber,{Environment.NewLine}" +
                    $" rstPackages.ActualWeight,{Environment.NewLine}" +
                    $" rstPackages.[Length],{Environment.NewLine}" +
                    $" rstPackages.Width,{Environment.NewLine}" +
                    $" rstPackages.Height,{Environment.NewLine}" +
                    $" rstPackages.ReferenceP1,{Environment.NewLine}" +
                    $" rstPackages.ReferenceP2,{Environment.NewLine}" +
                    $" rstPackages.ReservedField1,{Environment.NewLine}" +
                    $" rstPackages.ReservedField2,{Environment.NewLine}" +
                    $" rstShipments.ReservedFieldS1,{Environment.NewLine}" +
                    $" rstShipments.ReferenceS1,{Environment.NewLine}" +
                    $" rstShipments.ReferenceS2,{Environment.NewLine}" +
                    $" rstShipments.ReferenceS3,{Environment.NewLine}" +
                    $" rstShipments.ReferenceS4,{Environment.NewLine}" +
                    $" getdate(){Environment.NewLine}" +
                    $"from " +
                    $" rstSites (nolock)" +
                    $" inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID " +
                    $" inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id " +
                    $" inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID" +
                    $" where " +
                    $" rstSites.SiteName = @LogSiteName and " +
                    $" rstOrders.OrderNumber = @LogOrderNumber and " +
                    $" rstShipments.ShipmentNumber = @LogShipmentNumber and " +
                    $" rstPackages.PackageNumber = @LogPackageNumber and " +
                    $" rstPackages.VoidNumber is null and " +
                    $" rstPackages.TrackingNumber is not null" +
                    $"{Environment.NewLine};{Environment.NewLine}" +

                    $"delete rstPackageHazmat" +
                    $"{Environment.NewLine}from " +
                    $" rstSites (nolock) {Environment.NewLine}" +
                    $" inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID " +
                    $" inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id " +
                    $" inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID" +
                    $" inner join rstPackageHazmat (nolock) on rstPackageHazmat.Package_Id = rstPackages.PackageId" +
                    $" where " +
                    $" rstSites.SiteName = @HazMatSiteName and " +
                    $" rstOrders.OrderNumber = @HazMatOrderNumber and " +
                    $" rstShipments.ShipmentNumber = @HazMatShipmentNumber and " +
                    $" rstPackages.PackageNumber = @HazMatPackageNumber{Environment.NewLine};{Environment.NewLine}" +

                    $"delete rstPackageSpecialServices " +
                    $"{Environment.NewLine}from " +
                    $" rstSites (nolock)" +
                    $" inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID " +
                    $" inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id " +
                    $" inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID" +
                    $" inner join rstPackageSpecialServices (nolock) on rstPackageSpecialServices.Package_Id = rstPackages.PackageId" +
                    $" where " +
                    $" rstSites.SiteName = @SpecialServicesSiteName and " +
                    $" rstOrders.OrderNumber = @SpecialServicesOrderNumber and " +
                    $" rstShipments.ShipmentNumber = @SpecialServicesShipmentNumber and " +
                    $" rstPackages.PackageNumber = @SpecialServicesPackageNumber{Environment.NewLine};{Environment.NewLine}" +

                    $"delete rstPackageCommodities" +
                    $"{Environment.NewLine}from " +
                    $" rstSites (nolock)" +
                    $" inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID " +
                    $" inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id " +
                    $" inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID" +
                    $" inner join rstPackageCommodities (nolock) on rstPackageCommodities.Package_Id = rstPackages.PackageId" +
                    $" where " +
                    $" rstSites.SiteName = @CommoditiesSiteName and " +
                    $" rstOrders.OrderNumber = @CommoditiesOrderNumber and " +
                    $" rstShipments.ShipmentNumber = @CommoditiesShipmentNumber and " +
                    $" rstPackages.PackageNumber = @CommoditiesPackageNumber" + 
                    $"{Environment.NewLine};{Environment.NewLine}" +

                    $"delete rstSwog " +
                    $" where " +
                    $" rstSwog.SiteName = @SwogSiteName and " +
                    $" rstSwog.MasterOrderNumber = @SwogMasterOrderNumber and " +
                    $" rstSwog.PackageNumber = @SwogPackageNumber " + 
                    $"{Environment.NewLine};{Environment.NewLine}" +

                    $"delete rstPackages " +
                    $"{Environment.NewLine}from " +
                    $" rstSites (nolock)" +
                    $" inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID " +
                    $" inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id " +
                    $" inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID" +
                    $" where " +
                    $" rstSites.SiteName = @PackagesSiteName and " +
                    $" rstOrders.OrderNumber = @PackagesOrderNumber and " +
                    $" rstShipments.ShipmentNumber = @PackagesShipmentNumber and " +
                    $" rstPackages.PackageNumber = @PackagesPackageNumber and " +
                    $" rstPackages.VoidNumber is null" +
                    $"{Environment.NewLine};{Environment.NewLine}" +

                    $"   ";

                // Each statement in the batch has its own prefixed parameter names (Log, HazMat,
                // SpecialServices, Commodities, Swog, Packages), all carrying the same key values;
                // the Swog set has no shipment number because its delete does not filter on one.
                parms.Add("@LogSiteName", identifier.SiteName);
                parms.Add("@LogOrderNumber", identifier.OrderNumber);
                parms.Add("@LogShipmentNumber", identifier.ShipmentNumber);
                parms.Add("@LogPackageNumber", identifier.PackageNumber);
                parms.Add("@HazMatSiteName", identifier.SiteName);
                parms.Add("@HazMatOrderNumber", identifier.OrderNumber);
                parms.Add("@HazMatShipmentNumber", identifier.ShipmentNumber);
                parms.Add("@HazMatPackageNumber", identifier.PackageNumber);
                parms.Add("@SpecialServicesSiteName", identifier.SiteName);
                parms.Add("@SpecialServicesOrderNumber", identifier.OrderNumber);
                parms.Add("@SpecialServicesShipmentNumber", identifier.ShipmentNumber);
                parms.Add("@SpecialServicesPackageNumber", identifier.PackageNumber);
                parms.Add("@CommoditiesSiteName", identifier.SiteName);
                parms.Add("@CommoditiesOrderNumber", identifier.OrderNumber);
                parms.Add("@CommoditiesShipmentNumber", identifier.ShipmentNumber);
                parms.Add("@CommoditiesPackageNumber", identifier.PackageNumber);
                parms.Add("@SwogSiteName", identifier.SiteName);
                parms.Add("@SwogMasterOrderNumber", identifier.OrderNumber);
                parms.Add("@SwogPackageNumber", identifier.PackageNumber);
                parms.Add("@PackagesSiteName", identifier.SiteName);
                parms.Add("@PackagesOrderNumber", identifier.OrderNumber);
                parms.Add("@PackagesShipmentNumber", identifier.ShipmentNumber);
                parms.Add("@PackagesPackageNumber", identifier.PackageNumber);

            // One ExecuteNonQuery sends the whole semicolon-separated batch on a single
            // connection; no explicit transaction is opened around it here.
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                db.ExecuteNonQuery(cmdTemplate, parms);
            }
        }
        #endregion

        #region AddPackage

        /// <summary>
        /// Adds a package through pelreto_AddPackage and stores the new id on the package. If it
        /// already exists, an exception is thrown.
        /// </summary>
        public static void AddPackage(InternalShipmentIdentifier shipment, Package package, PackageShippingAttributes attributes)
        {
            // The tracking number starts from the carrier ship result and is empty when there is
            // no result or its number is blank.
            string trackingNumber = package.ShipResult != null && !string.IsNullOrEmpty(package.ShipResult.TrackingNumber)
                                                ? package.ShipResult.TrackingNumber
                                                : string.Empty;

            decimal? shipPubRate = null, shipNegRate = null, altShipPubRate = null, altShipNegRate = null, shipWeight = null;

            // The void number is sent as text, empty when the package has no void result.
            var voidNumber = package.ShipResult != null && package.ShipResult.VoidResult != null
                                 ? package.ShipResult.VoidResult.VoidNumber.ToString()
                                 : string.Empty;

            // Passed attributes override the ship-result tracking number, even with an empty one,
            // and supply the rates and ship weight, where a null attribute value becomes 0.
            // Example: ShipResult tracking 'T1' with attributes.TrackingNumber empty sends an
            // empty tracking number.
            if (attributes != null)
            {
                trackingNumber = string.IsNullOrEmpty(attributes.TrackingNumber) ? string.Empty : attributes.TrackingNumber;
                shipPubRate = attributes.ShipPubRate.GetValueOrDefault();
                shipNegRate = attributes.ShipNegRate.GetValueOrDefault();
                altShipPubRate = attributes.AltShipPubRate.GetValueOrDefault();
                altShipNegRate = attributes.AltShipNegRate.GetValueOrDefault();
                shipWeight = attributes.ShipWeight.GetValueOrDefault();
            }

            // Without attributes the rates and ship weight stay null, and GetValueOrDefault below
            // turns them into 0, so the procedure always receives a decimal for each of them.
            var parameters = new StatementParameters();
            parameters.Add("@shipmentID", shipment.InternalShipmentId);
            parameters.Add("@packageNumber", package.PackageIdentifier.PackageNumber.ToString());
            // Status goes as its enum name in upper case, so PackageStatus.Held is sent as HELD.
            parameters.Add("@packageStatus", package.Status.ToString().ToUpper());
            // Sequence is always 1 for a package added through this method.
            parameters.Add("@sequence", 1);
            parameters.Add("@trackingNumber", trackingNumber);
            parameters.Add("@actualWeight", package.ActualWeight);
            parameters.Add("@shipWeight", shipWeight.GetValueOrDefault());
            parameters.Add("@length", package.Length);
            parameters.Add("@width", package.Width);
            parameters.Add("@height", package.Height);
            parameters.Add("@dimWeightFactor", package.DimWeightFactor);
            parameters.Add("@freightClass", package.FreightClass);
            parameters.Add("@shipPubRate", shipPubRate.GetValueOrDefault());
            parameters.Add("@shipNegRate", shipNegRate.GetValueOrDefault());
            parameters.Add("@invoiceNumber", package.Reference.InvoiceNumber);
            parameters.Add("@voidNumber", voidNumber);
            parameters.Add("@picker", package.Reference.Picker);
            parameters.Add("@packer", package.Reference.Packer);
            parameters.Add("@referenceP1", package.Reference.ReferenceP1);
            parameters.Add("@referenceP2", package.Reference.ReferenceP2);
            parameters.Add("@packageHandlingCharge", package.PackageHandlingCharge);
            parameters.Add("@altShipPubRate", altShipPubRate.GetValueOrDefault());
            parameters.Add("@altShipNegRate", altShipNegRate.GetValueOrDefault());
            parameters.Add("@weightUOM", package.WeightUOM.ToString());
            parameters.Add("@dimUOM", package.DimUOM);
            parameters.Add("@shipper", package.Reference.Shipper);
            // The shipping day is today's local date packed as an integer in yyyyMMdd form, that
            // is year * 10000 + month * 100 + day; SaveShipResults later rewrites ShippingDay_ID
            // in the same form from the ship date.
            parameters.Add("@shippingDayID", Convert.ToInt32(DateTime.Today.ToString("yyyyMMdd")));

            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                // The procedure returns the new PackageId, or -1 when the package already exists.
                // -1 raises PackageAlreadyExists with the order, shipment and package numbers and
                // leaves the package without an internal id; any other value is stored on
                // package.InternalIdentifier for later calls that take a package id.
                int packageId = (int)db.ExecuteScalarProcedure("pelreto_AddPackage", parameters);

                if (packageId == -1)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageAlreadyExists,
                        package.PackageIdentifier.OrderNumber,
                        package.PackageIdentifier.ShipmentNumber,
                        package.PackageIdentifier.PackageNumber);
                }

                package.InternalIdentifier = packageId;
            }
        }
        #endregion

        #region SaveShipResults

        /// <summary>
        /// Writes the carrier's rating and tracking results for one package and its shipment inside
        /// one DataWriter transaction, at the level SaveShipResultsIsolationLevel returns. After
        /// validating both audit objects it updates, in order, the shipment and package
        /// special-service charges, the rstPackages row, the rstShipments row, package reserved
        /// fields and the shipment's ReservedFieldS1, then commits once. Both rows end with status
        /// SHIP.
        /// </summary>
        public static void SaveShipResults(ShipmentAuditData shipmentResults, PackageAuditData packageResults)
        {
            // Each check throws the Required parameter exception naming the missing part before
            // any database work; the package results are checked before the shipment results.
            if (packageResults == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "TotalShipResultsForPackage");

            if (packageResults.ShipResult == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "TotalShipResultsForPackage.PackageShipResult");

            if (packageResults.ShipResult.TrackingNumber == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "TotalShipResultsForPackage.PackageShipResult.TrackingNumber");

            if (shipmentResults == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "TotalShipResultsForShipment");

            if (shipmentResults.ShipResult == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "TotalShipResultsForShipment.ShipmentShipResult");

            if (shipmentResults.ShipResult.ShippingService == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "TotalShipResultsForShipment.ShipmentShipResult.ShippingService");

            using (var db = new DataWriter(DataSources.WeltaZo))
            {
                db.BeginTransaction(SaveShipResultsIsolationLevel);

                // Only services with a nonzero pub or neg charge are written; one with both at 0
                // is skipped, so its stored charge is kept rather than zeroed. The update joins to
                // rstSpecialservices by name and is limited to this shipment, so a name not linked
                // to the shipment changes nothing.
                foreach (var specialService in shipmentResults.SpecialServiceCharges)
                {
                    if (specialService.PubCharge == 0 && specialService.NegCharge == 0)
                    {
                        continue;
                    }

                    var shipSpecialServiceCommand = "update rstShipmentSpecialServices set SSPubCharge = @pubCharge, SSNegCharge = @negCharge" +
                        " from rstShipmentSpecialServices inner join rstSpecialservices on Shipment_Id = @shipmentId and SpecialServiceId = SpecialService_Id" +
                        " and SpecialServiceName = @specialServiceName";

                    var shipSpecialServiceParams = new StatementParameters();
                    shipSpecialServiceParams.Add("@pubCharge", specialService.PubCharge);
                    shipSpecialServiceParams.Add("@negCharge", specialService.NegCharge);
                    shipSpecialServiceParams.Add("@shipmentId", shipmentResults.InternalShipmentId);
                    shipSpecialServiceParams.Add("@specialServiceName", specialService.SpecialServiceName);

                    db.ExecuteNonQuery(shipSpecialServiceCommand, shipSpecialServiceParams);
                }

                // Same pattern for the package's services, limited by the package's
                // InternalIdentifier instead of a natural key.
                foreach (var specialService in packageResults.SpecialServiceCharges)
                {
                    if (specialService.PubCharge == 0 && specialService.NegCharge == 0)
                    {
                        continue;
                    }

                    var pkgSpecialServiceCommand = "update rstPackageSpecialServices set SSPubCharge = @pubCharge, SSNegCharge = @negCharge" +
                        " from rstPackageSpecialServices inner join rstSpecialservices on Package_Id = @pkgId and SpecialServiceId = SpecialService_Id" +
                        " and SpecialServiceName = @specialServiceName";

                    var pkgSpecialServiceParams = new StatementParameters();
                    pkgSpecialServiceParams.Add("@pubCharge", specialService.PubCharge);
                    pkgSpecialServiceParams.Add("@negCharge", specialService.NegCharge);
                    pkgSpecialServiceParams.Add("@pkgId", packageResults.InternalIdentifier);
                    pkgSpecialServiceParams.Add("@specialServiceName", specialService.SpecialServiceName);

                    db.ExecuteNonQuery(pkgSpecialServiceCommand, pkgSpecialServiceParams);
                }

                // The package row is marked SHIP and takes the rated values. OversizeCode -1, sent
                // when no code is present, is stored as NULL through nullif, and an empty
                // ReturnTrackingNumber or TrackingNumber is stored as NULL. ShippingDay_ID casts
                // the @ShippingDay text to a datetime and converts it with style 112 to yyyymmdd,
                // so a ship date in year Y, month M, day D stores Y * 10000 + M * 100 + D.
                var packageCommand = "\r\n" +
                                     "                        update rstPackages set \r\n" +
                                     "\t                        status = 'SHIP',\r\n" +
                                     "\t                        DeliveryDateTime = coalesce(@DeliveryDateTime,'',DeliveryDateTime),\r\n" +
                                     "\t                        OversizeCode =  nullif(@OversizeCode,-1),\t\r\n" +
                                     "\t                        PackageHandlingCharge = @PackageHandlingCharge,\t\r\n" +
                                     "\t                        PkgSSNegRate = @PackageSpecialServiceNegRate,\t\r\n" +
                                     "\t                        PkgSSPubRate = @PackageSpecialServicePubRate,\r\n" +
                                     "\t                        ShipDateTime = @ShipDateTime,\t\r\n" +
                                     "\t                        ShipNegRate = @ShipNegRate,\t\r\n" +
                                     "\t                        ShipPubRate = @ShipPubRate,\t\t\r\n" +
                                     "\t                        ShipWeight = @ShipWeight,\r\n" +
                                     "                            DimWeight = @DimWeight,\r\n" +
                                     "                            DimWeightFactor = @DimWeightFactor,\t\r\n" +
                                     "\t                        ReturnTrackingNumber = nullif(@ReturnTrackingNumber,''),\t\r\n" +
                                     "\t                        TrackingNumber = nullif(@TrackingNumber,''),\t\r\n" +
                                     "                            ActualWeight = @ActualWeight,\r\n" +
                                     "                            ShippingDay_ID = cast(CONVERT(varchar(8),cast(@ShippingDay as datetime),112) as int)\r\n" +
                                     "                        where PackageID = @PackageID\r\n" +
                                     "                        ;";

                var packageParams = new StatementParameters();

                packageParams.Add("@DeliveryDateTime", packageResults.ShipResult.DeliveryDateTime == null
                                                              ? string.Empty
                                                              : packageResults.ShipResult.DeliveryDateTime.Date.ToString());
                packageParams.Add("@OversizeCode", packageResults.ShipResult.OversizeCode.GetValueOrDefault(-1));
                packageParams.Add("@PackageHandlingCharge", packageResults.ShipResult.PackageHandlingCharge);
                packageParams.Add("@PackageSpecialServiceNegRate", packageResults.ShipResult.PackageSpecialServiceNegRate);
                packageParams.Add("@PackageSpecialServicePubRate", packageResults.ShipResult.PackageSpecialServicePubRate);
                // ShipDateTime is sent as text in MM/dd/yyyy HH:mm:ss.fff form, built from the
                // Date part of the supplied value, or from the current local time when that value
                // is null.
                packageParams.Add("@ShipDateTime", packageResults.ShipResult.ShipDateTime == null
                                                          ? string.Format("{0:MM/dd/yyyy HH:mm:ss.fff}", DateTime.Now)
                                                          : string.Format("{0:MM/dd/yyyy HH:mm:ss.fff}", packageResults.ShipResult.ShipDateTime.Date));
                packageParams.Add("@ShipNegRate", packageResults.ShipResult.ShipNegRate);
                packageParams.Add("@ShipPubRate", packageResults.ShipResult.ShipPubRate);
                packageParams.Add("@ShipWeight", packageResults.ShipResult.ShipWeight);
                packageParams.Add("@DimWeight", packageResults.ShipResult.DimWeight);
                packageParams.Add("@DimWeightFactor", packageResults.ShipResult.DimWeightFactor);
                packageParams.Add("@ReturnTrackingNumber", packageResults.ShipResult.ReturnTrackingNumber == null
                                                                  ? string.Empty
                                                                  : packageResults.ShipResult.ReturnTrackingNumber);
                packageParams.Add("@TrackingNumber", packageResults.ShipResult.TrackingNumber);
                packageParams.Add("@ActualWeight", packageResults.ActualWeight);
                // @ShippingDay is the ship date, or now, written with the default ToString; the
                // SQL casts that text to datetime before building ShippingDay_ID, so it must be
                // text the server can cast.
                packageParams.Add("@ShippingDay", packageResults.ShipResult.ShipDateTime == null
                                                         ? DateTime.Now.ToString()
                                                         : packageResults.ShipResult.ShipDateTime.Date.ToString());
                packageParams.Add("@PackageID", packageResults.InternalIdentifier);

                db.ExecuteNonQuery(packageCommand, packageParams);

                // The shipment takes the service codes, carrier service id, zone and all rated
                // totals, and is marked SHIP with HasShip = 1. MasterTrackingNumber and RouteCode
                // use coalesce(nullif(value, ''), column): a null value, sent as '' by the ??
                // below, keeps what is stored. Example: stored route 'R7' with a null RouteCode
                // stays 'R7'.
                var shipmentCommand = "update rstShipments set " +
                                      "\r\n" +
                                      "\t                        RequestedService = @RequestedService,\r\n" +
                                      "                            ActualService = @ActualService,\r\n" +
                                      "                            CarrierService_Id = @CarrierServiceID,\r\n" +
                                      "                            GrandTotalNegRate = @GrandTotalNegRate,\r\n" +
                                      "\t                        GrandTotalPubRate = @GrandTotalPubRate,\r\n" +
                                      "\t                        MasterTrackingNumber = coalesce(nullif(@MasterTrackingNumber,''),MasterTrackingNumber),\r\n" +
                                      "\t                        RouteCode = coalesce(nullif(@RouteCode,''),RouteCode),\r\n" +
                                      "\t                        ShipmentHandlingCharge = @ShipmentHandlingCharge,\r\n" +
                                      "\t                        SpmtSSNegRate = @ShipmentSpecialServiceNegRate,\r\n" +
                                      "\t                        SpmtSSPubRate = @ShipmentSpecialServicePubRate,\r\n" +
                                      "\t                        TotalPackages = @TotalPackages,\r\n" +
                                      "\t                        TotalActualWeight = @TotalActualWeight,\r\n" +
                                      "                            TotalShipWeight = @TotalShipWeight,\r\n" +
                                      "\t                        TotalPkgSSNegRate = @TotalPackageSpecialServiceNegRate,\r\n" +
                                      "\t                        TotalPkgSSPubRate = @TotalPackageSpecialServicePubRate,\r\n" +
                                      "\t                        TotalShipNegRate = @TotalShipNegRate,\r\n" +
                                      "\t                        TotalShipPubRate = @TotalShipPubRate,\r\n" +
                                      "\t                        Zone_Id = @Zone,\r\n" +
                                      "                            ShipmentStatus = 'SHIP',\r\n" +
                                      "                            HasShip = 1\r\n" +
                                      "                        where \r\n" +
                                      "                            ShipmentID = @ShipmentID;";

                var shipParams = new StatementParameters();

                // RequestedService takes the site service code and ActualService the carrier
                // service code, both from the same ShippingService.
                shipParams.Add("@RequestedService", shipmentResults.ShipResult.ShippingService.SiteServiceCode);
                shipParams.Add("@ActualService", shipmentResults.ShipResult.ShippingService.CarrierServiceCode);
                shipParams.Add("@CarrierServiceID", shipmentResults.CarrierService.CarrierServiceId);
                shipParams.Add("@GrandTotalNegRate", shipmentResults.ShipResult.GrandTotalNegRate);
                shipParams.Add("@GrandTotalPubRate", shipmentResults.ShipResult.GrandTotalPubRate);
                shipParams.Add("@MasterTrackingNumber", shipmentResults.ShipResult.MasterTrackingNumber ?? string.Empty);
                shipParams.Add("@RouteCode", shipmentResults.ShipResult.RouteCode ?? string.Empty);
                shipParams.Add("@ShipmentHandlingCharge", shipmentResults.ShipResult.ShipmentHandlingCharge);
                shipParams.Add("@ShipmentSpecialServiceNegRate", shipmentResults.ShipResult.ShipmentSpecialServiceNegRate);
                shipParams.Add("@ShipmentSpecialServicePubRate", shipmentResults.ShipResult.ShipmentSpecialServicePubRate);
                shipParams.Add("@TotalPackages", shipmentResults.ShipResult.TotalPackages);
                shipParams.Add("@TotalActualWeight", shipmentResults.ShipResult.TotalActualWeight);
                shipParams.Add("@TotalShipWeight", shipmentResults.ShipResult.TotalShipWeight);
                shipParams.Add("@TotalPackageSpecialServiceNegRate", shipmentResults.ShipResult.TotalPackageSpecialServiceNegRate);
                shipParams.Add("@TotalPackageSpecialServicePubRate", shipmentResults.ShipResult.TotalPackageSpecialServicePubRate);
                shipParams.Add("@TotalShipNegRate", shipmentResults.ShipResult.TotalShipNegRate);
                shipParams.Add("@TotalShipPubRate", shipmentResults.ShipResult.TotalShipPubRate);
                shipParams.Add("@Zone", shipmentResults.ShipResult.Zone);
                shipParams.Add("@ShipmentID", shipmentResults.InternalShipmentId);

                db.ExecuteNonQuery(shipmentCommand, shipParams);

                //reserved fields update
                foreach (var reservedField in shipmentResults.AuditEntries)
                {
                    // Each audit entry carries its own PackageId, so this loop can set reserved
                    // fields on any package it names, not only the one in packageResults. A null
                    // formatter counts as an empty string, and an entry whose two texts are both
                    // blank or whitespace is skipped.
                    var rf1 = reservedField.PrintFormatter == null ? string.Empty : reservedField.PrintFormatter.ToString();
                    var rf2 = reservedField.SummaryFormatter == null ? string.Empty : reservedField.SummaryFormatter.ToString();
                    if (string.IsNullOrWhiteSpace(rf1) && string.IsNullOrWhiteSpace(rf2))
                        continue;

                    // A value that trims to empty falls back to the stored column through
                    // IsNull(Nullif(...)), so one field can change while the other is kept.
                    // Example: rf1 '  ' and rf2 'X' leave ReservedField1 as it was and set
                    // ReservedField2 to 'X'. UPDLOCK with HOLDLOCK keeps the row locked until the
                    // transaction ends.
                    var pkgCmd = "update rstPackages WITH (UPDLOCK, HOLDLOCK)" +
                                 " set ReservedField1 = IsNull(Nullif(ltrim(rtrim(@rf1)),''),ReservedField1)," +
                                 "     ReservedField2 = IsNull(Nullif(ltrim(rtrim(@rf2)),''),ReservedField2)" +
                                 "     where PackageID = @pkgId;";

                    var pkgParams = new StatementParameters();

                    pkgParams.Add("@rf1", rf1);
                    pkgParams.Add("@rf2", rf2);
                    pkgParams.Add("@pkgId", reservedField.PackageId);

                    db.ExecuteNonQuery(pkgCmd, pkgParams);
                }

                // ReservedFieldS1 is written only from the AuditSummary's PrintFormatter text and
                // only when that text is non-blank; it goes through the same trim and fallback as
                // the package fields.
                if (shipmentResults.AuditSummary != null && shipmentResults.AuditSummary.PrintFormatter != null && !string.IsNullOrWhiteSpace(shipmentResults.AuditSummary.PrintFormatter.ToString()))
                {
                    var shipCmd = "update rstShipments set ReservedFieldS1 = IsNull(Nullif(ltrim(rtrim(@srf1)), ''), ReservedFieldS1) where ShipmentID = @shipmentID";
                    var shipParm = new StatementParameters();
                    shipParm.Add("@srf1", shipmentResults.AuditSummary.PrintFormatter.ToString());
                    shipParm.Add("@shipmentID", shipmentResults.InternalShipmentId);
                    db.ExecuteNonQuery(shipCmd, shipParm);
                }

                // One commit covers every statement run since BeginTransaction above.
                db.Commit();
            }
        }
        #endregion

        #region GetPackageIdAndReservedFields

        /// <summary>
        /// Returns the PackageId and both reserved fields of one package as a PackagePrintInfo, or
        /// null when the key matches no row. The argument checks run in the same order as
        /// ValidatePackageIdentifier's. The key filters sit in the inner join conditions rather
        /// than a where clause, which selects the same rows, and unlike most reads here the query
        /// has no nolock hints.
        /// </summary>
        public static WeltaZo.Core.Processing.PackagePrintInfo GetPackageIdAndReservedFields(PackageIdentifier identifier)
        {
            if (identifier == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PackageIdentifier");

            if (string.IsNullOrEmpty(identifier.SiteName))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PackageIdentifier.SiteName");

            if (string.IsNullOrEmpty(identifier.OrderNumber))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PackageIdentifier.OrderNumber");

            if (string.IsNullOrEmpty(identifier.ShipmentNumber))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PackageIdentifier.ShipmentNumber");

            var cmd = @"
                            select
                                PackageId, 	                    
                                ReservedField1,
                                ReservedField2
	                        from 
	                            rstSites 
	                            inner join rstOrders on SiteId = Site_Id and SiteName = @SiteName
	                            inner join rstShipments on OrderId = Order_ID and OrderNumber = @OrderNumber
	                            inner join rstPackages on ShipmentId = Shipment_Id and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber 
                            ;
	                        ";

            var parms = new StatementParameters();
            parms.Add("@SiteName", identifier.SiteName);
            parms.Add("@OrderNumber", identifier.OrderNumber);
            parms.Add("@ShipmentNumber", identifier.ShipmentNumber);
            parms.Add("@PackageNumber", identifier.PackageNumber);

            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                using (var reader = db.ExecuteReader(cmd, parms))
                {
                    // Only the first row is used; any further match is ignored.
                    if (reader.Read())
                    {
                        // Both formatters start empty and are seeded at position 0 with the stored
                        // text; a NULL column becomes an empty string through DBNull's ToString.
                        // PrintFormatter pairs with ReservedField1 and SummaryFormatter with
                        // ReservedField2, the same pairing SaveShipResults uses when it writes
                        // audit entries back.
                        var reservedFields = new WeltaZo.Core.Processing.PackagePrintInfo(identifier, (int)reader["PackageId"])
                        {
                            PrintFormatter = new WeltaZo.Core.Processing.FixedWidthFormatter(),
                            SummaryFormatter = new WeltaZo.Core.Processing.FixedWidthFormatter()
                        };

                        reservedFields.PrintFormatter.Insert(0, reader["ReservedField1"].ToString());
                        reservedFields.SummaryFormatter.Insert(0, reader["ReservedField2"].ToString());

                        return reservedFields;
                    }
                }
            }

            return null;
        }
        #endregion

        #region AddPackageHazmat

        /// <summary>
        /// Replaces or inserts one hazmat line on a package, by internal id. Any stored line whose
        /// proper shipping name and technical name text equals the item's is deleted first, then
        /// the item is inserted, so calling twice with the same names leaves exactly one row for
        /// that pair.
        /// </summary>
        public static void AddPackageHazmat(int packageId, PackageHazmat item)
        {
            // The match text is ProperShippingName + ' ' + TechnicalName with NULLs read as empty
            // strings, built the same way as @ItemDescription below. Example: name 'N' with no
            // technical name gives 'N ' on both sides, so the row is found and replaced.
            var cmd = "\r\n" +
                     "                        if exists(select 1 from rstPackageHazmat where Package_ID = @Package_ID and IsNull(ProperShippingName,'') + ' ' + IsNull(TechnicalName,'') = @ItemDescription) begin \r\n" +
                     "\t                        delete from rstPackageHazmat where Package_ID = @Package_ID and IsNull(ProperShippingName,'') + ' ' + IsNull(TechnicalName,'') = @ItemDescription\r\n" +
                     "                        end \r\n" +
                     "                        insert into rstPackageHazmat(\r\n" +
                     "\t                        Package_ID,\r\n" +
                     "\t                        RegulationIndicator,\r\n" +
                     "\t                        ProperShippingName,\r\n" +
                     "\t                        TechnicalName,\r\n" +
                     "\t                        ClassDivisionNumber,\r\n" +
                     "\t                        SubriskClass,\r\n" +
                     "\t                        UNIDNumber,\r\n" +
                     "\t                        ADRItemNumber,\r\n" +
                     "\t                        Quantity,\r\n" +
                     "\t                        UnitOfMeasure,\r\n" +
                     "\t                        ReportableQuantity,\r\n" +
                     "\t                        PackingType,\r\n" +
                     "\t                        PackingGroup,\r\n" +
                     "\t                        PackingInstructions,\r\n" +
                     "\t                        PackagingType,\r\n" +
                     "\t                        LabelsRequired,\r\n" +
                     "\t                        TransportationMode,\r\n" +
                     "\t                        HandlingInformation,\r\n" +
                     "\t                        AuthorizedContactName,\r\n" +
                     "\t                        AuthorizedContactTitle,\r\n" +
                     "\t                        EmergencyPhone,\r\n" +
                     "\t                        PlaceOfSignature,\r\n" +
                     "\t                        DGPackagesInShipment,\r\n" +
                     "\t                        CargoAircraftOnlyFlag,\r\n" +
                     "\t                        ConcentrationPercent,\r\n" +
                     "\t                        AllPackedInOneFlag,\r\n" +
                     "\t                        OverpackFlag,\r\n" +
                     "\t                        NumberOfOverpacks,\r\n" +
                     "\t                        ConsignOfOverpacks,\r\n" +
                     "\t                        OuterContPackingType,\r\n" +
                     "\t                        DGAuthorization,\r\n" +
                     "\t                        RARadionuclideName,\r\n" +
                     "\t                        RAActivity,\r\n" +
                     "\t                        RAActivityMeasurement,\r\n" +
                     "\t                        TransportIndex,\r\n" +
                     "\t                        SurfaceReading,\r\n" +
                     "\t                        DimUnits,\r\n" +
                     "\t                        PhysicalForm,\r\n" +
                     "\t                        ChemicalFormFormula,\r\n" +
                     "\t                        RAMaterialsIndicator,\r\n" +
                     "\t                        ResponsibleParty,\r\n" +
                     "\t                        InfectiousPhone,\r\n" +
                     "\t                        A81Flag,\r\n" +
                     "\t                        DGPackageLength,\r\n" +
                     "\t                        DGPackageWidth,\r\n" +
                     "\t                        DGPackageHeight,\r\n" +
                     "                            EmergencyPhoneContact,\r\n" +
                     "                            QValue,\r\n" +
                     "                            PackagingTypeQuantity,\r\n" +
                     "                            RegulatoryQuantityCode\r\n" +
                     "                        )\r\n" +
                     "                        select \r\n" +
                     "\t                        @Package_ID,\r\n" +
                     "\t                        @RegulationIndicator,\r\n" +
                     "\t                        @ProperShippingName,\r\n" +
                     "\t                        case when len(@TechnicalNameTest) = 0 then null else @TechnicalName end,\r\n" +
                     "\t                        case when len(@ClassDivisionNumberTest) = 0 then null else @ClassDivisionNumber end,\r\n" +
                     "\t                        case when len(@SubriskClassTest) = 0 then null else @SubriskClass end,\r\n" +
                     "\t                        case when len(@UNIDNumberTest) = 0 then null else @UNIDNumber end,\r\n" +
                     "\t                        case when len(@ADRItemNumberTest) = 0 then null else @ADRItemNumber end,\r\n" +
                     "\t                        @Quantity,\r\n" +
                     "\t                        @UnitOfMeasure,\r\n" +
                     "\t                        case when len(@ReportableQuantityTest) = 0 then null else @ReportableQuantity end,\r\n" +
                     "\t                        case when len(@PackingTypeTest) = 0 then null else @PackingType end,\r\n" +
                     "\t                        case when len(@PackingGroupTest) = 0 then null else @PackingGroup end,\r\n" +
                     "\t                        case when len(@PackingInstructionsTest) = 0 then null else @PackingInstructions end,\r\n" +
                     "\t                        case when len(@PackagingTypeTest) = 0 then null else @PackagingType end,\r\n" +
                     "\t                        case when len(@LabelsRequiredTest) = 0 then null else @LabelsRequired end,\r\n" +
                     "\t                        case when len(@TransportationModeTest) = 0 then null else @TransportationMode end,\r\n" +
                     "\t                        case when len(@HandlingInformationTest) = 0 then null else @HandlingInformation end,\r\n" +
                     "\t                        case when len(@AuthorizedContactNameTest) = 0 then null else @AuthorizedContactName end,\r\n" +
                     "\t                        case when len(@AuthorizedContactTitleTest) = 0 then null else @AuthorizedContactTitle end,\r\n" +
                     "\t                        case when len(@EmergencyPhoneTest) = 0 then null else @EmergencyPhone end,\r\n" +
                     "\t                        case when len(@PlaceOfSignatureTest) = 0 then null else @PlaceOfSignature end,\r\n" +
                     "\t                        case when len(@DGPackagesInShipmentTest) = 0 then null else @DGPackagesInShipment end,\r\n" +
                     "\t                        case when len(@CargoAircraftOnlyFlagTest) = 0 then null else @CargoAircraftOnlyFlag end,\r\n" +
                     "\t                        case when len(@ConcentrationPercentTest) = 0 then null else @ConcentrationPercent end,\r\n" +
                     "\t                        case when len(@AllPackedInOneFlagTest) = 0 then null else @AllPackedInOneFlag end,\r\n" +
                     "\t                        case when len(@OverpackFlagTest) = 0 then null else @OverpackFlag end,\r\n" +
                     "\t                        case when len(@NumberOfOverpacksTest) = 0 then null else @NumberOfOverpacks end,\r\n" +
                     "\t                        case when len(@ConsignOfOverpacksTest) = 0 then null else @ConsignOfOverpacks end,\r\n" +
                     "\t                        case when len(@OuterContPackingTypeTest) = 0 then null else @OuterContPackingType end,\r\n" +
                     "\t                        case when len(@DGAuthorizationTest) = 0 then null else @DGAuthorization end,\r\n" +
                     "\t                        case when len(@RARadionuclideNameTest) = 0 then null else @RARadionuclideName end,\r\n" +
                     "\t                        case when len(@RAActivityTest) = 0 then null else @RAActivity end,\r\n" +
                     "\t                        case when len(@RAActivityMeasurementTest) = 0 then null else @RAActivityMeasurement end,\r\n" +
                     "\t                        case when len(@TransportIndexTest) = 0 then null else @TransportIndex end,\r\n" +
                     "\t                        case when len(@SurfaceReadingTest) = 0 then null else @SurfaceReading end,\r\n" +
                     "\t                        case when len(@DimUnitsTest) = 0 then null else @DimUnits end,\r\n" +
                     "\t                        case when len(@PhysicalFormTest) = 0 then null else @PhysicalForm end,\r\n" +
                     "\t                        case when len(@ChemicalFormFormulaTest) = 0 then null else @ChemicalFormFormula end,\r\n" +
                     "\t                        case when len(@RAMaterialsIndicatorTest) = 0 then null else @RAMaterialsIndicator end,\r\n" +
                     "\t                        case when len(@ResponsiblePartyTest) = 0 then null else @ResponsibleParty end,\r\n" +
                     "\t                        case when len(@InfectiousPhoneTest) = 0 then null else @InfectiousPhone end,\r\n" +
                     "\t                        case when len(@A81FlagTest) = 0 then null else @A81Flag end,\r\n" +
                     "\t                        case when len(@DGPackageLengthTest) = 0 then null else @DGPackageLength end,\r\n" +
                     "\t                        case when len(@DGPackageWidthTest) = 0 then null else @DGPackageWidth end,\r\n" +
                     "\t                        case when len(@DGPackageHeightTest) = 0 then null else @DGPackageHeight end,\r\n" +
                     "                            case when len(@EmergencyPhoneContactTest) = 0 then null else @EmergencyPhoneContact end,\r\n" +
                     "                            case when len(@QValueTest) = 0 then null else @QValue end,\r\n" +
                     "                            case when len(@PackagingTypeQuantityTest) = 0 then null else @PackagingTypeQuantity end,\r\n" +
                     "                            case when len(@RegulatoryQuantityCodeTest) = 0 then null else @RegulatoryQuantityCode end\r\n" +
                     "                            ";

            // Most optional columns are sent twice, as @XTest and @X, and the SQL stores NULL when
            // len(@XTest) is 0. len ignores trailing spaces, so an empty or all-space value
            // becomes NULL; a NULL value fails the len test and falls through to @X, which is also
            // NULL. ProperShippingName, Quantity and UnitOfMeasure skip this test and go in as
            // given.
            var parms = new StatementParameters();

            parms.Add("@Package_ID", packageId);
            parms.Add("@ItemDescription", (item.ProperShippingName ?? string.Empty) + " " + (item.TechnicalName ?? string.Empty));
            // A missing RegulationIndicator is sent as a single space; otherwise its ToString text
            // is sent.
            parms.Add("@RegulationIndicator", !item.RegulationIndicator.HasValue ? " " : item.RegulationIndicator.ToString());
            parms.Add("@ProperShippingName", item.ProperShippingName);
            parms.Add("@TechnicalNameTest", item.TechnicalName);
            parms.Add("@TechnicalName", item.TechnicalName);
            parms.Add("@ClassDivisionNumberTest", item.ClassDivisionNumber);
            parms.Add("@ClassDivisionNumber", item.ClassDivisionNumber);
            parms.Add("@SubriskClassTest", item.SubriskClass);
            parms.Add("@SubriskClass", item.SubriskClass);
            parms.Add("@UNIDNumberTest", item.UNIDNumber);
            parms.Add("@UNIDNumber", item.UNIDNumber);
            parms.Add("@ADRItemNumberTest", item.ADRItemNumber);
            parms.Add("@ADRItemNumber", item.ADRItemNumber);
            parms.Add("@Quantity", item.Quantity);
            parms.Add("@UnitOfMeasure", item.UnitOfMeasure);
            parms.Add("@ReportableQuantityTest", item.ReportableQuantity);
            parms.Add("@ReportableQuantity", item.ReportableQuantity);
            parms.Add("@PackingTypeTest", item.PackingType);
            parms.Add("@PackingType", item.PackingType);
            parms.Add("@PackingGroupTest", item.PackingGroup);
            parms.Add("@PackingGroup", item.PackingGroup);
            parms.Add("@PackingInstructionsTest", item.PackingInstructions);
            parms.Add("@PackingInstructions", item.PackingInstructions);
            parms.Add("@PackagingTypeTest", item.PackagingType);
            parms.Add("@PackagingType", item.PackagingType);
            parms.Add("@LabelsRequiredTest", item.LabelsRequired);
            parms.Add("@LabelsRequired", item.LabelsRequired);
            parms.Add("@TransportationModeTest", item.TransportationMode);
            parms.Add("@TransportationMode", item.TransportationMode);
            parms.Add("@HandlingInformationTest", item.HandlingInformation);
            parms.Add("@HandlingInformation", item.HandlingInformation);
            parms.Add("@AuthorizedContactNameTest", item.AuthorizedContactName);
            parms.Add("@AuthorizedContactName", item.AuthorizedContactName);
            parms.Add("@AuthorizedContactTitleTest", item.AuthorizedContactTitle);
            parms.Add("@AuthorizedContactTitle", item.AuthorizedContactTitle);
            parms.Add("@EmergencyPhoneTest", item.EmergencyPhone);
            parms.Add("@EmergencyPhone", item.EmergencyPhone);
            parms.Add("@PlaceOfSignatureTest", item.PlaceOfSignature);
            parms.Add("@PlaceOfSignature", item.PlaceOfSignature);
            parms.Add("@DGPackagesInShipmentTest", item.DGPackagesInShipment);
            parms.Add("@DGPackagesInShipment", item.DGPackagesInShipment);
            parms.Add("@CargoAircraftOnlyFlagTest", item.CargoAircraftOnlyFlag);
            parms.Add("@CargoAircraftOnlyFlag", item.CargoAircraftOnlyFlag);
            parms.Add("@ConcentrationPercentTest", item.ConcentrationPercent);
            parms.Add("@ConcentrationPercent", item.ConcentrationPercent);
            parms.Add("@AllPackedInOneFlagTest", item.AllPackedInOneFlag);
            parms.Add("@AllPackedInOneFlag", item.AllPackedInOneFlag);
            parms.Add("@OverpackFlagTest", item.OverpackFlag);
            parms.Add("@OverpackFlag", item.OverpackFlag);
            parms.Add("@NumberOfOverpacksTest", item.NumberOfOverpacks);
            parms.Add("@NumberOfOverpacks", item.NumberOfOverpacks);
            parms.Add("@ConsignOfOverpacksTest", item.ConsignOfOverpacks);
            parms.Add("@ConsignOfOverpacks", item.ConsignOfOverpacks);
            parms.Add("@OuterContPackingTypeTest", item.OuterContPackingType);
            parms.Add("@OuterContPackingType", item.OuterContPackingType);
            parms.Add("@DGAuthorizationTest", item.DGAuthorization);
            parms.Add("@DGAuthorization", item.DGAuthorization);
            parms.Add("@RARadionuclideNameTest", item.RARadionuclideName);
            parms.Add("@RARadionuclideName", item.RARadionuclideName);
            parms.Add("@RAActivityTest", item.RAActivity);
            parms.Add("@RAActivity", item.RAActivity);
            parms.Add("@RAActivityMeasurementTest", item.RAActivityMeasurement);
            parms.Add("@RAActivityMeasurement", item.RAActivityMeasurement);
            parms.Add("@TransportIndexTest", item.TransportIndex);
            parms.Add("@TransportIndex", item.TransportIndex);
            parms.Add("@SurfaceReadingTest", item.SurfaceReading);
            parms.Add("@SurfaceReading", item.SurfaceReading);
            parms.Add("@DimUnitsTest", item.DimUnits);
            parms.Add("@DimUnits", item.DimUnits);
            parms.Add("@PhysicalFormTest", item.PhysicalForm);
            parms.Add("@PhysicalForm", item.PhysicalForm);
            parms.Add("@ChemicalFormFormulaTest", item.ChemicalFormFormula);
            parms.Add("@ChemicalFormFormula", item.ChemicalFormFormula);
            parms.Add("@RAMaterialsIndicatorTest", item.RAMaterialsIndicator);
            parms.Add("@RAMaterialsIndicator", item.RAMaterialsIndicator);
            parms.Add("@ResponsiblePartyTest", item.ResponsibleParty);
            parms.Add("@ResponsibleParty", item.ResponsibleParty);
            parms.Add("@InfectiousPhoneTest", item.InfectiousPhone);
            parms.Add("@InfectiousPhone", item.InfectiousPhone);
            parms.Add("@A81FlagTest", item.A81Flag);
            parms.Add("@A81Flag", item.A81Flag);
            parms.Add("@DGPackageLengthTest", item.DGPackageLength);
            parms.Add("@DGPackageLength", item.DGPackageLength);
            parms.Add("@DGPackageWidthTest", item.DGPackageWidth);
            parms.Add("@DGPackageWidth", item.DGPackageWidth);
            parms.Add("@DGPackageHeightTest", item.DGPackageHeight);
            parms.Add("@DGPackageHeight", item.DGPackageHeight);
            parms.Add("@EmergencyPhoneContactTest", item.EmergencyPhoneContact);
            parms.Add("@EmergencyPhoneContact", item.EmergencyPhoneContact);
            parms.Add("@QValueTest", item.QValue);
            parms.Add("@QValue", item.QValue);
            parms.Add("@PackagingTypeQuantityTest", item.PackagingTypeQuantity);
            parms.Add("@PackagingTypeQuantity", item.PackagingTypeQuantity);
            parms.Add("@RegulatoryQuantityCodeTest", item.RegulatoryQuantityCode);
            parms.Add("@RegulatoryQuantityCode", item.RegulatoryQuantityCode);

            // The delete and the insert run as one batch on one connection; no explicit
            // transaction wraps them here.
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                db.ExecuteNonQuery(cmd, parms);
            }
        }
        #endregion

        #region AddPackageCommodity
        /// <summary>
        /// Adds a commodity through pelreto_AddPackageCommodity. Any duplicate handling is left to the
        /// procedure.
        /// </summary>
        public static void AddPackageCommodity(int packageId, PackageCommodity item)
        {
            // Parameters map one-to-one onto item properties except MfrCountry, taken from
            // CountryOfManufacture, and SalesOrderQty, taken from SalesOrderQuantity.
            // PreferenceCriterionCode, NetCostCode and MultipleCountriesInd are always sent empty
            // whatever the item holds.
            var parms = new StatementParameters();

            parms.Add("@Package_ID", packageId);
            parms.Add("@PartNumber", item.PartNumber);
            parms.Add("@InvoiceLineNumber", item.InvoiceLineNumber);
            parms.Add("@CommodityDesc", item.CommodityDesc);
            parms.Add("@CommodityQuantity", item.CommodityQuantity);
            parms.Add("@CommodityUOM", item.CommodityUOM);
            parms.Add("@CommodityWeight", item.CommodityWeight);
            parms.Add("@CommodityValue", item.CommodityValue);
            parms.Add("@CommodityRemarks", item.CommodityRemarks);
            parms.Add("@CommodityCurrencyType", item.CommodityCurrencyType);
            parms.Add("@CommodityCONumber", item.CommodityCONumber);
            parms.Add("@CommodityCOType", item.CommodityCOType);
            parms.Add("@MfrCountry", item.CountryOfManufacture);
            parms.Add("@HarmonizedCode", item.HarmonizedCode);
            parms.Add("@MarksAndNumbers", item.MarksAndNumbers);
            parms.Add("@EECAgreement", item.EECAgreement);
            parms.Add("@EFTAAgreement", item.EFTAAgreement);
            parms.Add("@NAFTAAgreement", item.NAFTAAgreement);
            parms.Add("@LicenseExceptionSymbol", item.LicenseExceptionSymbol);
            parms.Add("@LicenseExportNumber", item.LicenseExportNumber);
            parms.Add("@LicenseExpirationDate", item.LicenseExpirationDate);
            parms.Add("@ECCN", item.ECCN);
            parms.Add("@SEDRequired", item.SEDRequired);
            parms.Add("@SEDLineAmount", item.SEDLineAmount);
            parms.Add("@ScheduleBCode", item.ScheduleBCode);
            parms.Add("@ScheduleB1UOM", item.ScheduleB1UOM);
            parms.Add("@ScheduleB1Quantity", item.ScheduleB1Quantity);
            parms.Add("@ScheduleB2UOM", item.ScheduleB2UOM);
            parms.Add("@ScheduleB2Quantity", item.ScheduleB2Quantity);
            parms.Add("@NAFTAPrefCriterion", item.NAFTAPrefCriterion);
            parms.Add("@NAFTAProducer", item.NAFTAProducer);
            parms.Add("@NAFTANetCost", item.NAFTANetCost);
            parms.Add("@PreferenceCriterionCode", string.Empty);
            parms.Add("@ProducerOfGoodsCode", item.ProducerOfGoodsCode);
            parms.Add("@NetCostCode", string.Empty);
            parms.Add("@NetCostRVCBegDate", item.NetCostRVCBegDate);
            parms.Add("@NetCostRVCEndDate", item.NetCostRVCEndDate);
            parms.Add("@MultipleCountriesInd", string.Empty);
            parms.Add("@SalesOrderNumber", item.SalesOrderNumber);
            parms.Add("@SalesOrderQty", item.SalesOrderQuantity);

            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                // The scalar the procedure returns is not read.
                db.ExecuteScalarProcedure("pelreto_AddPackageCommodity", parms);
            }
        }
        #endregion

        #region AddPackageSpecialService
        /// <summary>
        /// Checks and attaches one special service to a package by internal id. It first asks
        /// whether the site's service supports the special service name, then looks up the carrier
        /// keys from the carrier service code, the name and the first option's value; either
        /// failure throws NotValidForRequestedService before any write. From the identifier only
        /// the site name is used.
        /// </summary>
        public static void AddPackageSpecialService(int packageId, SiteService service, PackageIdentifier identifier, SpecialService item)
        {
            // The support check is built from the site name, carrier abbreviation and site service
            // code, while the key lookup below uses the carrier service code of the same
            // SiteService.
            var lookupGroup = new at.ShippingService(identifier.SiteName, service.CarrierAbbreviation, service.SiteServiceCode);

            if (!lookupGroup.IsSpecialServiceSupported(item.SpecialServiceName))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Validation.SpecialService.NotValidForRequestedService, item.SpecialServiceName);

            // The ReferenceValue built from the item supplies the Amount and the three values sent
            // below.
            var specialService = new ReferenceValue(item);
            // SpecialServiceOptions[0] is read directly, so an item with an empty option list
            // throws an index exception here, before any database work.
            var ss = WeltaZo.DataAccess.SpecialServiceKeysRepository.GetSpecialServiceKeys(service.CarrierAbbreviation, service.CarrierServiceCode,
                                             item.SpecialServiceName, item.SpecialServiceOptions[0].Value);

            if (ss == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Validation.SpecialService.NotValidForRequestedService,
                               item.SpecialServiceName + " with value " + item.SpecialServiceOptions[0].Value);

            var parms = new StatementParameters();
            parms.Add("@packageId", packageId);
            parms.Add("@carrierServiceId", ss.CarrierServiceId);
            parms.Add("@specialServiceId", ss.SpecialServiceId);
            // A null SpecialServiceTypeId goes as -1, and an empty Amount also as -1; a non-empty
            // Amount goes through Convert.ToDecimal, which throws FormatException on text that is
            // not a number. The three values and both charges pass through unchanged.
            parms.Add("@specialServiceTypeId", ss.SpecialServiceTypeId.GetValueOrDefault(-1));
            parms.Add("@amount", string.IsNullOrEmpty(specialService.Amount) ? -1 : Convert.ToDecimal(specialService.Amount));
            parms.Add("@value1", specialService.FirstValue);
            parms.Add("@value2", specialService.SecondValue);
            parms.Add("@value3", specialService.ThirdValue);
            parms.Add("@pubCharge", item.PubCharge);
            parms.Add("@negCharge", item.NegCharge);

            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                // Runs the procedure as a non-query; no result is read back.
                db.ExecuteNonQueryProcedure("pelreto_AddPackageSpecialService", parms);
            }
        }
        #endregion

        #region VoidPackage
        /// <summary>
        /// Voids through pelreto_VoidPackage. It returns the procedure's result as a string, or null
        /// when that is null or empty.
        /// </summary>
        public static string VoidPackage(PackageIdentifier identifier)
        {
            // Only the four key values are sent and there is no argument check, so a null
            // identifier throws NullReferenceException before the procedure is called.
            var parms = new StatementParameters();

            parms.Add("@siteName", identifier.SiteName);
            parms.Add("@orderNumber", identifier.OrderNumber);
            parms.Add("@shipmentNumber", identifier.ShipmentNumber);
            parms.Add("@packageNumber", identifier.PackageNumber);

            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                var scalarResult = db.ExecuteScalarProcedure("pelreto_VoidPackage", parms);

                if (!DatabaseClient.IsNullOrEmpty(scalarResult))
                    return scalarResult.ToString();
            }

            return null;
        }
        #endregion

        #region UpdatePackageStatus
        /// <summary>
        /// Sets the status code, as in "HOLD". Only packages now in SHIP or HOLD are
        /// changed. Any other status, or no match, updates nothing and raises no error.
        /// </summary>
        public static void UpdatePackageStatus(PackageIdentifier identifier, PackageStatus status)
        {
            // The same argument checks, in the same order, as ValidatePackageIdentifier;
            // PackageNumber is not checked.
            if (identifier == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PackageIdentifier");

            if (string.IsNullOrEmpty(identifier.SiteName))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PackageIdentifier.SiteName");

            if (string.IsNullOrEmpty(identifier.OrderNumber))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PackageIdentifier.OrderNumber");

            if (string.IsNullOrEmpty(identifier.ShipmentNumber))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PackageIdentifier.ShipmentNumber");

            // The SHIP/HOLD condition sits in the where clause, so a package in any other state is
            // left as it is, and every changed row also gets the server time in
            // LastUpdateDateTime. UPDLOCK with HOLDLOCK locks the rows the update matches.
            var cmd = @"update rstPackages WITH (UPDLOCK, HOLDLOCK) set STATUS = @status,LastUpdateDateTime = getdate() 
                                from 
	                                rstSites
	                                inner join rstOrders on rstSites.SiteId = rstOrders.Site_Id 
	                                inner join rstShipments on rstOrders.OrderId = rstShipments.Order_ID
                                    inner join rstPackages on rstShipments.ShipmentId = rstPackages.Shipment_Id 
                                where 
	                                rstSites.SiteName = @siteName and 
	                                rstOrders.OrderNumber = @orderNumber and 
                                    rstShipments.ShipmentNumber = @shipmentNumber and 
                                    rstPackages.PackageNumber = @packageNumber and 
                                    rstPackages.Status in ('SHIP','HOLD');
	                        ";

            // A status other than Held or Shipped is sent as its enum name in upper case, which
            // may be neither HOLD nor SHIP; a package moved to such a code then falls outside the
            // SHIP/HOLD filter of later calls.
            var parms = new StatementParameters();

            // Held and shipped packages keep the codes that the status readers count (HOLD, SHIP).
            parms.Add("@status", status == PackageStatus.Held ? "HOLD" : status == PackageStatus.Shipped ? "SHIP" : status.ToString().ToUpper());
            parms.Add("@siteName", identifier.SiteName);
            parms.Add("@orderNumber", identifier.OrderNumber);
            parms.Add("@shipmentNumber", identifier.ShipmentNumber);
            parms.Add("@packageNumber", identifier.PackageNumber);

            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                db.ExecuteNonQuery(cmd, parms);
            }
        }
        #endregion

        #region HasAllPackages
        /// <summary>
        /// Counts voided package numbers on a shipment that have no live row beside them. A package
        /// number is counted once when the shipment holds a VOID row for it and no row with the
        /// same shipment and package number in SHIP, HOLD or CLOSE. Example: package 1 has VOID and
        /// SHIP rows, package 2 only a VOID row, package 3 only SHIP; the result is 1.
        /// </summary>
        public static int HasAllPackages(ShipmentIdentifier identifier)
        {
            // The checks run null, SiteName, OrderNumber, ShipmentNumber in that order, each
            // throwing the Required parameter exception before the query runs.
            if (identifier == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PackageIdentifier");

            if (string.IsNullOrEmpty(identifier.SiteName))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentIdentifier.SiteName");

            if (string.IsNullOrEmpty(identifier.OrderNumber))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentIdentifier.OrderNumber");

            if (string.IsNullOrEmpty(identifier.ShipmentNumber))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentIdentifier.ShipmentNumber");

            // The left join works as an anti-join: v lists (Shipment_Id, PackageNumber) pairs in a
            // live status for the same site, order and shipment, and where v.Shipment_Id is null
            // keeps only voided numbers with no such pair. select distinct stops several VOID rows
            // for one number from counting twice, and an empty set counts as 0.
            var cmd = @"
                            select 
                                count(*)
                            from
                            (  
                                select distinct 
	                                rstPackages.PackageNumber
                                from 
                                    rstSites (nolock)
                                    inner join rstOrders (nolock) on rstSites.SiteId = rstOrders.Site_Id 
                                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_ID 
                                    inner join rstPackages (nolock) on rstShipments.ShipmentId = rstPackages.Shipment_Id and [Status] = 'VOID'
	                                left join 
	                                (
		                                select 
			                                Shipment_Id,
			                                PackageNumber
		                                from 
			                                rstSites (nolock)
			                                inner join rstOrders (nolock) on rstSites.SiteId = rstOrders.Site_Id 
			                                inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_ID 
			                                inner join rstPackages (nolock) on rstShipments.ShipmentId = rstPackages.Shipment_Id and [Status] in ('SHIP', 'HOLD', 'CLOSE')
		                                where 
			                                rstSites.SiteName = @v_siteName and 
			                                rstOrders.OrderNumber = @v_orderNumber and 
			                                rstShipments.ShipmentNumber = @v_shipmentNumber
	                                ) v on  rstPackages.Shipment_Id = v.Shipment_ID and rstPackages.PackageNumber = v.PackageNumber 
                                where 
                                    rstSites.SiteName = @siteName and 
                                    rstOrders.OrderNumber = @orderNumber and 
                                    rstShipments.ShipmentNumber = @shipmentNumber and 
	                                v.Shipment_Id is null
                            ) v
	                        ";

            // The subquery and the outer query each take their own copy of the shipment key, @v_
            // for the live-status rows and unprefixed for the VOID rows.
            var parms = new StatementParameters();
            parms.Add("@v_siteName", identifier.SiteName);
            parms.Add("@v_orderNumber", identifier.OrderNumber);
            parms.Add("@v_shipmentNumber", identifier.ShipmentNumber);
            parms.Add("@siteName", identifier.SiteName);
            parms.Add("@orderNumber", identifier.OrderNumber);
            parms.Add("@shipmentNumber", identifier.ShipmentNumber);

            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                // count(*) yields an int, so the unboxing cast matches the boxed scalar.
                return (int)db.ExecuteScalar(cmd, parms);
            }
        }
        #endregion
        
        #endregion

        #region Properties

        /// <summary>
        /// Reads the SaveShipResultsPackage app setting on each access and parses it as an
        /// IsolationLevel name through ShipmentHelpers.ParseEnum, with ReadCommitted passed as the
        /// fallback value. A missing or empty setting returns ReadCommitted directly. Example: a
        /// setting of Serializable is handed to ParseEnum, and the result is the level at which
        /// SaveShipResults begins its transaction.
        /// </summary>
        private static IsolationLevel SaveShipResultsIsolationLevel
        {
            get
            {
                var isolationLevel = ConfigurationManager.AppSettings["SaveShipResultsPackage"];

                if (!string.IsNullOrEmpty(isolationLevel))
                {
                    return ShipmentHelpers.ParseEnum(isolationLevel, IsolationLevel.ReadCommitted);
                }

                return IsolationLevel.ReadCommitted;
            }
        }

        #endregion
    }
}
