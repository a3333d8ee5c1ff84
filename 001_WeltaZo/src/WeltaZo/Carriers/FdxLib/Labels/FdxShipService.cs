/*
 * Runs ship-time processing for one shipment against the carrier ship client. The constructor
 * resolves the account properties, then builds a ship client and a FdxStandardShippingService
 * whose flags pick every branch that follows. CalculateCharges filters ready-to-ship packages and
 * may return early without a carrier call. Otherwise it calls ProcessShipment, keeps the reply in
 * rateReply, writes labels by case, and turns the reply's surcharges into charge entries.
 * PostProcessCharge reads the same rateReply, so it only takes its allocation path after
 * CalculateCharges has made the carrier call on this instance. The two special-service overrides
 * hand lists to the base ShipService.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WeltaZo.Carriers.Fdx;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Carriers.FdxLib.Labels
{
    /// <summary>
    /// Holds the Ship Service processing for the FdxShipSoap
    /// </summary>
    internal class FdxShipService : ShipService
    {
        /// <summary>
        /// Created once in the constructor from the account's server version and meter number. It
        /// is reused for the ship call, and its WebClientVersion is passed to every
        /// CreateTemporaryDirectory call.
        /// </summary>
        private readonly Carriers.Fdx.Ship.ShipClient _client;
        /// <summary>
        /// Describes the requested service. Its flags (IsReturnSpecificService,
        /// AllowSkipAutoRating, IsCod, IsReturnService, IsSoftCOD) choose the path through
        /// CalculateCharges and PostProcessCharge.
        /// </summary>
        protected FdxStandardShippingService fdxService;
        /// <summary>
        /// Assigned only when CalculateCharges reaches the carrier call, so it stays null after
        /// every early return. PostProcessCharge treats null as the signal to use the base
        /// behavior.
        /// </summary>
        protected Carriers.Fdx.Ship.RateReply rateReply;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="shipment"></param>
        public FdxShipService(WeltaZo.Core.Shipment shipment)
            : base(shipment)
        {
                        
            // The property falls back to default properties when the account has none. Null can
            // therefore still arise when the stored item is not an FdxAccountProperties or the
            // defaults yield none, and construction stops before any client exists.
            var accountProps = FdxAccountProperties;
            if (accountProps == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FdxAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            
            // Store off for others to use.
            _client = new Carriers.Fdx.Ship.ShipClient(accountProps.ServerVersion, accountProps.MeterNumber);
            // The requested service item is taken as a SiteService via an as-cast. The resulting
            // service object is shared by every later step of this instance.
            fdxService = new FdxStandardShippingService(this.CurrentShipment.ShipmentInfo.ShipmentIdentifier.SiteName, this.CurrentShipment.ShipmentInfo.RequestedService.Item as SiteService);
        }
        
        protected override List<Integration.DataObjects.Shipping.SpecialService> AddShipmentSpecialServices()
        {
            List<SpecialService> retval = new List<Integration.DataObjects.Shipping.SpecialService>();
            // The service supplies its NegVoid defaults (fuel surcharge, additional charges and
            // fees). Any name the shipment already carries is left out, so those services are not
            // returned a second time.
            foreach (Integration.DataObjects.Shipping.SpecialService checkService in fdxService.GetShipmentSpecialServices(this.CurrentShipment.ShipmentInfo))
            {
                if (!this.CurrentShipment.HasShipmentSpecialService(checkService.SpecialServiceName))
                {
                    retval.Add(checkService);
                }
            }
            return retval;
        }
        
        protected override List<SpecialServicesFeeInfo> GetShipmentSpecialServiceCharges(PackageRate rate)
        {

            // The null check comes before the service-type check, so a shipment with no special
            // services returns an empty list even when its requested service is not a SiteService.
            if (this.CurrentShipment.ShipmentInfo.SpecialServices == null)
            {
                return new List<SpecialServicesFeeInfo>();
            }

            if (!(this.CurrentShipment.ShipmentInfo.RequestedService.Item is SiteService))
            {
                throw DxMessages.GetException(MessageKeys.Exceptions.Shipping.ShippingServiceRequired, this.CurrentShipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, this.CurrentShipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber);
            }

            List<SpecialServicesFeeInfo> retval = new List<SpecialServicesFeeInfo>();

            foreach (SpecialService serviceInfo in this.CurrentShipment.ShipmentInfo.SpecialServices)
            {
                // Each entry carries only the special service name. Rates are not set here.
                retval.Add(new SpecialServicesFeeInfo(serviceInfo.SpecialServiceName));
            }

            return retval;
        }
        
        /// <summary>
        /// Processes each package result in turn
        /// </summary>
        /// <param name="shipmentResults"></param>
        /// <param name="behavior"></param>
        protected override void CalculateCharges(ShipmentResults shipmentResults, ShipShipmentBehavior behavior)
        {
            // Make a list of the packages that are ready to ship.
            var validPackageList = FindValidPackageList();
            // Services in the ShippingServiceCOD list, and shipments that carry Email Return
            // Label, make no carrier call, write no labels and leave charges untouched. The
            // package list computed above goes unused on these paths.
            if (fdxService.IsReturnSpecificService)
            {
                return;
            }
            if (HasEmailReturnLabel())
            {
                return;
            }

            // Call the ship process
            if (this.fdxService.AllowSkipAutoRating)
            {
                // With auto rating skipped there is no carrier call and rateReply stays null.
                // Charges are zeroed in place only when the earliest-dated ready package already
                // has a ship result whose negotiated rate is exactly 0. Every other case returns
                // with charges unchanged.
                Package package = validPackageList.FirstOrDefault();
                if (package != null && package.ShipResult != null && package.ShipResult.ShipNegRate == 0)
                {
                    ClearCharges(shipmentResults.ShippingServiceCharges);
                }
                return;
            }
            else
            {
                // This is the only carrier call. InternalShipmentId must have a value, because
                // Nullable.Value throws when it is empty.
                rateReply = _client.ProcessShipment(this.CurrentShipment.InternalShipmentId.Value, this.CurrentShipment.ShipmentInfo, fdxService);
            }

            // Label type and directory are computed once for the single-label writes. The list
            // writes below compute their own.
            LabelType labelType = FdxUtils.GetLabelType(this.CurrentShipment.ShipmentInfo);
            var tempDirectory = FdxUtils.CreateTemporaryDirectory(_client.WebClientVersion);

            bool returnLabelWritten = false;
            // Applies only to a single-package shipment that is COD or a return service. When the
            // reply shows a positive COD collection amount or a positive amount, that package gets
            // the reply's return tracking number and a label. Example: one package, IsCod true,
            // CodCollectionAmount 25, so the label is written and all later label logic is
            // skipped.
            if ((fdxService.IsCod || fdxService.IsReturnService) && validPackageList.Count == 1)
            {
                // Only one so set return tracking number
                if (rateReply.CodReturnDetail.CodCollectionAmount > 0 || rateReply.CodReturnDetail.Amount > 0)
                {
                    validPackageList[0].ShipResult.ReturnTrackingNumber = rateReply.CodReturnTrackingNumber;
                    FdxUtils.WriteAndSetLabel(validPackageList[0], labelType, tempDirectory);
                    returnLabelWritten = true;
                }
            }

            // After the return label is written, charges are converted and the method ends, so
            // none of the document-type label writes below run.
            if (returnLabelWritten)
            {
                ConvertReplyToShipmentResults(rateReply, shipmentResults.ShippingServiceCharges);
                return;
            }

            // IsSoftCOD comes from the base service. One package gets a single label and more than
            // one get a label list.
            if (this.fdxService.IsSoftCOD && validPackageList.Count == 1)
            {
                FdxUtils.WriteAndSetLabel(validPackageList[0], labelType, tempDirectory);
            }
            else if (this.fdxService.IsSoftCOD && validPackageList.Count > 1)
            {
                if (this.fdxService.IsReturnService)
                {
                    // Multi-package soft COD return services look up cached extra info by service
                    // code and rate identifier. When that info holds at least one tracking number,
                    // those numbers go to the label list and the info is written back to the
                    // cache. Otherwise the labels are written without it.
                    ShipmentExtraInfo consolidationExtraInfo = FdxShipmentCache.GetShipmentExtraInfoFromCache(fdxService.ShippingServiceCode, shipmentResults.RateIdentifier);
                    if (consolidationExtraInfo != null && consolidationExtraInfo.TrackingNumbers != null && consolidationExtraInfo.TrackingNumbers.Count() > 0)
                    {
                        FdxUtils.WriteAndSetLabelList(validPackageList, FdxUtils.GetLabelType(this.CurrentShipment.ShipmentInfo), FdxUtils.CreateTemporaryDirectory(_client.WebClientVersion), consolidationExtraInfo.TrackingNumbers);
                        FdxShipmentCache.SetShipmentExtraInfoToCache(consolidationExtraInfo);
                    }
                    else
                    {
                        FdxUtils.WriteAndSetLabelList(validPackageList, FdxUtils.GetLabelType(this.CurrentShipment.ShipmentInfo), FdxUtils.CreateTemporaryDirectory(_client.WebClientVersion));
                    }
                }
                else
                {
                    FdxUtils.WriteAndSetLabelList(validPackageList, FdxUtils.GetLabelType(this.CurrentShipment.ShipmentInfo), FdxUtils.CreateTemporaryDirectory(_client.WebClientVersion));
                }
            }
            else
            {
                // A multi-package COD shipment whose first package has no return tracking number
                // yet takes the reply's COD return tracking number. It is given its own label
                // before the document-type writes below.
                if (fdxService.IsCod && validPackageList.Count > 1 &&
                    !string.IsNullOrEmpty( rateReply.CodReturnTrackingNumber ) &&
                    string.IsNullOrEmpty(validPackageList[0].ShipResult.ReturnTrackingNumber))
                {
                    validPackageList[0].ShipResult.ReturnTrackingNumber = rateReply.CodReturnTrackingNumber;
                    FdxUtils.WriteAndSetLabel(validPackageList[0], labelType, tempDirectory);
                }

                // Document types "1", "2" and empty all branch the same way. One package with a
                // label image in the reply gets a single label, and anything else gets a label
                // list. Any other value, for example "3", writes no label in this block.
                string packageDocumentType = FdxUtils.ValidatePackageDocumentType(fdxService, this.CurrentShipment.ShipmentInfo);
                if (packageDocumentType == "1")
                {
                    if (validPackageList.Count == 1 
                        && !string.IsNullOrEmpty(rateReply.LabelImage))
                    {
                        FdxUtils.WriteAndSetLabel(validPackageList[0], labelType, tempDirectory);
                    }
                    else
                    {
                        FdxUtils.WriteAndSetLabelList(validPackageList, FdxUtils.GetLabelType(this.CurrentShipment.ShipmentInfo), FdxUtils.CreateTemporaryDirectory(_client.WebClientVersion));
                    }
                }

                if (packageDocumentType == "2" || string.IsNullOrEmpty(packageDocumentType))
                {
                    if (validPackageList.Count == 1
                        && !string.IsNullOrEmpty(rateReply.LabelImage))
                    {
                        FdxUtils.WriteAndSetLabel(validPackageList[0], labelType, tempDirectory);
                    }
                    else
                    {
                        FdxUtils.WriteAndSetLabelList(validPackageList, FdxUtils.GetLabelType(this.CurrentShipment.ShipmentInfo), FdxUtils.CreateTemporaryDirectory(_client.WebClientVersion));
                    }
                }
            }
            // Runs for every path that reached the carrier call and did not end through the
            // return-label branch above.
            ConvertReplyToShipmentResults(rateReply, shipmentResults.ShippingServiceCharges);
        }

        protected override void PostProcessCharge(ShipmentResults shipmentResults, Integration.Shipping.Charge consolidationResult)
        {
            // Both conditions are required: a reply from CalculateCharges, and allocation support
            // (soft COD by default). Otherwise the base class builds the consolidation charge.
            if (rateReply != null && IsSupportSpecialAllocation())
            {
                consolidationResult.ServiceName = shipmentResults.RateInfo.ShippingService;
                consolidationResult.GeneralRateType = Integration.Shipping.Charge.ConsolidateRateType.PerPound;
                // Transportation is the net total minus surcharges. Example: TotalNetCharge 120
                // and TotalSurcharges 20 give 100 for both the declared value and the
                // transportation charge.
                consolidationResult.DeclaredValuePubRate = rateReply.TotalNetCharge - rateReply.TotalSurcharges;
                consolidationResult.DeclaredValueTransportationCharge = rateReply.TotalNetCharge - rateReply.TotalSurcharges;

                if (shipmentResults.ShippingServiceCharges != null)
                {
                    consolidationResult.ShippingServiceCharges.AddRange(shipmentResults.ShippingServiceCharges);
                }

                // Surcharges not already counted in the rate info are gathered into one Additional
                // Charges and Fees entry. Example: surcharges 20, shipment special pub 5 and
                // package special pub 3 leave a pub rate of 12. This residual can be negative.
                decimal specialServicePubRate = rateReply.TotalSurcharges - (shipmentResults.RateInfo.ShipmentSpecialServicePubRate + shipmentResults.RateInfo.TotalPackageSpecialServicePubRate);
                decimal specialServiceNetRate = rateReply.TotalSurcharges - (shipmentResults.RateInfo.ShipmentSpecialServiceNegRate + shipmentResults.RateInfo.TotalPackageSpecialServiceNegRate);
                consolidationResult.ShippingServiceCharges.Add(new SpecialServicesFeeInfo(FdxStandardShippingService.SpecialServicesNames.OtherChargesandFees)
                {
                    NetRate = specialServiceNetRate,
                    PubRate = specialServicePubRate
                });
                // Manual fees are flagged when either residual is positive or transportation
                // differs from the rate's negotiated total. Example: transportation 100 against
                // TotalShipNegRate 95 is flagged even when both residuals are 0.
                if (specialServiceNetRate > 0 || specialServicePubRate > 0 || consolidationResult.DeclaredValueTransportationCharge != shipmentResults.RateInfo.TotalShipNegRate)
                {
                    consolidationResult.HasManualFees = true;
                    consolidationResult.IsAddOn = true;
                }
            }
            else
            {
                base.PostProcessCharge(shipmentResults, consolidationResult);
            }
        }
        
        /// <summary>
        /// Returns whether support special allocation
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsSupportSpecialAllocation()
        {
            // Virtual, so subclasses can widen it. The default sends only soft COD services down
            // the allocation path in PostProcessCharge.
            return fdxService.IsSoftCOD;
        }
        
        private bool HasEmailReturnLabel()
        {
            // Matches by the exact special service name on the current shipment.
            return this.CurrentShipment.HasShipmentSpecialService("Email Return Label");
        }
        
        
        
        /// <summary>
        /// Finds any non voided packages
        /// </summary>
        /// <returns></returns>
        private List<Package> FindValidPackageList()
        {
            // Packages must not be null here, because the List constructor throws on null.
            List<Package> packageList = new List<Package>(CurrentShipment.ShipmentInfo.Packages);

            // Only ReadyToShip packages count, so voided or already processed packages get no
            // labels or tracking numbers.
            List<Package> validPackageList = packageList.FindAll(package => package.Status == PackageStatus.ReadyToShip);

            // Packages are ordered by ship date with the time of day ignored. List.Sort is
            // unstable, so packages sharing a date may swap places. Index 0 after this sort is the
            // package that receives return tracking numbers and single labels.
            validPackageList.Sort((p1, p2) => p1.ShipDateTime.Date.CompareTo(p2.ShipDateTime.Date));

            return validPackageList;
        }

        private void ConvertReplyToShipmentResults(Carriers.Fdx.Ship.RateReply reply, List<SpecialServicesFeeInfo> charges)
        {
            // When the reply has zero surcharges, every existing charge is zeroed in place and the
            // entries keep their names. The shipment's special services are not touched.
            if (reply.TotalSurcharges == 0)
            {
                ClearCharges(charges);
                return;
            }
            using (RateProfiler profiler = new RateProfiler(reply, fdxService))
            {
                List<SpecialService> negVoidServiceList = profiler.GetShipmentSpecialService(CurrentShipment.ShipmentInfo.SpecialServices, SpecialServiceType.NegVoid);

                // The list is emptied before it is refilled. Reply charges whose service is not
                // NegVoid, and all prior entries, are dropped.
                charges.Clear();
                List<SpecialServicesFeeInfo> fedexSpecialCharges = profiler.GetDbchargesItemNoTransportationFees(CurrentShipment.ShipmentInfo.ShipmentIdentifier, CurrentShipment.ShipmentInfo.SpecialServices);
                if (fedexSpecialCharges != null)
                {
                    foreach (SpecialServicesFeeInfo fedexSpecialCharge in fedexSpecialCharges)
                    {
                        SpecialService specialService = fdxService.GetSpecialService(fedexSpecialCharge.SpecialServicesType);
                        if (specialService != null && specialService.SpecialServiceType == SpecialServiceType.NegVoid)
                        {
                            charges.Add(fedexSpecialCharge);
                        }
                    }
                    // Runs only when the reply produced charges. The shipment's NegVoid services
                    // are narrowed to those with a positive published charge in the reply.
                    // Example: fuel surcharge at pub 8 and additional charges at pub 0 pass only
                    // the fuel surcharge to SetShipmentSpecialServices.
                    if (fedexSpecialCharges.Count > 0 && negVoidServiceList != null)
                    {
                        List<SpecialService> temp = new List<SpecialService>();
                        foreach (var service in negVoidServiceList)
                        {
                            if (service.SpecialServiceType == SpecialServiceType.NegVoid && fedexSpecialCharges.Exists(x => x.SpecialServicesType == service.SpecialServiceName && x.PubRate > 0))
                            {
                                temp.Add(service);
                            }
                        }
                        SetShipmentSpecialServices(temp);
                    }
                }
            }
        }       

        /// <summary>
        /// Finds an entry by case-insensitive name or appends a new one with that name. When
        /// charges is null, a local list is created, so the added entry is reachable only through
        /// the return value.
        /// </summary>
        private SpecialServicesFeeInfo GetChargeFromList(List<SpecialServicesFeeInfo> charges, string specialServiceName)
        {
            if (charges == null)
            {
                charges = new List<SpecialServicesFeeInfo>();
            }
            SpecialServicesFeeInfo specialService = charges.FirstOrDefault(x => x.SpecialServicesType.Equals(specialServiceName, StringComparison.InvariantCultureIgnoreCase));
            if (specialService != null)
            {
                return specialService;
            }
            specialService = new SpecialServicesFeeInfo(specialServiceName);
            charges.Add(specialService);

            return specialService;
        }

        private void ClearCharges(List<SpecialServicesFeeInfo> charges)
        {
            // Null or empty input does nothing. Entries are kept and only their rates are set to
            // zero, so their names survive.
            if (charges != null && charges.Count() > 0)
            {
                charges.ForEach(item =>
                {
                    item.PubRate = decimal.Zero;
                    item.NetRate = decimal.Zero;
                });
            }
        }

        #region Accessible Properties
        /// <summary>
        /// Get the AccountProperties.
        /// </summary>
        protected virtual FdxAccountProperties FdxAccountProperties
        {
            get
            {
                // Resolves the account through the shared origin site of the shipment's site.
                // Missing properties or a missing item fall back to defaults. Otherwise the
                // as-cast yields null when the stored item is another type, and the constructor
                // rejects that.
                Account accounts = SiteCatalog.Current.SharedOriginSite(this.CurrentShipment.SiteName).GetAccount(this.CurrentShipment.ShipmentInfo.SiteAccount);
                if (accounts.AccountProperties == null || accounts.AccountProperties.Item == null)
                {
                    return FdxAccountPropertiesName.YourShipService.GetDefaultAccountProperties(accounts);
                }
                return accounts.AccountProperties.Item as FdxAccountProperties;
            }
        }
        #endregion
    }
}
