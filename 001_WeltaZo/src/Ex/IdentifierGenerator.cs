using System;
using System.Security.Cryptography;
using System.Text;

namespace Ex
{
    /// <summary>
    /// Random identifiers for tracking numbers and transaction ids.
    /// </summary>
    internal static class IdentifierGenerator
    {
        private const string Digits = "0123456789";

        private static readonly RandomNumberGenerator Random = RandomNumberGenerator.Create();

        /// <summary>
        /// A formatted random number of the given number of digits (the package part of a DALSALOR
        /// 1Z number, which its master tracking number reads as a number).
        /// </summary>
        public static string ER(int length)
        {
            return Build(Digits, length);
        }

        /// <summary>
        /// The given number of random digits.
        /// </summary>
        public static string ES(int length)
        {
            return Build(Digits, length);
        }

        /// <summary>
        /// A random number from 0 to int.MaxValue.
        /// </summary>
        public static int EW()
        {
            return (int)(NextUInt32() & int.MaxValue);
        }

        private static string Build(string characters, int length)
        {
            var result = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                result.Append(characters[(int)(NextUInt32() % (uint)characters.Length)]);
            }
            return result.ToString();
        }

        private static uint NextUInt32()
        {
            var bytes = new byte[4];
            lock (Random)
            {
                Random.GetBytes(bytes);
            }
            return BitConverter.ToUInt32(bytes, 0);
        }
    }
}
