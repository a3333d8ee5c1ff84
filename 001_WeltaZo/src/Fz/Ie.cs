namespace Fz
{
    /// <summary>
    /// The rate group of a carrier between two countries (a row of rstRateGroups): its id and the
    /// rating type that picks the rate and zone rows.
    /// </summary>
    internal class Ie
    {
        /// <summary>The rate group id.</summary>
        public int Ij { get; set; }

        /// <summary>The rating type.</summary>
        public string Im { get; set; }

        /// <summary>The ISO alpha-2 code of the origin country.</summary>
        public string Gu { get; set; }

        /// <summary>The ISO alpha-2 code of the destination country.</summary>
        public string Gx { get; set; }
    }
}
