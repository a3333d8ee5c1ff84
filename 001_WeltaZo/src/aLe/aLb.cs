using System;
using System.Linq;
using System.Collections.Generic;
using zq;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Helpers;
using at;
using Fz;
using LN;
using NE;
using DS;

namespace aLe
{
	internal class aMK : DU
	{
		public static readonly string aML = "SCAN Form";

		public aMK(string carrierAbbreviation) : base(carrierAbbreviation)
		{
		}

		public override void dd(Account account, string closeNumber)
		{
			var success = true;

			try
			{
				// An already stored form for this close number is not generated again, so
				// repeating a close does not create a second form.
				if (!ScanFormExists(account, closeNumber))
				{
					GenerateScanForm(account, closeNumber);
				}
			}
			catch (Exception e)
			{
				// Any failure while recording the notification is swallowed so that the wrapping
				// exception below, carrying the original as its inner exception, is the one
				// thrown.
				try
				{
					new aW(account).aZ("SCAN Form unavailable", e.Message);
				}
				catch { }

				success = false;
				throw new WeltaZoInstructionException("SCAN form unavailable.", 900, e);
			}
			finally
			{
				// Runs on success, on an early return and on failure alike, so the close is always
				// recorded with its outcome. When no shipments or no form came back, success stays
				// true.
				Eb(account, closeNumber, DateTime.Now, success);
			}
		}

		protected void GenerateScanForm(Account account, string closeNumber)
		{
			var address = ToStpAddress(dD.dK.eA(account.SiteName).lA);
			var accountProperties = account.AccountProperties.Item as StpAccountProperties;

			if (accountProperties == null)
			{
				accountProperties = aOl.YS.aOm(account);
			}

			IEnumerable<Guid> shipmentIds = null;
			// Shipments are selected by one of two queries depending on the account's from-address
			// mode; the form is built from the site's address either way.
			if (accountProperties.FromAddressMode == FromAddressMode.OriginAddress)
			{
				shipmentIds = aOl.xc.aOs(account.SiteName, closeNumber, account.AccountNumber);
			}
			else
			{
				shipmentIds = aOl.xc.aOt(account.SiteName, closeNumber, account.AccountNumber);
			}

			// With no shipments in this close there is nothing to put on a form, so nothing is
			// generated or stored and the close still counts as successful.
			if (shipmentIds == null || shipmentIds.Count() == 0)
			{
				return;
			}

			using (var client = new aLY(accountProperties))
			{
				var response = client.aLZ(address, shipmentIds, false);

				// An empty response leaves no form stored, so the next close with the same number
				// will try again.
				if (response == null || response.Length == 0)
				{
					return;
				}

				// Example: called on a Monday, the form stays effective until the end of the
				// following Sunday, 23:59:59, seven days counted from midnight today minus one
				// second.
				var effectiveTo = DateTime.Today.AddDays(7).AddSeconds(-1);

				using (var naming = new Aa())
				{
					// The close number string must parse as an integer here and in ScanFormExists,
					// otherwise Convert.ToInt32 throws and the close fails.
					naming.bi(account.SiteName, account.AccountNumber, Convert.ToInt32(closeNumber), aML, response, effectiveTo);
				}
			}
		}

		protected bool ScanFormExists(Account account, string closeNumber)
		{
			using (var naming = new Aa())
			{
				return naming.aS(account.SiteName, account.AccountNumber, Convert.ToInt32(closeNumber), aML);
			}
		}

		protected WeltaZo.Carriers.Stp.Proxy.Address ToStpAddress(WeltaZo.Integration.DataObjects.Shipping.Address address)
		{
			// The site postal code is validated before the address is built, and the parsed value
			// from pX is sent rather than the raw text.
			var addressParameters = new pU(address.PostalCode);
			if (!addressParameters.jl())
			{
				throw new CarrierModuleException("ShipFrom Zip Code is not a valid format");
			}

			return new WeltaZo.Carriers.Stp.Proxy.Address
			{
				Address1 = address.AddressLine1,
				Address2 = address.AddressLine2,
				Address3 = address.AddressLine3,
				City = address.City,
				Company = address.CompanyName,
				Country = new jU(address.CountryName).jA,
				Department = address.ReferenceNumber,
				FullName = address.ContactName,
				PhoneNumber = aOb.aOc(address.PhoneNumber),
				State = address.State,
				ZIPCode = addressParameters.pX
			};
		}
	}

	internal class aMO : Eh
	{
		public override string cP(int subsetId, Account account)
		{
			throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Closing.ClosingSubsetNotSupported);
		}

		protected override void En(Account account, int closeNumber, DateTime closeDateTime)
		{
			// The base close runs first; the label and scan-form stores for the whole site are
			// cleared only after it returns.
			base.En(account, closeNumber, closeDateTime);
			CleanUpLabels(account.SiteName);
			CleanUpScanForms(account.SiteName);
		}

		protected virtual void CleanUpLabels(string siteName)
		{
			// Without a site name nothing is cleared. Failures are only logged so that cleanup
			// never fails a completed close.
			if (string.IsNullOrEmpty(siteName))
			{
				return;
			}
			try
			{
				using (var naming = new Be())
				{
					naming.Af(siteName);
				}
			}
			catch (Exception e)
			{
				var logging = new WeltaZo.Integration.Resources.Logging.SimpleLogging();
				logging.Log(e);
			}
		}

		protected virtual void CleanUpScanForms(string siteName)
		{
			if (string.IsNullOrEmpty(siteName))
			{
				return;
			}

			try
			{
				using (var naming = new Aa())
				{
					naming.Af(siteName);
				}
			}
			catch (Exception e)
			{
				var logging = new WeltaZo.Integration.Resources.Logging.SimpleLogging();
				logging.Log(e);
			}
		}
	}

	internal class aMR
	{
		public void aMS(mG p, aMm response, string labelFormat, LabelType labelType)
		{
			try
			{
				if (response == null || response.YK == null || response.YK.Length == 0)
				{
					throw new CarrierModuleException("Invalid Create Indicium Response - no label data available");
				}

				using (var naming = new Be())
				{
					byte[] labelData;

					// The match is case-insensitive. For PDF only the first element of the
					// response's data is stored; for any other format every element goes through
					// Bk and the result is stored as one label.
					if (string.Compare(labelFormat, "pdf", true) == 0)
					{
						labelData = response.YK[0];
					}
					else
					{
						labelData = naming.Bk(response.YK).ToArray();
					}
					naming.Bl(p.hw.SiteName, p.hw.OrderNumber, p.hw.ShipmentNumber, p.hw.PackageNumber, labelData, labelType);
				}
			}
			catch (Exception e)
			{
				var logging = new WeltaZo.Integration.Resources.Logging.SimpleLogging();
				logging.Log(e);

				throw;
			}
		}

		public byte[] cY(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, LabelType labelType)
		{
			using (var naming = new Be())
			{
				var service = shipment.ShipmentInfo.RequestedService.Item;

				var data = naming.Bf(shipment.ShipmentInfo.ShipmentIdentifier.SiteName, shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);
				// A missing label is returned as an empty array, never null.
				if (data == null)
				{
					return new byte[0];
				}
				return data;
			}
		}

		public void cL(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
		{
			using (var naming = new Be())
			{
				naming.cL(siteName, orderNumber, shipmentNumber, packageNumber);
			}
		}

		public DateTime? Bh(WeltaZo.Integration.DataObjects.Shipping.PackageIdentifier packageIndentifier)
		{
			using (var naming = new Be())
			{
				return naming.Bh(packageIndentifier.SiteName, packageIndentifier.OrderNumber, packageIndentifier.ShipmentNumber, packageIndentifier.PackageNumber);
			}
		}
	}

	internal class aMT : PJ
	{
		protected readonly WeltaZo.Integration.DataObjects.Shipping.Address ShipFrom;
		protected readonly DateTime ShipmentDate;
		protected readonly AddressInfo ShipTo;
		protected readonly Country DestinationCountry;
		protected readonly PackageInfo PackageDetails;
		protected readonly AccountIdentifier AccountId;
		protected readonly StpAccountProperties StpProperties;
		protected readonly WeltaZo.Integration.DataObjects.Shipping.SiteService Service;
		protected readonly aLx ServiceMapping;
		private readonly Mu weightCalculator;

		public aMT(string siteName,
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
			bool isSaturdayDelivery) :
			this(at.dD.dK.eA(siteName).lA,
			siteName,
			siteServiceCode,
			carrierAbbreviation,
			siteAccountName,
			siteAccountNumber,
			shipToCity,
			shipToState,
			shipToZip,
			shipToCountry,
			originCountry,
			countryIsoType,
			actualWeight,
			length,
			width,
			height,
			shipDate,
			declaredValue,
			isResidential,
			isSaturdayDelivery)
		{
		}

		public aMT(WeltaZo.Integration.DataObjects.Shipping.Address shipFromAddress,
			string siteName,
			string siteServiceCode,
			string carrierAbbreviation,
			string siteAccountName,
			string siteAccountNumber,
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
			bool isSaturdayDelivery)
		{
			ShipFrom = shipFromAddress;
			ShipmentDate = shipDate;
			DestinationCountry = Hu.Hv(shipToCountry, countryIsoType);
			ShipTo = new AddressInfo
			{
				City = shipToCity,
				State = shipToState,
				Zip = shipToZip,
				Country = DestinationCountry.IsoAlpha2,
				CountryIsoType = CountryIsoType.IsoAlpha2,
				IsResidential = isResidential,
				IsSaturdayDelivery = isSaturdayDelivery
			};

			PackageDetails = new PackageInfo
			{
				ActualWeight = actualWeight,
				DimHeight = height,
				DimLength = length,
				DimWidth = width,
				DeclaredValue = decimal.Round(declaredValue, 2)
			};

			weightCalculator = new aNY(siteName, siteServiceCode, siteAccountNumber);
			// The return value is not kept here; OD repeats the same call when a rate is built.
			weightCalculator.Mv(shipDate, PackageDetails.ActualWeight, PackageDetails.DimLength, PackageDetails.DimWidth, PackageDetails.DimHeight, 0, false);

			var siteManager = dD.dK.eA(siteName);

			var siteService = siteManager.ma(siteServiceCode);
			// An unknown site service code stops construction before any carrier call is made.
			if (siteService == null)
			{
				throw Fz.eW.HV(MessageKeys.Exceptions.NotFound, "Site Service");
			}
			Service = siteService.fW();

			var account = siteManager.mm(carrierAbbreviation, siteAccountName, siteAccountNumber);

			AccountId = new AccountIdentifier
			{
				SiteName = siteName,
				CarrierAbbreviation = account.CarrierAbbreviation,
				SiteAccountName = account.AccountName,
				SiteAccountNumber = account.AccountNumber
			};

			// Unlike GenerateScanForm, which falls back to aOm, rating requires the account's own
			// properties and throws when they are absent.
			StpProperties = account.AccountProperties.Item as StpAccountProperties;
			if (StpProperties == null)
			{
				throw new RatingException(
					MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.StpAccountProperties"),
					MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}
			ServiceMapping = Fz.CarrierServiceInfo.GetCarrierService(siteName, siteServiceCode).bh();
		}

		public PackageRate Og() => aME(PackageDetails.DeclaredValue.GetValueOrDefault()).aLV;

		public PackageWeight OD() => weightCalculator.Mv(ShipmentDate, PackageDetails.ActualWeight, PackageDetails.DimLength, PackageDetails.DimWidth, PackageDetails.DimHeight, 0, false);

		public aLR aME(decimal declaredValue) => aME(declaredValue, null, null, null);

		public aLR aME(decimal declaredValue, decimal? codValue, decimal? registeredValue, IEnumerable<WeltaZo.Carriers.Stp.Proxy.AddOnV18> addOns)
		{
			using (new aLY(StpProperties))
			{
				// The result is discarded; the overload called next computes the package type
				// again itself.
				GetPackageType(PackageDetails);

				var shipTo = ToStpShipTo(ShipTo);
				return aME(shipTo, declaredValue, codValue, registeredValue, addOns);
			}
		}

		private WeltaZo.Carriers.Stp.Proxy.Address ToStpShipTo(AddressInfo addressInfo)
		{
			// When Hu.HD holds for the country, the postal code must parse and goes in ZIPCode;
			// otherwise it goes unchecked in PostalCode.
			if (Hu.HD(ShipTo.Country))
			{
				var addressParameters = new pU(ShipTo.Zip);
				if (!addressParameters.jl())
				{
					throw new aLu("ShipTo Zip Code is not a valid format");
				}

				return new WeltaZo.Carriers.Stp.Proxy.Address
				{
					Address1 = "",
					Address2 = "",
					Address3 = "",
					City = ShipTo.City,
					State = ShipTo.State,
					ZIPCode = addressParameters.pX,
					Country = ShipTo.Country
				};
			}

			return new WeltaZo.Carriers.Stp.Proxy.Address
			{
				Address1 = "",
				Address2 = "",
				Address3 = "",
				City = ShipTo.City,
				State = ShipTo.State,
				PostalCode = ShipTo.Zip,
				Country = ShipTo.Country
			};
		}

		public aLR aME(
			WeltaZo.Carriers.Stp.Proxy.Address shipTo,
			decimal declaredValue,
			decimal? codValue,
			decimal? registeredValue,
			IEnumerable<WeltaZo.Carriers.Stp.Proxy.AddOnV18> addOns)
		{
			using (var stpClient = new aLY(StpProperties))
			{
				var packageType = GetPackageType(PackageDetails);

				var shipFrom = ToStpShipFrom(ShipFrom);
				// Only the first returned rate is used; an empty reply is an error rather than a
				// zero rate.
				var r = stpClient.E(shipFrom, shipTo, ServiceMapping.aLH, packageType, ShipmentDate, (double)PackageDetails.ActualWeight, PackageDetails.DimLength, PackageDetails.DimWidth, PackageDetails.DimHeight, declaredValue, codValue, registeredValue, addOns);

				if (r == null || r.Length == 0)
				{
					throw new CarrierModuleException("Stp: no rate returned");
				}

				return ToRateResult(AccountId, Service, PackageDetails, r[0]);
			}
		}

		private WeltaZo.Carriers.Stp.Proxy.Address ToStpShipFrom(WeltaZo.Integration.DataObjects.Shipping.Address shipFromAddress) =>
			new WeltaZo.Carriers.Stp.Proxy.Address
			{
				Address1 = shipFromAddress.AddressLine1,
				Address2 = shipFromAddress.AddressLine2,
				Address3 = shipFromAddress.AddressLine3,
				City = shipFromAddress.City,
				Company = shipFromAddress.CompanyName,
				FullName = shipFromAddress.ContactName,
				State = ShipTo.State,//Can't use the Origin State here as Stamps only accepts US best we can do is the Destination State
				ZIPCode = new pU(shipFromAddress.PostalCode).pX,
				Country = "US",
				PhoneNumber = shipFromAddress.PhoneNumber
			};

		private aLR ToRateResult(AccountIdentifier identifier, WeltaZo.Integration.DataObjects.Shipping.SiteService requestedService, PackageInfo packageInfo, WeltaZo.Carriers.Stp.Proxy.RateV42 rate)
		{
			// The published and negotiated rates are both set to the single amount returned.
			var packageRate = new PackageRate
			{
				PubRate = rate.Amount,
				NegRate = rate.Amount,
				CarrierAbbreviation = requestedService.CarrierAbbreviation,
				CarrierServiceCode = requestedService.CarrierServiceCode,
				CarrierServiceDescription = requestedService.CarrierServiceDescription,
				SiteServiceCode = requestedService.SiteServiceCode,
				SiteServiceDescription = requestedService.SiteServiceDescription,
				SiteName = identifier.SiteName,
				ShipDate = ShipmentDate,
				ServiceLevel = Fz.eW.HT(rate.DeliverDays, int.Parse(requestedService.ServiceLevel ?? "0")),
				Zone = new Zone
				{
					ZoneNumber = rate.Zone
				},
				RouteCode = rate.ServiceType.ToString(),
				PackageWeight = OD(),
				AccountIdentifier = new AccountIdentifier
				{
					SiteName = identifier.SiteName,
					CarrierAbbreviation = identifier.CarrierAbbreviation,
					SiteAccountNumber = identifier.SiteAccountNumber,
					SiteAccountName = identifier.SiteAccountName
				}
			};

			return new aLR { aLV = packageRate, Ye = rate };
		}


		private WeltaZo.Carriers.Stp.Proxy.PackageTypeV11 GetPackageType(PackageInfo package)
		{
			// Only a plain Package mapping is promoted by size; any other mapped package type is
			// returned as is. Large is tested first, and since the bands do not overlap the order
			// only matters if the limits are changed.
			if (ServiceMapping.aLJ == WeltaZo.Carriers.Stp.Proxy.PackageTypeV11.Package)
			{
				if (IsLargePackage(package.DimLength, package.DimWidth, package.DimHeight))
				{
					return WeltaZo.Carriers.Stp.Proxy.PackageTypeV11.LargePackage;
				}
				else if (IsOversizedPackage(package.DimLength, package.DimWidth, package.DimHeight))
				{
					return WeltaZo.Carriers.Stp.Proxy.PackageTypeV11.OversizedPackage;
				}
			}

			return ServiceMapping.aLJ;
		}

		private static bool IsLargePackage(int length, int width, int height)
		{
			// The sum is length plus twice width plus twice height, i.e. length plus the
			// around-the-package girth. Example: 30 x 15 x 10 gives 30 + 30 + 20 = 80, which is
			// below both bands.
			var girth = length + 2 * width + 2 * height;
			return girth > GirthLimits.LargeMin && girth <= GirthLimits.LargeMax;
		}

		private static bool IsOversizedPackage(int length, int width, int height)
		{
			var girth = length + 2 * width + 2 * height;
			return girth > GirthLimits.OversizedMin && girth <= GirthLimits.OversizedMax;
		}

		class GirthLimits
		{
			/// <summary>
			/// The bands meet at 108 without overlap: 108 is large (upper bound inclusive) and 109
			/// is oversized. Values up to 84 and above 130 match neither band.
			/// </summary>
			public static int LargeMin = 84;
			public static int LargeMax = 108;
			public static int OversizedMin = 108;
			public static int OversizedMax = 130;
		}
	}
}
