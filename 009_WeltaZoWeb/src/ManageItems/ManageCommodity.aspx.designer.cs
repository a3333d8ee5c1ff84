namespace WeltaZo.Web.ManageItems
{
    public partial class ManageCommodity
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected dsHeaderLite dsHeader;
        protected global::System.Web.UI.WebControls.DropDownList ddlItemLookupID;
        protected global::System.Web.UI.WebControls.TextBox GCItemLookup;
        protected global::System.Web.UI.WebControls.TextBox GCPartNumber;
        protected global::System.Web.UI.WebControls.TextBox GCDesc;
        protected global::System.Web.UI.WebControls.TextBox GCQuantity;
        protected global::System.Web.UI.WebControls.DropDownList ddl_CommodityUnitOfMeasure;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox GCWeight;
        protected global::System.Web.UI.WebControls.TextBox GCValue;
        protected global::System.Web.UI.WebControls.DropDownList ddl_CommodityCurrencyType;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.TextBox GCRemarks;
        protected global::System.Web.UI.WebControls.DropDownList ddl_CountryOfManufacture;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.TextBox GCHarmonizedCode;
        protected global::System.Web.UI.WebControls.TextBox GCECCN;
        protected global::System.Web.UI.WebControls.TextBox GCMarksAndNumbers;
        protected global::System.Web.UI.WebControls.TextBox GCLicenseExportNumber;
        protected global::System.Web.UI.WebControls.TextBox GCLicenseExpirationDate;
        protected global::System.Web.UI.WebControls.DropDownList ddl_LicenseExceptionSymbol;
        protected global::System.Web.UI.WebControls.DropDownList ddl_CommodityCOType;
        protected global::System.Web.UI.WebControls.TextBox GCCONumber;
        protected global::System.Web.UI.WebControls.CheckBox GCEECAgreement;
        protected global::System.Web.UI.WebControls.CheckBox GCEFTAAgreement;
        protected global::System.Web.UI.WebControls.CheckBox GCNAFTAAgreement;
        protected global::System.Web.UI.WebControls.CheckBox GCSEDRequired;
        protected global::System.Web.UI.WebControls.TextBox GCSEDLineAmount;
        protected global::System.Web.UI.WebControls.TextBox GCScheduleBCode;
        protected global::System.Web.UI.WebControls.TextBox GCScheduleB1Quantity;
        protected global::System.Web.UI.WebControls.DropDownList ddl_ScheduleB1UOM;
        protected global::System.Web.UI.WebControls.TextBox GCScheduleB2Quantity;
        protected global::System.Web.UI.WebControls.DropDownList ddl_ScheduleB2UOM;
        protected global::System.Web.UI.WebControls.DropDownList ddl_NAFTAPreferenceCriterion;
        protected global::System.Web.UI.WebControls.DropDownList ddl_NAFTAProducer;
        protected global::System.Web.UI.WebControls.DropDownList ddl_NAFTAProducerOfGoods;
        protected global::System.Web.UI.WebControls.DropDownList ddl_NAFTANetCost;
        protected global::System.Web.UI.WebControls.TextBox tbx_NAFTANetCostRVCBeginDate;
        protected global::System.Web.UI.WebControls.TextBox tbx_NAFTANetCostRVCEndDate;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button DeleteCommand;
        protected global::System.Web.UI.WebControls.Label PageFeedBack;
        protected global::System.Web.UI.WebControls.CustomValidator CommodityError;
    }
}
