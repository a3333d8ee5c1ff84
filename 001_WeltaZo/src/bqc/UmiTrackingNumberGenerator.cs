using System;
using WeltaZo.Core;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

using Shipment = WeltaZo.Core.Shipment;

namespace bqc
{
    /// <summary>
    /// The tracking number and mail manifest id of a domestic UMI package. The tracking number is
    /// the USPS package barcode with routing, built as the POS one is: 420 and the ship-to ZIP, the
    /// channel (92 for a 9-digit mailer id, 93 for a 6-digit one), the service type code of the UMI
    /// service map, the account's mailer id, the ship date (year digit and day of year), the
    /// account's next sequence number (rstSiteAccountUmi, from TrackingNumberBegin again after
    /// TrackingNumberEnd) and the check digit. The manifest id is the account's mailer alpha code
    /// and the package's id.
    /// </summary>
    internal class UmiTrackingNumberGenerator : App.Shipping.Support.ShipmentPackageBase
    {
        public UmiTrackingNumberGenerator(Shipment shipment, Package package)
            : base(shipment, package)
        {
        }

        public override string BuildProNumber()
        {
            var properties = GetAccountProperties();
            string sequence = NextSequence(properties);
            string mailerId = (properties.MailerId ?? string.Empty).Trim();
            var service = new bsz.UmiDalsalorReadyService(Shipment.SiteName, ShippingService.SiteServiceCode);

            string barcode = string.Concat(
                mailerId.Length == 6 ? "93" : "92",
                service.ServiceTypeCode,
                mailerId,
                string.Format("{0}{1:d3}", Package.ShipDateTime.Date.Year % 10, Package.ShipDateTime.Date.DayOfYear),
                sequence.PadLeft(mailerId.Length == 6 ? 10 : 7, '0'));

            string zip = Shipment.ShipmentInfo.ShipToAddress.PostalCode ?? string.Empty;
            return string.Concat("420", zip.Length < 5 ? zip.PadRight(5, '0') : zip.Substring(0, 5), barcode, byk.PosBarcodeGenerator.CalculateCheckDigit(barcode));
        }

        public string BuildManifestId()
        {
            return string.Concat(GetAccountProperties().MailerAlphaCode, WeltaZo.Carriers.Umi.UmiDataAccess.GetPackageID(Package.PackageIdentifier).ToString("d10"));
        }

        private UmiAccountProperties GetAccountProperties()
        {
            var properties = GetVendorProperties<UmiAccountProperties>() ?? UmiAccountManager.GetAccountProperties(VendorProperties);
            if (properties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.UmiAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            return properties;
        }

        private string NextSequence(UmiAccountProperties properties)
        {
            const string update = @"
                    update rstSiteAccountUmi set
                        TrackingNumberCurrent = case when coalesce(TrackingNumberCurrent, ?) = ? then ? else cast(coalesce(TrackingNumberCurrent, ?) as bigint) + 1 end
                    from rstSites
                        inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
                        inner join rstSiteAccountUmi on SiteAccountID = SiteAccount_ID";
            var parameters = new StatementParameters();
            parameters.Add("@Begin", properties.TrackingNumberBegin);
            parameters.Add("@End", properties.TrackingNumberEnd);
            parameters.Add("@Restart", properties.TrackingNumberBegin);
            parameters.Add("@Current", properties.TrackingNumberBegin);
            parameters.Add("@SiteName", Shipment.SiteName);
            parameters.Add("@AccountNumber", VendorProperties.AccountNumber);
            Database.ExecuteNonQuery(DataSources.WeltaZo, update, parameters);

            const string select = @"
                    select TrackingNumberCurrent
                    from rstSites
                        inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
                        inner join rstSiteAccountUmi on SiteAccountID = SiteAccount_ID";
            var key = new StatementParameters();
            key.Add("@SiteName", Shipment.SiteName);
            key.Add("@AccountNumber", VendorProperties.AccountNumber);
            object current = Database.ExecuteScalar(DataSources.WeltaZo, select, key);
            if (current == null || current == DBNull.Value)
            {
                throw new CarrierModuleException("Unable to generate a UMI tracking number");
            }
            return current.ToString();
        }
    }
}
