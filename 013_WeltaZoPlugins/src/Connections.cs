/*
 * Resolves connection strings by name from the application configuration, returning null when the
 * name is not configured. The three properties wrap fixed names and re-read the configuration on
 * every access.
 */
using System.Configuration;

namespace WeltaZo.Plugins
{
	public sealed class Connections
	{
		private Connections()
		{
		}

		public static string NamedConnection(string name)
		{
			ConnectionStringSettings connectionStringSetting = ConfigurationManager.ConnectionStrings[name];
			if (connectionStringSetting != null)
				return connectionStringSetting.ConnectionString;

			return null;
		}

        public static string WeltaZo
        {
            get { return Connections.NamedConnection("dsConnection0101"); }
        }

        public static string WeltaZoPortal
        {
            get { return Connections.NamedConnection("dsConnection0103"); }
        }

		public static string Host
		{
			get { return Connections.NamedConnection("HostConnection"); }
		}
	}
}
