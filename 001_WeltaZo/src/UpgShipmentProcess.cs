/// <summary>
/// Ships a whole shipment through a transaction connector. GetMandatorySpecialServices adds the
/// catalog's fixed services and, for flagged freight, hazmat, skipping any the shipment already
/// has. SetTotalRateAccessorialAmounts calls the connector once, copies totals, route code, service
/// level, BOL number and special-service charges into the results, and fills package 1's result. It
/// then stores any returned label and freight documents under package number 1. If the connector
/// call throws, RollbackShipment deletes the shipment before the exception is rethrown.
/// </summary>
internal class UpgShipmentProcess : at.ShippingBindingDalsalorInformation
{
	public UpgShipmentProcess(WeltaZo.Core.Shipment shipment) : base(shipment)
	{
	}

	protected override System.Collections.Generic.List<WeltaZo.Integration.DataObjects.Shipping.SpecialService> GetMandatorySpecialServices()
	{
		UpgSpecialServiceCatalog catalog = new UpgSpecialServiceCatalog(Shipment.SiteName, Shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService);
		System.Collections.Generic.List<WeltaZo.Integration.DataObjects.Shipping.SpecialService> list = 
            new System.Collections.Generic.List<WeltaZo.Integration.DataObjects.Shipping.SpecialService>();
        
        // Services already on the shipment are skipped so none is added twice; names the catalog
        // cannot resolve come back null and are dropped.
        foreach (System.String current in catalog.SpecialServiceNames)
		{
			if (!Shipment.HasShipmentSpecialService(current))
			{
				WeltaZo.Integration.DataObjects.Shipping.SpecialService specialService = catalog.GetSpecialServiceByName(current);
				if (specialService != null)
				{
					list.Add(specialService);
				}
			}
		}

        // The null checks short-circuit before Any runs. Hazmat is added only if at least one
        // freight item has HazmatFlag set and the shipment lacks the hazmat service.
        if (Shipment.ShipmentInfo.FreightDetail != null && Shipment.ShipmentInfo.FreightDetail.FreightItems != null
            && System.Linq.Enumerable.Any<WeltaZo.Integration.DataObjects.Shipping.FreightItem>(Shipment.ShipmentInfo.FreightDetail.FreightItems, 
                (WeltaZo.Integration.DataObjects.Shipping.FreightItem x) => x.HazmatFlag) 
            && !Shipment.HasShipmentSpecialService(UpgSpecialServiceCatalog.ServiceNames.HazmatName))
		{
			WeltaZo.Integration.DataObjects.Shipping.SpecialService specialService2 = catalog.GetSpecialServiceByName(UpgSpecialServiceCatalog.ServiceNames.HazmatName);
			if (specialService2 != null)
			{
				list.Add(specialService2);
			}
		}
		return list;
	}

	protected override void SetTotalRateAccessorialAmounts(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.DataObjects.Shipping.ShipShipmentBehavior behavor)
	{
		using (aDE.aEX transaction = new aDE.aEX((at.dD.dK.eA(Shipment.SiteName).GetAccount(Shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.UpgAccountProperties).TransactionMode))
		{
			aDE.aFd resultData = null;
			// The bare catch takes every exception type. The rollback runs first, then throw;
			// rethrows the original with its stack trace.
			try
			{
				resultData = transaction.da(Shipment);
			}
			catch
			{
				RollbackShipment();
				throw;
			}
			shipmentResults.ShipResult.TotalShipWeight = resultData.aFs;
			// Negotiated and published grand totals both come from aEA, so the two are always
			// equal here. The same holds for the package rates from aFl below.
			shipmentResults.ShipResult.GrandTotalNegRate = resultData.aEA;
			shipmentResults.ShipResult.GrandTotalPubRate = resultData.aEA;
			shipmentResults.ShipResult.RouteCode = resultData.Ns;
			
            WeltaZo.Integration.DataObjects.Shipping.SiteService shippingService = shipmentResults.ShipResult.ShippingService;
			System.Int32 serviceLevel = resultData.aFq;
			// The numeric service level is stored as text; for example, 3 becomes "3". This writes
			// into the SiteService object that the results hold.
			shippingService.ServiceLevel = serviceLevel.ToString();
			shipmentResults.BolNumber = resultData.aFu;

			if (resultData.aFo != null)
			{
				WeltaZo.Integration.SpecialServiceCharge[] array = resultData.aFo;
				for (System.Int32 i = 0; i < array.Length; i++)
				{
					WeltaZo.Integration.SpecialServiceCharge charge = array[i];
					// Names match case-insensitively, so "fuel surcharge" updates "Fuel
					// Surcharge". A returned charge with no existing entry is not added to the
					// list.
					WeltaZo.Integration.SpecialServiceCharge existing = System.Linq.Enumerable.FirstOrDefault<WeltaZo.Integration.SpecialServiceCharge>(shipmentResults.SpecialServiceCharges, (WeltaZo.Integration.SpecialServiceCharge x) => string.Compare(x.SpecialServiceName, charge.SpecialServiceName, true) == 0);
					if (existing != null)
					{
						existing.NegCharge = charge.NegCharge;
						existing.PubCharge = charge.PubCharge;
					}
				}
				// The sums cover every returned charge, including ones that matched no entry. For
				// example, returned charges of 10 and 5 give 15 even if only one of them matched.
				shipmentResults.ShipResult.TotalPackageSpecialServiceNegRate = System.Linq.Enumerable.Sum<WeltaZo.Integration.SpecialServiceCharge>(resultData.aFo, (WeltaZo.Integration.SpecialServiceCharge x) => x.NegCharge);
				shipmentResults.ShipResult.TotalPackageSpecialServicePubRate = System.Linq.Enumerable.Sum<WeltaZo.Integration.SpecialServiceCharge>(resultData.aFo, (WeltaZo.Integration.SpecialServiceCharge x) => x.PubCharge);
			}
			// Only package 1 receives the tracking number, rates and weight. ZplLabelBuilder also
			// reads the tracking number from package 1.
			WeltaZo.Integration.DataObjects.Shipping.Package package = Shipment.GetPackage(1);
			if (package != null)
			{
				package.ShipResult.TrackingNumber = resultData.VZ;
				package.ShipResult.ShipNegRate = resultData.aFl;
				package.ShipResult.ShipPubRate = resultData.aFl;
				package.ShipResult.ShipWeight = resultData.aFs;
				DoRegisterConsolidation(shipmentResults, package, Shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService);
			}

            if (resultData.aFx != null)
			{
                zq.ShippingDocumentTBL labelStore = new zq.ShippingDocumentTBL();
                // This is saved under package number 1 with type AC, the key that
                // UpgServiceFactory.GetPackageLabel reads back.
                labelStore.SaveDocument(Shipment.SiteName, Shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, Shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber, 1, resultData.aFx, WeltaZo.Integration.DataObjects.Shipping.LabelType.AC);
			}
			if (resultData.aFA != null)
			{
                zq.FreightLtlDocumentTBL shipmentLog = new zq.FreightLtlDocumentTBL();
				shipmentLog.SaveDocument(Shipment.SiteName, Shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, Shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber, 1, resultData.aFA, System.DateTime.Now);
            }
        }
    }

	protected void RollbackShipment()
	{
		WeltaZo.Core.Processing.PackageVoider voidHandler = new WeltaZo.Core.Processing.PackageVoider();
        foreach (WeltaZo.Integration.DataObjects.Shipping.Package current in System.Linq.Enumerable.Where<WeltaZo.Integration.DataObjects.Shipping.Package>(Shipment.ShipmentInfo.Packages, 
            (WeltaZo.Integration.DataObjects.Shipping.Package x) => x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Voided))
		{
			voidHandler.VoidPackage(Shipment, current.PackageIdentifier.PackageNumber);
		}
		// The shipment is deleted by its identifier after the loop, so the package voids run while
		// the shipment still exists.
		WeltaZo.Core.Shipment.Delete(Shipment.ShipmentInfo.ShipmentIdentifier);
	}
}
