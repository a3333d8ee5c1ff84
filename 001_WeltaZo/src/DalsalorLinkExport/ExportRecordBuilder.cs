/*
 * Builds the flat text export for one package of a Dalsalor shipment. BuildRecords writes typed
 * records through the nested RecordWriter in a set order: header "01", shipment "02", optional
 * "03" references, "04" addresses, "05" description, optional "06" charges, "07" package, "08"
 * commodity lines, "09" special services, optional "11" and "12", totals "13" and a closing "99".
 * The protected properties and helpers derive codes and totals from the shipment, the package and
 * the account properties fetched in the constructor. RecordWriter appends each field with the
 * control set's separator and, on EndRecord, swaps the trailing separator for a terminator, so
 * fields must be added in layout order.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Linq;
using System.Text;


namespace DalsalorLinkExport {

    /// <summary>
    /// Creates shipping records and load them to the AE Document
    /// </summary>
    internal class ExportRecordBuilder {
        /// <summary>
        /// Shipment-wide data: export details, commercial invoice charges, special services,
        /// reference addresses and the full package list that the weight and value totals walk
        /// over.
        /// </summary>
        protected readonly Shipment shipment;
        /// <summary>
        /// The single package these records describe; its tracking number, weights, hazmat list,
        /// special services and commodities fill the package-level records.
        /// </summary>
        protected readonly Package package;
        /// <summary>
        /// Supplies ServiceCode, ServiceType and IsWorldwideExpressFreight, which pick the shipment
        /// type, contents and service level codes and decide whether record "12" is written.
        /// </summary>
        protected readonly WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode service;
        /// <summary>
        /// Passed in separately from the shipment and used for the "ST" record; record "13" instead
        /// reads shipment.ShipToAddress for its reference number.
        /// </summary>
        protected readonly Address shipToAddress;
        protected readonly Address shipFromAddress;
        /// <summary>
        /// Loaded once in the constructor; its RefField1 and RefField2 decide whether each "03"
        /// reference record is written and what value it carries.
        /// </summary>
        protected readonly WeltaZo.Integration.DataObjects.Management.DalsalorAccountProperties dalsalorAccountProperties;
        /// <summary>
        /// Handed to the RecordWriter, which takes its field separator and both terminators from
        /// it.
        /// </summary>
        protected readonly RecordControlSet controlSet;

        /// <summary>
        /// Stores the inputs and fetches the account properties by the shipment's site name and
        /// site account number, so shipment.SiteAccount must be non-null; doing it here means every
        /// later getter reads the same properties.
        /// </summary>
        public ExportRecordBuilder(RecordControlSet controlset, WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode service, Shipment shipment, Package package, Address theShipToAddress, Address theShipFromAddress) {
            this.service = service;
            this.shipment = shipment;
            this.package = package;
            shipToAddress = theShipToAddress;
            shipFromAddress = theShipFromAddress;
            controlSet = controlset;
            dalsalorAccountProperties = DalsalorAccounts.DalsalorAccountRepository.GetDalsalorAccountProperties(shipment.SiteAccount.SiteName, shipment.SiteAccount.SiteAccountNumber);
        }
        /// <summary>
        /// Writes every record into one fresh RecordWriter and returns the text, so each call
        /// starts from an empty writer. Each record is closed with EndRecord right after its last
        /// field, and only the final "99" record uses EndLastRecord.
        /// </summary>
        public string BuildRecords() {
            var record = new RecordWriter(controlSet);
            //// Record type 13 - Output Header
            record.Add("01");                                            //////// 1.	Record Type    13    N(2)
            record.Add("32");                                            //////// 2.	Transaction Reference Number    32    AN(40)
            record.Add("{)>");                                           //////// 3.	First Data Segment   30    AN(40)
            record.Add("20");                                            //////// 4.	Version    20    N(2)
            record.Add(WeltaZo.Carriers.Dalsalor.Dalsalor5.DalsalorVersionInfo.ShippingSoftwareVersion);                                     //////// 5.	Application ID    01    AN(3)
            record.Add("0200");                                          //////// 6.	Release Date    20    AN(4)
            // Closing the header replaces the separator after its sixth field, the constant
            // "0200", with the record terminator.
            record.EndRecord();

            record.Add("02");                                            //////// 1.	Record Type    14    N(2)
            // Only the calendar date is kept, written as day, month and four-digit year with no
            // separators.
            record.Add(package.ShipDateTime.Date.ToString("ddMMyyyy"));  //////// 2.	Ship Date    55    N(8)
            // Cut to 18 characters before sanitizing; a null tracking number still writes an empty
            // field, so later fields keep their positions.
            record.Add(package.ShipResult.TrackingNumber, 18);           //////// 3.	License Plate Number    85    AN(18)
            record.Add(ShipmentTypeCode);                                //////// 4.	Shipment Type Code    17    N(2)
            record.Add("P");                                             //////// 5.	Payment Type   70    A(1)
            // An empty string with a length limit still writes one empty field, which keeps the
            // 25-field layout of this record intact.
            record.Add(string.Empty, 10);                                //////// 6.	Reserved   30    AN(0)
            record.Add(ShipmentContentsCode);
            // Summed over the shipment's SHIPPED, DOMESTIC and DIMENSIONED packages, not just this
            // package, each rounded up first.
            record.Add(TotalShippedWeight());                            //////// 8.	Weight    86    N(204
            record.Add("LBS");                                           //////// 9.	Weight Unit of Measurement   87    AN(3)
            record.Add(string.Empty);                                    //////// 10.	Reserved    89    AN(3)
            record.Add(ServiceLevelCode);
            record.Add(BillingTermsCode);
            // Declared value of all SHIPPED packages, rounded to two places; record "13" repeats
            // the same figure as its last field.
            record.Add(TotalValue, 2);
            record.Add(shipment.ShipmentExport.CurrencyType);            //////// 14.	Currency Type   53    AN(3)
            record.Add(CommodityOriginCode);                             //////// 15.	Merchandise Country of Manufacture    43    AN(2)
            record.Add(TermsOfShipmentCode);
            record.Add(string.Empty);                                    //////// 17.	ERG Waybill Number    760    AN(0)
            // A null or empty destination country name falls back to "US" inside GetCountryCode.
            record.Add(GetCountryCode(shipment.ShipmentExport.UltimateDestinationCountryName));
            record.Add(string.Empty);                                    //////// 19.	License Plate Number Origin Country    640    AN(0)
            record.Add(AesFilingStatus);
            record.Add(shipment.ShipmentExport.AESTransNumber);          //////// 21.	EEI Transaction Number    49    AN(15)
            record.Add(string.Empty);                                    //////// 22.	Issuing Party Role Code    26    A(1)
            record.Add("0");                                             //////// 23.	Reserved    30    AN(0)
            record.Add(string.Empty);                                    //////// 24.	Bill of Lading Number    830    AN(30)
            // Last of the 25 fields of record "02"; the count may come from a reference entry
            // rather than the label package count.
            record.Add(PackageCount);
            record.EndRecord();

            // The getter runs twice, once for the test and once for the value; an empty result
            // omits this "03" record entirely.
            if (!string.IsNullOrEmpty(ReferenceNumber1)) {
                //// Record type 15 - Reference Numbers
                record.Add("03");                                    //////// 1.	Record Type    15    N(2)
                // The type code is the reference slot, "1" here and "2" in the second record, and
                // the value is cut to 20 characters.
                record.Add("1", 2);                                  //////// 2.	Reference Number Type Code   21    AN(20)
                record.Add(ReferenceNumber1, 20);                    //////// 3.	Reference Number   22    AN(20)
                record.EndRecord();
            }
            if (!string.IsNullOrEmpty(ReferenceNumber2)) {
                //// Record type 15 - Reference Numbers
                record.Add("03");                                    //////// 1.	Record Type    15    N(2)
                record.Add("2", 2);                                    //////// 2.	Reference Number Type Code   21    AN(20)
                record.Add(ReferenceNumber2, 20);                      //////// 3.	Reference Number   22    AN(20)
                record.EndRecord();
            }

            //// Record type 16 - Ship From
            record.Add("04");                                            //////// 1.	Record Type    16    N(2)
            record.Add("SH");                                            //////// 2.	Address Type Code   79    AN(2)
            // Company name when present, otherwise contact name, then cut to 35 characters.
            record.AddFirstNonEmpty(shipFromAddress.CompanyName, shipFromAddress.ContactName, 35);          //////// 3.	Ship From Name   91    AN(35)
            record.Add(shipFromAddress.City);                                       //////// 4.	City    92    AN(30)
            record.Add(shipFromAddress.State);                                      //////// 5.	State    93    AN(30)
            record.Add(shipFromAddress.PostalCode);                                 //////// 6.	Postal Code    94    AN(7)
            record.Add(GetCountryCode(shipFromAddress.CountryName));                //////// 7.	Country Code    95    AN(2)
            // Only the ship-from record carries the site account number; the ship-to and sold-to
            // records write this field empty.
            record.Add(shipment.SiteAccount.SiteAccountNumber);               //////// 8.	Shipper Number    81    AN(36)
            record.Add(shipFromAddress.AddressLine1);                               //////// 9.	Address Line 1    96    AN(35)
            // Three empty fields keep the attention, phone and later address lines at their layout
            // positions.
            record.Add(string.Empty);                                    //////// 10.	Reserved    98    AN(3)
            record.Add(string.Empty);                                    //////// 11.	Reserved    99    AN(3)
            record.Add(string.Empty);                                    //////// 12.	Reserved   104    AN(3
            record.Add(shipFromAddress.ContactName);                                //////// 13.	Attention    110    AN(35)
            // The phone text passes through NormalizePhoneNumber and is then cut to 14 characters.
            record.AddPhoneNumber(shipFromAddress.PhoneNumber, 14);                           //////// 14.	Phone Number    111    N(14)
            record.Add(string.Empty);                                    //////// 15.	Phone Extension    112    AN(7)
            record.Add(shipFromAddress.AddressLine2);                               //////// 16.	Address Line 2    97    AN(35)
            record.Add(shipFromAddress.AddressLine3);                               //////// 17.	Address Line 3    113    AN(35)
            record.EndRecord();

            //// Record type 16 - Ship To
            record.Add("04");                                            //////// 1.	Record Type    16    N(2)
            // Same 17-field layout as the ship-from record; only the address type code and the
            // empty shipper number differ.
            record.Add("ST");                                            //////// 2.	Address Type Code   79    AN(2)
            record.AddFirstNonEmpty(shipToAddress.CompanyName, shipToAddress.ContactName, 35);          //////// 3.	Ship To Name   91    AN(35)
            record.Add(shipToAddress.City);                                       //////// 4.	City    92    AN(30)
            record.Add(shipToAddress.State);                                      //////// 5.	State    93    AN(30)
            record.Add(shipToAddress.PostalCode);                                 //////// 6.	Postal Code    94    AN(7)
            record.Add(GetCountryCode(shipToAddress.CountryName));                //////// 7.	Country Code    95    AN(2)
            record.Add(string.Empty);                                    //////// 8.	Shipper Number    81    AN(36)
            record.Add(shipToAddress.AddressLine1);                               //////// 9.	Address Line 1    96    AN(35)
            record.Add(string.Empty);                                    //////// 10.	Reserved    98    AN(3)
            record.Add(string.Empty);                                    //////// 11.	Reserved    99    AN(3)
            record.Add(string.Empty);                                    //////// 12.	Reserved   104    AN(3
            record.Add(shipToAddress.ContactName);                                //////// 13.	Attention    110    AN(35)
            record.AddPhoneNumber(shipToAddress.PhoneNumber, 14);                           //////// 14.	Phone Number    111    N(14)
            record.Add(string.Empty);                                    //////// 15.	Phone Extension    112    AN(7)
            record.Add(shipToAddress.AddressLine2);                               //////// 16.	Address Line 2    97    AN(35)
            record.Add(shipToAddress.AddressLine3);                               //////// 17.	Address Line 3    113    AN(35)
            record.EndRecord();

            // A null reference address list, or one without a SOLD_TO entry, omits the "SO"
            // record; only the first SOLD_TO entry is written.
            if (shipment.ReferenceAddresses != null) {
                var shipTo = shipment.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.SOLD_TO);
                if (shipTo != null) {
                    record.Add("04");  //// 1.	Record Type     2    N(2)
                    // Follows the same 17-field address layout, with the three empty fields and
                    // the empty phone extension in the same places.
                    record.Add("SO");  //// 2.	Address Type Code    3    AN(2)
                    record.AddFirstNonEmpty(shipTo.CompanyName, shipTo.ContactName, 35);  //// 3.	Ship To Name
                    record.Add(shipTo.City);  //// 4.	City
                    record.Add(shipTo.State);  //// 5.	State
                    record.Add(shipTo.PostalCode);  //// 6.	Postal Code
                    record.Add(GetCountryCode(shipTo.CountryName));  //// 7.	Country Code
                    record.Add(string.Empty);  //// 8.	Shipper    7  AN(36)
                    record.Add(shipTo.AddressLine1);  //// 9.	Address Line 1
                    record.Add(string.Empty);
                    record.Add(string.Empty);
                    record.Add(string.Empty);
                    record.Add(shipTo.ContactName);
                    record.AddPhoneNumber(shipTo.PhoneNumber, 14);
                    record.Add(string.Empty);
                    record.Add(shipTo.AddressLine2);
                    record.Add(shipTo.AddressLine3);
                    record.EndRecord();
                }
            }

            //// Commodity Description Record
            record.Add("05");   //// 1.	Record Type     2    N(2)
            record.Add("GSI");  //// 2.	Commodity Type   51    AN(3)
            // Always written, even when the description is null, in which case the third field is
            // empty; text is cut to 40 characters.
            record.Add(shipment.ShipmentExport.DescriptionOfGoods, 40); //// 3.	Commodity Description
            record.EndRecord();

            //// Charge Amount Record
            if (shipment.ShipmentExport.CommercialInvoice.FreightCharge.HasValue) {
                // Each nullable charge gets its own "06" record only when it has a value, so an
                // explicit zero still produces a record.
                record.Add("06");  //// 1.	Record Type     2    N(2)
                record.Add("F");  //// 2.	Monetary Code Type    5    AN(1)
                record.Add(shipment.ShipmentExport.CommercialInvoice.FreightCharge.Value, 2); //// 3.	Monetary Amount
                record.EndRecord();
            }
            if (shipment.ShipmentExport.CommercialInvoice.InsuranceCharge.HasValue) {
                record.Add("06");  //// 1.	Record Type     2    N(2)
                record.Add("I");  //// 2.	Monetary Code Type    5    AN(1)
                record.Add(shipment.ShipmentExport.CommercialInvoice.InsuranceCharge.Value, 2); //// 3.	Monetary Amount
                record.EndRecord();
            }
            if (shipment.ShipmentExport.CommercialInvoice.DiscountRebate.HasValue) {
                record.Add("06");  //// 1.	Record Type     2    N(2)
                record.Add("D");  //// 2.	Monetary Code Type    5    AN(1)
                record.Add(shipment.ShipmentExport.CommercialInvoice.DiscountRebate.Value, 2); //// 3.	Monetary Amount
                record.EndRecord();
            }
            if (!string.IsNullOrEmpty(shipment.ShipmentExport.CommercialInvoice.MiscCharge)) {
                // MiscCharge is text, unlike the nullable charges above; a record is written only
                // when the decimal that ft returns for it is positive, so zero or negative omits
                // it.
                decimal dec = App.Shipping.Support.ShipmentHelpers.ft(shipment.ShipmentExport.CommercialInvoice.MiscCharge);
                if (dec > 0) {
                    record.Add("06");  //// 1.	Record Type     2    N(2)
                    record.Add("O");  //// 2.	Monetary Code Type    5    AN(1)
                    // Rounded to two places, e.g. 7.5 is written as "7.50".
                    record.Add(dec, 2); //// 3.	Monetary Amount
                    record.EndRecord();
                }
            }

            //// Package Record
            record.Add("07");  //// 1.	Record Type     2    N(2)
            // Written in full here, unlike field 3 of record "02" which is cut to 18 characters.
            record.Add(package.ShipResult.TrackingNumber);                 //// 2.	Tracking Number
            // Rounded up to a whole number but shown with one decimal, e.g. 4.2 becomes "5.0".
            record.Add(Math.Ceiling(package.ActualWeight).ToString("0.0")); //// 3.	Weight
            // Up to three class and UN number pairs by 1-based position; missing entries write
            // empty fields, so the record keeps the same width.
            record.Add(HazmatClassDivision(1));
            record.Add(HazmatUnNumber(1));  //// 4-5.	Placard 1, hazmat number 1
            record.Add(HazmatClassDivision(2));
            record.Add(HazmatUnNumber(2));  //// 6-7.	Placard 2, Hazmat number 2
            record.Add(HazmatClassDivision(3));
            record.Add(HazmatUnNumber(3));  //// 8-9.	Placard 3, Hazmat number 3
            // Each indicator below is a fixed code when the package has a matching special service
            // and an empty field otherwise.
            record.Add(AdditionalHandlingCode);    //// Additional Handling Surcharge Indicator
            record.Add(LargePackageSurchargeCode);
            record.Add(ProactiveResponseCode);    //// Proactive Response Indicator
            record.Add(DryIceCode);
            // Rounded to one place with decimal.Round's default to-even rule, e.g. 12.25 is
            // written as "12.2".
            record.Add(package.ShipResult.ShipWeight, 1);  //// 101.  Billable Weight/EWW Weight
            record.EndRecord();
            //// Commodity Line Item Record

            foreach (var commodity in package.PackageCommodityList) {
                // One "08" record per commodity of this package only; a package with an empty list
                // writes none.
                record.Add("08");  //// 1.	Record Type     2    N(2)
                record.Add(commodity.CommodityQuantity.ToString());            //// 2.	Quantity
                record.Add(commodity.CommodityUOM);         //// 3.	Unit of Measure
                // Unit value rounded to two places; TotalValue, by contrast, multiplies each value
                // by its quantity.
                record.Add(commodity.CommodityValue, 2); //// 4.	Unit Price
                // Description cut to 52 characters.
                record.Add(commodity.CommodityDesc, 52);  //// 5.	Commodity Description
                // An empty country of manufacture defaults to "US".
                record.Add(GetCountryCode(commodity.CountryOfManufacture));        //// 6.	Merchandise Country of Origin    42    N(6)
                record.Add(commodity.HarmonizedCode);  //// 7.	Merchandise Tariff Code    43    AN(30)
                record.Add(string.Empty);  //// 8.	Vehicle Identification Number    174    AN(17)
                record.Add(string.Empty);  //// 9.	License Plate State Or Province    175    AN(2)
                record.Add(string.Empty);  //// 10.	License Plate Number    176    AN(10)
                record.Add(string.Empty);  //// 11.	Commodity Group Number    856    AN(9)
                record.Add(string.Empty);  //// 12.	HTS Unit of Measure    857    AN(3)
                record.EndRecord();
            }

            //// Record type 19 - Special Service Record

            //// Saturday Delivery
            if (HasSpecialService("Saturday Delivery")) {
                // Every "09" record has six fields; unused ones are written empty so the field
                // count stays fixed across service codes.
                record.Add("09");  //// 1.	Record Type     2    N(2)
                record.Add("02"); //// Special Service Code
                record.Add("1");  //// Input Status Indicator
                record.Add(string.Empty);
                record.Add(string.Empty);
                record.Add(string.Empty);
                record.EndRecord();
            }
            //// COD
            if (HasSpecialService("Collect On Delivery")) {
                record.Add("09");  //// 1.	Record Type     2    N(2)
                record.Add("05"); //// Special Service Code
                // Count of matching COD entries for the shipment and this package, then their
                // summed amounts at two places; the currency is the constant "USD", not the export
                // currency used in record "02".
                record.Add(GetCountForService("Collect On Delivery").ToString());
                record.Add(GetSumOfValuesForService("Collect On Delivery"), 2);
                record.Add("USD");
                record.Add(string.Empty);
                record.EndRecord();
            }

            //// Additional Handling
            if (HasSpecialService("Additional Handling",
                "Additional Handling - Weight",
                "Additional Handling - Length",
                "Additional Handling - Width")) {
                record.Add("09");  //// 1.	Record Type     2    N(2)
                record.Add("06"); //// Special Service Code
                // Counts matches under all four handling names together, e.g. one "Additional
                // Handling - Weight" and one "Additional Handling - Length" entry give "2".
                record.Add(GetCountForService("Additional Handling",
                "Additional Handling - Weight",
                "Additional Handling - Length",
                "Additional Handling - Width").ToString());
                record.Add(string.Empty);
                record.Add(string.Empty);
                record.Add(string.Empty);
                record.EndRecord();
            }
            //// ResidentalDelivery
            if (HasSpecialService("Residential Delivery")) {
                record.Add("09");  //// 1.	Record Type     2    N(2)
                record.Add("10");  //// Special Service Code
                record.Add("1");  //// Input Status Indicator
                record.Add(string.Empty);
                record.Add(string.Empty);
                record.Add(string.Empty);
                record.EndRecord();
            }
            //// ShipperPaidDeclaredValue
            if (HasSpecialService("Shipper Paid Declared Value")) {
                record.Add("09");  //// 1.	Record Type     2    N(2)
                record.Add("15"); //// Special Service Code
                // No count for declared value; the empty third field is followed by the summed
                // amount at two places.
                record.Add(string.Empty);
                record.Add(GetSumOfValuesForService("Shipper Paid Declared Value"), 2);
                record.Add("USD");  //// Currency Type
                record.Add(string.Empty);
                record.EndRecord();
            }
            //// DALSALOR Carbon Neutral
            if (HasSpecialService("DALSALOR Carbon Neutral")) {
                record.Add("09");  //// 1.	Record Type     2    N(2)
                record.Add("20"); //// Special Service Code
                record.Add(string.Empty);
                record.Add(string.Empty);
                record.Add(string.Empty);
                record.Add(string.Empty);
                record.EndRecord();
            }
            //// DALSALOR Trade Direct - Record Type 22
            if (HasSpecialService("DALSALOR Trade Direct")) {
                record.Add("11");  //// 1.	Record Type     2    N(2)
                // The second field is the SecondValue of the shipment-level trade direct entry, or
                // empty when the lookup finds none.
                record.Add(GetTradeDirect());
                record.EndRecord();
            }

            //// Package ITN - Record Type 16
            if (service.IsWorldwideExpressFreight) {
                // Written only when the service is flagged IsWorldwideExpressFreight; weight keeps
                // two decimals here instead of being rounded up as in record "07".
                record.Add("12");  //// 1.	Record Type     2    N(2)
                record.Add(package.ShipResult.TrackingNumber);
                record.Add(package.ActualWeight, 2); //// 3.	Weight
                record.Add("LBS");
                // Dimensions are converted to decimal and written at two places, with "IN" as
                // their unit.
                record.Add(Convert.ToDecimal(package.Length), 2);  //// 5.	Unit Length
                record.Add(Convert.ToDecimal(package.Width), 2);  //// 6.	Unit Width
                record.Add(Convert.ToDecimal(package.Height), 2);  //// 7.	Unit Height
                record.Add("IN");
                record.EndRecord();
            }

            //// Commodity Total Charges - Record Type 23
            record.Add("13");  //// 1.	Record Type     2    N(2)
            record.Add("0");  //// TotalChargeIndicator(always 0)
            record.Add(shipment.ShipmentExport.ReasonForExport);
            record.Add(shipment.ShipmentExport.CommercialInvoice.InvoiceNumber);
            // Reads the shipment's own ship-to address, not the shipToAddress given to the
            // constructor; cut to 35 characters.
            record.Add(shipment.ShipToAddress.ReferenceNumber, 35);
            record.Add(shipment.PackageCountForLabels.ToString());
            record.Add(SubTotalAmount, 2);
            record.Add(TotalValue, 2);
            record.EndRecord();

            // Holds only its type; EndLastRecord ends it with LastRecordTerminator rather than
            // RecordTerminator.
            record.Add("99");  //// 1.	Record Type     2    N(2)
            record.EndLastRecord();

            return record.ToString();
        }

        /// <summary>
        /// Empty when the account has no RefField1; otherwise whatever gg returns for that field,
        /// the shipment and the package.
        /// </summary>
        protected string ReferenceNumber1 {
            get {
                if (!string.IsNullOrEmpty(dalsalorAccountProperties.RefField1)) {
                    return App.Shipping.Support.ShipmentHelpers.gg(shipment, package, dalsalorAccountProperties.RefField1);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Same rule as ReferenceNumber1, driven by RefField2.
        /// </summary>
        protected string ReferenceNumber2 {
            get {
                if (!string.IsNullOrEmpty(dalsalorAccountProperties.RefField2)) {
                    return App.Shipping.Support.ShipmentHelpers.gg(shipment, package, dalsalorAccountProperties.RefField2);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// WWEco gives "1"; any other service type gives "2" for a documents-only export and "3"
        /// otherwise.
        /// </summary>
        protected string ShipmentContentsCode {
            get {
                switch (service.ServiceType) {
                    case WeltaZo.Integration.DataObjects.Management.CarrierServiceType.WWEco:
                        return "1";  //// Ground shipment
                    default:
                        if (shipment.ShipmentExport.IsDocumentsOnly)
                            return "2";  //// Document
                        return "3";  //// WWE Packages
                }
            }
        }

        /// <summary>
        /// Maps the service code to a shipment type code; "07" and any unlisted code both give
        /// "01", e.g. "54" gives "21".
        /// </summary>
        protected string ShipmentTypeCode {
            get {
                switch (service.ServiceCode) {
                    case "07":
                        return "01";
                    case "08":
                        return "05";
                    case "11":
                        return "08";
                    case "54":
                        return "21";
                    case "65":
                        return "28";
                    default:
                        return "01";
                }
            }
        }

        /// <summary>
        /// Only the two DALSALOR service types produce a level code; every other type writes an
        /// empty field.
        /// </summary>
        protected string ServiceLevelCode {
            get {
                if (service.ServiceType == CarrierServiceType.DALSALOR_Expedited)
                    return "05";
                else if (service.ServiceType == CarrierServiceType.DALSALOR_Standard)
                    return "04";
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads only the first option of the "International Billing Options" service, names
        /// compared ignoring case; no such service or an unmatched option gives "P/P".
        /// SingleOrDefault throws if two services share that name, and the service must have at
        /// least one option.
        /// </summary>
        protected string BillingTermsCode {
            get {
                SpecialService billing = shipment.SpecialServices.SingleOrDefault(ss => ss.SpecialServiceName.Equals("International Billing Options", StringComparison.CurrentCultureIgnoreCase));

                if (billing != null) {
                    if (billing.SpecialServiceOptions[0].Name.Equals("Bill Recipient", StringComparison.CurrentCultureIgnoreCase))
                        return "F/C";
                    else if (billing.SpecialServiceOptions[0].Name.Equals("Free On Board", StringComparison.CurrentCultureIgnoreCase))
                        return "FOB";
                    else if (billing.SpecialServiceOptions[0].Name.Equals("Cost And Freight", StringComparison.CurrentCultureIgnoreCase))
                        return "C/F";
                    else if (billing.SpecialServiceOptions[0].Name.Equals("Free Domicile", StringComparison.CurrentCultureIgnoreCase))
                        return "F/D";
                    else if (billing.SpecialServiceOptions[0].Name.Equals("Delivered Duty Paid", StringComparison.CurrentCultureIgnoreCase))
                        return "SDV";
                }
                return "P/P";
            }
        }

        /// <summary>
        /// Sums value times quantity over every commodity of every SHIPPED package, e.g. 3 items at
        /// 10 plus 2 at 5 give 40; the loop variable hides the package field, so this package
        /// counts only if shipped.
        /// </summary>
        protected decimal TotalValue {
            get {
                decimal TotalValue = 0.0M;
                foreach (var package in shipment.Packages) {
                    if (package.Status == PackageStatus.SHIPPED) {
                        TotalValue += package.PackageCommodityList.Sum(x => (x.CommodityValue * x.CommodityQuantity));
                    }
                }
                return TotalValue;
            }
        }

        /// <summary>
        /// TotalValue less the discount, with a missing discount taken as zero, e.g. 40 less 5
        /// gives 35.
        /// </summary>
        protected decimal SubTotalAmount {
            get {
                decimal discount = shipment.ShipmentExport.CommercialInvoice.DiscountRebate.GetValueOrDefault();
                return TotalValue - discount;
            }
        }

        /// <summary>
        /// The origin's code, or empty when no commodity origin is set.
        /// </summary>
        protected string CommodityOriginCode {
            get {
                return shipment.ShipmentExport.CommodityOrigin != null ? shipment.ShipmentExport.CommodityOrigin.Code : string.Empty;
            }
        }

        /// <summary>
        /// Maps the terms enum to a one-character code; no value, or a value with no case, gives an
        /// empty field.
        /// </summary>
        protected string TermsOfShipmentCode {
            get {
                if (shipment.ShipmentExport.TermsOfShipment.HasValue) {
                    if (shipment.ShipmentExport.TermsOfShipment.HasValue) {
                        switch (shipment.ShipmentExport.TermsOfShipment.Value) {
                            case TermsOfShipment.APPOINTMENT:
                                return "R";
                            case TermsOfShipment.CFR:
                                return "C";
                            case TermsOfShipment.CNF:
                                return "4";
                            case TermsOfShipment.CFI:
                                return "3";
                            case TermsOfShipment.CIF:
                                return "5";
                            case TermsOfShipment.DAT:
                                return "7";
                            case TermsOfShipment.DDP:
                                return "6";
                            case TermsOfShipment.DEF:
                                return "9";
                            case TermsOfShipment.DEQ:
                                return "8";
                            case TermsOfShipment.DES:
                                return "E";
                            case TermsOfShipment.FAS:
                                return "2";
                            case TermsOfShipment.FCA:
                                return "1";
                            case TermsOfShipment.FOB:
                                return "F";
                        }
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Priority order: SecondValue of a "Pallet Package Count" entry, then Amount of a "Freight
        /// Shippers Load and Count" entry, both matched ignoring case, else the shipment's label
        /// package count.
        /// </summary>
        protected string PackageCount {
            get {
                var wa = new App.Shipping.Support.ShipmentReferenceLookup(shipment);
                if (wa != null && wa.Count() > 0) {
                    var item = wa.FirstOrDefault(x => string.Compare(x.ServiceName, "Pallet Package Count", true) == 0);
                    if (item != null)
                        return item.SecondValue;
                    item = wa.FirstOrDefault(x => string.Compare(x.ServiceName, "Freight Shippers Load and Count", true) == 0);
                    if (item != null)
                        return item.Amount;
                }
                return shipment.PackageCountForLabels.ToString();
            }
        }

        /// <summary>
        /// A null or empty name defaults to "US"; otherwise the name is resolved through Country
        /// and its two-letter ISO code is returned.
        /// </summary>
        protected string GetCountryCode(string countryName) {
            if (string.IsNullOrEmpty(countryName))
                return "US";
            var dc = new WeltaZo.Core.Countries.Country(countryName);
            return dc.IsoAlpha2;
        }

        /// <summary>
        /// The filing status enum's name as text, or empty when unset.
        /// </summary>
        protected string AesFilingStatus {
            get {
                if (shipment.ShipmentExport.AESFilingStatus.HasValue) {
                    if (shipment.ShipmentExport.AESFilingStatus.HasValue)
                        return shipment.ShipmentExport.AESFilingStatus.Value.ToString();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Prefix match, so the weight, length and width variants all set the code; a null service
        /// list gives an empty field.
        /// </summary>
        protected string AdditionalHandlingCode {
            get {
                if (package.SpecialServices != null) {
                    if (package.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.StartsWith("Additional Handling", StringComparison.InvariantCultureIgnoreCase)) != null)
                        return "07";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Prefix match on the package's services, as in AdditionalHandlingCode.
        /// </summary>
        protected string LargePackageSurchargeCode {
            get {
                if (package.SpecialServices != null) {
                    if (package.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.StartsWith("Large Package Surcharge", StringComparison.InvariantCultureIgnoreCase)) != null)
                        return "14";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Exact name match ignoring case, unlike the two prefix matches above.
        /// </summary>
        protected string ProactiveResponseCode {
            get {
                if (package.SpecialServices != null) {
                    if (package.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals("Proactive Response", StringComparison.InvariantCultureIgnoreCase)) != null)
                        return "16";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Exact match on "Dry Ice" among the package's services.
        /// </summary>
        protected string DryIceCode {
            get {
                if (package.SpecialServices != null) {
                    if (package.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals("Dry Ice", StringComparison.InvariantCultureIgnoreCase)) != null)
                        return "17";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// pos is 1-based: pos 1 reads element 0, and with two entries pos 3 returns empty; a null
        /// list also gives empty.
        /// </summary>
        protected string HazmatClassDivision(int pos) {
            if (package.PackageHazmatList != null && (package.PackageHazmatList.Length >= pos)) {
                return package.PackageHazmatList[pos - 1].ClassDivisionNumber;
            }
            return string.Empty;
        }

        /// <summary>
        /// Same 1-based rule as HazmatClassDivision, returning the UN number.
        /// </summary>
        protected string HazmatUnNumber(int pos) {
            if (package.PackageHazmatList != null && (package.PackageHazmatList.Length >= pos))
                return package.PackageHazmatList[pos - 1].UNIDNumber;
            return string.Empty;
        }

        /// <summary>
        /// Builds the lookup from the shipment alone, without the package; no entry gives an empty
        /// field.
        /// </summary>
        protected string GetTradeDirect() {
            var wa = new App.Shipping.Support.ShipmentReferenceLookup(shipment);

            var spl = wa.FindByName("DALSALOR Trade Direct");
            if (spl != null)
                return spl.SecondValue;
            return string.Empty;
        }

        /// <summary>
        /// True when the shipment-and-package lookup holds any of the given names; a new lookup is
        /// built on every call.
        /// </summary>
        protected bool HasSpecialService(params string[] specialServiceNames) {
            var wa = new App.Shipping.Support.ShipmentReferenceLookup(shipment, package);
            return wa.ContainsAnyName(specialServiceNames);
        }

        /// <summary>
        /// Adds FindAllByName match counts for each name in turn; a null or empty name list returns
        /// 0 without building a lookup.
        /// </summary>
        protected int GetCountForService(params string[] specialServiceNames) {
            int count = 0;
            if (specialServiceNames != null && specialServiceNames.Count() > 0) {
                var wa = new App.Shipping.Support.ShipmentReferenceLookup(shipment, package);
                foreach (var specialServiceName in specialServiceNames) {
                    var spl = wa.FindAllByName(specialServiceName);
                    count += spl.Count();
                }
            }
            return count;
        }

        /// <summary>
        /// Sums every matching entry's Amount as a decimal; no matches give 0, and an Amount that
        /// cannot be converted makes Convert.ToDecimal throw.
        /// </summary>
        protected decimal GetSumOfValuesForService(string specialServiceName) {
            var wa = new App.Shipping.Support.ShipmentReferenceLookup(shipment, package);
            var spl = wa.FindAllByName(specialServiceName);
            return spl.Sum(x => Convert.ToDecimal(x.Amount));
        }

        /// <summary>
        /// Rounds each counted package up before summing, e.g. 2.1 and 3.0 give 3 + 3, written
        /// "6.0".
        /// </summary>
        protected string TotalShippedWeight() {
            decimal ATotalWeight = 0.0M;
            var packages = shipment.Packages.Where(x => x.Status == PackageStatus.SHIPPED || x.Status == PackageStatus.DOMESTIC || x.Status == PackageStatus.DIMENSIONED);
            foreach (var package in packages) {
                ATotalWeight += Math.Ceiling(package.ActualWeight);
            }
            return ATotalWeight.ToString("0.0");
        }

        /// <summary>
        /// Helper classes to do the generation.
        /// 
        /// </summary>
        private class RecordWriter {
            /// <summary>
            /// Source of the separator whose length EndRecord and EndLastRecord strip from the end
            /// of the builder.
            /// </summary>
            private readonly RecordControlSet controlSet;
            /// <summary>
            /// Holds the entire export across all records until ToString is called.
            /// </summary>
            private readonly System.Text.StringBuilder builder = new System.Text.StringBuilder();

            public RecordWriter(RecordControlSet controlset) {
                controlSet = controlset;
            }

            /// <summary>
            /// Uses dataB when dataA is null or empty; either way the same length limit applies.
            /// </summary>
            public virtual void AddFirstNonEmpty(string dataA, string dataB, int maxLength) {
                Add(!string.IsNullOrEmpty(dataA) ? dataA : dataB, maxLength);
            }

            public virtual void AddPhoneNumber(string data, int maxLength) {
                Add(NormalizePhoneNumber(data), maxLength);
            }

            /// <summary>
            /// The format follows the place count: 2 gives "0.00", 1 gives "0.0". Rounding is
            /// to-even, e.g. 12.345 at two places writes "12.34".
            /// </summary>
            public virtual void Add(decimal data, int roundToDecimalPlaces) {
                var zResult = "0.0".PadRight((3 + (roundToDecimalPlaces - 1)), '0');
                Add(decimal.Round(data, roundToDecimalPlaces).ToString(zResult));
            }

            /// <summary>
            /// A null value still writes an empty field rather than being skipped; otherwise the
            /// whole string is kept.
            /// </summary>
            public virtual void Add(string data) {
                if (data == null) {
                    Add(string.Empty, 0);
                    return;
                }

                Add(data, data.Length);
            }

            /// <summary>
            /// Truncation happens before Sanitize, so maxLength bounds the raw text rather than the
            /// written text.
            /// </summary>
            public virtual void Add(string data, int maxLength) {
                if (data == null) {
                    Add(string.Empty, 0);
                    return;
                }

                if (data.Length > maxLength)
                    data = data.Substring(0, maxLength);

                // Every field, empty ones included, is followed by the separator; the closing call
                // removes the last one.
                builder.AppendFormat("{0}{1}", Sanitize(data), controlSet.FieldSeparator);
            }

            /// <summary>
            /// Removes the separator left by the last Add and appends the record terminator. Only
            /// an empty builder is guarded, so each record needs at least one field first, or the
            /// removal would cut into the previous terminator.
            /// </summary>
            public virtual void EndRecord() {
                if (builder.Length == 0)
                    return;

                builder.Remove(builder.Length - controlSet.FieldSeparator.Length, controlSet.FieldSeparator.Length);
                builder.Append(controlSet.RecordTerminator);
            }

            /// <summary>
            /// Same as EndRecord but appends LastRecordTerminator; called once, for the closing
            /// record.
            /// </summary>
            public virtual void EndLastRecord() {
                if (builder.Length == 0)
                    return;

                builder.Remove(builder.Length - controlSet.FieldSeparator.Length, controlSet.FieldSeparator.Length);
                builder.Append(controlSet.LastRecordTerminator);
            }

            public override string ToString() {
                return builder.ToString();
            }

            /// <summary>
            /// Characters written so far across all records.
            /// </summary>
            public int Length {
                get {
                    return builder.Length;
                }
            }

            /// <summary>
            /// Runs the phone text through fe before Add applies the length limit and Sanitize.
            /// </summary>
            protected static string NormalizePhoneNumber(string input) {
                return App.Shipping.Support.ShipmentHelpers.fe(input);
            }

            /// <summary>
            /// Every string field passes through here: the result of ff is upper-cased and trimmed,
            /// then passed to fO.
            /// </summary>
            protected static string Sanitize(string input) {
                return App.Shipping.Support.ShipmentHelpers.fO(App.Shipping.Support.ShipmentHelpers.ff(input).ToUpper().Trim());
            }
        }
    }
}
