using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;
using WeltaZo.Web.Batch;

namespace WeltaZo.Web.ExtendedLabels
{
    public class ExtendedLabelSearcher
    {
        private const string cachingKey = "ExtendedLabelSearcher.GetPageData";

        /// <summary>
        /// Reuses the total stored by GetPageData in the same request, saving a second query.
        /// </summary>
        public int GetCount(string siteName, string filterText)
        {
            object cachedCount = HttpContext.Current.Items[cachingKey];

            if (cachedCount is int)
                return (int)cachedCount;
            else
                return ExtendedLabelHelper.GetFiltered(siteName, filterText, 1, 50).TotalRecords;
        }

        // The return value should always match the number of records asked for (i.e. maximumRows) or less
        // if there are no more records to be returned.
        public List<ExtendedLabel> GetPageData(string siteName, string filterText, int startRowIndex, int maximumRows)
        {
            // Converts the 0-based start index to the helper's 1-based inclusive range, e.g. start
            // 0 and 50 rows give 1 to 50.
            var data = ExtendedLabelHelper.GetFiltered(siteName, filterText, startRowIndex + 1, startRowIndex + maximumRows);

            // Stored per request so a later GetCount can skip the database.
            HttpContext.Current.Items[cachingKey] = data.TotalRecords;

            return data.data;
        }
    }
    public class ExtendedLabelData
    {
        public List<ExtendedLabel> data;
        public int TotalRecords;
    }
}
