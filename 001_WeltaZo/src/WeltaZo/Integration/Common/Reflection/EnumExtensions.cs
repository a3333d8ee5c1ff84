using App.Shipping.Support;

namespace WeltaZo.Integration.Common.Reflection
{
    /// <summary>
    /// Conversion of stored text to enumeration values.
    /// </summary>
    internal static class EnumExtensions
    {
        /// <summary>The named value of the enumeration, ignoring case, or the default.</summary>
        public static T ToEnum<T>(this string value, T defaultValue) where T : struct
        {
            return ShipmentHelpers.ParseEnum(value, defaultValue);
        }
    }
}
