using System;
using System.Collections.Generic;

namespace Edi
{
    /// <summary>
    /// The USPS codes of the POS close file (Edi36Accessor), keyed by the POS service codes: the rate
    /// indicator of the flat rate products (every other service is single-piece), the processing
    /// category by the size of the piece, the destination rate flag and the special service codes.
    /// </summary>
    internal class EdiCodeTables
    {
        private static readonly string[][] RateIndicatorCodes =
        {
            new[] { "SP", "POS1", "POS2", "POS2N", "POS2R", "POSEMC", "POSEMCP", "POSBPM", "POSLM", "POSMM", "POSPS", "POSPSLW" },
            new[] { "FE", "POS2L", "POS2LR", "POS2LCP" },
            new[] { "FA", "POS2LFC", "POS2LFR", "POS2LFCP" },
            new[] { "FP", "POS2PFC", "POS2PFR", "POS2PFCP", "POSEMPFC", "POSEMPFR", "POSEMPFCP" },
            new[] { "FS", "POS2BSC", "POS2BSCP" },
            new[] { "FB", "POS2B", "POS2BR", "POS2BCP" },
            new[] { "PL", "POS2BL", "POS2BLR", "POS2BLA", "POS2BLAR", "POS2BLACP", "POS2BLDCP" },
            new[] { "E4", "POSEMAF", "POSEMAFR", "POSEMFRCP" },
            new[] { "E6", "POSEMALF", "POSEMALFR", "POSEMALFCP" },
        };

        /// <summary>The rate indicator of a service code ("FE" for a flat rate envelope).</summary>
        public Dictionary<string, string> RateIndicators
        {
            get
            {
                var table = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string[] row in RateIndicatorCodes)
                {
                    for (int i = 1; i < row.Length; i++)
                    {
                        table[row[i]] = row[0];
                    }
                }
                return table;
            }
        }

        /// <summary>
        /// Processing categories that do not follow from the size of the piece: none, every POS
        /// service ships parcels (the accessor's default is "3", machinable parcels).
        /// </summary>
        public Dictionary<string, string> ProcessingCategories
        {
            get { return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// Destination rate flags: none, the pieces are entered at the account's entry facility, so
        /// every service takes the accessor's default "N" (no destination entry).
        /// </summary>
        public Dictionary<string, string> ServiceFlags
        {
            get { return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// Special service codes by special service name: none, the close file carries the extra
        /// services of the PackageExtraServices rows (their USPS codes and fees) instead.
        /// </summary>
        public Dictionary<string, string> SpecialServiceCodes
        {
            get { return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// The processing category a piece's size gives: "5" (non-machinable) over 35 lb or longer
        /// than 27 in or wider or higher than 17 in, else "3" (machinable parcel).
        /// </summary>
        public string GetPackageSizeCode(string serviceCode, string serviceTypeCode, decimal weight, int length, int width, int height)
        {
            if (weight > 35m || length > 27 || width > 17 || height > 17)
            {
                return "5";
            }
            return "3";
        }
    }
}
