using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;


#pragma warning disable 1591
namespace WeltaZo.Plugins.Services.FdxAddressValidation  {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1098.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/addressvalidation/v4")]
    public partial class Contact {
        
        public string ContactId;
        
        public string PersonName;
        
        public string Title;
        
        public string CompanyName;
        
        public string PhoneNumber;
        
        public string PhoneExtension;
        
        public string TollFreePhoneNumber;
        
        public string PagerNumber;
        
        public string FaxNumber;
        
        public string EMailAddress;
    }

    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1098.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/addressvalidation/v4")]
    public partial class Address {
        
        [System.Xml.Serialization.XmlElementAttribute("StreetLines")]
        public string[] StreetLines;
        
        public string City;
        
        public string StateOrProvinceCode;
        
        public string PostalCode;
        
        public string UrbanizationCode;
        
        public string CountryCode;
        
        public string CountryName;
        
        public bool Residential;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResidentialSpecified;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1098.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/addressvalidation/v4")]
    public partial class Notification {
        
        public NotificationSeverityType Severity;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SeveritySpecified;
        
        public string Source;
        
        public string Code;
        
        public string Message;
        
        public string LocalizedMessage;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MessageParameters")]
        public NotificationParameter[] MessageParameters;
        
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1098.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/addressvalidation/v4")]
    public partial class AddressValidationReply {
        
        public NotificationSeverityType HighestSeverity;
        
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications;
        
        public TransactionDetail TransactionDetail;
        
        public VersionId Version;
        
        public System.DateTime ReplyTimestamp;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReplyTimestampSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("AddressResults")]
        public AddressValidationResult[] AddressResults;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1098.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/addressvalidation/v4")]
    public partial class VersionId {
        
        public string ServiceId;
        
        public int Major;
        
        public int Intermediate;
        
        public int Minor;
        
        public VersionId() {
            this.ServiceId = "aval";
            this.Major = 4;
            this.Intermediate = 0;
            this.Minor = 0;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1098.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/addressvalidation/v4")]
    public partial class ClientDetail {
        
        public string AccountNumber;
        
        public string MeterNumber;
        
        public string IntegratorId;
        
        public Localization Localization;
    }
}
#pragma warning restore 1591
