namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
   public partial class EndAccountControl
   {
      protected global::System.Web.UI.WebControls.Label EndiciaLabelServerStatus;
      protected global::System.Web.UI.WebControls.HyperLink LinkToEndicia;
      protected global::System.Web.UI.WebControls.TextBox AccountIDTextBox;
      protected global::System.Web.UI.WebControls.TextBox PassPhraseTextBox;
      protected global::System.Web.UI.WebControls.TextBox NewPassPhraseTextBox;
      protected global::System.Web.UI.WebControls.Button changePassPhrase;
      protected global::System.Web.UI.WebControls.Button changePassPhraseCommand;
      protected global::System.Web.UI.WebControls.Label ChangePassPhraseResult;
      protected global::System.Web.UI.WebControls.DropDownList TransactionModeList;
      protected global::System.Web.UI.WebControls.DropDownList FromAddressModeList;
      protected global::System.Web.UI.WebControls.TextBox PostageBalance;
      protected global::System.Web.UI.WebControls.TextBox purchasePostageAmount;
      protected global::System.Web.UI.WebControls.Button purchasePostage;
      protected global::System.Web.UI.WebControls.Button purchasePostageCommand;
      protected global::System.Web.UI.WebControls.Label TransactionResult;
      protected global::System.Web.UI.WebControls.DropDownList Reference1ReferenceList;
      protected global::System.Web.UI.WebControls.DropDownList Reference2ReferenceList;
      protected global::System.Web.UI.WebControls.DropDownList Reference3ReferenceList;
      protected global::System.Web.UI.WebControls.DropDownList Reference4ReferenceList;
      protected global::System.Web.UI.WebControls.DropDownList CostCenterReferenceList;
      protected global::System.Web.UI.WebControls.DropDownList RubberStamp1ReferenceList;
      protected global::System.Web.UI.WebControls.DropDownList RubberStamp2ReferenceList;
      protected global::System.Web.UI.WebControls.DropDownList RubberStamp3ReferenceList;
   }
}
