using System;
using System.Linq;
using WeltaZo.Carriers;
using System.Net.Http;
using WeltaZo.Carriers.Del.Api;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Plugin.Carrier.Del.Ship
{
    using at;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using dqm;
#endif
        using Fz;
    using WeltaZo.Core;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Exceptions;
    using Shipment = WeltaZo.Core.Shipment;

    /// <summary>
    /// Voids a delivery order by the id stored in its "Shipment Result" entry, cancelling it with
    /// the carrier only when the order's status allows it.
    /// </summary>
    class DelVoidProcessor : at.ShipmentRemover
    {
        public override void Process(Shipment shipment)
        {
            string trackingNumber = this.GetOrderId(shipment.ShipmentInfo);
            // Without a stored order id the labels are still cleared locally, but an error is
            // raised so the user knows the carrier side was not voided.
            if (string.IsNullOrEmpty(trackingNumber))
            {
                this.ClearLabels(shipment);
                throw new WeltaZoInstructionException("Delivery Express void request was not completed. If needed, contact the carrier to complete the transaction.",
                    900,
                    new ArgumentException("Shipment ID"));
            }

            WeltaZo.Integration.Managers.Site siteSettings = at.dD.dK.eA(shipment.SiteName);
            WeltaZo.Integration.DataObjects.Shipping.SiteService siteService = (shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService);
            Fz.CarrierServiceInfo serviceDefinition = Fz.CarrierServiceInfo.GetCarrierService(shipment.SiteName, siteService.SiteServiceCode);
            Account account = siteSettings.GetAccountByIdentifier(serviceDefinition.CarrierAbbreviation, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            
            DelAccountProperties delAccountProperties = (account.AccountProperties.Item as DelAccountProperties);

            WeltaZo.Carriers.Del.Api.DelApiClient client = new WeltaZo.Carriers.Del.Api.DelApiClient(delAccountProperties.TransactionMode);
            WeltaZo.Carriers.Del.Api.OrderStatus orderStatus = client.GetOrderStatus(trackingNumber);
            // When the status lookup returns null, nothing is cleared and no error is raised.
            if (orderStatus != null)
            {
                if (this.IsCancellable(orderStatus.status))
                {
                    client.CancelOrder(trackingNumber);

                    this.ClearLabels(shipment);
                }
                else if (string.Compare(orderStatus.status, "returned", true) == 0)
                {
                    throw new ShippingException(
                         MessageManager.GetMessage(MessageKeys.Exceptions.Shipping.DLVShipmentHasAlreadyBeenReturned, "Cannot void an order that has been returned"),
                          MessageManager.GetMessageNumber(MessageKeys.Exceptions.Shipping.DLVShipmentHasAlreadyBeenReturned)
                          );
                }
                else if (string.Compare(orderStatus.status, "delivered", true) == 0)
                {
                    throw new ShippingException(
                          MessageManager.GetMessage(MessageKeys.Exceptions.Shipping.DLVShipmentHasAlreadyBeenDelivered, "Cannot void an order that has been delivered"),
                          MessageManager.GetMessageNumber(MessageKeys.Exceptions.Shipping.DLVShipmentHasAlreadyBeenDelivered)
                          );
                }
                else
                {
                    this.ClearLabels(shipment);
                }

            }


        }


        /// <summary>
        /// Any non-empty status is cancellable except cancelled, Unknown and Not Found, compared
        /// without regard to case. This means "returned" and "delivered" also pass this check and
        /// are cancelled before the error branches for them are reached.
        /// </summary>
        private bool IsCancellable(string shipmentState)
        {
            if (
                !string.IsNullOrEmpty(shipmentState)
                &&
                 !shipmentState.Equals("cancelled", StringComparison.InvariantCultureIgnoreCase)
                    &&
                    !shipmentState.Equals("Unknown", StringComparison.InvariantCultureIgnoreCase)
                    &&
                    !shipmentState.Equals("Not Found", StringComparison.InvariantCultureIgnoreCase)
                )
            {
                return true;
            }
            else
            {
                return false;
            }
        }




        private void ClearLabels(Shipment shipment)
        {
            WeltaZo.Core.Processing.PackageVoider clearLabelMiddleware = new WeltaZo.Core.Processing.PackageVoider();
            foreach (Package package in shipment.ShipmentInfo.Packages.Where(x => ((x.Status == PackageStatus.New))))
            {
                clearLabelMiddleware.Process(shipment, package.PackageIdentifier.PackageNumber);
            }
        }

        /// <summary>
        /// Returns the aE of "Shipment Result", or an empty string when the entry or the value is
        /// missing.
        /// </summary>
        private string GetOrderId(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment)
        {
            App.Shipping.Support.ShipmentReferenceLookup specialServices = new App.Shipping.Support.ShipmentReferenceLookup(shipment);
            App.Shipping.Support.ReferenceValue val = specialServices.FindByName("Shipment Result");
            if (val != null)
            {
                return val.FirstValue ?? string.Empty;
            }
            return string.Empty;
        }


    }
}
