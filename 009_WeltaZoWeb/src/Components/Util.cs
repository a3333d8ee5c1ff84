/*
 * Static helpers for web responses. They read a stream fully into bytes, HTML- and URL-encode text
 * with AntiXssEncoder, turn a NameValueCollection into an encoded query string, and pack bytes or
 * a file into a single-entry ZIP archive held in memory. ZipCompressionFile is a plain holder for
 * a path, a name and a byte payload.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Common;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Security.AntiXss;

namespace WeltaZo.Web.Components
{
    internal class Util
    {
        private Util()
        {

        }

        static Util()
        {

        }

        /// <summary>
        /// Reads data from a stream until the end is reached. The data is returned as a byte array. An IOException is thrown if any of the underlying IO calls fail.
        /// </summary>
        /// <param name="stream">The stream to read data from</param>
        public static byte[] ReadFully(Stream stream)
        {
            byte[] buffer = new byte[32768];
            using (MemoryStream ms = new MemoryStream())
            {
                while (true)
                {
                    // Reading continues in 32 KB chunks until Read returns zero. ToArray copies
                    // only the bytes written, so an empty stream yields an empty array.
                    int read = stream.Read(buffer, 0, buffer.Length);
                    if (read <= 0)
                    {
                        return ms.ToArray();
                    }

                    ms.Write(buffer, 0, read);
                }
            }
        }

        public static string FormMessage(string content)
        {
            // A null input is treated as empty. The false argument asks for numeric rather than
            // named character entities.
            return AntiXssEncoder.HtmlEncode(content ?? "", false);
        }

        public static string FormParameter(string content)
        {
            return AntiXssEncoder.UrlEncode(content ?? "");
        }

        /// <summary>
        /// Each key and value is URL-encoded and pairs are joined with &amp;. A key with several
        /// values is repeated, so key a with values 1 and 2 gives "a=1&amp;a=2", and a key with no
        /// values gives "a=".
        /// </summary>
        public static string ToQueryStringValues(NameValueCollection col)
        {
            if (col is null || col.Count == 0) return string.Empty;
            StringBuilder result = new StringBuilder();
            for (int index = 0; index < col.Count; index++)
            {
                var key = col.GetKey(index);
                key = AntiXssEncoder.UrlEncode(key);
                // When the encoded key is null, no "key=" prefix is written and only the value
                // appears.
                var equals = key is null ? "" : key + "=";
                var values = col.GetValues(index);
                if (result.Length > 0)
                {
                    result.Append('&');
                }
                if (values is null || values.Length == 0)
                {
                    result.Append(equals);
                }
                else if (values.Length == 1)
                {
                    result.Append(equals);
                    result.Append(AntiXssEncoder.UrlEncode(values[0]));
                }
                else
                {
                    for (int k = 0; k < values.Length; k++)
                    {
                        if (k > 0) result.Append('&');
                        result.Append(equals);
                        result.Append(AntiXssEncoder.UrlEncode(values[k]));
                    }
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// 将文件进行ZIP压缩，返回压缩后数据的字节数组。
        /// </summary>
        /// <param name="f">文件</param>
        public static byte[] CompressAsZip(FileInfo f)
        {
            if (!f.Exists) { throw new FileNotFoundException(f.FullName); }
            return CompressAsZip(System.IO.File.ReadAllBytes(f.FullName), f.Name);
        }

        /// <summary>
        /// 将指定数据进行ZIP压缩，返回压缩后数据的字节数组。
        /// </summary>
        /// <param name="data">指定要压缩数据</param>
        /// <param name="entryName">指定关联的文件名称</param>
        public static byte[] CompressAsZip(byte[] data, string entryName)
        {
            // Empty data or a blank entry name returns an empty byte array rather than an empty
            // archive.
            if (data is null || data.Length == 0) { return new byte[0]; }
            if (string.IsNullOrWhiteSpace(entryName)) { return new byte[0]; }
            using (MemoryStream stream = new MemoryStream())
            {
                // leaveOpen is true so the MemoryStream survives the archive's disposal. The
                // archive must be disposed before ToArray, because the ZIP central directory is
                // only written then.
                using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
                {
                    // The single entry is named entryName and uses the Fastest compression level.
                    using (Stream entryStream = archive.CreateEntry(entryName, System.IO.Compression.CompressionLevel.Fastest).Open())
                    {
                        using (MemoryStream dataStream = new MemoryStream(data))
                        {
                            dataStream.CopyTo(entryStream);
                        }
                    }
                }
                return stream.ToArray();
            }
        }
    }

    public class ZipCompressionFile
    {
        public string Path { get; set; }
        public string Name { get; set; }
        public byte[] Data { get; set; }
    }
}
