/*
 * Builds the settings for FWS calls: a version of 20 or 21, a key and password credential, and
 * endpoint addresses. An enabled FDX certification entry in WeltaZoConfig takes priority and
 * selects the test base address; otherwise the FwsKeyVersion app setting picks the version against
 * the production address. Nothing is cached: each GetApiSettings call reads configuration again
 * and decodes the credential again. It throws CarrierModuleException when the key setting for the
 * chosen version is absent or incomplete.
 */
using System;
using System.Configuration;
using System.Linq;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace cwp
{
    internal sealed class FdxApiConfiguration
    {
        private static FdxEndpoints TestEndpoints;
        private static FdxEndpoints ProductionEndpoints;

        private FdxApiConfiguration()
        {
        }

        /// <summary>
        /// Both endpoint sets are built once per AppDomain, and every settings object returned
        /// shares them.
        /// </summary>
        static FdxApiConfiguration()
        {
            TestEndpoints = new FdxEndpoints("https://wsbeta.fedex.com:443/web-services");
            ProductionEndpoints = new FdxEndpoints("https://ws.fedex.com:443/web-services");
        }

        public static FdxApiSettings GetApiSettings()
        {
            if (IsCertificationEnabled())
            {
                string version = GetCertificationVersion();
                // In certification only the exact text "V21" selects 21. An empty or different
                // FwsCertVersion, such as "v21", falls back to 20.
                if (version == "V21")
                {
                    return new FdxApiSettings(21) {Credential = V21Credential, Endpoints = TestEndpoints};
                }

                return new FdxApiSettings(20) {Credential = V20Credential, Endpoints = TestEndpoints};
            }


            string configuredVersion = ConfigurationManager.AppSettings["FwsKeyVersion"] ?? string.Empty;
            // Compared after ToUpper, so "v21" selects 21; a missing or unknown value such as
            // "V22" falls back to 20. The credential getter runs inside each initializer, so its
            // exception leaves this method.
            switch (configuredVersion.ToUpper())
            {
                case "V20":
                    return new FdxApiSettings(20) {Credential = V20Credential, Endpoints = ProductionEndpoints};
                case "V21":
                    return new FdxApiSettings(21) {Credential = V21Credential, Endpoints = ProductionEndpoints};
                default:
                    return new FdxApiSettings(20) {Credential = V20Credential, Endpoints = ProductionEndpoints};
            }
        }

        private static bool IsCertificationEnabled()
        {
            // Only the first entry whose Abbreviation equals "FDX" in any case is consulted, and
            // it must also be Enabled.
            var fdxSetting =
                WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
            if(fdxSetting != null && fdxSetting.Enabled)
            {
                return true;
            }

            return false;
        }

        private static string GetCertificationVersion()
        {
            var fdxSetting =
                WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
            if(fdxSetting != null && fdxSetting.Enabled)
            {
                if (!string.IsNullOrEmpty(fdxSetting.Data))
                {
                    // Data is read as a query string, so "FwsCertVersion=V21&x=1" gives "V21". A
                    // disabled entry, empty Data or a missing key all give an empty string.
                    var data = System.Web.HttpUtility.ParseQueryString(fdxSetting.Data);

                    if (!string.IsNullOrEmpty(data["FwsCertVersion"]))
                    {
                        return data["FwsCertVersion"];
                    }
                }
            }
            return string.Empty;
        }

        private static FdxCredential V21Credential
        {
            get
            {
                var fdxPv21 = ConfigurationManager.AppSettings["FwsKeyV21"];
                if (!string.IsNullOrEmpty(fdxPv21))
                {
                    // The setting is Base64 of UTF-8 query-string text holding Key and Password.
                    // ParseQueryString URL-decodes the values, so a literal + must be written as
                    // %2B or it becomes a space. Text that is not valid Base64 makes
                    // FromBase64String throw FormatException instead of the module exception.
                    var token = System.Web.HttpUtility.ParseQueryString(System.Text.Encoding.UTF8.GetString(
                                                                            Convert.FromBase64String(fdxPv21)));

                    if (!string.IsNullOrEmpty(token["Key"]) && !string.IsNullOrEmpty(token["Password"]))
                    {
                        return new FdxCredential {Key = token["Key"], Password = token["Password"]};
                    }
                }

                throw new CarrierModuleException("Missing FWS setting or token for FwsKeyV21");
            }
        }

        private static FdxCredential V20Credential
        {
            get
            {
                var fdxPv20 = ConfigurationManager.AppSettings["FwsKeyV20"];
                if (!string.IsNullOrEmpty(fdxPv20))
                {
                    // Decodes and checks the FwsKeyV20 setting the same way as FwsKeyV21.
                    var token = System.Web.HttpUtility.ParseQueryString(System.Text.Encoding.UTF8.GetString(
                                                                            Convert.FromBase64String(fdxPv20)));

                    if (!string.IsNullOrEmpty(token["Key"]) && !string.IsNullOrEmpty(token["Password"]))
                    {
                        return new FdxCredential {Key = token["Key"], Password = token["Password"]};
                    }
                }

                throw new CarrierModuleException("Missing FWS setting or token for FwsKeyV20");
            }
        }
    }

    internal class FdxApiSettings
    {
        private FdxCredential credential;
        private FdxEndpoints endpoints;
        private readonly string versionName;
        private readonly int version;

        public FdxApiSettings(int version)
        {
            this.version = version;
            // Fixed at construction, so 21 gives VersionName "V21". Credential and Endpoints are
            // filled afterwards by GetApiSettings.
            this.versionName = "V" + version.ToString();
        }

        public FdxCredential Credential
        {
            get
            {
                return this.credential;
            }
            set
            {
                this.credential = value;
            }
        }

        public FdxEndpoints Endpoints
        {
            get
            {
                return this.endpoints;
            }
            set
            {
                this.endpoints = value;
            }
        }

        public string VersionName
        {
            get
            {
                return this.versionName;
            }
        }

        public int Version
        {
            get
            {
                return this.version;
            }
        }
    }

    internal class FdxCredential
    {
        private string key;
        private string password;

        public string Key
        {
            get
            {
                return this.key;
            }
            set
            {
                this.key = value;
            }
        }

        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }
    }

    internal class FdxEndpoints
    {
        protected string baseUrl;

        public FdxEndpoints(string endpoint)
        {
            this.baseUrl = endpoint;
        }

        public System.ServiceModel.EndpointAddress Rate
        {
            get
            {
                // Each endpoint property builds a new EndpointAddress on every read by appending a
                // fixed path to the base text as given; a base with a trailing slash would produce
                // "//rate".
                return
                    new System.ServiceModel.EndpointAddress(
                        string.Format(
                                      @"{0}/rate",
                                      this.baseUrl));
            }
        }

        public System.ServiceModel.EndpointAddress OpenShip
        {
            get
            {
                return
                    new System.ServiceModel.EndpointAddress(
                        string.Format(
                                      @"{0}/openship",
                                      this.baseUrl));
            }
        }

        public System.ServiceModel.EndpointAddress Base
        {
            get
            {
                return
                    new System.ServiceModel.EndpointAddress(string.Format(@"{0}", this.baseUrl));
            }
        }

        public System.ServiceModel.EndpointAddress Ship
        {
            get
            {
                return
                    new System.ServiceModel.EndpointAddress(
                        string.Format(
                                      @"{0}/ship",
                                      this.baseUrl));
            }
        }

        public System.ServiceModel.EndpointAddress Close
        {
            get
            {
                return
                    new System.ServiceModel.EndpointAddress(
                        string.Format(
                                      @"{0}/close",
                                      this.baseUrl));
            }
        }

        public System.ServiceModel.EndpointAddress Locations
        {
            get
            {
                return
                    new System.ServiceModel.EndpointAddress(
                        string.Format(
                                      @"{0}/locs",
                                      this.baseUrl));
            }
        }

        public System.ServiceModel.EndpointAddress UploadDocument
        {
            get
            {
                return
                    new System.ServiceModel.EndpointAddress(
                        string.Format(
                                      @"{0}/uploaddocument",
                                      this.baseUrl));
            }
        }
    }
}
