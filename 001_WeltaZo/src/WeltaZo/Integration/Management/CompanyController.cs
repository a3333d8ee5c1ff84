using System;
using System.Collections.Generic;
using System.Linq;

using WeltaZo.Integration;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects;
using WeltaZo.Integration.DataObjects.Management;

using CommonManagement = WeltaZo.Integration.Common.Management;
using App.Shipping.Support;
using global::DataAccess;
using rN;
using WeltaZo.Management;
using SiteController = WeltaZo.Integration.Managers.Site;

namespace WeltaZo.Integration.Management
{
    // Inside the namespace, so that it names the management type before the namespace WeltaZo.Carrier.
    using Carrier = WeltaZo.Integration.DataObjects.Management.Carrier;

    /// <summary>
    /// Company Controller is the main interface to the management object master class
    /// </summary>
    internal sealed class CompanyController
    {
        #region Private Fields

        /// <summary>
        /// Singleton instance of the company, created on demand
        /// </summary>
        private static CompanyController singletonCompany = null;

        /// <summary>
        /// Singleton company object
        /// </summary>
        private static Company company = null;

        /// <summary>
        /// Sync synchronization
        /// </summary>
        private static readonly object objSync = new object();

        #endregion

        /// <summary>
        /// Private Constructor
        /// </summary>
        private CompanyController()
        {
        }

        /// <summary>
        /// Get a handle to the controller
        /// </summary>
        public static CompanyController Controller
        {
            // The lock makes the first call from several threads create only one controller; every
            // later call returns that same instance.
            get
            {
                lock (CompanyController.objSync)
                {
                    // The instance is created on first use and never replaced for the life of the
                    // process.
                    if (CompanyController.singletonCompany == null)
                    {
                        CompanyController.singletonCompany = new CompanyController();
                    }

                    return CompanyController.singletonCompany;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether there is a license record
        /// Returns true if a license record has been uploaded;
        /// False otherwise
        /// </summary>
        /// <value>True or False</value>
        public bool HasLicense
        {
            // This reads the license afresh through License on every call, so it reflects the
            // configuration at the moment of the call.
            get { return this.License != null; }
        }

        /// <summary>
        /// Get the license information that is by the service and all its sites; may be null if not set
        /// </summary>
        public WeltaZo.Integration.Resources.License License
        {
            // This is not cached here; each access reads it from WeltaZoConfig, so two
            // reads in a row may return different objects.
            get { return WeltaZoConfig.GetLicenseInfo(); }
        }

        /// <summary>
        /// Get the company information
        /// </summary>
        public Company Company
        {
            // The company record is loaded from the service on first access and kept in a static
            // field. Nothing in this class clears it, so later changes made through Save are not
            // reflected here.
            get
            {
                // This check is made outside objSync.
                if (CompanyController.company == null)
                {
                    CompanyController.company = ManagementApi.GetCompanyFromDatabase();
                }

                return CompanyController.company;
            }
        }

        /// <summary>
        /// Get the Site information by the sitename
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <returns>SiteController</returns>
        public SiteController GetSite(string siteName)
        {
            // Null and empty names are rejected before the cache is consulted, so no cache key is
            // ever built from an empty site name.
            if (string.IsNullOrEmpty(siteName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }

            // wrap the site name in the cachekey; this allows to use the cache for this data load
            return CacheAccessor.GetOrLoad<SiteController>(new SiteCacheKey(siteName), new CacheAccessor.Load<SiteController>(this.LoadSiteController));
        }

        /// <summary>
        /// List all the sites in WeltaZo
        /// </summary>
        public List<Site> AllSites
        {
            // This delegates to SiteController; ResetDataCache and DeleteSite both work over the
            // list it returns.
            get { return SiteController.Sites; }
        }

        /// <summary>
        /// List all the carriers in WeltaZo
        /// </summary>
        public List<Carrier> AllCarriers
        {
            // An empty filter array asks for every carrier, licensed or not. LicensedCarriers
            // instead goes through ListCarriers, which adds the licensed filter.
            get { return CarriersConfigurationServices.GetCarriers(new CarrierFilterParameter[] { }); }
        }

        /// <summary>
        /// List all the licensed carriers in WeltaZo
        /// </summary>
        public List<Carrier> LicensedCarriers
        {
            // Passing null makes ListCarriers use only its own IsLicensed = true filter.
            get { return this.ListCarriers(null); }
        }

        /// <summary>
        /// List all the peripherals in WeltaZo
        /// </summary>
        public PeripheralController Peripherals
        {
            get
            {
                // The key is a fixed per-instance key, so all callers share one cached
                // PeripheralController. Building it on a cache miss also reads Workstations, which
                // may load the workstation controller first.
                return CacheAccessor.GetOrLoad<PeripheralController>(this.peripherals, new CacheAccessor.Load<PeripheralController>(this.LoadPeripheralController));
            }
        }

        /// <summary>
        /// Retrieve the workstation controller for all the workstations in the company
        /// </summary>
        /// <returns>The Workstation Controller for all workstations</returns>
        public WorkstationController Workstations
        {
            // The controller is built on a cache miss, and its constructor reads every workstation
            // from the service. ResetDataCache only clears site entries, so this cached copy
            // outlives carrier and site changes.
            get { return CacheAccessor.GetOrLoad<WorkstationController>(this.workstations, new CacheAccessor.Load<WorkstationController>(this.LoadWorkstationController)); }
        }

        /// <summary>
        /// Save the data back to the service
        /// </summary>
        public void Save()
        {
            // The whole save runs under the same lock as Controller and the delete methods, so two
            // saves cannot interleave their company and site writes.
            lock (CompanyController.objSync)
            {
                // save the contents of the company first
                ManagementApi.ManageCompanyCarriers(this.License.Company);

                // save the site by the individual site names passed on the license 
                foreach (LicenseInfo site in this.License.Sites)
                {
                    // Each license site entry is saved one at a time. If one save throws, the
                    // earlier sites stay saved and the cache is not reset.
                    ManagementApi.ManageSite(site);
                }

                // clear the cache by all the sites, so that it would be reloaded; better option would be to 
                // retrieve the current site allocation in out of getting updates
                this.ResetDataCache();
            }
        }

        /// <summary>
        /// Deletes the site from the service
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        public void DeleteSite(string siteName)
        {
            // The name must be non-empty here, unlike DeleteWorkstation, which returns quietly on
            // an empty name.
            if (string.IsNullOrEmpty(siteName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }

            lock (CompanyController.objSync)
            {
                // The service delete runs first. The list removal below happens only if that call
                // returns without throwing.
                ManagementApi.DeleteAllSiteRelatedData(siteName);
                // Site names are matched ignoring case, so "Main" and "MAIN" are removed alike.
                // This acts on the list returned by AllSites; no SiteController cache entry is
                // cleared here.
                this.AllSites.RemoveAll(x => x.Name.Equals(siteName, StringComparison.InvariantCultureIgnoreCase));
            }
        }

        /// <summary>
        /// Deletes the workstation from the service
        /// </summary>
        /// <param name="workstationName">Name of the workstation.</param>
        public void DeleteWorkstation(string workstationName)
        {
            // An empty or unknown workstation name is a silent no-op rather than an error.
            if (string.IsNullOrEmpty(workstationName))
            {
                return;
            }

            // The lookup uses the cached workstation dictionary, so a workstation added on the
            // service by another process is not found until that cache is reloaded.
            Workstation workstation = this.Workstations.Get(workstationName);
            if (workstation == null)
            {
                return;
            }

            lock (CompanyController.objSync)
            {
                // Each site is cleared of the workstation before the workstation itself is
                // deleted, so no site still lists a workstation that no longer exists.
                if (workstation.SiteNames != null)
                {
                    foreach (string siteName in workstation.SiteNames)
                    {
                        // GetSite may build and cache a new SiteController for a site not yet
                        // loaded.
                        SiteController site = this.GetSite(siteName);
                        site.RemoveSiteWorkstations(new string[] { workstation.WorkstationName });
                    }
                }

                // The delete uses the stored WorkstationName rather than the argument, so the
                // exact cached key is removed.
                this.Workstations.Delete(workstation.WorkstationName);
            }
        }

        /// <summary>
        /// Adds the carrier to the service. This will add the carrier to all thelicensed sites.
        /// </summary>
        /// <param name="carrier">The carrier.</param>
        public void AddCarrier(Carrier carrier)
        {
            if (carrier == null)
            {
                // "GenericCarrier" is the parameter name reported in the error, even though the
                // argument is called carrier.
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "GenericCarrier");
            }

            // the carrier will automatically be added to allof the licensed sites once the carrier is loaded in c# service implementation
            ManagementApi.AddGenericCarrier(carrier);
            // Every site controller is dropped from the cache so each reloads with the new carrier
            // on its next access.
            this.ResetDataCache();
        }

        /// <summary>
        /// Update the carrier properties; the new value will replace the old, if available
        /// This method works for both generic a nd non-generic carriers
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier abbreviation to update; this can not be null</param>
        /// <param name="newCarrierAbbreviation">The new carrier abbrevaition, replaces the old one</param>
        /// <param name="newCarrierDescription">Optional, The new carrier description, replaces the old one</param>
        public void UpdateCarrier(string carrierAbbreviation,
                                        string newCarrierAbbreviation,
                                        string newCarrierDescription)
        {
            // Both abbreviations are required; only the description may be null or empty.
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(newCarrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "NewCarrierAbbreviation");
            }

            // The old and new abbreviation may be equal, which updates only the description.
            ManagementApi.UpdateGenericCarrier(carrierAbbreviation,
                                                                                            newCarrierAbbreviation, newCarrierDescription);

            // Cached site controllers may still hold the old abbreviation, so they are cleared.
            this.ResetDataCache();
        }

        /// <summary>
        /// Deletes the carrier and all of its services.
        /// * This only affects the data on the service.
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier abbreviation to delete</param>
        public void DeleteCarrier(string carrierAbbreviation)
        {
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            // Per the summary this removes the carrier's services as well; the site caches are
            // cleared so none keep references to them.
            ManagementApi.DeleteGenericCarrier(carrierAbbreviation);
            this.ResetDataCache();
        }

        /// <summary>
        /// Updates the carrier by the associated site; upon successful update of this method
        /// the changes are effectively saved on the service.
        /// * Once the carrier is associated with any site, it is considered as licensed
        /// and will be available to any non-home sites.
        /// Network file access error (PIM:40) - this may occur if the client cannot download
        /// the data fast enough from service. Please check the service timeout and binding settings to make sure
        /// that it is enough for the client to retrieve all the pull.
        /// </summary>
        /// <param name="siteNames">Sites to operate on</param>
        /// <param name="carrierAbbreviation">Carrier abbreviation to query</param>
        /// <param name="isActive">True if the carrier is to be enabled; false otherwise</param>
        public void UpdateSiteCarrier(string[] siteNames, string carrierAbbreviation, bool isActive)
        {
            // An empty array passes this check; only null is rejected.
            if (siteNames == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteNames");
            }

            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            // All listed sites are sent in one call; this method does not check that the names
            // exist.
            ManagementApi.UpdateCarrierStatus(siteNames, carrierAbbreviation, isActive);
            this.ResetDataCache();
        }

        /// <summary>
        /// list all the licensed carriers for the service and all its sites
        /// </summary>
        /// <returns>List of Carriers</returns>
        public List<Carrier> ListCarriers(CarrierFilterParameter[] filter)
        {
            // always filter on the licensed carriers; so add that attribute to filter
            CarrierFilterParameter p = new CarrierFilterParameter() {
                CarrierFilterAttribute = CarrierFilterAttribute.IsLicensed,
                CarrierFilterValue = bool.TrueString
            };

            // if filter is null, then use the licensed filter; if not add it to filter parameter
            // this will always list the licensed carriers
            if (filter == null)
            {
                // With no caller filter, the result is exactly the licensed carriers.
                filter = new CarrierFilterParameter[] { p };
            }

            // The caller's array is copied, so it is never changed by the added filter.
            List<CarrierFilterParameter> cList = new List<CarrierFilterParameter>(filter);
            // The licensed filter is added only when the caller gave none. A caller filter of
            // IsLicensed = false is kept as given; for example, [IsLicensed=false] returns
            // unlicensed carriers, while [CarrierAbbreviation=X] becomes [CarrierAbbreviation=X,
            // IsLicensed=true].
            if (cList.FindIndex(delegate (CarrierFilterParameter p1) {
                return p1.CarrierFilterAttribute == CarrierFilterAttribute.IsLicensed;
            }) == -1)
            {
                cList.Add(p);
            }

            // The combined filter is passed as an array; the order is the caller's entries
            // followed by any added licensed entry.
            return CarriersConfigurationServices.GetCarriers(cList.ToArray());
        }

        /// <summary>
        /// Update the Service of the carrier selected
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier abbreviation to add the service to</param>
        /// <param name="carrierServiceCode">Existing service that is to be replaced</param>
        /// <param name="newServicecode">The new service to be used</param>
        /// <param name="newServiceDescription">The new service description</param>
        /// <param name="addToAllSites">True if the service needs to be added to the carrier at all the site levels; false otherwise</param>
        public void UpdateCarrierService(string carrierAbbreviation,
            string carrierServiceCode, string newServicecode,
            string newServiceDescription, bool addToAllSites)
        {
            // The three codes are required; newServiceDescription may be null and is passed
            // through unchanged.
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(carrierServiceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierServiceCode");
            }

            if (string.IsNullOrEmpty(newServicecode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "NewServicecode");
            }

            // search for the carrier based on the carrier abbreviation
            List<Carrier> cs = CarriersConfigurationServices.GetCompanyCarriers(new CarrierFilterParameter[] { new CarrierFilterParameter {
                // The existence check uses SearchCarriers, while the duplicate check below uses
                // GetCarriers; both filter on the abbreviation alone.
                CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation, CarrierFilterValue = carrierAbbreviation }
            });

            // Only the first matching carrier, cs[0], is examined from here on.
            if (cs == null || cs.Count == 0)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, string.Format("Carrier: {0}", carrierAbbreviation));
            }

            // for the carrier selected; search the service that needs to be updated
            if (cs[0].CarrierServices == null || cs[0].CarrierServices.Length == 0)
            {
                // A carrier with no services cannot contain the service to replace, so this
                // reports the service as not found.
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, string.Format("Carrier Service: {0}", carrierServiceCode));
            }

            List<CarrierService> csList = new List<CarrierService>(cs[0].CarrierServices);
            if (csList.FindIndex(delegate (CarrierService item) {
                // Service codes are compared ignoring case, so "gnd" matches "GND".
                return string.Compare(item.ServiceCode, carrierServiceCode, true) == 0;
            }) == -1)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, string.Format("Carrier Service: {0}", carrierServiceCode));
            }

            // make sure that ithe new service does not exist for the carrier
            cs = CarriersConfigurationServices.GetCarriers(new CarrierFilterParameter[] { new CarrierFilterParameter {
                // The carrier is read a second time here for the duplicate check.
                CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation, CarrierFilterValue = carrierAbbreviation }
            });

            // if it exists then throw an exception
            if (cs != null && cs.Count > 0 && cs[0].CarrierServices != null && cs[0].CarrierServices.Length > 0)
            {
                csList = new List<CarrierService>(cs[0].CarrierServices);
                // Renaming a service to its own code, even with different case, is refused here
                // because the old code is still present in the list.
                if (csList.FindIndex(delegate (CarrierService item) {
                    return string.Compare(item.ServiceCode, newServicecode, true) == 0;
                }) > -1)
                {
                    throw ShipmentHelpers.CreateException(
                        MessageKeys.Exceptions.Management.ItemAlreadyExists, "Carrier Service", newServicecode);
                }
            }

            // The update and the optional add-to-all-sites are separate service calls. If the
            // second throws, the rename stays in effect and the cache is not reset.
            ManagementApi.UpdateCompanyCarrierServiceInformation(carrierAbbreviation,
                carrierServiceCode, newServicecode, newServiceDescription);

            // set the service for all the sites
            if (addToAllSites)
            {
                // This is only the code-based add for all sites; the service record itself was
                // already updated above.
                ManagementApi.AddGenericServiceInSites(carrierAbbreviation, newServicecode);
            }

            this.ResetDataCache();
        }

        /// <summary>
        /// Deletes the Service from the carrier selected
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier abbreviation to delete the service from</param>
        /// <param name="serviceCode">Existing service that is to be deleted</param>
        public void DeleteCarrierService(string carrierAbbreviation, string serviceCode)
        {
            // The service delete is sent directly, without the existence checks done in
            // UpdateCarrierService.
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ServiceCode");
            }

            ManagementApi.DeleteCompanyCarrierService(carrierAbbreviation, serviceCode);
            this.ResetDataCache();
        }

        /// <summary>
        /// Adds the carrier special service.
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier abbreviation to add the service to</param>
        /// <param name="serviceCode">Service to add special service to.</param>
        /// <param name="specialServiceName">Name of the special service.</param>
        public void AddCarrierSpecialService(string carrierAbbreviation, string serviceCode, string specialServiceName)
        {
            // All three names are required; no lookup is made here to confirm the carrier or
            // service exists.
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ServiceCode");
            }

            if (string.IsNullOrEmpty(specialServiceName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceName");
            }

            // The site caches are cleared afterwards so each site sees the new special service.
            ManagementApi.AddCarrierCompanySpecialServiceInformation(carrierAbbreviation, serviceCode, specialServiceName);
            this.ResetDataCache();
        }

        /// <summary>
        /// Updates the carrier special service.
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier abbreviation to add the service to</param>
        /// <param name="serviceCode">Service abbrevaition to add special service to</param>
        /// <param name="newServiceCode">New service.</param>
        /// <param name="newServiceDescription">New service description</param>
        public void UpdateCarrierSpecialService(string carrierAbbreviation,
            string serviceCode, string newServiceCode, string newServiceDescription)
        {
            // newServiceDescription may be null; the other three values are required.
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ServiceCode");
            }

            if (string.IsNullOrEmpty(newServiceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "NewServiceCode");
            }

            // This string-based overload replaces the service code. The three-argument overload
            // below takes a special service name instead.
            ManagementApi.UpdateCompanyCarrierServiceInformation(carrierAbbreviation, serviceCode,
                                                                                newServiceCode, newServiceDescription);

            this.ResetDataCache();
        }

        /// <summary>
        /// Updates the carrier special service.
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier abbreviation to add the service to</param>
        /// <param name="serviceCode">Service abbrevaition to add special service to</param>
        /// <param name="specialServiceName">Name of the special service.</param>
        public void UpdateCarrierSpecialService(string carrierAbbreviation, string serviceCode, string specialServiceName)
        {
            // This overload shares its name with the four-string one. With three strings, C#
            // overload resolution picks this one.
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ServiceCode");
            }

            if (string.IsNullOrEmpty(specialServiceName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceName");
            }

            ManagementApi.AddCarrierCompanySpecialServiceInformation(carrierAbbreviation, serviceCode,
                                                                                                          specialServiceName);

            this.ResetDataCache();
        }

        /// <summary>
        /// Adds the carrier service.
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier abbreviation to add the service to</param>
        /// <param name="service">Carrier service.</param>
        public void AddCarrierService(string carrierAbbreviation, CarrierService service)
        {
            // "GenericCarrierService" is the parameter name reported for a null service.
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (service == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "GenericCarrierService");
            }

            // This takes the whole service object, unlike the code-only AddCarrierService used by
            // UpdateCarrierService.
            ManagementApi.AddGenericCarrierService(carrierAbbreviation, service);
            this.ResetDataCache();
        }

        /// <summary>
        /// Updates the carrier service.
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier abbreviation to add the service to</param>
        /// <param name="service">Carrier service.</param>
        public void UpdateCarrierService(string carrierAbbreviation, CarrierService service)
        {
            // The carrier abbreviation picks the carrier; the service object carries the identity
            // and values to update.
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (service == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "GenericCarrierService");
            }

            CommonManagement.ManagementController.UpdateCarrierService(carrierAbbreviation, service);
            this.ResetDataCache();
        }

        /// <summary>
        /// Update the site level carrier services.
        /// Network file access error (PIM:40) - this may occur if the client cannot download
        /// the data fast enough from service. Please check the service timeout and binding settings to make sure
        /// that it is enough for the client to retrieve all the pull.
        /// </summary>
        /// <param name="siteName">Sites to operate on</param>
        /// <param name="carrierAbbreviation">Carrier abbreviation to query</param>
        /// <param name="serviceCode">Services to update</param>
        /// <param name="isActive">True if the service needs to be active; false otherwise</param>
        public void UpdateSiteCarrierService(string siteName, string carrierAbbreviation, string serviceCode, bool isActive)
        {
            // siteName is not validated here and is passed to the service unchanged, including
            // null.
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ServiceCode");
            }

            // Only one site is changed per call, unlike the array-based UpdateSiteCarrier.
            ManagementApi.UpdateCarrierServiceStatus(siteName, carrierAbbreviation,
                                                                                                serviceCode, isActive);

            this.ResetDataCache();
        }

        /// <summary>
        /// Update the service options; this will override the previously saved data
        /// </summary>
        /// <param name="siteName">Site being manipulated</param>
        /// <param name="carrierAbbreviation">Carrier abbreviation to query</param>
        /// <param name="serviceCode">Service to query</param>
        /// <param name="accountNumber">Account number to associated with the service</param>
        /// <param name="config">List of parameters to update</param>
        public void UpdateSiteCarrierServiceSettings(string siteName, string carrierAbbreviation,
                                                                string serviceCode, string accountNumber,
                                                                CarrierServiceParameter[] config)
        {
            // All four values are required; config is passed through without a null check.
            if (string.IsNullOrEmpty(siteName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }

            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(serviceCode))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ServiceCode");
            }

            if (string.IsNullOrEmpty(accountNumber))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "AccountNumber");
            }

            // Unlike the other update methods, this one does not clear the site controller cache
            // afterwards.
            ManagementApi.UpsertServiceConfiguration(siteName, carrierAbbreviation,
                            serviceCode, accountNumber, config);
        }

        /// <summary>
        /// Update the carrier special service by carrier and name of the special service such as COD, DOT or something needed
        /// by a carrier
        /// If the service does not exist, only then it would be added to the carrier.
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier abbreviation to query</param>
        /// <param name="service">The service to update</param>
        public void UpdateCarrierSpecialService(string carrierAbbreviation, CarrierSpecialService service)
        {
            // Per the summary, the service adds the special service when it does not already
            // exist.
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (service == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "GenericCarrierSpecialService");
            }

            // The object overload is chosen here because the second argument is typed
            // CarrierSpecialService.
            ManagementApi.AddGenericSpecialService(carrierAbbreviation, service);
            this.ResetDataCache();
        }


        /// <summary>
        /// Adds the name of the carrier special service.
        /// </summary>
        /// <param name="carrierAbbreviation">The carrier abbreviation.</param>
        /// <param name="specialServiceName">Name of the special service.</param>
        public void AddCarrierSpecialServiceName(string carrierAbbreviation, string specialServiceName)
        {
            // Only the name is registered for the carrier; no service code is involved.
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(specialServiceName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceName");
            }

            CommonManagement.ManagementController.AddCarrierSpecialServiceName(carrierAbbreviation, specialServiceName);
            this.ResetDataCache();
        }

        /// <summary>
        /// Update the site level carrier special service
        /// Network file access error (PIM:40) - this may occur if the client cannot download
        /// the data fast enough from service. Please check the service timeout and binding settings to make sure
        /// that it is enough for the client to retrieve all the pull.
        /// </summary>
        /// <param name="siteNames">Sites to operate on</param>
        /// <param name="carrierAbbreviation">Carrier abbreviation to query</param>
        /// <param name="specialServiceName">COD, DOT etc</param>
        /// <param name="isActive">True if the service needs to be active; false otherwise</param>
        public void UpdateSiteCarrierSpecialService(string[] siteNames, string carrierAbbreviation, string specialServiceName, bool isActive)
        {
            // Only a null array is rejected; an empty array is forwarded.
            if (siteNames == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteNames");
            }

            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (string.IsNullOrEmpty(specialServiceName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SpecialServiceName");
            }

            // The change is applied to all listed sites in one service call.
            ManagementApi.UpdateSpecialServiceStatus(siteNames, carrierAbbreviation,
                                                                specialServiceName, isActive);

            this.ResetDataCache();
        }

        /// <summary>
        /// Query the surcharge information by the carrier service
        /// </summary>
        /// <param name="carrierAbbreviation">Carrier abbreviation to query</param>
        /// <returns>Information on the fuel surcharge</returns>
        public List<FuelSurchargeRate> QueryFuelSurcharge(string carrierAbbreviation)
        {
            // No validation is done here; a null or empty abbreviation goes to the service as is.
            return ManagementApi.GetFuelSurchargeRates(carrierAbbreviation);
        }

        /// <summary>
        /// Update the site level Carrier Information; This is same as updating a site carrier and sets the
        /// active column to true/false. This replaces the previously saved information
        /// Network file access error (PIM:40) - this may occur if the client cannot download
        /// the data fast enough from service. Please check the service timeout and binding settings to make sure
        /// that it is enough for the client to retrieve all the pull.
        /// </summary>
        /// <param name="siteName">Site to operate on</param>
        /// <param name="carrierAbbreviation">Carrier abbreviation to query</param>
        /// <param name="isActive">True if the service needs to be active; false otherwise</param>
        public void UpdateSiteCarrierInformation(string siteName, string carrierAbbreviation,
                                                        bool isActive)
        {
            // A null site name becomes an empty string so the service always receives a non-null
            // value. An empty name is not rejected.
            if (siteName == null)
            {
                siteName = string.Empty;
            }

            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            // This goes through CarrierManagementController rather than ManagementController,
            // unlike the other site carrier updates.
            CarriersConfigurationServices.UpdateCarrierActiveStatus(siteName, carrierAbbreviation, isActive);
            this.ResetDataCache();
        }

        /// <summary>
        /// Search the carriers by the filter
        /// </summary>
        /// <param name="filter">Filter parameters</param>
        /// <returns>List of Carriers</returns>
        public List<Carrier> SearchCarriers(CarrierFilterParameter[] filter)
        {
            // The filter is passed through unchanged; no licensed filter is added, unlike
            // ListCarriers.
            return CarriersConfigurationServices.GetCompanyCarriers(filter);
        }

        /// <summary>
        /// Get the carriers by the filter
        /// </summary>
        /// <param name="filter">Filter parameters</param>
        /// <returns>List of Carriers</returns>
        public List<Carrier> GetCarriers(CarrierFilterParameter[] filter)
        {
            // No licensed filter is added here; callers wanting only licensed carriers use
            // ListCarriers.
            return CarriersConfigurationServices.GetCarriers(filter);
        }

        /// <summary>
        /// Get the carriers of the site by the filter
        /// </summary>
        /// <param name="siteName">Site to query</param>
        /// <param name="filter">Filter parameters</param>
        /// <returns>List of Site Carriers</returns>
        public List<SiteCarriers> GetSiteCarriers(string siteName, CarrierFilterParameter[] filter)
        {
            // Both arguments are passed through unvalidated.
            return CarriersConfigurationServices.GetSiteCarriers(siteName, filter);
        }

        #region Query Carrier

        /// <summary>
        /// Query the carrier information; this is will query all the licensed carriers
        /// </summary>
        /// <remarks>
        /// By default non-licensed carriers are not retrieved; use QueryCarrierInfo
        /// </remarks>
        /// <param name="carrierAbbreviation">Optional Carrier Abbreviation</param>
        /// <param name="carrierName">Optional Carrier Name</param>
        /// <param name="isActive">Optional True to filter by active flag; false to filter carriers that are inactive</param>
        /// <param name="isGeneric">Optional True to filter generic carriers; false to filter nongeneric carriers</param>
        /// <param name="isLicensed">Optional True to filter licensed carriers; false to filter non licensed carriers</param>
        /// <param name="startPage">Start at</param>
        /// <param name="maxRows">The maximum number of rows to retrieve</param>
        /// <returns>Pageable list of CarrierInfo</returns>
        public CarrierInfoResult FindCarrier(string carrierAbbreviation,
                                                    string carrierName,
                                                    bool? isActive,
                                                    bool? isGeneric,
                                                    bool? isLicensed,
                                                    int startPage,
                                                    int maxRows)
        {
            // Null flags leave that attribute unfiltered; paging values are not checked here.
            return CommonManagement.QueryManagementController.FindCarrier(carrierAbbreviation,
                carrierName, isActive, isGeneric, isLicensed, startPage, maxRows);
        }

        /// <summary>
        /// Query the site level carrier information
        /// </summary>
        /// <param name="siteName">Optional Site Name; if null will query for the entire service</param>
        /// <param name="carrierAbbreviation">Optional Carrier Abbreviation</param>
        /// <param name="carrierName">Optional Carrier Name</param>
        /// <param name="isActive">Optional True to filter by active flag; false to filter carriers that are inactive</param>
        /// <param name="isGeneric">Optional True to filter generic carriers; false to filter nongeneric carriers</param>
        /// <param name="isLicensed">Optional True to filter licensed carriers; false to filter non licensed carriers</param>
        /// <param name="startPage">Which page to start the look up</param>
        /// <param name="maxRows">The maximum number of rows to be retrieved</param>
        /// <returns>Pagable list of the site carriers</returns>
        public CarrierInfoResult FindSiteCarrier(string siteName,
                                                        string carrierAbbreviation,
                                                        string carrierName,
                                                        bool? isActive,
                                                        bool? isGeneric,
                                                        bool? isLicensed,
                                                        int startPage,
                                                        int maxRows)
        {
            // A null siteName is passed through; per the comment above, it queries across the
            // whole service.
            return CommonManagement.QueryManagementController.FindSiteCarrier(siteName, carrierAbbreviation,
                carrierName, isActive, isGeneric, isLicensed, startPage, maxRows);
        }
        #endregion

        #region Query Carrier Service

        /// <summary>
        /// Query the carrier services at the site level
        /// </summary>
        /// <param name="siteName">Site to query</param>
        /// <param name="carrierAbbreviation">Carrier to query</param>
        /// <param name="startPage">Which page to start the look up</param>
        /// <param name="maxRows">The maximum number of rows to be retrieved</param>
        /// <returns>List of CarrierServiceInfo in a pageable list</returns>
        public CarrierServiceInfoResult FindSiteCarrierService(string siteName,
                                                                        string carrierAbbreviation,
                                                                        int startPage,
                                                                        int maxRows)
        {
            // Only the carrier and paging values are forwarded.
            return CommonManagement.QueryManagementController.FindSiteCarrierService(carrierAbbreviation,
                                    startPage, maxRows);
        }

        /// <summary>
        /// Query the Carrier Services; defaults to only the active services
        /// </summary>
        /// <param name="carrierAbbreviation">Optional Carrier Abbreviation</param>
        /// <param name="startPage">Which page to start the look up</param>
        /// <param name="maxRows">The maximum number of rows to be retrieved</param>
        /// <returns>List of CarrierServiceInfo in a Pageable List</returns>
        public CarrierServiceInfoResult FindCarrierService(string carrierAbbreviation, int startPage, int maxRows)
        {
            // Paging values are passed through without range checks.
            return CommonManagement.QueryManagementController.FindCarrierService(carrierAbbreviation,
                startPage, maxRows);
        }

        /// <summary>
        /// Query the carrier service
        /// </summary>
        /// <param name="siteName">Optional Site Name; if null will query for the entire service</param>
        /// <param name="carrierAbbreviation">Optional Carrier Abbreviation</param>
        /// <param name="startPage">Which page to start the look up</param>
        /// <param name="maxRows">The maximum number of rows to be retrieved</param>
        /// <returns>List of carrier service info in a pageable list</returns>
        public CarrierServiceInfoResult FindCarrierServicesAtSite(string siteName,
                                                                        string carrierAbbreviation,
                                                                        int startPage,
                                                                        int maxRows)
        {
            // siteName may be null to query the whole service.
            return CommonManagement.QueryManagementController.FindCarrierServiceAtSite(siteName,
                                                        carrierAbbreviation, startPage, maxRows);
        }
        #endregion

        /// <summary>
        /// Query the information about the sites
        /// </summary>
        /// <param name="siteName">Optional Site Name</param>
        /// <param name="siteZip">Optional Zip Code to filter by</param>
        /// <param name="carrierAbbreviation">Optional Carrier Abbreviation</param>
        /// <param name="isActive">Optional True to filter by active flag; false to filter sites that are inactive</param>
        /// <param name="startPage">Which page to start the look up</param>
        /// <param name="maxRows">The maximum number of rows to be retrieved</param>
        /// <returns>List of Site Info wrapped in a pagable list</returns>
        public SiteInfoResult FindSite(string siteName, string siteZip,
                                                        string carrierAbbreviation,
                                                        bool? isActive,
                                                        int startPage,
                                                        int maxRows)
        {
            // All filters are optional and are passed through unchanged.
            return CommonManagement.QueryManagementController.FindSite(siteName, siteZip,
                                                                                carrierAbbreviation,
                                                                                isActive, startPage, maxRows);
        }

        /// <summary>
        /// Query the information about the site Account
        /// </summary>
        /// <param name="siteName">Optional Site Name</param>
        /// <param name="carrierAbbreviation">Optional Carrier Abbreviation</param>
        /// <param name="accountName">Optional Account Name</param>
        /// <param name="accountNumber">Optional Account Number</param>
        /// <param name="isActive">Optional True to filter by active flag; false to filter sites that are inactive</param>
        /// <param name="isDefault">Optional True to filter by default flag; false to filter sites that are non default</param>
        /// <param name="startPage">Which page to start the look up</param>
        /// <param name="maxRows">The maximum number of rows to be retrieved</param>
        /// <returns>List of Site Account info in a pagable list</returns>
        public SiteAccountInfoResult FindSiteAccount(string siteName, string carrierAbbreviation,
                                                        string accountName, string accountNumber,
                                                        bool? isActive, bool? isDefault,
                                                        int startPage, int maxRows)
        {
            // Both flags are nullable; null means no filtering on that flag.
            return CommonManagement.QueryManagementController.FindSiteAccount(siteName, carrierAbbreviation,
                        accountName, accountNumber,
                                                                                    isActive, isDefault,
                                                                                    startPage, maxRows);
        }

        /// <summary>
        /// Factory to create site controller
        /// </summary>
        /// <param name="key">Which site is this factory being used for; object typecast to CacheKey</param>
        /// <returns>New Site Controller</returns>
        private SiteController LoadSiteController(CacheKey key)
        {
            // The cast result is used only after the type check below confirms the key is a
            // SiteCacheKey.
            SiteCacheKey siteKey = key as SiteCacheKey;

            // DataCache passes the key as its base type, so a wrong key type fails here with a
            // clear message rather than with a null reference on siteKey.
            if (!(key is SiteCacheKey))
            {
                throw new System.InvalidCastException("CacheKey is not a valid SiteCacheKey");
            }

            // Each cache miss builds a fresh controller for that site name.
            return new SiteController(siteKey.SiteName);
        }

        /// <summary>
        /// Delete the cache for all the sites so they are reloaded again
        /// </summary>
        private void ResetDataCache()
        {
            // Only site controllers are removed; the cached workstation and peripheral controllers
            // are kept. A site missing from AllSites keeps its cached controller.
            foreach (Site site in this.AllSites)
            {
                // A new key with the same site name is used, so removal depends on SiteCacheKey
                // comparing by name.
                CacheAccessor.Remove<SiteController>(new SiteCacheKey(site.Name));
            }
        }

        #region Private Fields

        /// <summary>
        /// Workstation Cache key to load on demand only
        /// </summary>
        private readonly CacheKey workstations = new CacheKey(new string[] { "Company.Workstations" });

        /// <summary>
        /// Peripheral Cache key to load on demand only
        /// </summary>
        private readonly CacheKey peripherals = new CacheKey(new string[] { "Company.Peripherals" });

        #endregion

        /// <summary>
        /// Factory to load peripheral controller
        /// </summary>
        /// <param name="key">CacheKey must be a peripheral cache key</param>
        /// <returns>PeripheralController</returns>
        private PeripheralController LoadPeripheralController(CacheKey key)
        {
            // The key's string form must match the peripherals key, so this loader cannot be used
            // to fill the workstation entry by mistake.
            if (key == null || !key.ToString().Equals(peripherals.ToString()))
            {
                throw new ArgumentException("Invalid cache key");
            }

            // The peripheral controller shares the cached workstation controller, so peripheral
            // changes update those same Workstation objects.
            return new PeripheralController(this.Workstations);
        }

        /// <summary>
        /// Factory to Load workstation controller
        /// </summary>
        /// <param name="key">Cache Key</param>
        /// <returns>WorkstationController</returns>
        private WorkstationController LoadWorkstationController(CacheKey key)
        {
            // The same string-form check keeps this loader tied to the workstations key.
            if (key == null || !key.ToString().Equals(workstations.ToString()))
            {
                throw new ArgumentException("Invalid cache key");
            }

            // The constructor reads all workstations from the service.
            return new WorkstationController();
        }

        /// <summary>
        /// Controller for all the workstations in the company
        /// </summary>
        internal class WorkstationController
        {
            /// <summary>
            /// Workstations by their name
            /// </summary>
            private Dictionary<string, Workstation> cache;

            /// <summary>
            /// Sync synchronization
            /// </summary>
            private readonly object syncLock = new object();

            /// <summary>
            /// Loads all the workstations from the service
            /// </summary>
            internal WorkstationController()
            {
                // Keys use the default case-sensitive string comparer, so "WS1" and "ws1" are
                // different entries.
                this.cache = new Dictionary<string, Workstation>();
                // An empty filter array, not null, is passed on purpose: List returns the
                // still-empty cache for null, but sends an empty array to the service.
                foreach (Workstation workstation in this.List(new WorkstationFilterParameter[] { }))
                {
                    // Dictionary.Add throws if the service returns two workstations with the same
                    // name, and construction then fails.
                    this.cache.Add(workstation.WorkstationName, workstation);
                }
            }

            /// <summary>
            /// All the loaded workstations
            /// </summary>
            public List<Workstation> AllWorkstations
            {
                // A copy is returned, so callers cannot add or remove cache entries through it.
                // The Workstation objects themselves are shared.
                get { return new List<Workstation>(this.cache.Values); }
            }

            /// <summary>
            /// Get the workstation by its name
            /// </summary>
            /// <param name="name">Name of the workstation</param>
            /// <returns>The workstation; null if not found</returns>
            public Workstation Get(string name)
            {
                // A null name throws ArgumentNullException from the dictionary.
                if (this.cache.ContainsKey(name))
                {
                    return this.cache[name];
                }

                return null;
            }

            /// <summary>
            /// Adds the workstation to the service
            /// </summary>
            /// <param name="workstation">The workstation</param>
            public void Add(Workstation workstation)
            {
                if (workstation == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Workstation");
                }

                // The duplicate check is local and case-sensitive; the service is not asked.
                if (this.cache.ContainsKey(workstation.WorkstationName))
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemAlreadyExists, "Workstation", workstation.WorkstationName);
                }

                // The service is saved first, so a failed save leaves the cache unchanged.
                ManagementDataManager.InsertWorkstation(workstation);
                this.cache.Add(workstation.WorkstationName, workstation);
            }

            /// <summary>
            /// Updates the workstation on the service
            /// </summary>
            /// <param name="workstation">The workstation</param>
            public void Update(Workstation workstation)
            {
                if (workstation == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Workstation");
                }

                if (!this.cache.ContainsKey(workstation.WorkstationName))
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemDoesNotExist, "Workstation", workstation.WorkstationName);
                }

                // The true argument selects the update form of the save, as opposed to the insert
                // used in Add.
                ManagementDataManager.InsertWorkstation(workstation, true);
                // The cached entry is replaced with the caller's object.
                this.cache[workstation.WorkstationName] = workstation;
            }

            /// <summary>
            /// Deletes the workstation from the service
            /// </summary>
            /// <param name="workstationName">Name of the workstation</param>
            public void Delete(string workstationName)
            {
                if (string.IsNullOrEmpty(workstationName))
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "WorkstationName");
                }

                // Unknown names are ignored without contacting the service.
                if (this.cache.ContainsKey(workstationName))
                {
                    ManagementDataManager.DeleteWorkstation(workstationName);
                    this.cache.Remove(workstationName);
                }
            }

            /// <summary>
            /// List the workstations; without a filter the loaded workstations are returned
            /// </summary>
            /// <param name="filter">Filter parameters</param>
            /// <returns>List of workstations</returns>
            public List<Workstation> List(WorkstationFilterParameter[] filter)
            {
                // Null returns the cached copy; any array, even empty, queries the service and
                // bypasses the cache.
                if (filter == null)
                {
                    return this.AllWorkstations;
                }

                return ManagementDataManager.GetWorkstations(filter);
            }

            /// <summary>
            /// Adds the users to the workstation
            /// </summary>
            /// <param name="workstationName">Name of the workstation</param>
            /// <param name="userNames">Users to add</param>
            public void AddUsers(string workstationName, string[] userNames)
            {
                if (string.IsNullOrEmpty(workstationName))
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "WorkstationName");
                }

                if (userNames == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "UserNames");
                }

                // The workstation must already be cached, or no service call is made.
                if (!this.cache.ContainsKey(workstationName))
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemDoesNotExist, "Workstation", workstationName);
                }

                ManagementDataManager.AssignWorkstationUsers(workstationName, userNames);
                // The merged list is written back to the cached workstation after the service
                // accepts the users. This write is made outside syncLock, unlike RemoveUsers.
                this.cache[workstationName].UserNames = ShipmentHelpers.MergeItems<string>(this.cache[workstationName].UserNames, userNames);
            }

            /// <summary>
            /// Removes the users from the workstation
            /// </summary>
            /// <param name="workstationName">Name of the workstation</param>
            /// <param name="userNames">Users to remove</param>
            public void RemoveUsers(string workstationName, string[] userNames)
            {
                if (string.IsNullOrEmpty(workstationName))
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "WorkstationName");
                }

                if (userNames == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "UserNames");
                }

                if (!this.cache.ContainsKey(workstationName))
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemDoesNotExist, "Workstation", workstationName);
                }

                // The service call runs before the lock; only the cache edit is serialized.
                ManagementDataManager.UnassignWorkstationUsers(workstationName, userNames);

                lock (this.syncLock)
                {
                    // Each name is removed ignoring case, so removing "bob" also drops "Bob".
                    foreach (string userName in userNames)
                    {
                        this.cache[workstationName].UserNames = ShipmentHelpers.RemoveItem<string>(this.cache[workstationName].UserNames, userName,
                            delegate (string name) {
                                // userName is the loop variable; C# 5 and later give each
                                // iteration its own copy, so the delegate compares against the
                                // current name.
                                return string.Compare(name, userName, true) == 0;
                            });
                    }
                }
            }
        }

        /// <summary>
        /// Controller for all the peripherals and peripheral profiles in the company
        /// </summary>
        internal class PeripheralController
        {
            /// <summary>
            /// Workstations the peripherals are attached to
            /// </summary>
            private readonly WorkstationController workstationController;

            /// <summary>
            /// Peripheral profiles by their name
            /// </summary>
            private Dictionary<string, PeripheralProfile> profiles;

            /// <summary>
            /// Sync synchronization
            /// </summary>
            private readonly object syncLock = new object();

            /// <summary>
            /// Loads all the peripheral profiles from the service
            /// </summary>
            /// <param name="workstationController">Controller of the workstations</param>
            internal PeripheralController(WorkstationController workstationController)
            {
                // The workstation controller is kept so Add, Update and Delete can change the
                // cached Workstation objects in place.
                this.workstationController = workstationController;
                this.profiles = new Dictionary<string, PeripheralProfile>();
                // A null filter becomes an empty array in ListProfiles, so all profiles are read
                // from the service.
                foreach (PeripheralProfile profile in this.ListProfiles(null))
                {
                    // A duplicate profile name from the service makes Dictionary.Add throw, and
                    // construction fails.
                    this.profiles.Add(profile.Name, profile);
                }
            }

            /// <summary>
            /// All the loaded peripheral profiles
            /// </summary>
            public List<PeripheralProfile> Profiles
            {
                // A copy of the values is returned; the profile objects are shared with the cache.
                get { return new List<PeripheralProfile>(this.profiles.Values); }
            }

            /// <summary>
            /// Adds the peripheral to the workstations
            /// </summary>
            /// <param name="peripheral">The peripheral</param>
            /// <param name="workstationNames">Workstations to add the peripheral to</param>
            public void Add(Peripheral peripheral, string[] workstationNames)
            {
                if (peripheral == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Peripheral");
                }

                if (workstationNames == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "WorkstationNames");
                }

                // The service is saved first; workstation names not present in the cache are
                // skipped below.
                ManagementDataManager.InsertWorkstationPeripheral(peripheral, workstationNames);

                lock (this.syncLock)
                {
                    foreach (string workstationName in workstationNames)
                    {
                        Workstation workstation = this.workstationController.Get(workstationName);
                        if (workstation != null)
                        {
                            // The peripheral is appended without a duplicate check, so adding it
                            // twice lists it twice in the cache.
                            workstation.Peripherals = ShipmentHelpers.AppendItem<Peripheral>(workstation.Peripherals, peripheral);
                        }
                    }
                }
            }

            /// <summary>
            /// Updates the peripheral on the workstations
            /// </summary>
            /// <param name="peripheral">The peripheral</param>
            /// <param name="workstationNames">Workstations to update the peripheral on</param>
            public void Update(Peripheral peripheral, string[] workstationNames)
            {
                if (peripheral == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Peripheral");
                }

                if (workstationNames == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "WorkstationNames");
                }

                // The true argument selects the update form of the save.
                ManagementDataManager.InsertWorkstationPeripheral(peripheral, workstationNames, true);

                lock (this.syncLock)
                {
                    foreach (string workstationName in workstationNames)
                    {
                        Workstation workstation = this.workstationController.Get(workstationName);
                        if (workstation != null)
                        {
                            // The old entry, matched by name ignoring case, is removed and the new
                            // object appended, so it ends up last in the list.
                            workstation.Peripherals = ShipmentHelpers.RemoveItem<Peripheral>(workstation.Peripherals, peripheral,
                                delegate (Peripheral p) {
                                    return string.Compare(p.PeripheralName, peripheral.PeripheralName, true) == 0;
                                });
                            workstation.Peripherals = ShipmentHelpers.AppendItem<Peripheral>(workstation.Peripherals, peripheral);
                        }
                    }
                }
            }

            /// <summary>
            /// Deletes the peripheral from the workstations
            /// </summary>
            /// <param name="peripheralName">Name of the peripheral</param>
            /// <param name="workstationNames">Workstations to delete the peripheral from</param>
            public void Delete(string peripheralName, string[] workstationNames)
            {
                if (string.IsNullOrEmpty(peripheralName))
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PeripheralName");
                }

                if (workstationNames == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "WorkstationNames");
                }

                // The service delete covers all listed workstations, whether or not they are
                // cached.
                ManagementDataManager.DeleteWorkstationPeripheral(peripheralName, workstationNames);

                lock (this.syncLock)
                {
                    foreach (string workstationName in workstationNames)
                    {
                        Workstation workstation = this.workstationController.Get(workstationName);
                        if (workstation != null)
                        {
                            // This probe object carries only the name; removal matches by
                            // PeripheralName, ignoring case.
                            Peripheral peripheral = new Peripheral();
                            peripheral.PeripheralName = peripheralName;
                            workstation.Peripherals = ShipmentHelpers.RemoveItem<Peripheral>(workstation.Peripherals, peripheral,
                                delegate (Peripheral p) {
                                    return string.Compare(p.PeripheralName, peripheral.PeripheralName, true) == 0;
                                });
                        }
                    }
                }
            }

            /// <summary>
            /// List the peripherals by the filter
            /// </summary>
            /// <param name="filter">Filter parameters; may be null</param>
            /// <returns>List of peripherals</returns>
            public static List<Peripheral> ListPeripherals(PeripheralFilterParameter[] filter)
            {
                if (filter == null)
                {
                    // A null filter becomes an empty array, which lists every peripheral.
                    filter = new PeripheralFilterParameter[] { };
                }

                return ManagementDataManager.GetPeripherals(filter);
            }

            /// <summary>
            /// The distinct types of all the peripherals
            /// </summary>
            public static PeripheralType[] PeripheralTypes
            {
                get
                {
                    List<PeripheralType> types = new List<PeripheralType>();
                    // Every peripheral is read from the service on each access; the result is not
                    // cached.
                    foreach (Peripheral peripheral in ListPeripherals(null))
                    {
                        PeripheralType type = new PeripheralType();
                        type.TypeName = peripheral.PeripheralType;
                        // Duplicates are removed through PeripheralType equality. The order of
                        // first appearance is kept.
                        if (!types.Contains(type))
                        {
                            types.Add(type);
                        }
                    }

                    return types.ToArray();
                }
            }

            /// <summary>
            /// Adds the peripheral profile
            /// </summary>
            /// <param name="profile">The profile</param>
            public void AddProfile(PeripheralProfile profile)
            {
                if (profile == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PeripheralProfile");
                }

                // The name check is case-sensitive and local only.
                if (this.profiles.ContainsKey(profile.Name))
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemAlreadyExists, "PeripheralProfile", profile.Name);
                }

                // The service is saved before the cache so a failed save leaves the cache
                // unchanged.
                ManagementDataManager.InsertPeripheralProfile(profile);
                this.profiles.Add(profile.Name, profile);
            }

            /// <summary>
            /// Updates the peripheral profile
            /// </summary>
            /// <param name="profile">The profile</param>
            public void UpdateProfile(PeripheralProfile profile)
            {
                if (profile == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PeripheralProfile");
                }

                if (!this.profiles.ContainsKey(profile.Name))
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.ItemDoesNotExist, "PeripheralProfile", profile.Name);
                }

                // The true argument selects the update form of the save.
                ManagementDataManager.InsertPeripheralProfile(profile, true);
                this.profiles[profile.Name] = profile;
            }

            /// <summary>
            /// Deletes the peripheral profile
            /// </summary>
            /// <param name="profileName">Name of the profile</param>
            public void DeleteProfile(string profileName)
            {
                if (string.IsNullOrEmpty(profileName))
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "PeripheralProfile");
                }

                // An unknown profile is a silent no-op and the service is not called.
                if (!this.profiles.ContainsKey(profileName))
                {
                    return;
                }

                ManagementDataManager.DeletePeripheralProfile(profileName);
                this.profiles.Remove(profileName);
            }

            /// <summary>
            /// List the peripheral profiles by the filter
            /// </summary>
            /// <param name="filter">Filter parameters; may be null</param>
            /// <returns>List of peripheral profiles</returns>
            public List<PeripheralProfile> ListProfiles(ProfileFilterParameter[] filter)
            {
                if (filter == null)
                {
                    // A null filter becomes an empty array, which lists every profile.
                    filter = new ProfileFilterParameter[] { };
                }

                return ManagementDataManager.GetPeripheralProfiles(filter);
            }
        }
    }
}
