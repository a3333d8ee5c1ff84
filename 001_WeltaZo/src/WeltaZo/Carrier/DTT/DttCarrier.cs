#region using

using System;
using System.Configuration;
using System.Data.SqlTypes;
using System.IO;
using WeltaZo.Integration;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.Format;
#endif
using WeltaZo.Integration.DataObjects.Management;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.Ship;
using WeltaZo.Integration.DataObjects.Tracking;
#endif
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Ftp;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using hpw;
#endif

using Newtonsoft.Json;

#endregion
namespace WeltaZo.Carrier.DTT
{
    internal class DttCarrier : WeltaZo.Component.System.EdiCloseDocumentBase
    {
        public DttCarrier(string carrierAbbreviation) : base(carrierAbbreviation)
        {
        }

        protected FileInfo CreatePitFile(Account account, string closeNumber)
        {
            // The file is named from the account and close number and placed under the carrier's
            // working directory.
            PitFileBuilder pit = new PitFileBuilder(account.SiteName, account.AccountNumber, closeNumber);

            // Prepare the file
            var pitPath = new FileInfo(CloseFilePath(this.ediDirectory.FullName, this.GetCloseFileName(account, closeNumber, "txt")));
            
            // Get the data
            pit.WritePitFile(pitPath);

            return pitPath;
        }

        public override void Transmit(Account account, string closeNumber)
        {
            var accountProps = WeltaZo.Management.GenAccountDataAccess.GetProperties(account);
            if (accountProps == null)
            {
                throw new ManagementException(MessageManager.GetMessage(
                    MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.GenAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // Don't FTP if there's no url to do so
            if (String.IsNullOrEmpty(accountProps.FtpUrl))
            {
                return;
            }

            // The file is written only when an FTP URL is present. Without one, no file is ever
            // produced.
            FileInfo pitFile = CreatePitFile(account, closeNumber);
            // In create-only mode the method returns before upload, logging and delete, so the
            // file stays on disk.
            bool createFileOnly = IsCreateFileOnly();
            if (createFileOnly)
            {
                return;
            }

            Boolean transferSuccessful = true;
            // Upload to the FTP the file
            try
            {
                if (!String.IsNullOrEmpty(accountProps.FtpUrl))
                {
                    UriBuilder ftpUri = new UriBuilder(accountProps.FtpUrl);
                    // The scheme decides the client. The comparison is ordinal and case-sensitive,
                    // and any scheme other than "sftp" goes through FtpHelper.
                    if (String.CompareOrdinal(ftpUri.Scheme, "sftp") == 0)
                    {
                        // A URL with no port gives UriBuilder a port of -1. Port 22 is set
                        // explicitly here.
                        if (ftpUri.Port <= 0)
                            ftpUri.Port = 22;
                        using (var ftpHelper = new SecureFtpHelper())
                        {
                            ftpHelper.TransferFile(pitFile.FullName, pitFile.Name, ftpUri.Uri, accountProps.FtpUserName, accountProps.FtpPassword);
                        }
                    }
                    else
                    {
                        using (var ftpHelper = new FtpHelper())
                        {
                            ftpHelper.TransferFile(pitFile.FullName, pitFile.Name, ftpUri.Uri, accountProps.FtpUserName, accountProps.FtpPassword);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                transferSuccessful = false;
                // The failure is wrapped and rethrown, so the delete below does not run and the
                // file stays on disk.
                throw new CarrierModuleException("Unable to transmit file", ex);
            }
            finally
            {
                // The transfer is logged with its outcome whether the upload succeeded or threw.
                WriteCloseLog(account, closeNumber, DateTime.Now, transferSuccessful);
            }

            // Errors while deleting are swallowed, so cleanup never fails a completed transfer.
            // IsDoNotDeleteCarrierEnabled() returning true keeps the file.
            try
            {
                if (!IsDoNotDeleteCarrierEnabled())
                {
                    // Delete the files
                    pitFile.Delete();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A missing or unparseable "PitCreateFileOnly" setting means false. Matching is
        /// case-insensitive, so "True" and "true" both count.
        /// </summary>
        protected virtual bool IsCreateFileOnly()
        {
            if (bool.TryParse(ConfigurationManager.AppSettings["PitCreateFileOnly"], out var result))
            {
                return result;
            }
            return false;
        }
    }
}
