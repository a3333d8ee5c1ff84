/*
 * Looks up a named entry in an account's property bag, matching the name without regard to case,
 * and returns either its raw string or a flag derived from it. A missing account, an empty bag or
 * an absent entry yields false or an empty string.
 */
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    /// <summary>
    /// UPS属性包读取工具类
    /// </summary>
    internal static class DalsalorPropertiesBagReader
    {
        /// <summary>
        /// 获取布尔值属性（"000"表示false，其他表示true）
        /// </summary>
        public static bool GetBool(DalsalorAccountProperties properties, string propertyName)
        {
            if (properties == null)
                return false;

            if (properties.DalsalorPropertiesBag == null || properties.DalsalorPropertiesBag.Length == 0)
                return false;

            // FirstOrDefault takes the first match, so if the bag holds the same name twice under
            // different casing, the later entries are ignored.
            DalsalorBagProperty bagProperty = properties.DalsalorPropertiesBag
                .FirstOrDefault(x => string.Compare(x.DalsalorPropertyName, propertyName, true) == 0);

            if (bagProperty == null)
                return false;

            // Only the exact text "000" reads as false; a null value or "0" reads as true.
            return bagProperty.DalsalorPropertyValue != "000";
        }

        /// <summary>
        /// 获取字符串属性值
        /// </summary>
        public static string GetValue(DalsalorAccountProperties properties, string propertyName)
        {
            if (properties == null)
                return string.Empty;

            if (properties.DalsalorPropertiesBag == null || properties.DalsalorPropertiesBag.Length == 0)
                return string.Empty;

            DalsalorBagProperty bagProperty = properties.DalsalorPropertiesBag
                .FirstOrDefault(x => string.Compare(x.DalsalorPropertyName, propertyName, true) == 0);

            return bagProperty != null ? (bagProperty.DalsalorPropertyValue ?? string.Empty) : string.Empty;
        }
    }
}
