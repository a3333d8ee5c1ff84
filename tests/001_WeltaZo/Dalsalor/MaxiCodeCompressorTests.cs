using WeltaZo.Carriers.Dalsalor.Label;
using Xunit;

namespace WeltaZo.Tests.Dalsalor
{
    /// <summary>
    /// The DALSALOR label's MaxiCode: a message the library rejects for its mode is the carrier's
    /// invalid mode error (the label then takes another mode).
    /// </summary>
    public class MaxiCodeCompressorTests
    {
        const string Message = "[)>\u001e01\u001d96K1A0B1\u001d124\u001d001\u001d1Z12345E0205271688\u001dDLSR\u001d12345E\u001d089\u001d\u001d1/1\u001d10\u001dY\u001d1 MAIN ST\u001dOTTAWA\u001dON\u001e\u0004";

        [Fact]
        public void APostalCodeTheModeCannotCarryIsAnInvalidMode()
        {
            using (var compressor = new MaxiCodeCompressor())
            {
                Assert.Throws<DalsalorMaxicodeInvalidModeException>(() => compressor.Compress(Message, MaxiCodeCompressor.CompressMode.ANSI_MODE_2));
                Assert.Contains("OTTAWA", compressor.Compress(Message, MaxiCodeCompressor.CompressMode.ANSI_MODE_3));
            }
        }
    }
}
