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
    public partial class PackageRate
    {
        private string siteNameField;

        private string carrierAbbreviationField;

        private string carrierServiceCodeField;

        private string carrierServiceDescriptionField;

        private string siteServiceCodeField;

        private string siteServiceDescriptionField;

        private int serviceLevelField;

        private System.DateTime shipDateField;

        private decimal pubRateField;

        private decimal negRateField;

        private Zone zoneField;

        private string routeCodeField;

        private PackageWeight packageWeightField;

        private AccountIdentifier accountIdentifierField;

        private bool isFreightRateField;

        private string freightClassField;

        private System.Nullable<decimal> freightMinimumChargeField;

        private System.Nullable<decimal> freightDiscountField;

        private System.Nullable<decimal> freightRatePerHundredField;

        private System.Nullable<decimal> freightTotalWeightField;

        private System.Nullable<decimal> freightDeficitWeightField;

        private System.Nullable<decimal> freightDeficitRatePerHundredField;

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

        public string CarrierAbbreviation
        {
            get
            {
                return this.carrierAbbreviationField;
            }
            set
            {
                this.carrierAbbreviationField = value;
            }
        }

        public string CarrierServiceCode
        {
            get
            {
                return this.carrierServiceCodeField;
            }
            set
            {
                this.carrierServiceCodeField = value;
            }
        }

        public string CarrierServiceDescription
        {
            get
            {
                return this.carrierServiceDescriptionField;
            }
            set
            {
                this.carrierServiceDescriptionField = value;
            }
        }

        public string SiteServiceCode
        {
            get
            {
                return this.siteServiceCodeField;
            }
            set
            {
                this.siteServiceCodeField = value;
            }
        }

        public string SiteServiceDescription
        {
            get
            {
                return this.siteServiceDescriptionField;
            }
            set
            {
                this.siteServiceDescriptionField = value;
            }
        }

        public int ServiceLevel
        {
            get
            {
                return this.serviceLevelField;
            }
            set
            {
                this.serviceLevelField = value;
            }
        }

        public System.DateTime ShipDate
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

        public decimal PubRate
        {
            get
            {
                return this.pubRateField;
            }
            set
            {
                this.pubRateField = value;
            }
        }

        public decimal NegRate
        {
            get
            {
                return this.negRateField;
            }
            set
            {
                this.negRateField = value;
            }
        }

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

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string RouteCode
        {
            get
            {
                return this.routeCodeField;
            }
            set
            {
                this.routeCodeField = value;
            }
        }

        public PackageWeight PackageWeight
        {
            get
            {
                return this.packageWeightField;
            }
            set
            {
                this.packageWeightField = value;
            }
        }

        public AccountIdentifier AccountIdentifier
        {
            get
            {
                return this.accountIdentifierField;
            }
            set
            {
                this.accountIdentifierField = value;
            }
        }

        public bool IsFreightRate
        {
            get
            {
                return this.isFreightRateField;
            }
            set
            {
                this.isFreightRateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string FreightClass
        {
            get
            {
                return this.freightClassField;
            }
            set
            {
                this.freightClassField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> FreightMinimumCharge
        {
            get
            {
                return this.freightMinimumChargeField;
            }
            set
            {
                this.freightMinimumChargeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> FreightDiscount
        {
            get
            {
                return this.freightDiscountField;
            }
            set
            {
                this.freightDiscountField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> FreightRatePerHundred
        {
            get
            {
                return this.freightRatePerHundredField;
            }
            set
            {
                this.freightRatePerHundredField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> FreightTotalWeight
        {
            get
            {
                return this.freightTotalWeightField;
            }
            set
            {
                this.freightTotalWeightField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> FreightDeficitWeight
        {
            get
            {
                return this.freightDeficitWeightField;
            }
            set
            {
                this.freightDeficitWeightField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> FreightDeficitRatePerHundred
        {
            get
            {
                return this.freightDeficitRatePerHundredField;
            }
            set
            {
                this.freightDeficitRatePerHundredField = value;
            }
        }
    }
}
