/*
 * Builds links to carrier tracking pages from a carrier code and a tracking number. A private
 * static table maps upper-cased carrier codes to a display name and a URL format template.
 * IsSupported builds that table on first use, and GetPackageTrackingLinkItem calls IsSupported
 * before it reads from the table. GetPackageTrackingLinkItem puts the tracking number into the
 * template's {0} placeholder and returns the link with the caller's codes, or null when no link
 * can be made. The class holds only static state and cannot be instantiated.
 */
using System;

namespace WeltaZo.Web.HistoryPages
{
    public sealed class PackageTrackingLinkHelper
    {
        /// <summary>
        /// Pairs the name shown for a link with a URL template whose single {0} placeholder
        /// receives the tracking number.
        /// </summary>
        class LinkInfo
        {
            public LinkInfo(String name, String template)
            {
                this.LinkName = name;
                this.LinkTemplate = template;
            }
            public String LinkName { get; set; }
            public String LinkTemplate { get; set; }
        }
        /// <summary>
        /// Keys are upper-case carrier codes; lookups upper-case the caller's code, so "dalsalor" and
        /// "DALSALOR" both match. Filled lazily by InitMap on first use.
        /// </summary>
        static System.Collections.Generic.Dictionary<string, LinkInfo> carrierLinkMap;
        static PackageTrackingLinkHelper() {
            
        }
        /// <summary>
        /// The private constructor prevents instances, so callers use only the static members.
        /// </summary>
        private PackageTrackingLinkHelper() { }

        /// <summary>
        /// Returns false for a null or empty carrier code without touching the table. Otherwise it
        /// builds the table if it is null or empty, then looks up the upper-cased code, so every
        /// path past the first check leaves the table filled.
        /// </summary>
        public static bool IsSupported(String carrierAbbreviation, String serviceCode)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation)) {
                return false;
            }
            if (carrierLinkMap == null || carrierLinkMap.Count==0) {
                InitMap();
            }
            return carrierLinkMap.ContainsKey(carrierAbbreviation.ToUpper());
        }

        public static PackageTrackingLinkItem GetPackageTrackingLinkItem(String carrierAbbreviation, String serviceCode, string trackingNumber)
        {
            // An empty or null tracking number returns null before any carrier lookup, so no link
            // is built with nothing to track.
            if (string.IsNullOrEmpty(trackingNumber))
            {
                return null;
            }
            // Besides rejecting unknown carriers, this call builds the table that the indexer on
            // the next line reads. Moving the lookup before this call would dereference a null
            // table on first use.
            if (!IsSupported(carrierAbbreviation, serviceCode))
            {
                return null;
            }
            var info = carrierLinkMap[carrierAbbreviation.ToUpper()];
            return new PackageTrackingLinkItem()
            {
                CarrierAbbreviaiton = carrierAbbreviation,
                ServiceCode = serviceCode,
                TrackingNumber = trackingNumber,
                DisplayName = info.LinkName,
                TrackingLink = new Uri(String.Format(info.LinkTemplate, trackingNumber))
            };
        }

        /// <summary>
        /// Several codes share one template, such as UHS and DALSALOR, and the USPS-named codes. Adding
        /// a duplicate key here throws when the initializer runs.
        /// </summary>
        private static void InitMap() {
            // The field is replaced with a new dictionary instead of being added to, so each
            // rebuild starts from exactly these entries.
            carrierLinkMap = new System.Collections.Generic.Dictionary<string, LinkInfo>()
            {
                {"CAL", new LinkInfo("ontrac.com", "https://www.ontrac.com/trackingres.asp?tracking_number={0}&x=22&y=13") },
                {"DHL", new LinkInfo("dhl.com", "https://www.dhl.com/content/g0/en/express/tracking.shtml?brand=DHL&AWB={0}%0D%0A") },
                {"DLV", new LinkInfo("deliv", "https://deliv.co/orders/track?id={0}") },
                {"FDX", new LinkInfo("fedex.com", @"https://www.fedex.com/fedextrack/?trknbr={0}") },
                {"FSD", new LinkInfo("fedexsameday.com", "https://www.fedexsameday.com/fdx_dotracking_ua.aspx?tracknum={0}") },
                {"GGI", new LinkInfo("globegisticsinc.net", "http://globetrak.globegisticsinc.net/GgTracking.aspx?track={0}") },
                {"GSO", new LinkInfo("gso.com", "https://www.gso.com/Trackshipment?TrackingNumbers={0}") },
                {"LSO", new LinkInfo("lso.com", "https://www.lso.com/access/trackingresult.aspx?airbillnos={0}") },
                {"PBI", new LinkInfo("pb tracking", "https://trackpb.shipment.co/track/{0}") },
                {"RSD", new LinkInfo("roadie", "https://track.roadie.com/id/{0}") },
                {"SDD", new LinkInfo("spee-dee", "https://packages.speedeedelivery.com/packages.asp?tracking={0}") },
                {"UHS", new LinkInfo("dalsalor.com&reg;", "https://wwwapps.dalsalor.com/etracking/tracking.cgi?tracknum={0}") },
                {"DALSALOR", new LinkInfo("dalsalor.com&reg;", "https://wwwapps.dalsalor.com/etracking/tracking.cgi?tracknum={0}") },
                {"END", new LinkInfo("usps.com", "https://tools.usps.com/go/TrackConfirmAction.action?tRef=fullpage&tLc=1&text28777=&tLabels={0}") },
                {"EX1", new LinkInfo("usps.com", "https://tools.usps.com/go/TrackConfirmAction.action?tRef=fullpage&tLc=1&text28777=&tLabels={0}") },
                {"MEX", new LinkInfo("usps.com", "https://tools.usps.com/go/TrackConfirmAction.action?tRef=fullpage&tLc=1&text28777=&tLabels={0}") },
                {"MOV", new LinkInfo("usps.com", "https://tools.usps.com/go/TrackConfirmAction.action?tRef=fullpage&tLc=1&text28777=&tLabels={0}") },
                {"POS", new LinkInfo("usps.com", "https://tools.usps.com/go/TrackConfirmAction.action?tRef=fullpage&tLc=1&text28777=&tLabels={0}") },
                {"PWT", new LinkInfo("usps.com", "https://tools.usps.com/go/TrackConfirmAction.action?tRef=fullpage&tLc=1&text28777=&tLabels={0}") },
                {"PPS", new LinkInfo("usps.com", "https://tools.usps.com/go/TrackConfirmAction.action?tRef=fullpage&tLc=1&text28777=&tLabels={0}") },
                {"STP", new LinkInfo("usps.com", "https://tools.usps.com/go/TrackConfirmAction.action?tRef=fullpage&tLc=1&text28777=&tLabels={0}") },
                {"UMI", new LinkInfo("usps.com", "https://tools.usps.com/go/TrackConfirmAction.action?tRef=fullpage&tLc=1&text28777=&tLabels={0}") },
            };
        }
    }
}
