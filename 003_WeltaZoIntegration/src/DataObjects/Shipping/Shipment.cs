namespace WeltaZo.Integration.DataObjects.Shipping {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("shipment", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class Shipment {
        
        private ShipmentIdentifier shipmentIdentifierField;
        
        private ShipmentInhandDate inhandDateField;
        
        private int packageCountForLabelsField;
        
        private RequestedService requestedServiceField;
        
        private ShipmentStatus shipmentStatusField;
        
        private AccountIdentifier siteAccountField;
        
        private Address shipToAddressField;
        
        private Address shipFromAddressField;
        
        private Address[] referenceAddressesField;
        
        private ShipmentExport shipmentExportField;
        
        private SpecialService[] specialServicesField;
        
        private Package[] packagesField;
        
        private ShipmentFreightDetail freightDetailField;
        
        private ShipmentReference referenceField;
        
        private string shippedAtWorkstationField;
        
        private decimal shipmentHandlingChargeField;
        
        private ShipmentShipResult shipResultField;
        
        private string shipmentTimezoneField;
        
        public Shipment() {
            this.packageCountForLabelsField = 1;
            this.shipmentStatusField = ShipmentStatus.Open;
            this.shipmentHandlingChargeField = ((decimal)(0.00M));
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ShipmentInhandDate InhandDate {
            get {
                return this.inhandDateField;
            }
            set {
                this.inhandDateField = value;
            }
        }
        
        /// <remarks/>
        public int PackageCountForLabels {
            get {
                return this.packageCountForLabelsField;
            }
            set {
                this.packageCountForLabelsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RequestedService RequestedService {
            get {
                return this.requestedServiceField;
            }
            set {
                this.requestedServiceField = value;
            }
        }
        
        /// <remarks/>
        public ShipmentStatus ShipmentStatus {
            get {
                return this.shipmentStatusField;
            }
            set {
                this.shipmentStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public AccountIdentifier SiteAccount {
            get {
                return this.siteAccountField;
            }
            set {
                this.siteAccountField = value;
            }
        }
        
        /// <remarks/>
        public Address ShipToAddress {
            get {
                return this.shipToAddressField;
            }
            set {
                this.shipToAddressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Address ShipFromAddress {
            get {
                return this.shipFromAddressField;
            }
            set {
                this.shipFromAddressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ReferenceAddresses")]
        public Address[] ReferenceAddresses {
            get {
                return this.referenceAddressesField;
            }
            set {
                this.referenceAddressesField = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SpecialServices")]
        public SpecialService[] SpecialServices {
            get {
                return this.specialServicesField;
            }
            set {
                this.specialServicesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Packages")]
        public Package[] Packages {
            get {
                return this.packagesField;
            }
            set {
                this.packagesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ShipmentFreightDetail FreightDetail {
            get {
                return this.freightDetailField;
            }
            set {
                this.freightDetailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ShipmentReference Reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
            }
        }
        
        /// <remarks/>
        public string ShippedAtWorkstation {
            get {
                return this.shippedAtWorkstationField;
            }
            set {
                this.shippedAtWorkstationField = value;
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
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ShipmentShipResult ShipResult {
            get {
                return this.shipResultField;
            }
            set {
                this.shipResultField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ShipmentTimezone {
            get {
                return this.shipmentTimezoneField;
            }
            set {
                this.shipmentTimezoneField = value;
            }
        }
    }
}
