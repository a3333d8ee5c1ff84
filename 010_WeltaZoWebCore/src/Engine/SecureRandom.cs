using System;
using System.Security.Cryptography;
using System.Text;

namespace WeltaZo.Web.Core.Engine
{
    /// <summary>
    /// Strong pseudo random number generator.
    /// </summary>
    public sealed class SecureRandom
    {
        /// <summary>
        /// One shared provider serves every call; the class has no instances.
        /// </summary>
        static SecureRandom()
        {
            provider = new RNGCryptoServiceProvider();
        }

        private SecureRandom()
        {
        }

        /// <summary>
        /// Returns a string containing random numbers
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string NextDigitSeries(int length)
        {
            var series = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                series.Append(GetNextDigit(0, 9));
            }
            return series.ToString();
        }

        /// <summary>
        /// Used to fold eight random bytes into a fraction in [0, 1) one byte at a time.
        /// </summary>
        private const double ReciprocalOf256AsDouble = (1.0 / 256.0);
        public static string GetNextAlphaDigitSeries(int length)
        {
            // The alphabet has 34 characters, so GetNextDigit is asked for an index from 0 to 33.
            const string charAlphaNumeric = "0123456789ABCDEFGHJKLMNPQRSTUVWXYZ";
            var series = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                int charRange = GetNextDigit(0, charAlphaNumeric.Length - 1);
                string randChar = charAlphaNumeric.Substring(charRange, 1);
                series.Append(randChar);
            }
            return series.ToString();
        }

        /// <summary>
        /// Returns an integer from min to max inclusive regardless of argument order. For example
        /// x=0, y=9 gives floor(0 + 10 * r), which is 0 to 9 for r below 1.
        /// </summary>
        private static int GetNextDigit(int x, int y)
        {
            byte[] bytes = new byte[INT64_SIZE];
            // GetNonZeroBytes never returns 0 bytes, so each byte is 1 to 255 and the fraction
            // cannot be exactly zero.
            provider.GetNonZeroBytes(bytes);
            double cryptoResult =
                   ReciprocalOf256AsDouble *
                       (bytes[0] + ReciprocalOf256AsDouble *
                           (bytes[1] + ReciprocalOf256AsDouble *
                               (bytes[2] + ReciprocalOf256AsDouble *
                                   (bytes[3] + ReciprocalOf256AsDouble *
                                       (bytes[4] + ReciprocalOf256AsDouble *
                                           (bytes[5] + ReciprocalOf256AsDouble *
                                               (bytes[6] + ReciprocalOf256AsDouble *
                                                   bytes[7])))))));

            int min = Math.Min(x, y);
            int max = Math.Max(x, y);

            return
                (int)
                    Math.Floor(
                        min + (max - min + 1) * cryptoResult);
        }

        /// <summary>
        /// Returns the next pseudo random, uniformly distributed 16 bit integer
        /// value as a Int16 that is inbetween 1 and 32767 using a cryptographically random
        /// number generator.
        /// </summary>
        /// <returns>A pseudo random, uniformly distributed 16 bit value as a Int16.</returns>
        public static Int16 NextInt16()
        {
            return NextInt16(Int16.MaxValue);
        }

        /// <summary>
        /// Returns the next pseudo random, uniformly distributed 16 bit integer
        /// value as a Int16 that is inbetween 1 and 32767 using a cryptographically random
        /// number generator and constrained to the max value;
        /// </summary>
        /// <returns>A pseudo random, uniformly distributed 16 bit value as a Int16.</returns>
        public static Int16 NextInt16(Int16 max)
        {
            // Rejection loop: values at or above max are redrawn, so max itself is never returned
            // and max of 1 or less would never terminate.
            Int16 val = max;
            while (val >= max)
            { //constrain the return values
                val = GetNextInt16();
            }
            return val;
        }

        /// <summary>
        /// Gets an pseudo random, uniformly distributed 16 bit digest positive Int16.
        /// </summary>
        /// <returns>A pseudo random, uniformly distributed 16 bit digest positive Int16.</returns>
        private static Int16 GetNextInt16()
        {
            // INT16_SIZE is 4 but only the first two bytes are read by ToInt16.
            byte[] bytes = new byte[INT16_SIZE];
            Int16 val = Convert.ToInt16(-1);
            // Zero and negative values are redrawn, so results are always 1 or greater.
            while (val <= 0)
            { //return data from 0 to 32,767
                provider.GetNonZeroBytes(bytes);
                val = BitConverter.ToInt16(bytes, 0);
            }
            return val;
        }

        /// <summary>
        /// Returns the next pseudo random, uniformly distributed 32 bit integer
        /// value as a Int32 that is inbetween 1 and 2.1 billion using a cryptographically random
        /// number generator.
        /// </summary>
        /// <returns>A pseudo random, uniformly distributed 32 bit value as a Int32.</returns>
        public static Int32 NextInt32()
        {
            return NextInt32(Int32.MaxValue);
        }

        /// <summary>
        /// Returns the next pseudo random, uniformly distributed 32 bit integer
        /// value as a Int32 that is inbetween 1 and 2.1 billion using a cryptographically random
        /// number generator, constrained to a max value.
        /// </summary>
        /// <returns>A pseudo random, uniformly distributed 32 bit value as a Int32.</returns>
        public static Int32 NextInt32(Int32 max)
        {
            Int32 val = max;
            while (val >= max)
            { //constrain the return values
                val = GetNextInt32();
            }
            return val;
        }

        /// <summary>
        /// Gets an pseudo random, uniformly distributed 32 bit digest positive Int32.
        /// </summary>
        /// <returns>A pseudo random, uniformly distributed 32 bit digest positive Int32.</returns>
        private static Int32 GetNextInt32()
        {
            byte[] bytes = new byte[INT_SIZE];
            Int32 val = -1;
            // Non-positive values are redrawn, keeping the result between 1 and Int32.MaxValue.
            while (val <= 0)
            { //return data from 0 to 2,147,483,647
                provider.GetNonZeroBytes(bytes);
                val = BitConverter.ToInt32(bytes, 0);
            }
            return val;
        }

        /// <summary>
        /// Returns the next pseudo random, uniformly distributed 64 bit integer
        /// value as a long that is inbetween 1 and 9.2x10^18 using a cryptographically random
        /// number generator.
        /// </summary>
        /// <returns>A pseudo random, uniformly distributed 64 bit value as a long.</returns>
        public static Int64 NextLong()
        {
            return NextLong(Int64.MaxValue);
        }

        /// <summary>
        /// Returns the next pseudo random, uniformly distributed 64 bit integer
        /// value as a long that is inbetween 1 and 9.2x10^18 using a cryptographically random
        /// number generator, constrained to a maximum value.
        /// </summary>
        /// <returns>A pseudo random, uniformly distributed 64 bit value as a long.</returns>
        public static Int64 NextLong(Int64 max)
        {
            Int64 val = max;
            while (val >= max)
            { //constrain 
                val = GetNextLong();
            }
            return val;
        }

        /// <summary>
        /// Gets an pseudo random, uniformly distributed 64 bit digest positive long.
        /// </summary>
        /// <returns>A pseudo random, uniformly distributed 64 bit digest positive long.</returns>
        private static Int64 GetNextLong()
        {
            byte[] bytes = new byte[INT64_SIZE];
            Int64 val = -1;
            // Non-positive values are redrawn, keeping the result between 1 and Int64.MaxValue.
            while (val <= 0)
            { //return data from 0 to 9,223,372,036,854,775,807 
                provider.GetNonZeroBytes(bytes);
                val = BitConverter.ToInt64(bytes, 0);
            }
            return val;
        }

        private static readonly int INT16_SIZE = 4;
        private static readonly int INT_SIZE = 4;
        private static readonly int INT64_SIZE = 8;
        private static RNGCryptoServiceProvider provider = null;
    }
}
