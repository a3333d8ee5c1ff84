/*
 * Builds a location search request that asks the carrier's location service for hold-at-location
 * sites near a given address. Either constructor converts its address, whether an integration data
 * object or a ship proxy address, into the location proxy's Address type and stores it with the
 * credentials and account properties. BuildHalRequest then combines those stored values with a
 * fixed service version, a capability filter and a search radius read from application settings.
 * Nothing here sends the request; the class only assembles it.
 */
using System;
using System.Configuration;
using WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Location;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using Address = WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Location.Address;

namespace Pelreto.FedExWebService.SoapLibrary.Services
{
	/// <summary>
	/// FedEx Web Service helper methods for the Hold At Location service.
	/// </summary>
	internal class HoldAtLocationService
	{
		private readonly FwsCredentials _fwsCredentials;
		private readonly FdxAccountProperties _accountProperties;
		/// <summary>
		/// Built once by whichever constructor runs and reused unchanged by every BuildHalRequest
		/// call on this instance.
		/// </summary>
		private readonly Address _requestAddress;


		/// <summary>
		/// Creates a FedEx Web Service helper object for the Hold At Location service.
		/// </summary>
		/// <param name="fwsCredentials">The FedEx Web Service developer credentials.</param>
		/// <param name="accountProperties">The FedEx account properties.</param>
		/// <param name="holdAtLocation">The address to search near.</param>
		public HoldAtLocationService(FwsCredentials fwsCredentials, FdxAccountProperties accountProperties, WeltaZo.Integration.DataObjects.Shipping.Address holdAtLocation)
		{
			_fwsCredentials = fwsCredentials;
			_accountProperties = accountProperties;

			// The country is resolved by lookup inside ConvertCrtAddress, so an unknown country
			// name ends up as US rather than failing here.
			_requestAddress = ConvertCrtAddress(holdAtLocation);
		}


		/// <summary>
		/// Creates a FedEx Web Service helper object for the Hold At Location service.
		/// </summary>
		/// <param name="fwsCredentials">The FedEx Web Service developer credentials.</param>
		/// <param name="accountProperties">The FedEx account properties.</param>
		/// <param name="holdAtLocation">The address to search near.</param>
		public HoldAtLocationService(FwsCredentials fwsCredentials, FdxAccountProperties accountProperties, WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.Address holdAtLocation)
		{
			_fwsCredentials = fwsCredentials;
			_accountProperties = accountProperties;

			// Proxy addresses are copied field by field with no country lookup, unlike the other
			// constructor.
			_requestAddress = ConvertShippingAddress(holdAtLocation);
		}


		///<summary>
		/// Builds a Search Locations request.
		///</summary>
		public SearchLocationsRequest BuildHalRequest()
		{
			// The parent credential comes from the developer credentials and the user credential
			// from the account. The transaction id is the first 7 characters of a new GUID string.
			// The service version is fixed at locs 9.0.0. RETURN_FIRST makes an ambiguous address
			// resolve to one match instead of a list. EffectiveDate is set to the local date at
			// the moment of the call.
			var halRequest = new SearchLocationsRequest
			{
				WebAuthenticationDetail = new WebAuthenticationDetail()
				{
					ParentCredential = new WebAuthenticationCredential() { Key = _fwsCredentials.ParentKey, Password = _fwsCredentials.ParentPassword },
					UserCredential = new WebAuthenticationCredential() { Key = _accountProperties.FwsUserKey, Password = _accountProperties.FwsUserPwd },
				},
				ClientDetail = new ClientDetail()
				{
					AccountNumber = _accountProperties.FwsAccountNumber,
					MeterNumber = _accountProperties.MeterNumber,
					Region = ExpressRegionCode.US,
					RegionSpecified = true,
				},
				TransactionDetail = new TransactionDetail
				{
					CustomerTransactionId = System.Guid.NewGuid().ToString().Substring(0, 7),
				},
				Version = new VersionId { ServiceId = "locs", Major = 9, Intermediate = 0, Minor = 0 },
				MultipleMatchesAction = MultipleMatchesActionType.RETURN_FIRST,
				MultipleMatchesActionSpecified = true,
				LocationsSearchCriterion = LocationsSearchCriteriaType.ADDRESS,
				LocationsSearchCriterionSpecified = true,

				Constraints = new SearchLocationConstraints()
				{
					RadiusDistance = new Distance
					{
						Value = SearchRadius,
						ValueSpecified = true,
						Units = DistanceUnits.MI,
						UnitsSpecified = true
					},

					RequiredLocationCapabilities = new LocationCapabilityDetail[]
					{
						new LocationCapabilityDetail
						{
							// This is the only capability listed, so results are limited to
							// locations that accept hold-at-location transfers.
							TransferOfPossessionType = LocationTransferOfPossessionType.HOLD_AT_LOCATION,
							TransferOfPossessionTypeSpecified = true
						}		
					}
				},
				EffectiveDate = DateTime.Today,
				EffectiveDateSpecified = true,
				Address = _requestAddress
			};


			return halRequest;
		}


		#region Helper Methods

		/// <summary>
		/// Copies the six address fields directly, so a null country code in the ship address stays
		/// null in the request.
		/// </summary>
		private Address ConvertShippingAddress(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.Address shipRequestAddress)
		{
			var halAddress = new Address 
				{ 
					StreetLines = shipRequestAddress.StreetLines,
					City = shipRequestAddress.City,
					StateOrProvinceCode = shipRequestAddress.StateOrProvinceCode,
					PostalCode = shipRequestAddress.PostalCode,
					CountryCode = shipRequestAddress.CountryCode,
					CountryName = shipRequestAddress.CountryName
				};

			return halAddress;
		}


		private Address ConvertCrtAddress(WeltaZo.Integration.DataObjects.Shipping.Address referenceAddress)
		{
			// The lookup uses CountryName only. A null result makes both country fields below
			// default to the United States.
			var referenceCountry = CountriesPlacesService.GetCountryByNameOrCode(referenceAddress.CountryName);

			var halAddress = new Address 
			{
				StreetLines = new string[] { referenceAddress.AddressLine1, referenceAddress.AddressLine2 ?? string.Empty, referenceAddress.AddressLine3 ?? string.Empty },
				City = referenceAddress.City,
				StateOrProvinceCode = referenceAddress.State,
				PostalCode = referenceAddress.PostalCode,
				CountryCode = referenceCountry == null ? "US" : referenceCountry.IsoAlpha2,
				CountryName = referenceCountry == null ? "United States" : referenceCountry.CountryName
			};
			return halAddress;
		}

		#endregion


		#region Properties

		/// <summary>
		/// Reads the app setting on every access, so a config change takes effect on the next built
		/// request. For example, "5" yields a 5 mile radius, while a missing, empty or unparseable
		/// value falls back to 0.03125. The request pairs this value with miles.
		/// </summary>
		private decimal SearchRadius
		{
			get
			{
				var halDistanceString = ConfigurationManager.AppSettings["FwsHalDistanceToSearch"];

				decimal halDistance;

				//If we can't parse the distance, we'll fall back to the default.
				if (!string.IsNullOrEmpty(halDistanceString) && decimal.TryParse(halDistanceString, out halDistance))
				{
					return halDistance;
				}

				return 0.03125m;
			}
		}
		#endregion
	}
}
