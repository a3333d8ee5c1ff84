#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Shipping {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("packageRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class PackageRequest {
        
        private Package packageField;
        
        private PackageShippingAttributes packageShippingAttributesField;
        
        /// <remarks/>
        public Package Package {
            get {
                return this.packageField;
            }
            set {
                this.packageField = value;
            }
        }
        
        /// <remarks/>
        public PackageShippingAttributes PackageShippingAttributes {
            get {
                return this.packageShippingAttributesField;
            }
            set {
                this.packageShippingAttributesField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("createShipmentRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class CreateShipmentRequest {
        
        private Shipment shipmentField;
        
        private CreateShipmentBehavior createShipmentBehaviorField;
        
        /// <remarks/>
        public Shipment Shipment {
            get {
                return this.shipmentField;
            }
            set {
                this.shipmentField = value;
            }
        }
        
        /// <remarks/>
        public CreateShipmentBehavior CreateShipmentBehavior {
            get {
                return this.createShipmentBehaviorField;
            }
            set {
                this.createShipmentBehaviorField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("setShippingServiceRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class SetShippingServiceRequest {
        
        private ShipmentIdentifier shipmentIdentifierField;
        
        private RequestedService requestedServiceField;
        
        private AccountIdentifier accountIdentifierField;
        
        /// <remarks/>
        public ShipmentIdentifier ShipmentIdentifier {
            get {
                return this.shipmentIdentifierField;
            }
            set {
                this.shipmentIdentifierField = value;
            }
        }
        
        /// <remarks/>
        public RequestedService RequestedService {
            get {
                return this.requestedServiceField;
            }
            set {
                this.requestedServiceField = value;
            }
        }
        
        /// <remarks/>
        public AccountIdentifier AccountIdentifier {
            get {
                return this.accountIdentifierField;
            }
            set {
                this.accountIdentifierField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("rateShopShipmentRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class RateShopShipmentRequest {
        
        private Shipment shipmentField;
        
        /// <remarks/>
        public Shipment Shipment {
            get {
                return this.shipmentField;
            }
            set {
                this.shipmentField = value;
            }
        }
        
        private RateShopShipmentOptions rateShopShipmentOptionsField;
        
        /// <remarks/>
        public RateShopShipmentOptions RateShopShipmentOptions {
            get {
                return this.rateShopShipmentOptionsField;
            }
            set {
                this.rateShopShipmentOptionsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("rateShopShipmentResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class RateShopShipmentResponse {
        
        private ShippingResponse shippingResponseField;
        
        private SiteService shippingServiceField;
        
        private CarrierLabel[] carrierLabelField;
        
        /// <remarks/>
        public ShippingResponse ShippingResponse {
            get {
                return this.shippingResponseField;
            }
            set {
                this.shippingResponseField = value;
            }
        }
        
        /// <remarks/>
        public SiteService ShippingService {
            get {
                return this.shippingServiceField;
            }
            set {
                this.shippingServiceField = value;
            }
        }
        
        /// <remarks/>
        public CarrierLabel[] CarrierLabel {
            get {
                return this.carrierLabelField;
            }
            set {
                this.carrierLabelField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("swogRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class SwogRequest {
        
        private PackageIdentifier packageIdentifierField;
        
        private SwogOrder swogOrderField;
        
        /// <remarks/>
        public PackageIdentifier PackageIdentifier {
            get {
                return this.packageIdentifierField;
            }
            set {
                this.packageIdentifierField = value;
            }
        }
        
        /// <remarks/>
        public SwogOrder SwogOrder {
            get {
                return this.swogOrderField;
            }
            set {
                this.swogOrderField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("deletePackageRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class DeletePackageRequest {
        
        private PackageIdentifier packageIdentifierField;
        
        /// <remarks/>
        public PackageIdentifier PackageIdentifier {
            get {
                return this.packageIdentifierField;
            }
            set {
                this.packageIdentifierField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("deleteShipmentRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class DeleteShipmentRequest {
        
        private ShipmentIdentifier shipmentIdentifierField;
        
        /// <remarks/>
        public ShipmentIdentifier ShipmentIdentifier {
            get {
                return this.shipmentIdentifierField;
            }
            set {
                this.shipmentIdentifierField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("shipRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class ShipRequest {
        
        private ShipShipmentBehavior shipBehaviorField;
        
        private Shipment shipmentField;
        
        private SimpleShippingOptions simpleShippingOptionsField;
        
        /// <remarks/>
        public ShipShipmentBehavior ShipBehavior {
            get {
                return this.shipBehaviorField;
            }
            set {
                this.shipBehaviorField = value;
            }
        }
        
        /// <remarks/>
        public Shipment Shipment {
            get {
                return this.shipmentField;
            }
            set {
                this.shipmentField = value;
            }
        }
        
        /// <remarks/>
        public SimpleShippingOptions SimpleShippingOptions {
            get {
                return this.simpleShippingOptionsField;
            }
            set {
                this.simpleShippingOptionsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("shipResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class ShipResponse {
        
        private ShippingResponse shippingResponseField;
        
        private Shipment shipmentField;
        
        private CarrierLabel[] carrierLabelField;
        
        /// <remarks/>
        public ShippingResponse ShippingResponse {
            get {
                return this.shippingResponseField;
            }
            set {
                this.shippingResponseField = value;
            }
        }
        
        /// <remarks/>
        public Shipment Shipment {
            get {
                return this.shipmentField;
            }
            set {
                this.shipmentField = value;
            }
        }
        
        /// <remarks/>
        public CarrierLabel[] CarrierLabel {
            get {
                return this.carrierLabelField;
            }
            set {
                this.carrierLabelField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("inspectResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class InspectResponse {
        
        private ShippingResponse shippingResponseField;
        
        /// <remarks/>
        public ShippingResponse ShippingResponse {
            get {
                return this.shippingResponseField;
            }
            set {
                this.shippingResponseField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("shipPackageRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class ShipPackageRequest {
        
        private PackageIdentifier packageIdentifierField;
        
        private ShipPackageRequestShipDateTime shipDateTimeField;
        
        private ShipPackageRequestBehaviour shipPackageRequestBehaviourField;
        
        /// <remarks/>
        public PackageIdentifier PackageIdentifier {
            get {
                return this.packageIdentifierField;
            }
            set {
                this.packageIdentifierField = value;
            }
        }
        
        /// <remarks/>
        public ShipPackageRequestShipDateTime ShipDateTime {
            get {
                return this.shipDateTimeField;
            }
            set {
                this.shipDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public ShipPackageRequestBehaviour ShipPackageRequestBehaviour {
            get {
                return this.shipPackageRequestBehaviourField;
            }
            set {
                this.shipPackageRequestBehaviourField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listShipmentSummariesByCloseRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class ListShipmentSummariesByCloseRequest {
        
        private string siteNameField;
        
        private string carrierAbbreviationField;
        
        private string closeNumberField;
        
        private int startPageField;
        
        private int maxRowsField;
        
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
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        /// <remarks/>
        public string CloseNumber {
            get {
                return this.closeNumberField;
            }
            set {
                this.closeNumberField = value;
            }
        }
        
        /// <remarks/>
        public int StartPage {
            get {
                return this.startPageField;
            }
            set {
                this.startPageField = value;
            }
        }
        
        /// <remarks/>
        public int MaxRows {
            get {
                return this.maxRowsField;
            }
            set {
                this.maxRowsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listShipmentSummariesByDateRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class ListShipmentSummariesByDateRequest {
        
        private string siteNameField;
        
        private string carrierAbbreviationField;
        
        private System.DateTime shippingDayField;
        
        private int startPageField;
        
        private int maxRowsField;
        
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
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime ShippingDay {
            get {
                return this.shippingDayField;
            }
            set {
                this.shippingDayField = value;
            }
        }
        
        /// <remarks/>
        public int StartPage {
            get {
                return this.startPageField;
            }
            set {
                this.startPageField = value;
            }
        }
        
        /// <remarks/>
        public int MaxRows {
            get {
                return this.maxRowsField;
            }
            set {
                this.maxRowsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listShipmentSummariesResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class ListShipmentSummariesResponse {
        
        private ShippingResponse shippingResponseField;
        
        private ShipmentSummaryResult shipmentSummaryResultField;
        
        /// <remarks/>
        public ShippingResponse ShippingResponse {
            get {
                return this.shippingResponseField;
            }
            set {
                this.shippingResponseField = value;
            }
        }
        
        /// <remarks/>
        public ShipmentSummaryResult ShipmentSummaryResult {
            get {
                return this.shipmentSummaryResultField;
            }
            set {
                this.shipmentSummaryResultField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listShipmentsRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class ListShipmentsRequest {
        
        private string siteNameField;
        
        private string closeNumberField;
        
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
        public string CloseNumber {
            get {
                return this.closeNumberField;
            }
            set {
                this.closeNumberField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listShipmentsResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class ListShipmentsResponse {
        
        private ShippingResponse shippingResponseField;
        
        private Shipment[] shipmentsField;
        
        /// <remarks/>
        public ShippingResponse ShippingResponse {
            get {
                return this.shippingResponseField;
            }
            set {
                this.shippingResponseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Shipments")]
        public Shipment[] Shipments {
            get {
                return this.shipmentsField;
            }
            set {
                this.shipmentsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getShipmentLabelsRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class GetShipmentLabelsRequest {
        
        private LabelType labelTypeField;
        
        private ShipmentIdentifier shipmentIdentifierField;
        
        /// <remarks/>
        public LabelType LabelType {
            get {
                return this.labelTypeField;
            }
            set {
                this.labelTypeField = value;
            }
        }
        
        /// <remarks/>
        public ShipmentIdentifier ShipmentIdentifier {
            get {
                return this.shipmentIdentifierField;
            }
            set {
                this.shipmentIdentifierField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getShipmentLabelsResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class GetShipmentLabelsResponse {
        
        private ShippingResponse shippingResponseField;
        
        private PackageLabel[] packageLabelField;
        
        private SiteService shippingServiceField;
        
        /// <remarks/>
        public ShippingResponse ShippingResponse {
            get {
                return this.shippingResponseField;
            }
            set {
                this.shippingResponseField = value;
            }
        }
        
        /// <remarks/>
        public PackageLabel[] PackageLabel {
            get {
                return this.packageLabelField;
            }
            set {
                this.packageLabelField = value;
            }
        }
        
        /// <remarks/>
        public SiteService ShippingService {
            get {
                return this.shippingServiceField;
            }
            set {
                this.shippingServiceField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getPackageLabelRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class GetPackageLabelRequest {
        
        private LabelType labelTypeField;
        
        private PackageIdentifier packageIdentifierField;
        
        /// <remarks/>
        public LabelType LabelType {
            get {
                return this.labelTypeField;
            }
            set {
                this.labelTypeField = value;
            }
        }
        
        /// <remarks/>
        public PackageIdentifier PackageIdentifier {
            get {
                return this.packageIdentifierField;
            }
            set {
                this.packageIdentifierField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getPackageLabelResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class GetPackageLabelResponse {
        
        private ShippingResponse shippingResponseField;
        
        private PackageLabel packageLabelField;
        
        private SiteService shippingServiceField;
        
        /// <remarks/>
        public ShippingResponse ShippingResponse {
            get {
                return this.shippingResponseField;
            }
            set {
                this.shippingResponseField = value;
            }
        }
        
        /// <remarks/>
        public PackageLabel PackageLabel {
            get {
                return this.packageLabelField;
            }
            set {
                this.packageLabelField = value;
            }
        }
        
        /// <remarks/>
        public SiteService ShippingService {
            get {
                return this.shippingServiceField;
            }
            set {
                this.shippingServiceField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("packageCommodityRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class PackageCommodityRequest {
        
        private PackageIdentifier packageIdentifierField;
        
        private PackageCommodity packageCommodityField;
        
        /// <remarks/>
        public PackageIdentifier PackageIdentifier {
            get {
                return this.packageIdentifierField;
            }
            set {
                this.packageIdentifierField = value;
            }
        }
        
        /// <remarks/>
        public PackageCommodity PackageCommodity {
            get {
                return this.packageCommodityField;
            }
            set {
                this.packageCommodityField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("shipmentExportRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class ShipmentExportRequest {
        
        private ShipmentIdentifier shipmentIdentifierField;
        
        private ShipmentExport shipmentExportField;
        
        /// <remarks/>
        public ShipmentIdentifier ShipmentIdentifier {
            get {
                return this.shipmentIdentifierField;
            }
            set {
                this.shipmentIdentifierField = value;
            }
        }
        
        /// <remarks/>
        public ShipmentExport ShipmentExport {
            get {
                return this.shipmentExportField;
            }
            set {
                this.shipmentExportField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("removeShipmentExportRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class RemoveShipmentExportRequest {
        
        private ShipmentIdentifier shipmentIdentifierField;
        
        /// <remarks/>
        public ShipmentIdentifier ShipmentIdentifier {
            get {
                return this.shipmentIdentifierField;
            }
            set {
                this.shipmentIdentifierField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("carrierLabel", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class CarrierLabel {
        
        private LabelType labelTypeField;
        
        private byte[] labelField;
        
        private LabelEncoding encodingField;
        
        private int packageNumberField;
        
        private string trackingNumberField;
        
        /// <remarks/>
        public LabelType LabelType {
            get {
                return this.labelTypeField;
            }
            set {
                this.labelTypeField = value;
            }
        }
        
        /// <remarks/>
        public byte[] Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        /// <remarks/>
        public LabelEncoding Encoding {
            get {
                return this.encodingField;
            }
            set {
                this.encodingField = value;
            }
        }
        
        /// <remarks/>
        public int PackageNumber {
            get {
                return this.packageNumberField;
            }
            set {
                this.packageNumberField = value;
            }
        }
        
        /// <remarks/>
        public string TrackingNumber {
            get {
                return this.trackingNumberField;
            }
            set {
                this.trackingNumberField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("packageLabel", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class PackageLabel {
        
        private LabelEncoding encodingField;
        
        private PackageIdentifier packageIdentifierField;
        
        private byte[] labelField;
        
        private LabelType labelTypeField;
        
        private Package packageField;
        
        /// <remarks/>
        public LabelEncoding Encoding {
            get {
                return this.encodingField;
            }
            set {
                this.encodingField = value;
            }
        }
        
        /// <remarks/>
        public PackageIdentifier PackageIdentifier {
            get {
                return this.packageIdentifierField;
            }
            set {
                this.packageIdentifierField = value;
            }
        }
        
        /// <remarks/>
        public byte[] Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        /// <remarks/>
        public LabelType LabelType {
            get {
                return this.labelTypeField;
            }
            set {
                this.labelTypeField = value;
            }
        }
        
        /// <remarks/>
        public Package Package {
            get {
                return this.packageField;
            }
            set {
                this.packageField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("shipmentFilterParameter", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class ShipmentFilterParameter {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class ShipmentShipResult {
        
        private SiteService shippingServiceField;
        
        private string masterTrackingNumberField;
        
        private string routeCodeField;
        
        private int zoneField;
        
        private int totalPackagesField;
        
        private decimal totalShipWeightField;
        
        private decimal shipmentHandlingChargeField;
        
        private decimal shipmentSpecialServicePubRateField;
        
        private decimal totalShipPubRateField;
        
        private decimal totalShipNegRateField;
        
        private decimal shipmentSpecialServiceNegRateField;
        
        private decimal grandTotalNegRateField;
        
        private decimal grandTotalPubRateField;
        
        private decimal totalActualWeightField;
        
        private decimal totalPackageSpecialServicePubRateField;
        
        private decimal totalPackageSpecialServiceNegRateField;
        
        /// <remarks/>
        public SiteService ShippingService {
            get {
                return this.shippingServiceField;
            }
            set {
                this.shippingServiceField = value;
            }
        }
        
        /// <remarks/>
        public string MasterTrackingNumber {
            get {
                return this.masterTrackingNumberField;
            }
            set {
                this.masterTrackingNumberField = value;
            }
        }
        
        /// <remarks/>
        public string RouteCode {
            get {
                return this.routeCodeField;
            }
            set {
                this.routeCodeField = value;
            }
        }
        
        /// <remarks/>
        public int Zone {
            get {
                return this.zoneField;
            }
            set {
                this.zoneField = value;
            }
        }
        
        /// <remarks/>
        public int TotalPackages {
            get {
                return this.totalPackagesField;
            }
            set {
                this.totalPackagesField = value;
            }
        }
        
        /// <remarks/>
        public decimal TotalShipWeight {
            get {
                return this.totalShipWeightField;
            }
            set {
                this.totalShipWeightField = value;
            }
        }
        
        /// <remarks/>
        public decimal ShipmentHandlingCharge {
            get {
                return this.shipmentHandlingChargeField;
            }
            set {
                this.shipmentHandlingChargeField = value;
            }
        }
        
        /// <remarks/>
        public decimal ShipmentSpecialServicePubRate {
            get {
                return this.shipmentSpecialServicePubRateField;
            }
            set {
                this.shipmentSpecialServicePubRateField = value;
            }
        }
        
        /// <remarks/>
        public decimal TotalShipPubRate {
            get {
                return this.totalShipPubRateField;
            }
            set {
                this.totalShipPubRateField = value;
            }
        }
        
        /// <remarks/>
        public decimal TotalShipNegRate {
            get {
                return this.totalShipNegRateField;
            }
            set {
                this.totalShipNegRateField = value;
            }
        }
        
        /// <remarks/>
        public decimal ShipmentSpecialServiceNegRate {
            get {
                return this.shipmentSpecialServiceNegRateField;
            }
            set {
                this.shipmentSpecialServiceNegRateField = value;
            }
        }
        
        /// <remarks/>
        public decimal GrandTotalNegRate {
            get {
                return this.grandTotalNegRateField;
            }
            set {
                this.grandTotalNegRateField = value;
            }
        }
        
        /// <remarks/>
        public decimal GrandTotalPubRate {
            get {
                return this.grandTotalPubRateField;
            }
            set {
                this.grandTotalPubRateField = value;
            }
        }
        
        /// <remarks/>
        public decimal TotalActualWeight {
            get {
                return this.totalActualWeightField;
            }
            set {
                this.totalActualWeightField = value;
            }
        }
        
        /// <remarks/>
        public decimal TotalPackageSpecialServicePubRate {
            get {
                return this.totalPackageSpecialServicePubRateField;
            }
            set {
                this.totalPackageSpecialServicePubRateField = value;
            }
        }
        
        /// <remarks/>
        public decimal TotalPackageSpecialServiceNegRate {
            get {
                return this.totalPackageSpecialServiceNegRateField;
            }
            set {
                this.totalPackageSpecialServiceNegRateField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("packageShippingAttributes", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class PackageShippingAttributes {
        
        private string trackingNumberField;
        
        private System.Nullable<decimal> shipPubRateField;
        
        private System.Nullable<decimal> shipNegRateField;
        
        private System.Nullable<decimal> altShipPubRateField;
        
        private System.Nullable<decimal> altShipNegRateField;
        
        private System.Nullable<decimal> shipWeightField;
        
        /// <remarks/>
        public string TrackingNumber {
            get {
                return this.trackingNumberField;
            }
            set {
                this.trackingNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ShipPubRate {
            get {
                return this.shipPubRateField;
            }
            set {
                this.shipPubRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ShipNegRate {
            get {
                return this.shipNegRateField;
            }
            set {
                this.shipNegRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> AltShipPubRate {
            get {
                return this.altShipPubRateField;
            }
            set {
                this.altShipPubRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> AltShipNegRate {
            get {
                return this.altShipNegRateField;
            }
            set {
                this.altShipNegRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ShipWeight {
            get {
                return this.shipWeightField;
            }
            set {
                this.shipWeightField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("createShipmentBehavior", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class CreateShipmentBehavior {
        
        private bool allowDuplicateOrderField;
        
        private bool replaceExistingShipmentField;
        
        private bool includesAllPackagesSetPackageCountForLabelsField;
        
        /// <remarks/>
        public bool AllowDuplicateOrder {
            get {
                return this.allowDuplicateOrderField;
            }
            set {
                this.allowDuplicateOrderField = value;
            }
        }
        
        /// <remarks/>
        public bool ReplaceExistingShipment {
            get {
                return this.replaceExistingShipmentField;
            }
            set {
                this.replaceExistingShipmentField = value;
            }
        }
        
        /// <remarks/>
        public bool IncludesAllPackagesSetPackageCountForLabels {
            get {
                return this.includesAllPackagesSetPackageCountForLabelsField;
            }
            set {
                this.includesAllPackagesSetPackageCountForLabelsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("rateShopShipmentOptions", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class RateShopShipmentOptions {
        
        /// <remarks/>
        public PackageShipDateTime ShipDateTime { get; set; }
        
        /// <remarks/>
        public ShipmentInhandDate InhandDate { get; set; }
        
        /// <remarks/>
        public System.Nullable<bool> IsResidentialDelivery { get; set; }
        
        /// <remarks/>
        public System.Nullable<bool> IsSaturdayDelivery { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> DeclaredValue { get; set; }
        
        private RateShopShipmentMode modeField;
        
        private System.Nullable<bool> labelsAsPdfField;
        
        /// <remarks/>
        public RateShopShipmentMode Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> LabelsAsPdf {
            get {
                return this.labelsAsPdfField;
            }
            set {
                this.labelsAsPdfField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("simpleShippingOptions", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class SimpleShippingOptions {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class ShipPackageRequestShipDateTime {
        
        private System.DateTime dateField;
        
        /// <remarks/>
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class ShipPackageRequestBehaviour {
        
        private bool holdField;
        
        private ShipPackageRequestBehaviourFromHold fromHoldField;
        
        /// <remarks/>
        public bool Hold {
            get {
                return this.holdField;
            }
            set {
                this.holdField = value;
            }
        }
        
        /// <remarks/>
        public ShipPackageRequestBehaviourFromHold FromHold {
            get {
                return this.fromHoldField;
            }
            set {
                this.fromHoldField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class ShipPackageRequestBehaviourFromHold {
        
        /// <remarks/>
        public bool Reprocess { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ReprocessWeight { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum AESFilingStatus {
        
        /// <remarks/>
        FileinOwn,
        
        /// <remarks/>
        NAFTA,
        
        /// <remarks/>
        Incomplete,
        
        /// <remarks/>
        FilingRequired,
        
        /// <remarks/>
        Exempt,
        
        /// <remarks/>
        PostDeparture,
        
        /// <remarks/>
        NoPFIC,
        
        /// <remarks/>
        NoEEI,
        
        /// <remarks/>
        ShipperFilesElectronically,
        
        /// <remarks/>
        Direct,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum AddressType {
        
        /// <remarks/>
        ALTERNATE_RETURN_ADDRESS,
        
        /// <remarks/>
        INDUCTION_ADDRESS,
        
        /// <remarks/>
        ShipTo,
        
        /// <remarks/>
        Site,
        
        /// <remarks/>
        WorldEaseHoldAtPostOfficeAddress,
        
        /// <remarks/>
        DutyTaxAndFeesPayor,
        
        /// <remarks/>
        ShipFrom,
        
        /// <remarks/>
        Broker,
        
        /// <remarks/>
        Destination,
        
        /// <remarks/>
        Bill,
        
        /// <remarks/>
        Origin,
        
        /// <remarks/>
        MasterDestination,
        
        /// <remarks/>
        DeliverTo,
        
        /// <remarks/>
        ReturnTo,
        
        /// <remarks/>
        Reroute,
        
        /// <remarks/>
        Subsequent,
        
        /// <remarks/>
        AltPickup,
        
        /// <remarks/>
        CODReturn,
        
        /// <remarks/>
        LastMile,
        
        /// <remarks/>
        SoldTo,
        
        /// <remarks/>
        ImporterOfRecord,
        
        /// <remarks/>
        Address,
        
        /// <remarks/>
        SOLD_TO,
        
        /// <remarks/>
        LocationId,
        
        /// <remarks/>
        PhysicalOrigin,
        
        /// <remarks/>
        Shipper,
        
        /// <remarks/>
        AlternateBillTo,
        
        /// <remarks/>
        LeaseeAddress,
        
        /// <remarks/>
        AlternateDelivery,
        
        /// <remarks/>
        AccessPoint,
        
        /// <remarks/>
        AddressLine,
        
        /// <remarks/>
        City,
        
        /// <remarks/>
        StateProvinceCode,
        
        /// <remarks/>
        PostalCode,
        
        /// <remarks/>
        CountryCode,
        
        /// <remarks/>
        ImportBroker,
        
        /// <remarks/>
        ShipmentFrom,
        
        /// <remarks/>
        ShipperBilling,
        
        /// <remarks/>
        Sender,
        
        /// <remarks/>
        Recipient,
        
        /// <remarks/>
        BillingAddress,
        
        /// <remarks/>
        OriginalShippingAddress,
        
        /// <remarks/>
        From,
        
        /// <remarks/>
        CashOnDelivery,
        
        /// <remarks/>
        ThirdPartyPayment,
        
        /// <remarks/>
        CodRecipient,
        
        /// <remarks/>
        FdxHal,
        
        /// <remarks/>
        SenderBillAddress,
        
        /// <remarks/>
        BillTo,
        
        /// <remarks/>
        CollectOnDelivery,
        
        /// <remarks/>
        CODRemitTo,
        
        /// <remarks/>
        AlternateReturImporter,
        
        /// <remarks/>
        CarrierInductionAddress,
        
        /// <remarks/>
        IMPORT_BROKER,
        
        /// <remarks/>
        IMPORTING,
        
        /// <remarks/>
        BrokerContact,
        
        /// <remarks/>
        COD_RECEIVER,
        
        /// <remarks/>
        Original,
        
        /// <remarks/>
        Consignee,
        
        /// <remarks/>
        ConsignTo,
        
        /// <remarks/>
        IntermediateConsignee,
        
        /// <remarks/>
        ContactInformation,
        
        /// <remarks/>
        Surrendered,
        
        /// <remarks/>
        PreviousLocation,
        
        /// <remarks/>
        PickupLocation,
        
        /// <remarks/>
        ShippingOriginationRestrictedLocation,
        
        /// <remarks/>
        CODRemit,
        
        /// <remarks/>
        ToAddress,
        
        /// <remarks/>
        CODCollectAccount,
        
        /// <remarks/>
        HoldForPickupLocation,
        
        /// <remarks/>
        ResidentialAddress,
        
        /// <remarks/>
        ThirdParty,
        
        /// <remarks/>
        CodPickupAddress,
        
        /// <remarks/>
        HoldAtLocationAddress,
        
        /// <remarks/>
        ThirdPartyCollect,
        
        /// <remarks/>
        JobSite,
        
        /// <remarks/>
        Ship,
        
        /// <remarks/>
        Customer,
        
        /// <remarks/>
        Standard,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum CloseCarrierReferenceField {
        
        /// <remarks/>
        CloseReference,
        
        /// <remarks/>
        ReferenceP1,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum CloseCarrierTrackingNumbersMode {
        
        /// <remarks/>
        AllowPartial,
        
        /// <remarks/>
        RequireAll,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum CloseDocumentType {
        
        /// <remarks/>
        NIGHTRELEASE,
        
        /// <remarks/>
        SaturdayCloseSummary,
        
        /// <remarks/>
        CloseSummary,
        
        /// <remarks/>
        Print,
        
        /// <remarks/>
        DalsalorPickupDropOff,
        
        /// <remarks/>
        CarrierBarcode,
        
        /// <remarks/>
        CarrierManifest,
        
        /// <remarks/>
        ScanForm,
        
        /// <remarks/>
        Both,
        
        /// <remarks/>
        Other,
        
        /// <remarks/>
        Manifest,
        
        /// <remarks/>
        ANY,
        
        /// <remarks/>
        CloseReport,
        
        /// <remarks/>
        RECEIPT_PAGE,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum CloseSummaryTransmitStatus {
        
        /// <remarks/>
        Any,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum CommercialInvoiceType {
        
        /// <remarks/>
        Undefined,
        
        /// <remarks/>
        ProForma,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum DocumentEncoding {
        
        /// <remarks/>
        BYTESTREAM,
        
        /// <remarks/>
        BASE64,
        
        /// <remarks/>
        Hexadecimal,
        
        /// <remarks/>
        NotApplicable,
        
        /// <remarks/>
        Text,
        
        /// <remarks/>
        Base64,
        
        /// <remarks/>
        Binary,
        
        /// <remarks/>
        Default,
        
        /// <remarks/>
        Base64Pdf,
        
        /// <remarks/>
        ZplText,
        
        /// <remarks/>
        Pdf,
        
        /// <remarks/>
        ASCII,
        
        /// <remarks/>
        TIFF_WO_HEADER,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum ExportInformationCode {
        
        /// <remarks/>
        Undefined,
        
        /// <remarks/>
        NLR,
        
        /// <remarks/>
        ShipperResponsibleForFillingEEI,
        
        /// <remarks/>
        PMT,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum FreightChargeType {
        
        /// <remarks/>
        Undefined,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum IdentificationNumberType {
        
        /// <remarks/>
        EIN,
        
        /// <remarks/>
        CNPJ,
        
        /// <remarks/>
        TaxCode,
        
        /// <remarks/>
        VAT,
        
        /// <remarks/>
        FederalEmployerIdentificationNumber,
        
        /// <remarks/>
        DUNSNumber,
        
        /// <remarks/>
        SSN,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum PackageStatus {
        
        /// <remarks/>
        New,
        
        /// <remarks/>
        Shipped,
        
        /// <remarks/>
        Closed,
        
        /// <remarks/>
        Voided,
        
        /// <remarks/>
        ShippedVoid,
        
        /// <remarks/>
        Void,
        
        /// <remarks/>
        VOIDED,
        
        /// <remarks/>
        ROLLED_BACK,
        
        /// <remarks/>
        LOST,
        
        /// <remarks/>
        Processing,
        
        /// <remarks/>
        InProcess,
        
        /// <remarks/>
        ManualEntry,
        
        /// <remarks/>
        Completed,
        
        /// <remarks/>
        SHIPPED,
        
        /// <remarks/>
        DOMESTIC,
        
        /// <remarks/>
        DIMENSIONED,
        
        /// <remarks/>
        Processed,
        
        /// <remarks/>
        Manifested,
        
        /// <remarks/>
        Full,
        
        /// <remarks/>
        Partial,
        
        /// <remarks/>
        Cancelled,
        
        /// <remarks/>
        Open,
        
        /// <remarks/>
        ShipmentCreated,
        
        /// <remarks/>
        Rated,
        
        /// <remarks/>
        RatedShipping,
        
        /// <remarks/>
        FailedVerification,
        
        /// <remarks/>
        Error,
        
        /// <remarks/>
        Normal,
        
        /// <remarks/>
        Commit,
        
        /// <remarks/>
        Pending,
        
        /// <remarks/>
        Held,
        
        /// <remarks/>
        Success,
        
        /// <remarks/>
        Inprogress,
        
        /// <remarks/>
        LogicalVoid,
        
        /// <remarks/>
        VoidSuccess,
        
        /// <remarks/>
        VoidFail,
        
        /// <remarks/>
        Deleted,
        
        /// <remarks/>
        CreateAndDownload,
        
        /// <remarks/>
        DownloadOnly,
        
        /// <remarks/>
        MarkedDeleted,
        
        /// <remarks/>
        ReturnShipped,
        
        /// <remarks/>
        Estimated,
        
        /// <remarks/>
        VoidCancel,
        
        /// <remarks/>
        NotStarted,
        
        /// <remarks/>
        Printed,
        
        /// <remarks/>
        CanceledWithIssues,
        
        /// <remarks/>
        Entered,
        
        /// <remarks/>
        Staged,
        
        /// <remarks/>
        Shippable,
        
        /// <remarks/>
        ShippableUsingRequestedService,
        
        /// <remarks/>
        ShippedWithIssues,
        
        /// <remarks/>
        ReadyToShip,
        
        /// <remarks/>
        InTransit,
        
        /// <remarks/>
        Al,
        
        /// <remarks/>
        Ak,
        
        /// <remarks/>
        Am,
        
        /// <remarks/>
        Created,
        
        /// <remarks/>
        Fixed,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum RegulationIndicator {
        
        /// <remarks/>
        ORMD,
        
        /// <remarks/>
        DOT49CFR,
        
        /// <remarks/>
        IATA,
        
        /// <remarks/>
        CFR,
        
        /// <remarks/>
        ADR,
        
        /// <remarks/>
        IATAACertificate,
        
        /// <remarks/>
        DOT_ORMD,
        
        /// <remarks/>
        Undefined,
        
        /// <remarks/>
        DOT_E7052,
        
        /// <remarks/>
        IndicatorCOMCOO,
        
        /// <remarks/>
        IndicatorADR,
        
        /// <remarks/>
        IndicatorIATA,
        
        /// <remarks/>
        DOT,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class ShipShipmentBehavior {
        
        /// <remarks/>
        public FreightShipmentProperties FreightShipmentProperties { get; set; }
        
        /// <remarks/>
        public ShipShipmentBehaviorShipDateTime ShipDateTime { get; set; }
        
        /// <remarks/>
        public bool ShipToHold { get; set; }
        
        /// <remarks/>
        public bool IncludeLabels { get; set; }
        
        /// <remarks/>
        public bool LabelsAsPdf { get; set; }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class ShipShipmentBehaviorShipDateTime {
        
        /// <remarks/>
        public System.DateTime Date { get; set; }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class FreightShipmentProperties {
        
        /// <remarks/>
        public string FreightCompany { get; set; }
        
        /// <remarks/>
        public FreightShipmentPropertiesFreightDiscount FreightDiscount { get; set; }
        
        /// <remarks/>
        public FreightShipmentPropertiesFreightShipmentMinimumRate FreightShipmentMinimumRate { get; set; }
        
        /// <remarks/>
        public FAK[] FAKs { get; set; }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class FreightShipmentPropertiesFreightDiscount {
        
        /// <remarks/>
        public decimal Amount { get; set; }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class FreightShipmentPropertiesFreightShipmentMinimumRate {
        
        /// <remarks/>
        public decimal Amount { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class ShipmentExportCommodityOrigin {
        
        /// <remarks/>
        public string CountryName { get; set; }
        
        /// <remarks/>
        public CommodityOriginType? Type { get; set; }
        
        /// <remarks/>
        public string Code { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum CommodityOriginType {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        OfUSOrigin,
        
        /// <remarks/>
        NotOfUSOrigin,
        
        /// <remarks/>
        NotOfUSOriginCananda,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum ShipmentStatus {
        
        /// <remarks/>
        New,
        
        /// <remarks/>
        Shipped,
        
        /// <remarks/>
        Processed,
        
        /// <remarks/>
        Notstarted,
        
        /// <remarks/>
        Closed,
        
        /// <remarks/>
        OnHold,
        
        /// <remarks/>
        Void,
        
        /// <remarks/>
        InProgress,
        
        /// <remarks/>
        Voided,
        
        /// <remarks/>
        ShipError,
        
        /// <remarks/>
        Cancelled,
        
        /// <remarks/>
        Completed,
        
        /// <remarks/>
        Open,
        
        /// <remarks/>
        Held,
        
        /// <remarks/>
        GeneratedCloseManifest,
        
        /// <remarks/>
        LogicalVoid,
        
        /// <remarks/>
        VoidInProgress,
        
        /// <remarks/>
        Unprocessed,
        
        /// <remarks/>
        PackageShipped,
        
        /// <remarks/>
        ShipmentShipped,
        
        /// <remarks/>
        ReturnShipped,
        
        /// <remarks/>
        Shipping,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum SpecialServiceFilterAttribute {
        
        /// <remarks/>
        CarrierAbbreviation,
        
        /// <remarks/>
        SpecialServiceName,
        
        /// <remarks/>
        SiteName,
        
        /// <remarks/>
        SiteServiceCode,
        
        /// <remarks/>
        CarrierServiceCode,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class SpecialServiceOption {
        
        private string nameField;
        
        private string valueField;
        
        private SpecialServiceParameter[] specialServiceParametersField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SpecialServiceParameters")]
        public SpecialServiceParameter[] SpecialServiceParameters {
            get {
                return this.specialServiceParametersField;
            }
            set {
                this.specialServiceParametersField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class SpecialServiceParameter {
        
        private string nameField;
        
        private string valueField;
        
        private string descriptionField;
        
        private bool isRequiredField;
        
        private string maximumLengthField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public bool IsRequired {
            get {
                return this.isRequiredField;
            }
            set {
                this.isRequiredField = value;
            }
        }
        
        /// <remarks/>
        public string MaximumLength {
            get {
                return this.maximumLengthField;
            }
            set {
                this.maximumLengthField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum SpecialServiceType {
        
        /// <remarks/>
        Shipment,
        
        /// <remarks/>
        PackageSpecialService,
        
        /// <remarks/>
        PerPackage,
        
        /// <remarks/>
        ShipmentSurcharge,
        
        /// <remarks/>
        PackageSurcharge,
        
        /// <remarks/>
        Standard,
        
        /// <remarks/>
        COD,
        
        /// <remarks/>
        Item,
        
        /// <remarks/>
        Package,
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Charge,
        
        /// <remarks/>
        ECOD,
        
        /// <remarks/>
        CashOnDelivery,
        
        /// <remarks/>
        ADDITIONAL_CHARGE,
        
        /// <remarks/>
        DeclaredValue,
        
        /// <remarks/>
        DeclaredValueFirstPackage,
        
        /// <remarks/>
        SpecialService,
        
        /// <remarks/>
        PACKAGE_SPECIAL_SERVICE,
        
        /// <remarks/>
        PerShipment,
        
        /// <remarks/>
        Surcharge,
        
        /// <remarks/>
        ShipmentSpecialService,
        
        /// <remarks/>
        NegVoid,
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        PubFlex,
        
        /// <remarks/>
        NotApplicable,
        
        /// <remarks/>
        Piece,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum TermsOfShipment {
        
        /// <remarks/>
        FCA,
        
        /// <remarks/>
        FOB,
        
        /// <remarks/>
        CIF,
        
        /// <remarks/>
        CIP,
        
        /// <remarks/>
        CFR,
        
        /// <remarks/>
        EXW,
        
        /// <remarks/>
        DDP,
        
        /// <remarks/>
        DAP,
        
        /// <remarks/>
        DAT,
        
        /// <remarks/>
        APPOINTMENT,
        
        /// <remarks/>
        CNF,
        
        /// <remarks/>
        CFI,
        
        /// <remarks/>
        DEF,
        
        /// <remarks/>
        DEQ,
        
        /// <remarks/>
        DES,
        
        /// <remarks/>
        FAS,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum WeightUnitOfMeasure {
        
        /// <remarks/>
        LBS,
        
        /// <remarks/>
        LB,
        
        /// <remarks/>
        Lbs,
        
        /// <remarks/>
        Kgs,
        
        /// <remarks/>
        Pounds,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum MessageType {
        
        /// <remarks/>
        Error,
        
        /// <remarks/>
        Exception,
        
        /// <remarks/>
        Instruction,
        
        /// <remarks/>
        Fault,
        
        /// <remarks/>
        Rule,
        
        /// <remarks/>
        Label,
        
        /// <remarks/>
        Transaction,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum LabelType {
        
        /// <remarks/>
        AC,
        
        /// <remarks/>
        Default,
        
        /// <remarks/>
        ZPL,
        
        /// <remarks/>
        EPL,
        
        /// <remarks/>
        ThermalDirect,
        
        /// <remarks/>
        ShippingLabel,
        
        /// <remarks/>
        ReturnLabel,
        
        /// <remarks/>
        CUSTOM,
        
        /// <remarks/>
        Zpl,
        
        /// <remarks/>
        Epl2,
        
        /// <remarks/>
        Png,
        
        /// <remarks/>
        Pdf,
        
        /// <remarks/>
        ThermalLabelRequest,
        
        /// <remarks/>
        RETURN_CODE_QR_LABEL,
        
        /// <remarks/>
        PDF_Label,
        
        /// <remarks/>
        Delivery,
        
        /// <remarks/>
        Epl,
        
        /// <remarks/>
        Dpl,
        
        /// <remarks/>
        EPL2,
        
        /// <remarks/>
        ZPLII,
        
        /// <remarks/>
        Eltron,
        
        /// <remarks/>
        Zebra,
        
        /// <remarks/>
        ZPL_ZEBRA,
        
        /// <remarks/>
        EPL_ZEBRA,
        
        /// <remarks/>
        DPL_DATAMAX,
        
        /// <remarks/>
        Thermal,
        
        /// <remarks/>
        Pack,
        
        /// <remarks/>
        Standard4X6,
        
        /// <remarks/>
        Datamatrix4X6,
        
        /// <remarks/>
        Qr4X6,
        
        /// <remarks/>
        pdf,
        
        /// <remarks/>
        png,
        
        /// <remarks/>
        Datamax,
        
        /// <remarks/>
        Replace,
        
        /// <remarks/>
        Xml,
        
        /// <remarks/>
        Json,
        
        /// <remarks/>
        Csv,
        
        /// <remarks/>
        DPL,
        
        /// <remarks/>
        Bol,
        
        /// <remarks/>
        Thermal4x6,
        
        /// <remarks/>
        Carrier,
        
        /// <remarks/>
        PDF,
        
        /// <remarks/>
        PNG,
        
        /// <remarks/>
        DatamaxEpl,
        
        /// <remarks/>
        Gif,
        
        /// <remarks/>
        Image,
        
        /// <remarks/>
        NormalPaper,
        
        /// <remarks/>
        Extended,
        
        /// <remarks/>
        Normal,
        
        /// <remarks/>
        ThermalSmall4x6,
        
        /// <remarks/>
        InvoicePdf,
        
        /// <remarks/>
        Zebra200dpiTxt,
        
        /// <remarks/>
        Eltron200dpiTxt,
        
        /// <remarks/>
        Primary,
        
        /// <remarks/>
        Avery4x6,
        
        /// <remarks/>
        ZebraEpl,
        
        /// <remarks/>
        ZPL2,
        
        /// <remarks/>
        Zebra200dpiEpl,
        
        /// <remarks/>
        Zebra200dpi,
        
        /// <remarks/>
        Laser,
        
        /// <remarks/>
        Zpl2,
        
        /// <remarks/>
        Label,
        
        /// <remarks/>
        TestLabel,
        
        /// <remarks/>
        Document,
        
        /// <remarks/>
        External,
        
        /// <remarks/>
        PdfZip,
        
        /// <remarks/>
        ZplString,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum LabelEncoding {
        
        /// <remarks/>
        Pdf,
        
        /// <remarks/>
        PDF,
        
        /// <remarks/>
        Text,
        
        /// <remarks/>
        ZPLII,
        
        /// <remarks/>
        LabelEpl,
        
        /// <remarks/>
        LabelZpl,
        
        /// <remarks/>
        LabelGif,
        
        /// <remarks/>
        base64,
        
        /// <remarks/>
        PNG,
        
        /// <remarks/>
        Zpl,
        
        /// <remarks/>
        PostScript,
        
        /// <remarks/>
        Pnt,
        
        /// <remarks/>
        Base64,
        
        /// <remarks/>
        Image,
        
        /// <remarks/>
        Raw,
        
        /// <remarks/>
        String,
        
        /// <remarks/>
        Binary,
        
        /// <remarks/>
        Epl,
        
        /// <remarks/>
        PdfGraphic,
        
        /// <remarks/>
        ZPL_Z64,
        
        /// <remarks/>
        Z64,
        
        /// <remarks/>
        Gif,
        
        /// <remarks/>
        CI,
        
        /// <remarks/>
        Png,
        
        /// <remarks/>
        EplWithImage,
        
        /// <remarks/>
        ZplWithImage,
        
        /// <remarks/>
        Ascii,
        
        /// <remarks/>
        TEXT,
        
        /// <remarks/>
        ZPL,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public enum RateShopShipmentMode {
        
        /// <remarks/>
        Return,
    }
    
}

#pragma warning restore 1591
