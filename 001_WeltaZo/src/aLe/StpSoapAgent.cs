/*
 * Wraps one opened SOAP client for the carrier's web service and exposes rating, labels,
 * cancellation, manifests, cost codes, address cleansing, balance lookup and postage purchase. The
 * constructor gets service credentials and the endpoint URL from ProxyBuilder.WS, adds TLS 1.1–1.3
 * to the process-wide protocol setting and builds a transport-secured binding. It attaches message
 * logging and opens the client, so the client is ready before any method runs. Every call
 * authenticates with a fresh Credentials object from GetWebAuthenticator. Most failures are
 * converted into StampsRuleException by ThrowException, while CancelIndicium returns errors in its
 * result. The agent is meant to be used in a using block so Dispose releases the client.
 */
using at;
using WeltaZo.Carriers.Stp.Proxy;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Web.Services.Protocols;
using System.Xml;

namespace aLe
{
    internal class StpSoapAgent : IDisposable
	{
		/// <summary>
		/// Supplies the service URL and the integration ID, username and password that
		/// GetWebAuthenticator copies into every request.
		/// </summary>
		readonly WeltaZo.Carriers.Stp.CreditCertificationProvider stpCredentials;
		/// <summary>
		/// SampleOnly from these properties makes CreateIndicium issue test labels and makes
		/// PurchasePostage refuse to run.
		/// </summary>
		readonly StpAccountProperties properties;

        private SwsimV119SoapClient client;

        /// <summary>
        /// Guards Dispose so the client is released only once.
        /// </summary>
        private bool disposed;

		#region Constructor(s) / Destructor
        public StpSoapAgent(StpAccountProperties accountProperties)
        {
            properties = accountProperties;
            stpCredentials = WeltaZo.Carriers.Stp.ProxyBuilder.WS(accountProperties.Username, accountProperties.Password);

            // The new flags are ORed onto the existing value, so protocols already enabled stay
            // enabled. The setting affects the whole process, not just this client.
            ServicePointManager.SecurityProtocol = ServicePointManager.SecurityProtocol | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

			var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);

			// No HTTP-level client credential is used; authentication travels inside each message
			// as the Credentials object.
			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
			// Both limits are set to the maximum so large label and manifest responses are not
			// rejected. A buffered binding requires the two values to be equal.
			binding.MaxReceivedMessageSize = Int32.MaxValue;
			binding.MaxBufferSize = Int32.MaxValue;
			// Comes from app settings in seconds, with a three-minute fallback.
			binding.SendTimeout = GetSendTimeout();

            EndpointAddress endpoint = new EndpointAddress(stpCredentials.ServiceUrl);

            client = new SwsimV119SoapClient(binding, endpoint);

			// Behaviors must be added before Open, because the channel applies them when it opens.
			client.Endpoint.Behaviors.Add(
				new StpLogging.MessageLoggingBehavior(StpLogging.StpMessageLog.Write));

            client.Open();
        }
		#endregion

		#region Public Methods
		public RateV42[] GetRates(
			Address from,
            Address to,
			ServiceType serviceType,
			PackageTypeV11 packageType,
			DateTime shipDate,
			Double weightInPounds,
			Double length,
			Double width,
			Double height,
			Decimal declaredValue,
			Decimal? codValue,
			Decimal? registeredValue,
			IEnumerable<AddOnV18> addOns)
		{
			RateV42[] rates = new RateV42[] { };

			// The declared value is also sent as the insured value. COD and registered values
			// default to 0 when not given.
			var rateRequest = new RateV42()
			{
				From = from,
				To = to,
				DeclaredValue = declaredValue,
				InsuredValue = declaredValue,
				Height = height,
				Length = length,
				PackageType = packageType,
				ServiceType = serviceType,
				ShipDate = shipDate,
				WeightLb = weightInPounds,
				Width = width,
				CODValue = codValue ?? 0,
				RegisteredValue = registeredValue ?? 0
			};

			// AddOns is set only when at least one add-on is given; otherwise the request leaves
			// it unset.
			if (addOns != null && addOns.Count() > 0)
			{
				rateRequest.AddOns = addOns.ToArray();
			}

			try
			{
				// The carrier is fixed to USPS. The out parameter replaces the empty array set
				// above.
				client.GetRates(GetWebAuthenticator(), rateRequest, WeltaZo.Carriers.Stp.Proxy.Carrier.USPS, out rates);
				return rates;
			}
			catch (Exception e)
			{
				// ThrowException always throws, so the return below is reached only to satisfy
				// C#'s rule that every path returns a value.
				ThrowException(e);
			}

			return null;
		}

		public byte[] EndOfDay(Address from, IEnumerable<Guid> ids, Boolean printInstructions)
		{
			// Returns null without calling the service when there are no shipments to include.
			if (ids == null || ids.Count() == 0)
			{
				return null;
			}

			string guid = null;
            EndOfDayManifest[] occInfo;

			try
			{
				// Requests a single scan-form manifest as a PDF. The guid starts as null and is
				// passed by reference, so the service may fill it in.
				client.CreateManifest(
					GetWebAuthenticator(),
					ref guid,
					ids.ToArray(),
					null,
					null,
					null,
					from,
					ImageType.Pdf,
					printInstructions,
					ManifestType.ScanForm,
					1,
					out occInfo);

				if (occInfo != null && occInfo.Count() > 0)
				{
					if (occInfo.ElementAt(0) != null)
					{
						// Only the first manifest is downloaded: its URL is fetched over HTTP and
						// the response stream is read into bytes.
						var manifestRequest = WebRequest.Create(new Uri(occInfo.ElementAt(0).ManifestUrl)) as HttpWebRequest;
						using (var response = manifestRequest.GetResponse())
						{
							using (var reader = response.GetResponseStream())
							{
								return App.Shipping.Support.ShipmentHelpers.fN(reader);
							}
						}
					}
				}

				// A successful call that returns no manifest gives an empty array rather than
				// null.
				return new byte[] { };
			}
			catch (SoapException e)
			{
				// A SoapException without detail text matches no throw here, so the method ends by
				// returning null.
				if (e.Detail != null && e.Detail.InnerText != null)
				{
					throw new WeltaZoInstructionException(e.Detail.InnerText, 900, e.InnerException);
				}
			}
			catch (FaultException faultEx)
			{
				// Prefers the text of the first "sdcerror" element in the fault detail; otherwise
				// uses the fault message. Both cases use message number 900.
				string errorText = GetActualError(faultEx.CreateMessageFault().GetDetail<XmlElement>(),  "sdcerror");
				if (!String.IsNullOrEmpty(errorText))
				{
					throw new WeltaZoInstructionException(errorText, 900, faultEx);
				}
				else
				{
					throw new WeltaZoInstructionException(faultEx.Message, 900, faultEx.InnerException);
				}
			}
			catch (Exception e)
			{
				ThrowException(e);
			}

			return null;
		}

		/// <summary>
		/// Returns the text of the first element with the given tag, or an empty string when the
		/// element is null or has no such tag.
		/// </summary>
		private static string GetActualError(XmlElement element, string tag)
		{
			if (element != null)
			{
				var nodes = element.GetElementsByTagName(tag);
				if (nodes != null && nodes.Count > 0)
				{
					return nodes[0].InnerText;
				}
			}

			return string.Empty;
		}

		public StampsNewIndicium CreateIndicium(
			String orderNumber,
			Address returnTo,
			String fromCustomerId,
			String shipToEmailAddress,
			RateV42 requested,
			AddOnV18[] addOns,
			ImageType imageType,
			CustomsV7 customs,
			String memo,
			Int32? costCodeId,
			String internalTransactionNumber)
		{
			Boolean isTest = properties.SampleOnly;

			// A new GUID is generated for each call and sent by reference as the request's
			// transaction key.
			string guid = Guid.NewGuid().ToString();
			string transactionId = null;
			string imageUrl = null;

			byte[][] images = null;

			try
			{
				// Replaces the rate's add-ons with the rated entries that match the requested
				// add-on types.
				requested.AddOns = GetRequestedAddOns(requested.AddOns, addOns);

				// A missing cost code is sent as 0.
				Int32 accountingCostCodeId = costCodeId ?? 0;
				// The memo goes into caSacValue except for first-class letters and postcards,
				// which send an empty string. Printing is suppressed whenever that value is
				// non-empty.
				string caSacValue = IsCertifiedMailPieceType(requested) ? String.Empty : memo;
				string extraServiceInstructions = null;
				Boolean suppressPrinting = !String.IsNullOrEmpty(caSacValue);
				string contentType = null;
				Boolean hideMail = false;
				Boolean isMultiPiece = false;

				Boolean requestEndOfDayManifest = false;
				string holdForPickupCity = null;
				string holdForPickupState = null;
				ExtendedPostageInfoV1 extendedPostageInfo = null;
				EnclosedServiceType enclosedServiceType = EnclosedServiceType.Unknown;
				EnclosedPackageType enclosedPackageType = EnclosedPackageType.Unknown;

				OrderDetails odd = null;
                PostageBalance oPostageBalance;
                string oTrackingNumber, oLabelFileName, oBarcodeUrl, cleansedToAddressURL;
                Guid oContainerGuid;
                HoldForPickUpFacility oHoldForPickUpFacilityInfo;
                string oSenderScaleSerialNumber, bundledReturnLabelZip;
                string oExtraInfo1, oExtraInfo2, oExtraInfo3;
                byte[] oReturnLabelJPG;
                Guid? parentTransactionId = null;

                // requested is passed by reference, so the service may return an updated rate in
                // it.
                client.CreateIndicium(
					GetWebAuthenticator(),
					ref guid,
					ref imageUrl,
                    ref requested,
					returnTo,
					fromCustomerId,
					customs,
					isTest,
                    PostageMode.Normal,
					imageType,
					EltronPrinterDPIType.Default,
					caSacValue,
					accountingCostCodeId,
					hideMail,
					GetNotification(shipToEmailAddress),
					0,
					null,
					null,
					null,
					suppressPrinting,
					null,
					isMultiPiece,
					NonDeliveryOption.Undefined,
					null,
					null,
					null,
					true,
					internalTransactionNumber,
					PaperSizeV1.LabelSize,
					null,
					false,
					null,
					ImageDpi.ImageDpiDefault,
					null,
					orderNumber,
                    false,
					0,
					ref extraServiceInstructions,
					ref contentType,
					ref holdForPickupCity,
					ref holdForPickupState,
					requestEndOfDayManifest,
					extendedPostageInfo, 
                    enclosedServiceType, 
                    enclosedPackageType,
                    odd,
                    parentTransactionId,
                    null,
                    null,
                    null,
                    out oTrackingNumber,
                    out oLabelFileName,
                    out oBarcodeUrl,
                    out cleansedToAddressURL,
                    out oContainerGuid,
					out transactionId,
                    out oPostageBalance,
                    out oSenderScaleSerialNumber,
                    out bundledReturnLabelZip,
					out images,
					out oHoldForPickUpFacilityInfo,
                    out oExtraInfo1,
                    out oExtraInfo2,
                    out oReturnLabelJPG,
                    out oExtraInfo3);

				// PartnerTransactionId takes the container GUID and ResponseUrl takes the image
				// URL that came back through the ref parameter.
				var stampsIndicium = new StampsNewIndicium
				{
                    PartnerTransactionId = oContainerGuid,
                    ResponseUrl = imageUrl,
					Images = images
				};

				return stampsIndicium;
			}
			catch (Exception e)
			{
				ThrowException(e);
			}

			return null;
		}

		/// <summary>
		/// Returns true only for the USFC service with a Letter or Postcard package; a null rate
		/// gives false.
		/// </summary>
		private bool IsCertifiedMailPieceType(RateV42 rate)
		{
			if (rate != null && rate.ServiceType == ServiceType.USFC)
			{
				if (rate.PackageType == PackageTypeV11.Letter || rate.PackageType == PackageTypeV11.Postcard)
				{
					return true;
				}
			}

			return false;
		}

		private ShipmentNotification GetNotification(string shipToEmailAddress)
		{
			// No email address means no shipment notification is sent.
			if (String.IsNullOrEmpty(shipToEmailAddress))
			{
				return null;
			}

			return new ShipmentNotification()
			{
                UseCompanyNameInFromLine = false,
                UseCompanyNameInSubject = false,
				Email = shipToEmailAddress,
			};
		}

		/// <summary>
		/// Each requested type takes the first rated entry of the same type, and requested types
		/// with no rated match are dropped. For example, rated {A, B} and requested {B, C} give
		/// [rated B]. An empty or null request gives an empty array, which clears the add-ons.
		/// </summary>
		private AddOnV18[] GetRequestedAddOns(IEnumerable<AddOnV18> rated, IEnumerable<AddOnV18> requested)
		{
			if (requested == null || requested.Count() == 0)
			{
				return new AddOnV18[] { };
			}

			var newList = new List<AddOnV18>();
			foreach (var item in requested)
			{
				var rate = rated.FirstOrDefault(x => { return x.AddOnType == item.AddOnType; });
				if (rate != null)
				{
					newList.Add(rate);
				}
			}

			return newList.ToArray();
		}

		public Int32? GetCostCode(string referenceValue)
		{
			// An empty reference returns null without calling the service.
			if (String.IsNullOrEmpty(referenceValue)) return null;

            cost_code_info_v1[] costCodes = new cost_code_info_v1[] { };
			try
			{
				client.EnumCostCodes(GetWebAuthenticator(), out costCodes);
			}
			catch (Exception e)
			{
				ThrowException(e);
			}

			if (costCodes != null && costCodes.Length > 0)
			{
                // Names are compared case-insensitively, so "Sales" matches "SALES". The first
                // match wins.
                cost_code_info_v1 costCode = costCodes.FirstOrDefault(x => String.Compare(x.name, referenceValue, true) == 0);
				if (costCode != null)
				{
					return (Int32)costCode.id;
				}
			}

			return null;
		}


		public StampsVoidIndicium CancelIndicium(Guid stampsTransID)
		{
			try
			{
				// Success is assumed whenever the call returns without throwing.
				client.CancelIndicium(GetWebAuthenticator(), stampsTransID, null);
				return new StampsVoidIndicium() { Cancelled = true };
			}
			catch (System.Web.Services.Protocols.SoapException e)
			{
                if (e.Detail != null && e.Detail.HasChildNodes)
                {
                    // The error code is the "code" attribute of the first child element of the
                    // SOAP detail, and the text is the whole detail text. Without that attribute
                    // the code falls back to "0" with the exception message.
                    XmlAttribute errorCode = e.Detail.FirstChild.Attributes["code"];
                    if (errorCode != null)
                    {
                        return new StampsVoidIndicium() { Cancelled = false, ErrorCode = errorCode.Value, ErrorText = e.Detail.InnerText };
                    }
                }

                return new StampsVoidIndicium() { Cancelled = false, ErrorCode = "0", ErrorText = e.Message };
			}
			catch (Exception e)
			{
                // All other failures are also returned as an uncancelled result rather than
                // thrown.
                return new StampsVoidIndicium() { Cancelled = false, ErrorCode = "0", ErrorText = e.Message };
			}
		}

		/// <summary>
		/// Cleanses the ship-to address with the service and returns the corrected address. Throws
		/// WeltaZo.Carriers.Stp.StampsRuleException when the ZIP format is bad, the country or city/state/ZIP is rejected, or the
		/// service changes the 5-digit ZIP.
		/// </summary>
		public Address NormalizeAddress(WeltaZo.Integration.DataObjects.Shipping.Address shipTo)
		{
			// The ZIP is parsed before branching, so the US check after cleansing can compare
			// against the original 5-digit value.
			var zipToValidate = new at.PostalCodeParser(shipTo.PostalCode);

			// The country name is converted to its ISO alpha-2 code. That code decides between the
			// US and non-US field layouts below.
			var addressToValidate = new Address
			{
				Address1 = shipTo.AddressLine1,
				Address2 = shipTo.AddressLine2,
				Address3 = shipTo.AddressLine3,
				City = shipTo.City,
				Company = shipTo.CompanyName,
				Country = new WeltaZo.Core.Countries.Country(shipTo.CountryName).IsoAlpha2,
				FullName = shipTo.ContactName,
				PhoneNumber = shipTo.PhoneNumber
			};

			if (addressToValidate.Country != "US")
			{
				// Non-US addresses send the raw postal code and send the state as Province.
				addressToValidate.PostalCode = shipTo.PostalCode;
				addressToValidate.Province = shipTo.State;
			}
			else
			{
				addressToValidate.State = shipTo.State;

				if (!zipToValidate.IsValid())
				{
                    throw new WeltaZo.Carriers.Stp.StampsRuleException("ShipTo Zip Code is not a valid format");
				}

				// US addresses split the ZIP into its 5-digit part and its +4 add-on.
				addressToValidate.ZIPCode = zipToValidate.Zip5;
				addressToValidate.ZIPCodeAddOn = zipToValidate.Plus4;
			}

			// These defaults are overwritten by the service's out values whenever the call
			// succeeds.
			Boolean isValid = true;
			Boolean isCountryValid = true;

            try
            {
                ResidentialDeliveryIndicatorType indicator;
                bool? updatedValues;
                Address[] addresses;
                StatusCodes statusCodes;
                RateV42[] rates;
                string message;
                AddressVerificationLevel verificationLevel;

                // addressToValidate is passed by reference and comes back as the cleansed address.
                // That cleansed version is what the checks below inspect and what the method
                // returns.
                client.CleanseAddress(GetWebAuthenticator(),
                    ref addressToValidate,
                    null, 
                    out isCountryValid, 
                    out isValid, 
                    out indicator, 
                    out updatedValues, 
                    out addresses, 
                    out statusCodes, 
                    out rates, 
                    out message,
                    out verificationLevel);

            }
            catch (Exception e)
			{
				ThrowException(e);
			}

			// Country validity is enforced only for non-US addresses.
			if (addressToValidate.Country != "US" && !isCountryValid)
			{
                throw new WeltaZo.Carriers.Stp.StampsRuleException("Country is not valid");
			}

			if (!isValid)
			{
                throw new WeltaZo.Carriers.Stp.StampsRuleException("City,State, Zip mismatch");
			}

			if (addressToValidate.Country == "US")
			{
				// For example, if the input was 12345-6789 and the service returns 12346, the
				// exception names both codes.
				if (addressToValidate.ZIPCode != zipToValidate.Zip5)
				{
                    throw new WeltaZo.Carriers.Stp.StampsRuleException(String.Format("Zip code {0} is not valid for the ship to address. Expected zip code {1}", zipToValidate.Zip5, addressToValidate.ZIPCode));
				}
			}

			return addressToValidate;
		}

		#region GetPostageBalance
		public PostageBalance GetPostageBalance()
		{
			try
			{
				AccountInfoV59 ret;
                Address unused;
                string signupNotification, upgradeMessage;
                DateAdvance notify;
                string message, controlledAccountID;

               client.GetAccountInfo(GetWebAuthenticator(), out ret, out unused, out signupNotification, out upgradeMessage, out notify, out message, out controlledAccountID);

				// A missing account or balance is raised here and then converted by the catch into
				// a StampsRuleException.
				if (ret == null || ret.PostageBalance == null)
				{
                    throw new Exception("STP Service returned invalid account info");
				}

				return ret.PostageBalance;
			}
			catch (Exception e)
			{
				ThrowException(e);
			}

			return null;
		}
				#endregion
			#region PurchasePostage
		public void PurchasePostage(string siteName, string accountNumber, decimal amount, decimal controlTotal)
		{
			// Sample-only accounts are refused before any service call or log entry.
			if (properties.SampleOnly)
			{
                throw new WeltaZo.Carriers.Stp.StampsRuleException("Purchase Postage not valid when transaction mode is sample only");
			}

            PostageBalance balance;
            WeltaZo.Carriers.Stp.Proxy.PurchaseStatus purchaseStatus;
			int purchaseResult;
            string message;
			bool transactionExists;
			// A new GUID per purchase identifies the request to the service and also appears in
			// the failure log.
			string guid = Guid.NewGuid().ToString();

			try
			{
				client.PurchasePostage(GetWebAuthenticator(), amount, controlTotal, null, guid, null, out purchaseStatus, out purchaseResult, out balance, out message, out transactionExists);

				// Success logs the purchase result number as text. Statuses other than Success and
				// Rejected are neither logged nor thrown.
				if (purchaseStatus == PurchaseStatus.Success)
				{
					StpData.StpAccountRepository.LogPurchaseSucceeded(siteName, accountNumber, amount, purchaseResult.ToString());
				}
				else if (purchaseStatus == PurchaseStatus.Rejected)
				{
					StpData.StpAccountRepository.LogPurchaseFailed(siteName, accountNumber, message, guid);
                    // This throw lands in the catch below, so a rejection is logged a second time
                    // there before ThrowException rethrows it as WeltaZo.Carriers.Stp.StampsRuleException.
                    throw new WeltaZo.Carriers.Stp.StampsRuleException(String.Format("Purchase Postage was rejected. Reason: {0}", !String.IsNullOrEmpty(message) ? message : "Stamps.com did not specify"));
				}
			}
			catch (Exception e)
			{
				// The logged reason prefers the SOAP detail text when present.
				var error = e.Message;
				if (e is SoapException)
				{
					var soapExeption = e as SoapException;
					if (soapExeption.Detail != null && soapExeption.Detail.InnerText != null)
					{
						error = soapExeption.Detail.InnerText;
					}
				}

				StpData.StpAccountRepository.LogPurchaseFailed(siteName, accountNumber, error, guid);
				ThrowException(e);
			}
		}
		#endregion
		#endregion

		#region Private Methods
		/// <summary>
		/// Constructs the webauthenticator used in all Stamps calls
		/// </summary>
		/// <returns>Credentials</returns>
		Credentials GetWebAuthenticator()
		{
			// A new object is built for every call from the credentials fetched once in the
			// constructor.
			var authenticator = new Credentials()
			{
				IntegrationID = stpCredentials.IntegrationID,
				Password = stpCredentials.Password,
				Username = stpCredentials.Username
			};
			return authenticator;
		}
		#endregion

		#region Private Static Methods
		/// <summary>
		/// Always throws WeltaZo.Carriers.Stp.StampsRuleException, using the SOAP detail text when present, else the exception message.
		/// </summary>
		private static void ThrowException(Exception ex)
		{
			// A SoapException whose detail has text uses that text; all other exceptions use their
			// own message.
			if (ex is SoapException)
			{
				var sex = ex as SoapException;
				if (sex.Detail != null && sex.Detail.InnerText != null)
				{
					throw new WeltaZo.Carriers.Stp.StampsRuleException(sex.Detail.InnerText);
				}
			}

			throw new WeltaZo.Carriers.Stp.StampsRuleException(ex.Message);
		}

		private static TimeSpan GetSendTimeout()
		{
			// The value is read as whole seconds; for example, "90" gives 1 minute 30 seconds. A
			// missing or non-integer value falls back to three minutes.
			string timeout = ConfigurationManager.AppSettings["StpSoapAgentTimeout"];
			int iTimeout;
			if (timeout != null && Int32.TryParse(timeout, out iTimeout))
			{
				return new TimeSpan(0, 0, iTimeout);
			}

			return DefaultTimeout;
		}

		static readonly TimeSpan DefaultTimeout = new TimeSpan(0, 3, 0);
		#endregion

		#region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        public void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The empty using block disposes the client, and a null client is skipped.
                    using (client) { }
                }
            }

            // The flag is set even when disposing is false, so any later call releases nothing.
            this.disposed = true;
        }
        #endregion
    }
}
