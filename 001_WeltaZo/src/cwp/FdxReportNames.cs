/*
 * Holds five report names as string constants, which are compiled into each piece of code that
 * uses them.
 */
namespace cwp
{
    internal class FdxReportNames
    {
        public const string GroundManifest = "Ground Manifest";
        public const string OP950 = "OP950";
        public const string HazardousMaterialsCertification = "Hazardous Materials Certification";
        public const string CodReport = "Cod Report";
        public const string DetailedDeliveryManifest = "Detailed Delivery Manifest";
    }
}
