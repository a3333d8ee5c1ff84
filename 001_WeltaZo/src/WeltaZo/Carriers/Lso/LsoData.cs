/*
 * Manages LSO labels for shipments. IsNonSmartLabel decides the label kind from the account and
 * the shipped or requested service. The instance methods save, fetch and void stored label bytes
 * and read close information through LsoDac, opening and disposing one LsoDac per call. An
 * account's LSO properties come from account retrieval, falling back to carrier defaults when the
 * account has none.
 */
using WeltaZo.Integration.Resources.Extensions;
using WeltaZo.Integration.Resources.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Carriers.Data;
using WeltaZo.DataAccess;
using DSDV = WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Carriers.Lso
{
    internal class LsoData
    {
        /// <summary>
        /// Simple accounts always answer true. A shipped shipment answers true only when its actual
        /// carrier service code is LSOP. An unshipped shipment returns IsSmartLabel of the
        /// LsoRetrieval built from its requested site service code.
        /// </summary>
        public static bool IsNonSmartLabel(Shipment shipment)
        {
            var lsoAccount = GetLsoAccount(shipment);
            // Comparing with true lets an unset (null) IsSimple count as not simple.
            if (lsoAccount.IsSimple == true)
                return true;

            if (shipment.ShipResult != null)
            {
                return shipment.ShipResult.ShippingService.CarrierServiceCode == "LSOP";
            }
            else
            {
                var service = new LsoRetrieval(shipment.ShipmentIdentifier.SiteName, GetLsoServiceCode(shipment));
                if (service.IsSmartLabel)
                    return true;
                return false;
            }
        }

        public void SaveLabel(Common.Package package, IEnumerable<byte[]> ascii, LabelType labelType)
        {
            try
            {
                // The label parts are joined end to end, in the order given, into one byte buffer.
                var buffer = Merge(ascii.ToArray()).ToArray();
                using (var dac = new LsoDac())
                {
                    // The stored close date is six days after the ship date, at midnight. For
                    // example, a package shipped at 14:30 on day X is stored with day X+6 at
                    // 00:00.
                    var closeDate = package.ShipmentInfo.ShipDateTime.Date.AddDays(6);
                    dac.SaveLabel(package.PackageIdentifier.SiteName,
                                  package.PackageIdentifier.OrderNumber,
                                  package.PackageIdentifier.ShipmentNumber,
                                  package.PackageIdentifier.PackageNumber,
                                  buffer,
                                  labelType,
                                  closeDate);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown with its original stack, so callers
                // still see the failure.
                var logger = new SimpleLogging();
                logger.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// The label is looked up by the shipment's site, order and shipment number plus the
        /// package number.
        /// </summary>
        public byte[] GetLabel(WeltaZo.Core.Shipment shipment, Package package, LabelType labelType)
        {
            using (var dac = new LsoDac())
            {
                return dac.GetLabel(shipment.ShipmentInfo.ShipmentIdentifier.SiteName,
                                    shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber,
                                    shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber,
                                    package.PackageIdentifier.PackageNumber);
            }
        }

        public void MarkLabelVoid(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            using (var dac = new LsoDac())
            {
                dac.MarkLabelVoid(siteName, orderNumber, shipmentNumber, packageNumber);
            }
        }

        /// <summary>
        /// Returns null when the data layer yields no value for this package.
        /// </summary>
        public DateTime? GetCloseNumber(PackageIdentifier packageIndentifier)
        {
            using (var dac = new LsoDac())
            {
                return dac.GetCloseNumber(packageIndentifier.SiteName,
                                           packageIndentifier.OrderNumber,
                                           packageIndentifier.ShipmentNumber,
                                           packageIndentifier.PackageNumber);
            }
        }

        /// <summary>
        /// Yields lazily. Nothing is copied until the caller enumerates the result, as SaveLabel
        /// does with ToArray.
        /// </summary>
        private IEnumerable<byte> Merge(params byte[][] arrays)
        {
            foreach (byte[] array in arrays)
            {
                foreach (byte value in array)
                    yield return value;
            }
        }

        private static LsoAccountProperties GetLsoAccount(Shipment shipment)
        {
            var accountRetrieval = Common.Env.Current.GetAccountRetrieval(shipment.SiteAccount.SiteName);
            var account = accountRetrieval.GetAccount(shipment.SiteAccount);
            if (account.AccountProperties == null || account.AccountProperties.Item == null)
            {
                // Accounts without LSO properties get the carrier's default properties instead of
                // an error.
                return LsoAccountDefaults.GetCarrierDefaultAccount(account);
            }

            return account.AccountProperties.Item as LsoAccountProperties;
        }

        private static string GetLsoServiceCode(Shipment shipment)
        {
            // An empty code is returned when the requested service is not a SiteService.
            var service = shipment.RequestedService.Item as SiteService;
            if (service == null)
                return string.Empty;
            return service.SiteServiceCode;
        }
    }
}
