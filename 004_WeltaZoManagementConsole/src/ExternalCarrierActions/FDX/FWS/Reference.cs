namespace WeltaZo.ManagementConsole.ExternalCarrierActions.FDX.FWS
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum AutoConfigurationType
    {
        ENTERPRISE,
        SHIPPING_SERVICE_PROVIDER,
        SOFTWARE_ONLY,
        TRADITIONAL,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum CarrierCodeType
    {
        FDXC,
        FDXE,
        FDXG,
        FXCC,
        FXFR,
        FXSP,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum CspType
    {
        CERTIFIED_SOLUTION_PROVIDER,
        CLIENT_SERVER,
        DOT_NET_CLIENT_SERVER,
        DOT_NET_PROPRIETARY,
        DOT_NET_SOFTWARE_ONLY,
        ENTERPRISE,
        HTML_WEB_SERVICES_TOOL,
        MOBI_JAVA,
        MOBI_WINDOWS,
        OUTLOOK_2003_PLUGIN,
        OUTLOOK_2007_PLUGIN,
        SOFTWARE_ONLY,
        TRADITIONAL_API,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum CustomerReferenceType
    {
        BILL_OF_LADING,
        CUSTOMER_REFERENCE,
        DEPARTMENT_NUMBER,
        ELECTRONIC_PRODUCT_CODE,
        INTRACOUNTRY_REGULATORY_REFERENCE,
        INVOICE_NUMBER,
        PACKING_SLIP_NUMBER,
        P_O_NUMBER,
        RMA_ASSOCIATION,
        SHIPMENT_INTEGRITY,
        STORE_NUMBER,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum DownloadComponentType
    {
        CANADA_RATES,
        CONFIGURATION,
        DOMESTIC_RATES,
        INTERNATIONAL_RATES,
        TRACKING_NUMBER_RANGE,
        URSA,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum ExpressRegionCode
    {
        APAC,
        CA,
        EMEA,
        LAC,
        US,
    }

    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContract(Namespace = "http://fedex.com/ws/registration/v7", ConfigurationName = "IRegistrationPortType")]
    public interface IRegistrationPortType
    {
        [System.ServiceModel.OperationContract(Action = "http://fedex.com/ws/registration/v7/provideUploadLocation", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        provideUploadLocationResponse provideUploadLocation(provideUploadLocationRequest1 request);

        [System.ServiceModel.OperationContract(Action = "http://fedex.com/ws/registration/v7/packageIdSegmentDeactivation", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        packageIdSegmentDeactivationResponse packageIdSegmentDeactivation(packageIdSegmentDeactivationRequest1 request);

        [System.ServiceModel.OperationContract(Action = "http://fedex.com/ws/registration/v7/validateAccountMeter", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        validateAccountMeterResponse validateAccountMeter(validateAccountMeterRequest request);

        [System.ServiceModel.OperationContract(Action = "http://fedex.com/ws/registration/v7/registerWebUser", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        registerWebUserResponse registerWebUser(registerWebUserRequest1 request);

        [System.ServiceModel.OperationContract(Action = "http://fedex.com/ws/registration/v7/packageIdSegmentUsageUpdate", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        packageIdSegmentUsageUpdateResponse packageIdSegmentUsageUpdate(packageIdSegmentUsageUpdateRequest1 request);

        [System.ServiceModel.OperationContract(Action = "http://fedex.com/ws/registration/v7/meterAutoConfigurationStatus", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        meterAutoConfigurationStatusResponse meterAutoConfigurationStatus(meterAutoConfigurationStatusRequest1 request);

        [System.ServiceModel.OperationContract(Action = "http://fedex.com/ws/registration/v7/updateParentAndChildMeters", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        updateParentAndChildMetersResponse updateParentAndChildMeters(updateParentAndChildMetersRequest request);

        [System.ServiceModel.OperationContract(Action = "http://fedex.com/ws/registration/v7/meterAutoConfiguration", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        meterAutoConfigurationResponse meterAutoConfiguration(meterAutoConfigurationRequest1 request);

        [System.ServiceModel.OperationContract(Action = "http://fedex.com/ws/registration/v7/versionCapture", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        versionCaptureResponse versionCapture(versionCaptureRequest1 request);

        [System.ServiceModel.OperationContract(Action = "http://fedex.com/ws/registration/v7/packageIdSegment", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        packageIdSegmentResponse packageIdSegment(packageIdSegmentRequest1 request);

        [System.ServiceModel.OperationContract(Action = "http://fedex.com/ws/registration/v7/registerInternalUser", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        registerInternalUserResponse registerInternalUser(registerInternalUserRequest1 request);

        [System.ServiceModel.OperationContract(Action = "http://fedex.com/ws/registration/v7/subscription", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        subscriptionResponse subscription(subscriptionRequest1 request);
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum NotificationSeverityType
    {
        ERROR,
        FAILURE,
        NOTE,
        SUCCESS,
        WARNING,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum PackageIdRangeType
    {
        EXPRESS,
        FREIGHT,
        GROUND,
        INTERNAL,
        SMART_POST_IMPB,
        SMART_POST_LEGACY,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum PackageIdSegmentRequestServiceLevel
    {
        DO_NOT_VALIDATE_ACCOUNT_METER,
        VALIDATE_ACCOUNT_METER,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum PeripheralType
    {
        CUSTOMER_PRINTER,
        NONE,
        PREINSTALLED,
        SOFTWARE,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum ProvideUploadLocationServiceLevel
    {
        ERROR_ON_VALIDATION_ERROR,
        WARN_ON_VALIDATION_ERROR,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum RangeQualifierType
    {
        GROUND_PICKUP,
        RETURN,
        SMART_POST_PICKUP,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum SegmentType
    {
        CURRENT,
        FUTURE,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum SubscriptionRequestServiceLevel
    {
        DO_NOT_VALIDATE_ACCOUNT,
        VALIDATE_ACCOUNT,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum SubscriptionServiceType
    {
        EXPRESS_SHIPPING,
        GROUND_SHIPPING,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum TinType
    {
        BUSINESS_NATIONAL,
        BUSINESS_STATE,
        PERSONAL_NATIONAL,
        PERSONAL_STATE,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum TransactionSourceFormat
    {
        API_CTS,
        API_XML,
        DIRECT,
        DIRECT_XML,
        FXRS_CTS,
        UNKNOWN,
        WSI_XML,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum UploadType
    {
        HOURLY_UPLOAD_FILE,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum WebServiceCategoryType
    {
        OFFICE_AND_PRINT,
        SHIPPING,
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public enum WebServiceEnvironment
    {
        PRODUCTION,
        TEST,
    }
}
