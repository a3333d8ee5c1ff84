/*
 * Checks whether a feature entry is genuine and whether a product is licensed for it. It hashes
 * the feature code, the normalized title, the app type and the flags with SHA-256, and compares
 * the result with the stored FeatureHash. IsAvailable runs that check first and only then tests
 * the product's bits against FeatureFlags.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using WeltaZo.Plugins.Helpers;

namespace WeltaZo.Web.Components
{
    public class Feature
    {
        public String Title { get; set; }
        
        public String Description { get; set; }

        public String Link { get; set; }

        public DateTime Updated { get; set; }

        public Int32 X { get; set; }

        public Int32 Y { get; set; }

        public Boolean Administrator { get; set; }
        
        public Boolean PowerUser { get; set; }

        public Boolean StandardUser { get; set; }

        public Boolean CSR { get; set; }

        public String FeatureCode { get; set; }
        
        public String AppType { get; set; }
        
        public Int32 FeatureFlags { get; set; }
        
        public String FeatureHash { get; set; }

        // Verifies that the feature hash matches the SHA-256 hash of the feature code, title, app type and flags.
        public Boolean IsValid()
        {
            String stringToEncode;
            StringBuilder sb;

            // The title is normalized by StringsAndNumbers.StringOfWords before hashing, so
            // FeatureHash must be built from that normalized text, not from the raw Title.
            String featureTitle = StringsAndNumbers.StringOfWords(Title);

            // The parts are joined with no separators: code "A1", title "Ship", app type "W" and
            // flags 3 give "A1ShipW3".
            stringToEncode = String.Format("{0}{1}{2}{3}", FeatureCode, featureTitle, AppType, FeatureFlags);

            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] data = sha256.ComputeHash(Encoding.UTF8.GetBytes(stringToEncode));

                sb = new StringBuilder(data.Length * 2);

                foreach (byte a in data)
                {
                    // "X2" writes upper-case hex, giving 64 characters for the 32-byte digest; the
                    // == comparison below is case-sensitive, so a lower-case stored hash never
                    // matches.
                    sb.Append(a.ToString("X2"));
                }
            }

            return FeatureHash == sb.ToString();
        }

        // Function to provide permissions check for feature flags
        public Boolean IsAvailable(Int32 productCodeNumber)
        {
            if(!IsValid()) { return false; }
            
            // This is a bitwise overlap test: product 6 (binary 110) with flags 4 gives 4, so the
            // feature is available; with flags 1 it gives 0, so it is not.
            return (productCodeNumber & FeatureFlags) > 0;
        }
    }
}
