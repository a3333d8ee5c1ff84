namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/uploaddocument/v19")]
    public class AssociatedShipmentDetail
    {

        private AssociatedShipmentType typeField;

        private bool typeFieldSpecified;

        private Party senderField;

        private Party recipientField;

        private string serviceTypeField;

        private string packagingTypeField;

        private TrackingId trackingIdField;

        private CustomerReference[] customerReferencesField;

        private ShipmentOperationalDetail shipmentOperationalDetailField;

        private PackageOperationalDetail packageOperationalDetailField;

        private ShippingDocument labelField;

        [XmlElementAttribute(Order = 0)]
        public AssociatedShipmentType Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool TypeSpecified
        {
            get
            {
                return this.typeFieldSpecified;
            }
            set
            {
                this.typeFieldSpecified = value;
            }
        }

        [XmlElementAttribute(Order = 1)]
        public Party Sender
        {
            get
            {
                return this.senderField;
            }
            set
            {
                this.senderField = value;
            }
        }

        [XmlElementAttribute(Order = 2)]
        public Party Recipient
        {
            get
            {
                return this.recipientField;
            }
            set
            {
                this.recipientField = value;
            }
        }

        [XmlElementAttribute(Order = 3)]
        public string ServiceType
        {
            get
            {
                return this.serviceTypeField;
            }
            set
            {
                this.serviceTypeField = value;
            }
        }

        [XmlElementAttribute(Order = 4)]
        public string PackagingType
        {
            get
            {
                return this.packagingTypeField;
            }
            set
            {
                this.packagingTypeField = value;
            }
        }

        [XmlElementAttribute(Order = 5)]
        public TrackingId TrackingId
        {
            get
            {
                return this.trackingIdField;
            }
            set
            {
                this.trackingIdField = value;
            }
        }

        [XmlElementAttribute("CustomerReferences", Order = 6)]
        public CustomerReference[] CustomerReferences
        {
            get
            {
                return this.customerReferencesField;
            }
            set
            {
                this.customerReferencesField = value;
            }
        }

        [XmlElementAttribute(Order = 7)]
        public ShipmentOperationalDetail ShipmentOperationalDetail
        {
            get
            {
                return this.shipmentOperationalDetailField;
            }
            set
            {
                this.shipmentOperationalDetailField = value;
            }
        }

        [XmlElementAttribute(Order = 8)]
        public PackageOperationalDetail PackageOperationalDetail
        {
            get
            {
                return this.packageOperationalDetailField;
            }
            set
            {
                this.packageOperationalDetailField = value;
            }
        }

        [XmlElementAttribute(Order = 9)]
        public ShippingDocument Label
        {
            get
            {
                return this.labelField;
            }
            set
            {
                this.labelField = value;
            }
        }
    }
}
