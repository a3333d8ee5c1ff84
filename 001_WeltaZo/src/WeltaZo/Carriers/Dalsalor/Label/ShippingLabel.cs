using System;
using System.ComponentModel.Design;
using System.Text;
using System.Text.RegularExpressions;
using WeltaZo.Integration.DataObjects.Shipping;
using System.Diagnostics.CodeAnalysis;

namespace WeltaZo.Carriers.Dalsalor.Label
{
    #region Shipping Label

    /// <summary>
    /// Abstract class contains common properties of DALSALOR shipping label.
    /// </summary>
    [System.Reflection.Obfuscation(ApplyToMembers = true)]
    abstract class ShippingLabel
    {
        /// <summary>
        /// Defaults to true. Template placeholders with no matching property are then blanked
        /// instead of left in the output.
        /// </summary>
        private readonly bool removeTemplateFields = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ShippingLabel"/> class.
        /// </summary>
        /// <param name="shipment">The shipment.</param>
        /// <param name="package">The package.</param>
        /// <param name="template">The template.</param>
        public ShippingLabel(Shipment shipment, Package package, WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.ILabelTemplate template)
        {
            Shipment = shipment;
            Package = package;
            Template = template;

            // Get DALSALOR Urc Version from account
            UrcVersionDescription = GetUrcVersionDescriptionFromAccount();

            // Empty special service arrays replace nulls, so later code can enumerate them. This
            // changes the caller's shipment and package objects.
            if (Shipment.SpecialServices == null)
            {
                Shipment.SpecialServices = new SpecialService[] { };
            }
            if (Package.SpecialServices == null)
            {
                Package.SpecialServices = new SpecialService[] { };
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShippingLabel" /> class.
        /// </summary>
        /// <param name="shipment">The shipment.</param>
        /// <param name="package">The package.</param>
        /// <param name="template">The template.</param>
        /// <param name="removeTemplateFields">if set to <c>true</c> [remove template fields].</param>
        public ShippingLabel(Shipment shipment, Package package, WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.ILabelTemplate template, bool removeTemplateFields)
            : this(shipment, package, template)
        {
            this.removeTemplateFields = removeTemplateFields;
        }

        /// <summary>
        /// Gets or sets the shipping label template.
        /// </summary>
        /// <value>The template.</value>
        public WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.ILabelTemplate Template { get; set; }

        /// <summary>
        /// Gets the shipment.
        /// </summary>        
        public Shipment Shipment { get; private set; }

        /// <summary>
        /// Gets or sets the package.
        /// </summary>
        /// <value>The package.</value>
        public Package Package { get; set; }

        /// <summary>
        /// Gets the Urc version description.
        /// </summary>
        /// <value>The URC version description.</value>
        public string UrcVersionDescription { get; private set; }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.</returns>
        public override string ToString()
        {
            // reflection time
            System.ComponentModel.PropertyDescriptorCollection properties = System.ComponentModel.TypeDescriptor.GetProperties(this.GetType());

            // then for each {property} in the string, we replace the {property} with the property value
            StringBuilder label = new StringBuilder(this.Template.ShippingLabel);

            // Match all "{Property}"s
            Regex regex = new Regex("{(?<name>[a-zA-Z0-9]+)}");

            // Matches are taken from the template text, while replacements are done on the copy. A
            // field that appears more than once is replaced everywhere on its first match.
            foreach (Match match in regex.Matches(this.Template.ShippingLabel))
            {
                Group group = match.Groups["name"];
                if (group != null)
                {
                    string fieldName = group.Value;
                    // The property lookup ignores case. A property that returns null throws on
                    // ToString.
                    System.ComponentModel.PropertyDescriptor propertyDescriptor = properties.Find(fieldName, true);
                    if (propertyDescriptor != null)
                    {
                        // set value to fieldName
                        this.SetFieldValue(label, fieldName, propertyDescriptor.GetValue(this).ToString());
                    }
                    else if (removeTemplateFields)
                    {
                        // remove fieldName if fieldName is not found in model
                        this.SetFieldValue(label, fieldName, string.Empty);
                    }
                }
                else if (removeTemplateFields)
                {
                    // remove fieldName
                    this.SetFieldValue(label, match.Value, string.Empty);
                }
            }

            return label.ToString();
        }

        /// <summary>
        /// Gets the Urc version from account
        /// </summary>
        /// <returns>Urc Version value</returns>
        private string GetUrcVersionDescriptionFromAccount()
        {
            string softwareVersion = DalsalorRateFileVersion.CurrentVersionDescription;
            if (string.IsNullOrWhiteSpace(softwareVersion))
                return "34.5V 10/2020";

            return softwareVersion;
        }

        private void SetFieldValue(StringBuilder label, string fieldName, string value)
        {
            label.Replace("{" + fieldName + "}", value);
        }
    }

    #endregion
}
