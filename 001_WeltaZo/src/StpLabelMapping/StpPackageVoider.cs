using System;
using App.Shipping.Support;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace StpLabelMapping
{

    /// <summary>
    /// Voiding removes the stored label, runs the base void, then voids purchased postage with the
    /// service.
    /// </summary>
    internal class StpPackageVoider : VoidHandlerBase
    {

        #region Public Methods
        public override void VoidPackage(WeltaZo.Core.Shipment shipment, int packageNumber)
        {
            Package carrierPackage = shipment.GetPackage(packageNumber);

            StpAccountProperties account = StpAccountLookup.FetchStpAccountProperties(shipment.ShipmentInfo.SiteAccount);

            // Account properties must exist before anything is removed.
            if (account == null)
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.StpAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            StpPackageTracker tracker = new StpPackageTracker();
            // The stored label is removed before the base void and the postage void. A later
            // failure therefore still leaves no label to fetch.
            tracker.RemovePackageLabel(carrierPackage.PackageIdentifier.SiteName, carrierPackage.PackageIdentifier.OrderNumber,
                carrierPackage.PackageIdentifier.ShipmentNumber, carrierPackage.PackageIdentifier.PackageNumber);

            base.VoidPackage(shipment, packageNumber);

            // Postage is voided only when a ReturnTrackingNumber exists, and that number is sent
            // as the transaction GUID.
            if (carrierPackage.ShipResult != null && !string.IsNullOrEmpty(carrierPackage.ShipResult.ReturnTrackingNumber))
            {
                StpVoidResult response = this.VoidPostage(account, carrierPackage.ShipResult.ReturnTrackingNumber);

                if (!response.Success)
                {
                    if (!string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        // A code of "0" is left out of the error text.
                        if (response.ErrorCode != "0")
                            throw new WeltaZoInstructionException(response.ErrorMessage + " Code: " + response.ErrorCode + "(STP))", 900);
                        else
                            throw new WeltaZoInstructionException(response.ErrorMessage + " (STP)", 900);
                    }
                    else
                        throw new WeltaZoInstructionException("Problem voiding, contact Stamps.com to cancel this transaction", 900);
                }
            }
        }

        /// <summary>
        /// An empty transaction ID counts as success without a service call. An ID that is not a
        /// GUID makes the Guid constructor throw.
        /// </summary>
        private StpVoidResult VoidPostage(StpAccountProperties stp, string transactionID)
        {
            StpVoidResult response;

            if (!string.IsNullOrEmpty(transactionID)) 
            {
                using(StpSession manager = new StpSession(stp))
                {
                    response = manager.VoidPostageRequest(new Guid(transactionID));
                }
            }
            else
                return new StpVoidResult() { Success = true };
                       
            return response;
        }
        #endregion
    }
}
