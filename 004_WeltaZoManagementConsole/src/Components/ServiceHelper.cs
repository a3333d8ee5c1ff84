/*
 * Wraps calls to the management, generic-carrier, shipping and carrier-extensions services in
 * static helper methods for the management console. Most methods build a request object from plain
 * arguments, call one service operation, and pass the response to
 * ExceptionHelper.ValidateServiceResponse. They then unwrap one field, often the first array
 * element or null. The static constructor fills the service handles once from ServiceLocator; the
 * closing service is instead fetched on first use. Toggle methods read an entity, flip its
 * IsActive flag and write it back, and MakeList turns null result arrays into empty lists for
 * callers.
 */
#region References
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using SiteService = WeltaZo.Integration.DataObjects.Management.SiteService;
#endregion

namespace WeltaZo.ManagementConsole.Components
{
    /// <summary>
    /// Every member is static, so the class carries no per-instance state; the service handles it
    /// holds are shared by every caller in the process.
    /// </summary>
    sealed class ServiceHelper
    {
        #region Private Members

        /// <summary>
        /// Backing field for ClosingService. It stays null until the getter first runs, unlike the
        /// other four services, which the static constructor resolves eagerly.
        /// </summary>
        private static IClosingService closingServiceField;

        #endregion

        /// <summary>
        /// Page size that the short GetCarrierServiceInfo and GetAvailableCarrierServiceInfo
        /// overloads pass as TakeSize when they want every row. It starts at int.MaxValue; because
        /// it is a public field that is not readonly, any assignment changes what those overloads
        /// request from then on.
        /// </summary>
        public static int MaximumPossiblePageSizeValue;

        #region Constructors

        /// <summary>
        /// Runs once, before the first use of any static member. Because ServiceLocator is called
        /// here, an exception from any of these lookups surfaces as a TypeInitializationException,
        /// and the class then stays unusable for the rest of the AppDomain.
        /// </summary>
        static ServiceHelper()
        {
            MaximumPossiblePageSizeValue = int.MaxValue;
            // The four handles are resolved here, in this order. Every method below that uses
            // ManagementService, GenericCarrierManagementService, ShippingService or
            // CarrierExtensionsService relies on these assignments having run.
            ManagementService = ServiceLocator.GetManagingService();
            GenericCarrierManagementService = ServiceLocator.GetManagingGenericCarrierService();
            ShippingService = ServiceLocator.GetShippingService();
            CarrierExtensionsService = ServiceLocator.GetCarrierExtensionsService();
        }

        #endregion

        /// <summary>
        /// Lazily resolves the closing service on first read and caches it in closingServiceField.
        /// Later reads return the cached handle without calling ServiceLocator again.
        /// </summary>
        public static IClosingService ClosingService
        {
            get
            {
                if (closingServiceField == null)
                    closingServiceField = ServiceLocator.GetClosingService();

                return closingServiceField;
            }
        }

        /// <summary>
        /// The private setter means only the static constructor assigns this handle; most of the
        /// methods in this class go through it.
        /// </summary>
        public static IManagementService ManagementService { get; private set; }
        /// <summary>
        /// Used for generic-carrier operations: adding, editing and deleting carriers, their
        /// services and special services, and setting a carrier service's status.
        /// </summary>
        public static IGenericCarrierService GenericCarrierManagementService { get; private set; }
        public static ICarrierExtensionsService CarrierExtensionsService { get; private set; }
        /// <summary>
        /// In this class it serves special-service listing and package voiding only.
        /// </summary>
        public static IShippingService ShippingService { get; private set; }
        /// <summary>
        /// Read-only alias that returns the same handle as CarrierExtensionsService, so both names
        /// always give the same object.
        /// </summary>
        public static ICarrierExtensionsService CarrierExtensionsServiceField { get { return CarrierExtensionsService; } }

        /// <summary>
        /// Fetches the company record and validates the response. It then returns only its Company
        /// part, which GetCompanyAddress and GetAllRateShopGroups build on.
        /// </summary>
        public static Company GetCompany()
        {
            var result = ManagementService.GetCompany();
            ExceptionHelper.ValidateServiceResponse(result);
            return result.Company;
        }

        /// <summary>
        /// Copies the company's name, contact and postal fields into a single Address marked
        /// AddressType.Original. The result is a one-element list, shaped for callers that expect a
        /// collection of addresses.
        /// </summary>
        public static IEnumerable<Address> GetCompanyAddress()
        {
            var retval = new List<Address>();
            var company = GetCompany();
            var address = new Address()
            {
                AddressLine1 = company.AddressLine1,
                AddressLine2 = company.AddressLine2,
                AddressLine3 = company.AddressLine3,
                AddressType = AddressType.Original,
                City = company.City,
                CompanyName = company.Name,
                ContactName = company.ContactName,
                CountryName = company.CountryName,
                EmailAddress = company.EmailAddress,
                FaxNumber = company.FaxNumber,
                PhoneNumber = company.PhoneNumber,
                PostalCode = company.PostalCode,
                State = company.State
            };
            retval.Add(address);
            return retval;
        }

        /// <summary>
        /// Delegates to UserHelper and guarantees a non-null result. A null answer becomes an empty
        /// list; otherwise ToList copies the users into a new list.
        /// </summary>
        public static List<ManagementUser> GetAllUsers()
        {
            var users = UserHelper.GetUsersFiltered(0, String.Empty, 0);
            if (users == null)
                return new List<ManagementUser>();

            return users.ToList();
        }

        /// <summary>
        /// Collects rate shop groups site by site. One ListRateShopGroups request is sent per site
        /// name on the company, each filtered on that site. For example, a company with three sites
        /// causes three service calls, and their results are appended in site order.
        /// </summary>
        public static List<RateShopGroup> GetAllRateShopGroups()
        {
            var company = GetCompany();
            var retval = new List<RateShopGroup>();
            foreach (var siteName in company.SiteNames)
            {
                var filterParameter = new RateShopGroupFilterParameter()
                { RateShopGroupFilterAttribute = RateShopGroupFilterAttribute.SiteName, RateShopGroupFilterValue = siteName };

                var request = new ListRateShopGroupsRequest()
                {
                    RateShopGroupFilter = new RateShopGroupFilterParameter[] { filterParameter }
                };

                var response = ManagementService.ListRateShopGroups(request);
                ExceptionHelper.ValidateServiceResponse(response);

                // A site whose response carries a null RateShopGroups array contributes nothing.
                // It does not stop the loop, so the other sites are still gathered.
                if (response.RateShopGroups != null)
                    retval.AddRange(response.RateShopGroups);

            }
            return retval;            
        }

        /// <summary>
        /// Sends a single request with an empty filter array, in contrast to GetAllRateShopGroups,
        /// which filters per site. Whatever set the service returns for no filter is passed
        /// straight through.
        /// </summary>
        public static IEnumerable<RateShopGroup> ListRateShopGroups()
        {
            var request = new ListRateShopGroupsRequest()
            {
                RateShopGroupFilter = new RateShopGroupFilterParameter[] { }
            };

            var response = ManagementService.ListRateShopGroups(request);
            ExceptionHelper.ValidateServiceResponse(response);

            // A null array from the service becomes an empty array, so callers can enumerate the
            // result without a null check.
            return response.RateShopGroups ?? new RateShopGroup[] {};
        }

        /// <summary>
        /// Looks up one group by combining a SiteName filter and a Name filter in the same request.
        /// </summary>
        public static RateShopGroup GetRateShopGroup(string siteName, string rateShopGroupName)
        {
            var filterParameter = new RateShopGroupFilterParameter()
                { RateShopGroupFilterAttribute = RateShopGroupFilterAttribute.SiteName, RateShopGroupFilterValue = siteName };
            var filterParameter2 = new RateShopGroupFilterParameter()
                { RateShopGroupFilterAttribute = RateShopGroupFilterAttribute.Name, RateShopGroupFilterValue = rateShopGroupName };

            var request = new ListRateShopGroupsRequest()
            {
                RateShopGroupFilter = new RateShopGroupFilterParameter[] { filterParameter, filterParameter2 }
            };

            var response = ManagementService.ListRateShopGroups(request);
            ExceptionHelper.ValidateServiceResponse(response);

            // Null or empty results give null. With several matches, only the first element of the
            // response array is returned.
            return response.RateShopGroups == null || response.RateShopGroups.Length == 0 ? null : response.RateShopGroups[0];
        }

        /// <summary>
        /// Filters accounts on carrier abbreviation alone and reuses GetAccounts, so the result is
        /// a non-null list typed as IEnumerable.
        /// </summary>
        public static IEnumerable<Account> GetCarrierAccounts(string carrierAbbreviation)
        {
            return GetAccounts(new AccountFilterParameter[]
            {
                new AccountFilterParameter { AccountFilterAttribute = AccountFilterAttribute.CarrierAbbreviation, AccountFilterValue = carrierAbbreviation }
            });
        }

        /// <summary>
        /// Calls GetAccounts with exactly one filter: the SiteName attribute paired with
        /// string.Empty as its value.
        /// </summary>
        public static List<Account> GetAllAccounts()
        {
            var filterParameter = new AccountFilterParameter
                { AccountFilterAttribute = AccountFilterAttribute.SiteName, AccountFilterValue = string.Empty };

            return GetAccounts(
                new[] { filterParameter }
            );
        }

        /// <summary>
        /// The filter sequence is materialised with ToArray, so a lazy sequence is enumerated once,
        /// here. A null filter would make ToArray throw ArgumentNullException before any service
        /// call. After validation, MakeList turns the Accounts array into a list, empty when the
        /// array is null.
        /// </summary>
        public static List<Account> GetAccounts(IEnumerable<AccountFilterParameter> filter)
        {
            var request = new ListAccountsRequest()
            {
                AccountFilter = filter.ToArray()
            };

            var response = ManagementService.ListAccounts(request);
            ExceptionHelper.ValidateServiceResponse(response);
            return MakeList(response.Accounts);
        }

        /// <summary>
        /// Requests company carriers with an empty filter array. The resulting list is then sorted
        /// in place by CarrierName using string.CompareTo, which compares culture-sensitively.
        /// </summary>
        public static List<Carrier> GetCompanyCarriers()
        {
            var request = new ListCompanyCarriersRequest() {CarrierFilter = new CarrierFilterParameter[0]};
            var response = ManagementService.ListCompanyCarriers(request);
            ExceptionHelper.ValidateServiceResponse(response);
            var list = MakeList(response.Carriers);
            list.Sort((x, y) => x.CarrierName.CompareTo(y.CarrierName));
            return list;
        }

        /// <summary>
        /// Queries the system-wide carrier list filtered by abbreviation. It returns the first
        /// carrier, or null when the array is null or empty.
        /// </summary>
        public static Carrier GetSystemCarrier(string carrierAbbreviation)
        {
            var request = new ListSystemCarriersRequest();
            request.CarrierFilter = new CarrierFilterParameter[]
            {
                new CarrierFilterParameter
                {
                    CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation,
                    CarrierFilterValue = carrierAbbreviation
                }
            };

            var response = ManagementService.ListSystemCarriers(request);
            ExceptionHelper.ValidateServiceResponse(response);
            return response.Carriers == null || response.Carriers.Length == 0 ? null : response.Carriers[0];
        }

        /// <summary>
        /// Combines abbreviation and service-code filters in one system carrier query. It then
        /// walks two levels, first carrier and then that carrier's first service, returning null as
        /// soon as either level is null or empty.
        /// </summary>
        public static CarrierService GetSystemCarrierService(string carrierAbbreviation, string serviceCode)
        {
            var request = new ListSystemCarriersRequest();
            var filterParameter1 = new CarrierFilterParameter
            {
                CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation,
                CarrierFilterValue = carrierAbbreviation
            };
            var filterParameter2 = new CarrierFilterParameter
            {
                CarrierFilterAttribute = CarrierFilterAttribute.CarrierServiceCode,
                CarrierFilterValue = serviceCode
            };
            request.CarrierFilter = new[] { filterParameter1, filterParameter2 };
            var response = ManagementService.ListSystemCarriers(request);
            ExceptionHelper.ValidateServiceResponse(response);
            if (response.Carriers == null || response.Carriers.Length == 0)
                return null;
            if (response.Carriers[0].CarrierServices == null || response.Carriers[0].CarrierServices.Length == 0)
                return null;
            return response.Carriers[0].CarrierServices[0];
        }

        /// <summary>
        /// Derives the flag from GetCarrierInfo rather than from a carrier lookup. Only the carrier
        /// abbreviation is passed; site name and carrier name are empty strings and the three
        /// nullable filters are null. The request asks for start 1 with a page size of 50.
        /// </summary>
        public static bool IsGeneric(string carrierAbbreviation, string serviceCode)
        {
            var result = GetCarrierInfo(String.Empty, carrierAbbreviation, String.Empty, null, null, null, 1, 50);
            // A null result or zero TotalRecords counts as not generic, so an unknown abbreviation
            // yields false instead of throwing.
            if (result == null || result.TotalRecords == 0)
                return false;

            // Only the first CarrierInfo entry is consulted. If the abbreviation matched several
            // carriers, the others are ignored.
            var info = result.CarrierInfo.ElementAt(0);
            return info.IsGeneric;
        }

        /// <summary>
        /// Same shape as GetSystemCarrier, but it queries the company's carriers through
        /// ListCompanyCarriers. It returns the first match or null.
        /// </summary>
        public static Carrier GetCompanyCarrier(string carrierAbbreviation)
        {
            var request = new ListCompanyCarriersRequest();
            request.CarrierFilter = new CarrierFilterParameter[]
            {
                new CarrierFilterParameter
                {
                    CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation,
                    CarrierFilterValue = carrierAbbreviation
                }
            };

            var response = ManagementService.ListCompanyCarriers(request);
            ExceptionHelper.ValidateServiceResponse(response);
            return response.Carriers == null || response.Carriers.Length == 0 ? null : response.Carriers[0];
        }

        /// <summary>
        /// Company-scope counterpart of GetSystemCarrierService. It returns the first service of
        /// the first carrier matching both filters, or null when either array is null or empty.
        /// </summary>
        public static CarrierService GetCompanyCarrierService(string carrierAbbreviation, string serviceCode)
        {
            var request = new ListCompanyCarriersRequest();
            var filterParameter1 = new CarrierFilterParameter
            {
                CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation,
                CarrierFilterValue = carrierAbbreviation
            };
            var filterParameter2 = new CarrierFilterParameter
            {
                CarrierFilterAttribute = CarrierFilterAttribute.CarrierServiceCode,
                CarrierFilterValue = serviceCode
            };
            request.CarrierFilter = new[] { filterParameter1, filterParameter2 };
            var response = ManagementService.ListCompanyCarriers(request);
            ExceptionHelper.ValidateServiceResponse(response);
            if (response.Carriers == null || response.Carriers.Length == 0)
                return null;
            if (response.Carriers[0].CarrierServices == null || response.Carriers[0].CarrierServices.Length == 0)
                return null;
            return response.Carriers[0].CarrierServices[0];
        }

        /// <summary>
        /// SiteName travels on the request itself, while the abbreviation is a filter. The response
        /// nests carriers under SiteCarriers, so the first carrier of the first site entry is
        /// returned, with null for an empty level.
        /// </summary>
        public static Carrier GetSiteCarrier(string siteName, string carrierAbbreviation)
        {
            var request = new ListSiteCarriersRequest();
            request.SiteName = siteName;
            request.CarrierFilter = new CarrierFilterParameter[]
            {
                new CarrierFilterParameter
                {
                    CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation,
                    CarrierFilterValue = carrierAbbreviation
                }
            };

            var response = ManagementService.ListSiteCarriers(request);
            ExceptionHelper.ValidateServiceResponse(response);
            if (response.SiteCarriers == null || response.SiteCarriers.Length == 0)
                return null;
            if (response.SiteCarriers[0].Carriers == null || response.SiteCarriers[0].Carriers.Length == 0)
                return null;
            return response.SiteCarriers[0].Carriers[0];
        }

        /// <summary>
        /// Drills through three nested arrays: site carriers, then carriers, then carrier services.
        /// Each level is checked for null or empty before indexing [0]. For example, a site with
        /// the carrier but no matching service code returns null at the last check.
        /// </summary>
        public static CarrierService GetSiteCarrierService(string siteName, string carrierAbbreviation, string serviceCode)
        {
            var request = new ListSiteCarriersRequest();
            request.SiteName = siteName;
            var filterParameter1 = new CarrierFilterParameter
            {
                CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation,
                CarrierFilterValue = carrierAbbreviation
            };
            var filterParameter2 = new CarrierFilterParameter
            {
                CarrierFilterAttribute = CarrierFilterAttribute.CarrierServiceCode,
                CarrierFilterValue = serviceCode
            };
            request.CarrierFilter = new[] { filterParameter1, filterParameter2 };
            var response = ManagementService.ListSiteCarriers(request);
            ExceptionHelper.ValidateServiceResponse(response);
            if (response.SiteCarriers == null || response.SiteCarriers.Length == 0)
                return null;
            if (response.SiteCarriers[0].Carriers == null || response.SiteCarriers[0].Carriers.Length == 0)
                return null;
            if (response.SiteCarriers[0].Carriers[0].CarrierServices == null || response.SiteCarriers[0].Carriers[0].CarrierServices.Length == 0)
                return null;
            return response.SiteCarriers[0].Carriers[0].CarrierServices[0];
        }

        /// <summary>
        /// Leaves SiteName unset on the request, unlike the three-argument overload below that
        /// fills it. The status is set to the given value rather than toggled.
        /// </summary>
        public static void ChangeCarrierStatus(string carrierAbbreviation, bool isActive)
        {
            var request = new SetCarrierStatusRequest()
            {
                CarrierAbbreviation = carrierAbbreviation,
                IsActive = isActive
            };

            var response = ManagementService.SetCarrierStatus(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Site-specific form of ChangeCarrierStatus: the same request type, with SiteName filled
        /// in.
        /// </summary>
        public static void ChangeCarrierStatus(string siteName, string carrierAbbreviation, bool isActive)
        {
            var request = new SetCarrierStatusRequest()
            {
                SiteName = siteName,
                CarrierAbbreviation = carrierAbbreviation,
                IsActive = isActive
            };

            var response = ManagementService.SetCarrierStatus(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Sent to the generic-carrier service rather than the management service. It identifies
        /// the service by site, carrier abbreviation and service code together.
        /// </summary>
        public static void SetGenericCarrierServiceStatus(string siteName, string carrierAbbreviation, string serviceCode, bool isActive)
        {
            var request = new SetGenericCarrierServiceStatusRequest()
            {
                SiteName = siteName,
                CarrierAbbreviation = carrierAbbreviation,
                ServiceCode = serviceCode,
                IsActive = isActive
            };
            var response = GenericCarrierManagementService.SetGenericCarrierServiceStatus(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Thin paging wrapper: pageSize is sent as TakeSize, and a null isActive is passed through
        /// unchanged. The SiteInfoResult comes back unmodified after validation.
        /// </summary>
        public static SiteInfoResult GetSiteInfo(string siteName, string siteZip, string carrierAbbreviation, bool? isActive, int startElementAt, int pageSize)
        {
            var request = new GetSiteInfoRequest
            {
                SiteName = siteName,
                SiteZip = siteZip,
                CarrierAbbreviation = carrierAbbreviation,
                IsActive = isActive,
                StartElementAt = startElementAt,
                TakeSize = pageSize
            };

            var response = ManagementService.GetSiteInfo(request);
            ExceptionHelper.ValidateServiceResponse(response);

            return response.SiteInfoResult;
        }

        /// <summary>
        /// Paging wrapper for site accounts. The five filter values, including the nullable
        /// isActive, are copied onto the request as given, and pageSize becomes TakeSize.
        /// </summary>
        public static SiteAccountInfoResult GetSiteAccountInfo(string siteName, string carrierAbbreviation, string accountName, string accountNumber,
            bool? isActive, int startElementAt, int pageSize)
        {
            var request = new GetSiteAccountInfoRequest
            {
                SiteName = siteName,
                CarrierAbbreviation = carrierAbbreviation,
                AccountName = accountName,
                AccountNumber = accountNumber,
                IsActive = isActive,
                StartElementAt = startElementAt,
                TakeSize = pageSize
            };

            var response = ManagementService.GetSiteAccountInfo(request);
            ExceptionHelper.ValidateServiceResponse(response);

            return response.SiteAccountInfoResult;
        }

        /// <summary>
        /// Paging wrapper for carrier summaries. The three nullable flags let a caller leave
        /// active, generic or licensed state unfiltered by passing null; IsGeneric above relies on
        /// this by passing null for all three.
        /// </summary>
        public static CarrierInfoResult GetCarrierInfo(string siteName, string carrierAbbreviation, string carrierName, bool? isActive, bool? isGeneric, bool? isLicensed, int startElementAt, int pageSize)
        {
            var request = new GetCarrierInfoRequest
            {
                SiteName = siteName,
                CarrierAbbreviation = carrierAbbreviation,
                CarrierName = carrierName,
                IsActive = isActive,
                IsGeneric = isGeneric,
                IsLicensed = isLicensed,
                StartElementAt = startElementAt,
                TakeSize = pageSize
            };

            var response = ManagementService.GetCarrierInfo(request);
            ExceptionHelper.ValidateServiceResponse(response);

            return response.CarrierInfoResult;
        }

        /// <summary>
        /// Asks for every row by starting at 1 with MaximumPossiblePageSizeValue as the page size.
        /// With the default value that is int.MaxValue.
        /// </summary>
        public static CarrierServiceInfoResult GetCarrierServiceInfo(string siteName, string carrierAbbreviation)
        {
            return GetCarrierServiceInfo(siteName, carrierAbbreviation, 1, MaximumPossiblePageSizeValue);
        }

        public static CarrierServiceInfoResult GetCarrierServiceInfo(string siteName, string carrierAbbreviation, int startElementAt, int pageSize)
        {
            // The scope is chosen from siteName: null or "" selects
            // CarrierServiceInfoScope.Company, and any other value, such as "Main", selects
            // CarrierServiceInfoScope.Site.
            var scope = string.IsNullOrEmpty(siteName) ? CarrierServiceInfoScope.Company : CarrierServiceInfoScope.Site;

            var request = new GetCarrierServiceInfoRequest
            {
                SiteName = siteName,
                CarrierAbbreviation = carrierAbbreviation,
                StartElementAt = startElementAt,
                TakeSize = pageSize,
                Scope = scope
            };

            var response = ManagementService.GetCarrierServiceInfo(request);

            ExceptionHelper.ValidateServiceResponse(response);

            return response.CarrierServiceInfoResult;
        }

        /// <summary>
        /// Unpaged form: start 1 with MaximumPossiblePageSizeValue as the page size, as in the
        /// GetCarrierServiceInfo overload above.
        /// </summary>
        public static CarrierServiceInfoResult GetAvailableCarrierServiceInfo(CarrierServiceInfoScope scope, string carrierAbbreviation)
        {
            return GetAvailableCarrierServiceInfo(scope, carrierAbbreviation, 1, MaximumPossiblePageSizeValue);
        }

        /// <summary>
        /// Unlike GetCarrierServiceInfo, the scope comes from the caller and SiteName is always
        /// string.Empty, so no site name is sent with this query.
        /// </summary>
        public static CarrierServiceInfoResult GetAvailableCarrierServiceInfo(CarrierServiceInfoScope scope, string carrierAbbreviation, int startElementAt, int pageSize)
        {
            var request = new GetCarrierServiceInfoRequest
            {
                SiteName = string.Empty,
                CarrierAbbreviation = carrierAbbreviation,
                StartElementAt = startElementAt,
                TakeSize = pageSize,
                Scope = scope
            };

            var response = ManagementService.GetCarrierServiceInfo(request);

            ExceptionHelper.ValidateServiceResponse(response);

            return response.CarrierServiceInfoResult;
        }


        /// <summary>
        /// Passes a null filter, which the overload below treats the same as an empty one.
        /// </summary>
        public static IEnumerable<Site> GetSites()
        {
            return GetSites(null);
        }

        public static IEnumerable<Site> GetSites(IEnumerable<SiteFilterParameter> filter)
        {
            var request = new ListSitesRequest();
            // SiteFilter is only assigned when at least one filter is given. Count() enumerates
            // the sequence here, and ToArray enumerates it again.
            if (filter != null && filter.Count() > 0)
                request.SiteFilter = filter.ToArray();

            var response = ManagementService.ListSites(request);
            ExceptionHelper.ValidateServiceResponse(response);
            var sites = MakeList(response.Sites);
            // Sorted in place by Name with the culture-sensitive string.CompareTo before being
            // returned as IEnumerable.
            sites.Sort((x, y) => x.Name.CompareTo(y.Name));
            return sites;
        }

        /// <summary>
        /// Sets the site's status to the given value, unlike the account, user and workstation
        /// helpers, which toggle the current value.
        /// </summary>
        public static void ChangeSiteStatus(string siteName, bool isActive)
        {
            var request = new SetSiteStatusRequest()
            {                
                SiteName = siteName,
                IsActive = isActive
            };
            var response = ManagementService.SetSiteStatus(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }


        /// <summary>
        /// Toggles rather than sets. It reads the account for this number and site, flips IsActive,
        /// writes the whole account back, then records the change in the admin log under userName.
        /// </summary>
        public static void ChangeAccountStatus(string accountNumber, string siteName, string userName)
        {
            var accountToChange = GetAccount(accountNumber, siteName);

            // An unknown account ends the method silently, with no service call and no log entry.
            if (accountToChange == null)
                return;

            // The flipped value is what SetAccountStatus receives and also what the log records.
            // For example, an active account is sent as inactive and logged with false.
            accountToChange.IsActive = !accountToChange.IsActive;

            var request = new SetAccountStatusRequest()
            {
                Account = accountToChange
            };

            var response = ManagementService.SetAccountStatus(request);
            ExceptionHelper.ValidateServiceResponse(response);

            // Placed after validation, so the log entry is written only once
            // ValidateServiceResponse has returned normally.
            AdminLogHelper.RecordAccountStatusChange(userName, siteName, accountToChange.CarrierAbbreviation, accountToChange.AccountNumber, accountToChange.AccountName, accountToChange.IsActive);
        }

        /// <summary>
        /// Sets a rate shop group's status explicitly, identified by site name plus group name.
        /// </summary>
        public static void ChangeRateShopStatus(string siteName, string rateShopGroupName, bool isActive)
        {
            var request = new SetRateShopGroupStatusRequest
            {
                SiteName = siteName,
                RateShopGroupName = rateShopGroupName,
                IsActive = isActive
            };

            var response = ManagementService.SetRateShopGroupStatus(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Looks a site up by Name filter. Unlike most lookups here, a miss throws a
        /// ManagementException with code 10003 instead of returning null.
        /// </summary>
        public static Site GetSite(string siteName)
        {
            var filterParameter = new SiteFilterParameter
            {
                SiteFilterAttribute = SiteFilterAttribute.Name,
                SiteFilterValue = siteName
            };

            var response = ManagementService.ListSites(new ListSitesRequest() { SiteFilter = new[] { filterParameter } });
            ExceptionHelper.ValidateServiceResponse(response);

            if (response.Sites == null || response.Sites.Length == 0)
                throw new ManagementException("Site not found", 10003);

            return response.Sites[0];
        }

        /// <summary>
        /// Lists every carrier at one site by sending an empty filter array together with the site
        /// name.
        /// </summary>
        public static List<Carrier> GetSiteCarriers(string siteName)
        {
            var response = ManagementService.ListSiteCarriers(new ListSiteCarriersRequest { SiteName = siteName, CarrierFilter = new CarrierFilterParameter[0] });
            ExceptionHelper.ValidateServiceResponse(response);
            // No site entry gives an empty list. Otherwise the first entry's carriers are copied
            // via MakeList and sorted in place by CarrierName.
            if (response.SiteCarriers == null || response.SiteCarriers.Length == 0)
                return new List<Carrier>();
            var list = MakeList(response.SiteCarriers[0].Carriers);
            list.Sort((x, y) => x.CarrierName.CompareTo(y.CarrierName));
            return list;
        }

        /// <summary>
        /// Forwards the data string unchanged. Its format is whatever SetSiteProperties on the
        /// service expects, and this code does not inspect it.
        /// </summary>
        public static void SetSiteProperties(string siteName, string data)
        {
            var response = ManagementService.SetSiteProperties(new SetSitePropertiesRequest() { SiteName = siteName, Data = data });
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Deletes by site name alone, and the response is validated.
        /// </summary>
        public static void DeleteSite(string siteName)
        {
            var response = ManagementService.DeleteSite(new DeleteSiteRequest { SiteName = siteName });
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Builds an AccountIdentifier from site, carrier and account number only. SiteAccountName
        /// is left unset before handing off to the overload below.
        /// </summary>
        public static void DeleteAccount(string accountNumber, string siteName, string carrier)
        {
            DeleteAccount(new AccountIdentifier {  SiteName = siteName, CarrierAbbreviation = carrier, SiteAccountNumber = accountNumber });
        }

        /// <summary>
        /// Copies the four identifier fields one-for-one into a CarrierAccountIdentifier, which is
        /// the type DeleteAccountRequest carries.
        /// </summary>
        public static void DeleteAccount(AccountIdentifier accountIdentifier)
        {
            var accountId = new CarrierAccountIdentifier
            {
                SiteName = accountIdentifier.SiteName,
                CarrierAbbreviation = accountIdentifier.CarrierAbbreviation,
                SiteAccountName = accountIdentifier.SiteAccountName,
                SiteAccountNumber = accountIdentifier.SiteAccountNumber
            };

            var request = new DeleteAccountRequest
            {
                AccountIdentifier = accountId
            };
            var response = ManagementService.DeleteAccount(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }


        /// <summary>
        /// Despite the general name, this removes a generic carrier through
        /// GenericCarrierManagementService, keyed by abbreviation.
        /// </summary>
        public static void DeleteCarrier(string carrierAbbreviation)
        {
            var request = new DeleteGenericCarrierRequest()
            {
                CarrierAbbreviation = carrierAbbreviation
            };

            var response = GenericCarrierManagementService.DeleteGenericCarrier(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Removes a whole rate shop group, identified by site and group name.
        /// </summary>
        public static void DeleteRateShopGroup(string siteName, string rateShopGroupName)
        {
            var request = new DeleteRateShopGroupRequest()
            {
                SiteName = siteName,
                RateShopGroupName = rateShopGroupName
            };

            var response = ManagementService.DeleteRateShopGroup(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Builds a stub RateShopGroup that carries the identifying site and name plus a
        /// one-element Services array holding target. IsActive is set to true and Description to
        /// empty on the stub; the service then removes the listed service from that group.
        /// </summary>
        public static void DeleteRateShopGroupServices(string siteName, string rateShopGroupName, SiteService target)
        {
            var rsg = new RateShopGroup()
            {
                SiteName = siteName,
                Name = rateShopGroupName,
                IsActive = true,
                Description = string.Empty
            };

            rsg.Services = new SiteService[] { target };
            var response =  ManagementService.DeleteRateShopGroupServices(new DeleteRateShopGroupServicesRequest() { RateShopGroup = rsg });
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Assembles a new group with the given site, name and description, marked active. It hands
        /// the group to the RateShopGroup overload and returns that overload's result.
        /// </summary>
        public static ManagementResponse AddRateShopGroup(string siteName, string groupName, string description, 
            string carrierAbbreviation, string siteServiceCode, Account account)
        {
            var rateShopGroup = new RateShopGroup();

            rateShopGroup.SiteName = siteName;
            rateShopGroup.Name = groupName;
            rateShopGroup.Description = description;
            rateShopGroup.IsActive = true;

            var service = new SiteService()
            {
                CarrierAbbreviation = carrierAbbreviation,
                SiteServiceCode = siteServiceCode
            };

            service.SiteServiceAccount = new SiteServiceAccount()
            {
                SiteAccountName = account.AccountName,
                SiteAccountNumber = account.AccountNumber
            };             

            return AddRateShopGroup(rateShopGroup);
        }

        /// <summary>
        /// Returns the raw ManagementResponse without ValidateServiceResponse, so the caller
        /// decides how to treat a failed add.
        /// </summary>
        public static ManagementResponse AddRateShopGroup(RateShopGroup group)
        {
            var request = new AddRateShopGroupRequest { RateShopGroup = group };
            return ManagementService.AddRateShopGroup(request);
        }

        /// <summary>
        /// Loads the existing group and the site service for the carrier and code. It attaches the
        /// account's name and number to that service, then asks the service to add it to the group.
        /// </summary>
        public static ManagementResponse AddRateShopGroupService(string siteName, string groupName, string carrierAbbreviation, string siteServiceCode, Account account)
        {
            var rateShopGroup = GetRateShopGroup(siteName, groupName);
            var siteService = GetManagementSiteService(siteName, carrierAbbreviation, siteServiceCode);

            // A missing site service throws a WeltaZoException whose message joins the
            // abbreviation and code. For example, "ABC" and "01" give "SiteService ABC-01 not
            // found".
            if (siteService == null)
                throw new WeltaZoException(String.Format("SiteService {0}-{1} not found", carrierAbbreviation, siteServiceCode));

            siteService.SiteServiceAccount = new SiteServiceAccount()
            {
                SiteAccountName = account.AccountName,
                SiteAccountNumber = account.AccountNumber
            };

            // Services is replaced by a one-element array, so the request names only the service
            // being added, whatever the group held before.
            rateShopGroup.Services = new SiteService[] { siteService };
            return AddRateShopGroupServices(rateShopGroup);
        }

        /// <summary>
        /// Like AddRateShopGroup, this returns the unvalidated response for the caller to inspect.
        /// </summary>
        public static ManagementResponse AddRateShopGroupServices(RateShopGroup group)
        {
            var request = new AddRateShopGroupServicesRequest { RateShopGroup = group };
            return ManagementService.AddRateShopGroupServices(request);
        }

        /// <summary>
        /// Deletes a workstation by name and validates the response.
        /// </summary>
        public static void DeleteWorkstation(string workstationName)
        {
            var request = new DeleteWorkstationRequest()
            {
                WorkstationName = workstationName
            };

            var response = ManagementService.DeleteWorkstation(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Returns the response without validation. ChangeWorkstationStatus depends on this,
        /// because it reads Result from the response directly.
        /// </summary>
        public static ManagementResponse EditWorkstation(Workstation workstation)
        {
            var request = new EditWorkstationRequest()
            {
                Workstation = workstation
            };

            var response = ManagementService.EditWorkstation(request);
            return response;
        }

        /// <summary>
        /// Also returns the raw response, leaving the caller to check success.
        /// </summary>
        public static ManagementResponse AddWorkstation(Workstation workstation)
        {
            var request = new AddWorkstationRequest()
            {
                Workstation = workstation
            };

            var response = ManagementService.AddWorkstation(request);
            return response;
        }

        /// <summary>
        /// Wraps the single name in a one-element array, since the request takes a list of
        /// workstation names.
        /// </summary>
        public static void AddWorkstationToSite(string workstationName, string siteName)
        {
            var request = new AddWorkstationToSiteRequest
            {
                SiteName = siteName,
                WorkstationNames = new[] { workstationName }
            };

            var response = ManagementService.AddWorkstationToSite(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Mirror of AddWorkstationToSite: the single workstation name goes into a one-element
        /// array for removal from the site.
        /// </summary>
        public static void RemoveWorkstationFromSite(string workstationName, string siteName)
        {
            var request = new RemoveWorkstationFromSiteRequest
            {
                SiteName = siteName,
                WorkstationNames = new[] { workstationName }
            };

            var response = ManagementService.RemoveWorkstationFromSite(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Each of the four AddUser helpers sets exactly one targeting field on
        /// AddUserToWorkstationRequest. This one sets AddToAllSiteWorkstations to true.
        /// </summary>
        public static void AddUserToAllWorkstationsAllSites(string userName)
        {
            var request = new AddUserToWorkstationRequest
            {
                UserName = userName,
                AddToAllSiteWorkstations = true
            };

            var response = ManagementService.AddUserToWorkstation(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Targets by site: only AddToAllBySiteName is set on the request.
        /// </summary>
        public static void AddUserToAllWorkstationsAtSite(string userName, string siteName)
        {
            var request = new AddUserToWorkstationRequest
            {
                UserName = userName,
                AddToAllBySiteName = siteName
            };

            var response = ManagementService.AddUserToWorkstation(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Targets a single site-and-workstation pair through a SiteWorkstation object.
        /// </summary>
        public static void AddUserToWorkstationAtSite(string userName, string siteName, string workstationName)
        {
            var request = new AddUserToWorkstationRequest
            {
                UserName = userName,
                AddToSiteWorkstation = new SiteWorkstation
                {
                    SiteName = siteName,
                    WorkstationName = workstationName
                }
            };

            var response = ManagementService.AddUserToWorkstation(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Targets by workstation name only, through AddToAllByWorkstationName, with no site given.
        /// </summary>
        public static void AddUserToWorkstation(string userName, string workstationName)
        {
            var request = new AddUserToWorkstationRequest
            {
                UserName = userName,
                AddToAllByWorkstationName = workstationName
            };

            var response = ManagementService.AddUserToWorkstation(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Counterpart of AddUserToWorkstation: the request carries the user and
        /// RemoveFromAllByWorkstationName.
        /// </summary>
        public static void RemoveUserFromWorkstation(string userName, string workstationName)
        {
            var request = new RemoveUserFromWorkstationRequest
            {
                UserName = userName,
                RemoveFromAllByWorkstationName = workstationName
            };

            var response = ManagementService.RemoveUserFromWorkstation(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Changes a Workstation's isActive field to its opposite
        /// </summary>
        /// <param name="workstationName">Workstation name</param>
        /// <returns>boolean</returns>
        public static bool ChangeWorkstationStatus(string workstationName)
        {
            // Returns false when no workstation matches, before any edit is attempted.
            var workstation = GetWorkstation(workstationName);
            if (workstation == null)
                return false; 

            workstation.IsActive = !workstation.IsActive;
            // The outcome is taken from the Result flag of the unvalidated EditWorkstation
            // response, so the boolean reflects only that flag.
            var response = EditWorkstation(workstation).Result;
            return response;
        }

        /// <summary>
        /// Pure delegation to UserHelper; user operations go there rather than to the management
        /// service directly.
        /// </summary>
        public static ManagementUser GetUser(string userName)
        {
            return UserHelper.GetUser(userName);
        }

        public static void DeleteUser(string userName)
        {
            UserHelper.DeleteUser(userName);
        }


        /// <summary>
        /// Toggles like ChangeAccountStatus. An unknown user returns silently; otherwise IsActive
        /// is flipped and the user record is saved through UserHelper.UpdateUser.
        /// </summary>
        public static void ChangeUserStatus(string userName)
        {

            var user = GetUser(userName);

            if (user == null)
                return;

            user.IsActive = !user.IsActive;
            UserHelper.UpdateUser(user);
        }

        /// <summary>
        /// Narrows accounts by both account number and site name in one request. The first match is
        /// returned, or null when none is found.
        /// </summary>
        public static Account GetAccount(string accountNumber, string siteName)
        {
            var request = new ListAccountsRequest();
            var filterParameter = new AccountFilterParameter
            {
                AccountFilterAttribute = AccountFilterAttribute.AccountNumber,
                AccountFilterValue = accountNumber
            };
            var filterParameter2 = new AccountFilterParameter
            {
                AccountFilterAttribute = AccountFilterAttribute.SiteName,
                AccountFilterValue = siteName
            };

            request.AccountFilter = new[] { filterParameter, filterParameter2 };
            var response = ManagementService.ListAccounts(request);
            ExceptionHelper.ValidateServiceResponse(response);

            return response.Accounts == null || response.Accounts.Length == 0 ? null : response.Accounts[0];

        }

        /// <summary>
        /// Filters only on AccountName. The first element of the response array is returned
        /// directly.
        /// </summary>
        public static Account GetAccountByName(string accountName)
        {
            var request = new ListAccountsRequest();
            request.AccountFilter = new[]
                                        {
                                            new AccountFilterParameter
                                                {
                                                    AccountFilterAttribute = AccountFilterAttribute.AccountName,
                                                    AccountFilterValue = accountName
                                                }
                                        };
                                 
            var response = ManagementService.ListAccounts(request);
            ExceptionHelper.ValidateServiceResponse(response);

            return response.Accounts[0];

        }

        /// <summary>
        /// Builds a fixed, freshly allocated list of four role names on every call, without
        /// contacting any service.
        /// </summary>
        public static List<Role> GetAllRoles()
        {

            var roles = new List<Role>();
            roles.Add(new Role() { Name = "Administrator" });
            roles.Add(new Role() { Name = "Power User" });
            roles.Add(new Role() { Name = "Standard User" });
            roles.Add(new Role() { Name = "CSR" });
            return roles;
           
        }

        /// <summary>
        /// Always registers the supplied bytes with LicenseType.Permanent, whatever their content.
        /// </summary>
        public static void AddLicense(byte[] license)
        {
            var response = ManagementService.AddLicense(new AddLicenseRequest() {License = license, LicenseType = LicenseType.Permanent});
            ExceptionHelper.ValidateServiceResponse(response);

        }

        /// <summary>
        /// Lists all workstations with an unfiltered request.
        /// </summary>
        public static IEnumerable<Workstation> GetAllWorkstations()
        {
            var response = ManagementService.ListWorkstations(new ListWorkstationsRequest());
            ExceptionHelper.ValidateServiceResponse(response);

            // A null array becomes an empty array. Otherwise OrderBy sorts by WorkstationName
            // lazily, so the ordering runs each time the result is enumerated.
            return response.Workstations == null ? new Workstation[]{} : response.Workstations.OrderBy(x => x.WorkstationName);
        }

        /// <summary>
        /// Unfiltered peripheral list; MakeList turns a null array into an empty list.
        /// </summary>
        public static List<Peripheral> GetAllPeripherals()
        {
            var response = ManagementService.ListPeripherals(new ListPeripheralsRequest());
            ExceptionHelper.ValidateServiceResponse(response);

            return MakeList(response.Peripherals);
        }

        /// <summary>
        /// Attaches the peripheral to one workstation, with its name wrapped in a one-element
        /// array.
        /// </summary>
        public static void AddPeripheral(Peripheral p, string workstationName)
        {

            var request = new AddPeripheralRequest()
            {
                Peripheral = p,
                WorkstationNames = new[] { workstationName }
            };

            var response = ManagementService.AddPeripheral(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Removes a peripheral by name from one workstation, with the name wrapped in a
        /// one-element array.
        /// </summary>
        public static void DeletePeripheral(string peripheralName, string workstationName)
        {
            var request = new DeletePeripheralRequest()
            {
                WorkstationPeripheralName = peripheralName,
                WorkstationNames = new []{workstationName}
            };

            var response = ManagementService.DeletePeripheral(request);
            ExceptionHelper.ValidateServiceResponse(response);


        }

        /// <summary>
        /// Unfiltered profile list; MakeList guarantees a non-null list.
        /// </summary>
        public static List<PeripheralProfile> GetAllPeripheralProfiles()
        {
            var response = ManagementService.ListPeripheralProfiles(new ListPeripheralProfilesRequest());
            ExceptionHelper.ValidateServiceResponse(response);

            return MakeList(response.PeripheralProfiles);
        }
         
        /// <summary>
        /// Filters workstations by Name and copies the response through MakeList. The first entry
        /// is returned, or null when nothing matched.
        /// </summary>
        public static Workstation GetWorkstation(string workstationName)
        {

            var request = new ListWorkstationsRequest();
            var filterParameter = new WorkstationFilterParameter { WorkstationFilterAttribute = WorkstationFilterAttribute.Name, WorkstationFilterValue = workstationName };
            request.WorkstationFilter = new[] {filterParameter};
            var response = ManagementService.ListWorkstations(request);
            ExceptionHelper.ValidateServiceResponse(response);

            var workstations = MakeList(response.Workstations);
            return workstations.Count > 0 ? workstations[0] : null;

        }

        /// <summary>
        /// Adds the account object as given and validates the response.
        /// </summary>
        public static void AddAccount(Account account)
        {
            var request = new AddAccountRequest();
            request.Account = account;

            var response = ManagementService.AddAccount(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }


        /// <summary>
        /// Passes null as the new name, so this overload updates properties without renaming the
        /// account.
        /// </summary>
        public static void SetAccountProperties(Account account)
        {
            SetAccountProperties(account, null);
        }

        /// <summary>
        /// Sends the account together with an optional new name. A null newAccountName is forwarded
        /// as-is.
        /// </summary>
        public static void SetAccountProperties(Account account, String newAccountName)
        {
            var request = new SetAccountPropertiesRequest();
            request.Account = account;
            request.NewAccountName = newAccountName;
            var response = ManagementService.SetAccountProperties(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Adapts a management-side site service into the shipping data object. It returns null
        /// when no site service matches.
        /// </summary>
        public static WeltaZo.Integration.DataObjects.Shipping.SiteService GetShippingSiteService(string siteName, string carrierAbbreviation, string siteServiceCode)
        {
            var ss = GetManagementSiteService(siteName, carrierAbbreviation, siteServiceCode);

            if (ss == null)
                return null;            

            // Only these eight descriptive fields are copied. Site name and account details on the
            // management object are not carried into the shipping object.
            return new WeltaZo.Integration.DataObjects.Shipping.SiteService
            {
                CarrierAbbreviation = ss.CarrierAbbreviation,
                CarrierServiceCode = ss.CarrierServiceCode,
                CarrierServiceDescription = ss.CarrierServiceDescription,
                ServiceLevel = ss.ServiceLevel,
                ServiceType = ss.ServiceType,
                ServiceTypeCode = ss.ServiceTypeCode,
                SiteServiceCode = ss.SiteServiceCode,
                SiteServiceDescription = ss.SiteServiceDescription
            };
        }
         
        /// <summary>
        /// SiteName goes on the request, while the carrier abbreviation and site service code are
        /// filters. The first matching service is returned, or null. GetShippingSiteService and
        /// AddRateShopGroupService both rely on this lookup.
        /// </summary>
        public static WeltaZo.Integration.DataObjects.Management.SiteService GetManagementSiteService(string siteName, string carrierAbbreviation, string siteServiceCode)
        {
            var request = new ListSiteServicesRequest();
            request.SiteName = siteName;
            var filterParameter = new SiteServiceFilterParameter
            {
                SiteServiceFilterAttribute = SiteServiceFilterAttribute.CarrierAbbreviation,
                SiteServiceFilterValue = carrierAbbreviation
            };
            var filterParameter2 = new SiteServiceFilterParameter
            {
                SiteServiceFilterAttribute = SiteServiceFilterAttribute.SiteServiceCode,
                SiteServiceFilterValue = siteServiceCode
            };

            request.SiteServiceFilter = new[] { filterParameter, filterParameter2 };
            var response = ManagementService.ListSiteServices(request);
            ExceptionHelper.ValidateServiceResponse(response);
            return response.SiteServices == null || response.SiteServices.Length == 0 ? null : response.SiteServices[0];
        }
         
        /// <summary>
        /// Creates a company-level service code derived from an existing carrier service. When
        /// addToAllSites is true, the request asks the service to add it to all sites.
        /// </summary>
        public static void AddCompanyService(string carrierAbbreviation, string carrierServiceCode, string newServiceCode, string newServiceDescription, bool addToAllSites)
        {
            var request = new AddServiceCodeRequest
            {
                CarrierAbbreviation = carrierAbbreviation,
                CarrierServiceCode = carrierServiceCode,
                NewServiceCode = newServiceCode,
                NewServiceDescription = newServiceDescription,
                AddToAllSites = addToAllSites
            };

            var response = ManagementService.AddServiceCode(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Removes a company-level service code for one carrier.
        /// </summary>
        public static void DeleteCompanyService(string carrierAbbreviation, string serviceCode)
        {
            var request = new DeleteServiceCodeRequest
            {
                CarrierAbbreviation = carrierAbbreviation,
                ServiceCode = serviceCode
            };

            var response = ManagementService.DeleteServiceCode(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }


        /// <summary>
        /// Builds a management SiteService from the arguments. The new code and description become
        /// SiteServiceCode and SiteServiceDescription, linked to the given carrier service.
        /// </summary>
        public static void AddSiteService(string siteName, string carrierAbbreviation, string carrierServiceCode,
            string newServiceCode, string newServiceDescription)
        {
            var siteService = new WeltaZo.Integration.DataObjects.Management.SiteService
            {
                CarrierAbbreviation = carrierAbbreviation,
                CarrierServiceCode = carrierServiceCode,
                SiteName = siteName,
                SiteServiceCode = newServiceCode,
                SiteServiceDescription = newServiceDescription
            };

            var request = new AddSiteServiceRequest {SiteService = siteService};
            var response = ManagementService.AddSiteService(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Passes the caller's SiteService object straight into the delete request.
        /// </summary>
        public static void DeleteSiteService(SiteService service)
        {
            var request = new DeleteSiteServiceRequest {SiteService = service};
            var response = ManagementService.DeleteSiteService(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Sets both the active and required flags of one special service on a specific site
        /// service in a single request.
        /// </summary>
        public static void SetSpecialServiceStatus(string siteName, string carrierAbbreviation,
            string serviceCode, string specialServiceName, bool isActive, bool isRequired)
        {
            var request = new SetSpecialServiceStatusRequest
            {
                SiteName = siteName,
                CarrierAbbreviation = carrierAbbreviation,
                ServiceCode = serviceCode,
                SpecialServiceName = specialServiceName,
                IsActive = isActive,
                IsRequired = isRequired
            };

            var response = ManagementService.SetSpecialServiceStatus(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Filters on carrier abbreviation and special service name. The first match is returned,
        /// or null when the list is empty.
        /// </summary>
        public static SpecialService GetSpecialService(string carrierAbbreviation, string specialServiceName)
        {
            var filter1 = new SpecialServiceFilterParameter
            {
                SpecialServiceFilterAttribute = SpecialServiceFilterAttribute.CarrierAbbreviation,
                SpecialServiceFilterValue = carrierAbbreviation
            };

            var filter2 = new SpecialServiceFilterParameter
            {
                SpecialServiceFilterAttribute = SpecialServiceFilterAttribute.SpecialServiceName,
                SpecialServiceFilterValue = specialServiceName
            };

            var sss = ListSpecialServices(new[] { filter1, filter2 });
            return sss == null || sss.Count == 0 ? null : sss[0];
        }

        /// <summary>
        /// Same two filters as GetSpecialService. The list is never null, because MakeList replaces
        /// a null array with an empty list. Because the private lister includes inactive entries,
        /// an inactive special service still counts as present.
        /// </summary>
        public static bool HasSpecialService(string carrierAbbreviation, string specialServiceName)
        {
            var filter1 = new SpecialServiceFilterParameter
            {
                SpecialServiceFilterAttribute = SpecialServiceFilterAttribute.CarrierAbbreviation,
                SpecialServiceFilterValue = carrierAbbreviation
            };

            var filter2 = new SpecialServiceFilterParameter
            {
                SpecialServiceFilterAttribute = SpecialServiceFilterAttribute.SpecialServiceName,
                SpecialServiceFilterValue = specialServiceName
            };

            var sss = ListSpecialServices(new[] { filter1, filter2 });
            return sss.Count > 0;
        }


        /// <summary>
        /// Site-scoped listing: it filters by site name, carrier abbreviation and SiteServiceCode.
        /// The two-argument overload below uses CarrierServiceCode instead.
        /// </summary>
        public static List<SpecialService> ListSpecialServices(string siteName, string carrierAbbreviation, string serviceCode)
        {
            var filter1 = new SpecialServiceFilterParameter
            {
                SpecialServiceFilterAttribute = SpecialServiceFilterAttribute.SiteName,
                SpecialServiceFilterValue = siteName
            };

            var filter2 = new SpecialServiceFilterParameter
            {
                SpecialServiceFilterAttribute = SpecialServiceFilterAttribute.CarrierAbbreviation,
                SpecialServiceFilterValue = carrierAbbreviation
            };

            var filter3 = new SpecialServiceFilterParameter
            {
                SpecialServiceFilterAttribute = SpecialServiceFilterAttribute.SiteServiceCode,
                SpecialServiceFilterValue = serviceCode
            };

            return ListSpecialServices(new[] { filter1, filter2, filter3 });
        }

        /// <summary>
        /// Carrier-scoped listing: the service code is matched as a CarrierServiceCode, not a site
        /// service code.
        /// </summary>
        public static List<SpecialService> ListSpecialServices(string carrierAbbreviation, string serviceCode)
        {
            var filter1 = new SpecialServiceFilterParameter
            {
                SpecialServiceFilterAttribute = SpecialServiceFilterAttribute.CarrierAbbreviation,
                SpecialServiceFilterValue = carrierAbbreviation
            };

            var filter2 = new SpecialServiceFilterParameter
            {
                SpecialServiceFilterAttribute = SpecialServiceFilterAttribute.CarrierServiceCode,
                SpecialServiceFilterValue = serviceCode
            };

            return ListSpecialServices(new[] { filter1, filter2 });
        }

        /// <summary>
        /// Shared by every public special-service lookup. It goes to ShippingService with
        /// IncludeInactiveSpecialServices set to true, so results mix active and inactive entries.
        /// </summary>
        private static List<SpecialService> ListSpecialServices(SpecialServiceFilterParameter[] filter)
        {
            var request = new ListSpecialServicesRequest
            {
                IncludeInactiveSpecialServices = true,
                SpecialServiceFilter = filter
            };

            // The response is not passed to ExceptionHelper here; its SpecialServices array goes
            // straight to MakeList, which yields an empty list when it is null.
            var response = ShippingService.ListSpecialServices(request);
            return MakeList(response.SpecialServices);
        }


        /// <summary>
        /// Identifies the package by site, order number, shipment number and package number
        /// together.
        /// </summary>
        public static bool VoidPackage(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            var request = new VoidPackageRequest
            {
                PackageIdentifier = new PackageIdentifier
                {
                    SiteName = siteName,
                    OrderNumber = orderNumber,
                    ShipmentNumber = shipmentNumber,
                    PackageNumber = packageNumber
                }
            };

            var response = ShippingService.VoidPackage(request);
            // A null response and a response with Result false both yield false. No exception
            // handling is done here.
            return response != null && response.Result;
        }

        /// <summary>
        /// Removes a special service from a generic carrier through the generic-carrier service;
        /// the name is sent as CarrierSpecialServiceName.
        /// </summary>
        public static void DeleteGenericCarrierSpecialService(string carrierAbbreviation, string specialServiceName)
        {

            var request = new DeleteGenericCarrierSpecialServiceRequest
            {
                CarrierAbbreviation = carrierAbbreviation,
                CarrierSpecialServiceName = specialServiceName
            };

            var response = GenericCarrierManagementService.DeleteGenericCarrierSpecialService(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Detaches a special service from one site's service, identified by site, carrier and site
        /// service code.
        /// </summary>
        public static void DeleteSpecialServiceFromSiteService(string siteName, string carrierAbbreviation, string serviceCode, string specialServiceName)
        {
            var request = new DeleteSpecialServiceFromSiteServiceRequest
            {
                SiteName = siteName,
                CarrierAbbreviation = carrierAbbreviation,
                SiteServiceCode = serviceCode,
                SpecialServiceName = specialServiceName
            };

            var response = ManagementService.DeleteSpecialServiceFromSiteService(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Company-level counterpart: the service code travels as CompanyServiceCode and no site is
        /// named.
        /// </summary>
        public static void DeleteSpecialServiceFromCompanyService(string carrierAbbreviation, string serviceCode, string specialServiceName)
        {
            var request = new DeleteSpecialServiceFromCompanyServiceRequest
            {
                CarrierAbbreviation = carrierAbbreviation,
                CompanyServiceCode = serviceCode,
                SpecialServiceName = specialServiceName
            };

            var response = ManagementService.DeleteSpecialServiceFromCompanyService(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Attaches a special service to one site's service; the arguments are the same as in the
        /// delete counterpart.
        /// </summary>
        public static void AddSpecialServiceToSiteService(string siteName, string carrierAbbreviation, string serviceCode, string specialServiceName)
        {
            var request = new AddSpecialServiceToSiteServiceRequest
            {
                SiteName = siteName,
                CarrierAbbreviation = carrierAbbreviation,
                SiteServiceCode = serviceCode,
                SpecialServiceName = specialServiceName
            };

            var response = ManagementService.AddSpecialServiceToSiteService(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Attaches a special service to a company service, keyed by CompanyServiceCode.
        /// </summary>
        public static void AddSpecialServiceToCompanyService(string carrierAbbreviation, string serviceCode, string specialServiceName)
        {
            var request = new AddSpecialServiceToCompanyServiceRequest
            {
                CarrierAbbreviation = carrierAbbreviation,
                CompanyServiceCode = serviceCode,
                SpecialServiceName = specialServiceName
            };

            var response = ManagementService.AddSpecialServiceToCompanyService(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Renames a site service. The current code locates it, and the new code and description
        /// replace its values.
        /// </summary>
        public static void EditSiteService(string siteName, string carrierAbbreviation, string serviceCode,
            string newServiceCode, string newServiceDescription)
        {
            var request = new EditSiteServiceRequest
            {
                SiteName = siteName,
                CarrierAbbreviation = carrierAbbreviation,
                SiteServiceCode = serviceCode,
                NewSiteServiceCode = newServiceCode,
                NewSiteServiceDescription = newServiceDescription
            };

            var response = ManagementService.EditSiteService(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// Company-level edit: the existing CompanyServiceCode is replaced by the new code and
        /// description.
        /// </summary>
        public static void EditCompanyService(string carrierAbbreviation, string serviceCode,
            string newServiceCode, string newServiceDescription)
        {
            var request = new EditCompanyServiceRequest
            {
                CarrierAbbreviation = carrierAbbreviation,
                CompanyServiceCode = serviceCode,
                NewCompanyServiceCode = newServiceCode,
                NewCompanyServiceDescription = newServiceDescription
            };

            var response = ManagementService.EditCompanyService(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }
        
        /// <summary>
        /// CarrierAbbreviation on the request is copied from the service object itself, so the
        /// service's own abbreviation decides which generic carrier receives it.
        /// </summary>
        public static void AddGenericCarrierService(CarrierService service)
        {
            var request = new AddGenericCarrierServiceRequest();
            request.CarrierAbbreviation = service.CarrierAbbreviation;
            request.CarrierService = service;

            var response = GenericCarrierManagementService.AddGenericCarrierService(request);
            ExceptionHelper.ValidateServiceResponse(response);

        }

        /// <summary>
        /// The abbreviation is passed separately here, rather than read from the special service
        /// object.
        /// </summary>
        public static void AddGenericCarrierSpecialService(string carrierAbbreviation, CarrierSpecialService service)
        {
            var request = new AddGenericCarrierSpecialServiceRequest();
            request.CarrierAbbreviation = carrierAbbreviation;
            request.CarrierSpecialService = service;

            var response = GenericCarrierManagementService.AddGenericCarrierSpecialService(request);
            ExceptionHelper.ValidateServiceResponse(response);

        }

        /// <summary>
        /// Builds a carrier from name and abbreviation that is always marked active. It then hands
        /// off to the Carrier overload.
        /// </summary>
        public static void AddGenericCarrier(string carrierName, string carrierAbbreviation)
        {
            var carrier = new Carrier
            {
                CarrierName = carrierName,
                CarrierAbbreviation = carrierAbbreviation,
                IsActive = true
            };
            
            AddGenericCarrier(carrier);
        }

        /// <summary>
        /// Adds whatever Carrier object it is given as a generic carrier, and validates the
        /// response.
        /// </summary>
        public static void AddGenericCarrier(Carrier carrier)
        {
            var request = new AddGenericCarrierRequest
            {
                GenericCarrier = carrier
            };

            var response = GenericCarrierManagementService.AddGenericCarrier(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }

        /// <summary>
        /// The new carrier name is sent in the request's NewCarrierDescription field. The old
        /// abbreviation identifies the carrier to change.
        /// </summary>
        public static void EditGenericCarrier(string carrierAbbreviation, string newCarrierAbbreviation, string newCarrierName)
        {
            var request = new EditGenericCarrierRequest
            {
                CarrierAbbreviation = carrierAbbreviation,
                NewCarrierAbbreviation = newCarrierAbbreviation,
                NewCarrierDescription = newCarrierName
            };

            var response = GenericCarrierManagementService.EditGenericCarrier(request);
            ExceptionHelper.ValidateServiceResponse(response);
        }



		/// <summary>
		/// Delegates with reset false. ResetAccount below differs only in passing true.
		/// </summary>
		public static void InitializeAccount(string carrierAbbreviation, string accountName, string accountNumber, string siteName)
		{
			InitializeAccount(carrierAbbreviation, accountName, accountNumber, siteName, false);
		}
		/// <summary>
		/// Same request as InitializeAccount, but with Reset set to true.
		/// </summary>
		public static void ResetAccount(string carrierAbbreviation, string accountName, string accountNumber, string siteName)
		{
			InitializeAccount(carrierAbbreviation, accountName, accountNumber, siteName, true);
		}

        /// <summary>
        /// Builds the same identifier as the private InitializeAccount but leaves Reset at its
        /// default. It returns the raw response without validation, for callers that inspect the
        /// result themselves.
        /// </summary>
        public static ManagementResponse InitializeAccount2(string carrierAbbreviation, string accountName, string accountNumber, string siteName)
        {
            var request = new InitializeAccountRequest();
            request.CarrierAccountIdentifier = new CarrierAccountIdentifier();
            request.CarrierAccountIdentifier.CarrierAbbreviation = carrierAbbreviation;
            request.CarrierAccountIdentifier.SiteAccountName = accountName;
            request.CarrierAccountIdentifier.SiteAccountNumber = accountNumber;
            request.CarrierAccountIdentifier.SiteName = siteName;

            return CarrierExtensionsService.InitializeAccount(request);
            
        }

		/// <summary>
		/// Shared body of InitializeAccount and ResetAccount: it packs the four account fields into
		/// a CarrierAccountIdentifier, applies the reset flag, and validates the carrier-extensions
		/// response.
		/// </summary>
		private static void InitializeAccount(string carrierAbbreviation, string accountName, string accountNumber, string siteName, bool reset)
		{
			var request = new InitializeAccountRequest();
			request.CarrierAccountIdentifier = new CarrierAccountIdentifier();
			request.CarrierAccountIdentifier.CarrierAbbreviation = carrierAbbreviation;
			request.CarrierAccountIdentifier.SiteAccountName = accountName;
			request.CarrierAccountIdentifier.SiteAccountNumber = accountNumber;
			request.CarrierAccountIdentifier.SiteName = siteName;
            request.Reset = reset;

			var response = CarrierExtensionsService.InitializeAccount(request);
			
            ExceptionHelper.ValidateServiceResponse(response);
		}

		/// <summary>
		/// The status call returns a wrapper; only its nested ManagementResponse is validated here,
		/// and nothing is returned to the caller.
		/// </summary>
		public static void CheckAccountStatus(string carrierAbbreviation, string accountName, string accountNumber, string siteName)
		{
			var request = new CheckAccountStatusRequest();
			request.CarrierAccountIdentifier = new CarrierAccountIdentifier();
			request.CarrierAccountIdentifier.CarrierAbbreviation = carrierAbbreviation;
			request.CarrierAccountIdentifier.SiteAccountName = accountName;
			request.CarrierAccountIdentifier.SiteAccountNumber = accountNumber;
			request.CarrierAccountIdentifier.SiteName = siteName;

			var response = CarrierExtensionsService.CheckAccountStatus(request).ManagementResponse;
			ExceptionHelper.ValidateServiceResponse(response);
		}

		/// <summary>
		/// Fetches carrier messages for one account identified by carrier, account name, number and
		/// site. After validation the Messages array is returned as-is, so it may be null.
		/// </summary>
		public static MessageProperties[] GetMessages(string carrierAbbreviation, string accountName, string accountNumber, string siteName)
		{
			var request = new GetMessagesRequest();
			request.CarrierAccountIdentifier = new CarrierAccountIdentifier();
			request.CarrierAccountIdentifier.CarrierAbbreviation = carrierAbbreviation;
			request.CarrierAccountIdentifier.SiteAccountName = accountName;
			request.CarrierAccountIdentifier.SiteAccountNumber = accountNumber;
			request.CarrierAccountIdentifier.SiteName = siteName;

			var response = CarrierExtensionsService.GetMessages(request);
			ExceptionHelper.ValidateServiceResponse(response);

			return response.Messages;
		}

		/// <summary>
		/// Sends one message's type, description and key for the given account. The unvalidated
		/// response goes back to the caller.
		/// </summary>
		public static ManagementResponse ProcessMessage(string carrierAbbreviation, string accountName, string accountNumber, string siteName, string messageType, string messageDescription, string messageKey)
		{
			var request = new ProcessMessageRequest();
			request.CarrierAccountIdentifier = new CarrierAccountIdentifier();
			request.CarrierAccountIdentifier.CarrierAbbreviation = carrierAbbreviation;
			request.CarrierAccountIdentifier.SiteAccountName = accountName;
			request.CarrierAccountIdentifier.SiteAccountNumber = accountNumber;
			request.CarrierAccountIdentifier.SiteName = siteName;
			request.MessageType = messageType;
			request.MessageDescription = messageDescription;
			request.MessageKey = messageKey;

			return CarrierExtensionsService.ProcessMessage(request);
		}

        /// <summary>
        /// Central null guard for the helpers above. A null sequence becomes a new empty list, and
        /// otherwise the items are copied into a new List, so callers always get a list they can
        /// sort or modify.
        /// </summary>
        public static List<T> MakeList<T>(IEnumerable<T> items)
        {
            if (items == null)
                return new List<T>();

            return new List<T>(items);
        }
    }
}
