using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using WeltaZo.ManCon.Installer;
using Xunit;

namespace WeltaZo.Tests.ManConInstallerTests
{
    public class ManConInstallerTests
    {
        static void Commit(string target, string isEnterprise)
        {
            var installer = new WeltaZoManConInstaller { Context = new InstallContext() };
            installer.Context.Parameters["target"] = target;
            installer.Context.Parameters["server"] = "db1";
            installer.Context.Parameters["db"] = "WeltaZo";
            installer.Context.Parameters["isEnterprise"] = isEnterprise;
            installer.Commit(new Hashtable());
        }

        [Fact]
        public void CommitWritesSessionStateAndConnectionStringUnderManagement()
        {
            var target = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(target, "Management"));

            Commit(target, "");

            var management = Path.Combine(target, "Management");
            Assert.Contains("mode=\"StateServer\"", File.ReadAllText(Path.Combine(management, "sessionState.config")));
            var add = XDocument.Load(Path.Combine(management, "ConnectionStrings.config")).Root.Elements("add").Single();
            Assert.Equal("Provider=SQLOLEDB;server=db1;database=WeltaZo;Integrated Security=SSPI;", add.Attribute("connectionString").Value);
        }

        [Fact]
        public void EnterpriseInstallTakesTheSiblingConnectionAndWritesAtTheTarget()
        {
            var root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var target = Directory.CreateDirectory(Path.Combine(root, "Enterprise")).FullName;
            // The sibling path is written with a backslash: on this system it is one file name.
            File.WriteAllText(Path.Combine(root, "WeltaZo\\ConnectionStrings.config"),
                "<connectionStrings><add name='dsConnection0101' connectionString='Provider=SQLOLEDB;server=old;' /></connectionStrings>");
            File.WriteAllText(Path.Combine(target, "sessionState.config"), "kept");

            Commit(target, "1");

            Assert.Equal("kept", File.ReadAllText(Path.Combine(target, "sessionState.config")));
            var add = XDocument.Load(Path.Combine(target, "ConnectionStrings.config")).Root.Elements("add").Single();
            Assert.Equal("Provider=SQLOLEDB;server=db1;database=WeltaZo;Integrated Security=SSPI;", add.Attribute("connectionString").Value);
        }
    }
}
