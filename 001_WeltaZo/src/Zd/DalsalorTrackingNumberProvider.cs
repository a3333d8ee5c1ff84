/*
 * Builds carrier identifiers for one package. BuildProNumber joins the account's shipper number, a
 * service-derived tracking sequence and suffixes from Ex.IdentifierGenerator.ER(7), each closed by
 * CalculateCheckDigit, and offers three candidates at a time to a stored procedure until one is
 * accepted or the attempt limit is passed. GetSurePostTrackingNumber takes the next shipper
 * sequence value from the database and wraps it with the destination ZIP, a service type code and
 * the mailer ID, closed by the weight-3 check digit. GetMasterTrackingNumber returns the stored
 * master number or derives one from an 18-character package number.
 */
using Bx;
using WeltaZo.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using Shipment = WeltaZo.Core.Shipment;

namespace Zd
{
    /// <summary>
    /// Builds DALSALOR 1Z tracking numbers, SurePost numbers and master tracking numbers for one package
    /// of a shipment.
    /// </summary>
    internal class DalsalorTrackingNumberProvider : App.Shipping.Support.ShipmentPackageBase
    {
        public DalsalorTrackingNumberProvider(Shipment shipment, Package package): base(shipment, package)
        {
        }

        /// <summary>
        /// Each loop pass makes one database call with three candidates, and a non-empty result
        /// ends the search. The limit check runs only after a failed call and the counter starts at
        /// 0, so at most eleven calls (counts 0 through 10) are made before CarrierModuleException
        /// is thrown.
        /// </summary>
        public override string BuildProNumber()
        {
            var dalsalor = GetAccount().AccountProperties.Item as DalsalorAccountProperties;
            // The sequence is computed once and shared by every attempt; it depends on the service
            // code and the package's accessorial names.
            var trackingSequence = GetTrackingSequence(Shipment, Package, dalsalor);

            const int maxAttemptCount = 10;
            var attemptCount = 0;

            while (true)
            {
                var suffixes = new[] { Ex.IdentifierGenerator.ER(7), Ex.IdentifierGenerator.ER(7), Ex.IdentifierGenerator.ER(7) };
                // If any two suffixes match, the second and third are drawn again, and the third
                // once more if those two still match; the first is kept.
                if (suffixes[0] == suffixes[1] || suffixes[0] == suffixes[2] || suffixes[1] == suffixes[2])
                {
                    suffixes[1] = Ex.IdentifierGenerator.ER(7);
                    suffixes[2] = Ex.IdentifierGenerator.ER(7);
                    if (suffixes[1] == suffixes[2])
                    {
                        suffixes[2] = Ex.IdentifierGenerator.ER(7);
                    }
                }

                // The check digit covers shipper number, sequence and suffix only; the literal 1Z
                // prefix is added afterwards and is not part of the sum.
                var checkDigit1 = CalculateCheckDigit(dalsalor.ShipperNumber + trackingSequence + suffixes[0]);
                var candidate1 = $"1Z{dalsalor.ShipperNumber}{trackingSequence}{suffixes[0]}{checkDigit1}";

                var checkDigit2 = CalculateCheckDigit(dalsalor.ShipperNumber + trackingSequence + suffixes[1]);
                var candidate2 = $"1Z{dalsalor.ShipperNumber}{trackingSequence}{suffixes[1]}{checkDigit2}";

                var checkDigit3 = CalculateCheckDigit(dalsalor.ShipperNumber + trackingSequence + suffixes[2]);
                var candidate3 = $"1Z{dalsalor.ShipperNumber}{trackingSequence}{suffixes[2]}{checkDigit3}";

                var result = AllocateTrackingNumber(candidate1, candidate2, candidate3);

                if (!string.IsNullOrEmpty(result))
                {
                    // Only a success at attemptCount 3 or more, meaning the fourth call or later,
                    // is written to the account event log.
                    if (attemptCount > 2)
                    {
                        new App.Shipping.Support.AccountEventLogger(VendorProperties).LogResult("Attempt count" + attemptCount, true);
                    }
                    return result;
                }

                if (attemptCount >= maxAttemptCount)
                {
                    throw new CarrierModuleException("Unable to allocate 1Z tracking number for DALSALOR");
                }

                attemptCount++;
            }
        }

        /// <summary>
        /// Sends the package's ship date, with its time part dropped, and the three candidates to
        /// pelreto_Allocate_Dalsalor_Next, and returns the procedure's scalar result as text;
        /// BuildProNumber reads an empty string as no allocation.
        /// </summary>
        protected string AllocateTrackingNumber(string candidate1, string candidate2, string candidate3)
        {
            using (var dbmgr = new DatabaseClient(DataSources.WeltaZo))
            {
                var sp = new StatementParameters();

                sp.Add("shipDate", Package.ShipDateTime.Date);
                sp.Add("candidate1", candidate1);
                sp.Add("candidate2", candidate2);
                sp.Add("candidate3", candidate3);

                return dbmgr.ExecuteScalarProcedure("pelreto_Allocate_Dalsalor_Next", sp).ToString();
            }
        }

        protected Account GetAccount()
        {
            return at.dD.dK.eA(Shipment.SiteName).GetAccount(Shipment.ShipmentInfo.SiteAccount);
        }

        /// <summary>
        /// Puts the accessorial service names into a set, so duplicates collapse, and passes it
        /// with the shipping service code to DalsalorTrackingServiceCode.GetServiceCode. The method
        /// is virtual, so a subclass can supply another sequence.
        /// </summary>
        protected virtual string GetTrackingSequence(Shipment shipment, Package package, DalsalorAccountProperties dalsalor)
        {
            var accessorials = new App.Shipping.Support.ShipmentReferenceLookup(Shipment.ShipmentInfo, Package);

            var accessorialCodes = new HashSet<string>(accessorials.ConvertAll(x => x.ServiceName));

            return DalsalorTrackingServiceCode.GetServiceCode(ShippingService.ServiceCode, accessorialCodes);
        }

        /// <summary>
        /// Gets a SurePost tracking number built from the destination ZIP code, the service code,
        /// the mailer ID and the next sequence number of the shipper.
        /// </summary>
        /// <param name="accountNumber">Identifies the DALSALOR account number associated with the particular package.</param>
        /// <param name="accountProperties">account properties</param>
        /// <returns>SurePost tracking number</returns>
        public string GetSurePostTrackingNumber(string accountNumber, DalsalorAccountProperties accountProperties)
        {
            var parameters = new StatementParameters();
            parameters.Add("@shipperNumber", accountProperties.ShipperNumber);
            parameters.Add("@sequenceCode", "sp");

            var sequenceNumber = "00000000";
            using (var dbmgr = new DatabaseClient(DataSources.WeltaZo))
            {
                var nextTrackNum = dbmgr.ExecuteScalarProcedure("pelreto_Increment_Dalsalor_Sequence_Shipper", parameters);
                // A null, DBNull or empty result is treated as an exhausted sequence and throws.
                // Any other value is left-padded to eight digits, so 123 becomes 00000123.
                if (nextTrackNum == null || nextTrackNum == DBNull.Value || nextTrackNum.ToString().Length == 0)
                {
                    throw new CarrierModuleException("Tracking number sequence has no remaining elements for DALSALOR SurePost");
                }
                sequenceNumber = nextTrackNum.ToString().PadLeft(8, '0');
            }

            // The final layout is "420", the five-character ZIP, the package ID and one check
            // digit. The package ID is "92", the three-digit service type code, lwsMailerID, "571"
            // and the sequence, and the check digit covers the package ID alone, not the "420" and
            // ZIP prefix.
            var packageIdType = new[] { "420", GetDestinationZip() };
            var serviceCodeAndDataQualifier = new[] { "92", GetServiceTypeCode(), ase.AseIntegrationUtilities.GetProperty(accountProperties, "lwsMailerID"), "571", sequenceNumber };
            var packageID = string.Join(string.Empty, serviceCodeAndDataQualifier);
            var checkDigit = CalculateMod10CheckDigit(packageID);
            return $"{string.Join(string.Empty, packageIdType)}{packageID}{checkDigit}";
        }

        /// <summary>
        /// Forces the postal code to five characters: "123" is padded to "12300" and "12345-6789"
        /// is cut to "12345".
        /// </summary>
        private string GetDestinationZip()
        {
            if (Shipment.ShipmentInfo.ShipToAddress.PostalCode.Length < 5)
            {
                return Shipment.ShipmentInfo.ShipToAddress.PostalCode.PadRight(5, '0');
            }

            return Shipment.ShipmentInfo.ShipToAddress.PostalCode.Substring(0, 5);
        }

        /// <summary>
        /// A hazmat accessorial overrides every service code. "92" and "93" map to their own codes
        /// only for non-contiguous destinations and otherwise fall through to "612", as every
        /// unlisted code does; "94" and "95" map directly.
        /// </summary>
        private string GetServiceTypeCode()
        {
            var accessorials = new App.Shipping.Support.ShipmentReferenceLookup(Package);

            if (accessorials.Any(x => x.ServiceName.StartsWith("Content - Hazmat")))
            {
                return "395";
            }

            switch (ShippingService.ServiceCode)
            {
                case "92":
                    if (IsNonContiguousDestination())
                    {
                        return "001";
                    }
                    break;
                case "93":
                    if (IsNonContiguousDestination())
                    {
                        return "346";
                    }
                    break;
                case "94":
                    return "419";
                case "95":
                    return "490";
            }

            return "612";
        }

        /// <summary>
        /// The state is upper-cased first, so "hi" matches like "HI"; any state outside the ten
        /// listed codes returns false.
        /// </summary>
        private bool IsNonContiguousDestination()
        {
            switch (Shipment.ShipmentInfo.ShipToAddress.State.ToUpper())
            {
                case "AK":
                case "HI":
                case "VI":
                case "PR":
                case "GU":
                case "PW":
                case "FM":
                case "MP":
                case "MH":
                case "AS":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Calculates the modulus 10 check digit of the package identifier.
        /// </summary>        
        /// <param name="trackingNumber">Digits of the package identifier.</param>      
        /// <returns>resulting check digit</returns>
        protected static int CalculateMod10CheckDigit(string trackingNumber)
        {
            // Characters at even zero-based indexes weigh 3 and the others 1, and the result is
            // what brings the sum up to a multiple of 10. For "12" the sum is 1*3 + 2 = 5, so the
            // digit is 5, and a sum of 40 gives 0. Any non-digit makes Convert.ToInt32 throw
            // FormatException.
            var oddSum = 0;
            for (var i = 0; i < trackingNumber.Length; i++)
            {
                var value = Convert.ToInt32(trackingNumber[i].ToString());
                if (i % 2 == 0)
                {
                    value *= 3;
                }
                oddSum += value;
            }
            return (10 - (oddSum % 10)) % 10;
        }

        /// <summary>
        /// Positions are counted from one: odd positions add their value once and even positions
        /// add it doubled, with no digit-summing. A sum ending in 0 gives 0 and any other sum gives
        /// 10 minus its last digit, so "12" gives 1 + 4 = 5 and a digit of 5.
        /// </summary>
        protected static int CalculateCheckDigit(string input)
        {
            var sum = 0;
            for (var i = 1; i <= input.ToCharArray().Length; i++)
            {
                var itemValue = GetCharacterValue(input[i - 1]);
                if (i % 2 == 0)
                {
                    sum += (itemValue * 2);
                }
                else
                {
                    sum += itemValue;
                }
            }
            var sumMod = sum % 10;
            return sumMod == 0 ? sumMod : 10 - sumMod;
        }

        /// <summary>
        /// Digits keep their value. Any other character becomes (code - 63) mod 10, so 'A' (65)
        /// gives 2 and 'Z' (90) gives 7.
        /// </summary>
        protected static int GetCharacterValue(char item)
        {
            return int.TryParse(item.ToString(), out var value) ? value : (Convert.ToInt32(item) - 63) % 10;
        }

        /// <summary>
        /// Calculate the MasterTracking number from the trackingNumber
        /// </summary>
        /// <param name="trackingNumber">18 character tracking number</param>
        /// <returns>master tracking number based on the 18 digit tracking number passed in</returns>
        protected string CalculateMasterTrackingNumber(string trackingNumber)
        {
            // Characters 2-7 are kept as they are, and characters 10-16 are parsed as a
            // seven-digit integer, which throws if they are not digits.
            var trackingIdBody = trackingNumber.Substring(2, 6);
            var valueX = Convert.ToInt32(trackingNumber.Substring(10, 7));

            // Splits the value into five base-26 digits, most significant first, using 26^4 =
            // 456976 down to 26^0. Every seven-digit value fits, because 9999999 is below 26^5 =
            // 11881376. For example 27 gives the digits 0,0,0,1,1, which encode as "33344".
            var value1 = Math.Truncate(valueX / Math.Pow(26, 4));
            var value2 = Math.Truncate((valueX - (value1 * Math.Pow(26, 4))) / Math.Pow(26, 3));
            var value3 = Math.Truncate((valueX - (value1 * Math.Pow(26, 4)) - (value2 * Math.Pow(26, 3))) / Math.Pow(26, 2));
            var value4 = Math.Truncate((valueX - (value1 * Math.Pow(26, 4)) - (value2 * Math.Pow(26, 3)) - (value3 * Math.Pow(26, 2))) / Math.Pow(26, 1));
            var value5 = Math.Truncate(valueX - (value1 * Math.Pow(26, 4)) - (value2 * Math.Pow(26, 3)) - (value3 * Math.Pow(26, 2)) - (value4 * Math.Pow(26, 1)));

            return trackingIdBody + ToBase26Character(value1) + ToBase26Character(value2) + ToBase26Character(value3) + ToBase26Character(value4) + ToBase26Character(value5);
        }

        /// <summary>
        /// Maps one base-26 digit to its symbol; any value outside 0-25 falls back to "3", the same
        /// symbol as 0.
        /// </summary>
        private static string ToBase26Character(double number)
        {
            switch (number)
            {
                case 0:
                    return "3";
                case 1:
                    return "4";
                case 2:
                    return "7";
                case 3:
                    return "8";
                case 4:
                    return "9";
                case 5:
                    return "B";
                case 6:
                    return "C";
                case 7:
                    return "D";
                case 8:
                    return "F";
                case 9:
                    return "G";
                case 10:
                    return "H";
                case 11:
                    return "J";
                case 12:
                    return "K";
                case 13:
                    return "L";
                case 14:
                    return "M";
                case 15:
                    return "N";
                case 16:
                    return "P";
                case 17:
                    return "Q";
                case 18:
                    return "R";
                case 19:
                    return "S";
                case 20:
                    return "T";
                case 21:
                    return "V";
                case 22:
                    return "W";
                case 23:
                    return "X";
                case 24:
                    return "Y";
                case 25:
                    return "Z";
            }

            return "3";
        }

        /// <summary>
        /// A master number is derived only when the shipment has none and the package number is
        /// exactly 18 characters long. In every other case the stored value is returned as it is,
        /// even when it is empty.
        /// </summary>
        public string GetMasterTrackingNumber()
        {
            if (string.IsNullOrEmpty(Shipment.ShipmentInfo.ShipResult.MasterTrackingNumber) && Package.ShipResult.TrackingNumber.Length == 18)
            {
                return CalculateMasterTrackingNumber(Package.ShipResult.TrackingNumber);
            }

            return Shipment.ShipmentInfo.ShipResult.MasterTrackingNumber;
        }
    }
}
