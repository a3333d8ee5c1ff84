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
    [System.Xml.Serialization.XmlRootAttribute("getCountryResponse", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class GetCountryResponse
    {

        private Country countryField;

        private RatingResponse ratingResponseField;

        public Country Country
        {
            get
            {
                return this.countryField;
            }
            set
            {
                this.countryField = value;
            }
        }

        public RatingResponse RatingResponse
        {
            get
            {
                return this.ratingResponseField;
            }
            set
            {
                this.ratingResponseField = value;
            }
        }
    }
}
