namespace Fz
{
    /// <summary>
    /// Where a shipment starts, as the zone and rate lookups match it: country name, postal code,
    /// city and state.
    /// </summary>
    internal class OriginAddress
    {
        /// <summary>The country name.</summary>
        public string cq { get; set; }

        /// <summary>The postal code.</summary>
        public string IA { get; set; }

        /// <summary>The city.</summary>
        public string Iu { get; set; }

        /// <summary>The state.</summary>
        public string Ix { get; set; }
    }
}
