using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    public class ReturnEMailDetail
    {
        private string merchantPhoneNumberField;

        private ReturnEMailAllowedSpecialServiceType[] allowedSpecialServicesField;

        [XmlElement(Order = 0)]
        public string MerchantPhoneNumber
        {
            get
            {
                return this.merchantPhoneNumberField;
            }
            set
            {
                this.merchantPhoneNumberField = value;
            }
        }

        [XmlElement("AllowedSpecialServices", Order = 1)]
        public ReturnEMailAllowedSpecialServiceType[] AllowedSpecialServices
        {
            get
            {
                return this.allowedSpecialServicesField;
            }
            set
            {
                this.allowedSpecialServicesField = value;
            }
        }
    }
}
