#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("messageProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class MessageProperties {
        
        private object itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("AscMessageProperties", typeof(AscMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("BanMessageProperties", typeof(BanMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("CalMessageProperties", typeof(CalMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("DelMessageProperties", typeof(DelMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("DhlMessageProperties", typeof(DhlMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("DlvMessageProperties", typeof(DlvMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("EndMessageProperties", typeof(EndMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("Ex1MessageProperties", typeof(Ex1MessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("FdxMessageProperties", typeof(FdxMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("FimMessageProperties", typeof(FimMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("FsdMessageProperties", typeof(FsdMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("FxfMessageProperties", typeof(FxfMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("GenMessageProperties", typeof(GenMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("GgiMessageProperties", typeof(GgiMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("GsoMessageProperties", typeof(GsoMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("IrdMessageProperties", typeof(IrdMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("MiretoMessageProperties", typeof(MiretoMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("LsoMessageProperties", typeof(LsoMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("MexMessageProperties", typeof(MexMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("MovMessageProperties", typeof(MovMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("PbiMessageProperties", typeof(PbiMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("PmdMessageProperties", typeof(PmdMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("PosMessageProperties", typeof(PosMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("PpsMessageProperties", typeof(PpsMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("PwtMessageProperties", typeof(PwtMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("RrdMessageProperties", typeof(RrdMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("RsdMessageProperties", typeof(RsdMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("SddMessageProperties", typeof(SddMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("SdsMessageProperties", typeof(SdsMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("StpMessageProperties", typeof(StpMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("UhsMessageProperties", typeof(UhsMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("UmiMessageProperties", typeof(UmiMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("UpgMessageProperties", typeof(UpgMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("DalsalorMessageProperties", typeof(DalsalorMessageProperties))]
        [System.Xml.Serialization.XmlElementAttribute("XpoMessageProperties", typeof(XpoMessageProperties))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}

#pragma warning restore 1591
