/*
 * Serves report settings from a shared cache through one static key and one static dsSecurity
 * instance, both created in the static constructor. Reads hand Load to the cache manager; adds and
 * deletes write through dsSecurity and then drop the cached entry.
 */
using WeltaZo.Web.Components;
using System.Data;

namespace WeltaZo.Web
{
    internal sealed class ReportSettingsHelper
    {
        static ReportSettingsHelper()
        {
            key = new ReportSettingsCacheKey();
            security = new WeltaZo.Web.Core.dsSecurity();
        }

        private ReportSettingsHelper()
        {
        }

        public static DataSet GetReportSettings()
        {
            return CacheManager.Get<DataSet>(key, Load);
        }

        public static void AddReportSetting(string siteName, string siteServiceCode, string reportName)
        {
            security.AddReportSetting(siteName, siteServiceCode, reportName);
            // Removing after the write means that a later read loads the changed settings rather
            // than the cached copy.
            CacheManager.Remove<DataSet>(key);
        }

        public static void DeleteReportSetting(int id)
        {
            security.DeleteReportSetting(id);
            CacheManager.Remove<DataSet>(key);
        }

        private static DataSet Load(CacheKey key)
        {
            DataSet result = security.GetReportSettings();
            // A null result becomes an empty data set, so Load itself never returns null.
            if (result == null)
            {
                return new DataSet();
            }
            return result;
        }

        private static ReportSettingsCacheKey key;
        private static WeltaZo.Web.Core.dsSecurity security;

    }
}
