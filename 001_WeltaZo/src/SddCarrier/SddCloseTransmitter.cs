using System;
using System.Configuration;
using System.IO;

using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Ftp;

#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using aLn;
#endif
namespace SddCarrier
{
	class SddCloseTransmitter : WeltaZo.Component.System.EdiCloseDocumentBase
	{
		public SddCloseTransmitter(string carrierAbbreviation) : base(carrierAbbreviation) { }

		protected FileInfo CreateCloseFile(Account account, string closeNumber)
		{
			var accountProperties = WeltaZoProcessor.Accounts.SddAccountManager.GetAccountProperties(account);
			if (accountProperties == null)
			{
				throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.SddAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}

			// The local file sits in the ediDirectory folder, named by GetCloseFileName for this account and close.
			var file = new FileInfo(CloseFilePath(ediDirectory.FullName, GetCloseFileName(account, closeNumber, "csv")));
			var service = new WeltaZo.Integration.Shipping.DE.Destinations.SimpleDispatch.StandardFormat.StandardFormat();
			service.Build(account, accountProperties, closeNumber, file.FullName);
			return file;
		}

		protected string GetRemoteFileName(Account account, string closeNumber)
		{
			var accountProperties = WeltaZoProcessor.Accounts.SddAccountManager.GetAccountProperties(account);
			if (accountProperties == null)
			{
				throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.SddAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}

			var closeDate = aWt.SddCszConsolidation.GetLastCloseDate(account, closeNumber);

			var name = new[]
				{
					account.AccountNumber.PadLeft(6, '0'),
					string.Format("{0:yyyyMMdd}", closeDate ?? DateTime.Today),
					closeNumber,
					"csv"
				};

			return string.Join(".", name);
		}

		public override void Transmit(Account account, string closeNumber)
		{
			var accountProperties = WeltaZoProcessor.Accounts.SddAccountManager.GetAccountProperties(account);
			if (accountProperties == null)
			{
				throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.SddAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}

			// Accounts with transmission off produce no file at all.
			if (accountProperties.TransmissionType == TransmissionType.None)
			{
				return;
			}

			var file = CreateCloseFile(account, closeNumber);

			// With SddCreateFileOnly set, the file is kept locally and nothing is uploaded or
			// recorded.
			if (CreateFileOnly())
			{
				return;
			}

			var success = true;
			var destName = GetRemoteFileName(account, closeNumber);
			try
			{
				var uriBuilder = new UriBuilder(accountProperties.FtpServer);
				// SFTP is used when the account says so or the server URI's scheme is sftp.
				if (accountProperties.TransmissionType == TransmissionType.SFTP || string.CompareOrdinal(uriBuilder.Scheme, "sftp") == 0)
				{
					if (uriBuilder.Port <= 0)
					{
						uriBuilder.Port = 22; // Set to default port for secure ftp
					}
					using (var ftp = new SecureFtpHelper())
					{
						if (UploadAndRename)
						{
							// Uploading under a .tmp name and renaming afterwards means the
							// receiver never sees a partly written .csv.
							var tempName = Path.ChangeExtension(destName, "tmp");
							ftp.TransferFile(file.FullName, tempName, uriBuilder.Uri, accountProperties.FtpUserName, accountProperties.FtpPassword);
							ftp.RenameFile(tempName, destName, uriBuilder.Uri, accountProperties.FtpUserName, accountProperties.FtpPassword);
						}
						else
						{
							ftp.TransferFile(file.FullName, destName, uriBuilder.Uri, accountProperties.FtpUserName, accountProperties.FtpPassword);
						}
					}
				}
				else
				{
					using (var ftp = new FtpHelper())
					{
						if (UploadAndRename)
						{
							var tempName = Path.ChangeExtension(destName, "tmp");
							ftp.TransferFile(file.FullName, tempName, uriBuilder.Uri, accountProperties.FtpUserName, accountProperties.FtpPassword);
							ftp.RenameFile(tempName, destName, uriBuilder.Uri, accountProperties.FtpUserName, accountProperties.FtpPassword);
						}
						else
						{
							ftp.TransferFile(file.FullName, destName, uriBuilder.Uri, accountProperties.FtpUserName, accountProperties.FtpPassword);
						}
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
				// The attempt is recorded, success or not, before the exception leaves this
				// method.
				WriteCloseLog(account, closeNumber, DateTime.Now, success);
			}

			try
			{
				// The local copy is removed only after a successful upload and only when IsDoNotDeleteCarrierEnabled
				// returns false; a failed delete is ignored so the close still counts as sent.
				if (IsDoNotDeleteCarrierEnabled() == false)
				{
					file.Delete();
				}
			}
			catch
			{
			}
		}

		protected virtual bool CreateFileOnly()
		{
			if (bool.TryParse(ConfigurationManager.AppSettings["SddCreateFileOnly"], out var value))
			{
				return value;
			}

			return false;
		}

		protected virtual bool UploadAndRename
		{
			get
			{
				var appSetting = ConfigurationManager.AppSettings["SddUploadAndRename"];
				if (string.IsNullOrEmpty(appSetting) == false)
				{
					if (bool.TryParse(appSetting, out var value))
					{
						return value;
					}
				}

				return false;
			}
		}
	}
}
