/*
 * Holds a fixed catalogue of management settings whose values must come from a closed list of
 * choices, and turns a list into ListItems for web controls. Each setting name maps to an ordered
 * list of pairs: the key is the value that is stored, and the value is the text that is displayed.
 * The static constructor fills the dictionary through Init before first use, and HasListOfOptions
 * refills it if it is ever found empty. GetListOfOptions and both GetBindableListOfOptions
 * overloads all read through HasListOfOptions, so every lookup sees a filled dictionary.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Management
{
    public sealed class SettingsWithListOfOptions
    {
        static SettingsWithListOfOptions()
        {
            mapping = new Dictionary<string, List<KeyValuePair<string, string>>>();

            Init();
        }

        /// <summary>
        /// Uses the default string comparer, so setting names are matched case-sensitively:
        /// "quickrate" does not find the QuickRate list.
        /// </summary>
        private static Dictionary<string, List<KeyValuePair<string, string>>> mapping;

        #region SettingsWithListOfOptions

        /// <summary>
        /// The only constructor is private, so the class cannot be instantiated and all access goes
        /// through the static members.
        /// </summary>
        private SettingsWithListOfOptions()
        {
        }

        public static bool HasListOfOptions(string name)
        {
            // Rebuilds the whole catalogue if the dictionary is null or empty, so later lookups
            // always have the built-in lists. The name passed in must not be null, because
            // Dictionary.ContainsKey rejects a null key.
            if (mapping == null || mapping.Count == 0)
            {
                Init();
            }
            return mapping.ContainsKey(name);
        }

        public static List<KeyValuePair<string, string>> GetListOfOptions(string name)
        {
            if (HasListOfOptions(name))
            {
                // Returns the stored list instance itself, so any change a caller makes to it is
                // seen by every later caller.
                return mapping[name];
            }
            // An unknown setting name gives null. The bindable overloads turn that null into an
            // empty list.
            return null;
        }

        public static List<ListItem> GetBindableListOfOptions(string name, string currentValue)
        {
            // For example, ("QuickRate", "Hide") gives two items, Show and Hide, with only Hide
            // selected.
            return GetBindableListOfOptions(GetListOfOptions(name), currentValue);
        }

        public static List<ListItem> GetBindableListOfOptions(List<KeyValuePair<string, string>> items, string currentValue)
        {
            var result = new List<ListItem>();
            if (items != null)
            {
                foreach (var item in items)
                {
                    // ListItem takes the display text first and the stored value second, so the
                    // pair's Value becomes the visible text and its Key becomes the item value.
                    var li = new ListItem(item.Value, item.Key);
                    // Uses an exact, case-sensitive match on the stored key. A null or empty
                    // current value selects nothing, and so does a value that is not in the list,
                    // such as "hide".
                    if (!string.IsNullOrEmpty(currentValue) && item.Key.Equals(currentValue))
                    {
                        li.Selected = true;
                    }
                    result.Add(li);
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Replaces the dictionary with a new one and adds each setting exactly once.
        /// Dictionary.Add throws on a repeated name, so any new setting needs a name that is not
        /// yet used.
        /// </summary>
        private static void Init()
        {
            mapping = new Dictionary<string, List<KeyValuePair<string, string>>>();

            //-------------------------------------
            // Shipments
            //
            #region Shipments
            var afterLookupNextField = new List<KeyValuePair<string, string>>();
            // For this list, the keys are control or field identifiers and the values are readable
            // names.
            afterLookupNextField.Add(new KeyValuePair<string, string>("OrderNumber", "Order Number"));
            afterLookupNextField.Add(new KeyValuePair<string, string>("ShipmentNumber", "Shipment Number"));
            afterLookupNextField.Add(new KeyValuePair<string, string>("txtWeight", "Package Weight"));
            afterLookupNextField.Add(new KeyValuePair<string, string>("txtTotalPackages", "Package Count"));
            afterLookupNextField.Add(new KeyValuePair<string, string>("txtLength", "Package Dimensions"));
            afterLookupNextField.Add(new KeyValuePair<string, string>("ShipButton", "Ship Button"));
            afterLookupNextField.Add(new KeyValuePair<string, string>("ddlBoxSizes", "Box Size"));
            mapping.Add("AfterLookupNextField", afterLookupNextField);

            var quickRate = new List<KeyValuePair<string, string>>();
            quickRate.Add(new KeyValuePair<string, string>("Show", "Show"));
            quickRate.Add(new KeyValuePair<string, string>("Hide", "Hide"));
            mapping.Add("QuickRate", quickRate);

            var recentShipmentsTemplate = new List<KeyValuePair<string, string>>();
            // The list order, not the numeric key, sets the display order: "5" (Simple Plus) is
            // shown second, while "4" comes last.
            recentShipmentsTemplate.Add(new KeyValuePair<string, string>("1", "Simple"));
            recentShipmentsTemplate.Add(new KeyValuePair<string, string>("5", "Simple Plus"));
            recentShipmentsTemplate.Add(new KeyValuePair<string, string>("2", "Advanced (Pub only)"));
            recentShipmentsTemplate.Add(new KeyValuePair<string, string>("3", "Advanced (Neg only)"));
            recentShipmentsTemplate.Add(new KeyValuePair<string, string>("4", "Advanced"));
            mapping.Add("RecentShipmentsTemplate", recentShipmentsTemplate);

            var carrierDropDownGrouping = new List<KeyValuePair<string, string>>();
            // Stored values here are numeric strings from "1" to "3"; only the text changes from
            // one grouping to the next.
            carrierDropDownGrouping.Add(new KeyValuePair<string, string>("1", "Simple"));
            carrierDropDownGrouping.Add(new KeyValuePair<string, string>("2", "Carriers, Rate Shops"));
            carrierDropDownGrouping.Add(new KeyValuePair<string, string>("3", "Standard, Generic, Rate Shops"));
            mapping.Add("CarrierDropDownGrouping", carrierDropDownGrouping);
            #endregion

            //-------------------------------------
            // ShipTo / BillTo
            //
            #region ShipTo / BillTo
            var customerPreferenceAutoMap = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("1", "CustomerPreference"),
                new KeyValuePair<string, string>("2", "ShipToCustomer"),
                new KeyValuePair<string, string>("3", "FromCompany"),
                new KeyValuePair<string, string>("4", "ShipToCustomer, FromCompany"),
                new KeyValuePair<string, string>("5", "FromCompany, ShipToCustomer")
            };
            // The display text names the mapping sources, in the order given, behind each numeric
            // key from "1" to "5".
            mapping.Add("CustomerPreferenceAutoMap", customerPreferenceAutoMap);
            #endregion

            //-------------------------------------
            // Carrier Setup
            //
            #region Carrier Setup
            var shipmentNumberWhenEmpty = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("Option1", "Leave Empty"),
                new KeyValuePair<string, string>("Option2", "0"),
                new KeyValuePair<string, string>("Option3", "1"),
                new KeyValuePair<string, string>("Option4", "OrderNumber")
            };
            // The stored values are Option1 to Option4, not the shown text, so choosing "0" stores
            // Option2.
            mapping.Add("ShipmentNumberWhenEmpty", shipmentNumberWhenEmpty);
            #endregion

            //-------------------------------------
            // Administration - BoxSizes
            //
            #region Administration - BoxSizes
            var boxSizesSort = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("Name", "Box Name"),
                new KeyValuePair<string, string>("Dimensions", "Dimensions")
            };
            // This sort choice stores either Name or Dimensions.
            mapping.Add("BoxSizesSort", boxSizesSort);
            #endregion

            //-------------------------------------
            // Address Book - Address Formatting
            //
            #region Address Book - Address Formatting
            var referenceAddressFormValidation = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("None", "None"),
                new KeyValuePair<string, string>("Standard", "Standard")
            };
            // Stores either None or Standard, and the display text matches the stored value.
            mapping.Add("ReferenceAddressFormValidation", referenceAddressFormValidation);
            #endregion

            //-------------------------------------
            // Carrier Preferences - FreightUnitIdMode
            //
            #region Carrier Preferences - FreightUnitIdMode
            var freightUnitIdMode = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("01", "Manual"),
                new KeyValuePair<string, string>("02", "Counter"),
                new KeyValuePair<string, string>("03", "Alpha"),
                new KeyValuePair<string, string>("04", "Assigned")
            };
            // The keys keep a leading zero, so a stored value of "1" selects nothing; it must be
            // "01".
            mapping.Add("FreightUnitIdMode", freightUnitIdMode);
            #endregion

            //-------------------------------------
            // AddressBookLookupMaxResults (values are prime numbers)
            //
            #region AddressBookLookupMaxResults
            var locs = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("5", "5"),
                new KeyValuePair<string, string>("7", "7"),
                new KeyValuePair<string, string>("11", "11"),
                new KeyValuePair<string, string>("13", "13"),
                new KeyValuePair<string, string>("17", "17"),
                new KeyValuePair<string, string>("19", "19"),
                new KeyValuePair<string, string>("23", "23"),
                new KeyValuePair<string, string>("29", "29"),
                new KeyValuePair<string, string>("31", "31"),
                new KeyValuePair<string, string>("37", "37"),
                new KeyValuePair<string, string>("41", "41"),
                new KeyValuePair<string, string>("43", "43"),
                new KeyValuePair<string, string>("47", "47"),
                new KeyValuePair<string, string>("53", "53"),
                new KeyValuePair<string, string>("59", "59")
            };
            // The key and the text are the same number string, so the stored value is the limit
            // itself, for example "13".
            mapping.Add("AddressBookLookupMaxResults", locs);
            #endregion

            //-------------------------------------
            // Tools - UseDsClientManagerForHostType
            //
            #region Tools - UseDsClientManagerForHostType
            var UseDsClientManagerForHostType = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("Sample", "Sample"),
                new KeyValuePair<string, string>("Sage50", "Sage50"),
                new KeyValuePair<string, string>("CustomHost", "Custom Host"),
                new KeyValuePair<string, string>("Dorveren", "Dorveren"),
            };
            // The stored keys have no spaces; only CustomHost has display text that differs from
            // its key.
            mapping.Add("UseDsClientManagerForHostType", UseDsClientManagerForHostType);
            #endregion

            // Added inline without a local variable. It stores either Standard or Packing.
            mapping.Add("PackageContentsMode", new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Standard", "Standard"),
                new KeyValuePair<string, string>("Packing", "Packing")
            });
        }
    }
}
