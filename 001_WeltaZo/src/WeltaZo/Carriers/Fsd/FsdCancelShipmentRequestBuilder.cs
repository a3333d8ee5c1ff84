/*
 * Prepares a cancel request for one shipment. The constructor resolves the shipment's site account
 * and keeps its FSD properties. BuildFirstCancelRequest copies the billing account number into a
 * new FsdCancelShipmentRequest with an empty Vendor.
 */
namespace WeltaZo.Carriers.Fsd
{
    using System.Data.SqlClient;
    using WeltaZo.Core;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.Management;
    using WeltaZo.Utility;
    using WeltaZo.Integration.Resources;
    using WeltaZo.Integration.Exceptions;

    class FsdCancelShipmentRequestBuilder
    {
        Shipment _shipment;
        FsdAccountProperties _fsdAccountProperties;

        public FsdCancelShipmentRequestBuilder(Shipment shipment)
        {
            this._shipment = shipment;

            Account shipmentAccount = at.dD.dK.eA(shipment.SiteName)
                .GetAccount(shipment.ShipmentInfo.SiteAccount);

            // A null account throws here, before any properties are read.
            if (shipmentAccount == null)
            {
                throw new WeltaZoException("Account not found.");
            }

            // The as cast gives null when Item holds another type. BuildFirstCancelRequest reads
            // BillingAccountNumber from this field, so the account must carry
            // FsdAccountProperties.
            this._fsdAccountProperties = shipmentAccount.AccountProperties.Item as FsdAccountProperties;
        }

        public FsdCancelShipmentRequest BuildFirstCancelRequest()
        {
            return new FsdCancelShipmentRequest()
            {
                accountNumber = _fsdAccountProperties.BillingAccountNumber,
                vendor = new Vendor()
            };
        }

    } //Class
}
