using System.Collections.Generic;

namespace WeltaZo.Web.Management
{
	/// <summary>
	/// One page of preferences plus the total number of matches across all pages, used for paging.
	/// </summary>
	public class CustomerPreferenceData
	{
		public List<CustomerPreferenceItem> data;
		public int TotalRecords;
	}
}
