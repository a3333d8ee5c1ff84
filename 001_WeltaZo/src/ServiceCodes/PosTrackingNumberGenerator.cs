/*
 * Builds a USPS-style tracking number for a POS account. A nested builder assembles candidate
 * barcodes from a prefix, a service code, the mailer id, a sequence and a computed check digit.
 * The outer class asks a database stored procedure to allocate one of three candidates for the
 * package's ship date. GenerateTrackingNumber retries with a freshly constructed builder until the
 * allocation returns a non-empty value, then prefixes "420" and the five-digit destination ZIP,
 * and throws a CarrierModuleException after repeated failures.
 */
using System;

using WeltaZo.Core;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

using Bx;

using App.Shipping.Support;

namespace ServiceCodes
{
    internal class PosTrackingNumberGenerator : ShipmentPackageBase
    {
        public PosTrackingNumberGenerator(Shipment shipment, Package package)
            : base(shipment, package) {

        }

        public override string GenerateTrackingNumber()
        {
            var posnet = GetAccountProperties<PosAccountProperties>();
            var accessorials = new ShipmentReferenceLookup(CurrentShipment.ShipmentInfo, CurrentPackage);
            // The throw is checked before the increment, so up to 11 allocation calls are made
            // before giving up.
            int maximumAttemptCount = 10;
            int attemptCount = 0;
            while (true)
            {
                // Constructing the builder inside the loop reads the sequence sources again and
                // recomputes the day codes on every attempt.
                var suffix = new UspsBarcodeBuilder(CurrentShipment.ShipmentInfo.ShipToAddress.PostalCode, posnet.DUNSNumber, CarrierInfo, accessorials, posnet.BarcodeConstruct, CurrentPackage.ActualWeight);
                string tracking = AllocatePosNumber(suffix.FirstCandidateBarcode, suffix.SecondCandidateBarcode, suffix.ThirdCandidateBarcode);
                if (!string.IsNullOrEmpty(tracking))
                {
                    // A success is logged only when more than two retries were needed, and the
                    // message joins "Attempt count" and the number with no space.
                    if (attemptCount > 2) { new AccountEventLogger(Account).LogResult("Attempt count" + attemptCount.ToString(), true); }
                    return suffix.BuildTrackingNumber(tracking);
                }
                if (attemptCount >= maximumAttemptCount) { throw new CarrierModuleException("Unable to allocate tracking number for POS eVs"); }
                attemptCount++;
            }
        }

        /// <summary>
        /// Sends the ship date and the three check-digited candidates to the stored procedure and
        /// returns its scalar result as text; an empty result makes the caller retry.
        /// </summary>
        protected string AllocatePosNumber(string candidate1, string candidate2, string candidate3)
        {
            using (var connection = new DataAccessClient(WeltaZo.Integration.Resources.DataSources.WeltaZo))
            {
                var arguments = new SqlParameterSet();
                arguments.Add("shipDate", gE_ShipDate());
                arguments.Add("candidate1", candidate1);
                arguments.Add("candidate2", candidate2);
                arguments.Add("candidate3", candidate3);
                return connection.ExecuteScalar("pelreto_Allocate_Pos_Next", arguments).ToString();
            }
        }

        /// <summary>
        /// Only the date part of the package ship time is passed, so the time of day plays no part
        /// in allocation.
        /// </summary>
        private object gE_ShipDate()
        {
            return CurrentPackage.ShipDateTime.Date;
        }

        private class UspsBarcodeBuilder
        {
            protected string serviceTypePrefix;
            protected string serviceCode;
            protected string firstCandidate;
            protected string secondCandidate;
            protected string thirdCandidate;
            protected string mailerId;
            protected string shipToZip5;
            protected readonly StandardSource standardSource;
            protected readonly PostalSource postalSource;
            /// <summary>
            /// DayOfYear runs from 1 to 366, so dividing by 37 gives a single digit from 0 to 9;
            /// for example, day 100 gives '2'.
            /// </summary>
            protected readonly char dayCodeChar = Convert.ToString(DateTime.Today.DayOfYear / 37)[0];
            /// <summary>
            /// The last digit of the year is followed by the day of year padded to three digits, so
            /// day 45 in a year ending in 4 gives "4045".
            /// </summary>
            protected readonly string dayCode = string.Format("{0}{1:d3}", DateTime.Today.Year % 10, DateTime.Today.DayOfYear);

            public UspsBarcodeBuilder(string shipToZip, string mailerId, SiteCarrierInfo service, ShipmentReferenceLookup accessorials, UspsBarcodeConstruct construct, decimal? packageActualWeight)
            {
                standardSource = new StandardSource();
                postalSource = new PostalSource();
                // Null becomes empty, short codes are zero-padded on the left and longer ones are
                // cut to five, so "1234" becomes "01234" and "12345-6789" becomes "12345".
                shipToZip5 = (shipToZip ?? string.Empty).PadLeft(5, '0').Substring(0, 5);
                this.mailerId = mailerId;
                // A six-character mailer id selects "93"; any other length, null included, selects
                // "92".
                serviceTypePrefix = (mailerId ?? string.Empty).Length == 6 ? "93" : "92";
                firstCandidate = ResolveSequence(construct, mailerId);
                secondCandidate = ResolveSequence(construct, mailerId);
                thirdCandidate = ResolveSequence(construct, mailerId);
                serviceCode = ServiceCodeMapper.MapServiceCode(service.ServiceType, accessorials, packageActualWeight);
            }

            public string FirstCandidateBarcode
            {
                get { return AppendCheckDigit(firstCandidate); }
            }

            public string SecondCandidateBarcode
            {
                get { return AppendCheckDigit(secondCandidate); }
            }

            public string ThirdCandidateBarcode
            {
                get { return AppendCheckDigit(thirdCandidate); }
            }

            public string BuildTrackingNumber(string candiate)
            {
                // The allocated value is placed after "420" and the five-digit ZIP.
                return "420" + shipToZip5 + candiate;
            }

            protected string AppendCheckDigit(string sequence)
            {
                // Both prefixes produce the same layout: the prefix, service code, mailer id and
                // sequence, followed by one check digit.
                if (serviceTypePrefix == "93")
                {
                    var odd = serviceTypePrefix + serviceCode + mailerId + sequence;
                    var oddCheckDigit = ComputeCheckDigit(odd);
                    return odd + oddCheckDigit;
                }
                var even = serviceTypePrefix + serviceCode + mailerId + sequence;
                var evenCheckDigit = ComputeCheckDigit(even);
                return even + evenCheckDigit;
            }

            protected int ComputeCheckDigit(string sequence)
            {
                var oddSum = 0;
                var evenSum = 0;
                // Parity follows the index from the start of the string with "0" appended:
                // characters at even indexes are weighted 3 and those at odd indexes 1. For
                // example, "12" becomes "120", giving (1+0)*3+2=5 and a check digit of 5.
                var fullSequence = sequence + "0";
                for (int i = fullSequence.Length - 1; i >= 0; i--)
                {
                    if ((i % 2) == 0) { oddSum += int.Parse(fullSequence[i].ToString()); }
                    else { evenSum += int.Parse(fullSequence[i].ToString()); }
                }
                var computedSum = (oddSum * 3) + evenSum;
                // The outer % 10 turns a remainder of 0 into check digit 0 rather than 10.
                var checkDigit = (10 - (computedSum % 10)) % 10;
                return checkDigit;
            }

            protected string ResolveSequence(UspsBarcodeConstruct construct, string mailerId)
            {
                // The package-type construct draws from the postal source and puts "000" in front
                // when the mailer id has six characters.
                if (construct == UspsBarcodeConstruct.PackageTypeCode)
                {
                    var packageType = postalSource.NextValue;
                    if ((mailerId ?? string.Empty).Length == 6)
                    {
                        return "000" + packageType;
                    }
                    return packageType;
                }
                // Any other construct puts the four-character dayCode before the serial for
                // six-character mailer ids, and otherwise only the single dayCodeChar digit.
                var serialNumber = standardSource.NextValue;
                if ((mailerId ?? string.Empty).Length == 6)
                {
                    return dayCode + serialNumber;
                }
                return dayCodeChar.ToString() + serialNumber;
            }
        }
    }
}
