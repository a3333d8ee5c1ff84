/*
 * Holds one saved address-book entry for a user: a ship-to address, a from address, carrier and
 * service choices, and lookup keys. Each string property wraps a private field, and its getter
 * turns a stored null into string.Empty, so readers never see null even though the field itself
 * may still hold it. UserAddressBookModifier hands these objects to UserAddressBookDataSource for
 * insert and update. It sets HeaderID on a user's first add and uses LookupID with the user name
 * to find an existing entry.
 */
namespace WeltaZo.Web.Core.UserAddressBook
{
    public class UserAddressBookInfo
    {
        private string userName;
        /// <summary>
        /// Unlike the strings below, this is a plain int that defaults to 0 until assigned; Edit
        /// takes the row id as a separate argument rather than reading it from here.
        /// </summary>
        public int UserAddressBookID { get; set; }
        public string UserName {
            // Null and string.Empty read back the same, so callers cannot tell an unset name from
            // a blank one through this getter.
            get { return userName == null ? string.Empty : userName; }
            set { userName = value; }
        }

        private string headerID;
        /// <summary>
        /// When Add finds the user has no addresses yet, it overwrites this with the header ID
        /// fetched after initialising the user; otherwise the caller's value is kept.
        /// </summary>
        public string HeaderID {
            get { return headerID == null ? string.Empty : headerID; }
            set { headerID = value; }
        }

        private string lookupID;
        /// <summary>
        /// Together with the user name, this is the key Add and AddShip use to look for an existing
        /// entry; a null stored here is sent to that lookup as string.Empty.
        /// </summary>
        public string LookupID {
            get { return lookupID == null ? string.Empty : lookupID; }
            set { lookupID = value; }
        }

        private string shipToCustomer;
        public string ShipToCustomer {
            get { return shipToCustomer == null ? string.Empty : shipToCustomer; }
            set { shipToCustomer = value; }
        }

        private string shipToCompany;
        public string ShipToCompany {
            get { return shipToCompany == null ? string.Empty : shipToCompany; } 
            set { shipToCompany = value; }
        }

        private string shipToContact;
        public string ShipToContact {
            get { return shipToContact == null ? string.Empty : shipToContact; }
            set { shipToContact = value; }
        }

        private string shipToAddress1;
        public string ShipToAddress1 {
            get { return shipToAddress1 == null ? string.Empty : shipToAddress1; }
            set { shipToAddress1 = value; }
        }

        private string shipToAddress2;
        public string ShipToAddress2 {
            get { return shipToAddress2 == null ? string.Empty : shipToAddress2; }
            set { shipToAddress2 = value; }
        }

        private string shipToAddress3;
        public string ShipToAddress3 {
             get { return shipToAddress3 == null ? string.Empty : shipToAddress3; }
             set { shipToAddress3 = value; }
        }

        private string shipToCity;
        public string ShipToCity {
            get { return shipToCity == null ? string.Empty : shipToCity; }
            set { shipToCity = value; }
        }

        private string shipToState;
        public string ShipToState {
            get { return shipToState == null ? string.Empty : shipToState; }
            set { shipToState = value; }
        }

        private string shipToZip;
        public string ShipToZip {
            get { return shipToZip == null ? string.Empty : shipToZip; }
            set { shipToZip = value; }
        }

        private string shipToCountry;
        public string ShipToCountry {
            get { return shipToCountry == null ? string.Empty : shipToCountry; }
            set { shipToCountry = value; }
        }

        private string shipToPhone;
        public string ShipToPhone {
            get { return shipToPhone == null ? string.Empty : shipToPhone; }
            set { shipToPhone = value; }
        }

        private string shipToEmail;
        public string ShipToEmail {
            get { return shipToEmail == null ? string.Empty : shipToEmail; }
            set { shipToEmail = value; }
        }

        private string shipToIsResidential;
        /// <summary>
        /// Held as a string, not a bool, and defaulted to string.Empty like the rest, so any
        /// parsing is left to the code that reads it.
        /// </summary>
        public string ShipToIsResidential {
            get { return shipToIsResidential == null ? string.Empty : shipToIsResidential; }
            set { shipToIsResidential = value; }
        }

        private string shipToReference;
        public string ShipToReference {
            get { return shipToReference == null ? string.Empty : shipToReference; }
            set { shipToReference = value; }
        }

        private string fromCompany;
        public string FromCompany {
            get { return fromCompany == null ? string.Empty : fromCompany; }
            set { fromCompany = value; }
        }

        private string fromContact;
        public string FromContact {
            get { return fromContact == null ? string.Empty : fromContact; }
            set { fromContact = value; }
        }

        /// <summary>
        /// The from side has a single address line, unlike the three ship-to lines above.
        /// </summary>
        private string fromAddress1;
        public string FromAddress1 {
            get { return fromAddress1 == null ? string.Empty : fromAddress1; }
            set { fromAddress1 = value; }
        }

        private string fromCity;
        public string FromCity {
            get { return fromCity == null ? string.Empty : fromCity; }
            set { fromCity = value; }
        }

        private string fromState;
        public string FromState {
            get { return fromState == null ? string.Empty : fromState; }
            set { fromState = value; }
        }

        private string fromZip;
        public string FromZip {
            get { return fromZip == null ? string.Empty : fromZip; }
            set { fromZip = value; }
        }

        private string fromPhone;
        public string FromPhone {
            get { return fromPhone == null ? string.Empty : fromPhone; }
            set { fromPhone = value; }
        }

        private string fromReference;
        public string FromReference {
            get { return fromReference == null ? string.Empty : fromReference; }
            set { fromReference = value; }
        }

        /// <summary>
        /// Carrier and Service are free-form strings with the same null-to-empty getter; nothing in
        /// this class checks them against a set of allowed values.
        /// </summary>
        private string carrier;
        public string Carrier {
            get { return carrier == null ? string.Empty : carrier; }
            set { carrier = value; }
        }

        private string service;
        public string Service {
            get { return service == null ? string.Empty : service; }
            set { service = value; }
        }

        private string siteAccount;
        public string SiteAccount {
            get { return siteAccount == null ? string.Empty : siteAccount; }
            set { siteAccount = value; }
        }

        /// <summary>
        /// Setting this to null and reading it back yields string.Empty, as with every string
        /// property in the class.
        /// </summary>
        private string preferenceCode;
        public string PreferenceCode {
            get { return preferenceCode == null ? string.Empty : preferenceCode; }
            set { preferenceCode = value; }
        }
    }
}
