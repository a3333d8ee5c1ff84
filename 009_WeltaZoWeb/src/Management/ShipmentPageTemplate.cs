namespace WeltaZo.Web.Management
{
    using System.Collections.Generic;
    using WeltaZo.Web.Components.DomainControls;

    /// <summary>
    /// Represents a shipments page template
    /// </summary>
    public class ShipmentPageTemplate
    {
        /// <summary>
        /// contains the input items on the shipments page
        /// </summary>
        public List<ShipmentPageInputItem> inputItems;

        /// <summary>
        /// shipments page template name
        /// </summary>
        private string name;
        #region properties
        /// <summary>
        /// Gets or sets the sitename
        /// </summary>
        public string SiteName { get; set; }

        /// <summary>
        /// Gets or sets the Workstation
        /// </summary>
        public string WorkstationName { get; set; }

        /// <summary>
        /// Gets or sets the lockcarrierfields
        /// </summary>
        public bool LockCarrierFields { get; set; }

        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(this.name))
                {
                    return "(unnamed)";
                }

                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether has ReadOnly
        /// </summary>
        public bool HasReadOnly { get; set; }
        #endregion
    }

    /// <summary>
    /// Represents an input item on the shipments page
    /// </summary>
    public class ShipmentPageInputItem
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the field
        /// </summary>
        public string Field { get; set; }

        /// <summary>
        /// Gets or sets the FieldType
        /// </summary>
        public DomainType FieldType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Bold
        /// </summary>
        public bool Bold { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Required
        /// </summary>
        public bool Required { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Readonly
        /// </summary>
        public bool Readonly { get; set; }

        /// <summary>
        /// Gets or sets the Position
        /// </summary>
        public int Position { get; set; }
        #endregion
    }
}
