/*
 * Wraps six generated SOAP clients for the carrier's registration, close, locations,
 * upload-document, rate and ship services, and turns each business call into one or more service
 * calls. The constructor builds every client once from the environment endpoints. It gives only
 * the rate and ship bindings the configurable send timeout, and attaches validation and optional
 * certification behaviors. Each operation gets a request from a helper object and calls the
 * service through a property that opens the client on demand. It then checks the reply's highest
 * severity with IsValid and maps failures through the MakeOperationFailure overloads, or turns
 * FaultException, WebException and TimeoutException into the program's own exception types.
 * Shipping may first upload images and resolve a hold-at-location id, and rating and shipping both
 * retry once with the home delivery service type when a particular notification code comes back.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using WeltaZo.Core;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using Proxy = WeltaZo.Carriers.Fdx.Fws.V20.Proxy;

namespace dalneNor
{
	/// <summary>
	/// Summary description for WeltaZo.Carriers.Fdx.Services.WebServicesClient.
	/// </summary>
	internal class crq : IDisposable
	{
		/// <summary>
		/// Object accessor to FwsSettings object with user credentials
		/// </summary>
		protected WeltaZo.Integration.DataObjects.Management.FdxAccountProperties mAccountProperties;

		/// <summary>
		/// Object accessor to environment settings
		/// </summary>
		protected cwp.cml mEnvironment;

		/// <summary>
		/// The six client fields are readonly and are created only in the constructor. The service
		/// properties below open them on first use, and Dispose(bool) disposes them.
		/// </summary>
		protected readonly Proxy.Close.ClosePortTypeClient mCloseClient;

		protected readonly Proxy.Location.LocationsPortTypeClient mLocationsClient;

		protected readonly Proxy.Rate.RatePortTypeClient mRateClient;

		protected readonly Proxy.Registration.RegistrationPortTypeClient mRegistrationClient;

		protected readonly Proxy.Ship.ShipPortTypeClient mShipClient;

		protected readonly Proxy.UploadDocument.UploadDocumentPortTypeClient mUploadDocumentClient;

		/// <summary>
		/// Keeps the account properties, which every request helper receives, and reads the
		/// environment once. The clients built here keep those endpoints for the life of the
		/// instance.
		/// </summary>
		public crq(FdxAccountProperties accountProperties)
		{
			mAccountProperties = accountProperties;
			mEnvironment = cwp.cmd.cmj();
			// Transport security with no client credential type means HTTPS with no HTTP-level
			// authentication. This first binding instance is shared by the registration, close,
			// locations and upload clients.
			BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
			// 2147483647 is int.MaxValue, so the binding places effectively no limit on reply
			// size.
			binding.MaxReceivedMessageSize = 2147483647L;

			// setup all service proxies
			mRegistrationClient = new Proxy.Registration.RegistrationPortTypeClient(binding, mEnvironment.cmu.cmI);
			mCloseClient = new Proxy.Close.ClosePortTypeClient(binding, mEnvironment.cmu.cmM);
			mLocationsClient = new Proxy.Location.LocationsPortTypeClient(binding, mEnvironment.cmu.cwy);
			mUploadDocumentClient = new Proxy.UploadDocument.UploadDocumentPortTypeClient(binding, mEnvironment.cmu.cmO);

			// A new binding instance is created so that the SendTimeout set next applies only to
			// the rate and ship clients, not to the four clients above that hold the first
			// binding.
			binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
			binding.MaxReceivedMessageSize = 2147483647L;
			// With FwsSendTimeout missing or not an integer, the timeout is 300 seconds. A setting
			// of 45000 gives 45 seconds because the value is read as milliseconds.
			binding.SendTimeout = TransactionSendTimeout;
			mRateClient = new Proxy.Rate.RatePortTypeClient(binding, mEnvironment.cmu.cmE);
			mShipClient = new Proxy.Ship.ShipPortTypeClient(binding, mEnvironment.cmu.cmK);

			// apply SOAP validation support
			this.mLocationsClient.Endpoint.EndpointBehaviors.Add(new cwp.aHU("Loc", cwp.aHX.hp));
			// Only the locations, rate and ship clients get this behavior. The registration, close
			// and upload clients do not.
			this.mRateClient.Endpoint.EndpointBehaviors.Add(new cwp.aHU("Rate", cwp.aHX.hp));
			this.mShipClient.Endpoint.EndpointBehaviors.Add(new cwp.aHU("Ship", cwp.aHX.hp));

			// UseCertificationListeners is read once here, so a configuration change after
			// construction does not affect an existing instance.
			if (UseCertificationListeners)
			{
				#region Certification Listeners
				mRegistrationClient.Endpoint.EndpointBehaviors.Add(new cwp.cmS(new cwp.cmY()));
				mRateClient.Endpoint.EndpointBehaviors.Add(new cwp.cmS(new cwp.cmZ()));
				mShipClient.Endpoint.EndpointBehaviors.Add(new cwp.cmS(new cwp.cna()));
				mCloseClient.Endpoint.EndpointBehaviors.Add(new cwp.cmS(new cwp.cne()));
				mLocationsClient.Endpoint.EndpointBehaviors.Add(new cwp.cmS(new cwp.cwA()));
				// The upload client is given the same listener type (cne) as the close client.
				mUploadDocumentClient.Endpoint.EndpointBehaviors.Add(new cwp.cmS(new cwp.cne()));
				#endregion
			}
		}

		/// <summary>
		/// Copies the six service fields of the management SiteService into a shipping SiteService
		/// and delegates, so both overloads share one rating path.
		/// </summary>
		public void aEs(string siteName, WeltaZo.Integration.DataObjects.Management.SiteService siteService, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo packageInfo, ref PackageRate packageRate, DateTime shipDate)
		{
			WeltaZo.Integration.DataObjects.Shipping.SiteService tService = new WeltaZo.Integration.DataObjects.Shipping.SiteService
			{
				CarrierServiceCode = siteService.CarrierServiceCode,
				CarrierAbbreviation = siteService.CarrierAbbreviation,
				ServiceLevel = siteService.ServiceLevel,
				ServiceType = siteService.ServiceType,
				ServiceTypeCode = siteService.ServiceTypeCode,
				SiteServiceCode = siteService.SiteServiceCode
			};

			aEs(siteName, tService, shipFrom, shipTo, packageInfo, ref packageRate, shipDate);
		}

		/// <summary>
		/// Rates one package and writes net charges, transit days, zone and weights into
		/// packageRate. The existing object is changed rather than replaced, so the caller must
		/// pass a non-null instance.
		/// </summary>
		public void aEs(string siteName, WeltaZo.Integration.DataObjects.Shipping.SiteService siteService, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo packageInfo, ref PackageRate packageRate, DateTime shipDate)
		{
			// build the operation request
			cpi tRateRequest = new cpi(mEnvironment.cmr, mAccountProperties, siteName, siteService, shipFrom, shipTo, packageInfo, shipDate);

			// call the operation
			Proxy.Rate.RateRequest tRequest = tRateRequest.WS();

			// Only FaultException, WebException and TimeoutException are translated below. Other
			// exceptions, including the ones this block throws itself, propagate unchanged.
			try
			{
				#region Process the response - Base Logic
				// call the service with the message
				Proxy.Rate.RateReply tReply = RateService.getRates(tRequest);

				// if we don't get a fault but reply is null, we have something to say about that
				if (tReply == null)
					throw new cnv();

				// local variable for testing if the error was production down
				if (IsHomeDeliveryRequired(tReply))
				{
					// When the first reply carries notification code 924, the same request object
					// is resent once with the home delivery service type. The second reply is not
					// checked for the code again, so there is at most one retry.
					tRequest.RequestedShipment.ServiceType = "GROUND_HOME_DELIVERY";
					tReply = RateService.getRates(tRequest);

					// if we don't get a fault but reply is null, we have something to say about that
					if (tReply == null)
						throw new cnv();
				}

				// check the severity to see if the call was a success
				if (IsValid<Proxy.Rate.NotificationSeverityType>(tReply.HighestSeverity.ToString()))
				{
					#region Process Reply
					// Only the first rate detail is used. When the array is empty, the 'service
					// not available to destination' error is thrown with the site service code.
					Proxy.Rate.RateReplyDetail tRateDetail = tReply.RateReplyDetails.FirstOrDefault();
					if (tRateDetail == null)
						throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, siteService.SiteServiceCode);

					// Account rates are looked up shipment-level first, then package-level; list
					// rates follow the same order. For example, entries PAYOR_ACCOUNT_PACKAGE
					// 12.50 and PAYOR_LIST_SHIPMENT 15.00 give an account charge of 12.50 and a
					// list charge of 15.00.
					decimal? tAccountNetCharge = GetNetCharge(tRateDetail.RatedShipmentDetails, Proxy.Rate.ReturnedRateType.PAYOR_ACCOUNT_SHIPMENT, Proxy.Rate.ReturnedRateType.PAYOR_ACCOUNT_PACKAGE);
					decimal? tListNetCharge = GetNetCharge(tRateDetail.RatedShipmentDetails, Proxy.Rate.ReturnedRateType.PAYOR_LIST_SHIPMENT, Proxy.Rate.ReturnedRateType.PAYOR_LIST_PACKAGE);

					// A transit-time enum wins over a delivery timestamp. With neither present,
					// ServiceLevel keeps whatever the caller had set. Both dates are cut to the
					// day, so delivery two calendar days after shipDate gives 2 whatever the time
					// of day.
					if (tRateDetail.TransitTimeSpecified)
						packageRate.ServiceLevel = GetTransitDays(tRateDetail.TransitTime);
					else if (tRateDetail.DeliveryTimestampSpecified)
						packageRate.ServiceLevel = ((DateTime)tRateDetail.DeliveryTimestamp).Date.Subtract(shipDate.Date).Days;

					// The zone and billing weight come from the first rated shipment detail,
					// whatever its rate type.
					string tZone = tRateDetail.RatedShipmentDetails[0].ShipmentRateDetail.RateZone;
					Proxy.Rate.Weight tBillWeight = tRateDetail.RatedShipmentDetails[0].ShipmentRateDetail.TotalBillingWeight;

					// billing weight was getting returned incorrectly as actual weight of Dimensional Weights, take the return value that is most important
					decimal tDimWeight = (tBillWeight != null) ? tBillWeight.Value : packageInfo.ActualWeight;

					// set response package rate
					packageRate.NegRate = FirstNonZero(tAccountNetCharge, tListNetCharge);
					// NegRate prefers the account charge and PubRate the list charge, and each
					// falls back to the other when it is missing or not positive. Account null and
					// list 20.00 gives 20.00 for both; both missing gives 0 for both.
					packageRate.PubRate = FirstNonZero(tListNetCharge, tAccountNetCharge);
					// The zone string is converted by App.Shipping.Support.ShipmentHelpers.fr. A null zone is passed through as
					// returned.
					packageRate.Zone = new Zone {ZoneNumber = App.Shipping.Support.ShipmentHelpers.fr(tZone)};
					// DimWeight and ShipWeight both take the billing weight, or the package's
					// actual weight when the reply has none.
					packageRate.PackageWeight = new PackageWeight
					{
						ActualWeight = packageInfo.ActualWeight,
						DimHeight = packageInfo.DimHeight,
						DimLength = packageInfo.DimLength,
						DimWidth = packageInfo.DimWidth,
						DimWeightFactor = 1, //We do not get this from ground web service.
						DimWeight = tDimWeight,
						ShipWeight = tDimWeight
					};
					#endregion
				}
				else
					throw MakeOperationFailure(tReply.Notifications);
				#endregion
			}
			catch (FaultException tex)
			{
				// Appends every non-empty text value found in the fault detail with no separator,
				// so several detail nodes become one run-on string. That string becomes the inner
				// cns exception.
				System.Text.StringBuilder tFaultString = new System.Text.StringBuilder();
				MessageFault tFault = tex.CreateMessageFault();
				if (tFault != null)
				{
					using (XmlDictionaryReader tXmlReader = tFault.GetReaderAtDetailContents())
					{
						while (tXmlReader.Read())
						{
							if (!string.IsNullOrEmpty(tXmlReader.Value))
								tFaultString.Append(tXmlReader.Value);
						}
					}
				}

				// The fixed outer message names the operation; the carrier's detail text travels
				// only in the inner exception.
				throw new cnq("FedEx validation failed. Verify rate details.", new cns(tFaultString.ToString()));
			}
			catch (WebException tex)
			{
				// Transport errors are wrapped with the original exception kept. Timeouts are
				// replaced by cwI without keeping the original.
				throw new cnw(tex);
			}
			catch (TimeoutException)
			{
				throw new cwI();
			}

		}

		/// <summary>
		/// Timeint Conversions
		/// </summary>
		/// <param name="tnt"></param>
		/// <returns></returns>
		protected int GetTransitDays(Proxy.Rate.TransitTimeType tnt)
		{
			// Maps each transit-time enum name to its day count. Any value not listed here returns
			// 9.
			switch (tnt)
			{
				case Proxy.Rate.TransitTimeType.EIGHT_DAYS: return 8;
				case Proxy.Rate.TransitTimeType.EIGHTEEN_DAYS: return 18;
				case Proxy.Rate.TransitTimeType.ELEVEN_DAYS: return 11;
				case Proxy.Rate.TransitTimeType.FIFTEEN_DAYS: return 15;
				case Proxy.Rate.TransitTimeType.FIVE_DAYS: return 5;
				case Proxy.Rate.TransitTimeType.FOUR_DAYS: return 4;
				case Proxy.Rate.TransitTimeType.FOURTEEN_DAYS: return 14;
				case Proxy.Rate.TransitTimeType.NINE_DAYS: return 9;
				case Proxy.Rate.TransitTimeType.NINETEEN_DAYS: return 19;
				case Proxy.Rate.TransitTimeType.ONE_DAY: return 1;
				case Proxy.Rate.TransitTimeType.SEVEN_DAYS: return 7;
				case Proxy.Rate.TransitTimeType.SEVENTEEN_DAYS: return 17;
				case Proxy.Rate.TransitTimeType.SIX_DAYS: return 6;
				case Proxy.Rate.TransitTimeType.SIXTEEN_DAYS: return 16;
				case Proxy.Rate.TransitTimeType.TEN_DAYS: return 10;
				case Proxy.Rate.TransitTimeType.THIRTEEN_DAYS: return 13;
				case Proxy.Rate.TransitTimeType.THREE_DAYS: return 3;
				case Proxy.Rate.TransitTimeType.TWELVE_DAYS: return 12;
				case Proxy.Rate.TransitTimeType.TWENTY_DAYS: return 20;
				case Proxy.Rate.TransitTimeType.TWO_DAYS: return 2;
				default: return 9;
			}
		}

		/// <summary>
		/// Determine the correct net charge to return based on the returned list of net charges
		/// </summary>
		/// <remarks>
		/// It would be ideal if rating could return all but the list (kind) of rate returns is substantially higher than the 
		/// account amounts since it returns surcharges that don't apply to Ground accounts.  Thus we have to prefer the account
		/// level rates over the list as this is a ground methodology
		/// </remarks>
		/// <param name="result">the rateDetail object from the response</param>
		/// <param name="kind">the kind to prefer</param>
		/// <param name="alt">the alternate if neither exists</param>
		/// <returns></returns>
		protected decimal? GetNetCharge(IEnumerable<Proxy.Rate.RatedShipmentDetail> result, Proxy.Rate.ReturnedRateType kind, Proxy.Rate.ReturnedRateType alt)
		{
			// A null list gives null. The list is searched twice, so a preferred-type entry
			// anywhere in it wins over an alternate-type entry that appears earlier.
			if (result != null)
			{
				Proxy.Rate.RatedShipmentDetail tTarget = result.FirstOrDefault(x => x.ShipmentRateDetail.RateType == kind);
				if (tTarget != null)
					return tTarget.ShipmentRateDetail.TotalNetCharge.Amount;

				Proxy.Rate.RatedShipmentDetail tAlt = result.FirstOrDefault(x => x.ShipmentRateDetail.RateType == alt);
				if (tAlt != null)
					return tAlt.ShipmentRateDetail.TotalNetCharge.Amount;
			}
			return null;
		}

		/// <summary>
		/// Selects the first non-zero Net Charge for a group of values
		/// </summary>
		/// <remarks>
		/// This method is charged with removing the need to set cross account rates to 0.0 for pub or neg.
		/// </remarks>
		/// <param name="values"></param>
		/// <returns></returns>
		protected decimal FirstNonZero(params decimal?[] values)
		{
			// Returns the first value greater than zero, in argument order. Null, zero and
			// negative values are skipped, and 0 is returned if none qualifies. For example,
			// (null, 0, 7.25) gives 7.25 and (-3, null) gives 0.
			if (values != null && values.Length > 0)
			{
				decimal? tNonZeroVal = values.FirstOrDefault(x => x > decimal.Zero);
				if (tNonZeroVal.HasValue && tNonZeroVal.HasValue)
					return tNonZeroVal.Value;
			}
			return decimal.Zero;
		}

		public Proxy.Ship.CompletedShipmentDetail da(Shipment shipment, Package package, string masterTrackingNumber)
		{
			// A single-package shipment sends the package's actual weight as the total weight; a
			// multi-package shipment passes null.
			if (shipment.TotalPackages == 1)
				return da(shipment, package, masterTrackingNumber, package.ActualWeight);
			return da(shipment, package, masterTrackingNumber, null);
		}

		/// <summary>
		/// Builds the ship request and hands it to cpp.cpw. It uploads images when electronic trade
		/// documents are requested and resolves a hold-at-location id, then calls processShipment.
		/// The id lookup must come before the call because cwR writes the id into the request.
		/// </summary>
		public Proxy.Ship.CompletedShipmentDetail da(Shipment shipment, Package package, string masterTrackingNumber, decimal? totalWeight)
		{
			cqB tShipmentRequest = new cqB(mEnvironment.cmr, mAccountProperties, shipment, package, masterTrackingNumber, totalWeight);

			Proxy.Ship.ProcessShipmentRequest tRequest = tShipmentRequest.WS();

			// The requested service item is cast with 'as', so an item that is not a shipping
			// SiteService reaches crw.cto as null.
			cpp.cpw(shipment, package, new crw.cto(shipment.SiteName, shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService), tRequest);

			// cnZ catches and logs its own failures, so a failed image upload does not stop the
			// shipment.
			if (HasElectronicTradeDocuments(tRequest))
				cnZ(shipment.ShipmentInfo.SiteAccount);

			if (HasHoldAtLocation(tRequest))
			{
				// get the locid and save to shipment routing
				string tLocId;
				// When the request already carries a LocationId, cwR leaves tLocId null, so
				// nothing is recorded below.
				cwR(tRequest, out tLocId);

				// An empty string here means a location matched but had no id; it is still saved.
				if (tLocId != null)
				{
					// Only the first LocationId reference address is updated. The id is passed to
					// rN.xV.yl even when no such address exists.
					WeltaZo.Integration.DataObjects.Shipping.Address tAddr = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.LocationId);
					if (tAddr != null)
						tAddr.ReferenceNumber = tLocId;

					rN.xV.yl(shipment.InternalShipmentIdentifier, WeltaZo.Integration.DataObjects.Shipping.AddressType.LocationId, tLocId);
				}
			}


			try
			{
				#region Process the response - Base Logic
				// call the service with the message
				Proxy.Ship.ProcessShipmentReply tReply = ShipService.processShipment(tRequest);

				// if we don't get a fault but reply is null, we have something to say about that
				if (tReply == null)
					throw new cnv();

				// local variable for testing if the error was production down
				if (IsHomeDeliveryRequired(tReply))
				{
					// Shipping uses notification code 2502 to trigger its single home-delivery
					// retry, where rating uses 924.
					tRequest.RequestedShipment.ServiceType = "GROUND_HOME_DELIVERY";
					tReply = ShipService.processShipment(tRequest);

					// if we don't get a fault but reply is null, we have something to say about that
					if (tReply == null)
						throw new cnv();
				}

				// check the severity to see if the call was a success
				if (IsValid<Proxy.Ship.NotificationSeverityType>(tReply.HighestSeverity.ToString()) &&
						tReply.CompletedShipmentDetail != null)
				{
					// Reaching here needs both a success severity and a non-null
					// CompletedShipmentDetail; otherwise the notifications become the thrown
					// failure. With certification enabled, a rate request is also sent after a
					// successful ship.
					if (IsCertificationEnabled())
						RequestCertificationRate(shipment, package, masterTrackingNumber, totalWeight, tReply);
					return tReply.CompletedShipmentDetail;
				}
				else
					throw MakeOperationFailure(tReply.Notifications);
				#endregion
			}
			catch (FaultException tex)
			{
				System.Text.StringBuilder tFaultString = new System.Text.StringBuilder();
				MessageFault tFault = tex.CreateMessageFault();
				if (tFault != null)
				{
					using (XmlDictionaryReader tXmlReader = tFault.GetReaderAtDetailContents())
					{
						while (tXmlReader.Read())
						{
							if (!string.IsNullOrEmpty(tXmlReader.Value))
								tFaultString.Append(tXmlReader.Value);
						}
					}
				}

				// Same fault flattening as in rating, with a shipment-specific outer message.
				throw new cnq("FedEx validation failed. Verify shipment details.", new cns(tFaultString.ToString()));
			}
			catch (WebException tex)
			{
				throw new cnw(tex);
			}
			catch (TimeoutException)
			{
				throw new cwI();
			}
		}

		/// <summary>
		/// Returns true if any notification, whatever its severity, has code 2502. A null reply or
		/// notification list gives false.
		/// </summary>
		private bool IsHomeDeliveryRequired(Proxy.Ship.ProcessShipmentReply response)
		{
			if (response != null && response.Notifications != null)
			{
				if (response.Notifications.Any(x => x.Code == "2502"))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true if any notification has code 924, whatever its severity. A null reply or
		/// notification list gives false.
		/// </summary>
		private bool IsHomeDeliveryRequired(Proxy.Rate.RateReply response)
		{
			if (response != null && response.Notifications != null)
			{
				if (response.Notifications.Any(x => x.Code == "924"))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Runs only when the shipment reference's product code equals 'Rate', ignoring case. The
		/// reply is not examined. Because it is called inside da's try block, a fault from this
		/// rate call surfaces from da as a shipment validation failure even though the ship call
		/// succeeded.
		/// </summary>
		private void RequestCertificationRate(Shipment shipment, Package package, string masterTrackingNumber, decimal? totalWeight, Proxy.Ship.ProcessShipmentReply response)
		{
			if (shipment.ShipmentInfo.Reference != null && string.Equals(shipment.ShipmentInfo.Reference.ProductCode, "Rate", System.StringComparison.OrdinalIgnoreCase))
			{
				cpi tRateRequest = new cpi(mEnvironment.cmr, mAccountProperties, shipment, package, masterTrackingNumber, totalWeight);

				Proxy.Rate.RateRequest tRequest = tRateRequest.WS();

				RateService.getRates(tRequest);
			}
		}

		/// <summary>
		/// Compares each requested special-service string with the enum member's name. A null
		/// request, shipment or service block, or an empty type list, gives false.
		/// </summary>
		private bool HasElectronicTradeDocuments(Proxy.Ship.ProcessShipmentRequest request)
		{
			if (request == null || request.RequestedShipment == null)
				return false;
			if (request.RequestedShipment.SpecialServicesRequested == null)
				return false;
			if (request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes == null ||
					request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes.Length == 0)
				return false;

			return request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes.Any(x => x == Proxy.Ship.ShipmentSpecialServiceType.ELECTRONIC_TRADE_DOCUMENTS.ToString());
		}

		/// <summary>
		/// Same checks as above. Contains matches the HOLD_AT_LOCATION name exactly and
		/// case-sensitively.
		/// </summary>
		private bool HasHoldAtLocation(Proxy.Ship.ProcessShipmentRequest request)
		{
			if (request == null || request.RequestedShipment == null)
				return false;
			if (request.RequestedShipment.SpecialServicesRequested == null)
				return false;
			if (request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes == null ||
					request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes.Length == 0)
				return false;

			return request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes.Contains(Proxy.Ship.ShipmentSpecialServiceType.HOLD_AT_LOCATION.ToString());
		}

		/// <summary>
		/// business methods
		/// </summary>
		/// <returns></returns>
		public Proxy.Close.CloseDocument[] cnX()
		{
			// The ground close and SmartPost close requests are both built before any call is
			// made.
			cpd tCloseRequest = new cpd(this.mEnvironment.cmr, mAccountProperties);
			Proxy.Close.GroundCloseWithDocumentsRequest tRequest = tCloseRequest.WS();

			cpf tSmartPCloseRequest = new cpf(this.mEnvironment.cmr, mAccountProperties);
			Proxy.Close.SmartPostCloseRequest tSmartPRequest = tSmartPCloseRequest.WS();

			try
			{
				// Both calls run before the ground reply is checked, and the SmartPost reply is
				// ignored. Only the ground close result decides success, although a fault from
				// either call is translated below.
				Proxy.Close.GroundCloseDocumentsReply tReply = CloseService.groundCloseWithDocuments(tRequest);
				CloseService.smartPostClose(tSmartPRequest);

				if (tReply == null)
					throw new cnv();

				if (IsValid<Proxy.Close.NotificationSeverityType>(tReply.HighestSeverity.ToString()))
					return tReply.CloseDocuments;

				throw MakeOperationFailure(tReply.Notifications);
			}
			catch (FaultException tex)
			{
				System.Text.StringBuilder tFaultString = new System.Text.StringBuilder();
				MessageFault tFault = tex.CreateMessageFault();
				if (tFault != null)
				{
					using (XmlDictionaryReader tXmlReader = tFault.GetReaderAtDetailContents())
					{
						while (tXmlReader.Read())
						{
							if (!string.IsNullOrEmpty(tXmlReader.Value))
								tFaultString.Append(tXmlReader.Value);
						}
					}
				}

				throw new cnq("FedEx validation failed. Verify close details.", new cns(tFaultString.ToString()));
			}
			catch (WebException tex)
			{
				throw new cnw(tex);
			}
			catch (TimeoutException)
			{
				throw new cwI();
			}
		}
		/// <summary>
		/// Requests six close-document types one at a time. siteName and accountNumber are used
		/// only for logging; the requests are built from mAccountProperties and closeDateTime.
		/// </summary>
		public Proxy.Close.CloseDocument[] cR(string siteName, string accountNumber, DateTime closeDateTime)
		{
			cpg tReprintCloseRequest = new cpg(mEnvironment.cmr, mAccountProperties, closeDateTime);
			Proxy.Close.ReprintGroundCloseDocumentsRequest[] tRequests = new Proxy.Close.ReprintGroundCloseDocumentsRequest[] {
					tReprintCloseRequest.WS(Proxy.Close.CloseDocumentType.COD_REPORT),
					tReprintCloseRequest.WS(Proxy.Close.CloseDocumentType.DETAILED_DELIVERY_MANIFEST),
					tReprintCloseRequest.WS(Proxy.Close.CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION),
					tReprintCloseRequest.WS(Proxy.Close.CloseDocumentType.MANIFEST),
					tReprintCloseRequest.WS(Proxy.Close.CloseDocumentType.MULTIWEIGHT_REPORT),
					tReprintCloseRequest.WS(Proxy.Close.CloseDocumentType.OP_950)
				};

			List<Proxy.Close.CloseDocument> tReprintDocs = new List<Proxy.Close.CloseDocument>();
			// Each failing type is logged through cvG.YS.clT and skipped, so the result holds only
			// the documents of types that succeeded. It may be empty, and service errors are never
			// thrown.
			foreach (Proxy.Close.ReprintGroundCloseDocumentsRequest tRequest in tRequests)
			{
				try
				{
					Proxy.Close.GroundCloseDocumentsReply tReply = CloseService.reprintGroundCloseDocuments(tRequest);
					// A null reply is skipped without any log entry.
					if (tReply == null)
						continue;
					else if (IsValid<Proxy.Close.NotificationSeverityType>(tReply.HighestSeverity.ToString()))
						tReprintDocs.AddRange(tReply.CloseDocuments);
					else
					{
						// When there are no notifications, one UNKNOWN entry is logged instead.
						// Notifications with an empty message are not logged.
						if (tReply.Notifications == null)
							cvG.YS.clT(siteName, accountNumber, "UNKNOWN", "No notifications found from FedEx Web Service identifying the failure.");
						else
							foreach (Proxy.Close.Notification tMessage in tReply.Notifications)
							{
								if (tMessage != null && !string.IsNullOrEmpty(tMessage.Message))
								{
									cvG.YS.clT(siteName, accountNumber, tMessage.Severity.ToString(), tMessage.Message);
								}
							}
					}
				}
				catch (FaultException cfex)
				{
					cvG.YS.clT(siteName, accountNumber, "FaultException", cfex.Message);
				}
				catch (WebException cfWex)
				{
					cvG.YS.clT(siteName, accountNumber, "WebException", cfWex.Message);
				}
				catch (TimeoutException cftex)
				{
					cvG.YS.clT(siteName, accountNumber, "TimeoutException", cftex.Message);
				}
			}
			return tReprintDocs.ToArray();
		}

		/// <summary>
		/// Deletes a shipment by tracking number with crj given false for its flag. Otherwise it is
		/// identical to cK, including the 'void details' fault message.
		/// </summary>
		public void cL(WeltaZo.Integration.DataObjects.Shipping.SiteService service, string trackingNumber)
		{
			crj tShipRequest = new crj(mEnvironment.cmr, mAccountProperties, false, service, trackingNumber);
			Proxy.Ship.DeleteShipmentRequest tRequest = tShipRequest.WS();

			try
			{
				Proxy.Ship.ShipmentReply tReply = ShipService.deleteShipment(tRequest);

				if (tReply == null)
					throw new cnv();

				if (IsValid<Proxy.Ship.NotificationSeverityType>(tReply.HighestSeverity.ToString()))
					return;

				throw MakeOperationFailure(tReply.Notifications);
			}
			catch (FaultException tex)
			{
				System.Text.StringBuilder tFaultString = new System.Text.StringBuilder();
				MessageFault tFault = tex.CreateMessageFault();
				if (tFault != null)
				{
					using (XmlDictionaryReader tXmlReader = tFault.GetReaderAtDetailContents())
					{
						while (tXmlReader.Read())
						{
							if (!string.IsNullOrEmpty(tXmlReader.Value))
								tFaultString.Append(tXmlReader.Value);
						}
					}
				}

				throw new cnq("FedEx validation failed. Verify void details.", new cns(tFaultString.ToString()));
			}
			catch (WebException tex)
			{
				throw new cnw(tex);
			}
			catch (TimeoutException)
			{
				throw new cwI();
			}
		}
		/// <summary>
		/// Same as cL except that crj receives true.
		/// </summary>
		public void cK(WeltaZo.Integration.DataObjects.Shipping.SiteService service, string trackingNumber)
		{
			crj tShipRequest = new crj(mEnvironment.cmr, mAccountProperties, true, service, trackingNumber);
			Proxy.Ship.DeleteShipmentRequest tRequest = tShipRequest.WS();

			try
			{
				Proxy.Ship.ShipmentReply tReply = ShipService.deleteShipment(tRequest);

				if (tReply == null)
					throw new cnv();

				if (IsValid<Proxy.Ship.NotificationSeverityType>(tReply.HighestSeverity.ToString()))
					return;

				throw MakeOperationFailure(tReply.Notifications);
			}
			catch (FaultException tex)
			{
				System.Text.StringBuilder tFaultString = new System.Text.StringBuilder();
				MessageFault tFault = tex.CreateMessageFault();
				if (tFault != null)
				{
					using (XmlDictionaryReader tXmlReader = tFault.GetReaderAtDetailContents())
					{
						while (tXmlReader.Read())
						{
							if (!string.IsNullOrEmpty(tXmlReader.Value))
								tFaultString.Append(tXmlReader.Value);
						}
					}
				}

				throw new cnq("FedEx validation failed. Verify void details.", new cns(tFaultString.ToString()));
			}
			catch (WebException tex)
			{
				throw new cnw(tex);
			}
			catch (TimeoutException)
			{
				throw new cwI();
			}
		}
		/// <summary>
		/// Validate the clients credentials
		/// </summary>
		public void cnY()
		{
			try
			{
				// Sends versionCapture and returns normally on a success severity. Unlike the
				// other operations, a fault is rethrown as cns on its own, without the cnq
				// wrapper.
				crh tVersionCaptureRequest = new crh(mEnvironment.cmr, mAccountProperties);
				Proxy.Registration.VersionCaptureRequest tRequest = tVersionCaptureRequest.WS();

				Proxy.Registration.VersionCaptureReply tReply = RegistrationService.versionCapture(tRequest);

				if (tReply == null)
					throw new cnv();

				if (IsValid<Proxy.Ship.NotificationSeverityType>(tReply.HighestSeverity.ToString()))
					return;

				throw MakeOperationFailure(tReply.Notifications);
			}
			catch (FaultException tex)
			{
				System.Text.StringBuilder tFaultString = new System.Text.StringBuilder();
				MessageFault tFault = tex.CreateMessageFault();
				if (tFault != null)
				{
					using (XmlDictionaryReader tXmlReader = tFault.GetReaderAtDetailContents())
					{
						while (tXmlReader.Read())
						{
							if (!string.IsNullOrEmpty(tXmlReader.Value))
								tFaultString.Append(tXmlReader.Value);
						}
					}
				}

				throw new cns(tFaultString.ToString());
			}
			catch (WebException tex)
			{
				throw new cnw(tex);
			}
			catch (TimeoutException)
			{
				throw new cwI();
			}
		}

		/// <summary>
		/// Acts only when the hold-at-location detail has an empty LocationId and a contact
		/// address. It then searches for locations near that address and takes the first one with
		/// hold-at-location capability. The id is written both to locId and back into the request.
		/// </summary>
		public void cwR(Proxy.Ship.ProcessShipmentRequest request, out string locId)
		{
			locId = null;
			if (request == null || request.RequestedShipment == null || request.RequestedShipment.SpecialServicesRequested == null)
				return;
			if (request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail == null)
				return;

			if (string.IsNullOrEmpty(request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationId))
			{
				Proxy.Ship.ContactAndAddress tAddr = request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress;
				if (tAddr != null && tAddr.Address != null)
				{
					cwX tRequest = new cwX(mEnvironment.cmr, mAccountProperties, tAddr.Address);

					Proxy.Location.SearchLocationsRequest tWSRequest = tRequest.WS();

					try
					{
						Proxy.Location.SearchLocationsReply tReply = LocationsService.searchLocations(tWSRequest);


						// ResultsReturned is compared as a string, so only the exact text "0"
						// counts as no results.
						if (tReply != null && IsValid<Proxy.Location.NotificationSeverityType>(tReply.HighestSeverity.ToString()) && tReply.ResultsReturned != "0")
						{
							if (tReply.AddressToLocationRelationships != null)
							{
								foreach (Proxy.Location.AddressToLocationRelationshipDetail tADet in tReply.AddressToLocationRelationships)
								{
									// Locations are sorted nearest first within each address
									// relationship. Relationships are visited in reply order, so a
									// nearer location under a later relationship loses to any
									// match under an earlier one.
									foreach (Proxy.Location.DistanceAndLocationDetail tLDet in tADet.DistanceAndLocationDetails.OrderBy(x => x.Distance.Value))
									{
										if (tLDet.LocationDetail != null && tLDet.LocationDetail.LocationCapabilities != null)
										{
											Proxy.Location.LocationCapabilityDetail tLCapDet = tLDet.LocationDetail.LocationCapabilities.FirstOrDefault(x => x.TransferOfPossessionType == Proxy.Location.LocationTransferOfPossessionType.HOLD_AT_LOCATION);
											if (tLCapDet != null)
											{
												locId = tLDet.LocationDetail.LocationId ?? string.Empty;
												request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationId = locId;
												return;
											}
										}
									}
								}
							}
						}

						// This throw is inside the try, so the catch below receives it and
						// rethrows it wrapped in cwF.
						if (HalLocationNoMatchAction == "Error")
							throw new cwH();
					}
					catch (Exception ex)
					{
						// Under 'Continue', every exception from the search, including faults and
						// timeouts, is swallowed, and the method returns with locId null.
						if (HalLocationNoMatchAction == "Error")
							throw new cwF(ex);
					}
				}
			}
		}

		/// <summary>
		/// Gets images from cpp.cpC, adds each non-empty one, and uploads only when
		/// tImageRequest.crf is true. On a success severity it calls cpp.cpF with the account
		/// number. Every exception, including a failure notification, goes to the account event
		/// logger and is never rethrown.
		/// </summary>
		public void cnZ(AccountIdentifier account)
		{
			// not needed if account is omni
			if (!cpp.cpD(mAccountProperties.FwsAccountNumber))
			{
				try
				{
					var tImages = cpp.cpC();
					// A null or empty image collection ends the method without a service call.
					if (tImages == null || tImages.Count <= 0)
						return;

					// build the operation request
					crc tImageRequest = new crc(this.mEnvironment.cmr, mAccountProperties);
					foreach (KeyValuePair<Proxy.UploadDocument.ImageId, byte[]> tImage in tImages)
					{
						// Images with null or zero-length bytes are skipped.
						if (tImage.Value != null && tImage.Value.Length > 0)
							tImageRequest.crg(tImage.Key, tImage.Value);
					}

					if (!tImageRequest.crf)
						return;

					// build the WS request
					Proxy.UploadDocument.UploadImagesRequest tRequest = tImageRequest.WS();

					// call the operation
					Proxy.UploadDocument.UploadImagesReply tReply = UploadDocumentService.uploadImages(tRequest);

					// if we don't get a fault but reply is null, we have something to say about that
					if (tReply == null)
						throw new cnv();

					// check the severity to see if the call was a success
					if (IsValid<Proxy.UploadDocument.NotificationSeverityType>(tReply.HighestSeverity.ToString()))
						cpp.cpF(mAccountProperties.FwsAccountNumber);
					else
						throw MakeOperationFailure(tReply.Notifications);
				}
				catch (Exception cex)
				{
					// The logged account is built from the identifier argument, not from
					// mAccountProperties.
					WeltaZo.Integration.DataObjects.Management.Account tAccount = new WeltaZo.Integration.DataObjects.Management.Account
					{
						AccountName = account.SiteAccountName,
						AccountNumber = account.SiteAccountNumber,
						CarrierAbbreviation = account.CarrierAbbreviation,
						SiteName = account.SiteName
					};

					App.Shipping.Support.AccountEventLogger tEmailManager = new App.Shipping.Support.AccountEventLogger(tAccount);
					// do not record error exception
					tEmailManager.aY(cex.Message, false);
				}
			}
		}
		/// <summary>
		/// Registration notifications are converted to SimpleNotification, so the severity-based
		/// overload picks the first FAILURE or ERROR entry.
		/// </summary>
		protected virtual WeltaZoException MakeOperationFailure(IEnumerable<Proxy.Registration.Notification> messages)
		{
			if (messages != null && messages.Count() > 0)
			{
				return MakeOperationFailure(messages.Select(x => new SimpleNotification(x.Code, x.Message, x.Severity.ToString())));
			}
			return new cnv();
		}
		protected virtual WeltaZoException MakeOperationFailure(IEnumerable<Proxy.Close.Notification> messages)
		{
			if (messages != null && messages.Count() > 0)
			{
				// Only the first notification is used, whatever its severity. A well-known code
				// gives a WeltaZoException with the resource message and the notification wrapped
				// as cnz. Any other code gives cnz directly, and a null or empty list gives cnv.
				Proxy.Close.Notification tMessage = messages.ElementAt(0);
				if (IsWellKnownError(tMessage.Code))
				{
					MessageKey tKey = GetWellKnownMessageKey(tMessage.Code);
					if (tKey != null)
						return new WeltaZoException(MessageManager.GetMessage(tKey), MessageManager.GetMessageNumber(tKey), new cnz(tMessage));
				}
				return new cnz(tMessage);
			}
			return new cnv();
		}
		protected virtual WeltaZoException MakeOperationFailure(IEnumerable<Proxy.Rate.Notification> messages)
		{
			if (messages != null && messages.Count() > 0)
			{
				// Same pattern as the close overload, with cnx as the wrapper type.
				Proxy.Rate.Notification tMessage = messages.ElementAt(0);
				if (IsWellKnownError(tMessage.Code))
				{
					MessageKey tKey = GetWellKnownMessageKey(tMessage.Code);
					if (tKey != null)
						return new WeltaZoException(MessageManager.GetMessage(tKey), MessageManager.GetMessageNumber(tKey), new cnx(tMessage));
				}
				return new cnx(tMessage);
			}
			return new cnv();
		}
		protected virtual WeltaZoException MakeOperationFailure(IEnumerable<Proxy.Ship.Notification> messages)
		{
			if (messages != null && messages.Count() > 0)
			{
				// Same pattern as the close overload, with cny as the wrapper type.
				Proxy.Ship.Notification tMessage = messages.ElementAt(0);
				if (IsWellKnownError(tMessage.Code))
				{
					MessageKey tKey = GetWellKnownMessageKey(tMessage.Code);
					if (tKey != null)
						return new WeltaZoException(MessageManager.GetMessage(tKey), MessageManager.GetMessageNumber(tKey), new cny(tMessage));
				}
				return new cny(tMessage);
			}
			return new cnv();
		}
		protected virtual WeltaZoException MakeOperationFailure(IEnumerable<SimpleNotification> items)
		{
			if (items != null && items.Count() > 0)
			{
				// Returns a failure for the first FAILURE or ERROR entry. With none, the first
				// entry's severity and message are used: [NOTE 'a', WARNING 'b'] gives 'Severity:
				// NOTE Message: a'.
				foreach (SimpleNotification tItem in items)
				{
					if (IndicatesFailure(tItem.Severity))
						return MakeOperationFailure(tItem.Code, tItem.Message);
				}
				// otherwise make a basic request no matter what it is.
				return MakeOperationFailure(items.ElementAt(0).Severity, items.ElementAt(0).Message);
			}
			return new cnv();
		}
		protected virtual WeltaZoException MakeOperationFailure(string severity, string message)
		{
			// A null severity prints as N/A and a null message prints as empty text.
			return new cnu(string.Format("Severity: {0} Message: {1}", severity ?? "N/A", message));
		}
		protected virtual WeltaZoException MakeOperationFailure(IEnumerable<Proxy.UploadDocument.Notification> messages)
		{
			if (messages != null && messages.Count() > 0)
			{
				// Same pattern as the close overload, with cnB as the wrapper type.
				Proxy.UploadDocument.Notification tMessage = messages.ElementAt(0);
				if (IsWellKnownError(tMessage.Code))
				{
					MessageKey tKey = GetWellKnownMessageKey(tMessage.Code);
					if (tKey != null)
						return new WeltaZoException(MessageManager.GetMessage(tKey), MessageManager.GetMessageNumber(tKey), new cnB(tMessage));
				}
				return new cnB(tMessage);
			}
			return new cnv();
		}
		protected virtual bool IsWellKnownError(string code)
		{
			// A code counts as well known exactly when GetWellKnownMessageKey maps it, so adding a
			// code there updates every typed overload.
			return GetWellKnownMessageKey(code) != null;
		}
		protected virtual MessageKey GetWellKnownMessageKey(string code)
		{
			// Codes 8403 and 8404 both map to the Saturday-delivery message. A well-known code
			// yields a WeltaZoException with the carrier notification as its inner exception.
			if (!string.IsNullOrEmpty(code) && (code == "8403" || code == "8404"))
				return (MessageKeys.Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceAndDestination);

			return null;
		}
		/// <summary>
		/// Severity-free holder that lets registration notifications use the string-based failure
		/// logic.
		/// </summary>
		protected class SimpleNotification
		{
			#region Data Members
			private string mCode;
			private string mMessage;
			private string mSeverity;
			#endregion

			#region Constructors
			public SimpleNotification(string code, string message, string severity)
			{
				Code = code;
				Message = message;
				Severity = severity;
			}
			#endregion
			#region Properties
			public string Code
			{
				get { return mCode; }
				set { mCode = value; }
			}

			public string Message
			{
				get { return mMessage; }
				set { mMessage = value; }
			}

			public string Severity
			{
				get { return mSeverity; }
				set { mSeverity = value; }
			}
			#endregion
		}
		#region WCF Additional Configurables
		private string HalLocationNoMatchAction
		{
			get
			{
				// Read from configuration on every access. The comparison ignores case, and a
				// missing key or any value other than Error or Continue gives "Continue".
				string tError = ConfigurationManager.AppSettings["FwsHalLocationNoMatch"];
				if (!string.IsNullOrEmpty(tError))
				{
					if (string.Compare(tError, "Continue", true) == 0)
						return "Continue";
					if (string.Compare(tError, "Error", true) == 0)
						return "Error";
				}
				return "Continue";
			}
		}
		#endregion

		#region Overrides
		protected virtual TimeSpan TransactionSendTimeout
		{
			get
			{
				// The setting is read as milliseconds; 90000 gives 90 seconds. The property is
				// virtual and read in the constructor, so an override runs before a derived
				// class's constructor body.
				string tTimeout = ConfigurationManager.AppSettings["FwsSendTimeout"];
				int temp;
				if (!string.IsNullOrEmpty(tTimeout) && (int.TryParse(tTimeout, out temp)))
					return new TimeSpan(0, 0, 0, 0, temp);
				return new TimeSpan(0, 0, 300);
			}
		}
		protected virtual bool IsValid<T>(string highestSeverity) where T : struct
		{
			T result;
			// True only when T is an enum, the string parses as one of its values ignoring case,
			// and it is SUCCESS, WARNING or NOTE. For example, "warning" passes, while "ERROR" or
			// "FAILURE" fail.
			return typeof(T).IsEnum && Enum.TryParse(highestSeverity, true, out result) && IndicatesSuccess(highestSeverity);
		}
		protected virtual bool IndicatesSuccess(string value)
		{
			if (!string.IsNullOrEmpty(value))
			{
				// Upper-casing makes the match case-insensitive; null or empty is never a success.
				string tValueCaps = value.ToUpper();
				if (tValueCaps == "SUCCESS" ||
						tValueCaps == "WARNING" ||
						tValueCaps == "NOTE")
					return true;
			}

			return false;
		}
		protected virtual bool IndicatesFailure(string value)
		{
			if (!string.IsNullOrEmpty(value))
			{
				// Only FAILURE and ERROR count as failure, so WARNING or NOTE entries fall through
				// to the first-entry fallback.
				string tValueCaps = value.ToUpper();
				if (tValueCaps == "FAILURE" ||
						tValueCaps == "ERROR")
					return true;
			}

			return false;
		}
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Dispose of all objects managed by this class
		/// </summary>
		public void Dispose()
		{
			// Suppressing finalization after a full dispose means the finalizer will not run
			// Dispose(false) later.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose of all objects managed by this class
		/// </summary>
		/// <param name="disposing">If this was called by IDisposable.Dispose(), we want to 
		/// manually clean up our objects. Always clean up unmanaged resources.</param>
		public void Dispose(bool disposing)
		{
			// m_disposed makes repeated calls skip the client disposal. When called from the
			// finalizer (disposing false), the managed clients are left alone.
			if (!m_disposed)
			{
				// If disposing equals true, dispose all managed 
				// and unmanaged resources.
				if (disposing)
				{
					// Each empty using block just calls Dispose on the client; a null client is
					// skipped.
					using (mCloseClient) { }
					using (mLocationsClient) { }
					using (mRateClient) { }
					using (mRegistrationClient) { }
					using (mShipClient) { }
					using (mUploadDocumentClient) { }
				}
			}
			m_disposed = true;
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~crq()
		{
			Dispose(false);
		}
		#endregion
		#region Assistive Methods
		/// <summary>
		/// Accessor to WS - ensures connection up
		/// </summary>
		protected Proxy.Close.ClosePortTypeClient CloseService
		{
			get
			{
				if (mCloseClient != null)
				{
					// Every service call goes through one of these properties, which calls Open
					// unless the client is already Opening or Opened, so the first call after
					// construction opens it.
					if (mCloseClient.State != System.ServiceModel.CommunicationState.Opening && mCloseClient.State != System.ServiceModel.CommunicationState.Opened)
						mCloseClient.Open();
				}
				return mCloseClient;
			}
		}
		protected Proxy.Location.LocationsPortTypeClient LocationsService
		{
			get
			{
				if (mLocationsClient != null)
				{
					if (mLocationsClient.State != System.ServiceModel.CommunicationState.Opening && mLocationsClient.State != System.ServiceModel.CommunicationState.Opened)
						mLocationsClient.Open();
				}
				return mLocationsClient;
			}
		}
		/// <summary>
		/// Accessor to the FedEx WS
		/// </summary>
		protected Proxy.Rate.RatePortTypeClient RateService
		{
			get
			{
				if (mRateClient != null)
				{
					if (mRateClient.State != System.ServiceModel.CommunicationState.Opening && mRateClient.State != System.ServiceModel.CommunicationState.Opened)
						mRateClient.Open();
				}
				return mRateClient;
			}
		}
		/// <summary>
		/// Accessor to the FedEx Reg WS
		/// </summary>
		protected Proxy.Registration.RegistrationPortTypeClient RegistrationService
		{
			get
			{
				if (mRegistrationClient != null)
				{
					if (mRegistrationClient.State != System.ServiceModel.CommunicationState.Opening && mRegistrationClient.State != System.ServiceModel.CommunicationState.Opened)
						mRegistrationClient.Open();
				}
				return mRegistrationClient;
			}
		}
		/// <summary>
		/// Accessor to the FexEx Ship WS
		/// </summary>
		protected Proxy.Ship.ShipPortTypeClient ShipService
		{
			get
			{
				if (mShipClient != null)
				{
					if (mShipClient.State != System.ServiceModel.CommunicationState.Opening && mShipClient.State != System.ServiceModel.CommunicationState.Opened)
						mShipClient.Open();
				}
				return mShipClient;
			}
		}
		protected Proxy.UploadDocument.UploadDocumentPortTypeClient UploadDocumentService
		{
			get
			{
				if (this.mUploadDocumentClient != null)
				{
					if (this.mUploadDocumentClient.State != System.ServiceModel.CommunicationState.Opening && this.mUploadDocumentClient.State != System.ServiceModel.CommunicationState.Opened)
						this.mUploadDocumentClient.Open();
				}
				return this.mUploadDocumentClient;
			}
		}
		#endregion
		#region Certification Support
		private static bool UseCertificationListeners
		{
			get
			{
				// Static, and consulted only when an instance is constructed.
				if (cwp.cwz.Qu)
					return true;

				if (IsCertificationEnabled())
					return true;

				return false;
			}
		}
		private static bool IsCertificationEnabled()
		{
			// Takes the first certification entry whose abbreviation is FDX, ignoring case.
			// Certification is on only when that entry exists and is enabled. It is queried on
			// every call, including once per successful shipment in da.
			CertificationInfo tCertInfo = WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("FDX", System.StringComparison.CurrentCultureIgnoreCase));

			if (tCertInfo != null && tCertInfo.Enabled)
				return true;
			return false;
		}
		#endregion

		/// <summary>
		/// Becomes true after the first Dispose(bool) call, whatever the argument.
		/// </summary>
		private bool m_disposed = false;
	}
}
