/*
 * Holds one customer shipping preference, keyed by site name and preference code, with three
 * groups of settings. The groups are a shipping method, billing options with a billing address,
 * and a ship-from address. The two key values are fixed at construction, and every other property
 * can be set and starts null or false. CustomerPreferenceRepository.Get builds instances by
 * filling every settable property from a database row, and CustomerPreferenceCache.Get returns
 * them through the cache.
 */
using at;

namespace rN
{
    internal class CustomerPreference
    {
        /// <summary>
        /// These fields are readonly and set only by the constructor, so the site and code that
        /// identify a preference cannot change after it is built.
        /// </summary>
        private readonly string preferenceCode;
        private readonly string siteName;
        private string preferenceDescription;
        /// <summary>
        /// This class never links a Specified flag to the values stored beside it. Setting those
        /// values leaves the flag false until the flag itself is set.
        /// </summary>
        private bool shippingMethodSpecified;
        private string carrierAbbreviationOrRateShop;
        private string siteServiceCode;
        private bool billingOptionsSpecified;
        private string billingAccount;
        private string billingType;
        private bool billingAddressSpecified;
        private string billingCompany;
        private string billingAddress1;
        private string billingAddress2;
        private string billingCity;
        private string billingState;
        private string billingZip;
        private string billingCountryName;
        private string billingPhone;
        private bool fromAddressSpecified;
        private string shipFromCompany;
        private string shipFromContact;
        private string shipFromAddress1;
        private string shipFromAddress2;
        private string shipFromCity;
        private string shipFromState;
        private string shipFromZip;
        private string shipFromCountryName;
        private string shipFromPhone;
        /// <summary>
        /// There are no argument checks, so either value may be null or empty and is stored as
        /// given.
        /// </summary>
        public CustomerPreference(string siteName, string preferenceCode)
        {
            this.preferenceCode = preferenceCode;
            this.siteName = siteName;
        }
        public string PreferenceCode
        {
            get { return preferenceCode; }
        }

        public string SiteName
        {
            get { return siteName; }
        }

        public string PreferenceDescription
        {
            get { return preferenceDescription; }
            set { preferenceDescription = value; }
        }

        /// <summary>
        /// This flag sits with CarrierAbbreviationOrRateShop and SiteServiceCode and is set
        /// separately from them.
        /// </summary>
        public bool ShippingMethodSpecified
        {
            get { return shippingMethodSpecified; }
            set { shippingMethodSpecified = value; }
        }

        public string CarrierAbbreviationOrRateShop
        {
            get { return carrierAbbreviationOrRateShop; }
            set { carrierAbbreviationOrRateShop = value; }
        }

        public string SiteServiceCode
        {
            get { return siteServiceCode; }
            set { siteServiceCode = value; }
        }

        /// <summary>
        /// This flag sits with BillingAccount and BillingType. The billing address has its own
        /// flag, BillingAddressSpecified, and the two flags are set independently.
        /// </summary>
        public bool BillingOptionsSpecified
        {
            get { return billingOptionsSpecified; }
            set { billingOptionsSpecified = value; }
        }

        public string BillingAccount
        {
            get { return billingAccount; }
            set { billingAccount = value; }
        }

        public string BillingType
        {
            get { return billingType; }
            set { billingType = value; }
        }

        public bool BillingAddressSpecified
        {
            get { return billingAddressSpecified; }
            set { billingAddressSpecified = value; }
        }

        public string BillingCompany
        {
            get { return billingCompany; }
            set { billingCompany = value; }
        }

        public string BillingAddress1
        {
            get { return billingAddress1; }
            set { billingAddress1 = value; }
        }

        public string BillingAddress2
        {
            get { return billingAddress2; }
            set { billingAddress2 = value; }
        }

        public string BillingCity
        {
            get { return billingCity; }
            set { billingCity = value; }
        }

        public string BillingState
        {
            get { return billingState; }
            set { billingState = value; }
        }

        public string BillingZip
        {
            get { return billingZip; }
            set { billingZip = value; }
        }

        /// <summary>
        /// The country is kept as a single name string, not as ISO codes. CountryLookup.FindCountry
        /// accepts a name as well as a code if the other forms are needed.
        /// </summary>
        public string BillingCountryName
        {
            get { return billingCountryName; }
            set { billingCountryName = value; }
        }

        public string BillingPhone
        {
            get { return billingPhone; }
            set { billingPhone = value; }
        }

        /// <summary>
        /// The ship-from group has one flag for the whole address, and unlike the billing group it
        /// also holds a contact name.
        /// </summary>
        public bool FromAddressSpecified
        {
            get { return fromAddressSpecified; }
            set { fromAddressSpecified = value; }
        }

        public string ShipFromCompany
        {
            get { return shipFromCompany; }
            set { shipFromCompany = value; }
        }

        public string ShipFromContact
        {
            get { return shipFromContact; }
            set { shipFromContact = value; }
        }

        public string ShipFromAddress1
        {
            get { return shipFromAddress1; }
            set { shipFromAddress1 = value; }
        }

        public string ShipFromAddress2
        {
            get { return shipFromAddress2; }
            set { shipFromAddress2 = value; }
        }

        public string ShipFromCity
        {
            get { return shipFromCity; }
            set { shipFromCity = value; }
        }

        public string ShipFromState
        {
            get { return shipFromState; }
            set { shipFromState = value; }
        }

        public string ShipFromZip
        {
            get { return shipFromZip; }
            set { shipFromZip = value; }
        }

        public string ShipFromCountryName
        {
            get { return shipFromCountryName; }
            set { shipFromCountryName = value; }
        }

        public string ShipFromPhone
        {
            get { return shipFromPhone; }
            set { shipFromPhone = value; }
        }
    }
}
