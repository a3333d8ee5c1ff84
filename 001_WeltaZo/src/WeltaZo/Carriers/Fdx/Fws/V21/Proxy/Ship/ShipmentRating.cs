namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class ShipmentRating
    {
        
        private ReturnedRateType actualRateTypeField;

        private bool actualRateTypeFieldSpecified;
        
        private Money effectiveNetDiscountField;
        
        private ShipmentRateDetail[] shipmentRateDetailsField;
        
        [XmlElement(Order = 0)]
        public ReturnedRateType ActualRateType
        {
            get
            {
                return this.actualRateTypeField;
            }
            set
            {
                this.actualRateTypeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool ActualRateTypeSpecified
        {
            get
            {
                return this.actualRateTypeFieldSpecified;
            }
            set
            {
                this.actualRateTypeFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 1)]
        public Money EffectiveNetDiscount
        {
            get
            {
                return this.effectiveNetDiscountField;
            }
            set
            {
                this.effectiveNetDiscountField = value;
            }
        }
        
        [XmlElement("ShipmentRateDetails", Order = 2)]
        public ShipmentRateDetail[] ShipmentRateDetails
        {
            get
            {
                return this.shipmentRateDetailsField;
            }
            set
            {
                this.shipmentRateDetailsField = value;
            }
        }
    }
}
