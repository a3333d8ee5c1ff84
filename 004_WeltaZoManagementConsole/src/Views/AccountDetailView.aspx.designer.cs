namespace WeltaZo.ManagementConsole.Views
{
    public partial class AccountDetailView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm accountForm;

        protected global::System.Web.UI.WebControls.DropDownList siteDropDown;

        protected global::System.Web.UI.WebControls.DropDownList carrierDropDown;

        protected global::System.Web.UI.WebControls.TextBox accountNumberTextBox;

        protected global::System.Web.UI.WebControls.TextBox accountNameTextBox;

        protected global::System.Web.UI.WebControls.Button ChangeAccountName;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl NewAccountSection;

        protected global::System.Web.UI.WebControls.TextBox newAccountNameTextBox;

        protected global::System.Web.UI.WebControls.CheckBox accountActiveCheckBox;

        protected global::System.Web.UI.WebControls.CheckBox defaultCheckBox;

        protected global::System.Web.UI.WebControls.Button saveAndContinueButton;

        protected global::System.Web.UI.WebControls.PlaceHolder carrierAccountPlaceHolder;

        protected global::System.Web.UI.WebControls.Button saveButton;

        protected global::System.Web.UI.WebControls.Label SaveErrorLabel;
    }
}
