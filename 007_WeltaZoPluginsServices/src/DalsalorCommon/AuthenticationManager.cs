/*
 * Caches one bearer token for the whole process and hands it to API clients. GetToken returns the
 * cached token while it is more than 750 ms from expiry; otherwise it fetches a new one through
 * AuthenticationClient under refreshLock and stores it. Tokens live in a static dictionary keyed
 * by ConnectionName, which returns one fixed name, so there is a single entry. Revoke removes that
 * entry so the next call signs in again.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace WeltaZo.Plugins.Services.DalsalorCommon
{
    // http://www.jayway.com/2015/04/13/200-success-when-login-failed/
    internal sealed class AuthenticationManager
    {
        /* This class needs to be thread safe, the server calls it from multiple concurrent threads.
         */
        private AuthenticationManager()
        {
        }

        /// <summary>
        /// Serializes token renewals and Revoke, so only one sign-in from the refresh path runs at
        /// a time.
        /// </summary>
        private static readonly object refreshLock = new object();

        private static AuthenticationManager instance = null;
        private static readonly object instanceLock = new object();
        /// <summary>
        /// Created lazily under instanceLock, so concurrent first calls get the same instance.
        /// </summary>
        public static AuthenticationManager Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new AuthenticationManager();
                    }
                }
                return instance;
            }
        }

        private class AccessTokenInfo
        {
            /// <summary>
            /// The token is copied, and a null token becomes an empty one, so Token is never null;
            /// Client_Id is not carried over. Expiry is fixed at receipt: expires_in 3600 received
            /// at 10:00:00 expires at 11:00:00.
            /// </summary>
            public AccessTokenInfo(AccessToken token)
            {
                Token = CopyOf(token);
                if (Token != null)
                {
                    ExpiresAt = DateTime.Now.AddSeconds(Token.Expires_In);
                }
            }

            public AccessToken Token { get; }
            public bool IsValid
            {
                get
                {
                    if (Token != null && ExpiresAt != null)
                    {
                        // Treated as expired 750 ms early, so in the example above IsValid turns
                        // false at 10:59:59.250. A token with Expires_In 0 is never valid.
                        return DateTime.Now.AddMilliseconds(750) < ExpiresAt;
                    }
                    return false;
                }
            }
            public bool CanRefresh { get { return false; } }
            public DateTime? ExpiresAt { get; private set; }

            private AccessToken CopyOf(AccessToken at)
            {
                if (at == null) return new AccessToken();
                return new AccessToken()
                {
                    Access_Token = at.Access_Token,
                    Expires_In = at.Expires_In,
                    Token_Type = at.Token_Type
                };
            }
        }

        // Default = Dalsalor.Auth.Prod
        private static readonly ConcurrentDictionary<string, AccessTokenInfo> tokens = new ConcurrentDictionary<string, AccessTokenInfo>();

        public void Revoke()
        {
            // Remove all access
            string name = ConnectionName();
            lock (AuthenticationManager.refreshLock)
            {
                AccessTokenInfo prev;
                tokens.TryRemove(name, out prev);
            }
        }
        public string GetToken()
        {
            // Allow multiple access
            string name = ConnectionName();
            AccessTokenInfo token;
            // On first use the factory signs in. Under concurrency ConcurrentDictionary may run
            // the factory more than once, keeping only one result.
            token = tokens.GetOrAdd(name, (string key) => TokenFor());
            if (token == null || token.Token == null) throw new Exception($"Unable to get new token for '{name}'");
            if (token.IsValid) return token.Token.Access_Token;
            // Then we could refresh
            lock (AuthenticationManager.refreshLock)
            {
                // Fetches once inside the lock. If sign-in throws, the exception leaves GetToken
                // and the old entry stays in place.
                AccessTokenInfo newToken = TokenFor();
                if (newToken == null)
                {
                    AccessTokenInfo dummy;
                    tokens.TryRemove(name, out dummy);
                    throw new Exception($"Unable to renew token for '{name}'");
                }
                tokens[name] = newToken;
                return newToken.Token.Access_Token;
            }
        }

        public string ConnectionName()
        {
            return "Dalsalor.Auth.Prod";
        }

        private AccessTokenInfo TokenFor()
        {
            // Each new AuthenticationClient reads its settings from configuration again.
            var client = new AuthenticationClient();
            return new AccessTokenInfo(client.GetNewToken());
        }
    }
}
