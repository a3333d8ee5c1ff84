using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close
{
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public enum CarrierCodeType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class ClientDetail
    {
        public string AccountNumber { get; set; }

        public string MeterNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class CloseDocument
    {
        [XmlElementAttribute("Parts")]
        public ShippingDocumentPart[] Parts { get; set; }

        public CloseDocumentType Type { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class CloseDocumentFormat
    {
        public ShippingDocumentImageType ImageType { get; set; }

        public bool ImageTypeSpecified { get; set; }

        public ShippingDocumentStockType StockType { get; set; }

        public bool StockTypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class CloseDocumentSpecification
    {
        [XmlElementAttribute("CloseDocumentTypes")]
        public CloseDocumentType[] CloseDocumentTypes { get; set; }

        public DetailedDeliveryManifestDetail DetailedDeliveryManifestDetail { get; set; }

        public HazardousMaterialsCertificationDetail HazardousMaterialsCertificationDetail { get; set; }

        public ManifestDetail ManifestDetail { get; set; }

        public Op950Detail Op950Detail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public enum CloseDocumentType
    {
        COD_REPORT,
        DETAILED_DELIVERY_MANIFEST,
        HAZARDOUS_MATERIALS_CERTIFICATION,
        MANIFEST,
        MULTIWEIGHT_REPORT,
        OP_950,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class CloseWithDocumentsRequest
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class DetailedDeliveryManifestDetail
    {
        public CloseDocumentFormat Format { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class GroundCloseDocumentsReply
    {
        [XmlElementAttribute("CloseDocuments")]
        public CloseDocument[] CloseDocuments { get; set; }

        public string HighestSeverity { get; set; }

        [XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class GroundCloseReply
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class GroundCloseReportsReprintReply
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class GroundCloseReportsReprintRequest
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class GroundCloseRequest
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class GroundCloseWithDocumentsRequest
    {
        public ClientDetail ClientDetail { get; set; }

        public System.DateTime CloseDate { get; set; }

        public bool CloseDateSpecified { get; set; }

        public CloseDocumentSpecification CloseDocumentSpecification { get; set; }

        public TransactionDetail TransactionDetail { get; set; }

        public VersionId Version { get; set; }

        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class HazardousMaterialsCertificationDetail
    {
        public CloseDocumentFormat Format { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class ManifestDetail
    {
        public CloseDocumentFormat Format { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class Notification
    {
        public string Code { get; set; }

        public string Message { get; set; }

        public string Severity { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public enum NotificationSeverityType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class Op950Detail
    {
        public CloseDocumentFormat Format { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public enum ReprintGroundCloseDocumentsOptionType
    {
        BY_SHIP_DATE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class ReprintGroundCloseDocumentsRequest
    {
        public ClientDetail ClientDetail { get; set; }

        public System.DateTime CloseDate { get; set; }

        public bool CloseDateSpecified { get; set; }

        public CloseDocumentSpecification CloseDocumentSpecification { get; set; }

        public ReprintGroundCloseDocumentsOptionType ReprintOption { get; set; }

        public bool ReprintOptionSpecified { get; set; }

        public VersionId Version { get; set; }

        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public enum ShippingDocumentImageType
    {
        PDF,
        TEXT,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class ShippingDocumentPart
    {
        [XmlElementAttribute("Image")]
        public byte[] Image { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public enum ShippingDocumentStockType
    {
        OP_950,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class SmartPostCloseReply
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class SmartPostCloseRequest
    {
        public ClientDetail ClientDetail { get; set; }

        public string HubId { get; set; }

        public TransactionDetail TransactionDetail { get; set; }

        public VersionId Version { get; set; }

        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class VersionId
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class WebAuthenticationCredential
    {
        public string Key { get; set; }

        public string Password { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/close/v5")]
    public class WebAuthenticationDetail
    {
        public WebAuthenticationCredential ParentCredential { get; set; }

        public WebAuthenticationCredential UserCredential { get; set; }
    }
}
