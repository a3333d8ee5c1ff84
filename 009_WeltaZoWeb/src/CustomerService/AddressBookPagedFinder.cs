/*
 * Serves one page of address book entries and their total count, passing the total between the two
 * calls through the current request's Items. GetCount ignores its arguments and returns the total
 * that GetPageData stored earlier in the same request, or 0 if GetPageData hasn't run.
 */
using System.Collections.Generic;
using System.Web;
using WeltaZo.Web.Core.AddressBook;

namespace WeltaZo.Web.CustomerService
{
    public class AddressBookPagedFinder
    {
        public int GetCount(string siteName, string filterText)
        {
            var data = HttpContext.Current.Items["AddressBookPagedFinder.GetPageData"];
            if (data is int)
                return (int)data;
            else
                return 0;
        }
        public List<AddressBookInfo> GetPageData(string siteName, string filterText, int startRowIndex, int maximumRows)
        {
            // Turns the zero-based start into a row range: startRowIndex 20 and maximumRows 10
            // request rows 21 to 30.
            var data = AddressBookModifier.FindWithFilter(siteName, filterText, startRowIndex + 1, startRowIndex + maximumRows);
            HttpContext.Current.Items["AddressBookPagedFinder.GetPageData"] = data.TotalRecords;
            return data.data;
        }

    }
}
