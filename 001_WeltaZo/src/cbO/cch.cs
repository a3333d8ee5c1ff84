/*
 * Plugs this carrier into the shipping framework. Each factory override returns a new
 * carrier-specific object for closing, account storage, rating, shipping, labels, close
 * transmission and validation. Labels are split by type between the GEN data label and
 * GenericLabelBuilder. The account message pair exposes the installed licence as coded messages.
 * When a message key acknowledging a reset arrives, it clears the account's PRO number range both
 * in storage and on the loaded account properties.
 */
using System.Linq;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;

namespace cbO
{
    internal class cch : ShippingServices.CarrierModule
    {
        public override ShippingServices.CloseProcessor GetCloseProcessor()
        {
            return new WeltaZo.AppModules.Gen.GenCloseAllocation();
        }

        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new GenAccountRepository();
        }

        public override ShippingServices.PackageShipper GetPackageShipper(Shipment shipment, Package package)
        {
            return new WeltaZo.AppModules.Gen.GenPackageRate(shipment, package);
        }

        public override ShippingServices.ShipmentShipper GetShipmentShipper(Shipment shipment)
        {
            return new FreightCarrierShipment(shipment);
        }

        public override PackageLabel GetPackageLabel(Shipment shipment, Package package, LabelType labelType)
        {
            // The data label types are written by the GEN data label; the printer languages by the thermal one.
            if (labelType == LabelType.Xml || labelType == LabelType.Json || labelType == LabelType.Csv)
            {
                return CreatePackageLabel(package.PackageIdentifier, new WeltaZo.AppModules.Gen.GenLabel(shipment, package, labelType).CreateLabel());
            }
            // Eltron, Zebra and Datamax render here; any other type makes BuildLabel throw
            // CarrierModuleException.
            var xsoRequestPayload = new GenericLabelBuilder(shipment, package, labelType);
            return CreatePackageLabel(package.PackageIdentifier, xsoRequestPayload.BuildLabel());
        }

        public override ShippingServices.CloseTransmitter GetCloseTransmitter()
        {
            return new WeltaZo.AppModules.Gen.GenCarrierClose(CarrierName);
        }

        public override qg.rh cT(qg.qZ context)
        {
            return new ccB.FreightCarrierValidationCollection(context);
        }

        /// <summary>
        /// The installed licence of the configured product, which the console and the site read
        /// from a GEN account's messages: ED its expiration (Unix milliseconds), SN its serial
        /// number, PN its name and CD its code. None when the licence does not name the product.
        /// </summary>
        public override MessageProperties[] GetAccountMessages(AccountIdentifier account)
        {
            // A missing licence section, a section without products, or no entry for the
            // configured product name all lead to the empty array below.
            var license = System.Configuration.ConfigurationManager.GetSection(WeltaZo.Integration.Resources.LicenseConfigSection.SectionName) as WeltaZo.Integration.Resources.LicenseConfigSection;
            var product = license == null || license.Products == null ? null : license.Products.Get(WeltaZo.Integration.Resources.WeltaZoConfig.GetProductName());
            if (product == null)
            {
                return new MessageProperties[0];
            }
            System.DateTime expiration;
            // On a failed parse, expiration is DateTime.MinValue. A parsed value without an offset
            // has Unspecified kind, which DateTimeOffset reads as local time, so the milliseconds
            // depend on the machine's time zone.
            System.DateTime.TryParse(product.Expiration, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out expiration);
            // The four messages come out in the order ED, SN, PN, CD, each wrapped in its own
            // MessageProperties.
            return new[] { "ED" + new System.DateTimeOffset(expiration).ToUnixTimeMilliseconds(), "SN" + product.SerialNumber, "PN" + product.Name, "CD" + WeltaZo.Integration.Resources.WeltaZoConfig.GetProductCode(product.Name) }
                .Select(x => new MessageProperties { Item = new GenMessageProperties { Message = x } }).ToArray();
        }

        /// <summary>
        /// Keys read from the acknowledged message key after it is parsed as a URL query string.
        /// </summary>
        private const string NVCP_ResetLDH = "Reset";
        private const string NVCP_BeginsAt = "Begin";
        private const string NVCP_EndsAt = "End";

        public override void AcknowledgeAccountMessage(AccountIdentifier account, string messageType, string messageKey)
        {
            if (string.IsNullOrEmpty(messageKey))
            {
                return;
            }
            // For example, Reset=true&Begin=1000&End=1999 resets the range with begin 1000 and end
            // 1999. The comparison with true is ordinal, so True, or a missing Reset, does
            // nothing.
            var reset = System.Web.HttpUtility.ParseQueryString(messageKey);
            if (string.IsNullOrEmpty(reset[NVCP_ResetLDH]) || !reset[NVCP_ResetLDH].Equals("true"))
            {
                return;
            }

            var foundAccount = at.dD.dK.eA(account.SiteName).GetAccount(account);
            // The reset happens only when the account exists and stores GenAccountProperties; any
            // other account is left alone without notice.
            if (foundAccount != null &&
                foundAccount.AccountProperties != null &&
                foundAccount.AccountProperties.Item != null &&
                foundAccount.AccountProperties.Item is GenAccountProperties)
            {
                // Interning gives one shared string object per carrier abbreviation. Resets for
                // the same abbreviation in this process therefore run one at a time, with the
                // stored reset and the in-memory zeroing done together.
                lock (string.Intern(account.CarrierAbbreviation))
                {
                    WeltaZo.Management.GenAccountDataAccess.ResetProNumberRange(account.SiteName, account.SiteAccountNumber, reset[NVCP_BeginsAt], reset[NVCP_EndsAt]);
                    var xAccount = foundAccount.AccountProperties.Item as GenAccountProperties;
                    // The loaded properties are set to zero so they do not keep the old range.
                    xAccount.ProNumberBegin = "0";
                    xAccount.ProNumberCurrent = "0";
                    xAccount.ProNumberEnd = "0";
                }
            }
        }
    }
}
