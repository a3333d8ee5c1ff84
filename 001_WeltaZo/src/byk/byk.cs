/*
 * Turns the close data for one account and close number into a fixed-width text file, sends it,
 * and handles the account-side steps that follow a close. bzA gets the POS account properties and
 * fills a PosCloseDataSet from a stored procedure. It then walks each shipment and its packages,
 * building an Edi36Accessor for each one. ShippingServicesFileBuilder writes one header and the
 * detail records for each package into a RecordBuffer, and record lengths are checked when
 * certification is enabled for "POS". The file is passed to PdxNotificationDataClient, the attempt
 * is logged, and the file is deleted afterwards. PosCloseManager supplies invoice numbers and runs
 * database cleanup or allocation after the base close.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Data;

using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources.Logging;

namespace byk
{
	#region POSCarrierModule

	/// <summary>
	/// Builds and transmits the close file for accounts that do not use the API2 configuration.
	/// Accounts that do use it are handed to bJR.PosScanFormCloseout.
	/// </summary>
	internal class bzA : WeltaZo.Component.System.EdiCloseDocumentBase
	{
		/// <summary>
		/// Set once in the constructor. When true, every header and detail written by
		/// CreateCloseFile must match the builder's fixed lengths, or a CarrierModuleException
		/// stops the file before it is written to disk.
		/// </summary>
		protected bool validateRecordLengths;
		public bzA(string carrierAbbreviation)
			: base(carrierAbbreviation)
		{
			this.validateRecordLengths = IsCertificationEnabled();
		}

		/// <summary>
		/// Returns either a result whose IsEmpty is set and with no file, or a result holding the
		/// written file, the header's acceptance date and its electronic file number. Missing POS
		/// properties throw before any data is read.
		/// </summary>
		protected CloseFileResult CreateCloseFile(Account account, string closeNumber)
		{
			PosAccountProperties properties = PosAccountPropertiesManager.GetAccountProperties(account);

			if (properties == null)
				throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PosAccountProperties"),
				  MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

			ShippingServicesFileBuilder builder = this.CreateBuilder(properties);
			var buffer = new RecordBuffer();
			CloseFileResult rv;

			using (PosCloseDataSet dataset = new PosCloseDataSet())
			{
				// The returned DataSet belongs to the PosCloseDataSet wrapper and is disposed with
				// it, so all reads of it stay inside this using block.
				DataSet data = dataset.CreateAndFill(account.SiteName, closeNumber, account.AccountNumber);
				// An empty close writes no file, and Transmit then sends nothing.
				if (data.Tables[(int)PosCloseTables.Shipments].Rows.Count > 0)
				{
					// The header accessor is built for shipment 0 and package 0. Its
					// AcceptanceDate and ElectronicFileNumber are also copied into the result
					// further down.
					Edi.Edi36Accessor properties2 = new Edi.Edi36Accessor(account, properties, data, 0, 0);
					builder.WriteHeader(buffer, properties2);
					// The buffer is still empty before the header, so its whole length is the
					// header length.
					if (this.validateRecordLengths && buffer.Length != builder.HeaderLength)
					{
						throw new CarrierModuleException(String.Format("Header Record length must be {0}", builder.HeaderLength));
					}
					buffer.NewLine();

					for (int i = 0; i < data.Tables[(int)PosCloseTables.Shipments].Rows.Count; i++)
					{
						// Packages are reached through the "Packages" relation that
						// PosCloseDataSet.Fill adds. A shipment with no child package rows adds no
						// detail lines.
						for (int j = 0; j < data.Tables[(int)PosCloseTables.Shipments].Rows[i].GetChildRows("Packages").Length; j++)
						{
							Edi.Edi36Accessor properties3 = new Edi.Edi36Accessor(account, properties, data, i, j);
							int bufferLength = buffer.Length;
							builder.WriteDetail(buffer, properties3);
							// The detail length is measured as a difference of buffer lengths
							// because the buffer already holds the header and earlier lines. DetailLength
							// is read after WriteDetail has run, since WriteDetail decides whether the customs
							// records were written and so which length applies.
							if (this.validateRecordLengths && buffer.Length - bufferLength != builder.DetailLength)
							{
								throw new CarrierModuleException(String.Format("Detail Record length must be {0}", builder.DetailLength));
							}
							buffer.NewLine();
						}
					}

					// The file name comes from the account and close number with a "txt"
					// extension. File.WriteAllText replaces any file already at that path.
					FileInfo file = new FileInfo(CloseFilePath(ediDirectory.FullName, GetCloseFileName(account, closeNumber, "txt")));
					File.WriteAllText(file.FullName, buffer.ToString());

					rv = new CloseFileResult
					{
						DataFile = file,
						MailingDate = properties2.AcceptanceDate,
						TransmissionReference = properties2.ElectronicFileNumber
					};
				}
				else
				{
					rv = new CloseFileResult { IsEmpty = true };
				}
			}
			return rv;
		}

		/// <summary>
		/// Order matters here: the API2 check, then the properties and tracking-mode checks, then
		/// file creation, then the create-only and empty checks, and only then sending, logging and
		/// deleting.
		/// </summary>
		public override void Transmit(Account account, string closeNumber)
		{
			if (PosHelper.UsesApi2Configuration(account))
			{
				new bJR.PosScanFormCloseout("POS").Transmit(account, closeNumber);
				return;
			}
			PosAccountProperties properties = PosAccountPropertiesManager.GetAccountProperties(account);

			if (properties == null)
				throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PosAccountProperties"),
				  MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

			// For any mode other than Api, the method returns without building a file or writing a
			// close log.
			if (properties.TrackingNumberMode != UspsTrackingNumberMode.Api)
				return;

			CloseFileResult data = this.CreateCloseFile(account, closeNumber);

			// The file has already been written at this point. Returning here keeps it on disk and
			// writes no close log.
			if (CreateFileOnly())
				return;

			// An empty close has no DataFile, so returning here avoids sending or deleting a file
			// that does not exist.
			if (data.IsEmpty)
				return;

			//Transmit
			Boolean successfulTransmission = true;
			try
			{
				Pos.Domain.Services.Notification.PdxNotificationDataClient POSFTP = new Pos.Domain.Services.Notification.PdxNotificationDataClient(properties.PdxMode);
				POSFTP.SendPdxManifest(data.DataFile.FullName, data.MailingDate, data.TransmissionReference);
			}
			catch (Exception ex)
			{
				successfulTransmission = false;
				throw new CarrierModuleException("Unable to transmit file", ex);
			}
			finally
			{
				// The finally block runs both after a successful send and while the wrapped
				// exception is leaving, so the close log records the outcome either way. The
				// cleanup below runs only after a successful send, so a file that failed to send
				// stays on disk.
				this.WriteCloseLog(account, closeNumber, DateTime.Now, successfulTransmission);
			}

			//Cleanup
			try
			{
				// Any failure while deleting is swallowed, so a leftover file never turns a
				// successful send into an error.
				if (!this.IsDoNotDeleteCarrierEnabled())
				{
					data.DataFile.Delete();
				}
			}
			catch { }//Best effort only
		}

		/// <summary>
		/// Returns true only when the "PosCreateFileOnly" app setting parses as a Boolean true, for
		/// example "True" or "true". A missing or unparseable value gives false.
		/// </summary>
		protected virtual bool CreateFileOnly()
		{
			Boolean flag;
			if (Boolean.TryParse(System.Configuration.ConfigurationManager.AppSettings["PosCreateFileOnly"], out flag))
			{
				return flag;
			}
			return false;
		}

		/// <summary>
		/// The account properties are not used. Every call returns a new builder with default
		/// state.
		/// </summary>
		private ShippingServicesFileBuilder CreateBuilder(PosAccountProperties properties)
		{
            return new ShippingServicesFileBuilder();
        }

		private static bool IsCertificationEnabled()
		{
			// Uses the first certification entry whose abbreviation equals "POS", ignoring case.
			// If no entry matches, or the match is disabled, length checks are off.
			var cfg = WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("POS", StringComparison.CurrentCultureIgnoreCase));
			if (cfg != null && cfg.Enabled)
			{
				return true;
			}
			return false;
		}


	}

	/// <summary>
	/// Result of CreateCloseFile. When IsEmpty is true, the other three properties are left null.
	/// </summary>
	internal class CloseFileResult
	{
		private Boolean isEmpty;

		public Boolean IsEmpty
		{
			get { return this.isEmpty; }
			set { this.isEmpty = value; }
		}

		private FileInfo dataFile;

		public FileInfo DataFile
		{
			get { return this.dataFile; }
			set { this.dataFile = value; }
		}

		private String mailingDate;

		public String MailingDate
		{
			get { return this.mailingDate; }
			set { this.mailingDate = value; }
		}

		private String transmissionReference;

		public String TransmissionReference
		{
			get { return this.transmissionReference; }
			set { this.transmissionReference = value; }
		}
	}

	/// <summary>
	/// Builds fixed-width text. Every call to Append(data, maxLength) adds exactly maxLength
	/// characters, and NewLine adds line breaks that also count toward Length.
	/// </summary>
	internal class RecordBuffer
	{
		private readonly StringBuilder builder = new StringBuilder();

		/// <summary>
		/// An empty dataA also falls through to dataB. For example, an empty extra service code
		/// with three spaces as dataB gives "   " and not the "000" that Append("", 3) would give.
		/// </summary>
		public virtual void AppendFirstNonEmpty(string dataA, string dataB, int maxLength)
		{
			this.Append(!String.IsNullOrEmpty(dataA) ? dataA : dataB, maxLength);
		}

		/// <summary>
		/// The value goes through ShipmentHelpers.fe first, then follows the same width rule as
		/// Append.
		/// </summary>
		public virtual void AppendCleaned(string data, int maxLength)
		{
			this.Append(Clean(data), maxLength);
		}
		public virtual void Append(string data)
		{
			// The field width is the value's own length, so nothing is padded or truncated. A null
			// value gives one space, because " ".Length is 1.
			this.Append(data, (data ?? " ").Length);
		}

		/// <summary>
		/// A null value becomes maxLength spaces. A longer value is cut to its first maxLength
		/// characters. A shorter one is padded on the left with zeros, so Append("125", 7) gives
		/// "0000125" and Append("AB", 5) gives "000AB". For this reason, text fields are padded on
		/// the right with spaces before they are passed in.
		/// </summary>
		public virtual void Append(string data, int maxLength)
		{
			if (data == null)
			{
				this.builder.Append(new string(' ', maxLength));
			}
			else if (data.Length > maxLength)
			{
				this.builder.Append(data.Substring(0, maxLength));
			}
			else
			{
				this.builder.Append(data.PadLeft(maxLength, '0'));
			}
		}

		public virtual void NewLine()
		{
			this.builder.AppendLine();
		}

		public override string ToString()
		{
			return this.builder.ToString();
		}

		/// <summary>
		/// Counts every character held, line breaks included. CreateCloseFile compares differences
		/// of this value against the builder's lengths.
		/// </summary>
		public int Length
		{
			get
			{
				return this.builder.Length;
			}
		}


		protected static string Clean(string input)
		{
			return App.Shipping.Support.ShipmentHelpers.fe(input);
		}
	}

	/// <summary>
	/// Writes the header and the records for each package in a fixed field order. The field widths
	/// must add up to HeaderLength and DetailLength for the length checks to pass.
	/// </summary>
	internal class ShippingServicesFileBuilder
	{
		/// <summary>
		/// Records whether the last WriteDetail call added the D3 and D4 records. DetailLength
		/// reads it, so it only holds after WriteDetail has run.
		/// </summary>
		private bool hasCustomsRecords;
		private const int HeaderRecordLength = 130;
		public ShippingServicesFileBuilder()
		{
		}

		/// <summary>
		/// Fields written with the one-argument Append or with PadRight alone are never truncated
		/// and take their own length. The fixed-width fields here total 117 characters, so
		/// PostageTypeCode and SenderId together must add exactly 13 to reach 130, assuming
		/// ElectronicFileNumber is no longer than 34.
		/// </summary>
		public void WriteHeader(RecordBuffer buffer, Edi.Edi36Accessor data)
		{
			buffer.Append("H1", 2);
			buffer.Append(data.ElectronicFileNumber.PadRight(34, ' '));
			buffer.Append(data.PostageTypeCode);
			buffer.Append(data.AcceptanceDate, 8);
			buffer.Append(data.AcceptanceTime, 6);
			buffer.Append(new string(' ', 1));
			buffer.Append(data.EntryZip, 5);
			buffer.Append("0000", 4);
			buffer.Append(new string(' ', 2));
			buffer.Append(new string(' ', 3));
			buffer.Append(new string('0', 6));
			buffer.Append(new string(' ', 2));
			buffer.Append("017");
			buffer.Append(data.SenderId);
			buffer.Append("8910");
			buffer.Append("05.02.00");
			// A count of "13" is written as "000000013".
			buffer.Append(GetRecordCount(data), 9);
			buffer.Append(data.MasterMailerId, 9);
			buffer.Append(new string(' ', 11));
		}

		public void WriteDetail(RecordBuffer buffer, Edi.Edi36Accessor data)
		{
			// The flag is reset for each package so that DetailLength reports the length of this package's
			// records only.
			hasCustomsRecords = false;

			buffer.Append("D1");
			// PadRight is called on the value itself, so fields written this way need a non-null
			// value. Fields written only as Append(value, width) turn null into spaces instead.
			buffer.Append(data.TrackingNumber.PadRight(34, ' '));
			buffer.Append(data.ServiceCode, 2);
			buffer.Append(data.BarcodeServiceCode.PadRight(4, ' '));
			buffer.Append(data.BarcodeConstructCode.PadRight(4, ' '));
			buffer.AppendCleaned(data.DestinationZip, 5);
			buffer.AppendCleaned(data.DestinationZipPlus4, 4);
			buffer.Append(new string(' ', 1));
			buffer.Append(data.ForeignCountryCode.PadRight(2, ' '));
			buffer.Append(new string(' ', 11));
			buffer.Append(new string(' ', 5));
			buffer.Append(new string(' ', 9));
			buffer.Append(new string(' ', 9));
			buffer.Append(new string(' ', 34));
			buffer.Append(new string(' ', 2));
			buffer.Append(new string(' ', 34));
			buffer.Append(new string(' ', 2));
			buffer.Append(new string(' ', 34));
			buffer.Append(new string(' ', 2));
			buffer.Append(new string(' ', 15));
			buffer.Append(data.CustomerReference, 30);
			buffer.Append(new string(' ', 15));
			buffer.Append("00000000");
			buffer.Append("000000");
			buffer.Append(data.MailerAccountNumber, 10);
			buffer.Append(data.FormatVersion, 2);
			buffer.Append(data.EntryFacilityZip, 5);
			buffer.Append(new string(' ', 20));
			// PadRight followed by a width gives exactly six characters: a short value is filled
			// with spaces, and a long one is cut.
			buffer.Append(data.CostCenter.PadRight(6, ' '), 6);
			buffer.Append(data.PostageAmount, 7);
			buffer.Append(data.RateType, 1);
			buffer.Append(new string(' ', 22));
			buffer.Append(new string(' ', 14));
			buffer.Append(data.DimensionalWeightTypeCode);
			buffer.Append(data.ShippingWeight, 9);
			buffer.Append(data.PackageSizeCode, 1);
			buffer.Append(data.RateIndicator, 2);
			buffer.Append(data.ServiceFlag, 1);
			buffer.Append(data.ZoneCode, 2);
			buffer.Append(data.LengthHundredths, 5);
			buffer.Append(data.WidthHundredths, 5);
			buffer.Append(data.HeightHundredths, 5);
			buffer.Append(data.DimensionalWeight, 6);
			buffer.AppendFirstNonEmpty(data.ExtraServiceCode1, new string(' ', 3), 3);
			buffer.Append(data.ExtraServiceFee1, 6);
			buffer.AppendFirstNonEmpty(data.ExtraServiceCode2, new string(' ', 3), 3);
			buffer.Append(data.ExtraServiceFee2, 6);
			buffer.AppendFirstNonEmpty(data.ExtraServiceCode3, new string(' ', 3), 3);
			buffer.Append(data.ExtraServiceFee3, 6);
			buffer.AppendFirstNonEmpty(data.ExtraServiceCode4, new string(' ', 3), 3);
			buffer.Append(data.ExtraServiceFee4, 6);
			buffer.AppendFirstNonEmpty(data.ExtraServiceCode5, new string(' ', 3), 3);
			buffer.Append(data.ExtraServiceFee5, 6);
			buffer.Append(data.InsuredValue, 7);
			buffer.Append("000000");
			buffer.Append("0000");
			buffer.Append(data.PremiumCode.PadRight(2, ' '), 2);
			buffer.Append(data.PremiumAmount);
			buffer.Append(data.ReservedCode.PadRight(2, ' '));
			buffer.Append(data.ReservedAmount);
			buffer.Append(new string(' ', 2));
			buffer.Append(new string(' ', 2));
			buffer.Append("0000000");
			buffer.Append("000000000");
			buffer.Append(new string(' ', 1));
			buffer.Append("1");
			buffer.Append(new string(' ', 2));
			buffer.Append("N");
			buffer.Append(data.WaiverOfSignature, 1);
			buffer.Append(data.DeliveryRestrictionCode, 1);
			buffer.Append("00");
			buffer.Append(new string(' ', 1));
			buffer.Append(new string(' ', 2));
			buffer.Append(new string(' ', 4));
			buffer.Append(new string(' ', 34));
			buffer.Append(data.CustomerReference2.PadRight(30, ' '), 30);
			buffer.Append(data.ForeignRecipientName.PadRight(48, ' '), 48);
			buffer.Append(data.ShipToAddress.AddressLine1.PadRight(48, ' '), 48);
			buffer.Append(new string(' ', 3));
			buffer.Append(new string(' ', 9));
			buffer.Append(new string(' ', 16));
			buffer.Append(data.FromAddress.AddressLine1.PadRight(48, ' '), 48);
			buffer.Append(data.FromAddress.City.PadRight(28, ' '), 28);
			buffer.Append(data.FromAddress.State.PadRight(2, ' '), 2);
			buffer.AppendCleaned(data.FromAddress.PostalCode, 5);
			buffer.Append(new string(' ', 15));
			buffer.Append(new string(' ', 88));
			// The line break between D1 and D2 is written here, so it counts toward the detail
			// length that CreateCloseFile measures.
			buffer.NewLine();

			buffer.Append("D2");
			buffer.Append(data.TrackingNumber.PadRight(34, ' '), 34);
			buffer.Append(new string(' ', 96));
			buffer.Append(data.ShipToAddress.City.PadRight(28, ' '), 28);
			buffer.Append(data.ShipToAddress.State.PadRight(2, ' '), 2);
			buffer.AppendCleaned(data.DestinationZip, 5);
			buffer.AppendCleaned(data.DestinationZipPlus4, 4);
			buffer.Append(new string(' ', 64));
			buffer.Append(new string(' ', 64));
			buffer.Append(new string(' ', 48));
			buffer.Append(new string(' ', 64));
			buffer.Append(new string(' ', 64));
			buffer.Append(new string(' ', 25));
			// A domestic package ends after D2, with no trailing line break. CreateCloseFile adds
			// that break after the length check.
			if (!data.IsInternational)
				return;

			// The flag is set before D3 and D4 are written. DetailLength then gives 3189 instead
			// of 1390, and both figures include the line breaks written inside this method.
			hasCustomsRecords = true;

			buffer.NewLine();

			buffer.Append("D3");
			buffer.Append(data.TrackingNumber.PadRight(34, ' '), 34);
			buffer.Append(new string(' ', 34));
			buffer.Append(data.SenderLastName.PadRight(75, ' '));
			buffer.Append(data.SenderFirstName.PadRight(49, ' '));
			buffer.Append(new string(' ', 1));
			buffer.Append(data.SiteAddress.CompanyName.PadRight(100, ' '), 100);
			buffer.Append(data.SiteAddress.AddressLine1.PadRight(148, ' '), 148);
			buffer.Append(data.SiteAddress.City.PadRight(50, ' '), 50);
			buffer.Append(data.SiteAddress.State, 2);
			buffer.Append(data.SiteAddress.PostalCode, 5);
			buffer.Append("0000");
			buffer.Append(new string(' ', 2));
			buffer.Append(data.SiteAddress.PhoneNumber.PadRight(30, ' '), 30);
			buffer.Append("US");
			buffer.Append(data.RecipientLastName.PadRight(75, ' '));
			buffer.Append(data.RecipientFirstName.PadRight(49, ' '));
			buffer.Append(new string(' ', 1));
			buffer.Append(data.ShipToAddress.CompanyName.PadRight(100, ' '), 100);
			buffer.Append(data.ShipToAddress.AddressLine1.PadRight(148, ' '), 148);
			buffer.Append(data.ShipToAddress.City.PadRight(50, ' '), 50);
			buffer.Append(new string(' ', 40));
			buffer.Append(data.ShipToAddress.PostalCode.PadRight(25, ' '), 25);
			buffer.Append(data.DestinationCountryCode);
			buffer.Append(new string(' ', 1));
			buffer.Append(new string(' ', 40));
			buffer.Append(new string(' ', 30));
			buffer.Append(new string(' ', 30));
			buffer.Append(new string(' ', 40));
			buffer.Append(data.TotalPostageAmount, 9);
			buffer.Append(data.PieceWeight, 5);
			buffer.Append("00");
			buffer.Append(new string('0', 9));
			buffer.Append(new string(' ', 1));
			buffer.Append(new string(' ', 1));
			buffer.Append(new string(' ', 25));
			buffer.Append(new string(' ', 1));
			buffer.Append(new string(' ', 25));
			buffer.Append(new string(' ', 16));
			buffer.Append(new string(' ', 12));
			buffer.Append(new string(' ', 15));
			buffer.Append(new string(' ', 1));
			buffer.Append(new string(' ', 8));
			buffer.Append(new string(' ', 25));
			buffer.Append(new string(' ', 35));
			buffer.Append(new string(' ', 48));
			buffer.Append(new string(' ', 64));
			buffer.Append(new string(' ', 64));
			buffer.Append(new string(' ', 48));
			buffer.Append(new string(' ', 28));
			buffer.Append(new string(' ', 2));
			buffer.Append(new string(' ', 5));
			buffer.Append(new string(' ', 4));
			buffer.Append(new string(' ', 14));
			buffer.Append(new string(' ', 13));
			buffer.Append(new string(' ', 9));
			buffer.Append(new string(' ', 17));
			buffer.NewLine();

			buffer.Append("D4");
			buffer.Append(data.TrackingNumber.PadRight(34, ' '), 34);
			buffer.Append(new string(' ', 3));
			buffer.Append(new string(' ', 12));
			buffer.Append(new string(' ', 30));
			buffer.Append(new string(' ', 4));
			buffer.Append(new string(' ', 8));
			buffer.Append(new string(' ', 5));
			buffer.Append(new string(' ', 2));
			buffer.Append(new string(' ', 2));
			buffer.Append(new string(' ', 18));
		}

		/// <summary>
		/// Fixed at 130 characters, with no line break.
		/// </summary>
		public int HeaderLength
		{
			get { return HeaderRecordLength; }
		}

		/// <summary>
		/// Answers for the most recent WriteDetail call only. Read before any call, it gives the
		/// non-customs length of 1390.
		/// </summary>
		public int DetailLength
		{
			get
			{
				if (this.hasCustomsRecords)
				{
					return CustomsDetailRecordLength;
				}
				return DetailRecordLength;
			}
		}
		public int DetailRecordLength
		{
			get { return 1390; }
		}

		public int CustomsDetailRecordLength
		{
			get { return 3189; }
		}


		/// <summary>
		/// The count uses the ShipmentCount and IsInternational of the one accessor passed in, so
		/// every counted entry is treated alike. From CreateCloseFile, that is the header accessor
		/// built for indexes 0 and 0. A null accessor gives "1".
		/// </summary>
		public string GetRecordCount(Edi.Edi36Accessor data)
		{
			if (data != null)
			{
				// Every package adds a D1 and a D2 record, and two more (D3, D4) when customs
				// records apply, plus one for the header. Example: ShipmentCount = 3 with customs gives 1 +
				// 3 + 3 + 3 + 3 = 13.
				int i = 1 + data.ShipmentCount + data.ShipmentCount;
				if (data.IsInternational)
					i += data.ShipmentCount + data.ShipmentCount;
				return i.ToString();
			}
			else
				return "1";
		}
		
	}




	/// <summary>
	/// Close-side handling for the same carrier. Subset closes are not supported, and invoice
	/// numbers and post-close work depend on the account's configuration.
	/// </summary>
	internal class PosCloseManager : WeltaZo.CarrierCoreServices.ShipmentClose
	{
		/// <summary>
		/// Always throws, whatever the subset or account.
		/// </summary>
		public override string CloseAccountBatch(int subsetId, Account account)
		{
			throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Closing.ClosingSubsetNotSupported);
		}

		/// <summary>
		/// API2 accounts always get "0". Other accounts get the value the stored procedure returns
		/// for their site and account number, converted with ToString.
		/// </summary>
		protected override string GetInvoiceNumber(Account account)
		{
			if (PosHelper.UsesApi2Configuration(account))
			{
				string invoiceNumber = "0";
				return invoiceNumber;
			}
			WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
			parameters.Add("@siteName", account.SiteName);
			parameters.Add("@accountNumber", account.AccountNumber);

			using (Bx.DatabaseClient dr = new Bx.DatabaseClient(DataSources.WeltaZo))
			{
				return dr.ExecuteScalarProcedure("pelreto_Increment_Pos_InvoiceNumber", parameters).ToString();
			}
		}

		/// <summary>
		/// The base close always runs first. After it, API2 accounts get both site cleanups, and
		/// accounts that use account tracking numbers get the allocation procedure. Other accounts
		/// get nothing more.
		/// </summary>
		protected override void Close(Account account, int closeNumber, DateTime closeDateTime)
		{
			base.Close(account, closeNumber, closeDateTime);

			if (PosHelper.UsesApi2Configuration(account))
			{
				this.RunFirstSiteUpdate(account.SiteName);
				this.RunSecondSiteUpdate(account.SiteName);
				return;
			}
			else if (PosHelper.UsesAccountTrackingNumbers(account))
			{
				// A failed allocation is logged and not rethrown, so the close itself still
				// completes.
				try
				{
					using (Bx.DatabaseClient dr = new Bx.DatabaseClient(DataSources.WeltaZo))
					{
						dr.ExecuteScalarProcedure("pelreto_Allocate_Pos_Close", null);
					}
				}
				catch (Exception ex)
				{
					var logger = new SimpleLogging();
					logger.Log(ex);
				}
			}
		}

		/// <summary>
		/// Skips a null or empty site name. Errors are logged and swallowed, so RunSecondSiteUpdate
		/// still runs after a failure here.
		/// </summary>
		private void RunFirstSiteUpdate(string siteName)
		{
			if (String.IsNullOrEmpty(siteName))
			{
				return;
			}
			try
			{
				using (WeltaZo.DataAccess.ClosingDocumentCollection repository = new WeltaZo.DataAccess.ClosingDocumentCollection())
				{
					repository.DeleteClosingDocuments(siteName);
				}
			}
			catch (Exception ex)
			{
				var logger = new SimpleLogging();
				logger.Log(ex);
			}
		}

		/// <summary>
		/// Follows the same rules as RunFirstSiteUpdate: nothing runs without a site name, and
		/// errors are logged and not rethrown.
		/// </summary>
		private void RunSecondSiteUpdate(string siteName)
		{
			if (String.IsNullOrEmpty(siteName))
			{
				return;
			}
			try
			{
				using (zq.ShippingDocumentTBL repository = new zq.ShippingDocumentTBL())
				{
					repository.CleanupShippingDocuments(siteName);
				}
			}
			catch (Exception ex)
			{
				var logger = new SimpleLogging();
				logger.Log(ex);
			}
		}
	}

	/// <summary>
	/// Positions of the tables in the DataSet filled by pelreto_ExtractPosCloseData. Fill and
	/// CreateCloseFile index tables with these values, so they must match the procedure's result
	/// order.
	/// </summary>
	internal class PosCloseTables
	{
		public static readonly int Shipments;
		public static readonly int ShipmentSpecialServices;
		public static readonly int Packages;
		public static readonly int PackageSpecialServices;
		public static readonly int PackageExtraServices;
		public static readonly int Other;

		static PosCloseTables()
		{
			Shipments = 0;
			ShipmentSpecialServices = 1;
			Packages = 2;
			PackageSpecialServices = 3;
			PackageExtraServices = 4;
			Other = 5;
		}
	}

	/// <summary>
	/// Owns one DataSet for one fill, and disposes it when the wrapper is disposed.
	/// </summary>
	internal class PosCloseDataSet : IDisposable
	{
		private bool disposed;
		private readonly DataSet dataSet = new DataSet();		

		public PosCloseDataSet()
		{

		}

		/// <summary>
		/// Fills the owned DataSet and returns that same instance, not a copy.
		/// </summary>
		public virtual DataSet CreateAndFill(string siteName, string closeNumber, string accountNumber)
		{
			this.Fill(this.dataSet, siteName, closeNumber, accountNumber);
			return this.dataSet;
		}

		protected virtual void Fill(DataSet ds, string siteName, string closeNumber, string accountNumber)
		{
			using (Bx.DatabaseClient repository = new Bx.DatabaseClient(DataSources.WeltaZo))
			{
				WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
				parameters.Add("@siteName", siteName);
				parameters.Add("@accountNumber", accountNumber);
				parameters.Add("@closeNumber", closeNumber);
				repository.FillProcedure("pelreto_ExtractPosCloseData", parameters, ds);
			}

			// The relations are created with createConstraints set to false, so no unique or
			// foreign-key constraints are added, and child rows without a matching parent are
			// allowed. The relation names, "Packages" in particular, are the names CreateCloseFile
			// passes to GetChildRows.
			ds.Relations.Add(new DataRelation("ShipmentSpecialServices", ds.Tables[(int)PosCloseTables.Shipments].Columns["ShipmentId"], ds.Tables[(int)PosCloseTables.ShipmentSpecialServices].Columns["ShipmentId"], false));
			ds.Relations.Add(new DataRelation("Packages", ds.Tables[(int)PosCloseTables.Shipments].Columns["ShipmentId"], ds.Tables[(int)PosCloseTables.Packages].Columns["ShipmentId"], false));
			ds.Relations.Add(new DataRelation("PackageSpecialServices", ds.Tables[(int)PosCloseTables.Packages].Columns["PackageId"], ds.Tables[(int)PosCloseTables.PackageSpecialServices].Columns["PackageId"], false));
			ds.Relations.Add(new DataRelation("PackageExtraServices", ds.Tables[(int)PosCloseTables.Packages].Columns["PackageId"], ds.Tables[(int)PosCloseTables.PackageExtraServices].Columns["PackageId"], false));
			// Marks every filled row as unchanged.
			ds.AcceptChanges();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		public void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					// The empty using block disposes the DataSet. This only happens on an explicit
					// Dispose; the finalizer path only sets the flag.
					using (this.dataSet)
					{ }
				}
			}

			this.disposed = true;
		}

		~PosCloseDataSet()
		{
			this.Dispose(false);
		}
	}

	#endregion
}
