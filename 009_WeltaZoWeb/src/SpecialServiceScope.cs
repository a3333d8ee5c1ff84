namespace WeltaZo.Web
{ 
    /// <summary>
    /// Defines the scope level that the Special Service is set at.
    /// </summary>
    public enum SpecialServiceScope
    {
        /// <summary> Applies to entire shipment. </summary>
        Shipment,
        /// <summary> Applies to a package. </summary>
        Package
    }
}
