using System.IO;
using System.Linq;
using System.Text;
using FENRONO.TALVERIA.MaxiCode;
using Xunit;

namespace WeltaZo.Tests.MaxiCode
{
    public class MaxiCodeTests
    {
        const string Header = "[)>\x1e" + "01\x1d" + "96";
        const string Ending = "\x1e\x04";

        static readonly string[] Values =
        {
            "152381234", "840", "001", "DL1234567890", "DLSR", "12345E", "089", "", "1/1", "10", "Y",
            "634 ALPHA DR", "PITTSBURGH", "PA"
        };

        [Fact]
        public void AddedFieldsBuildTheMessageThatDecompressesBackToThem()
        {
            var compress = new CCompress();
            Assert.Equal(compress_ErrCode.compress_SUCCESS, compress.Initialize(Path.GetTempPath()));
            Assert.Equal(compress_ErrCode.compress_SUCCESS, compress.SetMode(FENRONO.TALVERIA.MaxiCode.Values.compress_ANSI_MODE2));
            for (int i = 0; i < Values.Length; i++)
            {
                var tag = compress_ANSI_INTERFACE_TYPES.compress_ANSI_SHIP_TO_POSTAL_CODE + i;
                Assert.Equal(compress_ErrCode.compress_SUCCESS, compress.AddValue(tag, new StringBuilder(Values[i])));
            }
            var message = new StringBuilder(512);
            Assert.Equal(compress_ErrCode.compress_SUCCESS, compress.BuildAll(message, true));
            compress.ShutDown();
            compress.Dispose();
            Assert.Equal(Header + string.Join("\x1d", Values) + Ending, message.ToString());

            var decompress = new CDecompress();
            Assert.Equal(compress_ErrCode.compress_SUCCESS, decompress.Initialize(Path.GetTempPath()));
            var fields = new StringBuilder(512);
            Assert.Equal(compress_ErrCode.compress_SUCCESS, decompress.BuildAll(message, fields));
            decompress.ShutDown();
            decompress.Dispose();
            string text = fields.ToString();
            Assert.StartsWith(Header, text);
            Assert.EndsWith(Ending, text);
            Assert.Equal(Values, text.Substring(Header.Length, text.Length - Header.Length - Ending.Length).Split('\x1d'));
        }

        [Fact]
        public void AModeOrPostalCodeOutsideModes2And3IsAnInvalidMode()
        {
            string message = Header + string.Join("\x1d", new[] { "K1A0B1", "124" }.Concat(Values.Skip(2))) + Ending;
            var compress = new CCompress();
            compress.Initialize(Path.GetTempPath());
            Assert.Equal(compress_ErrCode.InvalidMode, compress.SetMode(4));

            var output = new StringBuilder(512);
            compress.SetMode(FENRONO.TALVERIA.MaxiCode.Values.compress_ANSI_MODE2);
            Assert.Equal(compress_ErrCode.InvalidMode, compress.StringBuildAll(new StringBuilder(message), output, true));
            compress.SetMode(FENRONO.TALVERIA.MaxiCode.Values.compress_ANSI_MODE3);
            Assert.Equal(compress_ErrCode.NoError, compress.StringBuildAll(new StringBuilder(message), output, true));
            compress.ShutDown();
            compress.Dispose();
            Assert.Equal(message, output.ToString());
        }
    }
}
