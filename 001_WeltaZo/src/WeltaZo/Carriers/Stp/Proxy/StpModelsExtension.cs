using System;

namespace WeltaZo.Carriers.Stp.Proxy
{

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Credentials
    {
        private System.Guid integrationIDField;

        private string usernameField;

        private string passwordField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public System.Guid IntegrationID
        {
            get { return this.integrationIDField; }
            set { this.integrationIDField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Username
        {
            get { return this.usernameField; }
            set { this.usernameField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string Password
        {
            get { return this.passwordField; }
            set { this.passwordField = value; }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DateAdvance
    {
        private int maxDateAdvanceEnvelopeField;

        private int maxDateAdvanceMailingLabelField;

        private int maxDateAdvanceShippingLabelField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public int MaxDateAdvanceEnvelope
        {
            get { return this.maxDateAdvanceEnvelopeField; }
            set { this.maxDateAdvanceEnvelopeField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public int MaxDateAdvanceMailingLabel
        {
            get { return this.maxDateAdvanceMailingLabelField; }
            set { this.maxDateAdvanceMailingLabelField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public int MaxDateAdvanceShippingLabel
        {
            get { return this.maxDateAdvanceShippingLabelField; }
            set { this.maxDateAdvanceShippingLabelField = value; }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ConfiguredCarriers
    {
        private Carrier carrierField;

        private bool userOwnedAccountField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public Carrier Carrier
        {
            get { return this.carrierField; }
            set { this.carrierField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public bool UserOwnedAccount
        {
            get { return this.userOwnedAccountField; }
            set { this.userOwnedAccountField = value; }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class Terms
    {
        private bool termsGPField;

        private bool termsARField;

        private bool termsSLField;

        private bool termsDXField;

        private bool termsFXField;

        private bool termsDALSALORField;

        private bool termsCMField;

        private bool termsCanadaPostField;

        private bool termsParcelGuardField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public bool TermsGP
        {
            get { return this.termsGPField; }
            set { this.termsGPField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public bool TermsAR
        {
            get { return this.termsARField; }
            set { this.termsARField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public bool TermsSL
        {
            get { return this.termsSLField; }
            set { this.termsSLField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public bool TermsDX
        {
            get { return this.termsDXField; }
            set { this.termsDXField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public bool TermsFX
        {
            get { return this.termsFXField; }
            set { this.termsFXField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public bool TermsDALSALOR
        {
            get { return this.termsDALSALORField; }
            set { this.termsDALSALORField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public bool TermsCM
        {
            get { return this.termsCMField; }
            set { this.termsCMField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public bool TermsCanadaPost
        {
            get { return this.termsCanadaPostField; }
            set { this.termsCanadaPostField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public bool TermsParcelGuard
        {
            get { return this.termsParcelGuardField; }
            set { this.termsParcelGuardField = value; }
        }
    }
}
