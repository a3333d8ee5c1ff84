namespace WeltaZo.Web
{
  public partial class PackageContentsPacking
  {
    protected global::System.Web.UI.HtmlControls.HtmlHead Head11;
    protected global::System.Web.UI.HtmlControls.HtmlForm frmPacking;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divBarcodeScan;
    protected global::System.Web.UI.WebControls.Label lblBarcodeLabel;
    protected global::System.Web.UI.WebControls.TextBox txtBarcode;
    protected global::System.Web.UI.WebControls.Button btnBarcodeSubmit;
    protected global::System.Web.UI.WebControls.Button btnPackageSummary;
    protected global::System.Web.UI.WebControls.Button btnClosePackage;
    protected global::System.Web.UI.WebControls.Label DoneIndicatorLabel;
    protected global::System.Web.UI.WebControls.Label CurrrentPackageLabel;
    protected global::System.Web.UI.WebControls.Label CurrentPackage;
    protected global::System.Web.UI.WebControls.DropDownList FindByList;
    protected global::System.Web.UI.WebControls.TextBox FindItem;
    protected global::System.Web.UI.WebControls.Button Search;
    protected global::System.Web.UI.WebControls.Button ShowAll;
    protected global::System.Web.UI.WebControls.Label Feedback;
    protected global::System.Web.UI.WebControls.GridView ItemGridView;
    protected global::System.Web.UI.WebControls.Button btnHold;
    protected global::System.Web.UI.WebControls.Button btnFinishPacking;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Label ClosePackCurrentPackage;
    protected global::System.Web.UI.WebControls.TextBox txtClosePackWeight;
    protected global::System.Web.UI.HtmlControls.HtmlButton ClosePackWeighButton;
    protected global::System.Web.UI.WebControls.DropDownList ddlClosePackBoxSizes;
    protected global::System.Web.UI.WebControls.TextBox txtClosePackLength;
    protected global::System.Web.UI.WebControls.TextBox txtClosePackWidth;
    protected global::System.Web.UI.WebControls.TextBox txtClosePackHeight;
    protected global::System.Web.UI.HtmlControls.HtmlButton ClosePackReadDimsButton;
    protected global::System.Web.UI.WebControls.TextBox txtClosePackRefP1;
    protected global::System.Web.UI.WebControls.TextBox txtClosePackRefP2;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCreatePackQuestion;
    protected global::System.Web.UI.WebControls.RadioButton rdbClosePackNewPackYes;
    protected global::System.Web.UI.WebControls.RadioButton rdbClosePackNewPackNo;
    protected global::System.Web.UI.WebControls.Button btnClosePackSave;
    protected global::System.Web.UI.WebControls.GridView OrderPackagesGridView;
  }
}
