using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Web.UI.WebControls;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.Extensions.API.Requests.Ship;
using ShippingParty = WeltaZo.Web.Extensions.API.ShippingParty;

namespace WeltaZo.Web.Management
{
	public sealed class CustomerPreferenceHelper
	{
		#region Private Members

		private static readonly string dsConnection = WeltaZo.Plugins.Connections.WeltaZo;
		private static DataServices services = new DataServices();

		#endregion

		private CustomerPreferenceHelper()
		{
		}

		public static void FillCarrierList(string siteName, DropDownList list)
		{
			var optionGroupBy = SettingsHelper.Get("CarrierDropDownGrouping", "Weltazo/ClientSettings");
			list.Items.Clear();
			if ((siteName ?? string.Empty).Length > 0)
			{
				var carriers = SiteCarrierHelper.ListSiteCarrierAbbreviations(siteName);
				switch (optionGroupBy)
				{
					case "3":
						foreach (var carrier in carriers)
						{
							var item = new ListItem(carrier.Key, carrier.Key);
							// Group label is the carrier value made plural by appending "s" unless
							// it already ends in "s".
							item.Attributes["OptionGroup"] = carrier.Value.EndsWith("s") ? carrier.Value : carrier.Value + "s";
							list.Items.Add(item);
						}
						break;
					case "2":
						foreach (var carrier in carriers.OrderBy(x => x.Key))
						{
							var item = new ListItem(carrier.Key, carrier.Key);
							item.Attributes["OptionGroup"] = "Carriers";
							list.Items.Add(item);
						}
						break;
					default:
						foreach (var carrier in carriers.OrderBy(x => x.Key))
						{
							list.Items.Add(carrier.Key);
						}
						break;
				}

				var rateShops = SiteCarrierHelper.ListRateShopGroups(siteName);
				foreach (var carrier in rateShops)
				{
					var item = new ListItem(carrier, carrier);
					// Rate-shop groups are added after carriers and only get a group label when
					// carriers are grouped too.
					if (optionGroupBy == "2" || optionGroupBy == "3")
					{
						item.Attributes["OptionGroup"] = "Rate Shops";
					}
					list.Items.Add(item);
				}
			}
		}

		public static void FillServiceList(string siteName, string carrierAbbreviationOrRateShop, DropDownList list)
		{
			list.Items.Clear();
			var groups = GetRateShopGroups(siteName);
			// A rate-shop group name takes priority over a carrier abbreviation with the same
			// text.
			if (groups != null && groups.Contains(carrierAbbreviationOrRateShop))
			{
				var services = GetRateShopServices(siteName, carrierAbbreviationOrRateShop);
				// Max throws on an empty dictionary, so a group or carrier with no services fails
				// here.
				var max = services.Max(x => x.Key.Length);
				foreach (var service in services)
				{
					list.Items.Add(new ListItem
					{
						Value = service.Key,
						Text = $"{service.Key.PadRight(max + 2, '\u00A0')}{service.Value}"
					});
				}
				return;
			}

			var allServices = GetCarrierServices(siteName, carrierAbbreviationOrRateShop);
			var maxCode = allServices.Max(x => x.Key.Length);
			foreach (var service in allServices)
			{
				list.Items.Add(new ListItem
				{
					Value = service.Key,
					Text = $@"{service.Key.PadRight(maxCode + 2, '\u00A0')} {service.Value}"
				});
			}
		}

		public static List<string> GetRateShopGroups(string siteName)
		{
			return SiteCarrierHelper.ListRateShopGroups(siteName).ToList();
		}

		public static Dictionary<string, string> GetCarrierServices(string siteName, string carrierAbbreviation)
		{
			var serviceList = new Dictionary<string, string>();
			var listFrom = services.ListSiteServiceCodesBySiteCarrier(siteName, carrierAbbreviation);
			if (AppHelper.HasRows(listFrom))
			{
				foreach (DataRow row in listFrom.Tables[0].Rows)
				{
					// Codes are trimmed here but not in GetRateShopServices. A duplicate code
					// after trimming makes Add throw.
					serviceList.Add(row["SiteServiceCode"].ToString().Trim(), row["Description"].ToString());
				}
			}

			return serviceList;
		}

		public static Dictionary<string, string> GetRateShopServices(string siteName, string rateShop)
		{
			var serviceList = new Dictionary<string, string>();
			var listFrom = services.ListServicesInRateShopGroup(siteName, rateShop);
			if (AppHelper.HasRows(listFrom))
			{
				foreach (DataRow row in listFrom.Tables[0].Rows)
				{
					serviceList.Add(row["SiteServiceCode"].ToString(), row["Description"].ToString());
				}
			}

			return serviceList;
		}

		public static void Save(CustomerPreferenceItem item)
		{
			using (var con = new OleDbConnection(dsConnection))
			{
				con.Open();
				using (var cmd = new OleDbCommand("pelreto_SaveCustomerPreference", con))
				{
					cmd.CommandType = CommandType.StoredProcedure;

					cmd.Parameters.AddWithValue("@PreferenceCode", item.PreferenceCode);
					cmd.Parameters.AddWithValue("@PreferenceDesc", item.Description);
					cmd.Parameters.AddWithValue("@SiteName", item.SiteName);
					cmd.Parameters.AddWithValue("@SiteService", item.SiteServiceCode);
					cmd.Parameters.AddWithValue("@CarrierAbbreviationOrRateShopGroup", item.CarrierAbbreviationOrRateShopGroup);
					cmd.Parameters.AddWithValue("@AccountNumber", item.AccountNumber);
					cmd.Parameters.AddWithValue("@BillingType", item.BillingType.ToString());
					cmd.Parameters.AddWithValue("@BillToCompany", item.BillToCompany);
					cmd.Parameters.AddWithValue("@BillToAddress1", item.BillToAddress1);
					cmd.Parameters.AddWithValue("@BillToAddress2", item.BillToAddress2);
					cmd.Parameters.AddWithValue("@BillToCity", item.BillToCity);
					cmd.Parameters.AddWithValue("@BillToState", item.BillToState);
					cmd.Parameters.AddWithValue("@BillToZip", item.BillToZip);
					cmd.Parameters.AddWithValue("@BillToCountryName", item.BillToCountryName);
					cmd.Parameters.AddWithValue("@BillToPhoneNumber", item.BillToPhoneNumber);
					cmd.Parameters.AddWithValue("@ShipFromCompany", item.ShipFromCompany);
					cmd.Parameters.AddWithValue("@ShipFromContact", item.ShipFromContact);
					cmd.Parameters.AddWithValue("@ShipFromAddress1", item.ShipFromAddress1);
					cmd.Parameters.AddWithValue("@ShipFromAddress2", item.ShipFromAddress2);
					cmd.Parameters.AddWithValue("@ShipFromCity", item.ShipFromCity);
					cmd.Parameters.AddWithValue("@ShipFromState", item.ShipFromState);
					cmd.Parameters.AddWithValue("@ShipFromZip", item.ShipFromZip);
					cmd.Parameters.AddWithValue("@ShipFromCountryName", item.ShipFromCountryName);
					cmd.Parameters.AddWithValue("@ShipFromPhoneNumber", item.ShipFromPhoneNumber);
					cmd.Parameters.AddWithValue("@ShippingMethodSpecified", item.ShippingMethodSpecified);
					cmd.Parameters.AddWithValue("@FromAddressSpecified", item.FromAddressSpecified);
					cmd.Parameters.AddWithValue("@BillingOptionsSpecified", item.BillingOptionsSpecified);
					cmd.Parameters.AddWithValue("@BillingAddressSpecified", item.BillingAddressSpecified);
					cmd.Parameters.AddWithValue("@NotificationEmailsSpecified", item.NotificationEmailsSpecified);
					cmd.Parameters.AddWithValue("@NotificationEmails", item.NotificationEmails);
					cmd.ExecuteNonQuery();
				}
			}

			// Clears the cached preference list for the site so the change shows up on the next
			// read.
			ListOfCustomerPreference.Reset(item.SiteName);
		}

		public static void Delete(CustomerPreferenceItem item)
		{
			// OleDb binds parameters by position, so the order they are added must match the order
			// of the question marks.
			const string sql = @"
                            delete rstCustomerPreference
                                from 
	                                rstSites 
	                                inner join rstCustomerPreference on SiteId = rstCustomerPreference.Site_Id 
                                where 
	                                SiteName = ? and 
	                                PreferenceCode = ?
                                ";

			using (var con = new OleDbConnection(dsConnection))
			{
				con.Open();

				using (var cmd = new OleDbCommand(sql, con))
				{
					cmd.Parameters.AddWithValue("@SiteName", item.SiteName);
					cmd.Parameters.AddWithValue("@PreferenceCode", item.PreferenceCode);
					cmd.ExecuteNonQuery();
				}
			}

			ListOfCustomerPreference.Reset(item.SiteName);
		}

		public static CustomerPreferenceItem Get(string siteName, string preferenceCode)
		{
			// Cached for 90 seconds per site and code, so Save and Delete do not show up here
			// until the entry expires.
			var data = CacheManager.Get(new SitePreferenceCodeCacheKey(siteName, preferenceCode)
				, LoadCustomerPreferenceItem, TimeSpan.FromSeconds(90));

			return data.TotalRecords > 0 ? data.data.ElementAt(0) : null;
		}

		private static CustomerPreferenceData LoadCustomerPreferenceItem(CacheKey key)
		{
			var skey = key as SitePreferenceCodeCacheKey;
			if (skey != null)
				return GetFiltered(skey.SiteName, skey.PreferenceCode + ":id", 1, 1);
			// Any other key type yields an empty result, which Get turns into null.
			return new CustomerPreferenceData { TotalRecords = 0, data = new List<CustomerPreferenceItem>(0) };
		}

		public static CustomerPreferenceData GetFiltered(string siteName, string filterText, int firstItem, int lastItem)
		{
			var result = new CustomerPreferenceData();
			const string sql = "pelreto_FilterCustomerPreference";

			using (var con = new OleDbConnection(dsConnection))
			{
				con.Open();

				using (var cmd = new OleDbCommand(sql, con))
				{
					cmd.CommandType = CommandType.StoredProcedure;

					cmd.Parameters.AddWithValue("@siteName", siteName);
					cmd.Parameters.AddWithValue("@criteria", filterText);
					cmd.Parameters.AddWithValue("@pageBegin", firstItem);
					cmd.Parameters.AddWithValue("@pageEnd", lastItem);

					using (var reader = cmd.ExecuteReader())
					{
						var preferences = new List<CustomerPreferenceItem>();
						while (reader.Read())
						{
							var item = new CustomerPreferenceItem(reader["SiteName"].ToString(), reader["PreferenceCode"].ToString());
							item.AccountNumber = reader["BillingAccount"].ToString();
							// Unknown or empty billing types become Sender.
							item.BillingType = Convert(reader["BillingType"].ToString());
							item.BillToAddress1 = reader["BillingAddress1"].ToString();
							item.BillToAddress2 = reader["BillingAddress2"].ToString();
							item.BillToCity = reader["BillingCity"].ToString();
							item.BillToCompany = reader["BillingCompany"].ToString();
							item.BillToCountryName = reader["BillingCountryName"].ToString();
							item.BillToPhoneNumber = reader["BillingPhone"].ToString();
							item.BillToState = reader["BillingState"].ToString();
							item.BillToZip = reader["BillingZip"].ToString();
							item.CarrierAbbreviationOrRateShopGroup = reader["CarrierAbbreviationOrRateShop"].ToString();
							item.Description = reader["PreferenceDesc"].ToString();
							item.ShipFromAddress1 = reader["ShipFromAddress1"].ToString();
							item.ShipFromAddress2 = reader["ShipFromAddress2"].ToString();
							item.ShipFromCity = reader["ShipFromCity"].ToString();
							item.ShipFromCompany = reader["ShipFromCompany"].ToString();
							item.ShipFromContact = reader["ShipFromContact"].ToString();
							item.ShipFromCountryName = reader["ShipFromCountryName"].ToString();
							item.ShipFromPhoneNumber = reader["ShipFromPhone"].ToString();
							item.ShipFromState = reader["ShipFromState"].ToString();
							item.ShipFromZip = reader["ShipFromZip"].ToString();
							item.SiteServiceCode = reader["SiteServiceCode"].ToString();
							// Flags are compared as text against "True" ignoring case, so a null
							// column reads as false.
							item.ShippingMethodSpecified = reader["ShippingMethodSpecified"].ToString().Equals(true.ToString(), StringComparison.InvariantCultureIgnoreCase);
							item.FromAddressSpecified = reader["FromAddressSpecified"].ToString().Equals(true.ToString(), StringComparison.InvariantCultureIgnoreCase);
							item.BillingOptionsSpecified = reader["BillingOptionsSpecified"].ToString().Equals(true.ToString(), StringComparison.InvariantCultureIgnoreCase);
							item.BillingAddressSpecified = reader["BillingAddressSpecified"].ToString().Equals(true.ToString(), StringComparison.InvariantCultureIgnoreCase);
							item.NotificationEmailsSpecified = reader["NotificationEmailsSpecified"].ToString().Equals(true.ToString(), StringComparison.InvariantCultureIgnoreCase);
							item.NotificationEmails = reader["NotificationEmails"].ToString();
							preferences.Add(item);
						}
						// The procedure returns two result sets, the page rows and then a single
						// row with the total count. Their order must stay the same.
						reader.NextResult();
						reader.Read();
						result.TotalRecords = (int)reader["Total"];
						result.data = preferences;
					}
				}
			}
			return result;
		}

		public static IEnumerable<string> GetCodes(string siteName)
		{
			// Only preferences with at least one section flag set are listed; null flags count as
			// off.
			const string sql = @"select 
	PreferenceCode
from 
	rstSites 
	inner join rstCustomerPreference on SiteID = Site_ID and SiteName = ?
where 
	IsNull(ShippingMethodSpecified,0) = 1 or 
	IsNull(FromAddressSpecified,0) = 1  or 
	IsNull(BillingOptionsSpecified,0) = 1 or 
	IsNull(BillingAddressSpecified,0) = 1 OR
    IsNull(NotificationEmailsSpecified,0) = 1
order by 
	PreferenceCode";

			using (var con = new OleDbConnection(dsConnection))
			{
				con.Open();

				using (var cmd = new OleDbCommand(sql, con))
				{
					cmd.Parameters.AddWithValue("@SiteName", siteName);

					using (var reader = cmd.ExecuteReader())
					{
						var codeList = new List<string>();
						while (reader.Read())
						{
							codeList.Add(reader[0].ToString());
						}

						return codeList;
					}
				}
			}

		}

		public static IEnumerable<string> GetCustomerPreferenceCode(string siteName)
		{
			return GetCodes(siteName);
		}

		/// <summary>
		/// Returns Sender for null, empty or undefined names. The name match is case-sensitive.
		/// </summary>
		public static BillingTypeOptions Convert(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return BillingTypeOptions.Sender;
			}

			if (!Enum.IsDefined(typeof(BillingTypeOptions), value))
				return BillingTypeOptions.Sender;

			return (BillingTypeOptions)Enum.Parse(typeof(BillingTypeOptions), value);
		}

		public static string GetDefaultSiteCarrierAccount(string siteName, string carrierAbbreviation)
		{
			var list = services.ListSiteAccounts(siteName, carrierAbbreviation);
			if (AppHelper.HasRows(list))
			{
				foreach (DataRow row in list.Tables[0].Rows)
				{
					// bool.Parse throws on a null or non-boolean value in this column.
					if (bool.Parse(row["DefaultAccount"].ToString()))
					{
						return row["AccountNumber"].ToString();
					}
				}
			}
			// Empty when the carrier has no account marked as default.
			return string.Empty;
		}


		public static void BindToBaseClass(dsBaseClass dsBase)
		{
			if (dsBase == null) return;
			if (string.IsNullOrEmpty(dsBase.CustomerPreference)) return;
			// "--None--" is the placeholder choice, meaning no preference is applied.
			if (dsBase.CustomerPreference.Equals("--None--")) return;

			var currentCustomerPreference = Get(dsBase.SiteName, dsBase.CustomerPreference);

			if (currentCustomerPreference == null) return;

			BindToBaseClass(currentCustomerPreference, dsBase);
		}

		/// <summary>
		/// Copies only the sections whose flag is set; fields of sections that are not flagged keep
		/// their existing values.
		/// </summary>
		public static void BindToBaseClass(CustomerPreferenceItem item, dsBaseClass dsBase)
		{
			if (item == null) return;
			if (dsBase == null) return;

			if (item.BillingOptionsSpecified)
			{
				// An empty account number keeps the shipment's existing billing account.
				dsBase.BillingAccountNumber = string.IsNullOrEmpty(item.AccountNumber) ? dsBase.BillingAccountNumber : item.AccountNumber;
				dsBase.BillingType = item.BillingType;
			}

			if (item.BillingAddressSpecified)
			{
				dsBase.BillToCompany = item.BillToCompany;
				dsBase.BillToAddress1 = item.BillToAddress1;
				dsBase.BillToAddress2 = item.BillToAddress2;
				dsBase.BillToCity = item.BillToCity;
				dsBase.BillToState = item.BillToState;
				dsBase.BillToZip = item.BillToZip;
				dsBase.BillToPhone = item.BillToPhoneNumber;
				dsBase.BillToCountry = item.BillToCountryName;
				// "B" is set together with the bill-to address.
				dsBase.ReferenceType = "B";
			}

			if (item.FromAddressSpecified)
			{
				// The from address is applied only when it has a street line or a company, so an
				// empty preference does not blank out the shipment's sender.
				if (!string.IsNullOrEmpty(item.ShipFromAddress1) || !string.IsNullOrEmpty(item.ShipFromCompany))
				{
					dsBase.FromCompany = item.ShipFromCompany;
					dsBase.FromContact = item.ShipFromContact;
					dsBase.FromAddress1 = item.ShipFromAddress1;
					dsBase.FromAddress2 = item.ShipFromAddress2;
					dsBase.FromCity = item.ShipFromCity;
					dsBase.FromZip = item.ShipFromZip;
					dsBase.FromPhone = item.ShipFromPhoneNumber;
					dsBase.FromState = item.ShipFromState;
				}
			}

			if (item.ShippingMethodSpecified)
			{
				// A rate-shop group replaces the group only; carrier and service stay as they
				// were.
				if (GetRateShopGroups(dsBase.SiteName).Contains(item.CarrierAbbreviationOrRateShopGroup))
				{
					dsBase.RateShopGroup = item.CarrierAbbreviationOrRateShopGroup;
				}
				else
				{
					// A carrier is applied only together with a service, and it clears any
					// rate-shop group and uses the carrier's default account.
					if (!string.IsNullOrEmpty(item.CarrierAbbreviationOrRateShopGroup) && !string.IsNullOrEmpty(item.SiteServiceCode))
					{
						dsBase.RateShopGroup = string.Empty;
						dsBase.CarrierAbbrev = item.CarrierAbbreviationOrRateShopGroup;
						dsBase.RequestedService = item.SiteServiceCode;
						dsBase.AccountNumber = GetDefaultSiteCarrierAccount(dsBase.SiteName, dsBase.CarrierAbbrev);
					}
				}
			}
		}

		/// <summary>
		/// Like BindToBaseClass, but the ship-from fields are merged field by field, so the
		/// preference's non-empty values win.
		/// </summary>
		public static void BindToShipRequest(ShipRequest shipRequest)
		{
			if (shipRequest == null) return;
			if (string.IsNullOrWhiteSpace(shipRequest.SiteName)) return;
			if (string.IsNullOrWhiteSpace(shipRequest.PreferenceCode)) return;

			var currentCustomerPreference = Get(shipRequest.SiteName, shipRequest.PreferenceCode);

			if (currentCustomerPreference == null) return;

			if (currentCustomerPreference.BillingOptionsSpecified)
			{
				shipRequest.BillingAccountNumber = string.IsNullOrEmpty(currentCustomerPreference.AccountNumber) ? shipRequest.BillingAccountNumber : currentCustomerPreference.AccountNumber;
				shipRequest.BillingType = currentCustomerPreference.BillingType.ToString();
			}

			if (currentCustomerPreference.BillingAddressSpecified)
			{
				shipRequest.BillTo = new BillTo
				{
					CompanyName = currentCustomerPreference.BillToCompany,
					AddressLine1 = currentCustomerPreference.BillToAddress1,
					AddressLine2 = currentCustomerPreference.BillToAddress2,
					City = currentCustomerPreference.BillToCity,
					State = currentCustomerPreference.BillToState,
					PostalCode = currentCustomerPreference.BillToZip,
					PhoneNumber = currentCustomerPreference.BillToPhoneNumber,
					CountryCode = currentCustomerPreference.BillToCountryName
				};
			}

			if (currentCustomerPreference.FromAddressSpecified)
			{
				if (shipRequest.ShipFrom == null)
				{
					shipRequest.ShipFrom = new ShippingParty();
				}

				shipRequest.ShipFrom.CompanyName = FirstValue(currentCustomerPreference.ShipFromCompany, shipRequest.ShipFrom.CompanyName);
				shipRequest.ShipFrom.ContactName = FirstValue(currentCustomerPreference.ShipFromContact, shipRequest.ShipFrom.ContactName);
				shipRequest.ShipFrom.AddressLine1 = FirstValue(currentCustomerPreference.ShipFromAddress1, shipRequest.ShipFrom.AddressLine1);
				shipRequest.ShipFrom.AddressLine2 = FirstValue(currentCustomerPreference.ShipFromAddress2, shipRequest.ShipFrom.AddressLine2);
				shipRequest.ShipFrom.City = FirstValue(currentCustomerPreference.ShipFromCity, shipRequest.ShipFrom.City);
				shipRequest.ShipFrom.PostalCode = FirstValue(currentCustomerPreference.ShipFromZip, shipRequest.ShipFrom.PostalCode);
				shipRequest.ShipFrom.PhoneNumber = FirstValue(currentCustomerPreference.ShipFromPhoneNumber, shipRequest.ShipFrom.PhoneNumber);
				shipRequest.ShipFrom.State = FirstValue(currentCustomerPreference.ShipFromState, shipRequest.ShipFrom.State);
			}

			if (currentCustomerPreference.ShippingMethodSpecified)
			{
				if (GetRateShopGroups(shipRequest.SiteName).Contains(currentCustomerPreference.CarrierAbbreviationOrRateShopGroup))
				{
					// A rate-shop group name is passed in RequestedService in place of a service
					// code.
					shipRequest.RequestedService = currentCustomerPreference.CarrierAbbreviationOrRateShopGroup;
				}
				else
				{
					shipRequest.RequestedService = currentCustomerPreference.SiteServiceCode;
				}
			}
		}

		/// <summary>
		/// Returns the first non-empty value, or an empty string, never null.
		/// </summary>
		private static string FirstValue(string v1, string v2)
		{
			if (!string.IsNullOrEmpty(v1))
			{
				return v1;
			}
			if (!string.IsNullOrEmpty(v2))
			{
				return v2;
			}
			return string.Empty;
		}
	}
}
