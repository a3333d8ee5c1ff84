/*
 * Reads and writes shipment records in the WeltaZo SQL Server database through inline SQL batches
 * and pelreto_ stored procedures, with values bound by name through StatementParameters. Most
 * methods open their own DatabaseClient for a single call. hd and yr instead run several
 * statements on one DataWriter inside a transaction whose isolation level comes from
 * SaveIsolationLevel. Status handling flows through yt: it writes package and shipment status,
 * then, for shipments with more than one package, re-derives the status from package counts with
 * xW and corrects the stored value through SetShipmentStatus. yi adds a shipment after
 * PrepareAddShipment resolves its foreign keys. yo, yn, yw and yj store reference addresses,
 * exports, freight details and special services against a shipment. The static addressTypes table
 * links AddressType values to the one-letter ReferenceType codes that yb, yl and yo use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Linq;

using at;
using Bx;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using Fz;
using WeltaZo.Data;
using App.Shipping.Support;
using WeltaZo.DataAccess;
using Shipment = WeltaZo.Integration.DataObjects.Shipping.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;
using CarrierServiceInfo = Fz.CarrierServiceInfo;

namespace rN
{
    /// <summary>
    /// Holds only static members, and the private constructor keeps it from being instantiated. The
    /// static addressTypes table is the only state shared between calls. Connections are not kept
    /// between calls: each method disposes its client in a using block. Two calls from the same
    /// caller therefore run on separate connections and in separate batches, except for the
    /// statements grouped inside hd and yr.
    /// </summary>
    internal sealed class xV
    {
        #region Private Static Variables
        /// <summary>
        /// Pairs the one-letter ReferenceType codes stored with reference addresses with
        /// AddressType values. The static constructor fills it once, and afterwards it is only
        /// read, by yp and yq, which search it linearly. Nothing in this class adds to or removes
        /// from it after construction, so every caller sees the same twelve entries in the same
        /// order.
        /// </summary>
        private static List<yy> addressTypes;
        #endregion Private Static Variables

        #region Private Constructor
        /// <summary>
        /// Initializes the <see cref="xV"/> class.
        /// </summary>
        static xV()
        {
            // Runs once, before the class is first used. Each of the twelve codes and each of the
            // twelve AddressType values appears exactly once, so yp and yq are exact inverses:
            // yp(AddressType.ShipTo) returns "C" and yq("C") returns AddressType.ShipTo. A type
            // that is not listed here cannot be stored by yb, yl or yo, because yp throws for it
            // before any SQL is sent.
            addressTypes = new List<yy>();
            addressTypes.Add(new yy("B", AddressType.Broker));
            addressTypes.Add(new yy("C", AddressType.ShipTo));
            addressTypes.Add(new yy("D", AddressType.Destination));
            addressTypes.Add(new yy("E", AddressType.ShipFrom));
            addressTypes.Add(new yy("H", AddressType.Bill));
            addressTypes.Add(new yy("I", AddressType.Origin));
            addressTypes.Add(new yy("N", AddressType.MasterDestination));
            addressTypes.Add(new yy("P", AddressType.DeliverTo));
            addressTypes.Add(new yy("Q", AddressType.ReturnTo));
            addressTypes.Add(new yy("R", AddressType.Reroute));
            addressTypes.Add(new yy("S", AddressType.Subsequent));
            addressTypes.Add(new yy("U", AddressType.AltPickup));
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="xV"/> class.
        /// </summary>
        private xV()
        {
        }
        #endregion Private Constructor

        #region Public Static Methods
        /// <summary>
        /// Gets the status of the shipment.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        public static ShipmentStatus xW(InternalShipmentIdentifier identifier)
        {
            // Gives one row per distinct package status, each carrying the shipment's
            // TotalPackages and the number of packages in that status. Because of the inner join,
            // a shipment with no package rows returns nothing, and the method then reports
            // New. The nolock hints mean the counts can include uncommitted changes.
            const string sql = @"
                        select 
	                        rstPackages.[Status],
	                        rstShipments.TotalPackages,
	                        count(rstPackages.PackageId) as PackageCount
                        from 
                            rstShipments (nolock) 
                            inner join rstPackages (nolock) on rstShipments.ShipmentId = rstPackages.Shipment_Id 
                        where 
                            rstShipments.ShipmentID = @shipmentID
                        group by 
	                        rstPackages.[Status],
	                        rstShipments.TotalPackages
                        ";
            StatementParameters sqlParameters = new StatementParameters();

            // identifier is read directly with no null check, so callers must pass a non-null
            // value whose InternalShipmentId names the shipment to count.
            sqlParameters.Add("@shipmentID", identifier.InternalShipmentId);
            // The using blocks dispose the reader before the client, so the connection is released
            // as soon as the counts have been read and the status has been decided.
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = helper.ExecuteReader(sql, sqlParameters))
                {
                    // Each counter stays at zero when no row carries its status, and the checks
                    // below rely on that. For example, a shipment whose packages are all SHIP
                    // leaves closeCount, holdCount and voidCount at 0, so only the Shipped test
                    // can match.
                    int totalPackages = 0;
                    int closeCount = 0;
                    int holdCount = 0;
                    int shipCount = 0;
                    int voidCount = 0;
                    while (reader.Read())
                    {
                        // Trim and ToUpper let padded or mixed-case values match, so a stored
                        // "ship  " or "Ship" is counted as SHIP, just as "SHIP" is.
                        string status = reader["Status"].ToString().Trim();
                        // Every row belongs to the same shipment and carries the same
                        // TotalPackages value, so overwriting it on each row leaves the shipment's
                        // declared package count. That value can differ from the number of package
                        // rows the join actually found.
                        totalPackages = Convert.ToInt32(reader["TotalPackages"]);
                        // Statuses other than CLOSE, HOLD, SHIP and VOID are read but not counted.
                        // They still count toward TotalPackages, so they keep the shipment from
                        // being Closed or Held.
                        switch (status.ToUpper())
                        {
                            case "CLOSE":
                                // Plain assignment is enough because the grouping returns one row
                                // per stored status value, and that row already holds the full
                                // count for the status.
                                closeCount = Convert.ToInt32(reader["PackageCount"]);
                                break;
                            case "HOLD":
                                holdCount = Convert.ToInt32(reader["PackageCount"]);
                                break;
                            case "SHIP":
                                shipCount = Convert.ToInt32(reader["PackageCount"]);
                                break;
                            case "VOID":
                                voidCount = Convert.ToInt32(reader["PackageCount"]);
                                break;
                        }
                    }
                    // A declared TotalPackages of 0 also ends here, even when package rows exist,
                    // so such a shipment is reported as New no matter what statuses its packages
                    // hold.
                    if (totalPackages == 0)
                        return ShipmentStatus.New;
                    // The checks run in this order, and the first match wins. With TotalPackages
                    // 3: three CLOSE gives Closed; three HOLD gives Held; three VOID and nothing
                    // else gives Voided; two CLOSE and one SHIP gives Shipped.
                    if (closeCount > 0 && closeCount == totalPackages)
                        return ShipmentStatus.Closed;
                    if (holdCount > 0 && holdCount == totalPackages)
                        return ShipmentStatus.Held;
                    // Voided needs every package voided and none in SHIP, CLOSE or HOLD. A mix such
                    // as two VOID and one SHIP falls through to the Shipped check below.
                    if (voidCount > 0 && voidCount >= totalPackages && shipCount == 0 && closeCount == 0 && holdCount == 0)
                        return ShipmentStatus.Voided;
                    // Reached when the packages are mixed or only partly present. Any SHIP, HOLD
                    // or CLOSE package makes the shipment Shipped. Packages that are only VOID
                    // but fewer than TotalPackages fall through to New.
                    if (shipCount > 0 || holdCount > 0 || closeCount > 0)
                        return ShipmentStatus.Shipped;

                    // Reached when no package is SHIP, HOLD or CLOSE and the Voided rule did not
                    // hold. A shipment whose rows carry only statuses outside the four counted
                    // ones also ends here.
                    return ShipmentStatus.New;
                }
            }
        }

        /// <summary>
        /// Gets the status of the shipment.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <returns></returns>
        public static ShipmentStatus xX(string siteName, string orderNumber, string shipmentNumber)
        {
            // Uses the same status rules as xW, but finds the shipment by site name, order number
            // and shipment number instead of the internal id. A key that matches no shipment
            // returns no rows and gives New.
            const string sql = @"
                        select 
	                        rstPackages.[Status],
	                        rstShipments.TotalPackages,
	                        count(rstPackages.PackageId) as PackageCount
                        from 
                            rstSites (nolock)
                            inner join rstOrders (nolock) on rstSites.SiteId = rstOrders.Site_Id 
                            inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_ID 
                            inner join rstPackages (nolock) on rstShipments.ShipmentId = rstPackages.Shipment_Id 
                        where 
                            rstSites.SiteName = @siteName and 
                            rstOrders.OrderNumber = @orderNumber and 
                            rstShipments.ShipmentNumber = @shipmentNumber
                        group by 
	                        rstPackages.[Status],
	                        rstShipments.TotalPackages
                        ";
            // Uses the same counting and status rules as xW, and the code repeats them. A change
            // to the rules in one method has to be made in the other, or the two lookups for the
            // same shipment can disagree.
            StatementParameters sqlParameters = new StatementParameters();

            sqlParameters.Add("@siteName", siteName);
            sqlParameters.Add("@orderNumber", orderNumber);
            sqlParameters.Add("@shipmentNumber", shipmentNumber);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = helper.ExecuteReader(sql, sqlParameters))
                {
                    int totalPackages = 0;
                    int closeCount = 0;
                    int holdCount = 0;
                    int shipCount = 0;
                    int voidCount = 0;
                    while (reader.Read())
                    {
                        // Normalised the same way as in xW, so both lookups treat padded or
                        // mixed-case status values alike.
                        string status = reader["Status"].ToString().Trim();
                        totalPackages = Convert.ToInt32(reader["TotalPackages"]);
                        switch (status.ToUpper())
                        {
                            case "CLOSE":
                                closeCount = Convert.ToInt32(reader["PackageCount"]);
                                break;
                            case "HOLD":
                                holdCount = Convert.ToInt32(reader["PackageCount"]);
                                break;
                            case "SHIP":
                                shipCount = Convert.ToInt32(reader["PackageCount"]);
                                break;
                            case "VOID":
                                voidCount = Convert.ToInt32(reader["PackageCount"]);
                                break;
                        }
                    }
                    // As in xW, a declared TotalPackages of 0 or a query that returns no rows
                    // yields New before any count is compared.
                    if (totalPackages == 0)
                        return ShipmentStatus.New;
                    // The checks run in the same order as in xW: Closed, Held, Voided, Shipped,
                    // then New. With TotalPackages 2, one HOLD and one CLOSE pass neither the
                    // Closed test nor the Held test, and the shipment is reported as Shipped.
                    if (closeCount > 0 && closeCount == totalPackages)
                        return ShipmentStatus.Closed;
                    if (holdCount > 0 && holdCount == totalPackages)
                        return ShipmentStatus.Held;
                    if (voidCount > 0 && voidCount >= totalPackages && shipCount == 0 && closeCount == 0 && holdCount == 0)
                        return ShipmentStatus.Voided;
                    if (shipCount > 0 || holdCount > 0 || closeCount > 0)
                        return ShipmentStatus.Shipped;

                    return ShipmentStatus.New;
                }
            }
        }

        /// <summary>
        /// Determines whether an order with the specified source code exists.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="orderNumber">Number of the order</param>
        /// <returns></returns>
        public static bool xY(string siteName, string orderNumber)
        {
            // Both keys are required. An empty or null site name or order number throws before any
            // database work, and the message names the missing parameter.
            if (String.IsNullOrEmpty(siteName))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            if (String.IsNullOrEmpty(orderNumber))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "OrderNumber");

            // The if exists batch always returns exactly one row with one int column: 1 when an
            // order with that number exists under the named site, and 0 otherwise. ExecuteScalar
            // therefore gets a definite answer instead of having to tell a missing row from a
            // negative one.
            const string sql = @"if exists( select 1 from rstSites (nolock) inner join rstOrders (nolock) on SiteID = Site_ID and SiteName = @siteName  and OrderNumber = @orderNumber) begin select 1 OE end else begin select 0 as OE end";
            StatementParameters sqlParameters = new StatementParameters();

            sqlParameters.Add("@siteName", siteName);
            sqlParameters.Add("@orderNumber", orderNumber);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                object result = helper.ExecuteScalar(sql, sqlParameters);
                // Treats a null scalar as "not found". With the batch above, the value is 1 or 0.
                if (Database.IsNull(result))
                    return false;
                // The SQL literals are int, so the unboxing cast matches the boxed Int32. 1 gives
                // true and 0 gives false.
                return (int)result > 0;
            }
        }
        /// <summary>
        /// Determines whether a shipment with the specified source code exists.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="orderNumber">Number of the order</param>
        /// <param name="shipmentNumber">Number of the shipment.</param>
        /// <returns></returns>
        public static bool xY(string siteName, string orderNumber, string shipmentNumber)
        {
            // Site and order must be non-empty. The shipment number is bound exactly as passed.
            if (String.IsNullOrEmpty(siteName))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            if (String.IsNullOrEmpty(orderNumber))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "OrderNumber");

            // Follows the same single-row, 1-or-0 pattern as the order overload, with one more
            // join. The answer is true only when the order under that site also has a shipment
            // with the given number.
            const string sql = @"if exists(select 1 from rstSites (nolock) inner join rstOrders (nolock) on rstSites.SiteId = rstOrders.Site_Id and SiteName = @siteName and OrderNumber = @orderNumber inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_ID and ShipmentNumber = @shipmentNumber) begin select 1 SE end else begin select 0 SE end ";
            StatementParameters sqlParameters = new StatementParameters();

            sqlParameters.Add("@siteName", siteName);
            sqlParameters.Add("@orderNumber", orderNumber);
            sqlParameters.Add("@shipmentNumber", shipmentNumber);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                object result = helper.ExecuteScalar(sql, sqlParameters);
                if (Database.IsNull(result))
                    return false;
                // Unboxed as int for the same reason as in the order overload: the batch selects
                // an int literal.
                return (int)result > 0;
            }
        }
        /// <summary>
        /// Gets the next number of the shipment number sequence for the current order.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <returns></returns>
        public static int xZ(string siteName, string orderNumber)
        {
            // The next number comes entirely from the pelreto_ShipmentNumber_Next procedure. This
            // method only binds the site and order keys and converts the procedure's scalar.
            StatementParameters sqlParameters = new StatementParameters();

            sqlParameters.Add("@SiteName", siteName);
            sqlParameters.Add("@OrderNumber", orderNumber);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                object nextResult = helper.ExecuteScalarProcedure("pelreto_ShipmentNumber_Next", sqlParameters);
                // A result that Database.IsNull reports as null is read as the start of the
                // sequence and gives 1.
                if (Database.IsNull(nextResult))
                    return 1;
                // Convert.ToInt32 accepts whatever numeric type the procedure's scalar has, where
                // a direct unboxing cast would need the exact boxed type.
                return Convert.ToInt32(nextResult);
            }
        }

        /// <summary>
        /// Deletes the shipment export.
        /// </summary>
        /// <param name="identifier">The shipment identifier.</param>
        public static void ya(ShipmentIdentifier identifier)
        {
            // A null identifier throws. Its three key fields are then bound without further
            // checks.
            if (identifier == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentIdentifier");

            // Deletes only the export rows of the one shipment matched by site name, order number
            // and shipment number. When nothing matches, the statement affects no rows and the
            // call still returns normally.
            string sql = @"
                    Delete rstShipmentExports 
                    from 
	                    rstSites (nolock)
	                    inner join rstOrders (nolock) on rstSites.SiteId = rstOrders.Site_Id 
	                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_ID 
                        inner join rstShipmentExports (nolock) on rstShipments.ShipmentId = rstShipmentExports.Shipment_ID
                    where 
	                    rstSites.SiteName = @siteName and 
	                    rstOrders.OrderNumber = @orderNumber and 
                        rstShipments.ShipmentNumber = @shipmentNumber  
                    ";
            StatementParameters sqlParameters = new StatementParameters();

            sqlParameters.Add("@siteName", identifier.SiteName);
            sqlParameters.Add("@orderNumber", identifier.OrderNumber);
            sqlParameters.Add("@shipmentNumber", identifier.ShipmentNumber);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                helper.ExecuteNonQuery(sql, sqlParameters);
            }
        }
        /// <summary>
        /// Deletes the address data for the specified shipment and address type.
        /// </summary>
        /// <param name="identifier">The shipment identifier.</param>
        /// <param name="address">The address data.</param>
        public static void yb(InternalShipmentIdentifier identifier, Address address)
        {
            // Both arguments are required. Only the AddressType of address is used; its other
            // fields play no part in the delete.
            if (identifier == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentIdentifier");
            if (address == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Address");

            // ROWLOCK asks SQL Server to lock individual rows. The statement removes every row for
            // the shipment that has the matching code. When yo is the only writer, that is at most
            // one row, because yo updates an existing row of the same type instead of inserting a
            // second.
            const string sql = @"delete from rstShipmentReferenceAddresses WITH(ROWLOCK) where Shipment_ID = @shipmentId and ReferenceType = @referenceType";
            // yp turns the AddressType into its stored code and throws for a type missing from
            // addressTypes, so an unmapped type fails before the delete is sent. For
            // AddressType.Bill the code is "H".
            string referenceType = yp(address.AddressType);
            StatementParameters sqlParameters = new StatementParameters();

            sqlParameters.Add("@shipmentId", identifier.InternalShipmentId);
            sqlParameters.Add("@referenceType", referenceType);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                helper.ExecuteNonQuery(sql, sqlParameters);
            }
        }
        /// <summary>
        /// Deletes the attached special services for the specified shipment.
        /// </summary>
        /// <param name="identifier">The shipment identifier.</param>
        public static void yc(InternalShipmentIdentifier identifier)
        {
            // Only the identifier is checked. Its InternalShipmentId drives all five statements
            // below.
            if (identifier == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentIdentifier");

            // The batch removes the shipment's special services, every reference address of the
            // shipment, and its whole freight detail. Units and items are deleted before
            // rstShipmentFreightDetail because this batch finds them by joining through the detail
            // row's Shipment_ID. If the detail row were deleted first, the later statements would
            // have nothing to join on.
            string sql = @"delete from rstShipmentSpecialServices WITH(ROWLOCK) where Shipment_ID = @ShpmtID;
                    delete from rstShipmentReferenceAddresses WITH(ROWLOCK) where Shipment_ID = @ShpmtID;
                    delete rstShipmentFreightDetailUnit from rstShipmentFreightDetail inner join rstShipmentFreightDetailUnit WITH(ROWLOCK) on FreightDetailID = FreightDetail_ID and Shipment_ID = @ShpmtID                    
                    delete rstShipmentFreightDetailItem from rstShipmentFreightDetail inner join rstShipmentFreightDetailItem WITH(ROWLOCK) on FreightDetailID = FreightDetail_ID and Shipment_ID = @ShpmtID
                    delete from rstShipmentFreightDetail WITH(ROWLOCK) where Shipment_ID = @ShpmtID
                    ";
            StatementParameters sqlParameters = new StatementParameters();

            // A single parameter serves all five statements, since each of them refers to
            // @ShpmtID.
            sqlParameters.Add("@ShpmtID", identifier.InternalShipmentId);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                helper.ExecuteNonQuery(sql, sqlParameters, true);
            }
        }
        /// <summary>
        /// Deletes the package-level service with the specified code from the current shipment.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="specialServiceName">Name of the special service.</param>
        public static void yd(InternalShipmentIdentifier identifier, string specialServiceName)
        {
            // Only the service name is checked. identifier is read directly and must not be null.
            if (String.IsNullOrEmpty(specialServiceName))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceName");

            // The name is resolved through rstSpecialServices, so only the shipment's special
            // service rows whose service carries that name are deleted. A name that matches no
            // service deletes nothing and raises no error.
            const string sql = @"
                    Delete rstShipmentSpecialServices WITH(ROWLOCK)
                    from
	                    rstShipmentSpecialServices 
	                    inner join rstSpecialServices on  rstShipmentSpecialServices.SpecialService_ID = rstSpecialServices.SpecialServiceID
                    where 
	                    rstShipmentSpecialServices.Shipment_ID = @shipmentId and 
                        rstSpecialServices.SpecialServiceName = @specialServiceName  
                    ";
            StatementParameters sqlParameters = new StatementParameters();

            sqlParameters.Add("@shipmentId", identifier.InternalShipmentId);
            sqlParameters.Add("@specialServiceName", specialServiceName);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                helper.ExecuteNonQuery(sql, sqlParameters);
            }
        }
        /// <summary>
        /// Deletes the open order group.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        public static void ye(string siteName, string orderNumber, string shipmentNumber)
        {
            // Removes every rstSwog row with the given site name and master order number. Rows are
            // matched on those two columns only.
            const string sql = @"
                    delete
                    from 
                        rstSwog
                    where 
                        SiteName = @siteName and 
                        MasterOrderNumber = @orderNumber 
                    ";
            StatementParameters sqlParameters = new StatementParameters();

            sqlParameters.Add("@siteName", siteName);
            sqlParameters.Add("@orderNumber", orderNumber);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                helper.ExecuteNonQuery(sql, sqlParameters);
            }
        }
        /// <summary>
        /// Purges any un-processed shipments (status of OPEN) and the associated data (packages, special services, etc.) for a 
        /// particular site account. 
        /// </summary>
        /// <param name="account">The site account details.</param>
        public static void yf(Account account)
        {
            // Four statements run in child-to-parent order: package special services, packages,
            // shipment special services, then the shipments themselves. Each statement selects the
            // same shipments: status OPEN and HasShipment = 0, under the account whose site name
            // and account name match. The child rows are therefore gone before the shipment rows
            // they hang from are deleted. Shipments in any other status, or with HasShipment set,
            // are not touched.
            const string sql = @"delete rstPackageSpecialServices
from 
	rstSites 
	inner join rstSiteAccounts on SiteId = Site_Id and SiteName = @rstPackageSpecialServicesSN  and AccountName = @rstPackageSpecialServicesAN
	inner join rstShipments on SiteAccountID = SiteAccount_ID and ShipmentStatus = 'OPEN' and HasShipment = 0
	inner join rstPackages on ShipmentID = Shipment_ID 
	inner join rstPackageSpecialServices on PackageID = Package_ID 
;

delete rstPackages 
from 
	rstSites 
	inner join rstSiteAccounts on SiteId = Site_Id and SiteName = @rstPackagesSN  and AccountName = @rstPackagesAN
	inner join rstShipments on SiteAccountID = SiteAccount_ID and ShipmentStatus = 'OPEN' and HasShipment = 0
	inner join rstPackages on ShipmentID = Shipment_ID 
;
delete rstShipmentSpecialServices 
from 
	rstSites 
	inner join rstSiteAccounts on SiteId = Site_Id and SiteName = @rstShipmentSpecialServicesSN  and AccountName = @rstShipmentSpecialServicesAN
	inner join rstShipments on SiteAccountID = SiteAccount_ID and ShipmentStatus = 'OPEN' and HasShipment = 0 
	inner join rstShipmentSpecialServices on ShipmentID = Shipment_ID 
;

delete rstShipments 
from 
	rstSites 
	inner join rstSiteAccounts on SiteId = Site_Id and SiteName = @rstShipmentsSN  and AccountName = @rstShipmentsAN
	inner join rstShipments on SiteAccountID = SiteAccount_ID and ShipmentStatus = 'OPEN' and HasShipment = 0 
;
                    ";
            // Each statement has its own pair of site and account parameters, and all four pairs
            // carry the same two values. account must not be null, because its properties are read
            // directly.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@rstPackageSpecialServicesSN", account.SiteName);
            parameters.Add("@rstPackageSpecialServicesAN", account.AccountName);
            parameters.Add("@rstPackagesSN", account.SiteName);
            parameters.Add("@rstPackagesAN", account.AccountName);
            parameters.Add("@rstShipmentSpecialServicesSN", account.SiteName);
            parameters.Add("@rstShipmentSpecialServicesAN", account.AccountName);
            parameters.Add("@rstShipmentsSN", account.SiteName);
            parameters.Add("@rstShipmentsAN", account.AccountName);

            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                helper.ExecuteNonQuery(sql, parameters, true);
            }
        }
        /// <summary>
        /// Purges an un-processed shipments (status of OPEN) and the associated data (packages, special services, etc.).
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        public static void yg(string siteName, string orderNumber, string shipmentNumber)
        {
            // Runs as one batch. First, every package of the shipment that has a tracking number
            // is copied, with shipment references and the current time, into rstPackageDeleteLog;
            // packages without a tracking number are deleted without a log row. Then the packages'
            // hazmat, special service and commodity rows go, then all rstSwog rows of the order,
            // then the packages, freight units, items and detail, shipment special services,
            // reference addresses, exports and the shipment. The statements carry no status
            // condition.
            const string sql = @" 
                    insert into rstPackageDeleteLog
                    (
	                    SiteName,
	                    OrderNumber,
	                    ShipmentNumber,
	                    PackageNumber,
	                    TrackingNumber,
	                    ReturnTrackingNumber,
	                    MasterTrackingNumber,
	                    ActualWeight,
	                    [Length],
	                    Width,
	                    Height,
	                    ReferenceP1,
	                    ReferenceP2,
	                    ReservedField1,
	                    ReservedField2,                        
                        ReservedFieldS1,
                        ReferenceS1,
                        ReferenceS2,
                        ReferenceS3,
                        ReferenceS4,
	                    DeleteDateTime
                    )
                    select 
	                    rstSites.SiteName,
	                    rstOrders.OrderNumber,
	                    rstShipments.ShipmentNumber,
	                    rstPackages.PackageNumber,
	                    rstPackages.TrackingNumber,
	                    rstPackages.ReturnTrackingNumber,
	                    rstShipments.MasterTrackingNumber,
	                    rstPackages.ActualWeight,
	                    rstPackages.[Length],
	                    rstPackages.Width,
	                    rstPackages.Height,
	                    rstPackages.ReferenceP1,
	                    rstPackages.ReferenceP2,
	                    rstPackages.ReservedField1,
	                    rstPackages.ReservedField2,
                        rstShipments.ReservedFieldS1,
                        rstShipments.ReferenceS1,
                        rstShipments.ReferenceS2,
                        rstShipments.ReferenceS3,
                        rstShipments.ReferenceS4,
	                    getdate()
                    from 
                        rstSites (nolock)
	                    inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID 
                        inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id 
                        inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID
                    where 
                        rstSites.SiteName = @SiteName and 
                        rstOrders.OrderNumber = @OrderNumber and 
                        rstShipments.ShipmentNumber = @ShipmentNumber and 
                        rstPackages.TrackingNumber is not null
                    ;
                    delete rstPackageHazmat
                    from 
	                    rstSites (nolock)
                        inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID 
	                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id 
	                    inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID
	                    inner join rstPackageHazmat (nolock) on rstPackageHazmat.Package_Id = rstPackages.PackageId
                    where 
	                    rstSites.SiteName = @SiteName and 
	                    rstOrders.OrderNumber = @OrderNumber and 
	                    rstShipments.ShipmentNumber = @ShipmentNumber
                    ;
                    delete rstPackageSpecialServices 
                    from 
	                    rstSites (nolock)
                        inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID 
	                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id 
	                    inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID
	                    inner join rstPackageSpecialServices (nolock) on rstPackageSpecialServices.Package_Id = rstPackages.PackageId
                    where 
	                    rstSites.SiteName = @SiteName and 
	                    rstOrders.OrderNumber = @OrderNumber and 
	                    rstShipments.ShipmentNumber = @ShipmentNumber
                    ;
                    delete rstPackageCommodities
                    from 
	                    rstSites 
                        inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID 
	                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id 
	                    inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID
	                    inner join rstPackageCommodities (nolock) on rstPackageCommodities.Package_Id = rstPackages.PackageId
                    where 
	                    rstSites.SiteName = @SiteName and 
	                    rstOrders.OrderNumber = @OrderNumber and 
	                    rstShipments.ShipmentNumber = @ShipmentNumber
                    ;
                    delete rstSwog 
                    where 
	                    rstSwog.SiteName = @SiteName and 
	                    rstSwog.MasterOrderNumber = @OrderNumber 
                    ;
                    delete rstPackages 
                    from 
	                    rstSites (nolock)
                        inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID 
	                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id 
	                    inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID
                    where 
	                    rstSites.SiteName = @SiteName and 
	                    rstOrders.OrderNumber = @OrderNumber and 
	                    rstShipments.ShipmentNumber = @ShipmentNumber
                    ;
                    delete rstShipmentFreightDetailUnit
                    from 
	                    rstSites (nolock)
                        inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID 
	                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id 
	                    inner join rstShipmentFreightDetail (nolock) on rstShipments.ShipmentID = rstShipmentFreightDetail.Shipment_ID
                        inner join rstShipmentFreightDetailUnit (nolock) on FreightDetailID = FreightDetail_ID
                    where 
	                    rstSites.SiteName = @SiteName and 
	                    rstOrders.OrderNumber = @OrderNumber and 
	                    rstShipments.ShipmentNumber = @ShipmentNumber
                    ;
                    delete rstShipmentFreightDetailItem
                    from 
	                    rstSites (nolock)
                        inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID 
	                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id 
	                    inner join rstShipmentFreightDetail (nolock) on rstShipments.ShipmentID = rstShipmentFreightDetail.Shipment_ID
                        inner join rstShipmentFreightDetailItem (nolock) on FreightDetailID = FreightDetail_ID
                    where 
	                    rstSites.SiteName = @SiteName and 
	                    rstOrders.OrderNumber = @OrderNumber and 
	                    rstShipments.ShipmentNumber = @ShipmentNumber
                    ;
                    delete rstShipmentFreightDetail
                    from 
	                    rstSites (nolock)
                        inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID 
	                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id 
	                    inner join rstShipmentFreightDetail (nolock) on rstShipments.ShipmentID = rstShipmentFreightDetail.Shipment_ID
                    where 
	                    rstSites.SiteName = @SiteName and 
	                    rstOrders.OrderNumber = @OrderNumber and 
	                    rstShipments.ShipmentNumber = @ShipmentNumber
                    ;
                    delete rstShipmentSpecialServices 
                    from 
	                    rstSites (nolock)
                        inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID 
	                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id 
	                    inner join rstShipmentSpecialServices (nolock) on rstShipments.ShipmentID = rstShipmentSpecialServices.Shipment_ID
                    where 
	                    rstSites.SiteName = @SiteName and 
	                    rstOrders.OrderNumber = @OrderNumber and 
	                    rstShipments.ShipmentNumber = @ShipmentNumber
                    ;
                    delete rstShipmentReferenceAddresses 
                    from 
	                    rstSites (nolock)
                        inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID 
	                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id 
	                    inner join rstShipmentReferenceAddresses (nolock) on rstShipments.ShipmentID = rstShipmentReferenceAddresses.Shipment_ID
                    where 
	                    rstSites.SiteName = @SiteName and 
	                    rstOrders.OrderNumber = @OrderNumber and 
	                    rstShipments.ShipmentNumber = @ShipmentNumber
                    ;
                    delete rstShipmentExports 
                    from 
	                    rstSites (nolock)
                        inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID 
	                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id 
	                    inner join rstShipmentExports (nolock) on rstShipments.ShipmentID = rstShipmentExports.Shipment_ID
                    where 
	                    rstSites.SiteName = @SiteName and 
	                    rstOrders.OrderNumber = @OrderNumber and 
	                    rstShipments.ShipmentNumber = @ShipmentNumber
                    ;
                    delete rstShipments 
                    from 
	                    rstSites (nolock)
                        inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID 
	                    inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id 
                    where 
	                    rstSites.SiteName = @SiteName and 
	                    rstOrders.OrderNumber = @OrderNumber and 
	                    rstShipments.ShipmentNumber = @ShipmentNumber
                    ;
                    delete rstOrders 
                    from 
	                    rstSites (nolock)
	                    inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID 
                        left join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id
                    where 
	                    rstSites.SiteName = @SiteName and 
	                    rstOrders.OrderNumber = @OrderNumber and 
                        rstShipments.ShipmentId is null
                    ";
            // All statements share the same three named parameters, so every step targets the same
            // site, order and shipment.
            StatementParameters parameters = new StatementParameters();

            parameters.Add("@SiteName", siteName);
            parameters.Add("@OrderNumber", orderNumber);
            parameters.Add("@ShipmentNumber", shipmentNumber);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                // The last statement deletes the order only when its left join finds no remaining
                // shipment. When an order has two shipments, purging the first leaves the order
                // row in place because the other shipment still joins to it; purging the second
                // then removes the order too.
                helper.ExecuteNonQuery(sql, parameters, true);
            }
        }

        /// <summary>
        /// Gets the list of closed accounts.
        /// </summary>
        /// <param name="identifier">The account identifier.</param>
        /// <param name="dates">The dates for the request.</param>
        /// <returns></returns>
        public static List<ClosedAccount> dB(AccountIdentifier identifier, DateFilter dates)
        {
            // Both arguments are required. Within identifier, any null or empty field acts as a
            // wildcard rather than an error.
            if (identifier == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "AccountIdentifier");
            if (dates == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "DateFilter");

            // Each coalesce(NullIf(@x,''),column) term compares the column with itself when the
            // parameter is empty, which matches every non-null value. An empty site, carrier,
            // account name or account number therefore places no restriction. The two datediff
            // terms compare whole days, so a close at any time on the begin day or the end day is
            // included. Grouping by the five selected columns collapses the per-package join rows
            // into one row per close number and account.
            const string sql = @"
                            select 
	                            SiteName, 
	                            CarrierAbbreviation,  	
	                            AccountName, 
	                            AccountNumber, 
	                            CloseNumber 
                            from 
	                            rstSites (nolock)
	                            inner join rstSiteAccounts (nolock) on SiteId = Site_Id 	
	                            inner join rstShipments (nolock) on SiteAccountId = SiteAccount_Id
	                            inner join rstPackages (nolock) on ShipmentId = Shipment_Id 
	                            inner join rstCarrierServices (nolock) on CarrierServiceId = CarrierService_Id 
	                            inner join rstCarriers (nolock) on CarrierId = Carrier_Id 
                            where 
	                            CloseNumber is not null and 
	                            datediff(d, @CloseDateBegin,CloseDateTime) >= 0 and datediff(d, @CloseDateEnd,CloseDateTime) <= 0 and 
	                            SiteName = coalesce(NullIf(@SiteName,''),SiteName) and 
	                            CarrierAbbreviation = coalesce(NullIf(@CarrierAbbreviation,''),CarrierAbbreviation) and 
	                            AccountName = coalesce(NullIf(@AccountName,''),AccountName) and 
	                            AccountNumber = coalesce(NullIf(@AccountNumber,''),AccountNumber)
                            group by 
	                            SiteName, 
	                            CarrierAbbreviation,  	
	                            AccountName, 
	                            AccountNumber, 
	                            CloseNumber
                            ";
            StatementParameters sqlParameters = new StatementParameters();

            // An unset BeginDate, equal to DateTime.MinValue, is replaced by the fixed date parsed
            // here. EndDate is always passed as given.
            sqlParameters.Add("@CloseDateBegin", dates.BeginDate.Equals(DateTime.MinValue) ? DateTime.Parse("1/1/1980") : dates.BeginDate);
            sqlParameters.Add("@CloseDateEnd", dates.EndDate);
            // Null identifier fields are sent as empty strings, so that the NullIf terms in the
            // query treat them as wildcards.
            sqlParameters.Add("@SiteName", identifier.SiteName ?? String.Empty);
            sqlParameters.Add("@CarrierAbbreviation", identifier.CarrierAbbreviation ?? String.Empty);
            sqlParameters.Add("@AccountName", identifier.SiteAccountName ?? String.Empty);
            sqlParameters.Add("@AccountNumber", identifier.SiteAccountNumber ?? String.Empty);
            // An empty list, not null, is returned when no close matches the filters.
            List<ClosedAccount> accounts = new List<ClosedAccount>();
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = helper.ExecuteReader(sql, sqlParameters))
                {
                    while (reader.Read())
                    {
                        // Every column is read with ToString, so each field of the result is a
                        // string. A database NULL would become an empty string.
                        accounts.Add(new ClosedAccount
                        {
                            CloseNumber = reader["CloseNumber"].ToString(),
                            AccountIdentifier = new AccountIdentifier
                            {
                                SiteName = reader["SiteName"].ToString(),
                                CarrierAbbreviation = reader["CarrierAbbreviation"].ToString(),
                                SiteAccountName = reader["AccountName"].ToString(),
                                SiteAccountNumber = reader["AccountNumber"].ToString()
                            }
                        });
                    }
                }
                return accounts;
            }
        }
        /// <summary>
        /// Gets the list of closes.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="carrierAbbreviation">The carrier abbreviation.</param>
        /// <param name="accountNumber">The account name.</param>
        /// <param name="closeNumber">The close number.</param>
        /// <param name="closeDate">The close date.</param>
        /// <param name="transmitStatus">The transmit status.</param>
        /// <returns></returns>
        public static List<CloseSummary> dC(string siteName, string carrierAbbreviation, string accountNumber, string closeNumber, DateTime? closeDate, CloseSummaryTransmitStatus transmitStatus)
        {
            // Only the site is mandatory. Every other filter falls back to a wildcard when it is
            // not given.
            if (string.IsNullOrEmpty(siteName))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Site Name");

            // Each filter is written as a CASE so that a sentinel disables it: '*' for carrier and
            // account number, a close number of zero or less, an empty close date, and an empty
            // transmit status. When a close date is given, datediff in days must be 0, so any time
            // on that day matches. The transmit filter maps 'Sent' to IsTransmitted = 1 and
            // 'NotSent' to 0; any other value places no restriction.
            const string sql = @"
                            select 
	                            t.SiteName,
	                            t.CarrierAbbreviation,
                                t.AccountNumber,
	                            t.PackageCount,
	                            t.CloseNumber,
	                            t.CloseDateTime,
	                            t.LastPackageDateTime,
	                            t.IsTransmitted
                            from 
	                            rstCloseSummary (nolock) t
                            where 
	                            t.SiteName = @SiteName and 
	                            t.CarrierAbbreviation = case when @CarrierAbbreviationTest = '*' then t.CarrierAbbreviation else @CarrierAbbreviation end and 
	                            t.AccountNumber = case when @AccountNumberTest = '*' then t.AccountNumber else @AccountNumber end and 
	                            t.CloseNumber = case when @CloseNumberTest <= 0 then t.CloseNumber else @CloseNumber end and 
	                            case when NullIf(@CloseDateTest,'') IS NULL then 0 else datediff(d,@CloseDate,t.CloseDateTime) end = 0 and
	                            t.IsTransmitted = case when NullIf(@TransmitStatusA,'') IS NULL then t.IsTransmitted when @TransmitStatusB = 'Sent' then 1 when @TransmitStatusC = 'NotSent' then 0 else t.IsTransmitted end
                            ";
            StatementParameters sqlParameters = new StatementParameters();

            sqlParameters.Add("@SiteName", siteName);
            // Each filter value is bound twice: once under a Test name used in the CASE condition,
            // and once for the comparison itself. Both copies carry the same value, so an empty
            // carrier becomes "*" in both and the CASE compares the column with itself.
            sqlParameters.Add("@CarrierAbbreviationTest", String.IsNullOrEmpty(carrierAbbreviation) ? "*" : carrierAbbreviation);
            sqlParameters.Add("@CarrierAbbreviation", String.IsNullOrEmpty(carrierAbbreviation) ? "*" : carrierAbbreviation);
            sqlParameters.Add("@AccountNumberTest", String.IsNullOrEmpty(accountNumber) ? "*" : accountNumber);
            sqlParameters.Add("@AccountNumber", String.IsNullOrEmpty(accountNumber) ? "*" : accountNumber);
            // Both close-number copies come from the same ShipmentHelpers call on closeNumber, so
            // the "<= 0" test and the compared value always agree.
            sqlParameters.Add("@CloseNumberTest", ShipmentHelpers.fr(closeNumber));
            sqlParameters.Add("@CloseNumber", ShipmentHelpers.fr(closeNumber));
            // The date is sent as a short date string, so only its date part reaches the day
            // comparison. No date gives an empty string, which NullIf turns into NULL, and that
            // disables the date filter.
            sqlParameters.Add("@CloseDateTest", closeDate.HasValue ? closeDate.Value.ToShortDateString() : String.Empty);
            sqlParameters.Add("@CloseDate", closeDate.HasValue ? closeDate.Value.ToShortDateString() : String.Empty);
            // The same enum value goes to all three transmit placeholders, and the query compares
            // it with the strings 'Sent' and 'NotSent'.
            sqlParameters.Add("@TransmitStatusA", transmitStatus);
            sqlParameters.Add("@TransmitStatusB", transmitStatus);
            sqlParameters.Add("@TransmitStatusC", transmitStatus);
            List<CloseSummary> closeList = new List<CloseSummary>();
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = helper.ExecuteReader(sql, sqlParameters))
                {
                    while (reader.Read())
                    {
                        // PackageCount is kept as a string. The two timestamps are converted to
                        // DateTime and IsTransmitted to bool.
                        closeList.Add(new CloseSummary
                        {
                            SiteName = reader["SiteName"].ToString(),
                            CarrierAbbreviation = reader["CarrierAbbreviation"].ToString(),
                            AccountNumber = reader["AccountNumber"].ToString(),
                            PackageCount = reader["PackageCount"].ToString(),
                            CloseNumber = reader["CloseNumber"].ToString(),
                            CloseDateTime = Convert.ToDateTime(reader["CloseDateTime"]),
                            LastPackageDateTime = Convert.ToDateTime(reader["LastPackageDateTime"]),
                            IsTransmitted = Convert.ToBoolean(reader["IsTransmitted"])
                        });
                    }
                }
                return closeList;
            }
        }
        #endregion Public Static Methods

        /// <summary>
        /// Resolves the order, workstation, ship-to country and site account ids in one stored
        /// procedure call. When the procedure returns no row, the yF is returned with its fields
        /// left at their defaults, and yi passes those defaults on to pelreto_AddShipment.
        /// </summary>
        private static yF PrepareAddShipment(string siteName, string orderNumber, string workstationName, string shipToCountryName, string siteAccountNumber)
        {
            // Holds the procedure name only. ExecuteReaderProcedure below runs it as a stored
            // procedure rather than as SQL text.
            const string sql = @"pelreto_PrepareAddShipment";
            StatementParameters parameters = new StatementParameters();

            parameters.Add("@siteName", siteName);
            parameters.Add("@orderNumber", orderNumber);
            parameters.Add("@shipToCountry", shipToCountryName);
            parameters.Add("@workstationName", workstationName);
            parameters.Add("@accountNumber", siteAccountNumber);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = helper.ExecuteReaderProcedure(sql, parameters))
                {
                    yF ids = new yF();

                    // Only the first row is read. Any further rows the procedure returns are
                    // ignored.
                    if (reader.Read())
                    {
                        ids.yM = ShipmentHelpers.fr(reader["OrderID"]);
                        ids.yP = ShipmentHelpers.fr(reader["WorkstationId"]);
                        ids.yS = ShipmentHelpers.fr(reader["CountryId"]);
                        ids.yV = ShipmentHelpers.fr(reader["SiteAccountId"]);
                    }

                    return ids;
                }
            }
        }
        /// <summary>
        /// Adds the new shipment to the database.
        /// </summary>
        /// <param name="shipment">The shipment.</param>
        /// <returns>An integer.</returns>
        public static int yi(Shipment shipment)
        {
            // Missing Reference and SiteAccount objects are replaced on the caller's shipment
            // itself, so both are non-null after the call. ShipmentIdentifier, ShipToAddress and
            // ShipFromAddress get no such default and must already be set.
            if (shipment.Reference == null)
                shipment.Reference = new ShipmentReference();
            if (shipment.SiteAccount == null)
                shipment.SiteAccount = new AccountIdentifier();
            // The requested service becomes the SiteServiceCode when the item is a SiteService,
            // and otherwise whatever the item's ToString returns. With no RequestedService it
            // stays an empty string.
            String requestedService = String.Empty;
            if (shipment.RequestedService != null)
                if (shipment.RequestedService.Item is SiteService)
                    requestedService = ((SiteService)shipment.RequestedService.Item).SiteServiceCode;
                else
                    requestedService = shipment.RequestedService.Item.ToString();
            // Foreign keys are resolved in a separate procedure call before the insert. The lookup
            // uses site, order, workstation, ship-to country name and site account number.
            yF ids = PrepareAddShipment(shipment.ShipmentIdentifier.SiteName, shipment.ShipmentIdentifier.OrderNumber, shipment.ShippedAtWorkstation, shipment.ShipToAddress.CountryName, shipment.SiteAccount.SiteAccountNumber);
            StatementParameters parms = new StatementParameters();
            parms.Add("@Order_ID", ids.yM);
            parms.Add("@Workstation_ID", ids.yP);
            parms.Add("@ShipToCountry_ID", ids.yS);
            parms.Add("@SiteAccount_ID", ids.yV);
            parms.Add("@ShipmentNumber", shipment.ShipmentIdentifier.ShipmentNumber);
            // Each optional address text is sent as an empty string when it is null, so the
            // procedure does not receive a null for these strings.
            parms.Add("@ShipToCustomer", shipment.ShipToAddress.CustomerName ?? string.Empty);
            parms.Add("@ShipToCompany", shipment.ShipToAddress.CompanyName ?? string.Empty);
            parms.Add("@ShipToContact", shipment.ShipToAddress.ContactName ?? string.Empty);
            parms.Add("@ShipToAddress1", shipment.ShipToAddress.AddressLine1 ?? string.Empty);
            parms.Add("@ShipToAddress2", shipment.ShipToAddress.AddressLine2 ?? string.Empty);
            parms.Add("@ShipToAddress3", shipment.ShipToAddress.AddressLine3 ?? string.Empty);
            parms.Add("@ShipToCity", shipment.ShipToAddress.City ?? string.Empty);
            parms.Add("@ShipToState", shipment.ShipToAddress.State ?? string.Empty);
            parms.Add("@ShipToZip", shipment.ShipToAddress.PostalCode ?? string.Empty);
            parms.Add("@ShipToPhone", shipment.ShipToAddress.PhoneNumber ?? string.Empty);
            parms.Add("@ShipToReference", shipment.ShipToAddress.ReferenceNumber ?? string.Empty);
            parms.Add("@FromCompany", shipment.ShipFromAddress.CompanyName ?? string.Empty);
            parms.Add("@FromContact", shipment.ShipFromAddress.ContactName ?? string.Empty);
            parms.Add("@FromAddress1", shipment.ShipFromAddress.AddressLine1 ?? string.Empty);
            parms.Add("@FromCity", shipment.ShipFromAddress.City ?? string.Empty);
            parms.Add("@FromState", shipment.ShipFromAddress.State ?? string.Empty);
            parms.Add("@FromZip", shipment.ShipFromAddress.PostalCode ?? string.Empty);
            parms.Add("@FromPhone", shipment.ShipFromAddress.PhoneNumber ?? string.Empty);
            parms.Add("@FromReference", shipment.ShipFromAddress.ReferenceNumber ?? string.Empty);
            parms.Add("@TotalPackages", shipment.PackageCountForLabels);
            // A date in 1980 or earlier is sent as an empty string, and any later date as its
            // short date string. DateTime.MinValue, whose year is 1, therefore goes as an empty
            // string.
            parms.Add("@InhandDate", shipment.InhandDate == null || shipment.InhandDate.Date.Year <= 1980 ? string.Empty : shipment.InhandDate.Date.ToShortDateString());
            parms.Add("@RequestedService", requestedService);
            parms.Add("@ProductCode", shipment.Reference.ProductCode ?? string.Empty);
            parms.Add("@InternalShipmentNumber", shipment.Reference.InternalShipmentNumber ?? string.Empty);
            // ShippedByUserName is not given the empty-string default that most string fields here
            // get, so a null is passed through as it is.
            parms.Add("@UserName", shipment.Reference.ShippedByUserName);
            parms.Add("@NonOrderShipment", shipment.Reference.NonOrderShipment);
            parms.Add("@ShipmentHandlingCharge", shipment.ShipmentHandlingCharge);
            parms.Add("@EmailAddressFrom", shipment.ShipFromAddress.EmailAddress ?? string.Empty);
            parms.Add("@EmailAddressTo", shipment.ShipToAddress.EmailAddress ?? string.Empty);
            parms.Add("@ReferenceS1", shipment.Reference.ReferenceS1 ?? string.Empty);
            parms.Add("@ReferenceS2", shipment.Reference.ReferenceS2 ?? string.Empty);
            parms.Add("@ReferenceS3", shipment.Reference.ReferenceS3 ?? string.Empty);
            parms.Add("@ReferenceS4", shipment.Reference.ReferenceS4 ?? string.Empty);

            try
            {
                using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
                {
                    // The procedure's scalar is unboxed as int. -1 is how it reports an existing
                    // shipment; any other value is returned to the caller unchanged.
                    int resultVal = (int)(helper.ExecuteScalarProcedure("pelreto_AddShipment", parms));
                    // The exception carries the order number and the shipment number for its
                    // message.
                    if (resultVal == -1)
                        throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShipmentAlreadyExists, shipment.ShipmentIdentifier.OrderNumber, shipment.ShipmentIdentifier.ShipmentNumber);
                    return resultVal;
                }
            }
            catch (TransactionFailedDataAccessException e)
            {
                // When the client wraps a SqlException in TransactionFailedDataAccessException,
                // the wrapped error list is scanned for the duplicate-key numbers. A duplicate
                // then reports ShipmentAlreadyExists, just as the -1 result does.
                SqlException sqlEx = e.InnerException as SqlException;
                if (sqlEx != null && sqlEx.Errors != null)
                {
                    for (int i = 0; i < sqlEx.Errors.Count; i++)
                    {
                        if (sqlEx.Errors[i].Number == 2601) // Unique Index
                            throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShipmentAlreadyExists, shipment.ShipmentIdentifier.OrderNumber, shipment.ShipmentIdentifier.ShipmentNumber);
                        if (sqlEx.Errors[i].Number == 2627) // Unique Constraint
                            throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShipmentAlreadyExists, shipment.ShipmentIdentifier.OrderNumber, shipment.ShipmentIdentifier.ShipmentNumber);
                    }
                }
                // Any other failure is rethrown with a bare throw, so the original exception and
                // its stack trace reach the caller.
                throw;
            }
            catch (SqlException e)
            {
                // Applies the same duplicate-key mapping when the SqlException arrives unwrapped.
                if (e.Errors != null)
                {
                    for (int i = 0; i < e.Errors.Count; i++)
                    {
                        if (e.Errors[i].Number == 2601) // Unique Index
                            throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShipmentAlreadyExists, shipment.ShipmentIdentifier.OrderNumber, shipment.ShipmentIdentifier.ShipmentNumber);
                        if (e.Errors[i].Number == 2627) // Unique Constraint
                            throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShipmentAlreadyExists, shipment.ShipmentIdentifier.OrderNumber, shipment.ShipmentIdentifier.ShipmentNumber);
                    }
                }
                throw;
            }
        }
        /// <summary>
        /// Adds the package level service to the current shipment.
        /// </summary>
        /// <param name="service">The current service.</param>
        /// <param name="identifier">The shipment identifier.</param>
        /// <param name="item">The special service.</param>
        public static void yj(SiteService service, InternalShipmentIdentifier identifier, SpecialService item)
        {
            // The special service must be supported by the site service, which is looked up by
            // site name, carrier abbreviation and site service code; otherwise the method throws
            // before anything is written. service, identifier and item must not be null.
            if (!new ShippingService(identifier.SiteName, service.CarrierAbbreviation, service.SiteServiceCode).IsSpecialServiceSupported(item.SpecialServiceName))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Validation.SpecialService.NotValidForRequestedService, item.SpecialServiceName);

            // Only for carriers accepted by RequiresAccountNumber: when the first option has a Value1 parameter
            // equal to "Amount is Flat Fee" (case-insensitive), its Amount parameter becomes the
            // item's PubCharge. This overwrites whatever PubCharge the caller supplied.
            if (CarrierRatingServiceFactory.RequiresAccountNumber(service.CarrierAbbreviation) && item.SpecialServiceOptions != null
                && item.SpecialServiceOptions.Length > 0 && item.SpecialServiceOptions[0].SpecialServiceParameters != null
                && item.SpecialServiceOptions[0].SpecialServiceParameters.Length > 0)
            {
                var flatFee = item.SpecialServiceOptions[0].SpecialServiceParameters.FirstOrDefault(x => x.Name == "Value1" 
                    && string.Compare(x.Value, "Amount is Flat Fee", true) == 0);
                if (flatFee != null)
                {
                    var amount = item.SpecialServiceOptions[0].SpecialServiceParameters.FirstOrDefault(x => x.Name == "Amount");
                    if (amount != null)
                    {
                        item.PubCharge = ShipmentHelpers.ft(amount.Value);
                    }
                }
            }

            ReferenceValue settings = new ReferenceValue(item);
            // The keys are looked up by carrier, carrier service code, service name and the first
            // option's Value. item.SpecialServiceOptions must therefore hold at least one option
            // here, including for carriers that skip the flat-fee block above.
            SpecialServiceKeys special = WeltaZo.DataAccess.SpecialServiceKeysRepository.GetSpecialServiceKeys(service.CarrierAbbreviation, service.CarrierServiceCode, item.SpecialServiceName, item.SpecialServiceOptions[0].Value);
            // A combination that has no keys throws NotValidForRequestedService, and the option
            // value is appended to the service name in the message.
            if (special == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Validation.SpecialService.NotValidForRequestedService, item.SpecialServiceName + " with value " + item.SpecialServiceOptions[0].Value);
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@shipmentId", identifier.InternalShipmentId);
            parameters.Add("@carrierServiceId", special.CarrierServiceId);
            parameters.Add("@specialServiceId", special.SpecialServiceId);
            // A missing SpecialServiceTypeId is sent as -1.
            parameters.Add("@specialServiceTypeId", special.SpecialServiceTypeId.GetValueOrDefault(-1));
            parameters.Add("@amount", ShipmentHelpers.fs(settings.Amount, decimal.MinusOne));
            parameters.Add("@value1", settings.FirstValue);
            parameters.Add("@value2", settings.SecondValue);
            parameters.Add("@value3", settings.ThirdValue);
            // PubCharge and NegCharge go to the procedure as they stand on item. That includes a
            // PubCharge replaced by the flat-fee amount above.
            parameters.Add("@pubCharge", item.PubCharge);
            parameters.Add("@negCharge", item.NegCharge);
            try
            {
                using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
                {
                    helper.ExecuteNonQueryProcedure("pelreto_AddShipmentSpecialService", parameters);
                }
            }
            catch (TransactionFailedDataAccessException e)
            {
                // Foreign-key (547) and duplicate-key errors become
                // CreateShipmentSpecialServicesFailed, and the SqlException is passed to the new
                // exception. Any other error is rethrown unchanged.
                SqlException sqlEx = e.InnerException as SqlException;
                if (sqlEx != null)
                {
                    if (sqlEx.Errors != null)
                    {
                        for (int i = 0; i < sqlEx.Errors.Count; i++)
                        {
                            if (sqlEx.Errors[i].Number == 547) //fk
                                throw ShipmentHelpers.CreateException(sqlEx, MessageKeys.Exceptions.Shipping.CreateShipmentSpecialServicesFailed);
                            if (sqlEx.Errors[i].Number == 2601) // Unique Index
                                throw ShipmentHelpers.CreateException(sqlEx, MessageKeys.Exceptions.Shipping.CreateShipmentSpecialServicesFailed);
                            if (sqlEx.Errors[i].Number == 2627) // Unique Constraint
                                throw ShipmentHelpers.CreateException(sqlEx, MessageKeys.Exceptions.Shipping.CreateShipmentSpecialServicesFailed);
                        }
                    }
                }
                throw;
            }
            catch (SqlException e)
            {
                // Applies the same mapping when the SqlException arrives unwrapped.
                if (e.Errors != null)
                {
                    for (int i = 0; i < e.Errors.Count; i++)
                    {
                        if (e.Errors[i].Number == 547) //fk
                            throw ShipmentHelpers.CreateException(e, MessageKeys.Exceptions.Shipping.CreateShipmentSpecialServicesFailed);
                        if (e.Errors[i].Number == 2601) // Unique Index
                            throw ShipmentHelpers.CreateException(e, MessageKeys.Exceptions.Shipping.CreateShipmentSpecialServicesFailed);
                        if (e.Errors[i].Number == 2627) // Unique Constraint
                            throw ShipmentHelpers.CreateException(e, MessageKeys.Exceptions.Shipping.CreateShipmentSpecialServicesFailed);
                    }
                }
                throw;
            }
        }
        /// <summary>
        /// Updates the shipment used for rate shop.
        /// </summary>
        /// <param name="identifier">The shipment identifier.</param>
        /// <param name="service">The Site Service.</param>
        /// <param name="accountIdentifier">The Account Identifier.</param>
        public static void yk(ShipmentIdentifier identifier, SiteService service, AccountIdentifier accountIdentifier)
        {
            // A null accountIdentifier is replaced by a new one so that SiteAccountNumber can be
            // read. When that number matches no account of the site, the subquery sets
            // SiteAccount_Id to NULL.
            if (accountIdentifier == null)
                accountIdentifier = new AccountIdentifier();
            // RequestedService and ActualService both receive the site service code.
            // CarrierService_Id comes from a scalar subquery on carrier abbreviation plus carrier
            // service code, and SiteAccount_Id from one on site plus account number; a subquery
            // with no match writes NULL. Only the shipment matched by site, order and shipment
            // number is updated.
            const string sql = @"
                        update rstShipments set 
	                        RequestedService = @Requested,
                            ActualService = @Actual,
                            CarrierService_Id = (select CarrierServiceId from rstCarrierServices (nolock) inner join rstCarriers (nolock) on Carrier_Id = CarrierID and CarrierAbbreviation = @Carrierabbreviation and ServiceCode = @CarrierService),
                            SiteAccount_Id = (select SiteAccountId from rstSiteAccounts (nolock) inner join rstSites (nolock) on SiteID = Site_Id and SiteName = @AccountSite and AccountNumber = @AccountNumber)
                        from 
	                        rstSites 
	                        inner join rstOrders on SiteId = Site_Id and SiteName = @SiteName
	                        inner join rstShipments on OrderId = Order_ID and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber 
                        ;
                            ";
            StatementParameters sqlParameters = new StatementParameters();

            sqlParameters.Add("@Requested", service.SiteServiceCode);
            sqlParameters.Add("@Actual", service.SiteServiceCode);
            sqlParameters.Add("@Carrierabbreviation", service.CarrierAbbreviation);
            sqlParameters.Add("@CarrierService", service.CarrierServiceCode);
            // The account is searched under the shipment's own site, so an account number that
            // belongs to another site does not match.
            sqlParameters.Add("@AccountSite", identifier.SiteName);
            sqlParameters.Add("@AccountNumber", accountIdentifier.SiteAccountNumber);
            sqlParameters.Add("@SiteName", identifier.SiteName);
            sqlParameters.Add("@OrderNumber", identifier.OrderNumber);
            sqlParameters.Add("@ShipmentNumber", identifier.ShipmentNumber);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                helper.ExecuteNonQuery(sql, sqlParameters);
            }
        }
        /// <summary>
        /// Updates the identified reference number.
        /// </summary>
        /// <param name="identifier">The internal identifier.</param>
        /// <param name="addressType">Type of the address.</param>
        /// <param name="referenceNumber">The reference number.</param>
        public static void yl(InternalShipmentIdentifier identifier, AddressType addressType, string referenceNumber)
        {
            // Changes only ReferenceNumber on the reference address of the given type. When the
            // shipment has no row of that type, nothing is updated and no row is created.
            string sql = @"update rstShipmentReferenceAddresses set 
	ReferenceNumber = @referenceNumber 
where 
	Shipment_Id = @shipmentId and 
	ReferenceType = @referenceType
";
            StatementParameters sqlParameters = new StatementParameters();

            // A null reference number is stored as an empty string, not as NULL.
            sqlParameters.Add("@referenceNumber", referenceNumber ?? string.Empty);
            sqlParameters.Add("@shipmentId", identifier.InternalShipmentId);
            // yp throws for an AddressType missing from addressTypes, before the statement is
            // sent.
            sqlParameters.Add("@referenceType", yp(addressType));
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                helper.ExecuteNonQuery(sql, sqlParameters);
            }
        }
        /// <summary>
        /// Updates the shipment type to support output to rate shop
        /// </summary>
        /// <param name="identifier">The internal identifier.</param>
        /// <param name="rateShopGroup">The rate shop group to set.</param>
        public static void ym(ShipmentIdentifier identifier, string rateShopGroup)
        {
            // Puts the rate shop group name into RequestedService and clears ActualService,
            // CarrierService_Id and SiteAccount_Id, which leaves the shipment with no carrier
            // service or account. yk writes the same four columns from a chosen SiteService.
            const string sql = @"
                        update rstShipments set 
	                        RequestedService = @Requested,
                            ActualService = null,
                            CarrierService_Id = null,
                            SiteAccount_Id = null
                        from 
	                        rstSites 
	                        inner join rstOrders on SiteId = Site_Id and SiteName = @SiteName
	                        inner join rstShipments on OrderId = Order_ID and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber 
                        ;
                            ";
            StatementParameters sqlParameters = new StatementParameters();

            // identifier must not be null. Its three keys select the one shipment to update.
            sqlParameters.Add("@Requested", rateShopGroup);
            sqlParameters.Add("@SiteName", identifier.SiteName);
            sqlParameters.Add("@OrderNumber", identifier.OrderNumber);
            sqlParameters.Add("@ShipmentNumber", identifier.ShipmentNumber);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                helper.ExecuteNonQuery(sql, sqlParameters);
            }
        }
        /// <summary>
        /// Creates the shipment export.
        /// </summary>
        /// <param name="identifier">The shipment identifier.</param>
        /// <param name="item">The item.</param>
        public static void yn(ShipmentIdentifier identifier, ShipmentExport item)
        {
            // Null sub-objects are replaced on the caller's item, so the nested property reads
            // below do not meet null. The caller's item keeps these new empty objects after the
            // call.
            if (item.CommodityOrigin == null)
                item.CommodityOrigin = new ShipmentExportCommodityOrigin();
            if (item.CommercialInvoice == null)
                item.CommercialInvoice = new ShipmentExportCommercialInvoice();
            if (item.SenderIdentificationNumber == null)
                item.SenderIdentificationNumber = new IdentificationNumber();
            if (item.RecipientIdentificationNumber == null)
                item.RecipientIdentificationNumber = new IdentificationNumber();
            if (item.ExporterIdentificationNumber == null)
                item.ExporterIdentificationNumber = new IdentificationNumber();

            // The batch first deletes any existing export row of the shipment, then inserts one
            // new row, so each call replaces the export rather than adding a second one. Each
            // optional column is written as NULL when its Test parameter has length 0. The two
            // country columns hold rstCountries ids looked up by country name. Among the value
            // columns, AESFilingStatus is the only one written without such a test.
            const string sql = @"
                        Delete from rstShipmentExports 
                        from 
                            rstSites 
                            inner join rstOrders on SiteId = Site_Id and SiteName = @DeleteSiteName
                            inner join rstShipments on OrderId = Order_ID and OrderNumber = @DeleteOrderNumber and ShipmentNumber = @DeleteShipmentNumber 
	                        inner join rstShipmentExports on ShipmentId = Shipment_ID
                        ;
                        insert into rstShipmentExports
                        (
                            Shipment_ID,
                            UltDestCountry_ID,
                            CommodityOriginCountry_ID,
                            SenderEIN,
                            SenderIDType,
                            ExporterEIN,
                            ExporterIDType,
                            RecipientEIN,
                            PartiesRelated,
                            DescriptionOfGoods,
                            TermsOfShipment,
                            ReasonForExport,
                            CurrencyType,
                            CurrencyRate,
                            FTSRExcemptionNumber,
                            XTNSuffixNumber,
                            DocumentsOnlyFlag,
                            DocumentType,
                            NAFTAFlag,
                            CIFlag,
                            CIType,
                            CIFreightCharge,
                            CIFreightChargeType,
                            CIInsuranceCharge,
                            CIInsuranceChargeType,
                            CIOtherCharge,
                            CITransCount,
                            CIMiscCharge,
                            CIDiscountRebate,
                            CINumber,
                            CIDeclarationStatement,
                            CIDestControlStatement,
                            CIAdditionalComments,
                            COType,
                            COCode,
                            AESFilingStatus,
                            AESTransNumber,
                            RoutedTransIndicator,
                            ExportInformationCode,
                            PowerOfAttorney,
                            PackagingType,
                            AcSmtPowerOfAttorneyCategoryCd,
                            AESExemptionLegend,
                            UltimateConsigneeType,
                            USStateofOriginCode,
                            InbondCode,
                            InbondNumber,
                            FTZIdentifier,
                            ApprovedCommunityMemberNum,
                            DDTCUSMLCategoryCode,
                            DDTCEligiblePartyCertificationInd,
                            LicenseType,
                            DDTCRegistrationNum,
                            ForeignDomesticOriginInd,
                            DDTCQuantity,
                            DDTCUnitofMeasureCode,
                            LicenseLineValue,
                            DDTCSignificantMilitaryEquipmentSMEInd
                        )
                        select
                            (select ShipmentId from rstSites (nolock) inner join rstOrders (nolock) on SiteId = Site_Id and SiteName = @SiteName inner join rstShipments on OrderId = Order_ID and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber),
                            case when len(@UltDestCountry_IDTest) = 0 then null else (select CountryId from rstCountries (nolock) where CountryName = @UltDestCountry_ID) end,
                            case when len(@CommodityOriginCountry_IDTest) = 0 then null else (select CountryId from rstCountries (nolock) where CountryName = @CommodityOriginCountry_ID) end,
                            case when len(@SenderEINTest) = 0 then null else @SenderEIN end,
                            case when len(@SenderIDTypeTest) = 0 then null else @SenderIDType end,
                            case when len(@ExporterEINTest) = 0 then null else @ExporterEIN end,
                            case when len(@ExporterIDTypeTest) = 0 then null else @ExporterIDType end,
                            case when len(@RecipientEINTest) = 0 then null else @RecipientEIN end,
                            case when len(@PartiesRelatedTest) = 0 then null else @PartiesRelated end,
                            case when len(@DescriptionOfGoodsTest) = 0 then null else @DescriptionOfGoods end,
                            case when len(@TermsOfShipmentTest) = 0 then null else @TermsOfShipment end,
                            case when len(@ReasonForExportTest) = 0 then null else @ReasonForExport end,
                            case when len(@CurrencyTypeTest) = 0 then null else @CurrencyType end,
                            case when len(@CurrencyRateTest) = 0 then null else @CurrencyRate end,
                            case when len(@FTSRExcemptionNumberTest) = 0 then null else @FTSRExcemptionNumber end,
                            case when len(@XTNSuffixNumberTest) = 0 then null else @XTNSuffixNumber end,
                            case when len(@DocumentsOnlyFlagTest) = 0 then null else @DocumentsOnlyFlag end,
                            case when len(@DocumentTypeTest) = 0 then null else @DocumentType end,
                            case when len(@NAFTAFlagTest) = 0 then null else @NAFTAFlag end,
                            case when len(@CIFlagTest) = 0 then null else @CIFlag end,
                            case when len(@CITypeTest) = 0 then null else @CIType end,
                            case when len(@CIFreightChargeTest) = 0 then null else @CIFreightCharge end,
                            case when len(@CIFreightChargeTypeTest) = 0 then null else @CIFreightChargeType end,
                            case when len(@CIInsuranceChargeTest) = 0 then null else @CIInsuranceCharge end,
                            case when len(@CIInsuranceChargeTypeTest) = 0 then null else @CIInsuranceChargeType end,
                            case when len(@CIOtherChargeTest) = 0 then null else @CIOtherCharge end,
                            case when len(@CITransCountTest) = 0 then null else @CITransCount end,
                            case when len(@CIMiscChargeTest) = 0 then null else @CIMiscCharge end,
                            case when len(@CIDiscountRebateTest) = 0 then null else @CIDiscountRebate end,
                            case when len(@CINumberTest) = 0 then null else @CINumber end,
                            case when len(@CIDeclarationStatementTest) = 0 then null else @CIDeclarationStatement end,
                            case when len(@CIDestControlStatementTest) = 0 then null else @CIDestControlStatement end,
                            case when len(@CIAdditionalCommentsTest) = 0 then null else @CIAdditionalComments end,
                            case when len(@COTypeTest) = 0 then null else @COType end,
                            case when len(@COCodeTest) = 0 then null else @COCode end,
                            @AESFilingStatus,
                            case when len(@AESTransNumberTest) = 0 then null else @AESTransNumber end,
                            case when len(@RoutedTransIndicatorTest) = 0 then null else @RoutedTransIndicator end,
                            case when len(@ExportInformationCodeTest) = 0 then null else @ExportInformationCode end,
                            case when len(@PowerOfAttorneyTest) = 0 then null else @PowerOfAttorney end,
                            case when len(@PackagingTypeTest) = 0 then null else @PackagingType end,
                            case when len(@AcSmtPowerOfAttorneyCategoryCdTest) = 0 then null else @AcSmtPowerOfAttorneyCategoryCd end,
                            case when len(@AESExemptionLegendTest) = 0 then null else @AESExemptionLegend end,
                            case when len(@UltimateConsigneeTypeTest) = 0 then null else @UltimateConsigneeType end,
                            case when len(@USStateofOriginCodeTest) = 0 then null else @USStateofOriginCode end,
                            case when len(@InbondCodeTest) = 0 then null else @InbondCode end,
                            case when len(@InbondNumberTest) = 0 then null else @InbondNumber end,
                            case when len(@FTZIdentifierTest) = 0 then null else @FTZIdentifier end,
                            case when len(@ApprovedCommunityMemberNumTest) = 0 then null else @ApprovedCommunityMemberNum end,
                            case when len(@DDTCUSMLCategoryCodeTest) = 0 then null else @DDTCUSMLCategoryCode end,
                            case when len(@DDTCEligiblePartyCertificationIndTest) = 0 then null else @DDTCEligiblePartyCertificationInd end,
                            case when len(@LicenseTypeTest) = 0 then null else @LicenseType end,
                            case when len(@DDTCRegistrationNumTest) = 0 then null else @DDTCRegistrationNum end,
                            case when len(@ForeignDomesticOriginIndTest) = 0 then null else @ForeignDomesticOriginInd end,
                            case when len(@DDTCQuantityTest) = 0 then null else @DDTCQuantity end,
                            case when len(@DDTCUnitofMeasureCodeTest) = 0 then null else @DDTCUnitofMeasureCode end,
                            case when len(@LicenseLineValueTest) = 0 then null else @LicenseLineValue end,
                            case when len(@DDTCSignificantMilitaryEquipmentSMEIndTest) = 0 then null else @DDTCSignificantMilitaryEquipmentSMEInd end
                            ;
                            ";

            StatementParameters parm = new StatementParameters();

            // The shipment keys are bound twice with the same values: once for the delete, and
            // once for the shipment id subquery of the insert.
            parm.Add("@DeleteSiteName", identifier.SiteName);
            parm.Add("@DeleteOrderNumber", identifier.OrderNumber);
            parm.Add("@DeleteShipmentNumber", identifier.ShipmentNumber);
            parm.Add("@SiteName", identifier.SiteName);
            parm.Add("@OrderNumber", identifier.OrderNumber);
            parm.Add("@ShipmentNumber", identifier.ShipmentNumber);
            // Each column gets a Test copy and a value copy. For text fields both hold the same
            // string, so an empty DescriptionOfGoods, for example, has length 0 and is stored as
            // NULL.
            parm.Add("@UltDestCountry_IDTest", item.UltimateDestinationCountryName);
            parm.Add("@UltDestCountry_ID", item.UltimateDestinationCountryName);
            parm.Add("@CommodityOriginCountry_IDTest", item.CommodityOrigin.CountryName);
            parm.Add("@CommodityOriginCountry_ID", item.CommodityOrigin.CountryName);
            parm.Add("@SenderEINTest", item.SenderIdentificationNumber.Number);
            parm.Add("@SenderEIN", item.SenderIdentificationNumber.Number);
            parm.Add("@SenderIDTypeTest", item.SenderIdentificationNumber.Type);
            parm.Add("@SenderIDType", item.SenderIdentificationNumber.Type);
            parm.Add("@ExporterEINTest", item.ExporterIdentificationNumber.Number);
            parm.Add("@ExporterEIN", item.ExporterIdentificationNumber.Number);
            parm.Add("@ExporterIDTypeTest", item.ExporterIdentificationNumber.Type);
            parm.Add("@ExporterIDType", item.ExporterIdentificationNumber.Type);
            parm.Add("@RecipientEINTest", item.RecipientIdentificationNumber.Number);
            parm.Add("@RecipientEIN", item.RecipientIdentificationNumber.Number);
            // For flags, the value copy is converted to 0 or 1 with Convert.ToInt32, so true is
            // stored as 1.
            parm.Add("@PartiesRelatedTest", item.IsPartiesRelated);
            parm.Add("@PartiesRelated", Convert.ToInt32(item.IsPartiesRelated));
            parm.Add("@DescriptionOfGoodsTest", item.DescriptionOfGoods);
            parm.Add("@DescriptionOfGoods", item.DescriptionOfGoods);
            // Nullable enums are sent as their name when set and as an empty string otherwise. The
            // Test check turns the empty string into NULL.
            parm.Add("@TermsOfShipmentTest", item.TermsOfShipment.HasValue ? item.TermsOfShipment.ToString() : string.Empty);
            parm.Add("@TermsOfShipment", item.TermsOfShipment.HasValue ? item.TermsOfShipment.ToString() : string.Empty);
            parm.Add("@ReasonForExportTest", item.ReasonForExport);
            parm.Add("@ReasonForExport", item.ReasonForExport);
            parm.Add("@CurrencyTypeTest", item.CurrencyType);
            parm.Add("@CurrencyType", item.CurrencyType);
            parm.Add("@CurrencyRateTest", item.CurrencyRate);
            parm.Add("@CurrencyRate", item.CurrencyRate);
            parm.Add("@FTSRExcemptionNumberTest", item.FTSRExcemptionNumber);
            parm.Add("@FTSRExcemptionNumber", item.FTSRExcemptionNumber);
            parm.Add("@XTNSuffixNumberTest", item.XTNSuffixNumber);
            parm.Add("@XTNSuffixNumber", item.XTNSuffixNumber);
            parm.Add("@DocumentsOnlyFlagTest", item.IsDocumentsOnly);
            parm.Add("@DocumentsOnlyFlag", Convert.ToInt32(item.IsDocumentsOnly));
            parm.Add("@DocumentTypeTest", item.DocumentType);
            parm.Add("@DocumentType", item.DocumentType);
            parm.Add("@NAFTAFlagTest", item.IsNAFTA);
            parm.Add("@NAFTAFlag", Convert.ToInt32(item.IsNAFTA));
            parm.Add("@CIFlagTest", item.CommercialInvoiceFlag);
            parm.Add("@CIFlag", Convert.ToInt32(item.CommercialInvoiceFlag));
            parm.Add("@CITypeTest", item.CommercialInvoice.InvoiceType.HasValue ? item.CommercialInvoice.InvoiceType.ToString() : string.Empty);
            parm.Add("@CIType", item.CommercialInvoice.InvoiceType.HasValue ? item.CommercialInvoice.InvoiceType.ToString() : string.Empty);
            // Nullable charges go through GetValueOrDefault, so a missing charge is sent as 0
            // rather than as an empty value.
            parm.Add("@CIFreightChargeTest", item.CommercialInvoice.FreightCharge.GetValueOrDefault());
            parm.Add("@CIFreightCharge", item.CommercialInvoice.FreightCharge.GetValueOrDefault());
            parm.Add("@CIFreightChargeTypeTest", item.CommercialInvoice.FreightChargeType.HasValue ? item.CommercialInvoice.FreightChargeType.ToString() : string.Empty);
            parm.Add("@CIFreightChargeType", item.CommercialInvoice.FreightChargeType.HasValue ? item.CommercialInvoice.FreightChargeType.ToString() : string.Empty);
            parm.Add("@CIInsuranceChargeTest", item.CommercialInvoice.InsuranceCharge.GetValueOrDefault());
            parm.Add("@CIInsuranceCharge", item.CommercialInvoice.InsuranceCharge.GetValueOrDefault());
            parm.Add("@CIInsuranceChargeTypeTest", item.CommercialInvoice.InsuranceChargeType.HasValue ? item.CommercialInvoice.InsuranceChargeType.ToString() : string.Empty);
            parm.Add("@CIInsuranceChargeType", item.CommercialInvoice.InsuranceChargeType.HasValue ? item.CommercialInvoice.InsuranceChargeType.ToString() : string.Empty);
            parm.Add("@CIOtherChargeTest", item.CommercialInvoice.OtherCharge.GetValueOrDefault());
            parm.Add("@CIOtherCharge", item.CommercialInvoice.OtherCharge.GetValueOrDefault());
            parm.Add("@CITransCountTest", item.CommercialInvoice.NumberOfTransactions);
            parm.Add("@CITransCount", item.CommercialInvoice.NumberOfTransactions);
            parm.Add("@CIMiscChargeTest", item.CommercialInvoice.MiscCharge);
            parm.Add("@CIMiscCharge", item.CommercialInvoice.MiscCharge);
            parm.Add("@CIDiscountRebateTest", item.CommercialInvoice.DiscountRebate.GetValueOrDefault());
            parm.Add("@CIDiscountRebate", item.CommercialInvoice.DiscountRebate.GetValueOrDefault());
            parm.Add("@CINumberTest", item.CommercialInvoice.InvoiceNumber);
            parm.Add("@CINumber", item.CommercialInvoice.InvoiceNumber);
            parm.Add("@CIDeclarationStatementTest", item.CommercialInvoice.DeclarationStatement);
            parm.Add("@CIDeclarationStatement", item.CommercialInvoice.DeclarationStatement);
            parm.Add("@CIDestControlStatementTest", item.CommercialInvoice.DestControlStatement);
            parm.Add("@CIDestControlStatement", item.CommercialInvoice.DestControlStatement);
            parm.Add("@CIAdditionalCommentsTest", item.CommercialInvoice.AdditionalComments);
            parm.Add("@CIAdditionalComments", item.CommercialInvoice.AdditionalComments);
            parm.Add("@COTypeTest", item.CommodityOrigin.Type.HasValue ? item.CommodityOrigin.Type.ToString() : string.Empty);
            parm.Add("@COType", item.CommodityOrigin.Type.HasValue ? item.CommodityOrigin.Type.ToString() : string.Empty);
            parm.Add("@COCodeTest", item.CommodityOrigin.Code);
            parm.Add("@COCode", item.CommodityOrigin.Code);
            // An unset AESFilingStatus is sent as the literal "Z"; a set one is sent as its enum
            // name.
            parm.Add("@AESFilingStatus", item.AESFilingStatus.HasValue ? item.AESFilingStatus.ToString() : "Z");
            parm.Add("@AESTransNumberTest", item.AESTransNumber);
            parm.Add("@AESTransNumber", item.AESTransNumber);
            parm.Add("@RoutedTransIndicatorTest", item.IsRoutedTransaction);
            parm.Add("@RoutedTransIndicator", Convert.ToInt32(item.IsRoutedTransaction));
            parm.Add("@ExportInformationCodeTest", item.ExportInformationCode);
            parm.Add("@ExportInformationCode", item.ExportInformationCode);
            parm.Add("@PowerOfAttorneyTest", item.IsPowerOfAttorney);
            parm.Add("@PowerOfAttorney", Convert.ToInt32(item.IsPowerOfAttorney));
            parm.Add("@PackagingTypeTest", item.PackagingType);
            parm.Add("@PackagingType", item.PackagingType);
            parm.Add("@AcSmtPowerOfAttorneyCategoryCdTest", item.AcSmtPowerOfAttorneyCategoryCd);
            parm.Add("@AcSmtPowerOfAttorneyCategoryCd", item.AcSmtPowerOfAttorneyCategoryCd);
            parm.Add("@AESExemptionLegendTest", item.AESExemptionLegend);
            parm.Add("@AESExemptionLegend", item.AESExemptionLegend);
            parm.Add("@UltimateConsigneeTypeTest", item.UltimateConsigneeType);
            parm.Add("@UltimateConsigneeType", item.UltimateConsigneeType);
            parm.Add("@USStateofOriginCodeTest", item.USStateofOriginCode);
            parm.Add("@USStateofOriginCode", item.USStateofOriginCode);
            parm.Add("@InbondCodeTest", item.InbondCode);
            parm.Add("@InbondCode", item.InbondCode);
            parm.Add("@InbondNumberTest", item.InbondNumber);
            parm.Add("@InbondNumber", item.InbondNumber);
            parm.Add("@FTZIdentifierTest", item.FTZIdentifier);
            parm.Add("@FTZIdentifier", item.FTZIdentifier);
            parm.Add("@ApprovedCommunityMemberNumTest", item.ApprovedCommunityMemberNum);
            parm.Add("@ApprovedCommunityMemberNum", item.ApprovedCommunityMemberNum);
            parm.Add("@DDTCUSMLCategoryCodeTest", item.DDTCUSMLCategoryCode);
            parm.Add("@DDTCUSMLCategoryCode", item.DDTCUSMLCategoryCode);
            parm.Add("@DDTCEligiblePartyCertificationIndTest", item.DDTCEligiblePartyCertificationInd);
            parm.Add("@DDTCEligiblePartyCertificationInd", item.DDTCEligiblePartyCertificationInd);
            parm.Add("@LicenseTypeTest", item.LicenseType);
            parm.Add("@LicenseType", item.LicenseType);
            parm.Add("@DDTCRegistrationNumTest", item.DDTCRegistrationNum);
            parm.Add("@DDTCRegistrationNum", item.DDTCRegistrationNum);
            parm.Add("@ForeignDomesticOriginIndTest", item.ForeignDomesticOriginInd);
            parm.Add("@ForeignDomesticOriginInd", item.ForeignDomesticOriginInd);
            parm.Add("@DDTCQuantityTest", item.DDTCQuantity);
            parm.Add("@DDTCQuantity", item.DDTCQuantity);
            parm.Add("@DDTCUnitofMeasureCodeTest", item.DDTCUnitofMeasureCode);
            parm.Add("@DDTCUnitofMeasureCode", item.DDTCUnitofMeasureCode);
            parm.Add("@LicenseLineValueTest", item.LicenseLineValue);
            parm.Add("@LicenseLineValue", item.LicenseLineValue);
            parm.Add("@DDTCSignificantMilitaryEquipmentSMEIndTest", item.DDTCSignificantMilitaryEquipmentSMEInd);
            parm.Add("@DDTCSignificantMilitaryEquipmentSMEInd", item.DDTCSignificantMilitaryEquipmentSMEInd);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                helper.ExecuteNonQuery(sql, parm);
            }
        }
        /// <summary>
        /// Adds the shipment reference address based on the inserted/returned shipment id.
        /// </summary>
        /// <param name="shipmentId">The shipment identifier.</param>
        /// <param name="item">The item.</param>
        public static void yo(int shipmentId, Address item)
        {
            // yp runs first and throws for an unmapped AddressType before any SQL is sent. item
            // must not be null.
            string addressType = yp(item.AddressType);
            // Stores one reference address per shipment and type. If a row with that Shipment_ID
            // and ReferenceType exists it is updated; otherwise one is inserted. The country is
            // first looked up by name into @cty, so an unknown name stores NULL as the country id.
            // The update turns every empty string into NULL, but the insert writes
            // ReferenceAddress1 and ReferenceCity as passed, so an empty city stays an empty
            // string on a new row.
            const string sql = @"declare @cty int 
select @cty = CountryID from rstCountries where CountryName = @ReferenceCountry_ID;
if exists(select 1 from rstShipmentReferenceAddresses t where t.Shipment_ID = @shipmentId and t.ReferenceType = @referenceType) begin 
	update rstShipmentReferenceAddresses set 
		ReferenceCustomer = NullIf(@ReferenceCustomer,''),
	    ReferenceCompany = NullIf(@ReferenceCompany,''),
	    ReferenceContact = NullIf(@ReferenceContact,''),
	    ReferenceAddress1 = NullIf(@ReferenceAddress1,''),
	    ReferenceAddress2 = NullIf(@ReferenceAddress2,''),
	    ReferenceAddress3 = NullIf(@ReferenceAddress3,''),
	    ReferenceCity = NullIf(@ReferenceCity,''),
	    ReferenceState = NullIf(@ReferenceState,''),
	    ReferenceZip = NullIf(@ReferenceZip,''),
	    ReferenceCountry_ID = @cty,
	    ReferencePhone = NullIf(@ReferencePhone,''),
	    ReferenceNumber = NullIf(@ReferenceNumber,''),
	    ReferenceFax = NullIf(@ReferenceFax,''),
	    ReferenceEmail  = NullIf(@ReferenceEmail,'')
	where 
		Shipment_ID = @shipmentId and ReferenceType = @referenceType
	;
end else begin 
    insert into rstShipmentReferenceAddresses
    (
	    Shipment_ID,
	    ReferenceType,
	    ReferenceCustomer,
	    ReferenceCompany,
	    ReferenceContact,
	    ReferenceAddress1,
	    ReferenceAddress2,
	    ReferenceAddress3,
	    ReferenceCity,
	    ReferenceState,
	    ReferenceZip,
	    ReferenceCountry_ID,
	    ReferencePhone,
	    ReferenceNumber,
	    ReferenceFax,
	    ReferenceEmail
    )
    select 
	    @shipmentId,
	    @ReferenceType,
	    NullIf(@ReferenceCustomer,''),
	    NullIf(@ReferenceCompany,''),
	    NullIf(@ReferenceContact,''),
	    @ReferenceAddress1,
	    NullIf(@ReferenceAddress2,''),
	    NullIf(@ReferenceAddress3,''),
	    @ReferenceCity,
	    NullIf(@ReferenceState,''),
	    NullIf(@ReferenceZip,''),
	    @cty,
	    NullIf(@ReferencePhone,''),
	    NullIf(@ReferenceNumber,''),
	    NullIf(@ReferenceFax,''),
	    NullIf(@ReferenceEmail,'')
    ;
end";
            StatementParameters parms = new StatementParameters();
            // Text fields are bound as they stand, nulls included. Only the NullIf calls in the
            // SQL change empty strings.
            parms.Add("@shipmentId", shipmentId);
            parms.Add("@ReferenceType", addressType);
            parms.Add("@ReferenceCustomer", item.CustomerName);
            parms.Add("@ReferenceCompany", item.CompanyName);
            parms.Add("@ReferenceContact", item.ContactName);
            parms.Add("@ReferenceAddress1", item.AddressLine1);
            parms.Add("@ReferenceAddress2", item.AddressLine2);
            parms.Add("@ReferenceAddress3", item.AddressLine3);
            parms.Add("@ReferenceCity", item.City);
            parms.Add("@ReferenceState", item.State);
            parms.Add("@ReferenceZip", item.PostalCode);
            parms.Add("@ReferenceCountry_ID", item.CountryName);
            parms.Add("@ReferencePhone", item.PhoneNumber);
            parms.Add("@ReferenceNumber", item.ReferenceNumber);
            parms.Add("@ReferenceFax", item.FaxNumber);
            parms.Add("@ReferenceEmail", item.EmailAddress);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                helper.ExecuteNonQuery(sql, parms);
            }
        }
        /// <summary>
        /// Gets the type of the address.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public static string yp(AddressType item)
        {
            // Searches the twelve entries in order for the one whose yE equals item. For
            // AddressType.Reroute it finds the entry created with "R".
            int rvl = addressTypes.FindIndex(delegate(yy ati) { return ati.yE == item; });
            // -1 means the type has no code, and the method throws IsNotValid for AddressType.
            if (rvl == -1)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, "AddressType");
            return addressTypes[rvl].yC;
        }
        /// <summary>
        /// Gets the type of the address.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns></returns>
        public static AddressType yq(string code)
        {
            // String == is an ordinal, case-sensitive comparison, so "c" does not find ShipTo and
            // throws IsNotValid.
            int rvl = addressTypes.FindIndex(delegate(yy ati) { return ati.yC == code; });
            if (rvl == -1)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, "AddressType");
            return addressTypes[rvl].yE;
        }
        /// <summary>
        /// Updates the shipment.
        /// </summary>
        /// <param name="shipmentResults">Ship Results to be saved in Data Base</param>
        public static void hd(WeltaZo.Integration.ShipmentAuditData shipmentResults)
        {
            // Only the container is checked. ShipResult, CarrierService, SpecialServiceCharges and
            // AuditEntries are dereferenced directly and must be set.
            if (shipmentResults == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "TotalShipResultsForShipment");
            // All statements below share one DataWriter and run in a single transaction begun with
            // SaveIsolationLevel. The Commit at the end is the only commit.
            using (DataWriter helper = new DataWriter(DataSources.WeltaZo))
            {
                helper.BeginTransaction(SaveIsolationLevel);
                // Charges are written per special service, matched by name for this shipment. A
                // service whose public and negotiated charges are both zero is skipped and keeps
                // its stored charges.
                foreach (WeltaZo.Integration.SpecialServiceCharge svc in shipmentResults.SpecialServiceCharges)
                {
                    if (!(svc.PubCharge == decimal.Zero && svc.NegCharge == decimal.Zero))
                    {
                        const string ssSql = @"update rstShipmentSpecialServices set SSPubCharge = @pubCharge, SSNegCharge = @negCharge from rstShipmentSpecialServices inner join rstSpecialservices on Shipment_Id = @shipmentId and SpecialServiceId = SpecialService_Id and SpecialServiceName = @specialServiceName";
                        StatementParameters ssParm = new StatementParameters();
                        ssParm.Add("@pubCharge", svc.PubCharge);
                        ssParm.Add("@negCharge", svc.NegCharge);
                        ssParm.Add("@shipmentId", shipmentResults.InternalShipmentId);
                        ssParm.Add("@specialServiceName", svc.SpecialServiceName);
                        helper.ExecuteNonQuery(ssSql, ssParm);
                    }
                }

                foreach (WeltaZo.Core.Processing.PackagePrintInfo mResults in shipmentResults.AuditEntries)
                {
                    // Each formatter is turned into text with ToString. A missing formatter counts
                    // as an empty string.
                    var rf1 = mResults.PrintFormatter == null ? string.Empty : mResults.PrintFormatter.ToString();
                    var rf2 = mResults.SummaryFormatter == null ? string.Empty : mResults.SummaryFormatter.ToString();

                    // A package is updated only when at least one formatter has non-blank text. In
                    // the SQL, a field that is blank after trimming keeps the stored value: with
                    // rf1 "   " and rf2 "AB", ReservedField1 is unchanged and ReservedField2
                    // becomes "AB". UPDLOCK with HOLDLOCK keeps the row locked until the
                    // transaction ends.
                    if (!string.IsNullOrWhiteSpace(rf1) || !string.IsNullOrWhiteSpace(rf2))
                    {
                        const string pkgSql = @"update rstPackages WITH (UPDLOCK, HOLDLOCK) set ReservedField1 = IsNull(Nullif(ltrim(rtrim(@rf1)),''),ReservedField1),ReservedField2 = IsNull(Nullif(ltrim(rtrim(@rf2)),''),ReservedField2) where PackageID = @pkgId;";
                        StatementParameters pkgParm = new StatementParameters();
                        pkgParm.Add("@rf1", rf1);
                        pkgParm.Add("@rf2", rf2);
                        pkgParm.Add("@pkgId", mResults.PackageId);
                        helper.ExecuteNonQuery(pkgSql, pkgParm);
                    }
                }

                // The shipment-level reserved field is written only when AuditSummary has a
                // formatter with non-blank text. The SQL again keeps the old value for text that
                // is blank after trimming.
                if (shipmentResults.AuditSummary != null && shipmentResults.AuditSummary.PrintFormatter != null && !string.IsNullOrWhiteSpace(shipmentResults.AuditSummary.PrintFormatter.ToString()))
                {
                    const string shmptSql = @"update rstShipments set ReservedFieldS1 = IsNull(Nullif(ltrim(rtrim(@srf1)), ''), ReservedFieldS1) where ShipmentID = @shipmentID";
                    StatementParameters shmptSqlParm = new StatementParameters();

                    shmptSqlParm.Add("@srf1", shipmentResults.AuditSummary.PrintFormatter.ToString());
                    shmptSqlParm.Add("@shipmentID", shipmentResults.InternalShipmentId);
                    helper.ExecuteNonQuery(shmptSql, shmptSqlParm);
                }
                // Overwrites the service codes, carrier service id, rates, weights, totals, route
                // code, zone and master tracking number in one statement. Unlike the reserved
                // fields, these columns take whatever value is passed, including an empty string
                // or zero.
                const string sql = @"update rstShipments WITH (UPDLOCK, HOLDLOCK) set 
	                        RequestedService = @requestedService,
                            ActualService = @actualService,
                            CarrierService_Id = @carrierService_Id,
                            GrandTotalNegRate = @grandTotalNegRate,
	                        GrandTotalPubRate = @grandTotalPubRate,
	                        MasterTrackingNumber = @masterTrackingNumber,
	                        RouteCode = @routeCode,
	                        ShipmentHandlingCharge = @shipmentHandlingCharge,
	                        SpmtSSNegRate = @shipmentSpecialServiceNegRate,
	                        SpmtSSPubRate = @shipmentSpecialServicePubRate,
	                        TotalPackages = @totalPackages,
	                        TotalActualWeight = @totalActualWeight,
                            TotalShipWeight = @totalShipWeight,
	                        TotalPkgSSNegRate = @totalPackageSpecialServiceNegRate,
	                        TotalPkgSSPubRate = @totalPackageSpecialServicePubRate,
	                        TotalShipNegRate = @totalShipNegRate,
	                        TotalShipPubRate = @totalShipPubRate,
	                        Zone_Id = @zone
                        where 
                            ShipmentID = @shipmentID                               
                        ;
                        ";
                StatementParameters parms = new StatementParameters();
                // RequestedService receives the site service code and ActualService the carrier
                // service code, both taken from ShipResult.ShippingService.
                parms.Add("@requestedService", shipmentResults.ShipResult.ShippingService.SiteServiceCode);
                parms.Add("@actualService", shipmentResults.ShipResult.ShippingService.CarrierServiceCode);
                parms.Add("@carrierService_Id", shipmentResults.CarrierService.CarrierServiceId);
                parms.Add("@grandTotalNegRate", shipmentResults.ShipResult.GrandTotalNegRate);
                parms.Add("@grandTotalPubRate", shipmentResults.ShipResult.GrandTotalPubRate);
                parms.Add("@masterTrackingNumber", shipmentResults.ShipResult.MasterTrackingNumber);
                parms.Add("@routeCode", shipmentResults.ShipResult.RouteCode);
                parms.Add("@shipmentHandlingCharge", shipmentResults.ShipResult.ShipmentHandlingCharge);
                parms.Add("@shipmentSpecialServiceNegRate", shipmentResults.ShipResult.ShipmentSpecialServiceNegRate);
                parms.Add("@shipmentSpecialServicePubRate", shipmentResults.ShipResult.ShipmentSpecialServicePubRate);
                parms.Add("@totalPackages", shipmentResults.ShipResult.TotalPackages);
                parms.Add("@totalActualWeight", shipmentResults.ShipResult.TotalActualWeight);
                parms.Add("@totalShipWeight", shipmentResults.ShipResult.TotalShipWeight);
                parms.Add("@totalPackageSpecialServiceNegRate", shipmentResults.ShipResult.TotalPackageSpecialServiceNegRate);
                parms.Add("@totalPackageSpecialServicePubRate", shipmentResults.ShipResult.TotalPackageSpecialServicePubRate);
                parms.Add("@totalShipNegRate", shipmentResults.ShipResult.TotalShipNegRate);
                parms.Add("@totalShipPubRate", shipmentResults.ShipResult.TotalShipPubRate);
                parms.Add("@zone", shipmentResults.ShipResult.Zone);
                parms.Add("@shipmentID", shipmentResults.InternalShipmentId);
                // Runs after the special service and reserved-field updates, inside the same
                // transaction.
                helper.ExecuteNonQuery(sql, parms);

                // For a single-package rating (Processed set with a package id), the shipment totals are
                // also copied onto that one package.
                if (shipmentResults.Processed && shipmentResults.InternalPackageId != 0)
                {
                    const string pSql = @"update rstPackages set  ShipPubRate = @shipPubRate, ShipNegRate = @shipNegRate where PackageID = @packageID";
                    StatementParameters pParms = new StatementParameters();
                    pParms.Add("@shipPubRate", shipmentResults.ShipResult.TotalShipPubRate);
                    pParms.Add("@shipNegRate", shipmentResults.ShipResult.TotalShipNegRate);
                    pParms.Add("@packageID", shipmentResults.InternalPackageId);
                    helper.ExecuteNonQuery(pSql, pParms);
                }

                // The BOL number is written to the shipment's freight detail row only when it is
                // set. When the shipment has no freight detail row, the update affects nothing.
                if (!string.IsNullOrEmpty(shipmentResults.BolNumber))
                {
                    const string sFStr =
                        @"update rstShipmentFreightDetail set  BOLNumber = @bolId where Shipment_ID = @shipmentID ";
                    StatementParameters spParms = new StatementParameters();
                    spParms.Add("@bolId", shipmentResults.BolNumber);
                    spParms.Add("@shipmentID", shipmentResults.InternalShipmentId);
                    helper.ExecuteNonQuery(sFStr, spParms);
                }
                // Reached only when every statement above has run without throwing. An exception
                // skips this commit.
                helper.Commit();
            }
        }
        /// <summary>
        /// Saves the consolidation results.
        /// </summary>
        /// <param name="shipment">The shipment.</param>
        /// <param name="result">The result.</param>
        public static void yr(Shipment shipment, ConsolidationResult result)
        {
            // A null result, one not consolidated, or one without a service saves nothing and returns
            // quietly. A null shipment with a usable result is an error.
            if (result == null)
                return;
            if (shipment == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Shipment");
            if (!result.IsConsolidated)
                return;
            if (result.SiteService == null)
                return;

            // When the result names only a site service, its carrier service code is looked up by
            // site and site service code and written back into result.SiteService. If the lookup
            // finds nothing, the method returns without saving anything.
            if (String.IsNullOrEmpty(result.SiteService.CarrierServiceCode))
            {
                // load
                CarrierServiceInfo ical = CarrierServiceInfo.GetCarrierService(shipment.ShipmentIdentifier.SiteName, result.SiteService.SiteServiceCode);
                if (ical == null)
                    return;
                result.SiteService.CarrierServiceCode = ical.ServiceCode;
            }
            using (DataWriter helper = new DataWriter(DataSources.WeltaZo))
            {
                // Everything written below shares this one transaction, which is committed at the
                // end.
                helper.BeginTransaction(SaveIsolationLevel);
                // The consolidation tracking number goes to the shipment master only when ApplyMasterTracking is
                // set, and to the packages only when ApplyPackageTracking is set. An empty value keeps each existing
                // tracking number through coalesce(NullIf(...)).
                string master = !String.IsNullOrEmpty(result.MasterTrackingNumber) && result.ApplyMasterTracking ? result.MasterTrackingNumber : String.Empty;
                string package = !String.IsNullOrEmpty(result.MasterTrackingNumber) && result.ApplyPackageTracking ? result.MasterTrackingNumber : String.Empty;
                // An unsuccessful consolidation still switches the shipment to the consolidation
                // service, sets ConsolFlag and may set the master tracking number. It writes no
                // rates and touches neither packages nor special services.
                if (!result.IsSuccessful)
                {
                    // The consolidated service is the rstCarrierServices row of the same carrier
                    // as the shipment's current CarrierService_Id whose ServiceCode equals
                    // @ActualService. A shipment with no current carrier service, or a code
                    // unknown for that carrier, joins no row and is left unchanged.
                    const string clearSql =
                        @"update rstShipments set 
                                                CarrierService_Id = consolidated.CarrierServiceId,
                                                ActualService = consolidated.ServiceCode, 
                                                MasterTrackingNumber = coalesce(NullIf(@Master,''),MasterTrackingNumber),
                                                ConsolFlag = 1
                                            from 
	                                            rstSites 
	                                            inner join rstOrders on SiteId = Site_Id and SiteName = @SiteName
	                                            inner join rstShipments on OrderId = Order_ID and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber 
                                                inner join rstCarrierServices shipped on shipped.CarrierServiceID = CarrierService_Id 
                                                inner join rstCarriers on CarrierID = shipped.Carrier_Id 
                                                inner join rstCarrierServices consolidated on CarrierId = consolidated.Carrier_Id and consolidated.ServiceCode = @ActualService
                                            ;
                                        ";

                    StatementParameters clearParms = new StatementParameters();
                    clearParms.Add("@Master", master);
                    clearParms.Add("@SiteName", shipment.ShipmentIdentifier.SiteName);
                    clearParms.Add("@OrderNumber", shipment.ShipmentIdentifier.OrderNumber);
                    clearParms.Add("@ShipmentNumber", shipment.ShipmentIdentifier.ShipmentNumber);
                    clearParms.Add("@ActualService", result.SiteService.CarrierServiceCode);
                    helper.ExecuteNonQuery(clearSql, clearParms);
                }
                else
                {
                    // Special service charges are matched by the site, order and shipment numbers
                    // in result.Identifier, not by the shipment argument. Services with both charges zero
                    // are skipped.
                    foreach (WeltaZo.Integration.SpecialServiceCharge svc in result.ConsolidatingFees)
                    {
                        if (!(svc.PubCharge == decimal.Zero && svc.NegCharge == decimal.Zero))
                        {
                            const string ssSql =
                                @"update rstShipmentSpecialServices set SSPubCharge = @pubCharge, SSNegCharge = @negCharge from rstSites inner join rstOrders on SiteId = Site_Id and SiteName = @siteName inner join rstShipments on OrderId = Order_Id and OrderNumber = @orderNumber and ShipmentNumber = @shipmentNumber inner join rstShipmentSpecialServices on ShipmentId = Shipment_ID inner join rstSpecialservices on SpecialServiceId = SpecialService_Id and SpecialServiceName = @specialServiceName";
                            StatementParameters ssParm = new StatementParameters();
                            ssParm.Add("@pubCharge", svc.PubCharge);
                            ssParm.Add("@negCharge", svc.NegCharge);
                            ssParm.Add("@siteName", result.Identifier.SiteName);
                            ssParm.Add("@orderNumber", result.Identifier.OrderNumber);
                            ssParm.Add("@shipmentNumber", result.Identifier.ShipmentNumber);
                            ssParm.Add("@specialServiceName", svc.SpecialServiceName);
                            helper.ExecuteNonQuery(ssSql, ssParm);
                        }
                    }
                    // PerPiece splits the consolidated rate evenly: a ShipPubRate of 30 over a
                    // stored TotalPackages of 3 gives 10 per package. A TotalPackages of 0 is
                    // treated as 1 so the division has a nonzero divisor. Only packages in SHIP or
                    // HOLD are updated, and their tracking number changes only when package is
                    // non-empty.
                    if (result.RateType == ConsolidationResult.ConsolidateRateType.PerPiece)
                    {
                        const string packagesSql =
                            @"update rstPackages set 
                                        TrackingNumber = coalesce(NullIf(@PackageMaster,''),TrackingNumber),
                                        ShipPubRate = @ShipPubRate / coalesce(NullIf(TotalPackages,0),1), 
                                        ShipNegRate = @ShipNegRate / coalesce(NullIf(TotalPackages,0),1)
                                    from 
	                                    rstSites 
	                                    inner join rstOrders on SiteId = Site_Id and SiteName = @PackagesSiteName
	                                    inner join rstShipments on OrderId = Order_ID and OrderNumber = @PackagesOrderNumber
	                                    inner join rstPackages on ShipmentId = Shipment_Id and ShipmentNumber = @PackagesShipmentNumber and rstPackages.[Status] in ('SHIP', 'HOLD')
                                    ";
                        StatementParameters packageParams = new StatementParameters();
                        packageParams.Add("@PackageMaster", package);
                        packageParams.Add("@ShipPubRate", result.ShipPubRate);
                        packageParams.Add("@ShipNegRate", result.ShipNegRate);
                        packageParams.Add("@PackagesSiteName", shipment.ShipmentIdentifier.SiteName);
                        packageParams.Add("@PackagesOrderNumber", shipment.ShipmentIdentifier.OrderNumber);
                        packageParams.Add("@PackagesShipmentNumber", shipment.ShipmentIdentifier.ShipmentNumber);
                        helper.ExecuteNonQuery(packagesSql, packageParams);
                    }
                    else
                    {
                        // Any other rate type charges by weight. The total is first divided by the
                        // shipment's TotalShipWeight here in C#, then multiplied by each package's
                        // ShipWeight in SQL. For a rate of 40 over a TotalShipWeight of 20, the
                        // unit rate is 2, and a package with ShipWeight 5 gets 10.
                        const string packagesSql =
                            @"update rstPackages set 
                                        TrackingNumber = coalesce(NullIf(@PackageMaster,''),TrackingNumber),
                                        ShipPubRate = @ShipPubRate * ShipWeight, 
                                        ShipNegRate = @ShipNegRate * ShipWeight
                                    from 
	                                    rstSites 
	                                    inner join rstOrders on SiteId = Site_Id and SiteName = @PackagesSiteName
	                                    inner join rstShipments on OrderId = Order_ID and OrderNumber = @PackagesOrderNumber
	                                    inner join rstPackages on ShipmentId = Shipment_Id and ShipmentNumber = @PackagesShipmentNumber and rstPackages.[Status] in ('SHIP', 'HOLD')
                                    ";

                        // shipment.ShipResult must be set and its TotalShipWeight must be nonzero,
                        // since decimal division by zero throws DivideByZeroException before the
                        // package update is sent.
                        decimal shippubRate = result.ShipPubRate / shipment.ShipResult.TotalShipWeight;
                        decimal shipNegRate = result.ShipNegRate / shipment.ShipResult.TotalShipWeight;
                        StatementParameters packageParams = new StatementParameters();
                        packageParams.Add("@PackageMaster", package);
                        packageParams.Add("@ShipPubRate", shippubRate);
                        packageParams.Add("@ShipNegRate", shipNegRate);
                        packageParams.Add("@PackagesSiteName", shipment.ShipmentIdentifier.SiteName);
                        packageParams.Add("@PackagesOrderNumber", shipment.ShipmentIdentifier.OrderNumber);
                        packageParams.Add("@PackagesShipmentNumber", shipment.ShipmentIdentifier.ShipmentNumber);
                        helper.ExecuteNonQuery(packagesSql, packageParams);
                    }

                    // Writes the consolidated totals and recomputes GrandTotal as the new ship
                    // rate, plus the new shipment special service rate, plus the package special
                    // service total and the handling charge already stored: 40 + 5 + 3 + 2 gives
                    // 50. The same join as in the unsuccessful path picks the consolidated carrier
                    // service.
                    const string shipmentsSql =
                        @"update rstShipments set 
                                        CarrierService_Id = consolidated.CarrierServiceId,
                                        ActualService = consolidated.ServiceCode, 
                                        MasterTrackingNumber = coalesce(NullIf(@Master,''),MasterTrackingNumber),
                                        TotalShipPubRate = @TotalShipPubRate,
                                        TotalShipNegRate = @TotalShipNegRate,
                                        ConsolFlag = 1,
                                        SpmtSSPubRate = @TotalSpmtSSPubRateA,
                                        SpmtSSNegRate = @TotalSpmtSSNegRateA,
                                        GrandTotalPubRate = @GrandTotalShipPubRate + @TotalSpmtSSPubRateB + TotalPkgSSPubRate + ShipmentHandlingCharge,
	                                    GrandTotalNegRate = @GrandTotalShipNegRate + @TotalSpmtSSNegRateB + TotalPkgSSNegRate + ShipmentHandlingCharge
                                    from 
	                                    rstSites 
	                                    inner join rstOrders on SiteId = Site_Id and SiteName = @SiteName
	                                    inner join rstShipments on OrderId = Order_ID and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber 
                                        inner join rstCarrierServices shipped on shipped.CarrierServiceID = CarrierService_Id 
                                        inner join rstCarriers on CarrierID = shipped.Carrier_Id 
                                        inner join rstCarrierServices consolidated on CarrierId = consolidated.Carrier_Id and consolidated.ServiceCode = @ActualService
                                    ;
                                    ";
                    StatementParameters parms = new StatementParameters();
                    parms.Add("@Master", master);
                    parms.Add("@TotalShipPubRate", result.ShipPubRate);
                    parms.Add("@TotalShipNegRate", result.ShipNegRate);
                    // The statement uses separate A and B names for the same rate, and both are
                    // bound to the same value.
                    parms.Add("@TotalSpmtSSPubRateA", result.SpecialServicePubRate);
                    parms.Add("@TotalSpmtSSNegRateA", result.SpecialServiceNegRate);
                    parms.Add("@GrandTotalShipPubRate", result.ShipPubRate);
                    parms.Add("@TotalSpmtSSPubRateB", result.SpecialServicePubRate);
                    parms.Add("@GrandTotalShipNegRate", result.ShipNegRate);
                    parms.Add("@TotalSpmtSSNegRateB", result.SpecialServiceNegRate);
                    parms.Add("@SiteName", shipment.ShipmentIdentifier.SiteName);
                    parms.Add("@OrderNumber", shipment.ShipmentIdentifier.OrderNumber);
                    parms.Add("@ShipmentNumber", shipment.ShipmentIdentifier.ShipmentNumber);
                    parms.Add("@ActualService", result.SiteService.CarrierServiceCode);
                    helper.ExecuteNonQuery(shipmentsSql, parms);
                }
                // Reached on both the successful and the unsuccessful path.
                helper.Commit();
            }
        }

        /// <summary>
        /// Gets the service results.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        public static WeltaZo.Core.Processing.ShipmentPrintInfo ys(ShipmentIdentifier identifier)
        {
            // All three keys of the identifier must be non-empty. Each missing key throws with its
            // own parameter name.
            if (identifier == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentIdentifier");
            if (String.IsNullOrEmpty(identifier.SiteName))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentIdentifier.SiteName");
            if (String.IsNullOrEmpty(identifier.OrderNumber))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentIdentifier.OrderNumber");
            if (String.IsNullOrEmpty(identifier.ShipmentNumber))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentIdentifier.ShipmentNumber");

            const string sql = @"
                            select 	                    
                                ReservedFieldS1
	                        from 
		                        rstSites (nolock)
		                        inner join rstOrders (nolock) on SiteId = Site_Id and SiteName = ?
		                        inner join rstShipments (nolock) on OrderId = Order_ID and OrderNumber = ? and ShipmentNumber = ?
	                            ;
	                        ";
            StatementParameters sqlParameters = new StatementParameters();

            sqlParameters.Add("@siteName", identifier.SiteName);
            sqlParameters.Add("@orderNumber", identifier.OrderNumber);
            sqlParameters.Add("@shipmentNumber", identifier.ShipmentNumber);
            // The result is created from the identifier before the query runs, so it is returned
            // even when no shipment row is found.
            var result = new WeltaZo.Core.Processing.ShipmentPrintInfo(identifier);
            // Reads through the static Database.ExecuteReader with the data source, so no
            // DatabaseClient is created here. The reader is disposed at the end of the using
            // block.
            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, sql, sqlParameters))
            {
                // The reserved field always comes back as a 50-wide FixedWidthFormatter. When no shipment row is
                // read, it is returned without text set.
                result.PrintFormatter = new WeltaZo.Core.Processing.FixedWidthFormatter(50);
                if (reader.Read())
                    result.PrintFormatter.Insert(0, reader["ReservedFieldS1"].ToString());
            }

            return result;
        }
        /// <summary>
        /// Updates the status of the shipment.
        /// </summary>
        /// <param name="status">The status.</param>
        public static ShipmentStatus yt(InternalShipmentIdentifier identifier, int totalPackages, ShipmentStatus status, bool hasClose, bool hasHold, bool hasShip, bool hasVoid)
        {
            // All four identifier checks run before anything is written. InternalShipmentId
            // selects the rows; the three text keys are only validated.
            if (identifier == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentIdentifier");
            if (String.IsNullOrEmpty(identifier.SiteName))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentIdentifier.SiteName");
            if (String.IsNullOrEmpty(identifier.OrderNumber))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentIdentifier.OrderNumber");
            if (String.IsNullOrEmpty(identifier.ShipmentNumber))
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentIdentifier.ShipmentNumber");

            bool calcHasClose, calcHasHold, calcHasShip, calcHasVoid;
            // PrepareStatus returns the requested status unchanged and adjusts the four Has flags
            // from the ones passed in.
            var resi = PrepareStatus(identifier, status, totalPackages, hasClose, hasHold, hasShip, hasVoid, out calcHasClose, out calcHasHold, out calcHasShip, out calcHasVoid);
            // One batch moves the packages currently in SHIP or HOLD to the new package code and
            // stamps LastUpdateDateTime, then writes the shipment status and flags. Packages in
            // any other status, such as CLOSE or VOID, keep their status.
            const string sql =
                @"
                            update rstPackages WITH (UPDLOCK, HOLDLOCK) set STATUS = @pkgStatus,LastUpdateDateTime = getdate() 
                                from 
	                                rstShipments
                                    inner join rstPackages on rstShipments.ShipmentId = rstPackages.Shipment_Id 
                                where 
                                    rstShipments.ShipmentID = @pkgShipmentID and 
                                    rstPackages.Status in ('SHIP','HOLD');
                                ;
                                update rstShipments WITH (UPDLOCK, HOLDLOCK) set 
	                                ShipmentStatus = @shpmtStatus,
	                                HasClose = @shpmtHasClose,
	                                HasHold = @shpmtHasHold,
	                                HasShip = @shpmtHasShip,
	                                HasVoid = @shpmtHasVoid
                                where 
                                    ShipmentID = @shpmtShipmentID 
	                        ";
            StatementParameters sqlParameters = new StatementParameters();

            // Packages keep the codes that the readers count (SHIP, HOLD).
            sqlParameters.Add("@pkgStatus", status == ShipmentStatus.Held ? "HOLD" : status == ShipmentStatus.Shipped ? "SHIP" : status.ToString().ToUpper());
            sqlParameters.Add("@pkgShipmentID", identifier.InternalShipmentId);
            // The shipment column stores the enum name in upper case, such as SHIPPED or HELD,
            // which differs from the package codes SHIP and HOLD.
            sqlParameters.Add("@shpmtStatus", resi.ToString().ToUpper());
            sqlParameters.Add("@shpmtHasClose", calcHasClose);
            sqlParameters.Add("@shpmtHasHold", calcHasHold);
            sqlParameters.Add("@shpmtHasShip", calcHasShip);
            sqlParameters.Add("@shpmtHasVoid", calcHasVoid);
            sqlParameters.Add("@shpmtShipmentID", identifier.InternalShipmentId);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                helper.ExecuteNonQuery(sql, sqlParameters, true);
            }

            // With more than one package, the status is read back from the package counts (xW).
            // When it differs from what was just written, only ShipmentStatus is overwritten. The
            // Has flags and the returned value stay as PrepareStatus gave them. For example,
            // closing one of three packages writes Closed, then xW sees mixed packages and stores
            // Shipped.
            if (totalPackages > 1)
            {
                ShipmentStatus sts = xW(identifier);
                if (sts != resi)
                {
                    // update status
                    SetShipmentStatus(identifier, sts);
                }
            }

            // The caller gets the requested status even when the stored ShipmentStatus was
            // corrected above.
            return resi;
        }

        /// <summary>
        /// Overwrites only ShipmentStatus, as the upper-case enum name, and leaves the Has flags
        /// and the packages as they are. It opens its own connection, so it runs after the batch in
        /// yt has finished.
        /// </summary>
        private static void SetShipmentStatus(InternalShipmentIdentifier identifier, ShipmentStatus finalStatus)
        {
            const string sql
                = "update rstShipments WITH (UPDLOCK, HOLDLOCK) set ShipmentStatus = @shpmtStatus where ShipmentID = @shpmtShipmentID;";
            StatementParameters sqlParameters = new StatementParameters();

            sqlParameters.Add("@shpmtStatus", finalStatus.ToString().ToUpper());
            sqlParameters.Add("@shpmtShipmentID", identifier.InternalShipmentId);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                helper.ExecuteNonQuery(sql, sqlParameters, true);
            }
        }

        /// <summary>
        /// Prepares the status.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="requestedStatus">The requested status.</param>
        /// <param name="totalPackages">The total packages.</param>
        /// <param name="hasClose">if set to <c>true</c> [has close].</param>
        /// <param name="hasHold">if set to <c>true</c> [has hold].</param>
        /// <param name="hasShip">if set to <c>true</c> [has ship].</param>
        /// <param name="hasVoid">if set to <c>true</c> [has void].</param>
        /// <param name="calcHasClose">if set to <c>true</c> [calculates the has close].</param>
        /// <param name="calcHasHold">if set to <c>true</c> [calculates the has hold].</param>
        /// <param name="calcHasShip">if set to <c>true</c> [calculates the has ship].</param>
        /// <param name="calcHasVoid">if set to <c>true</c> [calculates the has void].</param>
        /// <returns></returns>
        private static ShipmentStatus PrepareStatus(InternalShipmentIdentifier identifier, ShipmentStatus requestedStatus, int totalPackages, bool hasClose,
                                 bool hasHold, bool hasShip, bool hasVoid, out bool calcHasClose, out bool calcHasHold, out bool calcHasShip,
                                 out bool calcHasVoid)
        {
            // The outputs start as copies of the inputs, so each branch below changes only the
            // flags it sets.
            calcHasClose = hasClose;
            calcHasHold = hasHold;
            calcHasShip = hasShip;
            calcHasVoid = hasVoid;

            // Closed sets HasClose and clears HasShip. Shipped sets HasShip and clears HasHold.
            // Held sets HasHold and clears HasShip. Voided sets HasVoid and clears HasShip and
            // HasHold. Any other status leaves all four flags as passed. The requested status is
            // always returned unchanged.
            if (requestedStatus == ShipmentStatus.Closed)
            {
                // Closed leaves HasHold and HasVoid as passed, so a shipment held earlier still
                // reports HasHold true after closing.
                calcHasClose = true;
                calcHasShip = false;
                return requestedStatus;
            }
            if (requestedStatus == ShipmentStatus.Shipped)
            {
                calcHasShip = true;
                calcHasHold = false;
                return requestedStatus;
            }
            if (requestedStatus == ShipmentStatus.Held)
            {
                calcHasShip = false;
                calcHasHold = true;
                return requestedStatus;
            }
            if (requestedStatus == ShipmentStatus.Voided)
            {
                calcHasShip = false;
                calcHasHold = false;
                calcHasVoid = true;
                return requestedStatus;
            }

            return requestedStatus;
        }
        /// <summary>
        /// Saves one freight detail per shipment together with its units and items. Units receive
        /// their new ids before any item is inserted, so that items can refer to them.
        /// </summary>
        internal static void yw(int shipmentId, ShipmentFreightDetail freightDetail)
        {
            // If the shipment already has a detail row it is updated; otherwise one is inserted.
            // Both branches output FreightDetailID, so the batch returns the row id as a scalar
            // either way. Empty strings become NULL, and -1 in TotalHandlingUnits or
            // AdditionalWeight stands for no value.
            const string sql
                = @"if exists(select 1 from rstShipmentFreightDetail where Shipment_ID = @shipmentID) begin 
	update rstShipmentFreightDetail set 
		BOLNumber = NullIf(@BolNumber,''),
		FreightTerms = NullIf(@FreightTerms,''),
		DeliveryInstructions = NullIf(@DeliveryInstructions,''),
		HazmatContact = NullIf(@HazmatContact,''),
		HazmatPhone = NullIf(@HazmatPhone,''),
		TotalHandlingUnits = NullIf(@TotalHandlingUnits,-1),
		TotalHandlingUnitsUOM = NullIf(@TotalHandlingUnitsUOM,''),
		AdditionalWeight = NullIf(@AdditionalWeight,-1),
		LoadId = NullIf(@LoadId,''),
		QuoteId = NullIf(@QuoteId,''),
		ShipperReference = NullIf(@ShipperReference,''),
		ConsigneeReference = NullIf(@ConsigneeReference,'')
    output inserted.FreightDetailID
	where 
		Shipment_ID = @shipmentID
end else begin 
	insert into rstShipmentFreightDetail(
		Shipment_ID,
		BOLNumber,
		FreightTerms,
		DeliveryInstructions,
		HazmatContact,
		HazmatPhone,
		TotalHandlingUnits,
		TotalHandlingUnitsUOM,
		AdditionalWeight,
		LoadId,
		QuoteId,
		ShipperReference,
		ConsigneeReference
	) output inserted.FreightDetailID
    values (
		@shipmentID,
		NullIf(@BOLNumber,''),
		NullIf(@FreightTerms,''),
		NullIf(@DeliveryInstructions,''),
		NullIf(@HazmatContact,''),
		NullIf(@HazmatPhone,''),
		NullIf(@TotalHandlingUnits,-1),
		NullIf(@TotalHandlingUnitsUOM,''),
		NullIf(@AdditionalWeight,-1),
		NullIf(@LoadId,''),
		NullIf(@QuoteId,''),
		NullIf(@ShipperReference,''),
		NullIf(@ConsigneeReference,'')
	);
end
";

            StatementParameters parms = new StatementParameters();
            parms.Add("@shipmentID", shipmentId);
            parms.Add("@BolNumber", freightDetail.BOLNumber ?? string.Empty);
            parms.Add("@FreightTerms", freightDetail.FreightTerms ?? string.Empty);
            parms.Add("@DeliveryInstructions", freightDetail.DeliveryInstructions ?? string.Empty);
            parms.Add("@HazmatContact", freightDetail.HazmatContact ?? string.Empty);
            parms.Add("@HazmatPhone", freightDetail.HazmatPhone ?? string.Empty);
            // A missing TotalHandlingUnits is sent as -1, which NullIf turns into NULL.
            parms.Add("@TotalHandlingUnits", freightDetail.TotalHandlingUnits.GetValueOrDefault(-1));
            parms.Add("@TotalHandlingUnitsUOM", freightDetail.TotalHandlingUnitsUOM);
            parms.Add("@AdditionalWeight", freightDetail.AdditionalWeight);
            parms.Add("@LoadId", freightDetail.LoadId ?? string.Empty);
            parms.Add("@QuoteId", freightDetail.QuoteId ?? string.Empty);
            parms.Add("@ShipperReference", freightDetail.ShipperReference ?? string.Empty);
            parms.Add("@ConsigneeReference", freightDetail.ConsigneeReference ?? string.Empty);
            using (DatabaseClient helper = new DatabaseClient(DataSources.WeltaZo))
            {
                // The returned id is used unchanged as a parameter for the child deletes and
                // inserts below.
                object freightDetailID = helper.ExecuteScalar(sql, parms);

                StatementParameters fParms = new StatementParameters();
                fParms.Add("@id", freightDetailID);
                // Existing units are deleted and the passed ones inserted, so the stored units
                // match FreightUnits exactly. A null FreightUnits leaves the shipment with no
                // units.
                helper.ExecuteNonQuery("delete from rstShipmentFreightDetailUnit where FreightDetail_ID = @id;", fParms);
                if (freightDetail.FreightUnits != null)
                {
                    // insert units
                    foreach (FreightUnit unit in freightDetail.FreightUnits)
                    {
                        const string unitSql
                            = "insert into rstShipmentFreightDetailUnit(FreightDetail_ID,UnitID,UnitUOM, DimLength,DimWidth,DimHeight,DimUOM, [Weight], WeightUOM, Ref1, Ref2) output inserted.FreightDetailUnitID values(@freightDetailId,@UnitID,@UnitUOM, @DimLength, @DimWidth,@DimHeight, @DimUOM, @Weight, @WeightUOM, NullIf(@Ref1,''), NullIf(@Ref2,''));";
                        StatementParameters uParms = new StatementParameters();
                        uParms.Add("@freightDetailId", freightDetailID);
                        uParms.Add("@UnitID", unit.UnitId ?? string.Empty);
                        uParms.Add("@UnitUOM", unit.UnitUOM ?? string.Empty);
                        uParms.Add("@DimLength", unit.DimLength);
                        uParms.Add("@DimWidth", unit.DimWidth);
                        uParms.Add("@DimHeight", unit.DimHeight);
                        // Dimension and weight units default to "IN" and "LB" when not given.
                        uParms.Add("@DimUOM", unit.DimUOM ?? "IN");
                        uParms.Add("@Weight", unit.Weight);
                        uParms.Add("@WeightUOM", unit.WeightUOM ?? "LB");
                        uParms.Add("@Ref1", unit.Ref1);
                        uParms.Add("@Ref2", unit.Ref2);
                        // The OUTPUT clause returns the new unit id, which is stored on the
                        // caller's unit as InternalId. GetFreightDetailUnitID reads it when the
                        // items are inserted below.
                        unit.InternalId = (int)helper.ExecuteScalar(unitSql, uParms);
                    }
                }

                // Items are replaced the same way as units: all existing items are deleted, and a
                // null FreightItems leaves none.
                helper.ExecuteNonQuery("delete from rstShipmentFreightDetailItem where FreightDetail_ID = @id;", fParms);
                if (freightDetail.FreightItems != null)
                {
                    // insert items
                    foreach (FreightItem item in freightDetail.FreightItems)
                    {
                        const string itemSql
                            = "insert into rstShipmentFreightDetailItem(FreightDetail_ID,ItemID, NmfcItem, FreightClass, [Weight], DescriptionOfGoods, HandlingUnits, HandlingUnitsUOM, SubUnits, SubUnitsUOM, ItemReference, HazmatFlag,FreightDetailUnitID) values(@freightDetailId,@ItemID, @NmfcItem, @FreightClass, @Weight, @DescriptionOfGoods, @HandlingUnits, @HandlingUnitsUOM, @SubUnits, @SubUnitsUOM, @ItemReference, @HazmatFlag,NullIf(@FreightDetailUnitID,0));";
                        StatementParameters uParms = new StatementParameters();
                        uParms.Add("@freightDetailId", freightDetailID);
                        uParms.Add("@ItemID", item.ItemId ?? string.Empty);
                        uParms.Add("@NmfcItem", item.NmfcItem ?? string.Empty);
                        uParms.Add("@FreightClass", item.FreightClass ?? string.Empty);
                        uParms.Add("@Weight", item.Weight);

                        uParms.Add("@DescriptionOfGoods", item.DescriptionOfGoods ?? string.Empty);
                        uParms.Add("@HandlingUnits", item.HandlingUnits);
                        uParms.Add("@HandlingUnitsUOM", item.HandlingUnitsUOM);
                        uParms.Add("@SubUnits", item.SubUnits);
                        uParms.Add("@SubUnitsUOM", item.SubUnitsUOM ?? string.Empty);
                        uParms.Add("@ItemReference", item.ItemReference ?? string.Empty);
                        // HazmatFlag is stored as 0 or 1.
                        uParms.Add("@HazmatFlag", Convert.ToInt32(item.HazmatFlag));
                        // An item whose UnitId matches no unit passes 0, which NullIf stores as
                        // NULL.
                        uParms.Add("@FreightDetailUnitID", GetFreightDetailUnitID(freightDetail, item));
                        helper.ExecuteNonQuery(itemSql, uParms);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the database id of the first unit whose UnitId equals the item's UnitId,
        /// ignoring case. It returns 0 when there are no units, the item has no UnitId, or nothing
        /// matches. With units P1 (InternalId 42) and P2, an item with UnitId "p1" gets 42. It
        /// relies on yw having set InternalId on each unit first.
        /// </summary>
        private static int GetFreightDetailUnitID(ShipmentFreightDetail freightDetail, FreightItem current)
        {
            if (freightDetail.FreightUnits == null || freightDetail.FreightUnits.Length == 0)
                return 0;
            if (current == null || String.IsNullOrWhiteSpace(current.UnitId))
                return 0;
            FreightUnit found = freightDetail.FreightUnits.FirstOrDefault(x => String.Compare(x.UnitId, current.UnitId, true) == 0);
            if (found != null)
                return found.InternalId;
            return 0;
        }

        /// <summary>
        /// Isolation level for the transactions in hd and yr, read from the SaveShipResultsShipment
        /// app setting on every access. A missing or empty setting gives ReadCommitted, and
        /// ParseEnum is given ReadCommitted as its fallback.
        /// </summary>
        private static IsolationLevel SaveIsolationLevel
        {
            get
            {
                string isolationLevelStr = ConfigurationManager.AppSettings["SaveShipResultsShipment"];
                if (!String.IsNullOrEmpty(isolationLevelStr))
                    return ShipmentHelpers.ParseEnum<IsolationLevel>(isolationLevelStr, IsolationLevel.ReadCommitted);
                return IsolationLevel.ReadCommitted;
            }
        }
    }
}
