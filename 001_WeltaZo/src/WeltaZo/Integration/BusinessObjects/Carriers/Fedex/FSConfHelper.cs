/*
 * Builds the client settings for the carrier web service calls: which service version (20 or 21)
 * to use, which key-and-password token to send, and which base endpoint to call. GetClientConfig
 * first checks for an enabled certification entry with abbreviation "FDX". If there is one, the
 * version comes from the FwsCertVersion value in that entry's Data query string, and the first
 * endpoint is used. Otherwise the FwsKeyVersion app setting picks the version, and the second
 * endpoint is used. Tokens are decoded from Base64 query strings stored in the FwsKeyV20 and
 * FwsKeyV21 app settings. ServiceEndpoint turns a base address into one address per operation.
 */
namespace WeltaZo.Integration.BusinessObjects.Carriers.Fedex
{
    using System;
    using System.Linq;
    using WeltaZo.Integration;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.Resources;

    internal sealed class ConfigHelper
    {
        /// <summary>
        /// Only the certification branch of GetClientConfig uses this endpoint; the app-setting
        /// branch always uses _v2Endpoint.
        /// </summary>
        private static ServiceEndpoint _v1Endpoint;
        private static ServiceEndpoint _v2Endpoint;

        private ConfigHelper()
        {
        }

        /// <summary>
        /// Runs once per application domain, so every ClientConfig returned by GetClientConfig
        /// shares these two ServiceEndpoint instances. No configuration is read here.
        /// </summary>
        static ConfigHelper()
        {
            _v1Endpoint = new ServiceEndpoint("https://wsbeta.fedex.com:443/web-services");
            _v2Endpoint = new ServiceEndpoint("https://ws.fedex.com:443/web-services");
        }

        /// <summary>
        /// The token property runs inside each object initializer, so the chosen FwsKeyV20 or
        /// FwsKeyV21 setting is decoded on every call. If it is missing or incomplete, this method
        /// throws CarrierModuleException instead of returning a config.
        /// </summary>
        public static ClientConfig GetClientConfig()
        {
            if (IsCertificationEnabled())
            {
                string certVersion = GetCertificationFwsVersion();
                // This match is exact and case-sensitive. An empty result from
                // GetCertificationFwsVersion, or "v21" in lower case, falls to the else branch and
                // gives version 20.
                if (certVersion == "V21")
                {
                    return new ClientConfig(21) { Token = CertV21Token, ServiceEndpoint = _v1Endpoint };
                }
                else
                {
                    return new ClientConfig(20) { Token = CertV20Token, ServiceEndpoint = _v1Endpoint };
                }
            }

            // A missing setting becomes an empty string. Upper-casing lets "v21" and "V21" select
            // the same case.
            switch ((System.Configuration.ConfigurationManager.AppSettings["FwsKeyVersion"] ?? string.Empty).ToUpper())
            {
                case "V20":
                    return new ClientConfig(20) { Token = CertV20Token, ServiceEndpoint = _v2Endpoint };
                case "V21":
                    return new ClientConfig(21) { Token = CertV21Token, ServiceEndpoint = _v2Endpoint };
                // An empty or unrecognized FwsKeyVersion gives the same result as "V20": version
                // 20 with the V20 token.
                default:
                    return new ClientConfig(20) { Token = CertV20Token, ServiceEndpoint = _v2Endpoint };
            }
        }

        /// <summary>
        /// Takes the first certification entry whose Abbreviation equals "FDX", ignoring case under
        /// the current culture. Returns false when no such entry exists or when it is disabled.
        /// </summary>
        private static bool IsCertificationEnabled()
        {
            var certInfo = WeltaZoConfig.GetCertificationInfo()
                .FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
            return certInfo != null && certInfo.Enabled;
        }

        /// <summary>
        /// Returns an empty string when there is no enabled "FDX" entry, when its Data is empty, or
        /// when Data has no non-empty FwsCertVersion value.
        /// </summary>
        private static string GetCertificationFwsVersion()
        {
            var certInfo = WeltaZoConfig.GetCertificationInfo()
                .FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
            if (certInfo != null && certInfo.Enabled && !String.IsNullOrEmpty(certInfo.Data))
            {
                // Data is read as a URL query string, so a Data value of "FwsCertVersion=V21"
                // gives "V21".
                var parameters = System.Web.HttpUtility.ParseQueryString(certInfo.Data);
                if (!String.IsNullOrEmpty(parameters["FwsCertVersion"]))
                {
                    return parameters["FwsCertVersion"];
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Every read decodes the setting again, and nothing is cached. The setting is Base64 text
        /// whose UTF-8 decoding is a query string with Key and Password. For example, a decoded
        /// "Key=k1&amp;Password=p1" gives Key "k1" and Password "p1".
        /// </summary>
        private static Token CertV21Token
        {
            get
            {
                string fwsKeyV21 = System.Configuration.ConfigurationManager.AppSettings["FwsKeyV21"];
                if (!String.IsNullOrEmpty(fwsKeyV21))
                {
                    // Text that is not valid Base64 makes Convert.FromBase64String throw
                    // FormatException, which is not caught here.
                    var setting = System.Web.HttpUtility.ParseQueryString(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(fwsKeyV21)));
                    // Both Key and Password must be non-empty. If either is missing, the getter
                    // reaches the throw below.
                    if (!String.IsNullOrEmpty(setting["Key"]) && !String.IsNullOrEmpty(setting["Password"]))
                    {
                        return new Token() { Key = setting["Key"], Password = setting["Password"] };
                    }
                }
                throw new CarrierModuleException("Missing FWS setting or token for FwsKeyV21");
            }
        }

        private static Token CertV20Token
        {
            get
            {
                string fwsKeyV20 = System.Configuration.ConfigurationManager.AppSettings["FwsKeyV20"];
                if (!String.IsNullOrEmpty(fwsKeyV20))
                {
                    var setting = System.Web.HttpUtility.ParseQueryString(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(fwsKeyV20)));
                    if (!String.IsNullOrEmpty(setting["Key"]) && !String.IsNullOrEmpty(setting["Password"]))
                    {
                        return new Token() { Key = setting["Key"], Password = setting["Password"] };
                    }
                }
                throw new CarrierModuleException("Missing FWS setting or token for FwsKeyV20");
            }
        }
    }

    #region Supporting Classes
    internal class ClientConfig
    {
        private Token _token;
        private ServiceEndpoint _endpoint;

        private readonly string _keyVersion;
        private readonly int _version;

        /// <summary>
        /// The version is fixed at construction and KeyVersion is derived from it; for example, 21
        /// gives "V21". Token and ServiceEndpoint are set afterwards through the initializer.
        /// </summary>
        public ClientConfig(int version)
        {
            this._version = version;
            this._keyVersion = String.Concat("V", version.ToString());
        }

        public Token Token
        {
            get { return _token; }
            set { _token = value; } 
        }

        public ServiceEndpoint ServiceEndpoint
        {
            get { return _endpoint; }
            set { _endpoint = value; }
        }

        public string KeyVersion
        {
            get { return _keyVersion; }
        }

        public int Version
        {
            get { return _version; }
        }
    }
    internal class Token 
    {
        private string _key;
        private string _password;
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
    }

    /// <summary>
    /// Holds one base address. Each getter builds a new EndpointAddress by appending an operation
    /// path, so a base of "{base}" gives "{base}/rate" for rating and "{base}/ship" for shipping.
    /// </summary>
    internal class ServiceEndpoint
    {
        protected string _serviceBaseUri;
        public ServiceEndpoint(string endpoint)
        {
            _serviceBaseUri = endpoint;
        }

        public System.ServiceModel.EndpointAddress RateEndpoint
        {
            get { return new System.ServiceModel.EndpointAddress(String.Format("{0}/rate", _serviceBaseUri)); }
        }

        public System.ServiceModel.EndpointAddress OpenShipEndpoint
        {
            get { return new System.ServiceModel.EndpointAddress(String.Format("{0}/openship", _serviceBaseUri)); }
        }
        /// <summary>
        /// Unlike the other getters, this one uses the base address unchanged, with no path
        /// appended.
        /// </summary>
        public System.ServiceModel.EndpointAddress ValidateShipmentEndpoint
        {
            get { return new System.ServiceModel.EndpointAddress(_serviceBaseUri); }
        }

        public System.ServiceModel.EndpointAddress ShipEndpoint
        {
            get { return new System.ServiceModel.EndpointAddress(String.Format("{0}/ship", _serviceBaseUri)); }
        }

        public System.ServiceModel.EndpointAddress CloseEndpoint
        {
            get { return new System.ServiceModel.EndpointAddress(String.Format("{0}/close", _serviceBaseUri)); }
        }

        public System.ServiceModel.EndpointAddress UploadDocumentEndpoint
        {
            get { return new System.ServiceModel.EndpointAddress(String.Format("{0}/uploaddocument", _serviceBaseUri)); }
        }
    }
    #endregion
}
