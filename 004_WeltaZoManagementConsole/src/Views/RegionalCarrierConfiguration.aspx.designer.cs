namespace WeltaZo.ManagementConsole.Views
{
    public partial class RegionalCarrierConfiguration
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.CheckBox SortPackageDimensionsShipping;
        protected global::System.Web.UI.WebControls.CheckBox SortPackageDimensionsRating;
        protected global::System.Web.UI.WebControls.CheckBox SortPackageDimensionsSolmerenRating;
        protected global::System.Web.UI.WebControls.CheckBox CalEvaluateDimWeightForAdditionalHandling;
        protected global::System.Web.UI.WebControls.CheckBox CalEvaluateEvalShipWeightForMaxPackageWeight;
        protected global::System.Web.UI.WebControls.CheckBox CalAllowZeroDimension;
        protected global::System.Web.UI.WebControls.TextBox DelDistanceToZoneBinValue;
        protected global::System.Web.UI.WebControls.CheckBox EacEvaluateDimWeightForAdditionalHandling;
        protected global::System.Web.UI.WebControls.CheckBox LsoAllowShippingOverMaximumDimensions;
        protected global::System.Web.UI.WebControls.CheckBox LsoEvalueWidthForAdditionalHandling;
        protected global::System.Web.UI.WebControls.TextBox LsoMinWidthForAdditionalHandling;
        protected global::System.Web.UI.WebControls.TextBox RsdMaxDistanceForEstimate;
        protected global::System.Web.UI.WebControls.TextBox RsdDistanceToZoneBinValue;
        protected global::System.Web.UI.WebControls.CheckBox DalsalorAutoProcessWeeklyFuelSurcharge;
        protected global::System.Web.UI.WebControls.TextBox DalsalorMinWeightForAdditionalHandling;
        protected global::System.Web.UI.WebControls.TextBox DalsalorMinWeightForAdditionalHandlingInternational;
        protected global::System.Web.UI.WebControls.TextBox DalsalorMinLengthPlusGirthForAdditionalHandling;
        protected global::System.Web.UI.WebControls.TextBox DalsalorMinLengthForAdditionalHandling;
        protected global::System.Web.UI.WebControls.TextBox DalsalorMinWidthForAdditionalHandling;
        protected global::System.Web.UI.WebControls.TextBox DalsalorMaxWeightForDalsalorAccessPoint;
        protected global::System.Web.UI.WebControls.TextBox DalsalorMaxLengthForDalsalorAccessPoint;
        protected global::System.Web.UI.WebControls.TextBox DalsalorMaxLengthPlusGirthForDalsalorAccessPoint;
        protected global::System.Web.UI.WebControls.TextBox DalsalorMinBillableWeightAdditionalHandlingDims;
        protected global::System.Web.UI.WebControls.CheckBox AllowInternationalLabelConvertToZPL;
    }
}
