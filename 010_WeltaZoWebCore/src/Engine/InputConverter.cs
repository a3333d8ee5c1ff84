using System;

namespace WeltaZo.Web.Core.Engine
{
    /// <summary>
    /// Converts values to .NET system types.
    /// </summary>
    internal sealed class InputConverter
    {

        /// <summary>
        /// Returns a value indicating whether a value equal to true or y.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Boolean IsTrue(object value)
        {

            // Null, DBNull and empty text count as false rather than throwing.
            if (!HasValue(value))
            {
                return false;
            }

            Boolean isValueTrue;

            // Boolean.TryParse accepts "true"/"false" in any case with surrounding whitespace;
            // anything else falls through to the y/yes checks.
            if (Boolean.TryParse(value.ToString(), out isValueTrue))
            {
                return isValueTrue;
            }
            else
            {
                // Case-insensitive compare, so "Y" and "YES" also count as true; any other text,
                // such as "1", is false.
                if (String.Compare(value.ToString(), "y", true) == 0)
                {
                    return true;
                }
                if (String.Compare(value.ToString(), "yes", true) == 0)
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Returns a number or zero if not found.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Int32 GetNumberOrZero(object value)
        {
            return GetOptionalIntegerValue(value);
        }


        /// <summary>
        /// Returns an integer value or zero.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Int32 GetOptionalIntegerValue(object value)
        {
            Int32 outValue;
            // Text that is not a whole number, or that overflows Int32 (for example "3000000000"),
            // yields 0, the same as no value.
            if (HasValue(value) && Int32.TryParse(value.ToString(), out outValue))
            {
                return outValue;
            }
            return 0;
        }

        /// <summary>
        /// Returns an integer value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Int32 GetIntegerValue(object value, string forField)
        {
            // Missing input gives 0 instead of an error; only present but unconvertible input
            // throws.
            if (!HasValue(value))
            {
                return 0;
            }
            try
            {
                // Convert.ToInt32 rejects decimal text such as "2.5" with FormatException, but a
                // boxed double 2.5 is rounded to even, giving 2.
                return Convert.ToInt32(value);
            }
            catch (ArgumentNullException)
            {
                throw new InputConverterException(forField, "Integer");
            }
            catch (FormatException)
            {
                throw new InputConverterException(forField, "Integer");
            }
            catch (OverflowException)
            {
                throw new InputConverterException(forField, "Integer");
            }
        }

        /// <summary>
        /// Returns a decimal value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Decimal GetDecimalValue(object value, string forField)
        {
            if (!HasValue(value))
            {
                return Decimal.Zero;
            }
            try
            {
                // Parsing uses the current culture, so "1,5" and "1.5" may read differently on
                // different servers.
                return Convert.ToDecimal(value);
            }
            catch (ArgumentNullException)
            {
                throw new InputConverterException(forField, "Decimal");
            }
            catch (FormatException)
            {
                throw new InputConverterException(forField, "Decimal");
            }
            catch (OverflowException)
            {
                throw new InputConverterException(forField, "Decimal");
            }
            
        }

        /// <summary>
        /// Returns an optional decmimal value.
        /// Returns null on no match.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Decimal? GetOptionalDecimalValue(object value)
        {
            if (!HasValue(value))
            {
                return null;
            }

            Decimal outValue;
            if (Decimal.TryParse(value.ToString(), out outValue))
            {
                return outValue;
            }
            return null;

        }

        /// <summary>
        /// Converts a string to a decimal.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Decimal ConvertToDecimalOrZero(string value){

            Decimal decimalValue;
            if (Decimal.TryParse(value, out decimalValue))
            {
                return decimalValue;
            }
            return Decimal.Zero;

        }


        /// <summary>
        /// A date time value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static DateTime GetDateTimeValue(object value, string forField)
        {

            // No HasValue check here: null becomes DateTime.MinValue through Convert, while empty
            // or bad text becomes an InputConverterException.
            try
            {
                return Convert.ToDateTime(value);
            }
            catch (ArgumentNullException)
            {
                throw new InputConverterException(forField, "DateTime");
            }
            catch (FormatException)
            {
                throw new InputConverterException(forField, "DateTime");
            }
            catch (OverflowException)
            {
                throw new InputConverterException(forField, "DateTime");
            }
            
        }

        /// <summary>
        /// Parses a string value and converted into a date time (or the current date as default).
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static DateTime GetDateTimeOrNow(string value)
        {

            var targetDate = InputConverter.GetDateTimeValue(value);
            // The overload returns DateTime?, so null means the value was missing or unparseable
            // and the current local time is used instead.
            if (targetDate == null)
            {
                return DateTime.Now;
            }
            return targetDate.Value;

        }

        /// <summary>
        /// Parses a string value and converts it into a date time (or the current date as default). Converts the resulting date/time into the appropriate timezone.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="timezone"></param>
        /// <returns></returns>
        public static DateTime GetDateTimeOrNow(string value, string timezone)
        {

            var targetDate = InputConverter.GetDateTimeValue(value);
            if (targetDate != null)
            {
                // The parsed value is usually Unspecified kind, which the conversion treats as
                // local server time. An unknown timezone id throws TimeZoneNotFoundException.
                var convertedDate = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(targetDate.Value, timezone);
                return convertedDate;
            }

            var localDate = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.Now, timezone);
            return localDate;

        }


        /// <summary>
        /// A date time value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static DateTime? GetDateTimeValue(object value)
        {

            if (!HasValue(value))
            {
                return null;
            }
            DateTime dateValue;
            if (DateTime.TryParse(value.ToString(), out dateValue))
            {
                return dateValue;
            }
            return null;
        }


        /// <summary>
        /// Returns a typed value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static T GetEnumValue<T>(object value)
        {
            if (!HasValue(value))
            {
                // Both the field name and the type name in the exception are the enum type's name.
                throw new InputConverterException(typeof(T).ToString(), typeof(T).ToString());
            }
            // This path only guards missing input; text that is not a member makes Enum.Parse
            // throw ArgumentException.
            return (T)Enum.Parse(typeof(T), value.ToString(), true);
        }

        /// <summary>
        /// Returns a typed value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static T GetEnumValue<T>(object value, T defaultValue)
        {
            if (!HasValue(value))
            {
                return defaultValue;
            }

            // Enum.IsDefined is case-sensitive and accepts only names, so "pdf" or "1" returns the
            // default even though the case-insensitive parse below would accept them.
            if (!Enum.IsDefined(typeof(T), value.ToString()))
            {
                return defaultValue;
            }

            return (T)Enum.Parse(typeof(T), value.ToString(), true);

        }

        /// <summary>
        /// Converts an enum value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static T? GetOptionalEnumValue<T>(object value) where T : struct
        {

            if (!HasValue(value))
            {
                return null;
            }

            // The same case-sensitive name check applies, so any wrong casing gives null.
            if (!Enum.IsDefined(typeof(T), value.ToString()))
            {
                return null;
            }

            return (T)Enum.Parse(typeof(T), value.ToString(), true);

        }

        /// <summary>
        /// Returns a value indicating whether an object has a value (not null, empty string, or DBNull).
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Boolean HasValue(object value)
        {

            if (value == null)
            {
                return false;
            }

            if (value == System.DBNull.Value)
            {
                return false;
            }

            // Only a zero-length string is empty; whitespace such as " " counts as a value.
            if (value.ToString().Length == 0)
            {
                return false;
            }

            return true;
        }
    }
}
