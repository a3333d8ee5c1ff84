/*
 * Voids a Dlv delivery by checking its remote status, cancelling it, and then registering the
 * shipment's shipped package numbers. The delivery id comes from the reference of the Delivery
 * Time Window process option. When that id is missing, local cleanup still runs and an instruction
 * exception asks the user to contact the carrier. Returned or delivered orders stop the void with
 * a ShippingException, while an order that is already canceled only gets cleaned up.
 */
using System;
using System.Linq;
using WeltaZo.Core;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Carriers.Dlv.DlvRateEngine;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Carriers.Dlv.Proxy;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Carriers.Dlv.Resources;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;

namespace WeltaZo.Carriers.Dlv {
    internal  class DlvVoid :  Core.VoidShipment {

        public override void ProcessVoid(Core.Shipment shipment) {

            string deliveryId = GetChosenTimeWindowUUID(shipment.ShipmentInfo);

            if (string.IsNullOrEmpty(deliveryId)) {
                CleanUpVoidedShipment(shipment);
                // The error number is 900, and an ArgumentException naming the missing value is
                // attached as the inner exception.
                throw new WeltaZoInstructionException("Deliv void request was not completed. If needed, contact the carrier to complete the transaction.", 900, new ArgumentException("Delivery Time Window UUID"));
            }

            SiteInformation si = SiteInfoProvider.Current.GetSiteInformation(shipment.SiteName);
            SiteService ss = shipment.ShipmentInfo.RequestedService.Item as SiteService;
            SiteServiceConfiguration ssc = SiteServiceConfiguration.GetSiteServiceConfiguration(si.siteId, ss.SiteServiceCode);
            Account dbAccount = si.GetAccountByNameAndNumber(ssc.carrierCode, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            // The account is resolved the same way as in DlvShipment's constructor, so the cancel
            // uses the same Dlv credentials that booked the delivery.
            DlvDSAPIRequest mDlvDSAPIRequest = new DlvDSAPIRequest(dbAccount.AccountProperties.Item as DlvAccountProperties);
            //STEP 1 - Check for completed status, prevent a void request
            DlvDSAPIRequest.GetDeliveryResult getDResult = mDlvDSAPIRequest.GetDelivery(new DlvDSAPIRequest.GetDeliveryOrder() {
                params_ = deliveryId
            });
            // Status is compared ignoring case; any other status falls through to the cancel call.
            if (getDResult != null) {
                if (string.Compare(getDResult.Result.status, "returned", true) == 0)
                    throw new ShippingException(MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Shipping.DLVShipmentHasAlreadyBeenReturned, "Cannot void an order that has been returned"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Shipping.DLVShipmentHasAlreadyBeenReturned));
                else if (string.Compare(getDResult.Result.status, "delivered", true) == 0)
                    throw new ShippingException(MessageManager.GetMessage(MessageKeys.Exceptions.Shipping.DLVShipmentHasAlreadyBeenDelivered, "Cannot void an order that has been delivered"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Shipping.DLVShipmentHasAlreadyBeenDelivered));
                else if (string.Compare(getDResult.Result.status, "canceled", true) == 0) {
                    CleanUpVoidedShipment(shipment);
                    return; //Another attempt to cancel after a successful has happened.  Clear up the shipment, then resume the process
                }
            }
            //STEP 2 - Cancel the Dlv transaction
            mDlvDSAPIRequest.CancelDelivery(new DlvDSAPIRequest.CancelDeliveryOrder() {
                params_ = deliveryId
            });
            //STEP 3 - Cleanup internal shipping logs and data
            CleanUpVoidedShipment(shipment);
        }

        /// <summary>
        /// Only registers the package numbers of Shipped packages; unlike
        /// DlvShipment.CleanUpShipment, it does not delete the shipment.
        /// </summary>
        private void CleanUpVoidedShipment(Core.Shipment shipment) {
            ShipmentIdsList shipIdList = new ShipmentIdsList();
            foreach (Package pkg in shipment.ShipmentInfo.Packages.Where(x=>x.Status == PackageStatus.Shipped)) {
                shipIdList.RegisterIdentifier(shipment, pkg.PackageIdentifier.PackageNumber);
            }    
        }

        /// <summary>
        /// A null reference becomes an empty string, so the caller needs only one emptiness check.
        /// </summary>
        private string GetChosenTimeWindowUUID(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment) {
            ProcessOptions pc = new ProcessOptions(shipment);
            ProcessOption po = pc.GetProcessOptionByName("Delivery Time Window");
            if (po != null) {
                return po.OptionReference ?? string.Empty;
            }
            return string.Empty;
        }
    }
}
