using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Core.Processing
{
    /// <summary>
    /// Holds a shipment's identifier and the formatter for its printed text, which stays null until
    /// set.
    /// </summary>
    internal class ShipmentPrintInfo
    {
        private FixedWidthFormatter printFormatter;
        private readonly ShipmentIdentifier identifier;

        public ShipmentPrintInfo(ShipmentIdentifier identifier)

        {
            this.identifier = identifier;
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>

        public ShipmentIdentifier Identifier
        {
            get { return identifier; }
        }

        /// <summary>
        /// Gets or sets the print formatter.
        /// </summary>
        /// <value>The print formatter.</value>

        public FixedWidthFormatter PrintFormatter
        {
            get { return printFormatter; }
            set { printFormatter = value; }
        }
    }
}
