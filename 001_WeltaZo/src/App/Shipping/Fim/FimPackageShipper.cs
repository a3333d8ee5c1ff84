using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using System.Collections.Generic;
using System.Linq;

namespace App.Shipping.Fim
{
    internal class FimPackageShipper : App.Shipping.Support.CarrierShipperBase
    {
        public FimPackageShipper(Shipment shipment, Package package) 
            : base(shipment, package)
        {
        }

        protected override List<SpecialService> GetSpecialServices()
        {
            List<SpecialService> specialServices = new SpecialServiceBuilder(this.CurrentShipment.SiteName, this.GetCarrierCode(this.CurrentShipment)).Build(this.CurrentShipment, this.CurrentPackage);
            // Only the first AWB entry receives the number; when the builder yields none, the list
            // is returned untouched.
            SpecialService specialService = specialServices.FirstOrDefault((SpecialService x) => x.SpecialServiceName == SpecialServiceBuilder.RequiredAccessorialNames.AWB);
            if (specialService != null)
            {
                string awb = this.GetAirWaybillNumber();
                // Replaces any options the builder set; the number travels in parameter Value2
                // under an option whose name and value are empty.
                specialService.SpecialServiceOptions = new SpecialServiceOption[] { new SpecialServiceOption()
                    {
                        Name = string.Empty, Value = string.Empty,
                        SpecialServiceParameters = new SpecialServiceParameter[] {
                            new SpecialServiceParameter() { Name = "Value2", Value = awb }
                        }
                    } };
            }
            return specialServices;
        }

        protected override void ProcessPackageResults(App.Shipping.Support.ShipmentResults shipmentResults, App.Shipping.Support.PackageResults packageResults)
        {
            // If the label request throws, no tracking numbers are recorded and no label is saved.
            cku.FimTrackingResult packageLabel = new cku.FimTrackingClient(this.FimProperties).RequestLabel(this.CurrentShipment, this.CurrentPackage);
            packageResults.Result.ReturnTrackingNumber = packageLabel.ReturnTrackingNumber;
            packageResults.Result.TrackingNumber = packageLabel.TrackingNumber;
            // The store is disposed even when saving fails.
            using (zq.LabelStore labelStore = new zq.LabelStore())
            {
                byte[] labelBytes = packageLabel.LabelData;
                labelStore.SaveLabel(this.CurrentPackage.PackageIdentifier.SiteName, this.CurrentPackage.PackageIdentifier.OrderNumber,
                    this.CurrentPackage.PackageIdentifier.ShipmentNumber, this.CurrentPackage.PackageIdentifier.PackageNumber, labelBytes, packageLabel.LabelFormat);
            }
        }

        private FimAccountProperties FimProperties
        {
            get
            {
                // The account is looked up again on every access, so GetAirWaybillNumber resolves
                // it twice.
                Account account = App.Shipping.Support.AccountManager.SiteRegistry.ForSite(this.CurrentShipment.SiteName).GetAccount(this.CurrentShipment.ShipmentInfo.SiteAccount);
                // Defaults apply only when the properties or their item are absent.
                if (account.AccountProperties == null || account.AccountProperties.Item == null)
                {
                    return ckj.FimAccountDefaults.CreateDefaults(account);
                }
                return account.AccountProperties.Item as FimAccountProperties;
            }
        }

        private string GetAirWaybillNumber()
        {
            // Reference mode reads the configured reference field; every other mode passes the
            // account's site and number to the helper.
            if (this.FimProperties.AWBMode == FimAirWaybillMode.Reference)
            {
                return App.Shipping.Support.ShipmentHelpers.GetReferenceValue(this.CurrentShipment.ShipmentInfo, this.CurrentPackage, this.FimProperties.AWBReferenceField);
            }
            return ckj.FimAwbModeHelper.GetAirWaybillNumber(this.CurrentShipment.ShipmentInfo.SiteAccount.SiteName, this.CurrentShipment.ShipmentInfo.SiteAccount.SiteAccountNumber, this.FimProperties.AWBMode);
        }
    }
}
