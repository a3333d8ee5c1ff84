/*
 * Fetches a stored package label and, when none is stored yet, asks the carrier server to
 * regenerate it, with exponential back-off between tries. GetLabelAsync drives the flow. LoadLabel
 * reads the label through crZ. RecoverLabelFromServer triggers crZ.csd for production meters and
 * then rereads through LoadLabel. IsValidLabel decides whether a result is usable. Retry count and
 * delay unit come from app settings, and labels for services coded FDXSP on plain paper get ^FWN
 * spliced in before the last ^XZ.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using WeltaZo.Carriers.Fdx.Fsms;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using LN;
using MK;

namespace crw
{
    internal class FdxLabelRetriever
    {
        #region Private Fields
        /// <summary>
        /// Shipment supplies the service code and the account lookup, and package supplies the
        /// identifiers used for every label read; all three are fixed at construction.
        /// </summary>
        protected readonly Shipment currentShipment;
        protected readonly Package currentPackage;
        protected readonly LabelType requestedLabelType;
        #endregion

        #region Constructors

        public FdxLabelRetriever(Shipment shipment, Package package, LabelType labelType)
        {
            currentShipment = shipment;
            currentPackage = package;
            requestedLabelType = labelType;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Tries the stored label first. If it is missing and the limit is one or less (zero or
        /// negative included), one server recovery runs at once. Otherwise each attempt first waits
        /// delayBase * 2^attempt milliseconds. With the defaults 6 and 50 the waits are 50, 100,
        /// 200, 400, 800 and 1600 ms, about 3.15 seconds in all. An expired label surfaces as
        /// LoadLabel's exception rather than the one at the end.
        /// </summary>
        public virtual async Task<PackageLabel> GetLabelAsync()
        {
            int attemptLimit = RetryAttempts;
            double delayBase = RetryAttemptUnit;
            PackageLabel result = LoadLabel();
            if (IsValidLabel( result))
            {
                return result;
            }
            if (attemptLimit <= 1)
            {
                result = RecoverLabelFromServer();
                if (IsValidLabel( result))
                {
                    return result;
                }
            }
            else
            {
                for (int attempt = 0; attempt < attemptLimit; attempt++)
                {
                    await Task.Delay(TimeSpan.FromMilliseconds(delayBase * Math.Pow(2, attempt)));
                    result = RecoverLabelFromServer();
                    if (IsValidLabel( result))
                    {
                        return result;
                    }
                }
            }
            throw new CarrierModuleException("No label available. Package label not found");
        }
        #endregion

        #region Protected Properties
        protected virtual int RetryAttempts
        {
            get
            {
                // Read on every access; a missing or non-integer FsmsLabelRetryAttempts setting
                // gives 6.
                string value = ConfigurationManager.AppSettings["FsmsLabelRetryAttempts"];
                if (!string.IsNullOrEmpty(value) && int.TryParse(value, out int result))
                {
                    return result;
                }
                return 6;
            }
        }

        protected virtual double RetryAttemptUnit
        {
            get
            {
                // Base delay in milliseconds for the back-off; the value is parsed in the current
                // culture, and a missing or unparsable setting gives 50.
                string value = ConfigurationManager.AppSettings["FsmsLabelRetryAttemptUnit"];
                if (!string.IsNullOrEmpty(value) && double.TryParse(value, out double result))
                {
                    return result;
                }
                return 50;
            }
        }
        #endregion

        #region Protected Methods
        protected virtual bool IsValidLabel(PackageLabel label)
        {
            if (label == null || label.Label == null || label.Label.Length == 0)
            {
                return false;
            }
            return true;
        }

        protected virtual PackageLabel RecoverLabelFromServer()
        {
            FdxAccountProperties properties = GetAccountProperties();
            // Only production meters are asked to regenerate; any other meter type, or properties
            // that are null or not FdxAccountProperties, yields null so the caller retries or
            // gives up.
            if (properties != null && properties.MeterType == FdxMeterType.Production)
            {
                cyZ.cRE server = cyZ.cRT.cRW(properties.ServerVersion);
                if (crZ.csb(currentPackage, crZ.csq(server)))
                {
                    crZ.csd(currentPackage, requestedLabelType, crZ.csq(server));
                    // The reread goes through the same expiry check and ^FWN handling as the first
                    // read, and it is non-null only when the label bytes are non-empty.
                    PackageLabel reply = LoadLabel();
                    if (reply != null)
                    {
                        return reply;
                    }
                }
                // Reached when crZ.csb rejects the package or the reread finds nothing; the
                // package identifier parts and tracking number go to crZ.csn before null is
                // returned.
                crZ.csn(currentPackage.PackageIdentifier.SiteName, currentPackage.PackageIdentifier.OrderNumber, currentPackage.PackageIdentifier.ShipmentNumber, currentPackage.PackageIdentifier.PackageNumber, string.Format("FSMS source label file not found for tracking {0}", currentPackage.ShipResult.TrackingNumber));
            }
            return null;
        }

        protected virtual PackageLabel LoadLabel()
        {
            PackageLabel label = crZ.cY(currentPackage.PackageIdentifier, requestedLabelType);
            if (label == null || label.Label == null || label.Label.Length == 0)
            {
                // With no stored label, a DateTime? from crZ.Bh at or before local now ends the
                // whole retrieval with an exception; no value or a future value just means nothing
                // yet.
                DateTime? label_available = crZ.Bh(currentPackage.PackageIdentifier);
                if (label_available.HasValue)
                {
                    TimeSpan label_available_at = label_available.Value.Subtract(DateTime.Now);
                    if (label_available_at.TotalMinutes <= 0)
                    {
                        throw new CarrierModuleException(String.Format("No label available. Package label expired at {0}", label_available.Value));
                    }
                }
                return null;
            }

            // The stored label is tied to this retriever's package before it is returned.
            label.PackageIdentifier = this.currentPackage.PackageIdentifier;
            label.Package = this.currentPackage;

            // Only NormalPaper labels for FDXSP services are altered; other label types pass
            // through as loaded.
            if (IsSmartPostService() && label.LabelType == LabelType.NormalPaper)
            {
                label.Label = InsertBeforeLabelEnd(label.Label, "^FWN");
            }
            return label;
        }

        protected virtual bool IsSmartPostService()
        {
            // Null-safe at each level; the prefix test ignores case, so "fdxsp..." also matches.
            return currentShipment.ShipResult != null
                && currentShipment.ShipResult.ShippingService != null
                && !string.IsNullOrEmpty(currentShipment.ShipResult.ShippingService.CarrierServiceCode)
                && currentShipment.ShipResult.ShippingService.CarrierServiceCode.StartsWith("FDXSP", StringComparison.InvariantCultureIgnoreCase);
        }

        private static byte[] InsertBeforeLabelEnd(byte[] source, string content)
        {
            if (source == null || source.Length == 0)
            {
                return source;
            }
            if (string.IsNullOrEmpty( content))
            {
                return source;
            }
            // Content is encoded as ASCII, so characters outside that range do not survive.
            return InsertBeforeLabelEnd(source, Encoding.ASCII.GetBytes(content));
        }
        private static byte[] InsertBeforeLabelEnd(byte[] source, byte[] content)
        {
            if (source == null || source.Length == 0)
            {
                return source;
            }
            if (content == null || content.Length == 0)
            {
                return source;
            }
            StringBuilder builder = new StringBuilder();
            // Scans backwards, prepending each byte as a char, until the gathered tail contains
            // ^XZ; startIndex then sits on the '^'. For a label ending "^FS^XZ\r\n", the tail
            // grows "\n", "\r\n", "Z\r\n", "XZ\r\n", "^XZ\r\n", and inserting there gives
            // "^FS^FWN^XZ\r\n".
            int startIndex = source.Length - 1;
            for (; startIndex > 0; startIndex--)
            {
                builder.Insert(0, Convert.ToChar(source[startIndex]));
                if (builder.ToString().Contains("^XZ"))
                {
                    break;
                }
            }
            // Index 0 is never examined, so a label without ^XZ, or one whose only ^XZ starts at
            // byte 0, is returned unchanged.
            if (startIndex > 0)
            {
                List<byte> list = source.ToList();
                list.InsertRange(startIndex, content);
                return list.ToArray();
            }
            return source;
        }

        protected virtual FdxAccountProperties GetAccountProperties()
        {
            // Without stored properties the account is handed to cvG.YS.crL; stored properties of
            // another type come back as null through the as cast.
            Account account = at.dD.dK.eA(currentShipment.ShipmentIdentifier.SiteName).mh(currentShipment.SiteAccount);
            if (account.AccountProperties == null || account.AccountProperties.Item == null)
            {
                return cvG.YS.crL(account);
            }
            return account.AccountProperties.Item as FdxAccountProperties;
        }
        #endregion
    }
}
