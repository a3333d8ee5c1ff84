/*
 * Runs a ground close with the carrier service for one account and stores the close documents that
 * come back as reports. Close builds an FdxService from the account's properties and asks it for
 * the close documents. It picks out the ground manifest, OP950 and detailed delivery manifest by
 * type and saves each under the site, account and close number. The report names it saves under
 * are the names FdxCloseDocumentProvider later looks up, so the two files must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.FDX.Integration.Common;
using WeltaZo.FDX.Integration.DataAccess;
using WeltaZo.FDX.Integration.Services;
using Fws = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;

namespace WeltaZo.FDX.Integration.Connection
{
    /// <summary>
    /// Close service connection
    /// </summary>
    internal class FdxCloseConnection : IFdxCloseConnection
    {
        public FdxCloseConnection()
        {
        }

        /// <summary>
        /// Closes the ground shipments and stores the returned close documents
        /// </summary>
        /// <param name="account">The account</param>
        /// <param name="closeNumber">Close number</param>
        public virtual void Close(Account account, string closeNumber)
        {
            using (FdxService fdxService = new FdxService(account.AccountProperties.Item as FdxAccountProperties))
            {
                // A null or empty result ends the close quietly: nothing is saved and no error is
                // raised.
                Fws.CloseDocument[] closeDocuments = fdxService.GroundCloseWithDocuments();
                if (closeDocuments != null && closeDocuments.Length != 0)
                {
                    // All reports from this close share one expiry at the last second of the 45th
                    // day from today. For example, if Today is midnight of day 1, then adding 45
                    // days gives midnight of day 46, and taking off one second gives 23:59:59 on
                    // day 45.
                    DateTime expirationDate = DateTime.Today.AddDays(45).AddSeconds(-1);

                    // One data-access instance serves all three saves and is disposed once they
                    // are done.
                    using (CloseReportDataAccess reportDataAccess = new CloseReportDataAccess())
                    {
                        // Ground manifest
                        Fws.CloseDocument manifest = closeDocuments.FirstOrDefault(x => x.Type == Fws.CloseDocumentType.MANIFEST);
                        // The manifest is saved whenever Parts is not null, so an empty Parts
                        // array still saves a zero-length report.
                        if (manifest != null && manifest.Parts != null)
                        {
                            List<byte> manifestBytes = new List<byte>();
                            foreach (Fws.ShippingDocumentPart part in manifest.Parts)
                            {
                                // Every part's image is appended in order, so a manifest split
                                // over several parts is stored as one byte array.
                                manifestBytes.AddRange(part.Image);
                            }
                            // Convert.ToInt32 turns a null close number into 0 and throws
                            // FormatException on non-numeric text, which would stop the remaining
                            // saves.
                            reportDataAccess.SaveReport(account.SiteName, account.AccountNumber, Convert.ToInt32(closeNumber), "Ground Manifest", manifestBytes.ToArray(), expirationDate);
                        }

                        // OP950
                        Fws.CloseDocument op950 = closeDocuments.FirstOrDefault(x => x.Type == Fws.CloseDocumentType.OP_950);
                        if (op950 != null && op950.Parts != null && op950.Parts.Length != 0)
                        {
                            // Only the first part is stored for OP950, and any further parts are
                            // dropped; the delivery manifest below follows the same rule.
                            reportDataAccess.SaveReport(account.SiteName, account.AccountNumber, Convert.ToInt32(closeNumber), "OP950", op950.Parts[0].Image, expirationDate);
                        }

                        // Detailed delivery manifest
                        Fws.CloseDocument deliveryManifest = closeDocuments.FirstOrDefault(x => x.Type == Fws.CloseDocumentType.DETAILED_DELIVERY_MANIFEST);
                        if (deliveryManifest != null && deliveryManifest.Parts != null && deliveryManifest.Parts.Length != 0)
                        {
                            reportDataAccess.SaveReport(account.SiteName, account.AccountNumber, Convert.ToInt32(closeNumber), "Detailed Delivery Manifest", deliveryManifest.Parts[0].Image, expirationDate);
                        }
                    }
                }
            }
        }
    }
}
