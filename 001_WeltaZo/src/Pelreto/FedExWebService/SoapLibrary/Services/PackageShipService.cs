/*
 * Ships one package of a shipment through the carrier web service and copies the carrier's reply
 * into the shipment and package result objects. The constructor takes the requested site service
 * from the shipment and builds a rate helper and a weight helper that the overridden
 * BaseShipService steps share. RefineShipmentResults does the main work: when
 * AllowMultiTrackingNumbers permits, it sends the shipment, then takes list and negotiated rates,
 * weights, tracking numbers, documents and label images from the reply.
 * FinalizeShipmentShipResults keeps the grand totals for multi-piece services, and
 * CaclulateCheapestPrice asks a guided rate service for the package's rate.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using cme = WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship;
using Pelreto.CarrierCommonCode.Utilities;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;
using SW = Pelreto.ShippingWebService.SiteSoapLibrary;

namespace Pelreto.FedExWebService.SoapLibrary.Services
{
	internal class PackageShipService : BaseShipService
	{
		/// <summary>
		/// Supplies the special services, the merge and multi-piece flags, and the multi-tracking
		/// decision input used throughout this class.
		/// </summary>
		readonly GetRateService _getRateService;
		/// <summary>
		/// Used as a fallback for ship and dim weights when the carrier reply leaves them at zero.
		/// </summary>
		readonly ShippingWeightService _shipWeightService;

		public PackageShipService(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package)
		{
			// The requested service is cast with as, so both helpers below depend on it really
			// being a shipping SiteService.
			var service = this.Shipment.ShipmentInfo.RequestedService.Item as SiteService;

			_getRateService = new GetRateService(Shipment.SiteName, service);

			_shipWeightService = new ShippingWeightService(shipment.SiteName, service.SiteServiceCode, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
		}

		#region Abstract Class Implementations

		/// <summary>
		/// Returns the services the rate helper reports for this package, minus those already
		/// recorded on the package. This avoids requesting a special service twice for the same
		/// package number.
		/// </summary>
		protected override List<SpecialService> GetRequestedSpecialServices()
		{
			var requestedSpecialServices = new List<SpecialService>();

			var specialServices = _getRateService.SpecialServices(Shipment.ShipmentInfo, Package);

			// Skips services the package already has.
			foreach (var specialService in specialServices)
			{
				if (!this.Shipment.HasPackageSpecialService(this.Package.PackageIdentifier.PackageNumber, specialService.SpecialServiceName))
				{
					requestedSpecialServices.Add(specialService);
				}
			}

			return requestedSpecialServices;
		}

		protected override void RefineShipmentResults(ShipmentShipResults shipmentResults, PackageShipResults packageResults)
		{
			var accessorials = new SiteAccessorials(this.Shipment.ShipmentInfo, this.Package);

			// When this returns false, no web service call is made and the results stay exactly as
			// the base class left them.
			if (AllowMultiTrackingNumbers(CurrentSiteManager.Current.GetSite(this.Shipment.SiteName), accessorials, this._getRateService, this.Shipment.ShipmentInfo.PackageCountForLabels))
			{
				using (var fws = new FedExWebServiceRatingService(FdxAccountProperties))
				{
					// The current master tracking number is passed in so that this package can
					// join an existing multi-piece shipment.
					var shipReply = fws.ProcessShipment(this.Shipment, this.Package, shipmentResults.Result.MasterTrackingNumber);

					if (shipReply.ShipmentRating != null && shipReply.ShipmentRating.ShipmentRateDetails != null)
					{
						// The shipment-level list rate is preferred, with the package-level list
						// rate as the fallback.
						var rate = shipReply.ShipmentRating.ShipmentRateDetails.FirstOrDefault(x => x.RateType == cme.ReturnedRateType.PAYOR_LIST_SHIPMENT);
						if (rate == null)
						{
							rate = shipReply.ShipmentRating.ShipmentRateDetails.FirstOrDefault(x => x.RateType == cme.ReturnedRateType.PAYOR_LIST_PACKAGE);
						}

						if (rate != null)
						{
							shipmentResults.Result.GrandTotalPubRate = rate.TotalNetCharge.Amount;
							if (rate.TotalBillingWeight != null)
							{
								shipmentResults.Result.TotalShipWeight = rate.TotalBillingWeight.Value;
							}
						}

						// The negotiated rate is read after the list rate. When both carry a
						// billing weight, the negotiated weight overwrites TotalShipWeight.
						var negotiatedRate = shipReply.ShipmentRating.ShipmentRateDetails.FirstOrDefault(x => x.RateType == cme.ReturnedRateType.PAYOR_ACCOUNT_SHIPMENT);
						if (negotiatedRate == null)
						{
							negotiatedRate = shipReply.ShipmentRating.ShipmentRateDetails.FirstOrDefault(x => x.RateType == cme.ReturnedRateType.PAYOR_ACCOUNT_PACKAGE);
						}

						if (negotiatedRate != null)
						{
							shipmentResults.Result.GrandTotalNegRate = negotiatedRate.TotalNetCharge.Amount;
							if (negotiatedRate.TotalBillingWeight != null)
							{
								shipmentResults.Result.TotalShipWeight = negotiatedRate.TotalBillingWeight.Value;
							}
						}
					}

					if (shipReply.OperationalDetail != null)
					{
						if (shipReply.OperationalDetail.DeliveryDateSpecified)
						{
							packageResults.Result.DeliveryDateTime = new PackageShipResultDeliveryDateTime()
							{
								Date = shipReply.OperationalDetail.DeliveryDate
							};
						}
					}

					var zplBuilder = new StringBuilder();

					// Assigning the master id to both results means a merged shipment reports the
					// master number as this package's tracking number. The per-package tracking id
					// assigned further down replaces it when present.
					if (_getRateService.AllowMerge && shipReply.MasterTrackingId != null)
					{
						shipmentResults.Result.MasterTrackingNumber = shipReply.MasterTrackingId.TrackingNumber;
						packageResults.Result.TrackingNumber = shipReply.MasterTrackingId.TrackingNumber;
					}

					if (shipReply.ShipmentDocuments != null)
					{
						// Shipment-level documents are always attached to package 1, whichever
						// package is being shipped.
						DocumentUtility.AssignDocumentsToPackage(Shipment.GetPackage(1), shipReply.ShipmentDocuments);
					}

					if (shipReply.CompletedPackageDetails != null)
					{
						// Reply packages are matched by comparing their sequence number string
						// with this package's number, for example "2" for package 2.
						var thisPackage = shipReply.CompletedPackageDetails.FirstOrDefault(x => x.SequenceNumber == this.Package.PackageIdentifier.PackageNumber.ToString());

						if (thisPackage != null)
						{
							if (thisPackage.PackageRating != null && thisPackage.PackageRating.PackageRateDetails != null)
							{
								var rate = thisPackage.PackageRating.PackageRateDetails.FirstOrDefault(x => x.RateType == cme.ReturnedRateType.PAYOR_LIST_PACKAGE);

								if (rate != null)
								{
									packageResults.Result.ShipPubRate = rate.NetCharge.Amount;

									if (rate.DimWeight != null)
									{
										packageResults.Result.DimWeight = rate.DimWeight.Value;
									}

									if (rate.BillingWeight != null)
									{
										packageResults.Result.ShipWeight = rate.BillingWeight.Value;
									}
								}

								// As at shipment level, negotiated dim and billing weights
								// overwrite the list values whenever both are present.
								var negotiatedRate = thisPackage.PackageRating.PackageRateDetails.FirstOrDefault(x => x.RateType == cme.ReturnedRateType.PAYOR_ACCOUNT_PACKAGE);

								if (negotiatedRate != null)
								{
									packageResults.Result.ShipNegRate = negotiatedRate.NetCharge.Amount;

									if (negotiatedRate.DimWeight != null)
									{
										packageResults.Result.DimWeight = negotiatedRate.DimWeight.Value;
									}

									if (negotiatedRate.BillingWeight != null)
									{
										packageResults.Result.ShipWeight = negotiatedRate.BillingWeight.Value;
									}
								}
							}

							// The second call receives the pub rate already updated by the first,
							// so the two lines run in this order on purpose.
							packageResults.Result.ShipPubRate = NumberUtility.SelectLargestDecimalOf(packageResults.Result.ShipPubRate, packageResults.Result.ShipNegRate);
							packageResults.Result.ShipNegRate = NumberUtility.SelectLargestDecimalOf(packageResults.Result.ShipNegRate, packageResults.Result.ShipPubRate);

							if (thisPackage.TrackingIds != null)
							{
								// The per-package tracking id replaces any master number assigned
								// to this package earlier.
								packageResults.Result.TrackingNumber = thisPackage.TrackingIds.FirstOrDefault().TrackingNumber;

								// Set the master tracking number.
								if (PrintMasterTrackingNumberOnLabel())
								{
									// Runs whenever some package is still active, so the master
									// number ends up as the last shipped package's tracking id.
									shipmentResults.Result.MasterTrackingNumber = thisPackage.TrackingIds.FirstOrDefault().TrackingNumber;
								}
							}

							if (thisPackage.OperationalDetail != null && thisPackage.OperationalDetail.Barcodes != null && thisPackage.OperationalDetail.Barcodes.StringBarcodes != null)
							{
								// The FEDEX_1D barcode value is stored as the return tracking
								// number.
								var returnNumber = thisPackage.OperationalDetail.Barcodes.StringBarcodes.FirstOrDefault(x => x.Type == cme.StringBarcodeType.FEDEX_1D);

								if (returnNumber != null)
								{
									packageResults.Result.ReturnTrackingNumber = returnNumber.Value;
								}
							}

							// Get ZPL from package printing.
							if (thisPackage.Label != null && thisPackage.Label.Parts != null)
							{
								// Label parts are joined in sequence-number order. The resulting
								// label order is: package label, then the COD return label, then
								// associated shipment labels.
								foreach (var part in thisPackage.Label.Parts.OrderBy(x => x.DocumentPartSequenceNumber))
								{
									if (part.Image != null)
									{
										// The bytes are decoded with Encoding.Default, the
										// process's default code page, before being appended as
										// ZPL text.
										var resultZpl = System.Text.Encoding.Default.GetString(part.Image);

										zplBuilder.Append(resultZpl);
									}
								}
							}

							// Get ZPL from COD.
							if (thisPackage.CodReturnDetail != null && thisPackage.CodReturnDetail.Label != null && thisPackage.CodReturnDetail.Label.Parts != null)
							{
								foreach (var part in thisPackage.CodReturnDetail.Label.Parts.OrderBy(x => x.DocumentPartSequenceNumber))
								{
									if (part.Image != null)
									{
										var resultZpl = System.Text.Encoding.Default.GetString(part.Image);

										zplBuilder.Append(resultZpl);
									}
								}
							}

							if (thisPackage.PackageDocuments != null)
							{
								DocumentUtility.AssignDocumentsToPackage(this.Package, thisPackage.PackageDocuments);
							}
						}
					}

					// The weight is recomputed from the package's own dimensions, and only fields
					// the reply left at zero are filled in.
					var currentPackageWeight = _shipWeightService.PackageWeight(this.Package.ShipDateTime.Date, this.Package.ActualWeight, this.Package.Length, this.Package.Width, this.Package.Height, 0, false);

					if (currentPackageWeight != null)
					{
						if (packageResults.Result.ShipWeight == 0)
						{
							packageResults.Result.ShipWeight = currentPackageWeight.ShipWeight;
						}

						if (packageResults.Result.DimWeight == 0)
						{
							packageResults.Result.DimWeight = currentPackageWeight.DimWeight;
						}
					}

					if (shipReply.AssociatedShipments != null)
					{
						foreach (cme.AssociatedShipmentDetail assocDetail in shipReply.AssociatedShipments)
						{
							// Only ZPLII associated labels are added, and their parts keep the
							// order of the reply, without sorting.
							if (assocDetail != null && assocDetail.Label != null && assocDetail.Label.ImageType == cme.ShippingDocumentImageType.ZPLII)
							{
								foreach (var part in assocDetail.Label.Parts)
								{
									if (part.Image != null)
									{
										var resultZpl = System.Text.Encoding.Default.GetString(part.Image);

										zplBuilder.Append(resultZpl);
									}
								}
							}
						}
					}

					// The label output is set only when some ZPL text was collected, so an
					// imageless reply leaves any existing label untouched.
					if (zplBuilder.Length > 0)
					{
						LabelUtility.SetResultLabelOutput(this.Package, LabelType.CUSTOM, zplBuilder.ToString());
					}
				}
			}
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Method to Determine whether we can have Multiple tracking numbers on an accounts shipment.
		/// </summary>
		public static bool AllowMultiTrackingNumbers(SW.SiteWebService site, SiteAccessorials accessorials, GetRateService service, int packageCount)
		{
			//We can't have multiple tracking numbers for an international shipment, let's check country.
			if (site.Country.CountryName.Equals("United States", System.StringComparison.InvariantCultureIgnoreCase) == false)
			{
				// Any site whose country name is not "United States" (ignoring case) skips the web
				// service shipment entirely.
				return false;
			}

			//This is a multi-packaged shipment, the total shipment weight accessorial is not included and this service is a multi-piece service.
			if (packageCount > 1 && accessorials.HasAccessorial("Total Shipment Weight") == false && service.IsFedExMeMulti)
			{
				// For example, three packages with no Total Shipment Weight accessorial on a FedEx
				// multi-piece service return false here.
				return false;
			}

			return true;
		}
		#endregion

		decimal CalculateDimWeight(decimal actualWeight, int length, int width, int height, string dimDivisor)
		{
			// If the divisor string is not a whole number, the result is the actual weight rounded
			// up, for example 4.2 becoming 5.
			int dimDivisorInt = 1;
			if (int.TryParse(dimDivisor, out dimDivisorInt))
			{
				return CalculateDimWeight(actualWeight, length, width, height, dimDivisorInt);
			}
			else
			{
				return System.Math.Ceiling(actualWeight);
			}
		}

		/// <summary>
		/// Calculates the Dim Weight and compares it to the Actual Weight (Rounds UP) and computes the Billed Weight.
		/// </summary>
		protected virtual decimal CalculateDimWeight(decimal actualWeight, int length, int width, int height, int dimWeightFactor)
		{
			var roundedActualWeight = System.Math.Ceiling(actualWeight);

			if (dimWeightFactor > 0)
			{
				// This is integer division, so it truncates. For example, 10 x 10 x 10 / 139 gives
				// 7, which is then compared with the rounded-up actual weight.
				var dimWeight = ((length * width * height) / dimWeightFactor);

				if (dimWeight > roundedActualWeight)
				{
					return (decimal)dimWeight;
				}
			}

			return roundedActualWeight;
		}

		/// <summary>
		/// Returns true when the package list is null, or when at least one package is not voided,
		/// rolled back or lost.
		/// </summary>
		private bool PrintMasterTrackingNumberOnLabel()
		{
			if (Shipment.ShipmentInfo.Packages == null)
			{
				return true;
			}
			else
			{
				return Shipment.ShipmentInfo.Packages.Any(x => x.Status != PackageStatus.VOIDED && x.Status != PackageStatus.ROLLED_BACK && x.Status != PackageStatus.LOST);
			}
		}


		/// <summary>
		/// The site account is looked up on every access. When it has no properties item, FedEx
		/// properties are built from the account itself.
		/// </summary>
		protected virtual FdxAccountProperties FdxAccountProperties
		{
			get
			{
				var account = CurrentSiteManager.Current.GetSite(Shipment.SiteName).GetAccount(Shipment.ShipmentInfo.SiteAccount);

				if (account.AccountProperties == null || account.AccountProperties.Item == null)
				{
					return AccountHelper.ConvertAccountToFdxAccountProperties(account);
				}

				return account.AccountProperties.Item as FdxAccountProperties;
			}
		}

		/// <summary>
		/// Passes the shipment and package details to a guided rate service, using the ship date
		/// without its time part and a null declared value.
		/// </summary>
		protected override PackageRate CaclulateCheapestPrice()
		{
			var service = Shipment.ShipmentInfo.RequestedService.Item as SiteService;

			var packageRateService = new GuidedPackageRateService(
				Shipment.SiteName,
				service.SiteServiceCode,
				service.CarrierAbbreviation,
				Shipment.ShipmentInfo.SiteAccount.SiteAccountName,
				Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
				Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
				Shipment.ShipmentInfo.ShipToAddress.City,
				Shipment.ShipmentInfo.ShipToAddress.State,
				Shipment.ShipmentInfo.ShipToAddress.PostalCode,
				Shipment.ShipmentInfo.ShipToAddress.CountryName,
				Shipment.ShipmentInfo.ShipFromAddress.CountryName,
				CountryIsoType.CURRENT,
				Package.ActualWeight,
				Package.Length,
				Package.Width,
				Package.Height,
				Package.ShipDateTime.Date,
				null);

			return packageRateService.GetRate();
		}

		protected override void FinalizeShipmentShipResults(ShipmentShipResults shipmentResults)
		{
			// Saved before the base call so that multi-piece FedEx services keep the totals set
			// from the carrier reply instead of the base finalization's values.
			var savedGrandTotalPubRate = shipmentResults.Result.GrandTotalPubRate;
			var savedGrandTotalNegRate = shipmentResults.Result.GrandTotalNegRate;

			base.FinalizeShipmentShipResults(shipmentResults);

			if (_getRateService.IsFedExMeMulti)
			{
				shipmentResults.Result.GrandTotalNegRate = savedGrandTotalNegRate;
				shipmentResults.Result.GrandTotalPubRate = savedGrandTotalPubRate;
			}
		}
	}
}
