/*
 * Holds the shipment context that ship-request builders share, and gives them helpers for filling
 * in a ProcessShipmentRequest. The constructor stores every reference as given. Derived builders
 * override hp to write their own part of the request; the version here does nothing. The helpers
 * tidy address lines, strings and decimals, and choose currency, weight units and linear units.
 * Units are chosen in a fixed order: first the "ReferenceS4" field when FDX certification is
 * enabled, then an explicit unit string where one is taken, then the site country, where Canada
 * gives metric and any other country gives imperial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;

namespace crp
{
    internal abstract class FxfShipRequestBuilderBase
    {
        protected readonly WeltaZo.Integration.Managers.Site site;
        protected readonly cwp.FdxCredential fwsCredentials;
        protected readonly FxfAccountProperties accountProperties;
        protected clh.clw service;
        protected readonly WeltaZo.Core.Shipment shipment;
        protected readonly Package package;
        protected App.Shipping.Support.ShipmentReferenceLookup accessorials;
        protected readonly FreightUnit freightUnit;
        /// <summary>
        /// None of the helpers in this class reads this value, the accessorials or the freight
        /// unit; they are kept for derived builders.
        /// </summary>
        protected readonly int currentHandlingUnit;

        /// <summary>
        /// No argument is checked. A null shipment or site fails later, in the first helper that
        /// reads it.
        /// </summary>
        public FxfShipRequestBuilderBase(WeltaZo.Integration.Managers.Site site, cwp.FdxCredential fwsCredentials, FxfAccountProperties accountProperties,
            clh.clw service, WeltaZo.Core.Shipment shipment,
            Package package, App.Shipping.Support.ShipmentReferenceLookup accessorials,
            FreightUnit freightUnit, int currentHandlingUnit)
        {
            this.site = site;
            this.fwsCredentials = fwsCredentials;
            this.service = service;
            this.accountProperties = accountProperties;
            this.shipment = shipment;
            this.package = package;
            this.accessorials = accessorials;
            this.freightUnit = freightUnit;
            this.currentHandlingUnit = currentHandlingUnit;
        }

        /// <summary>
        /// Overrides change the passed request in place. The caller decides the order of builders,
        /// so a later builder can overwrite fields set by an earlier one.
        /// </summary>
        public virtual void hp(ProcessShipmentRequest request)
        {
        }

        /// <summary>
        /// Returns at most the first two non-empty address lines.
        /// </summary>
        protected virtual string[] GetAddressLines(params string[] addressLines)
        {
            var lines = new List<string>();

            if (addressLines != null)
            {
                foreach (string line in addressLines)
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        lines.Add(line);
                    }
                }
            }

            // Empty and null entries are dropped before the first two are taken. For example, ("",
            // "Suite 4", null, "12 Main", "Dock B") gives ["Suite 4", "12 Main"]. A null array
            // gives an empty array.
            return lines.Take(2).ToArray();
        }

        /// <summary>
        /// Determines whether the FDX certification mode is enabled.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the FDX certification is enabled; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsCertificationEnabled()
        {
            // Configuration is read on every call, and each unit helper calls this again each time
            // it runs.
            var certifications = WeltaZoConfig.GetCertificationInfo();
            // The abbreviation is matched without regard to case under the current culture. A
            // missing FDX entry or a disabled one gives false.
            CertificationInfo certificationInfo = certifications.FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));

            if (certificationInfo != null && certificationInfo.Enabled)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first non-empty value, or an empty string.
        /// </summary>
        protected virtual string FirstNonEmpty(params string[] values)
        {
            if (values == null)
            {
                return string.Empty;
            }

            // Only null and "" are skipped, so a whitespace value such as "  " is returned as the
            // first non-empty value.
            return values.FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? string.Empty;
        }

        /// <summary>
        /// Parses a decimal value, returning zero when it cannot be parsed.
        /// </summary>
        protected virtual decimal ParseDecimal(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0m;
            }

            decimal result;
            // The TryParse result is ignored. On failure the out value is zero, so "abc" gives 0
            // and "12.5" gives 12.5 under the current culture's number format.
            decimal.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// Gets the currency from the shipment export or the site country.
        /// </summary>
        protected virtual string GetCurrencyCode()
        {
            var export = shipment.ShipmentInfo.ShipmentExport;
            // A currency set on the shipment export wins over anything derived from the site.
            if (export != null && !string.IsNullOrEmpty(export.CurrencyType))
            {
                return export.CurrencyType;
            }

            // Only a Canadian site gives CAD; a site in any other country falls through to USD.
            if (RatingLookups.CountryLookup.ResolveCountry(site.SiteAddress.CountryName, CountryIsoType.Name).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return "CAD";
            }

            return "USD";
        }

        protected List<T> ToSafeList<T>(T[] items)
        {
            if (items == null)
            {
                return new List<T>();
            }

            // The list is a new copy, so changes to it leave the array untouched. A null array
            // gives an empty list.
            return new List<T>(items);
        }

        /// <summary>
        /// Gets the currency for the ship to country.
        /// </summary>
        protected virtual string GetCurrencyForCountry(string shipToCountry)
        {
            // The comparisons ignore case, so "ca" gives CAD. Any other ship-to country, such as
            // "MX", or an empty one falls back to GetCurrencyCode, which may return the export
            // currency.
            if (!string.IsNullOrEmpty(shipToCountry))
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

            return GetCurrencyCode();
        }

        /// <summary>
        /// Gets the weight units from the certification reference or the site country.
        /// </summary>
        protected virtual WeightUnits GetWeightUnits()
        {
            if (IsCertificationEnabled())
            {
                string reference = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, "ReferenceS4");

                // This is a case-sensitive substring test with "LB" checked first, so a reference
                // containing both "LB" and "KG" gives LB. A reference with neither falls through
                // to the site country.
                if (reference.Contains("LB"))
                {
                    return WeightUnits.LB;
                }

                if (reference.Contains("KG"))
                {
                    return WeightUnits.KG;
                }
            }

            if (RatingLookups.CountryLookup.ResolveCountry(site.SiteAddress.CountryName, CountryIsoType.Name).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return WeightUnits.KG;
            }

            return WeightUnits.LB;
        }

        /// <summary>
        /// Gets the weight units from the certification reference, the given unit or the site country.
        /// </summary>
        protected virtual WeightUnits GetWeightUnits(string unit)
        {
            if (IsCertificationEnabled())
            {
                string reference = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, "ReferenceS4");

                if (reference.Contains("LB"))
                {
                    return WeightUnits.LB;
                }

                if (reference.Contains("KG"))
                {
                    return WeightUnits.KG;
                }
            }

            // The explicit unit is used only when certification is off or the reference names
            // neither unit. It must equal "LB" or "KG" ignoring case; "lbs" does not match and
            // falls through to the site country.
            if (!string.IsNullOrEmpty(unit))
            {
                if (unit.Equals("LB", StringComparison.InvariantCultureIgnoreCase))
                {
                    return WeightUnits.LB;
                }

                if (unit.Equals("KG", StringComparison.InvariantCultureIgnoreCase))
                {
                    return WeightUnits.KG;
                }
            }

            if (RatingLookups.CountryLookup.ResolveCountry(site.SiteAddress.CountryName, CountryIsoType.Name).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return WeightUnits.KG;
            }

            return WeightUnits.LB;
        }

        /// <summary>
        /// Gets the weight unit code.
        /// </summary>
        protected virtual string GetWeightUnitCode()
        {
            // This calls the overload without a unit, so only the certification reference and the
            // site country decide the code.
            if (GetWeightUnits() == WeightUnits.KG)
            {
                return "KG";
            }

            return "LB";
        }

        protected virtual LinearUnits GetLinearUnits()
        {
            // The cast picks the string overload, so the result comes from the reference or the
            // site country alone.
            return GetLinearUnits((string)null);
        }

        /// <summary>
        /// Gets the linear units from the certification reference, the given unit or the site country.
        /// </summary>
        protected virtual LinearUnits GetLinearUnits(string unit)
        {
            if (IsCertificationEnabled())
            {
                string reference = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, "ReferenceS4");

                // "CM" is tested before "IN", so a reference containing both gives CM. The test is
                // a plain substring check, so any reference containing "IN" anywhere counts as
                // inches.
                if (reference.Contains("CM"))
                {
                    return LinearUnits.CM;
                }

                if (reference.Contains("IN"))
                {
                    return LinearUnits.IN;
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

            if (RatingLookups.CountryLookup.ResolveCountry(site.SiteAddress.CountryName, CountryIsoType.Name).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return LinearUnits.CM;
            }

            return LinearUnits.IN;
        }
    }
}
