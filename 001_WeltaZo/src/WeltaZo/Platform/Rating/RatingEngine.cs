/*
 * Builds a list of carrier rates for one shipment by rate shopping across a set of site services.
 * The services come from a cached database query for a site's rate-shop group, or are passed in
 * directly. They are deduplicated, and any missing account is looked up. Required special services
 * are then applied to the shared address and packages, and one rate is requested per service. When
 * both a ship date and an in-hand date are given, rates whose guaranteed transit misses the
 * in-hand date are dropped. The rest are sorted, and the FDXG and FDXH entries swap places when
 * their account and rates are equal.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects;
using Bx;
using WeltaZo.Data;
using App.Shipping.Support;
using AccountIdentifier = WeltaZo.Integration.DataObjects.Rating.AccountIdentifier;

namespace WeltaZo.Platform.Rating
{
    /// <summary>
    /// Holds no fields, so instances carry no state between calls; the members are virtual or
    /// protected so a subclass can replace single steps such as loading services, building
    /// aggregators or ordering results.
    /// </summary>
    internal class RatingEngine
    {
        public RatingEngine()
        {
        }

        /// <summary>
        /// Loads the group's services through GetRateShopServices, which can return an empty array,
        /// and passes them to the overload below. That overload then returns an empty list.
        /// </summary>
        public virtual List<PackageRate> GetRates(string siteName, string rateShopGroup, AddressInfo shipTo,
            PackageInfo[] packageInfo, RateShopDates dates, RateShopType rateShopType)
        {
            var serviceInfo = GetRateShopServices(siteName, rateShopGroup);
            return GetRates(serviceInfo, shipTo, packageInfo, dates, rateShopType);
        }

        /// <summary>
        /// shipTo is read and written for every service, so it must not be null. Its
        /// IsSaturdayDelivery, and possibly IsResidential, are left changed after the call, and
        /// packageInfo items may come back with IsUnboxed set.
        /// </summary>
        public virtual List<PackageRate> GetRates(ServiceInfo[] serviceInfo, AddressInfo shipTo, PackageInfo[] packageInfo,
            RateShopDates dates, RateShopType rateShopType)
        {
            //the original value set... assuming that if a value was passed then use it to toggle the sat option for all services
            var originalIsSaturdayDeliveryValue = shipTo.IsSaturdayDelivery ?? false;
            var rates = new List<PackageRate>();

            //make sure the services are unique
            serviceInfo = GetDistinctServices(serviceInfo);

            // The steps for each service run in this order: resolve the account, default
            // FreightCompany, apply required special services, set the Saturday flag, then build
            // the aggregator and try for a rate. GetRateAggregator depends on the first two.
            foreach (var siteService in serviceInfo)
            {
                //Sometimes the account is returned empty. In that case the account is looked up for the service.
                if (siteService.AccountIdentifier == null || (string.IsNullOrEmpty(siteService.AccountIdentifier.SiteAccountNumber) && string.IsNullOrEmpty(siteService.AccountIdentifier.SiteAccountName)))
                {
                    try
                    {
                        // Fills in the account from the site, carrier and requested service. A
                        // RatingException from this lookup is handled below.
                        siteService.AccountIdentifier = WeltaZo.Business.Rating.RateSheetAccess.FindAccountIdentifier(siteService.SiteName, siteService.CarrierAbbreviation, siteService.RequestedService);
                    }
                    catch (RatingException)
                    {
                        //if there is more than one ServiceInfo they might configure one that is not setup correctly 
                        // let's allow them that there is at least 1 valid one
                        if (serviceInfo.Count() == 1)
                            throw;

                        // Skips a service whose account cannot be found. The count is taken after
                        // deduplication. With two distinct services and one failing, the other is
                        // still rated. With a single service, the exception reaches the caller
                        // instead of producing an empty list.
                        continue;
                    }
                }

                // GetRateAggregator reads FreightCompany.Length to decide between freight and
                // parcel rating, so a null here would throw there.
                if (siteService.FreightCompany == null) //possible but doesn't matter
                    siteService.FreightCompany = String.Empty;

                // Changes to shipTo.IsResidential and to the packages' IsUnboxed are not undone,
                // so they also apply to every service rated later in this loop.
                ApplyRequiredSpecialServices(siteService, shipTo, packageInfo);

                //This flag indicates that Saturday delivery is required with the carrier/serivce, 
                // or was requested for the shipTo address
                if (originalIsSaturdayDeliveryValue || siteService.IsSaturdayDelivery == true)
                    shipTo.IsSaturdayDelivery = true;
                else
                    shipTo.IsSaturdayDelivery = false;

                // The Saturday flag is recomputed on each pass from the captured original value.
                // Without that capture, one service that requires Saturday delivery would leave
                // the flag set for every service after it.
                var currentRate = GetRateAggregator(siteService, shipTo, packageInfo, dates);
                AddRate(rates, currentRate, siteService, shipTo, packageInfo);
            }

            // The in-hand filter runs only when both dates are present.
            if (dates != null && dates.ShipDate != null && dates.InhandDate != null)
            {
                // A rate stays only if its guaranteed transit days are nonzero and fit within the
                // whole days between the ship and in-hand dates. A RatingException from the
                // transit request removes it as well. ServiceLevel is overwritten with the transit
                // days for every rate checked.
                rates.RemoveAll(item =>
                    {
                        var transitService = Fz.CarrierServiceInfo.GetCarrierService(item.SiteName, item.SiteServiceCode);
                        transitService.ServiceLevel = item.ServiceLevel;
                        // The transit request uses the rate's own account number and the ship date
                        // with its time dropped.
                        var transitAggregator =
                            new TransitAggregator(transitService,
                                item.SiteName, item.SiteServiceCode, true, item.AccountIdentifier.SiteAccountNumber, dates.ShipDate.Date);
                        try
                        {
                            var guaranteedTransitTime = transitAggregator.Send(shipTo.City, shipTo.State, shipTo.Country,
                                                                               shipTo.Zip);
                            var isInHandDateMet = (int) guaranteedTransitTime.Days;
                            item.ServiceLevel = isInHandDateMet;
                            var dateTransit = dates.InhandDate.Date - dates.ShipDate.Date;
                            // Example: ship date Monday, in-hand date Thursday gives 3 days. A
                            // guaranteed transit of 5 gives 3 < 5, so the rate is removed. A
                            // transit of 2 keeps it. A transit of 0 is always removed.
                            return (Decimal.Ceiling((decimal) dateTransit.TotalDays) < isInHandDateMet) ||
                                   isInHandDateMet == 0;
                        }
                        catch (RatingException )
                        {
                            return true;
                        }
                    });
            }

            //This sort and sortMode applies to weight based rating as well
            var comparator = new NE.PackageRateComparer();
            // LowestNet switches the comparer to compare on the Neg value; every other
            // RateShopType keeps the comparer's defaults.
            if (rateShopType == RateShopType.LowestNet)
            {
                comparator = new NE.PackageRateComparer(NE.PackageRateComparer.RateToCompare.Neg, false);
            }

            rates.Sort(comparator);
            // Runs after sorting because it swaps positions within the sorted order.
            PreferHomeDelivery(rates);
            return rates;
        }

        /// <summary>
        /// Sets flags on the service, address and packages when the site's required special
        /// services for this carrier and service demand them. Each check queries only while its
        /// flag is still off, so a flag already true is never cleared.
        /// </summary>
        protected void ApplyRequiredSpecialServices(ServiceInfo service, AddressInfo address, PackageInfo[] packages)
        {
            //the lookup can be disabled through config.
            bool disableSpecialServicesLookup;
            // A missing or unparsable setting leaves the lookup enabled; only a value that parses
            // as true turns it off.
            if (
                bool.TryParse(ConfigurationManager.AppSettings["DisableRequiredSpecialServiceLookupInRating"],
                              out disableSpecialServicesLookup))
            {
                if (disableSpecialServicesLookup)
                    return;
            }

            if (!service.IsSaturdayDelivery.GetValueOrDefault())
            {
                var requiredServices = SpecialServiceService.RetrieveRequiredSpecialServices(service.SiteName,
                                                                                             new SiteService()
                                                                                                 {
                                                                                                     CarrierAbbreviation =
                                                                                                         service.
                                                                                                         CarrierAbbreviation,
                                                                                                     SiteServiceCode =
                                                                                                         service.
                                                                                                         RequestedService
                                                                                                 });
                if (requiredServices != null && requiredServices.Count > 0)
                {
                    // Names are compared case-insensitively, so "saturday delivery" matches too.
                    if (requiredServices.Any(x => x.SpecialServiceName.Equals("Saturday Delivery", StringComparison.OrdinalIgnoreCase)))
                    {
                        service.IsSaturdayDelivery = true;
                    }
                }
            }

            if (!address.IsResidential.GetValueOrDefault())
            {
                var requiredSpecialServices = SpecialServiceService.RetrieveRequiredSpecialServices(service.SiteName, new SiteService()
                    {
                        CarrierAbbreviation =
                            service.
                            CarrierAbbreviation,
                        SiteServiceCode =
                            service.
                            RequestedService
                    });
                if (requiredSpecialServices != null && requiredSpecialServices.Count > 0)
                {
                    if (requiredSpecialServices.Any(x => x.SpecialServiceName.Equals("Residential Delivery", StringComparison.OrdinalIgnoreCase)))
                    {
                        address.IsResidential = true;
                    }
                }
            }

            // Runs only when no package is flagged yet. A required service matching any of these
            // three names, in any case, marks every package unboxed, not just one.
            if (!packages.Any(x => x.IsUnboxed.GetValueOrDefault()))
            {
                var unboxedName = new List<string> { "Additional Handling", "Nonstandard Container", "Unboxed Parcel" };
                var requiredServices = SpecialServiceService.RetrieveRequiredSpecialServices(service.SiteName,
                                                                                             new SiteService()
                                                                                                 {
                                                                                                     CarrierAbbreviation =
                                                                                                         service.
                                                                                                         CarrierAbbreviation,
                                                                                                     SiteServiceCode =
                                                                                                         service.
                                                                                                         RequestedService
                                                                                                 });
                if (requiredServices != null && requiredServices.Count > 0)
                {
                    if (requiredServices.Any(x => unboxedName.Contains(x.SpecialServiceName, StringComparer.OrdinalIgnoreCase)))
                    {
                        foreach (PackageInfo package in packages)
                        {
                            package.IsUnboxed = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null input gives an empty array. Otherwise Distinct keeps the first of each group that
        /// ServiceInfoEqualityComparer treats as equal, in the original order.
        /// </summary>
        protected virtual ServiceInfo[] GetDistinctServices(IEnumerable<ServiceInfo> serviceInfo)
        {
            if (serviceInfo == null)
            {
                return new ServiceInfo[] {};
            }
            return
                serviceInfo.Distinct(new ServiceInfoEqualityComparer()).ToArray();
        }

        /// <summary>
        /// Lists with fewer than two rates are left unchanged.
        /// </summary>
        protected virtual void PreferHomeDelivery(List<PackageRate> rates)
        {
            if (rates == null || rates.Count() == 0) return;

            if (rates.Count == 1) return;

            //If FedEx Ground (FDXG) and Home delivery (FDXH) are the same, swap their positions
            if (rates.Any(x => x.CarrierAbbreviation == "FDX") &&
                rates.Any(x => x.CarrierServiceCode == "FDXG") &&
                rates.Any(x => x.CarrierServiceCode == "FDXH"))
            {
                // Only the first FDXG and the first FDXH rate are compared. The FDX check looks at
                // any rate, not at these two specifically.
                var fdxGroundHomeDelivery = rates.First(x => x.CarrierServiceCode == "FDXG");
                var fdxHomeDelivery = rates.First(x => x.CarrierServiceCode == "FDXH");
                if (AreRatesEqual(fdxGroundHomeDelivery, fdxHomeDelivery))
                {
                    var fdxGroundHomeDeliveryIndex = rates.FindIndex(x => x.CarrierServiceCode == "FDXG");
                    var fdxHomeDeliveryIndex = rates.FindIndex(x => x.CarrierServiceCode == "FDXH");

                    // Example: sorted [FDXG 10.00, FDXH 10.00, other 12.00] becomes [FDXH, FDXG,
                    // other], so the FDXH rate comes first when the two are equal.
                    rates[fdxGroundHomeDeliveryIndex] = fdxHomeDelivery;
                    rates[fdxHomeDeliveryIndex] = fdxGroundHomeDelivery;
                }
            }
        }

        /// <summary>
        /// Equal only when both rates and both accounts are present, the accounts match under
        /// ServiceInfoEqualityComparer, and NegRate and PubRate are both identical. Any null gives
        /// false.
        /// </summary>
        protected virtual bool AreRatesEqual(PackageRate gnd, PackageRate hd)
        {
            if (gnd != null && hd != null)
            {
                if (gnd.AccountIdentifier != null && hd.AccountIdentifier != null &&
                    ServiceInfoEqualityComparer.AreAccountIdentifiersEqual(gnd.AccountIdentifier, hd.AccountIdentifier) &&
                    gnd.NegRate == hd.NegRate && gnd.PubRate == hd.PubRate)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Missing freight discount, weight and minimum rate become 0, so a parcel service without
        /// freight data still passes plain values.
        /// </summary>
        protected virtual NE.WrappedRateManager GetRateAggregator(ServiceInfo service, AddressInfo shipTo, IEnumerable<PackageInfo> items,
            RateShopDates dates)
        {
            var parcelShipDate = GetShipDate(dates);

            var freightDiscount = service.FreightDiscount == null ? 0M : service.FreightDiscount.Amount;

            var freightWeight = service.FreightWeight == null ? 0 : service.FreightWeight.TotalWeight;
            var shipmentMinRate = service.FreightShipmentMinimumRate == null ? 0M : service.FreightShipmentMinimumRate.Amount;

            //When using direct API with rateshopping, RequestedService value is BASE for all the carriers like 
            // FedEx, DALSALOR, USPS, DAE and Post-Net, we need to pass CarrierServiceCode and CarrierAbbreviation to 
            // AddPackageRateAggregator in order to get the respective carrier in CarrierFactoryMethod
            var udv = Fz.CarrierRatingServiceFactory.Create(service.SiteName, service.CarrierAbbreviation, (service.FreightCompany.Length > 0));
            // Dereferences AccountIdentifier, which GetRates fills in beforehand for services that
            // arrive without one.
            var currentRate = udv.CreateBackgroundRatingService(service.SiteName, service.RequestedService, service.CarrierAbbreviation, service.AccountIdentifier.SiteAccountName, service.AccountIdentifier.SiteAccountNumber, parcelShipDate,
                                     shipTo, items, service.FreightCompany ?? String.Empty, freightDiscount, freightWeight, shipmentMinRate);
            // Special services are switched on so that the flags set by
            // ApplyRequiredSpecialServices reach the rate request.
            currentRate.IncludeSpecialServices = true;

            return currentRate;
        }

        /// <summary>
        /// Adds at most one rate. A null list or aggregator does nothing, and a failed rate adds
        /// nothing, so the list can end up shorter than the service count.
        /// </summary>
        protected virtual void AddRate(List<PackageRate> rates, NE.WrappedRateManager aggregator, ServiceInfo service,
            AddressInfo shipTo, PackageInfo[] items)
        {
            if (rates == null)
            {
                return;
            }
            if (aggregator == null)
            {
                return;
            }
            try
            {
                // Only WeltaZoException is caught here; any other exception from GetRate
                // propagates out of GetRates.
                var rate = aggregator.GetRate();
                rates.Add(rate);
            }
            catch (WeltaZoException exception)
            {
                // The failure is passed on with the first package. Anything thrown while doing so,
                // including an empty items array, is swallowed, so rating carries on with the next
                // service.
                try
                {
                    var firstItem = items[0];
                    NE.Qr.QB(exception, service.SiteName, shipTo, service, firstItem);
                }
                catch( Exception ){}
            }
        }

        /// <summary>
        /// Results are cached per site and group through CacheAccessor; a null load result becomes an
        /// empty array.
        /// </summary>
        protected virtual ServiceInfo[] GetRateShopServices(string siteName, string rateShopGroup)
        {
            var serviceRateInfo = CacheAccessor.GetOrLoad<IEnumerable<ServiceInfo>>(
                new Fz.RateShopGroupCacheKey(siteName, rateShopGroup),
                LoadRateShopServices);

            if( serviceRateInfo == null )
            {
                return new ServiceInfo[]{};
            }
            return serviceRateInfo.ToArray();
        }

        /// <summary>
        /// The load callback for the cache. It accepts only a RateShopGroupCacheKey and throws for
        /// any other key type.
        /// </summary>
        private static IEnumerable<ServiceInfo> LoadRateShopServices(CacheKey key)
        {
            var def = key as Fz.RateShopGroupCacheKey;

            if (def == null)
            {
                throw new Exception("Invalid cache key for rate shop definition");
            }
            // Returns one row per service in the named group and site, ordered by site service
            // code. Inactive sites, services and accounts are excluded, as are expired carrier
            // services. Freight columns come from a left join and may be null.
            const string sql = @"
                            SELECT 
	                            rstSiteServices.SiteServiceCode, 
	                            rstSiteServices.Description AS SiteServiceDescription,
	                            rstCarrierServices.ServiceCode AS CarrierServiceCode, 
	                            rstCarrierServices.ServiceName AS CarrierServiceName,
	                            rstSiteAccounts.AccountNumber, 
	                            rstSiteAccounts.AccountName,
	                            rstCarriers.CarrierAbbreviation,
                                case when CarrierId >= 9000 then 1 else 0 end as IsGenericCarrier,
                                rstSiteAccountGen.FreightCompany,
                                rstSiteAccountGen.FreightDiscount
                            FROM 
	                            rstRateShopGroups
	                            inner join rstRateShopGroupServices on rstRateShopGroups.RateShopGroupID = rstRateShopGroupServices.RateShopGroup_ID
	                            inner join rstSiteServices on rstRateShopGroupServices.SiteService_ID = rstSiteServices.SiteServiceID and rstSiteServices.Active = 1
	                            inner join rstSiteCarriers on rstSiteServices.SiteCarrier_ID = rstSiteCarriers.SiteCarrierID
	                            inner join rstCompanyServices on rstSiteServices.CompanyService_ID = rstCompanyServices.CompanyServiceID and rstCompanyServices.Active = 1
	                            inner join rstSites on rstSiteServices.Site_ID = rstSites.SiteID and rstSites.Active = 1
	                            inner join rstCompanyCarriers on rstCompanyCarriers.CompanyCarrierID = rstCompanyServices.CompanyCarrier_ID
	                            inner join rstCarrierServices on rstCompanyServices.CarrierService_ID = rstCarrierServices.CarrierServiceID and rstCarrierServices.ExpirationDate is null
	                            inner join rstSiteAccounts on rstRateShopGroupServices.SiteAccount_ID = rstSiteAccounts.SiteAccountID and rstSiteAccounts.Active = 1
	                            inner join rstCarriers on rstCompanyCarriers.Carrier_ID = rstCarriers.CarrierID
                                left join rstSiteAccountGen on SiteAccountId = rstSiteAccountGen.SiteAccount_Id
                            WHERE 
	                            rstRateShopGroups.GroupName = @shopName AND
	                            rstSites.SiteName = @siteName
                            ORDER BY 
	                            rstSiteServices.SiteServiceCode
                            ";

            // Both values are bound as parameters rather than placed into the SQL text.
            var parameters = new StatementParameters();
            parameters.Add("@shopName", def.RateShopGroupName);
            parameters.Add("@siteName", def.SiteName);

            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                using (var reader = db.ExecuteReader(sql, parameters))
                {
                    var returnValue = new List<ServiceInfo>();

                    while (reader.Read())
                    {

                        // A null FreightCompany from the left join becomes an empty string through
                        // DBNull.ToString, which keeps these services on the parcel path in
                        // GetRateAggregator.
                        var service = new ServiceInfo
                        {
                            SiteName = def.SiteName,
                            CarrierAbbreviation = reader["carrierAbbreviation"].ToString(),
                            RequestedService = reader["SiteServiceCode"].ToString(),
                            AccountIdentifier = new AccountIdentifier
                            {
                                CarrierAbbreviation = reader["carrierAbbreviation"].ToString(),
                                SiteName = def.SiteName,
                                SiteAccountName = reader["AccountName"].ToString(),
                                SiteAccountNumber = reader["AccountNumber"].ToString(),
                            },
                            FreightCompany = reader["FreightCompany"].ToString(),
                        };
                        // FreightDiscount stays null unless the column has a value;
                        // GetRateAggregator then uses 0.
                        if (!Database.IsNull(reader["FreightDiscount"]))
                        {
                            service.FreightDiscount = new ServiceInfoFreightDiscount
                                                          {
                                                              Amount =
                                                                  Convert.ToDecimal(reader["FreightDiscount"])
                                                          };
                        }
                        returnValue.Add(service);
                    }

                    return returnValue;
                }


            }
        }

        /// <summary>
        /// The time part of a supplied ship date is dropped.
        /// </summary>
        protected virtual DateTime GetShipDate(RateShopDates dates)
        {
            if (dates != null && dates.ShipDate != null)
            {
                return dates.ShipDate.Date;
            }
            // Without a ship date, the current local date and time are used, time included.
            return DateTime.Now;
        }
    }

    /// <summary>
    /// Adds four decimal amounts to PackageRate; each is 0 until it is set.
    /// </summary>
    internal class ExtendedPackageRate : PackageRate
    {
        private decimal firstAmount;
        private decimal secondAmount;
        private decimal thirdAmount;
        private decimal fourthAmount;
        public decimal FirstAmount
        {
            get { return firstAmount; }
            set { firstAmount = value; }
        }
        public decimal SecondAmount
        {
            get { return secondAmount; }
            set { secondAmount = value; }
        }
        public decimal ThirdAmount
        {
            get { return thirdAmount; }
            set { thirdAmount = value; }
        }
        public decimal FourthAmount
        {
            get { return fourthAmount; }
            set { fourthAmount = value; }
        }

    }
}
