/*
 * Carries the fields InfoReader cuts from the start of an info file; it has no logic of its own,
 * and every value except ResultCount stays a raw string.
 */
namespace WeltaZo.Carriers.Dalsalor.Dalsalor5
{
    using System;

    internal class InfoHeader
    {
        private string version;
        private string status;
        private string distributionId;
        private string date;
        private int resultCount;

        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        public string DistributionId
        {
            get { return distributionId; }
            set { distributionId = value; }
        }

        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// Zero when the file is too short to hold the count field or when that field is not an
        /// integer.
        /// </summary>
        public int ResultCount
        {
            get { return resultCount; }
            set { resultCount = value; }
        }
    }
}
