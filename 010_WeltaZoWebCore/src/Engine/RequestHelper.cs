/*
 * Builds the rating request objects sent to the rating service from the values held in a
 * dsBaseClass, and maps order package rows or freight items into package lists. Each request
 * builder first calls SetBaseClassForRating, which writes a residential flag and a declared value
 * back onto dsBase from its special-service rows. Only then does it copy the address, package and
 * account fields, so those two request fields reflect the special services rather than what the
 * caller set. Ship dates pass through GetDateOrToday, which replaces missing, unparsable or past
 * dates with the current time, and an in-hand date is added only when one is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Plugins.dsBaseClass;

//  WeltaZoWebCore

namespace WeltaZo.Web.Core.Engine
{
    /// <summary>
    /// Stateless: all members are static and read from or write to the dsBaseClass passed in.
    /// </summary>
    internal class RequestHelper
    {
        #region PackageRateRequest

        public static PackageRateRequest MakePackageRateRequest(dsBaseClass dsBase)
        {
            // Must run before the initializer below, which reads dsBase.IsResidential and
            // dsBase.DeclaredValue. Moving it later would send the caller's unadjusted values.
            SetBaseClassForRating(dsBase);

            // Site name and carrier abbreviation are repeated on the request, the service info and
            // the account identifier. The request holds a single ship-to address and one package
            // built from the dsBase totals.
            PackageRateRequest request = new PackageRateRequest
            {
                SiteName = dsBase.SiteName,
                ServiceInfo =
                    new ServiceInfo
                    {
                        SiteName = dsBase.SiteName,
                        CarrierAbbreviation = dsBase.CarrierAbbrev,
                        RequestedService = dsBase.RequestedService,
                        AccountIdentifier =
                            new AccountIdentifier
                            {
                                SiteName = dsBase.SiteName,
                                CarrierAbbreviation = dsBase.CarrierAbbrev,
                                SiteAccountName = dsBase.AccountName,
                                SiteAccountNumber = dsBase.AccountNumber
                            }
                    },
                ShipTo =
                    new AddressInfo
                    {
                        StreetAddress = dsBase.ShipToAddress1,
                        City = dsBase.ShipToCity,
                        State = dsBase.ShipToState,
                        Zip = dsBase.ShipToZip,
                        Country = dsBase.ShipToCountry,
                        CountryIsoType = CountryIsoType.Iso2,
                        IsResidential = dsBase.IsResidential
                    },
                PackageInfo = new PackageInfo
                {
                    ActualWeight = dsBase.ActualWeight,
                    DimHeight = dsBase.Height,
                    DimLength = dsBase.Length,
                    DimWidth = dsBase.Width,
                    FreightClass = dsBase.FreightClass.ToString(),
                    DeclaredValue = dsBase.DeclaredValue,
                    IsUnboxed = dsBase.IsUnboxed
                },
                ShipDate = GetDateOrToday(dsBase.ShipDate),
            };

            return request;
        }

        #endregion

        #region RateShopRequest

        /// <summary>
        /// Rates across a rate shop group rather than a single requested service. rateShopType is
        /// mapped through GetRateShopType, so any text other than NEG yields the default type.
        /// </summary>
        public static RateShopRequest MakeRateShopRequest(dsBaseClass dsBase, string rateShopType)
        {
            SetBaseClassForRating(dsBase);

            //Build main object.
            var request = new RateShopRequest
            {
                SiteName = dsBase.SiteName,
                RateShopGroup = dsBase.RateShopGroup,
                RateShopType = GetRateShopType(rateShopType),
                RateShopDates =
                    new RateShopDates
                    {
                        ShipDate =
                            new RateShopDate
                            {
                                Date = GetDateOrToday(dsBase.ShipDate)
                            },
                        IncludeDefaultServiceLevel = true
                    },
                ShipTo =
                    new AddressInfo
                    {
                        StreetAddress = dsBase.ShipToAddress1,
                        City = dsBase.ShipToCity,
                        State = dsBase.ShipToState,
                        Zip = dsBase.ShipToZip,
                        Country = dsBase.ShipToCountry,
                        CountryIsoType = CountryIsoType.Iso2,
                        IsResidential = dsBase.IsResidential
                    },
                    PackageInfo =     new PackageInfo[]
                    {
                        new PackageInfo {
                            // One package built from the dsBase totals. Per-row packages come from
                            // MakePackageInfoFromOrderPackages instead.
                            ActualWeight = dsBase.ActualWeight,
                            DimHeight = dsBase.Height,
                            DimLength = dsBase.Length,
                            DimWidth = dsBase.Width,
                            FreightClass = dsBase.FreightClass.ToString(),
                            DeclaredValue = dsBase.DeclaredValue,
                            IsUnboxed = dsBase.IsUnboxed
                        }
                    }
            };

            // The in-hand date is optional and, unlike the ship date, is copied as is without the
            // GetDateOrToday adjustment, so a past in-hand date is sent unchanged.
            if (dsBase.InHandDate.HasValue)
            {
                request.RateShopDates.InhandDate = new RateShopDate { Date = dsBase.InHandDate.Value };
            }
            return request;
        }

        #endregion

        #region AdHocRateRequest

        /// <summary>
        /// Builds a RateRequest holding exactly one ServiceInfo. It is filled in step by step after
        /// construction so the freight fields can be attached conditionally.
        /// </summary>
        public static RateRequest MakeAdHocRateRequest(dsBaseClass dsBase)
        {
            SetBaseClassForRating(dsBase);

            //Build main object.
            var request = new RateRequest
            {
                ServiceInfo = new ServiceInfo[]
                    {
                        new ServiceInfo
                        {
                            SiteName = dsBase.SiteName,
                            CarrierAbbreviation = dsBase.CarrierAbbrev,
                            RequestedService = dsBase.RequestedService
                        }
                    }
            };
            //Set details of main object.
            request.ServiceInfo[0].AccountIdentifier =
                new AccountIdentifier
                {
                    SiteName = dsBase.SiteName,
                    CarrierAbbreviation = dsBase.CarrierAbbrev,
                    SiteAccountName = dsBase.AccountName,
                    SiteAccountNumber = dsBase.AccountNumber,
                };

            // FreightCompany is copied unconditionally, while the three freight values below are
            // attached only when positive.
            request.ServiceInfo[0].FreightCompany = dsBase.FreightCompany;

            //Set dsBase.Freight details of main object.
            if (dsBase.FreightDiscount > 0.0M)
            {
                // A discount of zero or less leaves FreightDiscount unset, so the service sees no
                // discount element rather than a zero amount. The weight and minimum rate below
                // follow the same rule.
                request.ServiceInfo[0].FreightDiscount = new ServiceInfoFreightDiscount() { Amount = dsBase.FreightDiscount };
            }
            if (dsBase.FreightTotalWeight > 0)
            {
                // FreightTotalWeight is converted to decimal for the request. A total of 0 or
                // below is not sent.
                request.ServiceInfo[0].FreightWeight = new ServiceInfoFreightWeight() { TotalWeight = Convert.ToDecimal(dsBase.FreightTotalWeight) };
            }
            if (dsBase.FreightShipmentMinimumRate > 0.0M)
            {
                request.ServiceInfo[0].FreightShipmentMinimumRate = new ServiceInfoFreightShipmentMinimumRate() { Amount = dsBase.FreightShipmentMinimumRate };
            }
            request.ShipTo =
                new AddressInfo
                {
                    StreetAddress = dsBase.ShipToAddress1,
                    City = dsBase.ShipToCity,
                    State = dsBase.ShipToState,
                    Zip = dsBase.ShipToZip,
                    Country = dsBase.ShipToCountry,
                    CountryIsoType = CountryIsoType.Iso2,
                    IsResidential = dsBase.IsResidential
                };

            //Set dsBase.Package details of main object.
            request.PackageInfo = new PackageInfo[]
                    {
                        new PackageInfo {
                            ActualWeight = dsBase.ActualWeight,
                            DimHeight = dsBase.Height,
                            DimLength = dsBase.Length,
                            DimWidth = dsBase.Width,
                            FreightClass = dsBase.FreightClass.ToString(),
                            DeclaredValue = dsBase.DeclaredValue,
                            IsUnboxed = dsBase.IsUnboxed
                        }
                    };
            // Same date handling as the rate shop request: the ship date is clamped to now by
            // GetDateOrToday, and this method always requests the default service level.
            request.Dates = new RateShopDates()
            {
                ShipDate = new RateShopDate { Date = GetDateOrToday(dsBase.ShipDate) },
                IncludeDefaultServiceLevel = true
            };

            if (dsBase.InHandDate.HasValue)
            {
                request.Dates.InhandDate = new RateShopDate { Date = dsBase.InHandDate.Value };
            }
            return request;
        }

        #endregion

        /// <summary>
        /// Produces one PackageInfo per order package row, copying weight, dimensions, freight
        /// class and declared value; IsUnboxed is not set on these entries. A null data set, a null
        /// table or an empty table yields no row entries and falls through to the totals check
        /// below.
        /// </summary>
        public static IEnumerable<PackageInfo> MakePackageInfoFromOrderPackages(dsBaseClass dsBase)
        {
            List<PackageInfo> packageInfoList = new List<PackageInfo>();
            if (dsBase.OrderPackagesDataSet != null && dsBase.OrderPackagesDataSet.OrderPackagesTable != null && dsBase.OrderPackagesDataSet.OrderPackagesTable.Rows.Count > 0)
            {
                foreach (OrderPackagesDataSet.OrderPackagesTableRow op in dsBase.OrderPackagesDataSet.OrderPackagesTable.Rows)
                {
                    var packageInfo = new PackageInfo
                    {
                        ActualWeight = op.Weight,
                        DimHeight = op.Height,
                        DimLength = op.Length,
                        DimWidth = op.Width,
                        FreightClass = op.FreightClass,
                        DeclaredValue = op.DeclaredValue,
                    };
                    packageInfoList.Add(packageInfo);
                }
            }

            //BOL has more items than Packages, just utilize the totals
            if (packageInfoList.Count < dsBase.TotalPackages)
            {
                var packageInfo = new PackageInfo
                {
                    ActualWeight = dsBase.ActualWeight,
                    DimHeight = dsBase.Height,
                    DimLength = dsBase.Length,
                    DimWidth = dsBase.Width,
                    FreightClass = dsBase.FreightClass.ToString(),
                    DeclaredValue = dsBase.DeclaredValue,
                };

                packageInfoList.Add(packageInfo);
            }
            return packageInfoList;
        }

        /// <summary>
        /// Turns each freight item into a package with its weight and freight class and all
        /// dimensions set to zero. A null sequence throws when the foreach starts.
        /// </summary>
        public static IEnumerable<PackageInfo> MakePackageInfoFromBol(IEnumerable<FreightItem> freightItems)
        {
            List<PackageInfo> packageInfoList = new List<PackageInfo>();

            foreach (FreightItem item in freightItems)
            {
                var packageInfo = new PackageInfo
                {
                    ActualWeight = item.Weight,
                    DimHeight = 0,
                    DimLength = 0,
                    DimWidth = 0,
                    FreightClass = item.FreightClass
                };
                packageInfoList.Add(packageInfo);
            }
            return packageInfoList;
        }

        /// <summary>
        /// Only NEG, compared case-insensitively, maps to Negotiated. So neg and Neg both give
        /// Negotiated, while null, empty or any other text such as STD gives Default.
        /// </summary>
        public static RateShopType GetRateShopType(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return RateShopType.Default;
            }
            if (value.Equals("NEG", StringComparison.InvariantCultureIgnoreCase))
            {
                return RateShopType.Negotiated;
            }
            return RateShopType.Default;
        }

        #region private methods

        /// <summary>
        /// Mutates the caller's dsBase, and both fields keep their adjusted values after the
        /// request is built. A second builder call on the same object starts from those already
        /// adjusted values.
        /// </summary>
        private static void SetBaseClassForRating(dsBaseClass dsBase)
        {
            dsBase.IsResidential = HasResidentialDelivery(dsBase);
            dsBase.DeclaredValue = DeclaredValue(dsBase);
        }

        /// <summary>
        /// Returns true when the flag is already set, or when any special-service row is named
        /// Residential Delivery, ignoring case. Rows with a null name are skipped.
        /// </summary>
        private static bool HasResidentialDelivery(dsBaseClass dsBase)
        {
            if (dsBase.IsResidential)
            {
                return true;
            }
            //Fix due to IsResidential being false on spcialservices
            return dsBase.SpecialServicesDataSet.SpecialServicesTable
                        .FirstOrDefault(x => x.SpecialServiceName != null &&
                            x.SpecialServiceName.Equals("Residential Delivery", StringComparison.InvariantCultureIgnoreCase)) != null;
        }

        /// <summary>
        /// Takes the amount of the first row named Insurance, else Declared Value, else Asset
        /// Protection, each matched case-insensitively. With an Insurance row of 50 and a Declared
        /// Value row of 100, the result is 50. With none of the three, the existing
        /// dsBase.DeclaredValue is returned unchanged.
        /// </summary>
        private static decimal DeclaredValue(dsBaseClass dsBase)
        {
            //First grab Insurnace
            var insurance = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .FirstOrDefault(x => x.SpecialServiceName != null &&
                    x.SpecialServiceName.Equals("Insurance", StringComparison.InvariantCultureIgnoreCase));
            if (insurance != null)
            {
                return insurance.Amount;
            }

            //Next grab Declared Value
            var declaredValue = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .FirstOrDefault(x => x.SpecialServiceName != null &&
                    x.SpecialServiceName.Equals("Declared Value", StringComparison.InvariantCultureIgnoreCase));
            if (declaredValue != null)
            {
                return declaredValue.Amount;
            }

            //Last grab Asset Protection
            var assetProtection = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .FirstOrDefault(x => x.SpecialServiceName != null &&
                    x.SpecialServiceName.Equals("Asset Protection", StringComparison.InvariantCultureIgnoreCase));
            if (assetProtection != null)
            {
                return assetProtection.Amount;
            }

            return dsBase.DeclaredValue; //There were no special services so return what ever is in dsBase.DeclaredValue
        }

        /// <summary>
        /// Returns the parsed date when it is now or later, and DateTime.Now otherwise. Any
        /// negative difference has negative TotalMinutes, so any past instant, even one a few
        /// seconds ago, is replaced. A date string with no time parses to midnight, so today's date
        /// comes back as the current time, while tomorrow's date is kept. Null, empty or unparsable
        /// text also gives the current time, and parsing uses the current culture.
        /// </summary>
        public static DateTime GetDateOrToday(string input)
        {
            DateTime newInput;
            if (DateTime.TryParse(input, out newInput))
            {
                var timeConvert = newInput - DateTime.Now;
                if (timeConvert.Days < 0 || timeConvert.TotalMinutes < 0)
                {
                    return DateTime.Now;
                }
                return newInput;
            }
            return DateTime.Now;
        }

        #endregion

    }
}
