/*
 * Contracts for rating, in which one factory builds every calculator and each calculator answers
 * one narrow query. The zone, ship weight, package rate, special service and special service rate
 * calculators each have their own interface. A package rate calculator is handed an
 * IShipWeightCalculator instead of making one, so the weight calculator has to exist first. A
 * special service rate calculator is built from a PackageRate already obtained, so package rating
 * comes before it.
 */
using System;
using System.Collections.Generic;

using WeltaZo.Carriers.Rating.Calculators;
using WeltaZo.Carriers.Rating.Weights;
using WeltaZo.Carriers.Rating.Zones;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using NE;

namespace WeltaZo.Carriers.Rating.Factories {
	internal interface IRateCalculatorFactory {
		IShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber);

		IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, 
				string siteAccountName, string siteAccountNumber, string shipToStreetAddress, 
				string shipToCity, string shipToState, string shipToZip, string shipToCountry, 
				CountryIsoType countryIsoType, decimal actualWeight, int length, int width, 
				int height, DateTime shipDate, string freightClass, string freightCompany, 
				decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, 
				bool isResidential, bool isSaturdayDelivery);

		/// <summary>
		/// Rates surcharges over a whole list of items rather than one package. The freight
		/// discount, total weight and shipment minimum rate are passed in directly.
		/// </summary>
		WrappedRateManager CreatePackageSurchargeRate(string siteName, string siteServiceCode, string carrierAbbreviation, 
				string siteAccountName, string siteAccountNumber, DateTime shipDate, AddressInfo shipTo, 
				IEnumerable<PackageInfo> items, string freightCompany, decimal freightDiscount, 
				decimal freightTotalWeight, decimal freightShipmentMinimumRate);

		/// <summary>
		/// Needs an existing PackageRate, plus the full list of special services next to the one
		/// being rated.
		/// </summary>
		ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, 
				PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList);

		IZoneCalculator CreateZoneCalculator(string siteName, string siteServiceCode, string carrierAbbreviation, 
				string siteAccountName, string siteAccountNumber, string shipToCity, string shipToState, 
				string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, 
				DateTime shipDate);

		ISpecialServiceCalculator CreateSpecialServiceCalculator(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, 
				AddressInfo shipTo, List<SpecialServiceInfo> specialServiceInfoList, 
				PackageSurchargeScope scope);

		/// <summary>
		/// The caller chooses which IShipWeightCalculator drives the weight, for example one from
		/// CreateShipWeightCalculator.
		/// </summary>
		IPackageRateCalculator CreatePackageRateCalculator(string siteName, string carrierAbbreviation, string serviceCode, AddressInfo shipFrom, 
				AddressInfo shipTo, PackageInfo package, DateTime shipDate, IShipWeightCalculator shipWeightCalculator);
	}
}

namespace WeltaZo.Carriers.Rating.Weights {
	internal interface IShipWeightCalculator {
		/// <summary>
		/// zone is an int while IZoneCalculator.GetZone returns a string, so a caller chaining the
		/// two must convert. packageIsUnboxed is nullable and can be passed as null.
		/// </summary>
		PackageWeight CalculateShipWeight(DateTime shipDateTime, decimal actualWeight, int length, int width, int height, 
							int zone, bool? packageIsUnboxed);
	}
}

namespace WeltaZo.Carriers.Rating.Calculators {
	internal interface IPackageRateCalculator {
		PackageRate GetRate();

		PackageWeight GetShipWeight();
	}

	/// <summary>
	/// Adds a setter for the unboxed state on top of GetRate and GetShipWeight.
	/// </summary>
	internal interface IUnboxedPackageRateCalculator : IPackageRateCalculator {
		void SetUnboxed(bool isUnboxed);
	}

	internal interface ISpecialServiceCalculator {
		List<SpecialServiceInfo> GetSpecialServices(DateTime shipDate);

		/// <summary>
		/// Narrows a result by ship date, a residential flag and the given surcharges, while
		/// GetSpecialServices takes only the date.
		/// </summary>
		List<SpecialServiceInfo> GetApplicableSpecialServices(DateTime shipDate, bool isResidential, 
					IEnumerable<SpecialServiceInfo> surcharges);
	}

	internal interface ISpecialServiceRateCalculator {
		SpecialServiceCharge GetRate();
	}
}

namespace WeltaZo.Carriers.Rating.Zones {
	internal interface IZoneCalculator {
		string GetZone();
	}
}
