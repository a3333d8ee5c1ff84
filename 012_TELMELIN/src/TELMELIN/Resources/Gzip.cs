using System.IO;
using System.IO.Compression;
using System.Text;

namespace TELMELIN.Resources
{
    /// <summary>
    /// Gzip compression class
    /// </summary>
    internal sealed class Gzip
    {
        static Gzip() { }
        /// <summary>
        /// Private constructor, so only the static members are used.
        /// </summary>
        private Gzip() { }

        /// <summary>
        /// Method that will accept a string and compress it.
        /// </summary>
        /// <param name="str">The string to compress.</param>
        /// <returns></returns>
        public static byte[] CompressString(string str)
        {
            // A null string throws ArgumentNullException from GetBytes.
            var bytes = Encoding.UTF8.GetBytes(str);
            return Compress(bytes);
        }

        /// <summary>
        /// Method that will accept a byte stream and compress it.
        /// </summary>
        /// <param name="bytes">The byte array to compress.</param>
        /// <returns></returns>
        public static byte[] Compress(byte[] bytes)
        {
            using (var msi = new MemoryStream(bytes))
            {
                using (var mso = new MemoryStream())
                {
                    // The GZipStream must be disposed before ToArray, because the final compressed
                    // block and the trailer are written on dispose.
                    using (GZipStream gs = new GZipStream(mso, CompressionMode.Compress))
                    {
                        msi.CopyTo(gs);
                    }
                    return mso.ToArray();
                }
            }
        }

        /// <summary>
        /// Method that will decompress a given byte array into a string.
        /// </summary>
        /// <param name="bytes">The byte array to decompress.  byte array must be Gzip compressed.</param>
        /// <returns></returns>
        public static string UncompressString(byte[] bytes)
        {
            var res = Uncompress(bytes);
            // The bytes are read as UTF-8, matching CompressString.
            return Encoding.UTF8.GetString(res);
        }

        /// <summary>
        /// Method that will decompress a byte array.
        /// </summary>
        /// <param name="bytes">The byte array to decompress.  byte array must be Gzip compressed.</param>
        /// <returns></returns>
        public static byte[] Uncompress(byte[] bytes)
        {
            using (var msi = new MemoryStream(bytes))
            {
                using (var mso = new MemoryStream())
                using (GZipStream gs = new GZipStream(msi, CompressionMode.Decompress))
                {
                    // Throws InvalidDataException when the input is not valid gzip data.
                    gs.CopyTo(mso);
                    return mso.ToArray();
                }
            }
        }
    }
}
