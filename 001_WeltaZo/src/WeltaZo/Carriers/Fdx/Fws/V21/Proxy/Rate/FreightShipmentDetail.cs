using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.ComponentModel;
using System.Web.Services;

namespace WeltaZo.Carriers.Fdx.Fws.V21.Proxy.Rate {
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [Serializable()]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/rate/v31")]
    public class FreightShipmentDetail {
        
        private string fedExFreightAccountNumberField;
        
        private ContactAndAddress fedExFreightBillingContactAndAddressField;
        
        private Party alternateBillingField;
        
        private FreightShipmentRoleType roleField;
        
        private bool roleFieldSpecified;
        
        private FreightCollectTermsType collectTermsTypeField;
        
        private bool collectTermsTypeFieldSpecified;
        
        private Money declaredValuePerUnitField;
        
        private string declaredValueUnitsField;
        
        private LiabilityCoverageDetail liabilityCoverageDetailField;
        
        private string[] couponsField;
        
        private string totalHandlingUnitsField;
        
        private decimal clientDiscountPercentField;
        
        private bool clientDiscountPercentFieldSpecified;
        
        private Weight palletWeightField;
        
        private Dimensions shipmentDimensionsField;
        
        private string commentField;
        
        private FreightSpecialServicePayment[] specialServicePaymentsField;
        
        private string hazardousMaterialsOfferorField;
        
        private FreightShipmentLineItem[] lineItemsField;
        
        [XmlElementAttribute(Order=0)]
        public string FedExFreightAccountNumber {
            get {
                return this.fedExFreightAccountNumberField;
            }
            set {
                this.fedExFreightAccountNumberField = value;
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public ContactAndAddress FedExFreightBillingContactAndAddress {
            get {
                return this.fedExFreightBillingContactAndAddressField;
            }
            set {
                this.fedExFreightBillingContactAndAddressField = value;
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public Party AlternateBilling {
            get {
                return this.alternateBillingField;
            }
            set {
                this.alternateBillingField = value;
            }
        }
        
        [XmlElementAttribute(Order=3)]
        public FreightShipmentRoleType Role {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool RoleSpecified {
            get {
                return this.roleFieldSpecified;
            }
            set {
                this.roleFieldSpecified = value;
            }
        }
        
        [XmlElementAttribute(Order=4)]
        public FreightCollectTermsType CollectTermsType {
            get {
                return this.collectTermsTypeField;
            }
            set {
                this.collectTermsTypeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool CollectTermsTypeSpecified {
            get {
                return this.collectTermsTypeFieldSpecified;
            }
            set {
                this.collectTermsTypeFieldSpecified = value;
            }
        }
        
        [XmlElementAttribute(Order=5)]
        public Money DeclaredValuePerUnit {
            get {
                return this.declaredValuePerUnitField;
            }
            set {
                this.declaredValuePerUnitField = value;
            }
        }
        
        [XmlElementAttribute(Order=6)]
        public string DeclaredValueUnits {
            get {
                return this.declaredValueUnitsField;
            }
            set {
                this.declaredValueUnitsField = value;
            }
        }
        
        [XmlElementAttribute(Order=7)]
        public LiabilityCoverageDetail LiabilityCoverageDetail {
            get {
                return this.liabilityCoverageDetailField;
            }
            set {
                this.liabilityCoverageDetailField = value;
            }
        }
        
        [XmlElementAttribute("Coupons", Order=8)]
        public string[] Coupons {
            get {
                return this.couponsField;
            }
            set {
                this.couponsField = value;
            }
        }
        
        [XmlElementAttribute(DataType="nonNegativeInteger", Order=9)]
        public string TotalHandlingUnits {
            get {
                return this.totalHandlingUnitsField;
            }
            set {
                this.totalHandlingUnitsField = value;
            }
        }
        
        [XmlElementAttribute(Order=10)]
        public decimal ClientDiscountPercent {
            get {
                return this.clientDiscountPercentField;
            }
            set {
                this.clientDiscountPercentField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool ClientDiscountPercentSpecified {
            get {
                return this.clientDiscountPercentFieldSpecified;
            }
            set {
                this.clientDiscountPercentFieldSpecified = value;
            }
        }
        
        [XmlElementAttribute(Order=11)]
        public Weight PalletWeight {
            get {
                return this.palletWeightField;
            }
            set {
                this.palletWeightField = value;
            }
        }
        
        [XmlElementAttribute(Order=12)]
        public Dimensions ShipmentDimensions {
            get {
                return this.shipmentDimensionsField;
            }
            set {
                this.shipmentDimensionsField = value;
            }
        }
        
        [XmlElementAttribute(Order=13)]
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        [XmlElementAttribute("SpecialServicePayments", Order=14)]
        public FreightSpecialServicePayment[] SpecialServicePayments {
            get {
                return this.specialServicePaymentsField;
            }
            set {
                this.specialServicePaymentsField = value;
            }
        }
        
        [XmlElementAttribute(Order=15)]
        public string HazardousMaterialsOfferor {
            get {
                return this.hazardousMaterialsOfferorField;
            }
            set {
                this.hazardousMaterialsOfferorField = value;
            }
        }

        [XmlElementAttribute("LineItems", Order = 16)]
        public FreightShipmentLineItem[] LineItems
        {
            get
            {
                return this.lineItemsField;
            }
            set
            {
                this.lineItemsField = value;
            }
        }
    }
}
