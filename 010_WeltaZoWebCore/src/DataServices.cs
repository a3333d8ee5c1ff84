/*
 * Web-layer facade over the engine's data services. Nearly every method hands its arguments to one
 * Engine.DataServices instance and returns its DataSet, flag or string unchanged. A few add logic
 * of their own. The menu lookup swaps an empty CSR result for the User group's items, and the
 * user-workstation lookup rejects a missing user name. The freight-unit methods turn the first
 * table of a returned DataSet into FreightUnit objects, reading zero for any null or non-decimal
 * number. The freight-unit queries are exposed both as raw DataSets and as mapped objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Core.Engine;

namespace WeltaZo.Web.Core
{
	public class DataServices
	{
		/// <summary>
		/// Created once per DataServices object and reused by every method below.
		/// </summary>
		private Engine.DataServices dataServices = new Engine.DataServices();

		public DataServices() { }

		public string SetServerTimezoneHistory(string timezoneID)
		{
			return dataServices.SetServerTimezoneHistory(timezoneID);
		}

		public DataSet ListSites()
		{
			return dataServices.ListSites();
		}

		public DataSet ListSiteByName(string siteName)
		{
			return dataServices.ListSiteByName(siteName);
		}

		public bool QueryIsFirstPackage(string siteName, string orderNumber, string shipmentNumber)
		{
			return dataServices.QueryIsFirstPackage(siteName, orderNumber, shipmentNumber);
		}

		public bool QueryAllPackagesShipped(string siteName, string orderNumber, string shipmentNumber)
		{
			return dataServices.QueryAllPackagesShipped(siteName, orderNumber, shipmentNumber);
		}

		public DataSet ListSiteAccounts(string siteName, string siteCarrier)
		{
			return dataServices.ListSiteAccounts(siteName, siteCarrier);
		}

		public DataSet GetGenericCarrierAccountInfo(string siteName, string siteCarrier, string accountNumber)
		{
			return dataServices.GetGenericCarrierAccountInfo(siteName, siteCarrier, accountNumber);
		}

		public DataSet ListServiceData(string siteName, string siteServiceCode)
		{
			return dataServices.ListServiceData(siteName, siteServiceCode);
		}

		public DataSet ListCarrierServiceData(string siteName, string carrierAbbreviation)
		{
			return dataServices.ListCarrierServiceData(siteName, carrierAbbreviation);
		}

		public DataSet ListRateShopGroupCarriers(string siteName, string rateShopGroupName)
		{
			return dataServices.ListRateShopGroupCarriers(siteName, rateShopGroupName);
		}

		public DataSet ListRateShopGroups(string siteName)
		{
			return dataServices.ListRateShopGroups(siteName);
		}

		/// <summary>
		/// No date arithmetic happens here; shipDate, service level and the Saturday flag go to the
		/// engine as given.
		/// </summary>
		public DateTime GetDeliveryDate(DateTime shipDate, Int32 ServiceLevel, bool saturdayDelivery)
		{
			return dataServices.GetDeliveryDate(shipDate, ServiceLevel, saturdayDelivery);
		}

		public DataSet ListRateShopGroupByName(string siteName, string groupName)
		{
			return dataServices.ListRateShopGroupByName(siteName, groupName);
		}

		public DataSet ListServicesInRateShopGroup(string siteName, string rateShopGroup)
		{
			return dataServices.ListServicesInRateShopGroup(siteName, rateShopGroup);
		}

		public DataSet ListSiteServiceCodesBySiteCarrier(string siteName, string siteCarrier)
		{
			return dataServices.ListSiteServiceCodesBySiteCarrier(siteName, siteCarrier);
		}

		public DataSet ListCloseInfo(string siteName, DateTime beginDate, DateTime endDate)
		{
			return dataServices.ListCloseInfo(siteName, beginDate, endDate);
		}

		public DataSet ListNotYetClosed(string siteName)
		{
			return dataServices.ListNotYetClosed(siteName);
		}

		public DataSet ListCountries()
		{
			return dataServices.ListCountries();
		}

		public DataSet ListSiteAccountDefault(string siteName, string siteCarrier)
		{
			return dataServices.ListSiteAccountDefault(siteName, siteCarrier);
		}

		public DataSet ListSiteGenericAccount(string siteName, string siteCarrier)
		{
			return dataServices.ListSiteGenericAccount(siteName, siteCarrier);
		}

		public DataSet ListSpecialServicesByShipment(string siteName, string siteServiceCode)
		{
			return dataServices.ListSpecialServicesByShipment(siteName, siteServiceCode);
		}

		public DataSet ListSpecialServicesByPackage(string siteName, string siteServiceCode)
		{
			return dataServices.ListSpecialServicesByPackage(siteName, siteServiceCode);
		}

		public DataSet ListSpecialServicesAll(string siteName, string siteServiceCode)
		{
			return dataServices.ListSpecialServicesAll(siteName, siteServiceCode);
		}

		public DataSet ListSpecialServiceByName(string siteName, string siteServiceCode, string specialServiceName)
		{
			return dataServices.ListSpecialServiceByName(siteName, siteServiceCode, specialServiceName);
		}

		public DataSet ListSpecialServicesAvailable(string siteName, string siteServiceCode)
		{
			return dataServices.ListSpecialServicesAvailable(siteName, siteServiceCode);
		}

		public DataSet ListSpecialServicesRequired(string siteName, string siteServiceCode)
		{
			return dataServices.ListSpecialServicesRequired(siteName, siteServiceCode);
		}

		public DataSet ListCarrierAbbreviationBySiteService(string siteName, string siteServiceCode)
		{
			return dataServices.ListCarrierAbbreviationBySiteService(siteName, siteServiceCode);
		}

		public DataSet ListCarrierAbbreviationBySite(string siteName)
		{
			return dataServices.ListCarrierAbbreviationBySite(siteName);
		}
		/// <summary>
		/// All three filters pass straight through; nothing here checks them for null or empty.
		/// </summary>
		public DataSet ListFormProfileBySite(string siteName, string pageSetupName, string workstationProfile)
		{
			return dataServices.ListFormProfileBySite(siteName, pageSetupName, workstationProfile);
		}

		public bool CanAccessViewName(string groupName, string viewName)
		{
			return dataServices.CanAccessViewName(groupName, viewName);
		}

		public DataSet ListMenuItemsByGroup(string siteName, string groupName)
		{

			// The group's own items are fetched first for every group; only for CSR may a second
			// query replace them.
			var ds = dataServices.ListMenuItemsByGroup(siteName, groupName);

			// if the user is CSR, then if the CSR does not have access to anything then return 
			// the User's dataset instead, which should be set for all sites at installation...

			if(groupName.Equals("CSR", StringComparison.InvariantCultureIgnoreCase))
			{
				// if the CSR group does not have permission to view anything, then return the 
				// user group's menu items - should be set for all sites at install
				if((ds == null)
					|| (ds.Tables.Count == 0)
					|| (ds.Tables[0].Rows.Count == 0))
				{
					// The User result is returned as is, even if it is empty too.
					return dataServices.ListMenuItemsByGroup(siteName, "User");
				}

				// otherwise just return the CSR dataset
				return ds;
			}

			// Non-CSR groups get the first result unchanged, including null or empty.
			return ds;
		}

		public string GetStartFormSetting(string userName, string workstationName)
		{
			return dataServices.GetStartFormSetting(userName, workstationName);
		}

		public DataSet ListWorkStationsBySite(string siteName)
		{
			return dataServices.ListWorkStationsBySite(siteName);
		}
		
		// History Search modifications
		public DataSet ListHistorySearchFieldsBySite(string siteName)
		{
			// returns a list of site property fields for use in history search
			return dataServices.ListHistorySearchFieldsBySite(siteName);
		}

		/// <summary>
		/// The integer is whatever the engine returns for the saved setup.
		/// </summary>
		public int AddWebPageSetup(string siteName, DataSet dsProperties)
		{
			return dataServices.AddWebPageSetup(siteName, dsProperties);
		}

		public void DeleteWebPageSetupForWorkstation(string siteName, string workstationName)
		{
			dataServices.DeleteWebPageSetupForWorkstation(siteName, workstationName);
		}

		public DataSet ListSiteCarrierRating(string siteName, string carrierAbbreviation, string accountNumber)
		{
			return dataServices.ListSiteCarrierRating(siteName, carrierAbbreviation, accountNumber);
		}

		public DataSet ListWorkstationsWithLabelPrinters()
		{
			return dataServices.ListWorkstationsWithLabelPrinters();
		}

		public DataSet ListUserSiteWorkstation(string userName)
		{
			// Null and empty names both raise ArgumentNullException, reporting "UserName", before
			// any database call.
			if(string.IsNullOrEmpty(userName))
			{
				throw new ArgumentNullException("UserName");
			}
			return dataServices.ListUserSiteWorkstation(userName);
		}

		public DataSet GetBoxSizes(string siteName)
		{
			return dataServices.GetBoxSizes(siteName);
		}

		public void AddBoxSize(string siteName, string boxName, decimal length, decimal width, decimal height, decimal weight)
		{
			dataServices.AddBoxSize(siteName, boxName, length, width, height, weight);
		}

		public void DeleteBoxSize(int id)
		{
			dataServices.DeleteBoxSize(id);
		}

		public IEnumerable<FreightUnit> ListFreightUnits(string siteName)
		{
			// The engine's DataSet is disposed when the method returns, but the list keeps copied
			// string and decimal values, so it remains usable.
			using(var data = dataServices.GetFreightUnits(siteName))
			{
				List<FreightUnit> units = new List<FreightUnit>();
				// A null DataSet or one with no tables gives an empty list, not null.
				if(data != null && data.Tables.Count > 0)
				{
					// Only the first table is read, one FreightUnit per row in row order.
					for(int i = 0; i < data.Tables[0].Rows.Count; i++)
					{
						// Text columns go through ToString, so DBNull becomes an empty string.
						// Numeric columns use an as-cast, so DBNull or a non-decimal type becomes
						// 0. For example, a DimLength of DBNull gives 0m, and a stored decimal
						// 12.5 gives 12.5m. A missing column throws ArgumentException.
						FreightUnit unit = new FreightUnit
						{
							UnitId = data.Tables[0].Rows[i]["UnitID"].ToString(),
							UnitUOM = data.Tables[0].Rows[i]["UnitUOM"].ToString(),
							DimLength = (data.Tables[0].Rows[i]["DimLength"] as Decimal?).GetValueOrDefault(),
							DimWidth = (data.Tables[0].Rows[i]["DimWidth"] as Decimal?).GetValueOrDefault(),
							DimHeight = (data.Tables[0].Rows[i]["DimHeight"] as Decimal?).GetValueOrDefault(),
							DimUOM = data.Tables[0].Rows[i]["DimUOM"].ToString(),
							Weight = (data.Tables[0].Rows[i]["Weight"] as Decimal?).GetValueOrDefault(),
							WeightUOM = data.Tables[0].Rows[i]["WeightUOM"].ToString(),
							Ref1 = data.Tables[0].Rows[i]["Ref1"].ToString(),
							Ref2 = data.Tables[0].Rows[i]["Ref2"].ToString()
						};
						units.Add(unit);
					}
				}
				return units;
			}
		}

		public FreightUnit LookupFreightUnit(string siteName, string lookupId)
		{
			using(var data = dataServices.LookupFreightUnits(siteName, lookupId))
			{
				// With no DataSet, no table or no rows the method returns null; when several rows
				// match, only the first is used.
				if(data != null && data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
				{
					// Same column mapping as ListFreightUnits, so DBNull text becomes an empty
					// string and DBNull numbers become 0.
					FreightUnit unit = new FreightUnit
					{
						UnitId = data.Tables[0].Rows[0]["UnitID"].ToString(),
						UnitUOM = data.Tables[0].Rows[0]["UnitUOM"].ToString(),
						DimLength = (data.Tables[0].Rows[0]["DimLength"] as Decimal?).GetValueOrDefault(),
						DimWidth = (data.Tables[0].Rows[0]["DimWidth"] as Decimal?).GetValueOrDefault(),
						DimHeight = (data.Tables[0].Rows[0]["DimHeight"] as Decimal?).GetValueOrDefault(),
						DimUOM = data.Tables[0].Rows[0]["DimUOM"].ToString(),
						Weight = (data.Tables[0].Rows[0]["Weight"] as Decimal?).GetValueOrDefault(),
						WeightUOM = data.Tables[0].Rows[0]["WeightUOM"].ToString(),
						Ref1 = data.Tables[0].Rows[0]["Ref1"].ToString(),
						Ref2 = data.Tables[0].Rows[0]["Ref2"].ToString()
					};
					return unit;
				}
			}
			return null;
		}

		/// <summary>
		/// Unlike ListFreightUnits, the DataSet is handed to the caller undisposed.
		/// </summary>
		public DataSet GetFreightUnits(string siteName)
		{
			return dataServices.GetFreightUnits(siteName);
		}

		public DataSet LookupFreightUnits(string siteName, string lookupId)
		{
			return dataServices.LookupFreightUnits(siteName, lookupId);
		}

		/// <summary>
		/// Forwards to the engine's AddFreightUnit with the arguments in the same order; nothing is
		/// returned.
		/// </summary>
		public void AddGetFreightUnit(string siteName, string unitId, string unitUOM, decimal length, decimal width, decimal height, string dimUOM, decimal weight, string weightUOM, string ref1, string ref2)
		{
			dataServices.AddFreightUnit(siteName, unitId, unitUOM, length, width, height, dimUOM, weight, weightUOM, ref1, ref2);
		}

		public void DeleteFreightUnit(int id)
		{
			dataServices.DeleteFreightUnit(id);
		}

		public bool HasPdfShippingDocument(string siteName, string orderNumber, string shipmentNumber)
		{
			return dataServices.HasPdfShippingDocument(siteName, orderNumber, shipmentNumber);
		}

		public bool HasMultiPdfShippingDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
		{
			return dataServices.HasMultiPdfShippingDocument(siteName, orderNumber, shipmentNumber, packageNumber);
		}

		public DataSet ListUsersBySite(string siteName)
		{
			return dataServices.ListUsersBySite(siteName);
		}

		public string HasUserAddressBook(string userName)
		{
			return dataServices.HasUserAddressBook(userName);
		}

		/// <summary>
		/// The port comes back as the engine's string, unparsed.
		/// </summary>
		public string GetSiteWorkstationClientManagerPort(string siteName, string workstationName)
		{
			return dataServices.GetSiteWorkstationClientManagerPort(siteName, workstationName);
		}

		public string GetUABCountByName(string userName)
		{
			return dataServices.GetUABCountByName(userName);
		}

		/// <summary>
		/// The JSON array text is forwarded as is; nothing here parses or validates it.
		/// </summary>
		public bool SavePackageContentsHold(string action, string siteName, string orderNumber, string shipmentNumber, string JsonArrayString)
		{
			return dataServices.SavePackageContentsHold(action, siteName, orderNumber, shipmentNumber, JsonArrayString);
		}

		/// <summary>
		/// The day count defaults to 30 when omitted and is passed unchanged.
		/// </summary>
		public bool CleanPackageContentsHold(int deleteDaysOlderThan = 30)
		{
			return dataServices.CleanPackageContentsHold(deleteDaysOlderThan);
		}

		/// <summary>
		/// Each dictionary is returned exactly as the engine built it.
		/// </summary>
		public List<Dictionary<string, Object>> GetPackageContentsHold(string siteName, string orderNumber, string shipmentNumber)
		{
			return dataServices.GetPackageContentsHold(siteName, orderNumber, shipmentNumber);
		}
	}
}
