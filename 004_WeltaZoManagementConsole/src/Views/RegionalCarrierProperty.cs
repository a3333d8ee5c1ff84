namespace WeltaZo.ManagementConsole.Views
{
    using System;

    /// <summary>
    /// Properties for a regional carrier pertinent to a merger.
    /// </summary>
    public class RegionalCarrierProperty
    {
        /// <summary>
        /// Gets or sets the carrier abbreviaion.
        /// </summary>
        public string CarrierAbbreviation { get; set; }

        /// <summary>
        /// Gets or sets the name of the property.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        public string PropertyValue { get; set; }

        /// <summary>
        /// Gets or sets the date the property was changed.
        /// </summary>
        public DateTime? Modified { get; set; }
    }
}
