namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class PendingShipmentAccessorDetail
    {
        
        private AccessorRoleType roleField;

        private bool roleFieldSpecified;
        
        private string userIdField;
        
        private string passwordField;
        
        private string emailLabelUrlField;
        
        [XmlElement(Order = 0)]
        public AccessorRoleType Role
        {
            get
            {
                return this.roleField;
            }
            set
            {
                this.roleField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool RoleSpecified
        {
            get
            {
                return this.roleFieldSpecified;
            }
            set
            {
                this.roleFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 1)]
        public string UserId
        {
            get
            {
                return this.userIdField;
            }
            set
            {
                this.userIdField = value;
            }
        }
        
        [XmlElement(Order = 2)]
        public string Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }
        
        [XmlElement(Order = 3)]
        public string EmailLabelUrl
        {
            get
            {
                return this.emailLabelUrlField;
            }
            set
            {
                this.emailLabelUrlField = value;
            }
        }
    }
}
