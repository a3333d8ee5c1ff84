using System;
using System.Linq;
using App.Shipping.Support;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Integration.DynamicImports
{
    /// <summary>
    /// Checks the customs references of a shipment: its "Customs Reference - ..." special
    /// services, whose first value holds the reference.
    /// </summary>
    internal static class CustomsReferenceValidator
    {
        private const string CustomsReferencePrefix = "Customs Reference";

        public static bool IsCustomsReferencePresent(Shipment shipment)
        {
            return !string.IsNullOrWhiteSpace(GetCustomsReference(shipment));
        }

        /// <summary>
        /// A shipment of goods (an export that is not documents only) needs a customs reference;
        /// any other shipment passes.
        /// </summary>
        public static bool IsCommercialCustomsReferencePresent(Shipment shipment)
        {
            if (shipment.ShipmentExport == null || shipment.ShipmentExport.IsDocumentsOnly)
            {
                return true;
            }
            return IsCustomsReferencePresent(shipment);
        }

        public static bool IsCustomsReferenceANumber(Shipment shipment)
        {
            var reference = GetCustomsReference(shipment);
            return !string.IsNullOrWhiteSpace(reference) && reference.Trim().All(char.IsDigit);
        }

        private static string GetCustomsReference(Shipment shipment)
        {
            var references = new ShipmentReferenceLookup(shipment).FirstOrDefault(x => x.ServiceName != null && x.ServiceName.StartsWith(CustomsReferencePrefix, StringComparison.OrdinalIgnoreCase));
            return references == null ? null : references.FirstValue;
        }
    }
}
