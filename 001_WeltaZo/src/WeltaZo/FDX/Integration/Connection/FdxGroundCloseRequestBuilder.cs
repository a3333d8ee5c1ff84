/*
 * Assembles a ground close-with-documents request for the carrier. The parent credentials and the
 * account's user credentials form the authentication block. The account properties also supply the
 * account and meter numbers. Each request gets a new transaction id and the current local time as
 * its close date. The document specification asks for a text manifest, a PDF OP950 on OP_950 stock
 * and a PDF detailed delivery manifest, and also lists the COD report among the requested types.
 */
using System;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.FDX.Integration.Common;
using Fws = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;

namespace WeltaZo.FDX.Integration.Connection
{
    /// <summary>
    /// Builds the ground close with documents request
    /// </summary>
    internal class FdxGroundCloseRequestBuilder
    {
        /// <summary>
        /// Credentials used as the parent credential of every request.
        /// </summary>
        private readonly FwsCredentials _fwsCredentials;

        /// <summary>
        /// Supplies the user credential, the client account and meter numbers.
        /// </summary>
        private readonly FdxAccountProperties _accountProperties;

        public FdxGroundCloseRequestBuilder(FwsCredentials fwsCredentials, FdxAccountProperties accountProperties)
        {
            _fwsCredentials = fwsCredentials;
            _accountProperties = accountProperties;
        }

        /// <summary>
        /// Each call builds a new request, so two calls give different transaction ids and close
        /// times. The *Specified flags follow the XmlSerializer proxy convention: a value-type
        /// field such as CloseDate or ImageType is sent only when its flag is true.
        /// </summary>
        public Fws.GroundCloseWithDocumentsRequest CreateRequest()
        {
            Fws.GroundCloseWithDocumentsRequest request = new Fws.GroundCloseWithDocumentsRequest()
            {
                WebAuthenticationDetail = new Fws.WebAuthenticationDetail()
                {
                    ParentCredential = new Fws.WebAuthenticationCredential() { Key = _fwsCredentials.Key, Password = _fwsCredentials.Password },
                    UserCredential = new Fws.WebAuthenticationCredential() { Key = _accountProperties.FwsUserKey, Password = _accountProperties.FwsUserPwd }
                },
                ClientDetail = new Fws.ClientDetail() { AccountNumber = _accountProperties.FwsAccountNumber, MeterNumber = _accountProperties.MeterNumber },
                TransactionDetail = new Fws.TransactionDetail() { CustomerTransactionId = TransactionIdHelper.NewTransactionId(7) },
                Version = new Fws.VersionId(),
                CloseDate = DateTime.Now,
                CloseDateSpecified = true,
                CloseDocumentSpecification = new Fws.CloseDocumentSpecification()
                {
                    ManifestDetail = new Fws.ManifestDetail()
                    {
                        Format = new Fws.CloseDocumentFormat() { ImageType = Fws.ShippingDocumentImageType.TEXT, ImageTypeSpecified = true }
                    },
                    DetailedDeliveryManifestDetail = new Fws.DetailedDeliveryManifestDetail()
                    {
                        Format = new Fws.CloseDocumentFormat() { ImageType = Fws.ShippingDocumentImageType.PDF, ImageTypeSpecified = true }
                    },
                    Op950Detail = new Fws.Op950Detail()
                    {
                        Format = new Fws.CloseDocumentFormat() { ImageType = Fws.ShippingDocumentImageType.PDF, ImageTypeSpecified = true, StockType = Fws.ShippingDocumentStockType.OP_950, StockTypeSpecified = true }
                    },
                    CloseDocumentTypes = new Fws.CloseDocumentType[] { Fws.CloseDocumentType.MANIFEST, Fws.CloseDocumentType.OP_950, Fws.CloseDocumentType.COD_REPORT, Fws.CloseDocumentType.DETAILED_DELIVERY_MANIFEST }
                }
            };

            // The TEXT manifest format here matches the Text encoding FdxCloseDocumentProvider
            // gives the stored ground manifest.
            return request;
        }
    }
}
