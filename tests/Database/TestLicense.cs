using System;
using System.Configuration;
using System.Configuration.Internal;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Tests.Database
{
    /// <summary>
    /// A test's own licence: license.config written into the test's base directory, where the licence import puts it
    /// beside the application, and served as the weltaZo/license.config section (an application's config names that
    /// file as the section's source; the tests' App.config has no such section). Disposing removes both.
    /// </summary>
    internal sealed class TestLicense : IDisposable
    {
        static readonly FieldInfo ConfigSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
        readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "license.config");
        readonly object original;

        /// <summary>
        /// A licence for the products (the configured product when none is named) until the expiration date, whose
        /// entry for the site lists the carriers (comma separated).
        /// </summary>
        public TestLicense(string siteName, string carriers, DateTime expiration, params string[] products)
        {
            var product = new XElement("product");
            foreach (string name in products.Length == 0 ? new[] { WeltaZoConfig.GetProductName() } : products)
                product.Add(new XElement("add", new XAttribute("name", name), new XAttribute("expiration", expiration.ToString("yyyy-MM-dd")), new XAttribute("serialnumber", "T-" + name)));
            new XElement("license.config",
                new XElement("company", new XAttribute("companyName", "Company of " + siteName)),
                new XElement("sites", new XElement("add", new XAttribute("companyName", siteName), new XAttribute("carriers", carriers))),
                product).Save(path);

            // The caches start the web runtime, which under Mono takes the configuration over for good: it is started
            // here, and the test assembly's configuration given back, before the licence section is served beside it.
            GC.KeepAlive(System.Web.HttpRuntime.Cache);
            ClientConfiguration.Restore();
            // A licence made while another is in place is served beside the test assembly's own configuration, so that
            // disposing them in any order gives that configuration back.
            original = ConfigSystem.GetValue(null);
            if (original is LicenseConfigSystem served)
                original = served.inner;
            ConfigSystem.SetValue(null, new LicenseConfigSystem((IInternalConfigSystem)original, path));
        }

        public void Dispose()
        {
            ConfigSystem.SetValue(null, original);
            File.Delete(path);
        }

        sealed class LicenseConfigSystem : IInternalConfigSystem
        {
            internal readonly IInternalConfigSystem inner;
            readonly string path;

            public LicenseConfigSystem(IInternalConfigSystem inner, string path)
            {
                this.inner = inner;
                this.path = path;
            }

            public object GetSection(string configKey)
            {
                return configKey == LicenseConfigSection.SectionName ? new FileLicenseSection(path) : inner.GetSection(configKey);
            }

            public void RefreshConfig(string sectionName)
            {
                inner.RefreshConfig(sectionName);
            }

            public bool SupportsUserConfig
            {
                get { return inner.SupportsUserConfig; }
            }
        }

        sealed class FileLicenseSection : LicenseConfigSection
        {
            public FileLicenseSection(string path)
            {
                using (var reader = XmlReader.Create(path))
                {
                    reader.MoveToContent();
                    DeserializeSection(reader);
                }
            }
        }
    }
}
