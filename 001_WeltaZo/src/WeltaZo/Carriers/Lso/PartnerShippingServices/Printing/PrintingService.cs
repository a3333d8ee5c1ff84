namespace WeltaZo.Carriers.Lso.PartnerShippingServices.Printing {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public partial class PrintingServiceRequest : WebServiceRequest {
        /// <remarks/>
        public CustomerContext Customer;

        /// <remarks/>
        public ServiceType ServiceType;

        /// <remarks/>
        public string FromName;

        /// <remarks/>
        public string FromPhone;

        /// <remarks/>
        public string FromCompany;

        /// <remarks/>
        public string FromAddress1;

        /// <remarks/>
        public string FromAddress2;

        /// <remarks/>
        public string FromZipCode;

        /// <remarks/>
        public string FromCity;

        /// <remarks/>
        public string FromState;

        /// <remarks/>
        public Country FromCountry;

        /// <remarks/>
        public string ToName;

        /// <remarks/>
        public string ToPhone;

        /// <remarks/>
        public string ToCompany;

        /// <remarks/>
        public string ToAddress1;

        /// <remarks/>
        public string ToAddress2;

        /// <remarks/>
        public string ToZipCode;

        /// <remarks/>
        public string ToCity;

        /// <remarks/>
        public string ToState;

        /// <remarks/>
        public Country ToCountry;

        /// <remarks/>
        public bool ResidentialDelivery;

        /// <remarks/>
        public int Length;

        /// <remarks/>
        public int Width;

        /// <remarks/>
        public int Height;

        /// <remarks/>
        public decimal Weight;

        /// <remarks/>
        public bool LsoSuppliesUsed;

        /// <remarks/>
        public decimal DeclaredValue;

        /// <remarks/>
        public string BillRef;

        /// <remarks/>
        public string BillRef2;

        /// <remarks/>
        public string BillRef3;

        /// <remarks/>
        public string BillRef4;

        /// <remarks/>
        public string PONumber;

        /// <remarks/>
        public string PromoCode;

        /// <remarks/>
        public bool AddSaturdayService;

        /// <remarks/>
        public bool EncodeLabel;

        /// <remarks/>
        public LabelFormat Format;

        /// <remarks/>
        public PrintingSize LabelSize;

        /// <remarks/>
        public bool HighRes;

        /// <remarks/>
        public bool UseSimple;

        /// <remarks/>
        public bool DeliveryNotification;

        /// <remarks/>
        public string NotificationEmailAddress;

        /// <remarks/>
        public Signature SignatureRequirement;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public partial class CustomerContext {
        /// <remarks/>
        public int AccountNumber;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public partial class LabelImage {
        /// <remarks/>
        public LabelFormat LabelType;

        /// <remarks/>
        public string Url;

        /// <remarks/>
        public string Base64data;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public partial class PartnerLabelData {
        /// <remarks/>
        public string ShippingCoName;

        /// <remarks/>
        public string ShippingCoPhone;

        /// <remarks/>
        public string ShippingCoWebsite;

        /// <remarks/>
        public string TrackingNo;

        /// <remarks/>
        public string SortCode;

        /// <remarks/>
        public string ServiceDescription;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public partial class StandardLabelData {
        /// <remarks/>
        public PartnerLabelData PartnerData;

        /// <remarks/>
        public string AirbillNo;

        /// <remarks/>
        public string ServiceDescription;

        /// <remarks/>
        public ServiceType ServiceType;

        /// <remarks/>
        public string SortCode;

        /// <remarks/>
        public int Piece;

        /// <remarks/>
        public int Pieces;

        /// <remarks/>
        public string FromName;

        /// <remarks/>
        public string FromPhone;

        /// <remarks/>
        public string FromCompany;

        /// <remarks/>
        public string FromAddress1;

        /// <remarks/>
        public string FromAddress2;

        /// <remarks/>
        public string FromZipCode;

        /// <remarks/>
        public string FromCity;

        /// <remarks/>
        public string FromState;

        /// <remarks/>
        public Country FromCountry;

        /// <remarks/>
        public string ToName;

        /// <remarks/>
        public string ToPhone;

        /// <remarks/>
        public string ToCompany;

        /// <remarks/>
        public string ToAddress1;

        /// <remarks/>
        public string ToAddress2;

        /// <remarks/>
        public string ToZipCode;

        /// <remarks/>
        public string ToCity;

        /// <remarks/>
        public string ToState;

        /// <remarks/>
        public Country ToCountry;

        /// <remarks/>
        public bool ResidentialDelivery;

        /// <remarks/>
        public int Length;

        /// <remarks/>
        public int Width;

        /// <remarks/>
        public int Height;

        /// <remarks/>
        public decimal Weight;

        /// <remarks/>
        public bool LsoSuppliesUsed;

        /// <remarks/>
        public decimal DeclaredValue;

        /// <remarks/>
        public string BillingRef;

        /// <remarks/>
        public string BillingRef2;

        /// <remarks/>
        public string BillingRef3;

        /// <remarks/>
        public string BillingRef4;

        /// <remarks/>
        public Signature SignatureRequirement;

        /// <remarks/>
        public string DeliveryConfirmation;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public partial class PrintingServiceCharge {
        /// <remarks/>
        public string Description;

        /// <remarks/>
        public decimal Amount;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PrintingServiceResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WebServiceResponse))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public abstract partial class ServiceResponse {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PrintingServiceResponse))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public abstract partial class WebServiceResponse : ServiceResponse {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public partial class PrintingServiceResponse : WebServiceResponse {
        /// <remarks/>
        public PrintingServiceCharge[] ChargesAndFees;

        /// <remarks/>
        public decimal EstimatedTotalCharge;

        /// <remarks/>
        public StandardLabelData[] LabelsData;

        /// <remarks/>
        public LabelImage[] Images;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public partial class AuthenticationContext {
        /// <remarks/>
        public string Username;

        /// <remarks/>
        public string Password;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PrintingServiceRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WebServiceRequest))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public abstract partial class ServiceRequest {
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PrintingServiceRequest))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public abstract partial class WebServiceRequest : ServiceRequest {
        /// <remarks/>
        public AuthenticationContext AuthenticationInfo;
    }
}
