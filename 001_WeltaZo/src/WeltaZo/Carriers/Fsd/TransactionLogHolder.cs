using System;

namespace WeltaZo.Carriers.Fsd
{
    /// <summary>
    /// Writes the rate requests of one site service and account to the FSD message log.
    /// </summary>
    internal class TransactionLogHolder
    {
        private readonly string siteName;
        private readonly string siteServiceCode;
        private readonly string siteAccountNumber;

        public TransactionLogHolder(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            this.siteName = siteName;
            this.siteServiceCode = siteServiceCode;
            this.siteAccountNumber = siteAccountNumber;
        }

        public void LogRateRequest(DateTime shipDate, decimal actualWeight, int length, int width, int height, decimal declaredValue, bool isResidential)
        {
            Shipping.Common.FsdLogger.Log(string.Format("Rate request: site {0}, service {1}, account {2}, ship date {3:yyyy-MM-dd}, weight {4}, dimensions {5}x{6}x{7}, declared value {8}, residential {9}",
                siteName, siteServiceCode, siteAccountNumber, shipDate, actualWeight, length, width, height, declaredValue, isResidential));
        }
    }
}
