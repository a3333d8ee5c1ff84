/*
 * Pairs a reference kind with its reference text for one item. XmlSerializer maps the pair to two
 * child elements, and the accessors only store and return their backing fields.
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
    public class ItemReference
    {
        private ItemReferenceType itemReferenceTypeField;

        private string itemReferenceNumberField;

        /// <summary>
        /// Unqualified child elements carry no namespace, even though the type belongs to the
        /// schema namespace declared on the class.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ItemReferenceType ItemReferenceType
        {
            get
            {
                return itemReferenceTypeField;
            }
            set
            {
                itemReferenceTypeField = value;
            }
        }

        /// <summary>
        /// Stored and written exactly as given. No format or length is enforced on the reference
        /// text, and a null value leaves the element out.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ItemReferenceNumber
        {
            get
            {
                return itemReferenceNumberField;
            }
            set
            {
                itemReferenceNumberField = value;
            }
        }
    }
}
