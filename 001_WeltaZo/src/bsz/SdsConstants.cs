/*
 * Defines an attribute that carries a year string, and a static holder of two constant label
 * strings: one fixed, and one built from the Dalsalor shipping software version with a ZPL suffix.
 */
using WeltaZo.Carriers.Umi;

namespace bsz
{
    internal class SdsVersionAttribute : System.Attribute
    {
        private string _year;

        public SdsVersionAttribute(string year)
        {
            Year = year;
        }

        public string Year
        {
            get { return _year; }
            set { _year = value; }
        }
    }

    internal class SdsConstants
    {
        static SdsConstants()
        {}

        private SdsConstants()
        {}

        public static string Source
        {
            get { return @"PELRETO 5.10.0 ZEBRA 203dpi"; }
        }

        public static string Comments
        {
            // The version value is read again on every access, so this string always reflects the
            // current value.
            get { return WeltaZo.Carriers.Dalsalor.Dalsalor5.DalsalorVersionInfo.ShippingSoftwareVersion + " ZPL 203DPI"; }
        }
    }
}
