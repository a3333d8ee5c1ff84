/*
 * Runs the phone number through ShipmentHelpers.fe and keeps at most the first ten characters of
 * its result. Null, empty or shorter results come back as they are.
 */
using App.Shipping.Support;

namespace StpLabelMapping
{
    internal sealed class PhoneNumberFormatter
    {
        static PhoneNumberFormatter()
        { }

        private PhoneNumberFormatter()
        { }

        public static string FormatPhoneNumber(string phoneNumber)
        {
            string result = ShipmentHelpers.fe(phoneNumber);
            if (!string.IsNullOrEmpty(result) && result.Length > 10)
                return result.Substring(0, 10);
            return result;
        }

    }
}
