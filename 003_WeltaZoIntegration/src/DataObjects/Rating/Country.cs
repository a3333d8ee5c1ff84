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
    [System.Xml.Serialization.XmlRootAttribute("country", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class Country
    {
        private string countryNameField;

        private string isoAlpha2Field;

        private string isoAlpha3Field;

        private string isoNumeric3Field;

        public string CountryName
        {
            get
            {
                return this.countryNameField;
            }
            set
            {
                this.countryNameField = value;
            }
        }

        public string IsoAlpha2
        {
            get
            {
                return this.isoAlpha2Field;
            }
            set
            {
                this.isoAlpha2Field = value;
            }
        }

        public string IsoAlpha3
        {
            get
            {
                return this.isoAlpha3Field;
            }
            set
            {
                this.isoAlpha3Field = value;
            }
        }

        public string IsoNumeric3
        {
            get
            {
                return this.isoNumeric3Field;
            }
            set
            {
                this.isoNumeric3Field = value;
            }
        }
    }
}
