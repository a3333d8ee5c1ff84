/*
 * Base for readers that turn one address file into an ImportDataTable. The constructor stores the
 * format, file and labels, and opens the file as ASCII text. Each subclass's ReadAll then consumes
 * that shared reader. Dispose closes the reader once.
 */
using System;
using System.IO;
using System.Text;

namespace WeltaZo.Web.Core.Extensions.BatchShipping.Import
{
    public abstract class AddressReader : IDisposable
    {
        public AddressReader(BatchAddressFormat formatter, FileInfo target, string id, string description, string sourceName)
        {
            Formatter = formatter;
            Target = target;
            Id = id;
            Description = description;
            SourceName = sourceName;
            // The file is opened at construction, so a missing or locked file makes the
            // constructor throw. ASCII decoding turns any non-ASCII byte into '?'.
            reader = new StreamReader(target.FullName, Encoding.ASCII);
        }

        public abstract ImportDataTable ReadAll();

        private bool disposed = false;

        protected StreamReader reader;

        protected readonly BatchAddressFormat Formatter;

        protected readonly FileInfo Target;

        protected readonly string Id;

        protected readonly string Description;

        protected readonly string SourceName;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (reader != null)
                    {
                        // The empty using block just disposes the reader. The disposed flag set
                        // afterwards makes repeat calls skip this.
                        using (reader) { }
                    }
                }
            }
            disposed = true;
        }

        ~AddressReader()
        {
            // The finalizer passes false, so it only marks the object disposed and leaves the
            // managed reader to its own finalization.
            Dispose(false);
        }
    }
}
