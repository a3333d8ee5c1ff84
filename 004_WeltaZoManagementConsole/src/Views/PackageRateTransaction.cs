namespace WeltaZo.ManagementConsole.Views
{
    using System;
    using System.IO;

    using Components;

    /// <summary>
    /// Serializable so the transaction can be stored in session state, which out-of-process session
    /// stores require.
    /// </summary>
    [Serializable]
    public class PackageRateTransaction
    {
        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public PackageRateTransactionMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the carrier abbreviation.
        /// </summary>
        /// <value>The carrier.</value>
        public string CarrierAbbreviation { get; set; }

        /// <summary>
        /// Gets or sets the type of the rate.
        /// </summary>
        /// <value>The type of the rate.</value>
        public StandardFormatRateImporter.RateType RateType { get; set; }

        /// <summary>
        /// Gets or sets the usage of the corporate account.
        /// </summary>
        /// <value>The usage.</value>
        public StandardFormatRateImporter.CorpRateUsage CorpRateUsage { get; set; }

        /// <summary>
        /// Gets or sets the site account ID.
        /// </summary>
        /// <value>The site account ID.</value>
        public int SiteAccountID { get; set; }

        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        /// <value>The account number.</value>
        public string AccountNumber { get; set; }

        /// <summary>
        /// Gets or sets the effective date.
        /// </summary>
        /// <value>The effective date.</value>
        public DateTime EffectiveDate { get; set; }

        /// <summary>
        /// Gets or sets the rate file.
        /// </summary>
        /// <value>The rate file.</value>
        public FileInfo RateFile { get; set; }

        public string FileName { get; set; }
        public string UserName { get; set; }

        /// <summary>
        /// Gets the reference.
        /// </summary>
        /// <value>The reference.</value>
        public string Reference
        {
            get
            {
                // Corporate transactions are identified in the log by their rate usage.
                if (this.Mode == PackageRateTransactionMode.Corporate)
                {
                    return this.CorpRateUsage.ToString();
                }

                if (this.Mode == PackageRateTransactionMode.Negotiated)
                {
                    // Negotiated transactions use the account number when present, otherwise the
                    // site account ID, so the log reference is never empty for them.
                    return
                        string.IsNullOrWhiteSpace(this.AccountNumber)
                        ? this.SiteAccountID.ToString()
                        : this.AccountNumber.ToString();
                }

                return string.Empty;
            }
        }
    }
}
