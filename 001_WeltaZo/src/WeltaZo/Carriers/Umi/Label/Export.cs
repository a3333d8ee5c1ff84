namespace WeltaZo.Carriers.Umi.Label
{
    public class Export
    {
        private bool m_IsDocumentsOnly;
        private string m_ReasonForExport;
        private string m_DescriptionOfGoods;

        /// <summary>
        /// If true, the shipment contains ONLY documents
        /// </summary>
        public bool IsDocumentsOnly
        {
            // When this is true, the form marks Documents, whatever the reason for export says.
            get { return m_IsDocumentsOnly; }
            set { m_IsDocumentsOnly = value; }
        }

        /// <summary>
        /// The reason for sending the shipmet out of the country.
        /// This property will auto-select applicable checkboxes for 
        /// valid reasons such as Gift, or Sample
        /// </summary>
        public string ReasonForExport
        {
            get { return m_ReasonForExport; }
            set { m_ReasonForExport = value; }
        }

        /// <summary>
        /// The description of the items within the shipment.
        /// This property only applies when the reason for export 
        /// is "Other".
        /// </summary>
        public string DescriptionOfGoods
        {
            // When the category is Documents, Gift or Sample, this is left off the form.
            get { return m_DescriptionOfGoods; }
            set { m_DescriptionOfGoods = value; }
        }
    }
}
