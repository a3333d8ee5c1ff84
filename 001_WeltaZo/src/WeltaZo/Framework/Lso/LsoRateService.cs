using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;
using LsoServiceSupport;
using bVg;
using WeltaZo.Carriers.Lso.PartnerShippingServices.Pricing;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using Fz;
using LogMessageDelegate = LsoServiceSupport.LogMessageInspector.LogMessageDelegate;

namespace WeltaZo.Framework.Lso
{
	internal class LsoRateService : IDisposable
	{
		/// <summary>
		/// The account number to get rates for.
		/// </summary>
		protected int AccountNumber;
		/// <summary>
		/// LSO credentials
		/// </summary>
		protected readonly LsoServiceSupport.ServiceCredentials Credentials;

		/// <summary>
		/// The web service
		/// </summary>
		protected PricingServiceSoapClient Client;
		private bool disposed;

		/// <summary>
		/// Account number used for rate lookups when LSO certification is enabled.
		/// </summary>
		protected static readonly int CertificationAccountNumber = 111111;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="credentials"></param>
		/// <param name="accountNumber"> </param>
		public LsoRateService(LsoServiceSupport.ServiceCredentials credentials, string accountNumber)
		{
			Credentials = credentials;
			// When LSO certification is enabled the supplied account number is ignored and the
			// fixed certification account is used instead.
			AccountNumber = GetAccountNumber(accountNumber);

			// Our bindings - have to match configuration EXACTLY (except for the url), we are REQUIRED to use HTTPS
			var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
			binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
			// The send timeout is read once, here at construction, so a changed LsoSendTimeout
			// setting only affects clients created afterwards.
			binding.SendTimeout = TransactionSendTimeout;

			// SSL and ensure we don't need to bypass the cert.
			var address = new EndpointAddress(LsoServiceUrls.PricingServiceUrl);
			Client = new PricingServiceSoapClient(binding, address);

			// Message logging - wraps the whole message
			Client.Endpoint.Behaviors.Add(new LogEndpointBehavior(new LogMessageDelegate(ServiceLogger.WriteLog)));

			// Body logging - wraps the body
			Client.Endpoint.EndpointBehaviors.Add(new TimingEndpointBehavior("Rate", new TimingMessageInspector.LogMessageDelegate(TimingLog.WriteEntry)));

			// The channel is opened eagerly, so an unreachable endpoint or a binding mismatch
			// fails in the constructor rather than on the first rate call.
			Client.Open();
		}

		/// <summary>
		/// Calls the LSO rating service to get available services and pricing for a given request.
		/// </summary>
		/// <param name="service">The service to rate.</param>
		/// <param name="shipFrom">The from address.  Only the zip code is used on this.</param>
		/// <param name="shipTo">The to address.  Only the zip code is used on this.</param>
		/// <param name="package"></param>
		/// <param name="shipDate">The ship date.</param>
		/// <param name="isSimple">Whether to get rates for express/ground shipments.</param>
		/// <returns>Rating Info for the service passed in.</returns>
		public bVf GetRate(CarrierServiceInfo service, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, bool isSimple)
		{
			return GetRate(service, shipFrom, shipTo, package, shipDate, isSimple, null, false);
		}

		/// <summary>
		/// Calls the LSO rating service to get available services and pricing for a given request.
		/// </summary>
		/// <param name="service">The service to rate.</param>
		/// <param name="shipFrom">The from address.  Only the zip code is used on this.</param>
		/// <param name="shipTo">The to address.  Only the zip code is used on this.</param>
		/// <param name="package"></param>
		/// <param name="shipDate">The ship date.</param>
		/// <param name="accessorials"> </param>
		/// <param name="publishRating">Whether this is a client facing rate</param>
		/// <param name="isSimple">Whether to get rates for express/ground shipments.</param>
		/// <returns>Rating Info for the service passed in.</returns>
		public bVf GetRate(CarrierServiceInfo service, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, bool isSimple,
			App.Shipping.Support.ShipmentReferenceLookup accessorials, bool publishRating)
		{
			var request = new EstimatePriceRequest();

			// property setup
			request.AuthenticationInfo = new AuthenticationContext { Username = Credentials.Username, Password = Credentials.Password };

			request.Customer = new CustomerContext();
			// A published (client facing) rate sends account 0 so the service prices without this
			// account's terms.
			request.Customer.AccountNumber = publishRating ? 0 : AccountNumber;

			// A missing declared value is sent as 0, meaning no additional insurance is requested.
			request.DeclaredValue = package.DeclaredValue ?? 0;
			request.FromZipCode = FormatZip(shipFrom.Zip);

			request.Height = package.DimHeight;

			request.Hippa = false; //Not used

			request.Length = package.DimLength;

			request.LsoSuppliesUsed = false; //Not used

			request.Pickup = false; //Not used

			// An unknown residential flag is treated as commercial, so no residential fee is
			// quoted.
			request.ResidentialDelivery = shipTo.IsResidential ?? false;

			request.ServiceType = GetServiceType(service);
			request.ShipDate = shipDate;

			request.SignatureRequirement = GetSignatureRequirement(accessorials);

			request.ToCountry = WeltaZo.Carriers.Lso.PartnerShippingServices.Pricing.Country.UnitedStates;
			request.ToZipCode = FormatZip(shipTo.Zip);

			request.Weight = package.ActualWeight;

			request.Width = package.DimWidth;

			request.UseSimplePricing = isSimple;

			try
			{
				var rateResponse = new bVf();
				EstimatePriceResponse serviceResponse = Client.EstimatePrice(request);

				// A null response yields an empty result with no charges rather than an exception.
				if (serviceResponse != null)
				{
					rateResponse.aEA = serviceResponse.TotalCharge;
					// Billed weight is the actual weight rounded up to a whole unit, e.g. 3.2
					// becomes 4; dimensional weight is not considered here.
					rateResponse.aQN = (int?)Math.Ceiling(package.ActualWeight);

					// LSO is missing the failure message stuff, but if the service fails
					// it will die with a way better message...

					rateResponse.aYl = serviceResponse.ExpectedDeliveryDate;
					rateResponse.Nm = serviceResponse.Zone;

					// Surcharges must be populated after TotalCharge is known, because the base
					// charge is derived from it.
					PopulateAdditionalCharges(rateResponse, serviceResponse);
				}

				return rateResponse;
			}
			catch (FaultException e)
			{
				// FaultException must be caught before the general Exception handler, or carrier
				// fault details would be lost.
				MessageFault fault = e.CreateMessageFault();
				if (!fault.HasDetail)
				{
					throw new WeltaZoFaultException("LSO Rating failed with an unknown response", 903, e);
				}

				var element = fault.GetDetail<XmlElement>();
				string code = GetElementText(element, "code");
				string action = GetElementText(element, "action");

				if (!string.IsNullOrEmpty(code))
				{
					// Code 601120 is turned into the localized "service not available to
					// destination" message; every other coded fault surfaces the raw code and
					// action text.
					if (code.Equals("601120"))
					{
						throw new WeltaZoRuleException(MessageManager.GetMessage(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination,
							service.ServiceCode), 903, e);
					}
					else
					{
						throw new WeltaZoRuleException(string.Format("{0}: {1}(LSO)", code, action), 903, e);
					}
				}
				else
				{
					throw new WeltaZoFaultException("LSO Rating failed with an unknown response", 903, e);
				}
			}
			catch (Exception e)
			{
				// Timeouts get their own exception type so callers can tell them apart from
				// carrier errors.
				if (e is TimeoutException)
				{
					throw new ExternalCarrierTimeoutDataAccessException("External carrier timeout (LSO)");
				}

				throw new WeltaZoFaultException("LSO operation failed with an unknown response", 903, e);
			}
		}

		/// <summary>
		/// Populates additional charges.
		/// </summary>
		/// <param name="results"> </param>
		/// <param name="rateResponse"> </param>
		protected void PopulateAdditionalCharges(bVf results, EstimatePriceResponse rateResponse)
		{
			// A fresh dictionary is created on each call, so the keys are added only once and Add
			// cannot throw on duplicates.
			results.bUT = new Dictionary<string, decimal>();
			results.bUT.Add("Declared Value", rateResponse.AdditionalInsuranceCharge);
			results.bUT.Add("Fuel Surcharge", rateResponse.FuelSurcharge);
			results.bUT.Add("Remote Delivery Area Surcharge", rateResponse.RemoteDeliveryFee);
			results.bUT.Add("Residential Delivery", rateResponse.ResidentialDeliveryFee);
			results.bUT.Add("Signature Required", rateResponse.SignatureFee);

			// The base charge is the total minus every listed surcharge, e.g. total 25.00 with
			// fuel 2.00 and residential 3.00 gives 20.00.
			results.aFl = rateResponse.TotalCharge - results.bUT.Sum(x => x.Value);

		}

		/// <summary>
		/// Turns the service abbreviations in LSO settings XML files into LSO service types.
		/// </summary>
		/// <param name="info"> </param>
		/// <returns></returns>
		protected static ServiceType GetServiceType(CarrierServiceInfo info)
		{
			// Matching is case sensitive; an abbreviation outside this list throws, carrying both
			// the service name and its code.
			switch (info.ServiceTypeCode)
			{
				case "C":
					return ServiceType.ECommerce;

				case "E":
					return ServiceType.PriorityEarly;

				case "B":
					return ServiceType.PriorityBasic;

				case "G":
					return ServiceType.GroundEarly;

				case "2":
					return ServiceType.Priority2ndDay;

				case "N":
					return ServiceType.PriorityNoon;

				case "S":
					return ServiceType.PrioritySaturday;

				case "V":
					return ServiceType.LSOPlus;

				case "M":
					return ServiceType.Mexico;

				case "W":
					return ServiceType.GroundBasic;

				default:
					throw new Exception(string.Format("Unknown service type {0} - {1}", info.ServiceCode, info.ServiceTypeCode));
			}
		}

		/// <summary>
		/// Maps the accessorials to the LSO signature requirement.
		/// </summary>
		/// <param name="accessorials"> </param>
		/// <returns></returns>
		protected WeltaZo.Carriers.Lso.PartnerShippingServices.Pricing.Signature GetSignatureRequirement(App.Shipping.Support.ShipmentReferenceLookup accessorials)
		{
			if (accessorials != null)
			{
				// The checks run from strongest to weakest, so when both adult and general
				// signature are present the adult requirement wins.
				if (accessorials.ContainsName("Adult Signature Required"))
				{
					return WeltaZo.Carriers.Lso.PartnerShippingServices.Pricing.Signature.Adult;
				}

				if (accessorials.ContainsName("Signature Required"))
				{
					return WeltaZo.Carriers.Lso.PartnerShippingServices.Pricing.Signature.General;
				}

				// A signature release maps to no signature, the same as having no signature
				// accessorial at all.
				if (accessorials.ContainsName("Signature Release"))
				{
					return WeltaZo.Carriers.Lso.PartnerShippingServices.Pricing.Signature.None;
				}
				return WeltaZo.Carriers.Lso.PartnerShippingServices.Pricing.Signature.None;
			}
			return WeltaZo.Carriers.Lso.PartnerShippingServices.Pricing.Signature.None;
		}

		/// <summary>
		/// Configures or gets an account number to use for rate lookups
		/// </summary>
		/// <param name="accountNumber"></param>
		protected static int GetAccountNumber(string accountNumber)
		{
			if (IsCertificationEnabled())
			{
				return CertificationAccountNumber;
			}
			// The second argument is the fallback used when the account number text cannot be
			// converted.
			return App.Shipping.Support.ShipmentHelpers.fr(accountNumber, 0);
		}

		/// <summary>
		/// Strips down zip to five digits
		/// </summary>
		/// <param name="zip"></param>
		protected static string FormatZip(string zip)
		{
			// Null or empty input becomes an empty string, and ZIP+4 input such as "12345-6789" is
			// cut to "12345".
			if (!string.IsNullOrEmpty(zip))
			{
				if (zip.Length > 5)
				{
					return zip.Substring(0, 5);
				}
				return zip;
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets the inner text of the first element with the given tag.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="tag"></param>
		/// <returns></returns>
		protected static string GetElementText(XmlElement element, string tag)
		{
			if (element != null)
			{
				XmlNodeList nodeList = element.GetElementsByTagName(tag);

				if (nodeList != null && nodeList.Count > 0)
				{
					// Only the first matching element is read, and the search covers descendants
					// at any depth.
					return nodeList[0].InnerText;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// So you can declare the service call timeout in the manifest instead of the Admin console.
		/// </summary>
		protected virtual TimeSpan TransactionSendTimeout
		{
			get
			{
				string setting = ConfigurationManager.AppSettings["LsoSendTimeout"];
				int timeoutMilliseconds;
				if (!string.IsNullOrEmpty(setting) && int.TryParse(setting, out timeoutMilliseconds))
				{
					// The setting is in milliseconds, so "60000" means one minute; a value that is
					// missing or not a number falls back to 300 seconds.
					return new TimeSpan(0, 0, 0, 0, timeoutMilliseconds);
				}

				// 5 min by default
				return new TimeSpan(0, 0, 300);
			}
		}

		/// <summary>
		/// Whether LSO certification is enabled, in which case the certification account number is used.
		/// </summary>
		protected static bool IsCertificationEnabled()
		{
			CertificationInfo carrierCertification = WeltaZoConfig.GetCertificationInfo()
				.SingleOrDefault(c => c.Abbreviation.Equals("LSO", StringComparison.CurrentCultureIgnoreCase));
			if (carrierCertification != null && carrierCertification.Enabled)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Correctly implements the Dispose method
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Implements Dispose
		/// </summary>
		/// <param name="disposing"></param>
		public void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					// The empty using block disposes the client exactly once, guarded by the
					// disposed flag.
					using (Client)
					{ }
				}
			}

			disposed = true;
		}
	}
}
