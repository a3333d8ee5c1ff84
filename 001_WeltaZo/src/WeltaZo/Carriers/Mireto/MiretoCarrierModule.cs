using System.Threading;
using MiretoUtilities;
using WeltaZo.Carriers.Mireto.Zipline;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;

namespace WeltaZo.Carriers.Mireto
{
    /// <summary>
    /// The MIRETO carrier (Zipline deliveries): its accounts, its domestic rules, and its packages
    /// shipped and voided as Zipline orders.
    /// </summary>
    internal class MiretoCarrierModule : ShippingServices.CarrierModule
    {
        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new bVz.bVx();
        }

        public override ShippingServices.PackageShipper GetPackageShipper(Shipment shipment, Package package)
        {
            return new MiretoPackageShipper(shipment, package);
        }

        public override ShippingServices.PackageProcessor GetPackageProcessor()
        {
            return new MiretoPackageVoider();
        }

        public override qg.rh cT(qg.qZ context)
        {
            return new Zipline.Validation.ZiplineDomesticRules(context);
        }

        internal static ApiClient CreateClient(Shipment shipment)
        {
            var account = at.dD.dK.eA(shipment.SiteName).GetAccount(shipment.ShipmentInfo.SiteAccount);
            return new ApiClient(new Credentials(bVz.bVx.Vf(account).TransactionMode));
        }
    }

    /// <summary>
    /// Ships a package as a Zipline order: the order's id is the tracking number. Unless only the
    /// order is to be created (MiretoSettings.CreateOrderOnly), the order's status is read until the
    /// carrier gives its tracking reference (MiretoSettings.StatusRetryAttempts tries,
    /// MiretoSettings.StatusDelay apart); when it gives none, that is logged.
    /// </summary>
    internal class MiretoPackageShipper : Core.Processing.PackageShipper
    {
        public MiretoPackageShipper(Shipment shipment, Package package) : base(shipment, package)
        {
        }

        protected override string AssignTrackingNumber()
        {
            var client = MiretoCarrierModule.CreateClient(Shipment);
            string transId = Shipment.OrderNumber + "-" + Package.PackageIdentifier.PackageNumber;
            string id = client.CreateOrder(Shipment, Package, null, transId).Payload.Id;
            if (!MiretoSettings.CreateOrderOnly)
            {
                for (int attempt = 0; attempt < MiretoSettings.StatusRetryAttempts; attempt++)
                {
                    var status = client.GetOrderStatus(id, transId);
                    if (status != null && status.Info != null && !string.IsNullOrEmpty(status.Info.TrackingRef))
                    {
                        return id;
                    }
                    Thread.Sleep(MiretoSettings.StatusDelay);
                }
                new Integration.Resources.Logging.SimpleLogging().Log("Unable to obtain carrier provided tracking number for Zipline order " + id);
            }
            return id;
        }
    }

    /// <summary>
    /// Cancels a shipped package's Zipline order, then voids the package.
    /// </summary>
    internal class MiretoPackageVoider : Core.Processing.PackageVoider
    {
        public override void VoidPackage(Shipment shipment, int packageNumber)
        {
            var package = shipment.GetPackage(packageNumber);
            if (package != null && package.ShipResult != null && !string.IsNullOrEmpty(package.ShipResult.TrackingNumber))
            {
                MiretoCarrierModule.CreateClient(shipment).CancelOrder(package.ShipResult.TrackingNumber, shipment.OrderNumber + "-" + packageNumber);
            }
            base.VoidPackage(shipment, packageNumber);
        }
    }
}
