using System;
using System.Linq;
using at;
using WeltaZo.Carriers.Uhs.Proxy.Ship;
using WeltaZo.Core;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Core.TradingPartner;
#endif
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace aGK
{
	/// <summary>
	/// Builds the ship request from packages at status 2 or 3, ordered by package number.
	/// </summary>
	internal class UhsShipRequestBuilder
	{
		public UhsShipRequestBuilder(Shipment shipment)
		{
			this.shipment = shipment;
			this.shipmentServices = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo);
			dD siteManager = dD.dK;
			this.site = siteManager.eA(shipment.SiteName);
			this.service = new DalsalorService(shipment.SiteName, shipment.ShipmentInfo.RequestedService.Item as SiteService);
			// Unlike the processors, there is no fallback here: missing account properties throw,
			// and properties of another type become null.
			this.accountProperties = (this.site.GetAccount(shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as UhsAccountProperties);
		}

		public UhsShipRequestResult Build()
		{
			// Deferred query: it runs again each time it is enumerated, so a status change between
			// building packages and reading identifiers changes the result.
			IOrderedEnumerable<Package> orderedEnumerable = from x in this.shipment.ShipmentInfo.Packages
															where x.Status == (PackageStatus)3 || x.Status == (PackageStatus)2
															orderby x.PackageIdentifier.PackageNumber ascending
															select x;
			ShipmentRequest shipmentRequest = new ShipmentRequest
			{
				Request = new RequestType
				{
					RequestOption = new string[]
					{
						"nonvalidate"
					},
					TransactionReference = new TransactionReferenceType
					{
						TransactionIdentifier = Guid.NewGuid().ToString()
					}
				},
				Shipment = new ShipmentType
				{
					PaymentInformation = new PaymentInfoType(),
					ShipmentServiceOptions = new ShipmentTypeShipmentServiceOptions()
				},
				LabelSpecification = new LabelSpecificationType
				{
					LabelImageFormat = new LabelImageFormatType
					{
						Code = "ZPL"
					},
					LabelStockSize = new LabelStockSizeType
					{
						Height = "6",
						Width = "4"
					}
				}
			};
			// Parts run in this order against the same request, so a later part can overwrite
			// fields set by an earlier one.
			foreach (WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.IShipmentRequestCustomizer requestPart in new WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.IShipmentRequestCustomizer[]
			{
				new UhsShipmentRequestPart(this.service, this.shipment, this.accountProperties, orderedEnumerable),
				new UhsQuantumViewBuilder(this.shipmentServices, this.accountProperties),
				new UhsAccessPointBuilder(this.shipment, this.shipmentServices, this.accountProperties),
				new UhsPaymentBuilder(this.shipment, this.shipmentServices, this.accountProperties),
				new UhsReturnServiceBuilder(this.shipment, this.shipmentServices, this.accountProperties)
			})
			{
				requestPart.Customize(shipmentRequest);
			}
			// Re-sorted by package number to match the order the packages were added to the
			// request.
			return new UhsShipRequestResult(shipmentRequest, from x in orderedEnumerable
											select x.PackageIdentifier into x
											orderby x.PackageNumber
											select x);
		}

		private readonly Shipment shipment;

		private readonly WeltaZo.Integration.Managers.Site site;

		private readonly DalsalorService service;

		private readonly UhsAccountProperties accountProperties;

		private readonly App.Shipping.Support.ShipmentReferenceLookup shipmentServices;
	}
}
