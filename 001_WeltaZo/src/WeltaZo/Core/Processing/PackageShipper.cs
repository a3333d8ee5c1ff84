/*
 * Ships one package of a shipment and records the results. Execute checks the package status, gets
 * a rate and the tracking numbers, rates each special service and sums the charges, marks the
 * package and shipment shipped, and then saves the audit data. Most steps are virtual hooks whose
 * defaults return empty strings or empty lists, so carrier subclasses override them. Tracking
 * number lookups can be serialized per carrier through a configuration flag, and the rate from
 * Execute is kept for subclasses to read.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration;
using App.Shipping.Support;
using System;
using System.Collections.Generic;
using System.Configuration;

namespace WeltaZo.Core.Processing
{
    internal class PackageShipper : ShippingServices.PackageShipper
    {
        private PackageRate rate;
        private readonly WeltaZo.Core.Shipment shipment;
        private readonly WeltaZo.Integration.DataObjects.Shipping.Package package;

        public PackageShipper(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)

        {
            this.shipment = shipment;
            this.package = package;
        }

        public WeltaZo.Core.Shipment Shipment
        {
            get { return shipment; }
        }

        public WeltaZo.Integration.DataObjects.Shipping.Package Package
        {
            get { return package; }
        }

        /// <summary>
        /// Returns null until the package has a ship result, so GetTrackingNumber treats that as
        /// "not yet assigned".
        /// </summary>
        public string TrackingNumber
        {
            get
            {
                if (Package.ShipResult != null)
                    return Package.ShipResult.TrackingNumber;
                return null;
            }
        }

        public string ReturnTrackingNumber
        {
            get
            {
                if (Package.ShipResult != null)
                    return Package.ShipResult.ReturnTrackingNumber;
                return null;
            }
        }

        /// <summary>
        /// Read from the shipment's ship result, not the package's, so all packages of a shipment
        /// share one master number.
        /// </summary>
        public string MasterTrackingNumber
        {
            get
            {
                if (Shipment.ShipmentInfo.ShipResult != null)
                    return Shipment.ShipmentInfo.ShipResult.MasterTrackingNumber;
                return null;
            }
        }

        /// <summary>
        /// Returns an empty string when the requested service item is not a SiteService.
        /// </summary>
        protected virtual string GetServiceCode(WeltaZo.Core.Shipment shipment)

        {
            SiteService service = Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            if (service == null)
                return string.Empty;
            return service.SiteServiceCode;
        }

        protected virtual List<SpecialService> GetSpecialServices()
        {
            return new List<SpecialService>();
        }

        /// <summary>
        /// Reuses a tracking number already on the package and assigns a new one only when it is
        /// empty. With the flag on, the interned carrier abbreviation is the shared lock object, so
        /// every shipper in the process for the same carrier runs this check and assignment one at
        /// a time.
        /// </summary>
        protected virtual string GetTrackingNumber()
        {
            if (this.SynchronizeTrackingNumberAssignment)
            {
                lock (string.Intern(this.Shipment.ShipmentInfo.SiteAccount.CarrierAbbreviation))
                {
                    string temp = TrackingNumber;
                    if (!string.IsNullOrEmpty(temp))
                        return temp;
                    return this.AssignTrackingNumber();
                }
            }
            else
            {
                string temp = TrackingNumber;
                if (!string.IsNullOrEmpty(temp))
                    return temp;
                return this.AssignTrackingNumber();
            }
        }

        /// <summary>
        /// Default assigns nothing. Carrier subclasses override it to produce a number.
        /// </summary>
        protected virtual string AssignTrackingNumber()

        {
            return string.Empty;
        }

        /// <summary>
        /// Same reuse-or-assign pattern and per-carrier lock as GetTrackingNumber, applied to the
        /// return tracking number.
        /// </summary>
        protected virtual string GetReturnTrackingNumber()
        {
            if (this.SynchronizeTrackingNumberAssignment)
            {
                lock (string.Intern(this.Shipment.ShipmentInfo.SiteAccount.CarrierAbbreviation))
                {
                    string temp = ReturnTrackingNumber;
                    if (!string.IsNullOrEmpty(temp))
                        return temp;
                    return this.AssignReturnTrackingNumber();
                }
            }
            else
            {
                string temp = ReturnTrackingNumber;
                if (!string.IsNullOrEmpty(temp))
                    return temp;
                return this.AssignReturnTrackingNumber();
            }
        }

        protected virtual string AssignReturnTrackingNumber()

        {
            return string.Empty;
        }

        /// <summary>
        /// Same reuse-or-assign pattern, reading the shipment-level master number.
        /// </summary>
        protected virtual string GetMasterTrackingNumber()
        {
            if (this.SynchronizeTrackingNumberAssignment)
            {
                lock (string.Intern(this.Shipment.ShipmentInfo.SiteAccount.CarrierAbbreviation))
                {
                    string temp = MasterTrackingNumber;
                    if (!string.IsNullOrEmpty(temp))
                        return temp;
                    return this.AssignMasterTrackingNumber();
                }
            }
            else
            {
                string temp = MasterTrackingNumber;
                if (!string.IsNullOrEmpty(temp))
                    return temp;
                return this.AssignMasterTrackingNumber();
            }
        }

        protected virtual string AssignMasterTrackingNumber()

        {
            return string.Empty;
        }

        /// <summary>
        /// Hook called after all rates and tracking numbers are set and before the charges are
        /// summed, so any change it makes to the charge list is included in the totals.
        /// </summary>
        protected virtual void ApplyCarrierResults(ShipmentAuditData shipmentResults, PackageAuditData packageResults)

        {
        }

        protected virtual string GetRouteCode()
        {
            return string.Empty;
        }

        /// <summary>
        /// Requires a SiteService and throws ShippingServiceRequired with the order and shipment
        /// numbers otherwise. The carrier's rating service is built from the site, service,
        /// account, ship-to address, package weight and dimensions, ship date, freight class and
        /// residential flag. The remaining arguments are fixed values.
        /// </summary>
        protected virtual PackageRate GetRate()
        {
            SiteService service = Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            if (service == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShippingServiceRequired, Shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, Shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber);
            bool residential = IsResidential();
            return Fz.CarrierRatingServiceFactory.Create(Shipment.SiteName, service.CarrierAbbreviation).CreateSiteRatingService(Shipment.SiteName, service.CarrierAbbreviation, service.SiteServiceCode, Shipment.ShipmentInfo.SiteAccount.SiteAccountName, Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, Shipment.ShipmentInfo.ShipToAddress.AddressLine1, Shipment.ShipmentInfo.ShipToAddress.City, Shipment.ShipmentInfo.ShipToAddress.State, Shipment.ShipmentInfo.ShipToAddress.PostalCode, Shipment.ShipmentInfo.ShipToAddress.CountryName, CountryIsoType.UnitedStates, Package.ActualWeight, Package.Length, Package.Width, Package.Height, Package.ShipDateTime.Date, Package.FreightClass, string.Empty, decimal.Zero, decimal.Zero, decimal.Zero, residential, false).GetRate();
        }

        /// <summary>
        /// True only when the reference lookup for this shipment and package contains the name
        /// "Residential Delivery".
        /// </summary>
        protected virtual bool IsResidential()
        {
            var router = new ShipmentReferenceLookup(Shipment.ShipmentInfo, Package);
            return router.ContainsName("Residential Delivery");
        }

        /// <summary>
        /// A null service list returns an empty list before the service check. Otherwise one rating
        /// wrapper is created and reused for every special service, each one is rated against the
        /// base rate, and null results are skipped, so the output can be shorter than the input.
        /// </summary>
        protected virtual List<SpecialServiceCharge> GetSpecialServiceRates(PackageRate rate)

        {
            if (Package.SpecialServices == null)
                return new List<SpecialServiceCharge>();
            SiteService service = Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            if (service == null)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShippingServiceRequired, Shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, Shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber);
            List<SpecialServiceCharge> temp = new List<SpecialServiceCharge>();
            Fz.RatingServiceWrapper helper = Fz.CarrierRatingServiceFactory.Create(this.Shipment.SiteName, service.CarrierAbbreviation);
            foreach (var specailService in this.Package.SpecialServices)
            {
                SpecialServiceCharge result = ShipmentHelpers.ConvertSpecialServiceRate(helper.CreateSpecialServiceRatingService(ShipmentHelpers.ConvertShipment(this.Shipment.ShipmentInfo), ShipmentHelpers.Convert(specailService), rate, ShipmentHelpers.Convert(this.Shipment.ShipmentInfo, this.Package)).GetRate());
                if (result != null)
                    temp.Add(result);
            }
            return temp;
        }

        public override void Execute()
        {
            // A package that is already Closed or Shipped throws PackageCannotBeAltered with its
            // order, shipment and package numbers.
            if (Package.Status == PackageStatus.Closed || Package.Status == PackageStatus.Shipped)
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.PackageCannotBeAltered, Package.PackageIdentifier.OrderNumber, Package.PackageIdentifier.ShipmentNumber, Package.PackageIdentifier.PackageNumber);
            // GetRate reads Package.ShipDateTime.Date, so a missing ship date is filled with the
            // current time before rating.
            if (Package.ShipDateTime == null)
            {
                Package.ShipDateTime = new PackageShipDateTime();
                Package.ShipDateTime.Date = DateTime.Now;
            }
            PackageAuditData packageResults = new PackageAuditData(Package, Shipment.ShipmentInfo.RequestedService.Item as SiteService);
            ShipmentAuditData shipmentResults = new ShipmentAuditData(Shipment, Shipment.ShipmentInfo.RequestedService.Item as SiteService);
            // Extra services are added before any rating call.
            var specialServices = GetSpecialServices();
            AddSpecialServices(specialServices);
            // Rate is set here and only here, because the setter is private. The zone, weights,
            // published and negotiated rates, and special service rates below all read from it.
            Rate = this.GetRate();
            SetZone(shipmentResults, Rate.Zone);
            SetRouteCode(shipmentResults, Rate);
            packageResults.ShipResult.TrackingNumber = GetTrackingNumber();
            packageResults.ShipResult.ReturnTrackingNumber = GetReturnTrackingNumber();
            packageResults.ShipResult.DimWeightFactor = Rate.PackageWeight.DimWeightFactor;
            packageResults.ShipResult.DimWeight = Rate.PackageWeight.DimWeight;
            packageResults.ShipResult.ShipWeight = Rate.PackageWeight.ShipWeight;
            packageResults.ShipResult.ShipNegRate = Rate.NegRate;
            packageResults.ShipResult.ShipPubRate = Rate.PubRate;
            packageResults.SpecialServiceCharges = this.GetSpecialServiceRates(Rate);
            // Assigned after the package numbers and before the carrier hook, so the hook sees all
            // three tracking numbers.
            shipmentResults.ShipResult.MasterTrackingNumber = this.GetMasterTrackingNumber();
            this.ApplyCarrierResults(shipmentResults, packageResults);
            SumSpecialServiceRates(packageResults);
            // Status changes come after every rating and assignment step, so an exception thrown
            // earlier leaves the package unshipped.
            Package.Status = PackageStatus.Shipped;
            Shipment.ShipmentInfo.ShipmentStatus = ShipmentStatus.Shipped;

            // The carrier results update runs before the shipment and package results are saved.
            this.UpdateCarrierResults(shipmentResults);
            CreateShipmentResults(shipmentResults, packageResults);
        }

        /// <summary>
        /// Gets or sets the rate.
        /// </summary>
        /// <value>The rate.</value>

        protected PackageRate Rate
        {
            get { return rate; }
            private set { rate = value; }
        }

        /// <summary>
        /// Persists the shipment and package audit data together as the last step of Execute.
        /// </summary>
        protected virtual void CreateShipmentResults(ShipmentAuditData shipmentResults, PackageAuditData packageResults)
        {
            WeltaZo.Integration.Data.PackageDataProvider.SaveShipResults(shipmentResults, packageResults);
        }

        protected virtual void UpdateCarrierResults(ShipmentAuditData shipmentResults)

        {
            rN.xV.hd(shipmentResults);
        }

        /// <summary>
        /// Order of precedence: a route code already on the results is kept, otherwise the rate's
        /// code is used, otherwise GetRouteCode, which returns an empty string by default.
        /// </summary>
        private void SetRouteCode(ShipmentAuditData shipmentResults, PackageRate rate)

        {
            if (!string.IsNullOrEmpty(shipmentResults.ShipResult.RouteCode))
                return;
            if (!string.IsNullOrEmpty(rate.RouteCode))
            {
                shipmentResults.ShipResult.RouteCode = rate.RouteCode;
                return;
            }
            shipmentResults.ShipResult.RouteCode = this.GetRouteCode();
        }

        /// <summary>
        /// A null zone leaves the zone unset.
        /// </summary>
        private void SetZone(ShipmentAuditData shipmentResults, Zone zone)

        {
            if (zone == null)
                return;
            shipmentResults.ShipResult.Zone = zone.ZoneNumber;
        }

        /// <summary>
        /// Totals the negotiated and published charges separately. For example, charges of
        /// 2.50/3.00 and 1.00/1.25 give 3.50 negotiated and 4.25 published, and an empty list gives
        /// zero for both.
        /// </summary>
        private void SumSpecialServiceRates(PackageAuditData packageResults)

        {
            decimal negRate;
            negRate = default(decimal);
            decimal pubRate;
            pubRate = default(decimal);
            foreach (SpecialServiceCharge specialService in packageResults.SpecialServiceCharges)
            {
                negRate += specialService.NegCharge;
                pubRate += specialService.PubCharge;
            }
            packageResults.ShipResult.PackageSpecialServiceNegRate = negRate;
            packageResults.ShipResult.PackageSpecialServicePubRate = pubRate;
        }

        /// <summary>
        /// Null input does nothing. Package-type services are attached to this package by its
        /// identifier, shipment-type services are attached to the shipment, and any other type is
        /// ignored.
        /// </summary>
        protected void AddSpecialServices(List<SpecialService> specialServices)

        {
            if (specialServices == null)
                return;
            foreach (var service in specialServices)
            {
                if (service.SpecialServiceType == SpecialServiceType.Package)
                    this.Shipment.AddPackageSpecialService(Package.PackageIdentifier, service);
                if (service.SpecialServiceType == SpecialServiceType.Shipment)
                    this.Shipment.AddShipmentSpecialService(service);
            }
        }

        /// <summary>
        /// The app setting is read on every access. It is true only when present and parseable by
        /// bool.TryParse, such as "true" or "True"; otherwise it is false.
        /// </summary>
        protected virtual bool SynchronizeTrackingNumberAssignment
        {
            get
            {
                string config = ConfigurationManager.AppSettings["SynchronzieAssignTrackingNumber"];
                bool result;
                if (!string.IsNullOrEmpty(config) && bool.TryParse(config, out result))
                    return result;
                return false;
            }
        }
    }
}
