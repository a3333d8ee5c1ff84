using System;
using System.Collections.Specialized;
using System.Web;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace crw
{
    /// <summary>
    /// The FedEx (FDX) carrier module: its shippers, voiders and close come from cwp.FdxApiFactory
    /// (the web services of the configured version), its accounts are the FDX account settings of
    /// DSFdx.FdxAccountData, its labels are the ones its shippers stored, and its shipments are
    /// checked by the FedEx rules of cve.
    /// </summary>
    internal class ctc : ShippingServices.CarrierModule
    {
        public override ShippingServices.ShipmentShipper GetShipmentShipper(WeltaZo.Core.Shipment shipment)
        {
            return cwp.FdxApiFactory.CreateShipmentShipper(shipment);
        }

        public override ShippingServices.PackageShipper GetPackageShipper(WeltaZo.Core.Shipment shipment, Package package)
        {
            return cwp.FdxApiFactory.CreatePackageShipper(shipment, package);
        }

        public override ShippingServices.ShipmentProcessor GetShipmentProcessor()
        {
            return cwp.FdxApiFactory.CreateTrackingProvider();
        }

        public override ShippingServices.PackageProcessor GetPackageProcessor()
        {
            return cwp.FdxApiFactory.CreateRateProvider();
        }

        public override ShippingServices.CloseProcessor GetCloseProcessor()
        {
            return cwp.FdxApiFactory.CreateDocumentProvider();
        }

        public override ShippingServices.CloseTransmitter GetCloseTransmitter()
        {
            return new CloseTransmitter();
        }

        public override ShippingServices.CloseDocumentProvider GetCloseDocumentProvider()
        {
            return cwp.FdxApiFactory.CreateCloseProvider();
        }

        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new AccountRepository();
        }

        public override qg.rh cT(qg.qZ context)
        {
            return new cve.ShipmentValidationRules(context);
        }

        public override PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, Package package, LabelType labelType)
        {
            return WeltaZo.Integration.Helpers.FreightLabelStorage.GetPackageLabel(package.PackageIdentifier, labelType);
        }

        /// <summary>
        /// A "Send" message whose query string has Type=VersionCapture registers the account's
        /// client version with the carrier; other messages go to the base handler.
        /// </summary>
        public override void AcknowledgeAccountMessage(AccountIdentifier account, string messageType, string messageKey)
        {
            if (string.Compare(messageType, "Send", true) == 0)
            {
                NameValueCollection query = HttpUtility.ParseQueryString(messageKey);
                if (string.Equals(query["Type"], "VersionCapture", StringComparison.OrdinalIgnoreCase))
                {
                    cwp.FdxApiFactory.RegisterAccount(DSFdx.FdxAccountData.GetAccountProperties(new Account { SiteName = account.SiteName, CarrierAbbreviation = account.CarrierAbbreviation, AccountNumber = account.SiteAccountNumber }));
                    return;
                }
            }

            base.AcknowledgeAccountMessage(account, messageType, messageKey);
        }

        /// <summary>
        /// Sends the account's ground close to the carrier and stores its close documents.
        /// </summary>
        private class CloseTransmitter : ShippingServices.CloseTransmitter
        {
            public override void Transmit(Account account, string closeNumber)
            {
                cwp.FdxApiFactory.CreateServiceProvider().ProcessClose(account, closeNumber);
            }
        }

        /// <summary>
        /// The FDX accounts of a site with their FDX settings (rstSiteAccountFdx).
        /// </summary>
        internal class AccountRepository : App.Shipping.Support.AccountManagerBase
        {
            protected override void SaveAccount(Account account)
            {
                DSFdx.FdxAccountData.SaveAccountProperties(account);
            }

            protected override object CreateProperties(Account account)
            {
                return DSFdx.FdxAccountData.GetAccountProperties(account);
            }

            protected override void UpdateAccount(Account account)
            {
                DSFdx.FdxAccountData.SaveAccountProperties(account);
            }

            protected override void DeleteAccount(Account account)
            {
                DSFdx.FdxAccountData.DeleteAccountProperties(account);
            }
        }
    }
}
