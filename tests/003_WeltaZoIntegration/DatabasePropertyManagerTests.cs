using System;
using System.Linq;
using WeltaZo.Integration.Resources;
using Xunit;

namespace WeltaZo.Tests.Integration
{
    /// <summary>
    /// Properties kept in the database (MariaDB, started by database/start.sh) through the manager the
    /// integration layer hands out.
    /// </summary>
    public class DatabasePropertyManagerTests
    {
        public DatabasePropertyManagerTests()
        {
            WeltaZo.Tests.Database.ClientConfiguration.Restore();
        }

        [Fact]
        public void PutInsertsThenUpdatesAndGetReadsTheNodeWithItsChildren()
        {
            PropertyManager manager = WeltaZoProperties.GetPropertyManager(PropertyType.Configuration);
            string root = "Tests/" + Guid.NewGuid().ToString("N");

            manager.Put(new PropertyNode { Type = PropertyType.Configuration, Path = root, Name = "Printer", Value = "Zebra" });
            manager.Put(new PropertyNode { Type = PropertyType.Configuration, Path = PropertyManager.MakePath(root, "Printer"), Name = "Port", Value = "9100" });
            manager.Put(new PropertyNode { Type = PropertyType.Configuration, Path = root, Name = "Printer", Value = "Eltron" });

            IPropertyNode printer = manager.Get(PropertyType.Configuration, root, "Printer");
            Assert.Equal("Eltron", printer.Value);
            Assert.True(printer.HasChildNodes);
            Assert.False(manager.Get(PropertyType.Configuration, PropertyManager.MakePath(root, "Printer"), "Port").HasChildNodes);
            Assert.Single(manager.GetNodes(PropertyType.Configuration, root));
        }

        [Fact]
        public void NodesOfAnotherTypeOrPathAreNotFound()
        {
            PropertyManager manager = WeltaZoProperties.GetPropertyManager(PropertyType.System);
            string root = "Tests/" + Guid.NewGuid().ToString("N");
            manager.Put(new PropertyNode { Type = PropertyType.System, Path = root, Name = "Mode", Value = "1" });

            Assert.Null(manager.Get(PropertyType.Compliance, root, "Mode"));
            Assert.Empty(manager.GetNodes(PropertyType.System, root + "/Other"));
        }
    }
}
