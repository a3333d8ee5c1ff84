/*
 * Books one delivery order with the Dlv API for a shipment and records the outcome on the
 * shipment's packages. The constructor resolves site, service configuration and account properties
 * and fixes the ship date, so it must succeed before ProcessShipment runs. ProcessShipment picks
 * the store identifier and ready-by time, builds proxy packages, requests a delivery estimate,
 * chooses one of its time windows, and then creates the delivery with that window's id.
 * ProcessResults then writes the tracking code to the non-voided packages, fills the Delivery Time
 * Window special service with the delivery id and window times, and rates the first package by
 * distance zone. A failure anywhere in that sequence deletes the shipment before the exception is
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Dlv.Proxy;
using System.Globalization;
using WeltaZo.Carriers.Dlv.Resources;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Core;
using WeltaZo.Carriers.Dlv.DlvRateEngine;
using WeltaZo.Integration.DataObjects.Rating;
using System.Configuration;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;

namespace WeltaZo.Carriers.Dlv {
    internal class DlvShipment : DlvBaseShipping {
        #region Members
        protected SiteInformation si;
        protected Account account;
        protected SiteServiceConfiguration ssc;
        protected SiteService ss;
        /// <summary>
        /// Holds only the date part, with no time of day; it is the base for the ready-by time and
        /// the day that preferred delivery windows must end on.
        /// </summary>
        protected DateTime shipDate;
        /// <summary>
        /// Shipment-level options; every method that reads them checks for null first.
        /// </summary>
        protected ProcessOptions processOptions;

        /// <summary>
        /// Dlv account settings (store id, store alias) taken from the matched account, and also
        /// handed to each DlvDSAPIRequest.
        /// </summary>
        public readonly DlvAccountProperties aProp;
        #endregion


        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DlvShipment(Core.Shipment shipment)
            : base(shipment) {
            // Get Site Info.
            si = SiteInfoProvider.Current.GetSiteInformation(shipment.SiteName);

            ss = shipment.ShipmentInfo.RequestedService.Item as SiteService;
            ssc = SiteServiceConfiguration.GetSiteServiceConfiguration(si.siteId, ss.SiteServiceCode);
            account = si.GetAccountByNameAndNumber(ssc.carrierCode, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            aProp = account.AccountProperties.Item as DlvAccountProperties;

            // At least one of StoreAlias or StoreID must be set here, but ProcessShipment still
            // requires StoreID unless the Alternate Pickup Store Alias option is present.
            if (string.IsNullOrEmpty(aProp.StoreAlias) && string.IsNullOrEmpty(aProp.StoreID)) {
                throw new DlvDSAPIException("Store identifier is missing.");
            }

            // Voided packages are ignored, and the latest calendar date among the rest wins;
            // packages dated the 3rd and the 5th give the 5th.
            shipDate = gC.ShipmentInfo.Packages
                        .Where(x => x.Status != PackageStatus.Voided)
                        .OrderByDescending(x => x.ShipDateTime.Date)
                        .FirstOrDefault().ShipDateTime.Date;
            processOptions = new ProcessOptions(shipment.ShipmentInfo);
        }
        #endregion


        #region Overrides

        /// <summary>
        /// Processes the shipment.
        /// </summary>
        /// <param name="shipmentResults">Ship results instance from super.</param>
        /// <param name="behavor">Ship behavior.</param>
        protected override void ProcessShipment(ShipmentResults shipmentResults,
                                                ShipShipmentBehavior behavor) {
                // Every API step sits inside this try, including the store id check, so any
                // failure runs CleanUpShipment before the exception propagates.
                try {
                    DlvDSAPIRequest mDlvDSAPIRequest = new DlvDSAPIRequest(aProp);
                    StoreIdType storeIdType = StoreIdType.Id;
                    string storeIdValue = aProp.StoreID;
                    if (processOptions != null) {
                        // The alternate alias option overrides the account's StoreID and switches
                        // the request to alias mode, which also skips the empty-id check below.
                        ProcessOption shipOption = processOptions.GetProcessOptionByName("Alternate Pickup Store Alias");
                        if (shipOption != null) {
                            storeIdType = StoreIdType.Alias;
                            storeIdValue = shipOption.OptionValue;
                        }
                    }
                    if (storeIdType == StoreIdType.Id && String.IsNullOrEmpty(storeIdValue)) {
                        throw new Exception("Store Id has not been initialized.");
                    }

                    // The ready time and package list are computed once and sent unchanged in both
                    // the estimate and the order, so the window chosen from the estimate fits the
                    // order's inputs.
                    string readyTime = GetShipmentReadBy();
                    List<Proxy.Package> packages = GetPackages();

                    //Get the est time windows, the Delivery Time Window special service must pick an option from this list
                    DlvDSAPIRequest.DeliveryEstimateResult estResult =
                        mDlvDSAPIRequest.GetDeliveryEstimate(GenerateDeliveryEstimateOrder(storeIdType, storeIdValue, readyTime, packages));
                    // SelectTimeWindow throws when no window fits, which stops the run before any
                    // delivery is created.
                    TimeWindow timeWindow = SelectTimeWindow(estResult.Result.delivery_windows);

                    //Now place the order
                    DlvDSAPIRequest.CreateDeliveryResult delResult =
                        mDlvDSAPIRequest.CreateDelivery(GenerateOrder(storeIdType, storeIdValue, readyTime, packages, timeWindow.id));
                    //Process the results from the call, save info where needed
                    ProcessResults(shipmentResults, delResult.Result, estResult.Result);

                    // Issue daily volume alert if necessary
                    try {
                        // Sums the cost of both API calls; the alert is logged only when the limit
                        // is positive and exceeded, and any error while checking or logging is
                        // swallowed so it cannot undo a booked delivery.
                        double total = delResult.ApiRequestCost + estResult.ApiRequestCost;
                        int dailyLimit = DailyVolumeLimitAlertCost;
                        if (dailyLimit > 0 && total > dailyLimit)
                            LogHelper.LogVolumeAlert(
                                string.Format("{0:s}, {1}, {2:###0}",
                                DateTime.Now, "Ship", total));
                    }
                    catch {; }
                } catch (Exception ex) {
                    // Removes the shipment, then the caught exception is thrown again to the
                    // caller.
                    CleanUpShipment();
                    throw ex;
                }
        }
        /// <summary>
        /// Registers the package number of each package in Shipped status with a new
        /// ShipmentIdsList, then deletes the whole shipment by its identifier.
        /// </summary>
        protected void CleanUpShipment() {
            ShipmentIdsList shipIdList = new ShipmentIdsList();
            foreach (Package pkg in gC.ShipmentInfo.Packages.Where(x => x.Status == PackageStatus.Shipped)) {
                shipIdList.RegisterIdentifier(gC, pkg.PackageIdentifier.PackageNumber);
            }
            Core.Shipment.Delete(gC.ShipmentInfo.ShipmentIdentifier);
        }
        /// <summary>
        /// When SavePackageRates flagged a single-label shipment with a positive LaserShipId,
        /// package-level results are kept; otherwise the consolidated result takes service, master
        /// tracking and totals from shipmentResults.sr and uses per-piece rating.
        /// </summary>
        protected override void ProcessResult(ShipmentResults shipmentResults, ConsolidationResult consolidationResult) {
            if (shipmentResults.IsLaserShip && shipmentResults.LaserShipId > 0) {
                consolidationResult.SkipPackageSet = false;
            }
            else {
                consolidationResult.SkipPackageSet = true;
                consolidationResult.SiteServiceSet = true;
                consolidationResult.Service = shipmentResults.sr.ShippingService;
                consolidationResult.MasterTrackingSet = true;
                consolidationResult.MasterTracking = shipmentResults.sr.MasterTrackingNumber;
                consolidationResult.TotalPublishedSet = true;
                consolidationResult.TotalPublished = shipmentResults.sr.TotalShipPubRate;
                consolidationResult.TotalNegotiated = shipmentResults.sr.TotalShipNegRate;
                consolidationResult.PackagesTrackingRateType = ConsolidationResult.ConsolidateRateType.PerPiece;
            }
        }
        #endregion


        #region Protected Methods
        /// <summary>
        /// Gets the shipment read by date represtented in UTC
        /// </summary>
        protected string GetShipmentReadBy() {
            // Starts from the ship date at midnight; without the Pickup Ready By Time option, that
            // midnight is what gets returned.
            DateTime readyDateTime = shipDate;

            if (processOptions != null) {
                ProcessOption po = processOptions.GetProcessOptionByName("Pickup Ready By Time");
                if (po != null) {
                    //Half Hour increments
                    TimeSpan pickupTime = new TimeSpan(0, (30 * Convert.ToInt32(po.ValueOne)), 0);
                    // A non-empty OptionValue replaces the date through GetEffectiveDate, worked
                    // out relative to the ship date, before the half-hour offset is added.
                    if (!string.IsNullOrEmpty(po.OptionValue)) {
                        readyDateTime = Utilities.StringConverters.GetEffectiveDate(po.OptionValue, readyDateTime.Date);
                    }
                    // ValueOne counts half hours from midnight: with ValueOne 17 the ready time is
                    // 08:30 on the chosen date.
                    readyDateTime = readyDateTime.Date + pickupTime;
                }
            }

            // ToUniversalTime treats a value whose Kind is not Utc as local time; the result is
            // written in the round-trip "o" ISO 8601 format the API receives.
            return TimeZoneInfo.ConvertTime(readyDateTime.ToUniversalTime(), TimeZoneInfo.Utc, TimeZoneInfo.FindSystemTimeZoneById("UTC")).ToString("o");
        }

        /// <summary>
        /// A null or empty time becomes the literal Any Time; otherwise the parsed value goes
        /// through ToLocalTime and is shown as month/day/year with 24-hour time.
        /// </summary>
        protected string GetLocalTimeStringFromUTC(string utcDateTime) {
            if (string.IsNullOrEmpty(utcDateTime)) return "Any Time";

            DateTime utcDate = ParseISODateTime(utcDateTime);
            return utcDate.ToLocalTime().ToString("MM/dd/yyyy HH:mm");
        }

        /// <summary>
        /// DateTime.TryParse uses the current culture, and a string carrying a Z or an offset comes
        /// back converted to local time, which is what SelectTimeWindow compares against the local
        /// ship date.
        /// </summary>
        protected DateTime ParseISODateTime(string dateString) {
            DateTime utcDate = DateTime.Now;
            DateTime.TryParse(dateString, out utcDate);
            return utcDate;
        }

        /// <summary>
        /// Takes the response data and stores the information, processes any services
        /// </summary>
        /// <param name="shipmentResults"></param>
        /// <param name="delivery"></param>
        /// <param name="estimate"></param>
        protected void ProcessResults(ShipmentResults shipmentResults, 
                                      Delivery delivery,
                                      DeliveryEstimate estimate) {
            // Uses the same non-voided filter as GetPackages, so tracking and rating cover exactly
            // the packages sent in the order.
            IEnumerable<Package> packages = gC.ShipmentInfo.Packages.Where(x => x.Status != PackageStatus.Voided);

            SaveTrackingNumbers(shipmentResults, packages, delivery.tracking_code);
            ProcessDlvSpecialServices(shipmentResults, delivery);
            // Only the first non-voided package receives rates.
            SavePackageRates(shipmentResults, packages.First(), estimate);
        }

        protected void SavePackageRates(ShipmentResults shipmentResults,
                                        Package package,
                                        DeliveryEstimate estimate) 
        {
            Address destAddress = gC.ShipmentInfo.ShipToAddress;
            // The rate request uses the destination address and the first package's weight,
            // dimensions and ship date, with the engine configuration keyed by site, service code
            // and account number.
            DlvRateRequest rr = new DlvRateRequest(si.siteId, ss.SiteServiceCode, ss.CarrierAbbreviation, account.AccountName, account.AccountNumber, 
                destAddress.AddressLine1, destAddress.City, destAddress.State, destAddress.PostalCode, destAddress.CountryName,
                gC.ShipmentInfo.ShipFromAddress.CountryName, CountryIsoType.UnitedStates, 
                package.ActualWeight, package.Length, package.Width, package.Height, 
                package.ShipDateTime.Date, new DlvRateEngineConfigurationProvider(si.siteId, ss.SiteServiceCode, account.AccountNumber), 0, true, false);
            // The zone comes from the estimate's distance: 5 or less is zone 1, anything farther
            // is zone 2, so 4.2 gives 1 and 5.1 gives 2.
            shipmentResults.sr.Zone = estimate.distance <= 5f ? 1 : 2;

            decimal pubRate;
            decimal negRate;
            try {
                PackageRate packageRate = rr.GetPackageRateForZone(shipmentResults.sr.Zone);
                pubRate = packageRate.PubRate;
                negRate = packageRate.NegRate;
            }
            catch (WeltaZo.Integration.Exceptions.PackageRateNotFoundRatingException) {
                // A missing rate for the zone is fatal only when DlvPackageRateRequired is true;
                // otherwise both rates are recorded as 0.
                if (DlvPackageRateRequired) { throw; }
                pubRate = 0;
                negRate = 0;
            }
            package.ShipResult.ShipPubRate = pubRate;
            package.ShipResult.ShipNegRate = negRate;
            // A single-label shipment is flagged with this package's InternalIdentifier, which
            // ProcessResult reads to keep package-level results instead of consolidating.
            if (gC.ShipmentInfo.PackageCountForLabels == 1) {
                shipmentResults.IsLaserShip = true;
                shipmentResults.LaserShipId = package.InternalIdentifier;
            }
        }

        protected void ProcessDlvSpecialServices(ShipmentResults shipmentResults, 
                                                    Delivery delivery) {
            // Window times are turned into local strings first, so a missing start or end is
            // stored as Any Time.
            string startTime = GetLocalTimeStringFromUTC(delivery.delivery_window.starts_at);
            string endTime = GetLocalTimeStringFromUTC(delivery.delivery_window.ends_at);

            // This local ss hides the ss field, so this.ss is used to reach the service code.
            SpecialService ss = new SiteSpecialServices(gC.ShipmentInfo.ShipmentIdentifier.SiteName, this.ssc.carrierCode, this.ss.SiteServiceCode).GetSpecialServiceByCode("Delivery Time Window");
            if (ss != null && ss.SpecialServiceOptions != null) {
                SpecialServiceOption dlvNumSso = ss.SpecialServiceOptions.FirstOrDefault();
                if (dlvNumSso != null) {
                    // Value1, Value2 and Value3 are matched by name ignoring case and receive the
                    // delivery id, local start and local end; First throws
                    // InvalidOperationException if a name is absent.
                    SpecialServiceParameter ssp = dlvNumSso.SpecialServiceParameters.First(x => string.Compare(x.Name, "Value1", true) == 0);
                    if (ssp != null) {
                        ssp.Value = delivery.id;
                    }
                    ssp = dlvNumSso.SpecialServiceParameters.First(x => string.Compare(x.Name, "Value2", true) == 0);
                    if (ssp != null) {
                        ssp.Value = startTime;
                    }
                    ssp = dlvNumSso.SpecialServiceParameters.First(x => string.Compare(x.Name, "Value3", true) == 0);
                    if (ssp != null) {
                        ssp.Value = endTime;
                    }

                    // The service moves onto the shipment only after all three parameters are
                    // filled.
                    gC.MoveSpecialServiceToShipment(ss);                    
                }
            }
        }

        /// <summary>
        /// Every package gets the same tracking code as the master, and only the first package with
        /// a positive InternalIdentifier is also saved through LaserShipProvider.
        /// </summary>
        protected void SaveTrackingNumbers(ShipmentResults shipmentResults,
                                           IEnumerable<Package> packages,
                                           string trackingNumber) {
            shipmentResults.sr.MasterTrackingNumber = trackingNumber;
            bool savedLaserShip = false;
            for (int index = 0; index < packages.Count(); index++) {
                Package pkg = packages.ElementAt(index);
                pkg.ShipResult.TrackingNumber = trackingNumber;
                if (!savedLaserShip && pkg.InternalIdentifier > 0) {
                    savedLaserShip = true;
                    LaserShipProvider.Current.SaveLaserShipInfo(pkg.InternalIdentifier, trackingNumber);
                }
            }
        }

        /// <summary>
        /// Builds the create-delivery request from the same store, ready time and packages as the
        /// estimate, plus the chosen window id; signature rules and the customer come from helper
        /// methods.
        /// </summary>
        protected DlvDSAPIRequest.SubmitDeliveryOrder GenerateOrder(StoreIdType storeIdType, string storeIdValue, string readyTime, List<Proxy.Package> packages, string windowId) {
            RecipientVerification recipientVerification = GetRecipientVerification();
            DlvDSAPIRequest.SubmitDeliveryOrder dso = new DlvDSAPIRequest.SubmitDeliveryOrder() {
                storeIdType = storeIdType,
                storeIdValue = storeIdValue,
                params_ = new DeliveryOrder() {
                    delivery_window_id = windowId,
                    packages = packages,
                    ready_by = readyTime,
                    order_reference = gC.ShipmentInfo.ShipmentIdentifier.OrderNumber,
                    customer_signature_type = recipientVerification.CustomerSignatureType,
                    age_required = recipientVerification.AgeRequired,
                    customer = CreateCustomer()
                }
            };
            // Pickup and delivery instructions come from OptionText, and store signature is set
            // only when Pickup Signature Required exists; with no process options these fields
            // keep their defaults.
            if (processOptions != null) {
                ProcessOption po = processOptions.GetProcessOptionByName("Pickup Instructions");
                if (po != null) {
                    dso.params_.origin_comments = po.OptionText;
                }
                po = processOptions.GetProcessOptionByName("Delivery Instructions");
                if (po != null) {
                    dso.params_.destination_comments = po.OptionText;
                }

                if (processOptions.HasOption("Pickup Signature Required")) {
                    dso.params_.store_signature_required = true;
                }
            }
            return dso;
        }

        /// <summary>
        /// The estimate needs only the destination postal code, the ready time and the packages.
        /// </summary>
        protected DlvDSAPIRequest.GetDeliveryEstimateOrder GenerateDeliveryEstimateOrder(StoreIdType storeIdType, string storeIdValue, string readyTime, List<Proxy.Package> packages) {
            DlvDSAPIRequest.GetDeliveryEstimateOrder dso = new DlvDSAPIRequest.GetDeliveryEstimateOrder() {
                storeIdType = storeIdType,
                storeIdValue = storeIdValue,
                params_ = new DeliveryEstimateOrder() {
                    customer_zipcode = gC.ShipmentInfo.ShipToAddress.PostalCode,
                    ready_by = readyTime,
                    packages = packages
                }
            };
            return dso;
        }

        /// <summary>
        /// The whole contact name goes into first_name, and last_name is a fixed hyphen.
        /// </summary>
        protected Customer CreateCustomer() {
            return new Customer() {
                business_name = gC.ShipmentInfo.ShipToAddress.CompanyName,
                first_name = gC.ShipmentInfo.ShipToAddress.ContactName,
                last_name = "-",
                address_line_1 = gC.ShipmentInfo.ShipToAddress.AddressLine1,
                address_line_2 = gC.ShipmentInfo.ShipToAddress.AddressLine2,
                address_city = gC.ShipmentInfo.ShipToAddress.City,
                address_state = gC.ShipmentInfo.ShipToAddress.State,
                address_zipcode = gC.ShipmentInfo.ShipToAddress.PostalCode,
                email = gC.ShipmentInfo.ShipToAddress.EmailAddress,
                phone = gC.ShipmentInfo.ShipToAddress.PhoneNumber
            };
        }

        /// <summary>
        /// Options are checked in a fixed order, so Direct beats Adult, which beats No Signature,
        /// when several are present; only Adult sets an age, 21.
        /// </summary>
        protected RecipientVerification GetRecipientVerification() {
            if (processOptions != null) {
                if (processOptions.HasOption("Direct Signature Required")) {
                    return new RecipientVerification() {
                        CustomerSignatureType = DeliverySignatureType.recipient_signature.ToString()
                    };
                }
                else if (processOptions.HasOption("Adult Signature Required")) {
                    return new RecipientVerification() {
                        CustomerSignatureType = DeliverySignatureType.any_signature.ToString(),
                        AgeRequired = 21
                    };
                }
                else if (processOptions.HasOption("No Signature Required")) {
                    return new RecipientVerification() {
                        CustomerSignatureType = DeliverySignatureType.leave_at_door.ToString()
                    };
                }
            }

            // With no matching option, or no process options at all, any signature without an age
            // check is requested.
            return new RecipientVerification() {
                CustomerSignatureType = DeliverySignatureType.any_signature.ToString()
            };

        }

        /// <summary>
        /// A null or empty list throws at once, so both paths below always have candidates to
        /// filter.
        /// </summary>
        protected TimeWindow SelectTimeWindow(List<TimeWindow> estimateWindows) {
            if (estimateWindows == null || estimateWindows.Count() == 0) {
                throw new Exception("No delivery windows were found for this transaction.");
            } 
           
            if (processOptions != null) {
                ProcessOption preferredTimeOption = processOptions.GetProcessOptionByName("Preferred Delivery Time Window");
                if (preferredTimeOption != null) {
                    // Preferred path: keep windows that have a start time and whose end falls on
                    // the ship date.
                    IEnumerable<TimeWindow> daysTimeWindow = estimateWindows
                            .Where(
                                x => !string.IsNullOrEmpty(x.starts_at)
                                && ParseISODateTime(x.ends_at).Date == shipDate.Date
                                );

                    // ValueOne is half hours from midnight, so 36 gives 18:00; a window from 17:00
                    // to 19:00 contains it, and among several containing windows the one starting
                    // latest wins.
                    TimeSpan preferedDateTime = new TimeSpan(0, (30 * Convert.ToInt32(preferredTimeOption.ValueOne)), 0);
                    
                   
                    //Get a Window by comparing the ISO date/time converted to the prefered date which has a time
                    TimeWindow result = daysTimeWindow
                            .Where(x => 
                                ParseISODateTime(x.starts_at).TimeOfDay.CompareTo(preferedDateTime) <= 0
                                && ParseISODateTime(x.ends_at).TimeOfDay.CompareTo(preferedDateTime) >= 0)
                            .OrderByDescending(x => ParseISODateTime(x.starts_at))
                            .FirstOrDefault();
                    // Once a preference is set, no fallback is tried: if no window contains the
                    // preferred time, an exception is thrown.
                    if (result != null) {
                        return result;
                    }
                    else {
                        throw new DlvDSAPIException("No available delivery windows for the preferred time");
                    }
                }
            }

            // Fallback path: only windows whose starts_at is empty are considered.
            IEnumerable<TimeWindow> times = estimateWindows
                .Where(x => string.IsNullOrEmpty(x.starts_at));

            // The soonest window is the one with the earliest end; then, among windows ending on
            // that same date, the latest end time wins, so ends at 12:00 and 20:00 on one day and
            // 09:00 the next give the 20:00 window.
            TimeWindow soonest = times
                .OrderBy(x => DateTime.Parse(x.ends_at)).FirstOrDefault();

            if (soonest == null) {
                throw new Exception("No delivery windows available for ship date.");
            }
            //Choose the latest of the soonest window
            TimeWindow result1 = times.Where(x => DateTime.Parse(soonest.ends_at).Date.CompareTo(DateTime.Parse(x.ends_at).Date) == 0)
                .OrderByDescending(x => DateTime.Parse(x.ends_at).TimeOfDay).FirstOrDefault();

            if (result1 == null) {
                throw new Exception("No delivery windows available for ship date.");
            }
            return result1;
        }

        /// <summary>
        /// Skips voided packages and casts dimensions and weight to float; a Product Detail option
        /// on a package supplies its name and the text of its price.
        /// </summary>
        protected List<Proxy.Package> GetPackages() {
            List<Proxy.Package> packages = new List<Proxy.Package>();
            IEnumerable<WeltaZo.Integration.DataObjects.Shipping.Package> shipPackages = gC.ShipmentInfo.Packages.Where(x => x.Status != PackageStatus.Voided);
            foreach (WeltaZo.Integration.DataObjects.Shipping.Package pkg in shipPackages) {
                Proxy.Package package = new Proxy.Package() {
                    depth = (float)pkg.Length,
                    width = (float)pkg.Width,
                    height = (float)pkg.Height,
                    weight = Convert.ToSingle(pkg.ActualWeight)
                };
                ProcessOptions pc = new ProcessOptions(pkg);
                ProcessOption po = pc.GetProcessOptionByName("Product Detail");
                if (po != null) {
                    package.name = po.OptionValue;
                    package.price = ConvertPriceToMoneyString(po.OptionText); 
                }
                packages.Add(package);
            }
            return packages;
        }

        /// <summary>
        /// Accepts thousands separators and currency symbols in the current culture, so "$1,234.5"
        /// under en-US gives 1234.50; text that cannot be parsed becomes 0.00.
        /// </summary>
        protected static string ConvertPriceToMoneyString(string value) {
            decimal result;
            if (decimal.TryParse(value, NumberStyles.Number | NumberStyles.AllowCurrencySymbol, CultureInfo.CurrentCulture.NumberFormat, out result)) {
                return result.ToString("0.00");
            }
            else {
                return decimal.Zero.ToString("0.00");
            }
        }
        #endregion

        #region Helper Classes

        /// <summary>
        /// Signature type string for the order; AgeRequired stays null unless an age check applies.
        /// </summary>
        protected class RecipientVerification {
            public string CustomerSignatureType { get; set; }
            public int? AgeRequired { get; set; }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Reads the DlvPackageRateRequired app setting through ConvertYesNoCharacterToBoolean; a
        /// missing key or any error while reading it gives false.
        /// </summary>
        public static bool DlvPackageRateRequired {
            get {
                try {
                    string packageRateRequired = ConfigurationManager.AppSettings["DlvPackageRateRequired"];
                    if (packageRateRequired != null) {
                        return Utilities.StringConverters.ConvertYesNoCharacterToBoolean(packageRateRequired);
                    }
                }
                catch {;}
                return false;
            }
        }

        protected static int DailyVolumeLimitAlertCost {
            get { return 0; }
        }
        #endregion
    }
}
