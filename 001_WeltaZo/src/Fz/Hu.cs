using System;
using System.Linq;
using at;

namespace Fz
{
    /// <summary>
    /// Countries by any of their names or ISO codes (Hv, HD), and the states within the United
    /// States (dxw.dHF) and Puerto Rico (dxw.dHN).
    /// </summary>
    internal class Hu
    {
        public static readonly Hu dxw = new Hu();

        public readonly UnitedStates dHF = new UnitedStates();

        public readonly PuertoRico dHN = new PuertoRico();

        /// <summary>
        /// The country with that name or code; an unknown one gives the invalid country.
        /// </summary>
        public static CountryInfo Hv(string country)
        {
            return rN.CountryLookup.FindCountry(country);
        }

        /// <summary>
        /// True when the name or code is that of the United States.
        /// </summary>
        public static bool HD(string country)
        {
            return !string.IsNullOrEmpty(country) && string.Equals(Hv(country).IsoAlpha2, "US", StringComparison.OrdinalIgnoreCase);
        }

        internal class UnitedStates
        {
            private static readonly string[] Contiguous =
            {
                "AL", "AZ", "AR", "CA", "CO", "CT", "DE", "DC", "FL", "GA", "ID", "IL", "IN", "IA", "KS", "KY", "LA", "ME", "MD", "MA",
                "MI", "MN", "MS", "MO", "MT", "NE", "NV", "NH", "NJ", "NM", "NY", "NC", "ND", "OH", "OK", "OR", "PA", "RI", "SC", "SD",
                "TN", "TX", "UT", "VT", "VA", "WA", "WV", "WI", "WY",
            };

            private static readonly string[] NonContiguous = { "AK", "HI" };

            private static readonly string[] Territories = { "PR", "VI", "GU", "AS", "MP", "FM", "MH", "PW" };

            private static readonly string[] Military = { "AA", "AE", "AP" };

            /// <summary>The 48 contiguous states and the District of Columbia.</summary>
            public bool dHH(string state)
            {
                return Is(state, Contiguous);
            }

            /// <summary>The 50 states and the District of Columbia.</summary>
            public bool dHK(string state)
            {
                return Is(state, Contiguous) || Is(state, NonContiguous);
            }

            /// <summary>The military post office states.</summary>
            public bool dHL(string state)
            {
                return Is(state, Military);
            }

            /// <summary>Every state the postal service delivers to: states, territories and military.</summary>
            public bool dHM(string state)
            {
                return dHK(state) || Is(state, Territories) || Is(state, Military);
            }

            private static bool Is(string state, string[] states)
            {
                return state != null && states.Contains(state.Trim(), StringComparer.OrdinalIgnoreCase);
            }
        }

        internal class PuertoRico
        {
            public bool dHO(string state)
            {
                return string.Equals((state ?? string.Empty).Trim(), "PR", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
