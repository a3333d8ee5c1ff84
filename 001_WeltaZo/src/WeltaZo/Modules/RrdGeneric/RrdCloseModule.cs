using System;
using System.Configuration;
using System.Data;
using System.IO;
using WeltaZo.Common;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources.Ftp;
using WeltaZo.Integration.Resources;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Processing;
#endif

namespace WeltaZo.Modules.RrdGeneric
{
    class RrdCloseModule : WeltaZo.Component.System.EdiCloseDocumentBase
    {
        public RrdCloseModule(string carrierAbbreviation) : base(carrierAbbreviation)
        {
        }

        /// <summary>
        /// Writes the close's package rows pipe-delimited with no header, overwriting any existing
        /// file, and cleans phone numbers on the way.
        /// </summary>
        protected FileInfo CreateCloseFile(Account account, string closeNumber)
        {
            using (DataTable closeData = new DataTable())
            {
                RrdData.Close.GetPackageInformation(closeData, account.SiteName, closeNumber, account.AccountNumber);
                string fileName = GetCloseFileName(account, closeNumber);
                FileInfo file = new FileInfo(CloseFilePath(ediDirectory.FullName, fileName));
                using (StreamWriter writer = new StreamWriter(file.FullName, false))
                {
                    PhoneRowProcessor processor = new PhoneRowProcessor();
                    WeltaZo.Data.DelimitedExporter.WriteTable(writer, closeData, 0, "|", processor);
                }
                return file;
            }
        }

        protected override string GetCloseFileName(Account account, string closeNumber)
        {
            // The local name is the close number as an integer followed by a timestamp; a
            // non-numeric close number throws here.
            return string.Format("{0}_{1}_parcel.dat", Convert.ToInt32(closeNumber), DateTime.Now.ToString("yyyyMMddHHmmss"));
        }

        public override void Transmit(Account account, string closeNumber)
        {
            RrdAccountProperties props = RrdAccountModule.GetAccountProperties(account);

            if (props == null)
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.RrdAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            // Accounts without an FTP server get no file and no handoff record.
            if (string.IsNullOrEmpty(props.FtpServerName)) return;

            FileInfo file = CreateCloseFile(account, closeNumber);

            // When bypassed, the local file is kept and no handoff time is recorded.
            if (ByPassHandoff()) return;

            string fileName = FormRrdCloseFileName(props);
            bool succeed = true;
            try
            {
                if (!string.IsNullOrEmpty(props.FtpServerName))
                {
                    UriBuilder uri = new UriBuilder(props.FtpServerName);
                    // Only an exact lowercase "sftp" scheme selects SFTP; every other scheme goes
                    // through plain FTP.
                    if (string.CompareOrdinal(uri.Scheme, "sftp") == 0)
                    {
                        if (uri.Port <= 0)
                            uri.Port = 22;

                        using (SecureFtpHelper client = new SecureFtpHelper())
                        {
                            client.TransferFile(file.FullName, fileName, uri.Uri, props.FtpLogin, props.FtpPassword);
                        }
                    }
                    else
                    {
                        using (FtpHelper client = new FtpHelper())
                        {
                            client.TransferFile(file.FullName, fileName, uri.Uri, props.FtpLogin, props.FtpPassword);
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                succeed = false;
                throw new CarrierModuleException("Unable to transmit file", excp);
            }
            finally
            {
                // The handoff time is recorded whether or not the transfer succeeded, together
                // with the outcome.
                WriteCloseLog(account, closeNumber, System.DateTime.Now, succeed);
            }

            // Cleanup failures are ignored, so a successful transfer is never reported as failed.
            try
            {
                if (!IsDoNotDeleteCarrierEnabled())
                {
                    file.Delete();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the RrdCreateFileOnly setting; a missing or unparsable value means the file is
        /// uploaded.
        /// </summary>
        protected virtual bool ByPassHandoff()
        {
            bool result;
            if (bool.TryParse(ConfigurationManager.AppSettings["RrdCreateFileOnly"], out result))
            {
                return result;
            }
            return false;
        }

        private string FormRrdCloseFileName(RrdAccountProperties rrd)
        {
            // The remote name uses the shipper id instead of the close number, so two closes in
            // the same second would collide.
            return string.Format("{0}_{1:yyyyMMdd}_{2:HHmmss}_parcel.dat", rrd.ShipperId, DateTime.Today, DateTime.Now);
        }
    }
}
