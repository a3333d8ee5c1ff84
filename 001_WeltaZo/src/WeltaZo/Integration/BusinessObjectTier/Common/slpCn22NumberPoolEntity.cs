using WeltaZo.Integration.DataObjects.Management;
using System;
using System.Configuration;

namespace WeltaZo.Integration.BusinessObjectTier.Common
{
    /// <summary>
    /// This class is to be used to calculate CN22 tracking numbers.
    /// Numbers from DALSALOR will be used for calculations, the rest of the
    /// numbers will be available for the system.
    /// </summary>
    internal class slpCn22NumberPoolEntity
    {
        protected readonly string accountNumber;

        protected readonly decimal startingSequenceNumber;

        protected readonly decimal currentSequenceNumber;

        protected readonly decimal endingSequenceNumber;

        protected const int surePostSequenceThresholdCount = 5;

        /// <summary>
        /// Read the CN22 pool from the DALSALOR account properties.
        /// </summary>
        /// <param name="accountNumber">Account Number to load</param>
        /// <param name="properties">DALSALOR account properties to read the pool from.</param>
        public slpCn22NumberPoolEntity(
            string accountNumber,
            DalsalorAccountProperties properties
            )
        {
            // The properties are required. The CN22 bounds come from the account properties.
            if (properties == null)
                throw new ArgumentNullException("Dalsalor Account Properties");

            this.accountNumber = accountNumber;

            startingSequenceNumber = GetValidatedSequenceNumber(adcDalsalorAccountData.GetValue(properties, "cn22StartSeqNum"));
            endingSequenceNumber = GetValidatedSequenceNumber(adcDalsalorAccountData.GetValue(properties, "cn22EndSeqNum"));

            // The current sequence is read without a shipper number, unlike the other pools. A 0
            // or missing value starts at the starting number.
            decimal seq = GetValidatedSequenceNumber(DalsalorSequenceNumberData.GetCn22SequenceNumber());
            currentSequenceNumber = seq == 0.00M ? this.startingSequenceNumber : seq;
        }

        public bool IsCapacityAvailable
        {
            get
            {
                // The check is inclusive: a current number equal to the ending number still counts
                // as capacity.
                return this.currentSequenceNumber <= this.endingSequenceNumber;
            }
        }

        public int AvailableCount
        {
            get
            {
                return (int)(this.endingSequenceNumber - this.startingSequenceNumber);
            }
        }

        public int UsedCount
        {
            get
            {
                return (int)(this.currentSequenceNumber - this.startingSequenceNumber);
            }
        }

        public int NotUsedCount
        {
            get
            {
                return (int)(this.endingSequenceNumber - this.currentSequenceNumber);
            }
        }

        public int UsedPercentage
        {
            get
            {
                // An empty or reversed range returns 0 instead of dividing by zero.
                decimal interval = this.endingSequenceNumber - this.startingSequenceNumber;
                if (interval <= 0.00M)
                    return 0;
                // For example, start 500, end 1500 and current 750 give 750 / 1000 * 100 = 75.
                return (int)Math.Round((((this.endingSequenceNumber - this.currentSequenceNumber) / interval) * 100));
            }
        }

        public int NotUsedPercentage
        {
            get
            {
                return 100 - this.UsedPercentage;
            }
        }

        /// <summary>
        /// Refreshing the smart pools data values.
        /// Only for individual accounts not the library as a whole.
        /// The processor realize it differently.
        /// </summary>
        public bool IsRefreshable()
        {
            int unusedTracks = 0;

            // The remaining count is only computed when a starting number is set; otherwise it
            // stays 0.
            if(startingSequenceNumber > 0)
            {
                unusedTracks = (int)(endingSequenceNumber - currentSequenceNumber);
            }
            // Both bounds must be positive, so an unconfigured pool is never refreshable. The
            // remaining count must not exceed the configured threshold.
            return this.startingSequenceNumber > 0 
                && this.endingSequenceNumber > 0
                && !(unusedTracks > RefreshThresholdCount);
        }

        decimal GetValidatedSequenceNumber(object value)
        {
            decimal val;
            if (value != null
                && decimal.TryParse(value.ToString(), out val))
                return val;

            return 0.00M;
        }

        int GetValidatedRefreshCount(object value)
        {
            int val;
            if (value != null
                && int.TryParse(value.ToString(), out val)
                && val >= 1)
                return val;

            return 1;
        }

        static int RefreshThresholdCount
        {
            get
            {
                // A missing or non-integer "DalsalorMiCn22RefreshCount" setting falls back to 5. Any
                // parsed integer, including zero or a negative, is used as it is, and the setting
                // is read on every call.
                string setting = ConfigurationManager.AppSettings["DalsalorMiCn22RefreshCount"];
                int value;
                if (!String.IsNullOrEmpty(setting)
                    && int.TryParse(setting, out value))
                    return value;

                return 5;
            }
        }
    }
}
