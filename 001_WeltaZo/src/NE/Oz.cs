/*
 * Rates one package for a carrier service from database rate tables. The constructor resolves the
 * service, a rating-type record for the country pair, the zone and the ship weight, and throws if
 * the service has no rating type for the destination. GetRate first tries OE, which reads
 * published, corporate and corporate-residential rates through a stored procedure. When no rate is
 * found and the ship weight is above the configured maximum, OH charges the rate at the maximum
 * plus a per-unit charge for the excess, which it reads through OG's query. OI builds each
 * returned PackageRate from the current zone and a copy of the weight.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Data;
using Bx;
using WeltaZo.Carriers.Rating.Weights;
using WeltaZo.Carriers.Rating.Calculators;
using LN;
using App.ServiceCaching;
using Fz;
using RatingLookups;
using App.Shipping.Support;
namespace NE
{
	internal class Oz : IPackageRateCalculator
	{
		protected DateTime MQ;
		protected Zone OA;
		/// <summary>
		/// Rating-type record for this service and country pair. Its Im value is passed as the
		/// rating type, Ij as the rate group, and Gu and Gx as the origin and destination
		/// countries.
		/// </summary>
		protected Fz.Ie OB;
		/// <summary>
		/// Ship weight from the calculator. OH lowers ShipWeight to the maximum in place, so after
		/// an overweight rate GetShipWeight reports the maximum rather than the original weight.
		/// </summary>
		protected PackageWeight OC;
		protected CarrierServiceInfo ki;
		protected OriginAddress KV;
		protected AddressInfo NG;
		protected AddressInfo NH;
		protected PackageInfo rs;
		public Oz(string siteName, string carrierAbbreviation, string serviceCode, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, IShipWeightCalculator shipWeightCalculator)
		{
			ki = CarrierServiceInfo.GetCarrierService(siteName, serviceCode);
			NG = shipFrom;
			NH = shipTo;
			// The origin country for this lookup is US whatever shipFrom holds. Only the
			// destination country comes from an address.
			OB = Jd.KJ.KL(ki, CountryLookup.ResolveCountry("US").IsoAlpha2, CountryLookup.ResolveCountry(shipTo.Country).IsoAlpha2);
			// A missing record or an empty rating type means the service does not reach this
			// destination. Construction then fails with an exception keyed by the service code.
			if (OB == null || string.IsNullOrEmpty(OB.Im))
			{
				throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, ki.ServiceCode);
			}
			KV = new OriginAddress
			{
				cq = OJ(shipFrom),
				IA = shipFrom.Zip,
				Iu = shipFrom.City,
				Ix = shipFrom.State
			};
			// The zone depends on the service, the origin, the full destination and the rating
			// type, fixed at the ship date. It must be found before the ship weight because the
			// weight calculator takes the zone number.
			OA = Jd.KJ.KK(ki, KV, shipTo.City, shipTo.State, shipTo.Zip, shipTo.Country, shipTo.CountryIsoType, OB.Im).GetZone(new DateTime?(shipDate));
			// A supplied calculator is used when given. Otherwise one is created for this site and
			// service.
			IShipWeightCalculator mu = ((shipWeightCalculator == null) ? Fz.CarrierRatingServiceFactory.Create(siteName, carrierAbbreviation).CreateShipWeightCalculator(siteName, serviceCode, string.Empty) : shipWeightCalculator);
			OC = mu.CalculateShipWeight(shipDate, package.ActualWeight, package.DimLength, package.DimWidth, package.DimHeight, OA.ZoneNumber, package.IsUnboxed);
			rs = package;
			MQ = shipDate;
		}
		public virtual PackageRate GetRate()
		{
			PackageRate result;
			try
			{
				// Only a not-found error with the ship weight above the maximum becomes an
				// overweight rate. At or below the maximum, for example 150 against a maximum of
				// 150, the error is rethrown. Other exceptions pass through unchanged.
				result = OE();
			}
			catch (PackageRateNotFoundRatingException)
			{
				ServiceConfiguration shipWeightMaximimumConfig = SiteRateSettingsFactory.GetService(ki);
				if (OC.ShipWeight <= shipWeightMaximimumConfig.MaxWeight)
				{
					throw;
				}
				result = OH(shipWeightMaximimumConfig);
			}
			return result;
		}
		public PackageWeight GetShipWeight()
		{
			// Returns the live weight object, not a copy, so it reflects any lowering done by OH.
			return OC;
		}
		protected virtual PackageRate OE()
		{
			// The site account is fixed at 0, and a missing residential flag counts as
			// non-residential.
			StatementParameters coDataLayerManager = new StatementParameters();
			coDataLayerManager.Add("@carrierAbbreviation", ki.CarrierAbbreviation);
			coDataLayerManager.Add("@serviceCode", ki.ServiceCode);
			coDataLayerManager.Add("@shipWeight", OC.ShipWeight);
			coDataLayerManager.Add("@zoneNumber", OA.ZoneNumber);
			coDataLayerManager.Add("@shipDate", MQ);
			coDataLayerManager.Add("@rateGroupID", OB.Ij);
			coDataLayerManager.Add("@siteAccountID", 0);
			coDataLayerManager.Add("@isResidential", NH.IsResidential.GetValueOrDefault());
			using (DatabaseClient dLLayer = new DatabaseClient(DataSources.WeltaZo))
			{
				using (IDataReader reader = dLLayer.ExecuteReaderProcedure("pelreto_SelectPackageRate", coDataLayerManager))
				{
					PackageRate cwtPubPackageRate = null;
					PackageRate cwtCorporatePackageRate = null;
					PackageRate cwtCorporateResidentialPackageRate = null;
					// Only the first row of each rate type counts. Later duplicates and unknown
					// types are ignored, and each row's single Rate fills both the published and
					// negotiated values.
					while (reader.Read())
					{
						if (((IDataRecord)reader)["RateType"].ToString() == "PUB" && cwtPubPackageRate == null)
						{
							cwtPubPackageRate = OI(Convert.ToDecimal(((IDataRecord)reader)["Rate"]), Convert.ToDecimal(((IDataRecord)reader)["Rate"]), OC.ShipWeight, ki.CarrierAbbreviation, ki.ServiceCode, ki.ServiceName, ki.ServiceLevel);
						}
						if (((IDataRecord)reader)["RateType"].ToString() == "CORP" && cwtCorporatePackageRate == null)
						{
							cwtCorporatePackageRate = OI(Convert.ToDecimal(((IDataRecord)reader)["Rate"]), Convert.ToDecimal(((IDataRecord)reader)["Rate"]), OC.ShipWeight, ki.CarrierAbbreviation, ki.ServiceCode, ki.ServiceName, ki.ServiceLevel);
						}
						if (((IDataRecord)reader)["RateType"].ToString() == "CORPRES" && cwtCorporateResidentialPackageRate == null)
						{
							cwtCorporateResidentialPackageRate = OI(Convert.ToDecimal(((IDataRecord)reader)["Rate"]), Convert.ToDecimal(((IDataRecord)reader)["Rate"]), OC.ShipWeight, ki.CarrierAbbreviation, ki.ServiceCode, ki.ServiceName, ki.ServiceLevel);
						}
					}
					PackageRate destinationPackageRate;
					// Residential destinations prefer CORPRES and fall back to CORP. Other
					// destinations use CORP alone.
					if (NH.IsResidential.GetValueOrDefault())
					{
						destinationPackageRate = OF(new PackageRate[]
						{
							cwtCorporateResidentialPackageRate,
							cwtCorporatePackageRate
						});
					}
					else
					{
						destinationPackageRate = cwtCorporatePackageRate;
					}
					// The published price comes from PUB, or from the destination rate if PUB is
					// missing. The negotiated price is then the destination rate, or PUB. For
					// example, PUB 12.40 and CORP 9.80 at a non-residential address give published
					// 12.40 and negotiated 9.80, and CORP 9.80 alone gives 9.80 for both.
					PackageRate packageRate = OF(new PackageRate[]
					{
						cwtPubPackageRate,
						destinationPackageRate
					});
					if (packageRate != null)
					{
						PackageRate packageRate2 = OF(new PackageRate[]
						{
							destinationPackageRate,
							cwtPubPackageRate
						});
						if (packageRate2 != null)
						{
							packageRate.NegRate = packageRate2.NegRate;
						}
						return packageRate;
					}
					// No usable row was found. GetRate catches this to decide whether the
					// overweight path applies.
					throw new PackageRateNotFoundRatingException();
				}
			}
		}
		/// <summary>
		/// Returns the first non-null argument, or null when the array is null, empty or all nulls.
		/// </summary>
		protected virtual PackageRate OF(params PackageRate[] values)
		{
			if (values != null)
			{
				foreach (PackageRate packageRate in values)
				{
					if (packageRate != null)
					{
						return packageRate;
					}
				}
			}
			return null;
		}
		protected virtual PackageRate OG()
		{
			// One query returns PUB and CORP rows from the tier-0 CWT tables for this carrier
			// service, rating type, country pair, zone and date. A ShipWeightTo of -1 becomes the
			// ship weight itself, so that band has no upper limit. A row is valid from its
			// EffectiveDate through its ExpirationDate, or with no end when ExpirationDate is
			// null.
			string sqlQuery = "\r\n                         select \r\n\t                        'PUB' as RateType,\r\n                            rstCWTPubRates.CWTPubRate as Rate,\r\n                            rstCarrierServices.ServiceCode as CarrierServiceCode,\r\n                            rstCarrierServices.ServiceName as CarrierServiceCodeDesc,\r\n                            rstCarrierServices.ServiceLevel\r\n                        from \r\n\t                        rstCarriers \r\n\t                        inner join rstCarrierServices on CarrierId = rstCarrierServices.Carrier_Id and CarrierAbbreviation  = @PubCarrierAbbreviation and ServiceCode = @PubServiceCode\r\n\t                        inner join rstRateGroups on CarrierId = rstRateGroups.Carrier_Id and rstRateGroups.RatingType = @PubRatingType \r\n                            inner join \r\n                            (\r\n                                    select \r\n                                            CountryID \r\n                                    from \r\n                                            rstCountries\r\n                                    where \r\n                                            IsoAlpha2 = @PubOriginCountry\r\n                            ) as Origin on OriginCountry_Id = Origin.CountryID\r\n                            inner join \r\n                            (\r\n                                select \r\n                                        CountryID \r\n                                from \r\n                                        rstCountries\r\n                                where \r\n                                        IsoAlpha2 = @PubShipToCountry\r\n                            ) as Destination on ShipToCountry_Id = Destination.CountryID\r\n\t                        inner join rstCWTPubRates on CarrierServiceID = rstCWTPubRates.CarrierService_ID and RateGroupId = rstCWTPubRates.RateGroup_Id and rstCWTPubRates.Tier = 0\r\n                        where \r\n\t                        @PubShipWeightA between rstCWTPubRates.ShipWeightFrom and coalesce(nullif(rstCWTPubRates.ShipWeightTo,-1),@PubShipWeightB) and \r\n                            rstCWTPubRates.Zone_ID = @PubZone and \r\n                            rstCWTPubRates.EffectiveDate <= @PubShipDateA AND \r\n                            (rstCWTPubRates.ExpirationDate IS NULL OR rstCWTPubRates.ExpirationDate >= @PubShipDateB)   \r\n                       union\r\n                        select \r\n\t                        'CORP' as RateType,\r\n                            rstCWTCorpRates.CWTCorpRate as Rate,\r\n                            rstCarrierServices.ServiceCode as CarrierServiceCode,\r\n                            rstCarrierServices.ServiceName as CarrierServiceCodeDesc,\r\n                            rstCarrierServices.ServiceLevel\r\n                        from \r\n\t                        rstCarriers \r\n\t                        inner join rstCarrierServices on CarrierId = rstCarrierServices.Carrier_Id and CarrierAbbreviation  = @CorpCarrierAbbreviation and ServiceCode = @CorpServiceCode\r\n\t                        inner join rstRateGroups on CarrierId = rstRateGroups.Carrier_Id and rstRateGroups.RatingType = @CorpRatingType \r\n                            inner join \r\n                            (\r\n                                    select \r\n                                            CountryID \r\n                                    from \r\n                                            rstCountries\r\n                                    where \r\n                                            IsoAlpha2 = @CorpOriginCountry\r\n                            ) as Origin on OriginCountry_Id = Origin.CountryID\r\n                            inner join \r\n                            (\r\n                                select \r\n                                        CountryID \r\n                                from \r\n                                        rstCountries\r\n                                where \r\n                                        IsoAlpha2 = @CorpShipToCountry\r\n                            ) as Destination on ShipToCountry_Id = Destination.CountryID\r\n\t                        inner join rstCWTCorpRates on CarrierServiceID = rstCWTCorpRates.CarrierService_ID and RateGroupId = rstCWTCorpRates.RateGroup_Id and rstCWTCorpRates.Tier = 0\r\n                        where \r\n\t                        @CorpShipWeightA between rstCWTCorpRates.ShipWeightFrom and coalesce(nullif(rstCWTCorpRates.ShipWeightTo,-1),@CorpShipWeightB) and \r\n                            rstCWTCorpRates.Zone_ID = @CorpZone and \r\n                            rstCWTCorpRates.EffectiveDate <= @CorpShipDateA AND \r\n                            (rstCWTCorpRates.ExpirationDate IS NULL OR rstCWTCorpRates.ExpirationDate >= @CorpShipDateB)  \r\n\r\n                    ";
			StatementParameters coDataLayerManager = new StatementParameters();
			// Each parameter occurrence in the SQL has its own name, so values that are used twice
			// are added under A and B names with the same value.
			coDataLayerManager.Add("@PubCarrierAbbreviation", ki.CarrierAbbreviation);
			coDataLayerManager.Add("@PubServiceCode", ki.ServiceCode);
			coDataLayerManager.Add("@PubRatingType", OB.Im);
			coDataLayerManager.Add("@PubOriginCountry", OB.Gu);
			coDataLayerManager.Add("@PubShipToCountry", OB.Gx);
			coDataLayerManager.Add("@PubShipWeightA", OC.ShipWeight);
			coDataLayerManager.Add("@PubShipWeightB", OC.ShipWeight);
			coDataLayerManager.Add("@PubZone", OA.ZoneNumber);
			coDataLayerManager.Add("@PubShipDateA", MQ);
			coDataLayerManager.Add("@PubShipDateB", MQ);
			coDataLayerManager.Add("@CorpCarrierAbbreviation", ki.CarrierAbbreviation);
			coDataLayerManager.Add("@CorpServiceCode", ki.ServiceCode);
			coDataLayerManager.Add("@CorpRatingType", OB.Im);
			coDataLayerManager.Add("@CorpOriginCountry", OB.Gu);
			coDataLayerManager.Add("@CorpShipToCountry", OB.Gx);
			coDataLayerManager.Add("@CorpShipWeightA", OC.ShipWeight);
			coDataLayerManager.Add("@CorpShipWeightB", OC.ShipWeight);
			coDataLayerManager.Add("@CorpZone", OA.ZoneNumber);
			coDataLayerManager.Add("@CorpShipDateA", MQ);
			coDataLayerManager.Add("@CorpShipDateB", MQ);
			using (DatabaseClient dLLayer = new DatabaseClient(DataSources.WeltaZo))
			{
				using (DataSet ds = dLLayer.ExecuteDataSet(sqlQuery, coDataLayerManager))
				{
					DataRow[] cwtPubRateRow = ds.Tables[0].Select("RateType='PUB'");
					DataRow[] cwtCorpRateRow = ds.Tables[0].Select("RateType='CORP'");
					PackageRate result;
					// If both types are found, the published price comes from PUB and the
					// negotiated price from CORP. If only one is found, it fills both, and if
					// neither is found the result is not-found. Unlike OE, the description and
					// service level here come from the query row, and only the first row of each
					// type is used.
					if (cwtPubRateRow.Length != 0 && cwtCorpRateRow.Length != 0)
					{
						result = OI(Convert.ToDecimal(cwtPubRateRow[0]["Rate"]), Convert.ToDecimal(cwtCorpRateRow[0]["Rate"]), OC.ShipWeight, ki.CarrierAbbreviation, ki.ServiceCode, cwtPubRateRow[0]["CarrierServiceCodeDesc"].ToString(), Convert.ToInt32(cwtPubRateRow[0]["ServiceLevel"]));
					}
					else
					{
						if (cwtPubRateRow.Length != 0 && cwtCorpRateRow.Length == 0)
						{
							result = OI(Convert.ToDecimal(cwtPubRateRow[0]["Rate"]), Convert.ToDecimal(cwtPubRateRow[0]["Rate"]), OC.ShipWeight, ki.CarrierAbbreviation, ki.ServiceCode, cwtPubRateRow[0]["CarrierServiceCodeDesc"].ToString(), Convert.ToInt32(cwtPubRateRow[0]["ServiceLevel"]));
						}
						else
						{
							if (cwtCorpRateRow.Length != 0 && cwtPubRateRow.Length == 0)
							{
								result = OI(Convert.ToDecimal(cwtCorpRateRow[0]["Rate"]), Convert.ToDecimal(cwtCorpRateRow[0]["Rate"]), OC.ShipWeight, ki.CarrierAbbreviation, ki.ServiceCode, cwtCorpRateRow[0]["CarrierServiceCodeDesc"].ToString(), Convert.ToInt32(cwtCorpRateRow[0]["ServiceLevel"]));
							}
							else
							{
								// When called from OH, this is thrown out of GetRate's catch
								// block, so an overweight package with no per-unit rate fails.
								throw new PackageRateNotFoundRatingException();
							}
						}
					}
					return result;
				}
			}
		}
		/// <summary>
		/// Example: maximum 150, ship weight 170, per-unit rate 2.00: result is the rate at 150
		/// plus 20 × 2.00 = 40.00. The per-unit rate must be read before ShipWeight is lowered,
		/// since OG and GetRate both use the current value.
		/// </summary>
		protected virtual PackageRate OH(ServiceConfiguration config)
		{
			// OG runs at the original ship weight, and OI copies that weight into holdRate's
			// PackageWeight, which keeps it after OC is lowered.
			PackageRate holdRate = OG();
			OC.ShipWeight = config.MaxWeight;
			// GetRate is called again at the maximum weight; if that also finds no rate, the maximum is
			// not above itself, so the error is rethrown instead of recursing.
			PackageRate result = GetRate();
			decimal balance = holdRate.PackageWeight.ShipWeight - OC.ShipWeight;
			result.PubRate += holdRate.PubRate * balance;
			result.NegRate += holdRate.NegRate * balance;
			// The reported weights are the original ones, while the zone and service fields come
			// from the rate at the maximum.
			result.PackageWeight = holdRate.PackageWeight;
			return result;
		}
		protected virtual PackageRate OI(decimal pubRate, decimal negRate, decimal shipWeight, string carrierAbbreviation, string carrierServiceCode, string carrierServiceDescription, int serviceLevel)
		{
			// Rates are rounded to cents, and the zone and ship date come from the instance. The
			// weights are copied from OC at call time, so later changes to OC do not affect this
			// rate.
			PackageRate packageRate = new PackageRate
			{
				PubRate = decimal.Round(pubRate, 2),
				NegRate = decimal.Round(negRate, 2),
				CarrierAbbreviation = carrierAbbreviation,
				CarrierServiceCode = carrierServiceCode,
				CarrierServiceDescription = carrierServiceDescription,
				ShipDate = MQ,
				ServiceLevel = serviceLevel,
				Zone = new Zone
				{
					ZoneNumber = OA.ZoneNumber
				},
				PackageWeight = new PackageWeight
				{
					ActualWeight = OC.ActualWeight,
					ShipWeight = OC.ShipWeight,
					DimWeight = OC.DimWeight,
					DimWeightFactor = OC.DimWeightFactor,
					DimHeight = OC.DimHeight,
					DimLength = OC.DimLength,
					DimWidth = OC.DimWidth
				}
			};
			// DALSALOR zone numbers above 1000 keep only the last three digits, e.g. 1045 becomes 45.
			if (string.Compare(carrierAbbreviation, "DALSALOR", true) == 0 && packageRate.Zone.ZoneNumber > 1000)
			{
				packageRate.Zone.ZoneNumber = packageRate.Zone.ZoneNumber % 1000;
			}
			return packageRate;
		}
		protected string OJ(AddressInfo address)
		{
			// A country that cannot be resolved becomes "United States". The origin address takes
			// the country name, not an ISO code.
			Country country = CountryLookup.ResolveCountry(address.Country);
			if (country == null)
			{
				return "United States";
			}
			return country.CountryName;
		}
	}
}
