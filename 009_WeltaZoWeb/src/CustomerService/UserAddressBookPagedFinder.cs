/*
 * Pages through a user's address book. GetPageData turns a zero-based start and a page size into a
 * one-based inclusive range, so start 20 and size 10 asks for records 21 to 30. It leaves the
 * total in HttpContext.Items, and GetCount returns 0 unless GetPageData ran earlier in the same
 * request.
 */
using System;
using System.Collections.Generic;
using System.Web;

using WeltaZo.Web.Core.UserAddressBook;

namespace WeltaZo.Web.CustomerService {
    public class
    UserAddressBookPagedFinder {
        public Int32 GetCount(String userName, String filterText) {
            Object outcome = HttpContext.Current.Items["UserAddressBookPagedFinder.GetPageData"];
            return (outcome is Int32) ? (Int32)outcome : 0;
        }

        public List<UserAddressBookInfo> GetPageData(String userName, String filterText, Int32 startRowIndex, Int32 maximumRows) {
            var outcome = UserAddressBookModifier.FindWithFilter(userName, filterText, (startRowIndex + 1), (startRowIndex + maximumRows));
            HttpContext.Current.Items["UserAddressBookPagedFinder.GetPageData"] = outcome.TotalRecords;
            return outcome.data;
        }
    }
}
