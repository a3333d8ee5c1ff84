using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace WeltaZo.Integration.DataObjects.Rating
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("zone", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class Zone
    {

        private int zoneNumberField;

        public int ZoneNumber
        {
            get
            {
                return this.zoneNumberField;
            }
            set
            {
                this.zoneNumberField = value;
            }
        }
    }
}
