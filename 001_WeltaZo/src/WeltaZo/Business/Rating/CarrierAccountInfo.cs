using System;

namespace WeltaZo.Business.Rating
{
    /// <summary>
    /// Result of a site account lookup; SiteAccountId is 0 until it is set.
    /// </summary>
    internal class CarrierAccountInfo
    {
        private string siteName;

        private string carrierAbbreviation;

        private string accountNumber;

        private string accountName;

        private int siteAccountId;

        public CarrierAccountInfo()
        {
        }

        public string SiteName
        {
            get { return siteName; }
            set { siteName = value; }
        }

        public string CarrierAbbreviation
        {
            get { return carrierAbbreviation; }
            set { carrierAbbreviation = value; }
        }

        public string AccountNumber
        {
            get { return accountNumber; }
            set { accountNumber = value; }
        }

        public string AccountName
        {
            get { return accountName; }
            set { accountName = value; }
        }

        /// <summary>
        /// Read from the fifth column of the site account query.
        /// </summary>
        public Int32 SiteAccountId
        {
            get { return siteAccountId; }
            set { siteAccountId = value; }
        }
    }
}
