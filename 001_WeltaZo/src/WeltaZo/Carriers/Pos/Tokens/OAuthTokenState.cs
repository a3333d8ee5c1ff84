/*
 * Wraps a private copy of an AccessToken and works out its local expiry time once, in the
 * constructor. IsValid then compares that stored time against the clock, keeping a 750 ms margin.
 */
using WeltaZo.Carriers.Pos.Api.OAuth;
using System;

namespace WeltaZo.Carriers.Pos.Tokens
{
    internal class OAuthTokenState
    {
        private readonly AccessToken token;
        public OAuthTokenState(AccessToken token)
        {
            // The copy means later changes to the caller's instance do not affect this state. A
            // null argument becomes an empty AccessToken. With no Issued_At, ExpiresAt stays null
            // and IsValid is false.
            this.token = CopyToken(token);

            // Issued_At is read as Unix milliseconds, and Expires_In is added as seconds. For
            // example, "60000" with an Expires_In of 3600 expires one hour after the moment 60 s
            // past the epoch. A value that is not numeric makes long.Parse throw.
            if (Token != null && !string.IsNullOrEmpty(Token.Issued_At))
                ExpiresAt = DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(Token.Issued_At)).LocalDateTime.AddSeconds(Token.Expires_In);
        }

        public AccessToken Token => token;

        /// <summary>
        /// True only when an expiry time was computed and more than 750 ms of it remains.
        /// </summary>
        public bool IsValid => (token == null) ? false : ((!ExpiresAt.HasValue) ? false : (DateTime.Now.AddMilliseconds(750.0) < ExpiresAt));

        public DateTime? ExpiresAt { get; private set; }

        private AccessToken CopyToken(AccessToken at)
        {
            if (at == null)
                return new AccessToken();

            return new AccessToken
            {
                Access_Token = at.Access_Token,
                Expires_In = at.Expires_In,
                Issued_At = at.Issued_At,
                Token_Type = at.Token_Type,
                Scope = at.Scope,
                Status = at.Status,
                Api_products = at.Api_products,
                Application_name = at.Application_name,
                Client_id = at.Client_id,
                Issuer = at.Issuer,
                Public_key = at.Public_key
            };
        }
    }
}
