/*
 * Reads SDS account properties for a shipment's account, tells whether that account is of type
 * "MRL", and returns a package's label from the shipping document cache. A missing label is
 * reported as expired or as not found, based on its stored expiry time.
 */
using System;
using System.Linq;
using System.Text;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Managers;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using zq;

namespace bwj
{
    internal class Label
    {
        static Label()
        {
        }

        private Label()
        {
        }

        public static bool IsMarketReadyAccount(WeltaZo.Core.Shipment shipment)
        {
            var sdsAccountProperties = GetShiptAccountPropertiesByAccount(shipment);
            // The comparison ignores case. A null properties object gives false.
            return sdsAccountProperties != null && string.Compare(sdsAccountProperties.AccountTypeCode, "MRL", true) == 0;
        }

        public static SdsAccountProperties GetShiptAccountPropertiesByAccount(WeltaZo.Core.Shipment shipment)
        {
            var accountManager = at.dD.dK.eA(shipment.SiteName);
            var account = accountManager.GetAccount(shipment.ShipmentInfo.SiteAccount);

            // When the account has no cached property item, the properties are loaded from SDS
            // account data. A cached item of another type yields null because of the "as" cast.
            if (account.AccountProperties == null || account.AccountProperties.Item == null)
            {
                return WeltaZo.Carriers.Sds.Data.SdsAccountData.GetAccountProperties(account);
            }
            else
            {
                return account.AccountProperties.Item as SdsAccountProperties;
            }

        }

        /// <summary>
        /// Retrieves a label from the cache for the package specified
        /// </summary>
        public static PackageLabel GetLabel(WeltaZo.Core.Shipment shipment, Package package)
        {
            using (var db = new ShippingDocumentTBL())
            {
                var labelBuffer = db.getDocument(shipment.SiteName, shipment.OrderNumber, shipment.ShipmentNumber, package.PackageIdentifier.PackageNumber);
                // An empty buffer is treated the same as a missing label.
                if (labelBuffer == null || labelBuffer.Length == 0)
                {
                    // No label was found in the cache
                    var expiredAt = db.getDocumentExpiresAtTime(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);
                    if (expiredAt != null)
                    {
                        // The expiry time is compared with local time. For example, a label that
                        // expired 10 minutes ago gives about -10 minutes and the "expired"
                        // message. A future expiry, or no expiry time, falls through to "not
                        // found".
                        var duration = expiredAt.Value.Subtract(DateTime.Now);
                        if (duration.TotalMinutes <= 0)
                        {
                            throw new CarrierModuleException(string.Format(@"No label available. Package label expired at {0}", expiredAt.Value));
                        }
                    }
                    throw new CarrierModuleException(@"No label available. Package label not found");
                }

                // Cached labels are always returned as ZPL II thermal direct labels, wrapping the
                // cached bytes.
                var packageLabel = new PackageLabel
                {
                    Encoding = LabelEncoding.ZPLII,
                    Label = labelBuffer,
                    LabelType = LabelType.ThermalDirect,
                    Package = package,
                    PackageIdentifier = package.PackageIdentifier
                };
                return packageLabel;
            }
        }
    }
}
