using System.Collections.Generic;
using System.Linq;
using at;
using WeltaZo.Carriers.Uhs.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Core.TradingPartner;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace aGK
{
	/// <summary>
	/// Fills service, rating options, shipper, ship-from, ship-to and packages on the request.
	/// </summary>
	internal class UhsShipmentRequestPart : aKa
	{
		public UhsShipmentRequestPart(aJz service, Shipment shipment, UhsAccountProperties accountProperties, IEnumerable<Package> packages)
		{
			this.service = service;
			this.shipment = shipment;
			this.accountProperties = accountProperties;
			this.site = dD.dK.eA(shipment.SiteName);
			this.packages = packages;
		}

		public void hp(ShipmentRequest shipRequest)
		{
			shipRequest.Shipment.ShipmentRatingOptions = new RateInfoType
			{
				NegotiatedRatesIndicator = "1"
			};
			shipRequest.Shipment.RatingMethodRequestedIndicator = "1";
			shipRequest.Shipment.Service = new ServiceType
			{
				Code = this.service.kw
			};
			// Shipper lines are sent as stored, empty lines included; ship-from and ship-to lines
			// drop blank entries.
			shipRequest.Shipment.Shipper = new ShipperType
			{
				Address = new ShipAddressType
				{
					AddressLine = new string[]
					{
						this.site.lA.AddressLine1,
						this.site.lA.AddressLine2,
						this.site.lA.AddressLine3
					},
					City = this.site.lA.City,
					StateProvinceCode = this.site.lA.State,
					PostalCode = this.site.lA.PostalCode,
					CountryCode = new jU(this.site.lA.CountryName).jA
				},
				Name = this.site.lA.CompanyName,
				ShipperNumber = this.accountProperties.ShipperNumber
			};
			// The phone is sent in one of two forms depending on jZ; an extension is sent only
			// with the jZ form and only when 1 to 4 characters long, otherwise it is left null.
			pr shipFromPhone = pr.pQ(this.shipment.ShipmentInfo.ShipFromAddress.PhoneNumber);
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
					CountryCode = new jU(this.shipment.ShipmentInfo.ShipFromAddress.CountryName).jA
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
			pr shipToPhone = pr.pQ(this.shipment.ShipmentInfo.ShipToAddress.PhoneNumber);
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
					CountryCode = new jU(this.shipment.ShipmentInfo.ShipToAddress.CountryName).jA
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
		/// Each package gets this part first, then aKz, then aKD; later parts may overwrite its
		/// fields.
		/// </summary>
		private IEnumerable<PackageType> BuildPackages()
		{
			List<PackageType> list = new List<PackageType>();
			foreach (Package package in this.packages)
			{
				PackageType packageType = new PackageType();
				aR packageServices = new aR(package);
				new UhsPackageRequestPart(this.service, this.shipment, package, this.accountProperties).hp(packageType);
				new aKz(packageServices).hp(packageType);
				new aKD(package, packageServices).hp(packageType);
				list.Add(packageType);
			}
			return list;
		}

		private readonly aJz service;

		private readonly Shipment shipment;

		private readonly UhsAccountProperties accountProperties;

		private readonly lu site;

		private readonly IEnumerable<Package> packages;
	}
}
