/*
 * Builds carrier tracking numbers for one shipment package: 1Z-style numbers reserved through the
 * database, and SurePost-style numeric numbers built from a database sequence.
 * GenerateTrackingNumber reads the site account, gets a service segment from
 * GenerateUniqueSequence, and forms three candidates, each with a Luhn-style check digit. It then
 * asks a stored procedure to reserve one of them, retrying with fresh identifiers until one is
 * reserved or the attempt limit is reached. BuildSurePostTrackingNumber joins fixed prefixes, the
 * destination ZIP, a service sub-level and a padded sequence, then adds a weighted mod 10 digit.
 * GetFinalTrackingNumber can turn an 18-character package number into a shorter base-26 form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Shipping.Support;
using WeltaZo.Integration.DataObjects.Management;
using Bx;
using Ex;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using ShippingServices;

namespace DalsalorTracking
{
    /// <summary>
    /// The _shipment, _package, _service and _eventContext fields used below are not declared in
    /// this class, so they come from ShipmentPackageBase.
    /// </summary>
    class DalsalorTrackingNumberGenerator : ShipmentPackageBase
    {
        /// <summary>
        /// Dalsalor request build.
        /// </summary>
        /// <param name="shipment">A shipment to process.</param>
        /// <param name="package">A package to process.</param>
        public DalsalorTrackingNumberGenerator(WeltaZo.Core.Shipment shipment, Package package) :
            base(shipment, package)
        {
        }

        /// <inheritdoc />
        public override string GenerateTrackingNumber()
        {
            // The `as` cast gives null when the account's properties are of a different type.
            var account = GetDalsalorAccount().AccountProperties.Item as DalsalorAccountProperties;

            // The service segment is computed once and reused for every retry, so only the random
            // identifiers change between attempts.
            var numbers = GenerateUniqueSequence(_shipment, _package, account);
            var allocationElementsCount = 10;
            var counter = 0;

            // The loop exits only by returning a reserved number or by throwing. The check before
            // the increment allows attempts with counter 0 to 10, which is 11 database calls at
            // most.
            while (true)
            {
                var idList = new string[] { IdentifierGenerator.NewIdentifier(7), IdentifierGenerator.NewIdentifier(7), IdentifierGenerator.NewIdentifier(7) };

                // When any two identifiers match, the second and third are regenerated, and the
                // third is drawn again if those two still match. The first identifier is not
                // compared again after that.
                if (idList[0] == idList[1] || idList[0] == idList[2] || idList[1] == idList[2])
                {
                    idList[1] = IdentifierGenerator.NewIdentifier(7);
                    idList[2] = IdentifierGenerator.NewIdentifier(7);
                    if (idList[1] == idList[2])
                    {
                        idList[2] = IdentifierGenerator.NewIdentifier(7);
                    }
                }

                // The check digit covers the shipper number, segment and identifier, but not the
                // literal "1Z" prefix.
                var checkDigit1 = CalculateLuhnCheckDigit(account.ShipperNumber + numbers + idList[0]);
                var candidate1 = $"1Z{account.ShipperNumber}{numbers}{idList[0]}{checkDigit1}";

                var checkDigit2 = CalculateLuhnCheckDigit(account.ShipperNumber + numbers + idList[1]);
                var candidate2 = $"1Z{account.ShipperNumber}{numbers}{idList[1]}{checkDigit2}";

                var checkDigit3 = CalculateLuhnCheckDigit(account.ShipperNumber + numbers + idList[2]);
                var candidate3 = $"1Z{account.ShipperNumber}{numbers}{idList[2]}{checkDigit3}";

                // One stored-procedure call submits all three candidates.
                var ammount = AllocateDalsalorTrackingNumbers(candidate1, candidate2, candidate3);

                if (!string.IsNullOrEmpty(ammount))
                {
                    // Logging happens only when a reservation succeeds on the fourth attempt or
                    // later (counter 3 or higher).
                    if (counter > 2)
                    {
                        new AccountEventLogger(_eventContext).LogResult("Attempt count" + counter.ToString(), true);
                    }

                    return ammount;
                }

                // When counter reaches 10, this eleventh failure throws instead of retrying again.
                if (counter >= allocationElementsCount)
                {
                    throw new CarrierModuleException("Unable to allocate 1Z tracking number for DALSALOR");
                }

                counter++;
            }
        }

        /// <summary>
        /// Gets allocated trackingNumber.
        /// </summary>
        /// <param name="candidate1">A candidate 1 tracking number.</param>
        /// <param name="candidate2">A candidate 2 tracking number.</param>
        /// <param name="candidate3">A candidate 3 tracking number.</param>
        /// <returns>An aloccated tracking number.</returns>
        protected string AllocateDalsalorTrackingNumbers(string candidate1, string candidate2, string candidate3)
        {
            // The client is disposed when the block ends, including when the call throws.
            using (var data = new DataAccessClient(DataSources.WeltaZo))
            {
                var parameters = new SqlParameterSet();
                // Only the date part of the ship time is passed, so candidates are reserved per
                // ship date and not per time of day.
                parameters.AddWithValue("shipDate", _package.ShipDateTime.Date);
                parameters.AddWithValue("candidate1", candidate1);
                parameters.AddWithValue("candidate2", candidate2);
                parameters.AddWithValue("candidate3", candidate3);
                // The scalar result is turned into a string. The caller treats an empty string as
                // "no candidate reserved".
                return data.Scalar("pelreto_Allocate_Dalsalor_Next", parameters).ToString();
            }
        }

        /// <summary>
        /// Gets account.
        /// </summary>
        /// <returns>An account.</returns>
        protected Account GetDalsalorAccount()
        {
            // Looks up the site registry entry by the shipment's site name, then the account named
            // in the shipment info.
            return AccountManager.SiteRegistry.Get(_shipment.SiteName).GetAccount(_shipment.ShipmentInfo.SiteAccount);
        }

        /// <summary>
        /// Gets the service code segment of the tracking number.
        /// </summary>
        /// <param name="shipment">A shipment to process.</param>
        /// <param name="package">A package to process.</param>
        /// <param name="dalsalor">An dalsalor account properties.</param>
        /// <returns>A service code segment.</returns>
        protected virtual string GenerateUniqueSequence(WeltaZo.Core.Shipment shipment, Package package, DalsalorAccountProperties dalsalor)
        {
            // The method reads the _shipment and _package fields rather than its parameters. It is
            // virtual, so a subclass can supply a different segment.
            var packageItems = new ShipmentReferenceLookup(_shipment.ShipmentInfo, _package);
            // The HashSet removes duplicate reference service names before they go to the mapper.
            var dalsalorDataItems = new HashSet<string>(packageItems.ConvertAll(x => x.ServiceName));
            return ServiceCodeMapper.MapServiceCode(_service.Code, dalsalorDataItems);
        }

        /// <summary>
        /// Gets base tracking number for DALSALOR Surepost.
        /// </summary>
        /// <param name="accountNumber">A client account number.</param>
        /// <param name="accountProperties">An account properties.</param>
        /// <returns>A Tracking number base.</returns>
        public string BuildSurePostTrackingNumber(string accountNumber, DalsalorAccountProperties accountProperties)
        {
            // The "sp" sequence code and the shipper number pick which database counter the
            // procedure increments.
            var parameters = new SqlParameterSet();
            parameters.AddWithValue("@shipperNumber", accountProperties.ShipperNumber);
            parameters.AddWithValue("@sequenceCode", "sp");
            string sequence = "00000000";
            using (var data = new DataAccessClient(DataSources.WeltaZo))
            {
                var candidate = data.Scalar("pelreto_Increment_Dalsalor_Sequence_Shipper", parameters);
                // A null, DBNull or empty result means the sequence is exhausted, so the method
                // throws.
                if (candidate == null || candidate == DBNull.Value || candidate.ToString().Length == 0)
                {
                    throw new CarrierModuleException("Tracking number sequence has no remaining elements for DALSALOR SurePost");
                }

                // PadLeft only adds zeros and never truncates, e.g. 123 becomes "00000123" while a
                // 9-digit value stays 9 digits.
                sequence = candidate.ToString().PadLeft(8, '0');
            }
            string[] numbers1 =
            {
                "420",
                FormatDestinationZip(),
            };

            string[] numbers2 =
            {
                "92",
                GetSubELevelValue(),
                PropertyAccessor.GetValue(accountProperties, "lwsMailerID"),
                "571",
                sequence,
            };

            // Only this second group of parts goes into the check digit. The "420" prefix and ZIP
            // are prepended after the digit is calculated.
            var fourth = string.Join(String.Empty, numbers2);
            var checkDigit = CalculateCheckDigit(fourth);
            return $"{string.Join(String.Empty, numbers1)}{fourth}{checkDigit}";
        }

        private string FormatDestinationZip()
        {
            // ZIP codes shorter than five characters are right-padded with zeros, e.g. "123"
            // becomes "12300". Longer ones are cut to their first five characters, e.g.
            // "12345-6789" becomes "12345".
            if (_shipment.ShipmentInfo.ShipToAddress.PostalCode.Length < 5)
            {
                return _shipment.ShipmentInfo.ShipToAddress.PostalCode.PadRight(5, '0');
            }

            return (_shipment.ShipmentInfo.ShipToAddress.PostalCode.Substring(0, 5));
        }

        private string GetSubELevelValue()
        {
            // A package reference whose service name starts with "Content - Hazmat" takes priority
            // over every service code.
            if (new ShipmentReferenceLookup(_package).Any(x => x.ServiceName.StartsWith("Content - Hazmat")))
            {
                return "395";
            }

            switch (_service.Code)
            {
                case "92":
                    // Codes 92 and 93 get their own value only for the listed state codes.
                    // Otherwise they fall through to the default "612".
                    if (IsAlaskaOrHawaii())
                    {
                        return "001";
                    }
                    break;
                case "93":
                    if (IsAlaskaOrHawaii())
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

        private bool IsAlaskaOrHawaii()
        {
            // ToUpper makes the match case-insensitive. Ten codes, including AK and HI, return
            // true.
            switch (_shipment.ShipmentInfo.ShipToAddress.State.ToUpper())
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
        ///  Calculates the mod 10 check digit of a numeric tracking number.
        /// </summary>
        /// <param name="trackingNumber">A tracking number to process.</param>
        /// <returns>A check digit.</returns>
        protected static int CalculateCheckDigit(string trackingNumber)
        {
            int result = 0;
            for (int i = 0; i < trackingNumber.Length; i++)
            {
                // Each character must be a decimal digit, otherwise Convert.ToInt32 throws.
                int digit = Convert.ToInt32(trackingNumber[i].ToString());
                // Characters at even zero-based positions are weighted by 3, e.g. "123" gives 3 +
                // 2 + 9 = 14, so the check digit is (10 - 4) % 10 = 6.
                if (i % 2 == 0)
                {
                    digit = digit * 3;
                }
                result = result + digit;
            }

            // The outer % 10 turns a remainder of 0 into a check digit of 0 rather than 10.
            return ((10 - (result % 10)) % 10);
        }

        /// <summary>
        /// Calculates the check digit of a 1Z tracking number.
        /// </summary>
        /// <param name="input">An input string.</param>
        /// <returns>A check digit.</returns>
        protected static int CalculateLuhnCheckDigit(string input)
        {
            int total = 0;
            // Positions are counted from 1, so the second, fourth and later even characters are
            // doubled. The doubled value is added as it is, without summing its digits, e.g. "12"
            // gives 1 + 4 = 5 and check digit 5.
            for (var i = 1; i <= input.ToCharArray().Length; i++)
            {
                var currentInt = GetCharDigitValue(input[i - 1]);

                if (i % 2 == 0)
                {
                    total = total + (currentInt * 2);
                }
                else
                {
                    total = total + currentInt;
                }
            }

            //Get the check digit
            int remainder = total % 10;
            if (remainder != 0)
            {
                return 10 - remainder;
            }

            return remainder;
        }

        /// <summary>
        /// Gets integer from char.
        /// </summary>
        /// <param name="item">A char to convert.</param>
        /// <returns>An integer.</returns>
        protected static int GetCharDigitValue(char item)
        {
            if (!int.TryParse(item.ToString(), out int identity))
            {
                // A non-digit character is mapped through its UTF-16 code: 'A' (65) gives (65 -
                // 63) % 10 = 2, and 'Z' (90) gives 27 % 10 = 7.
                return (Convert.ToInt32(item) - 63) % 10;
            }

            return identity;
        }

        /// <summary>
        /// Converts a sequence based tracking number to an alphanumeric tracking number.
        /// </summary>
        /// <param name="trackingNumber">A tracking number to convert.</param>
        /// <returns>An alphanumeric tracking number.</returns>
        protected string ConvertToAlphanumericTrackingNumber(string trackingNumber)
        {
            // The fixed offsets take six characters after the first two as the header, and seven
            // digits from index 10 as the sequence. Characters 8–9 and everything from index 17
            // are dropped.
            var header = trackingNumber.Substring(2, 6);
            var sequenceNumber = Convert.ToInt32(trackingNumber.Substring(10, 7));

            // The sequence is split into five base-26 digits q4..q0. A seven-digit value is at
            // most 9,999,999, so q4 is at most 21. For example, 27 gives q1 = 1 and q0 = 1, with
            // the higher digits 0.
            var q4 = Math.Truncate(sequenceNumber / Math.Pow(26, 4));
            var q3 = Math.Truncate((sequenceNumber - (q4 * Math.Pow(26, 4))) / Math.Pow(26, 3));
            var q2 = Math.Truncate((sequenceNumber - (q4 * Math.Pow(26, 4)) - (q3 * Math.Pow(26, 3))) / Math.Pow(26, 2));
            var q1 = Math.Truncate((sequenceNumber - (q4 * Math.Pow(26, 4)) - (q3 * Math.Pow(26, 3)) - (q2 * Math.Pow(26, 2))) / Math.Pow(26, 1));
            var q0 = Math.Truncate(sequenceNumber - (q4 * Math.Pow(26, 4)) - (q3 * Math.Pow(26, 3)) - (q2 * Math.Pow(26, 2)) - (q1 * Math.Pow(26, 1)));

            // The result is the six header characters followed by five mapped characters, 11
            // characters in all.
            return $"{header}{GetSecuenceElement(q4)}{GetSecuenceElement(q3)}{GetSecuenceElement(q2)}{GetSecuenceElement(q1)}{GetSecuenceElement(q0)}";
        }

        private static string GetSecuenceElement(double number)
        {
            // Values 1 to 25 each map to their own character. Any other value, including 0, falls
            // to the default "3".
            switch (number)
            {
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
                case 1:
                    return "4";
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
                default:
                    return "3";
            }
        }

        /// <inheritdoc />
        public string GetFinalTrackingNumber()
        {
            // Conversion happens only when the shipment has no master tracking number and the
            // package number is exactly 18 characters. Otherwise the master number is returned,
            // which may be null or empty.
            if (string.IsNullOrEmpty(_shipment.ShipmentInfo.ShipResult.MasterTrackingNumber) && _package.ShipResult.TrackingNumber.Length == 18)
            {
                return ConvertToAlphanumericTrackingNumber(_package.ShipResult.TrackingNumber);
            }

            return _shipment.ShipmentInfo.ShipResult.MasterTrackingNumber;
        }
    }
}
