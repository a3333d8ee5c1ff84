/*
 * Defines SiteAddress, a serializable set of site address and location strings, and SiteInfo, a
 * static-only accessor. SiteInfo.GetSiteAddress fetches a site's address through
 * ManagedObjectHelper, or returns an empty SiteAddress when no site name is given.
 */
using System;
using WeltaZo.Web.Core.Engine;

namespace WeltaZo.Web.Core
{
    [Serializable]
    public class SiteAddress
    {
        public string SiteName { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string AddressLine3 { get; set; }

        public string City { get; set; }

        public string CompanyName { get; set; }

        public string ContactName { get; set; }

        public string CountryName { get; set; }

        public string EmailAddress { get; set; }

        public string PhoneNumber { get; set; }

        public string PostalCode { get; set; }

        public string State { get; set; }

        public string Timezone { get; set; }

        public string LocationID { get; set; }

        public string LocationRef1 { get; set; }

        public string LocationRef2 { get; set; }
    }

    public sealed class SiteInfo
    {
        //static void constructor is to tell the compiler "do not set the beforefieldinit flag on the corresponding type".
        static SiteInfo()
        {
        }

        /// <summary>
        /// The private constructor stops instances from being created, so all access goes through
        /// the static method.
        /// </summary>
        private SiteInfo()
        {
        }

        public static SiteAddress GetSiteAddress(string siteName)
        {
            // A null or empty name does not throw; it yields a new SiteAddress whose properties
            // are all null.
            if (!string.IsNullOrEmpty(siteName))
            {
                return new ManagedObjectHelper().GetSiteAddress(siteName);
            }

            return new SiteAddress();
        }
    }
}
