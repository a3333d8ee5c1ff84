namespace WeltaZo.ManagementConsole.GoLive
{
	public partial class DalsalorMailboxActions
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected global::System.Web.UI.WebControls.TextBox MailboxID;
		protected global::System.Web.UI.WebControls.TextBox MailboxPassword;
		protected global::System.Web.UI.WebControls.TextBox systemVendor;
		protected global::System.Web.UI.WebControls.TextBox systemModel;
		protected global::System.Web.UI.WebControls.TextBox shippingSoftwareVersion;
		protected global::System.Web.UI.WebControls.TextBox commSoftwareVersion;
		protected global::System.Web.UI.WebControls.Button sendVersionButton;
		protected global::System.Web.UI.WebControls.Button sendVersionCommand;
		protected global::System.Web.UI.WebControls.Button exportVersionButton;
		protected global::System.Web.UI.WebControls.Button exportVersionCommand;
		protected global::System.Web.UI.WebControls.Button Button1;
		protected global::System.Web.UI.WebControls.Button exportLwsSeqCommand;
		protected global::System.Web.UI.WebControls.Button resetCommission;
		protected global::System.Web.UI.WebControls.Button resetCommissionCommand;
		protected global::System.Web.UI.WebControls.HyperLink termsDocLink;
		protected global::System.Web.UI.WebControls.Label TransactionResult;
	}
}
