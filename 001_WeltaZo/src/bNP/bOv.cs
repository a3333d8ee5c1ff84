/*
 * Rates one package against the PBI rating API for a single site service and account, using only
 * values captured by the constructor. GetRate looks up the site, its service and its account, then
 * builds a rate request from the site's origin address, the parcel's size and weight, one rate
 * line and the account's shipment options. It trims envelope dimensions, calls the API, and fills
 * a PackageRate from the first returned rate that matches the requested carrier and service. The
 * protected helpers each derive one part of the request or result, mostly from the service info
 * built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Pbi.Api.Rate.Request;
using RateRequest = WeltaZo.Carriers.Pbi.Api.Rate.Request.RateRequest;
using Response = WeltaZo.Carriers.Pbi.Api.Ship.Response;
using WeltaZo.Core.Resources;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using at;
using WeltaZo.Integration.Resources;

namespace bNP
{
	/// <summary>
	/// Every field is readonly and set once, so an instance can be rated repeatedly, with each
	/// GetRate call sending a fresh request under a new message id.
	/// </summary>
	internal class bOv : WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator
	{
		#region Declarations

		#region Package Weight instance Fields

		/// <summary>
		/// Scale weight in pounds: GetRate multiplies it by 16 to send ounces, so 2.5 becomes
		/// 40.0000 OZ.
		/// </summary>
		private readonly decimal actualWeight;
		/// <summary>
		/// Dimensions are sent in inches, and GetDimension treats all three being zero as
		/// dimensions that were not given.
		/// </summary>
		private readonly int length;
		private readonly int width;
		private readonly int height;

		#endregion

		#region RateRequest instance Fields

		private readonly string carrierAbbreviation;
		private readonly string siteName;
		private readonly string siteServiceCode;
		private readonly string siteAccountName;
		private readonly string siteAccountNumber;
		private readonly string shipToStreetAddress;
		private readonly string shipToCity;
		private readonly string shipToState;
		private readonly string shipToZip;
		private readonly string shipToCountry;
		private readonly decimal declaredValue;
		private readonly bool isResidential;
		private readonly bool isSaturdayDelivery;
		private readonly DateTime shipDate;
		/// <summary>
		/// Decides the carrier, parcel type, dimensions and special services, so most request
		/// fields depend on it.
		/// </summary>
		private readonly PbiCarrier.PbiService serviceInfo;
		#endregion

		#endregion

		#region Constructor

		public bOv
		(
			string siteName,
			string carrierAbbreviation,
			string siteServiceCode,
			string siteAccountName,
			string siteAccountNumber,
			string shipToStreetAddress,
			string shipToCity,
			string shipToState,
			string shipToZip,
			string shipToCountry,
			CountryIsoType countryIsoType,
			decimal actualWeight,
			int length,
			int width,
			int height,
			DateTime shipDate,
			decimal declaredValue,
			bool isResidential,
			bool isSaturdayDelivery
		)
		{
			this.actualWeight = actualWeight;
			this.length = length;
			this.width = width;
			this.height = height;
			this.carrierAbbreviation = carrierAbbreviation;
			this.siteName = siteName;
			this.siteServiceCode = siteServiceCode;
			this.siteAccountName = siteAccountName;
			this.siteAccountNumber = siteAccountNumber;
			this.shipDate = shipDate;
			this.shipToStreetAddress = shipToStreetAddress;
			this.shipToCity = shipToCity;
			this.shipToState = shipToState;
			this.shipToZip = shipToZip;
			this.shipToCountry = shipToCountry;
			this.declaredValue = declaredValue;
			this.isResidential = isResidential;
			this.isSaturdayDelivery = isSaturdayDelivery;
			this.serviceInfo = new PbiCarrier.PbiService(siteName, siteServiceCode);
		}

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		/// <summary>
		/// Estimates the billable weight without calling the API by rounding up to a whole pound,
		/// so 1.2 becomes 2. GetRate instead prefers the weight the API returns.
		/// </summary>
		public PackageWeight GetShipWeight()
		{
			return new PackageWeight
			{
				ActualWeight = this.actualWeight, 
				DimLength = this.length, 
				DimWidth = this.width, 
				DimHeight = this.height, 
				ShipWeight = Math.Ceiling(this.actualWeight)
			};
		}

		public PackageRate GetRate()
		{
			// The site is looked up by name through eA, and its address supplies the origin and
			// the recipient contact name.
			WeltaZo.Integration.Managers.Site siteAccount = at.dD.dK.eA(this.siteName);

			// A missing site service throws NotFound before any account lookup is done.
			SiteService siteService = siteAccount.FindWSService(this.siteServiceCode);
			if (siteService == null)
			{
				throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Site Service");
			}

			Account account = siteAccount.GetAccountByIdentifier(this.carrierAbbreviation, this.siteAccountName, this.siteAccountNumber);
			// Only PBI account properties are accepted, and any other type or a missing one throws
			// a RatingException with the Required message.
			PbiAccountProperties props = account.AccountProperties.Item as PbiAccountProperties;
			if (props == null)
			{
				throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PbiAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}

			Country country = RatingLookups.CountryLookup.ResolveCountry(this.shipToCountry);
			// Computed once because the same value is sent in the request and is later used to
			// filter the returned rates.
			string carrier = GetCarrier();

			// The origin country is fixed to US, the induction postal code is sent only when it is
			// not blank, and the recipient name falls back to a fixed string when the site has no
			// contact name.
			RateRequest req = new RateRequest
			{
				FromAddress = new FromAddress
				{
					AddressLines = new List<string>() { siteAccount.SiteAddress.AddressLine1 },
					CountryCode = "US",
					PostalCode = siteAccount.SiteAddress.PostalCode
				},
				Parcel = new Parcel {
					Dimension = GetDimension(), 					
					Weight = new Weight
					{
						UnitOfMeasurement = "OZ",
						Amount = Math.Round(this.actualWeight * 16m, 4)
					}
				},
				Rates = new List<Rate>() { new Rate
				  {
					  Carrier = carrier,
					  ServiceId = this.serviceInfo.GenericServiceType,
					  ParcelType = GetParcelType(),
					  SpecialServices = GetSpecialServices(),
					  InductionPostalCode = !string.IsNullOrWhiteSpace(props.InductionPostalCode) ? props.InductionPostalCode : null
				  }
				},
				ShipmentOptions = GetShipmentOptions(props),
				ToAddress = new ToAddress
				{
					AddressLines = new List<string>() { this.shipToStreetAddress },
					Name = !string.IsNullOrEmpty(siteAccount.SiteAddress.ContactName) ? siteAccount.SiteAddress.ContactName : "DSQR",
					CityTown = this.shipToCity,
					StateProvince = this.shipToState,
					CountryCode = country.IsoAlpha2,
					PostalCode = this.shipToZip
				}
			};

			// Must run after Rates is filled, because it reads the parcel type from the first rate
			// line.
			this.AdjustEnvelopeDimensions(req);

			WeltaZo.Carriers.Pbi.Api.PbiApiClient response = new WeltaZo.Carriers.Pbi.Api.PbiApiClient(props.TransactionMode);
			ShortGuid messageId = new ShortGuid(Guid.NewGuid());

			var res = response.Rate(req, messageId, props.ShipperRatePlan, props.IntegratorCarrierID);

			// A null response, or one with no rates, throws a PbiRuleException.
			if (res == null || res.Rates == null || res.Rates.Count == 0)
			{
				throw new PbiRuleException("No rates available");
			}

			/*
			 * Find the rate that is relavent
			 */
			var matchingRates = res.Rates.Where(x => x.Carrier.Equals(carrier, StringComparison.OrdinalIgnoreCase) && x.ServiceId.Equals(this.serviceInfo.GenericServiceType, StringComparison.OrdinalIgnoreCase));
			// Matches carrier and service id without regard to case, and an empty match is
			// reported as the service not being available to the destination.
			if (matchingRates == null || matchingRates.Count() == 0)
			{
				throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, siteService.SiteServiceCode);
			}

			// The first matching rate supplies the negotiated rate, published rate, zone and
			// service level, while the ship weight comes from the parcel weight in the response.
			return new PackageRate
			{
				AccountIdentifier = new AccountIdentifier
				{
					CarrierAbbreviation = siteService.CarrierAbbreviation,
					SiteAccountName = account.AccountName,
					SiteAccountNumber = account.AccountNumber,
					SiteName = this.siteName
				},
				IsFreightRate = false,
				PackageWeight = new PackageWeight
				{
					ActualWeight = this.actualWeight,
					DimLength = this.length,
					DimWidth = this.width,
					DimHeight = this.height,
					ShipWeight = this.GetShipWeight(res.Parcel, this.actualWeight)
				},
				NegRate = GetNegotiatedRate(matchingRates.ElementAt(0)),
				PubRate = Convert.ToDecimal(matchingRates.ElementAt(0).TotalCarrierCharge),
				Zone = new Zone
				{
					ZoneNumber = App.Shipping.Support.ShipmentHelpers.fr(matchingRates.ElementAt(0).DestinationZone)
				},
				ServiceLevel = this.GetServiceLevel(matchingRates.ElementAt(0)),
				SiteName = this.siteName,
				ShipDate = this.shipDate,
				SiteServiceCode = this.siteServiceCode,
				SiteServiceDescription = siteService.SiteServiceDescription,
				CarrierAbbreviation = siteService.CarrierAbbreviation,
				CarrierServiceCode = siteService.CarrierServiceCode,
				CarrierServiceDescription = siteService.CarrierServiceDescription
			};
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Uses the alternate charge only when it is positive and below the total. With a total of
		/// 10.50 and an alternate of 9.80 it returns 9.80, with an alternate of 0 it returns 10.50,
		/// and a null rate gives 0.
		/// </summary>
		protected decimal GetNegotiatedRate(Response.Rate rate)
		{
			if (rate != null)
			{
				if (rate.AlternateTotalCharge > 0 && rate.AlternateTotalCharge < rate.TotalCarrierCharge)
				{
					return Convert.ToDecimal(rate.AlternateTotalCharge);
				}

				return Convert.ToDecimal(rate.TotalCarrierCharge);
			}

			return decimal.Zero;
		}

		/// <summary>
		/// Adjust dimensions on envelopes
		/// </summary>
		protected void AdjustEnvelopeDimensions(RateRequest request)
		{
			// Does nothing when GetDimension returned null.
			if (request.Parcel != null && request.Parcel.Dimension != null)
			{
				// Envelope types get a width of 0.75 in and letters a height of 0.25 in, replacing
				// whatever GetDimension set.
				if (request.Rates[0].ParcelType == "LGENV" || request.Rates[0].ParcelType == "FLAT")
				{
					request.Parcel.Dimension.Width = 0.75m;
				}

				if (request.Rates[0].ParcelType == "LETTER")
				{
					request.Parcel.Dimension.Height = 0.25m;
				}
			}
		}

		protected string GetCarrier()
		{
			// Returns PBCS for PBS services and USPS for every other service.
			return this.serviceInfo.IsPbsService ? "PBCS" : "USPS";
		}

		protected Dimension GetDimension()
		{
			// All-zero dimensions give null only for the EMI service or when the service omits
			// zero dimensions. Otherwise the zeros are sent, unless a fixed first-class size below
			// applies.
			if (this.length == 0 && this.width == 0 && this.height == 0)
			{
				if (this.serviceInfo.GenericServiceType == "EMI")
				{
					return null;
				}

				if (this.serviceInfo.OmitZeroDimensions)
				{
					return null;
				}
			}

			// First-class flats and letters get fixed sizes no matter what was given: a flat is 15
			// by 0.75 by 12 in and a letter is 11.5 by 0.25 by 6.125 in.
			if (this.serviceInfo.IsFirstClassMailFlat)
			{
				return new Dimension()
				{
					Height = 12,
					Width = 0.75m,
					Length = 15,
					UnitOfMeasurement = "IN"
				};
			}
			
			if (this.serviceInfo.IsFirstClassMailLetter)
			{
				return new Dimension
				{
					Height = 6.125m,
					Width = 0.25m,
					Length = 11.5m,
					UnitOfMeasurement = "IN"
				};
			}			

			return new Dimension
			{
				Height = this.height,
				Width = this.width,
				Length = this.length,
				UnitOfMeasurement = "IN"
			};
		}

		protected decimal GetShipWeight(Response.Parcel p, decimal scaleWeight)
		{
			//protect against carrier returning null response
			if (p == null || p.Weight == null || p.Weight.Amount == 0)
			{
				return Math.Ceiling(scaleWeight);
			}

			// The unit comparison ignores case, and an ounce weight of 40 becomes 2.5 lb at four
			// decimals. Any other unit is returned unconverted.
			if (string.Compare(p.Weight.UnitOfMeasurement, "OZ", true) == 0)
			{
				//convert oz to lb
				return Convert.ToDecimal(Math.Round(p.Weight.Amount / 16d, 4, MidpointRounding.AwayFromZero));
			}

			return Convert.ToDecimal(p.Weight.Amount);
		}

		/// <summary>
		/// Sends the four account identifiers as they are stored, without checking them for null or
		/// empty values.
		/// </summary>
		protected List<ShipmentOption> GetShipmentOptions(PbiAccountProperties props)
		{
			return new List<ShipmentOption> {
				new ShipmentOption { Name = "SHIPPER_ID", Value = props.ShipperID},
				new ShipmentOption { Name = "CLIENT_ID", Value = props.ClientID },
				new ShipmentOption { Name = "CLIENT_FACILITY_ID", Value = props.ClientFacilityID },
				new ShipmentOption { Name = "CARRIER_FACILITY_ID", Value = props.CarrierFacilityID }				
			};
		}

		protected List<SpecialService> GetSpecialServices()
		{
			var results = new List<SpecialService>();

			// Delivery confirmation is requested exactly when the service requires dimensions.
			if (this.serviceInfo.RequiresDimensions())
			{
				var deliveryConfirmation = new SpecialService
				{
					SpecialServiceId = "DelCon",
					InputParameters = null				
				};
			
				results.Add(deliveryConfirmation);
			}

			// Insurance is added only above 100, so a value of exactly 100.00 gets none, while 150
			// is sent as "150.00".
			if (this.declaredValue > 100)
			{
				var insured = new SpecialService
				{
					SpecialServiceId = "Ins",
					InputParameters = new List<InputParameter>
					{
						new InputParameter
						{
							Name = "INPUT_VALUE",
							Value = this.declaredValue.ToString("0.00")
						}
					}
				};

				results.Add(insured);
			}

			return results;
		}

		/// <summary>
		/// The first check that matches wins, so a first-class flat is sent as FLAT even when it is
		/// international. Certified mail is LTR outside US jurisdiction and LETTER inside it, and
		/// everything unmatched is PKG.
		/// </summary>
		protected string GetParcelType()
		{
			if (this.serviceInfo.IsFirstClassMailFlat)
			{
				return "FLAT";
			}
			
			if (this.serviceInfo.IsFirstClassMailFamily)
			{
				return this.serviceInfo.IsInternational ? "LGENV" : "FLAT";
			}
			
			if (this.serviceInfo.Abbreviation == "PBEFCMI")
			{
				return "LGENV";
			}
			
			if (this.serviceInfo.ServiceType == CarrierServiceType.CertifiedMailService)
			{
				return !RatingLookups.CountryLookup.IsUsJurisdiction(this.shipToCountry) ? "LTR" : "LETTER";
			}
			
			if (this.serviceInfo.ServiceType == CarrierServiceType.SoftPack)
			{
				return "SOFTPACK";
			}
			
			return "PKG";
		}

		protected int GetServiceLevel(Response.Rate rate)
		{
			// Returns 0 when there is no rate or no delivery commitment; otherwise the maximum
			// estimated days are passed through fr.
			return rate != null && rate.DeliveryCommitment != null ? App.Shipping.Support.ShipmentHelpers.fr(rate.DeliveryCommitment.MaxEstimatedNumberOfDays) : 0;
		}

		#endregion
	}
}
