using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using WeltaZo.WebServices.Installer;
using Xunit;

namespace WeltaZo.Tests.WebServicesInstallerTests
{
    public class WebServicesInstallerTests
    {
        static string Commit(string target, params string[] parameters)
        {
            var installer = new WebServicesInstaller { Context = new InstallContext() };
            installer.Context.Parameters["configFile"] = Path.Combine(target, "ConnectionStrings.config");
            installer.Context.Parameters["TARGETDIR"] = target;
            for (int i = 0; i < parameters.Length; i += 2)
                installer.Context.Parameters[parameters[i]] = parameters[i + 1];
            var state = new Hashtable();
            installer.Install(state);
            installer.Commit(state);
            return installer.Context.Parameters["configFile"];
        }

        static string Connection(string config, string name) =>
            XDocument.Load(config).Root.Elements("add").Single(x => x.Attribute("name").Value == name).Attribute("connectionString").Value;

        static string NewTarget()
        {
            var target = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(target);
            return target;
        }

        [Fact]
        public void CommitWritesConnectionStringsAndCertificationConfig()
        {
            var target = NewTarget();
            var config = Commit(target, "server", "db1", "db", "WeltaZo", "user", "u", "password", "p");

            Assert.Equal("Provider=SQLOLEDB;server=db1;database=WeltaZo;User ID=u;Password=p;", Connection(config, "dsConnection0101"));
            Assert.Equal("127.0.0.1,2000", Connection(config, "Fdx.Fsms.01"));
            Assert.True(File.Exists(Path.Combine(target, "certification.config")));
        }

        [Fact]
        public void FilledConnectionStringStaysWithoutServerAndTheUspsUserInfoIsTakenOut()
        {
            var target = NewTarget();
            File.WriteAllText(Path.Combine(target, "ConnectionStrings.config"),
                "<connectionStrings><add name='dsConnection0101' connectionString='kept' />" +
                "<add name='Pwt.Api.Rate' connectionString='https://user%3Akey@example.invalid/' />" +
                "<add name='Pos.Pdx.PROD' connectionString='https://prod@example.invalid/' /></connectionStrings>");

            var config = Commit(target, "db", "WeltaZo");

            Assert.Equal("kept", Connection(config, "dsConnection0101"));
            Assert.Equal("user:key", Connection(config, "Pwt.Api.Rate"));
            Assert.Equal("prod", Connection(config, "Pos.Pdx"));
        }

        [Fact]
        public void CommitKeepsOnlyTheNewestLog()
        {
            var target = NewTarget();
            var log = Directory.CreateDirectory(Path.Combine(target, "Log")).FullName;
            File.WriteAllText(Path.Combine(log, "old.dsapp.log"), "");
            File.SetLastWriteTimeUtc(Path.Combine(log, "old.dsapp.log"), System.DateTime.UtcNow.AddDays(-1));
            File.WriteAllText(Path.Combine(log, "new.dsapp.log"), "");

            Commit(target, "server", "db1", "db", "WeltaZo");

            Assert.Equal(new[] { "new.dsapp.log" }, Directory.GetFiles(log).Select(Path.GetFileName).ToArray());
        }
    }
}
