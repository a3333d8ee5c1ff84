namespace WeltaZo.Web.TotalOrderRateShop
{
    public partial class ShippingDetails
    {
        protected global::System.Web.UI.WebControls.TextBox ShipDate;
        protected global::System.Web.UI.WebControls.CustomValidator ShipDateValidator;
        protected global::System.Web.UI.WebControls.TextBox InhandDate;
        protected global::System.Web.UI.WebControls.CustomValidator InhandDateValidator;
        protected global::System.Web.UI.WebControls.CheckBox SaturdayDelivery;
        protected global::System.Web.UI.WebControls.DropDownList RateOption;
        protected global::System.Web.UI.WebControls.CustomValidator RateOptionValidator;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl RateShopSection;
        protected global::System.Web.UI.WebControls.DropDownList RateShopGroup;
        protected global::System.Web.UI.WebControls.CustomValidator RateShopGroupValidator;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ServiceSelectionSection;
        protected global::System.Web.UI.WebControls.DropDownList Carrier;
        protected global::System.Web.UI.WebControls.CustomValidator CarrierValidator;
        protected global::System.Web.UI.WebControls.DropDownList Account;
        protected global::System.Web.UI.WebControls.CustomValidator AccountValidator;
        protected global::System.Web.UI.WebControls.DropDownList Service;
        protected global::System.Web.UI.WebControls.CustomValidator ServiceValidator;
    }
}
