/*
 * Holds static shipment rules. Every public method takes a RuleContext and returns a bool, where
 * false rejects the shipment or package and true passes it. Most rules pass at once when the
 * context, shipment, package or expected special service is missing, so a rule only acts once its
 * trigger is found. Rules find special services in one of two ways: by scanning the
 * Shipment.SpecialServices and Package.SpecialServices arrays directly, or through
 * SpecialServiceCollection lookups built from the shipment, the package or both. Many rules
 * resolve the carrier through CarrierService from the site name and site service code, and some
 * read account properties from context.GetRequestContext(). The classes hold no state of their
 * own; the Access Point checks read one app setting through IsWhitelisted on each call.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Linq;
using ase;
using CarrierService = ase.SiteServiceInspector;
using Conversions = System.Convert;
using RuleContext = qg.qZ;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;
using SpecialServiceCollection = App.Shipping.Support.ShipmentReferenceLookup;
using SpecialServiceInfo = App.Shipping.Support.ReferenceValue;

namespace DotNetShippingAPI.CustomLogic
{
    /// <summary>
    /// Holds static rule methods only; the private constructor below keeps it from being created.
    /// </summary>
    internal sealed class RulesOfTheRoad
    {
        private RulesOfTheRoad()
        {
        }

        /// <summary>
        /// Rejects a shipment with Saturday Delivery whose ship date is a Saturday.
        /// </summary>
        public static bool IsShipDateSaturdayWithSaturdayDeliveryService(RuleContext context)
        {
            if (context.Shipment == null || context.Shipment.Packages == null || context.Package == null)
                return true;
            if (context.Package.SpecialServices == null)
                return true;
            // Only the current package's own special services are scanned, and the first Saturday
            // Delivery entry settles the result, so later entries are never looked at.
            foreach (SpecialService service in context.Package.SpecialServices)
            {
                if (service.SpecialServiceName.Equals("Saturday Delivery", StringComparison.OrdinalIgnoreCase))
                {
                    WeltaZo.Integration.DataObjects.Shipping.Package gcPackage = context.Shipment.Packages.FirstOrDefault();
                    // The ship date comes from the shipment's first package, not the package under
                    // test. With no first package or no ship time, it falls back to the current
                    // local date and time, so a request made on a Saturday with no ship time is
                    // rejected.
                    DateTime shipDate = gcPackage == null || gcPackage.ShipDateTime == null ? DateTime.Now : gcPackage.ShipDateTime.Date;

                    if (shipDate.DayOfWeek == DayOfWeek.Saturday)
                    {
                        return false;
                    }

                    // For a ship date that is not a Saturday, the answer is left to
                    // IsCurrentDateASaturday on a helper built from the whole shipment, so
                    // shipDate no longer plays a part.
                    NetCoreRoutingRulesHelper rh = new NetCoreRoutingRulesHelper(context.Shipment);
                    return rh.IsCurrentDateASaturday();
                }
            }
            // A package without Saturday Delivery passes.
            return true;
        }

        /// <summary>
        /// Checks to ensure that a shipment with insurance greater then $1,000 isn't sent on U.S. Mail.
        /// </summary>
        public static bool PostalServiceWithInsuranceLessThen1000(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;
            if (context.Package.SpecialServices == null)
                return true;
            // Only a SiteService requested service can be resolved to a carrier; any other item
            // type passes.
            SiteService site = context.Shipment.RequestedService.Item as SiteService;
            if (site == null)
                return true;
            // The carrier is resolved from the shipment's site name plus the site service code,
            // and only CarrierServiceType.USPS goes on to the insurance check.
            CarrierService carrier = new CarrierService(context.Shipment.ShipmentIdentifier.SiteName, site.SiteServiceCode);
            if (carrier.ServiceType != CarrierServiceType.USPS)
                return true;

            // Every Insurance entry is checked, and any one above 1000 rejects: an Amount of 1000
            // passes, 1000.01 fails.
            foreach (SpecialService service in context.Package.SpecialServices)
            {
                if (service.SpecialServiceName.Equals("Insurance", StringComparison.OrdinalIgnoreCase))
                {
                    SpecialServiceInfo srvs = new SpecialServiceInfo(service);
                    if (Conversions.ToDecimal(srvs.Amount) > 1000)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks to ensure that a shipment with insurance greater then $70,000 isn't sent on DALSALOR First. 
        /// </summary>
        public static bool DALSALORServiceWithInsuranceLessThen70000(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;

            // The carrier lookup and the case-insensitive DALSALOR1 test come before the package
            // services are read, so other carriers pass even when the package has no special
            // services.
            SiteService site = context.Shipment.RequestedService.Item as SiteService;
            if (site == null)
                return true;
            CarrierService carrier = new CarrierService(context.Shipment.ShipmentIdentifier.SiteName, site.SiteServiceCode);
            if (String.Compare(carrier.Abbreviation, "DALSALOR1", true) != 0)
                return true;

            if (context.Package.SpecialServices == null)
                return true;

            // Hazmat is found by an exact, case-sensitive name match, unlike the case-insensitive
            // Insurance match below. A hazmat package passes whatever its insured amount.
            bool isHazmat = context.Package.SpecialServices.Any(x => x.SpecialServiceName == "Hazardous Materials");

            foreach (SpecialService service in context.Package.SpecialServices)
            {
                if (service.SpecialServiceName.Equals("Insurance", StringComparison.OrdinalIgnoreCase))
                {
                    SpecialServiceInfo srvs = new SpecialServiceInfo(service);
                    // Example: DALSALOR1 without hazmat passes with Insurance 70000 and rejects
                    // with 70000.01. Any Insurance entry above the limit rejects.
                    if ((String.Compare(carrier.Abbreviation, "DALSALOR1", true) == 0) && !isHazmat && Conversions.ToDecimal(srvs.Amount) > 70000)
                    {
                        return false;
                    }
                }
            }
            return true;

        }

        /// <summary>
        /// Checks to ensure that a shipment with insurance greater then $70,000 isn't sent on DALSALOR First. 
        /// Checks to ensure that a shipment with insurance greater then $50,000 isn't sent on DALSALOR non-First. 
        /// </summary>
        public static bool DALSALORServiceWithInsurance(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;
            if (context.Package.SpecialServices == null)
                return true;
            // The carrier is looked up only after an Insurance entry is found, so a package
            // without Insurance passes before the requested service is ever inspected.
            foreach (SpecialService service in context.Package.SpecialServices)
            {
                if (service.SpecialServiceName.Equals("Insurance", StringComparison.OrdinalIgnoreCase))
                {
                    SiteService site = context.Shipment.RequestedService.Item as SiteService;
                    if (site == null)
                        return true;
                    CarrierService carrier = new CarrierService(context.Shipment.ShipmentIdentifier.SiteName, site.SiteServiceCode);
                    // Hazmat on DALSALOR1 skips the 70,000 branch and falls through to the 50,000
                    // ceiling. Every other carrier code, hazmat or not, also gets the 50,000
                    // ceiling.
                    bool isHazmat = context.Package.SpecialServices.Any(x => x.SpecialServiceName == "Hazardous Materials");

                    SpecialServiceInfo srvs = new SpecialServiceInfo(service);
                    // On DALSALOR1 without hazmat, the first Insurance entry decides the result. Later
                    // Insurance entries are not examined.
                    if (String.Compare(carrier.Abbreviation, "DALSALOR1", true) == 0 && !isHazmat)
                    {
                        if (Conversions.ToDecimal(srvs.Amount) > 70000)
                            return false;
                        else
                            return true;
                    }

                    // Here any Insurance entry above 50000 rejects, and the loop goes on to later
                    // entries. Example: DALSALOR1 with hazmat and 60000 rejects, while DALSALOR1
                    // without hazmat and 60000 passes.
                    if (Conversions.ToDecimal(srvs.Amount) > 50000)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks to ensure the Access Point hazmat isn't sold to a shipment with a total dimension of greater then the maximum specified value.
        /// </summary>
        public static bool DALSALORAccessPointHazMatMaxDimensionCheck(RuleContext context)
        {
            if (context == null) return true;
            if (context.Shipment == null || context.Package == null)
                return true;
            if (!(context.Shipment.RequestedService.Item is SiteService))
                return true;
            // The Access Point checks read shipment-level services, so a shipment with none passes
            // at once.
            if (context.Shipment.SpecialServices == null || context.Shipment.SpecialServices.Length == 0)
                return true;

            // The lookup is built from the shipment alone, and the size check runs only when
            // DALSALOR Access Point is among those services.
            SpecialServiceCollection srv = new SpecialServiceCollection(context.Shipment);
            SpecialServiceInfo srvSvc = srv.FindByName("DALSALOR Access Point");
            if (srvSvc != null)
            {
                // IsWhitelisted is true unless the ApplyAccessPointDimsWhenHoldForPickup setting
                // reads as true. By default, then, Hold For Pickup exempts the shipment from the
                // limit below.
                if (IsWhitelisted() && srv.ContainsName("Hold For Pickup"))
                {
                    return true;
                }
                // Length plus twice the width plus twice the height is compared with the static
                // CarrierService.getMaxDimension(). For example, 20 x 10 x 5 gives 20 + 20 + 10 =
                // 50, and only a total strictly above the limit rejects.
                if ((decimal)(context.Package.Length + 2 * context.Package.Width + 2 * context.Package.Height) > CarrierService.getMaxDimension())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks to ensure the Access Point hazmat isn't sold to a shipment with a total length of greater then the maximum specified value.
        /// </summary>
        public static bool DALSALORAccessPointHazMatMaxLengthCheck(RuleContext context)
        {
            if (context == null) return true;
            if (context.Shipment == null || context.Package == null)
                return true;
            if (!(context.Shipment.RequestedService.Item is SiteService))
                return true;
            if (context.Shipment.SpecialServices == null || context.Shipment.SpecialServices.Length == 0)
                return true;

            // The gating is the same as in the dimension check, including the Hold For Pickup
            // exemption.
            SpecialServiceCollection srv = new SpecialServiceCollection(context.Shipment);
            SpecialServiceInfo srvSvc = srv.FindByName("DALSALOR Access Point");
            if (srvSvc != null)
            {
                if (IsWhitelisted() && srv.ContainsName("Hold For Pickup"))
                {
                    return true;
                }
                {
                    // Only the package length is compared, against
                    // CarrierService.getLengthLimit(); a length equal to the limit passes.
                    if ((decimal)context.Package.Length > CarrierService.getLengthLimit())
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Checks to ensure the Access Point hazmat isn't sold to a shipment with weight of greater then the maximum specified value.
        /// </summary>
        public static bool DALSALORAccessPointHazMatMaxWeightCheck(RuleContext context)
        {
            if (context == null) return true;
            if (context.Shipment == null || context.Package == null)
                return true;
            if (!(context.Shipment.RequestedService.Item is SiteService))
                return true;
            if (context.Shipment.SpecialServices == null || context.Shipment.SpecialServices.Length == 0)
                return true;

            SpecialServiceCollection srv = new SpecialServiceCollection(context.Shipment);
            SpecialServiceInfo srvSvc = srv.FindByName("DALSALOR Access Point");
            if (srvSvc != null)
            {
                if (IsWhitelisted() && srv.ContainsName("Hold For Pickup"))
                {
                    return true;
                }
                // ActualWeight is compared with CarrierService.getWeightLimit(), and a weight
                // equal to the limit passes.
                if (context.Package.ActualWeight > CarrierService.getWeightLimit())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks packages of packaging type 03 against 38, 6 and 6. A package with no DALSALOR
        /// Packaging Type entry, or with any other option, passes.
        /// </summary>
        public static bool SmallExpressBoxIsValid(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;
            if (context.Package.SpecialServices == null)
                return true;
            foreach (SpecialService service in context.Package.SpecialServices)
            {
                if (service.SpecialServiceName.Equals("DALSALOR Packaging Type", StringComparison.OrdinalIgnoreCase))
                {
                    SpecialServiceInfo pt = new SpecialServiceInfo(service);
                    // Packaging type 03 is the only option checked here. The first DALSALOR Packaging
                    // Type entry with that option decides the result.
                    if (pt.OptionValue == "03")
                    {
                        // The three inequalities are joined with &&, so a package is rejected only
                        // when length, width and height all differ: 38 x 10 x 10 passes because
                        // the length matches, while 40 x 10 x 10 rejects.
                        if (context.Package.Length != 38 && context.Package.Width != 6 && context.Package.Height != 6)
                        {
                            return false;
                        }
                        return true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks packages of packaging type 21 against 13, 11 and 2. Other options, or no
        /// packaging entry, pass.
        /// </summary>
        public static bool ShippingCourierValid(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;
            if (context.Package.SpecialServices == null)
                return true;
            foreach (SpecialService service in context.Package.SpecialServices)
            {
                if (service.SpecialServiceName.Equals("DALSALOR Packaging Type", StringComparison.OrdinalIgnoreCase))
                {
                    SpecialServiceInfo pt = new SpecialServiceInfo(service);
                    // The option test is an exact, case-sensitive string match, and the first
                    // matching entry returns.
                    if (pt.OptionValue == "21")
                    {
                        // Rejection needs all three sides to differ: 13 x 5 x 5 passes, 12 x 5 x 5
                        // rejects.
                        if (context.Package.Length != 13 && context.Package.Width != 11 && context.Package.Height != 2)
                        {
                            return false;
                        }
                        return true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks packages of packaging type 22 against 16, 11 and 3, using the same first-match,
        /// all-sides-differ pattern.
        /// </summary>
        public static bool ShippingEnvelopeValid(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;
            if (context.Package.SpecialServices == null)
                return true;
            foreach (SpecialService service in context.Package.SpecialServices)
            {
                if (service.SpecialServiceName.Equals("DALSALOR Packaging Type", StringComparison.OrdinalIgnoreCase))
                {
                    SpecialServiceInfo pt = new SpecialServiceInfo(service);
                    if (pt.OptionValue == "22")
                    {
                        // Example: 16 x 20 x 20 passes on length alone, while 15 x 20 x 20
                        // rejects.
                        if (context.Package.Length != 16 && context.Package.Width != 11 && context.Package.Height != 3)
                        {
                            return false;
                        }

                        return true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks packages of packaging type 23 against 18, 13 and 3, using the same pattern as the
        /// other packaging rules.
        /// </summary>
        public static bool ShippingEnvelopeValid3(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;
            if (context.Package.SpecialServices == null)
                return true;
            foreach (SpecialService service in context.Package.SpecialServices)
            {
                if (service.SpecialServiceName.Equals("DALSALOR Packaging Type", StringComparison.OrdinalIgnoreCase))
                {
                    SpecialServiceInfo pt = new SpecialServiceInfo(service);
                    if (pt.OptionValue == "23")
                    {
                        // Example: 20 x 13 x 10 passes because the width matches, while 20 x 12 x
                        // 10 rejects.
                        if (context.Package.Length != 18 && context.Package.Width != 13 && context.Package.Height != 3)
                        {
                            return false;
                        }

                        return true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks packages of packaging type 04 against 16, 13 and 1.
        /// </summary>
        public static bool TenKilogramHeavyValid(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;
            if (context.Package.SpecialServices == null)
                return true;
            foreach (SpecialService service in context.Package.SpecialServices)
            {
                if (service.SpecialServiceName.Equals("DALSALOR Packaging Type", StringComparison.OrdinalIgnoreCase))
                {
                    SpecialServiceInfo pt = new SpecialServiceInfo(service);
                    if (pt.OptionValue == "04")
                    {
                        // Example: 16 x 2 x 2 passes on length, while 10 x 2 x 2 rejects.
                        if (context.Package.Length != 16 && context.Package.Width != 13 && context.Package.Height != 1)
                        {
                            return false;
                        }
                        return true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks option 23 by weight rather than size; ShippingEnvelopeValid3 checks the same
        /// option value by its dimensions.
        /// </summary>
        public static bool TwentyFiveKilogramHeavyValid(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;
            if (context.Package.SpecialServices == null)
                return true;
            foreach (SpecialService service in context.Package.SpecialServices)
            {
                if (service.SpecialServiceName.Equals("DALSALOR Packaging Type", StringComparison.OrdinalIgnoreCase))
                {
                    SpecialServiceInfo pt = new SpecialServiceInfo(service);
                    if (pt.OptionValue == "23")
                    {
                        // ActualWeight above 30 rejects, so 30 passes and 30.5 fails. Only the
                        // first option-23 entry is looked at.
                        if (context.Package.ActualWeight > 30)
                        {
                            return false;
                        }
                        return true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks to ensure that when we have Shipper Release no insurance service has a value of more then $999. 
        /// </summary>
        public static bool InsuranceWithNoShipperRelease(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;
            if (context.Package.SpecialServices == null)
                return true;
            // Shipper Release is looked for among the shipment's services, while insured amounts
            // come from the package's services.
            if (context.Shipment.SpecialServices == null || context.Shipment.SpecialServices.Length == 0)
                return true;
            //Check for Shipper Release
            if (context.Shipment.SpecialServices.Count(x => x.SpecialServiceName.Equals("Shipper Release", StringComparison.OrdinalIgnoreCase)) == 0)
                return true;
            // Once Shipper Release is present, any package Insurance above 999 rejects, so 999
            // passes and 999.50 fails.
            foreach (SpecialService service in context.Package.SpecialServices)
            {
                if (service.SpecialServiceName.Equals("Insurance", StringComparison.OrdinalIgnoreCase))
                {
                    SpecialServiceInfo srvs = new SpecialServiceInfo(service);
                    if (Conversions.ToDecimal(srvs.Amount) > 999)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Limits insured value to 1000 on shipments that carry a returns service, apart from the
        /// exemption below.
        /// </summary>
        public static bool ReturnsInsuranceWithNoReturnsServiceOrReturnsAmericasService(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;
            if (context.Package.SpecialServices == null)
                return true;
            // Shipment services must be present for the returns trigger below to match; without
            // them the rule passes.
            if (context.Shipment.SpecialServices == null || context.Shipment.SpecialServices.Length == 0)
                return true;
            // Applies only when some shipment service name begins with Returns or DALSALOR Returns. The
            // match is on the prefix, so any variant of those names triggers it.
            if (context.Shipment.SpecialServices.Count(x => x.SpecialServiceName.StartsWith("Returns", StringComparison.OrdinalIgnoreCase) || x.SpecialServiceName.StartsWith("DALSALOR Returns", StringComparison.OrdinalIgnoreCase)) == 0)
                return true;
            // Exemption: a shipment carrying Returns Plus 3 Service whose ship-to country name is
            // United States, in any case, passes without the insurance check.
            if (context.Shipment.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals("Returns Plus 3 Service", StringComparison.OrdinalIgnoreCase)) != null && context.Shipment.ShipToAddress.CountryName.Equals("United States", StringComparison.OrdinalIgnoreCase))
                return true;
            foreach (SpecialService service in context.Package.SpecialServices)
            {
                // Insurance is matched here with invariant-culture ignore-case. Any amount above
                // 1000 rejects, so 1000 passes and 1200 fails.
                if (service.SpecialServiceName.Equals("Insurance", StringComparison.InvariantCultureIgnoreCase))
                {
                    SpecialServiceInfo srvs = new SpecialServiceInfo(service);
                    if (Conversions.ToDecimal(srvs.Amount) > 1000)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Rejects same-day carrier shipments that combine Saturday Delivery with a returns
        /// service.
        /// </summary>
        public static bool SameDayDALSALOR(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;

            SiteService site = context.Shipment.RequestedService.Item as SiteService;
            if (site == null)
                return true;

            // The lookup is built from both the shipment and the package, and the rule acts only
            // when Saturday Delivery is found in it.
            SpecialServiceCollection srv = new SpecialServiceCollection(context.Shipment, context.Package);
            if (!srv.ContainsName("Saturday Delivery"))
                return true;

            CarrierService carrier = new CarrierService(context.Shipment.ShipmentIdentifier.SiteName, site.SiteServiceCode);
            // For a same-day carrier, any service name starting with Returns or DALSALOR Returns
            // rejects; carriers that are not same-day pass.
            if (carrier.IsSameDay)
            {
                // The lookup is enumerated as SpecialServiceInfo items so that LINQ Any can test
                // each ServiceName.
                IEnumerable<SpecialServiceInfo> services = srv;
                if (services.Any(x => x.ServiceName.StartsWith("Returns", StringComparison.InvariantCultureIgnoreCase) || x.ServiceName.StartsWith("DALSALOR Returns", StringComparison.InvariantCultureIgnoreCase)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only shipments whose lookup holds Residential Delivery reach the carrier check below.
        /// </summary>
        public static bool NoAdditionalHandlingWithAddResidential(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;

            SiteService site = context.Shipment.RequestedService.Item as SiteService;
            if (site == null)
                return true;

            SpecialServiceCollection srv = new SpecialServiceCollection(context.Shipment, context.Package);
            if (!srv.ContainsName("Residential Delivery"))
                return true;

            CarrierService carrier = new CarrierService(context.Shipment.ShipmentIdentifier.SiteName, site.SiteServiceCode);
            // Residential Delivery is rejected on DALSALOR2A, DALSALOR2H and DALSALOR2L. Every other carrier code
            // passes.
            if (carrier.Abbreviation.Equals("DALSALOR2A", StringComparison.OrdinalIgnoreCase))
                return false;
            else if (carrier.Abbreviation.Equals("DALSALOR2H", StringComparison.OrdinalIgnoreCase))
                return false;
            else if (carrier.Abbreviation.Equals("DALSALOR2L", StringComparison.OrdinalIgnoreCase))
                return false;

            return true;
        }

        public static bool ResidentialDeliveryCheck(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;

            if (!(context.Shipment.RequestedService.Item is SiteService))
                return true;

            SpecialServiceCollection srv = new SpecialServiceCollection(context.Shipment, context.Package);
            srv.ContainsName("Residential Delivery");
            return true;
        }

        /// <summary>
        /// Requires Residential Delivery alongside DALSALOR Synchronized Delivery on one
        /// sub-service code.
        /// </summary>
        public static bool AddResidentialWithUPSGSP(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;

            SiteService site = context.Shipment.RequestedService.Item as SiteService;
            if (site == null)
                return true;

            // The rule acts only when DALSALOR Synchronized Delivery is in the lookup built from
            // the shipment and package.
            SpecialServiceCollection srv = new SpecialServiceCollection(context.Shipment, context.Package);
            if (!srv.ContainsName("DALSALOR Synchronized Delivery"))
                return true;

            CarrierService carrier = new CarrierService(context.Shipment.ShipmentIdentifier.SiteName, site.SiteServiceCode);
            // With DALSALOR Synchronized Delivery on sub-service code 13, Residential Delivery must
            // also be present.
            if (carrier.ServiceCode == "13" && !srv.ContainsName("Residential Delivery"))
            {
                return false;
            }
            return true;
        }

        public static bool APIsDALSALOR_SYNC(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;

            if (!(context.Shipment.RequestedService.Item is SiteService))
                return true;

            SpecialServiceCollection srv = new SpecialServiceCollection(context.Shipment, context.Package);
            // Only the first value of DALSALOR Synchronized Delivery is read, as a date, and an
            // empty or missing value passes.
            SpecialServiceInfo ss = srv.FindByName("DALSALOR Synchronized Delivery");
            if (ss != null)
            {
                if (!String.IsNullOrEmpty(ss.FirstValue))
                {
                    // Convert.ToDateTime parses with the current culture and throws on text it
                    // cannot parse. The date must be after today: today or any earlier date
                    // rejects, tomorrow passes.
                    if (Conversions.ToDateTime(ss.FirstValue).Date <= DateTime.Today.Date)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reads ApplyAccessPointDimsWhenHoldForPickup on every call. It returns false only when
        /// the setting exists and Boolean.TryParse reads it as true, in any letter case. A missing,
        /// false or unparseable value returns true, which lets Hold For Pickup exempt Access Point
        /// shipments from the size and weight limits.
        /// </summary>
        private static bool IsWhitelisted()
        {
            string accesspointAppliedOnWhitelistedSetting =
                System.Configuration.ConfigurationManager.AppSettings["ApplyAccessPointDimsWhenHoldForPickup"];
            bool flag;
            if (accesspointAppliedOnWhitelistedSetting != null
                && Boolean.TryParse(accesspointAppliedOnWhitelistedSetting, out flag)
                && flag)
            {
                return false;
            }
            return true;
        }

        public static bool regulatedGoods(RuleContext context)
        {
            if (context.Shipment == null || context.Package == null)
                return true;

            SiteService site = context.Shipment.RequestedService.Item as SiteService;
            if (site == null)
                return true;

            SpecialServiceCollection srv = new SpecialServiceCollection(context.Shipment, context.Package);
            // The rule acts only when Regulated Goods is present, and its OptionValue picks the
            // account property to check.
            var regulatedValue = srv.FindByName("Regulated Goods");
            if (regulatedValue == null)
                return true;

            // Missing account properties, or an empty property bag, pass the rule.
            DalsalorAccountProperties upsaccountProperties = context.GetRequestContext();
            if (upsaccountProperties == null)
                return true;

            if (upsaccountProperties.DalsalorPropertiesBag == null || upsaccountProperties.DalsalorPropertiesBag.Length == 0)
                return true;

            // Option values are matched case-sensitively. BEER, WINE and ARMS map to asrBeer,
            // asrWine and asrFirearms, whose names are compared ignoring case, and each fails when
            // its property is absent, blank or exactly 000. Example: asrWine = 001 passes, 000
            // rejects.
            switch (regulatedValue.OptionValue)
            {
                case "BEER":
                    var arrBeer = upsaccountProperties.DalsalorPropertiesBag.FirstOrDefault(x => string.Compare(x.DalsalorPropertyName, "asrBeer", true) == 0);
                    if (arrBeer == null || string.IsNullOrWhiteSpace(arrBeer.DalsalorPropertyValue))
                    {
                        return false;
                    }
                    return !(arrBeer.DalsalorPropertyValue == "000");

                case "WINE":
                    var arrWine = upsaccountProperties.DalsalorPropertiesBag.FirstOrDefault(x => string.Compare(x.DalsalorPropertyName, "asrWine", true) == 0);
                    if (arrWine == null || string.IsNullOrWhiteSpace(arrWine.DalsalorPropertyValue))
                    {
                        return false;
                    }
                    return !(arrWine.DalsalorPropertyValue == "000");

                case "ARMS":
                    var arrFirearms = upsaccountProperties.DalsalorPropertiesBag.FirstOrDefault(x => string.Compare(x.DalsalorPropertyName, "asrFirearms", true) == 0);
                    if (arrFirearms == null || string.IsNullOrWhiteSpace(arrFirearms.DalsalorPropertyValue))
                    {
                        return false;
                    }
                    return !(arrFirearms.DalsalorPropertyValue == "000");
                // Any other option, including lower-case forms of the three above, passes.
                default:
                    return true;
            }
        }
    }

    /// <summary>
    /// Holds static rules for the UPSGFP carrier abbreviation. All four resolve the carrier the
    /// same way as the rules above and pass for any other abbreviation.
    /// </summary>
    internal sealed class FreightPricingRules
    {
        private FreightPricingRules()
        {
        }

        public static bool freight_pricing_UPSGFP(RuleContext context)
        {
            if (context == null || context.Shipment == null)
                return true;
            SiteService site = context.Shipment.RequestedService.Item as SiteService;
            if (site == null)
                return true;
            CarrierService carrier = new CarrierService(context.Shipment.ShipmentIdentifier.SiteName, site.SiteServiceCode);
            if (!carrier.Abbreviation.Equals("UPSGFP", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            DalsalorAccountProperties acctProps = context.GetRequestContext();
            if (acctProps == null)
                return true;
            if (acctProps.DalsalorPropertiesBag == null || acctProps.DalsalorPropertiesBag.Length == 0)
                return true;
            // A missing freightRate property passes, and only a value of exactly 000 rejects.
            DalsalorBagProperty prop = acctProps.DalsalorPropertiesBag.FirstOrDefault(x => string.Compare(x.DalsalorPropertyName, "freightRate", true) == 0);
            if (prop == null)
            {
                return true;
            }
            return prop.DalsalorPropertyValue != "000";
        }

        public static bool freight_pricing_UPSGFP_Billing_Option_C(RuleContext context)
        {
            if (context == null || context.Shipment == null)
                return true;
            SiteService site = context.Shipment.RequestedService.Item as SiteService;
            if (site == null)
                return true;
            CarrierService carrier = new CarrierService(context.Shipment.ShipmentIdentifier.SiteName, site.SiteServiceCode);
            if (!carrier.Abbreviation.Equals("UPSGFP", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            if (context.Shipment.SpecialServices == null || context.Shipment.SpecialServices.Length == 0)
            {
                return true;
            }
            // Only the first Billing Options entry and its first option value are read. A value of
            // C, in either case, rejects; anything else passes.
            SpecialService serv = context.Shipment.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals("Billing Options", StringComparison.OrdinalIgnoreCase));
            if (serv == null || serv.SpecialServiceOptions == null || serv.SpecialServiceOptions.Length == 0)
                return true;
            if (serv.SpecialServiceOptions[0].Value.Equals("C", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }
            return true;
        }

        public static bool freight_pricing_UPSGFP_Required(RuleContext context)
        {
            if (context == null || context.Shipment == null || context.Package == null)
                return true;

            SiteService site = context.Shipment.RequestedService.Item as SiteService;
            if (site == null)
                return true;
            CarrierService carrier = new CarrierService(context.Shipment.ShipmentIdentifier.SiteName, site.SiteServiceCode);
            if (!carrier.Abbreviation.Equals("UPSGFP", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            // Reject if there aren't any special services.
            if (context.Package.SpecialServices == null || context.Package.SpecialServices.Length == 0)
            {
                return false;
            }
            // Any package service named freight pricing, ignoring case, satisfies the rule, and
            // without one a UPSGFP package is rejected.
            List<SpecialService> requestAccessorials = new List<SpecialService>(context.Package.SpecialServices);
            return requestAccessorials.Exists(accessorial => string.Compare(accessorial.SpecialServiceName, "freight pricing", true) == 0);
        }

        public static bool freight_pricing_UPSGFP_Pricing_Code(RuleContext context)
        {
            if (context == null || context.Shipment == null || context.Package == null)
                return true;
            SiteService site = context.Shipment.RequestedService.Item as SiteService;
            if (site == null)
                return true;
            CarrierService carrier = new CarrierService(context.Shipment.ShipmentIdentifier.SiteName, site.SiteServiceCode);
            if (!carrier.Abbreviation.Equals("UPSGFP", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            // Here a null package service list rejects, rather than passing as it does in most
            // other rules.
            if (context.Package.SpecialServices == null)
            {
                return false;
            }

            // The lookup is built from the package alone, so a shipment-level Freight Pricing
            // entry does not count.
            SpecialServiceCollection srv = new SpecialServiceCollection(context.Package);
            SpecialServiceInfo freightPricing = srv.FindByName("Freight Pricing");
            if (freightPricing == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(freightPricing.FirstValue))
            {
                return false;
            }
            // The first value must be three to six ASCII digits: 123 and 123456 pass, while 12,
            // 1234567 and 12a4 reject.
            return System.Text.RegularExpressions.Regex.IsMatch(freightPricing.FirstValue, "^[0-9]{3,6}$");
        }
    }

    /// <summary>
    /// Rules that apply when DALSALOR Returns Flexible Access is among the shipment's services.
    /// </summary>
    internal sealed class ReturnsFlexAccessRules
    {
        private ReturnsFlexAccessRules()
        {
        }

        /// <summary>
        /// Rejects a DALSALOR Returns Flexible Access shipment unless it has exactly one package label.
        /// </summary>
        public static bool ReturnsFlexAccess(RuleContext context)
        {
            if (context == null || context.Shipment == null)
                return true;
            // Requested services other than SiteService pass without the label-count check.
            if (!(context.Shipment.RequestedService.Item is SiteService))
                return true;
            SpecialServiceCollection srv = new SpecialServiceCollection(context.Shipment);
            // Passes when DALSALOR Returns Flexible Access is absent. When it is present,
            // PackageCountForLabels must be exactly 1.
            return (srv.FindByName("DALSALOR Returns Flexible Access") == null || context.Shipment.PackageCountForLabels == 1);
        }

        /// <summary>
        /// Rejects a shipment if there isn't a Mailer ID configured for DALSALOR Returns Flex Access on the account
        /// But only if DALSALOR Returns Flex Access is requested.
        /// </summary>
        public static bool MailerIDSetup(RuleContext context)
        {
            if (context == null || context.Shipment == null)
                return true;
            if (!(context.Shipment.RequestedService.Item is SiteService))
                return true;
            SpecialServiceCollection srv = new SpecialServiceCollection(context.Shipment);
            if (srv.FindByName("DALSALOR Returns Flexible Access") != null)
            {
                // Once Returns Flexible Access is requested, missing account properties reject,
                // unlike the rules above that pass when account data is missing.
                DalsalorAccountProperties dalsalorAccountProperties = context.GetRequestContext();
                if (dalsalorAccountProperties == null)
                    return false;
                // A mailer ID of disabled, in any letter case, rejects.
                if (dalsalorAccountProperties.RFAMailerID.ToLower() == "disabled")
                {
                    return false;
                }
                // Beyond the mailer ID check, the account must also report DalsalorReturnsFlexCode as
                // active through PropertyBagHelper.
                return AseIntegrationUtilities.ValidateYesNoProperty(dalsalorAccountProperties, "DalsalorReturnsFlexCode");
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Rejects a Returns Flexible Access shipment once the account's mailer sequence has
        /// reached its end number.
        /// </summary>
        public static bool MailerID_SequenceNumWL(RuleContext context)
        {
            if (context == null || context.Shipment == null)
                return true;
            if (!(context.Shipment.RequestedService.Item is SiteService))
                return true;
            SpecialServiceCollection srv = new SpecialServiceCollection(context.Shipment);
            if (srv.FindByName("DALSALOR Returns Flexible Access") != null)
            {
                DalsalorAccountProperties dalsalorAccountProperties = context.GetRequestContext();
                // Null account properties reject here as well.
                if (dalsalorAccountProperties == null)
                    return false;
                // A mailer ID that is not disabled rejects when the current sequence number equals
                // the end number, for example current 500 and end 500. A disabled ID passes this
                // rule.
                if (dalsalorAccountProperties.RFAMailerID.ToLower() != "disabled" &&
                    dalsalorAccountProperties.RFACurrentSeqNum == dalsalorAccountProperties.RFAEndSeqNum)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
