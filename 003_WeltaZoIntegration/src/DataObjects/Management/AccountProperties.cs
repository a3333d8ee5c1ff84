using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace WeltaZo.Integration.DataObjects.Management
{
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("accountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class AccountProperties {
        
        private object itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("AscAccountProperties", typeof(AscAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("BanAccountProperties", typeof(BanAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("CalAccountProperties", typeof(CalAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("DelAccountProperties", typeof(DelAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("DhlAccountProperties", typeof(DhlAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("DlvAccountProperties", typeof(DlvAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("EndAccountProperties", typeof(EndAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("Ex1AccountProperties", typeof(Ex1AccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("FdxAccountProperties", typeof(FdxAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("FimAccountProperties", typeof(FimAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("FsdAccountProperties", typeof(FsdAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("FxfAccountProperties", typeof(FxfAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("GenAccountProperties", typeof(GenAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("GgiAccountProperties", typeof(GgiAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("GsoAccountProperties", typeof(GsoAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("IrdAccountProperties", typeof(IrdAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("MiretoAccountProperties", typeof(MiretoAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("LsoAccountProperties", typeof(LsoAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("MexAccountProperties", typeof(MexAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("MovAccountProperties", typeof(MovAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("PbiAccountProperties", typeof(PbiAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("PmdAccountProperties", typeof(PmdAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("PosAccountProperties", typeof(PosAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("PpsAccountProperties", typeof(PpsAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("PwtAccountProperties", typeof(PwtAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("RrdAccountProperties", typeof(RrdAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("RsdAccountProperties", typeof(RsdAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("SddAccountProperties", typeof(SddAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("SdsAccountProperties", typeof(SdsAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("StpAccountProperties", typeof(StpAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("UhsAccountProperties", typeof(UhsAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("UmiAccountProperties", typeof(UmiAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("UpgAccountProperties", typeof(UpgAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("DalsalorAccountProperties", typeof(DalsalorAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("DalsalorContractServiceAccountProperties", typeof(DalsalorContractServiceAccountProperties))]
        [System.Xml.Serialization.XmlElementAttribute("XpoAccountProperties", typeof(XpoAccountProperties))]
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
