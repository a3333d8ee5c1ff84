namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    public partial class DlvAccountControl
    {
        protected global::System.Web.UI.WebControls.DropDownList TransactionModeList;

        protected global::System.Web.UI.WebControls.TextBox StoreAliasTextBox;

        protected global::System.Web.UI.WebControls.TextBox StoreIDTextBox;

        protected global::System.Web.UI.WebControls.TextBox StoreTypeTextBox;

        protected global::System.Web.UI.WebControls.TextBox StoreOffersDeliveryTextBox;

        protected global::System.Web.UI.WebControls.TextBox StoreOffersFetchesTextBox;

        protected global::System.Web.UI.WebControls.Button RetrieveStoreButton;

        protected global::System.Web.UI.WebControls.Label TransactionResult;

        protected global::System.Web.UI.WebControls.DropDownList OrderReferenceDropDownList;

        protected global::System.Web.UI.WebControls.DropDownList LatestReadyTimeDropDownList;

        protected global::System.Web.UI.WebControls.TextBox labelRefText1TextBox;

        protected global::System.Web.UI.WebControls.DropDownList labelRef1DropDownList;

        protected global::System.Web.UI.WebControls.TextBox labelRefText2TextBox;

        protected global::System.Web.UI.WebControls.DropDownList labelRef2DropDownList;

        protected global::System.Web.UI.WebControls.TextBox labelRefText3TextBox;

        protected global::System.Web.UI.WebControls.DropDownList labelRef3DropDownList;
    }
}
