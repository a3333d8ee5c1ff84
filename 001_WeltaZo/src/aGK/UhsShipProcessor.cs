using System;
using System.Linq;
using at;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using zq;

namespace aGK
{
	/// <summary>
	/// Ships a shipment through the carrier client, stores rates, labels and tracking per package,
	/// and undoes local or carrier-side state when a step fails.
	/// </summary>
	internal class UhsShipProcessor : iX
	{
		private readonly SiteService siteService;

		private readonly aJz service;

		public UhsShipProcessor(Shipment shipment) : base(shipment)
		{
			this.siteService = (gC.ShipmentInfo.RequestedService.Item as SiteService);
			this.service = new aJz(this.gC.SiteName, this.siteService);
		}

		/// <summary>
		/// Two failure paths: if the ship call throws, nothing exists at the carrier, so packages
		/// are only reset locally; if label handling throws, the shipment already exists and is
		/// voided.
		/// </summary>
		protected override void gY(mT shipmentResults, ShipShipmentBehavior behavor)
		{
			aR shipmentServices = new aR(this.gC.ShipmentInfo);
			string siteName = this.gC.SiteName;
			dD siteManager = dD.dK;
			lu site = siteManager.eA(siteName);
			// Stays -1 until the first returned package is seen; read below only when exactly one
			// package came back.
			int firstPackageIdentifier = -1;
			using (aIU shipClient = new aIU(this.AccountProperties))
			{
				aJf shipResponse;
				try
				{
					shipResponse = shipClient.da(this.gC);
				}
				catch
				{
					// The request never produced a shipment, so pending packages go back to their
					// earlier status before the exception is rethrown.
					this.RestorePendingPackages();
					throw;
				}
				// Grand and shipment totals get the same published and negotiated rates, since
				// this call returns one rate pair for the whole shipment.
				shipmentResults.ni.GrandTotalPubRate = shipResponse.aEA;
				shipmentResults.ni.GrandTotalNegRate = shipResponse.aJj;
				shipmentResults.ni.TotalShipNegRate = shipResponse.aJj;
				shipmentResults.ni.TotalShipPubRate = shipResponse.aEA;
				shipmentResults.ni.TotalShipWeight = shipResponse.aED;
				shipmentResults.ni.MasterTrackingNumber = shipResponse.ij;
				using (Be label = new Be())
				{
					try
					{
						foreach (aIW packageResult in shipResponse.aJm)
						{
							Package package = this.gC.GetPackage(packageResult.hw.PackageNumber);
							aKW.xV.aLc(package.InternalIdentifier, packageResult.VZ);
							// Throws FormatException if the label text is not valid base64; the
							// catch below then voids the shipment.
							byte[] array = Convert.FromBase64String(packageResult.aAD);
							label.Bl(packageResult.hw.SiteName, packageResult.hw.OrderNumber, packageResult.hw.ShipmentNumber, packageResult.hw.PackageNumber, array, 0);
							if (this.service.aJB())
							{
								this.AddSensorIdentifier(package, packageResult.aJd);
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
						// Labels or tracking may already be stored for earlier packages, so the
						// master tracking number is voided at the carrier before rethrowing.
						this.CancelShipment(shipmentResults.ni.MasterTrackingNumber);
						throw;
					}
				}
				// With a single package the results point to that package's identifier; jc then
				// skips consolidation for it.
				bool flag2 = shipResponse.aJm.Count<aIW>() == 1;
				if (flag2)
				{
					shipmentResults.ns = true;
					shipmentResults.nv = firstPackageIdentifier;
				}
			}
		}

		/// <summary>
		/// Attaches the carrier-returned sensor id to the package as a surcharge special service,
		/// unless the package already has one.
		/// </summary>
		protected virtual void AddSensorIdentifier(Package package, string sensorId)
		{
			aR packageServices = new aR(package);
			bool flag = packageServices.aS("Sensor Identifier");
			if (!flag)
			{
				string siteName = this.gC.ShipmentInfo.ShipmentIdentifier.SiteName;
				kh siteServices = new kh(siteName, this.service.bK, this.service.cg);
				SpecialService specialService = siteServices.kA("Sensor Identifier");
				bool flag2 = specialService != null && specialService.SpecialServiceOptions != null;
				if (flag2)
				{
					SpecialServiceOption specialServiceOption = specialService.SpecialServiceOptions.FirstOrDefault<SpecialServiceOption>();
					bool flag3 = specialServiceOption != null;
					if (flag3)
					{
						// First throws when no parameter matches "Value1", so the null check after
						// it never sees null; the name match ignores case.
						SpecialServiceParameter specialServiceParameter = specialServiceOption.SpecialServiceParameters.First((SpecialServiceParameter x) => string.Compare(x.Name, "Value1", true) == 0);
						bool flag4 = specialServiceParameter != null;
						if (flag4)
						{
							specialServiceParameter.Value = sensorId;
						}
					}
					// Added even when no option or parameter held the id, so the surcharge is
					// recorded without a value.
					this.gC.AddPackageSurchargeSpecialService(package.PackageIdentifier, specialService);
				}
			}
		}

		protected override void he(mT shipmentResults)
		{
		}

		/// <summary>
		/// A single-package result with a positive identifier is not consolidated; anything else is
		/// consolidated at the shipment totals.
		/// </summary>
		protected override void jc(mT shipmentResults, hK consolidationResult)
		{
			bool flag = shipmentResults.ns && shipmentResults.nv > 0;
			if (flag)
			{
				consolidationResult.id = false;
			}
			else
			{
				consolidationResult.id = true;
				consolidationResult.ia = true;
				consolidationResult.ig = shipmentResults.ni.ShippingService;
				consolidationResult.ij = shipmentResults.ni.MasterTrackingNumber;
				consolidationResult.im = true;
				consolidationResult.ip = false;
				consolidationResult.@is = shipmentResults.ni.TotalShipPubRate;
				consolidationResult.iv = shipmentResults.ni.TotalShipNegRate;
				consolidationResult.hX = hK.ConsolidateRateType.PerPound;
			}
		}

		/// <summary>
		/// Uses the account's stored properties when present; otherwise builds them from the
		/// account.
		/// </summary>
		protected virtual UhsAccountProperties AccountProperties
		{
			get
			{
				string siteName = this.gC.SiteName;
				dD siteManager = dD.dK;
				Account account = siteManager.eA(siteName).GetAccount(this.gC.ShipmentInfo.SiteAccount);
				bool flag = account.AccountProperties == null || account.AccountProperties.Item == null;
				UhsAccountProperties result;
				if (flag)
				{
					result = aKW.YS.aKX(account);
				}
				else
				{
					result = (account.AccountProperties.Item as UhsAccountProperties);
				}
				return result;
			}
		}

		/// <summary>
		/// Returns packages at status 3 to status 0 in storage and in memory, then sets the
		/// shipment status back to 0 with flags for any packages at status 4 or 5.
		/// </summary>
		protected virtual void RestorePendingPackages()
		{
			foreach (Package package in from x in this.gC.ShipmentInfo.Packages
										where x.Status == (PackageStatus)3
										select x)
			{
				rN.xc.xr(package.PackageIdentifier, (PackageStatus)0);
				package.ShipResult = null;
				package.Status = (PackageStatus)0;
			}
			bool hasStatus4Packages = this.gC.ShipmentInfo.Packages.Any((Package x) => x.Status == (PackageStatus)4);
			bool hasStatus5Packages = this.gC.ShipmentInfo.Packages.Any((Package x) => x.Status == (PackageStatus)5);
			rN.xV.yt(this.gC.InternalShipmentIdentifier, this.gC.ShipmentInfo.PackageCountForLabels, (ShipmentStatus)0, hasStatus4Packages, false, false, hasStatus5Packages);
			this.gC.ShipmentInfo.ShipmentStatus = (ShipmentStatus)0;
		}

		/// <summary>
		/// An empty tracking number skips the carrier void, but status-3 packages are still voided
		/// locally and the shipment void still runs.
		/// </summary>
		protected void CancelShipment(string masterTrackingNumber)
		{
			bool flag = !string.IsNullOrEmpty(masterTrackingNumber);
			if (flag)
			{
				using (aKJ voidClient = new aKJ(this.AccountProperties))
				{
					voidClient.hk(masterTrackingNumber);
				}
			}
			hl packageVoider = new hl();
			foreach (Package package in from x in this.gC.ShipmentInfo.Packages
										where x.Status == (PackageStatus)3
										select x)
			{
				packageVoider.hk(this.gC, package.PackageIdentifier.PackageNumber);
			}
			new jh().hk(this.gC);
		}
	}
}
