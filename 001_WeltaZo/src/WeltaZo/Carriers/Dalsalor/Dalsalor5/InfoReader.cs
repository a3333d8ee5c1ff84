/*
 * Reads a whole file and takes its header from fixed character positions: version 0-3, status 5-6,
 * distribution id 7-16 and date 17-24, skipping the character at 4. A file shorter than 25
 * characters makes Substring throw ArgumentOutOfRangeException.
 */
namespace WeltaZo.Carriers.Dalsalor.Dalsalor5
{
    using System;
    using System.IO;

    internal static class InfoReader
    {
        public static InfoHeader Read(string path)
        {
            InfoHeader parser = new InfoHeader();

            using (StreamReader reader = new StreamReader(path))
            {
                string buffer = reader.ReadToEnd();

                parser.Version = buffer.Substring(0, 4);
                parser.Status = buffer.Substring(5, 2);
                parser.DistributionId = buffer.Substring(7, 10);
                parser.Date = buffer.Substring(17, 8);
                parser.ResultCount = GetResultCount(buffer);

                return parser;
            }
        }

        private static int GetResultCount(string buffer)
        {
            int value;
            if (Int32.TryParse(GetResultCountRaw(buffer), out value))
            {
                return value;
            }

            return 0;
        }

        private static string GetResultCountRaw(string buffer)
        {
            // Below 37 characters the count is 0; otherwise the twelve characters from index 24 go
            // to Int32.TryParse, which accepts surrounding spaces.
            if (buffer.Length < 37)
                return "0";

            return buffer.Substring(24, 12);
        }
    }
}
