/*
 * Builds three close request messages for the carrier web service proxy: cpd a ground close with
 * documents, cpf a SmartPostCloseRequest, and cpg a reprint of ground close documents. Each class
 * is built from a carrier credential and the account properties, and each WS call returns a new
 * request. Every request carries a parent credential from the credential object, plus a user
 * credential, account number and meter number from the account properties. The builders only fill
 * in objects; no service call is made here.
 */
using System;
using System.Linq;
using cwp;
using WeltaZo.Integration.DataObjects.Management;
using cmx = cwp.FdxCredential;

namespace cxP
{
    internal class cpd
    {
        /// <summary>
        /// cpe supplies the parent credential's key and password. WP supplies the user credential
        /// and the account and meter numbers.
        /// </summary>
        private readonly cmx cpe;
        private readonly FdxAccountProperties WP;

        public cpd(cmx fwsCredentials, FdxAccountProperties accountProperties)
        {
            cpe = fwsCredentials;
            WP = accountProperties;
        }

        /// <summary>
        /// Each call builds a new request, so every call takes a fresh transaction id and the
        /// current local time as the close date.
        /// </summary>
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.GroundCloseWithDocumentsRequest WS()
        {
            var retVal = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.GroundCloseWithDocumentsRequest();
            retVal.WebAuthenticationDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.WebAuthenticationDetail
            {
                ParentCredential = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.WebAuthenticationCredential
                {
                    Key = cpe.Key,
                    Password = cpe.Password
                },
                UserCredential = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.WebAuthenticationCredential
                {
                    Key = WP.FwsUserKey,
                    Password = WP.FwsUserPwd
                },
            };
            // The account and meter numbers come from the same account properties as the user
            // credential, so one FdxAccountProperties fixes the whole client identity of the
            // request.
            retVal.ClientDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ClientDetail
            {
                AccountNumber = WP.FwsAccountNumber,
                MeterNumber = WP.MeterNumber,
            };
            retVal.TransactionDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.TransactionDetail
            {
                CustomerTransactionId = Ex.IdentifierGenerator.ES(7),
            };
            retVal.Version = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.VersionId();
            retVal.CloseDate = DateTime.Now;
            // The proxy fields follow the Specified-flag pattern, in which a value-type field is
            // sent only when its flag is true. Without this line the close date would be left out.
            retVal.CloseDateSpecified = true;

            retVal.CloseDocumentSpecification = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentSpecification();
            // The manifest is requested as TEXT, which matches the Text encoding coP gives Ground
            // Manifest. The detailed delivery manifest and OP950 are requested as PDF.
            retVal.CloseDocumentSpecification.ManifestDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ManifestDetail() {
                Format = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentFormat
                {
                    ImageType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ShippingDocumentImageType.TEXT,
                    ImageTypeSpecified = true
                }
            };
            retVal.CloseDocumentSpecification.DetailedDeliveryManifestDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.DetailedDeliveryManifestDetail()
            {
                Format = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentFormat
                {
                    ImageType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ShippingDocumentImageType.PDF,
                    ImageTypeSpecified = true
                }
            };
            // OP950 also needs the OP_950 stock type, again paired with its Specified flag.
            retVal.CloseDocumentSpecification.Op950Detail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.Op950Detail()
            {
                Format = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentFormat
                {
                    ImageType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ShippingDocumentImageType.PDF,
                    ImageTypeSpecified = true,
                    StockType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ShippingDocumentStockType.OP_950,
                    StockTypeSpecified= true,
                }
            };
            // This list decides which documents come back. COD_REPORT is listed without a format
            // detail, and HAZARDOUS_MATERIALS_CERTIFICATION is not requested in this close.
            retVal.CloseDocumentSpecification.CloseDocumentTypes = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType[]
            {
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.MANIFEST,
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.OP_950,
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.COD_REPORT,
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.DETAILED_DELIVERY_MANIFEST
            };

            return retVal;
        }
    }

    internal class cpf
    {
        private readonly cmx cpe;
        private readonly FdxAccountProperties WP;

        public cpf(cmx fwsCredentials, FdxAccountProperties accountProperties)
        {
            cpe = fwsCredentials;
            WP = accountProperties;
        }

        /// <summary>
        /// Unlike the ground close, this request sets no close date and no document specification.
        /// It only adds the account's hub id to the shared credential and client fields.
        /// </summary>
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.SmartPostCloseRequest WS()
        {
            var retVal = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.SmartPostCloseRequest();
            retVal.WebAuthenticationDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.WebAuthenticationDetail
            {
                ParentCredential = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.WebAuthenticationCredential
                {
                    Key = cpe.Key,
                    Password = cpe.Password
                },
                UserCredential = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.WebAuthenticationCredential
                {
                    Key = WP.FwsUserKey,
                    Password = WP.FwsUserPwd
                },
            };
            retVal.ClientDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ClientDetail
            {
                AccountNumber = WP.FwsAccountNumber,
                MeterNumber = WP.MeterNumber,
            };
            retVal.TransactionDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.TransactionDetail
            {
                CustomerTransactionId = Ex.IdentifierGenerator.ES(7),
            };
            retVal.Version = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.VersionId();

            retVal.HubId = WP.FwsHubID;

            return retVal;
        }
    }
    internal class cpg
    {
        private readonly cmx cpe;
        private readonly FdxAccountProperties WP;
        /// <summary>
        /// The close date is fixed at construction and sent as the request's CloseDate, so every WS
        /// call on one instance asks for the same date.
        /// </summary>
        private readonly DateTime cph;

        public cpg(cmx fwsCredentials, FdxAccountProperties accountProperties, DateTime closeDate)
        {
            cpe = fwsCredentials;
            WP = accountProperties;
            this.cph = closeDate;
        }

        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ReprintGroundCloseDocumentsRequest WS()
        {
            // Null means no single type was chosen, which selects the six-type default list below.
            return WS(null);
        }

        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ReprintGroundCloseDocumentsRequest WS(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType? docType)
        {
            // The credential and client blocks are built the same way as in cpd and cpf. Only the
            // close date, the reprint option and the document specification differ.
            var retVal = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ReprintGroundCloseDocumentsRequest();
            retVal.WebAuthenticationDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.WebAuthenticationDetail
            {
                ParentCredential = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.WebAuthenticationCredential
                {
                    Key = cpe.Key,
                    Password = cpe.Password
                },
                UserCredential = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.WebAuthenticationCredential
                {
                    Key = WP.FwsUserKey,
                    Password = WP.FwsUserPwd
                },
            };
            retVal.ClientDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ClientDetail
            {
                AccountNumber = WP.FwsAccountNumber,
                MeterNumber = WP.MeterNumber,
            };
            retVal.Version = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.VersionId();
            retVal.CloseDate = cph;
            retVal.CloseDateSpecified = true;
            // Documents are selected by ship date, which is cph, not by a close number.
            retVal.ReprintOption = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ReprintGroundCloseDocumentsOptionType.BY_SHIP_DATE;
            retVal.ReprintOptionSpecified = true;

            retVal.CloseDocumentSpecification = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentSpecification();
            // A given type replaces the default list entirely. Example: WS(MANIFEST) yields a
            // one-item list, so of the format blocks below only ManifestDetail is set, with TEXT.
            if (docType != null)
            {
                retVal.CloseDocumentSpecification.CloseDocumentTypes = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType[]
                {
                    docType.Value
                };
            }
            else
            {
                // The default set adds HAZARDOUS_MATERIALS_CERTIFICATION and MULTIWEIGHT_REPORT,
                // which the ground close in cpd does not request. COD_REPORT and
                // MULTIWEIGHT_REPORT get no format detail below.
                retVal.CloseDocumentSpecification.CloseDocumentTypes = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType[]
                {
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.COD_REPORT,
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.DETAILED_DELIVERY_MANIFEST,
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION,
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.MANIFEST,
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.MULTIWEIGHT_REPORT,
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.OP_950,
                };
            }

            // Each format detail is attached only when its type is in the list, so a single-type
            // reprint carries no detail for other types. The formats match cpd's, with the
            // hazardous certificate added as PDF.
            if (retVal.CloseDocumentSpecification.CloseDocumentTypes.Contains(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION))
            {
                retVal.CloseDocumentSpecification.HazardousMaterialsCertificationDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.HazardousMaterialsCertificationDetail()
                {
                    Format = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentFormat
                    {
                        ImageType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ShippingDocumentImageType.PDF,
                        ImageTypeSpecified = true
                    }
                };
            }

            if (retVal.CloseDocumentSpecification.CloseDocumentTypes.Contains(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.DETAILED_DELIVERY_MANIFEST))
            {
                retVal.CloseDocumentSpecification.DetailedDeliveryManifestDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.DetailedDeliveryManifestDetail()
                {
                    Format = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentFormat
                    {
                        ImageType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ShippingDocumentImageType.PDF,
                        ImageTypeSpecified = true
                    }
                };
            }
            if (retVal.CloseDocumentSpecification.CloseDocumentTypes.Contains(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.MANIFEST))
            {
                retVal.CloseDocumentSpecification.ManifestDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ManifestDetail()
                {
                    Format = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentFormat
                    {
                        ImageType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ShippingDocumentImageType.TEXT,
                        ImageTypeSpecified = true
                    }
                };
            }

            // OP950 is the only type here that also sets a stock type.
            if (retVal.CloseDocumentSpecification.CloseDocumentTypes.Contains(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.OP_950))
            {
                retVal.CloseDocumentSpecification.Op950Detail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.Op950Detail()
                {
                    Format = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentFormat
                    {
                        ImageType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ShippingDocumentImageType.PDF,
                        ImageTypeSpecified = true,
                        StockType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ShippingDocumentStockType.OP_950,
                        StockTypeSpecified = true,
                    }
                };
            }

            // Only the constructor arguments are read from the instance, so repeated WS calls
            // differ only in the requested types.
            return retVal;
        }
    }
}
