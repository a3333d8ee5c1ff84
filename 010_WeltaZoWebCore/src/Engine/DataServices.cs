/*
 * Gives the web engine one entry point for site, carrier, service, rate-shop, workstation, report,
 * box, freight-unit and package-hold data by forwarding every call, with its arguments unchanged,
 * to a single worker object. The worker is created in the constructor and kept for the life of the
 * instance, so all calls on one DataServices go through it. No method here catches exceptions,
 * caches results or checks arguments, so failures and empty results come straight from the worker.
 * The static HasRows helper lets callers test a returned DataSet before reading its first table.
 */
using System;
using System.Data;

namespace WeltaZo.Web.Core.Engine
{
    /// <summary>
    /// Sealed and without an access modifier, so the class is internal and its public members are
    /// reachable only inside this assembly.
    /// </summary>
    sealed class DataServices
    {
        /// <summary>
        /// Declared as DataServicesWorker but always holds the Ds4DataServicesWorker made in the
        /// constructor; readonly, so it cannot be swapped after construction.
        /// </summary>
        readonly DataServicesWorker worker;

        public DataServices()
        {
            // Each DataServices instance builds its own worker; two instances do not share one.
            this.worker = new Ds4DataServicesWorker();
        }

        public string SetServerTimezoneHistory(string timezoneID)
        {
            return worker.SetServerTimezoneHistory(timezoneID);
        }

        /// <summary>
        /// The DataSet lookups below return exactly what the worker builds; pass a result to
        /// HasRows before reading Tables[0], since a DataSet may have no tables or no rows.
        /// </summary>
        public DataSet ListSites()
        {
            return worker.ListSites();
        }

        public DataSet ListSiteByName(string sSiteName)
        {
            return worker.ListSiteByName(sSiteName);
        }

        public DataSet ListServiceData(string sSiteName, string sSiteServiceCode)
        {
            return worker.ListServiceData(sSiteName, sSiteServiceCode);
        }

        public DataSet ListCarrierServiceData(string siteName, string carrierAbbreviation)
        {
            return worker.ListCarrierServiceData(siteName, carrierAbbreviation);
        }

        /// <summary>
        /// Argument order is kept as received, and all three are strings, so a caller that swaps
        /// two of them gets no compile-time error.
        /// </summary>
        public DataSet ListSiteCarrierRating(string siteName, string carrierAbbreviation, string accountNumber)
        {
            return worker.ListSiteCarrierRating(siteName, carrierAbbreviation, accountNumber);
        }

        public DataSet ListSiteCarriersByAbbreviation(string sSiteName, string sSiteCarrier)
        {
            return worker.ListSiteCarriersByAbbreviation(sSiteName, sSiteCarrier);
        }

        public DataSet ListSiteAccounts(string sSiteName, string sSiteCarrier)
        {
            return worker.ListSiteAccounts(sSiteName, sSiteCarrier);
        }

        public DataSet GetGenericCarrierAccountInfo(string siteName, string siteCarrier, string accountNumber)
        {
            return worker.GetGenericCarrierAccountInfo(siteName, siteCarrier, accountNumber);
        }

        public DataSet ListRateShopGroupCarriers(String siteName, String rateShopGroupName)
        {
            return worker.ListRateShopGroupCarriers(siteName, rateShopGroupName);
        }

        public DataSet ListRateShopGroups(string sSiteName)
        {
            return worker.ListRateShopGroups(sSiteName);
        }

        public DataSet ListRateShopGroupByName(string sSiteName, string sGroupName)
        {
            return worker.ListRateShopGroupByName(sSiteName, sGroupName);
        }

        public DataSet ListServicesInRateShopGroup(string sSiteName, string sRateShopGroup)
        {
            return worker.ListServicesInRateShopGroup(sSiteName, sRateShopGroup);
        }

        public DataSet ListSiteServiceCodesBySiteCarrier(string sSiteName, string sSiteCarrier)
        {
            return worker.ListSiteServiceCodesBySiteCarrier(sSiteName, sSiteCarrier);
        }
        /// <summary>
        /// The date range is passed on untouched; this class does not check that beginDate precedes
        /// endDate.
        /// </summary>
        public DataSet ListCloseInfo(string siteName, DateTime beginDate, DateTime endDate)
        {
            return worker.ListCloseInfo(siteName, beginDate, endDate);
        }

        public DataSet ListCountries()
        {
            return worker.ListCountries();
        }

        public DataSet ListSiteAccountDefault(string sSiteName, string sSiteCarrier)
        {
            return worker.ListSiteAccountDefault(sSiteName, sSiteCarrier);
        }

        public DataSet ListSiteGenericAccount(string SiteName, string SiteCarrier)
        {
            return worker.ListSiteGenericAccount(SiteName, SiteCarrier);
        }

        public DataSet ListSpecialServicesByShipment(string sSiteName, string sSiteServiceCode)
        {
            return worker.ListSpecialServicesByShipment(sSiteName, sSiteServiceCode);
        }

        public DataSet ListSpecialServicesByPackage(string sSiteName, string sSiteServiceCode)
        {
            return worker.ListSpecialServicesByPackage(sSiteName, sSiteServiceCode);
        }

        public DataSet ListSpecialServicesAll(string sSiteName, string sSiteServiceCode)
        {
            return worker.ListSpecialServicesAll(sSiteName, sSiteServiceCode);
        }

        public DataSet ListSpecialServiceByName(string sSiteName, string sSiteServiceCode, string sSpecialServiceName)
        {
            return worker.ListSpecialServiceByName(sSiteName, sSiteServiceCode, sSpecialServiceName);
        }

        public DataSet ListSpecialServicesAvailable(string siteName, string siteServiceCode)
        {
            return worker.ListSpecialServicesAvailable(siteName, siteServiceCode);
        }

        public DataSet ListSpecialServicesRequired(string sSiteName, string sSiteServiceCode)
        {
            return worker.ListSpecialServicesRequired(sSiteName, sSiteServiceCode);
        }

        /// <summary>
        /// Unlike its neighbours this method is internal, though with the class itself internal
        /// both reach the same callers; packageNumber is an int while the order and shipment keys
        /// are strings.
        /// </summary>
        internal DataSet ListRequiredAndMissingSpecialServices(string siteName, string siteServiceCode,
            string orderNumber, string shipmentNumber, int packageNumber)
        {
            return worker.ListRequiredAndMissingSpecialServices(siteName, siteServiceCode, 
                orderNumber, shipmentNumber, packageNumber);
        }

        public DataSet ListCarrierAbbreviationBySiteService(string sSiteName, string sSiteServiceCode)
        {
            return worker.ListCarrierAbbreviationBySiteService(sSiteName, sSiteServiceCode);
        }

        public DataSet ListCarrierAbbreviationBySite(string sSiteName)
        {
            return worker.ListCarrierAbbreviationBySite(sSiteName);
        }

        public DataSet ListFormProfileBySite(String SiteName, string PageSetupName, String WorkstationProfile)
        {
            return worker.ListFormProfileBySite(SiteName, PageSetupName, WorkstationProfile);
        }

        /// <summary>
        /// The bool comes from the worker on every call; nothing is cached, so repeated checks for
        /// the same group and view go to the worker again.
        /// </summary>
        public bool CanAccessViewName(string groupName, string viewName)
        {
            return worker.CanAccessViewName(groupName, viewName);
        }

        public DataSet ListMenuItemsByGroup(string siteName, string groupName)
        {
            return worker.ListMenuItemsByGroup(siteName, groupName);
        }

        public string GetStartFormSetting(String userName, String workstationName)
        {
            return worker.GetStartFormSetting(userName, workstationName);
        }

        public DataSet ListWorkStationsBySite(String siteName)
        {
            return worker.ListWorkStationsBySite(siteName);
        }

        public DataSet ListHistorySearchFieldsBySite(String siteName)
        {
            return worker.ListHistorySearchFieldsBySite(siteName);
        }

        public DataSet ListSpecialServiceTypes(string sSiteName, string sSiteServiceCode, string sSpecialServiceName)
        {
            return worker.ListSpecialServiceTypes(sSiteName, sSiteServiceCode, sSpecialServiceName);
        }

        /// <summary>
        /// These three queries share the site, order and shipment keys and return the worker's
        /// answer without caching, so two calls can differ if the data changes between them.
        /// </summary>
        public bool QueryIsFirstPackage(string siteName, string orderNumber, string shipmentNumber)
        {
            return worker.QueryIsFirstPackage(siteName, orderNumber, shipmentNumber);
        }

        public bool QueryAllPackagesShipped(string siteName, string orderNumber, string shipmentNumber)
        {
            return worker.QueryAllPackagesShipped(siteName, orderNumber, shipmentNumber);
        }

        public bool QueryAllPackagesRecorded(String siteName, String orderNumber, String shipmentNumber)
        {
            return worker.QueryAllPackagesRecorded(siteName, orderNumber, shipmentNumber);
        }

        /// <summary>
        /// Returns whatever int the worker reports; this class attaches no meaning to its value.
        /// </summary>
        public int AddWebPageSetup(String sSiteName, DataSet dsProperties)
        {
            return worker.AddWebPageSetup(sSiteName, dsProperties);
        }

        /// <summary>
        /// Void: success is silent and any failure can surface only as an exception from the
        /// worker.
        /// </summary>
        public void DeleteWebPageSetupForWorkstation(String siteName, String workstationName)
        {
            worker.DeleteWebPageSetupForWorkstation(siteName, workstationName);
        }

        /// <summary>
        /// shipDate, ServiceLevel and saturdayDelivery reach the worker unchanged; any date
        /// arithmetic happens there.
        /// </summary>
        public DateTime GetDeliveryDate(DateTime shipDate, int ServiceLevel, bool saturdayDelivery)
        {
            return worker.GetDeliveryDate(shipDate, ServiceLevel, saturdayDelivery);
        }

        /// <summary>
        /// Takes no site name, unlike most lookups here, so the check rests on order number,
        /// shipment number and reference type alone.
        /// </summary>
        public bool HasReferenceAddress(string orderNumber, string shipmentNumber, string referenceType)
        {
            return worker.HasReferenceAddress(orderNumber, shipmentNumber, referenceType);
        }

        public bool IsSiteServiceOrRateShopGroup(string siteName, string serviceCode)
        {
            return worker.IsSiteServiceOrRateShopGroup(siteName, serviceCode);
        }

        public DataSet GetReportSettings()
        {
            return worker.GetReportSettings();
        }

        public void AddReportSetting(String siteName, String siteServiceCode, String reportName)
        {
            worker.AddReportSetting(siteName, siteServiceCode, reportName);
        }

        /// <summary>
        /// Removal takes only an int id, while AddReportSetting takes site, service and report
        /// names.
        /// </summary>
        public void DeleteReportSetting(int id)
        {
            worker.DeleteReportSetting(id);
        }

        public DataSet GetBoxSizes(String siteName)
        {
            return worker.GetBoxSizes(siteName);
        }

        /// <summary>
        /// Length, width, height and weight are Decimal and go to the worker as given; no range or
        /// sign check is made here.
        /// </summary>
        public void AddBoxSize(String siteName, String boxName, Decimal length, Decimal width, Decimal height, Decimal weight)
        {
            worker.AddBoxSize(siteName, boxName, length, width, height, weight);
        }

        public void DeleteBoxSize(int id)
        {
            worker.DeleteBoxSize(id);
        }

        public DataSet GetFreightUnits(String siteName)
        {
            return worker.GetFreightUnits(siteName);
        }

        public DataSet LookupFreightUnits(String siteName, String lookupId)
        {
            return worker.LookupFreightUnits(siteName, lookupId);
        }

        /// <summary>
        /// Eleven values pass through in this order; length, width and height share dimUOM while
        /// weight has its own weightUOM, so each value must be given with its matching unit string.
        /// </summary>
        public void AddFreightUnit(String siteName, String unitId, String unitUOM,
           Decimal length, Decimal width, Decimal height, String dimUOM, Decimal weight, String weightUOM, String ref1, String ref2)
        {
            worker.AddFreightUnit(siteName, unitId, unitUOM,
            length, width, height, dimUOM, weight, weightUOM, ref1, ref2);
        }

        public void DeleteFreightUnit(int id)
        {
            worker.DeleteFreightUnit(id);
        }

        /// <summary>
        /// Status comes back as a string, not an enum, so callers compare against whatever text the
        /// worker produces.
        /// </summary>
        public string GetShipmentStatus(String siteName, String orderNumber, String shipmentNumber)
        {
            return worker.GetShipmentStatus(siteName, orderNumber, shipmentNumber);
        }

        public DataSet ListWorkstationsWithLabelPrinters()
        {
            return worker.ListWorkstationsWithLabelPrinters();
        }

        public DataSet ListUserSiteWorkstation(String userName)
        {
            return worker.ListUserSiteWorkstation(userName);
        }

        public DataSet ListNotYetClosed(String siteName)
        {
            return worker.ListNotYetClosed(siteName);
        }

        /// <summary>
        /// packageNumber is a String here but an int in HasMultiPdfShippingDocument and
        /// ListRequiredAndMissingSpecialServices, so callers must convert between the two forms.
        /// </summary>
        public string CheckLabelError(String siteName, String orderNumber, String shipmentNumber, String packageNumber)
        {
            return worker.CheckLabelError(siteName, orderNumber, shipmentNumber, packageNumber);
        }

        public bool HasPdfShippingDocument(string siteName, string orderNumber, string shipmentNumber)
        {
            return worker.HasPdfShippingDocument(siteName, orderNumber, shipmentNumber);
        }

        public bool HasMultiPdfShippingDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            return worker.HasMultiPdfShippingDocument(siteName, orderNumber, shipmentNumber, packageNumber);
        }

        public DataSet ListUsersBySite(String siteName)
        {
            return worker.ListUsersBySite(siteName);
        }

        /// <summary>
        /// Despite the Has prefix this returns a String, not a bool, so callers must interpret the
        /// text themselves.
        /// </summary>
        public String HasUserAddressBook(String userName)
        {
            return worker.HasUserAddressBook(userName);
        }

        public string GetSiteWorkstationClientManagerPort(string siteName, string workstationName)
        {
            return worker.GetSiteWorkstationClientManagerPort(siteName, workstationName);
        }

        /// <summary>
        /// Also returns a String for what is named a count; parse it if a number is needed.
        /// </summary>
        public string GetUABCountByName(String userName)
        {
            return worker.GetUABCountByName(userName);
        }

        /// <summary>
        /// JsonArrayString is handed over as raw text; nothing here parses or validates the JSON,
        /// and action is likewise passed through unchecked.
        /// </summary>
        public bool SavePackageContentsHold(String action, string siteName, string orderNumber, string shipmentNumber, string JsonArrayString)
        {
            return worker.SavePackageContentsHold(action, siteName, orderNumber, shipmentNumber, JsonArrayString);
        }

        /// <summary>
        /// Omitting the argument uses 30; for example CleanPackageContentsHold() and
        /// CleanPackageContentsHold(30) send the same value to the worker.
        /// </summary>
        public bool CleanPackageContentsHold(int deleteDaysOlderThan = 30)
        {
            return worker.CleanPackageContentsHold(deleteDaysOlderThan);
        }

        /// <summary>
        /// Returns a list of dictionaries rather than a DataSet, so HasRows does not apply; test
        /// the list for null or a zero Count instead.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>> GetPackageContentsHold(string siteName, string orderNumber, string shipmentNumber)
        {
            return worker.GetPackageContentsHold(siteName, orderNumber, shipmentNumber);
        }

        /// <summary>
        /// True only when the DataSet is non-null, has at least one table and that first table has
        /// a row. Only Tables[0] is checked: a DataSet whose first table is empty but whose second
        /// table has rows gives false.
        /// </summary>
        internal static bool HasRows(DataSet ds)
        {
            if (ds == null) return false;
            if (ds.Tables.Count == 0) return false;
            return ds.Tables[0].Rows.Count > 0;
        }
    }
}
