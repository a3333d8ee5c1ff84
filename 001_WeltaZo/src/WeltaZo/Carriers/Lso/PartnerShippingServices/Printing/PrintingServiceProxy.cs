using System.Xml.Serialization;
using System.ServiceModel;

namespace WeltaZo.Carriers.Lso.PartnerShippingServices.Printing {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public enum Country {
        /// <remarks/>
        UnitedStates,

        /// <remarks/>
        Mexico,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://services.lso.com/PrintingService/v1_6", ConfigurationName="IPrintingServiceSoap")]
    public interface IPrintingServiceSoap {
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="https://services.lso.com/PrintingService/v1_6/PrintAirbill", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceResponse))]
        PrintingServiceResponse PrintAirbill(PrintingServiceRequest request);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public enum LabelFormat {
        
        /// <remarks/>
        PDF,
        
        /// <remarks/>
        ZPL,
        
        /// <remarks/>
        JPG,
        
        /// <remarks/>
        EPL2,
        
        /// <remarks/>
        PNG,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public enum PrintingSize {
        /// <remarks/>
        s8_5x11,
        
        /// <remarks/>
        s4x5,
        
        /// <remarks/>
        s4x6_5,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public enum ServiceType {
        
        /// <remarks/>
        PriorityBasic,
        
        /// <remarks/>
        PriorityEarly,
        
        /// <remarks/>
        PrioritySaturday,
        
        /// <remarks/>
        PriorityNoon,
        
        /// <remarks/>
        LSOPlus,
        
        /// <remarks/>
        Priority2ndDay,
        
        /// <remarks/>
        GroundBasic,
        
        /// <remarks/>
        GroundEarly,
        
        /// <remarks/>
        Mexico,
        
        /// <remarks/>
        SameDay,
        
        /// <remarks/>
        FedEx,
        
        /// <remarks/>
        Other,
        
        /// <remarks/>
        SpecialService,
        
        /// <remarks/>
        ECommerce,
        
        /// <remarks/>
        Unknown,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PrintingService/v1_6")]
    public enum Signature {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        General,
        
        /// <remarks/>
        Adult,
        
        /// <remarks/>
        Recipient,
    }
}
