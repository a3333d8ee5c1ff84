/*
 * Holds the outcome of one rating call: rates that can be used, and rates that could not be used,
 * each with a reason.
 */
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating.SolmerenRating;

namespace WeltaZo
{
    public class SolmerenRatingResult
    {
        public SolmerenRatingResult()
        {
            this.Available = new List<SolmerenRate>();
            this.Unavailable = new List<UnavailableRate>();
        }

        public List<SolmerenRate> Available { get; private set; }
        public List<UnavailableRate> Unavailable { get; private set; }
    }
}
