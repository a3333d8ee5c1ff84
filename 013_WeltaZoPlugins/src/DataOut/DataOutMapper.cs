/*
 * Flattens one shipment record into flat output objects: MapPackage builds a PackageDataOut for
 * the current package, and MapShipment builds a ShipmentDataOut for the whole shipment. Most
 * fields are copied straight across. Carrier name, zone, master tracking number and shipment
 * totals are looked up in the package or shipment tables. Those lookups take the first row whose
 * status counts as shipped (SHIP or HOLD, any case) and whose column is not null. Tracking numbers
 * pass through FormatTrackingNumber, country names become two-letter codes, and the ship date
 * string is parsed into a DateTime.
 */
using System;
using System.Linq;

using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;

namespace WeltaZo.Plugins.DataOut
{
    public sealed class DataOutMapper
    {
        /// <summary>
        /// The private constructor stops instances from being made, so callers use only the static
        /// Map methods.
        /// </summary>
        private DataOutMapper()
        {
        }

        static DataOutMapper()
        {
        }

        /// <summary>
        /// A null source gives a package whose fields all hold their defaults, so callers never get
        /// null back. The values come from the source's current-package properties; only
        /// CarrierName and Zone read the package table.
        /// </summary>
        public static PackageDataOut MapPackage(dsBaseClass.dsBaseClass dsBase)
        {
            var package = new PackageDataOut();

            if (dsBase == null)
            {
                return package;
            }

            package.SiteName = dsBase.SiteName;
            package.OrderNumber = dsBase.OrderNumber;
            package.ShipmentNumber = dsBase.ShipmentNumber;
            package.PackageNumber = dsBase.CurrentPackage;
            package.TotalPackages = dsBase.TotalPackages;
            package.CarrierAbbreviation = dsBase.CarrierAbbrev;
            package.CarrierName = CarrierName(dsBase);
            package.RequestedService = dsBase.RequestedService;
            package.ActualService = dsBase.ActualService;
            package.ActualServiceName = dsBase.ShipMethod;
            package.SiteService = dsBase.RequestedService;
            package.SiteServiceName = dsBase.SiteServiceDesc;
            package.TrackingNumber = FormatTrackingNumber(dsBase.TrackingNumber);
            package.ShipWeight = dsBase.ShipWeight;
            package.ActualWeight = dsBase.ActualWeight;
            package.PackageTotalAmountPub = dsBase.PackageTotalPubAmount;
            package.PackageTotalAmountNeg = dsBase.PackageTotalNegAmount;
            package.FreightOutAmountPub = dsBase.PackageTotalPubAmount;
            package.FreightOutAmountNeg = dsBase.PackageTotalNegAmount;
            package.FromCompany = dsBase.FromCompany;
            package.ShipToReference = dsBase.ShipToReference;
            package.InternalShipmentNumber = dsBase.InternalShipmentNumber;
            package.ProductCode = dsBase.ProductCode;
            package.ReferenceS1 = dsBase.ReferenceS1;
            package.ReferenceS2 = dsBase.ReferenceS2;
            package.ReferenceS3 = dsBase.ReferenceS3;
            package.ReferenceS4 = dsBase.ReferenceS4;
            package.ReferenceP1 = dsBase.ReferenceP1;
            package.ReferenceP2 = dsBase.ReferenceP2;
            package.Picker = dsBase.Picker;
            package.Packer = dsBase.Packer;
            package.Shipper = dsBase.Shipper;
            package.Zone = Zone(dsBase);
            package.ShipToZip = dsBase.ShipToZip;
            package.ShipToCountryIso2 = CountryIso2(dsBase.ShipToCountry);
            package.Status = dsBase.Status;
            package.AccountNumber = dsBase.AccountNumber;
            package.AccountName = dsBase.AccountName;
            package.BillingAccountNumber = dsBase.BillingAccountNumber;
            package.BillingType = dsBase.BillingType.ToString();
            package.ShipDateTime = ConvertFromShipDateString(dsBase.ShipDate);
            package.Height = dsBase.Height;
            package.Width = dsBase.Width;
            package.Length = dsBase.Length;

            return package;
        }

        /// <summary>
        /// A null source gives a ShipmentDataOut whose fields hold their defaults. Otherwise the
        /// tracking numbers, weights and amounts are read from the shipment and package tables
        /// rather than from the current-package properties.
        /// </summary>
        public static ShipmentDataOut MapShipment(dsBaseClass.dsBaseClass dsBase)
        {
            var shipment = new ShipmentDataOut();

            if (dsBase == null)
            {
                return shipment;
            }

            shipment.SiteName = dsBase.SiteName;
            shipment.OrderNumber = dsBase.OrderNumber;
            shipment.ShipmentNumber = dsBase.ShipmentNumber;
            shipment.TotalPackages = dsBase.TotalPackages;
            shipment.CarrierAbbreviation = dsBase.CarrierAbbrev;
            shipment.CarrierName = CarrierName(dsBase);
            shipment.RequestedService = dsBase.RequestedService;
            shipment.ActualService = dsBase.ActualService;
            shipment.ActualServiceName = dsBase.ShipMethod;
            // SiteService takes the requested service, as in MapPackage, and not a separate
            // site-service value.
            shipment.SiteService = dsBase.RequestedService;
            shipment.SiteServiceName = dsBase.SiteServiceDesc;
            shipment.FirstTrackingNumber = FirstTrackingNumber(dsBase);
            shipment.LastTrackingNumber = LastTrackingNumber(dsBase);
            // The result is a deferred LINQ query, so it is evaluated each time it is enumerated
            // and shows the shipment table as it is at that moment.
            shipment.TrackingNumbers = AllTrackingNumbers(dsBase);
            shipment.MasterTrackingNumber = MasterTrackingNumber(dsBase);
            shipment.ShipmentTotalShipWeight = ShipWeight(dsBase);
            shipment.ShipmentTotalActualWeight = ActualWeight(dsBase);
            shipment.ShipmentTotalAmountPub = PubRate(dsBase);
            shipment.ShipmentTotalAmountNeg = NegRate(dsBase);
            // Freight-out amounts repeat the shipment totals just computed, so each pair always
            // matches.
            shipment.FreightOutAmountPub = shipment.ShipmentTotalAmountPub;
            shipment.FreightOutAmountNeg = shipment.ShipmentTotalAmountNeg;
            shipment.FromCompany = dsBase.FromCompany;
            shipment.ShipToReference = dsBase.ShipToReference;
            shipment.InternalShipmentNumber = dsBase.InternalShipmentNumber;
            shipment.ProductCode = dsBase.ProductCode;
            shipment.ReferenceS1 = dsBase.ReferenceS1;
            shipment.ReferenceS2 = dsBase.ReferenceS2;
            shipment.ReferenceS3 = dsBase.ReferenceS3;
            shipment.ReferenceS4 = dsBase.ReferenceS4;
            shipment.ReferenceP1 = dsBase.ReferenceP1;
            shipment.ReferenceP2 = dsBase.ReferenceP2;
            shipment.Picker = dsBase.Picker;
            shipment.Packer = dsBase.Packer;
            shipment.Shipper = dsBase.Shipper;
            shipment.Zone = Zone(dsBase);
            shipment.ShipToZip = dsBase.ShipToZip;
            shipment.ShipToCountryIso2 = CountryIso2(dsBase.ShipToCountry);
            shipment.Status = dsBase.Status;
            shipment.AccountNumber = dsBase.AccountNumber;
            shipment.AccountName = dsBase.AccountName;
            shipment.BillingAccountNumber = dsBase.BillingAccountNumber;
            shipment.BillingType = dsBase.BillingType.ToString();
            shipment.ShipDateTime = ConvertFromShipDateString(dsBase.ShipDate);
            shipment.ShipToCompany = dsBase.ShipToCompany;
            shipment.ShipToContact = dsBase.ShipToContact;
            shipment.ShipToAddress1 = dsBase.ShipToAddress1;
            shipment.ShipToAddress2 = dsBase.ShipToAddress2;
            shipment.ShipToState = dsBase.ShipToState;
            shipment.ShipToCity = dsBase.ShipToCity;
            shipment.ShipToPhone = dsBase.ShipToPhone;
            shipment.ShipToEmail = dsBase.ShipToEmailAddress;

            return shipment;
        }

        /// <summary>
        /// Returns 0 when the source, data set or table is missing or empty, or when no shipped row
        /// has a weight. FirstOrDefault yields 0 in that last case. Otherwise it returns the first
        /// qualifying row's TotalShipWeight, converted to double and then to decimal.
        /// </summary>
        private static decimal ShipWeight(dsBaseClass.dsBaseClass dsBase)
        {
            if (dsBase == null || dsBase.ShipmentDataSet == null || dsBase.ShipmentDataSet.ShipmentTable == null || dsBase.ShipmentDataSet.ShipmentTable.Rows.Count == 0)
            {
                return 0m;
            }

            return (decimal)(double)dsBase.ShipmentDataSet.ShipmentTable.AsEnumerable().Where(x => !x.IsTotalShipWeightNull() && StatusIsShipped(x.Status)).Select(x => x.TotalShipWeight).FirstOrDefault();
        }

        /// <summary>
        /// Works like ShipWeight but reads TotalActualWeight. It is 0 when the table is missing or
        /// empty or when no shipped row has a value.
        /// </summary>
        private static decimal ActualWeight(dsBaseClass.dsBaseClass dsBase)
        {
            if (dsBase == null || dsBase.ShipmentDataSet == null || dsBase.ShipmentDataSet.ShipmentTable == null || dsBase.ShipmentDataSet.ShipmentTable.Rows.Count == 0)
            {
                return 0m;
            }

            return (decimal)(double)dsBase.ShipmentDataSet.ShipmentTable.AsEnumerable().Where(x => !x.IsTotalActualWeightNull() && StatusIsShipped(x.Status)).Select(x => x.TotalActualWeight).FirstOrDefault();
        }

        /// <summary>
        /// Returns the first shipped row's non-null GrandTotalPubRate with no cast, or 0 when the
        /// table is missing or empty or no row qualifies.
        /// </summary>
        private static decimal PubRate(dsBaseClass.dsBaseClass dsBase)
        {
            if (dsBase == null || dsBase.ShipmentDataSet == null || dsBase.ShipmentDataSet.ShipmentTable == null || dsBase.ShipmentDataSet.ShipmentTable.Rows.Count == 0)
            {
                return 0m;
            }

            return dsBase.ShipmentDataSet.ShipmentTable.AsEnumerable().Where(x => !x.IsGrandTotalPubRateNull() && StatusIsShipped(x.Status)).Select(x => x.GrandTotalPubRate).FirstOrDefault();
        }

        /// <summary>
        /// Mirror of PubRate that reads GrandTotalNegRate.
        /// </summary>
        private static decimal NegRate(dsBaseClass.dsBaseClass dsBase)
        {
            if (dsBase == null || dsBase.ShipmentDataSet == null || dsBase.ShipmentDataSet.ShipmentTable == null || dsBase.ShipmentDataSet.ShipmentTable.Rows.Count == 0)
            {
                return 0m;
            }

            return dsBase.ShipmentDataSet.ShipmentTable.AsEnumerable().Where(x => !x.IsGrandTotalNegRateNull() && StatusIsShipped(x.Status)).Select(x => x.GrandTotalNegRate).FirstOrDefault();
        }

        /// <summary>
        /// Looks the name up through CountryHelper and returns its IsoAlpha2 code. Any name the
        /// helper cannot resolve, null included, gives "US".
        /// </summary>
        private static string CountryIso2(string countryName)
        {
            var country = CountryHelper.GetCountryInfo(countryName, false);

            if (country != null)
            {
                return country.IsoAlpha2;
            }

            return "US";
        }

        /// <summary>
        /// Zone_ID of the first shipped package row that has one, or 0 when the table is missing or
        /// empty or no row matches.
        /// </summary>
        private static int Zone(dsBaseClass.dsBaseClass dsBase)
        {
            if (dsBase == null || dsBase.PackageDataSet == null || dsBase.PackageDataSet.PackageTable == null || dsBase.PackageDataSet.PackageTable.Rows.Count == 0)
            {
                return 0;
            }

            return dsBase.PackageDataSet.PackageTable.AsEnumerable().Where(x => StatusIsShipped(x.Status) && !x.IsZone_IDNull()).Select(x => x.Zone_ID).FirstOrDefault();
        }

        /// <summary>
        /// An empty string is returned only when the table is missing or empty. If rows exist but
        /// none is shipped with a non-empty master number, FirstOrDefault returns null, not an
        /// empty string.
        /// </summary>
        private static string MasterTrackingNumber(dsBaseClass.dsBaseClass dsBase)
        {
            if (dsBase == null || dsBase.PackageDataSet == null || dsBase.PackageDataSet.PackageTable == null || dsBase.PackageDataSet.PackageTable.Rows.Count == 0)
            {
                return string.Empty;
            }

            return dsBase.PackageDataSet.PackageTable.AsEnumerable().Where(x => StatusIsShipped(x.Status) && !x.IsMasterTrackingNumberNull() && !string.IsNullOrEmpty(x.MasterTrackingNumber)).Select(x => x.MasterTrackingNumber).FirstOrDefault();
        }

        /// <summary>
        /// The trailing ?? means a table with no matching row gives an empty string rather than
        /// null.
        /// </summary>
        private static string CarrierName(dsBaseClass.dsBaseClass dsBase)
        {
            if (dsBase == null || dsBase.PackageDataSet == null || dsBase.PackageDataSet.PackageTable == null || dsBase.PackageDataSet.PackageTable.Rows.Count == 0)
            {
                return string.Empty;
            }

            return dsBase.PackageDataSet.PackageTable.AsEnumerable().Where(x => StatusIsShipped(x.Status) && !x.IsCarrierNameNull()).Select(x => x.CarrierName).FirstOrDefault() ?? string.Empty;
        }

        private static System.Collections.Generic.IEnumerable<string> AllTrackingNumbers(dsBaseClass.dsBaseClass dsBase)
        {
            return dsBase.ShipmentDataSet.ShipmentTable.AsEnumerable().Where(x => StatusIsShipped(x.Status) && !x.IsTrackingNumberNull()).Select(x => FormatTrackingNumber(x.TrackingNumber));
        }

        /// <summary>
        /// Looks for the shipped row with package number "1" that has a tracking number. If there
        /// is none, it falls back to the source's own TrackingNumber, and whichever value wins is
        /// then formatted.
        /// </summary>
        private static string FirstTrackingNumber(dsBaseClass.dsBaseClass dsBase)
        {
            if (dsBase == null || dsBase.ShipmentDataSet == null || dsBase.ShipmentDataSet.ShipmentTable == null || dsBase.ShipmentDataSet.ShipmentTable.Rows.Count == 0)
            {
                return string.Empty;
            }

            return FormatTrackingNumber(dsBase.ShipmentDataSet.ShipmentTable.AsEnumerable().Where(x => x.PackageNumber == "1" && StatusIsShipped(x.Status) && !x.IsTrackingNumberNull()).Select(x => x.TrackingNumber).FirstOrDefault() ?? dsBase.TrackingNumber);
        }

        /// <summary>
        /// Matches rows by comparing PackageNumber with TotalPackages written as a string. For
        /// example, TotalPackages 3 looks for the row whose PackageNumber is "3". If no row
        /// matches, it falls back to the source's TrackingNumber.
        /// </summary>
        private static string LastTrackingNumber(dsBaseClass.dsBaseClass dsBase)
        {
            if (dsBase == null || dsBase.ShipmentDataSet == null || dsBase.ShipmentDataSet.ShipmentTable == null || dsBase.ShipmentDataSet.ShipmentTable.Rows.Count == 0)
            {
                return string.Empty;
            }

            var lastPackage = dsBase.TotalPackages.ToString();

            return FormatTrackingNumber(dsBase.ShipmentDataSet.ShipmentTable.AsEnumerable().Where(x => x.PackageNumber == lastPackage && StatusIsShipped(x.Status) && !x.IsTrackingNumberNull()).Select(x => x.TrackingNumber).FirstOrDefault() ?? dsBase.TrackingNumber);
        }

        /// <summary>
        /// Shortens long numbers that start with "420": when the number is longer than 26
        /// characters and the two characters at index 8 are "91", "92" or "93", everything before
        /// index 8 is dropped. For example, a 30-character match returns its last 22 characters.
        /// Any other value is returned unchanged, and null becomes an empty string.
        /// </summary>
        private static string FormatTrackingNumber(string trackingNumber)
        {
            if (!string.IsNullOrEmpty(trackingNumber))
            {
                // The length test comes first, so Substring(8, 2) always has enough characters.
                if (trackingNumber.Length > 26 && trackingNumber.StartsWith("420"))
                {
                    var testSegment = trackingNumber.Substring(8, 2);

                    if (testSegment == "91" || testSegment == "92" || testSegment == "93")
                    {
                        return trackingNumber.Substring(8);
                    }
                }
            }

            return trackingNumber ?? string.Empty;
        }

        /// <summary>
        /// Uses DateTime.Parse with the current culture. If shipDate is null or cannot be parsed,
        /// the exception is swallowed and the current local time is returned, so this method never
        /// throws.
        /// </summary>
        private static DateTime ConvertFromShipDateString(string shipDate)
        {
            try
            {
                return DateTime.Parse(shipDate);
            }
            catch { }

            return DateTime.Now;
        } 

        /// <summary>
        /// Both SHIP and HOLD count as shipped, compared case-insensitively. Null or any other
        /// status returns false, so such rows are skipped by every lookup above.
        /// </summary>
        private static bool StatusIsShipped(string status)
        {
            if (string.Compare("SHIP", status, true) == 0)
            {
                return true;
            }

            if (string.Compare("HOLD", status, true) == 0)
            {
                return true;
            }

            return false;
        }
    }
}
