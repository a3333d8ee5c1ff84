namespace WeltaZo.Web.CustomerService
{
    public partial class RateLookup
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected dsHeaderLite DsHeader1;
        protected global::System.Web.UI.WebControls.Label RateShopSection;
        protected global::System.Web.UI.WebControls.DropDownList RateShopGroupList;
        protected global::System.Web.UI.WebControls.PlaceHolder RateShopGroupDetailLink;
        protected global::System.Web.UI.WebControls.Label CarrierRatingSection;
        protected global::System.Web.UI.WebControls.DropDownList CarrierList;
        protected global::System.Web.UI.WebControls.DropDownList AccountList;
        protected global::System.Web.UI.WebControls.DropDownList ServiceList;
        protected global::System.Web.UI.WebControls.Label PackageInformationSection;
        protected global::System.Web.UI.WebControls.DropDownList CountryList;
        protected global::System.Web.UI.WebControls.TextBox City;
        protected global::System.Web.UI.WebControls.TextBox State;
        protected global::System.Web.UI.WebControls.TextBox PostalCode;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator PostalCodeRequired;
        protected global::System.Web.UI.WebControls.CheckBox IsResidential;
        protected global::System.Web.UI.WebControls.TextBox PackageWeight;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator PackageWeightRequired;
        protected global::System.Web.UI.WebControls.TextBox DeclaredValue;
        protected global::System.Web.UI.WebControls.DropDownList FreightClassList;
        protected global::System.Web.UI.WebControls.DropDownList BoxSizeList;
        protected global::System.Web.UI.WebControls.TextBox DimLength;
        protected global::System.Web.UI.WebControls.TextBox DimWidth;
        protected global::System.Web.UI.WebControls.TextBox DimHeight;
        protected global::System.Web.UI.WebControls.LinkButton ClearDimensions;
        protected global::System.Web.UI.WebControls.CheckBox AppendToResults;
        protected global::System.Web.UI.WebControls.Button GetRate;
        protected global::System.Web.UI.WebControls.DataGrid DataGrid1;
        protected global::System.Web.UI.WebControls.PlaceHolder RateShopGroupDetails;
        protected global::System.Web.UI.WebControls.ListBox RateResults;
    }
}
