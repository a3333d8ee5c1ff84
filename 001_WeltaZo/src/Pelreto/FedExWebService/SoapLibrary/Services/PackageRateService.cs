using System;

using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using SiteService = WeltaZo.Integration.DataObjects.Management.SiteService;
using AccountIdentifier = WeltaZo.Integration.DataObjects.Rating.AccountIdentifier;

namespace Pelreto.FedExWebService.SoapLibrary.Services
{
	/// <summary>
	/// Wrapper class used to calculate package rates.
	/// </summary>
	internal class PackageRateService : WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator
	{
		private readonly PackageInfo _packageInfo;
		private readonly DateTime _shipDate;
		private readonly string _siteName;
		private readonly AccountIdentifier _accountIdentifier;
		private readonly FdxAccountProperties _accountProperties;
		private readonly SiteService _siteService;
		private readonly AddressInfo _originAddress;
		private readonly AddressInfo _destinationAddress;
		private PackageRate _packageRate;
		protected readonly LN.WeightCalculator _shippingWeightService;

		/// <summary>
		/// Initializes a new instance of the <see cref="PackageRateService"/> class.
		/// </summary>
		/// <remarks>
		/// Use methods in this class to wrap common Guided Rating methods.
		/// </remarks>
		/// <param name="siteName">Site name used for rating.</param>
		/// <param name="siteServiceCode">Site Service Code used for rating.</param>
		/// <param name="carrierAbbreviation">Carrier Abbreviation used for rating.</param>
		/// <param name="siteAccountName">Site Account Name used for rating.</param>
		/// <param name="siteAccountNumber">Site Account Number used for rating.</param>
		/// <param name="shipToStreetAddress">Destination Street Address Line 1 used for rating.</param>
		/// <param name="shipToCity">Destination City used for rating.</param>
		/// <param name="shipToState">Destination State used for rating.</param>
		/// <param name="shipToZip">Destination Zip Code used for rating.</param>
		/// <param name="shipToCountry">Destination Country used for rating.</param>
		/// <param name="originCountry">Origin Country used for rating.</param>
		/// <param name="countryIsoType">Country Iso Type.</param>
		/// <param name="actualWeight">Package Actual Weight used for rating.</param>
		/// <param name="length">Package Length used for rating.</param>
		/// <param name="width">Package Width used for rating.</param>
		/// <param name="height">Package Height used for rating.</param>
		/// <param name="shipDate">Ship Date used for rating.</param>
		/// <param name="declaredValue">Declared Value of all packages.</param>
		/// <param name="isResidential">Indicates if shipment is residential.</param>
		/// <param name="isSaturdayDelivery">Indicates if shipment is Saturday delivery.</param>
		public PackageRateService
			(
				string siteName,
				string siteServiceCode,
				string carrierAbbreviation,
				string siteAccountName,
				string siteAccountNumber,
				string shipToStreetAddress,
				string shipToCity,
				string shipToState,
				string shipToZip,
				string shipToCountry,
				string originCountry,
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
			_shipDate = shipDate;
			_siteName = siteName;
			// Everything below depends on this site lookup, so the site name must resolve before
			// any other setup can run.
			var site = at.dD.dK.eA(siteName);

			var siteServiceTemp = site.FindWSService(siteServiceCode);
			// An unknown service code is fatal here, so a bad code fails when the service is
			// constructed rather than later during rating.
			if (siteServiceTemp == null)
			{
				throw App.Shipping.Support.ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.NotFound, "Site Service");
			}
			// The site service is reused by every GetRate call.
			_siteService = siteServiceTemp;

			// The street address parameter is accepted but never put into the destination, so
			// rating sees only city, state, zip and country.
			_destinationAddress = new AddressInfo
			{
				City = shipToCity,
				State = shipToState,
				Zip = shipToZip,
				Country = shipToCountry,
				CountryIsoType = countryIsoType,
				IsResidential = isResidential,
				IsSaturdayDelivery = isSaturdayDelivery
			};

			// The origin comes from the site's address, not from the origin country parameter.
			_originAddress = WeltaZo.Core.RateShopping.RateShopExtensions.CreateAddressInfo(site.SiteAddress);
			
			_packageInfo = new PackageInfo
			{
				ActualWeight = actualWeight,
				DimHeight = height,
				DimLength = length,
				DimWidth = width,
				DeclaredValue = declaredValue
			};

			// The account is looked up by carrier, name and number; its returned values, not the
			// parameters, fill the identifier.
			var account = site.GetAccountByIdentifier(carrierAbbreviation, siteAccountName, siteAccountNumber);
			

			_accountIdentifier = new AccountIdentifier
			{
				SiteName = siteName,
				CarrierAbbreviation = account.CarrierAbbreviation,
				SiteAccountName = account.AccountName,
				SiteAccountNumber = account.AccountNumber
			};

			// This is null when the account's properties are not FedEx properties, and that null
			// is then passed to the rating service.
			_accountProperties = account.AccountProperties.Item as FdxAccountProperties;
			_shippingWeightService = new LN.WeightCalculator(siteName, siteServiceCode, _accountIdentifier.SiteAccountNumber);

			// This weight result is thrown away; it is computed only for its side effects when the
			// service is constructed.
			_shippingWeightService.CalculateShipWeight(shipDate, _packageInfo.ActualWeight, _packageInfo.DimLength, _packageInfo.DimWidth, _packageInfo.DimHeight, 0, _packageInfo.IsUnboxed);

			_packageRate = null;
		}
		/// <summary>
		/// Gets the package rate.
		/// </summary>
		/// <returns>Object containing the current package rate.</returns>
		public PackageRate GetRate()
		{
			// The service level is parsed before calling the rating service; a code of zero or
			// less leaves the rate's own level unchanged.
			var guidedServiceLevelCode = App.Shipping.Support.ShipmentHelpers.fr(_siteService.ServiceLevel);

			using (var fdxRatingService = cwp.FdxApiFactory.CreateAccountProvider(_accountProperties))
			{
				// The rate is filled with identifying fields first; the rating call then completes
				// it, or may replace it, by ref.
				_packageRate = new PackageRate
				{
					AccountIdentifier = _accountIdentifier,

					CarrierAbbreviation = _siteService.CarrierAbbreviation,
					CarrierServiceCode = _siteService.CarrierServiceCode,
					CarrierServiceDescription = _siteService.CarrierServiceDescription,
					FreightClass = _packageInfo.FreightClass,
					ShipDate = _shipDate,
					SiteName = _siteName,
					SiteServiceCode = _siteService.SiteServiceCode,
					SiteServiceDescription = _siteService.SiteServiceDescription
				};

				fdxRatingService.Rate(_siteName, _siteService, _originAddress, _destinationAddress, _packageInfo, ref _packageRate, _shipDate);
			

				// A null after the call means no rate was found, and this becomes a rating
				// exception instead of a null return.
				if (_packageRate == null)
				{
					throw new PackageRateNotFoundRatingException();
				}

				if (guidedServiceLevelCode > 0)
				{
					_packageRate.ServiceLevel = guidedServiceLevelCode;
				}
				
				return _packageRate;
			}	
		}

		/// <summary>
		/// Gets the Package Weight.
		/// </summary>
		/// <remarks> This method exposes the underlying stored procedure.</remarks>
		/// <returns>Object containing the current package weight.</returns>
		public PackageWeight GetShipWeight()
		{
			// Before GetRate runs, or when the rate has no weight, the weight is computed on
			// demand, and unboxed is always treated as false.
			if (_packageRate == null || _packageRate.PackageWeight == null)
			{
				return _shippingWeightService.CalculateShipWeight(_shipDate, _packageInfo.ActualWeight, _packageInfo.DimLength, _packageInfo.DimWidth, _packageInfo.DimHeight, 0, false);			
			}

			return _packageRate.PackageWeight;
		}	

	}
}
