using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace WeltaZo.Tests.Services
{
    /// <summary>
    /// Declares the licence section (weltaZo/license.config, read from license.config in the application base
    /// directory, as the programs' configuration does) in the test assembly's configuration while it lives; on
    /// dispose the configuration and the directory are as they were, with no licence file.
    /// </summary>
    internal sealed class LicenceSection : IDisposable
    {
        readonly string configuration = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        readonly string licence = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "license.config");
        readonly string original;

        public LicenceSection()
        {
            original = File.ReadAllText(configuration);
            var document = XDocument.Parse(original);
            document.Root.AddFirst(new XElement("configSections", new XElement("sectionGroup", new XAttribute("name", "weltaZo"),
                new XElement("section", new XAttribute("name", "license.config"), new XAttribute("type", "WeltaZo.Integration.Resources.LicenseConfigSection, WeltaZo.Integration")))));
            document.Root.Add(new XElement("weltaZo", new XElement("license.config", new XAttribute("configSource", "license.config"))));
            document.Save(configuration);
            Reload();
        }

        /// <summary>
        /// A zip archive holding the licence as license.config, as the licence is uploaded.
        /// </summary>
        public static byte[] Zip(string licence)
        {
            using (var stream = new MemoryStream())
            {
                using (var archive = new ZipArchive(stream, ZipArchiveMode.Create))
                using (var writer = new StreamWriter(archive.CreateEntry("license.config").Open(), Encoding.UTF8))
                {
                    writer.Write(licence);
                }
                return stream.ToArray();
            }
        }

        public void Dispose()
        {
            File.WriteAllText(configuration, original);
            File.Delete(licence);
            Reload();
        }

        /// <summary>
        /// Mono keeps the configuration it read; a new client configuration system reads the file again.
        /// </summary>
        static void Reload()
        {
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            Type client = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            system.SetValue(null, Activator.CreateInstance(client, true));
        }
    }
}
