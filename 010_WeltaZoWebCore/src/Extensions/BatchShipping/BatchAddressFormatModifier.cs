/*
 * Gives callers one entry point for batch address formats. Reads and deletes pass straight to
 * BatchAddressFormatDataSource, and Save becomes an insert or an update depending on whether a
 * format with the same name already exists.
 */
using WeltaZo.Plugins;
using System.Collections.Generic;
using System.Data.OleDb;

namespace WeltaZo.Web.Core.Extensions.BatchShipping
{
    public class BatchAddressFormatModifier
    {
        public static BatchAddressFormat GetFormat(string formatName)
        {
           return BatchAddressFormatDataSource.GetFormat(formatName);
        }

        public static BatchAddressFormat[] GetFormats()
        {
            return BatchAddressFormatDataSource.List();
        }

        /// <summary>
        /// Inserts OR Updates a BatchAddressFormat (determined by the FormatName)
        /// </summary>
        /// <param name="format"></param>
        public static void Save(BatchAddressFormat format)
        {
            // A null format, or one without a name, is ignored without error, because the name is
            // the key for both the lookup and the write.
            if (format == null || string.IsNullOrEmpty(format.FormatName))
            {
                return;
            }

            // The full GetFormat result is used only as an existence check.
            var existing = BatchAddressFormatDataSource.GetFormat(format.FormatName);
            if (existing == null)
            {
                 BatchAddressFormatDataSource.Insert(format);
            }
            else
            {
                BatchAddressFormatDataSource.Update(format);
            }
        }


        public static void Delete(int id)
        {
            BatchAddressFormatDataSource.Delete(id);
        }

        public static void Delete(string formatName)
        {
            BatchAddressFormatDataSource.Delete(formatName);
        }
    }
}
