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
    [System.Xml.Serialization.XmlRootAttribute("getCountryRequest", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class GetCountryRequest
    {

        private string inputField;

        private CountryIsoType countryIsoTypeField;

        public string Input
        {
            get
            {
                return this.inputField;
            }
            set
            {
                this.inputField = value;
            }
        }

        public CountryIsoType CountryIsoType
        {
            get
            {
                return this.countryIsoTypeField;
            }
            set
            {
                this.countryIsoTypeField = value;
            }
        }
    }
}
