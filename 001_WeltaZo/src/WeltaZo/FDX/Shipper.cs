/*
 * Ships a shipment's packages through a per-package SOAP request when UseGroundSoap picks that
 * path, then copies the returned rate details, billing and dimensional weights, zone, tracking
 * numbers, documents and label images onto the shipment and package results. The constructor reads
 * the requested site service once and builds the requestedService and requestedPackaging objects
 * that the overrides share. SetTotalRateAccessorialAmounts sends closed and shipped packages in
 * package-number order, passing the master tracking number then held on the shipment results into
 * each request. DoAdjustAccountingPrices and SetConsolidatingFeesAccessorialAmount then reconcile
 * the grand totals and total weight that this mapping writes, falling back to sums of package ship
 * weights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;
using DSR = WeltaZo.Integration.DataObjects.Rating;
using FV = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy;

namespace WeltaZo.FDX
{
    /// <summary>
    /// Sends each closed package of a shipment to the carrier through the ground SOAP request and
    /// copies rates, weights, zone, tracking numbers and labels back onto the shipment and package
    /// results.
    /// </summary>
    internal class Shipper : at.ShippingBindingDalsalorInformation
    {
        /// <summary>
        /// Requested site service, read once here; its SiteServiceCode sets up the weight
        /// calculator, and it is passed to DoRegisterConsolidation for each matched package.
        /// </summary>
        readonly SiteService serviceCode;
        /// <summary>
        /// Read for IsInternational when choosing the SOAP path and when marking the shipment
        /// consolidated, and passed to the express stitching check.
        /// </summary>
        readonly crw.cto requestedService;
        /// <summary>
        /// Used only to compute fallback ship and dimensional weights for a package whose carrier
        /// rates left them at zero.
        /// </summary>
        readonly LN.WeightCalculator requestedPackaging;

        public Shipper(Core.Shipment shipment)
            : base(shipment)
        {
            serviceCode = Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            requestedService = new crw.cto(Shipment.SiteName, serviceCode);
            // The calculator is bound to the site, service code and account number, so its weights
            // follow the shipment's account rather than any one package.
            requestedPackaging = new LN.WeightCalculator(shipment.SiteName, serviceCode.SiteServiceCode, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
        }

        protected override void SetTotalRateAccessorialAmounts(WeltaZo.Integration.ShipmentAuditData shipmentResults, ShipShipmentBehavior behavior)
        {
            // Built from the shipment info so UseGroundSoap can look up the "Total Shipment
            // Weight" accessorial by name.
            var shipmentAccessorials = new App.Shipping.Support.ShipmentReferenceLookup(Shipment.ShipmentInfo);
            var site = at.dD.dK.eA(Shipment.SiteName);

            // When the SOAP path is not chosen, this override writes nothing and the shipment and
            // package results stay as they were.
            if (UseGroundSoap(site, shipmentAccessorials))
            {
                // The weight total covers only closed packages, while the loop below also sends
                // shipped ones; every request is given this same closed-only total.
                decimal totalWeight = Shipment.ShipmentInfo.Packages.Where(x => x.Status == PackageStatus.Closed).Sum(x => x.ActualWeight);
                // One request object serves every package and is disposed after the loop, also
                // when a request throws.
                using (var soapRequest = new cxP.crq(FdxAccountProperties))
                {
                    // Ordering by package number sends package 1 first, so the master tracking
                    // number read from its response is already on the results when later packages
                    // are sent; closed packages 3, 1 and 2 go out as 1, 2, 3.
                    foreach (Package packageInfo in Shipment.ShipmentInfo.Packages.Where(x => x.Status == PackageStatus.Closed || x.Status == PackageStatus.Shipped).OrderBy(x => x.PackageIdentifier.PackageNumber))
                    {
                        // Each call receives the master tracking number the results hold at that
                        // moment and the same closed-only total weight.
                        FV.Ship.CompletedShipmentDetail tmpCompletedDetails = soapRequest.da(Shipment, packageInfo, shipmentResults.ShipResult.MasterTrackingNumber, totalWeight);

                        if (tmpCompletedDetails.ShipmentRating != null && tmpCompletedDetails.ShipmentRating.ShipmentRateDetails != null)
                        {
                            // Shipment-level list rate is preferred, then package-level list rate,
                            // taking the first match of each type. These totals are written for
                            // every package sent, so the shipment ends up with the values from the
                            // last response that carried a matching rate.
                            var shipmentRate = tmpCompletedDetails.ShipmentRating.ShipmentRateDetails.FirstOrDefault(x => x.RateType == FV.Ship.ReturnedRateType.PAYOR_LIST_SHIPMENT);
                            if (shipmentRate == null)
                            {
                                shipmentRate = tmpCompletedDetails.ShipmentRating.ShipmentRateDetails.FirstOrDefault(x => x.RateType == FV.Ship.ReturnedRateType.PAYOR_LIST_PACKAGE);
                            }
                            if (shipmentRate != null)
                            {
                                shipmentResults.ShipResult.GrandTotalPubRate = shipmentRate.TotalNetCharge.Amount;
                                if (shipmentRate.TotalBillingWeight != null)
                                {
                                    // The billing weight from the list rate is overwritten below
                                    // when the account rate also carries a billing weight.
                                    shipmentResults.ShipResult.TotalShipWeight = shipmentRate.TotalBillingWeight.Value;
                                }
                                shipmentResults.ShipResult.Zone = App.Shipping.Support.ShipmentHelpers.fr(shipmentRate.RateZone);
                            }

                            // The account rate fills the negotiated total, searched shipment-level
                            // first and then package-level, the same way as the list rate.
                            var shipmentRateInfo = tmpCompletedDetails.ShipmentRating.ShipmentRateDetails.FirstOrDefault(x => x.RateType == FV.Ship.ReturnedRateType.PAYOR_ACCOUNT_SHIPMENT);
                            if (shipmentRateInfo == null)
                            {
                                shipmentRateInfo = tmpCompletedDetails.ShipmentRating.ShipmentRateDetails.FirstOrDefault(x => x.RateType == FV.Ship.ReturnedRateType.PAYOR_ACCOUNT_PACKAGE);
                            }
                            if (shipmentRateInfo != null)
                            {
                                shipmentResults.ShipResult.GrandTotalNegRate = shipmentRateInfo.TotalNetCharge.Amount;
                                if (shipmentRateInfo.TotalBillingWeight != null)
                                {
                                    shipmentResults.ShipResult.TotalShipWeight = shipmentRateInfo.TotalBillingWeight.Value;
                                }
                                // A zone of zero or less counts as unset, so the account rate's
                                // zone is used only when the list rate gave no positive zone.
                                if (shipmentResults.ShipResult.Zone <= 0)
                                {
                                    shipmentResults.ShipResult.Zone = App.Shipping.Support.ShipmentHelpers.fr(shipmentRateInfo.RateZone);
                                }
                            }
                            // RouteCode is filled only when neither rate produced a positive zone.
                            if (shipmentResults.ShipResult.Zone <= 0)
                            {
                                shipmentResults.ShipResult.RouteCode = App.Shipping.Support.ShipmentHelpers.fc(shipmentRateInfo.RateZone, 24);
                            }
                        }

                        if (tmpCompletedDetails.ShipmentDocuments != null)
                        {
                            // Shipment-level documents are stored against package 1, not against
                            // the package currently being sent.
                            dalneNor.FwsShippingDocuments.StoreShippingDocuments(Shipment.GetPackage(1), tmpCompletedDetails.ShipmentDocuments);
                        }

                        // A new builder per package keeps labels from mixing across packages; it
                        // gathers the main label, COD return label parts and associated shipment
                        // labels.
                        StringBuilder labelBuilder = new StringBuilder();
                        if (tmpCompletedDetails.CompletedPackageDetails != null)
                        {
                            // SequenceNumber is a string, so it is compared with the package
                            // number's text: package 2 matches "2". With no match, no package
                            // rates, tracking numbers or main label come from this response,
                            // though associated shipment labels may still be saved below.
                            var completedPkgDetail = tmpCompletedDetails.CompletedPackageDetails.FirstOrDefault(x => x.SequenceNumber == packageInfo.PackageIdentifier.PackageNumber.ToString());
                            if (completedPkgDetail != null)
                            {
                                if (completedPkgDetail.PackageRating != null && completedPkgDetail.PackageRating.PackageRateDetails != null)
                                {
                                    // The list rate sets the published package rate; the account
                                    // rate that follows sets the negotiated rate and, when
                                    // present, overwrites the dimensional and billing weights
                                    // taken from the list rate.
                                    var packageRate = completedPkgDetail.PackageRating.PackageRateDetails.FirstOrDefault(x => x.RateType == FV.Ship.ReturnedRateType.PAYOR_LIST_PACKAGE);
                                    if (packageRate != null)
                                    {
                                        packageInfo.ShipResult.ShipPubRate = packageRate.NetCharge.Amount;
                                        if (packageRate.DimWeight != null)
                                        {
                                            packageInfo.ShipResult.DimWeight = packageRate.DimWeight.Value;
                                        }
                                        if (packageRate.BillingWeight != null)
                                        {
                                            packageInfo.ShipResult.ShipWeight = packageRate.BillingWeight.Value;
                                        }
                                    }

                                    var packageRateInfo = completedPkgDetail.PackageRating.PackageRateDetails.FirstOrDefault(x => x.RateType == FV.Ship.ReturnedRateType.PAYOR_ACCOUNT_PACKAGE);
                                    if (packageRateInfo != null)
                                    {
                                        packageInfo.ShipResult.ShipNegRate = packageRateInfo.NetCharge.Amount;
                                        if (packageRateInfo.DimWeight != null)
                                        {
                                            packageInfo.ShipResult.DimWeight = packageRateInfo.DimWeight.Value;
                                        }
                                        if (packageRateInfo.BillingWeight != null)
                                        {
                                            packageInfo.ShipResult.ShipWeight = packageRateInfo.BillingWeight.Value;
                                        }
                                    }
                                }

                                // Only package 1 sets the master tracking number; an empty string
                                // is stored when the response has no MasterTrackingId.
                                if (packageInfo.PackageIdentifier.PackageNumber == 1)
                                {
                                    shipmentResults.ShipResult.MasterTrackingNumber = GetMasterTrackingNumber(tmpCompletedDetails);
                                }
                                packageInfo.ShipResult.TrackingNumber = GetTrackingNumber(completedPkgDetail);
                                packageInfo.ShipResult.ReturnTrackingNumber = GetReturnTrackingNumber(completedPkgDetail);
                                
                                //Update label(s)
                                if (completedPkgDetail.Label != null && completedPkgDetail.Label.Parts != null)
                                {
                                    // Parts are joined in DocumentPartSequenceNumber order, and
                                    // each image is decoded with the system default encoding.
                                    foreach (var parts in completedPkgDetail.Label.Parts.OrderBy(x => x.DocumentPartSequenceNumber))
                                    {
                                        if (parts.Image != null)
                                        {
                                            string zplIIData = Encoding.Default.GetString(parts.Image);
                                            labelBuilder.Append(zplIIData);
                                        }
                                    }

                                    // This save holds only the main label parts; the save after
                                    // the loop replaces it again with the whole builder, which
                                    // then also holds any COD and associated labels.
                                    WeltaZo.Integration.Helpers.FreightLabelStorage.SavePackageLabel(packageInfo, LabelType.Replace, labelBuilder.ToString());
                                }

                                if (completedPkgDetail.CodReturnDetail != null && completedPkgDetail.CodReturnDetail.Label != null &&
                                    completedPkgDetail.CodReturnDetail.Label.Parts != null)
                                {
                                    // COD Return label may have multiple parts.  Concatenate them in the order of the
                                    // part's sequence number.
                                    foreach (var parts in completedPkgDetail.CodReturnDetail.Label.Parts.OrderBy(x => x.DocumentPartSequenceNumber))
                                    {
                                        // Convert the image to a string and add it to the StringBuilder.
                                        if (parts.Image != null)
                                        {
                                            string postScript = Encoding.Default.GetString(parts.Image);
                                            labelBuilder.Append(postScript);
                                        }
                                    }
                                }
                            
                                // The computed weights only fill a ship or dimensional weight that
                                // is still exactly zero after the carrier rates; a carrier value
                                // is never replaced.
                                DSR.PackageWeight packageWeight = requestedPackaging.CalculateShipWeight(packageInfo.ShipDateTime.Date,packageInfo.ActualWeight,packageInfo.Length,packageInfo.Width,packageInfo.Height,0,null);
                                if(packageWeight!=null)
                                {
                                    if (packageInfo.ShipResult.ShipWeight.Equals(decimal.Zero))
                                        packageInfo.ShipResult.ShipWeight = packageWeight.ShipWeight;
                                    if (packageInfo.ShipResult.DimWeight.Equals(decimal.Zero))
                                        packageInfo.ShipResult.DimWeight = packageWeight.DimWeight;                                
                                }
                                // Called after the weight fallback, so the package's ship and
                                // dimensional weights are already settled when it is passed in.
                                DoRegisterConsolidation(shipmentResults, packageInfo, serviceCode);

                                if (completedPkgDetail.PackageDocuments != null)
                                {
                                    // Package-level documents go to this package, unlike the
                                    // shipment-level ones above.
                                    dalneNor.FwsShippingDocuments.StoreShippingDocuments(packageInfo, completedPkgDetail.PackageDocuments);
                                }
                            }
                        }

                        if (tmpCompletedDetails.AssociatedShipments != null)
                        {
                            foreach (var associateShipment in tmpCompletedDetails.AssociatedShipments)
                            {
                                // Only associated labels whose image type is ZPLII are appended,
                                // and their parts are taken in array order rather than sorted by
                                // sequence number.
                                if (associateShipment != null &&
                                    associateShipment.Label != null &&
                                    associateShipment.Label.ImageType == FV.Ship.ShippingDocumentImageType.ZPLII)
                                {
                                    foreach (var parts in associateShipment.Label.Parts)
                                    {
                                        if (parts.Image != null)
                                        {
                                            string zplIIData = Encoding.Default.GetString(parts.Image);
                                            labelBuilder.Append(zplIIData);
                                        }
                                    }
                                }
                            }
                        }

                        // When no label bytes were appended, nothing is saved, so any label stored
                        // earlier for the package stays.
                        if (labelBuilder.Length > 0)
                        {
                            WeltaZo.Integration.Helpers.FreightLabelStorage.SavePackageLabel(packageInfo, LabelType.Replace, labelBuilder.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the ground SOAP path. With FDX certification on, that is an original shipping address
        /// outside the US, a site outside the United States, or an international service with more
        /// than one label package and no "Total Shipment Weight" accessorial. Otherwise it is
        /// whatever the express check rejects.
        /// </summary>
        private bool UseGroundSoap(WeltaZo.Integration.Managers.Site site, App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            if (cxP.cqB.aLi())
            {
                if (Shipment.ShipmentInfo.ReferenceAddresses != null)
                {
                    // Only the first OriginalShippingAddress entry is checked; a missing or empty
                    // country name does not select the SOAP path here.
                    var address = Shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.OriginalShippingAddress);
                    if (address != null && !string.IsNullOrEmpty(address.CountryName) &&
                        RatingLookups.CountryLookup.ResolveCountry(address.CountryName).IsoAlpha2 != "US")
                    {
                        return true;
                    }
                }
                
                // The site's country is matched by its full name, ignoring case only.
                if (!site.SiteAddress.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                
                // For example, an international service with 3 label packages and no "Total
                // Shipment Weight" accessorial returns true; the same shipment with that
                // accessorial falls through to false.
                if (requestedService.IsInternational && Shipment.ShipmentInfo.PackageCountForLabels > 1 &&
                    !accessorials.ContainsName("Total Shipment Weight"))
                {
                    return true;
                }
                return false;
            }
            // Outside certification, the SOAP path is used exactly when the express service does
            // not allow stitching onto the shipping label.
            return !WeltaZo.Carriers.Fdx140.Fws.V21.FdxExpressService.AllowStitchPageToShippingLabel(site, accessorials, requestedService, Shipment.ShipmentInfo);
        }

        /// <summary>
        /// Returns an empty string, not null, when the response or its MasterTrackingId is missing.
        /// </summary>
        protected virtual string GetMasterTrackingNumber(FV.Ship.CompletedShipmentDetail csd)
        {
            if (csd != null && csd.MasterTrackingId != null)
            {
                return csd.MasterTrackingId.TrackingNumber;
            }
            return string.Empty;
        }

        /// <summary>
        /// Preference runs: first id typed TrackingIdType.FEDEX, else the first id of any type
        /// other than USPS, else the first id. With ids typed USPS then another type, the second
        /// id's number is returned; the final fallback is reached only when every id is typed USPS.
        /// </summary>
        protected virtual string GetTrackingNumber(FV.Ship.CompletedPackageDetail cpd)
        {
            if (cpd != null && cpd.TrackingIds != null && cpd.TrackingIds.Length > 0)
            {
                if (cpd.TrackingIds.Any(x => x.TrackingIdType == FV.Ship.TrackingIdType.FEDEX))
                {
                    return cpd.TrackingIds.First(x => x.TrackingIdType == FV.Ship.TrackingIdType.FEDEX).TrackingNumber;
                }
                if (cpd.TrackingIds.Any(x => x.TrackingIdType != FV.Ship.TrackingIdType.USPS))
                {
                    return cpd.TrackingIds.First(x => x.TrackingIdType != FV.Ship.TrackingIdType.USPS).TrackingNumber;
                }
                return cpd.TrackingIds[0].TrackingNumber;
            }
            return string.Empty;
        }

        /// <summary>
        /// A USPS-typed tracking id wins; failing that, the first operational instruction numbered
        /// 7 supplies its content; empty when neither exists or the detail is null.
        /// </summary>
        protected virtual string GetReturnTrackingNumber(FV.Ship.CompletedPackageDetail cpd)
        {
            if (cpd != null)
            {
                if (cpd.TrackingIds != null && cpd.TrackingIds.Length > 0)
                {
                    if (cpd.TrackingIds.Any(x => x.TrackingIdType == FV.Ship.TrackingIdType.USPS))
                    {
                        return cpd.TrackingIds.First(x => x.TrackingIdType == FV.Ship.TrackingIdType.USPS).TrackingNumber;
                    }
                }

                if (cpd.OperationalDetail != null && cpd.OperationalDetail.OperationalInstructions != null)
                {
                    // The instruction type is 7 for the barcoded return tracking number.
                    if (cpd.OperationalDetail.OperationalInstructions.Any(x => x.Number == 7))
                    {
                        return cpd.OperationalDetail.OperationalInstructions.First(x => x.Number == 7).Content;
                    }
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// After these two lines both totals hold the larger of the two: published 12.50 and
        /// negotiated 10.00 both become 12.50.
        /// </summary>
        protected override void DoAdjustAccountingPrices(WeltaZo.Integration.ShipmentAuditData shipmentResults)
        {
            shipmentResults.ShipResult.GrandTotalPubRate = Math.Max(shipmentResults.ShipResult.GrandTotalPubRate, shipmentResults.ShipResult.GrandTotalNegRate);
            shipmentResults.ShipResult.GrandTotalNegRate = Math.Max(shipmentResults.ShipResult.GrandTotalNegRate, shipmentResults.ShipResult.GrandTotalPubRate);

            // Manifested packages count here as well as closed and shipped ones, and packages
            // without a ShipResult are skipped so the sum cannot read a null result.
            IEnumerable<Package> packageList = Shipment.ShipmentInfo.Packages.Where(x => x.ShipResult != null && (x.Status == PackageStatus.Closed || x.Status == PackageStatus.Shipped || x.Status == PackageStatus.Manifested));
            if (shipmentResults.ShipResult.TotalShipWeight.Equals(0))
            {
                shipmentResults.ShipResult.TotalShipWeight = packageList.Sum(x => x.ShipResult.ShipWeight);
            }
        }

        protected override void SetConsolidatingFeesAccessorialAmount(WeltaZo.Integration.ShipmentAuditData shipmentResults, at.ConsolidationResult consolidationResult)
        {
            var site = at.dD.dK.eA(Shipment.SiteName);
            // For a domestic service from a US site, consolidationResult is left untouched.
            if (requestedService.IsInternational || !site.SiteAddress.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase))
            {
                IEnumerable<Package> packageList = Shipment.ShipmentInfo.Packages.Where(x => x.ShipResult != null && (x.Status == PackageStatus.Closed || x.Status == PackageStatus.Shipped || x.Status == PackageStatus.Manifested));
                // Any total weight set from carrier rates is replaced by the sum of package ship
                // weights: packages of 2.0 and 3.5 give 5.5.
                shipmentResults.ShipResult.TotalShipWeight = packageList.Sum(x => x.ShipResult.ShipWeight);

                // The result is marked consolidated and successful, priced per pound, and copies
                // the shipment's service and both grand totals.
                consolidationResult.IsConsolidated = true;
                consolidationResult.IsSuccessful = true;
                consolidationResult.SiteService = shipmentResults.ShipResult.ShippingService;
                consolidationResult.ShipPubRate = shipmentResults.ShipResult.GrandTotalPubRate;
                consolidationResult.ShipNegRate = shipmentResults.ShipResult.GrandTotalNegRate;
                consolidationResult.RateType = at.ConsolidationResult.ConsolidateRateType.PerPound;
            }
        }

        protected virtual FdxAccountProperties FdxAccountProperties
        {
            get
            {
                // The account is looked up again on every read of this property, not cached.
                var siteAccount = at.dD.dK.eA(Shipment.SiteName).GetAccount(Shipment.ShipmentInfo.SiteAccount);
                if (siteAccount.AccountProperties == null || siteAccount.AccountProperties.Item == null)
                {
                    // With no stored properties, they come from DSFdx.FdxAccountData; otherwise
                    // the stored item is cast with as, giving null if it is another type.
                    return DSFdx.FdxAccountData.GetAccountProperties(siteAccount);
                }
                return siteAccount.AccountProperties.Item as FdxAccountProperties;
            }
        }
    }
}
