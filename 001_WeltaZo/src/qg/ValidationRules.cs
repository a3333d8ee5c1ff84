using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;

namespace qg
{
    /// <summary>
    /// What a validation runs for: the shipment as a whole or one of its packages.
    /// </summary>
    internal enum qX
    {
        qD = 0,
        qF = 1,
        qG = 2,
    }

    /// <summary>
    /// Rule categories. The validator reports at most one failure a category.
    /// </summary>
    internal static class qE
    {
        public const string qF = "Shipment";
        public const string qG = "Package";
        public const string qH = "SpecialService";
        public const string qI = "PackageCommodity";
        public const string qJ = "Hazmat";
        public const string qK = "Export";
        public const string qL = "Dimension";
    }

    /// <summary>
    /// One rule: a check (qN) that passes with true, the category it counts in (qT) and the message
    /// key reported when it fails (qW).
    /// </summary>
    internal class qM
    {
        public string qT { get; set; }
        public Func<qZ, bool> qN { get; set; }
        public MessageKey qW { get; set; }
    }

    /// <summary>
    /// What a rule looks at: the trigger, the shipment, the package and the shipment's site.
    /// </summary>
    internal class qZ
    {
        public qZ(qX trigger, Shipment shipment, Package package)
        {
            this.rc = trigger;
            this.gC = shipment;
            this.gE = package;
        }

        public qX rc { get; private set; }
        public Shipment gC { get; private set; }
        public Package gE { get; private set; }

        public string bX
        {
            get { return (gC == null || gC.ShipmentIdentifier == null) ? null : gC.ShipmentIdentifier.SiteName; }
        }

        // The readable names the rule classes use for the same shipment, package and site.
        public Shipment Shipment { get { return gC; } }
        public Package Package { get { return gE; } }
        public string SiteName { get { return bX; } }
        public Shipment Request { get { return gC; } }
        public Package Response { get { return gE; } }

        /// <summary>
        /// The DALSALOR properties of the shipment's account, or null when the shipment names no
        /// account or the account holds other properties.
        /// </summary>
        public WeltaZo.Integration.DataObjects.Management.DalsalorAccountProperties GetRequestContext()
        {
            if (gC == null || gC.SiteAccount == null)
            {
                return null;
            }
            var account = at.dD.dK.eA(bX).GetAccount(gC.SiteAccount);
            return account == null || account.AccountProperties == null ? null : account.AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.DalsalorAccountProperties;
        }
    }

    /// <summary>
    /// An ordered set of rules; subclasses add theirs in their constructors.
    /// </summary>
    internal class rh : IEnumerable<qM>
    {
        private readonly List<qM> rules = new List<qM>();

        protected void Add(qM rule)
        {
            rules.Add(rule);
        }

        public IEnumerator<qM> GetEnumerator()
        {
            return rules.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal interface rk
    {
        void W();
    }

    /// <summary>
    /// Gathers the rules for a context: the common shipment or package rules, then the rules of the
    /// carrier of the requested service.
    /// </summary>
    internal static class rd
    {
        public static IEnumerable<qM> re(qZ context)
        {
            var rules = new List<qM>();
            if (context.rc == qX.qG)
            {
                rules.AddRange(new WeltaZo.QualityGateway.PackageValidationRules(context));
            }
            else
            {
                rules.AddRange(new WeltaZo.QualityGateway.ShipmentValidationRules(context));
            }
            var siteService = context.gC == null || context.gC.RequestedService == null ? null : context.gC.RequestedService.Item as SiteService;
            if (siteService != null)
            {
                var carrierRules = App.Shipping.Support.CarrierServiceFactory.CreateCarrier(context.bX, siteService.CarrierAbbreviation).cT(context);
                if (carrierRules != null)
                {
                    rules.AddRange(carrierRules);
                }
            }
            return rules;
        }
    }

    /// <summary>
    /// Package rules shared by every carrier.
    /// </summary>
    internal static class qy
    {
        /// <summary>The most packages a shipment may hold.</summary>
        private const int MaximumPackageCount = 999;

        /// <summary>Length must be the largest dimension.</summary>
        public static bool qA(qZ context)
        {
            if (context == null || context.gE == null)
            {
                return true;
            }
            return context.gE.Length >= context.gE.Width && context.gE.Length >= context.gE.Height;
        }

        public static bool qz(qZ context)
        {
            if (context == null || context.gC == null || context.gC.Packages == null)
            {
                return true;
            }
            return context.gC.Packages.Count(x => x.Status != PackageStatus.Deleted) <= MaximumPackageCount;
        }

        /// <summary>A special service may not stand on both the shipment and the package.</summary>
        public static bool qB(qZ context)
        {
            if (context == null || context.gC == null || context.gE == null || context.gE.SpecialServices == null || context.gC.SpecialServices == null)
            {
                return true;
            }
            var shipmentServices = context.gC.SpecialServices.Select(x => x.SpecialServiceName);
            return !context.gE.SpecialServices.Any(x => shipmentServices.Contains(x.SpecialServiceName));
        }

        /// <summary>Each package special service has its required parameters.</summary>
        public static bool qC(qZ context)
        {
            if (context == null || context.gC == null || context.gE == null || context.gE.SpecialServices == null)
            {
                return true;
            }
            var requestedService = context.gC.RequestedService == null ? null : context.gC.RequestedService.Item as SiteService;
            if (requestedService == null)
            {
                return true;
            }
            foreach (var specialService in context.gE.SpecialServices)
            {
                if (!new at.ValidatingSpecialService(context.bX, requestedService.CarrierAbbreviation, requestedService.SiteServiceCode, specialService.SpecialServiceName).ValidatePackageLevel(specialService))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Each commodity of the package has a quantity above zero.</summary>
        public static bool qD(qZ context)
        {
            if (context == null || context.gE == null || context.gE.PackageCommodityList == null)
            {
                return true;
            }
            return context.gE.PackageCommodityList.All(x => x.CommodityQuantity > 0);
        }
    }

    /// <summary>
    /// Shipment rules shared by every carrier.
    /// </summary>
    internal static class ru
    {
        /// <summary>The requested service serves the destination country.</summary>
        public static bool rA(qZ context)
        {
            return WeltaZo.QualityGateway.ShipmentRules.IsServiceAvailableForDestinationCountry(context);
        }
    }
}
