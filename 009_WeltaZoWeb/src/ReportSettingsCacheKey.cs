/*
 * Cache key whose single fixed part names the report settings data set.
 */
using WeltaZo.Web.Components;

namespace WeltaZo.Web
{
    internal class ReportSettingsCacheKey : CacheKey
    {
        public ReportSettingsCacheKey() : base(new string[]
        {
            "WeltaZo.DataSet.ReportSettings"
        })
        {
        }
    }
}
