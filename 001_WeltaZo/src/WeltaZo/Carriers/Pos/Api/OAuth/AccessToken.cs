/*
 * Holds the fields of an OAuth token response, each property bound by its DataMember Name to a
 * snake_case key, so a DataContract serializer can fill it from the response body. Every property
 * simply reads or writes its private field, with no checks. OAuthTokenState copies all eleven
 * properties into a fresh instance and derives the expiry time from Issued_At and Expires_In.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pos.Api.OAuth
{
    [DataContract]
    internal class AccessToken
    {
        private string accessToken;
        private string tokenType;
        private string issuedAt;
        private int expiresIn;
        private string status;
        private string scope;
        private string issuer;
        private string clientId;
        private string applicationName;
        private string apiProducts;
        private string publicKey;
        [DataMember(Name = "access_token")]
        public string Access_Token
        {
            get { return accessToken; }
            set { accessToken = value; }
        }

        [DataMember(Name = "token_type")]
        public string Token_Type
        {
            get { return tokenType; }
            set { tokenType = value; }
        }

        /// <summary>
        /// Kept as a string. OAuthTokenState parses it with long.Parse as Unix milliseconds, so a
        /// value that is not numeric throws there.
        /// </summary>
        [DataMember(Name = "issued_at")]
        public string Issued_At
        {
            get { return issuedAt; }
            set { issuedAt = value; }
        }

        /// <summary>
        /// A count of seconds that OAuthTokenState adds to the issue time. Because it is an int, a
        /// key missing from the response leaves it at 0, and the token then expires at the moment
        /// it was issued.
        /// </summary>
        [DataMember(Name = "expires_in")]
        public int Expires_In
        {
            get { return expiresIn; }
            set { expiresIn = value; }
        }

        [DataMember(Name = "status")]
        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        [DataMember(Name = "scope")]
        public string Scope
        {
            get { return scope; }
            set { scope = value; }
        }

        [DataMember(Name = "issuer")]
        public string Issuer
        {
            get { return issuer; }
            set { issuer = value; }
        }

        [DataMember(Name = "client_id")]
        public string Client_id
        {
            get { return clientId; }
            set { clientId = value; }
        }

        [DataMember(Name = "application_name")]
        public string Application_name
        {
            get { return applicationName; }
            set { applicationName = value; }
        }

        [DataMember(Name = "api_products")]
        public string Api_products
        {
            get { return apiProducts; }
            set { apiProducts = value; }
        }

        [DataMember(Name = "public_key")]
        public string Public_key
        {
            get { return publicKey; }
            set { publicKey = value; }
        }
    }
}
