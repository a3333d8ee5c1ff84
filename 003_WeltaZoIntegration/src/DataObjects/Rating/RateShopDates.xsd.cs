namespace WeltaZo.Integration.DataObjects.Rating
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("rateShopDates", Namespace="http://WeltaZo.com/Rating.xsd", IsNullable=false)]
    public class RateShopDates {
        
        private RateShopDate shipDateField;
        
        private RateShopDate inhandDateField;
        
        private bool includeDefaultServiceLevelField;
        
        /// <remarks/>
        public RateShopDates() {
            this.includeDefaultServiceLevelField = true;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RateShopDate ShipDate {
            get {
                return this.shipDateField;
            }
            set {
                this.shipDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RateShopDate InhandDate {
            get {
                return this.inhandDateField;
            }
            set {
                this.inhandDateField = value;
            }
        }
        
        /// <remarks/>
        public bool IncludeDefaultServiceLevel {
            get {
                return this.includeDefaultServiceLevelField;
            }
            set {
                this.includeDefaultServiceLevelField = value;
            }
        }
    }
}
