/*
 * Names the address book fields a filter can target, plus None for no field.
 */
namespace WeltaZo.Web.Core.AddressBook
{
    public enum AddressBookFilter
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
