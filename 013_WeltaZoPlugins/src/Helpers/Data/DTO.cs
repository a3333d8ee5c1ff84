/*
 * Copies values between a DTO's own properties and other data shapes, with a DataMapAttribute on
 * each property deciding what happens. Load<T> reads values into this instance from a
 * DbDataReader, a DataRow or any object's properties, looking each one up by SourceField and
 * converting it in OnSetProperty. Fill<T> writes values out, either to matching properties of
 * another object or to named DbParameters. It does this once for each TargetFields entry, using
 * the OnFillAs* or OnQueryAs* converter that Format selects. T names the type whose properties are
 * scanned, but values are read from or written to this instance, so T's properties must belong to
 * this object's type. Every step is virtual, so a subclass can change how any single field is
 * converted.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;

namespace WeltaZo.Plugins.Helpers.Data
{
    public abstract class DTO
    {
        /// <summary>
        /// Fills the provided object with values. Uses the DataMapAttribute target fields to find the target properties by name.
        /// </summary>
        public virtual void Fill<T>(object target) where T : DTO
        {
            Type type = typeof(T);

            PropertyInfo[] properties = type.GetProperties();

            foreach (PropertyInfo property in properties)
            {
                // Each public property is handled on its own; properties without a
                // DataMapAttribute simply produce no assignment further down.
                OnFillTargetProperties<T>(target, property);
            }
        }

        /// <summary>
        /// Fills the provided parameters with values. Uses the DataMapAttribute target fields to find the parameters by name.
        /// </summary>
        public virtual void Fill<T>(DbParameterCollection parameters) where T : DTO
        {
            Type type = typeof(T);

            PropertyInfo[] properties = type.GetProperties();

            foreach (PropertyInfo property in properties)
            {
                // Parameters are filled per property in GetProperties order, and each property may
                // feed several parameters.
                OnFillDbParameters<T>(parameters, property);
            }
        }

        public virtual void OnFillDbParameters<T>(DbParameterCollection parameters, PropertyInfo property) where T : DTO
        {
            DataMapAttribute dataMapAttribute = Attribute.GetCustomAttribute(property, typeof(DataMapAttribute)) as DataMapAttribute;

            // Properties with no DataMapAttribute, or with a null or empty TargetFields array, are
            // skipped. Otherwise every listed name is tried as a parameter name.
            if (dataMapAttribute != null && dataMapAttribute.TargetFields != null && dataMapAttribute.TargetFields.Count() > 0)
            {
                foreach (string parameter in dataMapAttribute.TargetFields)
                {
                    OnFillDbParameter(dataMapAttribute, property, parameter, parameters);
                }
            }
        }

        public virtual void OnFillTargetProperties<T>(object target, PropertyInfo property) where T : DTO
        {
            DataMapAttribute attribute = Attribute.GetCustomAttribute(property, typeof(DataMapAttribute)) as DataMapAttribute;

            // Same filter as for parameters: only properties with at least one TargetFields entry
            // can write to the target object.
            if (attribute != null && attribute.TargetFields != null && attribute.TargetFields.Count() > 0)
            {
                foreach (string targetField in attribute.TargetFields)
                {
                    OnFillTargetProperty(attribute, property, targetField, target);
                }
            }
        }

        /// <summary>
        /// Empty target names are ignored. The target property is found by name ignoring case, and
        /// the first match wins, so an entry "customerid" matches a property CustomerId. If no
        /// property matches, or Format is not one of the values listed below, nothing is written.
        /// </summary>
        public virtual void OnFillTargetProperty(DataMapAttribute dataMapAttribute, PropertyInfo property, string targetField, object target)
        {
            if(string.IsNullOrEmpty(targetField))
            {
                return;
            }

            PropertyInfo targetProperty = target.GetType().GetProperties().FirstOrDefault(x => string.Compare(x.Name, targetField, true) == 0);
            
            // The getter on this instance runs even when no target property was found, because it
            // is called before the null check.
            object value = property.GetValue(this, null);

            if (targetProperty != null)
            {
                // The converter's return type is what SetValue receives. String and DateString
                // give string, Decimal and Money give decimal or decimal?, and so on. The target
                // property must accept that type, or SetValue throws.
                if (dataMapAttribute.Format == DataFormat.String)
                {
                    string str = OnFillAsString(targetField, value);

                    targetProperty.SetValue(target, str, null);
                }
                else if (dataMapAttribute.Format == DataFormat.StringDefaultEmpty)
                {
                    string str = OnFillAsStringDefaultEmpty(targetField, value);

                    targetProperty.SetValue(target, str, null);
                }
                else if (dataMapAttribute.Format == DataFormat.Decimal)
                {
                    decimal monam = OnFillAsDecimal(targetField, value);
                    targetProperty.SetValue(target, monam, null);
                }
                else if (dataMapAttribute.Format == DataFormat.DecimalNullable)
                {
                    decimal? monam = OnFillAsDecimalNullable(targetField, value);
                    targetProperty.SetValue(target, monam, null);
                }
                else if (dataMapAttribute.Format == DataFormat.Money)
                {
                    decimal monam = OnFillAsMoney(targetField, value);
                    targetProperty.SetValue(target, monam, null);
                }
                else if (dataMapAttribute.Format == DataFormat.MoneyNullable)
                {
                    decimal? monam = OnFillAsMoneyNullable(targetField, value);
                    targetProperty.SetValue(target, monam, null);
                }
                else if (dataMapAttribute.Format == DataFormat.Integer)
                {
                    int wint = OnFillAsInteger(targetField, value);
                    targetProperty.SetValue(target, wint, null);
                }
                else if (dataMapAttribute.Format == DataFormat.IntegerNullable)
                {
                    int? wint = OnFillAsIntegerNullable(targetField, value);
                    targetProperty.SetValue(target, wint, null);
                }
                else if (dataMapAttribute.Format == DataFormat.Boolean)
                {
                    bool boo = OnFillAsBoolean(targetField, value);
                    targetProperty.SetValue(target, boo, null);
                }
                else if (dataMapAttribute.Format == DataFormat.BooleanNullable)
                {
                    bool? boo = OnFillAsBooleanNullable(targetField, value);
                    targetProperty.SetValue(target, boo, null);
                }
                else if (dataMapAttribute.Format == DataFormat.DateString)
                {
                    string dat = OnFillAsDateString(targetField, value);
                    targetProperty.SetValue(target, dat, null);
                }
                else if (dataMapAttribute.Format == DataFormat.DateTime)
                {
                    DateTime daf = OnFillAsDateTime(targetField, value);
                    targetProperty.SetValue(target, daf, null);
                }
                else if (dataMapAttribute.Format == DataFormat.DateTimeNullable)
                {
                    DateTime? daf = OnFillAsDateTimeNullable(targetField, value);
                    targetProperty.SetValue(target, daf, null);
                }
            }
        }

        /// <summary>
        /// The parameter must already exist in the collection under the target name; missing names
        /// are skipped, not added. Each branch assigns the OnQueryAs* result and then calls
        /// FixNullParameter, so a null from the String or nullable converters reaches the database
        /// as DBNull.Value.
        /// </summary>
        public virtual void OnFillDbParameter(DataMapAttribute dataQueryAttribute, PropertyInfo property, string targetField, DbParameterCollection parameters)
        {
            if (string.IsNullOrEmpty(targetField) || !parameters.Contains(targetField))
            {
                return;
            }

            DbParameter parameter = parameters[targetField];
            // The value comes from this instance, so the T given to Fill must describe this
            // object's own properties.
            object value = property.GetValue(this, null);

            if (parameter != null)
            {
                if (dataQueryAttribute.Format == DataFormat.String)
                {
                    parameter.Value = OnQueryAsString(targetField, value);
                    FixNullParameter(parameter);
                }
                else if (dataQueryAttribute.Format == DataFormat.StringDefaultEmpty)
                {
                    parameter.Value = OnQueryAsStringDefaultEmpty(targetField, value);
                    FixNullParameter(parameter);
                }
                else if (dataQueryAttribute.Format == DataFormat.Decimal)
                {
                    parameter.Value = OnQueryAsDecimal(targetField, value);
                    FixNullParameter(parameter);
                }
                else if (dataQueryAttribute.Format == DataFormat.DecimalNullable)
                {
                    parameter.Value = OnQueryAsDecimalNullable(targetField, value);
                    FixNullParameter(parameter);
                }
                else if (dataQueryAttribute.Format == DataFormat.Money)
                {
                    parameter.Value = OnQueryAsMoney(targetField, value);
                    FixNullParameter(parameter);
                }
                else if (dataQueryAttribute.Format == DataFormat.MoneyNullable)
                {
                    parameter.Value = OnQueryAsMoneyNullable(targetField, value);
                    FixNullParameter(parameter);
                }
                else if (dataQueryAttribute.Format == DataFormat.Integer)
                {
                    parameter.Value = OnQueryAsInteger(targetField, value);
                    FixNullParameter(parameter);
                }
                else if (dataQueryAttribute.Format == DataFormat.IntegerNullable)
                {
                    parameter.Value = OnQueryAsIntegerNullable(targetField, value);
                    FixNullParameter(parameter);
                }
                else if (dataQueryAttribute.Format == DataFormat.Boolean)
                {
                    parameter.Value = OnQueryAsBoolean(targetField, value);
                    FixNullParameter(parameter);
                }
                else if (dataQueryAttribute.Format == DataFormat.BooleanNullable)
                {
                    parameter.Value = OnQueryAsBooleanNullable(targetField, value);
                    FixNullParameter(parameter);
                }
                else if (dataQueryAttribute.Format == DataFormat.DateString)
                {
                    parameter.Value = OnQueryAsDateString(targetField, value);
                    FixNullParameter(parameter);
                }
                else if (dataQueryAttribute.Format == DataFormat.DateTime)
                {
                    parameter.Value = OnQueryAsDateTime(targetField, value);
                    FixNullParameter(parameter);
                }
                else if (dataQueryAttribute.Format == DataFormat.DateTimeNullable)
                {
                    parameter.Value = OnQueryAsDateTimeNullable(targetField, value);
                    FixNullParameter(parameter);
                }
            }
        }

        /// <summary>
        /// A boxed bool is returned as is. Any other value is turned into text and trimmed: "1" is
        /// true, "0" is false, and text that bool.TryParse accepts ("true"/"false" in any case)
        /// gives that value. Null, empty or unparseable input gives false; for example "yes" gives
        /// false and " 1 " gives true.
        /// </summary>
        public virtual bool OnFillAsBoolean(string targetField, object value)
        {
            if (value != null)
            {
                if (value.GetType() == typeof(bool))
                {
                    return Convert.ToBoolean(value);
                }

                string stringvalue = value.ToString();

                if (string.IsNullOrEmpty(stringvalue))
                {
                    return false;
                }

                stringvalue = stringvalue.Trim();

                if (stringvalue == "1")
                {
                    return true;
                }

                if (stringvalue == "0")
                {
                    return false;
                }

                bool boolvalue = false;

                if (bool.TryParse(stringvalue, out boolvalue))
                {
                    return boolvalue;
                }
            }

            return false;
        }

        /// <summary>
        /// Follows the same rules as OnFillAsBoolean, but null, empty or unparseable input gives
        /// null instead of false, so an unknown value can be told apart from false.
        /// </summary>
        public virtual bool? OnFillAsBooleanNullable(string targetField, object value)
        {
            if (value != null)
            {
                if (value.GetType() == typeof(bool))
                {
                    return Convert.ToBoolean(value);
                }

                string stringvalue = value.ToString();

                if (string.IsNullOrEmpty(stringvalue))
                {
                    return null;
                }

                stringvalue = stringvalue.Trim();

                if (stringvalue == "1")
                {
                    return true;
                }

                if (stringvalue == "0")
                {
                    return false;
                }

                bool boolvalue = false;

                if (bool.TryParse(stringvalue, out boolvalue))
                {
                    return boolvalue;
                }
            }

            return null;
        }

        /// <summary>
        /// Takes a DateTime, or text that DateTime.TryParse accepts under the current culture, and
        /// formats it with the custom pattern MM/dd/yyyy. In a custom pattern, '/' is replaced by
        /// the current culture's date separator. Null, empty or unparseable input gives
        /// string.Empty.
        /// </summary>
        public virtual string OnFillAsDateString(string targetField, object value)
        {
            if (value != null)
            {
                if (value.GetType() == typeof(DateTime))
                {
                    return Convert.ToDateTime(value).ToString("MM/dd/yyyy");
                }

                string stringvalue = value.ToString();

                if (string.IsNullOrEmpty(stringvalue))
                {
                    return string.Empty;
                }

                stringvalue = stringvalue.Trim();

                DateTime datevalue = new DateTime();

                if (DateTime.TryParse(stringvalue, out datevalue))
                {
                    return datevalue.ToString("MM/dd/yyyy");
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// A DateTime is returned as is, and text is trimmed and parsed with the current culture.
        /// Null, empty and unparseable input all give DateTime.MinValue.
        /// </summary>
        public virtual DateTime OnFillAsDateTime(string targetField, object value)
        {
            if (value != null)
            {
                if (value.GetType() == typeof(DateTime))
                {
                    return Convert.ToDateTime(value);
                }

                string stringvalue = value.ToString();

                if (string.IsNullOrEmpty(stringvalue))
                {
                    return DateTime.MinValue;
                }

                stringvalue = stringvalue.Trim();
                DateTime datevalue = new DateTime();

                if (DateTime.TryParse(stringvalue, out datevalue))
                {
                    return datevalue;
                }
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Parses the same way as OnFillAsDateTime, but missing or unparseable input gives null
        /// instead of DateTime.MinValue.
        /// </summary>
        public virtual DateTime? OnFillAsDateTimeNullable(string targetField, object value)
        {
            if (value != null)
            {
                if (value.GetType() == typeof(DateTime))
                {
                    return Convert.ToDateTime(value);
                }

                string stringvalue = value.ToString();

                if (String.IsNullOrEmpty(stringvalue))
                {
                    return null;
                }

                stringvalue = stringvalue.Trim();
                DateTime datevalue = new DateTime();

                if (DateTime.TryParse(stringvalue, out datevalue))
                {
                    return datevalue;
                }
            }

            return null;
        }

        /// <summary>
        /// Only a boxed decimal is used directly. Other types, int or double included, go through
        /// ToString and decimal.TryParse with the current culture; for example an int 7 becomes "7"
        /// and then 7m. Null, empty or unparseable text gives 0.
        /// </summary>
        public virtual decimal OnFillAsDecimal(string targetField, object value)
        {
            if (value != null)
            {
                if (value.GetType() == typeof(decimal))
                {
                    return Convert.ToDecimal(value);
                }

                string strvalue = value.ToString();

                if (string.IsNullOrEmpty(strvalue))
                {
                    return 0.0M;
                }

                strvalue = strvalue.Trim();
                decimal decval = 0;

                if (decimal.TryParse(strvalue, out decval))
                {
                    return decval;
                }
            }

            return 0.0M;
        }

        /// <summary>
        /// Parses the same way as OnFillAsDecimal, but missing or unparseable input gives null
        /// instead of 0.
        /// </summary>
        public virtual decimal? OnFillAsDecimalNullable(string targetField, object value)
        {
            if (value != null)
            {
                if (value.GetType() == typeof(decimal))
                {
                    return Convert.ToDecimal(value);
                }

                string strvalue = value.ToString();

                if (string.IsNullOrEmpty(strvalue))
                {
                    return null;
                }

                strvalue = strvalue.Trim();
                decimal decval = 0;

                if (decimal.TryParse(strvalue, out decval))
                {
                    return decval;
                }
            }

            return null;
        }

        /// <summary>
        /// Values that are not int are parsed from their text. A long 5 gives 5, but "5.0" or a
        /// number outside the Int32 range fails TryParse and gives 0.
        /// </summary>
        public virtual int OnFillAsInteger(string targetField, object value)
        {
            if (value != null)
            {
                if (value.GetType() == typeof(int))
                {
                    return Convert.ToInt32(value);
                }

                string strvalue = value.ToString();

                if (string.IsNullOrEmpty(strvalue))
                {
                    return 0;
                }

                strvalue = strvalue.Trim();
                int intval = 0;

                if (int.TryParse(strvalue, out intval))
                {
                    return intval;
                }
            }
            return 0;
        }

        /// <summary>
        /// Parses the same way as OnFillAsInteger, but missing or unparseable input gives null
        /// instead of 0.
        /// </summary>
        public virtual int? OnFillAsIntegerNullable(string targetField, object value)
        {
            if (value != null)
            {
                if (value.GetType() == typeof(int))
                {
                    return Convert.ToInt32(value);
                }

                string strvalue = value.ToString();

                if (string.IsNullOrEmpty(strvalue))
                {
                    return null;
                }

                strvalue = strvalue.Trim();
                int intval = 0;

                if (int.TryParse(strvalue, out intval))
                {
                    return intval;
                }
            }
            return null;
        }

        /// <summary>
        /// Accepts the same inputs as OnFillAsDecimal, then rounds up to two decimal places: scale
        /// by 100, apply Decimal.Ceiling, scale back. For example 12.341 → 1234.1 → 1235 → 12.35.
        /// Ceiling goes toward positive infinity, so -12.341 → -1234.1 → -1234 → -12.34. Null,
        /// empty or unparseable input gives 0.
        /// </summary>
        public virtual decimal OnFillAsMoney(string targetField, object value)
        {
            if (value != null)
            {
                if (value.GetType() == typeof(decimal))
                {
                    return Decimal.Ceiling(Convert.ToDecimal(value) * 100) / 100;
                }

                string strvalue = value.ToString();

                if (string.IsNullOrEmpty(strvalue))
                {
                    return 0.0M;
                }

                strvalue = strvalue.Trim();
                decimal decval = 0;

                if (decimal.TryParse(strvalue, out decval))
                {
                    return Decimal.Ceiling(decval * 100) / 100;
                }
            }

            return 0.0M;
        }

        /// <summary>
        /// Rounds up to two places the same way as OnFillAsMoney, but missing or unparseable input
        /// gives null.
        /// </summary>
        public virtual decimal? OnFillAsMoneyNullable(string targetField, object value)
        {
            if (value != null)
            {
                if (value.GetType() == typeof(decimal))
                {
                    return Decimal.Ceiling(((decimal)value) * 100) / 100;
                }

                string strvalue = value.ToString();

                if (string.IsNullOrEmpty(strvalue))
                {
                    return null;
                }

                strvalue = strvalue.Trim();
                decimal decval = 0;

                if (decimal.TryParse(strvalue, out decval))
                {
                    return Decimal.Ceiling(decval * 100) / 100;
                }
            }

            return null;
        }

        /// <summary>
        /// Any non-null value becomes its ToString text, and null stays null.
        /// </summary>
        public virtual string OnFillAsString(string targetField, object value)
        {
            if (value == null)
            {
                return null;
            }

            return value.ToString();
        }

        /// <summary>
        /// Works like OnFillAsString, except that null becomes string.Empty.
        /// </summary>
        public virtual string OnFillAsStringDefaultEmpty(string targetField, object value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            return value.ToString();
        }


        /// <summary>
        /// The OnQueryAs* converters do no parsing, unlike the OnFillAs* ones. A value of any other
        /// runtime type is treated as missing, so the string "true" gives false here. A bool?
        /// property that holds a value boxes to bool and passes the check.
        /// </summary>
        public virtual bool OnQueryAsBoolean(string targetField, object value)
        {
            if (value == null || (!(value is bool)))
            {
                return false;
            }

            return Convert.ToBoolean(value);
        }

        /// <summary>
        /// A bool? property holding null boxes to null, and a non-bool value fails the check. Both
        /// give null, which FixNullParameter then turns into DBNull.Value.
        /// </summary>
        public virtual bool? OnQueryAsBooleanNullable(string targetField, object value)
        {
            if (value == null || (!(value is bool)))
            {
                return null;
            }

            return Convert.ToBoolean(value);
        }

        /// <summary>
        /// Strings pass through unchanged and are not checked as dates. A DateTime uses its
        /// parameterless ToString, which is the current culture's general format, not MM/dd/yyyy.
        /// Nothing here returns null, so a missing value reaches the parameter as an empty string
        /// rather than DBNull.
        /// </summary>
        public virtual string OnQueryAsDateString(string targetField, object value)
        {
            if (value != null)
            {
                if (value is string)
                {
                    return Convert.ToString(value);
                }
                if (value is DateTime)
                {
                    return ((DateTime)value).ToString();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Accepts a DateTime, or a non-empty string that DateTime.TryParse accepts under the
        /// current culture. Anything else, including other types, gives DateTime.MinValue.
        /// </summary>
        public virtual DateTime OnQueryAsDateTime(string targetField, object value)
        {
            if (value != null)
            {
                if (value is DateTime)
                {
                    return Convert.ToDateTime(value);
                }
                if (value is String && !string.IsNullOrEmpty(value.ToString()))
                {
                    DateTime result = new DateTime();

                    if (DateTime.TryParse(value.ToString(), out result))
                    {
                        return result;
                    }
                }
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Accepts the same inputs as OnQueryAsDateTime, but returns null where that method returns
        /// MinValue, so the parameter becomes DBNull.
        /// </summary>
        public virtual DateTime? OnQueryAsDateTimeNullable(string targetField, object value)
        {
            if (value != null)
            {
                if (value is DateTime)
                {
                    return ((DateTime)value);
                }
                if (value is String && !string.IsNullOrEmpty(value.ToString()))
                {
                    DateTime result = new DateTime();

                    if (DateTime.TryParse(value.ToString(), out result))
                    {
                        return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Only a boxed decimal passes, so an int or double property mapped with Decimal gives 0
        /// instead of its numeric value.
        /// </summary>
        public virtual decimal OnQueryAsDecimal(string targetField, object value)
        {
            if (value == null || (!(value is decimal)))
            {
                return 0.0M;
            }

            return Convert.ToDecimal(value);
        }

        public virtual decimal? OnQueryAsDecimalNullable(string targetField, object value)
        {
            if (value == null || (!(value is decimal)))
            {
                return null;
            }

            return Convert.ToDecimal(value);
        }

        /// <summary>
        /// Only a boxed int passes, so long, short or string values give 0.
        /// </summary>
        public virtual int OnQueryAsInteger(string targetField, object value)
        {
            if (value == null || (!(value is int)))
            {
                return 0;
            }

            return Convert.ToInt32(value);
        }

        public virtual int? OnQueryAsIntegerNullable(string targetField, object value)
        {
            if (value == null || (!(value is int)))
            {
                return null;
            }

            return Convert.ToInt32(value);
        }

        /// <summary>
        /// Does no rounding, unlike OnFillAsMoney: a decimal goes to the parameter exactly as
        /// stored.
        /// </summary>
        public virtual decimal OnQueryAsMoney(string targetField, object value)
        {
            if (value == null || (!(value is decimal)))
            {
                return 0.0M;
            }

            return Convert.ToDecimal(value);
        }

        public virtual decimal? OnQueryAsMoneyNullable(string targetField, object value)
        {
            if (value == null || (!(value is decimal)))
            {
                return null;
            }

            return Convert.ToDecimal(value);
        }

        /// <summary>
        /// Only actual strings pass. A number or any other type becomes null and therefore DBNull.
        /// </summary>
        public virtual string OnQueryAsString(string targetField, object value)
        {
            if (value == null || (!(value is string)))
            {
                return null;
            }

            return Convert.ToString(value);
        }

        /// <summary>
        /// Null and non-string values become string.Empty, so this format never sends DBNull.
        /// </summary>
        public virtual string OnQueryAsStringDefaultEmpty(string targetField, object value)
        {
            if (value == null || (!(value is string)))
            {
                return string.Empty;
            }

            return Convert.ToString(value);
        }

        /// <summary>
        /// ADO.NET represents SQL NULL with DBNull.Value, not a CLR null. Every OnFillDbParameter
        /// branch calls this right after assigning Value.
        /// </summary>
        public virtual void FixNullParameter(DbParameter parameter)
        {
            if(parameter.Value == null)
            {
                parameter.Value = DBNull.Value;
            }
        }

        /// <summary>
        /// Loads either an Object, a DataRow or a DbDataReader into itself.
        /// </summary>
        /// <param name="source">An Object (Linq-based object), a DataRow or a DbDataReader</param>
        public virtual void Load<T>(object source) where T : DTO
        {
            if (source == null)
            {
                // With the default ThrowLoadFailedException this throws, so the type checks below
                // are not reached for null.
                ThrowLoadFailedException(new NullDataException("Object to be loaded from is null"));
            }

            // The source is matched by its runtime type. Anything that is neither a reader nor a
            // row, such as an entity object, falls back to reading its public properties by
            // reflection.
            if (source is DbDataReader)
            {
                OnLoadDataReader<T>(source);
                return;
            }
            
            if (source is DataRow)
            {
                OnLoadDataRow<T>(source);
                return;
            }
            
            OnLoadObject<T>(source);
        }

        /// <summary>
        /// Each call uses exactly one row: Read moves to the next record, so repeated Load calls on
        /// the same reader walk through its rows in order.
        /// </summary>
        private void OnLoadDataReader<T>(object o) where T : DTO
        {
            DbDataReader dataReader = o as DbDataReader;

            if (dataReader == null)
            {
                ThrowLoadFailedException(new NullDataException("Data reader is null"));
            }

            if (!dataReader.Read())
            {
                // An empty result set raises DataNotFoundException rather than leaving the
                // properties at their defaults.
                ThrowLoadFailedException(new DataNotFoundException("Data reader does not contain any records"));
            }

            PropertyInfo[] dtoPropertiesOfGenericType = typeof(T).GetProperties();

            foreach (PropertyInfo dtoProperty in dtoPropertiesOfGenericType)
            {
                DataMapAttribute attribute = Attribute.GetCustomAttribute(dtoProperty, typeof(DataMapAttribute)) as DataMapAttribute;

                // Only properties with a non-empty SourceField are loaded; TargetFields play no
                // part in loading.
                if (attribute != null && !string.IsNullOrEmpty(attribute.SourceField))
                {
                    object value = dataReader[attribute.SourceField];

                    OnSetProperty(dtoProperty, value);
                }
            }
        }

        /// <summary>
        /// All load errors pass through this one virtual method, so a subclass can override it to
        /// wrap or replace them. The default rethrows the given exception.
        /// </summary>
        public virtual void ThrowLoadFailedException(Exception ex)
        {
            throw ex;
        }

        /// <summary>
        /// Maps the same way as the reader path but skips the Read step. A DataRow's string indexer
        /// throws ArgumentException if SourceField is not a column of the row's table.
        /// </summary>
        private void OnLoadDataRow<T>(object o) where T : DTO
        {
            DataRow dataRow = o as DataRow;

            if (dataRow == null)
            {
                ThrowLoadFailedException(new NullDataException("Data row is null"));
            }

            PropertyInfo[] dtoPropertiesOfGenericType = typeof(T).GetProperties();

            foreach (PropertyInfo dtoProperty in dtoPropertiesOfGenericType)
            {
                DataMapAttribute attribute = Attribute.GetCustomAttribute(dtoProperty, typeof(DataMapAttribute)) as DataMapAttribute;

                if (attribute != null && !string.IsNullOrEmpty(attribute.SourceField))
                {
                    object value = dataRow[attribute.SourceField];

                    OnSetProperty(dtoProperty, value);
                }
            }
        }

        private void OnLoadObject<T>(object o) where T : DTO
        {
            PropertyInfo[] dtoPropertiesOfGenericType = typeof(T).GetProperties();

            foreach (PropertyInfo dtoProperty in dtoPropertiesOfGenericType)
            {
                Attribute attribute = Attribute.GetCustomAttribute(dtoProperty, typeof(DataMapAttribute));

                DataMapAttribute dataAttribute = attribute as DataMapAttribute;

                if (dataAttribute != null && !string.IsNullOrEmpty(dataAttribute.SourceField))
                {
                    // The source property name must match SourceField exactly, including case,
                    // unlike the case-insensitive lookup Fill uses for target properties.
                    PropertyInfo objproperty = o.GetType().GetProperties().FirstOrDefault(x => x.Name == dataAttribute.SourceField);

                    object value = objproperty.GetValue(o, null);

                    OnSetProperty(dtoProperty, value);
                }
            }
        }

        /// <summary>
        /// Null and DBNull values are skipped, so the property keeps whatever value it already had.
        /// </summary>
        public virtual void OnSetProperty(PropertyInfo property, object dataValue)
        {
            try
            {
                if (dataValue == null || dataValue == DBNull.Value)
                {
                    return;
                }

                Type type;

                // Nullable<T> properties are converted to their underlying type, because
                // Convert.ChangeType cannot target Nullable<> directly. For example, a long 5 for
                // an int? property becomes an int 5, which SetValue accepts.
                if (property.PropertyType.IsGenericType &&
                    property.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    type = property.PropertyType.GetGenericArguments()[0];
                }
                else
                {
                    type = property.PropertyType;
                }
                
                // ChangeType requires dataValue to implement IConvertible. Converting to an
                // integer type rounds half to even, so 2.5m into an int property gives 2 and 3.5m
                // gives 4.
                object propValue = Convert.ChangeType(dataValue, type);

                property.SetValue(this, propValue, null);
            }
            catch (InvalidCastException ex)
            {
                // Only InvalidCastException is wrapped with the value, target type and property
                // name; FormatException or OverflowException from ChangeType propagate unchanged.
                throw new Exception(string.Format("Cannot convert {0} to type {1}. Property: {2}", dataValue.ToString(), property.PropertyType, property.Name), ex);
            }
        }
    }
}
