using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using Newtonsoft.Json;

#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using Renrefen.WeltaZo.Carriers.Configurations;
using Renrefen.WeltaZo.Carriers.Providers.Shipping;
using Renrefen.WeltaZo.Carriers.DalsalorLink;
#endif
using ase;
using Bx;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;
using ManagementExceptionObj = WeltaZo.Integration.Exceptions.ManagementException;

namespace Renrefen.WeltaZo.Carriers.Providers
{
	/// <summary>
	/// DALSALOR shipping provider
	/// </summary>
	internal class DalsalorShippingProvider : global::WeltaZo.Component.System.EdiCloseDocumentBase
	{
		public DalsalorShippingProvider(string carrierAbbreviation)
			: base(carrierAbbreviation)
		{
		}

		protected FileInfo CreatePackageFile(Account account, string closeNumber)
		{
			if (string.IsNullOrEmpty(closeNumber))
			{
				throw new ManagementExceptionObj(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "CloseNumber"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}

            using (var dalsalor = new DalsalorFileProvider(account.SiteName, closeNumber, account.AccountNumber))
			{
				// The file name uses the numeric close number, so leading zeros are dropped, plus
				// the generated sequence. This keeps each close run's file distinct.
				var fileName = string.Format("{0}_{1}.dalsalor", Convert.ToInt32(closeNumber), dalsalor.SequenceNumber);
				var filePath = this.CloseFilePath(this.GetDirectoryInfo.FullName, fileName);

				dalsalor.Write(filePath);

				return new FileInfo(filePath);
			}
		}

		public override void Transmit(Account account, string closeNumber)
		{
			ValidateTransmitter(account);

			var dalsalorAccountProperties = account.AccountProperties.Item as DalsalorAccountProperties;
			if (dalsalorAccountProperties == null)
			{
				throw new ManagementExceptionObj(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.DalsalorAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}

			// Check the account configuration for Mailbox ID and Mailbox Password
			// If account configuration is using the default values, obtain the actual values from the environment
			var mailboxId = dalsalorAccountProperties.GetProperty("mailboxID");
			var mailboxPassword = dalsalorAccountProperties.GetProperty("mailboxPassword");
			// Stored credentials are used only when both are present. Otherwise both are replaced
			// from the current environment.
			if (string.IsNullOrEmpty(mailboxId) || string.IsNullOrEmpty(mailboxPassword))
			{
				DalsalorAccounts.DalsalorAccountRepository.GetMailboxCredentials(out mailboxId, out mailboxPassword);
			}

			// If mailbox credentials could not be found, throw an exception.
			if (string.IsNullOrEmpty(mailboxId) || string.Compare(mailboxId, "PC_COMMISSION_REQ", true) == 0)
			{
				throw new ManagementExceptionObj(MessageManager.GetMessage(MessageKeys.Exceptions.Shipping.TransmitTransactionCouldNotBeCompleted, "DALSALOR Mailbox configuration is not valid"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Shipping.TransmitTransactionCouldNotBeCompleted));
			}
			if (string.IsNullOrEmpty(mailboxPassword) || mailboxPassword == "12345")
			{
				throw new ManagementExceptionObj(MessageManager.GetMessage(MessageKeys.Exceptions.Shipping.TransmitTransactionCouldNotBeCompleted, "DALSALOR Mailbox configuration is not valid"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Shipping.TransmitTransactionCouldNotBeCompleted));
			}

			//Create Files
			if (string.IsNullOrEmpty(closeNumber))
			{
				throw new ManagementExceptionObj(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "CloseNumber"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}


			// The file is written before the skip check, so in create-only mode it stays on disk
			// and no result is logged.
			var createdFile = CreatePackageFile(account, closeNumber);


			/* Skip the transmission when only the ".dalsalor" file is to be created
			 */
			if (SkipPelretoNetworkSdsFileProcessing()) return;

			/* Transmit the ".dalsalor" file
			 */
			try
			{
                // The pickup fields are read back from the file just written, so they match the
                // exact contents that get sent.
                var pld = DalsalorFileReader.GetPickupInfo(createdFile.FullName);

                var dalsalorApi = new global::Carriers.Dalsalor.DalsalorLinkHttpApi(this.GetDirectoryInfo.FullName);
				dalsalorApi.UploadPackageData(createdFile.FullName, mailboxId, mailboxPassword, pld.PickupIdentifier, pld.M50001);
				DataSetController.RecordFileTransactionResult(closeNumber, account.AccountNumber, true);
			}
			catch (Exception wcfe)
			{
				// Every failure is logged as Failed and then rethrown with number 903. The file is
				// kept so it can be looked at.
				string htmlStatus = "HRESULT: 0x" + wcfe.HResult.ToString("X");
				DataSetController.RecordFileTransactionResult(closeNumber, account.AccountNumber, false);
				throw new ManagementExceptionObj("Transmit failed. Unable to send via DALSALORLink components. " + htmlStatus, 903, wcfe);
			}

			try
			{
				// The file is deleted only after a successful send. Any delete error is ignored so
				// that the parent's close steps still run.
				if (!IsDoNotDeleteCarrierEnabled())
				{
					createdFile.Delete(); // Delete .dalsalor after processing.
				}
			}
			catch
			{
			}

			/* Finish parent close transmit operations
			 */
			base.Transmit(account, closeNumber);
		}

		protected virtual bool SkipPelretoNetworkSdsFileProcessing()
		{
			bool value;
			// A missing or unparsable setting means full transmission.
			return bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["DalsalorCreateFileOnly"], out value) ? value : false;
		}

		protected override string GetCloseFileName(Account account, string closeNumber)
		{
			ValidateTransmitter(account);
			if (!(account.AccountProperties.Item is DalsalorAccountProperties))
			{
				throw new ManagementExceptionObj(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.DalsalorAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}
			if (string.IsNullOrEmpty(closeNumber))
			{
				throw new ManagementExceptionObj(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "CloseNumber"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}


			// Unlike CreatePackageFile, this name is built from the formatted account and close
			// numbers.
			return string.Format("{0}_{1}.dalsalor", App.Shipping.Support.ShipmentHelpers.fd(account.AccountNumber), App.Shipping.Support.ShipmentHelpers.fd(closeNumber));
		}

		protected virtual void ValidateTransmitter(Account account)
		{
			if (account == null)
			{
				throw new ManagementExceptionObj(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}
			if (string.IsNullOrEmpty(account.SiteName))
			{
				throw new ManagementExceptionObj(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.SiteName"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}
			if (string.IsNullOrEmpty(account.AccountNumber))
			{
				throw new ManagementExceptionObj(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountNumber"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}
			// Properties that are missing are loaded from the stored configuration. The type check
			// below still runs on whatever gets loaded.
			if (account.AccountProperties == null || account.AccountProperties.Item == null)
			{
				account.AccountProperties = new AccountProperties();
				account.AccountProperties.Item = DalsalorAccounts.DalsalorAccountRepository.GetDalsalorAccountProperties(account);
			}
			if (!(account.AccountProperties.Item is DalsalorAccountProperties))
			{
				throw new ManagementExceptionObj(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.DalsalorAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}
		}
	}
	/// <summary>
	/// DALSALOR invoice number provider
	/// </summary>
	internal class DalsalorInvoiceNumberProvider : global::WeltaZo.CarrierCoreServices.ShipmentClose
	{
        protected override string GetInvoiceNumber(Account account)
        {
            var parameters = new StatementParameters();
            parameters.Add("@siteName", account.SiteName);
            parameters.Add("@siteAccountNumber", account.AccountNumber);

            using (var da = new DatabaseClient(DataSources.WeltaZo))
            {
                return da.ExecuteScalarProcedure("pelreto_Increment_Dalsalor_InvoiceNumber", parameters)
                    .ToString()
                    .PadLeft(9, '0');
            }
        }

		private void RollbackInvoiceNumber(Account account, string invoiceNumber)
		{
			var parameters = new StatementParameters();
			parameters.Add("@siteName", account.SiteName);
			parameters.Add("@siteAccountNumber", account.AccountNumber);
			parameters.Add("@lastInvoiceNumber", invoiceNumber);

			using (var da = new DatabaseClient(DataSources.WeltaZo))
			{
				da.ExecuteNonQueryProcedure("pelreto_Rollback_Dalsalor_InvoiceNumber", parameters);
			}
		}

		protected override void Close(Account account, int closeNumber, DateTime closeDateTime)
		{
			base.Close(account, closeNumber, closeDateTime);

			this.AllocateInvoiceValues(); 


		}
		protected override void RollbackClose(Account account, int closeNumber, string invoiceNumber, DateTime closeDateTime)
		{
			// The rollback runs before the base undo, which is the reverse of the allocation
			// order.
			RollbackInvoiceNumber(account, invoiceNumber);

			base.RollbackClose(account, closeNumber, invoiceNumber, closeDateTime);
		}

        protected void AllocateCWTValues(string siteName, int closeNumber, string accountNumber, bool withRating)
        {
            try
            {
                using (OleDbConnection connection = new OleDbConnection(DataSources.WeltaZo))
                {
                    connection.Open();
                    using (OleDbCommand cm = new OleDbCommand("sp_CwtConsolidateDalsalor", connection))
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.Parameters.AddWithValue("@siteName", siteName);
                        cm.Parameters.AddWithValue("@closeNumber", closeNumber);
                        cm.Parameters.AddWithValue("@accountNumber", accountNumber);
                        cm.Parameters.AddWithValue("@withRating", withRating);
                        cm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                SimpleLogging log = new SimpleLogging();
                log.Log(new Exception(String.Format("DALSALOR CWT consolidation failed: {0}", ex.Message), ex));
            }
        }

	    protected virtual void AllocateInvoiceValues()
	    {
	        try
	        {
	            using (var database = new DatabaseClient(DataSources.WeltaZo))
	            {
	                // The procedure is called with no parameters and its result is discarded.
	                // Errors are only logged.
	                database.ExecuteScalarProcedure("pelreto_Allocate_Dalsalor_Close", null);
	            }
	        }
	        catch (Exception ex)
	        {
	            var log = new SimpleLogging();
	            log.Log(ex);
	        }
	    }
	}
}
