using System;
using System.Net.Http;
using WeltaZo.Integration.DataObjects.Shipping;

namespace bJQ
{
    /// <summary>
    /// The POS package processor (bJP in PosCarrierModule): the label of an API account's package
    /// is cancelled with the USPS labels API first (the international labels API for an
    /// international service), then the package is voided; other accounts' packages (eVS labels
    /// of the account's own tracking numbers) are only voided, as they reach USPS with the close
    /// file alone. A failed cancellation stops the void.
    /// </summary>
    internal class PosPackageVoider : WeltaZo.Core.Processing.PackageVoider
    {
        public override void Process(WeltaZo.Core.Shipment shipment, int packageNumber)
        {
            Package package = shipment.GetPackage(packageNumber);
            if (package != null && package.ShipResult != null && !string.IsNullOrEmpty(package.ShipResult.TrackingNumber) && byk.PosHelper.UsesApi2Configuration(shipment))
            {
                var siteService = shipment.ShipmentInfo.RequestedService.Item as SiteService;
                bool international = siteService != null && new byk.PosServiceProperties(shipment.SiteName, siteService.SiteServiceCode).IsInternational;
                string path = (international ? "international-labels/v3/international-label/" : "labels/v3/label/") + Uri.EscapeDataString(package.ShipResult.TrackingNumber);
                var client = new bJR.PosApiClient(byk.PosHelper.GetPosAccountProperties(shipment).TransactionMode);
                client.Send<object>(new HttpRequestMessage(HttpMethod.Delete, path), bJR.PosApiClient.ServiceAction.Void);
            }
            base.Process(shipment, packageNumber);
        }
    }
}
