using WeltaZo.Carriers.Fdx.Fws.Exceptions;
using cwp;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.Text;

namespace WeltaZo.Carriers.Fdx.Fws.V21
{
    /// <summary>
    /// Our web services translator
    /// </summary>
    internal class FedExServiceTranslator : IDisposable
    {
        #region Fields

        private const string SUCCESS_INDICATOR = "SUCCESS";
        private const string WARNING_INDICATOR = "WARNING";
        private const string NOTE_INDICATOR = "NOTE";
        private const string FAILURE_INDICATOR = "FAILURE";
        private const string ERROR_INDICATOR = "ERROR";

        private bool disposed;
        protected FdxAccountProperties accountProperties;
        protected FdxApiSettings settings;
        protected readonly Proxy.OpenShip.OpenShipPortTypeClient _openShipClient;
        
        protected readonly WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortTypeClient _locationsClient;

        #endregion Fields

        #region Constructors

        public FedExServiceTranslator(FdxAccountProperties accountProperties)
        {
            this.accountProperties = accountProperties;
            // Settings come from a shared instance, and endpoints are read once here. Later
            // changes to them do not affect an already built translator.
            settings = FdxApiConfiguration.GetApiSettings();

            /// These binding settings are commonly used.
            var standardBinding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            // Transport security means HTTPS with no client certificate or HTTP authentication;
            // credentials travel inside the SOAP request built by the request builders.
            standardBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            // Replies larger than the WCF default of 65536 bytes would otherwise be rejected
            // before they reach this code.
            standardBinding.MaxReceivedMessageSize = System.Int32.MaxValue;

            var nonUpdatingBinding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            nonUpdatingBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            nonUpdatingBinding.MaxReceivedMessageSize = System.Int32.MaxValue;
            // Only the open ship binding gets the configurable send timeout. The locations client
            // keeps the WCF default, so a slow location search times out independently of
            // TransactionSendTimeout.
            nonUpdatingBinding.SendTimeout = TransactionSendTimeout;

            _locationsClient = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortTypeClient(standardBinding, settings.Endpoints.Locations);
            _openShipClient = new Proxy.OpenShip.OpenShipPortTypeClient(nonUpdatingBinding, settings.Endpoints.OpenShip);

            // These loggers are attached unconditionally, regardless of the message logging
            // settings checked below.
            _locationsClient.Endpoint.EndpointBehaviors.Add(new App.Fws.Logging.LoggingEndpointBehavior("Loc", App.Fws.Logging.TimeTakenLogger.WriteLogLine));
            _openShipClient.Endpoint.EndpointBehaviors.Add(new App.Fws.Logging.LoggingEndpointBehavior("OpenShip", App.Fws.Logging.TimeTakenLogger.WriteLogLine));

            // Certification mode on its own also turns logging on (see IsMessageLoggingEnabled).
            // In that mode only the credential-related loggers are added, instead of full SOAP
            // message logging.
            if (IsMessageLoggingEnabled)
            {
                var bLogCredentialRelatedMessagesOnly = IsCertificationEnabled();
                if (bLogCredentialRelatedMessagesOnly)
                {
                    _openShipClient.Endpoint.EndpointBehaviors.Add(new MessageInspectorBehavior(new App.Fws.Logging.ShipLoggingInspector()));
                    _locationsClient.Endpoint.EndpointBehaviors.Add(new MessageInspectorBehavior(new App.Fws.Logging.LocationsLoggingInspector()));
                }
                else
                {
                    _openShipClient.Endpoint.EndpointBehaviors.Add(new FwsLoggingBehavior(FwsApiLog.Write, "Open Ship Service"));
                    _locationsClient.Endpoint.EndpointBehaviors.Add(new FwsLoggingBehavior(FwsApiLog.Write, "Locations Service"));
                }
            }
		}


        #endregion Constructors

        #region Methods

        public Proxy.OpenShip.ConfirmOpenShipmentReply ConfirmOpenShipment(Core.Shipment shipment, Integration.DataObjects.Shipping.Package package)
        {
            var request = new cxP.OpenShipmentRequestBuilder(settings.Credential, accountProperties, shipment, package).BuildConfirmOpenShipmentRequest();
            try
            {
                var reply = OpenShipClient.confirmOpenShipment(request);
                if (reply == null)
                    throw new FwsNoResponseException();

                // A reply counts as success when HighestSeverity names a member of the OpenShip
                // severity enum and is SUCCESS, WARNING or NOTE. ERROR or FAILURE go to the
                // notification mapping below.
                if (IsValid<Proxy.OpenShip.NotificationSeverityType>(reply.HighestSeverity.ToString()) && reply != null)
                {
                    return reply;
                }
                else  // We have failure(s)
                {
                    // Only the first notification decides which exception is built (see the
                    // OpenShip overload). An empty or null list yields UnknownError.
                    throw MakeOperationFailure(reply.Notifications);
                }
            }
            catch (System.ServiceModel.FaultException fe)
            {
                // The fault detail's text nodes are concatenated with no separators, so several
                // detail values run together in the InputBufferError message.
                var builder = new StringBuilder();
                var messageFault = fe.CreateMessageFault();

                if (messageFault != null)
                {
                    using (var dictionaryReader = messageFault.GetReaderAtDetailContents())
                    {
                        //  Loop over the dictionaryReader & add to the builder                    
                        while (dictionaryReader.Read())
                        {
                            if (!string.IsNullOrEmpty(dictionaryReader.Value))
                            {
                                builder.Append(dictionaryReader.Value);
                            }
                        }
                    }
                }
                // Every SOAP fault, whatever its content, is reported as the same validation
                // error; the carrier's own text rides only in the inner exception.
                throw new FwsRuleException("FedEx validation failed. Verify shipment details.", new FwsSystemException(builder.ToString()));
            }
            catch (System.Net.WebException ex)
            {
                throw new FwsCommunicationException(ex);
            }
            catch (System.TimeoutException)
            {
                // This is raised when the send exceeds TransactionSendTimeout, which is 300
                // seconds unless FwsSendTimeout overrides it.
                throw new FedExServiceCatalog.FwsCarrierTimeoutException();
            }
        }

        public Proxy.OpenShip.CompletedShipmentDetail CreateOpenShipment(Core.Shipment shipment, Integration.DataObjects.Shipping.Package package, decimal? totalWeight, out string openShipIndex)
        {
            var request = new cxP.OpenShipmentRequestBuilder(settings.Credential, accountProperties, shipment, package).BuildCreateOpenShipmentRequest(totalWeight);

            /* For container reason there is a need to update Open Shipment's consignee address with
             * hold at location reference number if such location is found */
            if (CheckForHoldAtLocation(request))
            {
                string reference;
                UpdateLocationDetail(request, out reference);
                // The reference is null when the lookup was skipped, found nothing, or failed in
                // "Continue" mode. It can be an empty string when the matched location had no id.
                if (reference != null)
                {
                    // Only the first consignee address gets the reference. If the shipment has
                    // none, only the cart is updated.
                    var consigneeAddress = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == Integration.DataObjects.Shipping.AddressType.Consignee);
                    if (consigneeAddress != null)
                        consigneeAddress.ReferenceNumber = reference;

                    // Update reference number in the cart
                    rN.xV.yl(shipment.InternalShipmentIdentifier, Integration.DataObjects.Shipping.AddressType.Consignee, reference);
                }
            }

            try
            {
                var reply = OpenShipClient.createOpenShipment(request);
                if (reply == null)
                    throw new FwsNoResponseException();

                // Unlike confirmation, a successful severity is not enough here. A missing
                // CompletedShipmentDetail is also treated as failure, and openShipIndex is left
                // unassigned on every path that throws.
                if (IsValid<Proxy.OpenShip.NotificationSeverityType>(reply.HighestSeverity.ToString()) && reply.CompletedShipmentDetail != null)
                {
                    // The index returned by the carrier identifies the open shipment for later
                    // add-package and confirm calls made through the request builders.
                    openShipIndex = reply.Index;
                    return reply.CompletedShipmentDetail;
                }
                else    // We have failure(s)
                {
                    throw MakeOperationFailure(reply.Notifications);
                }
            }
            catch (System.ServiceModel.FaultException fe)
            {
                var builder = new StringBuilder();
                var messageFault = fe.CreateMessageFault();

                if (messageFault != null)
                {
                    using (var dictionaryReader = messageFault.GetReaderAtDetailContents())
                    {
                        //  Loop over the dictionaryReader & add to the builder                    
                        while (dictionaryReader.Read())
                        {
                            if (!string.IsNullOrEmpty(dictionaryReader.Value))
                            {
                                builder.Append(dictionaryReader.Value);
                            }
                        }
                    }
                }
                throw new FwsRuleException("FedEx validation failed. Verify shipment details.", new FwsSystemException(builder.ToString()));
            }
            catch (System.Net.WebException ex)
            {
                throw new FwsCommunicationException(ex);
            }
            catch (System.TimeoutException)
            {
                throw new FedExServiceCatalog.FwsCarrierTimeoutException();
            }
        }

        public Proxy.OpenShip.CompletedShipmentDetail AddPackagesToOpenShipment(Core.Shipment shipment, Integration.DataObjects.Shipping.Package package)
        {
            var request = new cxP.OpenShipmentRequestBuilder(settings.Credential, accountProperties, shipment, package).BuildAddPackagesRequest();            
            try
            {
                var reply = OpenShipClient.addPackagesToOpenShipment(request);
                if (reply == null)
                    throw new FwsNoResponseException();

                // As with creation, success requires both an accepted severity and a
                // CompletedShipmentDetail.
                if (IsValid<Proxy.OpenShip.NotificationSeverityType>(reply.HighestSeverity.ToString()) && reply.CompletedShipmentDetail != null) 
                {
                    return reply.CompletedShipmentDetail;
                }
                else  // We have failure(s)
                {
                    throw MakeOperationFailure(reply.Notifications);
                }
            }
            catch (System.ServiceModel.FaultException fe)
            {
                var builder = new StringBuilder();
                var messageFault = fe.CreateMessageFault();

                if (messageFault != null)
                {
                    using (var dictionaryReader = messageFault.GetReaderAtDetailContents())
                    {
                        //  Loop over the dictionaryReader & add to the builder                    
                        while (dictionaryReader.Read())
                        {
                            if (!string.IsNullOrEmpty(dictionaryReader.Value))
                            {
                                builder.Append(dictionaryReader.Value);
                            }
                        }
                    }
                }
                throw new FwsRuleException("FedEx validation failed. Verify shipment details.", new FwsSystemException(builder.ToString()));
            }
            catch (System.Net.WebException ex)
            {
                throw new FwsCommunicationException(ex);
            }
            catch (System.TimeoutException)
            {
                throw new FedExServiceCatalog.FwsCarrierTimeoutException();
            }
        }

        public Proxy.OpenShip.GetConfirmOpenShipmentResultsReply GetConfirmOpenShipmentResults(Core.Shipment shipment, Integration.DataObjects.Shipping.Package package, string jobId)
        {
            // The job id ties this query to an earlier confirmation whose results are fetched
            // separately.
            var request = new cxP.OpenShipmentRequestBuilder(settings.Credential, accountProperties, shipment, package).BuildConfirmResultsRequest(jobId);
            try
            {
                var reply = OpenShipClient.getConfirmOpenShipmentResults(request);
                if (reply == null)
                    throw new FwsNoResponseException();

                if (IsValid<Proxy.OpenShip.NotificationSeverityType>(reply.HighestSeverity.ToString()) && reply != null)
                {
                    return reply;
                }
                else  // We have failure(s)
                {
                    throw MakeOperationFailure(reply.Notifications);
                }
            }
            catch (System.ServiceModel.FaultException fe)
            {
                var builder = new StringBuilder();
                var messageFault = fe.CreateMessageFault();

                if (messageFault != null)
                {
                    using (var dictionaryReader = messageFault.GetReaderAtDetailContents())
                    {
                        //  Loop over the dictionaryReader & add to the builder                    
                        while (dictionaryReader.Read())
                        {
                            if (!string.IsNullOrEmpty(dictionaryReader.Value))
                            {
                                builder.Append(dictionaryReader.Value);
                            }
                        }
                    }
                }
                throw new FwsRuleException("FedEx validation failed. Verify shipment details.", new FwsSystemException(builder.ToString()));
            }
            catch (System.Net.WebException ex)
            {
                throw new FwsCommunicationException(ex);
            }
            catch (System.TimeoutException)
            {
                throw new FedExServiceCatalog.FwsCarrierTimeoutException();
            }
        }

        /// <summary>
        /// Maps the named transit time to a day count, for example SEVENTEEN_DAYS gives 17. Any
        /// value not listed, including unknown or future enum members, is treated as 9 days.
        /// </summary>
        protected int GetDays(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType tnt)
        {
            switch (tnt)
            {
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.EIGHT_DAYS:
                    return 8;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.EIGHTEEN_DAYS:
                    return 18;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.ELEVEN_DAYS:
                    return 11;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.FIFTEEN_DAYS:
                    return 15;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.FIVE_DAYS:
                    return 5;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.FOUR_DAYS:
                    return 4;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.FOURTEEN_DAYS:
                    return 14;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.NINE_DAYS:
                    return 9;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.NINETEEN_DAYS:
                    return 19;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.ONE_DAY:
                    return 1;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.SEVEN_DAYS:
                    return 7;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.SEVENTEEN_DAYS:
                    return 17;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.SIX_DAYS:
                    return 6;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.SIXTEEN_DAYS:
                    return 16;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.TEN_DAYS:
                    return 10;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.THIRTEEN_DAYS:
                    return 13;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.THREE_DAYS:
                    return 3;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.TWELVE_DAYS:
                    return 12;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.TWENTY_DAYS:
                    return 20;
                case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType.TWO_DAYS:
                    return 2;
                default:
                    return 9;
            }
        }

        /// <summary>
        /// Returns the first value greater than zero; nulls, zero and negatives are skipped. For
        /// (null, 0, -1, 2.5, 4) the result is 2.5. With no positive value, or a null or empty
        /// array, it returns 0.
        /// </summary>
        protected decimal GetFirstPositive(params decimal?[] values)
        {
            if (values != null && values.Length > 0)
            {
                decimal? retVal = values.FirstOrDefault(x => x > 0);
                if (retVal != null && retVal.HasValue)
                    return retVal.Value;
            }

            return 0;
        }

        private string ErrorBehaviorForLocationNotFound
        {
            get
            {
                // The value is compared case-insensitively. A missing, empty or unrecognized value
                // falls back to "Continue", so only an explicit "Error" makes a failed location
                // lookup stop the shipment.
                string hal = ConfigurationManager.AppSettings["FwsHalLocationNoMatch"];
                if (!string.IsNullOrEmpty(hal))
                {
                    if (string.Compare(hal, "Continue", true) == 0)
                        return "Continue";
                    else if (string.Compare(hal, "Error", true) == 0)
                        return "Error";                    
                }
                // Default value is "Continue"
                return "Continue";
            }
        }

        public void UpdateLocationDetail(Proxy.OpenShip.CreateOpenShipmentRequest request, out string locId)
        {
            locId = null;
            // Every missing piece of the request is a silent no-op that leaves locId null, not an
            // error.
            if (request == null || request.RequestedShipment == null || request.RequestedShipment.SpecialServicesRequested == null)
                return;

            // We should process location details only if hold at location special service is requested
            if (request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail == null)
                return;

            // We will not try to update open shipment location id if such id is already provided
            if (!string.IsNullOrEmpty(request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationId))
                return;

            // If no address for hold at location is available than there is no reason to proceed
            var contactAndAddress = request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress;
            if (contactAndAddress == null || contactAndAddress.Address == null)
                return;

            // Search for hold at location
            var searchLocationsRequest = new HoldAtLocation.HalSearchLocationsRequestBuilder(settings.Credential, accountProperties, contactAndAddress.Address).CreateRequest();
            try
            { 
                var reply = Locations.searchLocations(searchLocationsRequest);

                if (reply != null)
                {
                    // Success needs a severity that parses as a Locations severity and is SUCCESS,
                    // WARNING or NOTE. ResultsReturned is compared as the text "0", so a count
                    // written any other way passes this check and the loops simply find nothing.
                    if (IsValid<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.NotificationSeverityType>(reply.HighestSeverity.ToString()) && reply.ResultsReturned != "0" && reply.AddressToLocationRelationships != null)
                    {
                        foreach (var addressToLocation in reply.AddressToLocationRelationships)
                        {
                            // Each relationship's locations are walked in ascending distance, but
                            // relationships are visited in reply order. The first
                            // HOLD_AT_LOCATION-capable location found ends the search, so it is
                            // the nearest only within the first relationship that has one. A null
                            // Distance throws here, and the catch below treats that like any other
                            // lookup failure.
                            foreach (var distanceAndLocation in addressToLocation.DistanceAndLocationDetails.OrderBy(x => x.Distance.Value))
                            {
                                if (distanceAndLocation.LocationDetail != null && distanceAndLocation.LocationDetail.LocationCapabilities != null)
                                {
                                    if (distanceAndLocation.LocationDetail.LocationCapabilities.FirstOrDefault(x => x.TransferOfPossessionType == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationTransferOfPossessionType.HOLD_AT_LOCATION) != null)
                                    { 
                                        // A matching location with no id still counts as found.
                                        // locId becomes an empty string rather than null, so the
                                        // caller still treats it as a reference and writes it to
                                        // the consignee address and the cart.
                                        locId = distanceAndLocation.LocationDetail.LocationId ?? String.Empty;
                                        request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationId = locId;
                                        return;
                                    }
                                }                                
                            }
                        }                        
                    }
                }
                // The setting is read again from configuration on each access, so a change to the
                // app settings takes effect without rebuilding the translator.
                if (ErrorBehaviorForLocationNotFound == "Error")
                    throw new FwsHalLocationNotFoundException();
                else // ErrorBehaviourForLocationNotFound == "Continue"
                    return;
            }
            catch (Exception ex)
            {
                // This catch also receives the HoldAtLocationFailed thrown just above. In "Error"
                // mode a no-match therefore surfaces wrapped in HoldAtLocationFailedException, and
                // in "Continue" mode every lookup failure, including transport errors, is
                // swallowed and the request goes out without a location id.
                if (ErrorBehaviorForLocationNotFound == "Error")
                    throw new FwsHalLocationException(ex);
                else // ErrorBehaviourForLocationNotFound == "Continue"
                    return;                    
            }
        }

        private bool CheckForHoldAtLocation(Proxy.OpenShip.CreateOpenShipmentRequest request)
        {
            if (request == null || request.RequestedShipment == null)
                return false;
            if (request.RequestedShipment.SpecialServicesRequested == null)
                return false;

            if (request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes == null || request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes.Length == 0)
                return false;

            // Special service types are held as strings, so the enum name is matched exactly and
            // case-sensitively.
            return request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes.Contains(Proxy.OpenShip.ShipmentSpecialServiceType.HOLD_AT_LOCATION.ToString());
        }

        private static bool IsCertificationEnabled()
        {
            // Only the first "FDX" entry, matched ignoring case, is looked at. A later duplicate
            // entry has no effect.
            var certification = WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
            if (certification != null && certification.Enabled)
                return true;

            return false;
        }

        #endregion Methods

        #region Properties

        protected Proxy.OpenShip.OpenShipPortTypeClient OpenShipClient
        {
            get
            {
                // The client is opened lazily on first use. Later calls skip Open while it is
                // opening or already open, so it is opened once per translator rather than per
                // call.
                if (_openShipClient != null && _openShipClient.State != CommunicationState.Opening && _openShipClient.State != CommunicationState.Opened)
                {
                    _openShipClient.Open();
                }
                return _openShipClient;
            }
        }

        protected WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationsPortTypeClient Locations
        {
            get
            {
                // This is the same lazy open as for the open ship client, applied to the locations
                // client.
                if (_locationsClient != null && _locationsClient.State != CommunicationState.Opening && _locationsClient.State != CommunicationState.Opened)
                {
                    _locationsClient.Open();
                }
                return _locationsClient;
            }
        }

        private static bool IsMessageLoggingEnabled
        {
            get
            {
                // Either SOAP logging or FDX certification mode is enough to attach the extra
                // message loggers in the constructor.
                if (FwsMessageLogger.IsEnabled)
                    return true;
                if (IsCertificationEnabled())
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Gets the transaction send timeout. You can overload it in derived classes if you want to implement a unique time-out setting.
        /// </summary>
        /// <value>
        /// The transaction send timeout.
        /// </value>
        protected virtual TimeSpan TransactionSendTimeout
        {
            get
            {
                // Time-out value for the time interval until a transmit operation that is part of a service operation times out.
                // When this time elapses before the transmit operation completes, the transmit operation throws a TimeoutException.
                const string timeoutConfigkey = "FwsSendTimeout";
                // The value is a whole number of milliseconds: "45000" gives 45 seconds. Missing,
                // empty or non-integer values fall back to 300 seconds. The property is read once,
                // when the binding is built in the constructor.
                string val = ConfigurationManager.AppSettings[timeoutConfigkey];                
                int ms;

                // Leave at default if not specified, or non-integer value
                if (!string.IsNullOrEmpty(val) && Int32.TryParse(val, out ms))
                {
                    return new TimeSpan(0, 0, 0, 0, ms);
                }
                // Since pretty hard to debug, it should be like this no default value is specified;
                // Increased for Terminal Delivery operations
                return new TimeSpan(0, 0, 300);
            }
        }

        #endregion Properties

        #region Message Translator Methods

        /// <summary>
        /// Converts certain well known errors to WeltaZoExceptions.
        /// </summary>
        /// <remarks>Because these messages require a WeltaZoException and not just an OperationFailure, they
        /// cannot be resovled by the Error Resolution Service, but instead are thrown immediately. If they ever want to
        /// call Error Resolution again, these known error code messages should be resolved in the Service Calls.</remarks>
        /// <param name="messages">A collection of error messages from the FedEx web service response.</param>
        /// <returns>A weltazo exception of the most severe error</returns>
        protected virtual WeltaZoException MakeOperationFailure(System.Collections.Generic.IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration.Notification> messages)
        {
            if (null != messages && messages.Count() > 0)
            {
                // Registration notifications are reduced to SimpleNotification, so the generic
                // overload can pick the first item with FAILURE or ERROR severity rather than
                // simply the first item.
                return MakeOperationFailure(
                    messages.Select(x => new SimpleNotification(x.Code, x.Message, x.Severity.ToString()))
                );
            }
            else
            {
                // They call this function with inputs that could possibly be null, and if we don't know
                // what the exception is, it would be better to report nothing or something is wrong in 
                // the app than throwing out a null receive exception when trying to iterate those messages.
                return new FwsNoResponseException();
            }
        }

        /// <summary>
        /// Converts certain well known errors to WeltaZoExceptions.
        /// </summary>
        /// <remarks>Because these messages require a WeltaZoException and not just an OperationFailure, they
        /// cannot be resovled by the Error Resolution Service, but instead are thrown immediately. If they ever want to
        /// call Error Resolution again, these known error code messages should be resolved in the Service Calls.</remarks>
        /// <param name="messages">A collection of error messages from the FedEx web service response.</param>
        /// <returns>A weltazo exception of the most severe error</returns>
        protected virtual WeltaZoException MakeOperationFailure(System.Collections.Generic.IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.Notification> messages)
        {
            if (null != messages && messages.Count() > 0)
            {
                // Only the first notification is examined, not the most severe one. A well-known
                // code is wrapped in a WeltaZoException with a localized message, and anything
                // else becomes a plain OperationFailure.
                var firstMessage = messages.ElementAt(0);
                if (IsWellKnownError(firstMessage.Code))
                {
                    MessageKey messageKey = GetWellKnownMessageKey(firstMessage.Code);
                    if (null != messageKey)
                    {
                        return new WeltaZoException(MessageManager.GetMessage(messageKey), MessageManager.GetMessageNumber(messageKey), new FwsCloseException(firstMessage));
                    }
                }

                return new FwsCloseException(firstMessage);
            }
            else
            {
                // They call this function with inputs that could possibly be null, and if we don't know
                // what the exception is, it would be better to report nothing or something is wrong in 
                // the app than throwing out a null receive exception when trying to iterate those messages.
                return new FwsNoResponseException();
            }
        }

        /// <summary>
        /// Converts certain well known errors to WeltaZoExceptions.
        /// </summary>
        /// <remarks>Because these messages require a WeltaZoException and not just an OperationFailure, they
        /// cannot be resovled by the Error Resolution Service, but instead are thrown immediately. If they ever want to
        /// call Error Resolution again, these known error code messages should be resolved in the Service Calls.</remarks>
        /// <param name="messages">A collection of error messages from the FedEx web service response.</param>
        /// <returns>A weltazo exception of the most severe error</returns>
        protected virtual WeltaZoException MakeOperationFailure(System.Collections.Generic.IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Notification> messages)
        {
            if (null != messages && messages.Count() > 0)
            {
                // Same rule as the Close overload, but the carrier detail is kept as
                // OperationResultFailure.
                var firstMessage = messages.ElementAt(0);
                if (IsWellKnownError(firstMessage.Code))
                {
                    MessageKey messageKey = GetWellKnownMessageKey(firstMessage.Code);
                    if (null != messageKey)
                    {
                        return new WeltaZoException(MessageManager.GetMessage(messageKey), MessageManager.GetMessageNumber(messageKey), new FwsRateException(firstMessage));
                    }
                }

                return new FwsRateException(firstMessage);
            }
            else
            {
                // They call this function with inputs that could possibly be null, and if we don't know
                // what the exception is, it would be better to report nothing or something is wrong in 
                // the app than throwing out a null receive exception when trying to iterate those messages.
                return new FwsNoResponseException();
            }
        }

        /// <summary>
        /// Converts certain well known errors to WeltaZoExceptions.
        /// </summary>
        /// <remarks>Because these messages require a WeltaZoException and not just an OperationFailure, they
        /// cannot be resovled by the Error Resolution Service, but instead are thrown immediately. If they ever want to
        /// call Error Resolution again, these known error code messages should be resolved in the Service Calls.</remarks>
        /// <param name="messages">A collection of error messages from the FedEx web service response.</param>
        /// <returns>A weltazo exception of the most severe error</returns>
        protected virtual WeltaZoException MakeOperationFailure(System.Collections.Generic.IEnumerable<Proxy.OpenShip.Notification> messages)
        {
            if (null != messages && messages.Count() > 0)
            {
                // Same rule as the Close overload, with the carrier detail kept as
                // OperationFdxFailure. This is the overload all open ship calls in this class
                // reach.
                var firstMessage = messages.ElementAt(0);
                if (IsWellKnownError(firstMessage.Code))
                {
                    MessageKey messageKey = GetWellKnownMessageKey(firstMessage.Code);
                    if (null != messageKey)
                    {
                        return new WeltaZoException(MessageManager.GetMessage(messageKey), MessageManager.GetMessageNumber(messageKey), new FwsOpenShipException(firstMessage));
                    }
                }

                return new FwsOpenShipException(firstMessage);
            }
            else
            {
                // They call this function with inputs that could possibly be null, and if we don't know
                // what the exception is, it would be better to report nothing or something is wrong in 
                // the app than throwing out a null receive exception when trying to iterate those messages.
                return new FwsNoResponseException();
            }
        }

        /// <summary>
        /// Converts certain well known errors to WeltaZoExceptions.
        /// </summary>
        /// <remarks>Because these messages require a WeltaZoException and not just an OperationFailure, they
        /// cannot be resovled by the Error Resolution Service, but instead are thrown immediately. If they ever want to
        /// call Error Resolution again, these known error code messages should be resolved in the Service Calls.</remarks>
        /// <param name="messages">A collection of error messages from the FedEx web service response.</param>
        /// <returns>A weltazo exception of the most severe error</returns>
        protected virtual WeltaZoException MakeOperationFailure(System.Collections.Generic.IEnumerable<SimpleNotification> items)
        {
            if (null != items && items.Count() > 0)
            {
                // Items are scanned in order, and the first one whose severity is FAILURE or
                // ERROR, in any case, decides the result. If none qualifies, the first item's
                // severity and message are reported.
                foreach (var item in items)
                {
                    if (IndicatesFailure(item.Severity))
                    {
                        return MakeOperationFailure(item.Code, item.Message);
                    }
                }

                return MakeOperationFailure(items.ElementAt(0).Severity, items.ElementAt(0).Message);
            }
            else
            {
                // They call this function with inputs that could possibly be null, and if we don't know
                // what the exception is, it would be better to report nothing or something is wrong in 
                // the app than throwing out a null receive exception when trying to iterate those messages.
                return new FwsNoResponseException();
            }
        }

        protected virtual WeltaZoException MakeOperationFailure(string severity, string message)
        {
            // A null severity is shown as "N/A". The message is inserted as given, even when null.
            return new FwsGeneralRuleException(string.Format("Severity: {0} Message: {1}", severity ?? "N/A", message));
        }

        // Fedex Labels Attachment
        protected virtual WeltaZoException MakeOperationFailure(System.Collections.Generic.IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.Notification> messages)
        {
            if (null != messages && messages.Count() > 0)
            {
                // Label attachment notifications follow the same first-notification rule as the
                // other overloads, wrapped as OperationFailureFdxLabels.
                var firstMessage = messages.ElementAt(0);
                if (IsWellKnownError(firstMessage.Code))
                {
                    MessageKey messageKey = GetWellKnownMessageKey(firstMessage.Code);
                    if (null != messageKey)
                    {
                        return new WeltaZoException(MessageManager.GetMessage(messageKey), MessageManager.GetMessageNumber(messageKey), new FwsUploadImageException(firstMessage));
                    }
                }

                return new FwsUploadImageException(firstMessage);
            }
            else
            {
                // They call this function with inputs that could possibly be null, and if we don't know
                // what the exception is, it would be better to report nothing or something is wrong in 
                // the app than throwing out a null receive exception when trying to iterate those messages.
                return new FwsNoResponseException();
            }
        }

        #region Well Known Codes

        protected virtual bool IsWellKnownError(string code)
        {
            // A code is "well known" exactly when it has a message key, so the two methods must be
            // overridden consistently.
            return GetWellKnownMessageKey(code) != null;
        }

        protected virtual MessageKey GetWellKnownMessageKey(string code)
        {
            if (!string.IsNullOrEmpty(code))
            {
                // Codes are compared as exact strings, so "8403" matches but padded or otherwise
                // formatted codes do not. Both codes map to the same message.
                if (code.Equals("8403") || code.Equals("8404")) // These codes are related to Saturday Delivery and appear to be the same.
                    return MessageKeys.Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceAndDestination;
            }

            return null;
        }

        #endregion Well Known Codes

        /// <summary>
        /// Validates the results of a Fedex call by differentiating successful notes from action-required warnings.
        /// </summary>
        /// <typeparam name="T">The enumeration of the severity levels that are valid for the service.</typeparam>
        /// <param name="highestSeverity">The highest severity returned by the service.</param>
        /// <returns>True if the service deemed the transaction was a success. False indicates the service response was not valid.</returns>
        protected virtual bool IsValid<T>(string highestSeverity)
            where T : struct
        {
            T severity;

            // T must be an enum, and the severity must parse case-insensitively as one of its
            // names; a non-enum T always yields false. For example, "warning" is accepted, while
            // "ERROR" or an unparseable value is not.
            return typeof(T).IsEnum
                && Enum.TryParse(highestSeverity, true, out severity)
                && IndicatesSuccess(highestSeverity);
        }

        /// <summary>
        /// Determines if the provided value is generally considered a success message value.
        /// </summary>
        /// <param name="value">The message with the value to parse.</param>
        /// <returns></returns>
        protected virtual bool IndicatesSuccess(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // ToUpper uses the current culture, so the comparison depends on the thread
                // culture for non-ASCII input.
                string upperedValue = value.ToUpper();
                if (upperedValue == SUCCESS_INDICATOR
                    || upperedValue == WARNING_INDICATOR
                    || upperedValue == NOTE_INDICATOR)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines if the provided value is generally considered a failure message value.
        /// </summary>
        /// <param name="value">The message with the value to parse.</param>
        /// <returns></returns>
        protected virtual bool IndicatesFailure(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Only FAILURE and ERROR count as failure; WARNING, NOTE and anything unrecognized
                // do not.
                string upperedValue = value.ToUpper();
                if (upperedValue == FAILURE_INDICATOR
                    || upperedValue == ERROR_INDICATOR)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Cleans up unmanaged resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed because the managed clients have already been handled by
            // Dispose(true).
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This is a common shape for notifications from the different proxy namespaces, so one
        /// overload can choose among them by severity.
        /// </summary>
        protected class SimpleNotification
        {
            public SimpleNotification(string code, string message, string severity)
            {
                this.Code = code;
                this.Message = message;
                this.Severity = severity;
            }

            public string Code { get; set; }
            public string Message { get; set; }
            public string Severity { get; set; }
        }
        #endregion Message Translator Methods

        #region Private Methods

        /// <summary>
        /// Handle disposing
        /// </summary>
        /// <param name="disposing"></param>
        public void Dispose(bool disposing)
        {
            // Clients are touched only on an explicit Dispose, never from the finalizer, where
            // they may already have been finalized. The flag makes repeated calls no-ops.
            if (!disposed)
            {
                if (disposing)
                {
                    using (_openShipClient) { }
                }
            }
            disposed = true;
        }

        #endregion Private Methods

        #region Destructor

        /// <summary>
        /// destructor
        /// </summary>
        ~FedExServiceTranslator()
        {
            // False is passed so that no managed client is touched during finalization.
            Dispose(false);
        }

        #endregion
    }
}
