using System;
using ThermalLabels;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using Xunit;

namespace WeltaZo.Tests.Core
{
    public class GenLabelTests
    {
        private static LabelTemplateFactory.ThermalLabelTemplate ProNumberLabel(string country, string proNumber)
        {
            var label = LabelTemplateFactory.Create(LabelTemplateOption.Paper4x6AndEPLDirectSemi);
            label.ShipperName = "Depot";
            label.ConsigneeName = "Pat Doe";
            label.ConsigneeAddress1 = "1 Main St";
            label.ConsigneeCity = "Dayton";
            label.ConsigneeCountry = country;
            label.CarrierAbbreviation = "GEN";
            label.ServiceSite = "Ground";
            label.ProNumber = proNumber;
            return label;
        }

        [Fact]
        public void ProNumberLabelPrintsTheCountryAbroadAndTheProNumberWhenThereIsOne()
        {
            string domestic = ProNumberLabel("United States", "P123").BuildZplLabel();
            Assert.StartsWith("^XA", domestic);
            Assert.Contains("^FDGEN^FS", domestic);
            Assert.Contains("^FDGround^FS", domestic);
            Assert.Contains("^FDPRO#: P123^FS", domestic);
            Assert.DoesNotContain("United States", domestic);

            string abroad = ProNumberLabel("Canada", null).BuildEplLabel();
            Assert.Contains("A075,0870,0,3,1,2,N,\"Canada\"", abroad);
            Assert.DoesNotContain("Pro#", abroad);
        }

        [Fact]
        public void TemplatesServeOnlyTheirOptionsAndLanguages()
        {
            // An option no thermal template serves, and a language a template has no layout in.
            Assert.Throws<CarrierModuleException>(() => LabelTemplateFactory.Create(LabelTemplateOption.PELRETO_V50_TEST1));
            Assert.Throws<NotSupportedException>(() => ProNumberLabel("United States", null).BuildOtherLabel());
        }
    }
}
