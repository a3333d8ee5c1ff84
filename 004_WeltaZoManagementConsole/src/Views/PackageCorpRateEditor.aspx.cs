/*
 * Stages a corporate package rate import. The first load fills the carrier, rate type and usage
 * type lists and sets the date box to today. The Import button saves the upload under a random
 * name in the transaction directory and stores a PackageRateTransaction describing it in session
 * under ImportDefs.PackageRateTransactionDef. On success it then runs the client-side
 * showModalClick. Failures are logged through StandardFormatRateImporter.LogChange and shown as an
 * error notification.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;

namespace WeltaZo.ManagementConsole.Views
{
    using WeltaZo.ManagementConsole.Components;
    using WeltaZo.ManagementConsole.DatabaseHelpers;

    public partial class PackageCorpRateEditor : BasePage
    {
        public PackageCorpRateEditor()
            : base(TabNames.Carriers)
        {

        }

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!this.Page.IsPostBack)
            {
                this.EffectiveDate.Text = DateTime.Today.ToString("MM/dd/yyyy");

                this.LoadCarriers();
                this.LoadRateTypes();
                this.LoadUsageTypes();
            }
        }

        protected void LoadCarriers()
        {
            this.Carriers.DataSource = PackageRateHelper.GetPackageCorpRateImportCarriers();
            this.Carriers.DataBind();
        }

        protected void LoadRateTypes()
        {
            var rateTypes = Enum.GetValues(typeof(global::WeltaZo.ManagementConsole.Components.StandardFormatRateImporter.RateType)).Cast<global::WeltaZo.ManagementConsole.Components.StandardFormatRateImporter.RateType>();
            // Each enum member becomes an item whose text and value are both its name.
            // ImportButton_Click turns that name back into the enum with a case-insensitive
            // Enum.Parse.
            this.RateType.DataSource = rateTypes.Select(x => new { Text = x.ToString(), Value = x });
            this.RateType.DataTextField = "Text";
            this.RateType.DataValueField = "Value";
            this.RateType.DataBind();
        }

        protected void LoadUsageTypes()
        {
            var usage = Enum.GetValues(typeof(global::WeltaZo.ManagementConsole.Components.StandardFormatRateImporter.CorpRateUsage)).Cast<global::WeltaZo.ManagementConsole.Components.StandardFormatRateImporter.CorpRateUsage>();
            // Uses the same name-for-name mapping as the rate types, parsed back in
            // ImportButton_Click.
            this.UsageType.DataSource = usage.Select(x => new { Text = x.ToString(), Value = x });
            this.UsageType.DataTextField = "Text";
            this.UsageType.DataValueField = "Value";
            this.UsageType.DataBind();
        }

        protected void ImportButton_Click(object sender, EventArgs e)
        {
            // A random name keeps uploads from colliding on disk and keeps the client's file name
            // out of the stored path. The client's name is kept only in FileName.
            var sourceFileName = Path.GetRandomFileName();
            var sourcePath = new FileInfo(Path.Combine(ImportDefs.PackageRateTransactionDirectory, sourceFileName));

            // Enum.Parse and DateTime.Parse throw on an empty selection or an unparsable date,
            // before anything is stored or written. The date box is prefilled as MM/dd/yyyy but
            // parsed with the server's culture.
            var rateTransaction = new PackageRateTransaction
            {
                Mode = PackageRateTransactionMode.Corporate,

                CarrierAbbreviation = this.Carriers.SelectedValue,
                RateType = (global::WeltaZo.ManagementConsole.Components.StandardFormatRateImporter.RateType)Enum.Parse(typeof(global::WeltaZo.ManagementConsole.Components.StandardFormatRateImporter.RateType), this.RateType.SelectedValue, true),
                CorpRateUsage = (global::WeltaZo.ManagementConsole.Components.StandardFormatRateImporter.CorpRateUsage)Enum.Parse(typeof(global::WeltaZo.ManagementConsole.Components.StandardFormatRateImporter.CorpRateUsage), this.UsageType.SelectedValue, true),
                EffectiveDate = DateTime.Parse(this.EffectiveDate.Text),

                RateFile = sourcePath,
                FileName = this.RateFile.FileName,
                UserName = this.LoggedInUser
            };

            // Only a date equal to today changes: it becomes the current time, while any other
            // date keeps midnight.
            if (rateTransaction.EffectiveDate.Date.CompareTo(DateTime.Today) == 0)
            {
                // If the effective date is set for today, then override below to now.
                rateTransaction.EffectiveDate = DateTime.Now;
            }

            // The session entry is set before the write, so it remains even when the write below
            // fails.
            this.Session[ImportDefs.PackageRateTransactionDef] = rateTransaction;

            try
            {
                File.WriteAllBytes(sourcePath.FullName, this.RateFile.FileBytes);
                this.ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:showModalClick();", true);
            }
            catch (Exception ex)
            {
                // The failure is logged at the PREVIEW stage with the transaction's fields before
                // the error notification is registered.
                StandardFormatRateImporter.LogChange(rateTransaction.Mode.ToString(), rateTransaction.FileName, rateTransaction.UserName, rateTransaction.CarrierAbbreviation, rateTransaction.RateType, rateTransaction.EffectiveDate, rateTransaction.Reference, "PREVIEW", "FAILED", ex.Message);
                this.ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:$(document).ready(function(){$.dsNotification('error', 'Import preview failed.', 0);});", true);
            }
        }
    }
}
