namespace WeltaZo.ManagementConsole.Views
{
    public partial class FuelSurchargeView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label FuelSurchargeTitle;

        protected global::System.Web.UI.WebControls.Label PageError;

        protected global::System.Web.UI.WebControls.DropDownList AppliesToList;

        protected global::System.Web.UI.WebControls.Panel AddFuelSurchargeFields;

        protected global::System.Web.UI.WebControls.CheckBox ShowEffectiveOnly;

        protected global::System.Web.UI.WebControls.Button AddRate;

        protected global::System.Web.UI.WebControls.GridView RatesGridView;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl addModal;

        protected global::System.Web.UI.WebControls.DropDownList FuelSurchargeTypeList;

        protected global::System.Web.UI.WebControls.TextBox EffectiveDate;

        protected global::System.Web.UI.WebControls.TextBox FuelSurchargePercent;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton Cancel;

        protected global::System.Web.UI.WebControls.Button AddFuelSurcharge;
    }
}
