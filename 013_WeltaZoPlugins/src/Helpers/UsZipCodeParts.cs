using System;
using System.Linq;

namespace WeltaZo.Plugins.Helpers
{
    /// <summary>
    /// Defines a set of simple methods to make getting the zip 
    /// and plus four information out of a generic zip code
    /// </summary>
    public class UsZipCodeParts
    {
        /// <summary>
        /// Keep the digits of the given zip code
        /// </summary>
        public UsZipCodeParts(string zipcode)
        {
            input = StringWithDigitsOnly(zipcode);
        }

        /// <summary>
        /// Returns the 5 digit zipcode string, or null when the input is not valid
        /// </summary>
        public string ZipCode
        {
            get
            {
                if (!IsValid()) return null;

                if (input.Length > 5)
                {
                    return input.Substring(0, 5);
                }

                return input;
            }
        }

        /// <summary>
        /// Returns the 5 digit zipcode as a number, or 0 when there is none
        /// </summary>
        public int ZipAsNumber
        {
            get
            {
                if (string.IsNullOrEmpty(ZipCode)) return 0;

                return Convert.ToInt32(ZipCode);
            }
        }

        /// <summary>
        /// Returns an unvalidated true or false as to whether
        /// the zip code we have is a 5 or 9 digit length zip;
        /// this method ignores all non-digits, so it will
        /// look past dashes, for example
        /// </summary>
        public bool IsValid()
        {
            if (!string.IsNullOrEmpty(input))
            {
                if (input.Length == 5) return true;
                if (input.Length == 9) return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the plus four part of a 9 digit zip code, string.empty for a
        /// 5 digit zip code, or null when the input is not valid
        /// </summary>
        public string PlusFour
        {
            get
            {
                if (!IsValid()) return null;
                if (input.Length == 9)
                {
                    return input.Substring(5, 4);
                }

                return string.Empty;
            }

        }

        /// <summary>
        ///  Returns the Zip code back, but in the 12345-6789 form,
        ///  or just the 12345 form if it's known to have only one length of code on it
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(ZipCode))
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(PlusFour))
            {
                if (string.IsNullOrEmpty(ZipCode)) return string.Empty;
                else return ZipCode;
            }

            return string.Format("{0}-{1}", ZipCode, PlusFour);
        }

        /// <summary>
        ///  Given an unknown input, it strips out everything but the ASCII digits
        ///  and returns only a string of digits.  This is not validation
        /// </summary>
        private static string StringWithDigitsOnly(string input)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;

            // filter for numbers only:
            string unicodeDigits = new string(
                input.Where(x => char.IsDigit(x) && (x < 128)).ToArray()
            );

            return unicodeDigits;
        }

        /// <summary>
        /// The input that we are using
        /// </summary>
        protected readonly string input;
    }
}
