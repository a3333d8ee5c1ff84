/*
 * Fills in parts of an FXF ProcessShipmentRequest for one shipment. The constructor captures the
 * shipment's context: site, credentials, account properties, service, shipment, package,
 * accessorials, freight unit and handling-unit number. Subclasses override Process to write their
 * own section of the request. The helpers turn that context into request values: address lines cut
 * to two, a currency picked from the destination, export data or site country, and weight and
 * linear units. When the FDX certification entry is enabled, the ReferenceS4 field overrides every
 * other unit choice.
 */
namespace WeltaZo.Carriers.Fxf.ProcessShipment
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using WeltaZo.Integration.DataObjects.Management;
	using WeltaZo.Integration.DataObjects.Rating;
	using WeltaZo.Integration.DataObjects.Shipping;
	using WeltaZo.Integration.Resources;
	using WeltaZo.Charges.DTO;
	using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
	using WeltaZo.Common;
	using WeltaZo.Carriers.Fxf.Credentials;
	using WeltaZo.Carriers.Services;

	internal abstract class ProcessShipmentProcessorBase : IShipmentRequestProcessor
    {
        protected readonly SiteInfo site;
        protected readonly FwsCredentials fwsCredentials;
        protected readonly FxfAccountProperties accountProperties;

        protected CarrierService service;
        protected readonly Core.Shipment shipment;
        protected readonly Package package;

        protected ShipmentAccessorials accessorials;
        protected readonly FreightUnit freightUnit;
        protected readonly int currentHandlingUnit;

        /// <summary>
        /// Stores references only, and the builder hands the same instances to every processor, so
        /// a change one processor makes inside these objects is seen by the processors that run
        /// after it.
        /// </summary>
        public ProcessShipmentProcessorBase(SiteInfo site, FwsCredentials fwsCredentials, FxfAccountProperties accountProperties, CarrierService service, Core.Shipment shipment, Package package, ShipmentAccessorials accessorials, FreightUnit freightUnit, int currentHandlingUnit)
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
        /// Does nothing here, so each processor overrides it to write its part of the shared
        /// request.
        /// </summary>
        public virtual void Process(ProcessShipmentRequest request)
        {
        }
        /// <summary>
        /// Keeps the non-empty lines in their given order and returns at most the first two, so
        /// (null, "", "A", "B", "C") gives ["A", "B"]. Whitespace-only lines are kept, and a null
        /// array gives an empty array.
        /// </summary>
        protected virtual string[] GetAddressLines(params string[] addressLines)
        {
            List<string> lines = new List<string>();

            if (addressLines != null)
            {
                foreach (string addressLine in addressLines)
                {
                    if (!string.IsNullOrEmpty(addressLine))
                    {
                        lines.Add(addressLine);
                    }
                }
            }

            return lines.Take(2).ToArray();
        }

        #region Public Static Methods

        /// <summary>
        /// True only when a certification entry whose abbreviation matches FDX, ignoring case,
        /// exists and is enabled. The configuration is read again on every call, and each unit
        /// helper below calls this.
        /// </summary>
        public static bool IsCertificationMode()
        {
            CertificationInfo certificationInfo = WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
            if (certificationInfo != null && certificationInfo.Enabled)
            {
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Never returns null: it gives the first value that is neither null nor empty, or
        /// string.Empty when there is none.
        /// </summary>
        protected virtual string FirstNonEmpty(params string[] values)
        {
            if(values == null)
            {
                return string.Empty;
            }

            return values.FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? string.Empty;
        }

        protected virtual decimal ParseDecimal(string value)
        {
            if(string.IsNullOrEmpty(value))
            {
                return decimal.Zero;
            }

            decimal result;
            // A failed parse leaves result at zero, so text that is not a number becomes 0 instead
            // of an error. The current culture decides the decimal separator.
            decimal.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// An export currency type on the shipment wins. Otherwise the site's country decides: CAD
        /// for Canada and USD for every other country.
        /// </summary>
        protected virtual string GetOriginCurrency()
        {
            if(this.shipment.ShipmentInfo.ShipmentExport != null && !string.IsNullOrEmpty(this.shipment.ShipmentInfo.ShipmentExport.CurrencyType))
            {
                return this.shipment.ShipmentInfo.ShipmentExport.CurrencyType;
            }

            var shipFromCountry = CountryLookup.Instance.FindCountry(this.site.Address.CountryName, CountryIsoType.Alpha2);
            if (shipFromCountry.IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return "CAD";
            }

            return "USD";
        }
        /// <summary>
        /// Always returns a new list, empty for a null array, so callers can add to it without
        /// touching the source array.
        /// </summary>
        protected List<T> ToList<T>(T[] items)
        {
            if(items == null)
            {
                return new List<T>();
            }
            return new List<T>(items);
        }
        /// <summary>
        /// A US or CA destination, in any case, fixes the currency. Any other or missing country
        /// falls back to the origin, so a shipment to MX from a Canadian site with no export
        /// currency gets CAD.
        /// </summary>
        protected virtual string GetCurrency(string shipToCountry)
        {
            if (!string.IsNullOrEmpty(shipToCountry))
            {
                if (string.Compare(shipToCountry, "US", true) == 0)
                {
                    return "USD";
                }
                else if (string.Compare(shipToCountry, "CA", true) == 0)
                {
                    return "CAD";
                }
            }
            //Use the origin if the destination isn't US/CA
            return this.GetOriginCurrency();
        }
        protected virtual WeightUnits GetWeightUnits()
        {
            if (IsCertificationMode())
            {
                // In certification mode the ReferenceS4 field decides, using a case-sensitive
                // Contains. LB is checked first, so a value holding both LB and KG gives LB.
                string customs = ReferenceFieldHelper.GetValue(this.shipment.ShipmentInfo, this.package, "ReferenceS4");
                if (customs.Contains("LB")) return WeightUnits.LB;
                if (customs.Contains("KG")) return WeightUnits.KG;
            }

            return WeightUnits.LB;
        }
        protected virtual WeightUnits GetWeightUnits(string unit)
        {
            if (IsCertificationMode())
            {
                string customs = ReferenceFieldHelper.GetValue(this.shipment.ShipmentInfo, this.package, "ReferenceS4");
                if (customs.Contains("LB")) return WeightUnits.LB;
                if (customs.Contains("KG")) return WeightUnits.KG;
            }

            // Outside certification mode only an exact LB or KG, in any case, is recognized, so
            // "kgs" falls through to LB.
            if(!string.IsNullOrEmpty(unit))
            {
                if(unit.Equals("LB", StringComparison.InvariantCultureIgnoreCase))
                {
                    return WeightUnits.LB;
                }

                if (unit.Equals("KG", StringComparison.InvariantCultureIgnoreCase))
                {
                    return WeightUnits.KG;
                }
            }

            return WeightUnits.LB;
        }
        /// <summary>
        /// Calls the parameterless overload, so it never sees any unit text and returns LB outside
        /// certification mode.
        /// </summary>
        protected virtual string GetWeightUnitCode()
        {
            return this.GetWeightUnits() == WeightUnits.KG ? "KG" : "LB";
        }
        protected virtual LinearUnits GetLinearUnits()
        {
            // Passing null skips the unit checks, so outside certification mode this always gives
            // IN.
            return this.GetLinearUnits(null);
        }
        protected virtual LinearUnits GetLinearUnits(string unit)
        {
            if (IsCertificationMode())
            {
                string customs = ReferenceFieldHelper.GetValue(this.shipment.ShipmentInfo, this.package, "ReferenceS4");
                // CM is tested before IN, so a ReferenceS4 value containing both gives CM.
                if (customs.Contains("CM")) return LinearUnits.CM;
                if (customs.Contains("IN")) return LinearUnits.IN;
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

            return LinearUnits.IN;
        }
    }
}
