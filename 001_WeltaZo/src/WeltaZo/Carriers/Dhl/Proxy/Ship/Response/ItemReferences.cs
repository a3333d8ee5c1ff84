/*
 * Collects the ItemReference entries for one export line under a single element.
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
    public class ItemReferences
    {
        private ItemReference[] itemReferenceField;

        /// <summary>
        /// Repeated ItemReference elements sit directly inside this element. A null array writes no
        /// children, which leaves an empty wrapper if the container itself is non-null.
        /// </summary>
        [XmlElement("ItemReference", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ItemReference[] ItemReference
        {
            get
            {
                return itemReferenceField;
            }
            set
            {
                itemReferenceField = value;
            }
        }
    }
}
