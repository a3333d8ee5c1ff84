/*
 * Shows one carrier account's commissioning details and site address, and sends a commission
 * request for it. The account comes from the AccountNumber and SiteName request parameters.
 * SetupPage loads the account, its carrier-specific properties and its site, stops quietly if any
 * is missing, and then fills the form. CommissionButton_Click packs the form fields into a
 * name/value message for ServiceHelper.ProcessMessage and shows any failure in
 * NoCommissionMessage. After a successful request the page is set up again without reloading the
 * contact and address boxes.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.ManagementConsole.ExternalCarrierActions.DALSALOR;
using System;
using System.Linq;

namespace WeltaZo.ManagementConsole.GoLive
{
    public partial class DalsalorAccountCommissioning : System.Web.UI.Page
    {


        protected void Page_Load(object sender, EventArgs e)
        {
            // Fill the form only on the first request. On postbacks the text boxes keep what the
            // user typed, and Commission then sends those values.
            if (!Page.IsPostBack)
            {
                SetupPage(true);
            }

        }

        private void SetupPage(bool full)
        {
            var account = GetAccount();
            if (account == null)
                return;

            var apAccount = GetAccountPropertiesFromAccount(account);
            if (apAccount == null)
                return;

            var site = GetSite(account.SiteName);
            if (site == null)
                return;

            this.SiteName.Text = site.Name;
            this.AccountName.Text = account.AccountName;
            this.AccountNumber.Text = account.AccountNumber;
            this.ShipperNumber.Text = apAccount.ShipperNumber;
            this.CommissionStatus.Text = ToFriendlyCommissionStatus(apAccount.CommissionStatus);
            // Compares against the friendly text, so the explanation shows only for the raw
            // "Pending" status.
            this.PendingCommissionExplanation.Visible = this.CommissionStatus.Text == "Pending*";
            // Checks the raw status values, not the friendly text. A null or empty shipper number
            // also disables the button.
            if (string.IsNullOrEmpty(apAccount.ShipperNumber) || apAccount.CommissionStatus == "Pending" || apAccount.CommissionStatus == "Commissioned")
            {
                this.CommissionButton.Enabled = false;
            }

            // Get Company
            var company = ServiceHelper.GetCompany();
            // Returning here leaves the contact and address boxes unfilled, although the account
            // fields above are already set.
            if (company == null)
                return;

            // Mailbox Info
            if (full)
            {
                this.CompanyName.Text = company.Name;
                this.SiteContact.Text = site.ContactName;
                this.SitePhone.Text = site.PhoneNumber;
                // Both address lines are joined into one box with a space, and Commission sends
                // the joined text as AddressLine1. An empty second line leaves a trailing space.
                this.AddressLine1.Text = site.AddressLine1 + " " + site.AddressLine2;
                this.AddressCity.Text = site.City;
                this.AddressState.Text = site.State;
                this.AddressZip.Text = site.PostalCode;
                this.AddressCountry.Text = site.CountryName;
            }
        }

        /// <summary>
        /// Master and Child both become Commissioned, and Pending gets an asterisk. Reset, null and
        /// any unknown value fall through to Not Commissioned.
        /// </summary>
        private string ToFriendlyCommissionStatus(string status)
        {
            switch (status)
            {
                case "Master": return "Commissioned";
                case "Pending": return "Pending*";
                case "Child": return "Commissioned";
                case "Reset": return "Not Commissioned";
            }
            return "Not Commissioned";
        }

        private Account GetAccount()
        {
            var accountNumber = Request.Params["AccountNumber"];
            var siteName = Request.Params["SiteName"];
            // Both values come from the link built by the account status page. If either is
            // missing, null is returned and SetupPage fills nothing.
            if (string.IsNullOrEmpty(accountNumber) || string.IsNullOrEmpty(siteName))
                return null;
            return ServiceHelper.GetAccount(accountNumber, siteName);
        }

        private DalsalorAccountProperties GetAccountPropertiesFromAccount(Account account)
        {
            if (account == null)
                return null;
            // Null when the account properties are not DALSALOR properties, which stops page setup.
            return account.AccountProperties.Item as DalsalorAccountProperties;
        }

        public Site GetSite(string siteName)
        {
            return ServiceHelper.GetSite(siteName);
        }

        private void Commission(string accountName, string accountNumber, string siteName)
        {
            // An empty query-string collection gathers the current form values as name/value pairs
            // for the message body.
            var values = System.Web.HttpUtility.ParseQueryString(string.Empty);
            values.Add("ShipperNumber", ShipperNumber.Text);
            values.Add("CompanyName", CompanyName.Text);
            values.Add("Contact", SiteContact.Text);
            values.Add("Phone", SitePhone.Text);
            values.Add("AddressLine1", AddressLine1.Text);
            values.Add("City", AddressCity.Text);
            values.Add("State", AddressState.Text);
            values.Add("Zip", AddressZip.Text);
            values.Add("Country", AddressCountry.Text);

            var response = ServiceHelper.ProcessMessage("DALSALOR", accountName, accountNumber, siteName, "Commission", "Commission Request", values.ToQueryString());
            // On success the page is set up again with full false, so the status label and button
            // state are refreshed while the edited address text stays.
            if (ProcessCommissionResponse(response))
            {
                this.SetupPage(false);
            }
        }

        /// <summary>
        /// Returns true only for a non-null response whose Result is true. Otherwise it writes a
        /// message and returns false, and when there are several messages only the last description
        /// is shown.
        /// </summary>
        private bool ProcessCommissionResponse(WeltaZo.Integration.DataObjects.Management.ManagementResponse response)
        {
            if (response == null)
            {
                this.NoCommissionMessage.Text = "Unable to commission account, no response from server";
                return false;
            }
            if (!response.Result)
            {
                if ((response.Messages != null) && (response.Messages.Length > 0))
                {
                    this.NoCommissionMessage.Text = FormHelper.FormatMessage(response.Messages.Last().Description);
                }
                else
                {
                    this.NoCommissionMessage.Text = "Unable to commission account.";
                }
                return false;
            }

            return true;
        }

        protected void CommissionButton_Click(object sender, EventArgs e)
        {
            // The account is looked up again from the request parameters because the page keeps no
            // account between requests.
            var account = GetAccount();
            try
            {
                Commission(account.AccountName, account.AccountNumber, account.SiteName);
            }
            catch (Exception ex)
            {
                // Any exception from building or sending the request is logged against the site
                // and account, and the user sees a fixed text instead of ex.Message.
                new DalsalorAccountEventLogger().Log(account.SiteName, account.AccountNumber, ex.Message);
                NoCommissionMessage.Text = "Commision failed";
            }
        }
    }
}
