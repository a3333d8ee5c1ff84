/*
 * Holds a list of free-text lines that XmlSerializer maps to and from XML, with one string for
 * each element.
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
    public class AdditionalInformationType
    {
        private string[] additionalInformationTextField;

        /// <summary>
        /// With no XmlArray wrapper, each string becomes its own sibling AdditionalInformationText
        /// element, so two lines give two such elements. A null array writes none.
        /// </summary>
        [XmlElement("AdditionalInformationText", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] AdditionalInformationText
        {
            get
            {
                return additionalInformationTextField;
            }
            set
            {
                additionalInformationTextField = value;
            }
        }
    }
}
