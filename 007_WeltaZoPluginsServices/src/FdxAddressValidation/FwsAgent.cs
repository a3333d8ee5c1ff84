/*
 * Validates a shipping address against a remote SOAP address-validation service and writes the
 * standardized result back into the caller's record. The FwsAgent constructor looks up per-account
 * credentials through a process-wide cache backed by a database query, decodes a second parent
 * credential pair, chooses the production or test endpoint and builds a WCF client. Each
 * ValidateAddress overload builds a one-address request from a LookupDataIn or a dsBaseClass
 * record, turns service errors and empty results into exceptions, and passes a usable result to
 * EvaluateAddressFoundResult. That method copies address fields according to the standardize mode,
 * then sets the residential and PO box flags. SendRequest sends the same request but returns the
 * raw reply unchecked.
 */
using Weltazo.ProcessLogger;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.DataIn;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.Services.FdxAddressValidation;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.OleDb;
using System.Linq;
using System.Runtime.Caching;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Web;
using System.Xml.Serialization;
using static WeltaZo.Plugins.Services.FdxAggregator;

namespace WeltaZo.Plugins.Services.FdxAddressValidation
{
    /// <summary>
    /// Holds one configured service client plus the credentials and standardize mode fixed at
    /// construction; every request made through an instance reuses them, and the instance owns the
    /// client until Dispose.
    /// </summary>
    internal class FwsAgent : IDisposable
    {
        #region Private Private Fields

        /// <summary>
        /// Service name passed to every AddressNotValidException raised here, so callers can tell
        /// which service found no match.
        /// </summary>
        private const string AV_SERVICE_DESC = "FWS AddrVal";

        private readonly AddressValidationPortTypeClient avClient;
        private readonly WebAuthenticationCredential credential;
        private readonly ClientDetail clientDetails;
        /// <summary>
        /// Parent credential pair decoded from the FwsKey; both parts are empty strings when the
        /// key is missing or incomplete.
        /// </summary>
        private readonly KeyValuePair<string, string> DSAuth;
        /// <summary>
        /// Controls how much of the matched address MapAddress copies back: "1" copies street lines
        /// plus city, state and zip, "2" copies only city, state and zip, and any other value
        /// copies nothing.
        /// </summary>
        private readonly string standardizeMode;
        /// <summary>
        /// Static endpoints are shared by all agents; the constructor picks one of the two and
        /// never changes it.
        /// </summary>
        private static EndpointAddress AddressValidationProductionEndpoint = new EndpointAddress("https://ws.fedex.com:443/web-services/addressvalidation");
        private static EndpointAddress AddressValidationTestEndpoint = new EndpointAddress("https://wsbeta.fedex.com:443/web-services/addressvalidation");
        private bool disposed;
        /// <summary>
        /// Static lock, so credential lookups from agents built on different threads run one at a
        /// time and the database is queried at most once per uncached account.
        /// </summary>
        private static readonly object objLock = new object();
        #endregion Private Private Fields

        #region Public Constructors
        /// <summary>
        /// Throws before building the client when the account is not found, since GetFwsAccountInfo
        /// raises an exception in that case.
        /// </summary>
        public FwsAgent(FwsAvInfo info)
        {
            FwsAccountInfo fa = GetFwsAccountInfo(info.AccountNumber);

            this.credential = new WebAuthenticationCredential()
            {
                Key = fa.UserKey,
                Password = fa.UserPassword
            };

            clientDetails = new ClientDetail()
            {
                AccountNumber = fa.AccountNumber,
                MeterNumber = fa.MeterNumber
            };

            standardizeMode = info.Standardize;
            // A null or empty FwsKey does not fail here; it yields empty parent credentials that
            // are still sent with every request.
            DSAuth = FwsKeyToKeyValuePair(info.FwsKey);

            // The comparison ignores case, so "PROD" or "Prod" selects production; any other
            // value, including null, selects the test endpoint.
            EndpointAddress endpointAddress = string.Compare(info.Environment, "prod", true) == 0 ? AddressValidationProductionEndpoint : AddressValidationTestEndpoint;

            // Transport security means HTTPS with no client credential at the HTTP level;
            // authentication travels inside each request body. Size, buffer and reader quota
            // limits are raised to their maximums so large replies are not rejected by default
            // limits.
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport)
            {
                Security =
                {
                    Transport = {ClientCredentialType = HttpClientCredentialType.None}
                },
                MaxReceivedMessageSize = 2147483647L,
                MaxBufferSize = int.MaxValue,
                MaxBufferPoolSize = 2147483647L,
                ReaderQuotas = new System.Xml.XmlDictionaryReaderQuotas
                {
                    MaxBytesPerRead = int.MaxValue,
                    MaxStringContentLength = int.MaxValue,
                    MaxArrayLength = int.MaxValue,
                    MaxDepth = int.MaxValue
                }
            };

            avClient = new AddressValidationPortTypeClient(binding, endpointAddress);

            // The timing behaviour is attached to every client, with the threshold from the info
            // object.
            avClient.Endpoint.EndpointBehaviors.Add(new TimeTakenBehaviour("AddrVal", TimedLogFileHelper.Append, info.TimeTakenThreshold));

            // The logging behaviour is added only when the info asks for it, so a client logs
            // nothing through it by default.
            if (info.Log)
            {
                avClient.Endpoint.EndpointBehaviors.Add(new LinearizeLoggingBehaviour(DailyLogFileHelper.Append, "Address  Service"));
            }
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Throws AddressValidationException when the call returns nothing or reports ERROR or
        /// FAILURE, and AddressNotValidException when no match is found; on success dataIn is
        /// changed in place and nothing is returned.
        /// </summary>
        public void ValidateAddress(LookupDataIn dataIn)
        {
            if (dataIn == null)
            {
                throw new ArgumentNullException(nameof(dataIn));
            }

            try
            {
                var avRequest = new AddressValidationRequest
                {
                    ClientDetail = this.clientDetails,
                    WebAuthenticationDetail = new WebAuthenticationDetail
                    {
                        ParentCredential = new WebAuthenticationCredential
                        {
                            Key = DSAuth.Key,
                            Password = DSAuth.Value,
                        },

                        UserCredential = credential
                    },

                    Version = new VersionId
                    {
                        ServiceId = "aval",
                        Intermediate = 0,
                        Major = 4,
                        Minor = 0
                    },

                    AddressesToValidate = new[]
                        {
                            new AddressToValidate
                            {
                                // Blank street lines are dropped, so address lines "12 Main St",
                                // "" and "Apt 4" are sent as two lines, not three.
                                Address = new Address
                                {
                                    StreetLines = new[] {
                                    dataIn.ShipToAddress1, dataIn.ShipToAddress2, dataIn.ShipToAddress3
                                }.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray(),
                                    City = dataIn.ShipToCity,
                                    StateOrProvinceCode = dataIn.ShipToState,
                                    PostalCode = dataIn.ShipToZip,
                                    CountryCode = CountryHelper.GetCountryCode(dataIn.ShipToCountry, false) ,
                                    ResidentialSpecified = dataIn.IsResidential.GetValueOrDefault(),
                                    Residential = dataIn.IsResidential.GetValueOrDefault()
                                }
                            }
                        }
                };

                AddressValidationReply response = avClient.addressValidation(avRequest);

                if (response == null)
                {
                    throw new AddressValidationException("Address Validation Failed. No response from FedEx WebServices");
                }

                // WARNING, NOTE and SUCCESS fall through to result handling; only ERROR and
                // FAILURE abort.
                if (response.HighestSeverity == NotificationSeverityType.ERROR || response.HighestSeverity == NotificationSeverityType.FAILURE)
                {
                    if (response.Notifications != null)
                    {
                        // All notification messages are joined one per line, so a reply with two
                        // notifications yields a two-line exception message.
                        string messages = string.Join(Environment.NewLine, response.Notifications.Select(x => x.Message));
                        throw new AddressValidationException($"Address Validation Failed: {messages}");
                    }
                    else
                    {
                        throw new AddressValidationException("Address Validation Failed (FWS AddrVal)");
                    }
                }


                if (response.AddressResults == null || response.AddressResults.Length == 0)
                {
                    throw new AddressNotValidException(AV_SERVICE_DESC, "No match found for the requested address.");

                }



                // Only the first result is used, because the request holds exactly one address.
                AddressValidationResult validatedAddress = response.AddressResults.FirstOrDefault();

                if (validatedAddress.StateSpecified)
                {
                    // For RAW or NORMALIZED results an empty attribute list means no match. When
                    // attributes are present the method returns without calling
                    // EvaluateAddressFoundResult, so dataIn keeps its original values.
                    if (validatedAddress.State == OperationalAddressStateType.RAW || validatedAddress.State == OperationalAddressStateType.NORMALIZED)
                    {
                        // Fedex return Raw when it cannot validate the address so we need to check if it has attributes
                        // to determine whether the address is invalid or not
                        if (validatedAddress.Attributes == null
                            || validatedAddress.Attributes.Count() == 0)
                        {
                            throw new AddressNotValidException(AV_SERVICE_DESC, "No match found for the requested address.");
                        }
                    }
                    else
                    {
                        EvaluateAddressFoundResult(validatedAddress, dataIn);
                    }
                }
                else
                {
                    // A result without a state is treated as a found address and mapped.
                    EvaluateAddressFoundResult(validatedAddress, dataIn);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Same flow as the LookupDataIn overload, reading from and writing back to the dsBaseClass
        /// record; its IsResidential is a plain bool, so no null default is needed.
        /// </summary>
        public void ValidateAddress(dsBaseClass.dsBaseClass dsBase)
        {

            if (dsBase == null)
            {
                throw new ArgumentNullException(nameof(dsBase));
            }

            try
            {
                var avRequest = new AddressValidationRequest
                {
                    ClientDetail = this.clientDetails,
                    WebAuthenticationDetail = new WebAuthenticationDetail
                    {
                        ParentCredential = new WebAuthenticationCredential
                        {
                            Key = DSAuth.Key,
                            Password = DSAuth.Value,
                        },

                        UserCredential = credential
                    },

                    Version = new VersionId
                    {
                        ServiceId = "aval",
                        Intermediate = 0,
                        Major = 4,
                        Minor = 0
                    },

                    AddressesToValidate = new[]
                        {
                            new AddressToValidate
                            {
                                Address = new Address
                                {
                                    StreetLines = new[] {
                                    dsBase.ShipToAddress1, dsBase.ShipToAddress2, dsBase.ShipToAddress3
                                }.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray(),
                                    City = dsBase.ShipToCity,
                                    StateOrProvinceCode = dsBase.ShipToState,
                                    PostalCode = dsBase.ShipToZip,
                                    CountryCode = CountryHelper.GetCountryCode(dsBase.ShipToCountry, false) ,
                                    ResidentialSpecified = dsBase.IsResidential,
                                    Residential = dsBase.IsResidential
                                }
                            }
                        }
                };

                AddressValidationReply response = avClient.addressValidation(avRequest);

                if (response == null)
                {
                    throw new AddressValidationException("Address Validation Failed. No response from FedEx WebServices");
                }

                if (response.HighestSeverity == NotificationSeverityType.ERROR || response.HighestSeverity == NotificationSeverityType.FAILURE)
                {
                    if (response.Notifications != null)
                    {
                        string messages = string.Join(Environment.NewLine, response.Notifications.Select(x => x.Message));
                        throw new AddressValidationException($"Address Validation Failed: {messages}");
                    }
                    else
                    {
                        throw new AddressValidationException("Address Validation Failed (FWS AddrVal)");
                    }
                }


                if (response.AddressResults == null || response.AddressResults.Length == 0)
                {
                    throw new AddressNotValidException(AV_SERVICE_DESC, "No match found for the requested address.");

                }



                AddressValidationResult validatedAddress = response.AddressResults.FirstOrDefault();

                if (validatedAddress.StateSpecified)
                {
                    if (validatedAddress.State == OperationalAddressStateType.RAW || validatedAddress.State == OperationalAddressStateType.NORMALIZED)
                    {
                        // Fedex return Raw when it cannot validate the address so we need to check if it has attributes
                        // to determine whether the address is invalid or not
                        if (validatedAddress.Attributes == null
                            || validatedAddress.Attributes.Count() == 0)
                        {
                            throw new AddressNotValidException(AV_SERVICE_DESC, "No match found for the requested address.");
                        }
                    }
                    else
                    {
                        EvaluateAddressFoundResult(validatedAddress, dsBase);
                    }
                }
                else
                {
                    EvaluateAddressFoundResult(validatedAddress, dsBase);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Builds the same one-address request as the ValidateAddress overloads but performs no
        /// null, severity or result checks and changes no record; the caller must inspect the
        /// reply, which may be null.
        /// </summary>
        public AddressValidationReply SendRequest(string shipToAddress1, string shipToAddress2, string shipToAddress3,
            string shipToCity, string shipToState, string shipToZip, string shipToCountry, bool IsResidential)
        {
            var avRequest = new AddressValidationRequest
            {
                ClientDetail = this.clientDetails,
                WebAuthenticationDetail = new WebAuthenticationDetail
                {
                    ParentCredential = new WebAuthenticationCredential
                    {
                        Key = DSAuth.Key,
                        Password = DSAuth.Value,
                    },

                    UserCredential = credential
                },

                Version = new VersionId
                {
                    ServiceId = "aval",
                    Intermediate = 0,
                    Major = 4,
                    Minor = 0
                },

                AddressesToValidate = new[]
                    {
                            new AddressToValidate
                            {
                                Address = new Address
                                {
                                    StreetLines = new[] {
                                    shipToAddress1, shipToAddress2, shipToAddress3
                                }.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray(),
                                    City = shipToCity,
                                    StateOrProvinceCode = shipToState,
                                    PostalCode = shipToZip,
                                    CountryCode = CountryHelper.GetCountryCode(shipToCountry, false),
                                    ResidentialSpecified = IsResidential,
                                    Residential = IsResidential
                                }
                            }
                        }
            };

            AddressValidationReply response = avClient.addressValidation(avRequest);

            return response;
        }

        /// <summary>
        /// A null result is ignored. Address fields are mapped before the flags are applied, but
        /// the two steps touch different fields, so neither overwrites the other.
        /// </summary>
        public void EvaluateAddressFoundResult(AddressValidationResult validatedAddress, dsBaseClass.dsBaseClass dsBase)
        {
            if (validatedAddress == null)
            {
                return;
            }
            MapAddress(validatedAddress, dsBase);
            ApplyAddressDetails(validatedAddress, dsBase);
        }

        public void EvaluateAddressFoundResult(AddressValidationResult validatedAddress, LookupDataIn dataIn)
        {
            if (validatedAddress == null)
            {
                return;
            }
            MapAddress(validatedAddress, dataIn);
            ApplyAddressDetails(validatedAddress, dataIn);
        }

        /// <summary>
        /// A null EffectiveAddress leaves the record unchanged whatever the mode.
        /// </summary>
        private void MapAddress(AddressValidationResult validatedAddress, dsBaseClass.dsBaseClass dsBase)
        {
            if(validatedAddress != null)
            {
                if (validatedAddress.EffectiveAddress != null)
                {
                    if(standardizeMode == "1")
                    {
                        // A null street-line array leaves the three address lines as they were,
                        // while mode "1" still copies city, state and zip below.
                        if (validatedAddress.EffectiveAddress.StreetLines != null)
                        {
                            // Missing lines are cleared rather than kept: a result with one street
                            // line sets Address1 to it and Address2 and Address3 to empty strings.
                            dsBase.ShipToAddress1 = validatedAddress.EffectiveAddress.StreetLines.Length > 0 ? validatedAddress.EffectiveAddress.StreetLines[0] : string.Empty;
                            dsBase.ShipToAddress2 = validatedAddress.EffectiveAddress.StreetLines.Length > 1 ? validatedAddress.EffectiveAddress.StreetLines[1] : string.Empty;
                            dsBase.ShipToAddress3 = validatedAddress.EffectiveAddress.StreetLines.Length > 2 ? validatedAddress.EffectiveAddress.StreetLines[2] : string.Empty;
                        }
                    }


                    // City, state and zip are copied as returned, so a null in the result
                    // overwrites the caller's value with null.
                    if (standardizeMode == "1" || standardizeMode == "2")
                    {
                        dsBase.ShipToCity = validatedAddress.EffectiveAddress.City;
                        dsBase.ShipToState = validatedAddress.EffectiveAddress.StateOrProvinceCode;
                        dsBase.ShipToZip = validatedAddress.EffectiveAddress.PostalCode;
                    }
                }
            }
        }

        private void MapAddress(AddressValidationResult validatedAddress, LookupDataIn dataIn)
        {
            if (validatedAddress != null)
            {
                if (validatedAddress.EffectiveAddress != null)
                {
                    if (standardizeMode == "1")
                    {
                        if (validatedAddress.EffectiveAddress.StreetLines != null)
                        {
                            dataIn.ShipToAddress1 = validatedAddress.EffectiveAddress.StreetLines.Length > 0 ? validatedAddress.EffectiveAddress.StreetLines[0] : string.Empty;
                            dataIn.ShipToAddress2 = validatedAddress.EffectiveAddress.StreetLines.Length > 1 ? validatedAddress.EffectiveAddress.StreetLines[1] : string.Empty;
                            dataIn.ShipToAddress3 = validatedAddress.EffectiveAddress.StreetLines.Length > 2 ? validatedAddress.EffectiveAddress.StreetLines[2] : string.Empty;
                        }
                    }


                    if (standardizeMode == "1" || standardizeMode == "2")
                    {
                        dataIn.ShipToCity = validatedAddress.EffectiveAddress.City;
                        dataIn.ShipToState = validatedAddress.EffectiveAddress.StateOrProvinceCode;
                        dataIn.ShipToZip = validatedAddress.EffectiveAddress.PostalCode;
                    }
                }
            }
        }

        private void ApplyAddressDetails(AddressValidationResult validatedAddress, dsBaseClass.dsBaseClass dsBase)
        {
            if (validatedAddress != null)
            {
                // When no classification is specified IsResidential keeps its input value; when
                // one is specified, MIXED and RESIDENTIAL set true and every other classification
                // sets false.
                if (validatedAddress.ClassificationSpecified)
                {
                    FedExAddressClassificationType validatedAddressClassification = validatedAddress.Classification;
                    switch (validatedAddressClassification)
                    {
                        case FedExAddressClassificationType.MIXED:
                        case FedExAddressClassificationType.RESIDENTIAL:
                            dsBase.IsResidential = true;
                            break;

                        default:
                            dsBase.IsResidential = false;
                            break;
                    }
                }

                if (validatedAddress.Attributes != null)
                {
                    // The attribute name is matched without regard to case, and only the first
                    // attribute with that name is used.
                    AddressAttribute poAttribute = validatedAddress.Attributes.FirstOrDefault(x => string.Compare(x.Name, "POBox", true) == 0);
                    if (poAttribute != null)
                    {
                        // Only a value equal to "TRUE" ignoring case sets true; any other value
                        // sets false, and a missing attribute leaves IsPoBox unchanged.
                        dsBase.IsPoBox = string.Compare(poAttribute.Value, "TRUE", true) == 0;
                    }
                }
            }
        }

        private void ApplyAddressDetails(AddressValidationResult validatedAddress, LookupDataIn dataIn)
        {
            if (validatedAddress != null)
            {
                if (validatedAddress.ClassificationSpecified)
                {
                    FedExAddressClassificationType validatedAddressClassification = validatedAddress.Classification;
                    switch (validatedAddressClassification)
                    {
                        case FedExAddressClassificationType.MIXED:
                        case FedExAddressClassificationType.RESIDENTIAL:
                            dataIn.IsResidential = true;
                            break;

                        default:
                            dataIn.IsResidential = false;
                            break;
                    }
                }

                if (validatedAddress.Attributes != null)
                {
                    AddressAttribute poAttribute = validatedAddress.Attributes.FirstOrDefault(x => string.Compare(x.Name, "POBox", true) == 0);
                    if (poAttribute != null)
                    {
                        dataIn.IsPoBox = string.Compare(poAttribute.Value, "TRUE", true) == 0;
                    }
                }
            }
        }

        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Expects a Base64 string whose UTF-8 text is a query string holding Key and Password, for
        /// example Key=a&amp;Password=b. Invalid Base64 throws FormatException from Convert; a
        /// missing or empty part gives an empty pair instead of a partial one.
        /// </summary>
        private KeyValuePair<string, string> FwsKeyToKeyValuePair(string fwskey)
        {
            if (string.IsNullOrEmpty(fwskey))
            {
                return new KeyValuePair<string, string>(string.Empty, string.Empty);
            }

            NameValueCollection nvc = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(Convert.FromBase64String(fwskey)));
            if (string.IsNullOrEmpty(nvc["Key"]) || string.IsNullOrEmpty(nvc["Password"]))
            {
                return new KeyValuePair<string, string>(string.Empty, string.Empty);
            }

            return new KeyValuePair<string, string>(nvc["Key"], nvc["Password"]);
        }
        #endregion Private Methods

        #region IDisposable members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing flag is true only from Dispose; the finalizer path touches no managed
        /// objects and only marks the instance disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // The empty using block exists to dispose avClient when the block ends.
                    using (avClient)
                    {

                    }
                }

            }
            // Set outside the check, so a second Dispose call finds disposed already true and does
            // nothing.
            disposed = true;
        }

        ~FwsAgent()
        {
            Dispose(false);
        }
        #endregion IDisposable members

        #region Refactored Methods

        /// <summary>
        /// Caches per account number in MemoryCache.Default, so every agent in the process with the
        /// same account number shares one lookup. A missing account throws before anything is
        /// stored, so the next call queries the database again.
        /// </summary>
        private FwsAccountInfo GetFwsAccountInfo(string accountNumber)
        {
            var cache = MemoryCache.Default;
            // For account 123 the key is "fws.av.123"; the prefix keeps these entries apart from
            // other users of the default cache.
            string cacheKey = $"fws.av.{accountNumber}";

            lock (objLock)
            {

                var fwsAccount = cache[cacheKey] as FwsAccountInfo;

                if (fwsAccount == null)
                {
                    fwsAccount = FetchFwsAccountInfo(accountNumber);
                    cache[cacheKey] = fwsAccount ?? throw new Exception("FWS account not found");
                }

                return cache[cacheKey] as FwsAccountInfo;

            }
        }

        /// <summary>
        /// Returns null when no row matches; if several rows match, only the first one read is
        /// used.
        /// </summary>
        private FwsAccountInfo FetchFwsAccountInfo(string accountNumber)
        {
            // OleDb binds the ? placeholder by position, so the parameter name given below has no
            // effect on binding.
            string query = @"SELECT FwsAccountNumber, MeterNumber, FwsUserKey, FwsUserPwd FROM rstSiteAccounts
inner join rstSiteAccountFDX on SiteAccountID = SiteAccount_ID
WHERE AccountNumber = ?
";
            using (var con = new OleDbConnection(Connections.WeltaZo))
            {
                con.Open();

                using (var cmd = new OleDbCommand(query, con))
                {
                    cmd.Parameters.AddWithValue("@accountNumber", accountNumber);

                    using (var r = cmd.ExecuteReader())
                    {
                        if (r.Read())
                        {
                            // ToString turns a database null into an empty string, so a null
                            // column becomes an empty credential instead of an exception.
                            return new FwsAccountInfo
                            {
                                AccountNumber = r["FwsAccountNumber"].ToString(),
                                MeterNumber = r["MeterNumber"].ToString(),
                                UserKey = r["FwsUserKey"].ToString(),
                                UserPassword = r["FwsUserPwd"].ToString()
                            };
                        }

                    }

                }
            }

            return null;
        }
        #endregion
    }

    /// <summary>
    /// Plain holder for the four values read by FetchFwsAccountInfo; instances are shared through
    /// the cache, so changing one affects every later agent for that account.
    /// </summary>
    internal class FwsAccountInfo
    {
        public string AccountNumber { get; set; }
        public string MeterNumber { get; set; }
        public string UserKey { get; set; }
        public string UserPassword { get; set; }
    }

}
