namespace WeltaZo.Web.CustomerService
{
    public partial class AddressBookContent
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected dsHeaderLite DsHeader1;
        protected global::System.Web.UI.WebControls.TextBox filter;
        protected global::System.Web.UI.WebControls.Button filterButton;
        protected global::System.Web.UI.WebControls.Button addNewAddress;
        protected global::System.Web.UI.WebControls.GridView addressGrid;
        protected global::System.Web.UI.WebControls.LinkButton ExportCurrent;
        protected global::System.Web.UI.WebControls.LinkButton ExportAll;
        protected global::System.Web.UI.WebControls.ObjectDataSource addressBookDataSource;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl EditPane;
        protected global::System.Web.UI.WebControls.Label addressBookIDTitle;
        protected global::System.Web.UI.WebControls.TextBox SiteName;
        protected global::System.Web.UI.WebControls.CheckBox ForAllSites;
        protected global::System.Web.UI.WebControls.TextBox GlobalAddressBookID;
        protected global::System.Web.UI.WebControls.TextBox LookupID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator;
        protected global::System.Web.UI.WebControls.TextBox ShipToCustomer;
        protected global::System.Web.UI.WebControls.TextBox ShipToCompany;
        protected global::System.Web.UI.WebControls.TextBox ShipToContact;
        protected global::System.Web.UI.WebControls.TextBox ShipToAddress1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox ShipToAddress2;
        protected global::System.Web.UI.WebControls.TextBox ShipToAddress3;
        protected global::System.Web.UI.WebControls.TextBox ShipToCity;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox ShipToState;
        protected global::System.Web.UI.WebControls.TextBox ShipToZip;
        protected global::System.Web.UI.WebControls.DropDownList ShipToCountrySelection;
        protected global::System.Web.UI.WebControls.TextBox ShipToPhone;
        protected global::System.Web.UI.WebControls.TextBox ShipToEmail;
        protected global::System.Web.UI.WebControls.CheckBox ShipToIsResidential;
        protected global::System.Web.UI.WebControls.TextBox ShipToReference;
        protected global::System.Web.UI.WebControls.TextBox FromCompany;
        protected global::System.Web.UI.WebControls.TextBox FromContact;
        protected global::System.Web.UI.WebControls.TextBox FromAddress1;
        protected global::System.Web.UI.WebControls.TextBox FromCity;
        protected global::System.Web.UI.WebControls.TextBox FromState;
        protected global::System.Web.UI.WebControls.TextBox FromZip;
        protected global::System.Web.UI.WebControls.TextBox FromPhone;
        protected global::System.Web.UI.WebControls.TextBox FromReference;
        protected global::System.Web.UI.WebControls.DropDownList CarrierSelection;
        protected global::System.Web.UI.WebControls.DropDownList ServiceSelection;
        protected global::System.Web.UI.WebControls.DropDownList SiteAccountSelection;
        protected global::System.Web.UI.WebControls.TextBox PreferenceCode;
        protected global::System.Web.UI.WebControls.Button ButtonCancel;
        protected global::System.Web.UI.WebControls.Button ButtonDelete;
        protected global::System.Web.UI.WebControls.Button ButtonDeleteCommand;
        protected global::System.Web.UI.WebControls.Button ButtonSave;
        protected global::System.Web.UI.WebControls.Button ButtonAddNew;
    }
}
