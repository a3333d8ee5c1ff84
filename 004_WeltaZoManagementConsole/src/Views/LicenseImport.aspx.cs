/*
 * Takes an uploaded zip that holds a license, checks it and extracts its license.config entry to a
 * file with a random name for a later preview. Each click first stores a LicenseImportTransaction
 * in session state, holding the target path, the uploaded file name and the user. The upload then
 * passes through three steps: a size check against MaxLicenseZipLength, a zip signature check in
 * IsZipFile, and extraction. Every outcome is reported by one startup script. It either shows an
 * error notification or calls showModalClick.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.ManagementConsole.DatabaseHelpers;
using System;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WeltaZo.ManagementConsole.Views
{
    /// <summary>
    /// Serializable lets this object be kept in session state when that state is stored out of
    /// process.
    /// </summary>
    [Serializable]
    public class LicenseImportTransaction
    {
        public FileInfo LicenseImportPath { get; set; }
        public string FileName { get; set; }
        public string UserName { get; set; }
    }

    public class LicenseImport : BasePage
    {
        protected HtmlForm form1;
        protected FileUpload LicenseFileUpload;
        protected Button ImportButton;
        protected HtmlGenericControl PreviewContent;

        public LicenseImport() : base(TabNames.Company)
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void ImportButton_Click(object sender, EventArgs e)
        {
            // A random file name gives each click its own target file in the shared transaction
            // directory, so one import does not overwrite another's extracted config.
            string randomFileName = Path.GetRandomFileName();
            FileInfo path = new FileInfo(Path.Combine(ImportDefs.PackageRateTransactionDirectory, randomFileName));
            LicenseImportTransaction licenseImportTransaction = new LicenseImportTransaction()
            {
                LicenseImportPath = path,
                FileName = LicenseFileUpload.FileName,
                UserName = LoggedInUser
            };
            // The transaction is stored before any check, so it is replaced on every click, even
            // when the upload turns out to be empty, too large or not a zip.
            this.Session[ImportDefs.LicenseImportTransactionDef] = licenseImportTransaction;
            HttpPostedFile postedFile = LicenseFileUpload.PostedFile;
            int contentLength1 = postedFile.ContentLength;
            // An empty upload, for example when no file was chosen, falls through without
            // extracting anything or showing any notification.
            if (postedFile.ContentLength > 0)
            {
                // With the default limit, a 1000001-byte upload is rejected here and a
                // 1000000-byte one goes on. Each path registers at most one script under the
                // "Javascript" key and then stops.
                if (postedFile.ContentLength > MaxLicenseZipLength)
                {
                    ClientScript.RegisterStartupScript(GetType(), "Javascript",
                        "javascript:$(document).ready(function(){$.dsNotification('error', 'Max size exceeded.', 0);});", true);
                    return;
                }

                byte[] destination = new byte[contentLength1];
                postedFile.InputStream.Read(destination, 0, contentLength1);
                try
                {
                    // Only the first four bytes are inspected. A file with a valid header but a
                    // damaged body passes here, and its failure surfaces in the extractor and
                    // lands in the catch below.
                    if (!IsZipFile(destination))
                    {
                        ClientScript.RegisterStartupScript(GetType(), "Javascript",
                            "javascript:$(document).ready(function(){$.dsNotification('error', 'Invalid content.', 0);});", true);
                        return;
                    }

                    using (ZipExtractor zipExtractor = new ZipExtractor(destination))
                    {
                        // Only the entry named license.config is written out, to the transaction's
                        // path.
                        zipExtractor.ExtractFileTo("license.config", licenseImportTransaction.LicenseImportPath);
                    }
                    ClientScript.RegisterStartupScript(GetType(), "Javascript", "javascript:showModalClick();", true);
                }
                catch (Exception ex)
                {
                    // The exception is logged, and the user sees only a generic message without
                    // its details.
                    new SimpleLogging().Log(ex);
                    ClientScript.RegisterStartupScript(GetType(), "Javascript",
                        "javascript:$(document).ready(function(){$.dsNotification('error', 'Import preview failed.', 0);});", true);
                }
            }
        }

        // Zip file signature: PK\x03\x04
        public bool IsZipFile(byte[] fileBytes)
        {
            if (fileBytes == null || fileBytes.Length < 4)
            {
                return false;
            }

            return fileBytes[0] == 0x50 &&  // 'P'
                   fileBytes[1] == 0x4B &&  // 'K'
                   fileBytes[2] == 0x03 &&
                   fileBytes[3] == 0x04;
        }

        protected int MaxLicenseZipLength
        {
            get
            {
                string configValue = ConfigurationManager.AppSettings["MaxLicenseZipLength"];
                int maxLength;
                // The setting is re-read on every access. A missing value, or one such as "abc",
                // "0" or "-5", falls back to 1000000, while "5000000" is used as given.
                if (!string.IsNullOrEmpty(configValue) && int.TryParse(configValue, out maxLength) && maxLength > 0)
                {
                    return maxLength;
                }
                return 1000000;
            }
        }
    }
}
