/*
 * Code-behind for the upload step of the address book import. It checks the posted file, saves it
 * under a random name in the application's Resources folder, and stores an
 * AddressBookImportTransaction in session under AddressBookImportProcessor.TransactionKey, where
 * the processor page reads it for preview, import or cancel. Problems are reported by registering
 * jQuery notification scripts rather than by throwing. A successful save registers a script that
 * opens the preview dialog.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using WeltaZo.Web.Components;

namespace WeltaZo.Web.CustomerService
{
    [ViewableForm("Address Book Import", "CustomerService/AddressBookImport", true)]
    public partial class AddressBookImport : BasePage
    {
        /// <summary>
        /// Resolved once per app domain; the processor page builds the same folder path, so the
        /// files saved here are the ones it reads.
        /// </summary>
        readonly static DirectoryInfo resources = new DirectoryInfo(
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources")
        );

        protected void Page_Load (object sender, EventArgs e)
        {
            // Options are bound only on the first load, so the user's selections survive
            // postbacks.
            if (this.IsPostBack == false)
                BindOptions();
        }

        protected void BindOptions ()
        {
            this.fileTypeList.Items.Clear();
            this.fileTypeList.Items.Add(new System.Web.UI.WebControls.ListItem("Excel (xlsx)", "xlsx"));

            this.fileFormatList.Items.Clear();
            this.fileFormatList.Items.Add(new System.Web.UI.WebControls.ListItem("01 (All Columns)", "01"));

            this.importActionList.Items.Clear();
            this.importActionList.Items.Add("Append");
            this.importActionList.Items.Add("Replace");
        }

        protected void ImportButton_Click (object sender, EventArgs e)
        {
            if (this.ImportFile.HasFile == false)
                return;

            // The extension check ignores case, so "BOOK.XLSX" passes; .xlsx is the only file type
            // the list offers.
            if (String.Compare(Path.GetExtension(this.ImportFile.FileName),".xlsx", true) != 0)
            {
                base.ClientScript.RegisterStartupScript(this.GetType(), "Javascript",
                                                        "$(document).ready(function(){" +
                                                            "$.dsNotification('error', 'File extension does not match the File type', 10);" +
                                                        "});", true);

                return;
            }
            
            // The stored name is unrelated to the uploaded one, so two uploads with the same
            // source name do not overwrite each other's data file.
            string fileName = Path.GetRandomFileName();

            FileInfo dataFile = new FileInfo(
                Path.Combine(AddressBookImport.resources.FullName, fileName + ".xlsx")
            );

            // The list values, the full data path and the original file name are captured now
            // because the processor runs in later requests and sees only this session object.
            AddressBookImportTransaction transase = new AddressBookImportTransaction()
            {
                FileType = this.fileTypeList.Text,
                FileFormat = this.fileFormatList.Text,
                ImportAction = this.importActionList.Text,
                DataFileName = dataFile.FullName,
                SourceFileName = this.ImportFile.FileName,
                UserName = LoggedInUser
            };

            // save to the session
            base.Session[AddressBookImportProcessor.TransactionKey] = transase;

            // Max import size 1M
            if (this.ImportFile.FileBytes.Length > 1000000)
            {
                // Reached only for files over 1,000,000 bytes; a file of exactly that size is
                // accepted.
                base.ClientScript.RegisterStartupScript(this.GetType(), "Javascript",
                                                        "$(document).ready(function(){" +
                                                            "$.dsNotification('error', 'Import file too large', 20);" +
                                                        "});", true);

                return;
            }

            // A failed write, such as a missing Resources folder or denied access, shows the
            // preview error instead of opening the dialog.
            try
            {
                // save the posted file
                File.WriteAllBytes(dataFile.FullName, this.ImportFile.FileBytes);

                // show preview at client
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "ab-show", "$(document).ready(function() {showModalClick(); });", true);

            }
            catch (Exception)
            {
                // we are done
                base.ClientScript.RegisterStartupScript(this.GetType(), "Javascript",
                                                        "$(document).ready(function(){" +
                                                            "$.dsNotification('error', 'Import failed. Unable to preview file', 20);" +
                                                        "});", true);
            }
        }

        public string LoggedInUser
        {
            get
            {
                // Falls back to "UNKNOWN" when the session has no user name or holds a non-string
                // value; the result is recorded on the transaction as the importing user.
                return Session["UserName"] as string ?? "UNKNOWN";
            }
        }
    }
}
