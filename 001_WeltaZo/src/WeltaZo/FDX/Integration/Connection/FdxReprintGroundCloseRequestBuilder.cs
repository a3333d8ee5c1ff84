/*
 * Assembles a request that reprints ground close documents for a given close date. The request
 * carries the same credential and client blocks as the ground close request and selects the close
 * by ship date. Callers can ask for a single document type or, by default, all six listed types. A
 * format detail block is then added only for each listed type that has one here. As a result, the
 * request names only the formats of the documents it asks for.
 */
using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.FDX.Integration.Common;
using Fws = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;

namespace WeltaZo.FDX.Integration.Connection
{
    /// <summary>
    /// Builds the reprint ground close documents request
    /// </summary>
    internal class FdxReprintGroundCloseRequestBuilder
    {
        private readonly FwsCredentials _fwsCredentials;

        private readonly FdxAccountProperties _accountProperties;

        /// <summary>
        /// Close date sent with the request; with the BY_SHIP_DATE option it picks which close is
        /// reprinted.
        /// </summary>
        private readonly DateTime _closeDate;

        public FdxReprintGroundCloseRequestBuilder(FwsCredentials fwsCredentials, FdxAccountProperties accountProperties, DateTime closeDate)
        {
            _fwsCredentials = fwsCredentials;
            _accountProperties = accountProperties;
            _closeDate = closeDate;
        }

        /// <summary>
        /// Passing null selects the full list of six document types.
        /// </summary>
        public Fws.ReprintGroundCloseDocumentsRequest CreateRequest()
        {
            return CreateRequest(null);
        }

        /// <summary>
        /// Example: docType OP_950 gives a type list of just OP_950, and only Op950Detail is filled
        /// in. With no docType, the hazmat, delivery manifest, manifest and OP950 detail blocks are
        /// all set. COD_REPORT and MULTIWEIGHT_REPORT never get a format block.
        /// </summary>
        public Fws.ReprintGroundCloseDocumentsRequest CreateRequest(Fws.CloseDocumentType? docType)
        {
            Fws.ReprintGroundCloseDocumentsRequest request = new Fws.ReprintGroundCloseDocumentsRequest()
            {
                WebAuthenticationDetail = new Fws.WebAuthenticationDetail()
                {
                    ParentCredential = new Fws.WebAuthenticationCredential() { Key = _fwsCredentials.Key, Password = _fwsCredentials.Password },
                    UserCredential = new Fws.WebAuthenticationCredential() { Key = _accountProperties.FwsUserKey, Password = _accountProperties.FwsUserPwd }
                },
                ClientDetail = new Fws.ClientDetail() { AccountNumber = _accountProperties.FwsAccountNumber, MeterNumber = _accountProperties.MeterNumber },
                Version = new Fws.VersionId(),
                CloseDate = _closeDate,
                CloseDateSpecified = true,
                ReprintOption = Fws.ReprintGroundCloseDocumentsOptionType.BY_SHIP_DATE,
                ReprintOptionSpecified = true
            };

            // The specification has to exist before the type list is set and read by the Contains
            // checks below.
            request.CloseDocumentSpecification = new Fws.CloseDocumentSpecification();

            if (docType.HasValue)
            {
                request.CloseDocumentSpecification.CloseDocumentTypes = new Fws.CloseDocumentType[] { docType.Value };
            }
            else
            {
                request.CloseDocumentSpecification.CloseDocumentTypes = new Fws.CloseDocumentType[]
                {
                    Fws.CloseDocumentType.COD_REPORT,
                    Fws.CloseDocumentType.DETAILED_DELIVERY_MANIFEST,
                    Fws.CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION,
                    Fws.CloseDocumentType.MANIFEST,
                    Fws.CloseDocumentType.MULTIWEIGHT_REPORT,
                    Fws.CloseDocumentType.OP_950
                };
            }

            // Hazmat certification is requested as PDF, matching the Pdf encoding the provider
            // gives it.
            if (request.CloseDocumentSpecification.CloseDocumentTypes.Contains(Fws.CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION))
            {
                request.CloseDocumentSpecification.HazardousMaterialsCertificationDetail = new Fws.HazardousMaterialsCertificationDetail()
                {
                    Format = new Fws.CloseDocumentFormat() { ImageType = Fws.ShippingDocumentImageType.PDF, ImageTypeSpecified = true }
                };
            }

            if (request.CloseDocumentSpecification.CloseDocumentTypes.Contains(Fws.CloseDocumentType.DETAILED_DELIVERY_MANIFEST))
            {
                request.CloseDocumentSpecification.DetailedDeliveryManifestDetail = new Fws.DetailedDeliveryManifestDetail()
                {
                    Format = new Fws.CloseDocumentFormat() { ImageType = Fws.ShippingDocumentImageType.PDF, ImageTypeSpecified = true }
                };
            }

            // The manifest is requested as TEXT, matching the Text encoding the provider gives the
            // ground manifest.
            if (request.CloseDocumentSpecification.CloseDocumentTypes.Contains(Fws.CloseDocumentType.MANIFEST))
            {
                request.CloseDocumentSpecification.ManifestDetail = new Fws.ManifestDetail()
                {
                    Format = new Fws.CloseDocumentFormat() { ImageType = Fws.ShippingDocumentImageType.TEXT, ImageTypeSpecified = true }
                };
            }

            // OP950 is asked for as a PDF on OP_950 stock, the same format the ground close
            // request uses.
            if (request.CloseDocumentSpecification.CloseDocumentTypes.Contains(Fws.CloseDocumentType.OP_950))
            {
                request.CloseDocumentSpecification.Op950Detail = new Fws.Op950Detail()
                {
                    Format = new Fws.CloseDocumentFormat() { ImageType = Fws.ShippingDocumentImageType.PDF, ImageTypeSpecified = true, StockType = Fws.ShippingDocumentStockType.OP_950, StockTypeSpecified = true }
                };
            }

            return request;
        }
    }
}
