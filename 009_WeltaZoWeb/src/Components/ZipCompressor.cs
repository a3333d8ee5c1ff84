/*
 * Builds a zip archive in a lazily created in-memory stream, from single files, raw byte arrays or
 * whole directory trees, and hands it back as a stream copy or a file on disk. Every write opens a
 * fresh ZipArchive over the shared stream with leaveOpen set, and disposing that archive writes
 * the result back into the stream. The ArchiveStream getter rewinds the stream before each use and
 * switches to Update mode once it holds data, so later writes keep the earlier entries. Entry
 * names come from walking a file's parent directories up to a chosen ancestor. Add everything
 * before calling GetStream or SaveAs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace WeltaZo.Web.Components
{
    internal class ZipCompressor : IDisposable
    {
        private bool disposed;

        private Stream archiveStream = null;
        /// <summary>
        /// Starts as Create for an empty stream; ArchiveStream switches it to Update once the
        /// stream has content, so reopening reads the existing entries instead of starting a new
        /// archive.
        /// </summary>
        private ZipArchiveMode mode = ZipArchiveMode.Create;

        public ZipCompressor() { }

        /// <summary>
        /// Picks how much of a file's folder chain goes into its entry name. For C:\a\b\c.txt, None
        /// gives "c.txt", Parent gives "b\c.txt" and Full gives "a\b\c.txt".
        /// </summary>
        public enum FilePathMode: int
        {
            None = 0,
            Parent = 1,
            Full = 2,
        }
        public void Add(FileInfo target) {
            Add(target, FilePathMode.None);
        }

        public void Add(FileInfo target, FilePathMode path)
        {
            var entryPath = MakeEntryName(target, path);
            Add(target, entryPath);
        }

        /// <summary>
        /// Reads the whole file into memory before writing it, so the file must fit in a byte
        /// array.
        /// </summary>
        public void Add(FileInfo target, string entryPath)
        {
            if (target == null)
                throw new ArgumentNullException("fileInfo");

            if (entryPath == null)
                throw new ArgumentNullException("entryPath");

            if (!target.Exists)
                throw new FileNotFoundException("Unable to compress", target.FullName);

            Add(entryPath, File.ReadAllBytes(target.FullName));
        }

        public void AddFolder(DirectoryInfo directory)
        {
            AddFolder(directory, null);
        }
        /// <summary>
        /// Every entry keeps the folder's own name, because paths are built from target.Parent. For
        /// target C:\data\site and file C:\data\site\css\a.css the entry is "site\css\a.css", or
        /// "root\site\css\a.css" when directoryInArchive is "root".
        /// </summary>
        public void AddFolder(DirectoryInfo target, string directoryInArchive) {
            if (target == null)
                throw new ArgumentNullException("Directory is required");

            if(!target.Exists)
                throw new DirectoryNotFoundException(string.Format("Unable to compress {0}", target.FullName));

            // Counts a folder as empty when it has no files directly inside it, even if it has
            // subfolders.
            var emptyFolders = target.GetDirectories("*",SearchOption.AllDirectories)
                .Where(x => x.GetFiles().Count() == 0);

            foreach (var emptyFolder in emptyFolders) {
                // The dummy file exists only as a path and is never written. It gives
                // MakeEntryPath a file to walk up from. For an empty C:\data\site\img this
                // produces "img\dummy.x", and the folder entry becomes "img/", relative to the
                // empty folder's own parent and without directoryInArchive.
                var dummyFile = new FileInfo(Path.Combine(emptyFolder.FullName, "dummy.x"));
                string folderPath = MakeEntryPath(dummyFile, dummyFile.Directory.Parent);
                CreateFolder(Path.GetDirectoryName(folderPath));
            }

            foreach (var file in target.GetFiles("*.*", SearchOption.AllDirectories)) {
                var entryPath = MakeEntryPath(file, target.Parent, directoryInArchive);
                Add(file, entryPath);
            }
        }

        public void Add(string entryPath, byte[] data) {
            // Disposing the archive at the end of the using block writes the central directory
            // into the shared stream. The stream itself stays open because leaveOpen is true.
            using (var zipArchive = new ZipArchive(this.ArchiveStream, this.mode, true))
            using (Stream originalFileStream = zipArchive.CreateEntry(entryPath).Open())
            using (MemoryStream compressedFileStream = new MemoryStream(data))
                compressedFileStream.CopyTo(originalFileStream);
        }

        public void SaveAs(FileInfo zip)
        {
            SaveAs(zip.FullName);
        }

        private void SaveAs(string zipFileName)
        {
            // FileMode.Create overwrites any existing file at that path.
            using (var fileStream = new FileStream(zipFileName, FileMode.Create ) )
            using (var stream = GetStream())
                 stream.CopyTo(fileStream);
        }

        void CreateFolder(string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
                return;
            var ArchStream = ArchiveStream;
            // Zip folder entries are marked by a trailing forward slash. Backslashes are turned
            // into forward slashes, any trailing separator is trimmed, and exactly one slash is
            // added back.
            var normalizedpath = folderName.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var entryName = string.Concat(normalizedpath, Path.AltDirectorySeparatorChar);
            using (var zipArchive = new ZipArchive(ArchStream, this.mode, true))
            {
                zipArchive.CreateEntry(entryName);
            }
        }

        /// <summary>
        /// Returns a separate, rewound copy of the archive that the caller owns and disposes. The
        /// internal stream stays with this object.
        /// </summary>
        public Stream GetStream()
        {
            MemoryStream stream = new MemoryStream();
            ArchiveStream.CopyToAsync(stream, Convert.ToInt32(ArchiveStream.Length));
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        private string MakeEntryPath(FileInfo target, DirectoryInfo fromRoot)
        {
            return MakeEntryPath(target, fromRoot, null);
        }


        /// <summary>
        /// Collects directory names from the file upward until it reaches a directory whose name
        /// equals fromRoot's name, then joins them with the platform separator. For
        /// C:\data\docs\x.txt with fromRoot C:\data the result is "docs\x.txt". A null fromRoot
        /// yields just the file name, and a null target yields an empty string.
        /// </summary>
        private string MakeEntryPath(FileInfo target, DirectoryInfo fromRoot, string assignRoot)
        {
            if (target == null)
                return string.Empty;

            if (fromRoot == null)
                return target.Name;

            List<string> paths = new List<string>();

            paths.Insert(0, target.Name);
            var parent = target.Directory;
            while (parent.Name != fromRoot.Name)
            {
                paths.Insert(0, parent.Name);
                parent = parent.Parent;
            }

            if (!string.IsNullOrEmpty(assignRoot))
                paths.Insert(0, assignRoot);

            return string.Join(Path.DirectorySeparatorChar.ToString(), paths);
        }

        private string MakeEntryName(FileInfo target, FilePathMode pathMode)
        {
            if (target != null) {
                switch (pathMode) {
                    case FilePathMode.None: {
                            return target.Name;
                        }
                    case FilePathMode.Parent: {
                            return MakeEntryPath(target, target.Directory.Parent);
                        }
                    case FilePathMode.Full: {
                            return MakeEntryPath(target, target.Directory.Root);
                        }
                    default: {
                            return target.Name;
                        }
                }
            } else {
                return string.Empty;
            }
        }
        /// <summary>
        /// Each read has side effects. It creates the stream on first use, sets Update mode once
        /// data exists, and rewinds to position 0 so a new ZipArchive reads from the start.
        /// </summary>
        private Stream ArchiveStream {
            get {
                if (archiveStream == null)
                    archiveStream = new MemoryStream();

                if (archiveStream.Length > 0)
                    mode = ZipArchiveMode.Update;

                archiveStream.Seek(0, SeekOrigin.Begin);
                return archiveStream;
            }
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls harmless. Only an explicit Dispose releases the
        /// stream; the finalizer passes false and leaves it alone.
        /// </summary>
        public void Dispose(bool disposing) {
            if (!disposed) {
                if (disposing) {
                    using (archiveStream) { }
                }
            }
            disposed = true;
        }

        ~ZipCompressor() {
            Dispose(false);
        }
    }
}
