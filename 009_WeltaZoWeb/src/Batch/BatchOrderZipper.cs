/*
 * Keeps label files in one zip archive per batch, named Batch_{id}.zip, inside a Labels folder
 * under the application base directory. Labels are added as entries, removed by exact entry name
 * or by a tracking-number suffix, or the whole archive is deleted. Every archive open and every
 * file deletion runs under one static lock, so calls within the process are serialized. File.Open
 * does not create folders, so Labels must already exist.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace WeltaZo.Web.Batch
{
    internal class BatchOrderZipper
    {
        private static readonly string ROOT;
        private static readonly object syncLock;
        private BatchOrderZipper() { }
        static BatchOrderZipper()
        {
            ROOT = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Labels");
            syncLock = new object();
        }

        public static void ArchiveLabel(int batchId, string entryName, byte[] data)
        {
            // Null data returns at once, so no archive file is created for it.
            if (data == null) return;
            var filepath = Path.Combine(ROOT, string.Format("Batch_{0}.zip", batchId));
            lock (syncLock)
            {
                // OpenOrCreate leaves a new empty file, which ZipArchive in Update mode treats as
                // a new archive.
                using (var file = File.Open(filepath, FileMode.OpenOrCreate))
                {
                    // leaveOpen is false, so disposing the archive writes the changes and closes
                    // the file.
                    using (ZipArchive archive = new ZipArchive(file, ZipArchiveMode.Update, false))
                    {
                        // CreateEntry does not replace an entry of the same name, so archiving the
                        // same name twice stores two entries.
                        var zipEntry = archive.CreateEntry(entryName);
                        using (Stream entryStream = zipEntry.Open())
                        {
                            using (var dS = new MemoryStream(data))
                            {
                                dS.CopyTo(entryStream);
                            }
                        }
                    }
                };
            }

        }

        public static void RemoveFromArchive(int batchId, string entryName)
        {
            if (string.IsNullOrEmpty(entryName)) return;
            var filepath = Path.Combine(ROOT, string.Format("Batch_{0}.zip", batchId));
            if (!File.Exists(filepath))
            {
                return;
            }
            lock (syncLock)
            {
                using (var file = File.Open(filepath, FileMode.Open))
                {
                    using (ZipArchive archive = new ZipArchive(file, ZipArchiveMode.Update, false))
                    {
                        // GetEntry matches the full entry name exactly; a name not found leaves
                        // the archive as it was.
                        var item = archive.GetEntry(entryName);
                        if (item != null)
                        {
                            item.Delete();
                        }

                    }
                };
            }
        }

        public static void RemoveFromArchiveByTrackingNumber(int batchId, string trackingNumber)
        {
            if (string.IsNullOrEmpty(trackingNumber)) return;
            var filepath = Path.Combine(ROOT, string.Format("Batch_{0}.zip", batchId));
            if (!File.Exists(filepath))
            {
                return;
            }
            lock (syncLock)
            {
                using (var file = File.Open(filepath, FileMode.Open))
                {
                    using (ZipArchive archive = new ZipArchive(file, ZipArchiveMode.Update, false))
                    {
                        // Name is the file part of the entry, so tracking number "1Z99" matches
                        // "Order5_1Z99.pdf"; only the first match is deleted.
                        var item = archive.Entries.FirstOrDefault(x => x.Name.EndsWith(trackingNumber + ".zpl") || x.Name.EndsWith(trackingNumber + ".pdf") || x.Name.EndsWith(trackingNumber + ".lbl"));
                        if (item != null)
                        {
                            item.Delete();
                        }
                    }
                };
            }
        }

        public static void DeleteArchive(int batchId)
        {
            var filepath = Path.Combine(ROOT, string.Format("Batch_{0}.zip", batchId));
            lock (syncLock)
            {
                if (File.Exists(filepath))
                {
                    try
                    {
                        // Any failure, such as the file being in use, is swallowed and the archive
                        // stays on disk.
                        File.Delete(filepath);
                    }
                    catch
                    {
                        //do nothing
                    }
                }
            }
        }
    }
}
