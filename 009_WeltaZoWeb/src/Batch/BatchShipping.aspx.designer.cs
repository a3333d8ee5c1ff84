namespace WeltaZo.Web.Batch
{
    public partial class BatchShipping
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected dsHeaderLite DsHeader1;

        protected global::System.Web.UI.WebControls.DropDownList fileFormatList;

        protected global::System.Web.UI.WebControls.DropDownList printModeList;

        protected global::System.Web.UI.WebControls.DropDownList AddressMode;

        protected global::System.Web.UI.WebControls.DropDownList SortOnImport;

        protected global::System.Web.UI.WebControls.DropDownList SortOnRate;

        protected global::System.Web.UI.WebControls.DropDownList SortOnRecall;

        protected global::System.Web.UI.WebControls.DropDownList ShowSummaryOnRate;

        protected global::System.Web.UI.WebControls.TextBox txtDescription;

        protected global::System.Web.UI.WebControls.FileUpload ImportFile;

        protected global::System.Web.UI.WebControls.Button ImportButton;

        protected global::System.Web.UI.WebControls.GridView BatchActivityGrid;

        protected global::System.Web.UI.WebControls.Button RefeshActivity;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PreviewContent;

        protected global::System.Web.UI.WebControls.PlaceHolder batchPreviewTable;

        protected global::System.Web.UI.WebControls.PlaceHolder InitPrintSocket;

        protected global::System.Web.UI.WebControls.GridView ServiceSummaryGrid;

        protected global::System.Web.UI.WebControls.GridView CurrentSummaryGrid;

        protected global::System.Web.UI.WebControls.TextBox eimBatchId;

        protected global::System.Web.UI.WebControls.TextBox eimOrderNumber;

        protected global::System.Web.UI.WebControls.TextBox eimShipmentNumber;

        protected global::System.Web.UI.WebControls.TextBox eimRequestedService;

        protected global::System.Web.UI.WebControls.TextBox eimShipToCompany;

        protected global::System.Web.UI.WebControls.TextBox eimShipToCustomer;

        protected global::System.Web.UI.WebControls.TextBox eimShipToContact;

        protected global::System.Web.UI.WebControls.TextBox eimShipToAddress1;

        protected global::System.Web.UI.WebControls.TextBox eimShipToAddress2;

        protected global::System.Web.UI.WebControls.TextBox eimShipToAddress3;

        protected global::System.Web.UI.WebControls.TextBox eimShipToCity;

        protected global::System.Web.UI.WebControls.TextBox eimShipToState;

        protected global::System.Web.UI.WebControls.TextBox eimShipToPostalCode;

        protected global::System.Web.UI.WebControls.DropDownList eimShipToCountry;

        protected global::System.Web.UI.WebControls.TextBox eimShipToPhone;

        protected global::System.Web.UI.WebControls.TextBox eimShipToEmail;

        protected global::System.Web.UI.WebControls.TextBox eimShipToReferenceNumber;

        protected global::System.Web.UI.WebControls.TextBox eimShipToIsResidential;

        protected global::System.Web.UI.WebControls.ObjectDataSource BatchActivityDataSource;
    }
}
