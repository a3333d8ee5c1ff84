/*
 * Shows an LSO account's details and billing address and lets the user send a verification request
 * for it. On first load it reads AccountNumber and SiteName from the query string, fetches the
 * account and its LSO properties, and fills the text boxes, taking the billing address from the
 * company record. On the verify button click it packs the billing fields into a parameter string,
 * sends a "Verify" message through ServiceHelper.ProcessMessage, then updates the status and error
 * labels and registers a client-side notification script.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Management;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.ManagementConsole.GridViewPages;

namespace WeltaZo.ManagementConsole.GoLive
{
    public class LsoAccountVerification : BasePage
    {
        protected HtmlForm accountForm;
        protected TextBox SiteName;
        protected TextBox AccountName;
        protected TextBox AccountNumber;
        protected TextBox AccountMode;
        protected Label VerificationStatus;
        protected Label ErrorLabel;
        protected TextBox BillingAccountNumber;
        protected TextBox BillingStreetNumber;
        protected TextBox BillingCity;
        protected TextBox BillingState;
        protected TextBox BillingZipCode;
        protected Button fakeBtn;
        protected Button verifyaccountbtn;

        public LsoAccountVerification() : base(string.Empty)
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Fields are filled only on the first request, so on a postback the text boxes keep
            // the posted values and the click handler sends what the user edited.
            if (!Page.IsPostBack)
            {
                SetupPage();
            }
        }
        private void SetupPage()
        {
            var account = GetAccount();

            // With either query value missing, no account found, or non-LSO properties, the page
            // returns and leaves every field blank without showing an error.
            if (account == null) {
                return; 
            }
            var lsoProperties = GetAccountPropertiesFromAccount(account);
            if(lsoProperties == null) {
                return; 
            }

            var company = ServiceHelper.GetCompany();

            SiteName.Text = account.SiteName;
            AccountName.Text = account.AccountName;
            AccountNumber.Text = account.AccountNumber;
            // The "Legacy" mode is displayed as "Internal"; any other mode is shown by its string
            // form, so "Legacy" becomes "Internal".
            AccountMode.Text = lsoProperties.LsoMode.ToString()=="Legacy" ? "Internal" : lsoProperties.LsoMode.ToString();
            // Only a value equal to true shows "Verified"; anything else shows "Not Verified".
            VerificationStatus.Text = lsoProperties.IsVerified == true ? "Verified" : "Not Verified";
            BillingAccountNumber.Text = lsoProperties.BillingAccountNumber;
            BillingCity.Text = company.City;
            BillingState.Text = company.State;
            BillingStreetNumber.Text = company.AddressLine1;
            BillingZipCode.Text = company.PostalCode;
        }
        private Account GetAccount()
        {
            var accountNumber = Request.QueryString.Get("AccountNumber");
            var siteName = Request.QueryString.Get("SiteName");
            if(string.IsNullOrEmpty(accountNumber) || string.IsNullOrEmpty(siteName)) {
                return null; 
            }
            return ServiceHelper.GetAccount(accountNumber, siteName);
        }
        private LsoAccountProperties GetAccountPropertiesFromAccount(Account account)
        {
            if(account == null || account.AccountProperties == null){
                return null;
            }

            // The as cast yields null when the properties item is some other type, which SetupPage
            // treats as nothing to display.
            return account.AccountProperties.Item as LsoAccountProperties;
        }

        protected void VerifyAccountBtn_Click(object sender, EventArgs e)
        {
            // Starts from an empty name/value collection; the five billing fields are added and
            // turned by ToQueryString into the payload of the request.
            var parameters = System.Web.HttpUtility.ParseQueryString(string.Empty);
            parameters.Add("BillingAccountNumber", BillingAccountNumber.Text);
            parameters.Add("BillingStreetNumber", BillingStreetNumber.Text);
            parameters.Add("BillingCity", BillingCity.Text);
            parameters.Add("BillingState", BillingState.Text);
            parameters.Add("BillingZipCode", BillingZipCode.Text);

            // The account identity comes from the text boxes filled in SetupPage on first load.
            var response =  ServiceHelper.ProcessMessage("LSO", AccountName.Text, AccountNumber.Text, SiteName.Text, "Verify", "Verify Request", parameters.ToQueryString());
            
            // With no response the error text and error notification are set and the verification
            // status is left as it was.
            if (response == null)
            {
                ErrorLabel.Text = "Unable to verify account, no response from server";
                // Every branch registers its script under the same type and key "notify", and only
                // one branch runs per click.
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Account Verification Failed');});", true);
                return; 
            }
            // On a failed result the first returned message, formatted, becomes the error text,
            // with a generic text when there are no messages.
            if (response.Result == false )
            {
                VerificationStatus.Text = "Not Verified";
                if (response.Messages != null && response.Messages.Length > 0)
                {
                    ErrorLabel.Text = response.Messages.First().Description.FormatMessage();
                }
                else
                {
                    ErrorLabel.Text = "Unable to verify account.";
                }

                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Account Verification Failed');});", true);
                return;
            }
            // Clears any error text left over from an earlier failed attempt.
            ErrorLabel.Text = "";
            VerificationStatus.Text = "Verified";
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Account Verified');});", true);
        }
    }
}
