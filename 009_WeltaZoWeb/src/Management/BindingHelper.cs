/*
 * Fills DropDownLists with property names found by reflection on dsBaseClass, LookupDataIn,
 * ShipmentDataOut and PackageDataOut, and reads or writes those properties by name. Each Bind
 * method clears the list, gathers matching names into a sorted collection and binds it. It then
 * inserts an optional prompt at index 0 and, where supported, appends extra items after the sorted
 * names. FindPropertyValue and SelectPropertyValue read a named property back, while
 * SetPropertyValue and SetProperties write text into properties through the shared converter
 * helpers at the bottom. Those helpers turn empty text into a default, false or null, and the
 * strict ones turn unparsable text into an ArgumentException naming the target field.
 */
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.DataIn;
using WeltaZo.Plugins.DataOut;
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Management
{
    /// <summary>
    /// All members are static and share no fields, so the methods can be called in any order.
    /// </summary>
    public class BindingHelper
    {
        public static void BindBaseClassSearchables(DropDownList list)
        {
            BindBaseClassSearchables(list, "- Select -");
        }

        /// <summary>
        /// Lists only properties whose SearchableAttribute has IsSearchable set to true, because it
        /// passes true rather than null to BaseClassSearchables.
        /// </summary>
        public static void BindBaseClassSearchables(DropDownList list, string firstItemText)
        {
            // A null list is ignored without error, and any existing items are removed before the
            // new names are bound.
            if (list == null) return;
            if (list.Items != null && list.Items.Count > 0) list.Items.Clear();

            list.DataSource = (BaseClassSearchables(true));
            list.DataBind();

            // The prompt is inserted after binding so it sits above the sorted names; a null or
            // empty firstItemText adds no prompt.
            if (!string.IsNullOrEmpty(firstItemText)) list.Items.Insert(0, firstItemText);
        }

        /// <summary>
        /// Get a list of properties in BaseClass where SearchableAttribute is present.
        /// </summary>
        public static IEnumerable<string> BaseClassSearchables()
        {
            // Passing null applies no IsSearchable filter, so every non-obsolete property carrying
            // SearchableAttribute is returned.
            return BaseClassSearchables(null);
        }
        /// <summary>
        /// Get a list of properties in BaseClass where SearchableAttribute is present.
        /// </summary>
        public static IEnumerable<string> BaseClassSearchables(bool? isSearchable)
        {
            List<string> names = new List<string>();
            // Public properties of dsBaseClass are checked in two stages: obsolete ones are
            // dropped first, then those without SearchableAttribute. Obsolete is looked up with
            // inherit true and Searchable with inherit false, and only the first
            // SearchableAttribute found is consulted.
            foreach (PropertyInfo pi in typeof(dsBaseClass).GetProperties())
            {
                object[] obsoletes = pi.GetCustomAttributes(typeof(ObsoleteAttribute), true);
                if (obsoletes == null || obsoletes.Length == 0)
                {
                    object[] searchables = pi.GetCustomAttributes(typeof(SearchableAttribute), false);
                    if (searchables != null && searchables.Length > 0)
                    {
                        SearchableAttribute searchable = searchables[0] as SearchableAttribute;
                        if (searchable != null)
                        {
                            // With a filter value, only attributes whose IsSearchable equals it
                            // pass; e.g. isSearchable false keeps properties marked
                            // searchable-false and drops those marked true.
                            if (isSearchable == null || searchable.IsSearchable == isSearchable.Value)
                            {
                                names.Add(pi.Name);
                            }
                        }
                    }
                }
            }

            // Names are sorted with the default string comparer; the result is a deferred LINQ
            // query over the filled list, so the sort runs when the caller enumerates it.
            return (from x in names
                    orderby x
                    select x);
        }

        public static void BindLookup(DropDownList list)
        {
            // DataLookup false here lists every eligible LookupDataIn property, not only those
            // marked with DataLookupAttribute.
            BindLookup(list, "- Select -", false);
        }
        /// <summary>
        /// Bind the dropdown to a list of LookupDataIn properties.
        /// </summary>
        public static void BindLookup(DropDownList list, string firstItemText
            , bool DataLookup, params string[] additionalItems)
        {
            if (list == null) return;
            if (list.Items != null && list.Items.Count > 0) list.Items.Clear();

            // SortedList keeps its keys in order and throws on a duplicate key; each property name
            // is used as both key and value, and only the key list is bound.
            SortedList sorted = new SortedList();
            foreach (PropertyInfo pi in typeof(LookupDataIn).GetProperties())
            {
                // When DataLookup is true a property must carry DataLookupAttribute; when false
                // the attribute check is skipped entirely.
                if (DataLookup == false || pi.IsDefined(typeof(DataLookupAttribute)))
                {
                    // Properties whose type is an enum or a non-public type are left out; e.g. a
                    // string or int property is listed, an enum property is not.
                    if (pi.PropertyType.IsPublic && pi.PropertyType.IsEnum == false)
                    {
                        sorted.Add(pi.Name, pi.Name);
                    }
                }
            }
            list.DataSource = sorted.GetKeyList();
            list.DataBind();

            // Order matters: the prompt goes to the top and additionalItems are appended below the
            // sorted names, not sorted among them; e.g. prompt "- Select -", names B and A, extra
            // X gives "- Select -", A, B, X.
            if (!string.IsNullOrEmpty(firstItemText)) list.Items.Insert(0, firstItemText);

            // The params array is null only when a caller passes null explicitly; omitted extras
            // arrive as an empty array.
            if (additionalItems != null)
            {
                foreach (string additionalItem in additionalItems)
                {
                    list.Items.Add(additionalItem);
                }
            }
        }

        public static void BindShipmentOutput(DropDownList list)
        {
            BindShipmentOutput(list, "- Select -");
        }
        /// <summary>
        /// Bind the dropdown to a list of ShipmentDataOut properties.
        /// </summary>
        public static void BindShipmentOutput(DropDownList list, string firstItemText, params string[] additionalItems)
        {
            if (list == null) return;
            if (list.Items != null && list.Items.Count > 0) list.Items.Clear();

            SortedList sorted = new SortedList();
            // Same rule as BindLookup without the attribute switch: every ShipmentDataOut property
            // whose type is public and not an enum is listed.
            foreach (PropertyInfo pi in typeof(ShipmentDataOut).GetProperties())
            {
                if (pi.PropertyType.IsPublic && pi.PropertyType.IsEnum == false)
                {
                    sorted.Add(pi.Name, pi.Name);
                }
            }
            list.DataSource = sorted.GetKeyList();
            list.DataBind();

            if (!string.IsNullOrEmpty(firstItemText)) list.Items.Insert(0, firstItemText);

            if (additionalItems != null)
            {
                foreach (string additionalItem in additionalItems)
                {
                    list.Items.Add(additionalItem);
                }
            }
        }

        public static void BindPackageOutput(DropDownList list)
        {
            BindPackageOutput(list, "- Select -");
        }
        /// <summary>
        /// Bind the dropdown to a list of PackageDataOut properties.
        /// </summary>
        public static void BindPackageOutput(DropDownList list, string firstItemText, params string[] additionalItems)
        {
            if (list == null) return;
            if (list.Items != null && list.Items.Count > 0) list.Items.Clear();

            SortedList sorted = new SortedList();
            // Uses the same listing rules as BindShipmentOutput, applied to PackageDataOut.
            foreach (PropertyInfo pi in typeof(PackageDataOut).GetProperties())
            {
                if (pi.PropertyType.IsPublic && pi.PropertyType.IsEnum == false)
                {
                    sorted.Add(pi.Name, pi.Name);
                }
            }
            list.DataSource = sorted.GetKeyList();
            list.DataBind();

            if (!string.IsNullOrEmpty(firstItemText)) list.Items.Insert(0, firstItemText);

            if (additionalItems != null)
            {
                foreach (string additionalItem in additionalItems)
                {
                    list.Items.Add(additionalItem);
                }
            }
        }

        public static void BindShipmentsPageSetupFields(DropDownList list)
        {
            BindShipmentsPageSetupFields(list, "- Select -");
        }
        /// <summary>
        /// Bind the dropdown to a list of dsBaseClass properties.
        /// </summary>
        public static void BindShipmentsPageSetupFields(DropDownList list, string firstItemText)
        {
            if (list == null) return;
            if (list.Items != null && list.Items.Count > 0) list.Items.Clear();

            SortedList sorted = new SortedList();
            foreach (PropertyInfo pi in typeof(dsBaseClass).GetProperties())
            {
                // Only properties marked with ShipmentsPageSetupAttribute, looked up including
                // inherited attributes, are listed; type and obsolete status are not checked here.
                object[] pageAttribute = pi.GetCustomAttributes(typeof(ShipmentsPageSetupAttribute), true);
                if (pageAttribute != null && pageAttribute.Length > 0)
                {
                    sorted.Add(pi.Name, pi.Name);
                }
            }

            // add extra fields
            sorted.Add("DorverenOrderType", "DorverenOrderType");

            // The hand-added DorverenOrderType name is sorted in with the attributed names;
            // SortedList.Add throws if an attributed property already supplied that same name.
            list.DataSource = sorted.GetKeyList();
            list.DataBind();

            if (!string.IsNullOrEmpty(firstItemText)) list.Items.Insert(0, firstItemText);
        }

        public static void BindBaseClass(DropDownList list)
        {
            BindBaseClass(list, "- Select -");
        }
        /// <summary>
        /// Bind the dropdown to a list of BaseClass properties.
        /// </summary>
        public static void BindBaseClass(DropDownList list, string firstItemText)
        {
            if (list == null) return;
            if (list.Items != null && list.Items.Count > 0) list.Items.Clear();

            SortedList sorted = new SortedList();
            foreach (PropertyInfo pi in typeof(dsBaseClass).GetProperties())
            {
                object[] obsoletes = pi.GetCustomAttributes(typeof(ObsoleteAttribute), true);
                if (obsoletes == null || obsoletes.Length == 0)
                {
                    // After obsolete properties are removed, enum types, non-public types and any
                    // type whose full name contains "WeltaZo.Plugins." are skipped, so properties
                    // typed with classes under that namespace prefix never appear.
                    if (pi.PropertyType.IsPublic && pi.PropertyType.IsEnum == false && !pi.PropertyType.FullName.Contains("WeltaZo.Plugins."))
                    // if all conditions were met, add to the list
                    {
                        sorted.Add(pi.Name, pi.Name);
                    }
                }
            }
            list.DataSource = sorted.GetKeyList();
            list.DataBind();

            if (!string.IsNullOrEmpty(firstItemText)) list.Items.Insert(0, firstItemText);
        }

        public static void RemoveItemByText(DropDownList list, string itemText)
        {
            if (list == null) return;
            if (list.Items == null || list.Items.Count == 0) return;

            // Does nothing for a null or empty list; FindByText needs an exact whole-text match,
            // and only the first matching item is removed.
            ListItem item = list.Items.FindByText(itemText);
            if (item != null) list.Items.Remove(item);
        }

        /// <summary>
        /// Reflects on the runtime type, so properties declared on a subclass are found too. Name
        /// matching is case-sensitive, and an unknown name throws ArgumentException. A null value
        /// becomes an empty string; otherwise the value's ToString text is returned.
        /// </summary>
        public static string FindPropertyValue(LookupDataIn dataIn, string fieldName)
        {
            PropertyInfo pi = dataIn.GetType().GetProperty(fieldName);
            if (pi == null) throw new ArgumentException(string.Format("{0} is not a valid property", fieldName));

            object oValue = pi.GetValue(dataIn, null);
            if (oValue == null) return string.Empty;
            return oValue.ToString();
        }

        /// <summary>
        /// Unlike the LookupDataIn overload, this returns the value itself rather than its text, so
        /// callers keep its type; only null is replaced by an empty string.
        /// </summary>
        public static object FindPropertyValue(PackageDataOut dataOut, string fieldName)
        {
            PropertyInfo pi = dataOut.GetType().GetProperty(fieldName);
            if (pi == null) throw new ArgumentException(string.Format("{0} is not a valid property", fieldName));

            object oValue = pi.GetValue(dataOut, null);
            if (oValue == null) return string.Empty;

            return oValue;
        }

        /// <summary>
        /// Same contract as the PackageDataOut overload, applied to a ShipmentDataOut.
        /// </summary>
        public static object FindPropertyValue(ShipmentDataOut dataOut, string fieldName)
        {
            PropertyInfo pi = dataOut.GetType().GetProperty(fieldName);
            if (pi == null) throw new ArgumentException(string.Format("{0} is not a valid property", fieldName));

            object oValue = pi.GetValue(dataOut, null);
            if (oValue == null) return string.Empty;
            return oValue;
        }

        /// <summary>
        /// Looks the name up in a caller-supplied property list instead of reflecting on data, so
        /// the list must describe data's type. DBNull.Value is returned when the list is null or
        /// empty, data is null, or the value is null. An unknown name throws only when both the
        /// list and data are present.
        /// </summary>
        public static object SelectPropertyValue(IEnumerable<PropertyInfo> properties, object data, string fieldName)
        {
            if (properties != null && properties.Count() > 0)
            {
                if (data != null)
                {
                    // Matching is exact and case-sensitive; if names repeat, the first one wins.
                    PropertyInfo pi = properties.FirstOrDefault(x => x.Name == fieldName);
                    if (pi == null) throw new ArgumentException(string.Format("{0} is not a valid property", fieldName));
                    var oValue = pi.GetValue(data, null);
                    if (oValue != null) return oValue;
                }
            }
            return DBNull.Value;
        }

        /// <summary>
        /// Unlike the typed overloads, an unknown name here yields an empty string instead of an
        /// exception. Arguments whose static type is LookupDataIn, PackageDataOut or
        /// ShipmentDataOut bind to those non-generic overloads, since C# prefers them over this
        /// generic one.
        /// </summary>
        public static string FindPropertyValue<T>(T obj, string fieldName)
        {
            PropertyInfo pi = obj.GetType().GetProperty(fieldName);
            if (pi != null)
            {
                object oValue = pi.GetValue(obj, null);
                if (oValue != null)
                {
                    // Dates are reduced to the current culture's short date form, so a timestamp
                    // with a time of day shows only its date part.
                    if (oValue is DateTime)
                    {
                        return ((DateTime)oValue).ToShortDateString();
                    }
                    else if (oValue is DateTime?)
                    {
                        return ((DateTime?)oValue).Value.ToShortDateString();
                    }
                    else
                    {
                        return oValue.ToString();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Set dsBaseClass property
        /// </summary>
        /// <param name="dsBase">dsBaseClass object</param>
        /// <param name="NewValue">new property value</param>
        /// <param name="fieldName">property name</param>
        public static void SetPropertyValue(dsBaseClass dsBase, string NewValue, string fieldName)
        {
            // Property names match case-insensitively, and only the first match is set; if nothing
            // matches, the call does nothing. Empty text gives 0 for int and decimal and false for
            // bool, but throws for DateTime; for DateTime? it gives null.
            foreach (PropertyInfo pi in dsBase.GetType().GetProperties())
            {
                if (pi.Name.Equals(fieldName, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (pi.PropertyType == typeof(int))
                    {
                        pi.SetValue(dsBase, GetIntValue(NewValue, "0", fieldName), null);
                        return;
                    }
                    else if (pi.PropertyType == typeof(decimal))
                    {
                        pi.SetValue(dsBase, GetDecimalValue(NewValue, "0", fieldName), null);
                        return;
                    }
                    else if (pi.PropertyType == typeof(bool))
                    {
                        pi.SetValue(dsBase, GetIndicator(NewValue), null);
                        return;
                    }
                    else if (pi.PropertyType == typeof(DateTime))
                    {
                        pi.SetValue(dsBase, GetDateTimeValue(NewValue, fieldName), null);
                        return;
                    }
                    else if (pi.PropertyType == typeof(DateTime?))
                    {
                        pi.SetValue(dsBase, GetNullableDateTimeValue(NewValue, fieldName), null);
                        return;
                    }
                    else if (pi.PropertyType.IsEnum)
                    {
                        // Enum.Parse accepts a member name, matched case-sensitively, or numeric
                        // text; any other text throws.
                        pi.SetValue(dsBase, Enum.Parse(pi.PropertyType, NewValue), null);
                        return;
                    }
                    else
                    {
                        // Every other property type receives the raw string unchanged, so this
                        // branch matches string properties.
                        pi.SetValue(dsBase, NewValue, null);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Set LookupDataIn properties from the first row of the table
        /// </summary>
        /// <param name="dataIn">LookupDataIn object</param>
        /// <param name="data"></param>
        public static void SetProperties(LookupDataIn dataIn, DataTable data)
        {
            // Only the first row is read. A null or empty table leaves dataIn untouched, and
            // properties without a same-named column keep their current values.
            if (data == null || data.Rows.Count == 0) return;
            foreach (PropertyInfo pi in dataIn.GetType().GetProperties())
            {
                if (data.Columns.Contains(pi.Name))
                {
                    // Each cell is turned into text first. A DBNull cell becomes an empty string,
                    // which the converters map to 0, false, null or an exception depending on the
                    // target type.
                    string oValue = data.Rows[0][pi.Name].ToString();

                    if (pi.PropertyType == typeof(int))
                    {
                        pi.SetValue(dataIn, GetIntValue(oValue, "0", pi.Name), null);
                    }
                    else if (pi.PropertyType == typeof(int?))
                    {
                        // Nullable targets use the lenient converters, so empty or unparsable text
                        // becomes null; e.g. "" gives 0 for an int property but null for an int?
                        // property.
                        pi.SetValue(dataIn, GetOptionalIntValue(oValue), null);
                    }
                    else if (pi.PropertyType == typeof(decimal))
                    {
                        pi.SetValue(dataIn, GetDecimalValue(oValue, "0", pi.Name), null);
                    }
                    else if (pi.PropertyType == typeof(decimal?))
                    {
                        pi.SetValue(dataIn, GetOptionalDecimalValue(oValue), null);
                    }
                    else if (pi.PropertyType == typeof(bool))
                    {
                        pi.SetValue(dataIn, GetIndicator(oValue), null);
                    }
                    else if (pi.PropertyType == typeof(bool?))
                    {
                        pi.SetValue(dataIn, GetOptionalBoolValue(oValue), null);
                    }
                    else if (pi.PropertyType == typeof(DateTime))
                    {
                        pi.SetValue(dataIn, GetDateTimeValue(oValue, pi.Name), null);
                    }
                    else if (pi.PropertyType == typeof(DateTime?))
                    {
                        pi.SetValue(dataIn, GetNullableDateTimeValue(oValue, pi.Name), null);
                    }
                    else
                    {
                        pi.SetValue(dataIn, oValue, null);
                    }
                }
            }
        }

        /// <summary>
        /// Set object properties from the first row of the table
        /// </summary>
        /// <param name="obj">target object</param>
        /// <param name="data"></param>
        public static void SetProperties<T>(T obj, DataTable data)
        {
            // Same as the LookupDataIn overload, except that int?, decimal? and bool? are not
            // special-cased and reach the final string assignment.
            if (data == null || data.Rows.Count == 0) return;
            foreach (PropertyInfo pi in obj.GetType().GetProperties())
            {
                if (data.Columns.Contains(pi.Name))
                {
                    string oValue = data.Rows[0][pi.Name].ToString();

                    if (pi.PropertyType == typeof(int))
                    {
                        pi.SetValue(obj, GetIntValue(oValue, "0", pi.Name), null);
                    }
                    else if (pi.PropertyType == typeof(decimal))
                    {
                        pi.SetValue(obj, GetDecimalValue(oValue, "0", pi.Name), null);
                    }
                    else if (pi.PropertyType == typeof(bool))
                    {
                        pi.SetValue(obj, GetIndicator(oValue), null);
                    }
                    else if (pi.PropertyType == typeof(DateTime))
                    {
                        pi.SetValue(obj, GetDateTimeValue(oValue, pi.Name), null);
                    }
                    else if (pi.PropertyType == typeof(DateTime?))
                    {
                        pi.SetValue(obj, GetNullableDateTimeValue(oValue, pi.Name), null);
                    }
                    else
                    {
                        pi.SetValue(obj, oValue, null);
                    }
                }
            }
        }

        /// <summary>
        /// Trimmed text counts as true for 1, y, yes, on or t in any case, or for anything
        /// bool.TryParse reads as true. Null, empty and all other text give false, so this never
        /// throws; e.g. " Yes " gives true, while "0" and "no" give false.
        /// </summary>
        public static bool GetIndicator(string value)
        {
            if (string.IsNullOrEmpty(value)) return false;
            if (value.Trim().Equals("1")) return true;
            if (value.Trim().Equals("y", StringComparison.InvariantCultureIgnoreCase)) return true;
            if (value.Trim().Equals("yes", StringComparison.InvariantCultureIgnoreCase)) return true;
            if (value.Trim().Equals("on", StringComparison.InvariantCultureIgnoreCase)) return true;
            if (value.Trim().Equals("t", StringComparison.InvariantCultureIgnoreCase)) return true;
            bool returnValue;
            if (bool.TryParse(value, out returnValue)) return returnValue;

            return false;
        }

        /// <summary>
        /// Parses with current culture rules; failure, including null or empty text, throws an
        /// ArgumentException that names targetField rather than the value.
        /// </summary>
        public static DateTime GetDateTimeValue(string value, string targetField)
        {
            DateTime dateValue;
            if (DateTime.TryParse(value, out dateValue))
                return dateValue;

            throw new ArgumentException(string.Format("'{0}' does not contain a valid Date", targetField));
        }

        public static DateTime? GetNullableDateTimeValue(string value, string targetField)
        {
            // Only null or empty text counts as no date; whitespace or unparsable text still
            // throws.
            if (string.IsNullOrEmpty(value)) return null;

            DateTime dateValue;
            if (DateTime.TryParse(value, out dateValue))
                return dateValue as DateTime?;

            throw new ArgumentException(string.Format("'{0}' does not contain a valid Date", targetField));
        }

        /// <summary>
        /// Never throws: any text Int32.TryParse rejects, including empty text and numbers out of
        /// range, gives null.
        /// </summary>
        private static int? GetOptionalIntValue(string value)
        {
            int intValue = 0;

            if (Int32.TryParse(value, out intValue))
            {
                return intValue;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Empty or null text is replaced by defaultValue before parsing, so callers passing "0"
        /// get 0 for blanks. Failures are rethrown as ArgumentException with targetField as the
        /// parameter name; e.g. "12a" reports "Value must be numeric." and "99999999999" overflows
        /// Int32 and reports "Invalid format.".
        /// </summary>
        private static int GetIntValue(string value, string defaultValue, string targetField)
        {
            try
            {
                if (string.IsNullOrEmpty(value))
                    value = defaultValue;
                return Int32.Parse(value);
            }
            catch (ArgumentNullException ex)
            {
                throw new ArgumentException("Value is required.", targetField, ex);
            }
            catch (FormatException ex)
            {
                throw new ArgumentException("Value must be numeric.", targetField, ex);
            }
            catch (OverflowException ex)
            {
                throw new ArgumentException("Invalid format.", targetField, ex);
            }
        }

        /// <summary>
        /// Lenient counterpart of GetDecimalValue using default decimal.TryParse rules: empty or
        /// unparsable text gives null instead of throwing.
        /// </summary>
        private static decimal? GetOptionalDecimalValue(string value)
        {
            decimal decimalValue = 0;
            decimalValue = 0;

            if (decimal.TryParse(value, out decimalValue))
            {
                return decimalValue;
            }
            else
            {
                return null;
            }
        }

        private static decimal GetDecimalValue(string value, string defaultValue
            , string targetField)
        {
            try
            {
                // Spaces are stripped, then only a decimal point, thousands separators and a
                // currency symbol are allowed under the current culture. No sign is allowed, so
                // "-5" is reported as non-numeric. E.g. "1 250.75" becomes "1250.75" and parses to
                // 1250.75.
                if (string.IsNullOrEmpty(value))
                    return Decimal.Parse(defaultValue.Replace(" ", "")
                                         , System.Globalization.NumberStyles.AllowDecimalPoint
                                           | System.Globalization.NumberStyles.AllowThousands
                                           | System.Globalization.NumberStyles.AllowCurrencySymbol);
                return Decimal.Parse(value.Replace(" ", "")
                                     , System.Globalization.NumberStyles.AllowDecimalPoint
                                       | System.Globalization.NumberStyles.AllowThousands
                                       | System.Globalization.NumberStyles.AllowCurrencySymbol);
            }
            catch (ArgumentNullException ex)
            {
                throw new ArgumentException("Value is required.", targetField, ex);
            }
            catch (FormatException ex)
            {
                throw new ArgumentException("Value must be numeric.", targetField, ex);
            }
            catch (OverflowException ex)
            {
                throw new ArgumentException("Invalid format.", targetField, ex);
            }
        }

        /// <summary>
        /// After trimming and ignoring case, 1/T/TRUE/Y/YES/ON give true and 0/F/FALSE/N/NO/OFF
        /// give false; anything else, including empty text, gives null.
        /// </summary>
        private static bool? GetOptionalBoolValue(string value)
        {
            string[] trueParameters = new string[] { "1", "T", "TRUE", "Y", "YES", "ON" };
            string[] falseParameters = new string[] { "0", "F", "FALSE", "N", "NO", "OFF" };

            if (trueParameters.Contains(value.Trim(), StringComparer.InvariantCultureIgnoreCase))
            {
                return true;
            }
            else if (falseParameters.Contains(value.Trim(), StringComparer.InvariantCultureIgnoreCase))
            {
                return false;
            }
            else
            {
                return null;
            }
        }
    }
}
