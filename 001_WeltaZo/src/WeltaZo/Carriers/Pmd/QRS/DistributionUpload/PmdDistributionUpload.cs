using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Data.SqlClient;
using System.Configuration;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.HealthCheck.V1_3;
#endif
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Ftp;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Carriers.Pmd;
using WeltaZo.Carriers.Pmd.Management;

namespace WeltaZo.Carriers.Pmd.QRS.DistributionUpload
{
	/// <summary>
	/// Builds the end-of-day distribution CSV for one account and close number. It can then send
	/// the file over secure FTP and record the attempt in the upload history.
	/// </summary>
	internal class PmdDistributionUpload : WeltaZo.Component.System.EdiCloseDocumentBase
	{
		public PmdDistributionUpload(string carrierAbbreviation)
			:base(carrierAbbreviation)
		{
		}

		/// <summary>
		/// The file is written into the base class's working directory, and the name comes from
		/// CreateFileName. The DataTable is disposed once its rows are written, so only the file
		/// remains.
		/// </summary>
		protected FileInfo CreateDistributionFile(Account account, string closeNumber)
		{
			string path = CloseFilePath(this.ediDirectory.FullName, this.GetCloseFileName(account, closeNumber));
			FileInfo fileInfo = new FileInfo(path);
			using (DataTable dt = new DataTable())
			{
				WeltaZo.Management.PMD.PmdShipper.GetCloseData(dt, account.SiteName, closeNumber, account.AccountNumber);
				var writer = new WeltaZo.Data.CsvWriter();

				// The false flag is passed through to the CSV writer unchanged.
				writer.Save(fileInfo.FullName, dt, false);
			}
			return fileInfo;
		}

		/// <summary>
		/// Order matters here. The properties are checked first, then the file is always created.
		/// Only after that do the create-only, transmission-type and server checks decide whether
		/// anything is sent.
		/// </summary>
		public override void Transmit(Account account, string closeNumber)
		{
			PmdAccountProperties attribute = PmdAccountConfigurationManager.GetAccount(account);
			// Without carrier properties there is no file name or server to use, so this fails
			// before any file is written.
			if (attribute == null)
			{
				throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PmdAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}

			FileInfo fileInfo = CreateDistributionFile(account, closeNumber);

			// Create-only mode leaves the CSV on disk. Nothing is sent and no upload history is
			// logged.
			if( CreateFileOnlyMode() )
			{
				return;
			}


			if (attribute.UploadTransmissionType != PmdUploadTransmissionType.Ftp)
			{
				// Do not attempt to transmit file.
				// We assume it will be transmitted by another service.
				return;
			}

			// With no server configured, the file stays in place and the return is silent, with no
			// error and no history entry.
			if (string.IsNullOrEmpty(attribute.UploadServer))
			{
				return;
			}

			FileInfo privateKeyFileInfo = null;
			// A relative key-file name is resolved under the application's "Carrier" folder. A key
			// that is configured but missing aborts the upload before any connection is attempted.
			if (!string.IsNullOrEmpty(attribute.UploadPrivateKeyFile))
			{
				string privateKeyFilePath = CloseFilePath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Carrier"), attribute.UploadPrivateKeyFile);
				if (!File.Exists(privateKeyFilePath))
				{
					throw new CarrierModuleException("Private Key File required for upload to CalteVia");
				}
				privateKeyFileInfo = new FileInfo(privateKeyFilePath);
			}


			SecureFtpHelper s = null;
			// A private key selects key-based authentication with verbose logging. Otherwise the
			// default helper is used with the user name and password below.
			if (privateKeyFileInfo != null)
			{
				s = new SecureFtpHelper(privateKeyFileInfo, string.Empty, string.Empty, SecureFtpHelper.LogLevel.All);
			}
			else
			{
				s = new SecureFtpHelper();
			}

			bool transmissionSucceeded = true;
			try
			{
				// An UploadServer value that is not an absolute URI throws here. The exception is
				// wrapped, so it is also logged as a failed transmission.
				Uri u = new Uri(attribute.UploadServer);
				s.TransferFile(fileInfo.FullName, u, attribute.UploadUserName, attribute.UploadPassword);
			}
			catch (Exception uploadException)
			{
				transmissionSucceeded = false;
				throw new CarrierModuleException("Unable to transmit file", uploadException);
			}
			finally
			{
				// Runs on success and on failure, so every attempt that gets this far is recorded.
				// The flag is false only when the transfer threw.
				s.Dispose();
				WriteCloseLog(account, closeNumber, DateTime.Now, transmissionSucceeded);
			}

			try
			{
				// Cleanup only runs after a successful transfer. A failure to delete is ignored,
				// so it never turns a completed upload into an error.
				if (!IsDoNotDeleteCarrierEnabled())
				{
					fileInfo.Delete();
				}
			}
			catch { }
		}

		/// <summary>
		/// Name is the billing account number, or the close number when billing is not numeric,
		/// followed by the current year, month, day, hour and minute without padding. For example,
		/// account 123 at 9:05 on day 7 of month 3 gives "123" + year + "3" + "7" + "9" + "5" +
		/// ".CSV".
		/// </summary>
		protected override string GetCloseFileName(Account account, string closeNumber)
		{
			PmdAccountProperties attribute = PmdAccountConfigurationManager.GetAccount(account);
			if (attribute == null)
			{
				throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PmdAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}

			int iAccountNumber;
			int? account_iNum = App.Shipping.Support.ShipmentHelpers.ParseInt(attribute.BillingAccountNumber);
			if (account_iNum.HasValue)
			{
				iAccountNumber = account_iNum.GetValueOrDefault();
			}
			else
			{
				// A non-numeric close number throws FormatException here.
				iAccountNumber = System.Convert.ToInt32(closeNumber);
			}

			return iAccountNumber.ToString() + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + ".CSV";
		}

		/// <summary>
		/// Reads the "PmdCreateFileOnly" app setting. A missing or unparsable value means false, so
		/// uploads proceed.
		/// </summary>
		protected virtual bool CreateFileOnlyMode()
		{
			bool bCreateFileOnlyMode=false;

			if( bool.TryParse( ConfigurationManager.AppSettings["PmdCreateFileOnly"], out bCreateFileOnlyMode ) )
			{
				return bCreateFileOnlyMode;
			}

			return false;
		}
	}
}
