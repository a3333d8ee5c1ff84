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
    [System.Xml.Serialization.XmlRootAttribute("serviceInfo", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class ServiceInfo
    {
        public ServiceInfo()
        {
            this.isSaturdayDeliveryField = false;
        }
        private string siteNameField;

        private string carrierAbbreviationField;

        private string requestedServiceField;

        private string freightCompanyField;

        private ServiceInfoFreightDiscount freightDiscountField;

        private ServiceInfoFreightWeight freightWeightField;

        private ServiceInfoFreightShipmentMinimumRate freightShipmentMinimumRateField;

        private AccountIdentifier accountIdentifierField;

        private System.Nullable<bool> isSaturdayDeliveryField;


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

        public string RequestedService
        {
            get
            {
                return this.requestedServiceField;
            }
            set
            {
                this.requestedServiceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string FreightCompany
        {
            get
            {
                return this.freightCompanyField;
            }
            set
            {
                this.freightCompanyField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public ServiceInfoFreightDiscount FreightDiscount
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
        public ServiceInfoFreightWeight FreightWeight
        {
            get
            {
                return this.freightWeightField;
            }
            set
            {
                this.freightWeightField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public ServiceInfoFreightShipmentMinimumRate FreightShipmentMinimumRate
        {
            get
            {
                return this.freightShipmentMinimumRateField;
            }
            set
            {
                this.freightShipmentMinimumRateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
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

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<bool> IsSaturdayDelivery
        {
            get
            {
                return this.isSaturdayDeliveryField;
            }
            set
            {
                this.isSaturdayDeliveryField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WeltaZo.com/Rating.xsd")]
    public partial class ServiceInfoFreightDiscount
    {

        private decimal amountField;

        public decimal Amount
        {
            get
            {
                return this.amountField;
            }
            set
            {
                this.amountField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WeltaZo.com/Rating.xsd")]
    public partial class ServiceInfoFreightWeight
    {

        private decimal totalWeightField;

        public decimal TotalWeight
        {
            get
            {
                return this.totalWeightField;
            }
            set
            {
                this.totalWeightField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://WeltaZo.com/Rating.xsd")]
    public partial class ServiceInfoFreightShipmentMinimumRate
    {

        private decimal amountField;

        public decimal Amount
        {
            get
            {
                return this.amountField;
            }
            set
            {
                this.amountField = value;
            }
        }
    }
}
