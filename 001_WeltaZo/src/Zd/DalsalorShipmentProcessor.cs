using System;
using System.Collections.Generic;
using System.Linq;

using Si = WeltaZo.Integration.DataObjects.Management;
using sW = WeltaZo.Integration.DataObjects.Shipping;
using Sj = WeltaZo.Integration.DataObjects.Rating;
using vE = WeltaZo.Core;

namespace Zd
{
    /// <summary>
    /// DALSALOR-specific shipment rules: which optional services can still be added, how they are
    /// priced, and how surcharges move when packages are consolidated.
    /// </summary>
    internal class DalsalorShipmentProcessor : at.ShippingBindingDalsalorInformation
    {
        public DalsalorShipmentProcessor(WeltaZo.Core.Shipment shipment)
            : base(shipment)
        {
        }

        /// <summary>
        /// Lists only the services the shipment does not already carry, so a service cannot be
        /// offered twice; returns an empty list when all are present.
        /// </summary>
        protected override List<WeltaZo.Integration.DataObjects.Shipping.SpecialService> gR()
        {
            List<sW.SpecialService> specialServices = new List<sW.SpecialService>();

            aen dataLayer = new aen(gC.SiteName, gQ(gC));
            IEnumerable<sW.SpecialService> dalsalorSpecialServices = dataLayer.aeX(gC);
            foreach (sW.SpecialService dalsalorSpecialService in dalsalorSpecialServices)
            {
                if (!gC.HasShipmentSpecialService(dalsalorSpecialService.SpecialServiceName))
                {
                    specialServices.Add(dalsalorSpecialService);
                }
            }
            return specialServices;
        }
        /// <summary>
        /// Prices one optional service on top of the package rate plus every listed service the
        /// data layer flags, so charges that depend on other charges see the raised total.
        /// </summary>
        protected override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge jb(WeltaZo.Integration.DataObjects.Rating.ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, Sj.PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            adW response = new adW();
            // The rate is copied here so the additions below never change the caller's rate.
            Sj.PackageRate _rate = App.Shipping.Support.ShipmentHelpers.gb(rate);
            aen _dataLayer = new aen(serviceInfo.SiteName, serviceInfo.RequestedService);
            foreach (WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo info in specialServiceInfoList)
            {
                // Only flagged services are added into the base; the others are left out of it.
                if (_dataLayer.afd(info.lk))
                {
                    WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge tmpResponse = response.Hn(serviceInfo, info, _rate, specialServiceInfoList).Og();

                    _rate.PubRate += tmpResponse.Sa;
                    _rate.NegRate += tmpResponse.Sd;
                }
            }
            // The requested service is priced last, against the accumulated base.
            return response.Hn(serviceInfo, specialServiceInfo, _rate, specialServiceInfoList).Og();
        }
        /// <summary>
        /// For certified international shipments, certain package charges are lifted to shipment
        /// level before the base processing runs.
        /// </summary>
        protected override void gY(at.mT shipmentResults, sW.ShipShipmentBehavior behavor)
        {
            // Both conditions must hold; a domestic or uncertified shipment goes straight to the
            // base processing.
            if (IsDalsalorCertificationEnabled() && IsInternationalCountry(gC.ShipmentInfo.ShipToAddress.CountryName))
            {
                // Additional Handling moves to the shipment only when a returns service is also on
                // a package.
                if (gC.HasPackageSpecialService("Additional Handling"))
                {
                    if (gC.HasPackageSpecialService("Returns Electronic Return Label") ||
                        gC.HasPackageSpecialService("Returns Print Return Label") ||
                        gC.HasPackageSpecialService("Returns Print and Mail Return Label") ||
                        gC.HasPackageSpecialService("Returns Plus Call Tag Service") ||
                        gC.HasPackageSpecialService("Returns Plus 3 Service"))
                    {
                        sW.SpecialService specialService = new aen(gC.SiteName, gQ(gC)).kA("Additional Handling");
                        if (specialService != null)
                        {
                            gC.MoveSpecialServiceToShipment(specialService);
                        }
                    }
                }

                // Large Package Surcharge moves when any returns or import control service is
                // present.
                if (gC.HasPackageSpecialService("Large Package Surcharge"))
                {
                    bool found = new App.Shipping.Support.ShipmentReferenceLookup(gC.ShipmentInfo).Any(x => x.aA.SpecialServiceName.StartsWith("Returns") || x.aA.SpecialServiceName.StartsWith("Import Control"));
                    if (found)
                    {
                        sW.SpecialService specialService = new aen(gC.SiteName, gQ(gC)).kA("Large Package Surcharge");
                        if (specialService != null)
                        {
                            gC.MoveSpecialServiceToShipment(specialService);
                        }
                    }
                }
            }

            // This runs last, so the base processing sees the services already moved.
            base.gY(shipmentResults, behavor);
        }
        /// <summary>
        /// Returns false for an empty name, an unknown country, and the US, Canada, Puerto Rico and
        /// the Virgin Islands; every other known country is international.
        /// </summary>
        protected virtual bool IsInternationalCountry(string countryName)
        {
            if (Fz.Hu.HD(countryName))
                return false;
            Sj.Country country = Fz.Hu.Hv(countryName);
            if (country != null)
            {
                if (country.IsoAlpha2 == "US")
                    return false;
                if (country.IsoAlpha2 == "CA")
                    return false;
                if (country.IsoAlpha2 == "PR")
                    return false;
                if (country.IsoAlpha2 == "VI")
                    return false;

                return true;
            }

            return false;
        }
        /// <summary>
        /// Consolidation is skipped when any package failed verification.
        /// </summary>
        protected override void jc(at.mT shipmentResults, at.hK consolidationResult)
        {
            ///////////////////////////////////////////////////
            // DALSALOR is returning verification prices for
            // "failed verification" packages.This causes
            // erroneous consolidation pricing.Therefore,
            // this feature won't be supported in this release.
            ///////////////////////////////////////////////////
            if (gC.ShipmentInfo.Packages.Count(x => x.Status == sW.PackageStatus.FailedVerification) > 0)
            {
                return;
            }
            // The base consolidation runs first; the steps below apply only when it reports
            // success.
            new afM(gC).jc(shipmentResults, consolidationResult);
            if (consolidationResult.id)
            {
                aen dataLayer = new aen(gC.SiteName, consolidationResult.ig.SiteServiceCode);
                // Services flagged by the data layer keep their package surcharges and only get a
                // consolidated rate.
                if (dataLayer.ky)
                {
                    consolidationResult.iC = hc(CreateConsolidatedRate(shipmentResults, consolidationResult));
                    return;
                }

                // Snapshot of the shipment, restored after rating so that the stripping below is
                // undone.
                sW.Shipment shipment = App.Shipping.Support.ShipmentHelpers.fK<sW.Shipment>(gC.ShipmentInfo);

                List<at.ms> moved = new List<at.ms>();
                // Only shipped packages that carry services are stripped.
                foreach (sW.Package package in gC.ShipmentInfo.Packages.Where(x => x.Status == sW.PackageStatus.Shipped && x.SpecialServices != null && x.SpecialServices.Count() > 0))
                {
                    foreach (sW.SpecialService specialService in package.SpecialServices)
                    {
                        if (specialService.SpecialServiceName == "Residential Delivery" ||
                            specialService.SpecialServiceName == "Delivery Area Surcharge" ||
                            specialService.SpecialServiceName == "Extended Area Surcharge" ||
                            specialService.SpecialServiceName == "Delivery Area Surcharge Residential" ||
                            specialService.SpecialServiceName == "Extended Area Surcharge Residential" ||
                            specialService.SpecialServiceName == "Remote Area Surcharge")
                        {
                            // A missing negotiated charge falls back to the published charge, so
                            // the allowance is never counted as zero.
                            at.ms item = new at.ms(specialService.SpecialServiceName)
                            {
                                mx = specialService.PubCharge,
                                mA = specialService.NegCharge == null ? specialService.PubCharge : specialService.NegCharge.GetValueOrDefault()
                            };
                            moved.Add(item);
                            package.ShipResult.PackageSpecialServicePubRate -= item.mx;
                            package.ShipResult.PackageSpecialServiceNegRate -= item.mA;
                            // Charges are zeroed before the services are removed, so any reference
                            // that is still held adds nothing.
                            specialService.PubCharge = 0.0M;
                            specialService.NegCharge = 0.0M;
                        }
                    }
                    package.SpecialServices = App.Shipping.Support.ShipmentHelpers.fD(package.SpecialServices, x => x.SpecialServiceName.Equals("Residential Delivery", StringComparison.InvariantCultureIgnoreCase));
                    package.SpecialServices = App.Shipping.Support.ShipmentHelpers.fD(package.SpecialServices, x => x.SpecialServiceName.Equals("Delivery Area Surcharge", StringComparison.InvariantCultureIgnoreCase));
                    package.SpecialServices = App.Shipping.Support.ShipmentHelpers.fD(package.SpecialServices, x => x.SpecialServiceName.Equals("Extended Area Surcharge", StringComparison.InvariantCultureIgnoreCase));
                    package.SpecialServices = App.Shipping.Support.ShipmentHelpers.fD(package.SpecialServices, x => x.SpecialServiceName.Equals("Delivery Area Surcharge Residential", StringComparison.InvariantCultureIgnoreCase));
                    package.SpecialServices = App.Shipping.Support.ShipmentHelpers.fD(package.SpecialServices, x => x.SpecialServiceName.Equals("Extended Area Surcharge Residential", StringComparison.InvariantCultureIgnoreCase));
                    package.SpecialServices = App.Shipping.Support.ShipmentHelpers.fD(package.SpecialServices, x => x.SpecialServiceName.Equals("Remote Area Surcharge", StringComparison.InvariantCultureIgnoreCase));
                }

                // Totals of the negotiated charges per surcharge; a surcharge is re-added only
                // when its total is positive.
                decimal residential = moved.Where(x => x.lk == "Residential Delivery").Sum(x => x.mA);
                decimal surcharge = moved.Where(x => x.lk == "Delivery Area Surcharge").Sum(x => x.mA);
                decimal extended = moved.Where(x => x.lk == "Extended Area Surcharge").Sum(x => x.mA);
                decimal residentialSurcharge = moved.Where(x => x.lk == "Delivery Area Surcharge Residential").Sum(x => x.mA);
                decimal residentialExtendedSurcharge = moved.Where(x => x.lk == "Extended Area Surcharge Residential").Sum(x => x.mA);
                decimal remote = moved.Where(x => x.lk == "Remote Area Surcharge").Sum(x => x.mA);

                if (residential > 0.0M)
                {
                    sW.SpecialService specialService = dataLayer.kA("Residential Delivery");
                    // Each surcharge is added once at shipment level, however many packages
                    // carried it.
                    gC.ShipmentInfo.SpecialServices = App.Shipping.Support.ShipmentHelpers.fB(gC.ShipmentInfo.SpecialServices, specialService);
                }
                if (surcharge > 0.0M)
                {
                    sW.SpecialService specialService = dataLayer.kA("Delivery Area Surcharge");
                    gC.ShipmentInfo.SpecialServices = App.Shipping.Support.ShipmentHelpers.fB(gC.ShipmentInfo.SpecialServices, specialService);
                }
                if (extended > 0.0M)
                {
                    sW.SpecialService specialService = dataLayer.kA("Extended Area Surcharge");
                    gC.ShipmentInfo.SpecialServices = App.Shipping.Support.ShipmentHelpers.fB(gC.ShipmentInfo.SpecialServices, specialService);
                }
                if (residentialSurcharge > 0.0M)
                {
                    sW.SpecialService specialService = dataLayer.kA("Delivery Area Surcharge Residential");
                    gC.ShipmentInfo.SpecialServices = App.Shipping.Support.ShipmentHelpers.fB(gC.ShipmentInfo.SpecialServices, specialService);
                }
                if (residentialExtendedSurcharge > 0.0M)
                {
                    sW.SpecialService specialService = dataLayer.kA("Extended Area Surcharge Residential");
                    gC.ShipmentInfo.SpecialServices = App.Shipping.Support.ShipmentHelpers.fB(gC.ShipmentInfo.SpecialServices, specialService);
                }
                if (remote > 0.0M)
                {
                    sW.SpecialService specialService = dataLayer.kA("Remote Area Surcharge");
                    gC.ShipmentInfo.SpecialServices = App.Shipping.Support.ShipmentHelpers.fB(gC.ShipmentInfo.SpecialServices, specialService);
                }

                // The requested service is switched to the consolidated one before rating.
                gC.ShipmentInfo.RequestedService.Item = consolidationResult.ig;
                consolidationResult.iC = hc(CreateConsolidatedRate(shipmentResults, consolidationResult));

                // Restores the snapshot, so the changes made above only affect how the
                // consolidated rate is built.
                gC.SetShipmentInfo(App.Shipping.Support.ShipmentHelpers.fK<sW.Shipment>(shipment));

                // Example: consolidated charge 50 + allowances 10 + remaining package services 5 =
                // 65, which is rejected if the current negotiated total is 60.
                if (consolidationResult.iC != null && consolidationResult.iC.Count() > 0)
                {
                    decimal consolidatedAllowanceSum = consolidationResult.iC.Sum(x => x.mA);
                    // Only three of the six surcharge totals are taken out of the package-level
                    // amount here.
                    decimal packageAllowance = shipmentResults.ni.TotalPackageSpecialServiceNegRate - (residential + surcharge + extended);
                    if ((consolidationResult.iv + consolidatedAllowanceSum  + packageAllowance) > shipmentResults.ni.GrandTotalNegRate)
                    {
                        // Both flags are cleared, so the caller keeps the per-package rates.
                        consolidationResult.ia = false;
                        consolidationResult.id = false;
                        return;
                    }
                }

                // Services are moved to the shipment only in consolidated rate mode; otherwise the
                // result is kept but not applied.
                if (DalsalorProperties.CwtConsolidationMode == WeltaZo.Integration.DataObjects.Management.CwtConsolidationMode.UseConsolidatedRates)
                {
                    consolidationResult.ia = true;
                    gC.ShipmentInfo.RequestedService.Item = consolidationResult.ig;
                    if (residential > 0.0M)
                    {
                        sW.SpecialService specialService = dataLayer.kA("Residential Delivery");
                        gC.MoveSpecialServiceToShipment(specialService);
                    }
                    if (surcharge > 0.0M)
                    {
                        sW.SpecialService specialService = dataLayer.kA("Delivery Area Surcharge");
                        gC.MoveSpecialServiceToShipment(specialService);
                    }
                    if (extended > 0.0M)
                    {
                        sW.SpecialService specialService = dataLayer.kA("Extended Area Surcharge");
                        gC.MoveSpecialServiceToShipment(specialService);
                    }
                    if (residentialSurcharge > 0.0M)
                    {
                        sW.SpecialService specialService = dataLayer.kA("Delivery Area Surcharge Residential");
                        gC.MoveSpecialServiceToShipment(specialService);
                    }
                    if (residentialExtendedSurcharge > 0.0M)
                    {
                        sW.SpecialService specialService = dataLayer.kA("Extended Area Surcharge Residential");
                        gC.MoveSpecialServiceToShipment(specialService);
                    }
                    if (remote > 0.0M)
                    {
                        sW.SpecialService specialService = dataLayer.kA("Remote Area Surcharge");
                        gC.MoveSpecialServiceToShipment(specialService);
                    }
                }
                else
                {
                    consolidationResult.ia = false;
                }
            }
        }
        /// <summary>
        /// Get the DALSALOR Account Properties
        /// </summary>
        protected virtual Si.DalsalorAccountProperties DalsalorProperties
        {
            get
            {
                // Falls back to default properties when the account has none stored.
                var site = at.dD.dK.eA(gC.SiteName);
                Si.Account account = site.GetAccount(gC.ShipmentInfo.SiteAccount);
                if (account.AccountProperties == null || account.AccountProperties.Item == null)
                {
                    // set default
                    return aAN.YS.aAY(account);
                }
                else
                {
                    return account.AccountProperties.Item as Si.DalsalorAccountProperties;
                }
            }
        }

        /// <summary>
        /// Builds a single rate from the shipment totals and the consolidated charges, using the
        /// current zone and ship date.
        /// </summary>
        private Sj.PackageRate CreateConsolidatedRate(at.mT shipmentResults, at.hK consolidationResult)
        {
            Sj.PackageRate rate = new Sj.PackageRate();
            rate.PackageWeight = new Sj.PackageWeight();
            rate.PackageWeight.ActualWeight = shipmentResults.ni.TotalActualWeight;
            rate.PackageWeight.ShipWeight = shipmentResults.ni.TotalShipWeight;
            rate.PubRate = consolidationResult.@is;
            rate.NegRate = consolidationResult.iv;
            rate.Zone = new Sj.Zone { ZoneNumber = shipmentResults.ni.Zone };
            rate.ShipDate = iZ;
            return rate;
        }
        /// <summary>
        /// True only when exactly one configured DALSALOR entry exists and it is enabled;
        /// SingleOrDefault throws if there are several.
        /// </summary>
        private static bool IsDalsalorCertificationEnabled()
        {
            WeltaZo.Integration.Resources.CertificationInfo info = WeltaZo.Integration.Resources.WeltaZoConfig.GetCertificationInfo().SingleOrDefault(c => c.Abbreviation.Equals("DALSALOR", StringComparison.CurrentCultureIgnoreCase));
            if (info != null && info.Enabled)
                return true;
            return false;
        }
    }
}
