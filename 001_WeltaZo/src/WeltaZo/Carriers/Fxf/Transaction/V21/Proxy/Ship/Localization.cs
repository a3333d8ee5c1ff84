using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class Localization
    {

        private string languageCodeField;

        private string localeCodeField;

        [XmlElementAttribute(Order = 0)]
        public string LanguageCode
        {
            get { return languageCodeField; }
            set { languageCodeField = value; }
        }

        [XmlElementAttribute(Order = 1)]
        public string LocaleCode
        {
            get { return localeCodeField; }
            set { localeCodeField = value; }
        }
    }
}
