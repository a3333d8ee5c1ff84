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
    [System.Xml.Serialization.XmlRootAttribute("packageRateResponse", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class PackageRateResponse
    {

        private PackageRate packageRateField;

        private RatingResponse ratingResponseField;

        public PackageRate PackageRate
        {
            get
            {
                return this.packageRateField;
            }
            set
            {
                this.packageRateField = value;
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
