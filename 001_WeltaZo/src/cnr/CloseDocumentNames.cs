/*
 * Holds the document-name strings for closing documents; the values match the names the close
 * document provider stores and labels them with.
 */
namespace cnr
{
    internal class CloseDocumentNames
    {
        public const string GroundManifest = "Ground Manifest";

        public const string Op950 = "OP950";

        public const string HazardousMaterialsCertification = "Hazardous Materials Certification";

        public const string CodReport = "Cod Report";

        public const string DetailedDeliveryManifest = "Detailed Delivery Manifest";
    }
}
