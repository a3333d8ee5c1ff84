using System;
using System.Data;
using System.IO;
using System.Linq;
using WeltaZo.DataAccess;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;

namespace drE
{
    /// <summary>
    /// The CAL accounts: their properties are the rstSiteAccountCal row of CalAccountStore.
    /// </summary>
    internal class drD : App.Shipping.Support.AccountManagerBase
    {
        /// <summary>
        /// The account's CAL properties (empty ones when it has no row).
        /// </summary>
        public static CalAccountProperties Vf(Account account)
        {
            return CalAccountStore.GetAccountProperties(account);
        }

        protected override void SaveAccount(Account account)
        {
            CalAccountStore.SaveAccountProperties(account);
        }

        protected override void UpdateAccount(Account account)
        {
            CalAccountStore.SaveAccountProperties(account);
        }

        protected override void DeleteAccount(Account account)
        {
            CalAccountStore.DeleteAccountProperties(account);
        }

        protected override object CreateProperties(Account account)
        {
            return Vf(account);
        }
    }

    /// <summary>
    /// Sends the CAL close file: the packages of the close (dtZ.bfm), one comma separated line each
    /// under a line of column names, uploaded to the account's FTP server with its upload prefix.
    /// </summary>
    internal class drF : WeltaZo.Component.System.EdiCloseDocumentBase
    {
        public drF(string carrierAbbreviation)
            : base(carrierAbbreviation)
        {
        }

        public override void Transmit(Account account, string closeNumber)
        {
            CalAccountProperties properties = drD.Vf(account);
            var file = new FileInfo(CloseFilePath(ediDirectory.FullName, GetCloseFileName(account, closeNumber, "csv")));

            var packages = new DataTable();
            dtZ.bfm.Cj(packages, account.SiteName, closeNumber, account.AccountNumber);
            using (var writer = new StreamWriter(file.FullName))
            {
                writer.WriteLine(string.Join(",", packages.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                foreach (DataRow row in packages.Rows)
                {
                    writer.WriteLine(string.Join(",", row.ItemArray.Select(v => "\"" + Convert.ToString(v).Replace("\"", "\"\"") + "\"")));
                }
            }

            var success = true;
            try
            {
                // An account without an FTP server keeps the file here.
                if (!string.IsNullOrEmpty(properties.FtpServerName))
                {
                    var uri = new UriBuilder(properties.FtpServerName);
                    using (var ftp = new WeltaZo.Integration.Resources.Ftp.FtpHelper())
                    {
                        ftp.TransferFile(file.FullName, properties.FtpUploadPrefix + file.Name, uri.Uri, properties.FtpLogin, properties.FtpPassword);
                    }
                }
            }
            catch (Exception ex)
            {
                success = false;
                throw new CarrierModuleException("Unable to transmit file", ex);
            }
            finally
            {
                WriteCloseLog(account, closeNumber, DateTime.Now, success);
            }
        }
    }
}
