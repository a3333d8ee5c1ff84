using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Core.Processing
{
    /// <summary>
    /// Holds one package's identifier and id together with the formatters for its label and its
    /// summary; both formatters stay null until they are set.
    /// </summary>
    internal class PackagePrintInfo
    {
        private readonly int packageId;
        private FixedWidthFormatter printFormatter;
        private FixedWidthFormatter summaryFormatter;
        private readonly PackageIdentifier identifier;

        public PackagePrintInfo(PackageIdentifier identifier, int packageId)

        {
            this.identifier = identifier;
            this.packageId = packageId;
        }

        /// <summary>
        /// Gets the new identifier.
        /// </summary>
        /// <value>The new identifier.</value>

        public PackageIdentifier Identifier
        {
            get { return identifier; }
        }

        /// <summary>
        /// Gets the new package id.
        /// </summary>
        /// <value>The new package id.</value>

        public int PackageId
        {
            get { return packageId; }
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

        /// <summary>
        /// Gets or sets the summary formatter.
        /// </summary>
        /// <value>The summary formatter.</value>

        public FixedWidthFormatter SummaryFormatter
        {
            get { return summaryFormatter; }
            set { summaryFormatter = value; }
        }
    }
}
