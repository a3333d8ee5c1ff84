/*
 * Ships one package through the End carrier integration. The constructor resolves the End account
 * properties, the requested site service and a cached service map. ApplyCarrierResults then passes
 * these, with the shipment, package and workstation label type, to a cUR client to get postage. It
 * copies the postage response into the package audit results: ship weights, negotiated and
 * published rates, tracking and transaction numbers, zone, fee and surcharge charges, and finally
 * the labels. GetRate and GetSpecialServices are the base class hooks for rating and for the
 * special services added to a shipment.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using WeltaZo.Carriers.End.Proxy;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using Address = WeltaZo.Integration.DataObjects.Shipping.Address;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace cUD
{
    /// <summary>
    /// Works on one shipment and package pair handed to the base PackageShipper; all three fields
    /// are set once in the constructor and only read afterwards.
    /// </summary>
    internal class EndPackageShipper : WeltaZo.Core.Processing.PackageShipper
    {
        /// <summary>
        /// Built from the site name and the requested SiteService; it supplies the abbreviation
        /// used as the service map cache key and the special service definitions that
        /// ApplySurcharges adds.
        /// </summary>
        private readonly at.ShippingService requestedService;
        private readonly WeltaZo.Integration.DataObjects.Management.EndAccountProperties endAccountProperties;
        /// <summary>
        /// Passed unchanged to cUR.cM when requesting postage; loaded through the cache keyed by
        /// the requested service abbreviation.
        /// </summary>
        private readonly cVI serviceMap;

        
        /// <summary>
        /// Throws a ManagementException when no End account properties are found, so a shipper
        /// never exists without them. requestedService must be set before GetServiceMap runs,
        /// because the cache key comes from its abbreviation.
        /// </summary>
        public EndPackageShipper(WeltaZo.Core.Shipment shipment, Package package)
            : base(shipment, package)
        {
            // Get the Endicia account information
            endAccountProperties = GetEndAccountProperties();
            if (endAccountProperties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(
                    MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.EndAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // Get specific service information.
            var ss = Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            requestedService = new at.ShippingService(Shipment.SiteName, ss.CarrierAbbreviation, ss.SiteServiceCode);
            // Service module map
            serviceMap = GetServiceMap();
        }

        /// <summary>
        /// Rates the package by passing the site, requested service, site account, destination
        /// address, origin country, a fixed US ISO country, the package weight and dimensions, and
        /// the ship date to NE.So, and returns its result.
        /// </summary>
        protected override WeltaZo.Integration.DataObjects.Rating.PackageRate GetRate()
        {
            var ss = Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            // Here a requested service item that is not a SiteService is reported as a
            // CarrierModuleException.
            if (ss == null)
            {
                throw new CarrierModuleException("Shipping Service expected but not found");
            }

            var cut = new NE.So(
                Shipment.SiteName,
                ss.SiteServiceCode,
                ss.CarrierAbbreviation,
                Shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                Shipment.ShipmentInfo.ShipToAddress.City,
                Shipment.ShipmentInfo.ShipToAddress.State,
                Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                Shipment.ShipmentInfo.ShipToAddress.CountryName,
                Shipment.ShipmentInfo.ShipFromAddress.CountryName,
                WeltaZo.Integration.DataObjects.Rating.CountryIsoType.US,
                Package.ActualWeight,
                Package.Length,
                Package.Width,
                Package.Height,
                Package.ShipDateTime.Date,
                null);

            return cut.GetRate();
        }

        /// <summary>
        /// Builds the special services to add to the shipment: Stealth Postage unless the shipment
        /// already has it, and Delivery Confirmation when the service and destination allow it and
        /// no confirmation-type service is already referenced. A name the service does not define
        /// is skipped, so the list may be empty.
        /// </summary>
        protected override List<SpecialService> GetSpecialServices()
        {
            var specialServices = new List<SpecialService>();

            string stealthPostage = "Stealth Postage";
            string deliveryConfirmation = "Delivery Confirmation";

            var ss = Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            // Built from the same values as requestedService; its GetSpecialServiceByName supplies
            // the definitions added below.
            var service = new at.ShippingService(Shipment.SiteName, ss.CarrierAbbreviation, ss.SiteServiceCode);

            if (!Shipment.HasShipmentSpecialService(stealthPostage))
            {
                var stealthPostageSpecialService = service.GetSpecialServiceByName(stealthPostage);
                if (stealthPostageSpecialService != null)
                {
                    specialServices.Add(stealthPostageSpecialService);
                }
            }

            // Both conditions must hold; for example an international service to a destination
            // other than Canada never gets Delivery Confirmation, whatever the package references.
            if (CanAddDeliveryConfirmation(service, Shipment.ShipmentInfo.ShipToAddress) && HasNoConfirmationService(Shipment.ShipmentInfo, Package))
            {
                var deliveryConfirmationSpecialService = service.GetSpecialServiceByName(deliveryConfirmation);
                if (deliveryConfirmationSpecialService != null)
                {
                    specialServices.Add(deliveryConfirmationSpecialService);
                }
            }

            return specialServices;
        }

        /// <summary>
        /// Returns false as soon as the shipment reference lookup for this package contains any of
        /// five confirmation or restricted-delivery names, and true only when none of them is
        /// present.
        /// </summary>
        protected bool HasNoConfirmationService(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment, Package package)
        {
            var eh = new App.Shipping.Support.ShipmentReferenceLookup(shipment, package);
            if (eh.ContainsName("Delivery Confirmation")) return false;
            if (eh.ContainsName("Signature Confirmation")) return false;
            if (eh.ContainsName("Adult Signature")) return false;
            if (eh.ContainsName("Adult Signature Restricted Delivery")) return false;
            if (eh.ContainsName("Restricted Delivery")) return false;

            return true;
        }

        /// <summary>
        /// International services qualify only for four abbreviations, and only when the
        /// destination country name is Canada, compared case-insensitively. Domestic services
        /// qualify unless their service code is FC and their abbreviation is not ENDPOS1P. For
        /// example, code FC with ENDPOS1P returns true, code FC with any other abbreviation returns
        /// false, and any other domestic code returns true.
        /// </summary>
        protected bool CanAddDeliveryConfirmation(at.ShippingService service, Address destination)
        {
            // Don't add the service if it is a global service.  Global Envelopes can't have
            //  delivery confirmation.  Do the check here because the service may fall back to the
            //  2.2.0 services and code.
            if (service.IsInternational)
            {
                // Equals is called on CountryName, so a null country name throws here for
                // international services.
                if (destination.CountryName.Equals("Canada", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (service.Abbreviation == "ENDPOSIFCP") return true;
                    if (service.Abbreviation == "ENDPOSIPMFRLE") return true;
                    if (service.Abbreviation == "ENDPOSIPMFRPE") return true;
                    if (service.Abbreviation == "ENDPOSIPMSFRB") return true;
                }
                return false;
            }

            // Also don't add for 2.0.0 services unless it's First class with a Letter package type.
            if (service.ServiceCode.Equals("FC", StringComparison.InvariantCultureIgnoreCase) &&
                !service.Abbreviation.Equals("ENDPOS1P", StringComparison.InvariantCultureIgnoreCase)) return false;

            return true;
        }

        /// <summary>
        /// Buys postage and records its results. A cUR client built from the account properties
        /// requests postage with a generated ad hoc request id, the service used in
        /// shipmentResults, the cached service map, the shipment, the package and the label type.
        /// The client is disposed only at the end of the using block, after the label format query
        /// that still needs it.
        /// </summary>
        protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
        {
            using (var c = new cUR(endAccountProperties))
            {
                var adhocRequestId = Ex.IdentifierGenerator.ES(9);

                // Built from shipmentResults.SiteService, so postage, weight and label format
                // follow the service recorded in the results; surcharge definitions in
                // ApplySurcharges still come from requestedService.
                var usedService = new at.ShippingService(Shipment.SiteName, shipmentResults.SiteService.CarrierAbbreviation,
                    shipmentResults.SiteService.SiteServiceCode);

                var labelType = GetLabelType(Shipment.ShipmentInfo.ShippedAtWorkstation);

                var postageResponse = c.cM(adhocRequestId, usedService, serviceMap, Shipment.ShipmentInfo, Package, labelType);

                // Ship weight comes from the actual weight and dimensions on the ship date, using
                // the zone of the rate held by the base class, not the zone in the postage
                // response.
                var packageWeight =
                    new ActualWeightOnlyCalculator(Shipment.SiteName, usedService.SiteServiceCode, Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber)
                        .CalculateShipWeight(Package.ShipDateTime.Date, Package.ActualWeight, Package.Length, Package.Width, Package.Height,
                            Rate.Zone.ZoneNumber, null);

                packageResults.ShipResult.DimWeightFactor = packageWeight.DimWeightFactor;
                packageResults.ShipResult.DimWeight = packageWeight.DimWeight;
                packageResults.ShipResult.ShipWeight = packageWeight.ShipWeight;
                // Both negotiated and published rates start at the same postage total;
                // ApplySurcharges may then lower both by surcharge amounts when adjustment is
                // enabled.
                packageResults.ShipResult.ShipNegRate = postageResponse.PostagePrice.Postage.TotalAmount;
                packageResults.ShipResult.ShipPubRate = postageResponse.PostagePrice.Postage.TotalAmount;
                // A missing tracking number is stored as an empty string.
                packageResults.ShipResult.TrackingNumber = postageResponse.TrackingNumber ?? string.Empty;
                // The postage transaction id is what gets stored as the return tracking number.
                packageResults.ShipResult.ReturnTrackingNumber = postageResponse.TransactionID.ToString();
                // The zone returned with the postage price is converted by ShipmentHelpers.fr and
                // stored on the shipment result rather than the package result.
                shipmentResults.ShipResult.Zone = App.Shipping.Support.ShipmentHelpers.fr(postageResponse.PostagePrice.Postage.Zone);

                // Fees are applied before surcharges, so ApplySurcharges sees the fee entries
                // already in SpecialServiceCharges.
                ApplyFees(Package.SpecialServices, postageResponse.PostagePrice.Fees, packageResults.SpecialServiceCharges);

                // Read from configuration on each call; see AdjustRateForSurcharges for the
                // default.
                var adjustResultTotals = AdjustRateForSurcharges();
                ApplySurcharges(Package.SpecialServices, postageResponse.PostagePrice.Surcharge, packageResults, adjustResultTotals);

                var sl = new EndLabelRepository();
                // When the client reports PDF (case-insensitive) as the label format for this
                // service and label type, labels are stored as PDF_Label whatever the
                // workstation's label type; otherwise the workstation's type is used.
                if (string.Compare(c.cVb(usedService, Shipment.ShipmentInfo, labelType), "PDF", true) == 0)
                {
                    sl.StoreLabels(packageResults, postageResponse, WeltaZo.Integration.DataObjects.Shipping.LabelType.PDF_Label);
                }
                else
                {
                    sl.StoreLabels(packageResults, postageResponse, labelType);
                }
            }
        }

        /// <summary>
        /// Records the non-standard Length 1, Length 2 and Volume surcharges, each only when its
        /// amount is positive. If the package already requested the matching special service, its
        /// charge entry is added or updated. Otherwise the definition from requestedService gets
        /// the amount as both charges and is collected as a new special service. With adjustTotal
        /// true, each recorded amount is subtracted from both rates; for example, a total of 30.00
        /// with a 4.00 Length 1 surcharge leaves 26.00.
        /// </summary>
        private void ApplySurcharges(SpecialService[] packageSpecialServices, Surcharge surcharge, WeltaZo.Integration.PackageAuditData result, bool adjustTotal)
        {
            // No surcharge block in the response means nothing to record or subtract.
            if (surcharge == null) return;

            // A list of special services that need to be added because the service is not part of the original shipment request
            List<SpecialService> newSpecialServices = new List<SpecialService>();

            #region Non-Standard Length/Volume Surcharges

            // There was a surcharge for non standard Length 1, add the charges to the result.
            if (surcharge.NonStandardLengthDimension1 > 0)
            {
                // Was the surcharge already part of the original request, which means the price was already included in the total
                if (packageSpecialServices.Any(x => x.SpecialServiceName.Equals("Non-standard dimensions Length 1")))
                {
                    // Because the service was included in the request we just need to add specific fee to the package charge collection.
                    //  It already marked as down to bill, so Total isn't adjusted (since it is already included in the total)
                    AddOrUpdateCharge(result.SpecialServiceCharges, "Non-standard dimensions Length 1", surcharge.NonStandardLengthDimension1);
                    if (adjustTotal)
                    {
                        result.ShipResult.ShipNegRate -= surcharge.NonStandardLengthDimension1;
                        result.ShipResult.ShipPubRate -= surcharge.NonStandardLengthDimension1;
                    }
                }
                else
                {
                    // It was not part of the request so we need to add it to the list of specific services 
                    var specialService = requestedService.GetSpecialServiceByName("Non-standard dimensions Length 1");
                    // A surcharge whose special service is not defined for the requested service
                    // is neither recorded nor subtracted from the rates.
                    if (specialService != null)
                    {
                        specialService.PubCharge = surcharge.NonStandardLengthDimension1;
                        specialService.NegCharge = surcharge.NonStandardLengthDimension1;
                        // save for adding to charge collection and updating the package.SpecialServices array.
                        newSpecialServices.Add(specialService);
                        if (adjustTotal)
                        {
                            result.ShipResult.ShipNegRate -= surcharge.NonStandardLengthDimension1;
                            result.ShipResult.ShipPubRate -= surcharge.NonStandardLengthDimension1;
                        }
                    }
                }
            }

            // Same handling as Length 1, for the Length 2 surcharge.
            if (surcharge.NonStandardLengthDimension2 > 0)
            {
                if (packageSpecialServices.Any(x => x.SpecialServiceName.Equals("Non-standard dimensions Length 2")))
                {
                    AddOrUpdateCharge(result.SpecialServiceCharges, "Non-standard dimensions Length 2", surcharge.NonStandardLengthDimension2);
                    if (adjustTotal)
                    {
                        result.ShipResult.ShipNegRate -= surcharge.NonStandardLengthDimension2;
                        result.ShipResult.ShipPubRate -= surcharge.NonStandardLengthDimension2;
                    }
                }
                else
                {
                    var specialService = requestedService.GetSpecialServiceByName("Non-standard dimensions Length 2");
                    if (specialService != null)
                    {
                        specialService.PubCharge = surcharge.NonStandardLengthDimension2;
                        specialService.NegCharge = surcharge.NonStandardLengthDimension2;
                        newSpecialServices.Add(specialService);
                        if (adjustTotal)
                        {
                            result.ShipResult.ShipNegRate -= surcharge.NonStandardLengthDimension2;
                            result.ShipResult.ShipPubRate -= surcharge.NonStandardLengthDimension2;
                        }
                    }
                }
            }

            // Same handling again, for the non-standard volume surcharge.
            if (surcharge.NonStandardVolume > 0)
            {
                if (packageSpecialServices.Any(x => x.SpecialServiceName.Equals("Non-standard dimensions Volume")))
                {
                    AddOrUpdateCharge(result.SpecialServiceCharges, "Non-standard dimensions Volume", surcharge.NonStandardVolume);
                    if (adjustTotal)
                    {
                        result.ShipResult.ShipNegRate -= surcharge.NonStandardVolume;
                        result.ShipResult.ShipPubRate -= surcharge.NonStandardVolume;
                    }
                }
                else
                {
                    var specialService = requestedService.GetSpecialServiceByName("Non-standard dimensions Volume");
                    if (specialService != null)
                    {
                        specialService.PubCharge = surcharge.NonStandardVolume;
                        specialService.NegCharge = surcharge.NonStandardVolume;
                        newSpecialServices.Add(specialService);
                        if (adjustTotal)
                        {
                            result.ShipResult.ShipNegRate -= surcharge.NonStandardVolume;
                            result.ShipResult.ShipPubRate -= surcharge.NonStandardVolume;
                        }
                    }
                }
            }

            #endregion Non-Standard Length/Volume Surcharges

            // See if we need to update the charge collections
            if (newSpecialServices.Count > 0)
            {
                // Updates the CurrentPackage.SpecialServices array.
                result.SpecialServiceCharges.AddRange(newSpecialServices.Select(x =>
                    new WeltaZo.Integration.SpecialServiceCharge(x.SpecialServiceName) { PubCharge = (x.NegCharge == null ? x.PubCharge : x.NegCharge.Value), NegCharge = x.PubCharge }));

                // Update the package special service array so it reflects the total override price.
                List<SpecialService> sv = new List<SpecialService>(packageSpecialServices);
                sv.AddRange(newSpecialServices);
                packageSpecialServices = sv.ToArray();
            }

            // Passes the collected services to the base AddSpecialServices, also when none were
            // collected.
            AddSpecialServices(newSpecialServices);
        }

        /// <summary>
        /// A missing or unparsable EndAdjustRateForSurcharges setting yields true; only a value
        /// bool.TryParse accepts as false, such as false or False, turns adjustment off.
        /// </summary>
        private bool AdjustRateForSurcharges()
        {
            bool adjustRate;

            // If the the application configuration doesn't have the setting it will default to true.
            return (bool.TryParse(ConfigurationManager.AppSettings["EndAdjustRateForSurcharges"], out adjustRate))
                ? adjustRate
                : true;
        }

        /// <summary>
        /// Returns the service's IsInternational flag unchanged.
        /// </summary>
        private bool IsGlobalService(at.ShippingService service)
        {
            return service.IsInternational;
        }

        /// <summary>
        /// Checks the available shipment services for fees that were applied to the package after evaluation
        /// </summary>
        /// <param name="specialServices">Array of Special Services specified for a Package</param>
        /// <param name="fees">Fees which were applied to the package after postage calculation</param>
        /// <param name="charges">The charges collection that will be updated to reflect the fees</param>
        private void ApplyFees(SpecialService[] specialServices, Fees fees, List<WeltaZo.Integration.SpecialServiceCharge> charges)
        {
            if (charges == null)
            {
                charges = new List<WeltaZo.Integration.SpecialServiceCharge>();
            }

            // Each fixed fee goes through AddOrUpdateCharge, so zero fees add nothing and positive
            // fees overwrite any existing entry with the same name.
            AddOrUpdateCharge(charges, "Certified Mail", fees.CertifiedMail);
            AddOrUpdateCharge(charges, "Delivery Confirmation", fees.DeliveryConfirmation);
            // The insured mail fee goes to the first insured mail entry only if that entry already
            // exists; otherwise it is recorded under the other insured mail name.
            if (charges.Any(x => x.SpecialServiceName.Equals("Insured Mail Endicia")))
            {
                AddOrUpdateCharge(charges, "Insured Mail Endicia", fees.InsuredMail);
            }
            else
            {
                AddOrUpdateCharge(charges, "Insured Mail USPS", fees.InsuredMail);
            }
            AddOrUpdateCharge(charges, "Registered Mail", fees.RegisteredMail);
            AddOrUpdateCharge(charges, "Restricted Delivery", fees.RestrictedDelivery);
            AddOrUpdateCharge(charges, "Return Receipt", fees.ReturnReceipt);
            AddOrUpdateCharge(charges, "Signature Confirmation", fees.SignatureConfirmation);
            AddOrUpdateCharge(charges, "Adult Signature", fees.AdultSignature);
            AddOrUpdateCharge(charges, "Adult Signature Restricted Delivery", fees.AdultSignatureRestrictedDelivery);

            // Grouped extra services are considered only when the package has at least one special
            // service; a null array skips this block through the null-conditional.
            if (specialServices?.Length > 0)
            {
                // Null checks
                if (fees.GroupedExtraServices != null && !String.IsNullOrEmpty(fees.GroupedExtraServices.Services))
                {
                    // The order we apply the charges is important, first the charge and then the zero-pricing

                    // Loops through the special services and see if one of them exists
                    string[] services = fees.GroupedExtraServices.Services.Split(new[] { ';' },
                        StringSplitOptions.RemoveEmptyEntries);
                    // The services string is a semicolon-separated list read in order. The first
                    // name that matches a package special service, compared case-insensitively,
                    // gets the grouped fee. For example, with services A;B;C and package services
                    // B and C, B is charged the fee, and A and C are zeroed if they already have
                    // entries.
                    string firstMatch =
                        services.FirstOrDefault(
                            x =>
                                specialServices.Any(
                                    y =>
                                        String.Compare(x, y.SpecialServiceName, true) == 0));

                    // Something we recognise; the first match (according to priority), the first charge and then zero-price the other charges
                    if (firstMatch != null)
                    {
                        // Add to the charges collection to be included in the package/shipment charges
                        AddOrUpdateCharge(charges, firstMatch, fees.GroupedExtraServices.FeeAmount);

                        // Zero-pricing
                        var zeroPricedSpecialServices =
                            services
                                .Where(x => String.Compare(x, firstMatch, true) != 0);

                        // Sets the pricing of the special services to zero
                        foreach (string specialServiceName in zeroPricedSpecialServices)
                        {
                            // ZeroCharge changes only entries already present; the grouped fee is
                            // written first, so the matched service keeps its charge while the
                            // others are zeroed.
                            ZeroCharge(charges, specialServiceName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a specific charge to a charge collection
        /// </summary>
        /// <param name="charges">A collection of charges</param>
        /// <param name="specialServiceName">The name of the special service to add/update</param>
        /// <param name="rate">The rate associated with this charge; the amount to add/update</param>
        protected void AddOrUpdateCharge(List<WeltaZo.Integration.SpecialServiceCharge> charges, string specialServiceName, decimal rate)
        {
            // Zero and negative rates leave the collection untouched, so an existing entry keeps
            // its previous charges.
            if (rate <= 0) return; // No need to add or update as it is only zero

            // Names are matched case-sensitively by exact equality; the first match wins when
            // duplicates exist.
            var charge = charges.FirstOrDefault(x => x.SpecialServiceName == specialServiceName);
            if (charge != null)
            {
                charge.NegCharge = rate;
                charge.PubCharge = rate;
            }
            else
            {
                var ch = new WeltaZo.Integration.SpecialServiceCharge(specialServiceName) { PubCharge = rate, NegCharge = rate };
                charges.Add(ch);
            }
        }

        /// <summary>
        /// Zeros out a charge from a charge collection
        /// </summary>
        /// <param name="charges">A collection of charges</param>
        /// <param name="specialServiceName">The name of the special service to zero out</param>
        protected void ZeroCharge(List<WeltaZo.Integration.SpecialServiceCharge> charges, string specialServiceName)
        {
            var charge = charges.FirstOrDefault(x => x.SpecialServiceName == specialServiceName);
            if (charge != null)
            {
                charge.NegCharge = decimal.Zero;
                charge.PubCharge = decimal.Zero;
            }
        }

        /// <summary>
        /// Looks up the workstation and picks the label type from the name of its first peripheral
        /// whose type is Label Printer, compared case-insensitively. An unknown workstation, no
        /// peripherals, no label printer or an empty printer name all fall back to
        /// EndLabelFormat.GetLabelType with an empty name.
        /// </summary>
        private WeltaZo.Integration.DataObjects.Shipping.LabelType GetLabelType(string workstation)
        {
            Workstation workstationData = at.dD.dK.ea.dwI(workstation);
            if (workstationData != null && workstationData.Peripherals != null)
            {
                var p = workstationData.Peripherals.FirstOrDefault(x => x.PeripheralType.Equals("Label Printer", StringComparison.InvariantCultureIgnoreCase));
                if (p != null)
                {
                    return EndLabelFormat.GetLabelType(String.IsNullOrEmpty(p.PeripheralName) ? string.Empty : p.PeripheralName);
                }
            }
            return EndLabelFormat.GetLabelType(string.Empty);
        }

        /// <summary>
        /// Returns null when the shipment has no site account, which makes the constructor throw.
        /// Otherwise the account is fetched through the site's service. Without an account
        /// properties item, the properties are loaded from EndAccountRepository; with one, the item
        /// is cast, giving null if it is another type. Being virtual, a subclass can supply the
        /// properties instead.
        /// </summary>
        protected virtual EndAccountProperties GetEndAccountProperties()
        {
            if (Shipment.ShipmentInfo.SiteAccount == null)
            {
                return null;
            }

            var service = at.dD.dK.eA(Shipment.ShipmentInfo.ShipmentIdentifier.SiteName);
            var account = service.GetAccount(Shipment.ShipmentInfo.SiteAccount);
            if (account.AccountProperties == null || account.AccountProperties.Item == null)
            {
                return WeltaZo.End.Persistence.EndAccountRepository.GetAccountProperties(account);
            }

            return account.AccountProperties.Item as EndAccountProperties;
        }

        /// <summary>
        /// Served from the application cache under the requested service abbreviation and the
        /// end.servicemap name, with LoadServiceMap given as the loader.
        /// </summary>
        private cVI GetServiceMap()
        {
            // Get Carrier Service Map to forward services to individual modules
            return App.Shipping.Support.CacheAccessor.GetOrLoad<cVI>(
                new ServiceMapCacheKey(requestedService.Abbreviation),
                LoadServiceMap);
        }

        /// <summary>
        /// Rejects any key that is not a ServiceMapCacheKey, then loads the map from
        /// ServiceMapRepository by the key's service code.
        /// </summary>
        private cVI LoadServiceMap(App.Shipping.Support.CacheKey key)
        {
            ServiceMapCacheKey gmVendorServiceMapKey = key as ServiceMapCacheKey;
            if (gmVendorServiceMapKey == null)
            {
                throw new Exception("Invalid cache key for Endicia service map");
            }
            return WeltaZo.End.Persistence.ServiceMapRepository.GetServiceMap(gmVendorServiceMapKey.ServiceCode);
        }

        /// <summary>
        /// Cache key that passes the service code and the end.servicemap name to the base CacheKey
        /// and exposes the code again as ServiceCode for the loader.
        /// </summary>
        private sealed class ServiceMapCacheKey : App.Shipping.Support.CacheKey
        {
            private readonly string code;

            public ServiceMapCacheKey(string serviceCode) : base(serviceCode, "end.servicemap")
            {
                code = serviceCode;
            }

            public string ServiceCode
            {
                get { return code; }
            }
        }
    }
}
