/*
 * Builds the carrier request that deletes a shipped freight shipment, either all of it or one
 * package, by tracking number. The constructor captures credentials, account properties, the void
 * scope, the site service and the tracking number. BuildRequest reads only those fields, so
 * repeated calls produce equivalent requests.
 */
using WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace crp
{
    internal class DeleteShipmentRequestBuilder
    {
        /// <summary>
        /// True makes BuildRequest ask for DELETE_ALL_PACKAGES, and false asks for
        /// DELETE_ONE_PACKAGE.
        /// </summary>
        private readonly bool voidEntireShipment;
        private readonly cmb.cmx credentials;
        private readonly FxfAccountProperties account;
        private readonly SiteService siteService;
        private readonly string trackingNumberToDelete;

        public DeleteShipmentRequestBuilder(cmb.cmx fwsCredentials, FxfAccountProperties accountProperties, bool voidShipment, SiteService service, string trackingNumber)
        {
            credentials = fwsCredentials;
            account = accountProperties;
            voidEntireShipment = voidShipment;
            siteService = service;
            trackingNumberToDelete = trackingNumber;
        }

        public DeleteShipmentRequest BuildRequest()
        {
            // The parent credential is filled from credentials.aLg and credentials.XL. The user
            // credential, account number and meter number come from the account properties.
            // TrackingIdTypeSpecified must be true because XmlSerializer writes TrackingIdType
            // only when its Specified flag is set. The type value is the cqa of cpJ.aU applied to
            // the site service's CarrierServiceCode.
            return new DeleteShipmentRequest
            {
                WebAuthenticationDetail = new WebAuthenticationDetail
                {
                    ParentCredential = new WebAuthenticationCredential()
                    {
                        Key = credentials.aLg,
                        Password = credentials.XL
                    },
                    UserCredential = new WebAuthenticationCredential
                    {
                        Key = account.FwsUserKey,
                        Password = account.FwsUserPwd
                    }
                },
                ClientDetail = new ClientDetail
                {
                    AccountNumber = account.FwsAccountNumber,
                    MeterNumber = account.MeterNumber
                },
                Version = new VersionId(),
                DeletionControl = voidEntireShipment ? DeletionControlType.DELETE_ALL_PACKAGES : DeletionControlType.DELETE_ONE_PACKAGE,
                TrackingId = new TrackingId
                {
                    TrackingNumber = trackingNumberToDelete,
                    TrackingIdType = cpJ.aU(siteService.CarrierServiceCode).cqa,
                    TrackingIdTypeSpecified = true
                }
            };
        }
    }
}
