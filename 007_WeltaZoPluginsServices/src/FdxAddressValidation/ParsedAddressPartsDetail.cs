using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Plugins.Services.FdxAddressValidation
{
    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.6.1098.0")]
    [XmlType(Namespace = "http://fedex.com/ws/addressvalidation/v4")]
    [DesignerCategory("code")]
    public class ParsedAddressPartsDetail
    {
        public ParsedStreetLineDetail ParsedStreetLine;
        public ParsedPostalCodeDetail ParsedPostalCode;
    }
}
