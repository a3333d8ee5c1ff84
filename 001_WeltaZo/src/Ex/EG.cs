using System;
using System.IO;
using WeltaZo.Utility;

namespace Ex
{
    /// <summary>
    /// Unpacks an uploaded zip archive.
    /// </summary>
    internal static class EG
    {
        /// <summary>
        /// Extracts the archive into a new folder under the temporary path and returns that folder;
        /// the caller deletes it when done.
        /// </summary>
        public static DirectoryInfo EI(byte[] zip)
        {
            var directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            using (var payload = new Payload(zip))
            {
                payload.ExtractAll(directory);
            }
            return directory;
        }
    }
}
