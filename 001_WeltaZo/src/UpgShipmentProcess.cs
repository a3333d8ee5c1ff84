internal class UpgShipmentProcess : App.Shipping.Support.ShipmentProcessBase
{
	public UpgShipmentProcess(WeltaZo.Core.Shipment shipment) : base(shipment)
	{
	}

	/// <summary>
	/// Returns only services to add, meaning those not already on the shipment that the catalog can
	/// supply.
	/// </summary>
	protected override System.Collections.Generic.List<WeltaZo.Integration.DataObjects.Shipping.SpecialService> GetSpecialServices()
	{
		UpgSpecialServiceCatalog catalog = new UpgSpecialServiceCatalog(CurrentShipment.SiteName, CurrentShipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService);
		System.Collections.Generic.List<WeltaZo.Integration.DataObjects.Shipping.SpecialService> list = 
            new System.Collections.Generic.List<WeltaZo.Integration.DataObjects.Shipping.SpecialService>();
        
        foreach (System.String current in catalog.SpecialServiceNames)
		{
			if (!CurrentShipment.HasShipmentSpecialService(current))
			{
				WeltaZo.Integration.DataObjects.Shipping.SpecialService specialService = catalog.GetSpecialService(current);
				if (specialService != null)
				{
					list.Add(specialService);
				}
			}
		}

        // Hazmat is added only when some freight item has HazmatFlag set and the shipment does not
        // already carry it.
        if (CurrentShipment.ShipmentInfo.FreightDetail != null && CurrentShipment.ShipmentInfo.FreightDetail.FreightItems != null
            && System.Linq.Enumerable.Any<WeltaZo.Integration.DataObjects.Shipping.FreightItem>(CurrentShipment.ShipmentInfo.FreightDetail.FreightItems, 
                (WeltaZo.Integration.DataObjects.Shipping.FreightItem x) => x.HazmatFlag) 
            && !CurrentShipment.HasShipmentSpecialService(UpgSpecialServiceCatalog.ServiceNames.HazmatName))
		{
			WeltaZo.Integration.DataObjects.Shipping.SpecialService specialService2 = catalog.GetSpecialService(UpgSpecialServiceCatalog.ServiceNames.HazmatName);
			if (specialService2 != null)
			{
				list.Add(specialService2);
			}
		}
		return list;
	}

	protected override void SaveShipmentResults(App.Shipping.Support.ShipmentResults shipmentResults, WeltaZo.Integration.DataObjects.Shipping.ShipShipmentBehavior behavor)
	{
		using (RatingTransaction transaction = new RatingTransaction((App.Shipping.Support.AccountManager.SiteRegistry.GetSite(CurrentShipment.SiteName).GetAccount(CurrentShipment.ShipmentInfo.SiteAccount).AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.UpgAccountProperties).TransactionMode))
		{
			ShipmentResultData resultData = null;
			// If the ship call fails, the stored shipment is rolled back and the original
			// exception is rethrown with its stack. If RollbackShipment itself throws, that
			// exception replaces the carrier's.
			try
			{
				resultData = transaction.ShipShipment(CurrentShipment);
			}
			catch
			{
				RollbackShipment();
				throw;
			}
			shipmentResults.ShipmentResult.TotalShipWeight = resultData.TotalShipWeight;
			// The carrier returns one grand total, so the negotiated and published rates are
			// equal. The package charge below works the same way.
			shipmentResults.ShipmentResult.GrandTotalNegRate = resultData.GrandTotal;
			shipmentResults.ShipmentResult.GrandTotalPubRate = resultData.GrandTotal;
			shipmentResults.ShipmentResult.RouteCode = resultData.RouteCode;
			
            WeltaZo.Integration.DataObjects.Shipping.SiteService shippingService = shipmentResults.ShipmentResult.ShippingService;
			System.Int32 serviceLevel = resultData.ServiceLevel;
			shippingService.ServiceLevel = serviceLevel.ToString();
			shipmentResults.Barcode = resultData.BarcodeString;

			if (resultData.Charges != null)
			{
				App.Shipping.Support.ChargeLine[] array = resultData.Charges;
				// Returned charges only update special-service lines already present, matched by
				// service code ignoring case. No new lines are added.
				for (System.Int32 i = 0; i < array.Length; i++)
				{
					App.Shipping.Support.ChargeLine charge = array[i];
					App.Shipping.Support.ChargeLine existing = System.Linq.Enumerable.FirstOrDefault<App.Shipping.Support.ChargeLine>(shipmentResults.SpecialServiceCharges, (App.Shipping.Support.ChargeLine x) => string.Compare(x.ServiceCode, charge.ServiceCode, true) == 0);
					if (existing != null)
					{
						existing.ChargeNegRate = charge.ChargeNegRate;
						existing.ChargePubRate = charge.ChargePubRate;
					}
				}
				// The totals sum every returned charge, matched or not. For example, a matched
				// fuel charge of 10 and an unmatched 5 give a fuel line of 10 and a total of 15.
				shipmentResults.ShipmentResult.TotalPackageSpecialServiceNegRate = System.Linq.Enumerable.Sum<App.Shipping.Support.ChargeLine>(resultData.Charges, (App.Shipping.Support.ChargeLine x) => x.ChargeNegRate);
				shipmentResults.ShipmentResult.TotalPackageSpecialServicePubRate = System.Linq.Enumerable.Sum<App.Shipping.Support.ChargeLine>(resultData.Charges, (App.Shipping.Support.ChargeLine x) => x.ChargePubRate);
			}
			// All package results go on package 1, which also gets the shipment's total weight.
			WeltaZo.Integration.DataObjects.Shipping.Package package = CurrentShipment.GetPackage(1);
			if (package != null)
			{
				package.ShipResult.TrackingNumber = resultData.TrackingNumber;
				package.ShipResult.ShipNegRate = resultData.PackageCharge;
				package.ShipResult.ShipPubRate = resultData.PackageCharge;
				package.ShipResult.ShipWeight = resultData.TotalShipWeight;
				UpdatePackageResults(shipmentResults, package, CurrentShipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService);
			}

            if (resultData.LabelData != null)
			{
                LabelStore labelStore = new LabelStore();
                // The label is saved as type AC under package 1, the same key GetPackageLabel
                // reads back as a PDF.
                labelStore.SaveLabel(CurrentShipment.SiteName, CurrentShipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, CurrentShipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber, 1, resultData.LabelData, WeltaZo.Integration.DataObjects.Shipping.LabelType.AC);
			}
			if (resultData.LogData != null)
			{
                ShipmentLog shipmentLog = new ShipmentLog();
				shipmentLog.AddEntry(CurrentShipment.SiteName, CurrentShipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, CurrentShipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber, 1, resultData.LogData, System.DateTime.Now);
            }
        }
    }

	/// <summary>
	/// Voids the packages whose status is Voided, then deletes the stored shipment.
	/// </summary>
	protected void RollbackShipment()
	{
		App.Shipping.Support.VoidHandlerBase voidHandler = new App.Shipping.Support.VoidHandlerBase();
        foreach (WeltaZo.Integration.DataObjects.Shipping.Package current in System.Linq.Enumerable.Where<WeltaZo.Integration.DataObjects.Shipping.Package>(CurrentShipment.ShipmentInfo.Packages, 
            (WeltaZo.Integration.DataObjects.Shipping.Package x) => x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Voided))
		{
			voidHandler.VoidPackage(CurrentShipment, current.PackageIdentifier.PackageNumber);
		}
		WeltaZo.Core.Shipment.Delete(CurrentShipment.ShipmentInfo.ShipmentIdentifier);
	}
}
