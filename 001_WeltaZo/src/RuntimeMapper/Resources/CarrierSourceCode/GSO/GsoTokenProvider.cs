/*
 * Supplies a GSO API token for one account, reusing the token stored in the database until it
 * expires. GetToken, which also backs the Token property, reads the stored token and expiration
 * for the account's number, site name and carrier abbreviation. When nothing is stored, either
 * column is null, or the expiration has passed, it requests a new token with the account's GSO
 * user name and password. It then writes that token back to the site account's row. HTTP failures
 * during a token request are logged with their response body and raised as
 * GsoWebServiceRuleException.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;

namespace RuntimeMapper.Resources.CarrierSourceCode.GSO
{
    class GsoTokenProvider
    {
        private readonly Account account;

        public GsoTokenProvider(Account account)
        {
            this.account = account;
        }

        /// <summary>
        /// Each read may query the database and, when the stored token is stale, call the token
        /// service.
        /// </summary>
        public GsoToken Token
        {
            get { return GetToken(); }
        }

        public GsoToken GetToken()
        {
            GsoToken token = LoadStoredToken(account);
            // An expiration equal to the current time counts as expired.
            if (token == null || token.Expiration <= DateTime.Now)
            {
                GsoAccountProperties accountProperties = account.AccountProperties.Item as GsoAccountProperties;
                token = RequestToken(accountProperties.GsoUserName, accountProperties.GsoUserPassword);
                int siteAccountId = WeltaZo.Management.GenAccountDataAccess.GetSiteAccountId(account.SiteName, account.AccountNumber);
                // SaveToken only updates an existing rstSiteAccountGSO row; it never inserts one.
                SaveToken(token, siteAccountId);
            }
            return token;
        }

        private GsoToken LoadStoredToken(Account account)
        {
            GsoToken token = null;
            // Keep the Add calls below in the same order as the three ? placeholders: account
            // number, site name, carrier abbreviation.
            string sql = @"
                        select 
                            rstSiteAccountGSO.GSOToken,
                            rstSiteAccountGSO.GSOTokenExpiration
                        from 
                            rstSiteAccounts 
                            inner join rstSiteAccountGso on SiteAccountId = SiteAccount_Id and AccountNumber = ?
                            inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
                            inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
                            inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

            WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@SiteName", account.SiteName);
            parameters.Add("@CarrierAbbreviation", account.CarrierAbbreviation);

            using (IDataReader reader = WeltaZo.Data.Database.ExecuteReader(DataSources.WeltaZo, sql, parameters))
            {
                // Only the first matching row is read. No row, or a null in either column, means
                // there is no stored token.
                if (!reader.Read())
                {
                    return null;
                }

                if (reader["GSOToken"] == DBNull.Value || reader["GSOTokenExpiration"] == DBNull.Value)
                {
                    return null;
                }

                token = new GsoToken();
                token.Token = reader["GSOToken"].ToString();
                // The expiration is converted to a string and passed through DateTime.Parse, so it
                // is read with the current culture's date format.
                token.Expiration = DateTime.Parse(reader["GSOTokenExpiration"].ToString());
            }
            return token;
        }

        private void SaveToken(GsoToken token, int siteAccountID)
        {
            string sql = @"
                            update 
                                rstSiteAccountGSO 
                            set
                                GSOToken = ?,
                                GSOTokenExpiration = ?
                            where 
                                SiteAccount_ID = ?";

            WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
            parameters.Add("@GSOToken", token.Token);
            parameters.Add("@GSOTokenExpiration", token.Expiration);
            parameters.Add("@SiteAccount_ID", siteAccountID);

            WeltaZo.Data.Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters);
        }

        private GsoToken RequestToken(string username, string password)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://api.gso.com/Rest/v1/token");
            request.Proxy = null;
            request.UseDefaultCredentials = true;
            // Credentials are sent as request headers, and the token comes back in the "token"
            // response header.
            request.Headers.Add("username", username);
            request.Headers.Add("password", password);
            request.Method = "GET";
            // This static setting applies to the whole process, not just this request, and it is
            // set before GetResponse opens the connection.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            GsoToken token = new GsoToken();
            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    if (response != null)
                    {
                        // The body is never read; the stream is opened only so it can be disposed.
                        using (response.GetResponseStream())
                        {
                        }
                        token.Token = response.Headers["token"];
                        // The expiry is computed locally as twelve hours from now, not taken from
                        // the response.
                        token.Expiration = DateTime.Now.AddHours(12);
                    }
                }
            }
            catch (WebException ex)
            {
                HttpWebResponse errorResponse = ex.Response as HttpWebResponse;
                // When there is no HTTP response, as with a name resolution or connection failure,
                // the WebException is rethrown unchanged.
                if (errorResponse != null)
                {
                    using (Stream stream = errorResponse.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string responseText = reader.ReadToEnd();
                            new WeltaZo.Integration.Resources.Logging.SimpleLogging().Log(responseText);

                            // Three status codes get short messages. Any other status falls
                            // through to a message that includes the whole response body and keeps
                            // the original exception as the inner exception.
                            switch (errorResponse.StatusCode)
                            {
                                case HttpStatusCode.Unauthorized:
                                    throw new GsoWebServiceRuleException("Unauthorized");
                                case HttpStatusCode.RequestTimeout:
                                    throw new GsoWebServiceRuleException("Request Timeout");
                                case HttpStatusCode.InternalServerError:
                                    throw new GsoWebServiceRuleException("Internal Server Error");
                            }
                            throw new GsoWebServiceRuleException("Transaction failed: " + responseText, ex);
                        }
                    }
                }
                throw;
            }
            return token;
        }
    }
}
