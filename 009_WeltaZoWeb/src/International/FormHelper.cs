/*
 * Static helpers for the International pages that move values between server controls and stored
 * settings. GetKeyFromControlId turns a control ID into a settings key by stripping a type prefix.
 * That key drives tooltips from the shipment descriptions, the loading of per-site, per-carrier
 * defaults into controls, and the saving of control values back as defaults. Loading and saving
 * use matching rules: drop-downs select by value and then by text, and check boxes store bool
 * strings. Other helpers parse integers with fallbacks, turn two- or three-letter country codes
 * into names, and find or create package commodity rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Login;
using WeltaZo.Plugins.Settings;
using WeltaZo.Plugins.Utilities;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Core;

namespace WeltaZo.Web.International
{
    internal sealed class FormHelper
    {
        /// <summary>
        /// Process-wide cache that the first SetToolTips call fills. If GetDescriptions returns
        /// nothing, the cache stays empty and the load is tried again on the next call.
        /// </summary>
        static Dictionary<string, string> toolTipMap = new Dictionary<string, string>();

        static void LoadToolTips()
        {
            toolTipMap = WeltaZo.Plugins.Settings.Descriptions.GetDescriptions(WeltaZo.Plugins.Settings.ObjectType.Shipment);
        }


        /// <summary>
        /// Visits only controls directly in the collection, not their children. A control whose key
        /// has a description, such as "tbx_Weight" mapping to "Weight", gets that text as its
        /// tooltip; other controls keep theirs.
        /// </summary>
        public static void SetToolTips(ControlCollection controls)
        {
            if (controls == null)
            {
                return;
            }
            if (toolTipMap.Count == 0)
            {
                LoadToolTips();
            }
            foreach (object obj in controls)
            {
                var control = obj as WebControl;
                if (control != null)
                {
                    var key = FormHelper.GetKeyFromControlId(control.ID);
                    if (toolTipMap.ContainsKey(key))
                    {
                        control.ToolTip = toolTipMap[key];
                    }
                }
            }
        }

        /// <summary>
        /// Loads stored defaults for the object type, site and carrier, and pushes each value into
        /// the control whose key matches. WebControl types other than the three handled below are
        /// left untouched.
        /// </summary>
        public static void SetControlDefaults(ControlCollection controls, ObjectType objectType, string siteName, string carrierAbbreviation)
        {
            if (controls == null)
            {
                return;
            }
            Dictionary<string, string> defaults = WeltaZo.Plugins.Settings.International.GetDefaults(objectType, siteName, carrierAbbreviation);
            if (defaults.Count == 0)
            {
                return;
            }
            foreach (object obj in controls)
            {
                var control = obj as WebControl;
                if (control != null)
                {
                    var key = FormHelper.GetKeyFromControlId(control.ID);
                    if (defaults.ContainsKey(key))
                    {
                        // The types are tested in this order. RadioButton derives from CheckBox,
                        // so it is handled by the check box branch.
                        if (control is DropDownList)
                        {
                            FormHelper.SetListSelection(control as DropDownList, defaults[key]);
                        }
                        else
                        {
                            if (control is CheckBox)
                            {
                                FormHelper.SetCheckBoxChecked(control as CheckBox, defaults[key]);
                            }
                            else
                            {
                                if (control is TextBox)
                                {
                                    var textControl = control as TextBox;
                                    if (textControl != null)
                                    {
                                        textControl.Text = defaults[key];
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Strips exactly one of the four prefixes, case-sensitively: "ddl_Country" gives
        /// "Country", "tbx_ddl_X" gives "ddl_X", and "Country" comes back unchanged. Null or empty
        /// input gives an empty string.
        /// </summary>
        public static string GetKeyFromControlId(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return string.Empty;
            }
            if (id.StartsWith("ddl_"))
            {
                return id.Substring(4);
            }
            if (id.StartsWith("tbx_"))
            {
                return id.Substring(4);
            }
            if (id.StartsWith("lbl_"))
            {
                return id.Substring(4);
            }
            if (id.StartsWith("chx_"))
            {
                return id.Substring(4);
            }
            return id;
        }

        /// <summary>
        /// For each site, reads that site's current defaults, overwrites the entries for the form's
        /// recognised controls, and writes the merged dictionary back. Keys with no matching
        /// control on this form keep their stored values.
        /// </summary>
        public static void SaveControlValues(ControlCollection controls, ObjectType objectType, IEnumerable<string> siteNames, string carrierAbbreviation)
        {
            if (controls == null)
            {
                return;
            }

            foreach(var site in siteNames)
            {
                var defaults = WeltaZo.Plugins.Settings.International.GetDefaults(objectType, site, carrierAbbreviation);
                try
                {
                    foreach (object obj in controls)
                    {
                        var control = obj as WebControl;
                        if (control != null)
                        {
                            var key = FormHelper.GetKeyFromControlId(control.ID);
                            // Controls with no ID, and those whose key starts with "SaveAsDefault"
                            // (case-sensitive), are not stored.
                            if (!string.IsNullOrEmpty(key) && !key.StartsWith("SaveAsDefault", StringComparison.Ordinal))
                            {
                              if (control is DropDownList)
                              {
                                  // Country drop-downs (for example a key "ShipToCountry", matched
                                  // by its suffix) store the displayed text. Other drop-downs
                                  // store Text, which for a DropDownList is the selected value.
                                  if (key.StartsWith("Country", StringComparison.InvariantCultureIgnoreCase) || key.EndsWith("Country", StringComparison.InvariantCultureIgnoreCase))
                                  {
                                      var dropDown = control as DropDownList;
                                      FormHelper.AddOrReplace(defaults, key, dropDown.SelectedItem != null ? dropDown.SelectedItem.Text : dropDown.Text);
                                  }
                                  else
                                  {
                                      FormHelper.AddOrReplace(defaults, key, (control as DropDownList).Text);
                                  }
                              }
                              else
                              {
                                  if (control is CheckBox)
                                  {
                                      // Stored as "True" or "False", which SetCheckBoxChecked
                                      // parses back when defaults are loaded.
                                      FormHelper.AddOrReplace(defaults, key, (control as CheckBox).Checked.ToString());
                                  }
                                  else
                                  {
                                      if (control is TextBox)
                                      {
                                          FormHelper.AddOrReplace(defaults, key, (control as TextBox).Text);
                                      }
                                  }
                              }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // If an exception occurs partway through the controls, the values gathered so
                    // far stay in the dictionary, and PutDefaults below still saves them for this
                    // site.
                    string xValue =  ex.Message;
                }
                WeltaZo.Plugins.Settings.International.PutDefaults(objectType, site, carrierAbbreviation, defaults);
            }
        }

        /// <summary>
        /// The indexer assignment adds new keys and overwrites existing ones; each value goes
        /// through InputHelper.Normalize first.
        /// </summary>
        static void AddOrReplace(Dictionary<string, string> map, string key, string value)
        {
            map[key] = InputHelper.Normalize(value);
        }

        /// <summary>
        /// Anything bool.TryParse rejects, including null or an empty string, unchecks the box;
        /// "true" and "false" are accepted in any letter case.
        /// </summary>
        static void SetCheckBoxChecked(CheckBox ctl, string target)
        {
            if (ctl == null)
            {
                return;
            }
            bool isTrue;
            if (bool.TryParse(target, out isTrue))
            {
                ctl.Checked = isTrue;
                return;
            }
            ctl.Checked = false;
        }

        /// <summary>
        /// A null list, a null target or an empty list leaves the current selection alone.
        /// Otherwise the selection is cleared, and the first item whose value, then whose text,
        /// equals the target ignoring case is selected. If neither matches, no item is selected.
        /// </summary>
        public static void SetListSelection(DropDownList list, string target)
        {
            if (list == null)
            {
                return;
            }
            if (target == null)
            {
                return;
            }
            if (list.Items == null || list.Items.Count == 0)
            {
                return;
            }

            list.ClearSelection();
            var val = list.Items.Cast<ListItem>().Where(x=>string.Compare(x.Value, target, true) == 0).FirstOrDefault();
            if (val != null)
            {
                val.Selected = true;
                return;
            }
            var text = list.Items.Cast<ListItem>().Where(x => string.Compare(x.Text, target, true) == 0).FirstOrDefault();
            if (text != null)
            {
                text.Selected = true;
                return;
            }
        }

        /// <summary>
        /// Treats items at or before startIndex as placeholders: with startIndex 0, a selection at
        /// index 0 returns "" and one at index 2 returns its text.
        /// </summary>
        public static string GetSelectedTextOrEmpty(DropDownList list, int startIndex)
        {
            if (list == null)
            {
                return string.Empty;
            }
            if (list.SelectedItem == null)
            {
                return string.Empty;
            }
            if (list.SelectedIndex <= startIndex)
            {
                return string.Empty;
            }
            return list.SelectedItem.Text;
        }

        /// <summary>
        /// Looks up the typed table by its four-part key; the Find method takes package number
        /// before invoice line and part number. A missing row is created with those four columns
        /// set and added to the table before it is returned, so the caller always edits a row
        /// already in the table.
        /// </summary>
        public static PackageCommoditiesDataSet.PackageCommoditiesTableRow GetExistingOrNewPackageCommoditiesTableRow(dsBaseClass dsBase, string orderNumber, string partNumber, int packageNumber, string invoiceLineNumber)
        {
            var data = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.FindByOrderNumberPackageNumberInvoiceLineNumberPartNumber(orderNumber, packageNumber, invoiceLineNumber, partNumber);
            if (data == null)
            {
                data = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.NewPackageCommoditiesTableRow();
                data.OrderNumber = orderNumber;
                data.PartNumber = partNumber;
                data.PackageNumber = packageNumber;
                data.InvoiceLineNumber = invoiceLineNumber;
                dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.AddPackageCommoditiesTableRow(data);
            }
            return data;
        }

        public static int GetNumericOrOne(string input)
        {
            return GetNumeric(input, 1);
        }

        public static int GetNumericOrZero(string input)
        {
            return GetNumeric(input, 0);
        }

        /// <summary>
        /// Null, empty, non-integer or out-of-range input returns defaultValue: "12" gives 12,
        /// while "2.5", "abc" or "99999999999" give the default.
        /// </summary>
        public static int GetNumeric(string input, int defaultValue)
        {
            int value;
            if (!string.IsNullOrEmpty(input) && Int32.TryParse(input, out value))
            {
                return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Input of two or three characters is treated as a country code and replaced by the name
        /// CountryHelper returns. If that lookup yields nothing, or the input has any other length,
        /// the input is returned unchanged.
        /// </summary>
        public static string GetCountryNameForList(string input)
        {
            if (!string.IsNullOrEmpty(input))
            {
                if (input.Length == 2 || input.Length == 3)
                {
                    // Get the full name
                    string countryName = CountryHelper.GetCountryName(input, false);
                    if (!string.IsNullOrEmpty(countryName))
                    {
                        return countryName;
                    }
                }
            }
            return input;
        }
    }
}
