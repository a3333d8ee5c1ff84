/*
 * Maps each of four label formats to the document type name used for it, and any other value to an
 * empty string; the private constructor leaves only the static method for callers.
 */
namespace zq
{
    using WeltaZo.Integration.DataObjects.Shipping;

    internal sealed class LabelHelper
    {
        private LabelHelper()
        {
        }

        public static string ConvertLabelTypeToDocumentType(LabelType labelType)
        {
            switch (labelType)
            {
                case LabelType.Eltron:
                    return "Eltron Label";
                case LabelType.Zebra:
                    return "Zebra Label";
                case LabelType.Pdf:
                    return "Pdf Label";
                case LabelType.Png:
                    return "Png Label";
                default:
                    return string.Empty;
            }
        }
    }
}
