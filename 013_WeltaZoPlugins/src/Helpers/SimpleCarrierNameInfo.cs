namespace WeltaZo.Plugins.Helpers
{
    /// <summary>
    /// Represents basic, externally-used, carrier names information
    /// for some circumstances where we need to work exclusively with
    /// strongly typed, invariant, non-localized language specific
    /// identifiers for carriers and so on, maintained *by carrier*
    /// so that we don't have to call the carrier every time we need
    /// to display a list of carrier names (and so so that we don't need
    /// a database or something).
    /// </summary>
    public class SimpleCarrierNameInfo
    {
        /// <summary>
        /// The carrier's abbreviation
        /// </summary>
        public string CarrierAbbreviation { get; set; }

        /// <summary>
        /// The carrier's name
        /// </summary>
        public string CarrierName { get; set; }
    }
}
