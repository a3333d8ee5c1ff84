/*
 * Closes out a shipping close for a POS account by getting a SCAN form from the POS API and
 * storing it as the closing document. Transmit checks the closing document store first, so a close
 * number that already has a form is not requested again. Otherwise CreateScanForm gathers the site
 * address and the close's tracking numbers, builds the request in CreateScanFormRequest and sends
 * it through PosApiClient. A failure is logged to the account event log and rethrown as
 * WeltaZoInstructionException. A close log entry is written whether the close succeeds or fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using WeltaZo.Carriers.Pos.Api.RequestModels;
using WeltaZo.Carriers.Pos.Api.ResponseModels;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using Address = WeltaZo.Integration.DataObjects.Shipping.Address;
using FromAddress = WeltaZo.Carriers.Pos.Api.RequestModels.FromAddress;
using Shipment = WeltaZo.Carriers.Pos.Api.RequestModels.Shipment;

namespace bJR
{
	internal class PosScanFormCloseout : WeltaZo.Component.System.EdiCloseDocumentBase
	{
		public PosScanFormCloseout(string carrierAbbreviation) : base(carrierAbbreviation)
		{
		}

		/// <summary>
		/// success stays true unless the catch runs, so the finally writes the close log with the
		/// real outcome even while the exception propagates.
		/// </summary>
		public override void Transmit(Account account, string closeNumber)
		{
			var success = true;

			try
			{
				if (!ScanFormExists(account, closeNumber))
				{
					CreateScanForm(account, closeNumber);
				}
			}
			catch (Exception e)
			{
				// A failure while logging is swallowed so that the instruction exception below is
				// still the one thrown.
				try
				{
					new App.Shipping.Support.AccountEventLogger(account).LogMessage("SCAN Form unavailable", e.Message);
				}
				catch
				{
				}

				success = false;
				throw new WeltaZoInstructionException("SCAN form unavailable.", 900, e);
			}
			finally
			{
				WriteCloseLog(account, closeNumber, DateTime.Now, success);
			}
		}

		private void CreateScanForm(Account account, string closeNumber)
		{
			var fromAddress = at.dD.dK.eA(account.SiteName).SiteAddress;

			// Loads POS account properties when the item is not already that type, because the
			// transaction mode below is read from them.
			if (!(account.AccountProperties.Item is PosAccountProperties))
			{
				account.AccountProperties.Item = byk.PosAccountPropertiesManager.GetAccountProperties(account);
			}

			var trackingNumbers = AccountUtil.CloseData.GetTrackingNumbers(account.SiteName, closeNumber, account.AccountNumber);
			var json = new PosApiClient((account.AccountProperties.Item as PosAccountProperties).TransactionMode);
			var requestMessage = CreateScanFormRequest(fromAddress, trackingNumbers.ToList());

			var response = json.Send<SCANFormResponse>(requestMessage, PosApiClient.ServiceAction.SCANForm);

			if (response == null)
			{
				throw new WeltaZo.Carriers.Pos.PosApiException("Unable to complete transaction - no response");
			}

			if (string.IsNullOrEmpty(response.SCANFormImage))
			{
				throw new WeltaZo.Carriers.Pos.PosApiException("Unable to complete transaction - no content");
			}

			// The stored form expires at the last second of the seventh day from today: a form
			// stored on the 1st expires at 23:59:59 on the 7th.
			var documentExpiration = DateTime.Today.AddDays(7d).AddSeconds(-1d);

			using (var carrierLabelStore = new WeltaZo.DataAccess.ClosingDocumentCollection())
			{
				// closeNumber must parse as an Int32. The base64 image is decoded to bytes and
				// stored under the Form value returned in the response.
				carrierLabelStore.StoreClosingDocument(account.SiteName, account.AccountNumber, Convert.ToInt32(closeNumber),
				response.Form, Convert.FromBase64String(response.SCANFormImage), documentExpiration);
			}
		}

		private bool ScanFormExists(Account account, string closeNumber)
		{
			using (var carrierLabelStore = new WeltaZo.DataAccess.ClosingDocumentCollection())
			{
				// Uses the same form identifier as the request's Form field, so a form already
				// stored for this close is found here.
				return carrierLabelStore.ClosingDocumentExists(account.SiteName, account.AccountNumber, Convert.ToInt32(closeNumber), "5630");
			}
		}

		private HttpRequestMessage CreateScanFormRequest(Address from, List<string> trackingNumbers)
		{
			// MailingDate is today's local date, and both the entry facility ZIP and the from ZIP
			// come from the site postal code.
			var model = new SCANFormRequest
				            {
					            Form = "5630",
					            ImageType = "PDF",
					            LabelType = "8.5x11LABEL",
					            MailingDate = DateTime.Now.ToString("yyyy-MM-dd"),
					            EntryFacilityZIPCode = from.PostalCode,
					            DestinationEntryFacilityType = "NONE",
					            Shipment = new Shipment
						                       {
						                       TrackingNumbers = trackingNumbers
					                       	},
					            FromAddress = new FromAddress
						                          {
						                          StreetAddress = from.AddressLine1,
						                          SecondaryAddress = from.AddressLine2,
						                          City = from.City,
						                          State = from.State,
						                          ZIPCode = from.PostalCode,
						                          FirstName = from.ContactName,
						                          Firm = from.CompanyName
					                          },
				            };

			var serialized = WeltaZo.Common.Serialization.JsonSerialization.Serialize<SCANFormRequest>(model);

			// The relative URI resolves against the BaseAddress of the client that PosApiClient
			// picks.
			var requestMessage = new HttpRequestMessage(HttpMethod.Post, "scan-forms/v3/scan-form");
			requestMessage.Content = new StringContent(serialized, Encoding.UTF8, "application/json");
			return requestMessage;
		}
	}
}
