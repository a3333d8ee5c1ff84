#pragma warning disable
namespace WeltaZo.EvsaDex
{
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.Xml;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.techrx.com/trexone/1_0")]
    public enum MsgHeaderTypeMsgName {
        
        /// <remarks/>
        SOAPFault,
        
        /// <remarks/>
        GenericFailureRsp,
        
        /// <remarks/>
        GenericSuccessRsp,
        
        /// <remarks/>
        OTCPriceReq,
        
        /// <remarks/>
        OTCPriceRsp,
        
        /// <remarks/>
        POSAuthorizationDenialReq,
        
        /// <remarks/>
        POSFinalizationReq,
        
        /// <remarks/>
        POSAssignBinReq,
        
        /// <remarks/>
        POSAssignBinRsp,
        
        /// <remarks/>
        POSRxPriceReq,
        
        /// <remarks/>
        POSRxPriceRsp,
        
        /// <remarks/>
        RxInfoPriceEZPayReq,
        
        /// <remarks/>
        PharmacyInfoReq,
        
        /// <remarks/>
        PharmacyInfoRsp,
        
        /// <remarks/>
        RxInfoReq,
        
        /// <remarks/>
        RxInfoRsp,
        
        /// <remarks/>
        FetchDataReq,
        
        /// <remarks/>
        FetchDataRsp,
        
        /// <remarks/>
        SubmitWebOrderReq,
        
        /// <remarks/>
        SubmitIVROrderReq,
        
        /// <remarks/>
        InboundFaxReq,
        
        /// <remarks/>
        OutboundFaxReq,
        
        /// <remarks/>
        OutboundFaxRsp,
        
        /// <remarks/>
        OutboundFaxStatusReq,
        
        /// <remarks/>
        OutboundIVRReq,
        
        /// <remarks/>
        OutboundIVRRsp,
        
        /// <remarks/>
        OutboundCancelIVRRsp,
        
        /// <remarks/>
        OutboundCancelIVRReq,
        
        /// <remarks/>
        HVSStatusReq,
        
        /// <remarks/>
        ADSDispenseRequest,
        
        /// <remarks/>
        POSInquiryReq,
        
        /// <remarks/>
        POSErrorRsp,
        
        /// <remarks/>
        POSSoldNotificationReq,
        
        /// <remarks/>
        POSRsp,
        
        /// <remarks/>
        WorkflowCompleteItemReq,
        
        /// <remarks/>
        DailyMetricReq,
        
        /// <remarks/>
        DailyMetricRsp,
        
        /// <remarks/>
        PatientAccountReq,
        
        /// <remarks/>
        PatientAccountRsp,
        
        /// <remarks/>
        SigCaptureReq,
        
        /// <remarks/>
        ARAcctInqReq,
        
        /// <remarks/>
        ReleaseVersion,
        
        /// <remarks/>
        ARAcctInqRes,
        
        /// <remarks/>
        ARTxRes,
        
        /// <remarks/>
        ARTxReq,
        
        /// <remarks/>
        ZadallPOSSoldNotification,
        
        /// <remarks/>
        ZadallPOSInquiryRequest,
        
        /// <remarks/>
        ProductSearchReq,
        
        /// <remarks/>
        ProductSearchRsp,
        
        /// <remarks/>
        ProductDetailsReq,
        
        /// <remarks/>
        MonographReq,
        
        /// <remarks/>
        MonographRsp,
        
        /// <remarks/>
        PatientSearchReq,
        
        /// <remarks/>
        PatientSearchRsp,
        
        /// <remarks/>
        PatientDetailsReq,
        
        /// <remarks/>
        PatientDetailsRsp,
        
        /// <remarks/>
        PatientStatementReq,
        
        /// <remarks/>
        PatientStatementRsp,
        
        /// <remarks/>
        RxProfileReq,
        
        /// <remarks/>
        RxProfileRsp,
        
        /// <remarks/>
        TxProfileReq,
        
        /// <remarks/>
        TxProfileRsp,
        
        /// <remarks/>
        OrderInfoReq,
        
        /// <remarks/>
        OrderInfoRsp,
        
        /// <remarks/>
        SavePatientRequest,
        
        /// <remarks/>
        SavePatientResponse,
        
        /// <remarks/>
        UpdateStatusReq,
        
        /// <remarks/>
        ShipRequest,
        
        /// <remarks/>
        ShipResponse,
        
        /// <remarks/>
        ShipCompleteRequest,
        
        /// <remarks/>
        ShipCompleteResponse,
        
        /// <remarks/>
        ShipDeclineRequest,
        
        /// <remarks/>
        ShipDeclineResponse,
        
        /// <remarks/>
        QueryInventoryReq,
        
        /// <remarks/>
        QueryInventoryRsp,
        
        /// <remarks/>
        AdjustInventoryReq,
        
        /// <remarks/>
        AdjustInventoryRsp,
        
        /// <remarks/>
        LoadProductListReq,
        
        /// <remarks/>
        LoadProductListRsp,
        
        /// <remarks/>
        PatientEnrollmentReq,
        
        /// <remarks/>
        DispenseRequestResponse,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.techrx.com/trexone/1_0")]
    public enum SignatureRequiredType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Addressee Only")]
        AddresseeOnly,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Any Resident")]
        AnyResident,
        
        /// <remarks/>
        None,
    }
}
#pragma warning restore
