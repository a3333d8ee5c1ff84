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
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CapabilitiesV40 : CapabilitiesV39
    {
        bool canExportPrintHistoryField;
        bool canScheduleReportsField;
        bool canUseRateAdvisorField;
        bool canUseBrandedEmailsField;

        [XmlElement(Order = 0)]
        public bool CanExportPrintHistory
        {
            get { return canExportPrintHistoryField; }
            set { canExportPrintHistoryField = value; }
        }

        [XmlElement(Order = 1)]
        public bool CanScheduleReports
        {
            get { return canScheduleReportsField; }
            set { canScheduleReportsField = value; }
        }

        [XmlElement(Order = 2)]
        public bool CanUseRateAdvisor
        {
            get { return canUseRateAdvisorField; }
            set { canUseRateAdvisorField = value; }
        }

        [XmlElement(Order = 3)]
        public bool CanUseBrandedEmails
        {
            get { return canUseBrandedEmailsField; }
            set { canUseBrandedEmailsField = value; }
        }
    }
}
