using System.Collections.Generic;
using App.Shipping.Support;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Management;
using Xunit;

namespace WeltaZo.Tests.Core
{
    public class ManagementTests
    {
        [Fact]
        public void DefaultAccountOfACarrierIsFoundByIsDefault()
        {
            var accounts = new List<Account>
            {
                new Account { SiteName = "Main", CarrierAbbreviation = "GEN", AccountNumber = "1", IsDefault = false },
                new Account { SiteName = "Main", CarrierAbbreviation = "GEN", AccountNumber = "2", IsDefault = true },
                new Account { SiteName = "Main", CarrierAbbreviation = "XPO", AccountNumber = "3", IsDefault = true },
            };

            var found = AccountFilter.Filter(accounts, new[]
            {
                new AccountFilterParameter { AccountFilterAttribute = AccountFilterAttribute.CarrierAbbreviation, AccountFilterValue = "gen" },
                new AccountFilterParameter { AccountFilterAttribute = AccountFilterAttribute.IsDefault, AccountFilterValue = bool.TrueString },
            });

            Assert.Equal("2", Assert.Single(found).AccountNumber);
        }

        [Fact]
        public void GenericSpecialServiceParametersFillTheirRuleColumns()
        {
            var fields = new SpecialServiceTypeFields(new[]
            {
                new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.Value, Description = "Amount", Rule = "R" },
                new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.ContactName, Description = "Contact Name", IsRequired = true },
                new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.Address, Description = "Billing Address", Rule = "O" },
            });

            Assert.Equal(new[] { "R", "Amount", "R", "Contact Name", "O", "Billing Address" },
                new[] { fields.Amount, fields.AmountDesc, fields.Text, fields.TextDesc, fields.Reference, fields.ReferenceDesc });
            // Columns without a parameter stay empty, which the insert stores as NULL.
            Assert.Equal(string.Empty, fields.Date);
        }
    }
}
