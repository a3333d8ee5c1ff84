/*
 * Voids one package in a fixed order. The account is resolved first, then the stored label is
 * removed, then the base void runs. Last, the carrier indicium is cancelled, but only when the
 * package has a return tracking number. A cancel that fails becomes an exception with code 900,
 * after the earlier steps have already run.
 */
using System;
using App.Shipping.Support;
using aLe;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace StpLabelMapping
{

    internal class StpPackageVoider : WeltaZo.Core.Processing.PackageVoider
    {

        #region Public Methods
        public override void VoidPackage(WeltaZo.Core.Shipment shipment, int packageNumber)
        {
            Package carrierPackage = shipment.GetPackage(packageNumber);

            StpAccountProperties account = StpAccountManager.GetAccountProperties(shipment.ShipmentInfo.SiteAccount);

            // A missing account throws here, before any label is removed or the base void runs.
            if (account == null)
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.StpAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            StpPackageTracker tracker = new StpPackageTracker();
            tracker.RemovePackageLabel(carrierPackage.PackageIdentifier.SiteName, carrierPackage.PackageIdentifier.OrderNumber,
                carrierPackage.PackageIdentifier.ShipmentNumber, carrierPackage.PackageIdentifier.PackageNumber);

            base.VoidPackage(shipment, packageNumber);

            // Packages with no ShipResult, or no return tracking number, skip the carrier cancel
            // entirely.
            if (carrierPackage.ShipResult != null && !string.IsNullOrEmpty(carrierPackage.ShipResult.ReturnTrackingNumber))
            {
                StampsVoidIndicium response = this.VoidPostage(account, carrierPackage.ShipResult.ReturnTrackingNumber);

                // The message is chosen like this. With error text and a code other than "0", the
                // code is appended. With code "0", only the text is used. With no text, a generic
                // message is used.
                if (!response.Cancelled)
                {
                    if (!string.IsNullOrEmpty(response.ErrorText))
                    {
                        if (response.ErrorCode != "0")
                            throw new WeltaZoInstructionException(response.ErrorText + " Code: " + response.ErrorCode + "(STP))", 900);
                        else
                            throw new WeltaZoInstructionException(response.ErrorText + " (STP)", 900);
                    }
                    else
                        throw new WeltaZoInstructionException("Problem voiding, contact Stamps.com to cancel this transaction", 900);
                }
            }
        }

        /// <summary>
        /// An empty transaction id is reported as cancelled without calling the carrier. Any other
        /// id must parse as a Guid, or the Guid constructor throws FormatException. The SOAP agent
        /// is disposed as soon as the call returns.
        /// </summary>
        private StampsVoidIndicium VoidPostage(StpAccountProperties stp, string transactionID)
        {
            StampsVoidIndicium response;

            if (!string.IsNullOrEmpty(transactionID)) 
            {
                using(StpSoapAgent manager = new StpSoapAgent(stp))
                {
                    response = manager.CancelIndicium(new Guid(transactionID));
                }
            }
            else
                return new StampsVoidIndicium() { Cancelled = true };
                       
            return response;
        }
        #endregion
    }
}
