using System;
using System.Collections.Generic;
using System.Linq;

using WeltaZo.Core;
using WeltaZo.Core.Extensions;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship;
using WeltaZo.Integration.Resources;
using GalleMex.Common;
using GalleMex.Common.Services;
using GalleMex.Common.Accessorials;
using GalleMex.Common.Sites;

namespace GalleMex.FedEx
{
    /// <summary>
    /// Base for the request sections: holds the shared inputs and helper methods; subclasses
    /// override AcceptVisitor to write their part of the request.
    /// </summary>
    abstract class ProcessShipmentSection : ProcessShipmentRequestSection
    {
        protected readonly Site m_Site;
        protected readonly FwsCredentials m_FwsCredentials;
        protected readonly FdxAccountProperties m_AccountProperties;
        protected ShippingService m_Service;
        protected readonly Shipment m_Shipment;
        protected readonly Package m_Package;
        protected ServiceAccessorials m_Accessorials;



        /// <summary>
        /// Constructor for Process Shipment Sections.
        /// </summary>
        /// <param name="site">Technically Optional.  Needed for some common methods in the section - used as a dictionary source by some of the non-base methods.</param>
        /// <param name="fwsCredentials"></param>
        /// <param name="accountProperties"></param>
        /// <param name="service"></param>
        /// <param name="shipment"></param>
        /// <param name="package"></param>
        /// <param name="accessorials"></param>
        public ProcessShipmentSection(Site site, FwsCredentials fwsCredentials, FdxAccountProperties accountProperties, ShippingService service,
            Shipment shipment, Package package, ServiceAccessorials accessorials)
        {
            m_Site = site;
            m_FwsCredentials = fwsCredentials;
            m_Service = service;
            m_AccountProperties = accountProperties;
            m_Shipment = shipment;
            m_Package = package;
            m_Accessorials = accessorials;
        }


        /// <summary>
        /// Adds the values managed by this section to the specified ProcessShipmentRequest.
        /// </summary>
        /// <param name="request"></param>
        public virtual void AcceptVisitor(ProcessShipmentRequest request)
        {

        }

        /// <summary>
        /// Takes only the first three non-null, non-empty values from the supplied addressLines.  Used to adhere to Fed Ex internal Address Fields - 3 lines max.  Returns the
        /// values as a string array.
        /// </summary>
        /// <param name="addressLines"></param>
        /// <returns></returns>
        protected virtual string[] LimitAddressLines(params string[] addressLines)
        {
            List<String> lines = new List<string>();
            if (addressLines != null)
            {
                foreach (string s in addressLines)
                {
                    if (!String.IsNullOrEmpty(s))
                    {
                        lines.Add(s);
                    }
                }
            }
            // Empty lines are dropped before the limit, so blanks never use up one of the three
            // slots. Example: ("A", "", null, "B", "C", "D") gives ["A", "B", "C"]; null input
            // gives an empty array.
            return lines.Take(3).ToArray();
        }
        /// <summary>
        /// Same rule as FdxProcessShipment.AreWeUsingFresh; the two must agree or the request total
        /// weight and package weights could use different units.
        /// </summary>
        public static bool AreWeUsingFresh()
        {
            CertificationInfo certInfo = WeltaZoConfig.GetCertificationInfo().
                FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
            if (certInfo != null && certInfo.Enabled)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Returns the first non-null, non-empty value in the given list.  If nothing is found or 'values' is null, returns Empty.
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        protected virtual string FirstNonEmpty(params string[] values)
        {
            if (values == null)
            {
                return string.Empty;
            }

            // Example: (null, "", "X", "Y") gives "X"; all empty gives string.Empty, never null.
            return values.FirstOrDefault(x => !String.IsNullOrEmpty(x)) ?? string.Empty;
        }

        /// <summary>
        /// Parses the given value into a decimal and returns the result.  If no value is given, returns Zero.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected virtual Decimal GetDecimalValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0m;
            }

            decimal parsedValue;
            parsedValue = 0m;
            // TryParse uses the current culture and leaves the result 0 on failure, so text that
            // does not parse is sent as zero instead of raising an error.
            Decimal.TryParse(value, out parsedValue);
            return parsedValue;
        }
        /// <summary>
        /// Gets the currency type from the shipment's export details, otherwise CAD for Canadian sites and USD for all others.
        /// </summary>
        /// <returns></returns>
        protected virtual string GetUnitSystemType()
        {
            // An explicit export currency always takes precedence over the site's country.
            if (m_Shipment.ShipmentInfo.ShipmentExport != null && !String.IsNullOrEmpty(m_Shipment.ShipmentInfo.ShipmentExport.CurrencyType))
            {
                return m_Shipment.ShipmentInfo.ShipmentExport.CurrencyType;
            }

            var isoType = SiteProvider.BaseCountryIso.GetCountryIso(m_Site.Country.CountryName, default(CountryIsoType));
            if (isoType.IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return "CAD";
            }

            return "USD";
        }

        /// <summary>
        /// Determines which unit type the customs value should be defined in by:
        /// 1) Check if the FC supports SupportsCountrySpecificCustomsValue
        /// 2) if not then use the above approach, GetUnitSystemType
        /// </summary>
        /// <param name="shipToCountry"></param>
        /// <returns></returns>
        protected virtual string GetUnitSystemType(string shipToCountry)
        {
            // The ship-to country overrides only for services flagged
            // SupportsCountrySpecificCustomsValue, and only for "US" or "CA" compared
            // case-insensitively; anything else falls back to the export currency or site rule.
            if (!String.IsNullOrEmpty(shipToCountry) && m_Service.SupportsCountrySpecificCustomsValue)
            {
                if (String.Compare(shipToCountry, "US", true) == 0)
                {
                    return "USD";
                }
                else if (String.Compare(shipToCountry, "CA", true) == 0)
                {
                    return "CAD";
                }
            }

            return GetUnitSystemType();
        }


        /// <summary>
        /// Determines which weight units should be used where:
        /// Step 1: When certification is enabled, look in the ReferenceS4 value for LB or KG
        /// Step 2: Otherwise return KG for Canadian sites and LB for all others
        /// </summary>
        /// <returns></returns>
        protected virtual WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.WeightUnits GetWeightUnits()
        {
            if (AreWeUsingFresh())
            {
                // The ReferenceS4 value is read only when certification is on; otherwise units
                // come from the site country alone.
                string weightUnit = CommonUtils.GetWeightUnits(m_Shipment.ShipmentInfo, m_Package, "ReferenceS4");
                if (!string.IsNullOrEmpty(weightUnit))
                {
                    if (weightUnit.Contains("LB"))
                    {
                        return WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.WeightUnits.LB;
                    }
                    else if (weightUnit.Contains("KG"))
                    {
                        return WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.WeightUnits.KG;
                    }
                }
            }

            var isoType = SiteProvider.BaseCountryIso.GetCountryIso(m_Site.Country.CountryName, default(CountryIsoType));
            if (isoType.IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                // CA
                return WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.WeightUnits.KG;
            }
            return WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.WeightUnits.LB;
        }


        /// <summary>
        /// Returns the weight unit code matching GetWeightUnits.
        /// </summary>
        /// <returns></returns>
        protected virtual string GetWeightUnitType()
        {
            // Maps the enum back to its code, so any unit other than KG is reported as "LB".
            if (GetWeightUnits() == WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.WeightUnits.KG)
            {
                return "KG";
            }

            return "LB";
        }

        /// <summary>
        /// Determines which unit type the linear units should be defined where:
        /// if AreWeUsingFresh :  search s4 reference for CM or IN, otherwise
        /// 1) Check to see if the 'unit' field is set when a ShippingContainer is defined
        /// 2) Use CM for Canadian sites and IN for all others.
        /// </summary>
        /// <returns></returns>
        protected virtual WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.LinearUnits GetLinearUnits()
        {
            // With no container unit given, the result comes from the reference or the site
            // country only.
            return GetLinearUnits(null);
        }


        /// <summary>
        /// Determines which unit type the linear units should be defined where:
        /// if AreWeUsingFresh :  search s4 reference for CM or IN, otherwise
        /// 1) Check to see if the 'unit' field is set when a ShippingContainer is defined
        /// 2) Use CM for Canadian sites and IN for all others.
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        protected virtual WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.LinearUnits GetLinearUnits(string unit)
        {
            if (AreWeUsingFresh())
            {
                // The same ReferenceS4 value used for weight is searched for CM or IN, so one
                // reference string can drive both weight and length units.
                string weightUnit = CommonUtils.GetWeightUnits(m_Shipment.ShipmentInfo, m_Package, "ReferenceS4");
                if (!string.IsNullOrEmpty(weightUnit))
                {
                    // CM is tested before IN and matching is a case-sensitive substring check; a
                    // value with neither falls through to the container unit.
                    if (weightUnit.Contains("CM"))
                    {
                        return WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.LinearUnits.CM;
                    }
                    else if (weightUnit.Contains("IN"))
                    {
                        return WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.LinearUnits.IN;
                    }
                }
            }

            // The container unit is compared as a whole value ignoring case; values other than CM
            // or IN fall through to the country rule.
            if (!string.IsNullOrEmpty(unit))
            {
                if (unit.Equals("CM", StringComparison.InvariantCultureIgnoreCase))
                {
                    return WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.LinearUnits.CM;
                }
                else if (unit.Equals("IN", StringComparison.InvariantCultureIgnoreCase))
                {
                    return WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.LinearUnits.IN;
                }
            }

            // Only sites whose country resolves to ISO alpha-2 "CA" use centimetres; all others
            // default to inches.
            var isoType = SiteProvider.BaseCountryIso.GetCountryIso(m_Site.Country.CountryName, default(CountryIsoType));
            if (isoType.IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                // CA
                return WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.LinearUnits.CM;
            }
            return WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.LinearUnits.IN;
        }
    }
}
