/*
 * Holds one address book entry as a plain record and wraps the static data-source calls that
 * create, change, remove and read such entries. AddressBookInfo carries a site name, a lookup key,
 * ship-to and from addresses, and carrier settings; each string property reads back as an empty
 * string while its field is null. AddressBookModifier keeps no state and passes each call through
 * to AddressBookDataSource. Add and AddShip first look up the lookup ID under the given site name
 * and insert only when that lookup returns null. Paged searches either return an
 * AddressBookPagedData or fill a DataTable supplied by the caller.
 */
using System;
using System.Data;

namespace WeltaZo.Web.Core.AddressBook
{
    /// <summary>
    /// Mutable record for one entry with no validation, so any field may be set to any string,
    /// including null.
    /// </summary>
    public class AddressBookInfo
    {
        /// <summary>
        /// Backing fields stay null until set. The properties below turn null into an empty string
        /// on read, so callers can compare or concatenate without null checks; setting null again
        /// makes the property read as empty.
        /// </summary>
        private string siteName;
        private string lookupID;
        private string shipToCustomer;
        private string shipToCompany;
        private string shipToContact;
        private string shipToAddress1;
        private string shipToAddress2;
        private string shipToAddress3;
        private string shipToCity;
        private string shipToState;
        private string shipToZip;
        private string shipToCountry;
        private string shipToPhone;
        private string shipToEmail;
        private string shipToIsResidential;
        private string shipToReference;
        private string fromCompany;
        private string fromContact;
        private string fromAddress1;
        private string fromCity;
        private string fromState;
        private string fromZip;
        private string fromPhone;
        private string fromReference;
        private string carrier;
        private string service;
        private string siteAccount;
        private string preferenceCode;

        /// <summary>
        /// Plain auto-property with no null handling; it is 0 until set.
        /// </summary>
        public int GlobalAddressBookID { get; set; }
        public string SiteName { get { return this.siteName == null ? string.Empty : this.siteName; } set { this.siteName = value; } }
        /// <summary>
        /// Key that Add and AddShip use, together with a site name, to find an existing entry.
        /// </summary>
        public string LookupID { get { return this.lookupID == null ? string.Empty : this.lookupID; } set { this.lookupID = value; } }

        public string ShipToCustomer { get { return this.shipToCustomer == null ? string.Empty : this.shipToCustomer; } set { this.shipToCustomer = value; } }
        public string ShipToCompany { get { return this.shipToCompany == null ? string.Empty : this.shipToCompany; } set { this.shipToCompany = value; } }
        public string ShipToContact { get { return this.shipToContact == null ? string.Empty : this.shipToContact; } set { this.shipToContact = value; } }
        public string ShipToAddress1 { get { return this.shipToAddress1 == null ? string.Empty : this.shipToAddress1; } set { this.shipToAddress1 = value; } }
        public string ShipToAddress2 { get { return this.shipToAddress2 == null ? string.Empty : this.shipToAddress2; } set { this.shipToAddress2 = value; } }
       
        public string ShipToAddress3 { get { return this.shipToAddress3 == null ? string.Empty : this.shipToAddress3; } set { this.shipToAddress3 = value; } }
        public string ShipToCity { get { return this.shipToCity == null ? string.Empty : this.shipToCity; } set { this.shipToCity = value; } }
        public string ShipToState { get { return this.shipToState == null ? string.Empty : this.shipToState; } set { this.shipToState = value; } }
        public string ShipToZip { get { return this.shipToZip == null ? string.Empty : this.shipToZip; } set { this.shipToZip = value; } }
        public string ShipToCountry { get { return this.shipToCountry == null ? string.Empty : this.shipToCountry; } set { this.shipToCountry = value; } }
        public string ShipToPhone { get { return this.shipToPhone == null ? string.Empty : this.shipToPhone; } set { this.shipToPhone = value; } }
        public string ShipToEmail { get { return this.shipToEmail == null ? string.Empty : this.shipToEmail; } set { this.shipToEmail = value; } }
        /// <summary>
        /// Kept as text rather than a bool, so it holds whatever string the caller or data source
        /// supplies; unset reads as empty.
        /// </summary>
        public string ShipToIsResidential { get { return this.shipToIsResidential == null ? string.Empty : this.shipToIsResidential; } set { this.shipToIsResidential = value; } }
        public string ShipToReference { get { return this.shipToReference == null ? string.Empty : this.shipToReference; } set { this.shipToReference = value; } }
        public string FromCompany { get { return this.fromCompany == null ? string.Empty : this.fromCompany; } set { this.fromCompany = value; } }
        public string FromContact { get { return this.fromContact == null ? string.Empty : this.fromContact; } set { this.fromContact = value; } }
        public string FromAddress1 { get { return this.fromAddress1 == null ? string.Empty : this.fromAddress1; } set { this.fromAddress1 = value; } }
        public string FromCity { get { return this.fromCity == null ? string.Empty : this.fromCity; } set { this.fromCity = value; } }
        public string FromState { get { return this.fromState == null ? string.Empty : this.fromState; } set { this.fromState = value; } }
        public string FromZip { get { return this.fromZip == null ? string.Empty : this.fromZip; } set { this.fromZip = value; } }
        public string FromPhone { get { return this.fromPhone == null ? string.Empty : this.fromPhone; } set { this.fromPhone = value; } }
        public string FromReference { get { return this.fromReference == null ? string.Empty : this.fromReference; } set { this.fromReference = value; } }


        public string Carrier { get { return this.carrier == null ? string.Empty : this.carrier; } set { this.carrier = value; } }
        public string Service { get { return this.service == null ? string.Empty : this.service; } set { this.service = value; } }
        public string SiteAccount { get { return this.siteAccount == null ? string.Empty : this.siteAccount; } set { this.siteAccount = value; } }
        public string PreferenceCode { get { return this.preferenceCode == null ? string.Empty : this.preferenceCode; } set { this.preferenceCode = value; } }
    }

    /// <summary>
    /// Facade over AddressBookDataSource whose members are all static and share no state.
    /// </summary>
    public class AddressBookModifier
    {
        /// <summary>
        /// Rejects a duplicate: if an entry is found for siteName plus newAddress.LookupID, an
        /// ArgumentException is thrown and nothing is written. Example: adding LookupID "A1" twice
        /// under the same site throws on the second call. The lookup uses the siteName argument,
        /// not newAddress.SiteName.
        /// </summary>
        public static void Add(string siteName, AddressBookInfo newAddress)
        {
            if (AddressBookDataSource.GetDataByLookupID(siteName, newAddress.LookupID) != null)
            {
                throw new ArgumentException("Address Already Exists.");
            }

            AddressBookDataSource.Insert(newAddress);
        }

        /// <summary>
        /// Quiet variant of Add that inserts only when id is null and no entry matches siteName
        /// plus address.LookupID; otherwise it returns without writing or throwing. A non-null id
        /// therefore does nothing here, and an entry with an existing lookup ID is left as it is
        /// rather than updated.
        /// </summary>
        public static void AddShip(int? id, string siteName, AddressBookInfo address)
        {
            if (id == null)
            {
                if (AddressBookDataSource.GetDataByLookupID(siteName, address.LookupID) == null)
                {
                    AddressBookDataSource.Insert(address);
                }
            }
        }

        /// <summary>
        /// Overwrites the entry with this id from address; no existence or duplicate lookup-ID
        /// check is made before the update.
        /// </summary>
        public static void Edit(int id, AddressBookInfo address)
        {
            AddressBookDataSource.UpdateById(id, address);
        }

        /// <summary>
        /// Removes by id without reading the entry first.
        /// </summary>
        public static void Delete(int id)
        {
            AddressBookDataSource.Delete(id);
        }

        /// <summary>
        /// Returns a paged result object. Here filter is a free string, not an AddressBookFilter
        /// value, and currentPage and endPage are passed on unchanged.
        /// </summary>
        public static AddressBookPagedData FindWithFilter(string siteName, string filter, int currentPage, int endPage)
        {
            return AddressBookDataSource.GetDataBySiteNameFiltered(siteName, filter, currentPage, endPage);
        }

        /// <summary>
        /// Runs the same kind of filtered, paged query as FindWithFilter, but loads rows into the
        /// DataTable the caller passes in rather than returning a new object.
        /// </summary>
        public static void FillWithFilter(DataTable results, string siteName, string filter, int currentPage, int endPage)
        {
            AddressBookDataSource.FillDataBySiteNameFiltered(results, siteName, filter, currentPage, endPage);
        }

        /// <summary>
        /// Fetches a single entry by its numeric id.
        /// </summary>
        public static AddressBookInfo GetAddressById(int id)
        {
            return AddressBookDataSource.GetDataByID(id);
        }

        /// <summary>
        /// The same lookup Add and AddShip use for their duplicate check; those methods treat a
        /// null result as no match.
        /// </summary>
        public static AddressBookInfo GetAddressByLookupId(string siteName, string lookupId)
        {
            return AddressBookDataSource.GetDataByLookupID(siteName, lookupId);
        }
    }
}
