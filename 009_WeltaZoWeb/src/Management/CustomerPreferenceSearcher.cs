using System.Collections.Generic;
using System.Web;

namespace WeltaZo.Web.Management
{
	public class CustomerPreferenceSearcher
	{
		public int GetCount(string siteName, string filterText)
		{
			// GetPageData runs first in the same request and stores the total under this key, so
			// the count is reused instead of running the filter query a second time.
			var cnt = HttpContext.Current.Items["CustomerPreferenceSearcher.GetPageData"];
			if (cnt is int)
			{
				return (int)cnt;
			}
			// Fallback when no page was loaded in this request: fetch rows 1 to 50 only to read
			// the total.
			var result = CustomerPreferenceHelper.GetFiltered(siteName, filterText, 1, 50);
			return result.TotalRecords;
		}

		public List<CustomerPreferenceItem> GetPageData(string siteName, string filterText, int startRowIndex, int maximumRows)
		{
			// The grid's start index is zero-based while the procedure takes an inclusive
			// one-based range; start 20 with 10 rows asks for rows 21 to 30.
			var result = CustomerPreferenceHelper.GetFiltered(siteName, filterText, startRowIndex + 1, startRowIndex + maximumRows);
			HttpContext.Current.Items["CustomerPreferenceSearcher.GetPageData"] = result.TotalRecords;
			return result.data;
		}
	}
}
