/*
 * Builds a request to reprint ground close documents for a close date fixed at construction, with
 * the reprint selected by ship date. The parameterless overload asks for six document types, while
 * the other overload narrows the list to one type. Format details are attached only for the listed
 * types that need one: hazardous materials certification, detailed delivery manifest and OP_950 as
 * PDF, and the manifest as text. The authentication and client detail are filled exactly as in the
 * ground close provider.
 */
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;
using WeltaZo.Integration.DataObjects.Management;
using System;
using System.Linq;

namespace WeltaZo.Carriers.Fxf.Transaction.V21
{
    internal class ReprintGroundCloseApiRequestProvider
    {
        private readonly cwp.FdxCredential _fwsCredentials;
        private readonly FxfAccountProperties _accountProperties;
        /// <summary>
        /// Passed through to CloseDate unchanged, with no conversion of time zone or Kind.
        /// </summary>
        private readonly DateTime _closeDate;

        public ReprintGroundCloseApiRequestProvider(cwp.FdxCredential fwsCredentials, FxfAccountProperties accountProperties, DateTime closeDate)
        {
            _fwsCredentials = fwsCredentials;
            _accountProperties = accountProperties;
            _closeDate = closeDate;
        }
        public ReprintGroundCloseDocumentsRequest CreateReprintGroundCloseDocumentsRequest()
        {
            // Passing null selects the full six-type list in the overload below.
            return CreateReprintGroundCloseDocumentsRequest(null);
        }
        /// <summary>
        /// For example, passing COD_REPORT yields a list of one type, and none of the four format
        /// checks below match, so no detail block is set; passing MANIFEST yields only
        /// ManifestDetail in text format.
        /// </summary>
        public ReprintGroundCloseDocumentsRequest CreateReprintGroundCloseDocumentsRequest(CloseDocumentType? docType)
        {
            var request = new ReprintGroundCloseDocumentsRequest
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
                CloseDate = _closeDate,
                CloseDateSpecified = true,
                ReprintOption = ReprintGroundCloseDocumentsOptionType.BY_SHIP_DATE,
                ReprintOptionSpecified = true
            };
            // The specification is created empty so that the Contains checks below can read
            // CloseDocumentTypes, which both branches assign, so it is never null there.
            request.CloseDocumentSpecification = new CloseDocumentSpecification();
            if (docType != null)
                request.CloseDocumentSpecification.CloseDocumentTypes = new CloseDocumentType[] { docType.Value };
            else
                request.CloseDocumentSpecification.CloseDocumentTypes = new CloseDocumentType[]
                {
                    CloseDocumentType.COD_REPORT, CloseDocumentType.DETAILED_DELIVERY_MANIFEST,
                    CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION, CloseDocumentType.MANIFEST, 
                    CloseDocumentType.MULTIWEIGHT_REPORT, CloseDocumentType.OP_950
                };
            // The checks test the built list rather than docType, so the default path attaches all
            // four detail blocks and a single-type request attaches at most one.
            if (request.CloseDocumentSpecification.CloseDocumentTypes.Contains(CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION))
            {
                request.CloseDocumentSpecification.HazardousMaterialsCertificationDetail = new HazardousMaterialsCertificationDetail
                {
                    Format = new CloseDocumentFormat
                    {
                        ImageType = ShippingDocumentImageType.PDF,
                        ImageTypeSpecified = true
                    }
                };
            }
            if (request.CloseDocumentSpecification.CloseDocumentTypes.Contains(CloseDocumentType.DETAILED_DELIVERY_MANIFEST))
            {
                request.CloseDocumentSpecification.DetailedDeliveryManifestDetail = new DetailedDeliveryManifestDetail
                {
                    Format = new CloseDocumentFormat
                    {
                        ImageType = ShippingDocumentImageType.PDF,
                        ImageTypeSpecified = true
                    }
                };
            }
            // The manifest is requested as text here, matching the ground close request, while the
            // other reprinted documents use PDF.
            if (request.CloseDocumentSpecification.CloseDocumentTypes.Contains(CloseDocumentType.MANIFEST))
            {
                request.CloseDocumentSpecification.ManifestDetail = new ManifestDetail
                {
                    Format = new CloseDocumentFormat
                    {
                        ImageType = ShippingDocumentImageType.TEXT,
                        ImageTypeSpecified = true
                    }
                };
            }
            // OP_950 is the only document that also sets a stock type, with its own Specified
            // flag.
            if (request.CloseDocumentSpecification.CloseDocumentTypes.Contains(CloseDocumentType.OP_950))
            {
                request.CloseDocumentSpecification.Op950Detail = new Op950Detail
                {
                    Format = new CloseDocumentFormat
                    {
                        ImageType = ShippingDocumentImageType.PDF,
                        ImageTypeSpecified = true,
                        StockType = ShippingDocumentStockType.OP_950,
                        StockTypeSpecified = true
                    }
                };
            }
            // COD_REPORT and MULTIWEIGHT_REPORT never get a detail block, in either path.
            return request;
        }
    }
}
