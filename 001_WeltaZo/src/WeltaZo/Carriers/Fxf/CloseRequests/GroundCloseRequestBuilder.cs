/*
 * Builds the ground close request with documents from the credentials object and account
 * properties passed to the constructor, stamping it with the current local time and asking for
 * four close documents. CreateRequest reads the stored values on each call and returns a new
 * request, so one builder can produce several requests. A format detail is attached for the
 * manifest (text), the detailed delivery manifest (PDF) and the OP-950 (PDF, with OP-950 stock),
 * while the COD report is listed by type only.
 */
namespace WeltaZo.Carriers.Fxf.CloseRequests
{
    /// <summary>
    /// Represents Ground Close with documents request object.
    /// </summary>
    internal class GroundCloseRequestBuilder
    {
        /// <summary>
        /// Its aLg and XL values become the parent credential key and password in every request
        /// this builder creates.
        /// </summary>
        cmb.cmx _fwsCredentials;

        /// <summary>
        /// Supplies the user credential key and password plus the account number and meter number
        /// placed in the client detail.
        /// </summary>
        WeltaZo.Integration.DataObjects.Management.FxfAccountProperties AccountProperties { get; }


        /// <summary>
        /// Nothing is checked here, so a null argument only shows up as a NullReferenceException
        /// when CreateRequest reads it.
        /// </summary>
        public GroundCloseRequestBuilder(cmb.cmx fwsCredentials, WeltaZo.Integration.DataObjects.Management.FxfAccountProperties accountProperties)
        {
            _fwsCredentials = fwsCredentials;
            AccountProperties = accountProperties;
        }

        public WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.GroundCloseWithDocumentsRequest CreateRequest()
        {
            var request = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.GroundCloseWithDocumentsRequest();

            // Two credential pairs are sent: the parent pair comes from the credentials object and
            // the user pair from the account properties.
            request.WebAuthenticationDetail = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.WebAuthenticationDetail()
            {
                ParentCredential = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.WebAuthenticationCredential() { Key = _fwsCredentials.aLg, Password = _fwsCredentials.XL },
                UserCredential = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.WebAuthenticationCredential() { Key = AccountProperties.FwsUserKey, Password = AccountProperties.FwsUserPwd }
            };

            request.ClientDetail = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.ClientDetail()
            {
                AccountNumber = AccountProperties.FwsAccountNumber,
                MeterNumber = AccountProperties.MeterNumber
            };
            // The version object is default-constructed, so its fields keep whatever defaults the
            // proxy type gives them.
            request.Version = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.VersionId();
            // DateTime.Now is local machine time, so the close date depends on the host clock and
            // time zone. CloseDateSpecified must be true, or the XML serializer leaves the
            // value-type CloseDate out of the message.
            request.CloseDate = System.DateTime.Now;
            request.CloseDateSpecified = true;

            var specification = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentSpecification();

            // ImageTypeSpecified is set for the same serializer reason; without it the requested
            // image type would be omitted.
            specification.ManifestDetail = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.ManifestDetail() { Format = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentFormat() { ImageType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.ShippingDocumentImageType.TEXT, ImageTypeSpecified = true } };

            specification.DetailedDeliveryManifestDetail = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.DetailedDeliveryManifestDetail() { Format = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentFormat() { ImageType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.ShippingDocumentImageType.PDF, ImageTypeSpecified = true } };

            // OP-950 is the only document that also carries a stock type, again flagged as
            // specified so it is serialized.
            specification.Op950Detail = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.Op950Detail() { Format = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentFormat() { ImageType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.ShippingDocumentImageType.PDF, ImageTypeSpecified = true, StockType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.ShippingDocumentStockType.OP_950, StockTypeSpecified = true } };

            specification.CloseDocumentTypes = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType[]
            {
                 WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType.MANIFEST,
                 WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType.OP_950,
                 WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType.COD_REPORT,
                 WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType.DETAILED_DELIVERY_MANIFEST
            };

            request.CloseDocumentSpecification = specification;
            return request;
        }
    }
}
