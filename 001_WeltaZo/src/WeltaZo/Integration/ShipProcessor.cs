using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using at;

namespace WeltaZo.Integration
{
	/// <summary>
	/// This class is used to hold data to be posted to a Special Service Audit.
	/// </summary>
	internal class SpecialServiceCharge
	{
		/// <summary>
		/// Charges default to zero until a caller sets them.
		/// </summary>
		private decimal pubCharge;
		private decimal negCharge;
		private readonly string specialServiceName = string.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="SpecialServiceCharge"/> class.
		/// </summary>
		/// <param name="specialServiceName">Name of the special service.</param>
		public SpecialServiceCharge(string specialServiceName)
		{
			this.specialServiceName = specialServiceName;
		}

		/// <summary>
		///     The name of the special service.
		/// </summary>
		public string SpecialServiceName => specialServiceName;

		/// <summary>
		///     The pub charge associated with a package or shipment level special service.
		/// </summary>
		public decimal PubCharge
		{
			get => pubCharge;
			set => pubCharge = value;
		}

		/// <summary>
		///     The neg charge associated with a package or shipment level special service.
		/// </summary>
		public decimal NegCharge
		{
			get => negCharge;
			set => negCharge = value;
		}
	}

	/// <summary>
	/// This is a helper class used to hold package audit data.
	/// </summary>
	internal class PackageAuditData
	{
		private decimal actualWeight;
		private readonly PackageIdentifier packageIdentifier;
		private readonly int internalIdentifier;
		private readonly SiteService siteService;
		/// <summary>
		/// This initializer is replaced in the constructor by the package's own result object.
		/// </summary>
		private readonly PackageShipResult shipResult = new PackageShipResult();

		private List<SpecialServiceCharge> specialServiceCharges = new List<SpecialServiceCharge>();

		/// <summary>
		/// Initializes a new instance of the <see cref="PackageAuditData"/> instance.
		/// </summary>
		/// <param name="package">Package for which to create instance.</param>
		/// <param name="requestedService">the siteservice.</param>
		internal PackageAuditData(Package package, SiteService requestedService)
		{
			packageIdentifier = package.PackageIdentifier;
			internalIdentifier = package.InternalIdentifier;
			siteService = requestedService;
			// The package gets a result object if it has none. From here on, this instance and the
			// package share that same object, so writes through ShipResult reach the package.
			if (package.ShipResult == null) package.ShipResult = new PackageShipResult();
			actualWeight = package.ActualWeight;
			shipResult = package.ShipResult;
			// Any existing ShipDateTime on the result is replaced; only the date part of the
			// package ship time is kept.
			shipResult.ShipDateTime = new PackageShipResultShipDateTime();
			shipResult.ShipDateTime.Date = package.ShipDateTime.Date;
		}
		/// <summary>
		/// The Package ID.
		/// </summary>
		public PackageIdentifier PackageIdentifier => packageIdentifier;

		/// <summary>
		/// The internal package identifier.
		/// </summary>
		public int InternalIdentifier => internalIdentifier;

		/// <summary>
		/// The <see cref="SiteService"/> that was used to process this package.
		/// </summary>
		public SiteService SiteService => siteService;

		/// <summary>
		/// The <see cref="PackageShipResult"/> that was returned from the Ship Provider upon Manifesting.
		/// </summary>
		public PackageShipResult ShipResult => shipResult;

		/// <summary>
		/// A list of <see cref="SpecialServiceCharge"/>
		/// </summary>
		public List<SpecialServiceCharge> SpecialServiceCharges
		{
			get => specialServiceCharges;
			set => specialServiceCharges = value;
		}

		/// <summary>
		/// The Actual Weight used for rating.
		/// </summary>
		public decimal ActualWeight
		{
			get => actualWeight;
			set => actualWeight = value;
		}
	}

	/// <summary>
	///     This is a helper class used to hold shipment audit data.
	/// </summary>
	internal class ShipmentAuditData
	{
		private readonly ShipmentIdentifier shipmentIdentifier;
		private readonly int internalShipmentId;
		private readonly SiteService siteService;
		private readonly ShipmentShipResult shipResult;
		private readonly List<WeltaZo.Core.Processing.PackagePrintInfo> auditEntries = new List<WeltaZo.Core.Processing.PackagePrintInfo>();

		private WeltaZo.Core.Processing.ShipmentPrintInfo auditSummary;

		private List<SpecialServiceCharge> specialServiceCharges = new List<SpecialServiceCharge>();
		private readonly LN.ServiceConfiguration serviceSettings;
		private readonly Fz.CarrierServiceInfo carrierService;
		private bool processed;
		private int resultCode;
		private string resultMessage;


		/// <summary>
		///     Initializes a new instance of the <see cref="ShipmentAuditData" /> class.
		/// </summary>
		/// <param name="shipment">the <see cref="Core.Shipment" />.</param>
		/// <param name="requestedService">the requested site service.</param>
		/// <exception cref="WeltaZo.Integration.Exceptions.WeltaZoException">if requestedService is null.</exception>
		internal ShipmentAuditData(Core.Shipment shipment, SiteService requestedService)
		{
			shipmentIdentifier = shipment.ShipmentInfo.ShipmentIdentifier;
			internalShipmentId = shipment.InternalShipmentId.GetValueOrDefault();
			// The identifiers are read before this check, so a null shipment fails with a
			// NullReferenceException, not a WeltaZoException.
			if (requestedService == null)
			{
				throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShippingServiceRequired, shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber,shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber);
			}
			siteService = requestedService;
			// The shipment's result object is shared as well, not copied.
			if (shipment.ShipmentInfo.ShipResult == null) shipment.ShipmentInfo.ShipResult = new ShipmentShipResult();
			shipResult = shipment.ShipmentInfo.ShipResult;
			shipResult.ShippingService = this.SiteService;
			// Settings are looked up by CarrierServiceCode. SiteServiceCode is used only when
			// CarrierServiceCode is null or empty.
			serviceSettings = App.ServiceCaching.SiteRateSettingsFactory.GetService(shipment.ShipmentInfo.ShipmentIdentifier.SiteName, string.IsNullOrEmpty(requestedService.CarrierServiceCode) ? requestedService.SiteServiceCode : requestedService.CarrierServiceCode, string.Empty);
			carrierService = Fz.CarrierServiceInfo.GetCarrierService(shipment.ShipmentInfo.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
		}

		public ShipmentIdentifier ShipmentIdentifier => shipmentIdentifier;

		public int InternalShipmentId => internalShipmentId;

		public SiteService SiteService => siteService;

		public ShipmentShipResult ShipResult => shipResult;

		public List<SpecialServiceCharge> SpecialServiceCharges
		{
			get => specialServiceCharges;
			set => specialServiceCharges = value;
		}

		public List<WeltaZo.Core.Processing.PackagePrintInfo> AuditEntries => auditEntries;

		public WeltaZo.Core.Processing.ShipmentPrintInfo AuditSummary
		{
			get => auditSummary;
			set => auditSummary = value;
		}

		public LN.ServiceConfiguration ServiceSettings => serviceSettings;

		public Fz.CarrierServiceInfo CarrierService => carrierService;

		/// <summary>
		///     The package rated alone, when the shipment is rated for one package (0 otherwise).
		/// </summary>
		public int InternalPackageId { get; set; }

		public string BolNumber { get; set; }

		public bool Processed
		{
			get => processed;
			set => processed = value;
		}

		public int ResultCode
		{
			get => resultCode;
			set => resultCode = value;
		}

		public string ResultMessage
		{
			get => resultMessage;
			set => resultMessage = value;
		}
	}

    /// <summary>
    /// Class used for preparing shipment results.
    /// </summary>
    internal class ShipProcessor
    {
        /// <summary>
        /// Finalizes the shipment rating for a request of a single site service.
        /// </summary>
        /// <param name="shipmentResults">The shipment results.</param>
        /// <param name="shipment">the <see cref="Core.Shipment"/>.</param>
        /// <exception cref="WeltaZo.Integration.Exceptions.WeltaZoException"/>
        public static void FinalizeShipmentRating(ShipmentAuditData shipmentResults, Core.Shipment shipment)
        {
            // When no results object exists, a new one is built from the requested service. This
            // reassigns only the local parameter, so the caller's reference is not changed; the
            // totals still reach the caller through the shipment's shared ShipResult.
            if (shipmentResults == null || shipmentResults.ShipResult == null)
            {
                shipmentResults = new ShipmentAuditData(shipment, shipment.ShipmentInfo.RequestedService.Item as SiteService);
            }

            // Every total is reset before it is summed, so calling this method again gives the
            // same totals instead of doubling them.
            shipmentResults.ShipResult.TotalPackages = shipment.ShipmentInfo.PackageCountForLabels;
            shipmentResults.ShipResult.TotalShipPubRate = decimal.Zero;
            shipmentResults.ShipResult.TotalShipNegRate = decimal.Zero;
            shipmentResults.ShipResult.TotalPackageSpecialServicePubRate = decimal.Zero;
            shipmentResults.ShipResult.TotalPackageSpecialServiceNegRate = decimal.Zero;
            shipmentResults.ShipResult.TotalActualWeight = decimal.Zero;
            shipmentResults.ShipResult.TotalShipWeight = decimal.Zero;
            shipmentResults.ShipResult.GrandTotalPubRate = decimal.Zero;
            shipmentResults.ShipResult.GrandTotalNegRate = decimal.Zero;
            shipmentResults.ShipResult.ShipmentHandlingCharge =
                shipment.ShipmentInfo.ShipmentHandlingCharge;

            decimal packageHandlingCharges = default(decimal);

            // Only packages that have a result and are rated, rated-shipping or shipped count (as in the GEN
            // shipment shipper).
            // Packages in other states add nothing to the totals.
            foreach (var packageResult in shipment.ShipmentInfo.Packages
                .Where(x => x.ShipResult != null
                            && (x.Status == PackageStatus.Rated || x.Status == PackageStatus.RatedShipping || x.Status == PackageStatus.Shipped)))
            {
                shipmentResults.ShipResult.TotalShipPubRate += packageResult.ShipResult.ShipPubRate;
                shipmentResults.ShipResult.TotalShipNegRate += packageResult.ShipResult.ShipNegRate;
                shipmentResults.ShipResult.TotalPackageSpecialServicePubRate +=
                    packageResult.ShipResult.PackageSpecialServicePubRate;
                shipmentResults.ShipResult.TotalPackageSpecialServiceNegRate +=
                    packageResult.ShipResult.PackageSpecialServiceNegRate;
                // Package handling charges are summed locally and have no field of their own; they
                // appear only in the grand totals.
                packageHandlingCharges += packageResult.ShipResult.PackageHandlingCharge;
                // ActualWeight comes from the package, while ShipWeight comes from its result.
                shipmentResults.ShipResult.TotalActualWeight += packageResult.ActualWeight;
                shipmentResults.ShipResult.TotalShipWeight += packageResult.ShipResult.ShipWeight;
            }

            shipmentResults.ShipResult.ShipmentSpecialServicePubRate = decimal.Zero;
            shipmentResults.ShipResult.ShipmentSpecialServiceNegRate = decimal.Zero;
            // Shipment-level special service charges are totalled from the charge list, not from
            // the shipment's special services. For example, charges of 5.00 and 2.50 give 7.50.
            foreach (var charges in shipmentResults.SpecialServiceCharges)
            {
                shipmentResults.ShipResult.ShipmentSpecialServicePubRate += charges.PubCharge;
                shipmentResults.ShipResult.ShipmentSpecialServiceNegRate += charges.NegCharge;
            }

            // The grand total adds the freight, package special services, shipment special
            // services, the shipment handling charge and package handling. For example, 100 + 4 +
            // 7.5 + 3 + 2 = 116.5.
            shipmentResults.ShipResult.GrandTotalPubRate =
                shipmentResults.ShipResult.TotalShipPubRate +
                shipmentResults.ShipResult.TotalPackageSpecialServicePubRate +
                shipmentResults.ShipResult.ShipmentSpecialServicePubRate +
                shipmentResults.ShipResult.ShipmentHandlingCharge  +
                packageHandlingCharges;

            shipmentResults.ShipResult.GrandTotalNegRate =
                shipmentResults.ShipResult.TotalShipNegRate +
                shipmentResults.ShipResult.TotalPackageSpecialServiceNegRate +
                shipmentResults.ShipResult.ShipmentSpecialServiceNegRate +
                shipmentResults.ShipResult.ShipmentHandlingCharge + packageHandlingCharges;
        }

        /// <summary>
        /// Applies a single charge across all packages.
        /// </summary>
        /// <param name="consolidationResult">the <see cref="ConsolidationResult"/>.</param>
        /// <param name="shipmentResults">the <see cref="ShipmentAuditData"/> results.</param>
        /// <param name="shipment">the<see cref="Core.Shipment"/>.</param>
        public static void ApplyConsolidatedCharge(ConsolidationResult consolidationResult, ShipmentAuditData shipmentResults, Core.Shipment shipment)
        {
            // Nothing is changed unless both a consolidation result and audit data are present.
            if (consolidationResult == null || shipmentResults == null) return;

            // Only a rate that is both consolidated and successful replaces the per-package
            // totals. Otherwise the totals from FinalizeShipmentRating stay as they are.
            if (consolidationResult.IsConsolidated && consolidationResult.IsSuccessful)
            {
                //set shipment totals
                shipmentResults.ShipResult.TotalShipPubRate = consolidationResult.ShipPubRate;
                shipmentResults.ShipResult.TotalShipNegRate = consolidationResult.ShipNegRate;
                // Package-level special service totals are set to zero because the consolidated
                // special service amount is booked once, at shipment level.
                shipmentResults.ShipResult.TotalPackageSpecialServicePubRate = decimal.Zero;
                shipmentResults.ShipResult.TotalPackageSpecialServiceNegRate = decimal.Zero;
                shipmentResults.ShipResult.ShipmentSpecialServicePubRate = consolidationResult.SpecialServicePubRate;
                shipmentResults.ShipResult.ShipmentSpecialServiceNegRate = consolidationResult.SpecialServiceNegRate;

                //set individual special service charges back on results
                if (shipment.ShipmentInfo.SpecialServices != null && shipment.ShipmentInfo.SpecialServices.Length > 0)
                {
                    // Special services are matched by name, ignoring case under the current
                    // culture. The first match gets the charge, and charges with no match are
                    // skipped.
                    foreach (var charge in shipmentResults.SpecialServiceCharges)
                    {
                        var ss = shipment.ShipmentInfo.SpecialServices.FirstOrDefault(x =>
                            string.Compare(x.SpecialServiceName, charge.SpecialServiceName,
                                StringComparison.CurrentCultureIgnoreCase) == 0);

                        if (ss != null)
                        {
                            ss.PubCharge = charge.PubCharge;
                            ss.NegCharge = charge.NegCharge;
                        }
                    }
                }

                var allPubRate = consolidationResult.ShipPubRate;
                var allNegRate = consolidationResult.ShipNegRate;

                decimal packageHandlingCharges = default(decimal);

                //update package results - divide totals into individual packages
                if (consolidationResult.RateType ==
                    ConsolidationResult.ConsolidateRateType.PerPiece)
                {
                    // The package filter must match the one in FinalizeShipmentRating so the same
                    // packages share the rate.
                    foreach (var package in shipment.ShipmentInfo.Packages
                        .Where(x => x.ShipResult != null
                                    && (x.Status == PackageStatus.Rated || x.Status == PackageStatus.RatedShipping || x.Status == PackageStatus.Shipped)))
                    {
                        package.ShipResult.ShipPubRate =
                            Math.Round(allPubRate / shipmentResults.ShipResult.TotalPackages, 4);
                        package.ShipResult.ShipNegRate =
                            Math.Round(allNegRate / shipmentResults.ShipResult.TotalPackages, 4);

                        package.ShipResult.PackageSpecialServicePubRate = decimal.Zero;
                        package.ShipResult.PackageSpecialServiceNegRate = decimal.Zero;

                        // Handling is added up here only for the rate type that matched. For any
                        // other rate type it stays at zero in the grand totals.
                        packageHandlingCharges += package.ShipResult.PackageHandlingCharge;
                    }
                }

                if (consolidationResult.RateType ==
                    ConsolidationResult.ConsolidateRateType.PerPound)
                {
                    foreach (var package in shipment.ShipmentInfo.Packages
                        .Where(x => x.ShipResult != null
                                    && (x.Status == PackageStatus.Rated || x.Status == PackageStatus.RatedShipping || x.Status == PackageStatus.Shipped)))
                    {
                        // Each package's share is its ShipWeight divided by the shipment total.
                        // TotalShipWeight must already be set by FinalizeShipmentRating, and a
                        // value of zero throws. For example, 20 lb of 50 lb is a 0.4 share, and
                        // 0.4 × 100 = 40.0000.
                        var pct = package.ShipResult.ShipWeight / shipmentResults.ShipResult.TotalShipWeight;

                        package.ShipResult.ShipPubRate = Math.Round(allPubRate * pct, 4);
                        package.ShipResult.ShipNegRate = Math.Round(allNegRate * pct, 4);

                        package.ShipResult.PackageSpecialServicePubRate = decimal.Zero;
                        package.ShipResult.PackageSpecialServiceNegRate = decimal.Zero;

                        packageHandlingCharges += package.ShipResult.PackageHandlingCharge;
                    }
                }

                //update shipment grand totals
                shipmentResults.ShipResult.GrandTotalPubRate = shipmentResults.ShipResult.ShipmentHandlingCharge + allPubRate + consolidationResult.SpecialServicePubRate + packageHandlingCharges;
                shipmentResults.ShipResult.GrandTotalNegRate = shipmentResults.ShipResult.ShipmentHandlingCharge + allNegRate + consolidationResult.SpecialServiceNegRate + packageHandlingCharges;
            }

        }
    }
}
