using System;
using WeltaZo.Integration.Resources;
using Xunit;

namespace WeltaZo.Tests.Integration
{
    public class MessageManagerTests
    {
        [Fact]
        public void LooksUpTextAndNumberByKeyAndFillsArguments()
        {
            var key = new MessageKey("Exceptions.NotFound");

            Assert.Equal("Shipment not found.", MessageManager.GetMessage(key, "Shipment"));
            Assert.Equal(2, MessageManager.GetMessageNumber(key));
        }

        [Fact]
        public void UnknownKeyThrows()
        {
            Assert.Throws<InvalidOperationException>(() => MessageManager.GetMessage(new MessageKey("No.Such.Key")));
        }
    }
}
