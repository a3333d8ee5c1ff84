/*
 * Ships one package of an express shipment and folds the carrier's reply into the shipment and
 * package results. The constructor derives business rules and a weight calculator from the
 * requested service. Later calls reuse both. `ApplyCarrierResults` does nothing unless
 * `AllowStitchPageToShippingLabel` passes. When it does, it sends the package through `cxP.crq.da`
 * and copies rates, weights, zone, delivery date and tracking numbers. It also stores documents
 * and joins label images into one stored ZPL label. `GetRate` prices through `NE.So`.
 * `UpdateCarrierResults` undoes base rate changes for international shipments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using Shipment = WeltaZo.Core.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;
using Ship = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;

namespace WeltaZo.Carriers.Fdx140.Fws.V21
{
    class FdxExpressService : WeltaZo.Core.Processing.PackageShipper
    {
        #region Members

        /// <summary>
        /// Built once in the constructor from the requested service. `GetSpecialServices`,
        /// `ApplyCarrierResults` and `UpdateCarrierResults` all read its flags.
        /// </summary>
        private readonly crw.cto businessRules;
        /// <summary>
        /// Keyed by site, service code and account number. Used only to fill ship and dim weights
        /// the carrier reply left at zero.
        /// </summary>
        private readonly LN.WeightCalculator rateHelpers;

        #endregion

        #region Constructor

        public FdxExpressService(Shipment shipment, Package package)
            : base(shipment, package)
        {
            var si = Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            businessRules = new crw.cto(Shipment.SiteName, si);
            rateHelpers = new LN.WeightCalculator(shipment.SiteName, si.SiteServiceCode, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the rule-derived special services minus any whose name is already stored on this
        /// package number. Rule results are not compared with each other, so repeats among them
        /// survive.
        /// </summary>
        protected override List<SpecialService> GetSpecialServices()
        {
            var specialServices = new List<SpecialService>();
            foreach (var serv in businessRules.aeX(Shipment.ShipmentInfo, Package))
            {
                // Remove all special services defined in the website code which matches any 
                // asset special services already created and currently stored with the shipment information.                  
                if (!Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, serv.SpecialServiceName))
                    specialServices.Add(serv);
            }
            return specialServices;
        }

        protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
        {
            var localShipmentAccessorials = new App.Shipping.Support.ShipmentReferenceLookup(Shipment.ShipmentInfo, Package);
            // When this returns false, no carrier call is made and neither result object is
            // changed here.
            if (AllowStitchPageToShippingLabel(at.dD.dK.eA(Shipment.SiteName), localShipmentAccessorials,businessRules, Shipment.ShipmentInfo))
            {

                using (var connection = new cxP.crq(FdxAccount))
                {
                    // The request carries the master tracking number already in the shipment
                    // results, so later packages can be tied to an existing master.
                    var shipResults = connection.da(Shipment, Package, shipmentResults.ShipResult.MasterTrackingNumber);

                    // Note: This code uses the FDX defined labels. Do not attempt to create separate labels. Only one type should be used.
                    var allLabelString = new StringBuilder();

                    //  Process the package rates
                    if (shipResults.ShipmentRating != null && shipResults.ShipmentRating.ShipmentRateDetails != null)
                    {
                        //  The first rate should be the list rate if the reference is set
                        var req = shipResults.ShipmentRating.ShipmentRateDetails.FirstOrDefault(x => x.RateType == Ship.ReturnedRateType.PAYOR_LIST_SHIPMENT);
                        // List rate lookup prefers the shipment-level detail and falls back to the
                        // package-level one.
                        if (req == null)
                            req = shipResults.ShipmentRating.ShipmentRateDetails.FirstOrDefault(x => x.RateType == Ship.ReturnedRateType.PAYOR_LIST_PACKAGE);
                        if (req != null)
                        {
                            // The list rate sets published total, billing weight and zone first;
                            // the discount block below may overwrite the weight.
                            shipmentResults.ShipResult.GrandTotalPubRate = req.TotalNetCharge.Amount;
                            if (req.TotalBillingWeight != null)
                            {
                                shipmentResults.ShipResult.TotalShipWeight = req.TotalBillingWeight.Value;
                            }
                            shipmentResults.ShipResult.Zone = App.Shipping.Support.ShipmentHelpers.fr(req.RateZone);
                        }
                        //  The second rate should be the discount rate if the reference is set
                        var disc = shipResults.ShipmentRating.ShipmentRateDetails.FirstOrDefault(x => x.RateType == Ship.ReturnedRateType.PAYOR_ACCOUNT_SHIPMENT);
                        // Discount lookup uses the same shipment-then-package fallback. Its
                        // billing weight, when present, replaces the list weight.
                        if (disc == null)
                            disc = shipResults.ShipmentRating.ShipmentRateDetails.FirstOrDefault(x => x.RateType == Ship.ReturnedRateType.PAYOR_ACCOUNT_PACKAGE);
                        if (disc != null)
                        {
                            shipmentResults.ShipResult.GrandTotalNegRate = disc.TotalNetCharge.Amount;
                            if (disc.TotalBillingWeight != null)
                            {
                                shipmentResults.ShipResult.TotalShipWeight = disc.TotalBillingWeight.Value;
                            }
                            // The list rate's zone wins; the discount zone is used only when the
                            // list step left the zone at zero or below.
                            if (shipmentResults.ShipResult.Zone <= 0)
                            {
                                shipmentResults.ShipResult.Zone = App.Shipping.Support.ShipmentHelpers.fr(disc.RateZone);
                            }
                        }
                        // When neither rate produced a positive zone, a route code is derived from
                        // the discount rate zone instead.
                        if (shipmentResults.ShipResult.Zone <= 0)
                        {
                            shipmentResults.ShipResult.RouteCode = App.Shipping.Support.ShipmentHelpers.fc(disc.RateZone, 24);
                        }
                    }

                    //delivery time
                    if (shipResults.OperationalDetail != null && shipResults.OperationalDetail.DeliveryDateSpecified)
                    {
                        // Set only when the carrier flagged the delivery date as specified;
                        // otherwise the package result keeps its previous value.
                        packageResults.ShipResult.DeliveryDateTime = new PackageShipResultDeliveryDateTime
                        {
                            Date = shipResults.OperationalDetail.DeliveryDate
                        };
                    }

                    // With `ctC` set, the master tracking number also becomes this package's
                    // tracking number. A matching completed package detail below overwrites it.
                    if (businessRules.ctC && shipResults.MasterTrackingId != null)
                    {
                        shipmentResults.ShipResult.MasterTrackingNumber = shipResults.MasterTrackingId.TrackingNumber;
                        var tn = shipResults.MasterTrackingId.TrackingNumber;
                        packageResults.ShipResult.TrackingNumber = tn;
                    }

                    if (shipResults.ShipmentDocuments != null)
                    {
                        // Shipment-level documents are always attached to package 1, whichever
                        // package is being shipped.
                        dalneNor.FwsShippingDocuments.StoreShippingDocuments(Shipment.GetPackage(1), shipResults.ShipmentDocuments);
                    }

                    if (shipResults.CompletedPackageDetails != null)
                    {
                        // Completed details are matched by sequence number compared as a string
                        // with the package number. Without a match, package rates, tracking
                        // numbers and package labels are skipped; fallback weights still apply.
                        var pkg = shipResults.CompletedPackageDetails.FirstOrDefault(x => x.SequenceNumber == Package.PackageIdentifier.PackageNumber.ToString());
                        if (pkg != null)
                        {
                            if (pkg.PackageRating != null && pkg.PackageRating.PackageRateDetails != null)
                            {
                                var req = pkg.PackageRating.PackageRateDetails.FirstOrDefault(x => x.RateType == Ship.ReturnedRateType.PAYOR_LIST_PACKAGE);
                                if (req != null)
                                {
                                    packageResults.ShipResult.ShipPubRate = req.NetCharge.Amount;
                                    if (req.DimWeight != null)
                                    {
                                        packageResults.ShipResult.DimWeight = req.DimWeight.Value;
                                    }
                                    if (req.BillingWeight != null)
                                    {
                                        packageResults.ShipResult.ShipWeight = req.BillingWeight.Value;
                                    }
                                }
                                // The account rate's dim and billing weights, when present,
                                // replace those taken from the list rate.
                                var disc = pkg.PackageRating.PackageRateDetails.FirstOrDefault(x => x.RateType == Ship.ReturnedRateType.PAYOR_ACCOUNT_PACKAGE);
                                if (disc != null)
                                {
                                    packageResults.ShipResult.ShipNegRate = disc.NetCharge.Amount;
                                    if (disc.DimWeight != null)
                                    {
                                        packageResults.ShipResult.DimWeight = disc.DimWeight.Value;
                                    }
                                    if (disc.BillingWeight != null)
                                    {
                                        packageResults.ShipResult.ShipWeight = disc.BillingWeight.Value;
                                    }
                                }
                            }

                            // The master tracking number is overwritten only while some package in
                            // the shipment is still not voided, manifested or in transit.
                            // Otherwise it is left as it was, possibly an empty string.
                            if (AddMasterTN())
                            {
                                shipmentResults.ShipResult.MasterTrackingNumber = GetMasterTrackingNumber(shipResults);
                            }

                            // Each rate falls back to the other when zero. Published 0 and
                            // negotiated 12.5 both become 12.5; published 10 and negotiated 0 both
                            // become 10. When both are zero, `FirstOrDefault` finds no match and
                            // returns 0m.
                            packageResults.ShipResult.ShipPubRate = new[] { packageResults.ShipResult.ShipPubRate, packageResults.ShipResult.ShipNegRate }.FirstOrDefault(x => x != 0m);
                            packageResults.ShipResult.ShipNegRate = new[] { packageResults.ShipResult.ShipNegRate, packageResults.ShipResult.ShipPubRate }.FirstOrDefault(x => x != 0m);

                            // Both numbers are always assigned, so either can become an empty
                            // string when the detail has no matching tracking ids.
                            packageResults.ShipResult.TrackingNumber = GetTrackingNumber(pkg);
                            packageResults.ShipResult.ReturnTrackingNumber = GetReturnTrackingNumber(pkg);

                            if (pkg.Label != null && pkg.Label.Parts != null)
                            {
                                // Parts are joined in their sequence-number order and decoded with
                                // the platform default encoding into one label string.
                                foreach (var doc in pkg.Label.Parts.OrderBy(x => x.DocumentPartSequenceNumber))
                                {
                                    if (doc.Image != null)
                                    {
                                        string labelStr = Encoding.Default.GetString(doc.Image);
                                        allLabelString.Append(labelStr);
                                    }
                                }
                            }

                            if (pkg.CodReturnDetail != null 
                                && pkg.CodReturnDetail.Label != null 
                                && pkg.CodReturnDetail.Label.Parts != null)
                            {
                                // The COD return label is appended after the package label in the
                                // same string, so both print as one stored label.
                                foreach (var doc in pkg.CodReturnDetail.Label.Parts.OrderBy(x => x.DocumentPartSequenceNumber))
                                {
                                    if (doc.Image != null)
                                    {
                                        string labelStr = Encoding.Default.GetString(doc.Image);
                                        allLabelString.Append(labelStr);
                                    }
                                }
                            }

                            // Package-level documents attach to this package, unlike the shipment
                            // documents above.
                            if (pkg.PackageDocuments != null)
                            {
                                dalneNor.FwsShippingDocuments.StoreShippingDocuments(Package, pkg.PackageDocuments);
                            }
                        }
                    }

                    //adding dim weight and chargeable weights incase they were not set on the pkg.
                    //Only do this because we are certified for Dim Weights.
                    var result = rateHelpers.CalculateShipWeight(Package.ShipDateTime.Date, Package.ActualWeight, Package.Length, Package.Width, Package.Height, 0, null);
                    // The calculated weights fill only values that are still zero, so
                    // carrier-supplied weights always take precedence.
                    if (result != null)
                    {
                        if (packageResults.ShipResult.ShipWeight == 0)
                            packageResults.ShipResult.ShipWeight = result.ShipWeight;
                        if (packageResults.ShipResult.DimWeight == 0)
                            packageResults.ShipResult.DimWeight = result.DimWeight;
                    }

                    //Associated Shipments
                    if (shipResults.AssociatedShipments != null)
                    {
                        // Only ZPLII labels from associated shipments are added, and their parts
                        // are appended in returned order rather than sorted.
                        foreach (var item in shipResults.AssociatedShipments)
                        {
                            if (item != null && item.Label != null && item.Label.ImageType == Ship.ShippingDocumentImageType.ZPLII)
                            {
                                foreach (var part in item.Label.Parts)
                                {
                                    if (part.Image != null)
                                    {
                                        string labelStr = Encoding.Default.GetString(part.Image);
                                        allLabelString.Append(labelStr);
                                    }
                                }
                            }
                        }
                    }

                    // Everything appended above is saved as a single ZPL2 label. When no image
                    // bytes were found, no label is saved.
                    if (allLabelString.Length > 0)
                    {
                        WeltaZo.Integration.Helpers.FreightLabelStorage.SavePackageLabel(Package, LabelType.ZPL2, allLabelString.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Passes only when all three tests pass. First, the site's country name must equal "United
        /// States", ignoring case. Second, when a ToAddress with a country name exists, it must
        /// resolve to ISO code "US"; a missing address or country passes. Third, a shipment with
        /// more than one label package that is flagged international must carry "Total Shipment
        /// Weight".
        /// </summary>
        public static bool AllowStitchPageToShippingLabel(WeltaZo.Integration.Managers.Site site, 
            App.Shipping.Support.ShipmentReferenceLookup accessorials, crw.cto atbp, WeltaZo.Integration.DataObjects.Shipping.Shipment shipment)
        {
            //Only for US warehouse, not Puerto_Rico
            if (!site.SiteAddress.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase))
                return false;

            //Only for US Destinations
            if (shipment.ReferenceAddresses != null)
            {
                var toAddress = shipment.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.ToAddress);
                if (toAddress != null && !string.IsNullOrEmpty(toAddress.CountryName))
                {
                    var countryIso = RatingLookups.CountryLookup.ResolveCountry(toAddress.CountryName).IsoAlpha2;
                    if (countryIso != "US")
                    {
                        return false;
                    }
                }
            }

            if (shipment.PackageCountForLabels > 1 && !accessorials.ContainsName("Total Shipment Weight") && atbp.IsInternational)
                return false;

            return true;
        }

        /// <summary>
        /// Returns an empty string rather than null when the detail or its master id is missing.
        /// </summary>
        protected virtual string GetMasterTrackingNumber(
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CompletedShipmentDetail csd)
        {
            if (csd != null && csd.MasterTrackingId != null)
            {
                return csd.MasterTrackingId.TrackingNumber;
            }
            return string.Empty;
        }

        /// <summary>
        /// Preference order is a FEDEX id, then any non-USPS id, then the first id. For [USPS,
        /// FEDEX] it returns the FEDEX number. For [USPS, USPS] only the last rule applies and it
        /// returns the first. With no ids it returns an empty string.
        /// </summary>
        protected virtual string GetTrackingNumber(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CompletedPackageDetail cpd)
        {
            if (cpd != null && cpd.TrackingIds != null && cpd.TrackingIds.Length > 0)
            {
                if (cpd.TrackingIds.Any(x => x.TrackingIdType == Ship.TrackingIdType.FEDEX))
                {
                    return cpd.TrackingIds.First(x => x.TrackingIdType == Ship.TrackingIdType.FEDEX).TrackingNumber;
                }
                if (cpd.TrackingIds.Any(x => x.TrackingIdType != Ship.TrackingIdType.USPS))
                {
                    return cpd.TrackingIds.First(x => x.TrackingIdType != Ship.TrackingIdType.USPS).TrackingNumber;
                }
                return cpd.TrackingIds[0].TrackingNumber;
            }
            return string.Empty;
        }

        /// <summary>
        /// A USPS-typed id wins. Failing that, it uses the content of operational instruction
        /// number 7. Otherwise it returns an empty string, including when the detail is null.
        /// </summary>
        protected virtual string GetReturnTrackingNumber(
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CompletedPackageDetail cpd)
        {
            if (cpd != null)
            {
                if (cpd.TrackingIds != null && cpd.TrackingIds.Length > 0)
                {
                    if (cpd.TrackingIds.Any(x => x.TrackingIdType == Ship.TrackingIdType.USPS))
                    {
                        return cpd.TrackingIds.First(x => x.TrackingIdType == Ship.TrackingIdType.USPS).TrackingNumber;
                    }
                }
                if (cpd.OperationalDetail != null)
                {
                    if (cpd.OperationalDetail.OperationalInstructions != null)
                    {
                        if (cpd.OperationalDetail.OperationalInstructions.Any(x => x.Number == 7)) // Return tracking number
                        {
                            return cpd.OperationalDetail.OperationalInstructions.First(x => x.Number == 7).Content;
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// True when the package list is null, or when at least one package is in none of the
        /// voided, manifested or in-transit states.
        /// </summary>
        protected virtual bool AddMasterTN()
        {
            if (Shipment.ShipmentInfo.Packages == null)
                return true;
            return Shipment.ShipmentInfo.Packages.Any(x => x.Status != PackageStatus.Voided
                                                    && x.Status != PackageStatus.Manifested
                                                    && x.Status != PackageStatus.InTransit);
        }

        /// <summary>
        /// Looks the account up again on every read. When the account has no carrier properties
        /// attached, it builds them through `DSFdx.FdxAccountData` instead.
        /// </summary>
        protected virtual FdxAccountProperties FdxAccount
        {
            get
            {
                var asset = at.dD.dK.eA(Shipment.SiteName);
                var account = asset.GetAccount(Shipment.ShipmentInfo.SiteAccount);
                if (account.AccountProperties == null || account.AccountProperties.Item == null)
                {
                    return DSFdx.FdxAccountData.GetAccountProperties(account);
                }
                return account.AccountProperties.Item as FdxAccountProperties;
            }
        }

        /// <summary>
        /// The rate comes from destination address, origin country, the package's weight and
        /// dimensions, and the ship date. The origin ISO type is passed as `Unknown`.
        /// </summary>
        protected override PackageRate GetRate()
        {
            var si = Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            return new NE.So(Shipment.SiteName,
                si.SiteServiceCode,
                si.CarrierAbbreviation,
                Shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                Shipment.ShipmentInfo.ShipToAddress.City,
                Shipment.ShipmentInfo.ShipToAddress.State,
                Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                Shipment.ShipmentInfo.ShipToAddress.CountryName,
                Shipment.ShipmentInfo.ShipFromAddress.CountryName,
                CountryIsoType.Unknown,
                Package.ActualWeight,
                Package.Length,
                Package.Width,
                Package.Height,
                Package.ShipDateTime.Date,
                null
                ).GetRate();
        }

        protected override void UpdateCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults)
        {
            // Totals are captured before the base update so they can be restored afterwards.
            var requestedPubRate = shipmentResults.ShipResult.GrandTotalPubRate;
            var requestedNegRate = shipmentResults.ShipResult.GrandTotalNegRate;
            base.UpdateCarrierResults(shipmentResults);

            //if international, reset back to requested rate
            if (businessRules.IsInternational)
            {
                shipmentResults.ShipResult.GrandTotalNegRate = requestedNegRate;
                shipmentResults.ShipResult.GrandTotalPubRate = requestedPubRate;
            }
        }

        #endregion
    }
}
