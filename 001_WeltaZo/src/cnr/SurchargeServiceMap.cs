/*
 * Maps each carrier surcharge type to the special-service names it may be reported under.
 * ApplySurcharges uses it to decide which accessorial receives a surcharge amount. Surcharge types
 * not in the map are never itemized and end up in the additional-fees remainder.
 */
using System.Collections.Generic;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;

namespace cnr
{
    /// <summary>
    /// The class only provides the static map and holds no state.
    /// </summary>
    internal sealed class SurchargeServiceMap
    {
        /// <summary>
        /// A new dictionary is built on every call, so a caller can change its copy without
        /// affecting other callers.
        /// </summary>
        public static Dictionary<SurchargeType, string[]> GetSurchargeServices()
        {
            // Each type lists one name here. Because ApplySurcharges tries names in array order
            // and stops at the first the accessorials contain, adding names to an array would make
            // them fallbacks. The strings must match accessorial names exactly as spelled.
            return new Dictionary<SurchargeType, string[]>
            {
                {
                    SurchargeType.FUEL,
                    new string[]
                    {
                        "Fuel Surcharge"
                    }
                },
                {
                    SurchargeType.INSIDE_DELIVERY,
                    new string[]
                    {
                        "Inside Delivery"
                    }
                },
                {
                    SurchargeType.INSIDE_PICKUP,
                    new string[]
                    {
                        "Inside Pickup"
                    }
                },
                {
                    SurchargeType.LIMITED_ACCESS_DELIVERY,
                    new string[]
                    {
                        "Limited Access Delivery"
                    }
                },
                {
                    SurchargeType.LIMITED_ACCESS_PICKUP,
                    new string[]
                    {
                        "Limited Access Pickup"
                    }
                },
                {
                    SurchargeType.LIFTGATE_DELIVERY,
                    new string[]
                    {
                        "Liftgate Service Delivery"
                    }
                },
                {
                    SurchargeType.LIFTGATE_PICKUP,
                    new string[]
                    {
                        "Liftgate Service Pickup"
                    }
                },
                {
                    SurchargeType.RESIDENTIAL_DELIVERY,
                    new string[]
                    {
                        "Residential Delivery"
                    }
                },
                {
                    SurchargeType.RESIDENTIAL_PICKUP,
                    new string[]
                    {
                        "Residential Pickup"
                    }
                },
                {
                    SurchargeType.EXTREME_LENGTH,
                    new string[]
                    {
                        "Extreme Length"
                    }
                },
                {
                    SurchargeType.PROTECTION_FROM_FREEZING,
                    new string[]
                    {
                        "Freezable Protection"
                    }
                },
                {
                    SurchargeType.COD,
                    new string[]
                    {
                        "Collect On Delivery"
                    }
                },
                {
                    SurchargeType.DANGEROUS_GOODS,
                    new string[]
                    {
                        "Hazardous Materials"
                    }
                },
                {
                    SurchargeType.FREIGHT_GUARANTEE,
                    new string[]
                    {
                        "Freight Gaurantee"
                    }
                },
                {
                    SurchargeType.INSURED_VALUE,
                    new string[]
                    {
                        "Declared Value"
                    }
                }
            };
        }
    }
}
