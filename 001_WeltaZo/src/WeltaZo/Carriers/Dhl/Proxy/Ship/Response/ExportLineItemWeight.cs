/*
 * Holds a numeric weight and its unit for an export line's weight element. Its shape matches the
 * gross weight type but it is a distinct class.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Dhl.Proxy.Ship.Response
{
    /// <summary>
    /// AnonymousType means the schema defines this type inline within the Weight element rather
    /// than under a type name.
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.dhl.com/datatypes_global")]
    [global::System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    public class ExportLineItemWeight
    {
        private decimal weightField;

        private WeightUnit weightUnitField;

        /// <summary>
        /// No Specified flag accompanies this decimal, so an unset instance still writes 0. The
        /// unit sits in the sibling element below.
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
