/*
 * Reads, deletes and bulk-clears stored package labels, each one keyed by the package's site name,
 * order number, shipment number and package number. GetPackageLabel builds a Base64 PackageLabel,
 * checks the stored document's expiry time and then loads the document, throwing
 * CarrierModuleException if it has expired or is empty. ClearPackageLabel removes one package's
 * document, and ClearSiteLabels cleans up every document for a site. Each method opens and
 * disposes its own zq.ShippingDocumentTBL, so no state is kept between calls.
 */
using WeltaZo.Core;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using System;
using Shipment = WeltaZo.Core.Shipment;

namespace DalsalorConnector
{
    /// <summary>
    /// Shipping helper.
    /// </summary>
    internal sealed class PackageHelper
    {
        static PackageHelper()
        {
        }

        /// <summary>
        /// The private constructor stops instances from being made, so callers use only the static
        /// members.
        /// </summary>
        private PackageHelper()
        {
        }

        public static PackageLabel GetPackageLabel(Shipment shipment, Package package, LabelType labelType)
        {
            // Identity, package and label type are set before any lookup, and Label is filled in
            // later. The encoding is fixed to Base64 here rather than read from the stored
            // document.
            var packageLabel = new PackageLabel()
            {
                PackageIdentifier = package.PackageIdentifier,
                Package = package,
                LabelType = labelType,
                Encoding = LabelEncoding.Base64
            };

            using (var helper = new zq.ShippingDocumentTBL())
            {
                var expiration = helper.getDocumentExpiresAtTime(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);

                // If no expiry time is stored, no expiry check is made and the document is read
                // directly.
                if (expiration.HasValue)
                {
                    var remains = expiration.Value.Subtract(DateTime.Now);
                    // The exact expiry moment already counts as expired. With an expiry of 10:00,
                    // a call at 10:00:00 or later gives a remaining time of zero or less and
                    // throws before any document is read.
                    if (remains.TotalMinutes <= 0)
                    {
                        throw new CarrierModuleException($"No label available. Package label expired at {expiration.Value}");
                    }
                }

                packageLabel.Label = helper.getDocument(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);

                // A null document and a zero-length document are both reported as not found.
                if (packageLabel.Label == null || packageLabel.Label == null || packageLabel.Label.Length == 0)
                {
                    throw new CarrierModuleException($"No label available. Package label not found");
                }
            }

            return packageLabel;
        }

        public static void ClearPackageLabel(Shipment shipment, Package package)
        {
            using (var helper = new zq.ShippingDocumentTBL())
            {
                helper.RemoveDocument(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);
            }
        }

        /// <summary>
        /// Removes stored documents for the whole site in one call, instead of going package by
        /// package as ClearPackageLabel does.
        /// </summary>
        public static void ClearSiteLabels(string siteName)
        {
            using (var helper = new zq.ShippingDocumentTBL())
            {
                helper.CleanupShippingDocuments(siteName);
            }
        }
    }
}
