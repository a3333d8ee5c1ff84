/*
 * Reads a whole fixed-layout file and copies slices into an anw: characters 0-3, 5-6, 7-16 and
 * 17-24, skipping character 4.
 */
using System.IO;

namespace ajz
{
    internal static class InstallationFileReader
    {
        public static anw Read(string path)
        {
            var file = new anw();
            using (var sr = new StreamReader(path))
            {
                var buffer = sr.ReadToEnd();

                file.anm = buffer.Substring(0, 4);
                file.anD = buffer.Substring(5, 2);
                file.anG = buffer.Substring(7, 10);
                file.anJ = buffer.Substring(17, 8);
                file.anM = ParseLength(buffer);

                return file;
            }
        }

        private static int ParseLength(string buffer)
        {
            return int.TryParse(GetLengthField(buffer), out var num) ? num : 0;
        }

        private static string GetLengthField(string buffer)
        {
            // The 12-character length field is read only from text of at least 37 characters;
            // shorter text or a non-numeric field gives 0.
            if (buffer.Length < 37)
            {
                return "0";
            }
            return buffer.Substring(24, 12);
        }
    }
}
