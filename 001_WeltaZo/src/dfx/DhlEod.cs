/*
 * Static helpers that store or remove one shipping document per shipment. The document is keyed by
 * site name, order number, shipment number and a fixed 0. UploadLabel saves the label bytes with
 * their label type under that key. UploadPackageRecord removes the document under the same key.
 * Each call opens its own resource and disposes it when the using block ends.
 */
using WeltaZo.Core;

namespace dfx
{
    internal sealed class DhlEod
    {
        #region Constructors
        static DhlEod()
        {
        }

        /// <summary>
        /// The private constructor stops instances from being created, so the class is used only
        /// through its static methods.
        /// </summary>
        private DhlEod()
        {
        }
        #endregion

        public static void UploadLabel(Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType, byte[] labels)
        {
            using (zq.ShippingDocumentTBL resource = new zq.ShippingDocumentTBL())
            {
                // The fourth key value is 0 here and in RemoveDocument, so both methods address
                // the same stored entry for a shipment.
                resource.SaveDocument(
                    shipment.SiteName,
                    shipment.OrderNumber,
                    shipment.ShipmentNumber,
                    0,
                    labels,
                    labelType
                );
            }
        }

        public static void UploadPackageRecord(Shipment shipment)
        {
            using (zq.ShippingDocumentTBL resource = new zq.ShippingDocumentTBL())
            {
                resource.RemoveDocument(
                    shipment.SiteName,
                    shipment.OrderNumber,
                    shipment.ShipmentNumber,
                    0
                );
            }
        }
    }
}
