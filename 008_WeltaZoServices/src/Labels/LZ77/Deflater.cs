namespace WeltaZo.Services.Labels.LZ77
{
    /// <summary>
    /// Deflate compression with the zlib header and Adler-32 trailer, as the Z64 graphic data of ZPL takes it;
    /// SharpZipLib's deflater does the work (SetInput, Finish, IsFinished, Deflate).
    /// </summary>
    public class Deflater : ICSharpCode.SharpZipLib.Zip.Compression.Deflater
    {
        /// <param name="level">Compression level, 0 (none) to 9 (best).</param>
        public Deflater(int level)
            : base(level)
        {
        }
    }
}
