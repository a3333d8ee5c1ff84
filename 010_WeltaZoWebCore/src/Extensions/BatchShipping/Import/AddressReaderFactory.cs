/*
 * Picks the address reader for an import from the format's FormatType, comparing its name
 * case-insensitively. "CSV" gives a CsvAddressReader, "FIXED" a FixedFileAddressReader, and any
 * other value throws.
 */
using System;
using System.IO;

namespace WeltaZo.Web.Core.Extensions.BatchShipping.Import
{

    /// <summary>
    /// The private constructor leaves only the static GetAddressReader method usable.
    /// </summary>
    public sealed class AddressReaderFactory
    {
        static AddressReaderFactory()
        {
        }

        private AddressReaderFactory()
        {
        }

        /// <summary>
        /// formatter must not be null, because its FormatType is read first.
        /// </summary>
        public static AddressReader GetAddressReader(BatchAddressFormat formatter, FileInfo target, string id, string description, string sourceName)
        {
            if (formatter.FormatType.ToString().Equals("CSV", StringComparison.InvariantCultureIgnoreCase))
            {
                return new CsvAddressReader(formatter, target, id, description, sourceName);
            }

            if (formatter.FormatType.ToString().Equals("FIXED", StringComparison.InvariantCultureIgnoreCase))
            {
                return new FixedFileAddressReader(formatter, target, id, description, sourceName);
            }

            throw new Exception("Unknown address format");
        }

    }
}
