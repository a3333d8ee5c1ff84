using System;
using ThermalLabels;
using WeltaZo.Integration.DataObjects.Management;
using Xunit;

namespace WeltaZo.Tests.Core.Gen
{
    public class GenDataLabelTests
    {
        [Fact]
        public void DataLabelsCarryTheLabelFieldsAsXmlJsonAndCsv()
        {
            var label = LabelTemplateFactory.Create(LabelTemplateOption.Paper4x6AndEPLDirectSemi);
            label.ConsigneeName = "Pat \"PD\" Doe";
            label.ProNumber = "P123";
            label.ShipWeight = 2.5M;

            Assert.Contains("<ProNumber>P123</ProNumber>", label.BuildXmlLabel());
            Assert.Contains("\"ShipWeight\":\"2.5\"", label.BuildJsonLabel());
            string[] csv = label.BuildCsvLabel().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            int column = Array.IndexOf(csv[0].Split(','), "\"ConsigneeName\"");
            Assert.Equal("\"Pat \"\"PD\"\" Doe\"", csv[1].Split(',')[column]);
        }
    }
}
