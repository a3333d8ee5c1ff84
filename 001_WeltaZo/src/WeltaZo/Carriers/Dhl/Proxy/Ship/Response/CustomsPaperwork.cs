/*
 * Pairs a paperwork kind with an identifier string for one customs document. XmlSerializer reads
 * and writes the pair as two child elements of the type's element, and the accessors only store
 * and return their backing fields.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Dhl.Proxy.Ship.Response
{
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    [global::System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    public class CustomsPaperwork
    {
        private CustomsPaperworkType customsPaperworkTypeField;

        private string customsPaperworkIDField;

        /// <summary>
        /// Unqualified form writes this child element without a namespace, even though the
        /// enclosing type belongs to the schema namespace given on the class.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CustomsPaperworkType CustomsPaperworkType
        {
            get
            {
                return customsPaperworkTypeField;
            }
            set
            {
                customsPaperworkTypeField = value;
            }
        }

        /// <summary>
        /// Kept as plain text, and nothing here checks its format, so an empty or null value is
        /// stored as given.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CustomsPaperworkID
        {
            get
            {
                return customsPaperworkIDField;
            }
            set
            {
                customsPaperworkIDField = value;
            }
        }
    }
}
