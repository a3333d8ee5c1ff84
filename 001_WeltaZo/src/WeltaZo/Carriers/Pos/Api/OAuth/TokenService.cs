using bJR;
using WeltaZo.Carriers.Pos.Tokens;
using WeltaZo.Common.Serialization;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Carriers.Usps.Api;
#endif
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace WeltaZo.Carriers.Pos.Api.OAuth
{
    /// <summary>
    /// Process-wide holder of carrier sign-in tokens; callers reach it only through Instance, and
    /// the token caches are static, so every caller shares them.
    /// </summary>
    internal sealed class TokenService
    {
        #region CacheKeys
        private readonly string testCacheKey = "Usps.OAuth.Test";
        private readonly string prodCacheKey = "Usps.OAuth.Prod";
        #endregion CacheKeys

        private TokenService() { }

        public static TokenService Instance
        {
            get
            {
                // Creation happens under the lock so concurrent first callers all receive the same
                // instance.
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new TokenService();
                    }
                }
                return instance;
            }
        }
        private static TokenService instance = null;
        private static readonly object instanceLock = new object();

        private static readonly ConcurrentDictionary<string, OAuthTokenState> accessTokens = new ConcurrentDictionary<string, OAuthTokenState>();

        public string GetAccessToken(UspsApiInfo apiInfo)
        {
            // Test and production tokens are cached apart, so a token issued in one mode is never
            // returned for the other.
            var cacheKey = GetCacheKey(apiInfo.Mode);

            // The factory may run more than once when threads race on an empty key, which can mean
            // extra token requests; only one result is kept.
            var accessToken = accessTokens.GetOrAdd(cacheKey, (key) =>
            {
                return RequestAccessToken(apiInfo);
            });

            // The factory throws rather than returning null on failure, so this guards against a
            // response that deserialized without a token body.
            if (accessToken == null ||
                accessToken.Token == null)
            {
                throw new Exception("Unable to get new token");
            }

            if (accessToken.IsValid)
            {
                return accessToken.Token.Access_Token;
            }

            // An expired cached token is replaced in place; the cache key stays the same for the
            // life of the process.
            accessToken = RequestAccessToken(apiInfo);
            accessTokens[cacheKey] = accessToken;

            return accessToken.Token.Access_Token;
        }

        /// <summary>
        /// Removing the entry makes the next GetAccessToken call request a fresh token.
        /// </summary>
        public void ClearAccessToken(AccountType mode)
        {
            var cacheKey = GetCacheKey(mode);
            OAuthTokenState accessToken;
            accessTokens.TryRemove(cacheKey, out accessToken);
        }

        private static readonly ConcurrentDictionary<string, string> paymentTokens = new ConcurrentDictionary<string, string>();
        public string GetPaymentToken(PosApiClient uspsApiClient,
            string accountName,
            string jsonRequestContent)
        {
            // Payment tokens are cached per account name and never checked for expiry here, so the
            // first token obtained for an account is reused until the process restarts.
            var cacheKey = $"Usps.PaymentToken.{accountName}";

            var paymentToken = paymentTokens.GetOrAdd(cacheKey, (key) =>
            {
                return RequestPaymentToken(uspsApiClient, jsonRequestContent);
            });

            // A response with an empty token throws here, but the empty value has already been
            // stored by GetOrAdd, so later calls for the same account keep throwing.
            if (string.IsNullOrEmpty(paymentToken))
            {
                throw new Exception($"Unable to get payment token for '{cacheKey}'");
            }
            else
            {
                paymentTokens[cacheKey] = paymentToken;
                return paymentToken;
            }
        }

        private static readonly ConcurrentDictionary<string, OAuthTokenPair> merchantTokens = new ConcurrentDictionary<string, OAuthTokenPair>();

        public string GetMerchantToken(UspsApiInfo apiInfo)
        {
            OAuthTokenPair merchantToken = null;

            // The merchant cache key uses "Prod", while the database row is selected with
            // "Production".
            var cacheKey = $"Pos.MerchantToken.{(apiInfo.Mode == AccountType.Test ? "Test" : "Prod")}";

            // The database is read only on a cache miss; after that the in-memory copy is the
            // source of truth until it expires.
            if (!merchantTokens.TryGetValue(cacheKey, out merchantToken))
            {
                if (TryLoadMerchantToken(apiInfo, out var newMerchantToken))
                {
                    merchantToken = newMerchantToken;

                    merchantTokens.AddOrUpdate(cacheKey, merchantToken, (key, oldValue) =>
                    {
                        return merchantToken;
                    });
                }
            }

            // Null only when no database row exists for this carrier and mode, meaning the
            // merchant authorization was never stored.
            if (merchantToken == null)
            {
                throw new Exception("COP Merchant authorization is required.");
            }

            if (!merchantToken.IsAccessTokenValid)
            {
                // Refresh runs before save so the new token and refresh token reach the database
                // before the cache, and the next process start loads the renewed pair.
                merchantToken = RefreshMerchantToken(merchantToken, apiInfo);

                SaveMerchantToken(merchantToken, apiInfo);

                merchantTokens.AddOrUpdate(cacheKey, merchantToken, (key, oldValue) =>
                {
                    return merchantToken;
                });
            }

            return merchantToken.AccessToken;
        }

        private string GetCacheKey(AccountType mode) => mode == AccountType.Test ? testCacheKey : prodCacheKey;

        /// <summary>
        /// Client-credentials grant. A new HttpClient and handler are built for each call.
        /// </summary>
        private OAuthTokenState RequestAccessToken(UspsApiInfo uspsApiInfo)
        {
            var client = new HttpClient(new UspsPosClientLoggingHandler(new HttpClientHandler()))
            {
                Timeout = TimeSpan.FromMilliseconds(uspsApiInfo.TimeoutMilliseconds)
            };
            client.BaseAddress = new Uri(uspsApiInfo.BaseUri, "/oauth2/v3/token");
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Cache-Control", "no-cache");

            var formContent = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string,string>("grant_type","client_credentials"),
                new KeyValuePair<string,string>("client_id",uspsApiInfo.ClientId),
                new KeyValuePair<string,string>("client_secret",uspsApiInfo.ClientSecret)
            };

            HttpContent content = new FormUrlEncodedContent(formContent);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

            // Task.Run followed by Wait blocks the calling thread on the async call; Task.Run
            // keeps the continuation off any synchronization context the caller holds.
            var responseTask = System.Threading.Tasks.Task.Run(() => client.PostAsync("", content));
            responseTask.Wait();
            using (var responseMessage = responseTask.Result)
            {
                var responseContentAsString = System.Threading.Tasks.Task.Run(() => responseMessage.Content.ReadAsStringAsync());
                responseContentAsString.Wait();

                if (!responseMessage.IsSuccessStatusCode)
                {
                    // A 401 drops the cached token for this mode, then still falls through to the
                    // generic exception below.
                    if (responseMessage.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        ClearAccessToken(uspsApiInfo.Mode);
                    }
                    else if (JsonSerialization.TryDeserialize(responseContentAsString.Result, out WeltaZo.Carriers.Pos.Api.ResponseModels.ErrorResponse errorResponseObj, out Exception deserializeException))
                    {
                        if (errorResponseObj.Error != null)
                        {
                            throw new PosApiException(errorResponseObj);
                        }
                    }

                    throw new PosApiException($"POS Api transaction failed. {(int)responseMessage.StatusCode} {responseMessage.ReasonPhrase}");
                }

                if (!JsonSerialization.TryDeserialize(responseContentAsString.Result, out WeltaZo.Carriers.Pos.Api.OAuth.AccessToken accessTokenObj, out Exception accessTokenException))
                {
                    throw new PosApiException("Unable to deserialize POS Auth response", accessTokenException);
                }
                return new OAuthTokenState(accessTokenObj);
            }
        }
        
        private string RequestPaymentToken(PosApiClient uspsApiClient, string jsonRequestContent)
        {
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, "payments/v3/payment-authorization")
            {
                Content = new StringContent(jsonRequestContent, System.Text.Encoding.UTF8, "application/json")
            };
            var paymentAuthResponse = uspsApiClient.Send<WeltaZo.Carriers.Pos.Api.OAuth.PaymentTokenObjects.PaymentTokenResponse>(requestMessage, PosApiClient.ServiceAction.PaymentAuthorization, false);
            return paymentAuthResponse.PaymentAuthorizationToken;
        }

        private bool TryLoadMerchantToken(UspsApiInfo uspsApiInfo,
                        out OAuthTokenPair merchantToken)
        {
            // Always returns a non-null instance, even when no row is found and the method returns
            // false.
            merchantToken = new OAuthTokenPair();

            var sql =
            @"
                SELECT MerchantToken,
                          MerchantTokenExpiresAt,
                          RefreshToken,
                          RefreshTokenExpiresAt
                  FROM rstAPITokens
                  WHERE Carrier = @carrier AND Mode = @mode
            ";
            using (var con = new SqlConnection(ConnectionStringConverter.ToSqlConnectionString(DataSources.WeltaZo)))
            {
                con.Open();
                using (var cmd = new SqlCommand(sql, con))
                {
                    cmd.Parameters.AddWithValue("@carrier", "POS");
                    cmd.Parameters.AddWithValue("@mode", uspsApiInfo.Mode == AccountType.Test ? "Test" : "Production");
                    using (var reader = cmd.ExecuteReader())
                    {
                        // Only the first row is used; any further rows for the same carrier and
                        // mode are ignored.
                        while (reader.Read())
                        {
                            merchantToken.AccessToken = reader.GetString(reader.GetOrdinal("MerchantToken"));
                            // Expiry columns are read as 64-bit integers and must be non-null, or
                            // GetInt64 throws.
                            merchantToken.AccessTokenExpiry = reader.GetInt64(reader.GetOrdinal("MerchantTokenExpiresAt"));
                            merchantToken.RefreshToken = reader.GetString(reader.GetOrdinal("RefreshToken"));
                            merchantToken.RefreshTokenExpiry = reader.GetInt64(reader.GetOrdinal("RefreshTokenExpiresAt"));

                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private OAuthTokenPair RefreshMerchantToken(OAuthTokenPair currentToken, UspsApiInfo uspsApiInfo)
        {
            // Fields stay at their defaults if the response body deserializes to null.
            var merchantToken = new OAuthTokenPair();

            var client = new HttpClient(new UspsPosClientLoggingHandler(new HttpClientHandler()))
            {
                Timeout = TimeSpan.FromMilliseconds(uspsApiInfo.TimeoutMilliseconds)
            };
            client.BaseAddress = new Uri(uspsApiInfo.BaseUri, "/oauth2/v3/token");
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Cache-Control", "no-cache");

            var formContent = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string,string>("grant_type","refresh_token"),
                new KeyValuePair<string,string>("client_id",uspsApiInfo.ClientId),
                new KeyValuePair<string,string>("client_secret",uspsApiInfo.ClientSecret),
                new KeyValuePair<string,string>("refresh_token",currentToken.RefreshToken)
            };

            HttpContent content = new FormUrlEncodedContent(formContent);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

            var responseTask = System.Threading.Tasks.Task.Run(() => client.PostAsync("", content));
            responseTask.Wait();
            using (var responseMessage = responseTask.Result)
            {
                var responseContentAsString = System.Threading.Tasks.Task.Run(() => responseMessage.Content.ReadAsStringAsync());
                responseContentAsString.Wait();

                if (!responseMessage.IsSuccessStatusCode)
                {
                    throw new PosMerchantTokenException($"POS Merchant token refresh failed. {(int)responseMessage.StatusCode} {responseMessage.ReasonPhrase}");
                }

                try
                {
                    var data = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(responseContentAsString.Result);
                    if (data != null)
                    {
                        merchantToken.AccessToken = data["access_token"];
                        // issued_at is in milliseconds and expires_in is in seconds, so the expiry
                        // ends up in epoch seconds; for example 1700000000000 / 1000 + 3600 =
                        // 1700003600.
                        merchantToken.AccessTokenExpiry = (long.Parse(data["issued_at"]) / 1000) + long.Parse(data["expires_in"]);
                        merchantToken.RefreshToken = data["refresh_token"];
                        merchantToken.RefreshTokenExpiry = (long.Parse(data["refresh_token_issued_at"]) / 1000) + long.Parse(data["refresh_token_expires_in"]);
                    }
                }
                catch
                {
                    throw new PosMerchantTokenException("POS Merchant token deserialization failed.");
                }

                return merchantToken;
            }
        }

        /// <summary>
        /// Updates the existing row only; it never inserts one. Returns false when no row matched
        /// the carrier and mode.
        /// </summary>
        private bool SaveMerchantToken(OAuthTokenPair merchantToken, UspsApiInfo uspsApiInfo)
        {
            var sql =
            @"
               UPDATE rstAPITokens
                      SET
                          MerchantToken = @merchanttoken,
                          MerchantTokenExpiresAt = @merchantExpiresAt,
                          RefreshToken = @refreshToken,
                          RefreshTokenExpiresAt = @refreshExpiresAt
                      WHERE Carrier = @carrier AND Mode = @mode
            ";
            using (var con = new SqlConnection(ConnectionStringConverter.ToSqlConnectionString(DataSources.WeltaZo)))
            {
                con.Open();

                using (var cmd = new SqlCommand(sql, con))
                {
                    cmd.Parameters.AddWithValue("@carrier", "POS");
                    cmd.Parameters.AddWithValue("@mode", uspsApiInfo.Mode == AccountType.Test ? "Test" : "Production");
                    cmd.Parameters.AddWithValue("@merchanttoken", merchantToken.AccessToken);
                    cmd.Parameters.AddWithValue("@merchantExpiresAt", merchantToken.AccessTokenExpiry);
                    cmd.Parameters.AddWithValue("@refreshToken", merchantToken.RefreshToken);
                    cmd.Parameters.AddWithValue("@refreshExpiresAt", merchantToken.RefreshTokenExpiry);

                    var rowsAffected = cmd.ExecuteNonQuery();
                    return rowsAffected > 0;
                }
            }
        }
    }
}
