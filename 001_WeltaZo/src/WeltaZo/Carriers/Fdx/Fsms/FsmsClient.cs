/*
 * Sends FSMS requests to one server endpoint for one meter number and turns the replies into
 * results or exceptions. Every public operation builds a request object and passes it to
 * PostRequestSafe. That method optionally logs to the daily transaction log and sends through the
 * communicator. It retries once with a rewritten field when the reply carries the wrapping code.
 * Finally it hands the reply to ValidateReceivedXml, which maps reply codes to exceptions.
 * Shipment operations address the open shipment by the hexadecimal form of its id. Several create
 * operations catch shipping exceptions to undo partial work before rethrowing the original. A
 * certification setting, cached per instance, forces full logging and changes one error message.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Configuration;
using System.Threading;
using WeltaZo.Integration.Resources;
using WeltaZo.Carriers.Fdx.Fsms;
using System.Net;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources.Logging;

namespace WeltaZo.Carriers.Fdx.Fsms
{
	/// <summary>
	/// Communicates with an FSMS server.
	/// </summary>
	internal class FsmsClient
	{
        #region Private Variables

        /// <summary>
        /// Set once by the constructor through the private setter. It is passed into the shipping,
        /// removal and rate requests built below.
        /// </summary>
        private FsmsServerInfo _serverInfo;
        /// <summary>
        /// Built from the parsed address literal and the configured port. Every request from this
        /// instance is sent here.
        /// </summary>
        private readonly
		System.Net.IPEndPoint
			_serverEndpoint;
		/// <summary>
		/// Parsed once from the constructor text. It goes into every request built by this class.
		/// </summary>
		private readonly
			int _meterNumber;
		private readonly string _version = string.Empty;

        #endregion

        /// <summary>
        /// Looks up server settings for the version, then validates the host and the meter number
        /// before storing anything. A failure in either check throws, so no half-built client
        /// exists.
        /// </summary>
        public FsmsClient(string version, string meterNumber)
		{
            FsmsServerInfo serverInfo = FsmsConfigManager.GetFsmsServerInfo(version);

            // Throw exception if value cannot be parsed/converted into IPAddress.

            System.Net.IPAddress serverIP;
            // IPAddress.TryParse accepts only literal addresses. A host name in the configuration
            // therefore fails here instead of being resolved.
            if (!System.Net.IPAddress.TryParse(serverInfo.Host, out serverIP))
                throw new CarrierModuleException(string.Format("Invalid or unresolvable address for FSMS. address: {0}", serverInfo.Host ?? "<<empty>>"));
          
            int meterNum;
            
            // The meter number must be integer text. For example, "12345" passes, while "A12", ""
            // or null throw with the required-parameter message.
            if(!Int32.TryParse(meterNumber, out meterNum))
            {
                throw new CarrierModuleException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "MeterNumber"));
            }

            // Assigned only after both checks have passed.
            ServerInfo = serverInfo;

            _meterNumber = meterNum;
            _serverEndpoint = new System.Net.IPEndPoint(serverIP, serverInfo.Port);
            _version = version;
		}

        public FsmsServerInfo ServerInfo
        {
            get { return _serverInfo; }
            private set { _serverInfo = value; }
        }

        /// <summary>
        /// Convenience overload for the log header: the request type name is the label, the
        /// request's transaction id fills the order-number slot and the package number is "1".
        /// </summary>
        private FsmsRequestBase PostRequestSafe(FsmsRequest fsmsRequest)
        {
            string fsmsRequestName = fsmsRequest.GetType().Name;
           
            string transactionId = fsmsRequest.TransactionId();
            
            return PostRequestSafe(fsmsRequest, fsmsRequestName, transactionId, "1");
        }

        private FsmsRequestBase PostRequestSafe(FsmsRequest fsmsRequest, string fsmsRequestName,
            string orderNumber, string packageNumber)
        {
            FsmsCommunicator _com = FsmsCommunicator.GetFsmsCommunicator();

            // This text is what gets logged, sent and, on a wrapping reply, rewritten for the
            // retry.
            string rawRequest = fsmsRequest.ToString();

            // Logged before sending, so the request is recorded even when the send fails.
            if (LogAllMessages)
            {
                TransactionFileManager.LogRequest(fsmsRequestName, orderNumber, packageNumber, rawRequest);
            }

            // connect to server
            string rawResponse;
            FsmsRequestBase xmlRequest;

            try
            {
                // Any exception from the send, including a thread abort, reaches the caller as
                // FsmsCommunicationException, with the original kept as the inner exception.
                rawResponse = _com.FsmsCommunicate(_serverEndpoint, rawRequest);
            }
            catch(ThreadAbortException ex)
            {
                // Thread abort called but we don't want to supress the exception
                Thread.ResetAbort();  
                // Thread.ResetAbort above cancels the pending abort, so the thread keeps running
                // and callers see this wrapped exception instead of an abort.
                throw new FsmsCommunicationException(FsmsCommunicationException.ErrorMessage, ex);
            }
            catch (Exception ex)
            {
                throw new FsmsCommunicationException(FsmsCommunicationException.ErrorMessage, ex);
            }

            if (LogAllMessages)
            {
                TransactionFileManager.LogResponse(fsmsRequestName, orderNumber,
                    packageNumber, rawResponse);
            }

            // The request object chooses the reply type. The result may be null, which
            // ValidateReceivedXml rejects.
            xmlRequest = fsmsRequest.GetReplyFromPayload(rawResponse);

            //if wrapping, repeat the call with a different code
            if (IsWrapping(xmlRequest))
            {
                // Plain text replacement in the raw request. If the quoted field is not present,
                // the same text is sent again. Only one retry is made, and the second reply is not
                // checked for wrapping.
                rawRequest = rawRequest.Replace(@"1274,""92""", @"1274,""90""");

                rawResponse = _com.FsmsCommunicate(_serverEndpoint, rawRequest);

                // The retried response is logged only when certification is on and an order number
                // is present, whatever LogAllMessages says.
                if (IsCertified && !(string.IsNullOrEmpty(orderNumber)))
                {
                    TransactionFileManager.LogResponse(fsmsRequestName, orderNumber,
                    packageNumber, rawResponse);
                }

                xmlRequest = fsmsRequest.GetReplyFromPayload(rawResponse);
            }

            // Checks against the transaction id of the request object. After a retry, the
            // rewritten request and the second response are what get logged on failure.
            ValidateReceivedXml(fsmsRequest.TransactionId(), xmlRequest, rawRequest, rawResponse);

            return xmlRequest;
        }

        /// <summary>
        /// True only for a non-null reply whose code is exactly "2608". Any other code, or an empty
        /// one, means no retry.
        /// </summary>
        protected bool IsWrapping(FsmsRequestBase xmlRequest)
        {
            if ((xmlRequest != null) &&
                 (!(string.IsNullOrEmpty(xmlRequest.ReplyMessageCode))) &&
                      (xmlRequest.ReplyMessageCode == "2608"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks run in a fixed order. First a null reply is rejected. Then code "9999" is turned
        /// into a communication error. Code "2021" is accepted. Any other non-empty code throws.
        /// Only a reply with no code reaches the transaction-id comparison at the end.
        /// </summary>
        protected void ValidateReceivedXml(string transactionId, FsmsRequestBase xmlRequest,
            string rawRequest, string rawResponse)
        {
            // this should not happen, but handle it just in case. It represents a bug on our part.

            if (xmlRequest == null)
                throw new CarrierModuleException("Invalid reply from FSMS");

            // 9999 is the FSMS error code for an unknown problem communicating with the server
            if (!string.IsNullOrEmpty(xmlRequest.ReplyMessageCode) &&
                xmlRequest.ReplyMessageCode == "9999")
            {
                // If certified throw message that says to contact support
                if (IsCertified)
                {
                    throw new FsmsCommunicationException("Communications Error(Fsms). Please contact WeltaZo support at 555-0100");
                }
                else
                {
                    throw new FsmsCommunicationException();
                }
                
            }

            // An early return here also skips the transaction-id comparison below.
            if (!string.IsNullOrEmpty(xmlRequest.ReplyMessageCode) &&
                xmlRequest.ReplyMessageCode.Equals("2021"))
                return;

            if (!string.IsNullOrEmpty(xmlRequest.ReplyMessageCode))
            {
                // Codes with a mapped message key become WeltaZoException, with the carrier error
                // kept as the inner exception. All other codes fall through to
                // FsmsShippingException.
                if (ThrowConvertedException(xmlRequest.ReplyMessageCode))
                {
                    // A derived class can make ThrowConvertedException return true for a code that
                    // has no key. The null check below then lets that code fall through to
                    // FsmsShippingException.
                    MessageKey key = ConvertErrorCodeToMessageKey(xmlRequest.ReplyMessageCode);

                    if (key != null)
                    {
                        throw new WeltaZoException(MessageManager.GetMessage(key),
                            MessageManager.GetMessageNumber(key),
                                new FsmsShippingException(xmlRequest.ReplyMessageCode,
                                     xmlRequest.ReplyMessage, xmlRequest));
                    }
                }

                // Code "2019" writes the pair to the failure folder only when the logging setting
                // is on, because the short overload passes alwaysLog false. It then throws like
                // any other code.
                if (string.Compare(xmlRequest.ReplyMessageCode, "2019") == 0)
                {
                    // Log the error to the FSMS failures folder
                    CommLogging.LogMalformedRequestResponse(transactionId, rawRequest, rawResponse);
                }
                throw new FsmsShippingException(xmlRequest.ReplyMessageCode,
                    xmlRequest.ReplyMessage, xmlRequest);
            }

            // Compared only when both ids are non-empty. A mismatch is always written to the
            // failure folder before throwing.
            if (!string.IsNullOrEmpty(xmlRequest.TransactionId) &&
                !string.IsNullOrEmpty(transactionId) &&
                xmlRequest.TransactionId != transactionId)
            {
                CommLogging.LogMalformedRequestResponse(transactionId, rawRequest, rawResponse, true);
                throw new CarrierModuleException("FSMS messages out of sync");
            }
        }

        /// <summary>
        /// Indicates whether the current exception for the given error code should be converted
        /// from the FSMS error type into a WeltaZo exception. Override this in derived
        /// classes to determine what error codes you want to convert.
        /// </summary>
        /// <param name="code">The FSMS error code being considered for conversion.</param>
        /// <returns><c>true</c> if the current exception should be converted to a WeltaZo exception,
        /// otherwise <c>false</c>.</returns>
        protected virtual bool ThrowConvertedException(string code)
        {
            // By default a code is converted exactly when it has a message key.
            return (ConvertErrorCodeToMessageKey(code) != null);
        }

        /// <summary>
        /// Four codes share one key. Every other code, including null or empty, returns null and so
        /// stays an FsmsShippingException unless a derived class overrides this method.
        /// </summary>
        protected virtual MessageKey ConvertErrorCodeToMessageKey(string code)
        {
            if (!string.IsNullOrEmpty(code))
            {
                switch (code)
                {
                    case "0193":
                    case "0454":
                    case "2170":
                    case "2213":
                        return MessageKeys.Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceAndDestination;
                    default:
                        break;
                }
            }

            return null;
        }

        public void Closing()
        {
            // The reply is discarded. Only a failure, raised as an exception by validation,
            // reaches the caller.
            FsmsReply closingRequest = new FsmsReply(_meterNumber);
    
            PostRequestSafe(closingRequest);
		}

        public PackageShippingReply CreateShipOpenOrderWithManionTracking(int shipmentId, Integration.DataObjects.Shipping.Shipment shipment, 
            Integration.DataObjects.Shipping.Package package)
        {
            // Only FsmsShippingException triggers cleanup. Communication errors propagate without
            // the shipment being deleted.
            try
            {
                return PostOpenShipMasterPackageRequest("YNYNNNNNN", shipmentId, shipment, package);

            }
            catch (FsmsShippingException exception)
            {
                //Try to delete the shipment
                try
                {
                    // Skip shipment alteration exceptions and the "don't print" exception which sends both a shipment error and an altered shipment exception.

                    if (exception.ErrorCode != null && !exception.ErrorCode.Equals("2121") && !exception.ErrorCode.Equals("2059"))
                        DeleteShipment(shipmentId);
                }
                catch { } //Throwing the original exception instead

                // Cleanup errors are swallowed, so the caller sees the original shipping
                // exception. A null error code also skips the delete.
                throw exception;
            }

		}

        /// <summary>
        /// On a shipping failure the tracking number from the failed reply, if any, is cancelled
        /// first. The order is then closed out, and both steps are skipped for the same two codes
        /// as above.
        /// </summary>
        public PackageShippingReply CreateShipCloseOrderWithManionTracking(int shipmentId, Integration.DataObjects.Shipping.Shipment shipment,
                        Integration.DataObjects.Shipping.Package package)
        {

            try
            {
                return PostOpenShipMasterPackageRequest("NNYYNNNNN", shipmentId, shipment, package);


            }
            catch (FsmsShippingException exception)
            {
                try //Try to cancel the package
                {
                    // Skip shipment alteration exceptions and the "don't print" exception which sends both a shipment error and an altered shipment exception.

                    if (exception.ErrorCode != null && !exception.ErrorCode.Equals("2121") && !exception.ErrorCode.Equals("2059"))
                    {
                        // The reply attached to the exception may be another type or null. In that
                        // case only the close-out runs.
                        var reply = exception.Reply as PackageShippingReply;
                        if (reply != null && !string.IsNullOrEmpty(reply.TrackingNumber))
                            CancelPackageAndTracking(reply.TrackingNumber);
                        
                        //Close out the package and the shipment
                        CreateShipCompOpenShipPackageCloseOrderRequest(shipmentId, shipment, package);
                    }
                }
                catch { } //Throwing the original exception instead

                throw exception;
            }

        }

        /// <summary>
        /// Takes the tracking number from the package's ship result. The cleanup above calls this
        /// overload, so for a package without a ship result the close-out does nothing.
        /// </summary>
        public void CreateShipCompOpenShipPackageCloseOrderRequest(int shipmentId, Integration.DataObjects.Shipping.Shipment shipment,
                       Integration.DataObjects.Shipping.Package package)
        {
           
            if (package.ShipResult == null || String.IsNullOrEmpty(package.ShipResult.TrackingNumber))
            {
                // Do not report an error if there is no tracking number.
                return;
            }

            CreateShipCompOpenShipPackageCloseOrderRequest(shipmentId, shipment, package, package.ShipResult.TrackingNumber);
		}

       public void CreateShipCompOpenShipPackageCloseOrderRequest(int shipmentId, Integration.DataObjects.Shipping.Shipment shipment,
                       Integration.DataObjects.Shipping.Package package, string trackingNumber)
        {
             // The requested service is cast with as, so an item that is not a SiteService reaches
             // FsmsSiteService as null.
             var requestedService = shipment.RequestedService.Item as Integration.DataObjects.Shipping.SiteService;
             var openShipIndex = GetOpenShipIndex(shipmentId);

             var packageId = new FsmsSiteService(shipment.ShipmentIdentifier.SiteName, requestedService);
                var request = new FsmsShipCompOpenShipPackageCloseOrderRequest(_meterNumber, openShipIndex, 
                    trackingNumber, packageId);

                PostRequestSafe(request);

		}

        private PackageShippingReply PostOpenShipMasterPackageRequest(string openShipFlags, int shipmentId, Integration.DataObjects.Shipping.Shipment shipment,
            Integration.DataObjects.Shipping.Package package)
        {
			// Turns the shipment id into the hexadecimal open-ship index and delegates.
			return PostOpenShipMasterPackageRequest(openShipFlags, GetOpenShipIndex(shipmentId), shipment, package);
		}

        private PackageShippingReply PostOpenShipMasterPackageRequest(string openShipFlags, string openShipIndex, Integration.DataObjects.Shipping.Shipment shipment,
            Integration.DataObjects.Shipping.Package package)
        {
            var request = new FsmsShipCompMasterOpenShipRequest(openShipFlags, openShipIndex, ServerInfo,
                _meterNumber, shipment, package);
        
           // The flags string serves as both the request flags and the log label. The package
           // number is logged as text.
           return PostRequestSafe(request, openShipFlags, shipment.ShipmentIdentifier.OrderNumber
               , package.PackageIdentifier.PackageNumber.ToString()
				) as PackageShippingReply;
		}

        /// <summary>
        /// There is no cleanup on failure. The log entry carries a fixed flag label and an empty
        /// package number.
        /// </summary>
        public PackageShippingReply CreateRemovePackageFromShipment(int shipmentId, Integration.DataObjects.Shipping.Shipment shipment,
            FsmsSiteService service)
        {
            FsmsShipCompRemovePackageRequest request = new FsmsShipCompRemovePackageRequest(
                    ServerInfo, _meterNumber,
                    GetOpenShipIndex(shipmentId), shipment, service);

            //Throwing the orginal exception back to the client if this post fails to remove the package.

            return PostRequestSafe(request,"NNYNNNNNY"
                , shipment.ShipmentIdentifier.OrderNumber,
                 String.Empty) as PackageShippingReply;
		}

        public PackageShippingReply CreateCommitClosePackageRequest(int shipmentId, Integration.DataObjects.Shipping.Shipment shipment,
			Integration.DataObjects.Shipping.Package package)
        {

            // Built before the try block, so an error while building the request is not followed
            // by a package delete.
            var request = new FsmsShipCompMasterOpenShipRequest("YYYNNNNNY",
                GetOpenShipIndex(shipmentId), ServerInfo, 
                _meterNumber, shipment, package);

            try
            {
                return PostRequestSafe(request,"YYYNNNNNY",shipment.ShipmentIdentifier.OrderNumber, 
                    package.PackageIdentifier.PackageNumber.ToString()) as PackageShippingReply;
            }
            catch (FsmsShippingException exception)
            {
                //Try to delete the package
                try
                {
                    // The delete is addressed by open-ship index. Any error from it is discarded
                    // in favour of the original exception.
                    DeletePackage(shipmentId, package.PackageIdentifier);
                }
                catch { } //Throwing the original exception instead
                
                throw exception;
            }
		}

        public PackageShippingReply CreateShipCompCloseMasterOpenShipPackageRequest(int shipmentId, Integration.DataObjects.Shipping.Shipment shipment,
            Integration.DataObjects.Shipping.Package package)
        {

            // Same commit-then-delete-on-failure pattern as the method above, with the
            // close-master request type.
            var request = new FsmsShipCompCloseMasterOpenShipPackageRequest("YYYNNNNNY",
                GetOpenShipIndex(shipmentId), ServerInfo, _meterNumber, shipment, package);

            try
            {
                return PostRequestSafe(request, "YYYNNNNNY", shipment.ShipmentIdentifier.OrderNumber,
                    package.PackageIdentifier.PackageNumber.ToString()) as PackageShippingReply;
            }
            catch (FsmsShippingException exception)
            {
                //try to delete the package
                try
                {
                    DeletePackage(shipmentId, package.PackageIdentifier);
                }
                catch { } //Throwing the original exception instead

                throw exception;
            }
		}

        public PackageShippingReply CreateOpenShipMasterCommitCloseOrderRequest(int shipmentId, Integration.DataObjects.Shipping.Shipment shipment,
            Integration.DataObjects.Shipping.Package package)
        {
            // Same pattern again, with the request variant that passes "037" to its base.
            var request = new FsmsOpenShipMasterCommitCloseOrderRequest("YYYNNNNNY", GetOpenShipIndex(shipmentId), ServerInfo,
                _meterNumber, shipment,
                package);

            try
            {
                return PostRequestSafe(request, "YYYNNNNNY", shipment.ShipmentIdentifier.OrderNumber,
                    package.PackageIdentifier.PackageNumber.ToString()) as PackageShippingReply;
            }
            catch (FsmsShippingException exception)
            {
                //Try to delete the package
                try
                {
                    DeletePackage(shipmentId, package.PackageIdentifier);
                }
                catch { } // Throwing the original exception instead

                throw exception;
            }
        }

        public void DeleteShipment(int shipmentId)
        {
            // Uses the same request type as DeletePackage, built from the meter number and
            // open-ship index.
            var request = new FsmsShipCompDeletePackageRequest(_meterNumber,
                GetOpenShipIndex(shipmentId));

            PostRequestSafe(request);
		}


		/// <summary>
		/// Removes a package by deallocating all tracking and package information. This method
		/// may fail if the remove operation is called on the first package. The only recourse
		/// shippers have is to delete the shipment (<see cref="DeleteShipment"/>).
		/// </summary>
		/// <param name="shipmentId"></param>
		public void DeletePackage(int shipmentId, Integration.DataObjects.Shipping.PackageIdentifier identifier)
		{
			// Converts the shipment id to its hexadecimal index and delegates.
			DeletePackage(GetOpenShipIndex(shipmentId), identifier);
		}
		
		/// <summary>
		/// Removes a package by deallocating all tracking and package information. This method
		/// may fail if the remove operation is called on the first package. The only recourse
		/// shippers have is to delete the shipment (<see cref="DeleteShipment"/>).
		/// </summary>
		/// <param name="openShipIndex"></param>
		public void DeletePackage(string openShipIndex, Integration.DataObjects.Shipping.PackageIdentifier identifier)
		{
			var request = new FsmsShipCompDeletePackageRequest(_meterNumber, openShipIndex);
            
            PostRequestSafe(request);
        }

		public void CancelPackageAndTracking(string trackingNumber)
		{
			// Addressed by tracking number alone, without an open-ship index.
			var request = new FsmsCancelPackageAndTrackingRequest(_meterNumber, trackingNumber);

            PostRequestSafe(request);
        }

		public string GetServiceTypes()
		{
            FsmsGetServiceTypesRequest request = new FsmsGetServiceTypesRequest(_meterNumber, true);

            // Returns the raw reply text as received, not a parsed list of services.
            FsmsGetServiceTypesReply reply = PostRequestSafe(request) as FsmsGetServiceTypesReply;

            return reply.RawMessage;
        }

		/// <summary>
		/// Country names are turned into codes through CountryCodeChecker. From the ship-from
		/// address only the country is sent. From the ship-to address the state, postal code and
		/// country are sent.
		/// </summary>
		public string GetDeliveryCommitment(Integration.DataObjects.Shipping.Address shipToAddress, Integration.DataObjects.Shipping.Address shipFromAddress, string serviceTypeCode)
		{
			//Addresses should already have been validated
            var shipToCountryCode = new WeltaZo.Integration.CountryCodeChecker(shipToAddress.CountryName).CountryCode;
            var shipFromCountryCode = new WeltaZo.Integration.CountryCodeChecker(shipFromAddress.CountryName).CountryCode;

            var request = new FsmsDeliveryCommitmentRequest(shipToAddress.State, shipToAddress.PostalCode, shipToCountryCode,
                shipFromCountryCode, _meterNumber, serviceTypeCode);

            FsmsDeliveryCommitmentReply reply = PostRequestSafe(request) as FsmsDeliveryCommitmentReply;

            return reply.DeliveryDate;
        }

		public Integration.DataObjects.Rating.PackageRate GetRate(
			Integration.DataObjects.Rating.AccountIdentifier accountIdentifier,
			Integration.DataObjects.Shipping.Address addressFrom, Integration.DataObjects.Shipping.SiteService service,
			Integration.DataObjects.Shipping.Address addressTo, Integration.DataObjects.Shipping.Package package, DateTime shipDate, RateResultType result)
		{
			//Return value without declared value information (not provided)
			return GetRate(accountIdentifier, addressFrom, service, addressTo, package, shipDate, result, 0, false);
		}

		public Integration.DataObjects.Rating.PackageRate GetRate(
			Integration.DataObjects.Rating.AccountIdentifier accountIdentifier,
			Integration.DataObjects.Shipping.Address addressFrom, Integration.DataObjects.Shipping.SiteService service,
			Integration.DataObjects.Shipping.Address addressTo, Integration.DataObjects.Shipping.Package package, DateTime shipDate, RateResultType result,
			decimal declaredValue, bool isResidential)
		{
			var shipFrom = Integration.DataObjects.Rating.RateWorkspace.Convert(addressFrom);

			var fsmsShipTo = Integration.DataObjects.Rating.RateWorkspace.Convert(addressTo);

			// Can only turn the flag on. With false, whatever the conversion produced is kept.
			if (isResidential)
				fsmsShipTo.IsResidential = true;

			var fsmsPackage = Integration.DataObjects.Rating.RateWorkspace.Convert(package);

			// A zero or negative amount leaves the converted package's declared value unchanged.
			if (declaredValue > 0)
				fsmsPackage.DeclaredValue = declaredValue;
			
			return GetRate(accountIdentifier, shipFrom, service, fsmsShipTo, fsmsPackage, shipDate, result);

		}

		public Integration.DataObjects.Rating.PackageRate GetRate(
			Integration.DataObjects.Rating.AccountIdentifier accountIdentifier,
			Integration.DataObjects.Rating.AddressInfo addressFrom, Integration.DataObjects.Shipping.SiteService service,
			Integration.DataObjects.Rating.AddressInfo addressTo, Integration.DataObjects.Rating.PackageInfo packageInfo, DateTime shipDate, RateResultType result)
		{
			// Delegates with setServiceLevelForGround true, so ground services take their service
			// level from the reply.
			return GetRate(accountIdentifier, addressFrom, service, addressTo, packageInfo, shipDate, result, true);
		}

		public Integration.DataObjects.Rating.PackageRate GetRate(
			Integration.DataObjects.Rating.AccountIdentifier accountIdentifier,
			Integration.DataObjects.Rating.AddressInfo addressFrom, Integration.DataObjects.Shipping.SiteService service,
			Integration.DataObjects.Rating.AddressInfo addressTo, Integration.DataObjects.Rating.PackageInfo packageInfo, DateTime shipDate, RateResultType result, bool setServiceLevelForGround)
		{
			var rateRequest = new FsmsRateRequest(_meterNumber, accountIdentifier.SiteName, addressFrom, service, addressTo, packageInfo, shipDate);

            var reply = PostRequestSafe(rateRequest) as PackageRateReply;

			// The first conversion uses the caller's service object. The SmartPost check below
			// uses the FsmsSiteService wrapper built from it.
			var rate = FsmsHelpers.Convert(
                accountIdentifier, service, packageInfo, shipDate, reply, result, setServiceLevelForGround);

			var fsmsService = new FsmsSiteService(accountIdentifier.SiteName, service);

			/*Check for SmartPost and get rate. Even if the package is not sp , rate will come back as zero that's why
			 * second check is performed.
			 */
			if (fsmsService.IsSmartPost && rate.NegRate == 0)
			{
                // A second, SmartPost-specific request is sent only when the first negotiated rate
                // came back as 0. Its converted result replaces the first one, even if it is also
                // zero.
                var rateSmartPostRequest = new FsmsSmartPostRateRequest(
                    _meterNumber, accountIdentifier.SiteName, addressFrom, fsmsService, addressTo, packageInfo, shipDate);

                reply = PostRequestSafe(rateSmartPostRequest) as PackageRateReply;

				return FsmsHelpers.Convert(accountIdentifier, service, packageInfo, shipDate,
					reply, result, setServiceLevelForGround);

			}

			return rate;
		}

        #region Private Functions
        internal int CreateOutBoardLabelAndGetIndex()
		{
            FsmsCreateOutBoardLabelAndIndexRequest request = new FsmsCreateOutBoardLabelAndIndexRequest(_meterNumber);

            OutboundReply reply = PostRequestSafe(request) as OutboundReply;

            // The index is whatever OutboundReply parsed from the reply. It is 0 if the field was
            // absent.
            return reply.OutBoardIndex;
		}

        /// <summary>
        /// Lower-case hexadecimal without padding. For example, 255 gives "ff" and 4096 gives
        /// "1000"; a negative id gives two's-complement digits, so -1 gives "ffffffff".
        /// </summary>
        private static string GetOpenShipIndex(int shipmentId)
        {
                return shipmentId.ToString("x");
        }

        #endregion
        #region Properties

        /// <summary>
        /// Certification always forces logging. Otherwise the app setting is read on every access.
        /// </summary>
        protected bool LogAllMessages
        {
            get
            {
                if (IsCertified)  //If certification, include all messages
                    return true;

                string logSetting = ConfigurationManager.AppSettings["LogFsmsMessages"];

                bool logMessages;

                if (!String.IsNullOrEmpty(logSetting))
                {
                    // Boolean.TryParse accepts "true" or "false" in any letter case. Values such
                    // as "1" or "yes" fail to parse and mean false.
                    if (Boolean.TryParse(logSetting, out logMessages))
                    {
                        return logMessages;
                    }
                }

                //LogFsmsMessages is not present in the config file or not parseable to a bool value
                return false;
            }
           
        }

        //To get the value of the Fedex certification in the digshipconfig
        private Boolean? _isCertified = null;
        /// <summary>
        /// Read from configuration once and cached in _isCertified for the life of this instance.
        /// The first entry whose abbreviation matches "FDX", ignoring case, decides. A missing or
        /// disabled entry gives false.
        /// </summary>
        protected Boolean IsCertified
        {
            get
            {
                if (_isCertified == null)
                {
                    //If no info is returned, the default is false
                    CertificationInfo certinfo = WeltaZoConfig.GetCertificationInfo()
                        .Where(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();

                    if (certinfo != null && certinfo.Enabled)
                    {
                        _isCertified = true;
                    }
                    else
                    {
                        _isCertified = false;
                    }
                }

                return _isCertified.Value;
            }
        }
        #endregion

    }
}
