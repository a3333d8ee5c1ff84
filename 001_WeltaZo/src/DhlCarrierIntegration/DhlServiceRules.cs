/*
 * Classifies a DHL site service using the base class's Abbreviation and ServiceCode. It tells
 * waybill services from package services and marks return and BEX/BGN package services. It also
 * checks whether a package asked for any redirect-type special service, and looks up a surcharge
 * rate per category for expedited and ground services. Waybill detection ignores case, while the
 * surcharge lists and the ServiceCode switches match exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DhlCarrierIntegration
{
    using dm = WeltaZo.Integration.DataObjects.Management;

    /// <summary>
    /// Rules are keyed by site service code under carrier "DHL". Abbreviation is matched against the code
    /// lists below, and ServiceCode against product codes.
    /// </summary>
    internal class DhlServiceRules : at.ShippingService
    {
        /// <summary>
        /// Only these two abbreviations count as waybill services. Every other abbreviation is
        /// treated as a package service.
        /// </summary>
        private readonly System.Collections.Generic.IEnumerable<string> waybillServiceCodes = new[] { "DHLIW", "DHLIWDOC" };

        private readonly System.Collections.Generic.IEnumerable<string> expeditedServiceCodes = new[] { "DHLSMPPE", "DHLSMPEI", "DHLSMPEM" };

        private readonly System.Collections.Generic.IEnumerable<string> groundServiceCodes = new[] { "DHLSMPPG", "DHLSMPGM", "DHLSMPGI" };

        /// <summary>
        /// The keys are two-character category strings, matched exactly, so "1" does not find "01".
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, decimal> groundSurchargeRates = new System.Collections.Generic.Dictionary<string, decimal> { { "01", 11M }, { "02", 11M }, { "03", 5M }, { "04", 15M }, { "05", 15M }, { "06", 15M }, { "07", 5M }, { "08", 15M }, { "09", 15M } };
        /// <summary>
        /// Expedited services have rates only for categories 01 and 04. Any other category gives
        /// null, even where the ground table has a rate.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, decimal> expeditedSurchargeRates = new System.Collections.Generic.Dictionary<string, decimal> { { "01", 11M }, { "04", 11M } };

        public DhlServiceRules(string siteName, string siteServiceCode) : base(siteName, "DHL", siteServiceCode)
        {
        }

        /// <summary>
        /// String.Compare with ignoreCase true, so "dhliw" also counts as a waybill service.
        /// </summary>
        public bool IsWaybillService => waybillServiceCodes.Any(x => System.String.Compare(x, Abbreviation, true) == 0);

        /// <summary>
        /// Find if the service is eCommerce Shipment Processing
        /// </summary>
        public bool IsPackageService => !IsWaybillService;

        /// <summary>
        /// The recipient name of a rate quote, which has no shipment: empty, as a label request
        /// without a contact or customer name sends it.
        /// </summary>
        public string RecipientName => string.Empty;

        /// <summary>
        /// This returns false for waybill services or a null shipment. It also returns false as
        /// soon as the package has any one of the four listed services, and true only when it has
        /// none of them.
        /// </summary>
        public bool HasNoRedirectRequests(WeltaZo.Core.Shipment shipment, int packageNumber)
        {
            if (IsPackageService != true || shipment == null) return false;
            string[] checkServices = {"Address Service Requested","Change Service Requested",
                                      "Forwarding Service Requested", "Return Service Requested"};
            foreach (var checkService in checkServices)
            {
                if (shipment.HasPackageSpecialService(packageNumber, checkService))
                    return false;
            }
            return true;
        }
        public bool IsReturnService
        {
            get
            {
                if (IsPackageService)
                {
                    // The switch is case-sensitive, so "rgn" is not a return service.
                    switch (ServiceCode)
                    {
                        case "RGN":
                        case "RPL":
                        case "RLT":
                            return true;
                        default:
                            return false;
                    }
                }
                return false;
            }
        }
        public bool IsBexOrBgnService
        {
            get
            {
                if (IsPackageService)
                {
                    switch (ServiceCode)
                    {
                        case "BEX":
                        case "BGN":
                            return true;
                        default:
                            return false;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The expedited list is checked before the ground list. For example, DHLSMPPG with "03"
        /// gives 5, while DHLSMPPE with "03" gives null because "03" is not in the expedited table
        /// and DHLSMPPE is not a ground code. A null category throws ArgumentNullException from
        /// ContainsKey whenever the abbreviation is in either list.
        /// </summary>
        public decimal? GetSurchargeRate(string dgCategory)
        {
            if (expeditedServiceCodes.Contains(Abbreviation) && expeditedSurchargeRates.ContainsKey(dgCategory))
            {
                return expeditedSurchargeRates[dgCategory];
            }
            else if (groundServiceCodes.Contains(Abbreviation) && groundSurchargeRates.ContainsKey(dgCategory))
            {
                return groundSurchargeRates[dgCategory];
            }
            return null;
        }
    }
}
