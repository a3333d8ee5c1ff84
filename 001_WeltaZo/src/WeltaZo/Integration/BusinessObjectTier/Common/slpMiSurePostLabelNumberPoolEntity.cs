using WeltaZo.Integration.DataObjects.Management;
using System;

namespace WeltaZo.Integration.BusinessObjectTier.Common
{
    /// <summary>
    /// This class is to be used to calculate Mail Innovations SurePost tracking numbers.
    /// Numbers from DALSALOR will be used for calculations, the rest of the
    /// numbers will be available for the system.
    /// </summary>
    internal class slpMiSurePostLabelNumberPoolEntity
    {
        protected readonly string accountNumber;

        protected readonly decimal startingSequenceNumber;

        protected readonly decimal currentSequenceNumber;

        protected readonly decimal endingSequenceNumber;

        protected readonly int surePostSequenceThresholdCount;

        protected readonly string mailerId;

        protected readonly bool isEnabled;

        /// <summary>
        /// Read the Mail Innovations pool from the DALSALOR account properties.
        /// </summary>
        /// <param name="accountNumber">Account Number to load</param>
        /// <param name="properties">DALSALOR account properties to read the pool from.</param>
        public slpMiSurePostLabelNumberPoolEntity(
            string accountNumber,
            DalsalorAccountProperties properties
            )
        {
            // The properties are required, but the account number is not checked. Whether the pool
            // is enabled comes from "miEnable", not from the mailer ID.
            if (properties == null)
                throw new ArgumentNullException("Dalsalor Account Properties");

            this.accountNumber = accountNumber;

            isEnabled = adcDalsalorAccountData.GetBooleanValue(properties, "miEnable");

            startingSequenceNumber = GetValidatedSequenceNumber(adcDalsalorAccountData.GetValue(properties
                , "startSeqNum"));
            endingSequenceNumber = GetValidatedSequenceNumber(adcDalsalorAccountData.GetValue(properties
                , "endSeqNum"));
            surePostSequenceThresholdCount = GetValidatedRefreshCount(properties.SurePostSeqRefreshCount);
            mailerId = adcDalsalorAccountData.GetValue(properties
                , "miMailerID");

            // A stored sequence of 0, or one that is missing, means none used yet, so the current
            // number starts at the starting number.
            decimal seq = GetValidatedSequenceNumber(DalsalorSequenceNumberData.GetMiSequenceNumber(properties.ShipperNumber));
            currentSequenceNumber = seq == 0.00M ? this.startingSequenceNumber : seq;
        }

        public bool IsMIEnabled
        {
            get
            {
                return this.isEnabled;
            }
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
                // The difference is truncated to an int, and a decimal outside int range makes the
                // cast throw OverflowException. For example, start 2000 and end 2600 give 600.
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
                decimal interval = this.endingSequenceNumber - this.startingSequenceNumber;
                // An empty or reversed range returns 0 instead of dividing by zero.
                if (interval <= 0.00M)
                    return 0;
                // For example, start 2000, end 2600 and current 2150 give 450 / 600 * 100 = 75.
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
            // Requires the enabled flag, no refresh already marked as attempted, and a remaining
            // count at or below the configured threshold, which is at least 1.
            return this.IsMIEnabled
                && !this.RefreshAttempted()
                && !(this.NotUsedCount > this.surePostSequenceThresholdCount);
        }

        /// <summary>
        /// Mail Innovations tracking numbers need to be refreshed from the DALSALOR direct accounts.
        /// </summary>
        public void SurePostSequenceNeedsRefresh()
        {
            // Stores the Mail Innovations refresh marker for this account, separate from the
            // SurePost marker.
            adbDalsalorLabelLineNumberPluginData.MarkMiMailerSequenceRefreshNeeded(this.accountNumber);
        }

        /// <summary>
        /// Mail Innovations tracking numbers will be refreshed. Remove the marker if there were any from the system.
        /// </summary>
        public void SurePostSequenceRefreshCompleted()
        {
            adbDalsalorLabelLineNumberPluginData.MarkMiMailerSequenceRefreshCompleted(this.accountNumber);
        }

        protected bool RefreshAttempted()
        {
            return adbDalsalorLabelLineNumberPluginData.IsMiRefreshAttempted(this.accountNumber);
        }

        /// <summary>
        /// Any null or unparseable value reads as 0, which makes the current number fall back to
        /// the starting number.
        /// </summary>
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
    }
}
