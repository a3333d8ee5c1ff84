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
    [System.Xml.Serialization.XmlRootAttribute("rateShopResponse", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class RateShopResponse
    {

        private PackageRate rateShopRateField;

        private RatingResponse ratingResponseField;

        public PackageRate RateShopRate
        {
            get
            {
                return this.rateShopRateField;
            }
            set
            {
                this.rateShopRateField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("rateShopExtendedResponse", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class RateShopExtendedResponse
    {

        private PackageRate[] rateShopRatesField;

        private RatingResponse ratingResponseField;

        [System.Xml.Serialization.XmlElementAttribute("RateShopRates")]
        public PackageRate[] RateShopRates
        {
            get
            {
                return this.rateShopRatesField;
            }
            set
            {
                this.rateShopRatesField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("specialServiceRateResponse", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class SpecialServiceRateResponse
    {

        private SpecialServiceRate[] specialServiceRatesField;

        private RatingResponse ratingResponseField;

        [System.Xml.Serialization.XmlElementAttribute("SpecialServiceRates")]
        public SpecialServiceRate[] SpecialServiceRates
        {
            get
            {
                return this.specialServiceRatesField;
            }
            set
            {
                this.specialServiceRatesField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getZoneResponse", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class GetZoneResponse
    {

        private Zone zoneField;

        private RatingResponse ratingResponseField;

        public Zone Zone
        {
            get
            {
                return this.zoneField;
            }
            set
            {
                this.zoneField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("shipWeightResponse", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class ShipWeightResponse
    {

        private PackageWeight shipWeightField;

        private RatingResponse ratingResponseField;

        public PackageWeight ShipWeight
        {
            get
            {
                return this.shipWeightField;
            }
            set
            {
                this.shipWeightField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("transitTime", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class TransitTime
    {

        private int daysField;

        private System.DateTime deliveryDateField;

        public int Days
        {
            get
            {
                return this.daysField;
            }
            set
            {
                this.daysField = value;
            }
        }

        public System.DateTime DeliveryDate
        {
            get
            {
                return this.deliveryDateField;
            }
            set
            {
                this.deliveryDateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("transitTimeResponse", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class TransitTimeResponse
    {

        private TransitTime transitTimeField;

        private RatingResponse ratingResponseField;

        public TransitTime TransitTime
        {
            get
            {
                return this.transitTimeField;
            }
            set
            {
                this.transitTimeField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("packageRateRequest", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class PackageRateRequest
    {

        private string siteNameField;

        private AddressInfo shipToField;

        private ServiceInfo serviceInfoField;

        private PackageInfo packageInfoField;

        private System.Nullable<System.DateTime> shipDateField;

        public string SiteName
        {
            get
            {
                return this.siteNameField;
            }
            set
            {
                this.siteNameField = value;
            }
        }

        public AddressInfo ShipTo
        {
            get
            {
                return this.shipToField;
            }
            set
            {
                this.shipToField = value;
            }
        }

        public ServiceInfo ServiceInfo
        {
            get
            {
                return this.serviceInfoField;
            }
            set
            {
                this.serviceInfoField = value;
            }
        }

        public PackageInfo PackageInfo
        {
            get
            {
                return this.packageInfoField;
            }
            set
            {
                this.packageInfoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> ShipDate
        {
            get
            {
                return this.shipDateField;
            }
            set
            {
                this.shipDateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("rateRequest", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class RateRequest
    {

        private AddressInfo shipToField;

        private ServiceInfo[] serviceInfoField;

        private PackageInfo[] packageInfoField;

        private RateShopDates datesField;

        public AddressInfo ShipTo
        {
            get
            {
                return this.shipToField;
            }
            set
            {
                this.shipToField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ServiceInfo")]
        public ServiceInfo[] ServiceInfo
        {
            get
            {
                return this.serviceInfoField;
            }
            set
            {
                this.serviceInfoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PackageInfo")]
        public PackageInfo[] PackageInfo
        {
            get
            {
                return this.packageInfoField;
            }
            set
            {
                this.packageInfoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public RateShopDates Dates
        {
            get
            {
                return this.datesField;
            }
            set
            {
                this.datesField = value;
            }
        }
    }
}
