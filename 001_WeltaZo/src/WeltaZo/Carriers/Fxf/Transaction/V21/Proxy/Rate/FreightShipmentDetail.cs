using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    public class FreightShipmentDetail
    {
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

        [XmlElement(Order = 0)]
        public string FedExFreightAccountNumber
        {
            get
            {
                return this.fedExFreightAccountNumberField;
            }
            set
            {
                this.fedExFreightAccountNumberField = value;
            }
        }

        [XmlElement(Order = 1)]
        public ContactAndAddress FedExFreightBillingContactAndAddress
        {
            get
            {
                return this.fedExFreightBillingContactAndAddressField;
            }
            set
            {
                this.fedExFreightBillingContactAndAddressField = value;
            }
        }

        [XmlElement(Order = 2)]
        public Party AlternateBilling
        {
            get
            {
                return this.alternateBillingField;
            }
            set
            {
                this.alternateBillingField = value;
            }
        }

        [XmlElement(Order = 3)]
        public FreightShipmentRoleType Role
        {
            get
            {
                return this.roleField;
            }
            set
            {
                this.roleField = value;
            }
        }

        [XmlIgnore]
        public bool RoleSpecified
        {
            get
            {
                return this.roleFieldSpecified;
            }
            set
            {
                this.roleFieldSpecified = value;
            }
        }

        [XmlElement(Order = 4)]
        public FreightCollectTermsType CollectTermsType
        {
            get
            {
                return this.collectTermsTypeField;
            }
            set
            {
                this.collectTermsTypeField = value;
            }
        }

        [XmlIgnore]
        public bool CollectTermsTypeSpecified
        {
            get
            {
                return this.collectTermsTypeFieldSpecified;
            }
            set
            {
                this.collectTermsTypeFieldSpecified = value;
            }
        }

        [XmlElement(Order = 5)]
        public Money DeclaredValuePerUnit
        {
            get
            {
                return this.declaredValuePerUnitField;
            }
            set
            {
                this.declaredValuePerUnitField = value;
            }
        }

        [XmlElement(Order = 6)]
        public string DeclaredValueUnits
        {
            get
            {
                return this.declaredValueUnitsField;
            }
            set
            {
                this.declaredValueUnitsField = value;
            }
        }

        [XmlElement(Order = 7)]
        public LiabilityCoverageDetail LiabilityCoverageDetail
        {
            get
            {
                return this.liabilityCoverageDetailField;
            }
            set
            {
                this.liabilityCoverageDetailField = value;
            }
        }

        [XmlElement("Coupons", Order = 8)]
        public string[] Coupons
        {
            get
            {
                return this.couponsField;
            }
            set
            {
                this.couponsField = value;
            }
        }

        [XmlElement(DataType = "nonNegativeInteger", Order = 9)]
        public string TotalHandlingUnits
        {
            get
            {
                return this.totalHandlingUnitsField;
            }
            set
            {
                this.totalHandlingUnitsField = value;
            }
        }

        [XmlElement(Order = 10)]
        public decimal ClientDiscountPercent
        {
            get
            {
                return this.clientDiscountPercentField;
            }
            set
            {
                this.clientDiscountPercentField = value;
            }
        }

        [XmlIgnore]
        public bool ClientDiscountPercentSpecified
        {
            get
            {
                return this.clientDiscountPercentFieldSpecified;
            }
            set
            {
                this.clientDiscountPercentFieldSpecified = value;
            }
        }

        [XmlElement(Order = 11)]
        public Weight PalletWeight
        {
            get
            {
                return this.palletWeightField;
            }
            set
            {
                this.palletWeightField = value;
            }
        }

        [XmlElement(Order = 12)]
        public Dimensions ShipmentDimensions
        {
            get
            {
                return this.shipmentDimensionsField;
            }
            set
            {
                this.shipmentDimensionsField = value;
            }
        }

        [XmlElement(Order = 13)]
        public string Comment
        {
            get
            {
                return this.commentField;
            }
            set
            {
                this.commentField = value;
            }
        }

        [XmlElement("SpecialServicePayments", Order = 14)]
        public FreightSpecialServicePayment[] SpecialServicePayments
        {
            get
            {
                return this.specialServicePaymentsField;
            }
            set
            {
                this.specialServicePaymentsField = value;
            }
        }

        [XmlElement(Order = 15)]
        public string HazardousMaterialsOfferor
        {
            get
            {
                return this.hazardousMaterialsOfferorField;
            }
            set
            {
                this.hazardousMaterialsOfferorField = value;
            }
        }

        [XmlElement("LineItems", Order = 16)]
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
