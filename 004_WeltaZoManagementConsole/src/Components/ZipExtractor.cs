/*
 * Holds a zip archive in memory and writes single named entries out to disk. Both constructors
 * fill a private MemoryStream, either by wrapping the given bytes or by copying the given stream
 * from its current position. ExtractFileTo then reopens that buffer as a read-only archive on each
 * call. Dispose releases the buffer.
 */
using System.IO.Compression;
using System;
using System.IO;

namespace WeltaZo.ManagementConsole.Components
{
    public class ZipExtractor : IDisposable
    {
        private Stream archiveStream;
        private bool disposed;

        public ZipExtractor(byte[] zipBytes)
        {
            if (zipBytes == null)
            {
                throw new ArgumentNullException("Zip bytes");
            }

            archiveStream = new MemoryStream(zipBytes);
        }

        public ZipExtractor(Stream zipStream)
        {
            if (zipStream == null)
            {
                throw new ArgumentNullException("Zip Stream");
            }

            archiveStream = new MemoryStream();
            // The copy reads from the caller's current position to the end, so the caller keeps
            // ownership of zipStream.
            zipStream.CopyTo(archiveStream);
        }


        public void ExtractFileTo(string entryPath, FileInfo destination)
        {
            if (destination == null)
            {
                throw new Exception("Failed to extract file: destination is null");
            }

            if (archiveStream == null)
            {
                throw new Exception("Invalid archive stream");
            }

            // Rewinding is needed because the constructor's copy or an earlier extraction leaves
            // the position elsewhere. leaveOpen keeps the buffer usable for later calls.
            archiveStream.Seek(0, SeekOrigin.Begin);
            using (ZipArchive z = new ZipArchive(archiveStream, ZipArchiveMode.Read, leaveOpen: true))
            {
                var zipEntry = z.GetEntry(entryPath);

                if (zipEntry == null)
                {
                    throw new Exception($"File not found: {entryPath}");
                }
                else
                {
                    // Any existing file at the destination is replaced rather than raising an
                    // error.
                    zipEntry.ExtractToFile(destination.FullName, overwrite: true);
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    using (archiveStream)
                    {
                        archiveStream?.Dispose();
                    }
                }
                                    
            }
            this.disposed = true;
        }

        ~ZipExtractor()
        {
            this.Dispose(false);
        }
    }
}
