/*
 * Ships a shipment through DalsalorShipClient and copies the carrier's charges, billed weight and
 * shipment GUID onto the audit results. For each confirmed package it then updates tracking, saves
 * the decoded label and, for premier-standard service, attaches a sensor identifier special
 * service. A failure inside the ship call resets status-3 packages and the shipment to status 0. A
 * failure while handling confirmations voids the shipment at the carrier, voids status-3 packages
 * locally and removes the shipment. SetConsolidatingFeesAccessorialAmount decides consolidation
 * from the Processed flag and package id that the rate step leaves on the results.
 */
using System;
using System.Linq;
using at;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using zq;
using Shipment = WeltaZo.Core.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace aGK
{
	internal class UhsShipProcessor : at.ShippingBindingDalsalorInformation
	{
		/// <summary>
		/// The requested service item cast to SiteService; null when the item is of another type.
		/// </summary>
		private readonly SiteService siteService;

		private readonly DalsalorService service;

		public UhsShipProcessor(Shipment shipment) : base(shipment)
		{
			this.siteService = (Shipment.ShipmentInfo.RequestedService.Item as SiteService);
			// Shared by the premier check in the confirmation loop and by the special-service
			// lookup in AddSensorIdentifier.
			this.service = new DalsalorService(this.Shipment.SiteName, this.siteService);
		}

		protected override void SetTotalRateAccessorialAmounts(WeltaZo.Integration.ShipmentAuditData shipmentResults, ShipShipmentBehavior behavor)
		{
			App.Shipping.Support.ShipmentReferenceLookup shipmentServices = new App.Shipping.Support.ShipmentReferenceLookup(this.Shipment.ShipmentInfo);
			string siteName = this.Shipment.SiteName;
			dD siteManager = dD.dK;
			WeltaZo.Integration.Managers.Site site = siteManager.eA(siteName);
			// Starts at -1 and takes the InternalIdentifier of the first confirmation handled; for
			// confirmations for packages 17 then 18 it ends as 17.
			int firstPackageIdentifier = -1;
			using (DalsalorShipClient shipClient = new DalsalorShipClient(this.AccountProperties))
			{
				DalsalorShipResult shipResponse;
				try
				{
					// No confirmations exist yet if this throws, so only the local package and
					// shipment state is rolled back; the bare throw keeps the original exception.
					shipResponse = shipClient.Ship(this.Shipment);
				}
				catch
				{
					this.RestorePendingPackages();
					throw;
				}
				// Published and negotiated charges each fill both the grand total and the ship
				// total.
				shipmentResults.ShipResult.GrandTotalPubRate = shipResponse.TotalCharge;
				shipmentResults.ShipResult.GrandTotalNegRate = shipResponse.NegotiatedCharge;
				shipmentResults.ShipResult.TotalShipNegRate = shipResponse.NegotiatedCharge;
				shipmentResults.ShipResult.TotalShipPubRate = shipResponse.TotalCharge;
				shipmentResults.ShipResult.TotalShipWeight = shipResponse.BilledWeight;
				// CancelShipment relies on this value, so it must be set before the confirmation
				// loop can fail.
				shipmentResults.ShipResult.MasterTrackingNumber = shipResponse.ShipmentGuid;
				using (ShippingDocumentTBL label = new ShippingDocumentTBL())
				{
					try
					{
						foreach (DalsalorShipPackageResult packageResult in shipResponse.PackageConfirmations)
						{
							Package package = this.Shipment.GetPackage(packageResult.Identifier.PackageNumber);
							WeltaZo.Integration.Management.Core.Uhs.UhsTracking.UpdateTrackingInformation(package.InternalIdentifier, packageResult.PackageTrackingNum);
							// Malformed base64 throws FormatException here, which the catch below
							// turns into a full cancel.
							byte[] array = Convert.FromBase64String(packageResult.ImageData);
							label.SaveDocument(packageResult.Identifier.SiteName, packageResult.Identifier.OrderNumber, packageResult.Identifier.ShipmentNumber, packageResult.Identifier.PackageNumber, array, 0);
							if (this.service.IsDalsalorPremierStandard())
							{
								this.AddSensorIdentifier(package, packageResult.SensorId);
							}
							bool flag = firstPackageIdentifier <= 0;
							if (flag)
							{
								firstPackageIdentifier = package.InternalIdentifier;
							}
						}
					}
					catch (Exception)
					{
						// At this point the carrier has already accepted the shipment, so it is
						// voided there by master tracking number before the local state is
						// removed; the exception is rethrown.
						this.CancelShipment(shipmentResults.ShipResult.MasterTrackingNumber);
						throw;
					}
				}
				// With a single package the results point to that package's identifier; SetConsolidatingFeesAccessorialAmount then
				// skips consolidation for it.
				bool flag2 = shipResponse.PackageConfirmations.Count<DalsalorShipPackageResult>() == 1;
				if (flag2)
				{
					shipmentResults.Processed = true;
					shipmentResults.InternalPackageId = firstPackageIdentifier;
				}
			}
		}

		/// <summary>
		/// Skips packages that already carry a "Sensor Identifier" service, so a package never gets
		/// it twice. The sensor id is written into the first option's "Value1" parameter, matched
		/// case-insensitively.
		/// </summary>
		protected virtual void AddSensorIdentifier(Package package, string sensorId)
		{
			App.Shipping.Support.ShipmentReferenceLookup packageServices = new App.Shipping.Support.ShipmentReferenceLookup(package);
			bool flag = packageServices.ContainsName("Sensor Identifier");
			if (!flag)
			{
				string siteName = this.Shipment.ShipmentInfo.ShipmentIdentifier.SiteName;
				at.ShippingService siteServices = new at.ShippingService(siteName, this.service.ServiceProvider, this.service.SiteServiceCode);
				SpecialService specialService = siteServices.GetSpecialServiceByName("Sensor Identifier");
				bool flag2 = specialService != null && specialService.SpecialServiceOptions != null;
				if (flag2)
				{
					SpecialServiceOption specialServiceOption = specialService.SpecialServiceOptions.FirstOrDefault<SpecialServiceOption>();
					bool flag3 = specialServiceOption != null;
					if (flag3)
					{
						SpecialServiceParameter specialServiceParameter = specialServiceOption.SpecialServiceParameters.First((SpecialServiceParameter x) => string.Compare(x.Name, "Value1", true) == 0);
						bool flag4 = specialServiceParameter != null;
						if (flag4)
						{
							specialServiceParameter.Value = sensorId;
						}
					}
					// Runs whenever the definition has an options list, even an empty one; in that
					// case the service is attached without the sensor value.
					this.Shipment.AddPackageSurchargeSpecialService(package.PackageIdentifier, specialService);
				}
			}
		}

		/// <summary>
		/// Left empty, so no accounting price adjustment runs for shipments processed here.
		/// </summary>
		protected override void DoAdjustAccountingPrices(WeltaZo.Integration.ShipmentAuditData shipmentResults)
		{
		}

		protected override void SetConsolidatingFeesAccessorialAmount(WeltaZo.Integration.ShipmentAuditData shipmentResults, ConsolidationResult consolidationResult)
		{
			bool flag = shipmentResults.Processed && shipmentResults.InternalPackageId > 0;
			if (flag)
			{
				// Single-package shipments are not consolidated; they carry their own package
				// tracking.
				consolidationResult.IsConsolidated = false;
			}
			else
			{
				// Otherwise the shipment is consolidated under the master tracking number, using
				// ship-level published and negotiated rates priced per pound; package tracking is
				// not applied.
				consolidationResult.IsConsolidated = true;
				consolidationResult.IsSuccessful = true;
				consolidationResult.SiteService = shipmentResults.ShipResult.ShippingService;
				consolidationResult.MasterTrackingNumber = shipmentResults.ShipResult.MasterTrackingNumber;
				consolidationResult.ApplyMasterTracking = true;
				consolidationResult.ApplyPackageTracking = false;
				consolidationResult.ShipPubRate = shipmentResults.ShipResult.TotalShipPubRate;
				consolidationResult.ShipNegRate = shipmentResults.ShipResult.TotalShipNegRate;
				consolidationResult.RateType = ConsolidationResult.ConsolidateRateType.PerPound;
			}
		}

		protected virtual UhsAccountProperties AccountProperties
		{
			get
			{
				// Read again on every access with no caching. When no properties are stored, it
				// falls back to Uhs.GetAccountProperties; properties stored as another type yield
				// null.
				string siteName = this.Shipment.SiteName;
				dD siteManager = dD.dK;
				Account account = siteManager.eA(siteName).GetAccount(this.Shipment.ShipmentInfo.SiteAccount);
				bool flag = account.AccountProperties == null || account.AccountProperties.Item == null;
				UhsAccountProperties result;
				if (flag)
				{
					result = WeltaZo.Integration.Management.Core.Uhs.Uhs.GetAccountProperties(account);
				}
				else
				{
					result = (account.AccountProperties.Item as UhsAccountProperties);
				}
				return result;
			}
		}

		protected virtual void RestorePendingPackages()
		{
			// The packages at status 3 return to status 0, both in the data store and in memory,
			// and their ship results are cleared.
			foreach (Package package in from x in this.Shipment.ShipmentInfo.Packages
										where x.Status == (PackageStatus)3
										select x)
			{
				WeltaZo.Integration.Data.PackageDataProvider.UpdatePackageStatus(package.PackageIdentifier, (PackageStatus)0);
				package.ShipResult = null;
				package.Status = (PackageStatus)0;
			}
			bool hasStatus4Packages = this.Shipment.ShipmentInfo.Packages.Any((Package x) => x.Status == (PackageStatus)4);
			bool hasStatus5Packages = this.Shipment.ShipmentInfo.Packages.Any((Package x) => x.Status == (PackageStatus)5);
			// The shipment status is persisted as 0, with flags for whether any package sits at
			// status 4 or 5, before the in-memory status is set.
			rN.xV.yt(this.Shipment.InternalShipmentIdentifier, this.Shipment.ShipmentInfo.PackageCountForLabels, (ShipmentStatus)0, hasStatus4Packages, false, false, hasStatus5Packages);
			this.Shipment.ShipmentInfo.ShipmentStatus = (ShipmentStatus)0;
		}

		protected void CancelShipment(string masterTrackingNumber)
		{
			// With an empty tracking number the carrier void is skipped, but local voiding and
			// removal still run.
			bool flag = !string.IsNullOrEmpty(masterTrackingNumber);
			if (flag)
			{
				using (DalsalorVoidClient voidClient = new DalsalorVoidClient(this.AccountProperties))
				{
					voidClient.Void(masterTrackingNumber);
				}
			}
			WeltaZo.Core.Processing.PackageVoider packageVoider = new WeltaZo.Core.Processing.PackageVoider();
			foreach (Package package in from x in this.Shipment.ShipmentInfo.Packages
										where x.Status == (PackageStatus)3
										select x)
			{
				packageVoider.Process(this.Shipment, package.PackageIdentifier.PackageNumber);
			}
			// Runs the base ShipmentRemover, not UhsVoidProcessor's override of Process.
			new at.ShipmentRemover().Process(this.Shipment);
		}
	}
}
