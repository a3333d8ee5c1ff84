using System;
using System.Data.OleDb;


using WeltaZo.Integration.DataObjects.Rating;

using WeltaZo.Integration.Exceptions;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.Resources;
using Bx;
using LN;
using MK;
using Fz;
using WeltaZo.Data;
using WeltaZo.Carriers.Rating.Weights;
using WeltaZo.Carriers.Rating.Calculators;
using App.ServiceCaching;
using RatingLookups;
using App.Shipping.Support;
using WeltaZo.Business.Rating;

namespace NE {
	/// <summary> A package rate request answered from the rate tables </summary>
	internal class Qd : IUnboxedPackageRateCalculator, IPackageRateCalculator {
		/// <summary> The carrier abbreviation </summary>
		protected string xH;
		/// <summary> The site name </summary>
		protected string MM;
		/// <summary> The site service code </summary>
		protected string MN;
		/// <summary> The site account name </summary>
		protected string MO;
		/// <summary> The site account number </summary>
		protected string MP;
		/// <summary> The ship date </summary>
		protected System.DateTime MQ;
		/// <summary> The destination zone </summary>
		protected Zone OA;
		/// <summary> The rate group </summary>
		protected Ie OB;
		/// <summary> The package weight </summary>
		protected PackageWeight OC;
		/// <summary> The rate group code </summary>
		protected string Qe;
		/// <summary> The ship to street address </summary>
		protected string Qf;
		/// <summary> The ship to city </summary>
		protected string Jz;
		/// <summary> The ship to state </summary>
		protected string JA;
		/// <summary> The ship to zip </summary>
		protected string KX;
		/// <summary> The ship to country </summary>
		protected string KW;
		/// <summary> The origin country </summary>
		protected string MR;
		/// <summary> The country iso type </summary>
		protected string MS;
		/// <summary> The declared value </summary>
		protected decimal Qg;
		/// <summary> true if the destination is residential </summary>
		protected bool Qh;
		/// <summary> true if saturday delivery </summary>
		protected bool Qi;
		/// <summary> The ship weight calculator </summary>
		protected IShipWeightCalculator Pc;
		/// <summary> Information describing the package </summary>
		protected readonly PackageInfo Qj;

		/// <summary> Initializes a new instance of the Qd class </summary>
		/// <param name="siteName"> Name of the site </param>
		/// <param name="siteServiceCode"> Name of the site service </param>
		/// <param name="carrierAbbreviation"> The carrier abbreviation </param>
		/// <param name="siteAccountName"> Name of the site account </param>
		/// <param name="siteAccountNumber"> The site account number </param>
		/// <param name="shipToStreetAddress"> The ship to street address </param>
		/// <param name="shipToCity"> The ship to city </param>
		/// <param name="shipToState"> The ship to state </param>
		/// <param name="shipToZip"> The ship to zip </param>
		/// <param name="shipToCountry"> The ship to country </param>
		/// <param name="originCountry"> The origin country </param>
		/// <param name="countryIsoType"> Type of the country iso </param>
		/// <param name="actualWeight"> The actual weight </param>
		/// <param name="length"> The length </param>
		/// <param name="width"> The width </param>
		/// <param name="height"> The height </param>
		/// <param name="shipDate"> The ship date </param>
		/// <param name="shipWeightCalculator"> The ship weight calculator </param>
		/// <param name="declaredValue"> The declared value </param>
		/// <param name="isResidential"> true if the destination is residential, false if not </param>
		/// <param name="isSaturdayDelivery"> true if saturday delivery </param>
		public Qd(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber,
					string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry,
					CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, 
					System.DateTime shipDate, IShipWeightCalculator shipWeightCalculator, decimal declaredValue, bool isResidential, bool isSaturdayDelivery) {

			MS = CountryLookup.IsoTypeToCode(countryIsoType);
			// The rate group is looked up with a fixed US origin. A missing group, or one with an
			// empty code, means the service does not reach this destination, so construction
			// stops.
			OB = Jd.KJ.KL(siteName, siteServiceCode, CountryLookup.ResolveCountry("US").IsoAlpha2, CountryLookup.ResolveCountry(shipToCountry).IsoAlpha2);
			if (OB == null || string.IsNullOrEmpty(OB.Im)) {
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, siteServiceCode);
			}
			Qe = OB.Im;

			// The zone depends on the rate group code, so it must be resolved after the group
			// check above.
			OA = Jd.KJ.KK(siteName, siteServiceCode, siteAccountNumber, siteAccountName, shipToCity, shipToState, shipToZip, shipToCountry, countryIsoType, OB.Im).GetZone(shipDate);
			OC = null;
			Pc = shipWeightCalculator;
			
			Qj = new PackageInfo() { 
				ActualWeight = actualWeight, DimHeight = height, DimLength = length, DimWidth = width, DeclaredValue = declaredValue
			};
							
			xH = carrierAbbreviation;
			MM = siteName;
			MN = siteServiceCode;
			MO = siteAccountName;
			MP = siteAccountNumber;
			MQ = shipDate;

			Qf = shipToStreetAddress;
			Jz = shipToCity;
			JA = shipToState;
			KX = shipToZip;
			KW = shipToCountry;
			MR = originCountry;

			Qg = declaredValue;
			Qh = isResidential;
			Qi = isSaturdayDelivery;
		}

		/// <summary> Sets the unboxed </summary>
		/// <param name="isUnboxed"> true if the package is unboxed </param>
		public void SetUnboxed(bool isUnboxed) {
			if (Qj != null) {
				Qj.IsUnboxed = isUnboxed;
			}
		}

		/// <summary> Gets the weight schedule of the rate table </summary>
		public virtual string gZ() {
			var tableRateWeightSchedule = new RouteLookup(MM, MN, xH, MO, MP, Jz, JA, KX, KW, MR, CountryLookup.CodeToIsoType(this.MS), MQ);			
			return tableRateWeightSchedule.GetZone();
		}
		 
		/// <summary> Calculates the package weight once </summary>
		/// <returns> The package weight </returns>
		public virtual PackageWeight GetShipWeight() {
			if (OC == null) {
				// The weight is calculated once and cached in OC. OH later overwrites
				// OC.ShipWeight, and it relies on this cache not recalculating it.
				OC = Pc.CalculateShipWeight(MQ, Qj.ActualWeight, Qj.DimLength, Qj.DimWidth, Qj.DimHeight, OA.ZoneNumber, Qj.IsUnboxed);
			}
			return OC;
		}

		/// <summary> Gets the package rate </summary>
		/// <returns> A PackageRate </returns>
		public virtual PackageRate GetRate() {
			// OC must be filled before the catch block reads its weights.
			GetShipWeight();			
			try {
				return this.OE();
			} catch (PackageRateNotFoundRatingException) {
				ServiceConfiguration config = SiteRateSettingsFactory.GetService(MM, MN, MP);			
				// A configured weight below one turns hundredweight fallback off.
				if (config.MaxWeight < decimal.One) {
					throw new PackageRateNotFoundRatingException();
				}
				// The fallback applies only when the actual weight is at or below the configured
				// weight and the billable weight is above it. Dimensional weight is what pushed
				// the package over.
				if (OC.ActualWeight <= config.MaxWeight && OC.ShipWeight > config.MaxWeight) {
					return this.OH(config);
				}
			}
			throw new PackageRateNotFoundRatingException();
		}

		/// <summary> Rates the package by hundredweight above the configured weight </summary>
		/// <param name="config"> The configuration </param>
		/// <returns> A PackageRate </returns>
		protected virtual PackageRate OH(ServiceConfiguration config) {					
			// The actual weight is rated as a separate request, and that request must yield a
			// CwtPackageRate so that per-hundred prices exist.
			var actualWeightRequest = new CwtRating.CwtPackageRateCalculator(MM, MN, xH, MO, MP, Qf, Jz, JA, KX, KW, MR, CountryLookup.CodeToIsoType(this.MS), OC.ActualWeight,
				 OC.DimLength, OC.DimWidth, OC.DimHeight, MQ, Pc);
			var data = actualWeightRequest.GetRate() as CwtPackageRate;
			if (data == null) {
				throw new PackageRateNotFoundRatingException();
			}

			// Capping the cached ship weight makes the recursive GetRate rate at the configured weight.
			// The check at line 262 then fails for the capped weight, so the recursion cannot
			// loop.
			OC.ShipWeight = config.MaxWeight;
			var rate = this.GetRate();
			// As an example, with an actual-weight ship weight of 180, a cap of 150, and a
			// per-hundred price of 0.50, the difference is 30 and 15.00 is added. The returned
			// weight is the actual-weight result, not the capped one.
			decimal diff = data.PackageWeight.ShipWeight - OC.ShipWeight;
			rate.PubRate += (data.PerHundredPubRate * diff);
			rate.NegRate += (data.PerHundredNegRate * diff);
			rate.PackageWeight = data.PackageWeight;
			return rate;
		}

		/// <summary> Reads the package rate from the rate tables </summary>
		/// <returns> A PackageRate </returns>
		protected virtual PackageRate OE() {
			GetShipWeight();			
			CarrierServiceInfo site = null;
			WeltaZo.Business.Rating.CarrierAccountInfo siteAccount = null;

			try {
				site = CarrierServiceInfo.GetCarrierService(MM, MN);
			} catch (Exception e) {
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Site Service", e);
			}
			try {
				// When no account was given, the account is looked up by the default account's
				// number with an empty name.
				if (string.IsNullOrEmpty(MP) && string.IsNullOrEmpty(MO)) {
					var account = RateSheetAccess.FindAccountIdentifier(MM, xH, MN);
					siteAccount = RateSheetAccess.FindSiteCarrierAccount(xH, account.SiteAccountNumber, string.Empty);
				} else {
					siteAccount = RateSheetAccess.FindSiteCarrierAccount(xH, MP, MO);
				}
			} catch (Exception e) {
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Account", e);
			}

			// These checks cover lookups that return null without throwing.
			if (site == null) {
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Site Service");
			}
			if (siteAccount == null) {
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Account");
			}			
			var parms = new StatementParameters();
			parms.Add("@carrierAbbreviation", site.CarrierAbbreviation);
			parms.Add("@serviceCode", site.ServiceCode);
			parms.Add("@shipWeight", OC.ShipWeight);
			parms.Add("@zoneNumber", OA.ZoneNumber);
			parms.Add("@shipDate", MQ);
			parms.Add("@rateGroupID", OB.Ij);
			parms.Add("@siteAccountID", siteAccount.SiteAccountId);
			parms.Add("@isResidential", Qh);
			using (var conn = new DatabaseClient(DataSources.WeltaZo))	{
				using (var reader = conn.ExecuteReaderProcedure("pelreto_SelectPackageRate", parms)) {
          			PackageRate pubRate = null;
          			PackageRate negRate = null;
          			PackageRate negResRate = null;
          			PackageRate corpRate = null;
          			PackageRate corpResRate = null;
          			PackageRate currentRate = null;
          			PackageRate requestedRate = null;

					while (reader.Read()) {
            			// Only the first row of each rate type is used, and any later duplicates
            			// are ignored. Both of OI's price arguments come from the same Rate
            			// column.
            			if (reader["RateType"].ToString() == "PUB" && pubRate == null) {
              				pubRate = OI(Convert.ToDecimal(reader["Rate"]), Convert.ToDecimal(reader["Rate"]), OC.ShipWeight, site.CarrierAbbreviation, MN, site.ServiceName, site.ServiceCode, site.ServiceName, siteAccount.AccountNumber, site.ServiceLevel);
            			}
            			if (reader["RateType"].ToString() == "NEG" && negRate == null) {
              				negRate = OI(Convert.ToDecimal(reader["Rate"]), Convert.ToDecimal(reader["Rate"]), OC.ShipWeight, site.CarrierAbbreviation, MN, site.ServiceName, site.ServiceCode, site.ServiceName, siteAccount.AccountNumber, site.ServiceLevel);
            			}
            			if (reader["RateType"].ToString() == "NEGRES" && negResRate == null) {
              				negResRate = OI(Convert.ToDecimal(reader["Rate"]), Convert.ToDecimal(reader["Rate"]), OC.ShipWeight, site.CarrierAbbreviation, MN, site.ServiceName, site.ServiceCode, site.ServiceName, siteAccount.AccountNumber, site.ServiceLevel);
            			}
            			if (reader["RateType"].ToString() == "CORP" && corpRate == null) {
              				corpRate = OI(Convert.ToDecimal(reader["Rate"]), Convert.ToDecimal(reader["Rate"]), OC.ShipWeight, site.CarrierAbbreviation, MN, site.ServiceName, site.ServiceCode, site.ServiceName, siteAccount.AccountNumber, site.ServiceLevel);
            			}
            			if (reader["RateType"].ToString() == "CORPRES" && corpResRate == null) {
              				corpResRate = OI(Convert.ToDecimal(reader["Rate"]), Convert.ToDecimal(reader["Rate"]), OC.ShipWeight, site.CarrierAbbreviation, MN, site.ServiceName, site.ServiceCode, site.ServiceName, siteAccount.AccountNumber, site.ServiceLevel);
            			}
          			}

          			// For residential destinations the residential rates are preferred, and the
          			// plain rates are the fallback.
          			if (Qh) {
            			currentRate = this.OF(negResRate, negRate);
            			requestedRate = this.OF(corpResRate, corpRate);
          			} else {
            			currentRate = negRate;
            			requestedRate = corpRate;
          			}

					// The base rate is the published rate if it exists, otherwise the negotiated
					// rate, otherwise the corporate rate. When both exist, the negotiated price
					// then overrides NegRate, which is why only NegRate is replaced.
					PackageRate rate = this.OF(pubRate, currentRate, requestedRate);
					if (rate != null) {
						PackageRate negRateOnly = this.OF(currentRate, requestedRate); 
						if(negRateOnly != null) {
							rate.NegRate = negRateOnly.NegRate;
						}
						return rate;
					}
				}
			}
			throw new PackageRateNotFoundRatingException();
		}

		/// <summary> Returns the first rate that is not null </summary>
		/// <param name="values"> The candidate package rates </param>
		/// <returns> A PackageRate </returns>
		protected virtual PackageRate OF(params PackageRate[] values) {
			if (values != null) {
				foreach (var item in values) {
					if (item != null) {
						return item;
					}
				}
			}
			return null;
		}

		/// <summary> Builds a package rate from the given rates </summary>
		/// <param name="pubRate"> The published rate </param>
		/// <param name="negRate"> The negotiated rate </param>
		/// <param name="shipWeight"> The ship weight </param>
		/// <param name="carrierAbbreviation"> The carrier abbreviation </param>
		/// <param name="siteServiceCode"> Name of the site service </param>
		/// <param name="siteServiceDescription"> Information describing the site service </param>
		/// <param name="carrierServiceCode"> Name of the carrier service </param>
		/// <param name="carrierServiceDescription"> Information describing the carrier service </param>
		/// <param name="accountNumber"> The account number </param>
		/// <param name="serviceLevel"> The service level </param>
		/// <returns> A PackageRate </returns>
		protected virtual PackageRate OI(decimal pubRate, decimal negRate, decimal shipWeight, string carrierAbbreviation, string siteServiceCode, string siteServiceDescription, string carrierServiceCode, string carrierServiceDescription, string accountNumber, int serviceLevel) {
			var package = new PackageRate();
			package.PubRate = decimal.Round(pubRate, 2);
			package.NegRate = decimal.Round(negRate, 2);
			package.CarrierAbbreviation = carrierAbbreviation;
			package.CarrierServiceCode = carrierServiceCode;
			package.CarrierServiceDescription = carrierServiceDescription;
			package.SiteServiceCode = siteServiceCode;
			package.SiteServiceDescription = siteServiceDescription;
			package.SiteName = MM;

			package.ShipDate = MQ;
			package.ServiceLevel = serviceLevel;
			package.Zone = new Zone();
			package.Zone.ZoneNumber = OA.ZoneNumber;
			package.RouteCode = string.Empty;
			package.PackageWeight = new PackageWeight();
			package.PackageWeight.ActualWeight = OC.ActualWeight;
			package.PackageWeight.ShipWeight = OC.ShipWeight;
			package.PackageWeight.DimWeight = OC.DimWeight;
			package.PackageWeight.DimWeightFactor = OC.DimWeightFactor;
			package.PackageWeight.DimHeight = OC.DimHeight;
			package.PackageWeight.DimLength = OC.DimLength;
			package.PackageWeight.DimWidth = OC.DimWidth;
			package.AccountIdentifier = new AccountIdentifier();
			package.AccountIdentifier.SiteName = MM;
			package.AccountIdentifier.CarrierAbbreviation = carrierAbbreviation;
			package.AccountIdentifier.SiteAccountNumber = MP;
			package.AccountIdentifier.SiteAccountName = MO;
			return package;
		}
  	}
}
