/*
 * Stages a negotiated package rate import for one site account. The site, carrier and account
 * lists cascade: carriers depend on the selected site, and accounts depend on the selected site
 * and carrier. Page_Load and the two SelectedIndexChanged handlers reload the lists in that order.
 * Import resolves the selected account again, saves the upload under a random name, stores the
 * PackageRateTransaction in session under ImportDefs.PackageRateTransactionDef and runs
 * showModalClick. Failures are logged through LogChange and shown as an error notification.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;

namespace WeltaZo.ManagementConsole.Views
{
    using WeltaZo.ManagementConsole.Components;
    using WeltaZo.ManagementConsole.DatabaseHelpers;

    public partial class PackageNegRateEditor : BasePage
    {
        public PackageNegRateEditor()
            : base(TabNames.Carriers)
        {

        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // Today's date is written as MM/dd/yyyy, which ImportButton_Click later reads back
                // with DateTime.Parse.
                this.EffectiveDate.Text = DateTime.Today.ToString("MM/dd/yyyy");

                // The order matters because each loader reads the selection the previous one left,
                // which after binding is the first item of that list.
                this.LoadSites();
                this.LoadCarriers();
                this.LoadSiteCarrierAccounts();
                this.LoadRateTypes();
            }
        }

        protected void LoadSites()
        {
            this.SiteName.DataSource = ServiceHelperDB.GetSiteNames();
            this.SiteName.DataBind();
        }

        protected void LoadCarriers()
        {
            var carrierList = PackageRateHelper.GetPackageNegRateImportCarriers(this.SiteName.SelectedValue);
            // With no carriers for the site, the list is emptied and disabled.
            // Carriers.SelectedValue is then empty for the account lookup that follows.
            if (carrierList.Length == 0) {
                this.Carriers.DataSource = new string[0];
                this.Carriers.DataBind();
                this.Carriers.Enabled = false;
                return;
            }

            this.Carriers.Enabled = true;
            this.Carriers.DataSource = carrierList;
            this.Carriers.DataBind();
        }

        protected void LoadRateTypes()
        {
            var rateTypes = Enum.GetValues(typeof(global::WeltaZo.ManagementConsole.Components.StandardFormatRateImporter.RateType)).Cast<global::WeltaZo.ManagementConsole.Components.StandardFormatRateImporter.RateType>();
            this.RateType.DataSource = rateTypes.Select(x => new { Text = x.ToString(), Value = x });
            this.RateType.DataTextField = "Text";
            this.RateType.DataValueField = "Value";
            this.RateType.DataBind();
        }

        protected void LoadSiteCarrierAccounts()
        {
            var accounts = PackageRateHelper.GetPackageNegRateImportAccounts(this.SiteName.SelectedValue, this.Carriers.SelectedValue);
            // When there are no accounts, the list is emptied and disabled, and Import then has no
            // selected item.
            if (accounts.Length == 0) {
                this.Account.Enabled = false;
                this.Account.DataSource = new string[0];
                this.Account.DataBind();
                return;
            }

            this.Account.Enabled = true;
            // Each account tuple is shown as "Item1 - Item2", with Item3 as the value. Binding
            // ListItem objects through their Text and Value properties keeps that split.
            this.Account.DataSource = accounts.Select(x => new ListItem(string.Format("{0} - {1}", x.Item1, x.Item2), x.Item3));
            this.Account.DataValueField = "Value";
            this.Account.DataTextField = "Text";
            this.Account.DataBind();
        }

        #region UI

        /// <summary>
        /// A new site changes both the carrier and account lists, so both reload; a new carrier
        /// changes only the accounts.
        /// </summary>
        protected void SiteName_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.LoadCarriers();
            this.LoadSiteCarrierAccounts();
        }

        protected void Carriers_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.LoadSiteCarrierAccounts();
        }

        protected void ImportButton_Click(object sender, EventArgs e)
        {
            var sourceFileName = Path.GetRandomFileName();
            var sourcePath = new FileInfo(Path.Combine(ImportDefs.PackageRateTransactionDirectory, sourceFileName));

            // Account.SelectedItem must exist: with an empty account list it is null and this
            // initializer throws before the lookup below. The parses also throw on a bad rate type
            // or date.
            var rateTransaction = new PackageRateTransaction
            {
                Mode = PackageRateTransactionMode.Negotiated,

                CarrierAbbreviation = this.Carriers.SelectedValue,
                RateType = (global::WeltaZo.ManagementConsole.Components.StandardFormatRateImporter.RateType)Enum.Parse(typeof(global::WeltaZo.ManagementConsole.Components.StandardFormatRateImporter.RateType), this.RateType.SelectedValue, true),
                SiteAccountID = Convert.ToInt32(this.Account.SelectedItem.Value),
                EffectiveDate = DateTime.Parse(this.EffectiveDate.Text),

                RateFile = sourcePath,
                FileName = this.RateFile.FileName,
                UserName = this.LoggedInUser
            };

            // Grab the ID identifier of the selected account.
            var selectedAccount = PackageRateHelper.GetPackageNegRateImportAccounts(this.SiteName.SelectedValue, this.Carriers.SelectedValue).FirstOrDefault(x => x.Item3 == this.Account.SelectedItem.Value);
            // Item3 is matched as a string against the selected value, and the match supplies the
            // account number in Item1.
            if (selectedAccount == null)
            {
                // Unexpectedly, the account ID stored in the combobox is stale or doesn't exist.
                StandardFormatRateImporter.LogChange(rateTransaction.Mode.ToString(), rateTransaction.FileName, rateTransaction.UserName, rateTransaction.CarrierAbbreviation, rateTransaction.RateType, rateTransaction.EffectiveDate, rateTransaction.Reference, "IMPORT", "FAILED", "Failed to find selected account.");
                this.ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:$(document).ready(function(){$.dsNotification('error', 'Import preview failed.', 0);});", true);
                return;
            }

            rateTransaction.AccountNumber = selectedAccount.Item1;

            // As in the corporate editor, only today's date is replaced by the current time; other
            // dates stay at midnight.
            if (rateTransaction.EffectiveDate.Date.CompareTo(DateTime.Today) == 0)
            {
                // If the effective date is set for today, then override below to now.
                rateTransaction.EffectiveDate = DateTime.Now;
            }

            // The entry is stored before the write, so it stays in session even if writing the
            // file fails.
            this.Session[ImportDefs.PackageRateTransactionDef] = rateTransaction;

            try
            {
                File.WriteAllBytes(sourcePath.FullName, this.RateFile.FileBytes);
                this.ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:showModalClick();", true);
            }
            catch (Exception ex)
            {
                // Write failures are logged at the IMPORT stage, the same stage used for the
                // missing-account case above.
                StandardFormatRateImporter.LogChange(rateTransaction.Mode.ToString(), rateTransaction.FileName, rateTransaction.UserName, rateTransaction.CarrierAbbreviation, rateTransaction.RateType, rateTransaction.EffectiveDate, rateTransaction.Reference, "IMPORT", "FAILED", ex.Message);
                this.ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:$(document).ready(function(){$.dsNotification('error', 'Import preview failed.', 0);});", true);
            }
        }

        #endregion
    }
}
