/*
 * Wraps a repeating list of CustomsPaperwork entries so that an ExportLineItem can hold them under
 * a single element.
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
    public class CustomsPaperworks
    {
        private CustomsPaperwork[] customsPaperworkField;

        /// <summary>
        /// Items appear as repeated CustomsPaperwork elements directly inside this element, with no
        /// extra array wrapper, and they follow the array's order. A null array writes no children.
        /// </summary>
        [XmlElement("CustomsPaperwork", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CustomsPaperwork[] CustomsPaperwork
        {
            get
            {
                return customsPaperworkField;
            }
            set
            {
                customsPaperworkField = value;
            }
        }
    }
}
