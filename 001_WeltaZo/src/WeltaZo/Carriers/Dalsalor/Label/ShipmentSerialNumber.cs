/*
 * Turns a shipment identifier into a nine-character string. The first eight characters are
 * zero-padded digits from a hash of the site name, order number and shipment number. The last is a
 * weighted modulo-11 check digit. The hash runs over the UTF-16 bytes of the joined text.
 */
using System;
using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Carriers.Dalsalor.Label
{
    /// <summary>
    /// Builds an eight digit serial number with a check digit from a shipment identifier.
    /// </summary>
    internal sealed class ShipmentSerialNumber
    {
        private const int MaxSerialNumber = 99999999;

        private ShipmentSerialNumber()
        {
        }

        public static string Generate(ShipmentIdentifier identifier)
        {
            // The parts are joined without a separator, so identifiers whose parts concatenate to
            // the same text share a serial number.
            return Generate(identifier.SiteName + identifier.OrderNumber + identifier.ShipmentNumber);
        }

        private static string Generate(string s)
        {
            string serialNumber = ComputeHash(s).ToString().PadLeft(8, '0');
            return string.Concat(serialNumber, CalculateCheckDigit(serialNumber));
        }

        private static int ComputeHash(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return 0;
            }
            // Taking the remainder by 99999999 keeps the value in 0..99999998, which always fits
            // in eight digits and in an int. Empty input gives 0 and therefore 000000005.
            return (int)(OneAtATimeHash.Compute(Encoding.Unicode.GetBytes(s)) % (uint)MaxSerialNumber);
        }

        private static int CalculateCheckDigit(string number)
        {
            if (string.IsNullOrEmpty(number))
            {
                throw new Exception("Serial Number is not found. Check Digit Failed");
            }
            if (number.Length != 8)
            {
                throw new Exception("Serial Number length is not valid. Check Digit Failed");
            }

            int[] weights = new int[] { 8, 6, 4, 2, 3, 5, 9, 7 };
            int sum = 0;
            for (int index = 0; index < weights.Length; index++)
            {
                try
                {
                    sum += weights[index] * int.Parse(number[index].ToString());
                }
                catch (FormatException ex)
                {
                    throw new Exception("Serial Number digit is not valid. Check Digit Failed", ex);
                }
            }

            // Example: 12345678 weighs to 204; 204 mod 11 is 6, so the check digit is 5 and the
            // result is 123456785. Remainders 0 and 1 map to 5 and 0 so the check stays a single
            // digit.
            int remainder = sum % 11;
            if (remainder == 0)
            {
                return 5;
            }
            if (remainder == 1)
            {
                return 0;
            }
            return 11 - remainder;
        }
    }
}
