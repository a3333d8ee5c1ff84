namespace WeltaZo.Web.TotalOrderRateShop
{
    public partial class ShipmentDetails
    {
        protected global::System.Web.UI.WebControls.CheckBox AddressBook;
        protected global::System.Web.UI.WebControls.TextBox OrderNumber;
        protected global::System.Web.UI.WebControls.Button Lookup;
        protected global::System.Web.UI.WebControls.Label LookupSuccess;
        protected global::System.Web.UI.WebControls.Image LookupFailed;
        protected global::System.Web.UI.WebControls.TextBox ShipToContact;
        protected global::System.Web.UI.WebControls.CustomValidator ContactValidator;
        protected global::System.Web.UI.WebControls.TextBox ShipToCompany;
        protected global::System.Web.UI.WebControls.CustomValidator CompanyValidator;
        protected global::System.Web.UI.WebControls.TextBox ShipToPhone;
        protected global::System.Web.UI.WebControls.CustomValidator PhoneValidator;
        protected global::System.Web.UI.WebControls.TextBox AddressLine1;
        protected global::System.Web.UI.WebControls.CustomValidator AddressLine1Validator;
        protected global::System.Web.UI.WebControls.TextBox AddressLine2;
        protected global::System.Web.UI.WebControls.TextBox AddressLine3;
        protected global::System.Web.UI.WebControls.TextBox City;
        protected global::System.Web.UI.WebControls.CustomValidator CityValidator;
        protected global::System.Web.UI.WebControls.TextBox State;
        protected global::System.Web.UI.WebControls.CustomValidator StateValidator;
        protected global::System.Web.UI.WebControls.TextBox PostalCode;
        protected global::System.Web.UI.WebControls.CustomValidator PostalCodeValidator;
        protected global::System.Web.UI.WebControls.TextBox Country;
        protected global::System.Web.UI.WebControls.CustomValidator CountryValidator;
        protected global::System.Web.UI.WebControls.CheckBox Residential;
    }
}
