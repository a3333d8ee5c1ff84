using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [XmlInclude(typeof(CapabilitiesV43))]
    [XmlInclude(typeof(CapabilitiesV45))]
    [XmlInclude(typeof(CapabilitiesV44))]
    [XmlInclude(typeof(CapabilitiesV46))]
    [XmlInclude(typeof(CapabilitiesV42))]
    [XmlInclude(typeof(CapabilitiesV41))]
    [XmlInclude(typeof(CapabilitiesV40))]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CapabilitiesV39 : CapabilitiesV38
    {
        bool canUseAutomationRulesField;
        bool canUseAdvancedAutomationRulesField;
        bool canUseFBAField;

        [XmlElement(Order = 0)]
        public bool CanUseAutomationRules
        {
            get { return canUseAutomationRulesField; }
            set { canUseAutomationRulesField = value; }
        }

        [XmlElement(Order = 1)]
        public bool CanUseAdvancedAutomationRules
        {
            get { return canUseAdvancedAutomationRulesField; }
            set { canUseAdvancedAutomationRulesField = value; }
        }

        [XmlElement(Order = 2)]
        public bool CanUseFBA
        {
            get { return canUseFBAField; }
            set { canUseFBAField = value; }
        }
    }
}
