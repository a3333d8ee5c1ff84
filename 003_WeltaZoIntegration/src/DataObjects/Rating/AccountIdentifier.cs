using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace WeltaZo.Integration.DataObjects.Rating
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Rating.xsd")]
    public partial class AccountIdentifier
    {

        private string siteNameField;

        private string carrierAbbreviationField;

        private string siteAccountNameField;

        private string siteAccountNumberField;

        public string SiteName
        {
            get
            {
                return this.siteNameField;
            }
            set
            {
                this.siteNameField = value;
            }
        }

        public string CarrierAbbreviation
        {
            get
            {
                return this.carrierAbbreviationField;
            }
            set
            {
                this.carrierAbbreviationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string SiteAccountName
        {
            get
            {
                return this.siteAccountNameField;
            }
            set
            {
                this.siteAccountNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string SiteAccountNumber
        {
            get
            {
                return this.siteAccountNumberField;
            }
            set
            {
                this.siteAccountNumberField = value;
            }
        }
    }
}
