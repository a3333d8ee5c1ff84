namespace WeltaZo.Integration.DataObjects.Rating
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("rateShopRequest", Namespace="http://WeltaZo.com/Rating.xsd", IsNullable=false)]
    public class RateShopRequest {
        
        private string siteNameField;
        
        private RateShopDates rateShopDatesField;
        
        private AddressInfo shipToField;
        
        private PackageInfo[] packageInfoField;
        
        private string rateShopGroupField;

        private RateShopType rateShopTypeField;

        /// <remarks/>
        public string SiteName {
            get {
                return this.siteNameField;
            }
            set {
                this.siteNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RateShopDates RateShopDates {
            get {
                return this.rateShopDatesField;
            }
            set {
                this.rateShopDatesField = value;
            }
        }
        
        /// <remarks/>
        public AddressInfo ShipTo {
            get {
                return this.shipToField;
            }
            set {
                this.shipToField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PackageInfo")]
        public PackageInfo[] PackageInfo {
            get {
                return this.packageInfoField;
            }
            set {
                this.packageInfoField = value;
            }
        }
        
        /// <remarks/>
        public string RateShopGroup {
            get {
                return this.rateShopGroupField;
            }
            set {
                this.rateShopGroupField = value;
            }
        }

        /// <remarks/>
        public RateShopType RateShopType
        {
            get { return this.rateShopTypeField; }
            set { this.rateShopTypeField = value; }
        }
    }
}
