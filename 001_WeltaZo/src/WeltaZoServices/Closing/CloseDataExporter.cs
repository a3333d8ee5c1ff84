/*
 * Turns the closed, non-voided package records of one account and one close number into a CSV
 * file. A caller gets an ICloseDataExporter from CloseDataExporterFactory by CloseDataOption and
 * calls Export. The shared base class then runs a fixed sequence: fetch rows through the subclass
 * query, build the file name, validate the target path, and write the CSV. The exporters differ
 * only in their SQL. Two list one row per package, while the others group packages and sum their
 * weights and shipping units. The base class and the exporters shown hold no fields, so an
 * instance carries nothing from one export to the next.
 */
namespace WeltaZoServices.Closing
{
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.Resources;
    using WeltaZoServices.Common;
    using App.Shipping.Support;
    using WeltaZo.Data;
    using System;
    using System.Data;
    using System.IO;
    using System.Web;

    /// <summary>
    /// Marks an exporter class with the CloseDataOption it serves. Inherited=true lets a subclass
    /// of a marked exporter report the same option unless it carries its own. The factory below
    /// maps options to classes with its own switch, so applying this attribute to a new class does
    /// not make that class reachable from Create.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited=true)]
    internal class CloseDataOptionAttribute : Attribute
    {
        /// <summary>
        /// Backing field for Option. The constructor writes it once through the private setter, and
        /// nothing else assigns it.
        /// </summary>
        private CloseDataOption option;

        /// <summary>
        /// The setter of Option is private, so this argument is the only way to give the option a
        /// value. Usages must pass it positionally, as in
        /// [CloseDataOption(CloseDataOption.HeaderOnly)].
        /// </summary>
        public CloseDataOptionAttribute(CloseDataOption option)
        {
            this.Option = option;
        }

        public CloseDataOption Option
        {
            get
            {
                return this.option;
            }
            private set
            {
                this.option = value;
            }
        }
    }

    /// <summary>
    /// Static-only factory. The private constructor stops instances from being created, leaving
    /// Create as the single entry point.
    /// </summary>
    internal sealed class CloseDataExporterFactory
    {
        private CloseDataExporterFactory()
        {
        }

        /// <summary>
        /// Returns a new exporter on every call, so callers never share an instance. Each listed
        /// CloseDataOption maps to exactly one exporter class. Any other value, including an
        /// undefined integer cast to the enum, falls through the switch to DefaultCloseDataExporter
        /// instead of throwing. A new option therefore needs its own case here, or it quietly
        /// receives the default export.
        /// </summary>
        public static ICloseDataExporter Create(CloseDataOption option)
        {
            switch (option)
            {
                case CloseDataOption.HeaderOnly:
                    return new HeaderOnlyCloseDataExporter();

                case CloseDataOption.PackagesOnly:
                    return new PackagesOnlyCloseDataExporter();

                case CloseDataOption.ShipmentsByWeight:
                    return new ShipmentsByWeightCloseDataExporter();

                case CloseDataOption.ShipmentsByPallet:
                    return new ShipmentsByPalletCloseDataExporter();

                case CloseDataOption.ShipmentsByLoadId:
                    return new ShipmentsByLoadIdCloseDataExporter();

                case CloseDataOption.ShipmentsByLoadTag:
                    return new ShipmentsByLoadTagCloseDataExporter();

                case CloseDataOption.ShipmentsByLoadTag2:
                    return new ShipmentsByLoadTag2CloseDataExporter();
            }
            // Reached for every option that has no case above.
            return new DefaultCloseDataExporter();
        }
    }

    /// <summary>
    /// Template for every exporter. Export fixes the order of query, file name, path check and
    /// write. Subclasses must supply GetCloseData and may override BuildFileName, Export or
    /// WriteData.
    /// </summary>
    internal abstract class CloseDataExporterBase : ICloseDataExporter
    {
        /// <summary>
        /// Must return a table the caller then owns, because Export disposes it once the write
        /// finishes. An empty table is allowed and leads to no file being written.
        /// </summary>
        protected abstract DataTable GetCloseData(Account account, string closeNumber);

        public CloseDataExporterBase()
        {
        }

        /// <summary>
        /// Builds "&lt;close number as integer&gt;-&lt;local timestamp&gt;.csv". For example, close
        /// number "00042" gives "42-" followed by the 14-digit yyyyMMddHHmmss stamp and ".csv". The
        /// timestamp has one-second resolution, so two exports of the same close within one second
        /// get the same name.
        /// </summary>
        protected virtual string BuildFileName(Account account, string closeNumber)
        {
            // Convert.ToInt32 drops leading zeros and returns 0 for a null string. A non-numeric
            // close number throws FormatException, and one beyond Int32 range throws
            // OverflowException. Both happen after the query has already run but before anything
            // is written.
            return string.Format("{0}-{1}.csv", Convert.ToInt32(closeNumber), DateTime.Now.ToString("yyyyMMddHHmmss"));
        }

        /// <summary>
        /// The query runs first, then the file name is built and the path validated, then the data
        /// is written. Because the path is checked only after the query, a bad path or close number
        /// still costs one database round trip. The returned FileInfo names the target whether or
        /// not this call wrote to it.
        /// </summary>
        public virtual FileInfo Export(Account account, string closeNumber, string path)
        {
            // The using block disposes the table after WriteData returns or throws, so a subclass
            // must not hand back a table it keeps using elsewhere.
            using (DataTable data = this.GetCloseData(account, closeNumber))
            {
                // FileInfo only wraps the validated absolute path from BuildExportFilePath.
                // Constructing it does not create or open the file.
                var info = new FileInfo(this.BuildExportFilePath(path, this.BuildFileName(account, closeNumber)));
                // WriteData receives the full validated path. Overriding WriteData changes the
                // output format without affecting the query or the path rules.
                this.WriteData(data, info.FullName);
                // Returned even when WriteData wrote nothing because the query found no rows, so
                // callers cannot assume this call produced the file.
                return info;
            }
        }

        /// <summary>
        /// Skips writing entirely when the query returned no rows, so a close with nothing to
        /// export leaves no empty or header-only CSV behind.
        /// </summary>
        protected virtual void WriteData(DataTable data, string path)
        {
            if (data.Rows.Count > 0)
            {
                CsvWriter writer = new CsvWriter();
                // The third argument is passed as true to the CsvWriter; the CSV column
                // order is the SELECT order of each query.
                writer.Save(path, data, true);
            }
        }

        /// <summary>
        /// Validates and joins the target directory and the file name. Both arguments may arrive
        /// URL-encoded and are decoded here, so "%20" and "+" become spaces before any check runs.
        /// Every rejection raises the same IsNotValid exception naming "Export File Path", so the
        /// message does not say which check failed. On success the result is an absolute path that
        /// begins with the decoded, fully resolved form of path.
        /// </summary>
        protected string BuildExportFilePath(string path, string fileName)
        {
            // Null and empty are rejected before any decoding or resolving takes place.
            if (string.IsNullOrEmpty(path))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, new object[] { "Export File Path" });
            }
            // Export always passes the result of BuildFileName, so this guards overrides of
            // BuildFileName that return null or an empty string.
            if (string.IsNullOrEmpty(fileName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, new object[] { "Export File Path" });
            }
            // Decoding happens before GetFullPath, so encoded separators are restored before the
            // path is resolved. A relative path resolves against the process's current directory.
            string fullPath = System.IO.Path.GetFullPath(HttpUtility.UrlDecode(path));
            string decodedFileName = HttpUtility.UrlDecode(fileName);
            // Checks the decoded name, not the raw one, so an encoded separator inside the name is
            // caught here. The invalid-character set comes from the running platform and includes
            // the directory separator, which keeps the name to a single path segment.
            if (decodedFileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) > -1)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, new object[] { "Export File Path" });
            }
            // Path.Combine returns its second argument unchanged when that argument is rooted. The
            // prefix check that follows rejects any result that does not begin with the directory.
            string combinedPath = System.IO.Path.Combine(fullPath, decodedFileName);
            // Example: with current directory C:\app, path "exports" resolves to C:\app\exports.
            // Name "42-….csv" then combines to C:\app\exports\42-….csv, which begins with the
            // directory and passes. The comparison ignores case.
            if (!combinedPath.StartsWith(fullPath, StringComparison.InvariantCultureIgnoreCase))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, new object[] { "Export File Path" });
            }
            return combinedPath;
        }
    }

    /// <summary>
    /// HeaderOnly export: one row per closed package, with shipper, ship-to, carrier, service,
    /// weight, dimension, ship-date and tracking fields.
    /// </summary>
    [CloseDataOption(CloseDataOption.HeaderOnly)]
    internal class HeaderOnlyCloseDataExporter : CloseDataExporterBase
    {
        /// <summary>
        /// Builds and fills a new table on each call, and Export disposes it afterwards.
        /// </summary>
        protected override DataTable GetCloseData(Account account, string closeNumber)
        {
            // Each result row is one package, because the FROM starts at rstPackages and every
            // join is inner. A package whose shipment, order, carrier service, carrier, country,
            // site account or site row is missing is left out. ShipDayOfYear runs from 1 to 366.
            // ShipDate is text in style 101 (mm/dd/yyyy) and ShipTime is text in style 114
            // (hh:mi:ss:mmm, 24-hour clock), so the CSV carries them as strings. Only packages in
            // CLOSE status with a null VoidNumber qualify.
            string query = @"
                            SELECT	
	                            AccountNumber,
                                OrderNumber,
                                ShipmentNumber,
                                FromCompany,
                                FromContact,
                                FromAddress1,
                                FromCity,
                                FromState,
                                FromZip,
                                FromPhone,
                                FromReference,
                                ShipToCustomer,
                                ShipToCompany,
                                ShipToContact,
                                ShipToAddress1,
                                ShipToAddress2,
                                ShipToAddress3,
                                ShipToCity,
                                ShipToState,
                                ShipToZip,
                                s2c.CountryName as ShipToCountryName,
                                ShipToPhone,
                                ShipToReference,
                                CarrierAbbreviation,
                                RequestedService,
                                ShipWeight,
                                ActualWeight,
                                Length,
                                Width,
                                Height,
                                DATEPART(dy,ShipDateTime) as ShipDayOfYear,
                                convert(varchar,ShipDateTime,101) as ShipDate,
                                convert(varchar,ShipDateTime,114) as ShipTime,
                                TrackingNumber,
                                PackageNumber,
                                TotalPackages
                            FROM	
	                            rstPackages
                                inner join rstShipments on Shipment_ID = ShipmentID
                                inner join rstOrders on Order_ID = OrderID
                                inner join rstCarrierServices on CarrierService_ID = CarrierServiceID
                                inner join rstCarriers on Carrier_ID = CarrierID
                                inner join rstCountries s2c on ShipToCountry_ID = CountryID
                                inner join rstSiteAccounts sa on SiteAccount_ID = SiteAccountID
                                inner join rstSites on sa.Site_ID = SiteID
                            WHERE	
	                            [Status] = 'CLOSE' AND 
	                            VoidNumber is null AND 
	                            AccountNumber = ? AND
	                            CloseNumber = ?
                            ";
            // The two '?' markers are filled in the order the parameters are added: account number
            // first, then close number. Keep the Add calls in the same order as the markers in
            // WHERE.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@CloseNumber", closeNumber);
            DataTable dst = new DataTable();
            // If no package matches, the table stays without rows, and WriteData then writes
            // nothing.
            Database.Fill(DataSources.WeltaZo, dst, query, parameters);
            return dst;
        }
    }

    /// <summary>
    /// PackagesOnly export: the HeaderOnly columns plus billing, COD, declared value and
    /// special-service flags for each closed package.
    /// </summary>
    [CloseDataOption(CloseDataOption.PackagesOnly)]
    internal class PackagesOnlyCloseDataExporter : CloseDataExporterBase
    {
        /// <summary>
        /// Each optional service comes from a left outer join to a derived table that keeps only
        /// rows whose SpecialServiceName equals one exact string. Shipment-level services (billing,
        /// Saturday, residential, signature, return) join on ShipmentID, and package-level ones
        /// (COD, declared value, hazardous materials) join on PackageID. A package without a given
        /// service keeps its row and gets nulls from that derived table. A shipment or package with
        /// two rows for the same service appears twice in the output, once per match.
        /// </summary>
        protected override DataTable GetCloseData(Account account, string closeNumber)
        {
            // Each flag is 'Y' or 'N' depending on whether the joined key is null. IsPrepaid runs
            // the other way: 'Y' when no Billing Options row exists and 'N' when one does, in
            // which case BillingType and BillingAccount come from that row. A package with a COD
            // row of 25.00 gets IsCOD 'Y' and CodAmount 25.00, while one without gets 'N' and a
            // null amount. The billing and COD derived tables also inner-join
            // rstSpecialServicesTypes, so a service row lacking a type row counts as absent.
            // Service names are matched as literal strings, so renaming one in the data stops it
            // from matching.
            string query = @"
                            SELECT	
	                            AccountNumber,
                                OrderNumber,
                                ShipmentNumber,
                                FromCompany,
                                FromContact,
                                FromAddress1,
                                FromCity,
                                FromState,
                                FromZip,
                                FromPhone,
                                FromReference,
                                ShipToCustomer,
                                ShipToCompany,
                                ShipToContact,
                                ShipToAddress1,
                                ShipToAddress2,
                                ShipToAddress3,
                                ShipToCity,
                                ShipToState,
                                ShipToZip,
                                s2c.CountryName as ShipToCountryName,
                                ShipToPhone,
                                ShipToReference,
                                CarrierAbbreviation,
                                RequestedService,
                                ShipWeight,
                                ActualWeight,
                                Length,
                                Width,
                                Height,
                                DATEPART(dy,ShipDateTime) as ShipDayOfYear,
                                convert(varchar,ShipDateTime,101) as ShipDate,
                                convert(varchar,ShipDateTime,114) as ShipTime,
                                TrackingNumber,
                                PackageNumber,
                                TotalPackages,
                                case 
                                    when bo.Shipment_ID is null then 'Y' 
                                    else 'N' 
                                    end as IsPrepaid,
                                BillingType,
                                BillingAccount,
                                case 
                                    when cod.Package_ID is null then 'N' 
                                    else 'Y' 
                                    end as IsCOD,
                                CodAmount,
                                CodType,
                                DeclaredValue,
                                case 
                                    when hm.Package_ID is null then 'N' 
                                    else 'Y' 
                                    end as ContainsHazardousMaterials,
                                case 
                                    when sd.Shipment_ID is null then 'N' 
                                    else 'Y' 
                                    end as IsSaturdayDelivery,
                                case 
                                    when rd.Shipment_ID is null then 'N' 
                                    else 'Y' 
                                    end as IsResidentialDelivery,
                                case 
                                    when sr.Shipment_ID is null then 'N' 
                                    else 'Y' 
                                    end as IsSignatureRequired,
                                case 
                                    when rs.Shipment_ID is null then 'N' 
                                    else 'Y' 
                                    end as IsReturnService
                            FROM	
	                            rstPackages
                                inner join rstShipments on Shipment_ID = ShipmentID
                                inner join rstOrders on Order_ID = OrderID
                                inner join rstSites on Site_ID = SiteID
                                inner join rstCarrierServices on CarrierService_ID = CarrierServiceID
                                inner join rstCarriers on Carrier_ID = CarrierID
                                inner join rstCountries s2c on ShipToCountry_ID = CountryID
                                inner join rstSiteAccounts on SiteAccount_ID = SiteAccountID
                                left outer join (
                                                select	Shipment_ID, SSValue2 as BillingAccount, TypeDescription as BillingType
                                                from	rstShipments
                                                        inner join rstOrders on Order_ID = OrderID
                                                        inner join rstSites on Site_ID = SiteID
                                                        inner join rstShipmentSpecialServices on Shipment_ID = ShipmentID
                                                        inner join rstSpecialServices on SpecialService_ID = SpecialServiceID
                                                        inner join rstSpecialServicesTypes on SpecialServiceType_ID = SpecialServiceTypeID
                                                        inner join rstCarriers on Carrier_ID = CarrierID
                                                where	SpecialServiceName = 'Billing Options'
                                                ) bo on ShipmentID = bo.Shipment_ID
                                left outer join (
                                                select	Package_ID, SSAmount as CodAmount, TypeDescription as CodType
                                                from	rstPackages
                                                        inner join rstShipments on Shipment_ID = ShipmentID
                                                        inner join rstOrders on Order_ID = OrderID
                                                        inner join rstSites on Site_ID = SiteID
                                                        inner join rstPackageSpecialServices on Package_ID = PackageID
                                                        inner join rstSpecialServices on SpecialService_ID = SpecialServiceID
                                                        inner join rstSpecialServicesTypes on SpecialServiceType_ID = SpecialServiceTypeID
                                                        inner join rstCarriers on Carrier_ID = CarrierID
                                                where	SpecialServiceName = 'Collect On Delivery'
                                                ) cod on PackageID = cod.Package_ID
                                left outer join (
                                                select	Package_ID, SSAmount as DeclaredValue
                                                from	rstPackages
                                                        inner join rstShipments on Shipment_ID = ShipmentID
                                                        inner join rstOrders on Order_ID = OrderID
                                                        inner join rstSites on Site_ID = SiteID
                                                        inner join rstPackageSpecialServices on Package_ID = PackageID
                                                        inner join rstSpecialServices on SpecialService_ID = SpecialServiceID
                                                        inner join rstCarriers on Carrier_ID = CarrierID
                                                where	SpecialServiceName = 'Declared Value'
                                                ) dv on PackageID = dv.Package_ID
                                left outer join (
                                                select	Package_ID
                                                from	rstPackages
                                                        inner join rstShipments on Shipment_ID = ShipmentID
                                                        inner join rstOrders on Order_ID = OrderID
                                                        inner join rstSites on Site_ID = SiteID
                                                        inner join rstPackageSpecialServices on Package_ID = PackageID
                                                        inner join rstSpecialServices on SpecialService_ID = SpecialServiceID
                                                        inner join rstCarriers on Carrier_ID = CarrierID
                                                where	SpecialServiceName = 'Hazardous Materials'
                                                ) hm on PackageID = hm.Package_ID
                                left outer join (
                                                select	Shipment_ID
                                                from	rstShipments
                                                        inner join rstOrders on Order_ID = OrderID
                                                        inner join rstSites on Site_ID = SiteID
                                                        inner join rstShipmentSpecialServices on Shipment_ID = ShipmentID
                                                        inner join rstSpecialServices on SpecialService_ID = SpecialServiceID
                                                        inner join rstCarriers on Carrier_ID = CarrierID
                                                where	SpecialServiceName = 'Saturday Delivery'
                                                ) sd on ShipmentID = sd.Shipment_ID
                                left outer join (
                                                select	Shipment_ID
                                                from	rstShipments
                                                        inner join rstOrders on Order_ID = OrderID
                                                        inner join rstSites on Site_ID = SiteID
                                                        inner join rstShipmentSpecialServices on Shipment_ID = ShipmentID
                                                        inner join rstSpecialServices on SpecialService_ID = SpecialServiceID
                                                        inner join rstCarriers on Carrier_ID = CarrierID
                                                where	SpecialServiceName = 'Residential Delivery'
                                                ) rd on ShipmentID = rd.Shipment_ID
                                left outer join (
                                                select	Shipment_ID
                                                from	rstShipments
                                                        inner join rstOrders on Order_ID = OrderID
                                                        inner join rstSites on Site_ID = SiteID
                                                        inner join rstShipmentSpecialServices on Shipment_ID = ShipmentID
                                                        inner join rstSpecialServices on SpecialService_ID = SpecialServiceID
                                                        inner join rstCarriers on Carrier_ID = CarrierID
                                                where	SpecialServiceName = 'Signature Required'
                                                ) sr on ShipmentID = sr.Shipment_ID
                                left outer join (
                                                select	Shipment_ID
                                                from	rstShipments
                                                        inner join rstOrders on Order_ID = OrderID
                                                        inner join rstSites on Site_ID = SiteID
                                                        inner join rstShipmentSpecialServices on Shipment_ID = ShipmentID
                                                        inner join rstSpecialServices on SpecialService_ID = SpecialServiceID
                                                        inner join rstCarriers on Carrier_ID = CarrierID
                                                where	SpecialServiceName = 'Return Service'
                                                ) rs on ShipmentID = rs.Shipment_ID
                            WHERE	
	                            [Status] = 'CLOSE' AND 
	                            VoidNumber is null AND 
	                            AccountNumber = ? AND
	                            CloseNumber = ?
                            ";
            // Same positional binding as the other exporters: account number, then close number,
            // for the two markers in the outer WHERE. The derived tables take no parameters.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@CloseNumber", closeNumber);
            DataTable dst = new DataTable();
            Database.Fill(DataSources.WeltaZo, dst, query, parameters);
            return dst;
        }
    }

    /// <summary>
    /// ShipmentsByWeight export: one row per distinct combination of the grouped shipment fields,
    /// with weights and shipping units summed over the packages in each group.
    /// </summary>
    [CloseDataOption(CloseDataOption.ShipmentsByWeight)]
    internal class ShipmentsByWeightCloseDataExporter : CloseDataExporterBase
    {
        protected override DataTable GetCloseData(Account account, string closeNumber)
        {
            // GROUP BY lists ShipDateTime rather than the three derived date columns. This works
            // because those columns are computed from it, and it keeps shipments that differ only
            // in ship time apart. TotalWeight is the sum of BOL weights when any row in the group
            // has a BOL weight. Otherwise it falls back to the sum of package ActualWeight, so a
            // shipment with no rstShipmentBOL row and packages of 10, 12 and 8 gives 30. A
            // shipment whose BOL rows carry different FreightClass values yields one row per
            // class.
            string query = @"
                            SELECT	
	                            AccountNumber,
                                OrderNumber,
                                ShipmentNumber,
                                FromCompany,
                                FromContact,
                                FromAddress1,
                                FromCity,
                                FromState,
                                FromZip,
                                FromPhone,
                                FromReference,
                                ShipToCustomer,
                                ShipToCompany,
                                ShipToContact,
                                ShipToAddress1,
                                ShipToAddress2,
                                ShipToAddress3,
                                ShipToCity,
                                ShipToState,
                                ShipToZip,
                                s2c.CountryName as ShipToCountryName,
                                ShipToPhone,
                                ShipToReference,
                                CarrierAbbreviation,
                                RequestedService,
                                coalesce(sum(bol.Weight),sum(ActualWeight)) TotalWeight,
                                DATEPART(dy,ShipDateTime) as ShipDayOfYear,
                                convert(varchar,ShipDateTime,101) as ShipDate,
                                convert(varchar,ShipDateTime,114) as ShipTime,
                                TrackingNumber,
                                BOLNumber,
                                LoadID,
                                SUM(ShippingUnits) as TotalShippingUnitsByUOM,
                                ShippingUnitsUOM,
                                bol.FreightClass
                            FROM	
	                            rstPackages
                                inner join rstShipments on Shipment_ID = ShipmentID
                                inner join rstOrders on Order_ID = OrderID
                                inner join rstCarrierServices on CarrierService_ID = CarrierServiceID
                                inner join rstCarriers on Carrier_ID = CarrierID
                                inner join rstCountries s2c on ShipToCountry_ID = CountryID
                                inner join rstSiteAccounts on SiteAccount_ID = SiteAccountID
                                left outer join rstShipmentBOL bol on ShipmentID = bol.Shipment_ID
                            WHERE	
	                            [Status] = 'CLOSE' AND 
	                            VoidNumber is null AND 
	                            AccountNumber = ? AND
	                            CloseNumber = ?
                            GROUP BY	
		                            AccountNumber,
                                    OrderNumber,
                                    ShipmentNumber,
                                    FromCompany,
                                    FromContact,
                                    FromAddress1,
                                    FromCity,
                                    FromState,
                                    FromZip,
                                    FromPhone,
                                    FromReference,
                                    ShipToCustomer,
                                    ShipToCompany,
                                    ShipToContact,
                                    ShipToAddress1,
                                    ShipToAddress2,
                                    ShipToAddress3,
                                    ShipToCity,
                                    ShipToState,
                                    ShipToZip,
                                    s2c.CountryName,
                                    ShipToPhone,
                                    ShipToReference,
                                    CarrierAbbreviation,
                                    RequestedService,
                                    ShipDateTime,
                                    TrackingNumber,
                                    BOLNumber,
                                    LoadId,
                                    ShippingUnitsUOM,
                                    bol.FreightClass
                            ";
            // WHERE is applied before grouping, so only closed, unvoided packages of this account
            // and close enter the sums. The account number binds first and the close number
            // second.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@CloseNumber", closeNumber);
            DataTable dst = new DataTable();
            Database.Fill(DataSources.WeltaZo, dst, query, parameters);
            return dst;

        }
    }

    /// <summary>
    /// ShipmentsByPallet export: like the weight export but without order, shipment, BOL and load
    /// columns. Grouping is by shipper, ship-to, exact ship date-time, carrier, service, tracking
    /// number, unit of measure and freight class.
    /// </summary>
    [CloseDataOption(CloseDataOption.ShipmentsByPallet)]
    internal class ShipmentsByPalletCloseDataExporter : CloseDataExporterBase
    {
        protected override DataTable GetCloseData(Account account, string closeNumber)
        {
            // OrderNumber and ShipmentNumber are neither selected nor grouped. Packages from
            // different shipments therefore merge into one row when every grouped field matches,
            // including the exact ShipDateTime, and their weights and units are added together.
            // The column order differs from the weight export, with ship-date columns before
            // carrier and service, and the CSV follows that order. TotalWeight uses the same
            // BOL-first, ActualWeight-fallback rule.
            string query = @"
                            SELECT	
	                            AccountNumber,
                                FromCompany,
                                FromContact,
                                FromAddress1,
                                FromCity,
                                FromState,
                                FromZip,
                                FromPhone,
                                FromReference,
                                ShipToCustomer,
                                ShipToCompany,
                                ShipToContact,
                                ShipToAddress1,
                                ShipToAddress2,
                                ShipToAddress3,
                                ShipToCity,
                                ShipToState,
                                ShipToZip,
                                s2c.CountryName as ShipToCountryName,
                                ShipToPhone,
                                ShipToReference,
                                DATEPART(dy,ShipDateTime) as ShipDayOfYear,
                                convert(varchar,ShipDateTime,101) as ShipDate,
                                convert(varchar,ShipDateTime,114) as ShipTime,
                                CarrierAbbreviation,
                                RequestedService,
                                TrackingNumber,
                                coalesce(sum(bol.Weight),sum(ActualWeight)) as TotalWeight,
                                SUM(ShippingUnits) as TotalShippingUnitsByUOM,
                                ShippingUnitsUOM,
                                bol.FreightClass
                            FROM	
	                            rstPackages
                                inner join rstShipments on Shipment_ID = ShipmentID
                                inner join rstOrders on Order_ID = OrderID
                                inner join rstCarrierServices on CarrierService_ID = CarrierServiceID
                                inner join rstCarriers on Carrier_ID = CarrierID
                                inner join rstCountries s2c on ShipToCountry_ID = CountryID
                                inner join rstSiteAccounts on SiteAccount_ID = SiteAccountID
                                left outer join rstShipmentBOL bol on ShipmentID = bol.Shipment_ID
                            WHERE	
	                            [Status] = 'CLOSE' AND 
	                            VoidNumber is null AND 
	                            AccountNumber = ? AND
	                            CloseNumber = ?
                            GROUP BY	
	                            AccountNumber,
                                FromCompany,
                                FromContact,
                                FromAddress1,
                                FromCity,
                                FromState,
                                FromZip,
                                FromPhone,
                                FromReference,
                                ShipToCustomer,
                                ShipToCompany,
                                ShipToContact,
                                ShipToAddress1,
                                ShipToAddress2,
                                ShipToAddress3,
                                ShipToCity,
                                ShipToState,
                                ShipToZip,
                                s2c.CountryName,
                                ShipToPhone,
                                ShipToReference,
                                ShipDateTime,
                                CarrierAbbreviation,
                                RequestedService,
                                TrackingNumber,
                                ShippingUnitsUOM,
                                bol.FreightClass
                            ";
            // Same account-then-close binding order as the other exporters, matching the two
            // markers in WHERE.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@CloseNumber", closeNumber);
            DataTable dst = new DataTable();
            Database.Fill(DataSources.WeltaZo, dst, query, parameters);
            return dst;

        }
    }

    /// <summary>
    /// ShipmentsByLoadId export: the pallet layout with LoadId in place of TrackingNumber, giving
    /// one summed row per load and each shared combination of shipper, ship-to, ship date-time,
    /// carrier, service, unit of measure and freight class.
    /// </summary>
    [CloseDataOption(CloseDataOption.ShipmentsByLoadId)]
    internal class ShipmentsByLoadIdCloseDataExporter : CloseDataExporterBase
    {
        protected override DataTable GetCloseData(Account account, string closeNumber)
        {
            // With TrackingNumber out of the grouping, all packages of a load that share every
            // grouped value fold into one row. A load spanning two ShipDateTime values or two
            // freight classes gives two rows. Packages with a null LoadId form one group of their
            // own, as long as their other grouped fields match. A group with no BOL weight reports
            // the sum of its package ActualWeight values as TotalWeight.
            string query = @"
                            SELECT	
	                            AccountNumber,
                                FromCompany,
                                FromContact,
                                FromAddress1,
                                FromCity,
                                FromState,
                                FromZip,
                                FromPhone,
                                FromReference,
                                ShipToCustomer,
                                ShipToCompany,
                                ShipToContact,
                                ShipToAddress1,
                                ShipToAddress2,
                                ShipToAddress3,
                                ShipToCity,
                                ShipToState,
                                ShipToZip,
                                s2c.CountryName as ShipToCountryName,
                                ShipToPhone,
                                ShipToReference,
                                DATEPART(dy,ShipDateTime) as ShipDayOfYear,
                                convert(varchar,ShipDateTime,101) as ShipDate,
                                convert(varchar,ShipDateTime,114) as ShipTime,
                                CarrierAbbreviation,
                                RequestedService,
                                LoadId,
                                coalesce(sum(bol.Weight),sum(ActualWeight)) as TotalWeight,
                                SUM(ShippingUnits) as TotalShippingUnitsByUOM,
                                ShippingUnitsUOM,
                                bol.FreightClass
                            FROM	
	                            rstPackages
                                inner join rstShipments on Shipment_ID = ShipmentID
                                inner join rstOrders on Order_ID = OrderID
                                inner join rstCarrierServices on CarrierService_ID = CarrierServiceID
                                inner join rstCarriers on Carrier_ID = CarrierID
                                inner join rstCountries s2c on ShipToCountry_ID = CountryID
                                inner join rstSiteAccounts on SiteAccount_ID = SiteAccountID
                                left outer join rstShipmentBOL bol on ShipmentID = bol.Shipment_ID
                            WHERE	
	                            [Status] = 'CLOSE' AND 
	                            VoidNumber is null AND 
	                            AccountNumber = ? AND
	                            CloseNumber = ?
                            GROUP BY	
	                            AccountNumber,
                                FromCompany,
                                FromContact,
                                FromAddress1,
                                FromCity,
                                FromState,
                                FromZip,
                                FromPhone,
                                FromReference,
                                ShipToCustomer,
                                ShipToCompany,
                                ShipToContact,
                                ShipToAddress1,
                                ShipToAddress2,
                                ShipToAddress3,
                                ShipToCity,
                                ShipToState,
                                ShipToZip,
                                s2c.CountryName,
                                ShipToPhone,
                                ShipToReference,
                                ShipDateTime,
                                CarrierAbbreviation,
                                RequestedService,
                                LoadId,
                                ShippingUnitsUOM,
                                bol.FreightClass
                            ";
            // Account number, then close number, in the same order as the markers in WHERE.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@CloseNumber", closeNumber);
            DataTable dst = new DataTable();
            Database.Fill(DataSources.WeltaZo, dst, query, parameters);
            // Returns the filled table for Export to write and then dispose.
            return dst;

        }
    }
}
