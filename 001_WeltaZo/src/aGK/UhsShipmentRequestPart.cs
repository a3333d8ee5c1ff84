using System.Collections.Generic;
using System.Linq;
using at;
using WeltaZo.Carriers.Uhs.Proxy.Ship;
using WeltaZo.Core;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Core.TradingPartner;
#endif
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;

namespace aGK
{
	/// <summary>
	/// Fills service, rating options, shipper, ship-from, ship-to and packages on the request.
	/// </summary>
	internal class UhsShipmentRequestPart : WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.IShipmentRequestCustomizer
	{
		public UhsShipmentRequestPart(DalsalorService service, Shipment shipment, UhsAccountProperties accountProperties, IEnumerable<Package> packages)
		{
			this.service = service;
			this.shipment = shipment;
			this.accountProperties = accountProperties;
			this.site = dD.dK.eA(shipment.SiteName);
			this.packages = packages;
		}

		public void Customize(ShipmentRequest shipRequest)
		{
			shipRequest.Shipment.ShipmentRatingOptions = new RateInfoType
			{
				NegotiatedRatesIndicator = "1"
			};
			shipRequest.Shipment.RatingMethodRequestedIndicator = "1";
			shipRequest.Shipment.Service = new ServiceType
			{
				Code = this.service.ServiceCode
			};
			// Shipper lines are sent as stored, empty lines included; ship-from and ship-to lines
			// drop blank entries.
			shipRequest.Shipment.Shipper = new ShipperType
			{
				Address = new ShipAddressType
				{
					AddressLine = new string[]
					{
						this.site.SiteAddress.AddressLine1,
						this.site.SiteAddress.AddressLine2,
						this.site.SiteAddress.AddressLine3
					},
					City = this.site.SiteAddress.City,
					StateProvinceCode = this.site.SiteAddress.State,
					PostalCode = this.site.SiteAddress.PostalCode,
					CountryCode = new WeltaZo.Core.Countries.Country(this.site.SiteAddress.CountryName).IsoAlpha2
				},
				Name = this.site.SiteAddress.CompanyName,
				ShipperNumber = this.accountProperties.ShipperNumber
			};
			// The phone is sent in one of two forms depending on jZ; an extension is sent only
			// with the jZ form and only when 1 to 4 characters long, otherwise it is left null.
			at.pr shipFromPhone = at.pr.pQ(this.shipment.ShipmentInfo.ShipFromAddress.PhoneNumber);
			shipRequest.Shipment.ShipFrom = new ShipFromType
			{
				Address = new ShipAddressType
				{
					AddressLine = (from x in new string[]
					{
						this.shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
						this.shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
						this.shipment.ShipmentInfo.ShipFromAddress.AddressLine3
					}
					where !string.IsNullOrWhiteSpace(x)
					select x).ToArray<string>(),
					City = this.shipment.ShipmentInfo.ShipFromAddress.City,
					StateProvinceCode = this.shipment.ShipmentInfo.ShipFromAddress.State,
					PostalCode = this.shipment.ShipmentInfo.ShipFromAddress.PostalCode,
					CountryCode = new WeltaZo.Core.Countries.Country(this.shipment.ShipmentInfo.ShipFromAddress.CountryName).IsoAlpha2
				},
				AttentionName = this.shipment.ShipmentInfo.ShipFromAddress.ContactName,
				EMailAddress = this.shipment.ShipmentInfo.ShipFromAddress.EmailAddress,
				Name = this.shipment.ShipmentInfo.ShipFromAddress.CompanyName,
				Phone = new ShipPhoneType
				{
					Number = shipFromPhone.jZ ? shipFromPhone.pD : shipFromPhone.pz,
					Extension = (shipFromPhone.jZ && shipFromPhone.pJ.Length > 0 && shipFromPhone.pJ.Length <= 4) ? shipFromPhone.pJ : null
				}
			};
			at.pr shipToPhone = at.pr.pQ(this.shipment.ShipmentInfo.ShipToAddress.PhoneNumber);
			shipRequest.Shipment.ShipTo = new ShipToType
			{
				Address = new ShipToAddressType
				{
					AddressLine = (from x in new string[]
					{
						this.shipment.ShipmentInfo.ShipToAddress.AddressLine1,
						this.shipment.ShipmentInfo.ShipToAddress.AddressLine2,
						this.shipment.ShipmentInfo.ShipToAddress.AddressLine3
					}
					where !string.IsNullOrWhiteSpace(x)
					select x).ToArray<string>(),
					City = this.shipment.ShipmentInfo.ShipToAddress.City,
					StateProvinceCode = this.shipment.ShipmentInfo.ShipToAddress.State,
					PostalCode = this.shipment.ShipmentInfo.ShipToAddress.PostalCode,
					CountryCode = new WeltaZo.Core.Countries.Country(this.shipment.ShipmentInfo.ShipToAddress.CountryName).IsoAlpha2
				},
				AttentionName = this.shipment.ShipmentInfo.ShipToAddress.ContactName,
				EMailAddress = this.shipment.ShipmentInfo.ShipToAddress.EmailAddress,
				Name = this.shipment.ShipmentInfo.ShipToAddress.CompanyName,
				Phone = new ShipPhoneType
				{
					Number = shipToPhone.jZ ? shipToPhone.pD : shipToPhone.pz,
					Extension = (shipToPhone.jZ && shipToPhone.pJ.Length > 0 && shipToPhone.pJ.Length <= 4) ? shipToPhone.pJ : null
				}
			};
			// Packages are added in the order given, which the builder keeps sorted by package
			// number.
			shipRequest.Shipment.Package = this.BuildPackages().ToArray<PackageType>();
		}

		/// <summary>
		/// Each package gets this part first, then UhsPackageOptionsBuilder, then UhsHazmatBuilder; later parts may overwrite its
		/// fields.
		/// </summary>
		private IEnumerable<PackageType> BuildPackages()
		{
			List<PackageType> list = new List<PackageType>();
			foreach (Package package in this.packages)
			{
				PackageType packageType = new PackageType();
				App.Shipping.Support.ShipmentReferenceLookup packageServices = new App.Shipping.Support.ShipmentReferenceLookup(package);
				new UhsPackageRequestPart(this.service, this.shipment, package, this.accountProperties).Customize(packageType);
				new UhsPackageOptionsBuilder(packageServices).Customize(packageType);
				new UhsHazmatBuilder(package, packageServices).Customize(packageType);
				list.Add(packageType);
			}
			return list;
		}

		private readonly DalsalorService service;

		private readonly Shipment shipment;

		private readonly UhsAccountProperties accountProperties;

		private readonly WeltaZo.Integration.Managers.Site site;

		private readonly IEnumerable<Package> packages;
	}
}
