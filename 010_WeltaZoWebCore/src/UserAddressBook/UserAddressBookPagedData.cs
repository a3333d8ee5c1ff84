using System.Collections.Generic;

namespace WeltaZo.Web.Core.UserAddressBook
{
    /// <summary>
    /// One page of matches plus the total count across all pages.
    /// </summary>
    public class UserAddressBookPagedData
    {
        /// <summary>
        /// Results Found
        /// </summary>
        public List<UserAddressBookInfo> data;
        /// <summary>
        /// Total Records
        /// </summary>
        public int TotalRecords;
    }
}
