using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using TELMELIN;
using TELMELIN.Resources;
using Xunit;

namespace WeltaZo.Tests.Telmelin
{
    /// <summary>
    /// The rules the jobs rest on, through TELMELIN's own classes in this process (its settings
    /// file is this test host's). The order host is the stand-in that the fixture starts.
    /// </summary>
    [Collection("TELMELIN")]
    public class TelmelinRuleTests
    {
        [Fact]
        public void MtIntegratedReadsBothReplyFormsLongestSideFirst()
        {
            MtIntegrated dims = MtIntegrated.Parse("DIM=12,5,16;DS=6;T=1018;WT=2;WU=LB;DU=IN");
            Assert.Equal(new[] { 16m, 12m, 5m, 2m }, new[] { dims.Length, dims.Width, dims.Height, dims.Weight });

            MtIntegrated weightAndDims = MtIntegrated.Parse("D=10.5X30.2X20,WT=3.000000,FT_TYPE=LBS_IN,RC=25,RM=ACTIVE");
            Assert.Equal(new[] { 30.2m, 20m, 10.5m, 3m }, new[] { weightAndDims.Length, weightAndDims.Width, weightAndDims.Height, weightAndDims.Weight });

            MtIntegrated unknown = MtIntegrated.Parse("NO DATA");
            Assert.Equal(new[] { 0m, 0m, 0m, 0m }, new[] { unknown.Length, unknown.Width, unknown.Height, unknown.Weight });
        }

        [Fact]
        public void MtIntegratedConvertsCentimetresAndKilograms()
        {
            MtIntegrated dims = MtIntegrated.Parse("DIM=30,20,0.4;WT=2;WU=KG;DU=CM");
            Assert.Equal(new[] { 12, 8, 1 }, new[] { dims.LengthInInches, dims.WidthInInches, dims.HeightInInches });
            Assert.Equal(4.4092m, dims.WeightInPounds);
        }

        private static JObject PrintLabel(string printer, string contentType, string content)
        {
            return JObject.Parse(CommandMessageProcessor.ProcessMessage("{\"data\":{\"command\":\"print_label\",\"printerPath\":\"" +
                Uri.EscapeDataString(printer) + "\",\"contentType\":\"" + contentType + "\",\"content\":\"" + content + "\"}}"));
        }

        [Fact]
        public void LabelContentIsDecodedByItsType()
        {
            string printer = Path.GetTempFileName();
            string zpl = Convert.ToBase64String(Encoding.ASCII.GetBytes("^XA^XZ"));

            Assert.False((bool)PrintLabel(printer, "binary/zpl", zpl)["Error"]);
            Assert.Equal("^XA^XZ", File.ReadAllText(printer));

            Assert.Equal("Message content is not a valid base64 string", (string)PrintLabel(printer, "text/zpl", "not base64!")["ErrorMessage"]);
            Assert.True((bool)PrintLabel(printer, "gzip/zpl", zpl)["Error"]);
            Assert.Equal("Message does not include printer path", (string)PrintLabel("", "text/zpl", zpl)["ErrorMessage"]);
        }

        [Fact]
        public void LocalFileOutputWritesALabelFileInsteadOfPrinting()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Label");
            int before = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.lbl").Length : 0;
            string printer = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

            SettingsManager.Instance.SetProperty("Peripheral", "LabelOutputMode", "LocalFile");
            try
            {
                Assert.False((bool)PrintLabel(printer, "text/zpl", Convert.ToBase64String(Encoding.ASCII.GetBytes("^XA^XZ")))["Error"]);
            }
            finally
            {
                SettingsManager.Instance.SetProperty("Peripheral", "LabelOutputMode", "LabelPrinter");
            }

            Assert.Equal(before + 1, Directory.GetFiles(folder, "*.lbl").Length);
            Assert.False(File.Exists(printer));
        }

        private static JObject Relay(string host, string port, string message)
        {
            SettingsManager.Instance.SetProperty("DsHostConnector", "RelayRemoteHost", host);
            SettingsManager.Instance.SetProperty("DsHostConnector", "RelayRemotePort", port);
            APIConnector.Reset();
            try
            {
                return JObject.Parse(APIConnector.RelayMessageAsync(message).Result);
            }
            finally
            {
                SettingsManager.Instance.SetProperty("DsHostConnector", "RelayRemoteHost", "localhost");
                SettingsManager.Instance.SetProperty("DsHostConnector", "RelayRemotePort", "31489");
                APIConnector.Reset();
            }
        }

        [Fact]
        public void RelayErrorsComeBackAsErrorMessages()
        {
            // the host refuses a message it cannot read: its reason phrase is the error
            Assert.Equal("Bad Request", (string)Relay("localhost", "31489", "{\"data\":{\"command\":\"get_order\"}}")["ErrorMessage"]);

            // a certificate not issued for the configured host is refused
            JObject wrongName = Relay("127.0.0.1", "31489", "{\"data\":{\"command\":\"get_order\",\"orderNumber\":\"1\"}}");
            Assert.True((bool)wrongName["Error"]);
            Assert.NotEqual("get_order", (string)wrongName["ResponseType"]);

            // nothing listening
            JObject refused = Relay("localhost", "1", "{\"data\":{\"command\":\"get_order\",\"orderNumber\":\"1\"}}");
            Assert.True((bool)refused["Error"]);
            Assert.Equal("error", (string)refused["ResponseType"]);
        }
    }
}
