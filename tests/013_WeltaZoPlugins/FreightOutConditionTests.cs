using System;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.DataOut;
using WeltaZo.Plugins.FreightOut;
using Xunit;

namespace WeltaZo.Tests.Plugins
{
    public class FreightOutConditionTests
    {
        [Theory]
        [InlineData("OrderNumber", FreightOutOperator.Equals, "ab-1", "AB-1", true)]
        [InlineData("OrderNumber", FreightOutOperator.BeginsWith, "ab", "AB-1", false)]
        [InlineData("OrderValue", FreightOutOperator.GreaterThan, "100", "250", true)]
        [InlineData("ShipToState", FreightOutOperator.GreaterThan, "OK", "TX", true)]
        [InlineData("ReferenceS1", FreightOutOperator.IsTrue, "", "Yes", true)]
        [InlineData("ReferenceP1", FreightOutOperator.NoOperator, "", "", false)]
        [InlineData("Unknown", FreightOutOperator.NoOperator, "", "x", false)]
        public void OrderBaseConditionComparesTheNamedField(string field, FreightOutOperator op, string conditionValue, string fieldValue, bool matches)
        {
            var dsBase = new dsBaseClass();
            var property = typeof(dsBaseClass).GetProperty(field);
            if (property != null)
            {
                property.SetValue(dsBase, Convert.ChangeType(fieldValue, property.PropertyType));
            }
            var condition = new FreightOutCondition { Condition = field, Operator = op, ConditionValue = conditionValue };

            Assert.Equal(matches, condition.FreightOutOrderBaseConditionIsMatch(dsBase));
        }

        [Theory]
        [InlineData("International", true, "fdx", true)]
        [InlineData("Domestic", true, "FDX", false)]
        [InlineData("Domestic", false, "GEN", false)]
        public void CarrierBaseConditionMatchesCarrierAndDestination(string destinationType, bool international, string carrier, bool matches)
        {
            var dsBase = new dsBaseClass { CarrierAbbrev = "FDX", ServiceIsInternational = international };
            var condition = new FreightOutCondition { DestinationType = destinationType, Carrier = carrier };

            Assert.Equal(matches, condition.FreightOutCarrierBaseConditionIsMatch(dsBase));
        }

        [Theory]
        [InlineData(BillingTypeOptions.Prepaid, 220, 30)]
        [InlineData(BillingTypeOptions.ThirdParty, 50, 40)]
        public void SenderBillingTakesThePrepaidActions(BillingTypeOptions billingType, decimal pub, decimal neg)
        {
            var dsBase = new dsBaseClass { BillingType = billingType, PackageTotalPubAmount = 200, PackageTotalNegAmount = 20 };
            var condition = new FreightOutCondition
            {
                ApplyPrepaidBillingActions = true,
                BillingPrepaidPubRateAction = FreightOutAction.AddPercentage, BillingPrepaidPubRateValue = "10",
                BillingPrepaidNegRateAction = FreightOutAction.AddFixedAmount, BillingPrepaidNegRateValue = "5", BillingPrepaidNegRateMinimum = 30,
                ApplyOtherPartyBillingActions = true,
                BillingOtherPubRateAction = FreightOutAction.SetAmount, BillingOtherPubRateValue = "50",
                BillingOtherNegRateAction = FreightOutAction.NoAction, BillingOtherNegRateMinimum = 40
            };
            var package = new PackageDataOut();

            condition.UpdatePackageFreightOutAmount(dsBase, package);

            Assert.Equal(pub, package.FreightOutAmountPub);
            Assert.Equal(neg, package.FreightOutAmountNeg);
        }
    }
}
