using System;
using System.Configuration;
using System.Reflection;
using Xunit;

// Tests that read the configuration (the database's connection string) must not run beside one that makes a web
// request's context, after which Mono reads configuration from web.config.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WeltaZo.Tests.Database
{
    /// <summary>
    /// Gives the tests back the test assembly's configuration (WeltaZo.Tests.dll.config, with dsConnection0101) when
    /// a test before them made a web request's context: Mono then hands ConfigurationManager over to the web
    /// configuration for good.
    /// </summary>
    internal static class ClientConfiguration
    {
        public static void Restore()
        {
            System.Web.HttpContext.Current = null;
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            if (system == null || system.GetValue(null) == null || system.GetValue(null).GetType().Name != "HttpConfigurationSystem") return;
            Type client = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            system.SetValue(null, Activator.CreateInstance(client, true));
        }
    }
}
