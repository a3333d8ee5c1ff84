/*
 * Wraps five SOAP service clients for one carrier account: registration, rate, ship, close and
 * document upload. The constructor builds every client on one shared HTTPS binding and may attach
 * a logging behavior to each. Each public operation follows the same path: a builder creates the
 * request, a lazy-opening property sends it, and the reply's HighestSeverity is checked by
 * IsValid. A failed reply is turned into an exception by the matching MakeOperationFailure
 * overload, and SOAP faults and transport errors are wrapped in carrier exceptions. Reprint and
 * EnableElectronicTradeDocuments log their failures instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using CloseProxy = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;
using RateProxy = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate;
using RegistrationProxy = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration;
using ShipProxy = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using UploadProxy = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument;
using CloseDocument = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocument;
using CloseDocumentType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType;
using ReprintGroundCloseDocumentsRequest = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ReprintGroundCloseDocumentsRequest;
using ProcessShipmentRequest = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest;
using ShipmentSpecialServiceType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentSpecialServiceType;
using RatedShipmentDetail = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RatedShipmentDetail;
using WeltaZo.Carriers.Fxf.Exceptions;
using ReturnedRateType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ReturnedRateType;
using TransitTimeType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType;

namespace cnr {
	internal class FxfServiceClient : System.IDisposable {
		private bool isDisposed;
		/// <summary>
		/// Account data passed into every request builder and read when recording image-upload
		/// accounts.
		/// </summary>
		protected FxfAccountProperties AccountProperties;
		/// <summary>
		/// API settings read once in the constructor; they supply the credential for every request
		/// and the endpoint of each client.
		/// </summary>
		protected cwp.FdxApiSettings Settings;
		/// <summary>
		/// Created once in the constructor and never replaced. Calls should go through
		/// CloseService, which opens the client if it is not open.
		/// </summary>
		protected readonly CloseProxy.ClosePortTypeClient closeClient;
		protected readonly RateProxy.RatePortTypeClient rateClient;
		protected readonly RegistrationProxy.RegistrationPortTypeClient registrationClient;
		protected readonly ShipProxy.ShipPortTypeClient shipClient;
		protected readonly UploadProxy.UploadDocumentPortTypeClient uploadClient;

		/// <summary>
		/// Nothing is opened here. Each client opens the first time its service property is read.
		/// </summary>
		public FxfServiceClient(FxfAccountProperties accountProperties) {
			AccountProperties = accountProperties;
			Settings = cwp.FdxApiConfiguration.GetApiSettings();

			// One binding is shared by all five clients. Transport mode means HTTPS with no client
			// credential at the HTTP level; the request builders take the account credential from
			// Settings.
			var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
			// Raises the WCF receive limit from its 65536-byte default, so large replies are not
			// rejected.
			binding.MaxReceivedMessageSize = Int32.MaxValue;
			// The registration client uses the base endpoint; each other client has its own
			// endpoint setting.
			registrationClient = new RegistrationProxy.RegistrationPortTypeClient(binding, Settings.Endpoints.Base);
			rateClient = new RateProxy.RatePortTypeClient(binding, Settings.Endpoints.Rate);
			shipClient = new ShipProxy.ShipPortTypeClient(binding, Settings.Endpoints.Ship);
			closeClient = new CloseProxy.ClosePortTypeClient(binding, Settings.Endpoints.Close);
			uploadClient = new UploadProxy.UploadDocumentPortTypeClient(binding, Settings.Endpoints.UploadDocument);

			// Logging is attached only when IsCertificationAvailable is true. Whichever branch
			// then runs, each of the five clients gets a logging behavior labelled with its
			// service name.
			if (IsCertificationAvailable) {
				if (LimitedAccessPocCheck()) {
					registrationClient.Endpoint.EndpointBehaviors.Add(new cwp.FwsLoggingBehavior(cwp.FwsApiLog.Write, "Registration Service"));
					rateClient.Endpoint.EndpointBehaviors.Add(new cwp.FwsLoggingBehavior(cwp.FwsApiLog.Write, "Rate  Service"));
					shipClient.Endpoint.EndpointBehaviors.Add(new cwp.FwsLoggingBehavior(cwp.FwsApiLog.Write, "Ship  Service"));
					closeClient.Endpoint.EndpointBehaviors.Add(new cwp.FwsLoggingBehavior(cwp.FwsApiLog.Write, "Close  Service"));
					uploadClient.Endpoint.EndpointBehaviors.Add(new cwp.FwsLoggingBehavior(cwp.FwsApiLog.Write, "Upload  Service"));
				} else {
					registrationClient.Endpoint.EndpointBehaviors.Add(new cwp.FwsLoggingBehavior(cwp.FwsApiLog.Write, "Registration Service"));
					rateClient.Endpoint.EndpointBehaviors.Add(new cwp.FwsLoggingBehavior(cwp.FwsApiLog.Write, "Rate  Service"));
					shipClient.Endpoint.EndpointBehaviors.Add(new cwp.FwsLoggingBehavior(cwp.FwsApiLog.Write, "Ship  Service"));
					closeClient.Endpoint.EndpointBehaviors.Add(new cwp.FwsLoggingBehavior(cwp.FwsApiLog.Write, "Close  Service"));
					uploadClient.Endpoint.EndpointBehaviors.Add(new cwp.FwsLoggingBehavior(cwp.FwsApiLog.Write, "Upload  Service"));
				}
			}
		}

		/// <summary>
		/// Copies the management SiteService fields into the shipping SiteService type and
		/// delegates to the overload below, which fills packageRate.
		/// </summary>
		public void Rate(string siteName, SiteService siteService, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo packageInfo, ref PackageRate packageRate, DateTime shipDate) {
			var serviceData = new WeltaZo.Integration.DataObjects.Shipping.SiteService { CarrierServiceCode = siteService.CarrierServiceCode, CarrierAbbreviation = siteService.CarrierAbbreviation, ServiceLevel = siteService.ServiceLevel, ServiceType = siteService.ServiceType, ServiceTypeCode = siteService.ServiceTypeCode, SiteServiceCode = siteService.SiteServiceCode };

			Rate(siteName, serviceData, shipFrom, shipTo, packageInfo, ref packageRate, shipDate);
		}

		public void Rate(string siteName, WeltaZo.Integration.DataObjects.Shipping.SiteService siteService, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo packageInfo, ref PackageRate packageRate, DateTime shipDate) {
			// The request is built outside the try, so errors from the builder are not rewrapped
			// as carrier exceptions.
			var request = new FxfRateRequestBuilder(Settings.Credential, AccountProperties, siteName, siteService, shipFrom, shipTo, packageInfo, shipDate).BuildRateRequest();
			try {
				var reply = RateService.getRates(request);
				if (reply == null) {
					throw new NoResponseException();
				}
				// HighestSeverity is turned to text and checked against the rate proxy's own
				// severity enum. For example, "WARNING" passes and "ERROR" goes to
				// MakeOperationFailure.
				if (IsValid<RateProxy.NotificationSeverityType>(reply.HighestSeverity.ToString())) {
					// Only the first reply detail is used. A valid reply with no detail means the
					// service is not offered to the destination, reported with the site service
					// code.
					var detail = reply.RateReplyDetails.FirstOrDefault();
					if (detail == null) {
						throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, siteService.SiteServiceCode);
					}
					// Account (negotiated) charges are looked up by rate type, first at shipment
					// level and then at package level. List (published) charges use the same order
					// on the next line.
					var negotiate = GetNetCharge(detail.RatedShipmentDetails, ReturnedRateType.PAYOR_ACCOUNT_SHIPMENT, ReturnedRateType.PAYOR_ACCOUNT_PACKAGE);
					var published = GetNetCharge(detail.RatedShipmentDetails, ReturnedRateType.PAYOR_LIST_SHIPMENT, ReturnedRateType.PAYOR_LIST_PACKAGE);
					var transitTime = detail.TransitTime;
					// Zone and billing weight are taken from the first rated detail, whatever its
					// rate type.
					var zone = detail.RatedShipmentDetails[0].ShipmentRateDetail.RateZone;
					var dimWeight = detail.RatedShipmentDetails[0].ShipmentRateDetail.TotalBillingWeight;
					// Billing weight wins over actual weight when the carrier returns one. For
					// example, billing 12 and actual 10 gives DimWeight and ShipWeight of 12.
					var weight = dimWeight != null ? dimWeight.Value : packageInfo.ActualWeight;

					// Each rate falls back to the other when it is missing or not positive. With
					// negotiate null and published 12.50, both rates become 12.50; if both are
					// null, both become 0.
					packageRate.NegRate = GetFirstAvailable(negotiate, published);
					packageRate.PubRate = GetFirstAvailable(published, negotiate);
					packageRate.Zone = new Zone { ZoneNumber = App.Shipping.Support.ShipmentHelpers.fr(zone) };
					packageRate.PackageWeight = new PackageWeight {
						ActualWeight = packageInfo.ActualWeight,
						DimHeight = packageInfo.DimHeight,
						DimLength = packageInfo.DimLength,
						DimWidth = packageInfo.DimWidth,
						DimWeightFactor = 1,
						DimWeight = weight,
						ShipWeight = weight
					};
					packageRate.ServiceLevel = MapServiceLevel(transitTime);
				} else {
					throw MakeOperationFailure(reply.Notifications);
				}
			} catch (FaultException fault) {
				// Concatenates every non-empty text node of the fault detail, with no separator,
				// into one string for the inner exception.
				var builder = new System.Text.StringBuilder();
				var mgs = fault.CreateMessageFault();
				if (mgs != null) {
					using (var reader = mgs.GetReaderAtDetailContents()) {
						while (reader.Read()) {
							if (!string.IsNullOrEmpty(reader.Value)) {
								builder.Append(reader.Value);
							}
						}
					}
				}
				throw new FxfRuleException("FedEx validation failed. Verify rate details.", new FxfFaultException(builder.ToString()));
			} catch (WebException wex) {
				// Transport failures such as timeouts or HTTP errors are wrapped so callers can
				// tell them apart from rule failures.
				throw new FxfCommunicationException(wex);
			}
		}

		/// <summary>
		/// Turns the carrier's transit-time enum into a day count. ONE_DAY through TWENTY_DAYS map
		/// to 1 through 20.
		/// </summary>
		protected int MapServiceLevel(TransitTimeType tnt) {
			switch (tnt) {
				case TransitTimeType.EIGHT_DAYS:
					return 8;
				case TransitTimeType.EIGHTEEN_DAYS:
					return 18;
				case TransitTimeType.ELEVEN_DAYS:
					return 11;
				case TransitTimeType.FIFTEEN_DAYS:
					return 15;
				case TransitTimeType.FIVE_DAYS:
					return 5;
				case TransitTimeType.FOUR_DAYS:
					return 4;
				case TransitTimeType.FOURTEEN_DAYS:
					return 14;
				case TransitTimeType.NINE_DAYS:
					return 9;
				case TransitTimeType.NINETEEN_DAYS:
					return 19;
				case TransitTimeType.ONE_DAY:
					return 1;
				case TransitTimeType.SEVEN_DAYS:
					return 7;
				case TransitTimeType.SEVENTEEN_DAYS:
					return 17;
				case TransitTimeType.SIX_DAYS:
					return 6;
				case TransitTimeType.SIXTEEN_DAYS:
					return 16;
				case TransitTimeType.TEN_DAYS:
					return 10;
				case TransitTimeType.THIRTEEN_DAYS:
					return 13;
				case TransitTimeType.THREE_DAYS:
					return 3;
				case TransitTimeType.TWELVE_DAYS:
					return 12;
				case TransitTimeType.TWENTY_DAYS:
					return 20;
				case TransitTimeType.TWO_DAYS:
					return 2;
				// Any value not listed above maps to 9.
				default:
					return 9;
			}
		}

		/// <summary>
		/// Returns the TotalNetCharge amount of the first detail whose rate type is kind. If there
		/// is none, it uses the first detail of type alt, and otherwise null. A null list also
		/// gives null.
		/// </summary>
		protected decimal? GetNetCharge(IEnumerable<RatedShipmentDetail> result, ReturnedRateType kind, ReturnedRateType alt) {
			if (result != null) {
				var item = result.FirstOrDefault(x => x.ShipmentRateDetail.RateType == kind);
				if (item != null) {
					return item.ShipmentRateDetail.TotalNetCharge.Amount;
				}
				var other = result.FirstOrDefault(x => x.ShipmentRateDetail.RateType == alt);
				if (other != null) {
					return other.ShipmentRateDetail.TotalNetCharge.Amount;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first value greater than zero. A null element compares as false against 0,
		/// so it is skipped. For example, (null, 0, 7.25) gives 7.25, and (null, 0) or an empty
		/// array gives 0.
		/// </summary>
		protected decimal GetFirstAvailable(params decimal?[] values) {
			if (values != null && values.Length > 0) {
				var target = values.FirstOrDefault(x => x > 0.0M);
				if (target != null && target.HasValue) {
					return target.Value;
				}
			}
			return 0.0M;
		}

		/// <summary>
		/// Builds a ship request for one handling unit and sends it. It returns a result built from
		/// the completed shipment detail.
		/// </summary>
		public FxfShipmentResult Ship(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.FreightUnit freightUnit, int currentHandlingUnit) {
			var request = new crp.FxfShipRequestFactory(Settings.Credential, AccountProperties, shipment, freightUnit, currentHandlingUnit).GetProcessShipmentRequest();
			// Shipping documents are attached before the special-service check, so the check sees
			// the request as it will be sent.
			WeltaZo.Carriers.Fxf.Shared.FxfShippingDocuments.AddShippingDocuments(shipment, new clh.clw(shipment.SiteName, shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService), request);
			if (ContainsElectronicTradeDocumentsSpecialService(request)) {
				// Any upload failure is logged and swallowed inside
				// EnableElectronicTradeDocuments, so shipping goes on either way.
				EnableElectronicTradeDocuments(shipment.ShipmentInfo.SiteAccount);
			}
			try {
				var reply = ShipService.processShipment(request);
				if (reply == null) {
					throw new NoResponseException();
				}
				// A valid severity is not enough: the reply must also carry
				// CompletedShipmentDetail. Otherwise the notifications decide the exception.
				if (IsValid<ShipProxy.NotificationSeverityType>(reply.HighestSeverity.ToString()) && reply.CompletedShipmentDetail != null) {
					// References are looked up using the shipment info and package 1.
					return new FxfShipmentResult(reply.CompletedShipmentDetail, new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, shipment.GetPackage(1)));
				}
				throw MakeOperationFailure(reply.Notifications);
			} catch (FaultException fault) {
				var builder = new System.Text.StringBuilder();
				var mgs = fault.CreateMessageFault();
				if (mgs != null) {
					using (var reader = mgs.GetReaderAtDetailContents()) {
						while (reader.Read()) {
							if (!string.IsNullOrEmpty(reader.Value)) {
								builder.Append(reader.Value);
							}
						}
					}
				}
				throw new FxfRuleException("FedEx validation failed. Verify shipment details.", new FxfFaultException(builder.ToString()));
			} catch (WebException wex) {
				throw new FxfCommunicationException(wex);
			}
		}

		/// <summary>
		/// Returns false at each missing level of the request, and for an empty list of special
		/// services.
		/// </summary>
		private bool ContainsElectronicTradeDocumentsSpecialService(ProcessShipmentRequest request) {
			if (request == null || request.RequestedShipment == null) {
				return false;
			}
			if (request.RequestedShipment.SpecialServicesRequested == null) {
				return false;
			}
			if (request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes == null || request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes.Length == 0) {
				return false;
			}
			// Special services are stored as strings, so the enum is compared by its name.
			return request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes.Any(x => x == ShipmentSpecialServiceType.ELECTRONIC_TRADE_DOCUMENTS.ToString());
		}

		/// <summary>
		/// Both close requests are built before the try, so builder errors are not rewrapped.
		/// </summary>
		public CloseDocument[] Close() {
			var groundRequest = new WeltaZo.Carriers.Fxf.Transaction.V21.GroundCloseApiRequestProvider(Settings.Credential, AccountProperties).CreateGroundCloseWithDocumentsRequest();
			var smartRequest = new WeltaZo.Carriers.Fxf.Transaction.V21.SmartpostCloseApiRequestProvider(Settings.Credential, AccountProperties).CreateSmartPostCloseRequest();
			try {
				var reply = CloseService.groundCloseWithDocuments(groundRequest);
				// The SmartPost close reply is not examined, but a fault or transport error from
				// it still reaches the catches below. Only the ground close reply decides the
				// result.
				CloseService.smartPostClose(smartRequest);
				if (reply == null) {
					throw new NoResponseException();
				}
				if (IsValid<CloseProxy.NotificationSeverityType>(reply.HighestSeverity.ToString())) {
					// Returns the documents straight from the reply; the array may be null.
					return reply.CloseDocuments;
				}
				throw MakeOperationFailure(reply.Notifications);
			} catch (FaultException fault) {
				var builder = new System.Text.StringBuilder();
				var mgs = fault.CreateMessageFault();
				if (mgs != null) {
					using (var reader = mgs.GetReaderAtDetailContents()) {
						while (reader.Read()) {
							if (!string.IsNullOrEmpty(reader.Value)) {
								builder.Append(reader.Value);
							}
						}
					}
				}
				throw new FxfRuleException("FedEx validation failed. Verify close details.", new FxfFaultException(builder.ToString()));
			} catch (WebException wex) {
				throw new FxfCommunicationException(wex);
			}
		}

		/// <summary>
		/// Requests each of the six ground-close document types for closeDateTime in a separate
		/// call. siteName and accountNumber are used only for error logging; the requests take the
		/// account from AccountProperties.
		/// </summary>
		public CloseDocument[] Reprint(string siteName, string accountNumber, DateTime closeDateTime) {
			var builder = new WeltaZo.Carriers.Fxf.Transaction.V21.ReprintGroundCloseApiRequestProvider(Settings.Credential, AccountProperties, closeDateTime);
			var requests = new ReprintGroundCloseDocumentsRequest[] {
			    builder.CreateReprintGroundCloseDocumentsRequest(CloseDocumentType.COD_REPORT),
				builder.CreateReprintGroundCloseDocumentsRequest(CloseDocumentType.DETAILED_DELIVERY_MANIFEST),
				builder.CreateReprintGroundCloseDocumentsRequest(CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION),
				builder.CreateReprintGroundCloseDocumentsRequest(CloseDocumentType.MANIFEST),
				builder.CreateReprintGroundCloseDocumentsRequest(CloseDocumentType.MULTIWEIGHT_REPORT),
				builder.CreateReprintGroundCloseDocumentsRequest(CloseDocumentType.OP_950)
			};
			// Collects documents across all six calls. A failed call adds nothing, so the result
			// may be partial or empty, but it is never null.
			var results = new List<CloseDocument>();
			foreach (var r in requests) {
				try {
					var reply = CloseService.reprintGroundCloseDocuments(r);
					if (reply == null) {
						// A null reply is skipped without logging.
						continue;
					}
					if (IsValid<CloseProxy.NotificationSeverityType>(reply.HighestSeverity.ToString())) {
						results.AddRange(reply.CloseDocuments);
					} else {
						// Without notifications there is no detail to log, so one generic entry
						// with severity "UNKNOWN" is written.
						if (reply.Notifications == null) {
							WeltaZo.Integration.BusinessObjects.Carriers.Fedex.ManagementDataAccessLayer.LogError(siteName, accountNumber, "UNKNOWN", "No notifications found from FedEx Web Service identifying the failure.");
							continue;
						}
						foreach (var notification in reply.Notifications) {
							// Notifications that are null or have no message are not logged.
							if (notification == null || string.IsNullOrEmpty(notification.Message)) {
								continue;
							}
							WeltaZo.Integration.BusinessObjects.Carriers.Fedex.ManagementDataAccessLayer.LogError(siteName, accountNumber, notification.Severity.ToString(), notification.Message);
						}
					}
				} catch (FaultException fault) {
					// Faults and transport errors are logged per request and do not stop the
					// remaining reprints.
					WeltaZo.Integration.BusinessObjects.Carriers.Fedex.ManagementDataAccessLayer.LogError(siteName, accountNumber, "FaultException", fault.Message);
				} catch (WebException wex) {
					WeltaZo.Integration.BusinessObjects.Carriers.Fedex.ManagementDataAccessLayer.LogError(siteName, accountNumber, "WebException", wex.Message);
				}
			}
			return results.ToArray();
		}

		/// <summary>
		/// Void and Delete send the same deleteShipment call and differ only in the boolean given
		/// to DeleteShipmentRequestBuilder: false here, true in Delete.
		/// </summary>
		public void Void(WeltaZo.Integration.DataObjects.Shipping.SiteService service, string trackingNumber) {
			var request = new WeltaZo.Carriers.Fxf.DeleteShipmentRequestBuilder(Settings.Credential, AccountProperties, false, service, trackingNumber).Build();
			try {
				var reply = ShipService.deleteShipment(request);
				if (reply == null) {
					throw new NoResponseException();
				}
				if (IsValid<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.NotificationSeverityType>(reply.HighestSeverity.ToString())) {
					return;
				}
				throw MakeOperationFailure(reply.Notifications);
			} catch (FaultException fault) {
				var builder = new System.Text.StringBuilder();
				var mgs = fault.CreateMessageFault();
				if (mgs != null) {
					using (var reader = mgs.GetReaderAtDetailContents()) {
						while (reader.Read()) {
							if (!string.IsNullOrEmpty(reader.Value)) {
								builder.Append(reader.Value);
							}
						}
					}
				}
				throw new FxfRuleException("FedEx validation failed. Verify void details.", new FxfFaultException(builder.ToString()));
			} catch (WebException wex) {
				throw new FxfCommunicationException(wex);
			}
		}

		public void Delete(WeltaZo.Integration.DataObjects.Shipping.SiteService service, string trackingNumber) {
			var request = new WeltaZo.Carriers.Fxf.DeleteShipmentRequestBuilder(Settings.Credential, AccountProperties, true, service, trackingNumber).Build();
			try {
				var reply = ShipService.deleteShipment(request);
				if (reply == null) {
					throw new NoResponseException();
				}
				if (IsValid<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.NotificationSeverityType>(reply.HighestSeverity.ToString())) {
					return;
				}
				throw MakeOperationFailure(reply.Notifications);
			} catch (FaultException fault) {
				var builder = new System.Text.StringBuilder();
				var mgs = fault.CreateMessageFault();
				if (mgs != null) {
					using (var reader = mgs.GetReaderAtDetailContents()) {
						while (reader.Read()) {
							if (!string.IsNullOrEmpty(reader.Value)) {
								builder.Append(reader.Value);
							}
						}
					}
				}
				throw new FxfRuleException("FedEx validation failed. Verify void details.", new FxfFaultException(builder.ToString()));
			} catch (WebException wex) {
				throw new FxfCommunicationException(wex);
			}
		}

		/// <summary>
		/// Unlike the other operations, the request is built inside the try, and a fault is thrown
		/// as FxfFaultException directly rather than wrapped in FxfRuleException.
		/// </summary>
		public void VersionCapture() {
			try {
				var request = new WeltaZo.Carriers.Fxf.VersionCaptureRequestBuilder(Settings.Credential, AccountProperties).Build();
				var reply = RegistrationService.versionCapture(request);
				if (reply == null) {
					throw new NoResponseException();
				}
				if (IsValid<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.NotificationSeverityType>(reply.HighestSeverity.ToString())) {
					return;
				}
				throw MakeOperationFailure(reply.Notifications);
			} catch (FaultException fault) {
				var builder = new System.Text.StringBuilder();
				var mgs = fault.CreateMessageFault();
				if (mgs != null) {
					using (var reader = mgs.GetReaderAtDetailContents()) {
						while (reader.Read()) {
							if (!string.IsNullOrEmpty(reader.Value)) {
								builder.Append(reader.Value);
							}
						}
					}
				}
				throw new FxfFaultException(builder.ToString());
			} catch (WebException wex) {
				throw new FxfCommunicationException(wex);
			}
		}

		/// <summary>
		/// Uploads the document images at most once per FWS account number. Once an upload
		/// succeeds, the account is recorded and later calls return at once.
		/// </summary>
		public void EnableElectronicTradeDocuments(WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier account) {
			if (WeltaZo.Carriers.Fxf.Shared.FxfShippingDocuments.IsImageUploadAccount(AccountProperties.FwsAccountNumber)) {
				return;
			}
			try {
				// GetUploadImages yields key/value pairs: the key is passed to AddImage and the
				// value is the image bytes. Null or empty sets end the method with nothing sent.
				var files = WeltaZo.Carriers.Fxf.Shared.FxfShippingDocuments.GetUploadImages();
				if (files == null || files.Count == 0) {
					return;
				}
				var docBuilder = new WeltaZo.Carriers.Fxf.UploadImagesRequestBuilder(Settings.Credential, AccountProperties);
				foreach (var file in files) {
					// Empty images are skipped. If every image is empty, HasImages stays false and
					// nothing is sent.
					if (file.Value == null || file.Value.Length == 0) {
						continue;
					}
					docBuilder.AddImage(file.Key, file.Value);
				}
				if (!docBuilder.HasImages) {
					return;
				}
				var request = docBuilder.Build();
				// Calls uploadClient directly rather than through UploadService.
				var reply = uploadClient.uploadImages(request);
				if (reply == null) {
					throw new NoResponseException();
				}
				if (IsValid<UploadProxy.NotificationSeverityType>(reply.HighestSeverity.ToString())) {
					WeltaZo.Carriers.Fxf.Shared.FxfShippingDocuments.AddImageUploadAccount(AccountProperties.FwsAccountNumber);
					return;
				}
				// This throw is caught just below, so a failed upload leaves the account
				// unrecorded and a later call tries again.
				throw MakeOperationFailure(reply.Notifications);
			} catch (Exception ex) {
				// Every failure, including a null reply, is written to the account event log as an
				// unsuccessful result and not rethrown.
				var log = new App.Shipping.Support.AccountEventLogger(new Account { AccountName = account.SiteAccountName, AccountNumber = account.SiteAccountNumber, CarrierAbbreviation = account.CarrierAbbreviation, SiteName = account.SiteName });
				log.LogResult(ex.Message, false);
			}
		}

		#region Error Handling

		/// <summary>
		/// Registration notifications are changed into SimpleNotification so they go through the
		/// severity scan of the SimpleNotification overload. A null or empty list gives
		/// NoResponseException.
		/// </summary>
		protected virtual WeltaZoException MakeOperationFailure(IEnumerable<RegistrationProxy.Notification> messages) {
			if (messages != null && messages.Count() > 0) {
				return MakeOperationFailure(messages.Select(x => new SimpleNotification(x.Code, x.Message, x.Severity.ToString())));
			}
			return new NoResponseException();
		}

		protected virtual WeltaZoException MakeOperationFailure(IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.Notification> messages) {
			if (messages != null && messages.Count() > 0) {
				// Only the first notification decides the exception. A well-known code is wrapped
				// in a localized WeltaZoException whose inner exception is the carrier-specific
				// one.
				var item = messages.ElementAt(0);
				if (IsWellKnownError(item.Code)) {
					MessageKey key = GetWellKnownMessageKey(item.Code);
					if (key != null) {
						return new WeltaZoException(MessageManager.GetMessage(key), MessageManager.GetMessageNumber(key), new CloseTransactionException(item));
					}
				}
				return new CloseTransactionException(item);
			}
			return new NoResponseException();
		}

		/// <summary>
		/// Follows the same first-notification rule as the close overload, with
		/// RateTransactionException as the carrier-specific exception.
		/// </summary>
		protected virtual WeltaZoException MakeOperationFailure(IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Notification> messages) {
			if (messages != null && messages.Count() > 0) {
				var item = messages.ElementAt(0);
				if (IsWellKnownError(item.Code)) {
					MessageKey key = GetWellKnownMessageKey(item.Code);
					if (key != null) {
						return new WeltaZoException(MessageManager.GetMessage(key), MessageManager.GetMessageNumber(key), new RateTransactionException(item));
					}
				}
				return new RateTransactionException(item);
			}
			return new NoResponseException();
		}

		/// <summary>
		/// Follows the same rule for ship notifications. Void, Delete and Ship all report through
		/// this overload.
		/// </summary>
		protected virtual WeltaZoException MakeOperationFailure(IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Notification> messages) {
			if (messages != null && messages.Count() > 0) {
				var item = messages.ElementAt(0);
				if (IsWellKnownError(item.Code)) {
					MessageKey key = GetWellKnownMessageKey(item.Code);
					if (key != null) {
						return new WeltaZoException(MessageManager.GetMessage(key), MessageManager.GetMessageNumber(key), new ShipTransactionException(item));
					}
				}
				return new ShipTransactionException(item);
			}
			return new NoResponseException();
		}

		/// <summary>
		/// Uses the first notification whose severity is FAILURE or ERROR. For example, [NOTE,
		/// ERROR] uses the second one. If none matches, the first notification's severity and
		/// message are used.
		/// </summary>
		protected virtual WeltaZoException MakeOperationFailure(IEnumerable<SimpleNotification> items) {
			if (items != null && items.Count() > 0) {
				foreach (var n in items) {
					if (IndicatesFailure(n.Severity)) {
						return MakeOperationFailure(n.Code, n.Message);
					}
				}
				return MakeOperationFailure(items.ElementAt(0).Severity, items.ElementAt(0).Message);
			}
			return new NoResponseException();
		}

		/// <summary>
		/// A null severity prints as "N/A". For example, ("ERROR", "Bad zip") gives "Severity:
		/// ERROR Message: Bad zip".
		/// </summary>
		protected virtual WeltaZoException MakeOperationFailure(string severity, string message) {
			return new FxfMessageException(string.Format("Severity: {0} Message: {1}", severity ?? "N/A", message));
		}

		/// <summary>
		/// Follows the same first-notification rule for upload notifications, with
		/// UploadImageTransactionException as the inner exception.
		/// </summary>
		protected virtual WeltaZoException MakeOperationFailure(IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.Notification> messages) {
			if (messages != null && messages.Count() > 0) {
				var item = messages.ElementAt(0);
				if (IsWellKnownError(item.Code)) {
					MessageKey key = GetWellKnownMessageKey(item.Code);
					if (key != null) {
						return new WeltaZoException(MessageManager.GetMessage(key), MessageManager.GetMessageNumber(key), new UploadImageTransactionException(item));
					}
				}
				return new UploadImageTransactionException(item);
			}
			return new NoResponseException();
		}

		/// <summary>
		/// A code counts as well known exactly when it has a message key, so the two methods must
		/// change together.
		/// </summary>
		protected virtual bool IsWellKnownError(string code) {
			return GetWellKnownMessageKey(code) != null;
		}

		/// <summary>
		/// Codes "8403" and "8404" share one message key. Any other code, including null or empty,
		/// gives null.
		/// </summary>
		protected virtual MessageKey GetWellKnownMessageKey(string code) {
			if (!string.IsNullOrEmpty(code)) {
				if (code == "8403" || code == "8404") {
					return MessageKeys.Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceAndDestination;
				}
			}
			return null;
		}

		/// <summary>
		/// The text must first parse as a member of the enum T (case-insensitive, numeric strings
		/// included), then match a success word. For example, "Warning" passes, while "3" may parse
		/// but fails IndicatesSuccess. A T that is not an enum always gives false.
		/// </summary>
		protected virtual bool IsValid<T>(string highestSeverity) where T : struct {
			if (typeof(T).IsEnum) {
				if (Enum.TryParse<T>(highestSeverity, true, out _)) {
					return IndicatesSuccess(highestSeverity);
				}
			}
			return false;
		}

		/// <summary>
		/// SUCCESS, WARNING and NOTE count as success in any letter case. A null or empty value
		/// does not.
		/// </summary>
		protected virtual bool IndicatesSuccess(string value) {
			if (!string.IsNullOrEmpty(value)) {
				var upper = value.ToUpper();
				if (upper == "SUCCESS" || upper == "WARNING" || upper == "NOTE") {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only FAILURE and ERROR count, in any letter case. Other values, such as WARNING, fall
		/// through to the first-notification fallback in the SimpleNotification overload.
		/// </summary>
		protected virtual bool IndicatesFailure(string value) {
			if (!string.IsNullOrEmpty(value)) {
				var upper = value.ToUpper();
				if (upper == "FAILURE" || upper == "ERROR") {
					return true;
				}
			}
			return false;
		}

		#endregion

		/// <summary>
		/// A common shape for notifications from different proxies, so they can be scanned by one
		/// method.
		/// </summary>
		protected class SimpleNotification {
			public SimpleNotification(string code, string message, string severity) {
				Code = code;
				Message = message;
				Severity = severity;
			}

			public string Code { get; set; }
			public string Message { get; set; }
			public string Severity { get; set; }
		}

		#region IDisposable

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The empty using blocks dispose each client. When called from the finalizer (disposing
		/// false), the clients are not touched and the object is only marked disposed.
		/// </summary>
		public void Dispose(bool disposing) {
			if (!isDisposed) {
				if (disposing) {
					using (closeClient) { }
					using (rateClient) { }
					using (registrationClient) { }
					using (shipClient) { }
					using (uploadClient) { }
				}
			}
			isDisposed = true;
		}

		~FxfServiceClient() {
			Dispose(false);
		}
		#endregion

		#region Specialized Properties

		/// <summary>
		/// Opens the client on first use when it is neither Opening nor Opened, then returns it.
		/// The other four service properties follow the same pattern.
		/// </summary>
		protected CloseProxy.ClosePortTypeClient CloseService {
			get {
				if (closeClient != null && closeClient.State != CommunicationState.Opening && closeClient.State != CommunicationState.Opened) {
					closeClient.Open();
				}
				return closeClient;
			}
		}

		protected RateProxy.RatePortTypeClient RateService {
			get {
				if (rateClient != null && rateClient.State != CommunicationState.Opening && rateClient.State != CommunicationState.Opened) {
					rateClient.Open();
				}
				return rateClient;
			}
		}

		protected RegistrationProxy.RegistrationPortTypeClient RegistrationService {
			get {
				if (registrationClient != null && registrationClient.State != CommunicationState.Opening && registrationClient.State != CommunicationState.Opened) {
					registrationClient.Open();
				}
				return registrationClient;
			}
		}

		protected ShipProxy.ShipPortTypeClient ShipService {
			get {
				if (shipClient != null && shipClient.State != CommunicationState.Opening && shipClient.State != CommunicationState.Opened) {
					shipClient.Open();
				}
				return shipClient;
			}
		}

		protected UploadProxy.UploadDocumentPortTypeClient UploadService {
			get {
				if (uploadClient != null && uploadClient.State != CommunicationState.Opening && uploadClient.State != CommunicationState.Opened) {
					uploadClient.Open();
				}
				return uploadClient;
			}
		}

		/// <summary>
		/// True when message logging is enabled or the certification check passes; it decides
		/// whether the constructor attaches logging behaviors.
		/// </summary>
		private static bool IsCertificationAvailable {
			get {
				if (cwp.FwsMessageLogger.IsEnabled) {
					return true;
				}
				if (LimitedAccessPocCheck()) {
					return true;
				}
				return false;
			}
		}


		/// <summary>
		/// Finds the first certification entry whose abbreviation equals "FXF", ignoring case under
		/// the current culture, and requires it to be enabled. A missing entry gives false.
		/// </summary>
		private static bool LimitedAccessPocCheck() {
			var cert = WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("FXF", StringComparison.CurrentCultureIgnoreCase));
			if (cert != null && cert.Enabled) {
				return true;
			}
			return false;
		}

		#endregion

	}
}
