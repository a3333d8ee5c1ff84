using System;
using System.Linq;

namespace WeltaZo.Business.Validation
{
    /// <summary>
    /// Destinations within the United States postal system that the domestic rated services do
    /// not serve as states: the territories and the military post offices.
    /// </summary>
    internal static class LocationValidation
    {
        private static readonly string[] RestrictedStates = { "PR", "VI", "GU", "AS", "MP", "FM", "MH", "PW", "AA", "AE", "AP" };

        public static bool USDrateRenServiceCodeNotAllowedForState(string state)
        {
            return state != null && RestrictedStates.Contains(state.Trim(), StringComparer.OrdinalIgnoreCase);
        }
    }
}
