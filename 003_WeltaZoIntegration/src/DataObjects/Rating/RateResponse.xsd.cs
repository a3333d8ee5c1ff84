namespace WeltaZo.Integration.DataObjects.Rating
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("rateResponse", Namespace="http://WeltaZo.com/Rating.xsd", IsNullable=false)]
    public class RateResponse {
        
        private PackageRate[] ratesField;
        
        private RatingResponse ratingResponseField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Rates")]
        public PackageRate[] Rates {
            get {
                return this.ratesField;
            }
            set {
                this.ratesField = value;
            }
        }

        /// <remarks/>
        public RatingResponse RatingResponse {
            get {
                return this.ratingResponseField;
            }
            set {
                this.ratingResponseField = value;
            }
        }
    }
}
