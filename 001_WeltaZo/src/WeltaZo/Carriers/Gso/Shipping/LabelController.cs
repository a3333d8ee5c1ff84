/*
 * Stores, reads and deletes shipping labels per package. Each call opens its own
 * OutboundGSOInvoice helper and disposes it afterward. Packages are identified by site name, order
 * number, shipment number and package number. Inserts pass a date six days after the ship date,
 * and the multi-part overload joins its byte arrays into one label before storing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WeltaZo.Carriers.Abstract;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.TmsIntegration;

namespace WeltaZo.Carriers.Gso.Shipping
{
    /// <summary>
    /// Controls retrieval and updates of Shipment labels
    /// </summary>
    class LabelController
    {
        /// <summary>
        /// Stores one label for the shipping controller's package. Any failure is logged and then
        /// rethrown with a bare throw, so the caller still sees the original exception and stack
        /// trace.
        /// </summary>
        public void InsertLabel(ShippingController shippingController, byte[] label, LabelType labelType)
        {
            try
            {
                using (TmsWrappers.OutboundGSOInvoice dataHelper = new TmsWrappers.OutboundGSOInvoice())
                {
                    // Date drops the time of day before the six days are added. For a ship time of
                    // the 10th at 15:30, the date passed is the 16th at midnight.
                    DateTime shipDate = shippingController.ShipmentInfo.ShipDateTime.Date.AddDays(6); // buffer for transit/delayed services ShipDate+1+5
                    dataHelper.InsertLabel(shippingController.PackageIdentifier.SiteName, shippingController.PackageIdentifier.OrderNumber, shippingController.PackageIdentifier.ShipmentNumber, shippingController.PackageIdentifier.PackageNumber, label, labelType, shipDate);
                }
            }
            catch (Exception x)
            {
                Integration.Resources.Logging.SimpleLogging conLog = new Integration.Resources.Logging.SimpleLogging();
                conLog.Log(x);
                throw;
            }
        }

        /// <summary>
        /// Multi-part overload that joins the parts in enumeration order into one byte array, so
        /// parts [1,2] and [3] are stored as [1,2,3]. A null sequence fails in ToArray and goes
        /// through the same log-and-rethrow path.
        /// </summary>
        public void InsertLabel(ShippingController shippingController, IEnumerable<byte[]> label, LabelType labelType)
        {
            try
            {
                // Concat yields lazily, and the outer ToArray forces the full copy before the
                // helper is opened.
                byte[] rv = Concat(label.ToArray()).ToArray();

                using (TmsWrappers.OutboundGSOInvoice dataHelper = new TmsWrappers.OutboundGSOInvoice())
                {
                    DateTime shipDate = shippingController.ShipmentInfo.ShipDateTime.Date.AddDays(6); // buffer for transit/delayed services ShipDate+1+5
                    dataHelper.InsertLabel(shippingController.PackageIdentifier.SiteName, shippingController.PackageIdentifier.OrderNumber, shippingController.PackageIdentifier.ShipmentNumber, shippingController.PackageIdentifier.PackageNumber, rv, labelType, shipDate);
                }
            }
            catch (Exception x)
            {
                Integration.Resources.Logging.SimpleLogging conLog = new Integration.Resources.Logging.SimpleLogging();
                conLog.Log(x);
                throw;
            }
        }

        /// <summary>
        /// Reads a stored label by the shipment's site name, order number and shipment number plus
        /// the package number.
        /// </summary>
        public byte[] GetLabel(Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, LabelType labelType)
        {
            using (TmsWrappers.OutboundGSOInvoice dataHelper = new TmsWrappers.OutboundGSOInvoice())
            {
                return dataHelper.GetLabel(shipment.ShipmentInfo.ShipmentIdentifier.SiteName, shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);
            }
        }

        public void DeleteLabel(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            using (TmsWrappers.OutboundGSOInvoice dataHelper = new TmsWrappers.OutboundGSOInvoice())
            {
                dataHelper.DeleteLabel(siteName, orderNumber, shipmentNumber, packageNumber);
            }
        }

        /// <summary>
        /// Returns the date held for the package, and the return type allows null.
        /// </summary>
        public DateTime? LookupShipDate(PackageIdentifier packageIndentifier)
        {
            using (TmsWrappers.OutboundGSOInvoice dataHelper = new TmsWrappers.OutboundGSOInvoice())
            {
                return dataHelper.GetShipDate(packageIndentifier.SiteName, packageIndentifier.OrderNumber, packageIndentifier.ShipmentNumber, packageIndentifier.PackageNumber);
            }
        }

        /// <summary>
        /// An iterator that yields every byte of each array in turn, leaving the caller to build
        /// the combined array.
        /// </summary>
        IEnumerable<byte> Concat(params byte[][] arrays)
        {
            foreach (byte[] array in arrays)
                foreach (byte item in array)
                    yield return item;
        }
    }
}
