/*
 * Groups OtherCharge entries under a single element.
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
    public class OtherCharges
    {
        private OtherCharge[] otherChargeField;

        /// <summary>
        /// Each entry is written as its own OtherCharge element directly inside this one, in array
        /// order, with no extra wrapper. A null array writes none.
        /// </summary>
        [XmlElement("OtherCharge", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OtherCharge[] OtherCharge
        {
            get
            {
                return otherChargeField;
            }
            set
            {
                otherChargeField = value;
            }
        }
    }
}
