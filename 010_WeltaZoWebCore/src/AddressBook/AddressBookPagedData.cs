/*
 * Pairs one page of address book entries with a TotalRecords count, as returned by FindWithFilter.
 */
using System.Collections.Generic;

namespace WeltaZo.Web.Core.AddressBook
{
    public class AddressBookPagedData
    {
        public List<AddressBookInfo> data;
        public int TotalRecords;
    }
}
