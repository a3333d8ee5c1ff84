namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument {
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum TransborderDistributionSpecialServiceType {
        
        /// <remarks/>
        FEDEX_LTL,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum TransitTimeType {
        
        /// <remarks/>
        EIGHTEEN_DAYS,
        
        /// <remarks/>
        EIGHT_DAYS,
        
        /// <remarks/>
        ELEVEN_DAYS,
        
        /// <remarks/>
        FIFTEEN_DAYS,
        
        /// <remarks/>
        FIVE_DAYS,
        
        /// <remarks/>
        FOURTEEN_DAYS,
        
        /// <remarks/>
        FOUR_DAYS,
        
        /// <remarks/>
        NINETEEN_DAYS,
        
        /// <remarks/>
        NINE_DAYS,
        
        /// <remarks/>
        ONE_DAY,
        
        /// <remarks/>
        SEVENTEEN_DAYS,
        
        /// <remarks/>
        SEVEN_DAYS,
        
        /// <remarks/>
        SIXTEEN_DAYS,
        
        /// <remarks/>
        SIX_DAYS,
        
        /// <remarks/>
        TEN_DAYS,
        
        /// <remarks/>
        THIRTEEN_DAYS,
        
        /// <remarks/>
        THREE_DAYS,
        
        /// <remarks/>
        TWELVE_DAYS,
        
        /// <remarks/>
        TWENTY_DAYS,
        
        /// <remarks/>
        TWO_DAYS,
        
        /// <remarks/>
        UNKNOWN,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum UploadDocumentIdProducer {
        
        /// <remarks/>
        CUSTOMER,
    }
    
    /// <remarks/>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://fedex.com/ws/uploaddocument/v19", ConfigurationName="UploadDocumentPortType")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface UploadDocumentPortType {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://fedex.com/ws/uploaddocument/v19/uploadDocuments", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.uploadDocumentsResponse uploadDocuments(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.uploadDocumentsRequest1 request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://fedex.com/ws/uploaddocument/v19/uploadDocuments", ReplyAction="*")]
        System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.uploadDocumentsResponse> uploadDocumentsAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.uploadDocumentsRequest1 request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://fedex.com/ws/uploaddocument/v19/uploadDocumentsWithShipmentData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.uploadDocumentsWithShipmentDataResponse uploadDocumentsWithShipmentData(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.uploadDocumentsWithShipmentDataRequest1 request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://fedex.com/ws/uploaddocument/v19/uploadDocumentsWithShipmentData", ReplyAction="*")]
        System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.uploadDocumentsWithShipmentDataResponse> uploadDocumentsWithShipmentDataAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.uploadDocumentsWithShipmentDataRequest1 request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://fedex.com/ws/uploaddocument/v19/uploadImages", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.uploadImagesResponse uploadImages(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.uploadImagesRequest1 request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://fedex.com/ws/uploaddocument/v19/uploadImages", ReplyAction="*")]
        System.Threading.Tasks.Task<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.uploadImagesResponse> uploadImagesAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.uploadImagesRequest1 request);
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum UploadDocumentProducerType {
        
        /// <remarks/>
        CUSTOMER,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum UploadDocumentStatusInfoType {
        
        /// <remarks/>
        DOCUMENT_CONTENT_FAILED_VIRUS_CHECK,
        
        /// <remarks/>
        DOCUMENT_CONTENT_MISSING,
        
        /// <remarks/>
        DOCUMENT_CONTENT_TOO_LARGE,
        
        /// <remarks/>
        DOCUMENT_FILE_NAME_MISSING,
        
        /// <remarks/>
        DOCUMENT_FORMAT_NOT_SUPPORTED,
        
        /// <remarks/>
        DOCUMENT_ID_INVALID,
        
        /// <remarks/>
        DOCUMENT_ID_MISSING,
        
        /// <remarks/>
        DOCUMENT_TYPE_INVALID,
        
        /// <remarks/>
        DOCUMENT_TYPE_MISSING,
        
        /// <remarks/>
        DOCUMENT_TYPE_NOT_ALLOWED_FOR_ETD,
        
        /// <remarks/>
        ELECTRONIC_CLEARANCE_NOT_ALLOWED_AT_DESTINATION,
        
        /// <remarks/>
        ELECTRONIC_CLEARANCE_NOT_ALLOWED_AT_ORIGIN,
        
        /// <remarks/>
        EXPIRATION_DATE_INVALID,
        
        /// <remarks/>
        FILENAME_TOO_LONG,
        
        /// <remarks/>
        INELIGIBLE_FOR_UPLOAD,
        
        /// <remarks/>
        UNABLE_TO_PROCESS_DOCUMENT,
        
        /// <remarks/>
        UPLOAD_NOT_ATTEMPTED,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum UploadDocumentStatusType {
        
        /// <remarks/>
        ERROR,
        
        /// <remarks/>
        FAILURE,
        
        /// <remarks/>
        SUCCESS,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum UploadDocumentType {
        
        /// <remarks/>
        CERTIFICATE_OF_ORIGIN,
        
        /// <remarks/>
        COMMERCIAL_INVOICE,
        
        /// <remarks/>
        ETD_LABEL,
        
        /// <remarks/>
        OTHER,
        
        /// <remarks/>
        PRO_FORMA_INVOICE,
        
        /// <remarks/>
        USMCA_CERTIFICATION_OF_ORIGIN,
        
        /// <remarks/>
        USMCA_COMMERCIAL_INVOICE_CERTIFICATION_OF_ORIGIN,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum UploadDocumentsProcessingOptionType {
        
        /// <remarks/>
        POST_SHIPMENT_UPLOAD,
        
        /// <remarks/>
        PRE_ETD_ENHANCEMENTS,
        
        /// <remarks/>
        VALIDATE_ONLY,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum UploadImageStatusInfoType {
        
        /// <remarks/>
        IMAGE_EXCEEDS_MAX_RESOLUTION,
        
        /// <remarks/>
        IMAGE_EXCEEDS_MAX_SIZE,
        
        /// <remarks/>
        IMAGE_FAILED_VIRUS_CHECK,
        
        /// <remarks/>
        IMAGE_ID_INVALID,
        
        /// <remarks/>
        IMAGE_ID_MISSING,
        
        /// <remarks/>
        IMAGE_MISSING,
        
        /// <remarks/>
        IMAGE_TYPE_INVALID,
        
        /// <remarks/>
        IMAGE_TYPE_MISSING,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum UploadImageStatusType {
        
        /// <remarks/>
        ERROR,
        
        /// <remarks/>
        FAILURE,
        
        /// <remarks/>
        SUCCESS,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum UsmcaCertifierSpecificationType {
        
        /// <remarks/>
        EXPORTER,
        
        /// <remarks/>
        IMPORTER,
        
        /// <remarks/>
        PRODUCER,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum UsmcaImporterSpecificationType {
        
        /// <remarks/>
        UNKNOWN,
        
        /// <remarks/>
        VARIOUS,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum UsmcaOriginCriterionCode {
        
        /// <remarks/>
        A,
        
        /// <remarks/>
        B,
        
        /// <remarks/>
        C,
        
        /// <remarks/>
        D,
        
        /// <remarks/>
        E,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum UsmcaProducerSpecificationType {
        
        /// <remarks/>
        AVAILABLE_UPON_REQUEST,
        
        /// <remarks/>
        SAME_AS_EXPORTER,
        
        /// <remarks/>
        VARIOUS,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum VolumeUnits {
        
        /// <remarks/>
        CUBIC_FT,
        
        /// <remarks/>
        CUBIC_M,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum WeighingScaleType {
        
        /// <remarks/>
        FEDEX_SCALE,
        
        /// <remarks/>
        PUBLIC_SCALE,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum WeightSource {
        
        /// <remarks/>
        MANUAL,
        
        /// <remarks/>
        SCALE,
    }
    
    /// <remarks/>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/uploaddocument/v19")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum WeightUnits {
        
        /// <remarks/>
        KG,
        
        /// <remarks/>
        LB,
    }
}
