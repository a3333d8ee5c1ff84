namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class DelAccountControl
    {
        protected global::System.Web.UI.WebControls.DropDownList TransactionModeList;

        protected global::System.Web.UI.WebControls.TextBox PickupContactName;

        protected global::System.Web.UI.WebControls.TextBox PickupContactPhone;

        protected global::System.Web.UI.WebControls.TextBox PickupContactEmail;

        protected global::System.Web.UI.WebControls.DropDownList PickupReadyTimeDropDownList;

        protected global::System.Web.UI.WebControls.TextBox ServiceType;

        protected global::System.Web.UI.WebControls.TextBox ParcelType;

        protected global::System.Web.UI.WebControls.TextBox VehicleType;

        protected global::System.Web.UI.WebControls.DropDownList ReferenceNumber1DropDownList;

        protected global::System.Web.UI.WebControls.DropDownList ReferenceNumber2DropDownList;

        protected global::System.Web.UI.WebControls.TextBox labelRefText1TextBox;

        protected global::System.Web.UI.WebControls.DropDownList labelRef1DropDownList;

        protected global::System.Web.UI.WebControls.TextBox labelRefText2TextBox;

        protected global::System.Web.UI.WebControls.DropDownList labelRef2DropDownList;

        protected global::System.Web.UI.WebControls.TextBox labelRefText3TextBox;

        protected global::System.Web.UI.WebControls.DropDownList labelRef3DropDownList;
    }
}
