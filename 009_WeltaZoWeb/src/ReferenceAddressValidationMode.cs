namespace WeltaZo.Web
{
    /// <summary>
    /// Indicates the type of address validation being performed.
    /// </summary>
    public enum ReferenceAddressValidationMode
    {
        /// <summary>
        /// Unspecified: Validates address using available fields.
        /// </summary>
        None,

        /// <summary>
        /// Requires a delivery street address be used 
        /// to find an address match.
        /// </summary>
        Standard
    }
}
