/*
 * Adapts the carrier connection class crq to the gateway's rating and close interfaces. cwS builds
 * one crq from the account properties, keeps it for its whole lifetime, passes each Rate call
 * straight to it, and disposes it through the usual dispose pattern. cwV opens a new crq for each
 * close and fetches the close documents from it. It then stores up to three of them, the ground
 * manifest, OP950 and detailed delivery manifest, in the closing document store under the
 * account's site, account number and close number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using cwp;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using Newtonsoft.Json;

namespace cxP
{
    internal class cwS : WeltaZo.Integration.Gateways.IPackageRater, IDisposable
    {
        /// <summary>
        /// Set once Ai has run, from either Dispose or the finalizer, so a second Dispose call does
        /// not dispose cwT again.
        /// </summary>
        private bool K;
        protected readonly crq cwT;

        public cwS(FdxAccountProperties accountProperties)
        {
            cwT = new crq(accountProperties);
        }

        public void Rate(string siteName, SiteService siteService, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo packageInfo, ref PackageRate packageRate, DateTime shipDate)
        {
            cwT.aEs(siteName, siteService, shipFrom, shipTo, packageInfo, ref packageRate, shipDate);
        }

        public void Dispose()
        {
            Ai(true);
            GC.SuppressFinalize(this);
        }

        public void Ai(bool disposing)
        {
            if (!K)
            {
                if (disposing)
                {
                    // The empty using block just calls Dispose on cwT. It runs only when disposing
                    // is true, so the finalizer path leaves cwT alone.
                    using (cwT)
                    {
                    }
                }
            }
            K = true;
        }

        ~cwS()
        {
            Ai(false);
        }
    }

    internal class cwV : WeltaZo.Integration.Gateways.ICloseProcessor
    {
        public cwV()
        {
        }

        public virtual void ProcessClose(Account account,
            string closeNumber)
        {
            // The crq lives only for this call. The as cast yields null when the account's
            // property item is not FdxAccountProperties.
            using (var fwsConnection = new crq((account.AccountProperties.Item as FdxAccountProperties)))
            {

                var closeDocs = fwsConnection.cnX();
                if (closeDocs != null && closeDocs.Length > 0)
                {
                    // This is the last second of the day 44 days from today: run at any hour on
                    // day 0, it gives 23:59:59 on day 44. coW fills this same argument with today
                    // plus seven days.
                    DateTime closeDateTime = DateTime.Today.AddDays(45).AddSeconds(-1);

                    using (var UploadReport = new WeltaZo.DataAccess.ClosingDocumentCollection())
                    {
                        // Ground Manifest
                        var groundManifest = closeDocs.FirstOrDefault(x => x.Type == CloseDocumentType.MANIFEST);
                        if (groundManifest != null)
                        {
                            var manifestReport = new List<byte>();
                            // The images of all parts are joined in order into one byte array. For
                            // the other two documents only the first part is kept.
                            foreach (var part in groundManifest.Parts)
                            {
                                manifestReport.AddRange(part.Image);
                            }
                            // Convert.ToInt32 throws on a non-numeric close number and gives 0 for
                            // null. These names must match, letter for letter, the names coP looks
                            // up.
                            UploadReport.StoreClosingDocument(account.SiteName, account.AccountNumber,
                                Convert.ToInt32(closeNumber), "Ground Manifest", manifestReport.ToArray(), closeDateTime);
                        }

                        // OP950
                        var op950 = closeDocs.FirstOrDefault(x => x.Type == CloseDocumentType.OP_950);
                        if (op950 != null && op950.Parts != null && op950.Parts.Length > 0)
                        {
                            UploadReport.StoreClosingDocument(account.SiteName, account.AccountNumber,
                               Convert.ToInt32(closeNumber), "OP950", op950.Parts[0].Image,
                               closeDateTime);
                        }

                        //Detailed Delivery Manifest
                        var detailedDeliveryManifest = closeDocs.FirstOrDefault(x => x.Type == CloseDocumentType.DETAILED_DELIVERY_MANIFEST);
                        if (detailedDeliveryManifest != null && detailedDeliveryManifest.Parts != null && detailedDeliveryManifest.Parts.Length > 0)
                        {
                            UploadReport.StoreClosingDocument(account.SiteName, account.AccountNumber,
                              Convert.ToInt32(closeNumber), "Detailed Delivery Manifest", detailedDeliveryManifest.Parts[0].Image,
                              closeDateTime);
                        }
                    }
                }
            }
        }
    }
}
