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
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Resources.Helpers;
#endif
using at;
using Fz;
using AccountIdentifier = WeltaZo.Integration.DataObjects.Rating.AccountIdentifier;
using LN;
using NE;
using DS;

namespace aLe
{
	internal class aMK : WeltaZo.Component.System.EdiCloseDocumentBase
	{
		public static readonly string aML = "SCAN Form";

		public aMK(string carrierAbbreviation) : base(carrierAbbreviation)
		{
		}

		public override void Transmit(Account account, string closeNumber)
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
					new App.Shipping.Support.AccountEventLogger(account).LogMessage("SCAN Form unavailable", e.Message);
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
				WriteCloseLog(account, closeNumber, DateTime.Now, success);
			}
		}

		protected void GenerateScanForm(Account account, string closeNumber)
		{
			var address = ToStpAddress(at.dD.dK.eA(account.SiteName).SiteAddress);
			var accountProperties = account.AccountProperties.Item as StpAccountProperties;

			if (accountProperties == null)
			{
				accountProperties = StpData.StpAccountRepository.GetAccountProperties(account);
			}

			IEnumerable<Guid> shipmentIds = null;
			// Shipments are selected by one of two queries depending on the account's from-address
			// mode; the form is built from the site's address either way.
			if (accountProperties.FromAddressMode == FromAddressMode.OriginAddress)
			{
				shipmentIds = StpData.StpTrackingRepository.GetClosedTrackingNumbers(account.SiteName, closeNumber, account.AccountNumber);
			}
			else
			{
				shipmentIds = StpData.StpTrackingRepository.GetTodaysSiteAddressTrackingNumbers(account.SiteName, closeNumber, account.AccountNumber);
			}

			// With no shipments in this close there is nothing to put on a form, so nothing is
			// generated or stored and the close still counts as successful.
			if (shipmentIds == null || shipmentIds.Count() == 0)
			{
				return;
			}

			using (var client = new StpSoapAgent(accountProperties))
			{
				var response = client.EndOfDay(address, shipmentIds, false);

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

				using (var naming = new WeltaZo.DataAccess.ClosingDocumentCollection())
				{
					// The close number string must parse as an integer here and in ScanFormExists,
					// otherwise Convert.ToInt32 throws and the close fails.
					naming.StoreClosingDocument(account.SiteName, account.AccountNumber, Convert.ToInt32(closeNumber), aML, response, effectiveTo);
				}
			}
		}

		protected bool ScanFormExists(Account account, string closeNumber)
		{
			using (var naming = new WeltaZo.DataAccess.ClosingDocumentCollection())
			{
				return naming.ClosingDocumentExists(account.SiteName, account.AccountNumber, Convert.ToInt32(closeNumber), aML);
			}
		}

		protected WeltaZo.Carriers.Stp.Proxy.Address ToStpAddress(WeltaZo.Integration.DataObjects.Shipping.Address address)
		{
			// The site postal code is validated before the address is built, and the parsed value
			// from pX is sent rather than the raw text.
			var addressParameters = new at.PostalCodeParser(address.PostalCode);
			if (!addressParameters.IsValid())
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
				Country = new WeltaZo.Core.Countries.Country(address.CountryName).IsoAlpha2,
				Department = address.ReferenceNumber,
				FullName = address.ContactName,
				PhoneNumber = StpLabelMapping.PhoneNumberFormatter.FormatPhoneNumber(address.PhoneNumber),
				State = address.State,
				ZIPCode = addressParameters.Zip5
			};
		}
	}

	internal class aMO : WeltaZo.CarrierCoreServices.ShipmentClose
	{
		public override string CloseAccountBatch(int subsetId, Account account)
		{
			throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Closing.ClosingSubsetNotSupported);
		}

		protected override void Close(Account account, int closeNumber, DateTime closeDateTime)
		{
			// The base close runs first; the label and scan-form stores for the whole site are
			// cleared only after it returns.
			base.Close(account, closeNumber, closeDateTime);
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
				using (var naming = new zq.ShippingDocumentTBL())
				{
					naming.CleanupShippingDocuments(siteName);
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
				using (var naming = new WeltaZo.DataAccess.ClosingDocumentCollection())
				{
					naming.DeleteClosingDocuments(siteName);
				}
			}
			catch (Exception e)
			{
				var logging = new WeltaZo.Integration.Resources.Logging.SimpleLogging();
				logging.Log(e);
			}
		}
	}

	internal class StpPackageTracker
	{
		public void aMS(WeltaZo.Integration.PackageAuditData p, StampsNewIndicium response, string labelFormat, LabelType labelType)
		{
			try
			{
				if (response == null || response.Images == null || response.Images.Length == 0)
				{
					throw new CarrierModuleException("Invalid Create Indicium Response - no label data available");
				}

				using (var naming = new zq.ShippingDocumentTBL())
				{
					byte[] labelData;

					// The match is case-insensitive. For PDF only the first element of the
					// response's data is stored; for any other format every element goes through
					// Bk and the result is stored as one label.
					if (string.Compare(labelFormat, "pdf", true) == 0)
					{
						labelData = response.Images[0];
					}
					else
					{
						labelData = naming.Combine(response.Images).ToArray();
					}
					naming.SaveDocument(p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber, p.PackageIdentifier.ShipmentNumber, p.PackageIdentifier.PackageNumber, labelData, labelType);
				}
			}
			catch (Exception e)
			{
				var logging = new WeltaZo.Integration.Resources.Logging.SimpleLogging();
				logging.Log(e);

				throw;
			}
		}

		public byte[] GetPackageLabel(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, LabelType labelType)
		{
			using (var naming = new zq.ShippingDocumentTBL())
			{
				var service = shipment.ShipmentInfo.RequestedService.Item;

				var data = naming.getDocument(shipment.ShipmentInfo.ShipmentIdentifier.SiteName, shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);
				// A missing label is returned as an empty array, never null.
				if (data == null)
				{
					return new byte[0];
				}
				return data;
			}
		}

		public void RemovePackageLabel(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
		{
			using (var naming = new zq.ShippingDocumentTBL())
			{
				naming.RemoveDocument(siteName, orderNumber, shipmentNumber, packageNumber);
			}
		}

		public DateTime? GetLabelExpirationDate(WeltaZo.Integration.DataObjects.Shipping.PackageIdentifier packageIndentifier)
		{
			using (var naming = new zq.ShippingDocumentTBL())
			{
				return naming.getDocumentExpiresAtTime(packageIndentifier.SiteName, packageIndentifier.OrderNumber, packageIndentifier.ShipmentNumber, packageIndentifier.PackageNumber);
			}
		}
	}

	internal class StpRateRequest : WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator
	{
		protected readonly WeltaZo.Integration.DataObjects.Shipping.Address ShipFrom;
		protected readonly DateTime ShipmentDate;
		protected readonly AddressInfo ShipTo;
		protected readonly Country DestinationCountry;
		protected readonly PackageInfo PackageDetails;
		protected readonly AccountIdentifier AccountId;
		protected readonly StpAccountProperties StpProperties;
		protected readonly WeltaZo.Integration.DataObjects.Shipping.SiteService Service;
		protected readonly WeltaZo.Carriers.Stp.StampsKey ServiceMapping;
		private readonly WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator weightCalculator;

		public StpRateRequest(string siteName,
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
			this(at.dD.dK.eA(siteName).SiteAddress,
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

		public StpRateRequest(WeltaZo.Integration.DataObjects.Shipping.Address shipFromAddress,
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
			DestinationCountry = RatingLookups.CountryLookup.ResolveCountry(shipToCountry, countryIsoType);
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

			weightCalculator = new HalfPoundWeightRater(siteName, siteServiceCode, siteAccountNumber);
			// The return value is not kept here; OD repeats the same call when a rate is built.
			weightCalculator.CalculateShipWeight(shipDate, PackageDetails.ActualWeight, PackageDetails.DimLength, PackageDetails.DimWidth, PackageDetails.DimHeight, 0, false);

			var siteManager = at.dD.dK.eA(siteName);

			var siteService = siteManager.FindWSService(siteServiceCode);
			// An unknown site service code stops construction before any carrier call is made.
			if (siteService == null)
			{
				throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Site Service");
			}
			Service = App.Shipping.Support.ShipmentHelpers.fW(siteService);

			var account = siteManager.GetAccountByIdentifier(carrierAbbreviation, siteAccountName, siteAccountNumber);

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
			ServiceMapping = ServiceMappings.StampsServiceMapper.Map(Fz.CarrierServiceInfo.GetCarrierService(siteName, siteServiceCode));
		}

		public PackageRate GetRate() => aME(PackageDetails.DeclaredValue.GetValueOrDefault()).PackageRate;

		public PackageWeight GetShipWeight() => weightCalculator.CalculateShipWeight(ShipmentDate, PackageDetails.ActualWeight, PackageDetails.DimLength, PackageDetails.DimWidth, PackageDetails.DimHeight, 0, false);

		public ServiceMappings.RateComparison aME(decimal declaredValue) => aME(declaredValue, null, null, null);

		public ServiceMappings.RateComparison aME(decimal declaredValue, decimal? codValue, decimal? registeredValue, IEnumerable<WeltaZo.Carriers.Stp.Proxy.AddOnV18> addOns)
		{
			using (new StpSoapAgent(StpProperties))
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
			if (RatingLookups.CountryLookup.IsUnitedStates(ShipTo.Country))
			{
				var addressParameters = new at.PostalCodeParser(ShipTo.Zip);
				if (!addressParameters.IsValid())
				{
					throw new WeltaZo.Carriers.Stp.StampsRuleException("ShipTo Zip Code is not a valid format");
				}

				return new WeltaZo.Carriers.Stp.Proxy.Address
				{
					Address1 = "",
					Address2 = "",
					Address3 = "",
					City = ShipTo.City,
					State = ShipTo.State,
					ZIPCode = addressParameters.Zip5,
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

		public ServiceMappings.RateComparison aME(
			WeltaZo.Carriers.Stp.Proxy.Address shipTo,
			decimal declaredValue,
			decimal? codValue,
			decimal? registeredValue,
			IEnumerable<WeltaZo.Carriers.Stp.Proxy.AddOnV18> addOns)
		{
			using (var stpClient = new StpSoapAgent(StpProperties))
			{
				var packageType = GetPackageType(PackageDetails);

				var shipFrom = ToStpShipFrom(ShipFrom);
				// Only the first returned rate is used; an empty reply is an error rather than a
				// zero rate.
				var r = stpClient.GetRates(shipFrom, shipTo, ServiceMapping.StampsServiceType, packageType, ShipmentDate, (double)PackageDetails.ActualWeight, PackageDetails.DimLength, PackageDetails.DimWidth, PackageDetails.DimHeight, declaredValue, codValue, registeredValue, addOns);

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
				ZIPCode = new at.PostalCodeParser(shipFromAddress.PostalCode).Zip5,
				Country = "US",
				PhoneNumber = shipFromAddress.PhoneNumber
			};

		private ServiceMappings.RateComparison ToRateResult(AccountIdentifier identifier, WeltaZo.Integration.DataObjects.Shipping.SiteService requestedService, PackageInfo packageInfo, WeltaZo.Carriers.Stp.Proxy.RateV42 rate)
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
				ServiceLevel = App.Shipping.Support.ShipmentHelpers.fr(rate.DeliverDays, int.Parse(requestedService.ServiceLevel ?? "0")),
				Zone = new Zone
				{
					ZoneNumber = rate.Zone
				},
				RouteCode = rate.ServiceType.ToString(),
				PackageWeight = GetShipWeight(),
				AccountIdentifier = new AccountIdentifier
				{
					SiteName = identifier.SiteName,
					CarrierAbbreviation = identifier.CarrierAbbreviation,
					SiteAccountNumber = identifier.SiteAccountNumber,
					SiteAccountName = identifier.SiteAccountName
				}
			};

			return new ServiceMappings.RateComparison { PackageRate = packageRate, StampsRate = rate };
		}


		private WeltaZo.Carriers.Stp.Proxy.PackageTypeV11 GetPackageType(PackageInfo package)
		{
			// Only a plain Package mapping is promoted by size; any other mapped package type is
			// returned as is. Large is tested first, and since the bands do not overlap the order
			// only matters if the limits are changed.
			if (ServiceMapping.StampsPackageType == WeltaZo.Carriers.Stp.Proxy.PackageTypeV11.Package)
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

			return ServiceMapping.StampsPackageType;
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
