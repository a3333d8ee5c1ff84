/*
 * Runs the LSO part of an account close. When the account's LSO properties are in Close mode, the
 * close manifest is written as a comma-separated file with each row cleaned by LsoDataFixer. That
 * file is then sent by SFTP or plain FTP to the account's server under an LK3_ file name.
 * LsoProperties is where every step reads the account's LSO settings, and it throws
 * ManagementException when they are missing or of another type. Each transfer attempt is logged
 * whether it succeeds or fails. The local file is then deleted unless temp files are kept, and the
 * LsoCreateFileOnly setting stops the process after the file is written.
 */
using System;
using System.Data;
using System.Configuration;
using System.IO;
using WeltaZo.Carriers.Data;
using WeltaZo.Common;
using WeltaZo.Tasks;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Ftp;
using WeltaZo.Integration.Resources.Logging;
using Extend;

namespace WeltaZo.Carriers.Lso
{
    internal class LsoBase : TaskCloseBase
    {
        public LsoBase(string carrierAbbreviation)
            : base(carrierAbbreviation)
        {
        }

        #region Properties


        /// <summary>
        /// The customer number falls back to the account number when it is empty. The site name is
        /// prefixed with the shipping system name unless it already starts with it, ignoring case.
        /// For example, system Sys, site North, empty customer number, account 123 and close 7 give
        /// LK3_SysNorth_123_7.txt.
        /// </summary>
        protected string LsoFileName(Account account, string closeNumber)
        {
            var lsoProperties = LsoProperties(account);
            var customerNumber = !string.IsNullOrEmpty(lsoProperties.CustomerNumber) ? lsoProperties.CustomerNumber : account.AccountNumber;
            var shippingSystemName = Env.Current.ShippingSystem.Name.FilterFileIllegalChar();

            var siteName = account.SiteName.FilterFileIllegalChar();
            var compositeSiteName = siteName.StartsWith(shippingSystemName, StringComparison.OrdinalIgnoreCase) ? siteName : string.Format("{0}{1}", shippingSystemName, siteName);

            return string.Format("LK3_{0}_{1}_{2}.txt",
                compositeSiteName.FilterFileIllegalChar(),
                customerNumber.FilterFileIllegalChar(),
                closeNumber.FilterFileIllegalChar());
        }




        #endregion

        #region Common methods

        public override void LogCloseResult(Account account, string closeNumber)
        {
            // The comparison always yields a non-null value, so a file is generated only when the
            // mode is exactly Close.
            bool? isLsoToBeClosed = LsoProperties(account).LsoMode == LsoMode.Close;
            if (isLsoToBeClosed == true)
                GenerateFileAndSend(account, closeNumber);
        }

        protected LsoAccountProperties LsoProperties(Account account)
        {
            // The account is looked up again through account retrieval rather than read from the
            // passed Account's own properties.
            var lsoAccount = Env.Current.GetAccountRetrieval(account.SiteName).GetAccount(account);
            if (lsoAccount == null || lsoAccount.AccountProperties == null || lsoAccount.AccountProperties.Item == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.LsoAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            var lsoAccountProperties = lsoAccount.AccountProperties.Item as LsoAccountProperties;
            if (lsoAccountProperties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.LsoAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            return lsoAccountProperties;
        }

        protected FileInfo CreateCloseFile(Account account, string closeNumber)
        {
            using (var data = new DataTable())
            {
                // The manifest for this site, close number and account fills the table, which is
                // then written to OutputDirectory with append disabled. A rerun for the same close
                // therefore overwrites the earlier file.
                CloseData.GetManifestFile(data, account.SiteName, closeNumber, account.AccountNumber);
                string fileName = FullPath(OutputDirectory.FullName, CloseFileName(account, closeNumber, "txt"));
                using (StreamWriter writer = new StreamWriter(fileName, false))
                    CsvExport.OutputCsv(writer, data, 0, ",", new LsoDataFixer());
                return new FileInfo(fileName);
            }
        }

        protected void GenerateFileAndSend(Account account, string closeNumber)
        {
            LsoAccountProperties lsoAccount = LsoProperties(account);
            if (lsoAccount == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.LsoAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // With no FTP server configured, the method returns before any local file is created.
            if (string.IsNullOrEmpty(lsoAccount.FtpServerName))
                return;

                FileInfo tracking = CreateCloseFile(account, closeNumber);
                // The file is written before this check, so in create-only mode it stays in
                // OutputDirectory and no transfer is logged.
                if (WriteOutPutAndDontProceedWithClose())
                    return;
                string remoteFileName = LsoFileName(account, closeNumber);
                var success = true;
                try
                {
                    UriBuilder remote = new UriBuilder(lsoAccount.FtpServerName);
                    // Only the exact lowercase scheme sftp uses the secure helper. Any other
                    // scheme goes through plain FTP in passive ASCII mode.
                    if (string.CompareOrdinal(remote.Scheme, "sftp") == 0)
                    {
                        // When the server URI gives no positive port, 10502 is used for SFTP.
                        if (remote.Port <= 0)
                            remote.Port = 10502;

                        using (SecureFtpHelper transferInterface = new SecureFtpHelper())
                            transferInterface.TransferFile(tracking.FullName, remoteFileName, remote.Uri, lsoAccount.FtpLogin, lsoAccount.FtpPassword);
                    }
                    else
                    {
                        using (FtpHelper ftp = new FtpHelper())
                            ftp.TransferFile(tracking.FullName, remoteFileName, remote.Uri, lsoAccount.FtpLogin, lsoAccount.FtpPassword,
                                FtpHelper.ConnectMode.Passive, FtpHelper.TransferType.ASCII);
                    }
                }
                catch (Exception ex)
                {
                    // Clearing the flag before rethrowing lets the finally block log the failure.
                    // Because the exception leaves the method, the local file is not deleted after
                    // a failed transfer.
                    success = false;
                    throw new CarrierModuleException("Unable to transmit file", ex);
                }
                finally
                {
                    LogFileInformation(account, closeNumber, DateTime.Now, success);
                }
                try
                {
                    // Errors while deleting are swallowed so that cleanup cannot turn a completed
                    // transfer into a failed close.
                    if (!KeepTempFiles())
                        tracking.Delete();
                }
                catch
                {
                }
        }

        protected virtual bool WriteOutPutAndDontProceedWithClose()
        {
            // Returns true only when the setting parses as boolean true. A missing or unparsable
            // value means the transfer goes ahead.
            bool writeOutput;
            if (bool.TryParse(ConfigurationManager.AppSettings["LsoCreateFileOnly"], out writeOutput))
            {
                return writeOutput;
            }
            return false;
        }

        #endregion
    }
}
