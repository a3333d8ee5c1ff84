using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Core.RateShopping
{
	/// <summary>
	/// Builds the rate shop's ship-to and package values from a shipment's address and packages.
	/// </summary>
	internal static class RateShopExtensions
	{
		public static AddressInfo CreateAddressInfo(this Address address)
		{
			return new AddressInfo
				{
					City = address.City,
					State = address.State,
					Zip = address.PostalCode,
					Country = address.CountryName,
					CountryIsoType = CountryIsoType.Name
				};
		}

		/// <summary>
		/// One package info for each package that is not voided.
		/// </summary>
		public static PackageInfo CreatePackageInfo(this Package package)
		{
			return new PackageInfo { ActualWeight = package.ActualWeight, DimHeight = package.Height, DimLength = package.Length, DimWidth = package.Width };
		}

		public static PackageInfo[] CreatePackageInfo(this Package[] packages)
		{
			var list = new List<PackageInfo>();
			foreach (var item in packages)
			{
				if (item.Status == PackageStatus.Voided) continue;
				list.Add(new PackageInfo { ActualWeight = item.ActualWeight, DimHeight = item.Height, DimLength = item.Length, DimWidth = item.Width });
			}
			return list.ToArray();
		}
	}
}
