/*
 * Builds a fixed-width text file for one site, account and close number. A single SQL batch of
 * three statements loads a header, one detail row per closed package, and a totals footer into a
 * DataSet, and each row becomes one line of space-padded fields. The constructor fills a
 * column-name-to-width map that WriteRecord looks up for every field, so every column the query
 * returns needs an entry there. WritePitFile is the entry point: it binds the three identifying
 * values to the query, fills the DataSet and passes it to WriteFile, which writes the header, then
 * the details, then the footer.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Carrier.DTT
{
    /// <summary>
    /// Holds the site, account and close number for one close. Each WritePitFile call reruns the
    /// query and recreates the target file, so calling it twice with the same path leaves only the
    /// second result.
    /// </summary>
    internal class PitFileBuilder
    {
        /// <summary>
        /// Only path.FullName is used. The directory must already exist, because File.CreateText
        /// does not create missing directories.
        /// </summary>
        public void WritePitFile(System.IO.FileInfo path)
        {
            // The query has twenty '?' placeholders, and twenty values are added here in the order
            // those placeholders appear. The header gets five: site and account for the outer
            // joins, then site, close and account for its inner subquery. The detail select gets
            // three, the package and shipment halves of the special-service union get three each,
            // the delivery-instruction subquery gets three and the footer gets three. Reordering
            // placeholders in the query means reordering these adds to match.
            WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
            parameters.Add("@HeaderSiteName", this.siteName);
            parameters.Add("@HeaderAccountNumber", this.accountNumber);
            parameters.Add("@HeaderDetailSiteName", this.siteName);
            parameters.Add("@HeaderDetailCloseNumber", this.closeNumber);
            parameters.Add("@HeaderDetailAccountNumber", this.accountNumber);
            parameters.Add("@DetailSiteName", this.siteName);
            parameters.Add("@DetailCloseNumber", this.closeNumber);
            parameters.Add("@DetailAccountNumber", this.accountNumber);
            parameters.Add("@DetailPackageSiteName", this.siteName);
            parameters.Add("@DetailPackageCloseNumber", this.closeNumber);
            parameters.Add("@DetailPackageAccountNumber", this.accountNumber);
            parameters.Add("@DetailShipmentSiteName", this.siteName);
            parameters.Add("@DetailShipmentCloseNumber", this.closeNumber);
            parameters.Add("@DetailShipmentAccountNumber", this.accountNumber);
            parameters.Add("@DetailBolSiteName", this.siteName);
            parameters.Add("@DetailBolCloseNumber", this.closeNumber);
            parameters.Add("@DetailBolAccountNumber", this.accountNumber);
            parameters.Add("@FooterSiteName", this.siteName);
            parameters.Add("@FooterCloseNumber", this.closeNumber);
            parameters.Add("@FooterAccountNumber", this.accountNumber);

            // The batch's three semicolon-separated statements are read back by WriteFile as
            // Tables[0], [1] and [2]. The statements must stay in header, detail, footer order.
            System.Data.DataSet dataSet = new System.Data.DataSet();
            // Each statement and subquery filters on its own copy of site, close and account,
            // which is why the same three values were added repeatedly above.
            WeltaZo.Data.Database.Fill(WeltaZo.Integration.Resources.DataSources.WeltaZo, dataSet, this.query, parameters);

            // The file is created only after the query completes. A query failure therefore leaves
            // no file at the path.
            WriteFile(dataSet, path.FullName);
        }

        /// <summary>
        /// Writes one header line, one line per detail row and one footer line. The header and
        /// footer come from the first row of their tables.
        /// </summary>
        private void WriteFile(DataSet data, string path)
        {
            // File.CreateText overwrites any existing file and writes UTF-8. If a record throws,
            // the using block still closes the writer, leaving a partial file. The header
            // statement is a select distinct and can return several rows when the close spans more
            // than one ship date or invoice number; only the first is written. With zero header
            // rows, Rows[0] throws IndexOutOfRangeException. The footer aggregates without GROUP
            // BY, so it returns one row even when nothing matched: a count of 0 and null sums
            // written as blanks.
            using (TextWriter writer = File.CreateText(path))
            {
                //header
                WriteRecord(writer, data.Tables[0].Rows[0]);

                //details
                foreach (DataRow r in data.Tables[1].Rows)
                {
                    // Each closed package row becomes one line. With no detail rows, the file
                    // holds just the header and footer lines.
                    WriteRecord(writer, r);
                }

                //footer
                WriteRecord(writer, data.Tables[2].Rows[0]);
            }
        }

        /// <summary>
        /// Fields are written in the result set's column order, not the order of the width map.
        /// r[c].ToString() turns DBNull into an empty string, so a null column becomes a field of
        /// all spaces. Numeric columns use the current culture's formatting.
        /// </summary>
        private void WriteRecord(TextWriter writer, DataRow r)
        {
            foreach (DataColumn c in r.Table.Columns)
            {
                // A column name with no entry in fieldWidths throws KeyNotFoundException. Any
                // column added to the query needs a width added in InitializeFieldWidths.
                var width = this.fieldWidths[c.ColumnName];
                // PadRight pads but never truncates. "1234" in a 12-wide field becomes "1234"
                // followed by eight spaces. A value longer than its width is written whole and
                // shifts every later field on that line to the right.
                writer.Write(r[c].ToString().PadRight(width));
            }
            // Each record ends with the writer's NewLine, which by default is Environment.NewLine.
            writer.WriteLine();
        }

        /// <summary>
        /// These three identifiers are fixed at construction and supply every parameter value
        /// WritePitFile binds.
        /// </summary>
        private readonly string siteName;
        private readonly string accountNumber;
        private readonly string closeNumber;
        /// <summary>
        /// One map serves all three record types. A column name used by more than one record, such
        /// as RecordType or TotalPackages, gets the same width in each.
        /// </summary>
        private Dictionary<string, int> fieldWidths = new Dictionary<string, int>();

        /// <summary>
        /// Widths are filled before the identifiers are stored. Both are ready before any call to
        /// WritePitFile.
        /// </summary>
        public PitFileBuilder(string siteName, string accountNumber, string closeNumber)
        {
            // Dictionary.Add throws ArgumentException on a repeated key. Each column name can
            // appear only once in InitializeFieldWidths.
            InitializeFieldWidths();

            this.siteName = siteName;
            this.accountNumber = accountNumber;
            this.closeNumber = closeNumber;
        }

        /// <summary>
        /// When every value fits its width, the header widths add up to 639 characters, the detail
        /// widths to 2131 and the footer widths to 54. Those are the line lengths. The footer's 54
        /// is RecordType 3 + PartnerCode 16 + TransactionType 3 + TotalPackages 10 + TotalWeight 10
        /// + TotalCharges 12.
        /// </summary>
        private void InitializeFieldWidths()
        {
            // Header
            fieldWidths.Add("RecordType", 3);
            // The query always supplies "DTT" here, so the 16-wide field is those three letters
            // followed by 13 spaces.
            fieldWidths.Add("PartnerCode", 16);
            fieldWidths.Add("TransactionType", 3);
            fieldWidths.Add("DateShipped", 10);
            fieldWidths.Add("AccountNumber", 50);
            fieldWidths.Add("InvoiceNumber", 20);
            fieldWidths.Add("SiteName", 80);
            fieldWidths.Add("SiteAddress1", 35);
            fieldWidths.Add("SiteCity", 35);
            fieldWidths.Add("SiteState", 2);
            fieldWidths.Add("SiteZip", 10);
            fieldWidths.Add("ProNumber", 10);
            fieldWidths.Add("LTLMoveFlag", 1);
            fieldWidths.Add("LTLOriginName", 50);
            fieldWidths.Add("LTLOriginAddress", 35);
            fieldWidths.Add("LTLOriginCity", 35);
            fieldWidths.Add("LTLOriginState", 2);
            fieldWidths.Add("LTLOriginZip", 10);
            fieldWidths.Add("LTLDestName", 50);
            fieldWidths.Add("LTLDestAddress", 35);
            fieldWidths.Add("LTLDestCity", 35);
            fieldWidths.Add("LTLDestState", 2);
            fieldWidths.Add("LTLDestZip", 10);
            fieldWidths.Add("Carrier1Code", 10);
            fieldWidths.Add("RouteTerminal1", 10);
            fieldWidths.Add("DestTerminal1", 10);
            fieldWidths.Add("DestCarrier1", 10);
            fieldWidths.Add("Carrier2Code", 10);
            fieldWidths.Add("RouteTerminal2", 10);
            fieldWidths.Add("DestTerminal2", 10);
            fieldWidths.Add("DestCarrier2", 10);
            fieldWidths.Add("DestCarrier3", 10);
            fieldWidths.Add("RouteTerminal3", 10);

            // Detail
            fieldWidths.Add("TrackingNumber", 30);
            // PackageCount is the constant 1 from the query, since every detail row is a single
            // package. TotalPackages comes from the shipment data.
            fieldWidths.Add("PackageCount", 10);
            fieldWidths.Add("TotalPackages", 10);
            fieldWidths.Add("ShipperReference", 50);
            fieldWidths.Add("ConsigneeCustomerNumber", 15);
            fieldWidths.Add("ConsigneeCompanyName", 35);
            fieldWidths.Add("ConsigneeContactName", 35);
            fieldWidths.Add("ConsigneePhoneNumber", 35);
            fieldWidths.Add("ConsigneeAddressLine1", 35);
            fieldWidths.Add("ConsigneeAddressLine2", 35);
            fieldWidths.Add("ConsigneeAddressLine3", 35);
            fieldWidths.Add("ConsigneeCity", 35);
            // State and zip are 15 wide here, while the header's SiteState and SiteZip are 2 and
            // 10.
            fieldWidths.Add("ConsigneeState", 15);
            fieldWidths.Add("ConsigneeZip", 15);
            fieldWidths.Add("ConsigneeCountryCode", 3);
            fieldWidths.Add("ConsigneeCountry", 100);
            fieldWidths.Add("ConsigneeReference", 50);
            fieldWidths.Add("ConsigneeReference2", 50);
            fieldWidths.Add("ServiceName", 80);
            fieldWidths.Add("ServiceCode", 3);
            fieldWidths.Add("PackagingType", 3);
            fieldWidths.Add("ActualWeight", 12);
            fieldWidths.Add("BillableWeight", 12);
            fieldWidths.Add("PackageDimensionLength", 10);
            fieldWidths.Add("PackageDimensionWidth", 10);
            fieldWidths.Add("PackageDimensionHeight", 10);
            fieldWidths.Add("BillingType", 20);
            fieldWidths.Add("BillingAccountNumber", 30);
            // This field is the widest outside the reserved fields. It is blank when the shipment
            // has no freight detail, because the query reaches it through a left join.
            fieldWidths.Add("DeliveryInstructions", 255);
            fieldWidths.Add("CODType", 5);
            // The query multiplies the amount by 100 and casts it to int, so 25.50 is written as
            // 2550. With no COD service, the value is null and the field is blank.
            fieldWidths.Add("CODAmount", 12);
            fieldWidths.Add("DeclaredValue", 12);
            // The six flag fields hold 'Y' or 'N', or a blank when the package has no matching
            // special-service or freight-detail row and its left join yields null.
            fieldWidths.Add("ResidentialDeliveryFlag", 1);
            fieldWidths.Add("SaturdayDeliveryFlag", 1);
            fieldWidths.Add("SignatureRequiredFlag", 1);
            fieldWidths.Add("CallTagFlag", 1);
            fieldWidths.Add("HazardousMaterialsFlag", 1);
            fieldWidths.Add("HoldForPickupFlag", 1);
            // The three charge fields are in hundredths: a published rate of 12.34 becomes 1234. A
            // missing rate counts as 0, and the total is the sum of base and special-service rates
            // before scaling.
            fieldWidths.Add("PackageBaseFreightCharge", 12);
            fieldWidths.Add("PackageSpecialServiceCharges", 12);
            fieldWidths.Add("TotalPackageCharges", 12);
            // The query fills both reserved fields with empty strings, so every detail line ends
            // with 1000 spaces.
            fieldWidths.Add("ReservedForFutureUse", 500);
            fieldWidths.Add("ReservedForCustomFields", 500);

            // Footer 
            fieldWidths.Add("TotalWeight", 10);
            // TotalCharges is the sum of GrandTotalPubRate over the close's packages, multiplied
            // by 100 and cast to int, as with the detail charges.
            fieldWidths.Add("TotalCharges", 12);
        }

        /// <summary>
        /// Special services are gathered from both package-level and shipment-level tables and
        /// unioned, so a shipment-level service applies to each package of that shipment. Each
        /// service row is 'Y' only for its own flag and 'N' for the rest. Grouping by package and
        /// taking Max then yields 'Y' whenever any row has it, because 'Y' sorts after 'N'. For
        /// example, a package with Residential Delivery and Signature Required rows gets 'Y' for
        /// those two flags and 'N' for the other four.
        /// </summary>
        private string query = @"
                       select distinct 
	                    'HDR' as RecordType,
	                    'DTT' as PartnerCode,
	                    '204' as TransactionType,
	                    v.DateShipped,
	                    AccountNumber,
	                    v.InvoiceNumber,
                        SiteName,
	                    SiteAddress1,
	                    SiteCity,
	                    SiteState,
	                    SiteZip,
	                    '' as ProNumber,
	                    '' as LTLMoveFlag,
	                    '' as LTLOriginName,
	                    '' as LTLOriginAddress,
	                    '' as LTLOriginCity,
	                    '' as LTLOriginState,
	                    '' as LTLOriginZip,
	                    '' as LTLDestName,
	                    '' as LTLDestAddress,
	                    '' as LTLDestCity,
	                    '' as LTLDestState,
	                    '' as LTLDestZip,
	                    '' as Carrier1Code,
	                    '' as RouteTerminal1,
	                    '' as DestTerminal1,
	                    '' as DestCarrier1,
	                    '' as Carrier2Code,
	                    '' as RouteTerminal2,
	                    '' as DestTerminal2,
	                    '' as DestCarrier2,
	                    '' as DestCarrier3,
	                    '' as RouteTerminal3
                    from 
	                    rstCompany
	                    inner join rstSites on CompanyId = rstSites.Company_Id and SiteName = ?
	                    inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and AccountNumber  = ?
	                    inner join 
	                    (
		                    select distinct 
			                    convert(varchar(10), CloseDateTime, 120) as DateShipped,
			                    InvoiceNumber,
			                    SiteAccountId
		                    from 
			                    rstCompany
			                    inner join rstSites on CompanyId = rstSites.Company_Id 
			                    inner join rstOrders on SiteId = rstOrders.Site_Id  and SiteName = ?
			                    inner join rstShipments on OrderId = Order_Id  
			                    inner join rstPackages on ShipmentId = rstPackages.Shipment_Id and Status = 'CLOSE' and CloseNumber = ?
			                    inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and SiteAccountId = rstShipments.SiteAccount_Id and 	AccountNumber  = ?
	                    ) v on rstSiteAccounts.SiteAccountId = v.SiteAccountId
                    ;
                    select
	                    'DTL' as RecordType,
	                    'DTT' as PartnerCode,
	                    '204' as TransactionType,
	                    TrackingNumber,
	                    1 as PackageCount,
	                    TotalPackages,
	                    OrderNumber as ShipperReference,
	                    ShipToCustomer as ConsigneeCustomerNumber,
	                    ShipToCompany as ConsigneeCompanyName,
	                    ShipToContact as ConsigneeContactName,
	                    ShipToPhone as ConsigneePhoneNumber,
	                    ShipToAddress1 as ConsigneeAddressLine1,
	                    ShipToAddress2 as ConsigneeAddressLine2,
	                    ShipToAddress3 as ConsigneeAddressLine3,
	                    ShipToCity as ConsigneeCity,
	                    ShipToState as ConsigneeState,
	                    ShipToZip as ConsigneeZip,
	                    IsoAlpha3 as ConsigneeCountryCode,
                        CountryName as ConsigneeCountry,
	                    ShipToReference as ConsigneeReference,
	                    '' as ConsigneeReference2,
	                    ServiceName,
	                    ServiceCode,
	                    ServiceType as PackagingType,
	                    ActualWeight,
	                    coalesce(DimWeight,ShipWeight) as BillableWeight,
	                    length as PackageDimensionLength,
	                    width as PackageDimensionWidth,
	                    height as PackageDimensionHeight,
	                    accessorials.BillingType,
	                    accessorials.BillingAccountNumber,
	                    bol.DeliveryInstructions,
	                    accessorials.CODType,
	                    case when accessorials.CODAmount is not null then cast(accessorials.CODAmount * 100 as int) end as CODAmount,
	                    case when accessorials.DeclaredValue is not null then cast(accessorials.DeclaredValue * 100 as int) end as DeclaredValue,
	                    accessorials.ResidentialDeliveryFlag,
	                    accessorials.SaturdayDeliveryFlag,
	                    accessorials.SignatureRequiredFlag,
	                    accessorials.CallTagFlag,
	                    bol.HazardousMaterialsFlag,
	                    accessorials.HoldForPickupFlag,
	                    cast(coalesce(ShipPubRate,0) * 100 as int) as PackageBaseFreightCharge,
	                    cast(coalesce(PkgSSPubRate,0) * 100 as int) as PackageSpecialServiceCharges,
	                    cast((coalesce(ShipPubRate,0) + coalesce(PkgSSPubRate,0)) * 100 as int) as TotalPackageCharges,
	                    '' as ReservedForFutureUse,
	                    '' as ReservedForCustomFields
                    	
                    from 
	                    rstCompany
	                    inner join rstSites on CompanyId = rstSites.Company_Id 
	                    inner join rstOrders on SiteId = rstOrders.Site_Id  and SiteName = ?
	                    inner join rstShipments on OrderId = Order_Id  
	                    inner join rstPackages on ShipmentId = rstPackages.Shipment_Id and CloseNumber = ? and Status = 'CLOSE'
	                    inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and SiteAccountId = rstShipments.SiteAccount_Id and 	AccountNumber  = ?
	                    inner join rstCountries on CountryId = ShipToCountry_Id 
	                    inner join rstCarrierServices on CarrierServiceId = rstShipments.CarrierService_Id 
	                    left join 
	                    (
		                    select 
				                    v.PackageId,
                                    v.ShipmentID,
				                    Max(v.BillingType) as BillingType,
				                    Max(v.BillingAccountNumber) as BillingAccountNumber,
				                    Max(v.CODType) as CODType,
				                    Max(v.CODAmount) as CODAmount,
				                    Max(v.DeclaredValue) as DeclaredValue,
				                    Max(v.ResidentialDeliveryFlag) as ResidentialDeliveryFlag,
				                    Max(v.SaturdayDeliveryFlag) as SaturdayDeliveryFlag,
				                    Max(v.SignatureRequiredFlag) as SignatureRequiredFlag,
				                    Max(v.CallTagFlag) as CallTagFlag,
				                    Max(v.HoldForPickupFlag) as HoldForPickupFlag
			                    from 
			                    (
			                    select
				                    PackageId,
                                    ShipmentId,
				                    case when SpecialServiceName = 'Billing Options' then TypeDescription end as BillingType,
				                    case when SpecialServiceName = 'Billing Options' then SSValue2 end as BillingAccountNumber,
				                    case when SpecialServiceName = 'Collect On Delivery' then TypeValue end as CODType,
				                    case when SpecialServiceName = 'Collect On Delivery' then SSAmount end as CODAmount,
				                    case when SpecialServiceName = 'Declared Value' then SSAmount end as DeclaredValue,
				                    case when SpecialServiceName = 'Residential Delivery' then 'Y' else 'N' end as ResidentialDeliveryFlag,
				                    case when SpecialServiceName = 'Saturday Delivery' then 'Y' else 'N' end as SaturdayDeliveryFlag,
				                    case when SpecialServiceName = 'Signature Required' then 'Y' else 'N' end as SignatureRequiredFlag,
				                    case when SpecialServiceName = 'Call Tag' then 'Y' else 'N' end as CallTagFlag,
				                    case when SpecialServiceName = 'Hold For Pickup' then 'Y' else 'N' end as HoldForPickupFlag
			                    from 
				                    rstCompany
				                    inner join rstSites on CompanyId = rstSites.Company_Id 
				                    inner join rstOrders on SiteId = rstOrders.Site_Id  and SiteName = ?
				                    inner join rstShipments on OrderId = Order_Id  
				                    inner join rstPackages on ShipmentId = rstPackages.Shipment_Id and CloseNumber = ?
				                    inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and SiteAccountId = rstShipments.SiteAccount_Id and 	AccountNumber  = ?
				                    inner join rstPackageSpecialServices  on PackageId = rstPackageSpecialServices.Package_Id
				                    inner join rstSpecialServices on SpecialServiceId = rstPackageSpecialServices.SpecialService_Id 
				                    left join rstSpecialServicesTypes on SpecialServiceTypeId = rstPackageSpecialServices.SpecialServiceType_ID
			                    union 
			                    select
				                    PackageId,
                                    ShipmentId,
				                    case when SpecialServiceName = 'Billing Options' then TypeDescription end as BillingType,
				                    case when SpecialServiceName = 'Billing Options' then SSValue2 end as BillingAccountNumber,
				                    case when SpecialServiceName = 'Collect On Delivery' then TypeValue end as CODType,
				                    case when SpecialServiceName = 'Collect On Delivery' then SSAmount end as CODAmount,
				                    case when SpecialServiceName = 'Declared Value' then SSAmount end as DeclaredValue,
				                    case when SpecialServiceName = 'Residential Delivery' then 'Y' else 'N' end as ResidentialDeliveryFlag,
				                    case when SpecialServiceName = 'Saturday Delivery' then 'Y' else 'N' end as SaturdayDeliveryFlag,
				                    case when SpecialServiceName = 'Signature Required' then 'Y' else 'N' end as SignatureRequiredFlag,
				                    case when SpecialServiceName = 'Call Tag' then 'Y' else 'N' end as CallTagFlag,
				                    case when SpecialServiceName = 'Hold For Pickup' then 'Y' else 'N' end as HoldForPickupFlag
			                    from 
				                    rstCompany
				                    inner join rstSites on CompanyId = rstSites.Company_Id 
				                    inner join rstOrders on SiteId = rstOrders.Site_Id  and SiteName = ?
				                    inner join rstShipments on OrderId = Order_Id  
				                    inner join rstPackages on ShipmentId = rstPackages.Shipment_Id and CloseNumber = ? and Status = 'CLOSE'
				                    inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and SiteAccountId = rstShipments.SiteAccount_Id and 	AccountNumber  = ?
				                    inner join rstShipmentSpecialServices  on ShipmentId = rstShipmentSpecialServices.Shipment_Id
				                    inner join rstSpecialServices on SpecialServiceId = rstShipmentSpecialServices.SpecialService_Id 
				                    left join rstSpecialServicesTypes on SpecialServiceTypeId = rstShipmentSpecialServices.SpecialServiceType_ID
			                    )v
			                    group by 
				                    v.PackageId, v.ShipmentID
	                    ) accessorials on rstPackages.PackageID = accessorials.PackageId
	                    left join 
	                    (
		                    select 
			                    ShipmentId,
			                    DeliveryInstructions,
			                    case (select count(1) from rstShipmentFreightDetailItem where FreightDetailID = FreightDetail_ID and HazmatFlag = 1) when 1 then 'Y' else 'N' end as HazardousMaterialsFlag
		                    from 
				                    rstCompany
				                    inner join rstSites on CompanyId = rstSites.Company_Id 
				                    inner join rstOrders on SiteId = rstOrders.Site_Id  and SiteName = ?
				                    inner join rstShipments on OrderId = Order_Id  
				                    inner join rstPackages on ShipmentId = rstPackages.Shipment_Id and CloseNumber = ? and Status = 'CLOSE'
				                    inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and SiteAccountId = rstShipments.SiteAccount_Id and 	AccountNumber  = ?
				                    inner join rstShipmentFreightDetail on ShipmentId = rstShipmentFreightDetail.Shipment_Id  
	                    ) bol on  rstShipments.ShipmentId = bol.ShipmentId
                    ;
                    select 
	                    'FTR' as RecordType,
	                    'DTT' as PartnerCode,
	                    '204' as TransactionType,
	                    Count(PackageId) as TotalPackages,
                        Sum(coalesce(ShipWeight,DimWeight)) as TotalWeight,
                        cast(Sum(GrandTotalPubRate) * 100 as int)  as TotalCharges
                    from 
	                    rstCompany
	                    inner join rstSites on CompanyId = rstSites.Company_Id 
	                    inner join rstOrders on SiteId = rstOrders.Site_Id  and SiteName = ?
	                    inner join rstShipments on OrderId = Order_Id  
	                    inner join rstPackages on ShipmentId = rstPackages.Shipment_Id and CloseNumber = ? and Status = 'CLOSE'
	                    inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and SiteAccountId = rstShipments.SiteAccount_Id and 	AccountNumber  = ?
                    ;
                    ";
    }
}
