/*
 * Holds a stored API token record with merchant and refresh tokens, whose expiry times are Unix
 * seconds, and derives validity and remaining days from those expiries.
 */
using System;

namespace WeltaZo.ManagementConsole.GoLive.DSGoLiveAPI
{
    public class APITokenDBModel
    {
        public string Mode { get; set; }
        public DateTime LastAuthRequestAt { get; set; }
        public DateTime       LastDataFetchAt { get; set; }
        public string         MerchantToken { get; set; }
        public long           MerchantTokenExpiresAt { get; set; }
        public string         RefreshToken { get; set; }
        public long           RefreshTokenExpiresAt { get; set; }

        /// <summary>
        /// True only while now plus 750 ms is before the expiry, so a token expiring 0.5 s from now
        /// already counts as invalid.
        /// </summary>
        public bool IsTokenValid       => DateTime.Now.AddMilliseconds(750) < DateTimeOffset.FromUnixTimeSeconds( MerchantTokenExpiresAt ).LocalDateTime;
        public bool IsRefreshTokenValid => DateTime.Now.AddMilliseconds(750) < DateTimeOffset.FromUnixTimeSeconds( RefreshTokenExpiresAt ).LocalDateTime;

        /// <summary>
        /// The cast truncates toward zero: 2.9 days left gives 2, and 0.5 days past expiry also
        /// gives 0.
        /// </summary>
        public int RefreshTokenRemainingDays => (int)(DateTimeOffset.FromUnixTimeSeconds( RefreshTokenExpiresAt ).LocalDateTime - DateTime.Now).TotalDays;

        public string CarrierAbbreviation { get; set; } = string.Empty;
        public string CompanyIdentifier { get; set; } = string.Empty;
    }
}
