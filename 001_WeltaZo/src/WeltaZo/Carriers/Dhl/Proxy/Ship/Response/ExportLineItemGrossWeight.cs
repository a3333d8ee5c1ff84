/*
 * Holds a numeric weight and its unit for the gross weight of an export line. XmlSerializer writes
 * them as two unqualified child elements.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Dhl.Proxy.Ship.Response
{
    /// <summary>
    /// AnonymousType marks the schema type as defined inline within its parent element, so it has
    /// no type name of its own.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.dhl.com/datatypes_global")]
    [global::System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    public class ExportLineItemGrossWeight
    {
        private decimal weightField;

        private WeightUnit weightUnitField;

        /// <summary>
        /// Always written, because decimal has no Specified companion here, and it appears as 0 if
        /// never set.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Weight
        {
            get
            {
                return weightField;
            }
            set
            {
                weightField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public WeightUnit WeightUnit
        {
            get
            {
                return weightUnitField;
            }
            set
            {
                weightUnitField = value;
            }
        }
    }
}
