/*
 * Builds a package tracking barcode for a shipment from the special services on the shipment and
 * package, the account's vendor properties and a per-account sequence counter in the database. The
 * constructor merges the shipment-level and package-level special services into one list and sets
 * the service flags once. BuildProNumber then checks for delivery confirmation and electronic DCR,
 * advances the counter, and assembles one of two outputs: a legacy number, or a routing prefix
 * followed by a barcode body and its check digit. The insurance amount comes from a parameter of
 * the matching insurance service in the same list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Bx;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;
using at;
using WeltaZo.Data;

namespace byk
{
    internal class PosBarcodeGenerator : App.Shipping.Support.ShipmentPackageBase
    {
        /// <summary>
        /// These four flags are set once by LoadSpecialServices in the constructor and are not
        /// recomputed later.
        /// </summary>
        private bool hasDeliveryConfirmation;
        private bool hasSignature;
        private bool hasInsurance;
        private bool hasReturnReceipt;
        /// <summary>
        /// Shipment-level services come first, then package-level ones. A name may appear twice,
        /// which is harmless because lookups only test existence or take the first match.
        /// </summary>
        private List<SpecialService> specialServices = new List<SpecialService>();

        public PosBarcodeGenerator(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package)
        {
            // This call must run here, because every Has* flag and the insurance lookup read the
            // list it fills.
            LoadSpecialServices();
        }

        #region ShipmentPackageBase interface
        public override string BuildProNumber()
        {
            // The method returns empty, and touches no database row, unless delivery confirmation
            // is requested and the account has electronic DCR switched on.
            if (!HasDeliveryConfirmation)
                return string.Empty;

            if (!HasElectronicDcr)
                return string.Empty;

            PosAccountProperties accountProperties = GetVendorProperties<PosAccountProperties>();

            // Advances the account's counter and returns the new value in one statement. A null
            // current value is treated as 1, so the first call yields 2. When the current value
            // equals SequenceNumberEnd, it wraps back to SequenceNumberBegin.
            string sql = "update rstSiteAccountPos set " +
                         "SequenceNumberCurrent = case when coalesce(SequenceNumberCurrent,'1') = SequenceNumberEnd then SequenceNumberBegin else cast(coalesce(SequenceNumberCurrent,1) as bigint) + 1 end " +
                         "output inserted.SequenceNumberCurrent " +
                         "from rstSiteAccounts " +
                         "inner join rstSiteAccountPos on SiteAccountId = SiteAccount_Id and AccountNumber = ?";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@UpdateAccountNumber", VendorProperties.AccountNumber);

            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, sql, parameters))
            {
                // No row returned means no account matched, and the method falls through to return
                // an empty string.
                if (reader.Read())
                {
                    string sequence = reader["SequenceNumberCurrent"].ToString();

                    if (accountProperties.TrackingNumberMode == UspsTrackingNumberMode.Legacy)
                    {
                        // The legacy layout is "91", the code from GetLegacyServiceCode, the DUNS
                        // number left-padded to 9 and the sequence left-padded to 8, giving 21
                        // digits before the check digit. Sequences longer than 8 digits are not
                        // cut.
                        string trackingNumber = string.Format("91{0}{1}{2}", GetLegacyServiceCode(), accountProperties.DUNSNumber.PadLeft(9, '0'), sequence.PadLeft(8, '0'));
                        return trackingNumber + CalculateLegacyCheckDigit(trackingNumber);
                    }

                    // Only the non-legacy layout is length-checked here. A mailer ID that is
                    // neither 6 nor 9 characters long throws.
                    ValidateSequence(accountProperties.DUNSNumber, sequence);

                    // The routing prefix is "420" followed by five ZIP digits, and it is left out
                    // of the check-digit input.
                    string[] routingParts = new string[] { "420", GetRoutingZip() };

                    // The body holds the channel ID (2), service type (3), mailer ID, Julian date
                    // (4) and padded sequence. A 9-digit ID pads the sequence to 7 and a 6-digit
                    // ID pads it to 10, so both give a 25-digit body when validation passes.
                    string[] barcodeParts = new string[]
                    {
                        GetChannelApplicationId(accountProperties.DUNSNumber),
                        GetServiceTypeCode(ShippingService),
                        accountProperties.DUNSNumber,
                        GetJulianDate(Package.ShipDateTime.Date),
                        sequence.PadLeft(GetSequenceLength(accountProperties.DUNSNumber, sequence), '0')
                    };

                    string barcode = string.Join(string.Empty, barcodeParts);
                    int checkDigit = CalculateCheckDigit(barcode);

                    return string.Format("{0}{1}{2}", string.Join(string.Empty, routingParts), barcode, checkDigit);
                }
            }

            return string.Empty;
        }
        #endregion

        #region Check digits
        public static int CalculateLegacyCheckDigit(string trackingNumber)
        {
            // When 22 or more digits are passed, only the first 21 count, so a complete number can
            // be re-checked. Shorter input is used whole.
            string digits = trackingNumber.Length >= 22 ? trackingNumber.Substring(0, 21) : trackingNumber;
            int sum = 0;

            for (int index = 0; index < digits.Length; index++)
            {
                int digit = (int)char.GetNumericValue(digits[index]);
                // Positions 1, 3, 5 and so on (counting from 1) are weighted by 3. Example: "12"
                // gives 1*3 + 2 = 5, so the check digit is (10-5)%10 = 5. A sum ending in 0 gives
                // 0 rather than 10.
                if ((index + 1) % 2 != 0)
                {
                    digit *= 3;
                }
                sum += digit;
            }

            return (10 - sum % 10) % 10;
        }

        public static int CalculateCheckDigit(string sequence)
        {
            int evenSum = 0;
            int oddSum = 0;
            // The appended "0" sets the parity, and even indexes weigh 3. Example: "12" becomes
            // "120", so evenSum = 1+0, oddSum = 2, total = 5 and the check digit is 5. A non-digit
            // character makes int.Parse throw.
            string padded = sequence + "0";

            for (int index = padded.Length - 1; index >= 0; index--)
            {
                if (index % 2 == 0)
                    evenSum += int.Parse(padded[index].ToString());
                else
                    oddSum += int.Parse(padded[index].ToString());
            }

            int total = evenSum * 3 + oddSum;
            return (10 - total % 10) % 10;
        }
        #endregion

        #region Barcode parts
        /// <summary>
        /// A 6-character mailer ID leaves room for a 10-digit sequence, and any other length gets
        /// 7. The sequence argument is not read.
        /// </summary>
        private int GetSequenceLength(string mailerId, string sequence)
        {
            if (mailerId.Length == 6)
                return 10;

            return 7;
        }

        private string GetRoutingZip()
        {
            // Example: "123" pads to "12300", and "123456789" is cut to "12345". A null postal
            // code throws on Length.
            string postalCode = Shipment.ShipmentInfo.ShipToAddress.PostalCode;

            if (postalCode.Length < 5)
                return postalCode.PadRight(5, '0');

            return postalCode.Substring(0, 5);
        }

        /// <summary>
        /// An empty or null sequence returns before the ID is checked. A 6-character ID allows up
        /// to 10 digits and a 9-character ID up to 7. Any other ID length throws.
        /// </summary>
        private void ValidateSequence(string mailerId, string sequence)
        {
            if (string.IsNullOrEmpty(sequence))
                return;

            if (mailerId.Length == 6)
            {
                if (sequence.Length > 10)
                    throw new CarrierModuleException(string.Format("Invalid Tracking Sequence Length. Received {0} digits. Expected 10 digits.", sequence.Length));
                return;
            }

            if (mailerId.Length == 9)
            {
                if (sequence.Length > 7)
                    throw new CarrierModuleException(string.Format("Invalid Tracking Sequence Length. Received {0} digits. Expected 7 digits.", sequence.Length));
                return;
            }

            throw new CarrierModuleException(string.Format("Invalid Mailer ID Length. Received {0} digits. Expected 6 or 9 digits.", mailerId.Length));
        }

        private string GetChannelApplicationId(string mailerId)
        {
            // Surrounding spaces are ignored for this test, and a null or empty ID gets "92".
            if (!string.IsNullOrEmpty(mailerId) && mailerId.Trim().Length == 6)
                return "93";

            return "92";
        }

        private string GetServiceTypeCode(at.ShippingService service)
        {
            // The code is upper-cased first. Any code not listed throws, which stops the whole
            // barcode.
            switch (service.ServiceCode.ToUpper())
            {
                case "FC":
                    return "001";
                case "PM":
                    return "055";
                case "BP":
                    return "346";
                case "BB":
                    return "419";
                case "BS":
                    return "490";
                case "BL":
                    return "551";
                case "PS":
                    return "612";
                case "CM":
                    return "760";
                default:
                    throw new CarrierModuleException("USPS Service Code for IMpb not found");
            }
        }

        private string GetJulianDate(DateTime shipDate)
        {
            // The result is the last digit of the year plus the three-digit day of year. Example:
            // day 32 of a year ending in 4 gives "4032".
            return string.Format("{0}{1:d3}", shipDate.Year % 10, shipDate.DayOfYear);
        }
        #endregion

        #region Properties
        public bool HasDeliveryConfirmation
        {
            get { return hasDeliveryConfirmation; }
        }

        public bool HasSignature
        {
            get { return hasSignature; }
        }

        public bool HasInsurance
        {
            get { return hasInsurance; }
        }

        public bool HasReturnReceiptForMerchandise
        {
            get { return hasReturnReceipt; }
        }

        public bool HasElectronicDcr
        {
            // This is read from the vendor properties on each access, and a null ElectronicDCR
            // counts as false.
            get { return GetVendorProperties<PosAccountProperties>().ElectronicDCR.GetValueOrDefault(); }
        }

        public decimal InsuranceAmount
        {
            get
            {
                decimal amount;
                // Missing insurance, a missing Amount parameter or text that does not parse all
                // give zero.
                if (!decimal.TryParse(GetInsuranceAmountText(), out amount))
                    return decimal.Zero;

                return amount;
            }
        }
        #endregion

        private string GetInsuranceAmountText()
        {
            if (HasInsurance)
            {
                // Plain insurance is tried before the restricted-delivery variant. This lookup
                // matches names with exact case, unlike the flags.
                SpecialService insurance = FindSpecialService("Insurance") ?? FindSpecialService("Insurance Restricted Delivery");
                if (insurance != null)
                    return GetParameterValue(insurance, "Amount");
            }

            return string.Empty;
        }

        private string GetLegacyServiceCode()
        {
            // Any service code other than exactly "FC" or "PM" takes the second code of each pair.
            bool firstClassOrPriority = ShippingService.ServiceCode == "FC" || ShippingService.ServiceCode == "PM";

            // Each branch needs an exact combination of the four flags, and any other combination
            // returns empty. Example: delivery confirmation plus insurance of 75 on PM gives "07",
            // while 49.99 gives "05".
            if (HasDeliveryConfirmation && !HasSignature && !HasInsurance && !HasReturnReceiptForMerchandise)
            {
                return firstClassOrPriority ? "01" : "02";
            }

            if (HasSignature && !HasDeliveryConfirmation && !HasInsurance && !HasReturnReceiptForMerchandise)
            {
                return firstClassOrPriority ? "21" : "22";
            }

            if (HasDeliveryConfirmation && HasInsurance && !HasSignature && !HasReturnReceiptForMerchandise)
            {
                // The test is strictly below 50, so exactly 50 takes the higher code.
                if (InsuranceAmount < new decimal(50))
                    return firstClassOrPriority ? "05" : "06";

                return firstClassOrPriority ? "07" : "08";
            }

            if (HasSignature && HasInsurance && !HasDeliveryConfirmation && !HasReturnReceiptForMerchandise)
            {
                return firstClassOrPriority ? "25" : "26";
            }

            if (HasDeliveryConfirmation && HasReturnReceiptForMerchandise && !HasSignature && !HasInsurance)
            {
                return "82";
            }

            if (HasDeliveryConfirmation && HasReturnReceiptForMerchandise && HasInsurance && !HasSignature)
            {
                if (InsuranceAmount < new decimal(50))
                    return "83";

                return "85";
            }

            return string.Empty;
        }

        private void LoadSpecialServices()
        {
            // A null collection at either level is skipped.
            if (Shipment.ShipmentInfo.SpecialServices != null)
                specialServices.AddRange(Shipment.ShipmentInfo.SpecialServices);

            if (Package.SpecialServices != null)
                specialServices.AddRange(Package.SpecialServices);

            // Names are compared case-insensitively. The signature and insurance flags also accept
            // their restricted-delivery variants.
            hasDeliveryConfirmation = HasSpecialService("Delivery Confirmation");
            hasSignature = HasAnySpecialService("Signature Confirmation", "Signature Confirmation Restricted Delivery");
            hasInsurance = HasAnySpecialService("Insurance", "Insurance Restricted Delivery");
            hasReturnReceipt = HasSpecialService("Return Receipt for Merchandise");
        }

        #region Predicates
        private bool HasSpecialService(string name)
        {
            return specialServices.Exists(delegate (SpecialService item)
            {
                return string.Compare(item.SpecialServiceName, name, true) == 0;
            });
        }

        private bool HasAnySpecialService(params string[] names)
        {
            // A null names array returns false.
            if (names != null)
            {
                foreach (string name in names)
                {
                    if (HasSpecialService(name))
                        return true;
                }
            }

            return false;
        }
        #endregion Predicates

        public SpecialService FindSpecialService(string specialServiceName)
        {
            return specialServices.Find(delegate (SpecialService item)
            {
                // The two-argument Compare is case-sensitive, so only an exact-case name matches.
                // Null is returned when none does.
                return string.Compare(item.SpecialServiceName, specialServiceName) == 0;
            });
        }

        public string GetParameterValue(SpecialService specialService, string parameterName)
        {
            // Only the first option's parameters are searched, and a service with no options
            // throws here. Names match case-insensitively, and a missing parameter yields an empty
            // string.
            foreach (SpecialServiceParameter parameter in specialService.SpecialServiceOptions[0].SpecialServiceParameters)
            {
                if (string.Compare(parameter.Name, parameterName, true) == 0)
                    return parameter.Value;
            }

            return string.Empty;
        }
    }
}
