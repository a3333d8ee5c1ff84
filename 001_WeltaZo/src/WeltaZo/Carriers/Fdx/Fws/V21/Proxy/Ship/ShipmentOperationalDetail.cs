namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class ShipmentOperationalDetail
    {
        
        private string ursaPrefixCodeField;
        
        private string ursaSuffixCodeField;
        
        private string originLocationIdField;
        
        private int originLocationNumberField;

        private bool originLocationNumberFieldSpecified;
        
        private string originServiceAreaField;
        
        private string destinationLocationIdField;
        
        private int destinationLocationNumberField;

        private bool destinationLocationNumberFieldSpecified;
        
        private string destinationServiceAreaField;
        
        private string destinationLocationStateOrProvinceCodeField;
        
        private System.DateTime deliveryDateField;

        private bool deliveryDateFieldSpecified;
        
        private DayOfWeekType deliveryDayField;

        private bool deliveryDayFieldSpecified;
        
        private System.DateTime publishedDeliveryTimeField;

        private bool publishedDeliveryTimeFieldSpecified;
        
        private System.DateTime commitDateField;

        private bool commitDateFieldSpecified;
        
        private DayOfWeekType commitDayField;

        private bool commitDayFieldSpecified;
        
        private TransitTimeType transitTimeField;

        private bool transitTimeFieldSpecified;
        
        private TransitTimeType maximumTransitTimeField;

        private bool maximumTransitTimeFieldSpecified;
        
        private TransitTimeType customTransitTimeField;

        private bool customTransitTimeFieldSpecified;
        
        private bool ineligibleForMoneyBackGuaranteeField;

        private bool ineligibleForMoneyBackGuaranteeFieldSpecified;
        
        private GroundDeliveryEligibilityType[] deliveryEligibilitiesField;
        
        private string astraPlannedServiceLevelField;
        
        private string astraDescriptionField;
        
        private string postalCodeField;
        
        private string stateOrProvinceCodeField;
        
        private string countryCodeField;
        
        private string airportIdField;
        
        private string serviceCodeField;
        
        private string packagingCodeField;
        
        private string scacField;
        
        [XmlElement(Order = 0)]
        public string UrsaPrefixCode
        {
            get
            {
                return this.ursaPrefixCodeField;
            }
            set
            {
                this.ursaPrefixCodeField = value;
            }
        }
        
        [XmlElement(Order = 1)]
        public string UrsaSuffixCode
        {
            get
            {
                return this.ursaSuffixCodeField;
            }
            set
            {
                this.ursaSuffixCodeField = value;
            }
        }
        
        [XmlElement(Order = 2)]
        public string OriginLocationId
        {
            get
            {
                return this.originLocationIdField;
            }
            set
            {
                this.originLocationIdField = value;
            }
        }
        
        [XmlElement(Order = 3)]
        public int OriginLocationNumber
        {
            get
            {
                return this.originLocationNumberField;
            }
            set
            {
                this.originLocationNumberField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool OriginLocationNumberSpecified
        {
            get
            {
                return this.originLocationNumberFieldSpecified;
            }
            set
            {
                this.originLocationNumberFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 4)]
        public string OriginServiceArea
        {
            get
            {
                return this.originServiceAreaField;
            }
            set
            {
                this.originServiceAreaField = value;
            }
        }
        
        [XmlElement(Order = 5)]
        public string DestinationLocationId
        {
            get
            {
                return this.destinationLocationIdField;
            }
            set
            {
                this.destinationLocationIdField = value;
            }
        }
        
        [XmlElement(Order = 6)]
        public int DestinationLocationNumber
        {
            get
            {
                return this.destinationLocationNumberField;
            }
            set
            {
                this.destinationLocationNumberField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool DestinationLocationNumberSpecified
        {
            get
            {
                return this.destinationLocationNumberFieldSpecified;
            }
            set
            {
                this.destinationLocationNumberFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 7)]
        public string DestinationServiceArea
        {
            get
            {
                return this.destinationServiceAreaField;
            }
            set
            {
                this.destinationServiceAreaField = value;
            }
        }
        
        [XmlElement(Order = 8)]
        public string DestinationLocationStateOrProvinceCode
        {
            get
            {
                return this.destinationLocationStateOrProvinceCodeField;
            }
            set
            {
                this.destinationLocationStateOrProvinceCodeField = value;
            }
        }
        
        [XmlElement(DataType="date", Order = 9)]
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
        
        [XmlIgnoreAttribute()]
        public bool DeliveryDateSpecified
        {
            get
            {
                return this.deliveryDateFieldSpecified;
            }
            set
            {
                this.deliveryDateFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 10)]
        public DayOfWeekType DeliveryDay
        {
            get
            {
                return this.deliveryDayField;
            }
            set
            {
                this.deliveryDayField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool DeliveryDaySpecified
        {
            get
            {
                return this.deliveryDayFieldSpecified;
            }
            set
            {
                this.deliveryDayFieldSpecified = value;
            }
        }
        
        [XmlElement(DataType="time", Order = 11)]
        public System.DateTime PublishedDeliveryTime
        {
            get
            {
                return this.publishedDeliveryTimeField;
            }
            set
            {
                this.publishedDeliveryTimeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool PublishedDeliveryTimeSpecified
        {
            get
            {
                return this.publishedDeliveryTimeFieldSpecified;
            }
            set
            {
                this.publishedDeliveryTimeFieldSpecified = value;
            }
        }
        
        [XmlElement(DataType="date", Order = 12)]
        public System.DateTime CommitDate
        {
            get
            {
                return this.commitDateField;
            }
            set
            {
                this.commitDateField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool CommitDateSpecified
        {
            get
            {
                return this.commitDateFieldSpecified;
            }
            set
            {
                this.commitDateFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 13)]
        public DayOfWeekType CommitDay
        {
            get
            {
                return this.commitDayField;
            }
            set
            {
                this.commitDayField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool CommitDaySpecified
        {
            get
            {
                return this.commitDayFieldSpecified;
            }
            set
            {
                this.commitDayFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 14)]
        public TransitTimeType TransitTime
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
        
        [XmlIgnoreAttribute()]
        public bool TransitTimeSpecified
        {
            get
            {
                return this.transitTimeFieldSpecified;
            }
            set
            {
                this.transitTimeFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 15)]
        public TransitTimeType MaximumTransitTime
        {
            get
            {
                return this.maximumTransitTimeField;
            }
            set
            {
                this.maximumTransitTimeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool MaximumTransitTimeSpecified
        {
            get
            {
                return this.maximumTransitTimeFieldSpecified;
            }
            set
            {
                this.maximumTransitTimeFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 16)]
        public TransitTimeType CustomTransitTime
        {
            get
            {
                return this.customTransitTimeField;
            }
            set
            {
                this.customTransitTimeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool CustomTransitTimeSpecified
        {
            get
            {
                return this.customTransitTimeFieldSpecified;
            }
            set
            {
                this.customTransitTimeFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 17)]
        public bool IneligibleForMoneyBackGuarantee
        {
            get
            {
                return this.ineligibleForMoneyBackGuaranteeField;
            }
            set
            {
                this.ineligibleForMoneyBackGuaranteeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool IneligibleForMoneyBackGuaranteeSpecified
        {
            get
            {
                return this.ineligibleForMoneyBackGuaranteeFieldSpecified;
            }
            set
            {
                this.ineligibleForMoneyBackGuaranteeFieldSpecified = value;
            }
        }
        
        [XmlElement("DeliveryEligibilities", Order = 18)]
        public GroundDeliveryEligibilityType[] DeliveryEligibilities
        {
            get
            {
                return this.deliveryEligibilitiesField;
            }
            set
            {
                this.deliveryEligibilitiesField = value;
            }
        }
        
        [XmlElement(Order = 19)]
        public string AstraPlannedServiceLevel
        {
            get
            {
                return this.astraPlannedServiceLevelField;
            }
            set
            {
                this.astraPlannedServiceLevelField = value;
            }
        }
        
        [XmlElement(Order = 20)]
        public string AstraDescription
        {
            get
            {
                return this.astraDescriptionField;
            }
            set
            {
                this.astraDescriptionField = value;
            }
        }
        
        [XmlElement(Order = 21)]
        public string PostalCode
        {
            get
            {
                return this.postalCodeField;
            }
            set
            {
                this.postalCodeField = value;
            }
        }
        
        [XmlElement(Order = 22)]
        public string StateOrProvinceCode
        {
            get
            {
                return this.stateOrProvinceCodeField;
            }
            set
            {
                this.stateOrProvinceCodeField = value;
            }
        }
        
        [XmlElement(Order = 23)]
        public string CountryCode
        {
            get
            {
                return this.countryCodeField;
            }
            set
            {
                this.countryCodeField = value;
            }
        }
        
        [XmlElement(Order = 24)]
        public string AirportId
        {
            get
            {
                return this.airportIdField;
            }
            set
            {
                this.airportIdField = value;
            }
        }
        
        [XmlElement(Order = 25)]
        public string ServiceCode
        {
            get
            {
                return this.serviceCodeField;
            }
            set
            {
                this.serviceCodeField = value;
            }
        }
        
        [XmlElement(Order = 26)]
        public string PackagingCode
        {
            get
            {
                return this.packagingCodeField;
            }
            set
            {
                this.packagingCodeField = value;
            }
        }
        
        [XmlElement(Order = 27)]
        public string Scac
        {
            get
            {
                return this.scacField;
            }
            set
            {
                this.scacField = value;
            }
        }
    }
}
