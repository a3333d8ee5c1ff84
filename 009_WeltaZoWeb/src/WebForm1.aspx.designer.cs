namespace WeltaZo.Web
{
	public partial class WebForm1
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
		protected global::WeltaZo.Web.dsHdrNoMenu DsHdrNoMenu1;
		protected global::System.Web.UI.WebControls.LinkButton btnClose;
		protected global::System.Web.UI.WebControls.DropDownList ddlItemLookupID;
		protected global::System.Web.UI.WebControls.DropDownList ddlRegulationIndicator;
		protected global::System.Web.UI.WebControls.TextBox GHProperShippingName;
		protected global::System.Web.UI.WebControls.TextBox GHTechnicalName;
		protected global::System.Web.UI.WebControls.TextBox GHClassDivisionNumber;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected global::System.Web.UI.WebControls.TextBox GHSubriskClass;
		protected global::System.Web.UI.WebControls.TextBox GHUNIDNumber;
		protected global::System.Web.UI.WebControls.TextBox GHADRItemNumber;
		protected global::System.Web.UI.WebControls.TextBox GHQuantity;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator QuantityValidator;
		protected global::System.Web.UI.WebControls.DropDownList ddlUnitOfMeasure;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator ddlUnitOfMeasureValidator;
		protected global::System.Web.UI.WebControls.TextBox GHReportableQuantity;
		protected global::System.Web.UI.WebControls.DropDownList ddlRegulatoryQuantityCode;
		protected global::System.Web.UI.WebControls.CheckBox GHAllPackedInOneFlag;
		protected global::System.Web.UI.WebControls.CheckBox GHConsignOfOverpacks;
		protected global::System.Web.UI.WebControls.TextBox GHQValue;
		protected global::System.Web.UI.WebControls.CustomValidator QValueValidator;
		protected global::System.Web.UI.WebControls.TextBox GHPackingType;
		protected global::System.Web.UI.WebControls.TextBox GHPackingGroup;
		protected global::System.Web.UI.WebControls.TextBox GHPackingInstructions;
		protected global::System.Web.UI.WebControls.TextBox GHPackagingType;
		protected global::System.Web.UI.WebControls.TextBox GHLabelsRequired;
		protected global::System.Web.UI.WebControls.TextBox GHTransportationMode;
		protected global::System.Web.UI.WebControls.CheckBox GHCargoAircraftOnlyFlag;
		protected global::System.Web.UI.WebControls.TextBox GHHandlingInformation;
		protected global::System.Web.UI.WebControls.TextBox GHAuthorizedContactName;
		protected global::System.Web.UI.WebControls.TextBox GHEmergencyPhone;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected global::System.Web.UI.WebControls.TextBox GHEmergencyPhoneContact;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected global::System.Web.UI.WebControls.CheckBox SaveItem;
		protected global::System.Web.UI.WebControls.Button btnAdd;
		protected global::System.Web.UI.WebControls.Button btnReset;
		protected global::System.Web.UI.WebControls.Label PageFeedBack;
		protected global::System.Web.UI.WebControls.DataGrid DataGrid1;
	}
}
