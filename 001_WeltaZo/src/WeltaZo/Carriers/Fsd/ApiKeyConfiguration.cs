/*
 * Reads the FSD API key from the connection strings in the application configuration each time
 * Value is read, without caching it. It throws a WeltaZoException when the entry named FSD.Api-Key
 * is absent or empty. FsdWebServiceLayer reads it in its constructor, so a missing key makes
 * construction fail.
 */
namespace WeltaZo.Carriers.Fsd
{
    using System.Configuration;
    using WeltaZo.Integration.Resources;
    using WeltaZo.Integration.Exceptions;

    sealed class ApiKeyConfiguration
    {
        static readonly string ConnectionStringName = "FSD.Api-Key";

        public static string Value
        {
            get
            {
                string connectionString = string.Empty;

                ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[ConnectionStringName];
                if (settings != null)
                {
                    connectionString = settings.ConnectionString;
                }

                if (string.IsNullOrEmpty(connectionString))
                {
                    throw new WeltaZoException(MessageManager.GetMessage(MessageKeys.Exceptions.ConfigurationSettingNotFound, ConnectionStringName));
                }

                return connectionString;
            }
        }
    }
}
