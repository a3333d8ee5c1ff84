/*
 * Provides the base for ship-request customizers. It holds the site, credentials, account
 * settings, service, shipment, package and accessorial lookup handed in by the request builder.
 * Its hp does nothing, so derived classes override only what they need. Its helpers derive common
 * request values: trimmed address lines, the first non-empty string, lenient decimal parsing,
 * currency codes, and weight and dimension units. Currency and units fall back to the site's
 * country when the shipment gives no explicit choice: CA maps to CAD, KG and CM, and every other
 * country to USD, LB and IN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using cwp;
using crw;
using WeltaZo.Core;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using Pelreto.DalsalorLinkH;
using at;
using aR = App.Shipping.Support.ShipmentReferenceLookup;
using lu = WeltaZo.Integration.Managers.Site;
using eW = App.Shipping.Support.ShipmentHelpers;
using cmx = cwp.FdxCredential;
using Shipment = WeltaZo.Core.Shipment;

namespace cxP
{
    internal abstract class cqF : WeltaZo.Carriers.Fdx.Fws.V21.Customization.IShipmentRequestCustomizer
    {
        /// <summary>
        /// The site whose address country drives the currency and unit defaults below.
        /// </summary>
        protected readonly lu WO;
        // Holds the fedex web credentials
        protected readonly cmx cpe;
        // Holds the fedex account properties
        protected readonly FdxAccountProperties WP;
        /// <summary>
        /// Not readonly, like WN. cqI reads its bTA flag to decide whether the ship-to country
        /// chooses the currency.
        /// </summary>
        protected cto aa;
        // Holds the shipment
        protected readonly Shipment rq;
        // Holds the current package
        protected readonly Package rs;
        // Holds the access to accessorial information
        protected aR WN;

        public cqF(lu site, cmx fwsCredentials, FdxAccountProperties accountProperties, cto service, Shipment shipment, Package package, aR accessorials)
        {
            WO = site;
            cpe = fwsCredentials;
            aa = service;
            WP = accountProperties;
            rq = shipment;
            rs = package;
            WN = accessorials;
        }

        /// <summary>
        /// Does nothing here. The builder calls it once per customizer, passing the shared request.
        /// </summary>
        public virtual void hp(ProcessShipmentRequest request)
        {
        }

        /// <summary>
        /// Drops null and empty entries and keeps at most the first three, so (A, empty, null, B,
        /// C, D) gives [A, B, C]. A null array gives an empty one.
        /// </summary>
        protected virtual string[] ciL(params string[] addressLines)
        {
            var lines = new List<string>();

            if (addressLines != null)
            {
                foreach (var addressLine in addressLines)
                {
                    if (!string.IsNullOrEmpty(addressLine))
                    {
                        lines.Add(addressLine);
                    }
                }
            }

            return lines.ToArray().Take(3).ToArray();
        }

        /// <summary>
        /// Same check as the builder's aLi: true only when the first FDX certification entry,
        /// matched ignoring case, is enabled.
        /// </summary>
        public static bool aLi()
        {
            var carrierInfo = WeltaZo.Integration.Resources.WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));

            if (carrierInfo != null && carrierInfo.Enabled)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first non-empty value, or an empty string but never null; fk(null, "", "x")
        /// gives x.
        /// </summary>
        protected virtual string fk(params string[] values)
        {
            if (values == null)
            {
                return string.Empty;
            }

            return values.FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? string.Empty;
        }

        /// <summary>
        /// A value that does not parse gives zero rather than an error, so "solmeren" and an empty
        /// string both give 0.
        /// </summary>
        protected virtual decimal cqG(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return decimal.Zero;
            }

            decimal parsedValue;
            // On failure TryParse leaves parsedValue at zero, so its result flag can be ignored.
            // Parsing follows the current culture's separators.
            decimal.TryParse(value, out parsedValue);
            return parsedValue;
        }

        /// <summary>
        /// The export's currency type wins when set. Otherwise a site whose country resolves to CA
        /// gives CAD, and any other site gives USD.
        /// </summary>
        protected virtual string cpm()
        {
            if (rq.ShipmentInfo.ShipmentExport != null && !string.IsNullOrEmpty(rq.ShipmentInfo.ShipmentExport.CurrencyType))
            {
                return rq.ShipmentInfo.ShipmentExport.CurrencyType;
            }

            if (RatingLookups.CountryLookup.ResolveCountry(WO.SiteAddress.CountryName).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return "CAD";
            }

            return "USD";
        }

        /// <summary>
        /// The ship-to country decides only when it is given and the service's bTA is true: US
        /// gives USD and CA gives CAD, ignoring case. Any other country, or bTA false, falls back
        /// to cpm, so a shipment to MX gets the export currency or the site default.
        /// </summary>
        protected virtual string cqI(string shipToCountry)
        {
            if (!string.IsNullOrEmpty(shipToCountry) && aa.bTA)
            {
                if (string.Compare(shipToCountry, "US", true) == 0)
                {
                    return "USD";
                }

                if (string.Compare(shipToCountry, "CA", true) == 0)
                {
                    return "CAD";
                }
            }

            return this.cpm();
        }

        /// <summary>
        /// Matches the builder's GetWeightUnits but uses this site's country. With aLi true, a
        /// ReferenceS4 of KG/CM gives KG; with no reference, a site in CA gives KG.
        /// </summary>
        protected virtual WeightUnits cpn()
        {
            if (aLi())
            {
                var weightUnit = eW.GetFieldValue(rq.ShipmentInfo, rs, "ReferenceS4");
                if (!string.IsNullOrEmpty(weightUnit))
                {
                    if (weightUnit.Contains("LB"))
                    {
                        return WeightUnits.LB;
                    }
                    if (weightUnit.Contains("KG"))
                    {
                        return WeightUnits.KG;
                    }
                }
            }

            if (RatingLookups.CountryLookup.ResolveCountry(WO.SiteAddress.CountryName).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return WeightUnits.KG;
            }

            return WeightUnits.LB;
        }

        /// <summary>
        /// Anything that cpn does not report as KG becomes LB.
        /// </summary>
        protected virtual string cqJ()
        {
            if (this.cpn() == WeightUnits.KG)
            {
                return "KG";
            }

            return "LB";
        }

        /// <summary>
        /// Passes no explicit unit, so only the reference field and the site country decide.
        /// </summary>
        protected virtual LinearUnits cpo()
        {
            return this.cpo(null);
        }

        /// <summary>
        /// Precedence: the ReferenceS4 field when aLi is true (CM is checked before IN), then the
        /// unit argument matched exactly, ignoring case, then CM for a CA site, otherwise IN. The
        /// same reference feeds the weight unit, so KG/CM yields KG and CM. A reference of LB alone
        /// falls through to the argument, where in still yields IN because only the reference check
        /// is case-sensitive.
        /// </summary>
        protected virtual LinearUnits cpo(string unit)
        {
            if (aLi())
            {
                var dimUnit = eW.GetFieldValue(rq.ShipmentInfo, rs, "ReferenceS4");
                if (!string.IsNullOrEmpty(dimUnit))
                {
                    if (dimUnit.Contains("CM"))
                    {
                        return LinearUnits.CM;
                    }
                    if (dimUnit.Contains("IN"))
                    {
                        return LinearUnits.IN;
                    }
                }
            }

            if (!string.IsNullOrEmpty(unit))
            {
                if (unit.Equals("CM", StringComparison.InvariantCultureIgnoreCase))
                {
                    return LinearUnits.CM;
                }

                if (unit.Equals("IN", StringComparison.InvariantCultureIgnoreCase))
                {
                    return LinearUnits.IN;
                }
            }

            if (RatingLookups.CountryLookup.ResolveCountry(WO.SiteAddress.CountryName).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return LinearUnits.CM;
            }

            return LinearUnits.IN;
        }
    }
}
