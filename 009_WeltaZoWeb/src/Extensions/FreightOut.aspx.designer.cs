namespace WeltaZo.Web.Extensions
{
    public partial class FreightOut
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected dsHeaderLite DsHeader1;
        protected global::System.Web.UI.WebControls.TextBox filter;
        protected global::System.Web.UI.WebControls.Button filterButton;
        protected global::System.Web.UI.WebControls.Button addNewCondition;
        protected global::System.Web.UI.WebControls.GridView FreightOutConditionsGrid;
        protected global::System.Web.UI.WebControls.ObjectDataSource freightOutConditionsDataSource;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl EditPane;
        protected global::System.Web.UI.WebControls.TextBox Description;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator DescriptionValidator;
        protected global::System.Web.UI.WebControls.CustomValidator NewDescriptionValidator;
        protected global::System.Web.UI.WebControls.DropDownList ConditionType;
        protected global::System.Web.UI.WebControls.Label FreightOutConditionID;
        protected global::System.Web.UI.WebControls.Label ConditionLabel;
        protected global::System.Web.UI.WebControls.DropDownList Condition;
        protected global::System.Web.UI.WebControls.Label DestinationTypeLabel;
        protected global::System.Web.UI.WebControls.DropDownList DestinationType;
        protected global::System.Web.UI.WebControls.Label OperatorLabel;
        protected global::System.Web.UI.WebControls.DropDownList Operator;
        protected global::System.Web.UI.WebControls.Label CarrierLabel;
        protected global::System.Web.UI.WebControls.DropDownList Carrier;
        protected global::System.Web.UI.WebControls.Label ConditionValueLabel;
        protected global::System.Web.UI.WebControls.TextBox ConditionValue;
        protected global::System.Web.UI.WebControls.CustomValidator ValueValidator;
        protected global::System.Web.UI.WebControls.DropDownList Enabled;
        protected global::System.Web.UI.WebControls.CheckBox ApplyPrepaidBillingActions;
        protected global::System.Web.UI.WebControls.DropDownList BillingPrepaidPubRateAction;
        protected global::System.Web.UI.WebControls.TextBox BillingPrepaidPubRateValue;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator BillingPrepaidPubRateValueValidator;
        protected global::System.Web.UI.WebControls.TextBox BillingPrepaidPubRateMinimum;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator BillingPrepaidPubRateMinimumValidator;
        protected global::System.Web.UI.WebControls.DropDownList BillingPrepaidNegRateAction;
        protected global::System.Web.UI.WebControls.TextBox BillingPrepaidNegRateValue;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator BillingPrepaidNegRateValueValidator;
        protected global::System.Web.UI.WebControls.TextBox BillingPrepaidNegRateMinimum;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator BillingPrepaidNegRateMinimumValidator;
        protected global::System.Web.UI.WebControls.CheckBox ApplyOtherPartyBillingActions;
        protected global::System.Web.UI.WebControls.DropDownList BillingOtherPubRateAction;
        protected global::System.Web.UI.WebControls.TextBox BillingOtherPubRateValue;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator BillingOtherPubRateValueValidator;
        protected global::System.Web.UI.WebControls.TextBox BillingOtherPubRateMinimum;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator BillingOtherPubRateMinimumValidator;
        protected global::System.Web.UI.WebControls.DropDownList BillingOtherNegRateAction;
        protected global::System.Web.UI.WebControls.TextBox BillingOtherNegRateValue;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator BillingOtherNegRateValueValidator;
        protected global::System.Web.UI.WebControls.TextBox BillingOtherNegRateMinimum;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator BillingOtherNegRateMinimumValidator;
        protected global::System.Web.UI.WebControls.Button ButtonCancel;
        protected global::System.Web.UI.WebControls.Button ButtonSave;
        protected global::System.Web.UI.WebControls.Button ButtonDelete;
        protected global::System.Web.UI.WebControls.Button ButtonDeleteCommand;
        protected global::System.Web.UI.WebControls.Button ButtonAddNew;
    }
}
