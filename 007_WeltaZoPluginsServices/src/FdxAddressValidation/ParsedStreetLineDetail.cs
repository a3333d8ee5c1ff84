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
    public class ParsedStreetLineDetail
    {
        public string HouseNumber;
        public string PreStreetType;
        public string LeadingDirectional;
        public string StreetName;
        public string StreetSuffix;
        public string TrailingDirectional;
        public string UnitLabel;
        public string UnitNumber;
        public string RuralRoute;
        public string POBox;
        public string Building;
        public string Organization;
    }
}
