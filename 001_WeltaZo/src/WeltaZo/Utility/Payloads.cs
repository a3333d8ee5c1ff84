using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace WeltaZo.Utility
{
    /// <summary>
    /// Zip wrapper that extracts files from a raw zip file
    /// </summary>
    internal class Payload : IDisposable
    {
        /// <summary>
        /// The whole archive is held in memory so every method can rewind it and open a fresh
        /// ZipArchive over it as often as needed.
        /// </summary>
        Stream archiveStream;
        bool disposed;
        
        /// <summary>
        /// Prepares Payload object to receive zip bytes
        /// </summary>
        /// <param name="zipBytes"></param>
        public Payload(byte[] zipBytes)
        {
            if (zipBytes == null)
            {
                throw new ArgumentNullException("Zip bytes");
            }

            // The stream wraps the caller's array rather than copying it, so changes to that array
            // show up here.
            archiveStream = new MemoryStream(zipBytes);
        }

        /// <summary>
        /// Prepares Payload object to receive zip Stream
        /// </summary>
        /// <param name="zipStream"></param>
        public Payload(Stream zipStream)
        {
            if (zipStream == null)
            {
                throw new ArgumentNullException("Zip Stream");
            }

            // The source stream is copied so the payload stays usable after the caller closes it;
            // copying starts from the source's current position.
            archiveStream = new MemoryStream();
            zipStream.CopyTo(archiveStream);
        }

        /// <summary>
        /// Prepares Payload object to receive zip File
        /// </summary>
        /// <param name="zipFile"></param>
        public Payload(FileInfo zipFile)
        {
            if (zipFile == null)
            {
                throw new ArgumentNullException("Zip File");
            }

            if (!zipFile.Exists)
            {
                throw new FileNotFoundException("Zip file", zipFile.FullName);
            }

            using (var file = new FileStream(zipFile.FullName, FileMode.Open))
            {
                // MemoryStream capacity is an int, so files larger than Int32.MaxValue bytes
                // cannot be buffered.
                if (file.Length > Int32.MaxValue)
                {
                    throw new InvalidOperationException("File Stream exceeds the max size");
                }

                // Presizing to the file length avoids regrowing the buffer while copying.
                archiveStream = new MemoryStream((Int32)file.Length);
                file.CopyTo(archiveStream);
            }
        }

        /// <summary>
        /// Extracts all entries into the destination directory
        /// </summary>
        /// <param name="destination">Directory on file system</param>
        public void ExtractAll(DirectoryInfo destination)
        {
            if (destination == null)
            {
                throw new Exception("Failed to extract zip: destination is null");
            }

            if (archiveStream == null)
            {
                throw new Exception("Invalid archive stream");
            }
            // Each call rewinds because an earlier ZipArchive may have left the position anywhere.
            archiveStream.Seek(0, SeekOrigin.Begin);
            // leaveOpen is true so disposing the archive does not close the shared stream that
            // later calls still need.
            using (var archive = new ZipArchive(archiveStream, ZipArchiveMode.Read, true))
            {
                // ExtractToDirectory throws if any extracted file already exists in the
                // destination.
                archive.ExtractToDirectory(destination.FullName);
            }
        }

        /// <summary>
        /// Extracts a file at path to destination
        /// </summary>
        /// <param name="entryPath">Path to entry inside zip</param>
        /// <param name="destination">File info to which the entry will be extracted</param>
        public void ExtractFile(string entryPath, FileInfo destination)
        {
            if (destination == null)
            {
                throw new Exception("Failed to extract file: destination is null");
            }

            if (archiveStream == null)
            {
                throw new Exception("Invalid archive stream");
            }
            archiveStream.Seek(0, SeekOrigin.Begin);

            using (var archive = new ZipArchive(archiveStream, ZipArchiveMode.Read, true))
            {
                var entry = archive.GetEntry(entryPath);

                if (entry == null)
                {
                    throw new Exception("File not found: " + entryPath);
                }

                // ExtractToFile throws if the destination file already exists.
                entry.ExtractToFile(destination.FullName);
            }
        }

        /// <summary>
        /// Returns the bytes of a zip entry
        /// </summary>
        /// <param name="entryPath">Path to zip entry</param>
        /// <returns>File bytes or null if file not found</returns>
        public byte[] GetEntryBytes(string entryPath)
        {
            if (archiveStream == null)
            {
                throw new Exception("Invalid archive stream");
            }
            archiveStream.Seek(0, SeekOrigin.Begin);

            // Update mode loads the entries over the seekable in-memory stream, which is what lets
            // stream.Length be read below.
            using (var archive = new ZipArchive(archiveStream, ZipArchiveMode.Update, true))
            {
                var entry = archive.GetEntry(entryPath);

                if (entry == null)
                {
                    return null;
                }

                using (var stream = entry.Open())
                using (var binaryReader = new BinaryReader(stream))
                {
                    // Convert.ToInt32 throws OverflowException for an entry larger than
                    // Int32.MaxValue bytes.
                    return binaryReader.ReadBytes(Convert.ToInt32(stream.Length));
                }
            }
        }

        /// <summary>
        /// Returns the file content for the file found by its name.
        /// </summary>
        /// <param name="fileName">File Name to find</param>
        /// <returns>The matching file or null if not found</returns>
        public PayloadFile FindFile(string fileName)
        {
            if (archiveStream == null)
            {
                throw new Exception("Invalid archive stream");
            }

            archiveStream.Seek(0, SeekOrigin.Begin);

            using (ZipArchive archive = new ZipArchive(archiveStream, ZipArchiveMode.Update, true))
            {
                // Matches on the file name only, ignoring folders and case; when several entries
                // share the name, the first in archive order wins.
                ZipArchiveEntry entry = archive.Entries.FirstOrDefault(x => string.Compare(x.Name, fileName, true) == 0);

                if (entry == null)
                {
                    return null;
                }

                using (Stream stream = entry.Open())
                using (BinaryReader binaryReader = new BinaryReader(stream))
                {
                    return new PayloadFile() { Content = binaryReader.ReadBytes(Convert.ToInt32(stream.Length)), Name = entry.Name, FullName = entry.FullName };
                }
            }
        }

        /// <summary>
        /// Returns the files by file name.
        /// </summary>
        /// <param name="fileName">File Name to find</param>
        /// <returns>A List of ZIP files</returns>
        public IEnumerable<PayloadFile> FindFiles(string fileName)
        {
            if (archiveStream == null)
            {
                throw new Exception("Invalid archive stream");
            }

            archiveStream.Seek(0, SeekOrigin.Begin);

            using (ZipArchive archive = new ZipArchive(archiveStream, ZipArchiveMode.Update, true))
            {
                // Where never returns null, so when nothing matches the result is an empty list
                // rather than null.
                IEnumerable<ZipArchiveEntry> entries = archive.Entries.Where(x => string.Compare(x.Name, fileName, true) == 0);

                if (entries == null)
                {
                    return null;
                }

                List<PayloadFile> fileList = new List<PayloadFile>();

                foreach (ZipArchiveEntry entry in entries)
                {
                    using (Stream stream = entry.Open())
                    using (BinaryReader binaryReader = new BinaryReader(stream))
                    {
                        fileList.Add(new PayloadFile() { Content = binaryReader.ReadBytes(Convert.ToInt32(stream.Length)), Name = entry.Name, FullName = entry.FullName });
                    }
                }
                return fileList;
            }
        }

        /// <summary>
        /// Returns all files of the zip, skipping directory entries.
        /// </summary>
        /// <returns>A List of ZIP files</returns>
        public IEnumerable<PayloadFile> GetFiles()
        {
            if (archiveStream == null)
            {
                throw new Exception("Invalid archive stream");
            }

            archiveStream.Seek(0, SeekOrigin.Begin);

            using (ZipArchive archive = new ZipArchive(archiveStream, ZipArchiveMode.Update, true))
            {
                // Directory entries have an empty Name, so this filter keeps only files.
                IEnumerable<ZipArchiveEntry> entries = archive.Entries.Where(x => string.Compare(x.Name, string.Empty, true) != 0);

                if (entries == null)
                {
                    return null;
                }

                List<PayloadFile> fileList = new List<PayloadFile>();
                foreach (ZipArchiveEntry entry in entries)
                {
                    using (Stream stream = entry.Open())
                    using (BinaryReader binaryReader = new BinaryReader(stream))
                    {
                        fileList.Add(new PayloadFile() { Content = binaryReader.ReadBytes(Convert.ToInt32(stream.Length)), Name = entry.Name, FullName = entry.FullName });
                    }
                }

                return fileList;
            }
        }

        #region IDisposable

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Safe to call more than once; the disposed flag makes repeated calls do nothing.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The using block disposes the stream a second time after the explicit call,
                    // and MemoryStream tolerates that.
                    using (this.archiveStream)
                    {
                        if (this.archiveStream != null)
                        {
                            this.archiveStream.Dispose();
                        }
                    }
                }
            }
            this.disposed = true;
        }

        /// <summary>
        /// The finalizer passes false so that, during finalization, it does not touch the stream,
        /// which may already have been collected.
        /// </summary>
        ~Payload()
        {
            this.Dispose(false);
        }

        #endregion
    }

    /// <summary>
    /// File information in a zip file
    /// </summary>
    internal class PayloadFile
    {
        /// <summary>
        /// Plain data holder; Content carries the entry's full decompressed bytes.
        /// </summary>
        private string fullName;
        private string name;
        private byte[] content;

        /// <summary>
        /// Full path of the entry inside the zip
        /// </summary>
        public string FullName
        {
            get { return fullName; }
            set { fullName = value; }
        }
       
        /// <summary>
        /// Entry name
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
       
        /// <summary>
        /// File bytes
        /// </summary>
        public byte[] Content
        {
            get { return content; }
            set { content = value; }
        }
    }
}
