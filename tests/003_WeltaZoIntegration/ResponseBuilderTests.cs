using System;
using WeltaZo.Integration.Exceptions;
using Xunit;

namespace WeltaZo.Tests.Integration
{
    using Management = WeltaZo.Integration.DataObjects.Management;
    using Rating = WeltaZo.Integration.DataObjects.Rating;
    using Shipping = WeltaZo.Integration.DataObjects.Shipping;

    /// <summary>
    /// The web services turn every exception into a fault response through these builders.
    /// </summary>
    public class ResponseBuilderTests
    {
        [Fact]
        public void ShippingFaultListsTheExceptionChainWithTypesAndNumbers()
        {
            var ex = new WeltaZoRuleException("Weight is missing", 12, new InvalidOperationException("inner"));

            Shipping.ShippingResponse response = Shipping.ShippingResponseBuilder.GetFaultResponse(ex);

            Assert.False(response.Result);
            Assert.Equal(2, response.Messages.Length);
            Assert.Equal(Shipping.MessageType.Rule, response.Messages[0].Type);
            Assert.Equal(12, response.Messages[0].Number);
            Assert.Equal("Weight is missing", response.Messages[0].Description);
            Assert.Equal(Shipping.MessageType.Fault, response.Messages[1].Type);
            Assert.Equal(-1, response.Messages[1].Number);
        }

        [Fact]
        public void ShippingInstructionIsASuccessAndTypedResponsesCarryTheFault()
        {
            Assert.True(Shipping.ShippingResponseBuilder.GetFaultResponse(new WeltaZoInstructionException("Note", 3)).Result);

            var labels = Shipping.ShippingResponseBuilder.CreateFaultResponse<Shipping.GetPackageLabelResponse>(new NotSupportedException("no"));

            Assert.Equal(950, labels.ShippingResponse.Messages[0].Number);
            Assert.False(labels.ShippingResponse.Result);
        }

        [Fact]
        public void RatingTreatsAnUnnumberedWeltaZoExceptionAsInstruction()
        {
            Rating.RatingResponse response = Rating.RatingResponseBuilder.GetFaultResponse(new WeltaZoException("check", 0));

            Assert.False(response.Result);
            Assert.Equal(Rating.MessageType.Instruction, response.Messages[0].Type);
            Assert.Equal(Rating.MessageType.Fault, Rating.RatingResponseBuilder.GetFaultResponse(new DataAccessException("db", 7)).Messages[0].Type);
        }

        [Fact]
        public void ManagementTreatsAnUnnumberedWeltaZoExceptionAsRuleAndFillsTypedResponses()
        {
            Management.ManagementResponse response = Management.ManagementResponseBuilder.GetFaultResponse(new WeltaZoException("check", 0));
            Assert.Equal(Management.MessageType.Rule, response.Messages[0].Type);

            var status = Management.ManagementResponseBuilder.CreateFaultResponse<Management.CheckAccountStatusResponse>(new WeltaZoFaultException("down", 40));

            Assert.False(status.ManagementResponse.Result);
            Assert.Equal(40, status.ManagementResponse.Messages[0].Number);
            Assert.Equal(Management.MessageType.Fault, status.ManagementResponse.Messages[0].Type);
        }
    }
}
