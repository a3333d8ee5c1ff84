namespace WeltaZo.ManagementConsole.Views
{
	public partial class SpecialServiceRateEditor
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected global::System.Web.UI.WebControls.DropDownList Carriers;
		protected global::System.Web.UI.WebControls.DropDownList SpecialServices;
		protected global::System.Web.UI.WebControls.Button AddRate;
		protected global::System.Web.UI.WebControls.Button ChangeRate;
		protected global::System.Web.UI.WebControls.Button DeleteRate;
		protected global::System.Web.UI.WebControls.GridView SSCorpRates;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl modal;
		protected global::System.Web.UI.WebControls.TextBox txtEditFee;
		protected global::System.Web.UI.WebControls.Button btnSaveFee;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl deleteConfirmation;
		protected global::System.Web.UI.WebControls.Button btnDeleteConfirm;
		protected global::System.Web.UI.WebControls.Button btnDeleteCancel;
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl addModal;
		protected global::System.Web.UI.WebControls.Label lblAddSpecialService;
		protected global::System.Web.UI.WebControls.TextBox txtAddEffectiveDate;
		protected global::System.Web.UI.WebControls.TextBox txtAddFee;
		protected global::System.Web.UI.WebControls.GridView gridAddServices;
		protected global::System.Web.UI.WebControls.Button btnAddFee;
	}
}
