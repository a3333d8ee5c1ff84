/*
 * Fields a user address book filter can target, with None for no field; the members match
 * AddressBookFilter.
 */
namespace WeltaZo.Web.Core.UserAddressBook
{
    public enum UserAddressBookFilter
    {
        None,
        LookupID,
        Company,
        Contact,
        Address1,
        City,
        State,
        Country,
        PostalCode
    }
}
