/*
 * Loads the data for a pickup summary report from the database and derives the values printed on
 * it. PickupSummaryReportRepository.Load runs one stored procedure and copies the first row into a
 * PickupSummaryReport. From those fields it computes the invoice check digit and a 20-character
 * check string, and attaches a PickupSummaryBarcode built from them. PickupSummaryReport stores
 * the raw fields and recomputes display forms, such as the padded account number and ship date, on
 * each read. The assignment order in Load matters because later values read earlier ones.
 */
using WeltaZo.Data;
using System;
using System.Data;
using awD;
using Bx;
using WeltaZo.Integration.Resources;
using Zd;

namespace awD
{
    internal class PickupSummaryReport
    {
        private DateTime closeDateTime;
        private string invoiceNumber;
        private string accountNumber;
        private string customerName;
        private string customerAddress;
        private string customerCityStateZip;
        private string invoicePrefix;
        private string invoiceSuffix;
        private string shippingRecord;
        private string applicationIdentifier;
        private bool controlLogRequired;
        private string softwareVersion;
        private PickupPackageCounts packageCounts;
        private PickupSummaryBarcode barcode;

        public DateTime CloseDateTime { get { return closeDateTime; } set { closeDateTime = value; } }
        public string InvoiceNumber { get { return invoiceNumber; } set { invoiceNumber = value; } }
        /// <summary>
        /// Month abbreviation, two-digit day and year, upper-cased; month names follow the current
        /// culture.
        /// </summary>
        public string ShipDateText { get { return CloseDateTime.ToString("MMM dd, yyyy").ToUpper(); } }
        /// <summary>
        /// Day number within the year, padded to three digits, e.g. the fifth day gives 005 and the
        /// last day of a leap year gives 366.
        /// </summary>
        public string ShipDayOfYear { get { return CloseDateTime.DayOfYear.ToString("000"); } }
        /// <summary>
        /// The getter is private, so outside code reads the account only through the padded or
        /// formatted forms.
        /// </summary>
        public string AccountNumber { private get { return accountNumber; } set { accountNumber = value; } }
        /// <summary>
        /// Puts a hyphen after the third character of the padded form, e.g. 00AB12 becomes 00A-B12;
        /// the padding guarantees at least six characters, so Insert(3) stays in range.
        /// </summary>
        public string FormattedAccountNumber { get { return PaddedAccountNumber.Insert(3, "-"); } }
        public string PaddedAccountNumber
        {
            get
            {
                // Null becomes empty, then the value is upper-cased and left-padded with zeros to
                // six characters, e.g. ab12 gives 00AB12; a value six or more characters long is
                // kept whole, so the result can exceed six.
                string temp = (AccountNumber ?? string.Empty).ToUpper().PadLeft(6, '0');
                return temp;
            }
        }
        public string CustomerName { get { return customerName; } set { customerName = value; } }
        public string CustomerAddress { get { return customerAddress; } set { customerAddress = value; } }
        public string CustomerCityStateZip { get { return customerCityStateZip; } set { customerCityStateZip = value; } }
        public string InvoicePrefix { get { return invoicePrefix; } set { invoicePrefix = value; } }
        public string InvoiceSuffix { get { return invoiceSuffix; } set { invoiceSuffix = value; } }
        public string ShippingRecord { get { return shippingRecord; } set { shippingRecord = value; } }
        public string ApplicationIdentifier { get { return applicationIdentifier; } set { applicationIdentifier = value; } }
        public bool ControlLogRequired { get { return controlLogRequired; } set { controlLogRequired = value; } }
        public string SoftwareVersion { get { return softwareVersion; } set { softwareVersion = value; } }
        public PickupPackageCounts PackageCounts { get { return packageCounts; } set { packageCounts = value; } }
        public PickupSummaryBarcode Barcode { get { return barcode; } set { barcode = value; } }
        /// <summary>
        /// Read from DalsalorVersionInfo.ShippingSoftwareVersion each time, not from the loaded
        /// row.
        /// </summary>
        public string ShipperId { get { return WeltaZo.Carriers.Dalsalor.Dalsalor5.DalsalorVersionInfo.ShippingSoftwareVersion; } }

        /// <summary>
        /// True only for identifiers 90, 92, 93 and 94, compared as exact strings, so a value such
        /// as 090 does not match.
        /// </summary>
        public bool IsPendingPld
        {
            get
            {
                if (!string.IsNullOrEmpty(ApplicationIdentifier))
                {
                    if (ApplicationIdentifier == "90" || ApplicationIdentifier == "92" || ApplicationIdentifier == "93" || ApplicationIdentifier == "94")
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Invoice number modulo 7, e.g. 000000015 parses to 15 and gives 1; an empty or
        /// non-numeric value, or one too large for a long, gives 0.
        /// </summary>
        public int InvoiceCheckDigit
        {
            get
            {
                long invoice;

                if (!string.IsNullOrEmpty(InvoiceNumber) && long.TryParse(InvoiceNumber, out invoice))
                {
                    return (int)(invoice % 7);
                }
                return 0;
            }
        }
    }
}

namespace awD
{
    /// <summary>
    /// Static loader; the private constructor keeps it from being instantiated.
    /// </summary>
    internal sealed class PickupSummaryReportRepository
    {
        private PickupSummaryReportRepository()
        {
        }

        /// <summary>
        /// Opens a connection for this one call and disposes it and the reader before returning or
        /// throwing. The close number passes through ShipmentHelpers.fr before it becomes a
        /// parameter.
        /// </summary>
        public static PickupSummaryReport Load(string siteName, string accountNumber, string closeNumber)
        {
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                // Query database for Pickup summary report
                var parameters = new StatementParameters();
                parameters.Add("@siteName", siteName);
                parameters.Add("@closeNumber", App.Shipping.Support.ShipmentHelpers.fr(closeNumber));
                parameters.Add("@accountNumber", accountNumber);
                using (IDataReader r = db.ExecuteReaderProcedure("pelreto_ExtractDalsalorPickupSummary", parameters))
                {
                    PickupSummaryReport report = new PickupSummaryReport();
                    // Only the first row is used; with no rows a plain Exception is thrown, and
                    // any further rows are ignored.
                    if (!r.Read())
                    {
                        throw new Exception("Summary Barcode Report not found");
                    }

                    report.AccountNumber = r["AccountNumber"].ToString();
                    // DateTime.Parse uses the current culture and throws a FormatException if the
                    // stored text does not parse.
                    report.CloseDateTime = DateTime.Parse(r["CloseDateTime"].ToString());
                    // Left-padding to nine characters keeps the substrings below in range. For
                    // 12345 the number becomes 000012345, the prefix takes all but the last three
                    // characters (000012) and the suffix takes the last two (45).
                    report.InvoiceNumber = r["InvoiceNumber"].ToString().PadLeft(9, '0');
                    report.InvoicePrefix = report.InvoiceNumber.Substring(0, report.InvoiceNumber.Length - 3);
                    report.InvoiceSuffix = report.InvoiceNumber.Substring(report.InvoiceNumber.Length - 2, 2);
                    // InvoiceNumber must be assigned first because InvoiceCheckDigit reads it;
                    // 000012345 gives 12345 % 7 = 4, so the record is 0000123454.
                    report.ShippingRecord = report.InvoiceNumber + report.InvoiceCheckDigit;
                    // The alias is used when it has any non-blank text, otherwise the site name;
                    // the alias itself is kept untrimmed.
                    report.CustomerName = r["SiteAlias"].ToString().Trim().Length > 0 ? r["SiteAlias"].ToString() : r["SiteName"].ToString();
                    report.CustomerAddress = r["SiteAddress1"].ToString();
                    report.CustomerCityStateZip = r["SiteCity"].ToString() + " " + r["SiteState"].ToString() + " " + r["SiteZip"].ToString();
                    report.ControlLogRequired = App.Shipping.Support.ShipmentHelpers.fr(r["HighValueControlLog"]) > 0;
                    report.ApplicationIdentifier = r["ApplicationIdentifier"].ToString();
                    report.SoftwareVersion = GetSoftwareVersion();
                    report.PackageCounts = new PickupPackageCounts
                    {
                        CodPackages = App.Shipping.Support.ShipmentHelpers.fr(r["CodCount"]),
                        InternationalPackages = App.Shipping.Support.ShipmentHelpers.fr(r["InternationalPackages"]),
                        InternationalShipments = App.Shipping.Support.ShipmentHelpers.fr(r["InternationalShipments"]),
                        OneDayDomestic = App.Shipping.Support.ShipmentHelpers.fr(r["OneDayDomestic"]),
                        ThreeDayDomestic = App.Shipping.Support.ShipmentHelpers.fr(r["ThreeDayDomestic"]),
                        TotalPackages = App.Shipping.Support.ShipmentHelpers.fr(r["TotalNumberOfPackages"]),
                        TwoDayDomestic = App.Shipping.Support.ShipmentHelpers.fr(r["TwoDayDomestic"])
                    };

                    // Joins the padded account (6), the invoice prefix padded to 7, the suffix
                    // padded to 2 and the total packages padded to 5, giving 20 characters when no
                    // part exceeds its width. For example, 00AB12 + 0000012 + 45 + 00007 gives
                    // 00AB1200000124500007. PackageCounts must already be set at this point.
                    string apid = (report.PaddedAccountNumber + report.InvoicePrefix.PadLeft(7, '0') + report.InvoiceSuffix.PadLeft(2, '0') + report.PackageCounts.TotalPackages.ToString().PadLeft(5, '0'));
                    int checkDigit = CalculateCheckDigit(apid);
                    report.Barcode = new PickupSummaryBarcode
                    {
                        PackageCount = report.PackageCounts.TotalPackages,
                        PackagesPickedUp = report.PackageCounts.TotalPackages,
                        ReadableData = apid.Substring(0, 3) + " " + apid.Substring(3, 3) + " " + apid.Substring(6, 4) + " " + apid.Substring(10, 5) + " " + apid.Substring(15, 5) + " " + checkDigit.ToString(),
                        Data = apid + checkDigit.ToString()
                    };

                    return report;
                }
            }
        }

        /// <summary>
        /// Uses the same fallback text as ShippingLabel when the current rate file version
        /// description is blank or whitespace.
        /// </summary>
        private static string GetSoftwareVersion()
        {
            string softwareVersion = WeltaZo.Carriers.Dalsalor.DalsalorRateFileVersion.CurrentVersionDescription;
            if (string.IsNullOrWhiteSpace(softwareVersion))
                return "34.5V 10/2020";

            return softwareVersion;
        }

        /// <summary>
        /// A weighted mod-10 check. Characters at odd positions, counting from 1, count once and
        /// those at even positions count twice. The result is what brings the sum up to a multiple
        /// of ten. For 12 the sum is 1 + 2*2 = 5, giving 10 - 5 = 5; a sum already divisible by
        /// ten, or an empty string, gives 0.
        /// </summary>
        private static int CalculateCheckDigit(string input)
        {
            // add both odd and even (dealing with 1 and 2 difference) position values into 2 separate variables
            int oddPositionValue = 0;
            int evenPositionValue = 0;
            for (int i = 1; i <= input.ToCharArray().Length; i++)
            {
                // assigning the corresponding numerical for the char
                int item = GetCharacterValue(input[i - 1]);
                // identifying even numbered values in current iteration and double it.
                if ((i % 2) == 0)
                {
                    evenPositionValue += item * 2;
                }
                else
                {
                    // assigning appropriate numerical value to odd numbered values in current iteration
                    oddPositionValue += item * 1;
                }
            }
            int dividentValue = (oddPositionValue + evenPositionValue) % 10;
            return dividentValue != 0 ? 10 - dividentValue : dividentValue;
        }

        /// <summary>
        /// Digits keep their value; any other character maps to its UTF-16 code minus 63, taken
        /// modulo 10, so A (65) gives 2 and B (66) gives 3.
        /// </summary>
        private static int GetCharacterValue(char item)
        {
            int i;
            if (!int.TryParse(item.ToString(), out i))
            {
                return (Convert.ToInt32(item) - 63) % 10;
            }
            return i;
        }
    }
}
