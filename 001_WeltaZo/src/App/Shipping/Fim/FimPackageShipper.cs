/*
 * Builds the special services for a package, fills the air waybill value into the AWB service,
 * requests a label and tracking numbers from a tracking client, and stores the label bytes in a
 * document table keyed by the package identifier. The account properties that drive both the label
 * request and the waybill lookup are fetched again each time FimProperties is read.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using System.Collections.Generic;
using System.Linq;

namespace App.Shipping.Fim
{
    internal class FimPackageShipper : WeltaZo.Core.Processing.PackageShipper
    {
        public FimPackageShipper(WeltaZo.Core.Shipment shipment, Package package) 
            : base(shipment, package)
        {
        }

        protected override List<SpecialService> GetSpecialServices()
        {
            List<SpecialService> specialServices = new SpecialServiceBuilder(this.Shipment.SiteName, this.GetServiceCode(this.Shipment)).Build(this.Shipment, this.Package);
            // Only the first service with the AWB name is changed; if there is none, the built
            // list is returned as is.
            SpecialService specialService = specialServices.FirstOrDefault((SpecialService x) => x.SpecialServiceName == SpecialServiceBuilder.RequiredAccessorialNames.AWB);
            if (specialService != null)
            {
                string awb = this.GetAirWaybillNumber();
                // Replaces any options the builder set, putting the waybill in a parameter named
                // "Value2" under an option with empty name and value.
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

        protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
        {
            // The label request runs first, so no result fields are set and nothing is saved if it
            // throws.
            cku.FimTrackingResult packageLabel = new cku.FimTrackingClient(this.FimProperties).RequestLabel(this.Shipment, this.Package);
            packageResults.ShipResult.ReturnTrackingNumber = packageLabel.ReturnTrackingNumber;
            packageResults.ShipResult.TrackingNumber = packageLabel.TrackingNumber;
            // The using block disposes the document table right after the single save.
            using (zq.ShippingDocumentTBL labelStore = new zq.ShippingDocumentTBL())
            {
                byte[] labelBytes = packageLabel.LabelData;
                labelStore.SaveDocument(this.Package.PackageIdentifier.SiteName, this.Package.PackageIdentifier.OrderNumber,
                    this.Package.PackageIdentifier.ShipmentNumber, this.Package.PackageIdentifier.PackageNumber, labelBytes, packageLabel.LabelFormat);
            }
        }

        /// <summary>
        /// Each read looks the account up again, and the as cast yields null when the stored item
        /// is another property type.
        /// </summary>
        private FimAccountProperties FimProperties
        {
            get
            {
                Account account = at.dD.dK.eA(this.Shipment.SiteName).GetAccount(this.Shipment.ShipmentInfo.SiteAccount);
                if (account.AccountProperties == null || account.AccountProperties.Item == null)
                {
                    return ckj.FimAccountDefaults.CreateDefaults(account);
                }
                return account.AccountProperties.Item as FimAccountProperties;
            }
        }

        private string GetAirWaybillNumber()
        {
            // Reference mode takes the waybill from the configured reference field, while every
            // other mode is resolved from the site name, account number and mode.
            if (this.FimProperties.AWBMode == FimAirWaybillMode.Reference)
            {
                return App.Shipping.Support.ShipmentHelpers.gg(this.Shipment.ShipmentInfo, this.Package, this.FimProperties.AWBReferenceField);
            }
            return ckj.FimAwbModeHelper.GetAirWaybillNumber(this.Shipment.ShipmentInfo.SiteAccount.SiteName, this.Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, this.FimProperties.AWBMode);
        }
    }
}
