namespace WeltaZo.WebServices
{
	public partial class Support
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;

		protected global::System.Web.UI.WebControls.Label ProductName;

		protected global::System.Web.UI.WebControls.Label ProductVersion;

		protected global::System.Web.UI.WebControls.Button ResetDataCache;

		protected global::System.Web.UI.WebControls.DropDownList ddlDalsalorCommonZonesEnabled;

		protected global::System.Web.UI.WebControls.Button Button5;

		protected global::System.Web.UI.WebControls.DropDownList ddlDalsalorCommonZonesMaxSites;

		protected global::System.Web.UI.WebControls.Button Button6;

		protected global::System.Web.UI.WebControls.DropDownList ddlDalsalorFmdLoadMode;

		protected global::System.Web.UI.WebControls.Button Button7;

		protected global::System.Web.UI.WebControls.DropDownList ddlDalsalorPssLoadMode;

		protected global::System.Web.UI.WebControls.Button Button12;

		protected global::System.Web.UI.WebControls.DropDownList ddlDalsalorPssLoadUseTruncate;

		protected global::System.Web.UI.WebControls.Button Button13;

		protected global::System.Web.UI.WebControls.DropDownList ddlFwsKeyVersion;

		protected global::System.Web.UI.WebControls.Button SetFwsKeyVersion;

		protected global::System.Web.UI.WebControls.DropDownList ddlFsmsLabelRetryAttempts;

		protected global::System.Web.UI.WebControls.Button Button3;

		protected global::System.Web.UI.WebControls.DropDownList ddlFsmsLabelRetryAttemptUnit;

		protected global::System.Web.UI.WebControls.Button Button4;

		protected global::System.Web.UI.WebControls.DropDownList ddlLsoSequenceMode;

		protected global::System.Web.UI.WebControls.Button Button11;

		protected global::System.Web.UI.WebControls.DropDownList ddlPackageIsolationLevel;

		protected global::System.Web.UI.WebControls.Button Button1;

		protected global::System.Web.UI.WebControls.DropDownList ddlShipmentIsolationLevel;

		protected global::System.Web.UI.WebControls.Button Button2;

		protected global::System.Web.UI.WebControls.DropDownList ddlSvcPntMgrDefaultConnectionLimit;

		protected global::System.Web.UI.WebControls.Button Button8;

		protected global::System.Web.UI.WebControls.DropDownList ddlFwsTimeTakenLogThreshold;

		protected global::System.Web.UI.WebControls.Button Button9;

		protected global::System.Web.UI.WebControls.DropDownList ddlPwtTimeTakenLogThreshold;

		protected global::System.Web.UI.WebControls.Button Button10;
	}
}
