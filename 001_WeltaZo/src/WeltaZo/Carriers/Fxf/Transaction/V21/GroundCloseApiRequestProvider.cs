/*
 * Builds a ground close request that asks for close documents for the current day. The constructor
 * only stores two inputs: the credential object supplies the parent key and password, and the
 * account properties supply the user key and password plus the account and meter numbers.
 * CreateGroundCloseWithDocumentsRequest reads both each time it is called and returns a new
 * request. It asks for four document types, with the manifest as text and the detailed delivery
 * manifest and OP_950 as PDF; the COD report gets no format entry.
 */
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;
using WeltaZo.Integration.DataObjects.Management;
using System;

namespace WeltaZo.Carriers.Fxf.Transaction.V21
{
    internal class GroundCloseApiRequestProvider
    {
        /// <summary>
        /// Source of the parent credential; the account-level user credential comes from
        /// _accountProperties instead.
        /// </summary>
        private readonly cwp.FdxCredential _fwsCredentials;
        private readonly FxfAccountProperties _accountProperties;

        /// <summary>
        /// Neither argument is checked, so a null here only fails with a NullReferenceException
        /// when a request is built.
        /// </summary>
        public GroundCloseApiRequestProvider(cwp.FdxCredential fwsCredentials, FxfAccountProperties accountProperties)
        {
            _fwsCredentials = fwsCredentials;
            _accountProperties = accountProperties;
        }
        public GroundCloseWithDocumentsRequest CreateGroundCloseWithDocumentsRequest()
        {
            // CloseDate is taken from the local clock at the moment of this call, so two calls on
            // either side of midnight close different days; the paired Specified flag is set so
            // the date value is included in the request.
            var request = new GroundCloseWithDocumentsRequest
            {
                WebAuthenticationDetail = new WebAuthenticationDetail
                {
                    ParentCredential = new WebAuthenticationCredential
                    {
                        Key = _fwsCredentials.Key,
                        Password = _fwsCredentials.Password
                    },
                    UserCredential = new WebAuthenticationCredential
                    {
                        Key = _accountProperties.FwsUserKey,
                        Password = _accountProperties.FwsUserPwd
                    },
                },
                ClientDetail = new ClientDetail
                {
                    AccountNumber = _accountProperties.FwsAccountNumber,
                    MeterNumber = _accountProperties.MeterNumber
                },
                Version = new VersionId(),
                CloseDate = DateTime.Now,
                CloseDateSpecified = true
            };
            // The document specification is built separately and attached below; its detail blocks
            // cover the manifest, the detailed delivery manifest and OP_950, while COD_REPORT is
            // requested without a format of its own.
            var CloseDocumentSpecification = new CloseDocumentSpecification
                {
                    ManifestDetail = new ManifestDetail
                    {
                        Format = new CloseDocumentFormat
                        {
                            ImageType = ShippingDocumentImageType.TEXT,
                            ImageTypeSpecified = true
                        }
                    },
                    DetailedDeliveryManifestDetail = new DetailedDeliveryManifestDetail
                    {
                        Format = new CloseDocumentFormat
                        {
                            ImageType = ShippingDocumentImageType.PDF,
                            ImageTypeSpecified = true
                        }
                    },
                    Op950Detail = new Op950Detail
                    {
                        Format = new CloseDocumentFormat
                        {
                            ImageType = ShippingDocumentImageType.PDF,
                            ImageTypeSpecified = true,
                            StockType = ShippingDocumentStockType.OP_950,
                            StockTypeSpecified = true
                        }
                    },
                    CloseDocumentTypes = new CloseDocumentType[]
                    {
                        CloseDocumentType.MANIFEST, CloseDocumentType.OP_950, 
                        CloseDocumentType.COD_REPORT, CloseDocumentType.DETAILED_DELIVERY_MANIFEST
                    }
                };
            // Without this assignment the request would carry no document types and would ask for
            // no close documents.
            request.CloseDocumentSpecification = CloseDocumentSpecification;
            return request;
        }
    }
}
