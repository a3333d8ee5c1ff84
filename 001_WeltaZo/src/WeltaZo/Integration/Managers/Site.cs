/*
 * Wraps one management site record, loaded by name together with its accounts, and offers static
 * queries over all sites, accounts and rate shop groups. Instance methods check their input, write
 * each change through ManagementDataManager, a carrier's account repository or another manager,
 * and then apply the same change to the in-memory record so that later lookups see it without
 * reloading. Most operations that take an object carrying a site name call ConfirmSite first, so a
 * Site instance only acts on its own site. One static lock, shared by every instance, guards reads
 * and updates of the name arrays, services and accounts. Rate shop group changes also remove the
 * group's cached service list.
 */
namespace WeltaZo.Integration.Managers
{
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.Resources;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using App.Shipping.Support;
    using global::DataAccess;
    using rN;
    using WeltaZo.Management;

    /// <summary>
    /// Holds one loaded site; every lookup by name, code or account in this class compares strings
    /// case-insensitively.
    /// </summary>
    internal sealed class Site
    {
        /// <summary>
        /// The loaded site record. Its Accounts, Services, RateShopGroupNames and WorkstationNames
        /// arrays are replaced by the add and remove methods below, so callers should not keep
        /// references to the old arrays.
        /// </summary>
        private readonly WeltaZo.Integration.DataObjects.Management.Site _site;
        /// <summary>
        /// Static, so a single lock is shared by all Site instances, not one per site.
        /// </summary>
        private static readonly object _lock;

        static Site()
        {
            _lock = new object();
        }

        /// <summary>
        /// Loading happens in two steps: the site record comes from ManagementDataManager, then its
        /// accounts come from GetAllSiteAccounts with a single SiteName filter. That filter has a
        /// non-empty value whenever the site name is non-empty, so carrier account properties are
        /// loaded as well.
        /// </summary>
        internal Site(string siteName)
        {
            WeltaZo.Integration.DataObjects.Management.Site site = ManagementDataManager.GetSite(siteName);
            AccountFilterParameter filter = new AccountFilterParameter {
                AccountFilterAttribute = AccountFilterAttribute.SiteName,
                AccountFilterValue = site.Name
            };
            site.Accounts = GetAllSiteAccounts(new AccountFilterParameter[] { filter }).ToArray<Account>();
            this._site = site;
        }

        /// <summary>
        /// Only this property tolerates a null record, returning an empty string; the other members
        /// dereference the record directly.
        /// </summary>
        public string SiteName =>
            (this._site != null) ? this._site.Name : string.Empty;

        public string TimeZone =>
            this._site.Timezone;

        /// <summary>
        /// Builds a new Address on every read, so changes to the returned object never reach the
        /// site. The company name is the alias when one is set and the site name otherwise, e.g.
        /// alias "" and name "East" gives "East".
        /// </summary>
        public WeltaZo.Integration.DataObjects.Shipping.Address SiteAddress =>
            new WeltaZo.Integration.DataObjects.Shipping.Address { 
                CompanyName = string.IsNullOrEmpty(this._site.Alias) ? this._site.Name : this._site.Alias,
                ContactName = this._site.ContactName,
                AddressLine1 = this._site.AddressLine1,
                AddressLine2 = this._site.AddressLine2,
                AddressLine3 = this._site.AddressLine3,
                City = this._site.City,
                State = this._site.State,
                PostalCode = this._site.PostalCode,
                CountryName = this._site.CountryName,
                PhoneNumber = this._site.PhoneNumber,
                FaxNumber = this._site.FaxNumber,
                EmailAddress = this._site.EmailAddress
            };

        /// <summary>
        /// Resolves the site's country name through CountryLookup and returns the requested code
        /// form. Any CountryIsoType not matched by the three cases, including the alpha-3 value,
        /// falls through to IsoAlpha3.
        /// </summary>
        public string GetSiteCountryCode(WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType)
        {
            WeltaZo.Integration.DataObjects.Rating.Country helper = CountryLookup.FindCountry(this.SiteAddress.CountryName);
            switch (countryIsoType)
            {
                case WeltaZo.Integration.DataObjects.Rating.CountryIsoType.CountryNumberCode:
                    return helper.IsoNumeric3;

                case WeltaZo.Integration.DataObjects.Rating.CountryIsoType.CountryShortNameEnglish:
                    return helper.CountryName;

                case WeltaZo.Integration.DataObjects.Rating.CountryIsoType.CountryCode2Of2AlphaCharacter:
                    return helper.IsoAlpha2;
            }
            return helper.IsoAlpha3;
        }

        /// <summary>
        /// Shorthand for GetSites(null), which loads every site together with its accounts.
        /// </summary>
        public static List<WeltaZo.Integration.DataObjects.Management.Site> Sites =>
            GetSites(null);

        public static List<WeltaZo.Integration.DataObjects.Management.Site> GetSites(SiteFilterParameter[] filter) =>
            GetSites(filter, true);

        /// <summary>
        /// A null filter becomes an empty array before it reaches the data manager. With
        /// includeAccounts set, GetAllSiteAccounts runs once per returned site, so ten sites mean
        /// ten account queries plus a property load for each account found.
        /// </summary>
        public static List<WeltaZo.Integration.DataObjects.Management.Site> GetSites(SiteFilterParameter[] filter, bool includeAccounts)
        {
            if (filter == null)
            {
                filter = new SiteFilterParameter[0];
            }
            List<WeltaZo.Integration.DataObjects.Management.Site> sites = ManagementDataManager.GetSites(filter);
            if (includeAccounts)
            {
                foreach (WeltaZo.Integration.DataObjects.Management.Site site in sites)
                {
                    AccountFilterParameter accountFilter = new AccountFilterParameter {
                        AccountFilterAttribute = AccountFilterAttribute.SiteName,
                        AccountFilterValue = site.Name
                    };
                    site.Accounts = GetAllSiteAccounts(new AccountFilterParameter[] { accountFilter }).ToArray<Account>();
                }
            }
            return sites;
        }

        /// <summary>
        /// Fetches the accounts of the site named in the filter, or of the empty site name when no
        /// SiteName parameter has a value, and then narrows them with the filter. When every
        /// parameter value is empty, null is passed to Filter in place of the parameters and no
        /// carrier properties are loaded.
        /// </summary>
        public static List<WeltaZo.Integration.DataObjects.Management.Account> GetAllSiteAccounts(AccountFilterParameter[] filter)
        {
            if (filter == null)
            {
                // A null array is rejected here, while an empty array is accepted and only skips
                // property loading.
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "AccountFilterParameter" });
            }
            AccountFilter helper = new AccountFilter(ManagementDataManager.GetAccounts(GetFilterSiteName(filter)));
            bool includeAccountProperties = IncludeAccountProperties(filter);
            List<WeltaZo.Integration.DataObjects.Management.Account> list = helper.Filter(includeAccountProperties ? filter : null);
            if (includeAccountProperties)
            {
                // Each account gets a fresh AccountProperties before the repository call. A
                // carrier that throws NotSupportedException leaves that empty holder with Item
                // unset instead of failing the whole list.
                foreach (WeltaZo.Integration.DataObjects.Management.Account account in list)
                {
                    account.AccountProperties = new AccountProperties();
                    try
                    {
                        account.AccountProperties.Item = CarrierServiceFactory.CreateCarrier(account.SiteName, account.CarrierAbbreviation).GetAccountRepository().GetProperties(account);
                    }
                    catch (NotSupportedException)
                    {
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// True when at least one parameter has a non-empty value; e.g. [{SiteName, ""}] gives
        /// false, and [{SiteName, ""}, {CarrierAbbreviation, "X"}] gives true.
        /// </summary>
        public static bool IncludeAccountProperties(IEnumerable<AccountFilterParameter> filter)
        {
            if (filter != null)
            {
                return filter.Any<AccountFilterParameter>(x => !string.IsNullOrEmpty(x.AccountFilterValue));
            }
            return false;
        }

        /// <summary>
        /// Takes the first SiteName parameter whose value is non-empty. For [{SiteName, ""},
        /// {SiteName, "East"}] the result is "East"; with no such parameter, or a null filter, the
        /// result is the empty string.
        /// </summary>
        public static string GetFilterSiteName(IEnumerable<AccountFilterParameter> filter)
        {
            if (filter != null)
            {
                AccountFilterParameter parameter = filter.FirstOrDefault<AccountFilterParameter>(x => (x.AccountFilterAttribute == AccountFilterAttribute.SiteName) && !string.IsNullOrEmpty(x.AccountFilterValue));
                if (parameter != null)
                {
                    return parameter.AccountFilterValue;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Unlike GetSites, a null filter throws here instead of being replaced by an empty array.
        /// </summary>
        public static List<WeltaZo.Integration.DataObjects.Management.RateShopGroup> GetRateShopGroups(RateShopGroupFilterParameter[] filter)
        {
            if (filter == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "RateShopGroupFilterParameter" });
            }
            return ManagementDataManager.GetRateShopGroups(filter);
        }

        /// <summary>
        /// Turns one special service on or off for a site, or for every site when the site name is
        /// null or empty. A null site name becomes the empty string so that the later checks and
        /// calls receive a string.
        /// </summary>
        public static void SetSiteService(string siteName, string carrierAbbreviation, string serviceCode, string specialServiceName, bool isActive, bool isRequired)
        {
            if (siteName == null)
            {
                siteName = string.Empty;
            }
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "CarrierAbbreviation" });
            }
            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "ServiceCode" });
            }
            if (string.IsNullOrEmpty(specialServiceName))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "SpecialServiceName" });
            }
            // The site-level record is inserted before the status update, and only for a named
            // site being activated; deactivation never inserts.
            if (!string.IsNullOrEmpty(siteName) && isActive)
            {
                ManagementDataManager.InsertSiteSpecialService(siteName, carrierAbbreviation, serviceCode, specialServiceName);
            }
            // Runs for both the site-specific and the site-less case, after the optional insert.
            CarriersConfigurationServices.UpdateSpecialServiceActiveStatus(siteName, carrierAbbreviation, serviceCode, specialServiceName, isActive, isRequired);
            // A named site gets targeted handling for this one service, while the site-less case
            // removes every cached ShippingServiceCache and SpecialService entry.
            if (!string.IsNullOrEmpty(siteName))
            {
                if (isActive)
                {
                    // at.ShippingService.ClearCache is called only when the service is being
                    // activated; the at.ValidatingSpecialService call below runs in both
                    // directions.
                    at.ShippingService.ClearCache(siteName, carrierAbbreviation, serviceCode);
                }
                at.ValidatingSpecialService helper = new at.ValidatingSpecialService(siteName, carrierAbbreviation, serviceCode, specialServiceName);
                helper.SetActive(isActive);
            }
            else
            {
                CacheAccessor.RemoveAllOfType<at.ShippingServiceCache>();
                CacheAccessor.RemoveAllOfType<WeltaZo.Integration.DataObjects.Shipping.SpecialService>();
            }
        }

        /// <summary>
        /// A null filter becomes an empty array; the query is always scoped to this instance's site
        /// name.
        /// </summary>
        public List<WeltaZo.Integration.DataObjects.Management.SiteService> GetServicesWithConfiguration(SiteServiceFilterParameter[] filter)
        {
            if (filter == null)
            {
                filter = new SiteServiceFilterParameter[0];
            }
            return ManagementDataManager.GetSiteServices(this._site.Name, filter);
        }

        /// <summary>
        /// Rate shop group names and site service codes share one namespace: the name may match
        /// neither an existing group nor an existing service code, and AddSiteService enforces the
        /// reverse. Services are checked, and may have default accounts filled in, before the
        /// insert, and the name is added to the in-memory list only after the insert returns.
        /// </summary>
        public void AddRateShopGroup(WeltaZo.Integration.DataObjects.Management.RateShopGroup group)
        {
            this.ConfirmSite(group.SiteName);
            if (this.CheckRateShopGroupExists(group.Name))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Management.ItemAlreadyExists, new object[] { "RateShopGroup", group.Name });
            }
            if (this.CheckServiceExists(group.Name))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Management.ItemAlreadyExists, new object[] { "SiteService", group.Name });
            }
            this.CheckRateShopGroupSiteServices(group);
            ManagementDataManager.InsertRateShopGroup(group);
            this._site.RateShopGroupNames = ShipmentHelpers.AppendItem<string>(this._site.RateShopGroupNames, group.Name);
        }

        /// <summary>
        /// The group must already exist in the in-memory name list. After the update, the cached
        /// service list for the group is removed so the next read uses the stored data.
        /// </summary>
        public void ModifyRateShopGroup(WeltaZo.Integration.DataObjects.Management.RateShopGroup group)
        {
            this.ConfirmSite(group.SiteName);
            if (!this.CheckRateShopGroupExists(group.Name))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Management.ItemDoesNotExist, new object[] { "RateShopGroup", group.Name });
            }
            this.CheckRateShopGroupSiteServices(group);
            ManagementDataManager.UpdateRateShopGroup(group);
            this.UpdateRateShopGroupCache(group.SiteName, group.Name);
        }

        /// <summary>
        /// Calls DeleteRateShopGroupServices with the whole group, then removes the group's cached
        /// entry the same way ModifyRateShopGroup does. It checks the site but not that the group
        /// exists.
        /// </summary>
        public void UpdateRateShopGroupServiceConfigurations(WeltaZo.Integration.DataObjects.Management.RateShopGroup group)
        {
            this.ConfirmSite(group.SiteName);
            ManagementDataManager.DeleteRateShopGroupServices(group);
            this.UpdateRateShopGroupCache(group.SiteName, group.Name);
        }

        /// <summary>
        /// Takes only a group name, so it skips ConfirmSite and acts on this instance's site. The
        /// name is removed from the in-memory list case-insensitively after the data delete and the
        /// cache removal.
        /// </summary>
        public void DeleteSiteRateShopGroup(string groupName)
        {
            ManagementDataManager.DeleteRateShopGroup(this._site.Name, groupName);
            this.UpdateRateShopGroupCache(this._site.Name, groupName);
            this._site.RateShopGroupNames = ShipmentHelpers.RemoveItem<string>(this._site.RateShopGroupNames, groupName, name => string.Compare(name, groupName, true) == 0);
        }

        /// <summary>
        /// The cache key is built from the site and group names, so only that one group's entry is
        /// removed.
        /// </summary>
        private void UpdateRateShopGroupCache(string siteName, string groupName)
        {
            CacheAccessor.Remove<IEnumerable<WeltaZo.Integration.DataObjects.Rating.ServiceInfo>>(new Fz.RateShopGroupCacheKey(siteName, groupName));
        }

        /// <summary>
        /// The stored flag is always written. In memory, activating adds the name when it is
        /// missing, and deactivating leaves the name list unchanged.
        /// </summary>
        public void SetSiteRateShopGroupActive(string groupName, bool isActive)
        {
            ManagementDataManager.UpdateRateShopGroupActive(this._site.Name, groupName, isActive);
            if (isActive && !this.CheckRateShopGroupExists(groupName))
            {
                this._site.RateShopGroupNames = ShipmentHelpers.AppendItem<string>(this._site.RateShopGroupNames, groupName);
            }
        }

        /// <summary>
        /// Writes the flag to storage first, then mirrors it on the in-memory record.
        /// </summary>
        public void SetSiteActive(bool isActive)
        {
            ManagementDataManager.UpdateSiteActive(this._site.Name, isActive);
            this._site.IsActive = isActive;
        }

        /// <summary>
        /// Passes the string through to UpdateSiteInfo and leaves the in-memory record untouched.
        /// </summary>
        public void SetSiteCarrierAccountsValidationData(string data)
        {
            ManagementDataManager.UpdateSiteInfo(this._site.Name, data);
        }

        /// <summary>
        /// Required fields are checked in order: the service itself, then site name, carrier and
        /// service code, each with its own message. The code is compared with rate shop group
        /// names; this method makes no comparison with existing service codes.
        /// </summary>
        public void AddSiteService(WeltaZo.Integration.DataObjects.Management.SiteService service)
        {
            if (service == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "SiteService" });
            }
            if (string.IsNullOrEmpty(service.SiteName))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "SiteService.SiteName" });
            }
            if (string.IsNullOrEmpty(service.CarrierAbbreviation))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "SiteService.CarrierAbbreviation" });
            }
            if (string.IsNullOrEmpty(service.SiteServiceCode))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "SiteService.SiteServiceCode" });
            }
            this.ConfirmSite(service.SiteName);
            if (this.CheckRateShopGroupExists(service.SiteServiceCode))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Management.ItemAlreadyExists, new object[] { "RateShopGroup", service.SiteServiceCode });
            }
            // The in-memory list grows only after the insert returns, so a failed insert leaves
            // Services unchanged.
            ManagementDataManager.InsertSiteService(service);
            this._site.Services = ShipmentHelpers.AppendItem<WeltaZo.Integration.DataObjects.Management.SiteService>(this._site.Services, service);
        }

        /// <summary>
        /// Null replacement values become empty strings before the update. Only the stored service
        /// is changed; the in-memory Services array keeps its current entries.
        /// </summary>
        public void ModifySiteService(string carrierAbbreviation, string siteServiceCode, string newSiteServiceCode, string newSiteServiceDescription)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "CarrierAbbreviation" });
            }
            if (string.IsNullOrEmpty(siteServiceCode))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "SiteServiceCode" });
            }
            if (newSiteServiceCode == null)
            {
                newSiteServiceCode = string.Empty;
            }
            if (newSiteServiceDescription == null)
            {
                newSiteServiceDescription = string.Empty;
            }
            ManagementDataManager.UpdateSiteService(this._site.Name, carrierAbbreviation, siteServiceCode, newSiteServiceCode, newSiteServiceDescription);
        }

        /// <summary>
        /// The carrier abbreviation and service code are not checked here; they go straight into
        /// the delete. The in-memory entry is then matched on both fields, case-insensitively.
        /// </summary>
        public void RemoveSiteService(WeltaZo.Integration.DataObjects.Management.SiteService service)
        {
            if (service == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "SiteService" });
            }
            if (string.IsNullOrEmpty(service.SiteName))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "SiteService.SiteName" });
            }
            this.ConfirmSite(service.SiteName);
            ManagementDataManager.DeleteSiteService(this._site.Name, service.CarrierAbbreviation, service.SiteServiceCode);
            this._site.Services = ShipmentHelpers.RemoveItem<WeltaZo.Integration.DataObjects.Management.SiteService>(this._site.Services, service, s => (string.Compare(s.CarrierAbbreviation, service.CarrierAbbreviation, true) == 0) && (string.Compare(s.SiteServiceCode, service.SiteServiceCode, true) == 0));
        }

        /// <summary>
        /// Does nothing, without an error, when the service code is not one of this site's
        /// services; the required-field checks still run first.
        /// </summary>
        public void SetSiteRateShopOptions(string carrierAbbreviation, string serviceCode, string specialServiceName)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "CarrierAbbreviation" });
            }
            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "ServiceCode" });
            }
            if (string.IsNullOrEmpty(specialServiceName))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "SpecialServiceName" });
            }
            if (!this.CheckServiceExists(serviceCode))
            {
                return;
            }
            ManagementDataManager.InsertSiteSpecialService(this._site.Name, carrierAbbreviation, serviceCode, specialServiceName);
        }

        /// <summary>
        /// Same checks and silent return as SetSiteRateShopOptions, followed by a delete in place
        /// of an insert.
        /// </summary>
        public void RemoveSiteRateShopOption(string carrierAbbreviation, string serviceCode, string specialServiceName)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "CarrierAbbreviation" });
            }
            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "ServiceCode" });
            }
            if (string.IsNullOrEmpty(specialServiceName))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "SpecialServiceName" });
            }
            if (!this.CheckServiceExists(serviceCode))
            {
                return;
            }
            ManagementDataManager.DeleteSiteSpecialService(this._site.Name, carrierAbbreviation, serviceCode, specialServiceName);
        }

        /// <summary>
        /// Storage is updated before the lock is taken. Inside the lock the names are merged into
        /// the site's list and, for each name, this site is added to the SiteNames of the
        /// Workstation object returned by at.dD.dK.ea.dwI, when that call returns one.
        /// </summary>
        public void AddSiteWorkstations(string[] workstations)
        {
            if (workstations == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "Workstations" });
            }
            ManagementDataManager.AssignSiteWorkstations(this._site.Name, workstations);
            lock (_lock)
            {
                this._site.WorkstationNames = ShipmentHelpers.MergeItems<string>(this._site.WorkstationNames, workstations);
                foreach (string str in workstations)
                {
                    WeltaZo.Integration.DataObjects.Management.Workstation translation = at.dD.dK.ea.dwI(str);

                    if (translation != null)
                    {
                        translation.SiteNames = ShipmentHelpers.AppendItem<string>(translation.SiteNames, this._site.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddSiteWorkstations: the stored assignment goes first, then for each name the
        /// site drops the workstation and the returned Workstation, if any, drops the site, both
        /// compared case-insensitively.
        /// </summary>
        public void RemoveSiteWorkstations(string[] workstations)
        {
            if (workstations == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "Workstations" });
            }
            ManagementDataManager.UnassignSiteWorkstations(this._site.Name, workstations);
            lock (_lock)
            {
                foreach (string str in workstations)
                {
                    this._site.WorkstationNames = ShipmentHelpers.RemoveItem<string>(this._site.WorkstationNames, str, name => string.Compare(name, str, true) == 0);
                    WeltaZo.Integration.DataObjects.Management.Workstation translation = at.dD.dK.ea.dwI(str);

                    if (translation != null)
                    {
                        translation.SiteNames = ShipmentHelpers.RemoveItem<string>(translation.SiteNames, this._site.Name, name => string.Compare(name, this._site.Name, true) == 0);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the name array into a List and searches it while holding the lock.
        /// </summary>
        public bool CheckSiteWorkstations(string workstationName)
        {
            lock (_lock)
            {
                return new List<string>(this._site.WorkstationNames).Exists(name => string.Compare(name, workstationName, true) == 0);
            }
        }

        public bool CheckSiteUserName(string userName)
        {
            lock (_lock)
            {
                return new List<string>(this._site.UserNames).Exists(name => string.Compare(name, userName, true) == 0);
            }
        }

        public bool CheckRateShopGroupExists(string groupName)
        {
            lock (_lock)
            {
                return new List<string>(this._site.RateShopGroupNames).Exists(name => string.Compare(name, groupName, true) == 0);
            }
        }

        /// <summary>
        /// The Services array is copied before the lock is taken; the search over that copy then
        /// runs inside the lock in the private overload.
        /// </summary>
        public bool CheckServiceExists(string serviceCode)
        {
            List<WeltaZo.Integration.DataObjects.Management.SiteService> list = new List<WeltaZo.Integration.DataObjects.Management.SiteService>(this._site.Services);
            return this.CheckServiceExists(list, serviceCode);
        }

        private bool CheckServiceExists(List<WeltaZo.Integration.DataObjects.Management.SiteService> list, string serviceCode)
        {
            lock (_lock)
            {
                return list.Exists(service => string.Compare(service.SiteServiceCode, serviceCode, true) == 0);
            }
        }

        /// <summary>
        /// Returns false, without throwing, when the code is unknown or the stored service belongs
        /// to another carrier.
        /// </summary>
        public bool CheckWSService(WeltaZo.Integration.DataObjects.Shipping.SiteService service)
        {
            WeltaZo.Integration.DataObjects.Management.SiteService site = this.FindWSService(service.SiteServiceCode);
            if (site == null)
            {
                return false;
            }
            if (string.Compare(site.CarrierAbbreviation, service.CarrierAbbreviation, true) != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same two checks as CheckWSService, but both failures throw the same ItemDoesNotExist
        /// error. On success it returns a new shipping-side SiteService built from the stored
        /// entry, so the caller's object is not the one returned.
        /// </summary>
        public WeltaZo.Integration.DataObjects.Shipping.SiteService CheckRequestedService(WeltaZo.Integration.DataObjects.Shipping.SiteService service)
        {
            WeltaZo.Integration.DataObjects.Management.SiteService siteService = this.FindWSService(service.SiteServiceCode);
            if (siteService == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Management.ItemDoesNotExist, new object[] { "Site Service", service.SiteServiceCode });
            }
            if (string.Compare(siteService.CarrierAbbreviation, service.CarrierAbbreviation, true) != 0)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Management.ItemDoesNotExist, new object[] { "Site Service", service.SiteServiceCode });
            }
            return new WeltaZo.Integration.DataObjects.Shipping.SiteService { 
                CarrierAbbreviation = siteService.CarrierAbbreviation,
                CarrierServiceCode = siteService.CarrierServiceCode,
                CarrierServiceDescription = siteService.CarrierServiceDescription,
                SiteServiceCode = siteService.SiteServiceCode,
                SiteServiceDescription = siteService.SiteServiceDescription,
                ServiceLevel = siteService.ServiceLevel,
                ServiceType = siteService.ServiceType,
                ServiceTypeCode = siteService.ServiceTypeCode
            };
        }

        /// <summary>
        /// Scans the services in order under the lock and returns the first code that matches
        /// case-insensitively, or null when none does.
        /// </summary>
        public WeltaZo.Integration.DataObjects.Management.SiteService FindWSService(string siteServiceCode)
        {
            lock (_lock)
            {
                foreach (WeltaZo.Integration.DataObjects.Management.SiteService service in this._site.Services)
                {
                    if (string.Compare(service.SiteServiceCode, siteServiceCode, true) == 0)
                    {
                        return service;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Uniqueness is checked against the in-memory accounts: both the name and the number must
        /// be new to this site. The repository add runs before the in-memory append, so an
        /// exception from the repository leaves Accounts unchanged.
        /// </summary>
        public void AddSiteAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            if (account == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "Account" });
            }
            if (string.IsNullOrEmpty(account.SiteName))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "Account.SiteName" });
            }
            this.ConfirmSite(account.SiteName);
            if (CheckAccountName(this._site.Accounts, account.AccountName))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Management.ItemAlreadyExists, new object[] { "Account name", account.AccountName });
            }
            if (CheckAccountNumber(this._site.Accounts, account.AccountNumber))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Management.ItemAlreadyExists, new object[] { "Account number", account.AccountNumber });
            }
            CarrierServiceFactory.CreateCarrier(account.SiteName, account.CarrierAbbreviation).GetAccountRepository().AddAccount(account);
            this._site.Accounts = ShipmentHelpers.AppendItem<Account>(this._site.Accounts, account);
        }

        /// <summary>
        /// Converts the management identifier into a shipping identifier and uses the same removal
        /// path as the other overloads.
        /// </summary>
        public void RemoveSiteAccount(WeltaZo.Integration.DataObjects.Management.CarrierAccountIdentifier identifier)
        {
            if (identifier == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "AccountIdentifier" });
            }
            WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier identifier2 = ShipmentHelpers.Convert<WeltaZo.Integration.DataObjects.Management.CarrierAccountIdentifier, WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier>(identifier);
            this.RemoveSiteAccount(identifier2);
        }

        /// <summary>
        /// Builds an identifier from the account and removes it through the identifier overload, so
        /// lookup rules are the same.
        /// </summary>
        public void RemoveSiteAccount(Account toDelete)
        {
            if (toDelete == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "Account" });
            }
            this.RemoveSiteAccount(ShipmentHelpers.CreateAccountIdentifier(toDelete));
        }

        /// <summary>
        /// An identifier that matches no account returns silently. The ParcelManager delete runs
        /// first; if it throws, the error is wrapped as AccountCannotBeDeleted with the original as
        /// the inner exception, and neither the repository nor the in-memory list is touched.
        /// </summary>
        public void RemoveSiteAccount(WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier identifier)
        {
            if (identifier == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "AccountIdentifier" });
            }
            WeltaZo.Integration.DataObjects.Management.Account account = this.GetAccount(identifier);
            if (account == null)
            {
                return;
            }
            try
            {
                ParcelManager.DeleteSiteAccount(account);
            }
            catch (Exception exception)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Management.AccountCannotBeDeleted), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Management.AccountCannotBeDeleted), exception);
            }
            CarrierServiceFactory.CreateCarrier(account.SiteName, account.CarrierAbbreviation).GetAccountRepository().RemoveAccount(account);
            // The in-memory entry is matched on carrier and account number, case-insensitively,
            // not on account name.
            this._site.Accounts = ShipmentHelpers.RemoveItem<Account>(this._site.Accounts, account, a => (string.Compare(a.CarrierAbbreviation, account.CarrierAbbreviation, true) == 0) && (string.Compare(a.AccountNumber, account.AccountNumber, true) == 0));
        }

        /// <summary>
        /// The carrier repository's ValidateAccount call runs before the in-memory update. The
        /// stored default account can be the same object as the one being updated, which is why the
        /// old default is cleared before the new flag is set: when they are the same object and
        /// IsDefault is true, it ends true.
        /// </summary>
        public void SetSiteAccountStatus(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            if (account == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "Account" });
            }
            if (string.IsNullOrEmpty(account.SiteName))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "Account.SiteName" });
            }
            this.ConfirmSite(account.SiteName);
            CarrierServiceFactory.CreateCarrier(account.SiteName, account.CarrierAbbreviation).GetAccountRepository().ValidateAccount(account);
            WeltaZo.Integration.DataObjects.Management.Account siteAccount = this.GetAccount(account);
            // An account that the repository accepts but that is missing from the in-memory list
            // is left without any in-memory change.
            if (siteAccount != null)
            {
                siteAccount.IsActive = account.IsActive;
                if (account.IsDefault)
                {
                    WeltaZo.Integration.DataObjects.Management.Account account2 = this.GetDefaultSiteAccount(account.CarrierAbbreviation);
                    if (account2 != null)
                    {
                        account2.IsDefault = false;
                    }
                }
                siteAccount.IsDefault = account.IsDefault;
            }
        }

        /// <summary>
        /// The repository modification runs first. The in-memory account is found by the name or
        /// number the caller passed, so a rename is found under its old name and then applied.
        /// </summary>
        public void SetSiteAccountProperties(WeltaZo.Integration.DataObjects.Management.Account account, string newAccountName)
        {
            if (account == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "Account" });
            }
            if (string.IsNullOrEmpty(account.SiteName))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "Account.SiteName" });
            }
            this.ConfirmSite(account.SiteName);
            AccountManagerBase accountWrapper = CarrierServiceFactory.CreateCarrier(account.SiteName, account.CarrierAbbreviation).GetAccountRepository();
            accountWrapper.ModifyAccount(account);
            WeltaZo.Integration.DataObjects.Management.Account account3 = this.GetAccount(account);
            if (account3 != null)
            {
                // A rename happens only when the new name is non-empty and differs ignoring case;
                // e.g. "main" to "Main" is skipped.
                if (!string.IsNullOrEmpty(newAccountName) && (string.Compare(newAccountName, account3.AccountName, true) != 0))
                {
                    // A failed SetAccountName is caught and leaves both the caller's object and
                    // the in-memory account with the old name, while the rest of the update
                    // continues.
                    bool flag = true;
                    try
                    {
                        ManagementDataManager.SetAccountName(account, newAccountName);
                    }
                    catch
                    {
                        flag = false;
                    }
                    if (flag)
                    {
                        account.AccountName = newAccountName;
                        account3.AccountName = newAccountName;
                    }
                }
                // Properties are reloaded from the repository instead of copied from the argument;
                // the default handling that follows uses the same order as SetSiteAccountStatus.
                account3.AccountProperties.Item = accountWrapper.GetProperties(account);
                account3.IsActive = account.IsActive;
                if (account.IsDefault)
                {
                    WeltaZo.Integration.DataObjects.Management.Account account4 = this.GetDefaultSiteAccount(account.CarrierAbbreviation);
                    if (account4 != null)
                    {
                        account4.IsDefault = false;
                    }
                }
                account3.IsDefault = account.IsDefault;
            }
        }

        /// <summary>
        /// The service code must belong to this site. The account is then resolved in memory, and
        /// when no match exists the default account for the service's carrier is used instead. The
        /// configuration is stored under the resolved account's number, not the number passed in.
        /// </summary>
        public void SetSiteAccountServiceConfiguration(WeltaZo.Integration.DataObjects.Management.Account account, WeltaZo.Integration.DataObjects.Management.SiteService service, WeltaZo.Integration.DataObjects.Management.CarrierServiceParameter[] configuration)
        {
            if (account == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "Account" });
            }
            if (string.IsNullOrEmpty(account.SiteName))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "Account.SiteName" });
            }
            if (service == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "SiteService" });
            }
            if (configuration == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "CarrierServiceParameter" });
            }
            if (!this.CheckServiceExists(service.SiteServiceCode))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Management.ItemDoesNotExist, new object[] { "SiteService", service.SiteServiceCode });
            }
            // GetAccount throws when the account has neither name nor number, so the fallback to
            // the default account runs only when a name or number was given and matched nothing.
            account = this.GetAccount(account);
            if (account == null)
            {
                account = this.GetDefaultSiteAccount(service.CarrierAbbreviation);
                if (account == null)
                {
                    throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.NotFound, new object[] { "Default site account" });
                }
            }
            ManagementApi.UpsertServiceConfiguration(this._site.Name, service.CarrierAbbreviation, service.SiteServiceCode, account.AccountNumber, configuration);
        }

        /// <summary>
        /// Only checks and returns nothing: it throws when the service code is unknown, when the
        /// account is not one of this site's, or when the two carriers differ.
        /// </summary>
        public void ConfirmSiteAccount(string serviceCode, WeltaZo.Integration.DataObjects.Management.Account account)
        {
            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "serviceCode" });
            }
            if (account == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "SiteAccount" });
            }
            WeltaZo.Integration.DataObjects.Management.SiteService service = this.FindWSService(serviceCode);
            if (service == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Management.ItemDoesNotExist, new object[] { "SiteService", serviceCode });
            }
            WeltaZo.Integration.DataObjects.Management.Account siteAccount = this.GetAccount(account);
            if (siteAccount == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.NotFound, new object[] { "SiteAccount" });
            }
            if (string.Compare(service.CarrierAbbreviation, siteAccount.CarrierAbbreviation, true) != 0)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Mismatched, new object[] { "Account.CarrierAbbreviation", "Service.CarrierAbbreviation" });
            }
        }

        public WeltaZo.Integration.DataObjects.Management.Account GetDefaultSiteAccount(WeltaZo.Integration.DataObjects.Management.SiteService service)
        {
            if (service == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "SiteService" });
            }
            return this.GetDefaultSiteAccount(service.CarrierAbbreviation);
        }

        /// <summary>
        /// Filters in-memory accounts by carrier and IsDefault set to bool.TrueString and returns
        /// the first match, or null when there is none.
        /// </summary>
        public WeltaZo.Integration.DataObjects.Management.Account GetDefaultSiteAccount(string carrierAbbreviation)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "CarrierAbbreviation" });
            }
            AccountFilterParameter parameter = new AccountFilterParameter {
                AccountFilterAttribute = AccountFilterAttribute.CarrierAbbreviation,
                AccountFilterValue = carrierAbbreviation
            };
            AccountFilterParameter parameter2 = new AccountFilterParameter {
                AccountFilterAttribute = AccountFilterAttribute.IsDefault,
                AccountFilterValue = bool.TrueString
            };
            List<WeltaZo.Integration.DataObjects.Management.Account> siteAccounts = AccountFilter.Filter(this._site.Accounts, new AccountFilterParameter[] { parameter, parameter2 });
            if (siteAccounts.Count == 0)
            {
                return null;
            }
            return siteAccounts[0];
        }

        /// <summary>
        /// Copies the rating identifier's carrier, site, name and number into an Account and uses
        /// the service-aware lookup.
        /// </summary>
        public WeltaZo.Integration.DataObjects.Management.Account GetAccount(string serviceCode, WeltaZo.Integration.DataObjects.Rating.AccountIdentifier identifier)
        {
            if (identifier == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "AccountIdentifier" });
            }
            WeltaZo.Integration.DataObjects.Management.Account account = new WeltaZo.Integration.DataObjects.Management.Account {
                CarrierAbbreviation = identifier.CarrierAbbreviation,
                SiteName = identifier.SiteName,
                AccountName = identifier.SiteAccountName,
                AccountNumber = identifier.SiteAccountNumber
            };
            return this.GetAccount(serviceCode, account);
        }

        /// <summary>
        /// Same as the rating overload, for a shipping identifier.
        /// </summary>
        public WeltaZo.Integration.DataObjects.Management.Account GetAccount(string serviceCode, WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier identifier)
        {
            if (identifier == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "AccountIdentifier" });
            }
            WeltaZo.Integration.DataObjects.Management.Account account = new WeltaZo.Integration.DataObjects.Management.Account {
                CarrierAbbreviation = identifier.CarrierAbbreviation,
                SiteName = identifier.SiteName,
                AccountName = identifier.SiteAccountName,
                AccountNumber = identifier.SiteAccountNumber
            };
            return this.GetAccount(serviceCode, account);
        }

        /// <summary>
        /// The account is looked up before the service, so an unknown account returns null even
        /// when the service code is also unknown. Once an account is found, an unknown service or a
        /// service of another carrier throws. E.g. an account of carrier A with a service of
        /// carrier B gives a Mismatched error.
        /// </summary>
        public WeltaZo.Integration.DataObjects.Management.Account GetAccount(string serviceCode, WeltaZo.Integration.DataObjects.Management.Account account)
        {
            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "serviceCode" });
            }
            WeltaZo.Integration.DataObjects.Management.Account siteAccount = this.GetAccount(account);
            if (siteAccount == null)
            {
                return null;
            }
            WeltaZo.Integration.DataObjects.Management.SiteService serviceByCode = this.FindWSService(serviceCode);
            if (serviceByCode == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Management.ItemDoesNotExist, new object[] { "SiteService", serviceCode });
            }
            if (string.Compare(serviceByCode.CarrierAbbreviation, siteAccount.CarrierAbbreviation, true) != 0)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Mismatched, new object[] { "Account.CarrierAbbreviation", "Service.CarrierAbbreviation" });
            }
            return siteAccount;
        }

        public WeltaZo.Integration.DataObjects.Management.Account GetAccount(WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier identifier)
        {
            if (identifier == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "AccountIdentifier" });
            }
            WeltaZo.Integration.DataObjects.Management.Account account = new WeltaZo.Integration.DataObjects.Management.Account {
                CarrierAbbreviation = identifier.CarrierAbbreviation,
                SiteName = identifier.SiteName,
                AccountName = identifier.SiteAccountName,
                AccountNumber = identifier.SiteAccountNumber
            };
            return this.GetAccount(account);
        }

        /// <summary>
        /// Filters this site's accounts under the lock. When both name and number are given, the
        /// search uses the number and the name of the first match must then agree; number "123"
        /// with name "Main" against a stored "123" named "Other" throws IsNotValid for the
        /// requested name.
        /// </summary>
        public WeltaZo.Integration.DataObjects.Management.Account GetAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            AccountFilterParameter[] parameters = ConvertAccountToParameters(account);
            List<WeltaZo.Integration.DataObjects.Management.Account> list = new List<WeltaZo.Integration.DataObjects.Management.Account>();
            lock (_lock)
            {
                list = AccountFilter.Filter(this._site.Accounts, parameters);
            }
            if (list.Count == 0)
            {
                return null;
            }
            if (!string.IsNullOrEmpty(account.AccountName) && !string.IsNullOrEmpty(account.AccountNumber))
            {
                if (string.Compare(account.AccountName, list[0].AccountName, true) != 0)
                {
                    throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.IsNotValid, new object[] { "Requested Account Name" });
                }
                // The search already used the number, so this comparison only differs from the
                // stored value when AccountFilter matches numbers differently from this
                // case-insensitive comparison.
                if (string.Compare(account.AccountNumber, list[0].AccountNumber, true) != 0)
                {
                    throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.IsNotValid, new object[] { "Requested Account Number" });
                }
            }
            return list[0];
        }

        /// <summary>
        /// All four parameters are built before the check, but only three are returned: carrier,
        /// site and account number when a number is present, otherwise carrier, site and account
        /// name. The site always comes from this instance, whatever SiteName the account carries.
        /// Having neither name nor number throws.
        /// </summary>
        private AccountFilterParameter[] ConvertAccountToParameters(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            AccountFilterParameter parameter = new AccountFilterParameter {
                AccountFilterAttribute = AccountFilterAttribute.CarrierAbbreviation,
                AccountFilterValue = account.CarrierAbbreviation
            };
            AccountFilterParameter parameter2 = new AccountFilterParameter {
                AccountFilterAttribute = AccountFilterAttribute.AccountName,
                AccountFilterValue = account.AccountName
            };
            AccountFilterParameter parameter3 = new AccountFilterParameter {
                AccountFilterAttribute = AccountFilterAttribute.AccountNumber,
                AccountFilterValue = account.AccountNumber
            };
            AccountFilterParameter parameter4 = new AccountFilterParameter {
                AccountFilterAttribute = AccountFilterAttribute.SiteName,
                AccountFilterValue = this._site.Name
            };
            if (string.IsNullOrEmpty(account.AccountName) && string.IsNullOrEmpty(account.AccountNumber))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Shipping.SiteAccountNameOrNumberRequired);
            }
            return (string.IsNullOrEmpty(account.AccountNumber) ? new AccountFilterParameter[] { parameter, parameter2, parameter4 } : new AccountFilterParameter[] { parameter, parameter3, parameter4 });
        }

        /// <summary>
        /// Filters the in-memory accounts with the caller's parameters, and loads carrier
        /// properties only for returned accounts whose properties are missing. A
        /// NotSupportedException leaves an empty holder, as in GetAllSiteAccounts.
        /// </summary>
        public IEnumerable<WeltaZo.Integration.DataObjects.Management.Account> GetSiteAccounts(AccountFilterParameter[] filter)
        {
            if (filter == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "AccountFilterParameter" });
            }
            AccountFilter helper = new AccountFilter(this._site.Accounts);
            List<WeltaZo.Integration.DataObjects.Management.Account> list = helper.Filter(filter);
            foreach (WeltaZo.Integration.DataObjects.Management.Account account in list)
            {
                if ((account.AccountProperties == null) || (account.AccountProperties.Item == null))
                {
                    account.AccountProperties = new AccountProperties();
                    try
                    {
                        account.AccountProperties.Item = CarrierServiceFactory.CreateCarrier(account.SiteName, account.CarrierAbbreviation).GetAccountRepository().GetProperties(account);
                    }
                    catch (NotSupportedException)
                    {
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// An unknown carrier, or a carrier with no accounts at this site, throws NotFound instead
        /// of returning an empty list.
        /// </summary>
        public List<WeltaZo.Integration.DataObjects.Management.Account> GetSiteAccountsByCarrierAbbreviation(string carrierAbbreviation)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "CarrierAbbreviation" });
            }
            AccountFilterParameter parameter = new AccountFilterParameter {
                AccountFilterAttribute = AccountFilterAttribute.CarrierAbbreviation,
                AccountFilterValue = carrierAbbreviation
            };
            List<WeltaZo.Integration.DataObjects.Management.Account> siteAccounts = AccountFilter.Filter(this._site.Accounts, new AccountFilterParameter[] { parameter });
            if (siteAccounts.Count == 0)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.NotFound, new object[] { "Carrier accounts" });
            }
            return siteAccounts;
        }

        /// <summary>
        /// Converts each account of the carrier into a shipping identifier; a carrier with no
        /// accounts throws through GetSiteAccountsByCarrierAbbreviation.
        /// </summary>
        public List<WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier> GetSiteAccountIdentifier(string carrierAbbreviation)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Parameters.Required, new object[] { "CarrierAbbreviation" });
            }
            return this.GetSiteAccountsByCarrierAbbreviation(carrierAbbreviation).ConvertAll<WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier>(new Converter<WeltaZo.Integration.DataObjects.Management.Account, WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier>(ShipmentHelpers.CreateAccountIdentifier));
        }

        /// <summary>
        /// The identifier's site must be this site; the account is then resolved from carrier, name
        /// and number.
        /// </summary>
        public WeltaZo.Integration.DataObjects.Management.Account GetAccountByIdentifier(WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier identifier)
        {
            this.ConfirmSite(identifier.SiteName);
            return this.GetAccountByIdentifier(identifier.CarrierAbbreviation, identifier.SiteAccountName, identifier.SiteAccountNumber);
        }

        /// <summary>
        /// Unlike GetAccount, a missing account throws NotFound here. The built account has no site
        /// name, which is not needed because the search parameters always use this instance's site.
        /// </summary>
        public WeltaZo.Integration.DataObjects.Management.Account GetAccountByIdentifier(string carrierAbbreviation, string accountName, string accountNumber)
        {
            WeltaZo.Integration.DataObjects.Management.Account account = new WeltaZo.Integration.DataObjects.Management.Account {
                CarrierAbbreviation = carrierAbbreviation,
                AccountName = accountName,
                AccountNumber = accountNumber
            };
            WeltaZo.Integration.DataObjects.Management.Account account2 = this.GetAccount(account);
            if (account2 == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.NotFound, new object[] { "Account" });
            }
            return account2;
        }

        /// <summary>
        /// Same as GetDefaultSiteAccount for the service's carrier, except that having no default
        /// throws NotFound instead of returning null.
        /// </summary>
        public WeltaZo.Integration.DataObjects.Management.Account GetAccountByCarrier(WeltaZo.Integration.DataObjects.Management.SiteService service)
        {
            WeltaZo.Integration.DataObjects.Management.Account defaultSiteAccount = this.GetDefaultSiteAccount(service);
            if (defaultSiteAccount == null)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.NotFound, new object[] { "Account" });
            }
            return defaultSiteAccount;
        }

        /// <summary>
        /// True when any of this site's accounts for the carrier has properties whose Item is a
        /// GenAccountProperties.
        /// </summary>
        public bool SiteAccountPropertyIsEnabled(string carrierAbbreviation)
        {
            AccountFilterParameter parameter = new AccountFilterParameter();
            parameter.AccountFilterAttribute = AccountFilterAttribute.CarrierAbbreviation;
            parameter.AccountFilterValue = carrierAbbreviation;
            return AccountFilter.Filter(this._site.Accounts, new AccountFilterParameter[] { parameter }).Exists(x => x.AccountProperties.Item is GenAccountProperties);
        }

        /// <summary>
        /// Static, so it checks whatever sequence it is given; the shared lock is held while
        /// AccountFilter.HasMatch runs.
        /// </summary>
        private static bool CheckAccountName(IEnumerable<WeltaZo.Integration.DataObjects.Management.Account> items, string name)
        {
            AccountFilterParameter parameter = new AccountFilterParameter();
            parameter.AccountFilterAttribute = AccountFilterAttribute.AccountName;
            parameter.AccountFilterValue = name;
            lock (_lock)
            {
                return AccountFilter.HasMatch(items, parameter);
            }
        }

        /// <summary>
        /// Same as CheckAccountName, matching on account number.
        /// </summary>
        private static bool CheckAccountNumber(IEnumerable<WeltaZo.Integration.DataObjects.Management.Account> items, string number)
        {
            AccountFilterParameter parameter = new AccountFilterParameter();
            parameter.AccountFilterAttribute = AccountFilterAttribute.AccountNumber;
            parameter.AccountFilterValue = number;
            lock (_lock)
            {
                return AccountFilter.HasMatch(items, parameter);
            }
        }

        /// <summary>
        /// Accepts a null group, a null service array or an empty array without doing anything.
        /// Otherwise each service must be one of this site's services, and its account must
        /// resolve, or an exception stops the add or modify before anything is stored.
        /// </summary>
        private void CheckRateShopGroupSiteServices(WeltaZo.Integration.DataObjects.Management.RateShopGroup group)
        {
            if (((group != null) && (group.Services != null)) && (group.Services.Length != 0))
            {
                new List<WeltaZo.Integration.DataObjects.Management.SiteService>(this._site.Services);
                foreach (WeltaZo.Integration.DataObjects.Management.SiteService service in group.Services)
                {
                    if (!this.CheckServiceExists(service.SiteServiceCode))
                    {
                        throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Management.ItemDoesNotExist, new object[] { "SiteService", service.SiteServiceCode });
                    }
                    // For services using the default account, the default account's name and
                    // number are written into the caller's group, so the stored group names a
                    // specific account instead of the flag alone.
                    if (service.SiteServiceAccount.UseDefaultAccount)
                    {
                        WeltaZo.Integration.DataObjects.Management.Account account = this.GetAccountByCarrier(service);
                        service.SiteServiceAccount.SiteAccountName = account.AccountName;
                        service.SiteServiceAccount.SiteAccountNumber = account.AccountNumber;
                    }
                    else
                    {
                        // The return value is discarded; the call serves only to throw NotFound
                        // when the named account does not exist.
                        this.GetAccountByIdentifier(service.CarrierAbbreviation, service.SiteServiceAccount.SiteAccountName, service.SiteServiceAccount.SiteAccountNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Compares ignoring case, so "East" and "east" pass. A mismatch throws SiteMismatch with
        /// this site's name followed by the given one.
        /// </summary>
        private void ConfirmSite(string input)
        {
            if (string.Compare(this._site.Name, input, true) != 0)
            {
                throw ShipmentHelpers.CreateManagementException(MessageKeys.Exceptions.Management.SiteMismatch, new object[] { this._site.Name, input });
            }
        }
    }
}
