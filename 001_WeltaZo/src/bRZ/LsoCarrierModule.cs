using WeltaZo.Carriers.Lso.Repository;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;

namespace bRZ
{
    /// <summary>
    /// The LSO carrier module: packages get tracking numbers of the account's customer number and
    /// the LSO route code of their lane, shipments are rated with the LSO surcharges, labels are the
    /// LSO label layouts, and the LSO rules check shipments.
    /// </summary>
    internal class bTe : ShippingServices.CarrierModule
    {
        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new LsoAccountManager();
        }

        public override ShippingServices.PackageShipper GetPackageShipper(Shipment shipment, Package package)
        {
            return new LsoPackageShipper(shipment, package);
        }

        public override ShippingServices.ShipmentShipper GetShipmentShipper(Shipment shipment)
        {
            return new LsoShipmentRating(shipment);
        }

        public override PackageLabel GetPackageLabel(Shipment shipment, Package package, LabelType labelType)
        {
            Account account = at.dD.dK.eA(shipment.SiteName).GetAccount(shipment.ShipmentInfo.SiteAccount);
            var properties = account == null || account.AccountProperties == null ? null : account.AccountProperties.Item as LsoAccountProperties;
            return CreatePackageLabel(package.PackageIdentifier, new LoneStarLabelBuilder(shipment, package, labelType, properties == null ? LsoLabelType.None : properties.LsoLabelType).ToString());
        }

        public override qg.rh cT(qg.qZ context)
        {
            return new bUl.LsoValidators(context);
        }
    }

    /// <summary>
    /// The LSO package shipper: the allocated tracking number and the route code of the lane.
    /// </summary>
    internal class LsoPackageShipper : LsoTrackingNumberAllocator
    {
        public LsoPackageShipper(Shipment shipment, Package package)
            : base(shipment, package)
        {
        }

        protected override string GetRouteCode()
        {
            return new LsoShipmentWrapper(Shipment.ShipmentInfo).GetDefaultManifestType();
        }
    }

    /// <summary>
    /// The LSO accounts: their properties are the rstSiteAccountLSO row of LsoAccountRepository.
    /// </summary>
    internal class LsoAccountManager : App.Shipping.Support.AccountManagerBase
    {
        protected override void SaveAccount(Account account)
        {
            LsoAccountRepository.SaveLsoAccount(account);
        }

        protected override void UpdateAccount(Account account)
        {
            LsoAccountRepository.SaveLsoAccount(account);
        }

        protected override void DeleteAccount(Account account)
        {
            LsoAccountRepository.DeleteLsoAccount(account);
        }

        protected override object CreateProperties(Account account)
        {
            return LsoAccountRepository.GetAccountProperties(account);
        }
    }
}
