/*
 * Gives message builders one set of version constants, chosen from two private sets according to
 * configuration. Each public property reads UseCertificationVersion when it is accessed, so the
 * certification info is looked up again on every read.
 */
namespace WeltaZo.Carriers.Dalsalor.Dalsalor5
{
    using WeltaZo.Integration.Resources;
    using System.Linq;

    /// <summary>
    /// Chooses between two fixed version sets; the DALSALOR certification entry decides which one is
    /// reported.
    /// </summary>
    internal static class DalsalorVersionInfo
    {
        /// <summary>
        /// Gives 5150 when certification is on and 5140 otherwise.
        /// </summary>
        public static int VersionNumber
        {
            get
            {
                if (UseCertificationVersion)
                {
                    return Version515.Number;
                }
                return Version514.Number;
            }
        }

        public static string ShippingSoftwareVersion
        {
            get
            {
                if (UseCertificationVersion)
                {
                    return Version515.Software;
                }
                return Version514.Software;
            }
        }

        public static string SystemModel
        {
            get
            {
                if (UseCertificationVersion)
                {
                    return Version515.Model;
                }
                return Version514.Model;
            }
        }

        public static string SystemVendor
        {
            get
            {
                if (UseCertificationVersion)
                {
                    return Version515.Vendor;
                }
                return Version514.Vendor;
            }
        }

        public static string Year
        {
            get
            {
                if (UseCertificationVersion)
                {
                    return Version515.Year;
                }
                return Version514.Year;
            }
        }

        public static bool UseCertificationVersion
        {
            get
            {
                // Takes the first entry whose abbreviation matches DALSALOR, ignoring case under
                // the current culture; any later matching entries are ignored.
                var certification = WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("DALSALOR", System.StringComparison.CurrentCultureIgnoreCase));

                // A missing DALSALOR entry or a disabled one falls back to Version514.
                if (certification != null && certification.Enabled)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Both sets share the model and vendor and differ only in number, software string and
        /// year.
        /// </summary>
        private static class Version514
        {
            public static readonly int Number = 5140;
            public static readonly string Software = "950.A.000";
            public static readonly string Model = "WELTAZO";
            public static readonly string Vendor = "WELTAZO LLC";
            public static readonly string Year = "2020";
        }

        private static class Version515
        {
            public static readonly int Number = 5150;
            public static readonly string Software = "950.A.001";
            public static readonly string Model = "WELTAZO";
            public static readonly string Vendor = "WELTAZO LLC";
            public static readonly string Year = "2021";
        }
    }
}
