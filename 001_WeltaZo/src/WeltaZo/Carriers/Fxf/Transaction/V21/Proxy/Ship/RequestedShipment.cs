using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class RequestedShipment
    {
        private string shipTimestampField;

        private DropoffType dropoffTypeField;

        private string serviceTypeField;

        private string packagingTypeField;

        private ShipmentManifestDetail manifestDetailField;

        private Weight totalWeightField;

        private Money totalInsuredValueField;

        private string preferredCurrencyField;

        private ShipmentAuthorizationDetail shipmentAuthorizationDetailField;

        private Party shipperField;

        private Party recipientField;

        private string recipientLocationNumberField;

        private ContactAndAddress originField;

        private Party soldToField;

        private Payment shippingChargesPaymentField;

        private ShipmentSpecialServicesRequested specialServicesRequestedField;

        private ExpressFreightDetail expressFreightDetailField;

        private FreightShipmentDetail freightShipmentDetailField;

        private string deliveryInstructionsField;

        private VariableHandlingChargeDetail variableHandlingChargeDetailField;

        private CustomsClearanceDetail customsClearanceDetailField;

        private PickupDetail pickupDetailField;

        private SmartPostShipmentDetail smartPostDetailField;

        private bool blockInsightVisibilityField;

        private bool blockInsightVisibilityFieldSpecified;

        private LabelSpecification labelSpecificationField;

        private ShippingDocumentSpecification shippingDocumentSpecificationField;

        private RateRequestType[] rateRequestTypesField;

        private EdtRequestType edtRequestTypeField;

        private bool edtRequestTypeFieldSpecified;

        private TrackingId masterTrackingIdField;

        private string packageCountField;

        private DangerousGoodsDetail[] configurationDataField;

        private RequestedPackageLineItem[] requestedPackageLineItemsField;

        [XmlElementAttribute(Order = 0)]
        public string ShipTimestamp
        {
            get { return shipTimestampField; }
            set { shipTimestampField = value; }
        }

        [XmlElementAttribute(Order = 1)]
        public DropoffType DropoffType
        {
            get { return dropoffTypeField; }
            set { dropoffTypeField = value; }
        }

        [XmlElementAttribute(Order = 2)]
        public string ServiceType
        {
            get { return serviceTypeField; }
            set { serviceTypeField = value; }
        }

        [XmlElementAttribute(Order = 3)]
        public string PackagingType
        {
            get { return packagingTypeField; }
            set { packagingTypeField = value; }
        }

        [XmlElementAttribute(Order = 4)]
        public ShipmentManifestDetail ManifestDetail
        {
            get { return manifestDetailField; }
            set { manifestDetailField = value; }
        }

        [XmlElementAttribute(Order = 5)]
        public Weight TotalWeight
        {
            get { return totalWeightField; }
            set { totalWeightField = value; }
        }

        [XmlElementAttribute(Order = 6)]
        public Money TotalInsuredValue
        {
            get { return totalInsuredValueField; }
            set { totalInsuredValueField = value; }
        }

        [XmlElementAttribute(Order = 7)]
        public string PreferredCurrency
        {
            get { return preferredCurrencyField; }
            set { preferredCurrencyField = value; }
        }

        [XmlElementAttribute(Order = 8)]
        public ShipmentAuthorizationDetail ShipmentAuthorizationDetail
        {
            get { return shipmentAuthorizationDetailField; }
            set { shipmentAuthorizationDetailField = value; }
        }

        [XmlElementAttribute(Order = 9)]
        public Party Shipper
        {
            get { return shipperField; }
            set { shipperField = value; }
        }

        [XmlElementAttribute(Order = 10)]
        public Party Recipient
        {
            get { return recipientField; }
            set { recipientField = value; }
        }

        [XmlElementAttribute(Order = 11)]
        public string RecipientLocationNumber
        {
            get { return recipientLocationNumberField; }
            set { recipientLocationNumberField = value; }
        }

        [XmlElementAttribute(Order = 12)]
        public ContactAndAddress Origin
        {
            get { return originField; }
            set { originField = value; }
        }

        [XmlElementAttribute(Order = 13)]
        public Party SoldTo
        {
            get { return soldToField; }
            set { soldToField = value; }
        }

        [XmlElementAttribute(Order = 14)]
        public Payment ShippingChargesPayment
        {
            get { return shippingChargesPaymentField; }
            set { shippingChargesPaymentField = value; }
        }

        [XmlElementAttribute(Order = 15)]
        public ShipmentSpecialServicesRequested SpecialServicesRequested
        {
            get { return specialServicesRequestedField; }
            set { specialServicesRequestedField = value; }
        }

        [XmlElementAttribute(Order = 16)]
        public ExpressFreightDetail ExpressFreightDetail
        {
            get { return expressFreightDetailField; }
            set { expressFreightDetailField = value; }
        }

        [XmlElementAttribute(Order = 17)]
        public FreightShipmentDetail FreightShipmentDetail
        {
            get { return freightShipmentDetailField; }
            set { freightShipmentDetailField = value; }
        }

        [XmlElementAttribute(Order = 18)]
        public string DeliveryInstructions
        {
            get { return deliveryInstructionsField; }
            set { deliveryInstructionsField = value; }
        }

        [XmlElementAttribute(Order = 19)]
        public VariableHandlingChargeDetail VariableHandlingChargeDetail
        {
            get { return variableHandlingChargeDetailField; }
            set { variableHandlingChargeDetailField = value; }
        }

        [XmlElementAttribute(Order = 20)]
        public CustomsClearanceDetail CustomsClearanceDetail
        {
            get { return customsClearanceDetailField; }
            set { customsClearanceDetailField = value; }
        }

        [XmlElementAttribute(Order = 21)]
        public PickupDetail PickupDetail
        {
            get { return pickupDetailField; }
            set { pickupDetailField = value; }
        }

        [XmlElementAttribute(Order = 22)]
        public SmartPostShipmentDetail SmartPostDetail
        {
            get { return smartPostDetailField; }
            set { smartPostDetailField = value; }
        }

        [XmlElementAttribute(Order = 23)]
        public bool BlockInsightVisibility
        {
            get { return blockInsightVisibilityField; }
            set { blockInsightVisibilityField = value; }
        }

        [XmlIgnoreAttribute()]
        public bool BlockInsightVisibilitySpecified
        {
            get { return blockInsightVisibilityFieldSpecified; }
            set { blockInsightVisibilityFieldSpecified = value; }
        }

        [XmlElementAttribute(Order = 24)]
        public LabelSpecification LabelSpecification
        {
            get { return labelSpecificationField; }
            set { labelSpecificationField = value; }
        }

        [XmlElementAttribute(Order = 25)]
        public ShippingDocumentSpecification ShippingDocumentSpecification
        {
            get { return shippingDocumentSpecificationField; }
            set { shippingDocumentSpecificationField = value; }
        }

        [XmlElementAttribute("RateRequestTypes", Order = 26)]
        public RateRequestType[] RateRequestTypes
        {
            get { return rateRequestTypesField; }
            set { rateRequestTypesField = value; }
        }

        [XmlElementAttribute(Order = 27)]
        public EdtRequestType EdtRequestType
        {
            get { return edtRequestTypeField; }
            set { edtRequestTypeField = value; }
        }

        [XmlIgnoreAttribute()]
        public bool EdtRequestTypeSpecified
        {
            get { return edtRequestTypeFieldSpecified; }
            set { edtRequestTypeFieldSpecified = value; }
        }

        [XmlElementAttribute(Order = 28)]
        public TrackingId MasterTrackingId
        {
            get { return masterTrackingIdField; }
            set { masterTrackingIdField = value; }
        }

        [XmlElementAttribute(DataType = "nonNegativeInteger", Order = 29)]
        public string PackageCount
        {
            get { return packageCountField; }
            set { packageCountField = value; }
        }

        [XmlArrayAttribute(Order = 30)]
        [XmlArrayItemAttribute("DangerousGoodsPackageConfigurations", IsNullable = false)]
        public DangerousGoodsDetail[] ConfigurationData
        {
            get { return configurationDataField; }
            set { configurationDataField = value; }
        }

        [XmlElementAttribute("RequestedPackageLineItems", Order = 31)]
        public RequestedPackageLineItem[] RequestedPackageLineItems
        {
            get { return requestedPackageLineItemsField; }
            set { requestedPackageLineItemsField = value; }
        }
    }
}
