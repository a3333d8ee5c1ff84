/*
 * Code-behind for the page where a user uploads an Excel address book for import. On first load it
 * fills the option lists. On the import click it checks the upload and saves it under a random
 * name in the application's Resources folder. It stores a UserAddressBookImportTransaction in
 * session under UserAddressBookImportProcessor.TransactionKey, then registers a script that opens
 * a modal. The processor page reads that session entry to preview, import or cancel, so this page
 * has to run first in the same session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web.UI.WebControls;

using WeltaZo.Web.Core;
using WeltaZo.Web.Components;

namespace WeltaZo.Web.CustomerService {
    [ViewableForm("User Address Book Import", "CustomerService/UserAddressBookImport", true)]
    public partial class UserAddressBookImport : BasePage {
        private static readonly DirectoryInfo resources = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"));

        protected void Page_Load(object sender, EventArgs e) {
            // Runs only on the first request, so the user's selections survive postbacks instead
            // of being reset.
            if (!Page.IsPostBack) { 
                BindOptions();
            }
        }

        protected void BindOptions() {
            usersList.Items.Clear();
            // A non-administrator can only import into their own book, so the list holds just
            // their name.
            usersList.Items.Add(LoggedInUser);

            // Administrators get every user of the current site instead, which replaces the single
            // entry.
            if (LoggedInUserGroup == "Administrator") {
                usersList.Items.Clear();
                usersList.DataSource = GetUsers(CurrentSiteName);
                usersList.DataBind();
            }

            modeTypeList.Items.Clear();
            modeTypeList.Items.Add(new ListItem("1 (Use User Book) ", "1"));
            modeTypeList.Items.Add(new ListItem("2 (Use Global if User is Empty)", "2"));

            fileTypeList.Items.Clear();
            fileTypeList.Items.Add(new ListItem("Excel (xlsx)", "xlsx"));

            fileFormatList.Items.Clear();
            fileFormatList.Items.Add(new ListItem("01 (All Columns)", "01"));

            importActionList.Items.Clear();
            importActionList.Items.Add("Append");
            importActionList.Items.Add("Replace");
        }

        protected List<string> GetUsers(string siteName) {
            DataServices services = new DataServices();

            List<string> result = new List<string>();
            DataSet users = services.ListUsersBySite(siteName);

            if (users != null && users.Tables.Count > 0 && users.Tables[0].Rows.Count > 0) {
                foreach (DataRow user in users.Tables[0].Rows) {
                    result.Add(user["UserName"].ToString());
                }
            }

            return result;
        }

        private ListItem DefaultListItem {
            get {
                return new ListItem("-- Select --", "");
            }
        }
        protected void ImportButton_Click(object sender, EventArgs e) {
            if (!ImportFile.HasFile) {
                return;
            }
            // Compared ignoring case, so Book.XLSX passes and book.xls is rejected with a
            // notification.
            if (String.Compare(Path.GetExtension(ImportFile.FileName), ".xlsx", true) != 0) {
                ClientScript.RegisterStartupScript(
                    GetType(),
                    "Javascript",
                    "$(document).ready(function(){$.dsNotification('error', 'File extension does not match the File type', 10);});",
                    true);
                return;
            }

            // A random name gives each upload its own file even when two clients send the same
            // name. The client's name is kept only as SourceFileName.
            var fileName = Path.GetRandomFileName();
            FileInfo file = new FileInfo(Path.Combine(resources.FullName, fileName + ".xlsx"));

            var transaction = new UserAddressBookImportTransaction {
                FileType = fileTypeList.Text,
                FileFormat = fileFormatList.Text,
                ImportAction = importActionList.Text,
                DataFileName = file.FullName,
                SourceFileName = ImportFile.FileName,
                UserName = usersList.SelectedItem.ToString(),
                Mode = modeTypeList.SelectedValue.ToString()
            };

            // Stored before the size check, so even a rejected file replaces any earlier
            // transaction in session.
            Session[UserAddressBookImportProcessor.TransactionKey] = transaction;

            // The limit is 1,000,000 bytes. A file of 1,000,001 bytes is refused and nothing is
            // written to disk.
            if (ImportFile.FileBytes.Length > 1000000) {
                ClientScript.RegisterStartupScript(
                    GetType(),
                    "Javascript",
                    "$(document).ready(function(){$.dsNotification('error', 'Import file too large', 20);});",
                    true);
                return;
            }
            try {
                File.WriteAllBytes(file.FullName, ImportFile.FileBytes);
                Page.ClientScript.RegisterClientScriptBlock(
                    typeof(Page),
                    "ab-show",
                    "$(document).ready(function() {showModalClick(); });",
                    true);
            }
            catch (Exception) {
                // A failed write only shows a notification. The session transaction stays in
                // place.
                ClientScript.RegisterStartupScript(
                    GetType(),
                    "Javascript",
                    "$(document).ready(function(){$.dsNotification('error', 'Import failed. Unable to preview file', 20);});",
                    true);
            }
        }

        public string LoggedInUser {
            // Falls back to "UNKNOWN" when the session holds no user name. For a non-administrator
            // this becomes the only list entry. The group falls back the same way, which never
            // counts as Administrator.
            get { return Session["UserName"] as string ?? "UNKNOWN"; }
        }
        public string LoggedInUserGroup {
            get { return Session["UserGroup"] as string ?? "UNKNOWN"; }
        }
    }
}
