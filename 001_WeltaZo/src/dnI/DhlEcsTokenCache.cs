/*
 * Keeps one access token per environment for the whole process: a lazily created singleton wraps a
 * static concurrent dictionary keyed by GetCacheKey. GetToken creates the entry on first use
 * through DhlEcsTokenClient and returns it while it is still valid. Otherwise it requests a new
 * token under a lock and overwrites the entry. RemoveToken drops an entry so the next GetToken
 * starts over; DhlEcsClient calls it after a 401.
 */
using System;
using System.Collections.Concurrent;
using WeltaZo.Carriers.Dhl.Dhlecs.Api;
using WeltaZo.Integration.DataObjects.Management;

namespace dnI {
    internal sealed class DhlEcsTokenCache {
        private DhlEcsTokenCache() {
        }

        private static readonly Object s_lock = new Object();
        private static readonly Lazy<DhlEcsTokenCache> s_instance = new Lazy<DhlEcsTokenCache>(() => new DhlEcsTokenCache());

        public static DhlEcsTokenCache Instance {
            get {
                return s_instance.Value;
            }
        }

        private static readonly ConcurrentDictionary<string, TokenHolder> s_tokens = new ConcurrentDictionary<string, TokenHolder>();

        /// <summary>
        /// GetOrAdd may run the factory more than once when threads race on an empty entry, but
        /// only one holder is stored. A failed token request in DhlEcsTokenClient propagates out of
        /// here.
        /// </summary>
        public string GetToken(AccountType mode) {
            var key = GetCacheKey(mode);

            var tk = s_tokens.GetOrAdd(key, (k) => CreateTokenHolder(mode));
            if (tk == null || tk.Token == null)
                throw new Exception("Unable to get new token for '" + key + "'");

            if (tk.IsValid)
                return tk.Token.Access_Token;
            // Each thread that reaches this point requests its own fresh token under the lock and
            // stores it, replacing whatever the entry holds.
            lock (s_lock) {
                var freshTk = CreateTokenHolder(mode);
                if (freshTk == null) {
                    TokenHolder removed;
                    s_tokens.TryRemove(key, out removed);
                    throw new Exception("Unable to refresh/renew token for '" + key + "'");
                }
                s_tokens[key] = freshTk;
                return freshTk.Token.Access_Token;
            }
        }

        public void RemoveToken(AccountType mode) {
            var key = GetCacheKey(mode);
            TokenHolder removed;
            s_tokens.TryRemove(key, out removed);
        }

        /// <summary>
        /// Any mode other than Test shares the production key.
        /// </summary>
        public string GetCacheKey(AccountType mode) =>
            mode != AccountType.Test
            ? "Dhlecs.Auth.Prod"
            : "Dhlecs.Auth.Test";

        private TokenHolder CreateTokenHolder(AccountType mode) {
            var tokenClient = new DhlEcsTokenClient(mode);
            return new TokenHolder(tokenClient.RequestToken());
        }

        private class TokenHolder {
            /// <summary>
            /// Renewal margin: a token received at time t with expires_in 3600 gets ExpiresAt t +
            /// 3600 s, and IsValid turns false 750 ms before that.
            /// </summary>
            private const double MillisecondsBeforeTokenExpirationToRenew = 750;

            private readonly AccessToken _token;

            public TokenHolder(AccessToken token) {
                // Copies the fields so the cache keeps its own instance. A null token becomes an
                // empty one with Expires_In 0, so ExpiresAt is the creation time and IsValid is
                // false at once.
                _token = Copy(token);
                if (Token != null)
                    ExpiresAt = DateTime.Now.AddSeconds(Token.Expires_In);
            }

            public AccessToken Token {
                get {
                    return _token;
                }
            }

            public bool IsValid {
                get {
                    return (Token != null && ExpiresAt.HasValue && DateTime.Now.AddMilliseconds(MillisecondsBeforeTokenExpirationToRenew) < ExpiresAt.Value);
                }
            }

            public bool IsRevoked {
                get {
                    return false;
                }
            }


            private DateTime? _expiresAt;
            public DateTime? ExpiresAt {
                get {
                    return _expiresAt;
                }
                private set {
                    _expiresAt = value;
                }
            }
            private AccessToken Copy(AccessToken at) {
                if (at == null)
                    return new AccessToken();
                return new AccessToken() {
                    Access_Token = at.Access_Token,
                    Expires_In = at.Expires_In,
                    Client_Id = at.Client_Id,
                    Token_Type = at.Token_Type
                };
            }
        }
    }
}
