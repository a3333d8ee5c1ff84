// Stand-in for System.Web.Helpers.Crypto (ASP.NET Web Pages), which no registry serves for
// .NET Framework 4.8 and Mono lacks: salted password hashes through the framework's PBKDF2
// (Rfc2898DeriveBytes). Compiled as source into each project that calls it.
using System.Security.Cryptography;

namespace System.Web.Helpers
{
    internal static class Crypto
    {
        private const int SaltSize = 16;
        private const int KeySize = 32;
        private const int Iterations = 10000;

        /// <summary>
        /// Returns Base64 of a fresh random salt followed by the key derived from the password, so
        /// two calls with one password give two different hashes.
        /// </summary>
        public static string HashPassword(string password)
        {
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, SaltSize, Iterations))
            {
                byte[] result = new byte[SaltSize + KeySize];
                Buffer.BlockCopy(pbkdf2.Salt, 0, result, 0, SaltSize);
                Buffer.BlockCopy(pbkdf2.GetBytes(KeySize), 0, result, SaltSize, KeySize);
                return Convert.ToBase64String(result);
            }
        }

        /// <summary>
        /// True when the password derives the key stored in hashedPassword; false for a wrong
        /// password and for an empty or malformed hash.
        /// </summary>
        public static bool VerifyHashedPassword(string hashedPassword, string password)
        {
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }
            byte[] stored;
            try
            {
                stored = Convert.FromBase64String(hashedPassword ?? string.Empty);
            }
            catch (FormatException)
            {
                return false;
            }
            if (stored.Length != SaltSize + KeySize)
            {
                return false;
            }
            byte[] salt = new byte[SaltSize];
            Buffer.BlockCopy(stored, 0, salt, 0, SaltSize);
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, Iterations))
            {
                byte[] key = pbkdf2.GetBytes(KeySize);
                int difference = 0;
                for (int i = 0; i < KeySize; i++)
                {
                    difference |= key[i] ^ stored[SaltSize + i];
                }
                return difference == 0;
            }
        }
    }
}
