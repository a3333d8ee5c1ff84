/*
 * Case-insensitive enum parsing: ParseEnum falls back to the given default on failure, while
 * QuickParse throws for unknown or null text.
 */
using System;

namespace WeltaZo.Web.Components
{
    public static class EnumHelper
    {
        public static TEnum ParseEnum<TEnum>(string value, TEnum defaultValue) where TEnum : struct
        {
            TEnum result;
            return Enum.TryParse<TEnum>(value, true, out result) ? result : defaultValue;
        }
        public static TEnum QuickParse<TEnum>(string value)
        {
            return (TEnum)Enum.Parse(typeof(TEnum), value, true);
        }
    }
}
