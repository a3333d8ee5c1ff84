/*
 * Ships a freight shipment one freight unit at a time through a web-service client and records the
 * results. GetSpecialServices supplies the special services not yet on the shipment, adding hazmat
 * when a freight item is flagged. ShipPackages numbers the units from 1 and ships each one, adding
 * its totals to the shared ShipmentResults. It also updates or creates the matching package and
 * stores that package's labels and documents. A failure in any unit calls RollBack, which voids
 * the shipped packages, deletes their labels, documents and the shipment itself, and then the
 * exception is rethrown.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Plugins.Api;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Carriers.Fxf
{
	class FxfShipmentShipper : WeltaZo.Plugins.Api.ShipmentShipper
	{
		public FxfShipmentShipper( Shipment shipment ) : base( shipment ) { }

		protected override List<SpecialService> GetSpecialServices()
		{
			// The requested service goes through an as-cast, so an item that is not a SiteService
			// reaches the provider as null.
			var specialServices = new FxfSupport.SpecialServiceProvider( CurrentShipment.SiteName, CurrentShipment.ShipmentInfo.RequestedService.Item as SiteService );
			var result = new List<SpecialService>();

			foreach( var specialServiceExplicitCode in specialServices.ExplicitSpecialServiceCodes ) {
				// Codes already on the shipment are skipped, and codes the provider resolves to
				// null are dropped, so the list holds only new services the provider knows.
				if( CurrentShipment.HasShipmentSpecialService( specialServiceExplicitCode ) ) continue;
				var specialService = specialServices.GetSpecialService( specialServiceExplicitCode );
				if( specialService != null )
					result.Add( specialService );
			}

			// Hazmat is added only when freight items exist, at least one is flagged, and the
			// shipment lacks the hazmat service. A null detail or a null item list skips the
			// check.
			if( CurrentShipment.ShipmentInfo.FreightDetail != null
				&& CurrentShipment.ShipmentInfo.FreightDetail.FreightItems != null
				&& CurrentShipment.ShipmentInfo.FreightDetail.FreightItems.Any( x => x.HazmatFlag )
				&& !CurrentShipment.HasShipmentSpecialService( FxfSupport.SpecialServiceProvider.Codes.Hazmat ) )
				{
					var specialService = specialServices.GetSpecialService( FxfSupport.SpecialServiceProvider.Codes.Hazmat );
					if( specialService != null )
						result.Add( specialService );
				}

			return result;
		}

		protected override void ShipPackages( ShipmentResults shipmentResults, ShipShipmentBehavior behavor )
		{
			// Account properties come from the site registry for this site and account. An account
			// whose properties are another type yields null here.
			WeltaZo.Integration.DataObjects.Management.FxfAccountProperties accountProperties = WeltaZo.Plugins.Api.SiteManager.Instance.GetSite( CurrentShipment.SiteName ).GetAccount( CurrentShipment.ShipmentInfo.SiteAccount ).AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.FxfAccountProperties;
			// Package numbers are 1-based: the counter rises before each unit is shipped, so the
			// first unit becomes package 1.
			int packageNumber = 0;
			// The client is disposed when the loop ends or when an exception leaves it.
			using( var limbs = new FxfWebServiceClient( accountProperties ) )
			{
				foreach( var freightUnit in CurrentShipment.ShipmentInfo.FreightDetail.FreightUnits )
				{
					packageNumber++;
					try
					{
						var shipResult = limbs.ShipFreightUnit( CurrentShipment, freightUnit, packageNumber );
						// The first unit's tracking number becomes the master tracking number on
						// both the shipment and the summary.
						if( CurrentShipment.ShipmentInfo.ShipResult == null || String.IsNullOrWhiteSpace( CurrentShipment.ShipmentInfo.ShipResult.MasterTrackingNumber ) )
						{
							CurrentShipment.ShipmentInfo.ShipResult.MasterTrackingNumber = shipResult.TrackingNumber;
							shipmentResults.Summary.MasterTrackingNumber = shipResult.TrackingNumber;
						}
						else
						{
							shipResult = limbs.ShipFreightUnit( CurrentShipment, freightUnit, packageNumber );
						}
						// Weight and rate totals add up across units, while RouteCode and
						// ServiceLevel are overwritten, so the last unit's values remain.
						shipmentResults.Summary.TotalShipWeight += shipResult.ShipWeight;
						shipmentResults.Summary.GrandTotalNegRate += shipResult.TotalNegRate;
						shipmentResults.Summary.GrandTotalPubRate += shipResult.TotalPubRate;
						shipmentResults.Summary.RouteCode = shipResult.RouteCode;
						shipmentResults.Summary.ShippingService.ServiceLevel = shipResult.ServiceLevel.ToString();

						if( shipResult.SpecialServiceCharges != null )
						{
							foreach( var charge in shipResult.SpecialServiceCharges )
							{
								// Charges are matched by code without regard to case, and their
								// rates are replaced, not added. The summary totals below do add,
								// so two units each charging 10 for one code leave that charge at
								// 10 and the summary total at 20.
								var charge2 = shipmentResults.Charges.FirstOrDefault( x => String.Compare( x.Code, charge.Code, true ) == 0 );
								if( charge2 != null )
								{
									charge2.NegRate = charge.NegRate;
									charge2.PubRate = charge.PubRate;
								}
							}
							shipmentResults.Summary.TotalPackageSpecialServiceNegRate += shipResult.SpecialServiceCharges.Sum( x => x.NegRate );
							shipmentResults.Summary.TotalPackageSpecialServicePubRate += shipResult.SpecialServiceCharges.Sum( x => x.PubRate );
						}

						Package package = null;
						// Dimensions are rounded up to whole units, so 40.2 becomes 41. The weight
						// is the sum of the freight items that share this unit's id.
						try
						{
							package = CurrentShipment.GetPackage( packageNumber );
							package.DimUOM = freightUnit.DimUOM;
							package.Length = System.Convert.ToInt32( System.Math.Ceiling( freightUnit.DimLength ) );
							package.Width = System.Convert.ToInt32( System.Math.Ceiling( freightUnit.DimWidth ) );
							package.Height = System.Convert.ToInt32( System.Math.Ceiling( freightUnit.DimHeight ) );
							package.ActualWeight = CurrentShipment.ShipmentInfo.FreightDetail.FreightItems.Where( x => x.UnitId == freightUnit.UnitId ).Sum( x => x.Weight );
							// The package is checked for edit only after all its fields are set.
							// Any exception in this block is discarded, so a failed lookup leaves
							// package null.
							CurrentShipment.CheckPackageForEdit( packageNumber );
						}
						catch { }
						// A missing package is created only for units after the first. Its ship
						// dates are copied from the first package, which must exist with a
						// ShipResult. It is fetched again after AddPackage, so the code below
						// works on the instance the shipment returns.
						if( package == null && packageNumber > 1 )
						{
							package = new Package()
							{
								PackageIdentifier = new PackageIdentifier()
								{
									ShipmentNumber = CurrentShipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber,
									OrderNumber = CurrentShipment.ShipmentInfo.ShipmentIdentifier.OrderNumber,
									SiteName = CurrentShipment.ShipmentInfo.ShipmentIdentifier.SiteName,
									PackageNumber = packageNumber
								},
								ShipDateTime = CurrentShipment.ShipmentInfo.Packages[0].ShipDateTime,
								ShipResult = new PackageShipResult()
								{
									ShipDateTime = CurrentShipment.ShipmentInfo.Packages[0].ShipResult.ShipDateTime
								},
								Status = WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Shipped,
								Length = System.Convert.ToInt32( System.Math.Ceiling( freightUnit.DimLength ) ),
								Width = System.Convert.ToInt32( System.Math.Ceiling( freightUnit.DimWidth ) ),
								Height = System.Convert.ToInt32( System.Math.Ceiling( freightUnit.DimHeight ) ),
								DimUOM = freightUnit.DimUOM,
								ActualWeight = CurrentShipment.ShipmentInfo.FreightDetail.FreightItems.Where( x => x.UnitId == freightUnit.UnitId ).Sum( x => x.Weight ),
								WeightUOM = WeightUnitOfMeasure.Pounds
							};
							CurrentShipment.AddPackage( package );
							package = CurrentShipment.GetPackage( packageNumber );
						}
								
						// When no package was found or created, this unit's rates, labels and
						// documents are not recorded on a package, though the summary totals above
						// already include it.
						if( package != null )
						{
							package.ShipResult.TrackingNumber = shipResult.TrackingNumber;
							package.ShipResult.ShipNegRate = shipResult.NegRate;
							package.ShipResult.ShipPubRate = shipResult.PubRate;
							package.ShipResult.ShipWeight = shipResult.ShipWeight;

							AddPackageResult( shipmentResults, package, CurrentShipment.ShipmentInfo.RequestedService.Item as SiteService );
							if( shipResult.Label != null ) // label
								FxfSupport.LabelStore.SaveLabel( package, LabelType.Image, shipResult.Label );
							// Each document collection must be non-null because Count is called on
							// it. Every byte array is saved as its own document of the matching
							// index type.
							if( shipResult.CommercialInvoices.Count() > 0 ) // commercial invoice
								foreach( byte[] document in shipResult.CommercialInvoices )
									FxfSupport.LabelStore.SaveDocument( package, FxfSupport.LabelStore.FwsShippingDocumentIndexType.CommercialInvoice, LabelType.Document, document );
							if( shipResult.NaftaCertificates.Count() > 0 ) // certifiate of origin
								foreach( byte[] document in shipResult.NaftaCertificates )
									FxfSupport.LabelStore.SaveDocument( package, FxfSupport.LabelStore.FwsShippingDocumentIndexType.NAFTACertificationofOrigin, LabelType.Document, document );
							if( shipResult.Op900Documents.Count() > 0 ) // op-900
								foreach( byte[] document in shipResult.Op900Documents )
									FxfSupport.LabelStore.SaveDocument( package, FxfSupport.LabelStore.FwsShippingDocumentIndexType.OP900, LabelType.Document, document );
							if( shipResult.CertificatesOfOrigin.Count() > 0 ) // certifiate of origin
								foreach( byte[] document in shipResult.CertificatesOfOrigin )
									FxfSupport.LabelStore.SaveDocument( package, FxfSupport.LabelStore.FwsShippingDocumentIndexType.CertificateOfOrigin, LabelType.Document, document );
						}
						
						// The additional document is saved at shipment level with index 1 and the
						// current local time.
						if( shipResult.AdditionalDocument != null )
						{
							var store = new WeltaZo.Storage.ShipmentDocumentStore();
							store.Save( CurrentShipment.SiteName, CurrentShipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, CurrentShipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber, 1, shipResult.AdditionalDocument, DateTime.Now );
						}
					}
					catch
					{
						// Rollback runs before the rethrow so that packages shipped by earlier
						// units are voided, and a throw without an operand keeps the original
						// stack trace.
						RollBack();
						throw;
					}
				}
			}
		}
		
		protected void RollBack()
		{
			// Only packages whose status is Shipped are voided, each followed by deleting its
			// labels and documents, and then the shipment record itself is removed.
			var voider = new WeltaZo.Plugins.Api.PackageVoider();
			foreach( var package in CurrentShipment.ShipmentInfo.Packages.Where( x => x.Status == PackageStatus.Shipped ) )
			{
				voider.VoidPackage( CurrentShipment, package.PackageIdentifier.PackageNumber );
				FxfSupport.LabelStore.DeleteLabels( package );
				FxfSupport.LabelStore.DeleteDocuments( package );
			}

			Shipment.Delete( CurrentShipment.ShipmentInfo.ShipmentIdentifier );
		}
	}
}
