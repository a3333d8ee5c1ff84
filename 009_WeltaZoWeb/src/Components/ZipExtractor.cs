/*
 * Holds its own in-memory copy of a zip archive, taken from a byte array, a stream or a file at
 * construction. Each query rewinds that stream and opens a new ZipArchive with leaveOpen set, so
 * the copy stays usable for any number of later calls. Entries can be extracted to disk in full or
 * one at a time, or read into memory as ZipCompressionFile objects carrying data, name and full
 * path. Disposing releases the in-memory stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace WeltaZo.Web.Components
{
    public class ZipExtractor : IDisposable
    {
        private Stream archiveStream;
        private bool disposed;

        public ZipExtractor(byte[] zipBytes)
        {
            if (zipBytes == null)
                throw new ArgumentNullException("Zip bytes");

            archiveStream = new MemoryStream(zipBytes);
        }

        /// <summary>
        /// Copies from the caller's stream at its current position to its end. The caller keeps
        /// ownership of zipStream, and this object reads only its own copy. The copy is left
        /// positioned at its end, which is why every method rewinds first.
        /// </summary>
        public ZipExtractor(Stream zipStream)
        {
            if (zipStream == null)
                throw new ArgumentNullException("Zip Stream");

            archiveStream = new MemoryStream();
            zipStream.CopyTo(archiveStream);
        }

        public ZipExtractor(FileInfo zipFile)
        {
            if (zipFile == null)
                throw new ArgumentNullException("Zip File");

            if (!zipFile.Exists)
                throw new FileNotFoundException("Zip file", zipFile.FullName);

            using (FileStream fileStream = new FileStream(zipFile.FullName, FileMode.Open))
            {
                // A MemoryStream's capacity is an int, so files larger than Int32.MaxValue bytes
                // are refused. For smaller files the buffer is preallocated at the exact file
                // length.
                if (fileStream.Length > Convert.ToInt64(Int32.MaxValue))
                    throw new InvalidOperationException("File Stream exceeds the max size");

                archiveStream = new MemoryStream( Convert.ToInt32(fileStream.Length) );
                fileStream.CopyTo(archiveStream);
            }
        }

        public void ExtractTo(DirectoryInfo destination)
        {
            if (destination == null)
                throw new Exception("Failed to extract zip: destination is null");

            if (archiveStream == null)
                throw new Exception("Invalid archive stream");

            archiveStream.Seek(0, SeekOrigin.Begin);
            using (ZipArchive archive = new ZipArchive(archiveStream, ZipArchiveMode.Read, true))
            {
                // This ExtractToDirectory overload has no overwrite option, so it throws if a file
                // it would write already exists in the destination.
                archive.ExtractToDirectory(destination.FullName);
            }
        }

        /// <summary>
        /// entryPath must match an entry's full path inside the archive, such as "docs/readme.txt".
        /// An existing destination file is overwritten.
        /// </summary>
        public void ExtractFileTo(string entryPath, FileInfo destination)
        {
            if (destination == null)
                throw new Exception("Failed to extract file: destination is null");

            if (archiveStream == null)
                throw new Exception("Invalid archive stream");

            archiveStream.Seek(0, SeekOrigin.Begin);
            using (ZipArchive archive = new ZipArchive(archiveStream, ZipArchiveMode.Read, true)) {

                var zipEntry = archive.GetEntry(entryPath);
                if (zipEntry == null)
                    throw new Exception(string.Concat("File not found: ", entryPath));

                zipEntry.ExtractToFile(destination.FullName, true);
            }
        }

        /// <summary>
        /// Returns the entry's bytes, or null when no entry has that full path. The whole entry is
        /// read at once, using the entry stream's Length as the byte count.
        /// </summary>
        public byte[] Find(string entryPath)
        {
            if (archiveStream == null)
                throw new Exception("Invalid archive stream");

            archiveStream.Seek(0, SeekOrigin.Begin);
            using (ZipArchive archive = new ZipArchive(archiveStream, ZipArchiveMode.Update, true))
            {
                var zipEntry = archive.GetEntry(entryPath);

                if (zipEntry == null)
                    return null;

                using (var entryStream = zipEntry.Open())
                using (BinaryReader reader = new BinaryReader(entryStream))
                    return reader.ReadBytes( Convert.ToInt32(entryStream.Length));
            }
        }

        /// <summary>
        /// Matches on the entry's file name only, ignoring case and folder. "CONFIG.json" finds
        /// "a/b/config.json", and when several entries share the name the first in archive order is
        /// returned. Returns null when nothing matches.
        /// </summary>
        public ZipCompressionFile FindFirst(string fileName)
        {
            if (archiveStream == null)
                throw new Exception("Invalid archive stream");

            archiveStream.Seek(0, SeekOrigin.Begin);
            using (ZipArchive archive = new ZipArchive(archiveStream, ZipArchiveMode.Update, true))
            {
                var zipEntry = archive.Entries.FirstOrDefault(x => string.Compare(x.Name, fileName, true) == 0);
                if (zipEntry == null)
                    return null;

                using (var entryStream = zipEntry.Open())
                using (BinaryReader reader = new BinaryReader(entryStream))
                    return new ZipCompressionFile()
                    {
                        Data = reader.ReadBytes( Convert.ToInt32(entryStream.Length) ),
                        Name = zipEntry.Name,
                        Path = zipEntry.FullName
                    };
            }
        }

        /// <summary>
        /// Same case-insensitive file-name match as FindFirst, but collects every matching entry
        /// with its data loaded. Returns an empty list when nothing matches.
        /// </summary>
        public IEnumerable<ZipCompressionFile> FindAll(string fileName)
        {
            if (archiveStream == null)
                throw new Exception("Invalid archive stream");

            archiveStream.Seek(0, SeekOrigin.Begin);
            using (ZipArchive archive = new ZipArchive(archiveStream, ZipArchiveMode.Update, true))
            {
                var zipEntries = archive.Entries.Where(x => string.Compare(x.Name, fileName, true) == 0);
                if (zipEntries == null)
                    return null;

                List<ZipCompressionFile> results = new List<ZipCompressionFile>();
                foreach (var zipEntry in zipEntries)
                {
                    using (var entryStream = zipEntry.Open())
                    using (BinaryReader reader = new BinaryReader(entryStream)) {
                        results.Add(new ZipCompressionFile()
                        {
                            Data = reader.ReadBytes(Convert.ToInt32(entryStream.Length)),
                            Name = zipEntry.Name,
                            Path = zipEntry.FullName
                        });
                    }
                }

                return results;
            }
        }

         /// <summary>
         /// Returns every entry with its data loaded. Folder entries have an empty Name because
         /// their full path ends in a slash, so the filter leaves them out.
         /// </summary>
         public IEnumerable<ZipCompressionFile> FindAll()
        {
            if (archiveStream == null)
                throw new Exception("Invalid archive stream");

            archiveStream.Seek(0, SeekOrigin.Begin);
            using (ZipArchive archive = new ZipArchive(archiveStream, ZipArchiveMode.Update, true))
            {
                var zipEntries = archive.Entries.Where(x => string.Compare(x.Name, string.Empty, true) != 0);
                if (zipEntries == null)
                    return null;

                List<ZipCompressionFile> results = new List<ZipCompressionFile>();
                foreach (var zipEntry in zipEntries)
                {
                    using (var entryStream = zipEntry.Open())
                    using (BinaryReader reader = new BinaryReader(entryStream)) { 

                            results.Add(new ZipCompressionFile()
                            {
                                Data = reader.ReadBytes( Convert.ToInt32( entryStream.Length ) ),
                                Name = zipEntry.Name,
                                Path = zipEntry.FullName
                            });
                    }
                }

                return results;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Safe to call more than once because of the disposed flag. A null stream is tolerated.
        /// The finalizer passes false, so only an explicit Dispose releases the stream.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    using (archiveStream)
                    { 
                        if (archiveStream != null)
                            archiveStream.Dispose();
                    }                        
                }
            }
            disposed = true;
        }

        ~ZipExtractor()
        {
            Dispose(false);
        }
    }
}
