using System;
using System.Linq;

namespace Delta.Usps
{
    /// <summary>
    /// What the postal service delivers to a state, by its two-letter abbreviation.
    /// </summary>
    internal sealed class Zipcode
    {
        public static readonly Zipcode Instance = new Zipcode();

        private static readonly string[] States =
        {
            "AL", "AK", "AZ", "AR", "CA", "CO", "CT", "DE", "DC", "FL", "GA", "HI", "ID", "IL", "IN", "IA", "KS", "KY", "LA", "ME",
            "MD", "MA", "MI", "MN", "MS", "MO", "MT", "NE", "NV", "NH", "NJ", "NM", "NY", "NC", "ND", "OH", "OK", "OR", "PA", "RI",
            "SC", "SD", "TN", "TX", "UT", "VT", "VA", "WA", "WV", "WI", "WY",
        };

        private static readonly string[] TerritoriesAndMilitary = { "PR", "VI", "GU", "AS", "MP", "FM", "MH", "PW", "AA", "AE", "AP" };

        // Hazardous goods go by surface only, so not to Alaska, Hawaii, the territories or
        // military post offices.
        private static readonly string[] NoSurfaceRoute = { "AK", "HI" };

        private Zipcode()
        {
        }

        public bool StateAbbrSupportsPoBox(string state)
        {
            return Is(States, state) || Is(TerritoriesAndMilitary, state);
        }

        public bool StateAbbrSupportsHazmat(string state)
        {
            return Is(States, state) && !Is(NoSurfaceRoute, state);
        }

        private static bool Is(string[] states, string state)
        {
            return state != null && states.Contains(state.Trim(), StringComparer.OrdinalIgnoreCase);
        }
    }
}
