/*
 * Holds an access token and a refresh token, each with an expiry given in Unix seconds. It reports
 * whether each token is still usable and how many whole days the refresh token has left. All the
 * checks compare against the local clock.
 */
using WeltaZo.Carriers.Pos.Api.OAuth;
using System;

namespace WeltaZo.Carriers.Pos.Tokens
{
    class OAuthTokenPair
    {
        private string accessToken;
        private long accessTokenExpiry;
        private string refreshToken;
        private long refreshTokenExpiry;
        public string AccessToken
        {
            get => accessToken;
            set => accessToken = value;
        }

        public long AccessTokenExpiry
        {
            get => accessTokenExpiry;
            set => accessTokenExpiry = value;
        }

        /// <summary>
        /// A token counts as valid only if it will still be valid 750 ms from now. For example,
        /// with an expiry at 12:00:00 and a current time of 11:59:59.5, now plus 750 ms is
        /// 12:00:00.25, so the token is already reported as invalid.
        /// </summary>
        public bool IsAccessTokenValid => DateTime.Now.AddMilliseconds(750f) < DateTimeOffset.FromUnixTimeSeconds(AccessTokenExpiry).LocalDateTime;

        public string RefreshToken
        {
            get => refreshToken;
            set => refreshToken = value;
        }

        public long RefreshTokenExpiry
        {
            get => refreshTokenExpiry;
            set => refreshTokenExpiry = value;
        }

        public bool IsRefreshTokenValid => DateTime.Now.AddMilliseconds(750f) < DateTimeOffset.FromUnixTimeSeconds(RefreshTokenExpiry).LocalDateTime;

        /// <summary>
        /// The cast truncates toward zero, so 2.9 days left gives 2. Once the refresh token has
        /// expired, the result is 0 or negative.
        /// </summary>
        public int RefreshTokenDaysLeft => (int)(DateTimeOffset.FromUnixTimeSeconds(RefreshTokenExpiry).LocalDateTime - DateTime.Now).TotalDays;
    }
}
