using System.Configuration;

namespace WeltaZo.Integration.Resources
{
    /// <summary>
    /// The connection strings the integration layer uses, read from the configuration file.
    /// </summary>
    public sealed class DataSources
    {
        private DataSources()
        {
        }

        /// <summary>
        /// The WeltaZo database (connection string dsConnection0101); null when it is not configured.
        /// </summary>
        public static string WeltaZo
        {
            get
            {
                ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["dsConnection0101"];
                return setting == null ? null : setting.ConnectionString;
            }
        }
    }
}
