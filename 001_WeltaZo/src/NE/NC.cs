/*
 * Prices a shipment for one site, carrier and service. It rates the packages, adds special-service
 * charges and folds everything into one PackageRate. Og drives the flow: Oh takes a freight path
 * (Oi, which consolidates packages and rates them with FreightPackageRater) when the carrier
 * requires an account number, and otherwise a per-package path (Oj, using calculators from Hl). On
 * prices special services but mostly does not write them into the rate; it adds them to four
 * running totals (NW, NZ, Oc, Of), which Ok folds into the aggregate in stages. The totals start
 * at zero, and nothing in the class resets them.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Core.Rating;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Carriers.Rating.Weights;
using WeltaZo.Carriers.Rating.Calculators;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using Fz;
using RatingLookups;
namespace NE
{
	internal class NC
	{
		/// <summary>
		/// Backing field for NT. It defaults to false, so On does nothing until a caller sets NT to
		/// true.
		/// </summary>
		private bool specialServicesEnabled;
		protected readonly string MM;
		protected readonly string xH;
		protected readonly string Mb;
		protected readonly AddressInfo NG;
		protected readonly AddressInfo NH;
		/// <summary>
		/// The class keeps its own list of the caller's items. A null items argument leaves the
		/// list empty rather than throwing.
		/// </summary>
		protected readonly List<PackageInfo> NI;
		protected readonly DateTime MQ;
		protected readonly ServiceInfo MT;
		protected readonly decimal NJ;
		protected readonly string NK;
		/// <summary>
		/// Resolves transportation special services. Their charges go into NW and NZ and are added
		/// before Om's quote surcharge.
		/// </summary>
		private Rq transportationSpecialServices;
		/// <summary>
		/// Resolves non-transportation special services, including the California surcharge. Their
		/// charges go into Oc and Of, which Ok adds last.
		/// </summary>
		private Rw nonTransportationSpecialServices;
		/// <summary>
		/// Backing fields for NW, NZ, Oc and Of. Published and negotiated amounts are kept apart so
		/// that each of the two rates gets its own charges.
		/// </summary>
		private decimal transportationPubCharges;
		private decimal transportationNegCharges;
		private decimal nonTransportationPubCharges;
		private decimal nonTransportationNegCharges;
		public NC(string siteName, string carrierAbbreviation, string serviceCode, string freightCompany, decimal freightDiscount, DateTime shipDate, AddressInfo shipFrom, AddressInfo shipTo, IEnumerable<PackageInfo> items)
		{
			if (siteName == null)
			{
				throw new ArgumentNullException("siteName");
			}
			MM = siteName;
			if (carrierAbbreviation == null)
			{
				throw new ArgumentNullException("carrierAbbreviation");
			}
			xH = carrierAbbreviation;
			if (serviceCode == null)
			{
				throw new ArgumentNullException("serviceCode");
			}
			Mb = serviceCode;
			if (shipFrom == null)
			{
				throw new ArgumentNullException("shipFrom");
			}
			NG = shipFrom;
			if (shipTo == null)
			{
				throw new ArgumentNullException("ShipTo");
			}
			NH = shipTo;
			NI = new List<PackageInfo>();
			if (items != null)
			{
				NI.AddRange(items);
			}
			MQ = shipDate;
			// A null freight company becomes an empty string, so Op never passes null to
			// FreightPackageRater.
			NK = (freightCompany ?? string.Empty);
			NJ = freightDiscount;
			MT = new ServiceInfo
			{
				SiteName = siteName,
				CarrierAbbreviation = carrierAbbreviation,
				RequestedService = serviceCode
			};
			// Both resolvers share the same origin, service and date. Only the destination, the
			// item and the scope vary between On calls.
			transportationSpecialServices = new Rq(shipFrom, MT, shipDate);
			nonTransportationSpecialServices = new Rw(shipFrom, MT, shipDate);
		}
		public virtual bool NT
		{
			get
			{
				return specialServicesEnabled;
			}
			set
			{
				specialServicesEnabled = value;
			}
		}
		public virtual PackageRate Og()
		{
			// The order matters. On runs after Oh so that shipment-scope charges join the totals
			// that package-scope charges have already built up, and Ok must run last because it
			// reads those totals.
			PackageRate rate = Oh();
			this.On(null, ref rate, SpecialServiceScope.Shipment);
			return Ok(rate);
		}
		protected virtual PackageRate Oh()
		{
			// The same account-number test also turns on the California surcharge in On.
			if (Fz.CarrierRatingServiceFactory.RequiresAccountNumber(xH))
			{
				return Oi();
			}
			return Oj();
		}
		protected virtual PackageRate Oi()
		{
			FreightRateAggregator pz = new FreightRateAggregator(0m);
			PackageRate packageRate = new PackageRate();
			packageRate.PackageWeight = new PackageWeight();
			packageRate.ShipDate = MQ;
			List<PackageRate> rates = new List<PackageRate>();
			// The consolidated packages are rated, but the total weight comes from the full item
			// list. For example, items of 40 and 60 give every consolidated package a total of
			// 100.
			List<PackageInfo> coreItems = pz.ConsolidatePackages(NI);
			decimal totalWeight = Oq(NI);
			coreItems.ForEach(delegate(PackageInfo item)
			{
				PackageRate value = this.Op(NG, NH, item.ActualWeight, item.DimLength, item.DimWidth, item.DimHeight, item.FreightClass, NK, NJ, totalWeight).GetRate();
				// Package-scope services are priced against each package's rate before
				// aggregation. Their charges go to the running totals, except in the SDD oversize
				// case, where On rewrites this rate.
				this.On(item, ref value, SpecialServiceScope.Package);
				rates.Add(value);
			});
			return pz.AggregateRates(rates);
		}
		protected virtual PackageRate Oj()
		{
			PackageRate packageRate = new PackageRate();
			packageRate.PackageWeight = new PackageWeight();
			packageRate.ShipDate = MQ;
			List<PackageRate> rates = new List<PackageRate>();
			List<PackageInfo> coreItems = this.Oo();
			Oq(NI);
			coreItems.ForEach(delegate(PackageInfo item)
			{
				PackageRate value = this.Hl(NG, NH, item).GetRate();
				this.On(item, ref value, SpecialServiceScope.Package);
				rates.Add(value);
			});
			// Service identity comes from the first rate that has a service code, while prices and
			// weights are summed. For example, package rates of 10.00 and 12.50 give a PubRate of
			// 22.50. The zone is replaced on each pass, so the last package's zone wins. An empty
			// list returns zero totals, and no zone is assigned here.
			foreach (PackageRate current in rates)
			{
				if (string.IsNullOrEmpty(packageRate.CarrierServiceCode))
				{
					packageRate.CarrierAbbreviation = current.CarrierAbbreviation;
					packageRate.CarrierServiceCode = current.CarrierServiceCode;
					packageRate.CarrierServiceDescription = current.CarrierServiceDescription;
					packageRate.SiteServiceCode = current.SiteServiceCode;
					packageRate.SiteServiceDescription = current.SiteServiceDescription;
					packageRate.ServiceLevel = current.ServiceLevel;
				}
				packageRate.PubRate += current.PubRate;
				packageRate.NegRate += current.NegRate;
				packageRate.Zone = new Zone
				{
					ZoneNumber = current.Zone.ZoneNumber
				};
				// A rate without weight data still adds to the price but not to the weight totals.
				if (current.PackageWeight != null)
				{
					packageRate.PackageWeight.ActualWeight += current.PackageWeight.ActualWeight;
					packageRate.PackageWeight.ShipWeight += current.PackageWeight.ShipWeight;
				}
			}
			return packageRate;
		}
		protected virtual PackageRate Ok(PackageRate aggregate)
		{
			// The aggregate passes through three stages, and in this class only the middle stage
			// changes it. That stage prices Om's quote service on the base rate plus
			// transportation charges, before any non-transportation charges are added.
			this.Ol(MT, aggregate, NC.AggregateRateType.BaseRate);
			aggregate.PubRate += NW;
			aggregate.NegRate += NZ;
			this.Ol(MT, aggregate, NC.AggregateRateType.BaseRatePlusTransportationCharges);
			aggregate.PubRate += Oc;
			aggregate.NegRate += Of;
			this.Ol(MT, aggregate, NC.AggregateRateType.BaseRatePlusTransportationChargesPlusNonTransportationCharges);
			return aggregate;
		}
		protected virtual void Ol(ServiceInfo service, PackageRate rate, NC.AggregateRateType rateType)
		{
			// FDX skips every stage, so it never gets the quote surcharge. On skips FDX as well.
			if (MT.CarrierAbbreviation.Equals("FDX", StringComparison.InvariantCultureIgnoreCase))
			{
				return;
			}
			if (rateType == NC.AggregateRateType.BaseRatePlusTransportationCharges)
			{
				this.Om(service, rate);
				return;
			}
		}
		protected virtual void Om(ServiceInfo service, PackageRate rate)
		{
			try
			{
				// Ru yields at most one quote service, and null means there is nothing to add. The
				// charges are rounded to cents. A WeltaZoException leaves the rate unchanged.
				SpecialServiceInfo quoteSpecialService = transportationSpecialServices.Ru();
				if (quoteSpecialService != null)
				{
					SpecialServiceCharge rateBean = new SpecialServiceWorker(service, quoteSpecialService, rate, new List<SpecialServiceInfo>()).GetRate();
					rate.PubRate += Math.Round(rateBean.PublicCharge, 2);
					rate.NegRate += Math.Round(rateBean.NegotiatedCharge, 2);
				}
			}
			catch (WeltaZo.Integration.Exceptions.WeltaZoException)
			{
			}
		}
		protected virtual void On(PackageInfo item, ref PackageRate rate, SpecialServiceScope scope)
		{
			// Both the NT switch and the FDX check return before any lookup, so neither the rate
			// nor the totals change.
			if (!NT)
			{
				return;
			}
			if (MT.CarrierAbbreviation.Equals("FDX", StringComparison.InvariantCultureIgnoreCase))
			{
				return;
			}
			// Each transportation service is priced with a list of every applicable service, so
			// its rater can see what else applies. Building that list enumerates
			// applicableSpecialServices again on each pass. A WeltaZoException skips only that
			// service.
			IEnumerable<SpecialServiceInfo> applicableSpecialServices = transportationSpecialServices.aU(NH, item, scope);
			using (IEnumerator<SpecialServiceInfo> enumerator = applicableSpecialServices.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SpecialServiceInfo serviceItem = enumerator.Current;
					try
					{
						SpecialServiceCharge rateBean = Fz.CarrierRatingServiceFactory.Create(MM, xH).CreateSpecialServiceRatingService(MT, serviceItem, rate, new List<SpecialServiceInfo>(applicableSpecialServices)).GetRate();
						NW += rateBean.PublicCharge;
						NZ += rateBean.NegotiatedCharge;
					}
					catch (WeltaZo.Integration.Exceptions.WeltaZoException)
					{
					}
				}
			}
			foreach (SpecialServiceInfo current in nonTransportationSpecialServices.aU(NH, item, scope))
			{
				try
				{
					SpecialServiceCharge rate2 = Fz.CarrierRatingServiceFactory.Create(MM, xH).CreateSpecialServiceRatingService(MT, current, rate, new List<SpecialServiceInfo>()).GetRate();
					// For an SDD package with a ship weight under 100, an Oversize charge replaces
					// the package's base rate. The charge is then zeroed so Oc and Of don't count
					// it a second time. For example, base 18.00 and oversize 45.00 give a package
					// rate of 45.00 and add 0 to the totals. The item check limits this to package
					// scope.
					if (item != null && xH.Equals("SDD", StringComparison.InvariantCultureIgnoreCase) && rate2.SpecialServiceName.Equals("Oversize", StringComparison.InvariantCultureIgnoreCase) && rate.PackageWeight.ShipWeight < 100m)
					{
						rate.PubRate = rate2.PublicCharge;
						rate.NegRate = rate2.NegotiatedCharge;
						rate2.PublicCharge = 0m;
						rate2.NegotiatedCharge = 0m;
					}
					Oc += rate2.PublicCharge;
					Of += rate2.NegotiatedCharge;
				}
				catch (WeltaZo.Integration.Exceptions.WeltaZoException)
				{
				}
			}
			// Applies only at shipment scope, for account-number carriers, when either end's state
			// is CA (compared case-insensitively). Unlike the loops above, a failure here is not
			// caught and leaves On.
			if (scope == SpecialServiceScope.Shipment && Fz.CarrierRatingServiceFactory.RequiresAccountNumber(xH) && (string.Compare(NH.State, "CA", true) == 0 || string.Compare(NG.State, "CA", true) == 0))
			{
				SpecialServiceInfo californiaComplianceSpecialService = nonTransportationSpecialServices.QV("California Compliance Surcharge");
				if (californiaComplianceSpecialService != null)
				{
					SpecialServiceCharge rateBean2 = Fz.CarrierRatingServiceFactory.Create(MM, xH).CreateSpecialServiceRatingService(MT, californiaComplianceSpecialService, rate, new List<SpecialServiceInfo>()).GetRate();
					Oc += rateBean2.PublicCharge;
					Of += rateBean2.NegotiatedCharge;
				}
			}
		}
		protected virtual List<PackageInfo> Oo()
		{
			// Supplies the packages that Oj rates. Here it returns the constructor's list as is.
			return NI;
		}
		protected virtual IPackageRateCalculator Hl(AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package)
		{
			// A ship-weight calculator is built for this site and service, with an empty third
			// argument, and passed to the package rating service.
			Fz.RatingServiceWrapper adapter = Fz.CarrierRatingServiceFactory.Create(MM, xH);
			IShipWeightCalculator shipWeightCalculator = adapter.CreateShipWeightCalculator(MM, Mb, string.Empty);
			return adapter.CreatePackageRatingService(MM, xH, Mb, shipFrom, shipTo, package, MQ, shipWeightCalculator);
		}
		protected virtual IPackageRateCalculator Op(AddressInfo shipFrom, AddressInfo shipTo, decimal actualWeight, int length, int width, int height, string freightClass, string freightCompany, decimal freightDiscount, decimal totalWeight)
		{
			// The origin gets a resolved country name, with the fallback from GetCountryName.
			// FreightPackageRater receives the destination only as a zip code.
			string text = NC.GetCountryName(shipFrom);
			NC.GetCountryName(shipTo);
			OriginAddress sourceLocation = new OriginAddress
			{
				cq = text,
				IA = shipFrom.Zip,
				Iu = shipFrom.City,
				Ix = shipFrom.State
			};
			return new FreightPackageRater(sourceLocation, MM, Mb, xH, string.Empty, string.Empty, shipTo.Zip, MQ, freightCompany, freightClass, freightDiscount, actualWeight, totalWeight);
		}
		protected virtual decimal Oq(IEnumerable<PackageInfo> packageInfo)
		{
			// Sums the actual weights, so 5.5 and 3 give 8.5. An empty sequence gives 0.
			decimal num = 0m;
			foreach (PackageInfo current in packageInfo)
			{
				num += current.ActualWeight;
			}
			return num;
		}
		private static string GetCountryName(AddressInfo item)
		{
			// An address whose country cannot be resolved is treated as "United States".
			Country country = CountryLookup.ResolveCountry(item.Country);
			if (country != null)
			{
				return country.CountryName;
			}
			return "United States";
		}
		/// <summary>
		/// Transportation published charges. NZ holds the negotiated counterpart, and Oc and Of
		/// hold the non-transportation pair.
		/// </summary>
		protected decimal NW
		{
			get
			{
				return transportationPubCharges;
			}
			set
			{
				transportationPubCharges = value;
			}
		}
		protected decimal NZ
		{
			get
			{
				return transportationNegCharges;
			}
			set
			{
				transportationNegCharges = value;
			}
		}
		protected decimal Oc
		{
			get
			{
				return nonTransportationPubCharges;
			}
			set
			{
				nonTransportationPubCharges = value;
			}
		}
		protected decimal Of
		{
			get
			{
				return nonTransportationNegCharges;
			}
			set
			{
				nonTransportationNegCharges = value;
			}
		}
		/// <summary>
		/// Stage markers that Ok passes to Ol, listed in the order they are applied.
		/// </summary>
		protected enum AggregateRateType
		{
			BaseRate,
			BaseRatePlusTransportationCharges,
			BaseRatePlusTransportationChargesPlusNonTransportationCharges
		}
	}
}
