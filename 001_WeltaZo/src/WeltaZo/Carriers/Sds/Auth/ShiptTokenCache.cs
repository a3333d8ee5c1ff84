/*
 * Caches one access token per account mode in a process-wide dictionary and returns its token
 * string. GetToken fills the entry on first use and returns it while still valid. Otherwise it
 * requests a fresh token through ShiptAuthClient under one global lock and replaces the entry.
 */
using System;
using System.Collections.Concurrent;
using WeltaZo.Carriers.Sds.Api;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carriers.Sds.Auth
{
    internal sealed class ShiptTokenCache
    {
        /// <summary>
        /// Holds a private copy of a token and the local time it expires, computed once from
        /// Expires_In at construction.
        /// </summary>
        private class CachedToken
        {
            private readonly AccessToken _token;
            private DateTime? _expiresAt;

            public CachedToken(AccessToken token)
            {
                // A null token becomes an empty AccessToken, so Token is never null and ExpiresAt
                // is always set. With Expires_In 0 the entry is invalid at once.
                _token = CopyToken(token);
                if (Token != null)
                    ExpiresAt = DateTime.Now.AddSeconds(Token.Expires_In);
            }

            public AccessToken Token { get { return _token; } }
            public bool IsValid
            {
                get
                {
                    // Keeps a 750 ms margin: with Expires_In 3600, the token counts as valid until
                    // 750 ms before the computed expiry.
                    if (Token != null && ExpiresAt.HasValue)
                        return DateTime.Now.AddMilliseconds(750) < ExpiresAt.Value;

                    return false;
                }
            }

            public bool IsRevoked
            {
                get
                {
                    return false;
                }
            }

            public DateTime? ExpiresAt { get { return _expiresAt; } private set { _expiresAt = value; } }

            private AccessToken CopyToken(AccessToken at)
            {
                if (at == null)
                    return new AccessToken();

                return new AccessToken
                {
                    Access_Token = at.Access_Token,
                    Expires_In = at.Expires_In,
                    Token_Type = at.Token_Type
                };
            }
        }

        private static readonly object RenewLock = new object();

        private static ShiptTokenCache _instance = null;
        private static readonly object InstanceLock = new object();
        
        private static readonly ConcurrentDictionary<string, CachedToken> Tokens = new ConcurrentDictionary<string, CachedToken>(); //cache
        private ShiptTokenCache() { }

        public static ShiptTokenCache Instance
        {
            get
            {
                lock (InstanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new ShiptTokenCache();
                    }
                }
                return _instance;
            }
        }

        public string GetToken(AccountType mode)
        {
            var k = GetCacheKey(mode);
            // The factory can run more than once when threads race on the first call. An exception
            // from the token request propagates to the caller.
            var cached = Tokens.GetOrAdd(k, key => RequestToken(mode));
            if (cached == null || cached.Token == null)
                throw new Exception("Unable to get new token for '" + k + "'");

            if (cached.IsValid)
                return cached.Token.Access_Token;

            // Each caller that finds the entry expired requests a new token inside the lock, one
            // caller at a time, and overwrites the entry.
            lock (RenewLock)
            {
                var r = RequestToken(mode);
                if (r == null)
                {
                    CachedToken w;
                    Tokens.TryRemove(k, out w);
                    throw new Exception("Unable to renew token for '" + k + "'");
                }
                Tokens[k] = r;
                return r.Token.Access_Token;
            }
        }

        public string GetCacheKey(AccountType mode)
        {
            // Any mode other than Test shares the Prod key.
            return mode != AccountType.Test ? "Shipt.Auth.Prod" : "Shipt.Auth.Test";
        }

        private CachedToken RequestToken(AccountType mode)
        {
            // A new auth client is made per request, while the HttpClient beneath it is shared.
            var auth = new ShiptAuthClient(mode);
            return new CachedToken(auth.GetAccessToken());
        }
    }
}
