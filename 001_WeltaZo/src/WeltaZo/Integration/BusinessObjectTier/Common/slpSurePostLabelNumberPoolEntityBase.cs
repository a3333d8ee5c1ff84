using WeltaZo.Integration.DataObjects.Management;
using System;

namespace WeltaZo.Integration.BusinessObjectTier.Common
{
    /// <summary>
    /// This class is to be used to calculate SurePost tracking numbers.
    /// Numbers from DALSALOR will be used for calculations, the rest of the
    /// numbers will be available for the system.
    /// </summary>
    internal class slpSurePostLabelNumberPoolEntityBase
    {
        // Actual DALSALOR account numbers to be used.
        protected readonly string accountNumber;
        // Actual DALSALOR account starting sequence number.
        protected readonly decimal startingSequenceNumber;
        // Actaul DALSALOR account ending sequence number.
        protected readonly decimal endingSequenceNumber;
        // Actual DALSALOR account current sequence number.
        protected readonly decimal currentSequenceNumber;
        // The number of sequences to be refreshable from the system.
        protected readonly int surePostSequenceThresholdCount;
        // Actual DALSALOR account USPS Mailer ID.
        protected readonly string mailerId;

        /// <summary>
        /// The properties are required, but the account number is not checked. A missing or
        /// unparseable sequence value reads as 0, and a refresh count below 1 or unparseable reads
        /// as 1.
        /// </summary>
        public slpSurePostLabelNumberPoolEntityBase(
            string accountNumber,
            DalsalorAccountProperties properties)
        {
            if (properties == null)
                throw new ArgumentNullException("Dalsalor Account Properties");

            this.accountNumber = accountNumber;

            this.startingSequenceNumber = this.GetValidatedSequenceNumber(adcDalsalorAccountData.GetValue(properties
                , "lwsStartSeqNum"));
            this.endingSequenceNumber = this.GetValidatedSequenceNumber(adcDalsalorAccountData.GetValue(properties
                , "lwsEndSeqNum"));
            this.surePostSequenceThresholdCount = this.GetValidatedRefreshCount(properties.SurePostSeqRefreshCount);
            this.mailerId = adcDalsalorAccountData.GetValue(properties
                , "lwsMailerID");

            // A stored sequence of 0, or one that is missing, is treated as nothing used yet, so
            // the current number starts at the starting number.
            decimal seq = this.GetValidatedSequenceNumber(DalsalorSequenceNumberData.GetSurePostSequenceNumber(properties.ShipperNumber));
            this.currentSequenceNumber = seq == 0.00M ? this.startingSequenceNumber : seq;
        }

        public bool IsAvailable
        {
            get
            {
                // A blank mailer ID, or "disabled" in any letter case, makes the pool unavailable.
                return !String.IsNullOrEmpty(this.mailerId)
                    && String.Compare(this.mailerId, "disabled", true) != 0;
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
                // The difference is truncated to an int. For example, start 1000 and end 1500 give
                // 500. A difference outside int range makes the decimal-to-int cast throw
                // OverflowException.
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
                // For example, start 1000, end 1500 and current 1100 give 400 / 500 * 100 = 80.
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
            // Refreshable when the pool is available, no refresh is already marked as attempted,
            // and the remaining count is at or below the threshold. With a threshold of 1, one
            // remaining gives true and two remaining give false.
            return this.IsAvailable
                && !this.RefreshAttempted()
                && !(this.NotUsedCount > this.surePostSequenceThresholdCount);
        }

        /// <summary>
        /// SurePost mail piece tracking numbers need to be refreshed from the DALSALOR direct accounts.
        /// Mark it so we do not call DALSALOR web service too many times.
        /// </summary>
        public void SurePostSequenceNeedsRefresh()
        {
            // Stores the refresh-needed marker for this account.
            adbDalsalorLabelLineNumberPluginData.MarkDalsalorMailerSequenceRefreshNeeded(this.accountNumber);
        }

        /// <summary>
        /// SurePost mail piece tracking numbers will be refreshed. Remove the marker if there were any from the system.
        /// </summary>
        public void SurePostSequenceRefreshCompleted()
        {
            adbDalsalorLabelLineNumberPluginData.MarkDalsalorMailerSequenceRefreshCompleted(this.accountNumber);
        }

        /// <summary>
        /// Already checked for refresh state and cnsumption amount. Ok try the DALSALOR account servicing.
        /// </summary>
        protected bool RefreshAttempted()
        {
            return adbDalsalorLabelLineNumberPluginData.IsRefreshAttempted(this.accountNumber);
        }

        /// <summary>
        /// Any null or unparseable value reads as 0, which the constructor treats as starting from
        /// the beginning of the range.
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
