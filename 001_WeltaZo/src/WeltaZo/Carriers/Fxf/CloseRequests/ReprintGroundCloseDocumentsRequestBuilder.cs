/*
 * Builds a request that reprints ground close documents for the close date fixed at construction,
 * selected by ship date. The credential and client details are filled the same way as for a ground
 * close. The parameterless CreateRequest asks for six document types, and the overload that takes
 * a type narrows the list to that single type. Once the list is set, a format detail is attached
 * only for the types that appear in it: PDF for hazardous materials, the detailed delivery
 * manifest and OP-950, and text for the manifest. The COD and multiweight reports are requested
 * without a format detail.
 */
using System.Linq;

namespace WeltaZo.Carriers.Fxf.CloseRequests
{
    internal class ReprintGroundCloseDocumentsRequestBuilder
    {
        private readonly cmb.cmx _fwsCredentials;
        private readonly WeltaZo.Integration.DataObjects.Management.FxfAccountProperties _accountProperties;
        /// <summary>
        /// Sent unchanged as the request's CloseDate; its DateTime kind and time part are not
        /// adjusted here.
        /// </summary>
        private readonly System.DateTime _closeDate;


        public ReprintGroundCloseDocumentsRequestBuilder(cmb.cmx fwsCredentials, WeltaZo.Integration.DataObjects.Management.FxfAccountProperties accountProperties, System.DateTime closeDate)
        {
            _fwsCredentials = fwsCredentials;
            _accountProperties = accountProperties;
            _closeDate = closeDate;
        }


        public WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.ReprintGroundCloseDocumentsRequest CreateRequest()
        {
            // Passing null selects the full default document list in the overload below.
            return CreateRequest(null);
        }

        /// <summary>
        /// With a value, only that type is requested. For example, OP_950 gives the list [OP_950],
        /// so only Op950Detail is assigned and the other three detail properties are left unset.
        /// </summary>
        public WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.ReprintGroundCloseDocumentsRequest CreateRequest(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType? docType)
        {
            // The reprint option is BY_SHIP_DATE, and both it and the close date have their
            // Specified flags set so the serializer includes them.
            var request = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.ReprintGroundCloseDocumentsRequest()
            {
                WebAuthenticationDetail = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.WebAuthenticationDetail()
                {
                    ParentCredential = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.WebAuthenticationCredential() { Key = _fwsCredentials.aLg, Password = _fwsCredentials.XL },
                    UserCredential = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.WebAuthenticationCredential() { Key = _accountProperties.FwsUserKey, Password = _accountProperties.FwsUserPwd }
                },

                ClientDetail = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.ClientDetail()
                {
                    AccountNumber = _accountProperties.FwsAccountNumber,
                    MeterNumber = _accountProperties.MeterNumber
                },

                Version = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.VersionId(),

                CloseDate = _closeDate,
                CloseDateSpecified = true,

                ReprintOption = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.ReprintGroundCloseDocumentsOptionType.BY_SHIP_DATE,
                ReprintOptionSpecified = true
            };

            // The specification is created before the branches so that the type list and the
            // detail checks below have an object to write into.
            request.CloseDocumentSpecification = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentSpecification();

            // A null docType takes the else branch. Any enum value, including one without a detail
            // block below, becomes a one-item list.
            if (docType.HasValue)
            {
                request.CloseDocumentSpecification.CloseDocumentTypes = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType[] 
                {
                    docType.Value
                };
            }
            else
            {
                // Six types, which include every type handled by the detail blocks below. This
                // path therefore attaches all four format details.
                request.CloseDocumentSpecification.CloseDocumentTypes = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType[]
                {
                     WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType.COD_REPORT,
                     WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType.DETAILED_DELIVERY_MANIFEST,
                     WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION,
                     WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType.MANIFEST,
                     WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType.MULTIWEIGHT_REPORT,
                     WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType.OP_950
                };
            }

            // Contains here is the System.Linq extension applied to the array. Each check is
            // independent, so the order of these four blocks does not affect the result.
            if (request.CloseDocumentSpecification.CloseDocumentTypes.Contains(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION))
            {
                request.CloseDocumentSpecification.HazardousMaterialsCertificationDetail = new Carriers.Fxf.Transaction.V20.Proxy.Close.HazardousMaterialsCertificationDetail()
                {
                    Format = new Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentFormat()
                    {
                        ImageType = Carriers.Fxf.Transaction.V20.Proxy.Close.ShippingDocumentImageType.PDF,
                        ImageTypeSpecified = true
                    }
                };
            }

            // Same pattern as above: the detail is attached only when its type was requested.
            if (request.CloseDocumentSpecification.CloseDocumentTypes.Contains(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType.DETAILED_DELIVERY_MANIFEST))
            {
                request.CloseDocumentSpecification.DetailedDeliveryManifestDetail = new Carriers.Fxf.Transaction.V20.Proxy.Close.DetailedDeliveryManifestDetail()
                {
                    Format = new Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentFormat()
                    {
                        ImageType = Carriers.Fxf.Transaction.V20.Proxy.Close.ShippingDocumentImageType.PDF,
                        ImageTypeSpecified = true
                    }
                };
            }

            // The manifest is requested as text, which matches the format used by the ground close
            // builder.
            if (request.CloseDocumentSpecification.CloseDocumentTypes.Contains(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType.MANIFEST))
            {
                request.CloseDocumentSpecification.ManifestDetail = new Carriers.Fxf.Transaction.V20.Proxy.Close.ManifestDetail()
                {
                    Format = new Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentFormat()
                    {
                        ImageType = Carriers.Fxf.Transaction.V20.Proxy.Close.ShippingDocumentImageType.TEXT,
                        ImageTypeSpecified = true
                    }
                };
            }

            // OP-950 needs both an image type and a stock type, and each has its Specified flag
            // set.
            if (request.CloseDocumentSpecification.CloseDocumentTypes.Contains(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentType.OP_950))
            {
                request.CloseDocumentSpecification.Op950Detail = new Carriers.Fxf.Transaction.V20.Proxy.Close.Op950Detail()
                {
                    Format = new Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocumentFormat()
                    {
                        ImageType = Carriers.Fxf.Transaction.V20.Proxy.Close.ShippingDocumentImageType.PDF,
                        ImageTypeSpecified = true,
                        StockType = Carriers.Fxf.Transaction.V20.Proxy.Close.ShippingDocumentStockType.OP_950,
                        StockTypeSpecified = true
                    }
                };
            }

            // A new request is built on every call. Only _closeDate and the two stored objects
            // carry over between calls.
            return request;
        }
    }
}
