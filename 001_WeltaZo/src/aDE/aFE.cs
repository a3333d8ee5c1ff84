/*
 * Builds the freight ship request for a shipment. The constructor gathers what the builders need:
 * the first package, an accessorial lookup over the shipment info and that package, the site, its
 * special service catalog, and the UPG account properties for the shipment's site account. aEF
 * then creates the request skeleton and runs four customizers over it in a fixed order.
 */
namespace aDE
{
    using WeltaZo.Carriers.Upg.FreightShip;
    using System;

    internal class aFE
    {
        private readonly WeltaZo.Core.Shipment shipment;
        private readonly WeltaZo.Integration.DataObjects.Shipping.Package package;
        private readonly App.Shipping.Support.ShipmentReferenceLookup accessorials;
        private readonly WeltaZo.Integration.Managers.Site site;
        private readonly UpgSpecialServiceCatalog service;
        private readonly WeltaZo.Integration.DataObjects.Management.UpgAccountProperties accountProperties;

        public aFE(WeltaZo.Core.Shipment shipment)
        {
            this.shipment = shipment;
            // Only package 1 is read, so later packages take no part in the request.
            this.package = shipment.GetPackage(1);
            this.accessorials = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, this.package);
            this.site = at.dD.dK.eA(shipment.SiteName);
            // The as casts give null when the requested service or the account properties are of
            // another type, and the builders then receive null.
            this.service = new UpgSpecialServiceCatalog(shipment.SiteName, shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService);
            this.accountProperties = this.site.GetAccount(shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.UpgAccountProperties;
        }

        public FreightShipRequest aEF()
        {
            // Each call gets a new GUID as transaction identifier. ShipmentServiceOptions is
            // created empty here because the customizers write into it.
            FreightShipRequest request = new FreightShipRequest
            {
                Request = new RequestType
                {
                    RequestOption = new string[] { "1" },
                    TransactionReference = new TransactionReferenceType {
                        TransactionIdentifier = Guid.NewGuid().ToString()
                    }
                },
                Shipment = new ShipmentType {
                    TimeInTransitIndicator = "1",
                    ShipmentServiceOptions = new ShipmentServiceOptionsType()
                }
            };
            // Order matters: shipment data comes first, then payment, service options and
            // commodities, and a later customizer overwrites any field an earlier one set.
            foreach (WeltaZo.Carriers.Upg.Customization.IFreightShipRequestCustomizer builder in new WeltaZo.Carriers.Upg.Customization.IFreightShipRequestCustomizer[] { new WeltaZo.Carriers.Upg.FreightShipShipmentBuilder(this.service, this.shipment, this.package, this.accountProperties), new WeltaZo.Carriers.Upg.FreightShipPaymentBuilder(this.shipment, this.accessorials, this.accountProperties), new WeltaZo.Carriers.Upg.FreightShipServiceOptionsBuilder(this.shipment, this.accessorials, this.accountProperties), new WeltaZo.Carriers.Upg.FreightShipCommodityBuilder(this.shipment) })
            {
                builder.Customize(request);
            }
            return request;
        }
    }
}
