/*
 * Serves container package labels out of the label image cache and manages that cache.
 * CreateContainerLabel opens an ImageRepository and rejects the package if its cached label has an
 * expiration time that has passed. It then loads the label by the package's site, order, shipment
 * and package numbers and wraps it in a Base64 PackageLabel. EraseContainerLabel removes the
 * cached labels for the same four-part key, and CopyUpgLabelFile asks the repository to copy a
 * site's manifest label. Each method opens and disposes its own repository, so the calls share no
 * state.
 */
using System;
using System.Linq;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo
{
	//UPG5646928 - Start Container
	/// <summary>
	/// Container Label Handler
	/// </summary>
	internal sealed class UpgContainerExtension
    {
        /// <summary>
        /// Private so the class is used only through its static methods.
        /// </summary>
        private UpgContainerExtension()
        {
        }

        /// <summary>
        /// Creates the container label from the cached package label
        /// </summary>
        /// <param name="shipment">Shipment</param>
        /// <param name="package">Package</param>
        /// <param name="labelType">LabelType</param>
        public static PackageLabel CreateContainerLabel(Core.Shipment shipment, Package package, LabelType labelType)
        {
            PackageLabel packageLabel = new PackageLabel { PackageIdentifier = package.PackageIdentifier, Package = package };

            //MGD 5634268 - Start Container Label Caching
            packageLabel.LabelType = labelType;
            // The encoding is set to Base64 whatever label type is requested.
            packageLabel.Encoding = LabelEncoding.Base64;
            using (var imageRepository = new ImageRepository())
            {
                // A null expiration means no expiry is recorded for the package, and the time
                // check below is skipped.
                var imageLabelExpiration = imageRepository.GetLabelExpiration(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);
                if (imageLabelExpiration.HasValue)
                {
                    var elapsedSpan = imageLabelExpiration.Value.Subtract(DateTime.Now);
                    // The label counts as expired when its expiration is now or earlier: an
                    // expiration of 10:00 checked at 10:05 gives -5 minutes and throws.
                    if (elapsedSpan.TotalMinutes <= 0)
                    {
                        throw new CarrierModuleException(string.Format("No label available. Package label expired at {0}", imageLabelExpiration.Value));
                    }
                }
                // Read with the same key as the expiration, and only after the expiry check has
                // passed.
                packageLabel.Label = imageRepository.GetLabel(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);

                // A null or zero-length label counts as not cached and is raised as an error
                // instead of being returned.
                if (packageLabel.Label == null || packageLabel.Label == null || packageLabel.Label.Length == 0)
                {
                    throw new CarrierModuleException("No label available. Package label not found");
                }
            }
            //MGD 5634268 - End

            return packageLabel;
        }

        /// <summary>
        /// Uses the same site, order, shipment and package key as CreateContainerLabel.
        /// </summary>
        public static void EraseContainerLabel(Core.Shipment shipment, Package package)
        {
            using (var imageRepository = new ImageRepository())
            {
                // we don't know which label type is being erased, don't pass it
                imageRepository.RemoveLabels(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);
            }
        }

        /// <summary>
        /// Copies the manifest label file of the site
        /// </summary>
        /// <param name="siteName">string</param>
        public static void CopyUpgLabelFile(string siteName)
        {
            using (var imageRepository = new ImageRepository())
            {
                imageRepository.CopyManifestLabel(siteName);
            }
        }
    }
    //UPG5646928 - End Container	
}
