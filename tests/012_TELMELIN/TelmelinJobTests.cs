using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WeltaZo.Tests.Telmelin
{
    /// <summary>
    /// Each job as a page asks for it: a websocket message to the running TELMELIN, answered
    /// from the stand-ins that run-telmelin.sh starts (scale 12.34 lb; dimensioner 16 x 12 x 5 in
    /// and 3.5 lb; QubeVu 40 x 30 x 12.5 cm and 2.5 kg; the order host).
    /// </summary>
    [Collection("TELMELIN")]
    public class TelmelinJobTests
    {
        private const string SERIAL = "\"intBaudRate\":\"9600\",\"intDataBits\":\"8\",\"strParity\":\"None\",\"strStopBits\":\"1\"";
        private readonly TelmelinFixture telmelin;

        public TelmelinJobTests(TelmelinFixture telmelin)
        {
            this.telmelin = telmelin;
        }

        private JObject Send(string data)
        {
            return JObject.Parse(telmelin.Send("{\"data\":{" + data + "}}"));
        }

        [Fact]
        public void GetVersion()
        {
            JObject answer = Send("\"command\":\"get_version\"");
            Assert.Equal("version_info", (string)answer["ResponseType"]);
            Assert.False((bool)answer["Error"]);
        }

        [Theory]
        [InlineData("genericscale", "\"strScalePath\":\"ttyScale\",\"strScaleInput\":\"P\",\"intCR\":\"true\",\"outputLength\":\"18\",\"mask1\":\"ST\",\"mask2\":\"GS\",\"mask3\":\",\",\"mask4\":\"lb\",\"subStart\":\"1\"", "0", "0", "0", "12.34")]
        [InlineData("readscale", "\"strScalePath\":\"ttyScale\",\"strScaleName\":\"Mettler Toledo SICS\"", "0", "0", "0", "12.3393")]
        [InlineData("readmyscale", "\"strScalePath\":\"ttyScale\",\"strScaleName\":\"Detecto\"", "0", "0", "0", "12.3375")]
        [InlineData("readserialscale", "\"strPort\":\"ttyScale\",\"strScaleName\":\"Mettler Toledo PS60 Serial Scale\"", "0", "0", "0", "12.34")]
        [InlineData("getdimensions", "\"strScalePath\":\"ttyDims\"", "016", "012", "005", "0")]
        [InlineData("getdimensionsbynameddevice", "\"strScalePath\":\"ttyDims\",\"strDeviceName\":\"CubiScan 110\"", "016", "012", "005", "3.50")]
        [InlineData("getdimensionsbynameddevice", "\"strScalePath\":\"127.0.0.1:8099\",\"strDeviceName\":\"Postea QubeVu Dimensioner\"", "16", "12", "5", "5.5115")]
        public void GetWeight(string method, string device, string length, string width, string height, string weight)
        {
            device = device.Replace(":\"tty", ":\"" + TelmelinFixture.RunFolder + "/tty");
            JObject answer = Send("\"command\":\"get_weight\",\"method\":\"" + method + "\"," + device + "," + SERIAL);
            Assert.Equal("", (string)answer["ErrorMessage"]);
            Assert.Equal(new[] { length, width, height, weight },
                new[] { (string)answer["Length"], (string)answer["Width"], (string)answer["Height"], (string)answer["Weight"] });
        }

        [Fact]
        public void GetWeightFromAUsbScaleReportsThatNoneIsThere()
        {
            JObject answer = Send("\"command\":\"get_weight\",\"method\":\"readusbscale\"");
            Assert.True((bool)answer["Error"]);
            Assert.StartsWith("7: ", (string)answer["ErrorMessage"]);
        }

        [Fact]
        public void PrintLabel()
        {
            string printer = Path.GetTempFileName();
            byte[] zpl = Encoding.ASCII.GetBytes("^XA^FO50,50^FDTest^FS^XZ");
            MemoryStream gzip = new MemoryStream();
            using (GZipStream stream = new GZipStream(gzip, CompressionMode.Compress))
            {
                stream.Write(zpl, 0, zpl.Length);
            }

            JObject answer = Send("\"command\":\"print_label\",\"copies\":\"2\",\"contentType\":\"gzip/zpl\",\"printerPath\":\"" +
                Uri.EscapeDataString(printer) + "\",\"content\":\"" + Convert.ToBase64String(gzip.ToArray()) + "\"");

            Assert.False((bool)answer["Error"]);
            Assert.Equal("^XA^FO50,50^FDTest^FS^XZ^XA^FO50,50^FDTest^FS^XZ", File.ReadAllText(printer));
        }

        [Fact]
        public void UpdateGetAndVoidAnOrder()
        {
            string order = "\"orderNumber\":\"" + Guid.NewGuid().ToString("N") + "\"";

            Assert.True((bool)Send("\"command\":\"get_order\"," + order)["Error"]);
            Assert.False((bool)Send("\"command\":\"update_order\"," + order + ",\"shipVia\":\"GEN\"")["Error"]);
            Assert.Equal("GEN", (string)Send("\"command\":\"get_order\"," + order)["Order"]["shipVia"]);
            Assert.Equal("void", (string)Send("\"command\":\"void_order\"," + order)["Order"]["status"]);
            Assert.Equal("void", (string)Send("\"command\":\"get_order\"," + order)["Order"]["status"]);
        }
    }
}
