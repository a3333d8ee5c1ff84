using System;
using System.Data;
using System.Data.OleDb;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Pos
{
    /// <summary>
    /// The POS close file (byk's ShippingServicesFileBuilder over Edi.Edi36Accessor) and the USPS API codes of a
    /// package (bJQ.PosPackageClassifier, Edi.EdiCodeTables).
    /// </summary>
    public class PosCloseAndApiTests
    {
        [Theory]
        [InlineData("PM", false, "PRIORITY_MAIL")]
        [InlineData("EX", true, "PRIORITY_MAIL_EXPRESS_INTERNATIONAL")]
        [InlineData("FC", false, "USPS_GROUND_ADVANTAGE")]
        [InlineData("FC", true, "FIRST-CLASS_PACKAGE_INTERNATIONAL_SERVICE")]
        [InlineData("BS", false, "MEDIA_MAIL")]
        public void TheServiceTypeGivesTheMailClass(string serviceTypeCode, bool international, string mailClass)
        {
            Assert.Equal(mailClass, bJQ.PosPackageClassifier.GetMailClass(serviceTypeCode, international));
        }

        [Theory]
        [InlineData("POS2", "SP", "MACHINABLE", 10, 8, 4, 2)]
        [InlineData("POS2L", "FE", "FLATS", 12, 9, 1, 1)]
        [InlineData("POSEMALF", "E6", "FLATS", 15, 9, 1, 1)]
        [InlineData("POS2BSC", "FS", "MACHINABLE", 8, 5, 2, 3)]
        [InlineData("POS2", "SP", "NON_MACHINABLE", 30, 10, 10, 5)]
        [InlineData("POS1", "SP", "NON_MACHINABLE", 10, 10, 10, 30)]
        public void ThePackageGivesItsRateIndicatorAndProcessingCategory(string abbreviation, string rateIndicator, string category, int length, int width, int height, int weight)
        {
            var classifier = new bJQ.PosPackageClassifier();

            Assert.Equal(rateIndicator, classifier.GetRateIndicator("PRIORITY_MAIL", abbreviation, length, width, height));
            Assert.Equal(category, classifier.GetProcessingCategory(abbreviation, "PM", weight, length, width, height));
            Assert.Equal(category == "NON_MACHINABLE" ? "5" : "3", new Edi.EdiCodeTables().GetPackageSizeCode(abbreviation, "PM", weight, length, width, height));
        }

        [Fact]
        public void TheCloseFileHeaderIsOneRecordOf130Characters()
        {
            ClientConfiguration.Restore();
            string site = "P" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Execute(@"insert into rstCarriers (CarrierName, CarrierAbbreviation) select 'Postal', 'POS' from dual where not exists (select 1 from rstCarriers where CarrierAbbreviation = 'POS');
                insert into rstSites (SiteName, SiteAddress1, SiteCity, SiteState, SiteZip, SiteCountry_Id, Active)
                    select ?, '1 Main St', 'Denver', 'CO', '80202', CountryId, 1 from rstCountries where IsoAlpha2 = 'US';
                insert into rstSiteCarriers (Active, Site_Id, Carrier_Id)
                    select 1, SiteId, CarrierID from rstSites, rstCarriers where SiteName = ? and CarrierAbbreviation = 'POS';", site, site);
            var account = new Account { SiteName = site, CarrierAbbreviation = "POS", AccountNumber = "A1" };
            var properties = new PosAccountProperties { DUNSNumber = "901234567", EntryZip = "80202", TrackingNumberMode = UspsTrackingNumberMode.Standard };

            var data = CloseData(new DateTime(2024, 3, 5, 14, 30, 15), "42");
            var record = new Edi.Edi36Accessor(account, properties, data, 0, 0);
            var buffer = new byk.RecordBuffer();
            new byk.ShippingServicesFileBuilder().WriteHeader(buffer, record);
            string header = buffer.ToString();

            Assert.Equal(130, header.Length);
            Assert.StartsWith("H1927509012345674065000004", header);
            Assert.Equal(26, record.ElectronicFileNumber.Length);
            Assert.Equal("20240305143015 80202", header.Substring(37, 20));
            Assert.Equal("05.02.00000000003901234567", header.Substring(93, 26));
        }

        /// <summary>
        /// The tables and relations of pelreto_ExtractPosCloseData as PosCloseDataSet loads them: one shipment with
        /// one package, and the close summary (whose first column the accessor reads as the sender id).
        /// </summary>
        static DataSet CloseData(DateTime closed, string invoice)
        {
            var data = new DataSet();
            var shipments = data.Tables.Add("Shipments");
            shipments.Columns.Add("ShipmentId", typeof(int));
            shipments.Columns.Add("CloseDateTime", typeof(DateTime));
            shipments.Columns.Add("InvoiceNumber", typeof(string));
            shipments.Columns.Add("ServiceIndicator", typeof(string));
            shipments.Rows.Add(1, closed, invoice, "D");
            var shipmentServices = data.Tables.Add("ShipmentSpecialServices");
            shipmentServices.Columns.Add("ShipmentId", typeof(int));
            shipmentServices.Columns.Add("SpecialServiceName", typeof(string));
            var packages = data.Tables.Add("Packages");
            packages.Columns.Add("PackageId", typeof(int));
            packages.Columns.Add("ShipmentId", typeof(int));
            packages.Rows.Add(10, 1);
            var packageServices = data.Tables.Add("PackageSpecialServices");
            packageServices.Columns.Add("PackageId", typeof(int));
            packageServices.Columns.Add("SpecialServiceName", typeof(string));
            var extraServices = data.Tables.Add("PackageExtraServices");
            extraServices.Columns.Add("PackageId", typeof(int));
            var other = data.Tables.Add("Other");
            other.Columns.Add("SenderId", typeof(string));
            other.Rows.Add("SENDER000001");
            data.Relations.Add(new DataRelation("ShipmentSpecialServices", shipments.Columns["ShipmentId"], shipmentServices.Columns["ShipmentId"], false));
            data.Relations.Add(new DataRelation("Packages", shipments.Columns["ShipmentId"], packages.Columns["ShipmentId"], false));
            data.Relations.Add(new DataRelation("PackageSpecialServices", packages.Columns["PackageId"], packageServices.Columns["PackageId"], false));
            data.Relations.Add(new DataRelation("PackageExtraServices", packages.Columns["PackageId"], extraServices.Columns["PackageId"], false));
            return data;
        }

        static void Execute(string sql, params object[] values)
        {
            using (var connection = new OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo))
            {
                connection.Open();
                var command = new OleDbCommand(sql, connection);
                foreach (object value in values) command.Parameters.AddWithValue("p", value);
                command.ExecuteNonQuery();
            }
        }
    }
}
