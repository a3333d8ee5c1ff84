/*
 * Edits one carrier account's End properties in a console page and runs two account transactions,
 * a pass phrase change and a postage purchase, against a remote service. On the first request
 * Page_Load fills the eight reference drop-downs and the two mode lists. On every request, when
 * the host has supplied AccountProperties, it copies them into the controls, reads the postage
 * balance and shows any transaction result passed back in the query string. GetAccountProperties
 * goes the other way: it fetches the stored account and overwrites its fields from the form. Both
 * click handlers first rebuild Account.AccountProperties from that method, then send a message
 * through ServiceHelper.ProcessMessage and report the outcome by registering a client script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
   public partial class EndAccountControl : AccountPropertiesUserControl
   {
      protected void Page_Load(object sender, EventArgs e)
      {
         // The lists are filled only on the first request, and LoadAccountProperties below needs
         // their items present before it can select stored values in them.
         if (!Page.IsPostBack)
         {
            // Each of the eight reference lists gets the same 17 items: an empty choice followed
            // by 16 field paths.
            LoadLabelReferences(Reference1ReferenceList);
            LoadLabelReferences(Reference2ReferenceList);
            LoadLabelReferences(Reference3ReferenceList);
            LoadLabelReferences(Reference4ReferenceList);
            LoadLabelReferences(CostCenterReferenceList);
            LoadLabelReferences(RubberStamp1ReferenceList);
            LoadLabelReferences(RubberStamp2ReferenceList);
            LoadLabelReferences(RubberStamp3ReferenceList);

            LoadTransactionModes(TransactionModeList);
            LoadFromAddressModes(FromAddressModeList);
         }
  
         if (AccountProperties != null && AccountProperties.Item != null)
         {
            EndAccountProperties properties = (AccountProperties.Item as EndAccountProperties);
            LoadAccountProperties(properties);
            SetBalance(properties);

            // The hyperlink target comes from the stored properties rather than from anything set
            // in this control.
            LinkToEndicia.NavigateUrl = properties.SignupEndPoint;

            // Purchasing postage is turned off while the account is sample-only; the same flag
            // drives the Test/Production choice in LoadAccountProperties.
            purchasePostageAmount.Enabled = !properties.SampleOnly;
            purchasePostage.Enabled = !properties.SampleOnly;
         }

         // transaction querystrings
         if (!String.IsNullOrEmpty(Request["cppId"]) && !String.IsNullOrEmpty(Request["transMsg"]))
         {
            // A cppId plus transMsg in the query string marks a pass phrase change result, and
            // transId plus transMsg marks another transaction result. Both branches read the same
            // transMsg, so if both ids are present both labels show the same text.
            ChangePassPhraseResult.Visible = true;
            ChangePassPhraseResult.Text = FormHelper.FormatMessage(DecodeTransactionMessage(Request["transMsg"]));
         }
         // transaction querystrings
         if (!String.IsNullOrEmpty(Request["transId"]) && !String.IsNullOrEmpty(Request["transMsg"]))
         {
            TransactionResult.Visible = true;
            TransactionResult.Text = FormHelper.FormatMessage(DecodeTransactionMessage(Request["transMsg"]));
         }
      }

      public override bool ShowSaveButton
      {
         get
         { return true; }
      }

      public override object GetAccountProperties()
      {
         // Starts from the account the service has stored under the AccountNumber and SiteName
         // request parameters, so any property with no control on this form keeps its stored
         // value. A new object is used only when the stored item is not an EndAccountProperties.
         EndAccountProperties properties = ServiceHelper.GetAccount(Request.Params["AccountNumber"].ToString(), Request.Params["SiteName"].ToString()).AccountProperties.Item as EndAccountProperties;
         if (properties == null)
            properties = new EndAccountProperties();

         properties.PassPhrase = PassPhraseTextBox.Text;
         properties.AccountID = AccountIDTextBox.Text;
         // SelectedItem is read directly, so each list must already hold items;
         // LoadLabelReferences always adds the empty first item.
         properties.CostCenterField = CostCenterReferenceList.SelectedItem.Value;
         properties.Reference1Field = Reference1ReferenceList.SelectedItem.Value;
         properties.Reference2Field = Reference2ReferenceList.SelectedItem.Value;
         properties.Reference3Field = Reference3ReferenceList.SelectedItem.Value;
         properties.Reference4Field = Reference4ReferenceList.SelectedItem.Value;
         properties.RubberStamp1Field = RubberStamp1ReferenceList.SelectedItem.Value;
         properties.RubberStamp2Field = RubberStamp2ReferenceList.SelectedItem.Value;
         properties.RubberStamp3Field = RubberStamp3ReferenceList.SelectedItem.Value;
         // Only the value "Test", in any case, sets SampleOnly; "Production" or any other value
         // clears it.
         properties.SampleOnly = TransactionModeList.SelectedValue.Equals("Test", StringComparison.InvariantCultureIgnoreCase);
         // The list values come from LoadFromAddressModes, so they must stay in step with the
         // FromAddressMode names; a value with no matching name makes Enum.Parse throw.
         properties.FromAddressMode = (FromAddressMode)Enum.Parse(typeof(FromAddressMode), FromAddressModeList.SelectedValue);
         return properties;
      }

      /// <summary>
      /// Copies stored properties into the controls and is the inverse of GetAccountProperties.
      /// Reference lists are selected through FormHelper by value, while the two mode lists have
      /// SelectedValue set directly.
      /// </summary>
      private void LoadAccountProperties(EndAccountProperties properties)
      {
         PassPhraseTextBox.Text = properties.PassPhrase;
         AccountIDTextBox.Text = properties.AccountID;
         FormHelper.SetListSelectionByValue(CostCenterReferenceList, properties.CostCenterField);
         FormHelper.SetListSelectionByValue(Reference1ReferenceList, properties.Reference1Field);
         FormHelper.SetListSelectionByValue(Reference2ReferenceList, properties.Reference2Field);
         FormHelper.SetListSelectionByValue(Reference3ReferenceList, properties.Reference3Field);
         FormHelper.SetListSelectionByValue(Reference4ReferenceList, properties.Reference4Field);
         FormHelper.SetListSelectionByValue(CostCenterReferenceList, properties.CostCenterField);
         FormHelper.SetListSelectionByValue(RubberStamp1ReferenceList, properties.RubberStamp1Field);
         FormHelper.SetListSelectionByValue(RubberStamp2ReferenceList, properties.RubberStamp2Field);
         FormHelper.SetListSelectionByValue(RubberStamp3ReferenceList, properties.RubberStamp3Field);
         // Maps the flag back to the item values added in LoadTransactionModes: true gives "Test"
         // and false gives "Production".
         TransactionModeList.SelectedValue = properties.SampleOnly ? "Test" : "Production";
         FromAddressModeList.SelectedValue = properties.FromAddressMode.ToString();
      }

      /// <summary>
      /// Shows the postage balance in a disabled box. The box is cleared first, so it stays empty
      /// whenever the lookup is skipped, finds nothing or fails.
      /// </summary>
      private void SetBalance(EndAccountProperties properties)
      {
         PostageBalance.Enabled = false;
         PostageBalance.Text = string.Empty;

         // With neither an account id nor a pass phrase no service call is made; either one alone
         // is enough to try the lookup.
         if (string.IsNullOrEmpty(properties.AccountID) && string.IsNullOrEmpty(properties.PassPhrase))
         {
            return;
         }
         try
         {
            // Messages are fetched for the Account member rather than for the properties passed
            // in. The first message whose item is an EndMessageProperties of type "Balance", in
            // any case, supplies the amount, and the loop stops there.
            WeltaZo.Integration.DataObjects.Management.MessageProperties[] messages = ServiceHelper.GetMessages(Account.CarrierAbbreviation, Account.AccountName, Account.AccountNumber, Account.SiteName);
            if (messages == null)
            {
               return;
            }
            foreach (WeltaZo.Integration.DataObjects.Management.MessageProperties message in messages)
            {
               EndMessageProperties endMessage = message.Item as EndMessageProperties;
               if (endMessage != null && endMessage.Type.Equals("Balance", StringComparison.InvariantCultureIgnoreCase))
               {
                  // A null amount shows as zero. The c format follows the current culture, so 12.5
                  // shows as $12.50 under en-US.
                  PostageBalance.Text = String.Format("{0:c}", endMessage.Amount.GetValueOrDefault());
                  break;
               }
            }
         }
         catch (Exception ex)
         {
            // Any failure is reported in the status label instead of breaking the page load, and
            // the balance stays empty.
            FormHelper.SetExceptionMessage(EndiciaLabelServerStatus, ex, "Failed to connect to Endicia Label Server");
         }
      }

      /// <summary>
      /// Validates the new pass phrase and asks the service to change it. The current form values
      /// are stored on Account first, so the old pass phrase and the id sent are the ones taken
      /// from the form by GetAccountProperties.
      /// </summary>
      protected void changePassPhraseButton_Click(object sender, EventArgs e)
      {
         Account.AccountProperties = new WeltaZo.Integration.DataObjects.Management.AccountProperties();
         Account.AccountProperties.Item = GetAccountProperties();
         EndAccountProperties properties = Account.AccountProperties.Item as EndAccountProperties;
         if (properties == null) return;

         // An empty new phrase, or one equal to the current phrase, is rejected before page
         // validation and before any service call. The comparison is exact and case-sensitive.
         if(this.NewPassPhraseTextBox.Text.Length == 0)
         {
            this.ChangePassPhraseResult.Visible = true;
            this.ChangePassPhraseResult.Text = "New Pass Phrase is Required";
            return;
         }
         if (!String.IsNullOrEmpty(properties.PassPhrase) && properties.PassPhrase.Equals(NewPassPhraseTextBox.Text))
         {
            this.ChangePassPhraseResult.Visible = true;
            this.ChangePassPhraseResult.Text = "New Pass Phrase must not match Old Pass Phrase";
            return;
         }

         this.Validate();
         if(this.IsValid == true)
         {
            bool succeeded = false;
            string message = string.Empty;
            // The body is a list of key=value pairs joined by &, carrying the message type, the
            // new and old phrases and the account id.
            string messageContent = string.Format("Type=ChangePassPhrase&NewPassPhrase={0}&OldPassPhrase={1}&Id={2}",
                                                   this.NewPassPhraseTextBox.Text,
                                                   properties.PassPhrase,
                                                   properties.AccountID);
            try
            {
               ManagementResponse response = ServiceHelper.ProcessMessage("End", this.Account.AccountName, this.Account.AccountNumber, this.Account.SiteName, string.Empty, "Change Pass Phrase", messageContent);
               if (response == null)
               {
                  message = "Transaction failed. No response from service.";
               }
               else if (response.Result)
               {
                  message = "Success";
                  succeeded = true;
               }
               else
               {
                  // For a failed result the last message's description is shown; with no messages
                  // a generic text is used.
                  if (response.Messages != null && response.Messages.Count() > 0)
                  {
                     message = response.Messages.Last().Description;
                  }
                  else
                  {
                     message = "Transaction failed. No response from service.";
                  }
               }
            }
            catch (Exception ex)
            {
               // Exceptions are logged and replaced by a generic message, so exception details are
               // not shown to the user.
               SimpleLogging _Log = new SimpleLogging();
               _Log.Log(ex);
               message = "Transaction failed. An unexpected error occurred.";
            }
            if (succeeded)
            {
               // The result is shown by client script on the next render, tied to the button's
               // client id. The failure text is JavaScript-encoded so that quotes in a service
               // message cannot break the script string.
               Page.ClientScript.RegisterStartupScript(GetType(), "Javascript", string.Format("javascript:ShowAccountDetailSuccess(\"#{0}\");", this.changePassPhrase.ClientID), true);
            }
            else
            {
               Page.ClientScript.RegisterStartupScript(GetType(), "Javascript", string.Format("javascript:ShowAccountDetailFailure(\"#{0}\", \"{1}\");", this.changePassPhrase.ClientID, HttpUtility.JavaScriptStringEncode(message)), true);
            }
         }
      }

      /// <summary>
      /// Follows the same steps as the pass phrase change, but sends a purchase of postage for the
      /// entered amount.
      /// </summary>
      protected void purchasePostageButton_Click(object sender, EventArgs e)
      {
         Account.AccountProperties = new WeltaZo.Integration.DataObjects.Management.AccountProperties();
         Account.AccountProperties.Item = GetAccountProperties();
         EndAccountProperties properties = Account.AccountProperties.Item as EndAccountProperties;
         if (properties == null) return;

         this.Validate();
         if (this.IsValid == true)
         {
            Decimal purchaseAmount = FormHelper.GetMoneyAmount(this.purchasePostageAmount.Text);
            // An amount of zero or less ends the handler with no message and no service call.
            if (purchaseAmount <= 0) return;


            bool succeeded = false;
            string message = string.Empty;
            // The amount is formatted with the current culture, so 25.5 becomes "25.5" under en-US
            // but "25,5" under a culture that uses a comma as the decimal separator.
            string messageContent = string.Format("Type=Purchase&Amount={0}&Id={1}",
                                                   purchaseAmount,
                                                   properties.AccountID);
            try
            {
               ManagementResponse response = ServiceHelper.ProcessMessage("End", this.Account.AccountName, this.Account.AccountNumber, this.Account.SiteName, string.Empty, "Purchase Postage", messageContent);
               if (response == null)
               {
                  message = "Transaction failed. No response from service.";
               }
               else if (!response.Result)
               {
                  if (response.Messages != null && response.Messages.Count() > 0)
                  {
                     message = response.Messages.Last().Description;
                  }
                  else
                  {
                     message = "Transaction failed. No response from service.";
                  }
               }
               else
               {
                  succeeded = true;
               }
            }
            catch (Exception ex)
            {
               SimpleLogging _Log = new SimpleLogging();
               _Log.Log(ex);
               message = "Transaction failed. An unexpected error occurred.";
            }
            if (succeeded)
            {
               Page.ClientScript.RegisterStartupScript(GetType(), "Javascript", string.Format("javascript:ShowAccountDetailSuccess(\"#{0}\");", this.purchasePostage.ClientID), true);
            }
            else
            {
               Page.ClientScript.RegisterStartupScript(GetType(), "Javascript", string.Format("javascript:ShowAccountDetailFailure(\"#{0}\", \"{1}\");", this.purchasePostage.ClientID, HttpUtility.JavaScriptStringEncode(message)), true);
            }
         }
      }

      /// <summary>
      /// Each value names a table and column, such as rstShipments.ShipmentNumber, and
      /// GetAccountProperties saves the selected value as it is. A null list is ignored.
      /// </summary>
      private void LoadLabelReferences(DropDownList list)
      {
         if (list == null) return;

         list.Items.Clear();
         
         list.Items.Add(new ListItem(String.Empty, String.Empty));
         list.Items.Add(new ListItem("OrderNumber", "rstOrders.OrderNumber"));
         list.Items.Add(new ListItem("FromReference", "rstShipments.FromReference"));
         list.Items.Add(new ListItem("InternalShipmentNumber", "rstShipments.InternalShipmentNumber"));
         list.Items.Add(new ListItem("ProductCode", "rstShipments.ProductCode"));
         list.Items.Add(new ListItem("ReferenceS1", "rstShipments.ReferenceS1"));
         list.Items.Add(new ListItem("ReferenceS2", "rstShipments.ReferenceS2"));
         list.Items.Add(new ListItem("ReferenceS3", "rstShipments.ReferenceS3"));
         list.Items.Add(new ListItem("ReferenceS4", "rstShipments.ReferenceS4"));
         list.Items.Add(new ListItem("ShipmentNumber", "rstShipments.ShipmentNumber"));
         list.Items.Add(new ListItem("ShipToCustomer", "rstShipments.ShipToCustomer"));
         list.Items.Add(new ListItem("ShipToReference", "rstShipments.ShipToReference"));
         list.Items.Add(new ListItem("Packer", "rstPackages.Packer"));
         list.Items.Add(new ListItem("Picker", "rstPackages.Picker"));
         list.Items.Add(new ListItem("ReferenceP1", "rstPackages.ReferenceP1"));
         list.Items.Add(new ListItem("ReferenceP2", "rstPackages.ReferenceP2"));
         list.Items.Add(new ListItem("Shipper", "rstPackages.Shipper"));
      }

      /// <summary>
      /// The values "Test" and "Production" are the exact strings that GetAccountProperties and
      /// LoadAccountProperties compare against.
      /// </summary>
      private void LoadTransactionModes(DropDownList list)
      {
         if (list == null) return;

         list.Items.Clear();
         list.Items.Add(new ListItem("Test - Sample labels", "Test"));
         list.Items.Add(new ListItem("Production - Live postage", "Production"));
      }

      private void LoadFromAddressModes(DropDownList list)
      {
         if (list == null) return;

         list.Items.Clear();
         list.Items.Add(new ListItem("Drop Shipping - Labels only", "DropShipping"));
         list.Items.Add(new ListItem("Mailing Origin - Labels, Rates, and Pick-up", "MailingOrigin"));
      }
   }
}
