namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class MexAccountControl
    {
        protected global::System.Web.UI.WebControls.TextBox CustomerId;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator4;
        protected global::System.Web.UI.WebControls.TextBox MailerID;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
        protected global::System.Web.UI.WebControls.TextBox SortCodeVersion;
        protected global::System.Web.UI.WebControls.DropDownList sortCodeDropDown;
        protected global::System.Web.UI.WebControls.DropDownList ediTypeDropDown;
        protected global::System.Web.UI.WebControls.TextBox proNumberBeginTextBox;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
        protected global::System.Web.UI.WebControls.TextBox proNumberCurrentTextBox;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected global::System.Web.UI.WebControls.TextBox proNumberEndTextBox;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.TextBox ftpUrlTextBox;
        protected global::System.Web.UI.WebControls.TextBox ftpUserNameTextBox;
        protected global::System.Web.UI.WebControls.TextBox ftpPasswordTextBox;
        protected global::System.Web.UI.WebControls.DropDownList LabelReferenceList;
    }
}
