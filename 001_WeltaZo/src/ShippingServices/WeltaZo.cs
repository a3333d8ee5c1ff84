using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security;
using System.Text;
using System.Xml.Serialization;
using System.IO.Compression;
using System.Data;
using System.Net.Http;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.PluginManagement;
#endif
using WeltaZo.Integration.Service.Server.Helpers;
using App.Shipping.Support;

namespace ShippingServices
{
    /// <summary>
    /// A thin facade over one carrier module: each call asks the module for a fresh worker or
    /// repository and forwards to it.
    /// </summary>
    internal class CarrierModuleService
    {
        #region Constructors
        private readonly ICarrierModule _module;

        public CarrierModuleService(ICarrierModule module)
        {
            _module = module;
        }
        #endregion

        #region Package Methods
        public void ProcessShipment(WeltaZo.Core.Shipment shipment)
        {
            _module.GetShipmentProcessor().Process(shipment);
        }

        public void ProcessPackage(WeltaZo.Core.Shipment shipment, int packageNumber)
        {
            _module.GetPackageProcessor().Process(shipment, packageNumber);
        }

        public void ShipPackage(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            _module.GetPackageShipper(shipment, package).Execute();
        }

        public void ShipShipment(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.ShipShipmentBehavior behavior)
        {
            _module.GetShipmentShipper(shipment).Execute(behavior);
        }

        /// <summary>
        /// The account is looked up through the module's repository. With the base CarrierModule
        /// this throws NotSupportedException, so closing an account needs a module that overrides
        /// GetAccountRepository.
        /// </summary>
        public string CloseAccount(WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier identifier)
        {
            var account = _module.GetAccountRepository().FindAccount(identifier.SiteName, identifier.CarrierAbbreviation, identifier.SiteAccountName, identifier.SiteAccountNumber);

            return _module.GetCloseProcessor().CloseAccount(account);
        }

        public string CloseAccountBatch(int subsetId, WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier identifier)
        {
            var account = _module.GetAccountRepository().FindAccount(identifier.SiteName, identifier.CarrierAbbreviation, identifier.SiteAccountName, identifier.SiteAccountNumber);

            return _module.GetCloseProcessor().CloseAccountBatch(subsetId, account);
        }

        /// <summary>
        /// Nothing is sent when transmit is false, but the account lookup and transmitter creation
        /// still run first. transmitExisting is not used here.
        /// </summary>
        public void TransmitClose(WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier identifier, string closeNumber, bool transmit, bool transmitExisting)
        {
            var account = _module.GetAccountRepository().FindAccount(identifier.SiteName, identifier.CarrierAbbreviation, identifier.SiteAccountName, identifier.SiteAccountNumber);

            // The transmitter is built from the module's SiteName, so SiteName must be set on the
            // module before this call.
            var module = _module.GetCloseTransmitter();
            if (transmit)
            {
                module.Transmit(account, closeNumber);
            }
        }

        public IEnumerable<CloseCarrierDocument> GetCloseDocuments(WeltaZo.Integration.DataObjects.Shipping.GetCloseDocumentsRequest closeDocumentsRequest)
        {
            return _module.GetCloseDocumentProvider().GetCloseDocuments(closeDocumentsRequest);
        }

        public AccountManagerBase GetAccountRepository()
        {
            return _module.GetAccountRepository();
        }

        public Lookups.LookupResponse GetLookup(Lookups.LookupContext context)
        {
            return _module.GetLookup(context);
        }

        public qg.rh cT(qg.qZ context)
        {
            return _module.cT(context);
        }

        #region Account Utilities

        /// <summary>
        /// The management identifier is copied field by field into a shipping AccountIdentifier,
        /// because the module's account methods take the shipping type. The three methods below
        /// repeat this mapping.
        /// </summary>
        public void InitializeAccount(WeltaZo.Integration.DataObjects.Management.CarrierAccountIdentifier account, bool reset)
        {
            var identifier = new AccountIdentifier
            {
                CarrierAbbreviation = account.CarrierAbbreviation,
                SiteAccountNumber = account.SiteAccountNumber,
                SiteAccountName = account.SiteAccountName,
                SiteName = account.SiteName
            };
            _module.InitializeAccount(identifier, reset);
        }

        public AccountInitializationStatus GetAccountInitializationStatus(WeltaZo.Integration.DataObjects.Management.CarrierAccountIdentifier account)
        {
            var identifier = new AccountIdentifier
            {
                CarrierAbbreviation = account.CarrierAbbreviation,
                SiteAccountNumber = account.SiteAccountNumber,
                SiteAccountName = account.SiteAccountName,
                SiteName = account.SiteName
            };
            return _module.GetAccountInitializationStatus(identifier);
        }

        public MessageProperties[] GetAccountMessages(WeltaZo.Integration.DataObjects.Management.CarrierAccountIdentifier account)
        {
            var identifier = new AccountIdentifier
            {
                CarrierAbbreviation = account.CarrierAbbreviation,
                SiteAccountNumber = account.SiteAccountNumber,
                SiteAccountName = account.SiteAccountName,
                SiteName = account.SiteName
            };
            return _module.GetAccountMessages(identifier);
        }

        public void AcknowledgeAccountMessage(WeltaZo.Integration.DataObjects.Management.CarrierAccountIdentifier account, string messageType, string messageKey)
        {
            var identifier = new AccountIdentifier
            {
                CarrierAbbreviation = account.CarrierAbbreviation,
                SiteAccountNumber = account.SiteAccountNumber,
                SiteAccountName = account.SiteAccountName,
                SiteName = account.SiteName
            };
            _module.AcknowledgeAccountMessage(identifier, messageType, messageKey);
        }
        #endregion

        #region Label Utilities
        public PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, LabelType labelType)
        {
            return _module.GetPackageLabel(shipment, package, labelType);
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// The base module provides defaults that do nothing or return empty results. Carrier-specific
    /// modules override the virtual members they support.
    /// </summary>
    internal class CarrierModule : ICarrierModule
    {
        public virtual ShipmentShipper GetShipmentShipper(WeltaZo.Core.Shipment shipment)
        {
            return new StandardShipmentShipper(shipment);
        }

        public virtual PackageShipper GetPackageShipper(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            return new StandardPackageShipper(shipment, package);
        }

        public virtual ShipmentProcessor GetShipmentProcessor()
        {
            return new StandardShipmentProcessor();
        }

        public virtual PackageProcessor GetPackageProcessor()
        {
            return new StandardPackageProcessor();
        }

        public virtual CloseProcessor GetCloseProcessor()
        {
            return new DS.StandardCloseProcessor();
        }
        
        public virtual CloseTransmitter GetCloseTransmitter()
        {
            return new DS.StandardCloseTransmitter(SiteName);
        }


        public virtual CloseDocumentProvider GetCloseDocumentProvider()
        {
            return new DS.StandardCloseDocumentProvider();
        }

        #region Helper Methods
        /// <summary>
        /// The base module has no account repository, and every CarrierModuleService close path
        /// goes through this call.
        /// </summary>
        public virtual AccountManagerBase GetAccountRepository()
        {
            throw new NotSupportedException();
        }

        public virtual Lookups.LookupResponse GetLookup(Lookups.LookupContext context)
        {
            return new Lookups.LookupResponse();
        }

        /// <summary>
        /// The carrier's own validation rules for a shipment or package; the base module has none.
        /// </summary>
        public virtual qg.rh cT(qg.qZ context)
        {
            return null;
        }

        public virtual PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, LabelType labelType)
        {
            return new PackageLabel();
        }

        public virtual void InitializeAccount(AccountIdentifier account, bool reset)
        {

        }

        /// <summary>
        /// A module that does not override this reports every account as failed to initialize.
        /// </summary>
        public virtual AccountInitializationStatus GetAccountInitializationStatus(AccountIdentifier account)
        {
            return AccountInitializationStatus.FailedToInitialize;
        }

        /// <summary>
        /// This returns an empty array rather than null, so callers can enumerate it without
        /// checking.
        /// </summary>
        public virtual MessageProperties[] GetAccountMessages(AccountIdentifier account)
        {
            return new MessageProperties[0];
        }

        public virtual void AcknowledgeAccountMessage(AccountIdentifier account, string messageType, string messageKey)
        {

        }


        /// <summary>
        /// The label is marked Base64 while its bytes come straight from the buffer text, so the
        /// buffer is expected to hold Base64 text already.
        /// </summary>
        protected virtual PackageLabel CreatePackageLabel(PackageIdentifier identifier, string buffer)
        {
            var label = new PackageLabel
            {
                Encoding = LabelEncoding.Base64,
                PackageIdentifier = identifier,
                Label = GetLabelBytes(buffer)
            };

            return label;
        }

        private byte[] GetLabelBytes(string buffer)
        {
            // A null, empty or all-whitespace buffer gives an empty label rather than an
            // exception, so callers can always build a label even when the carrier returned
            // nothing.
            if (string.IsNullOrWhiteSpace(buffer)) { return new byte[0]; }

            // Newlines (0x0A) and carriage returns (0x0D) are dropped from the Encoding.Default
            // bytes before conversion, so a multi-line buffer becomes one run of bytes. Characters
            // with no ASCII form come out as the ASCII replacement character, so the label holds
            // only 7-bit bytes.
            return Encoding.Convert(Encoding.Default, Encoding.ASCII, Encoding.Default.GetBytes(buffer).Where(b => b != 0x0a && b != 0x0d).ToArray());
        }
        #endregion

        #region Properties
        public string SiteName
        {
            get { return siteName; }
            set { siteName = value; }
        }
        private string siteName;

        public string CarrierName
        {
            get { return carrierName; }
            set { carrierName = value; }
        }
        private string carrierName;

        public DirectoryInfo WorkingDirectory
        {
            get { return workingDirectory; }
            set { workingDirectory = value; }
        }
        private DirectoryInfo workingDirectory;
        #endregion
    }

    /// <summary>
    /// A static-only service: the private constructor prevents instances, and all state lives in
    /// persistence and the data access objects.
    /// </summary>
    internal sealed class CloseService
    {
        #region Constructors
        static CloseService() { }
        private CloseService() { }
        #endregion

        #region Batch
        public static CloseCarrierResponse CloseByReference(string siteName, string carrierAbbreviation, CloseCarrierReferenceField referenceField, string referenceValue, string closeReference1, string closeReference2)
        {
            // Only CloseReference is accepted as the reference field; any other value fails before
            // any argument is checked or any batch is created.
            if (referenceField != CloseCarrierReferenceField.CloseReference)
            {
                throw new NotSupportedException("CloseCarrierReferenceField " + referenceField.ToString());
            }

            if (String.IsNullOrEmpty(siteName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }

            if (String.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            if (String.IsNullOrEmpty(referenceValue))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ReferenceValue");
            }

            var accounts = new List<CloseAccountResponse>();
            // The batch is created before the try block, so a failure in CoordinateBatch leaves no
            // batch to mark as "Error".
            var id = SqlCloseHelper.CreateCloseSubsetRequest(siteName, carrierAbbreviation, "Reference", referenceValue, closeReference1, closeReference2);

            try
            {
                foreach (var account in SqlCloseHelper.GetCloseAccounts(id, siteName, carrierAbbreviation, referenceValue))
                {
                    var close = CloseAccountBatch(id, account);

                    // Only a close number that parses as an integer gets the close references
                    // written back. The "0" that CloseAccountBatch sets for "no results" still
                    // parses, so those accounts are updated too.
                    int? closeNumber = ShipmentHelpers.ParseInt(close.CloseNumber);
                    if (closeNumber.HasValue)
                    {
                        SqlCloseHelper.UpdateCloseSummary(account.SiteName, account.CarrierAbbreviation, account.SiteAccountNumber, closeNumber.Value, closeReference1, closeReference2);
                    }
                    accounts.Add(close);
                }

                // FinalizeBatch runs only after every account in the batch has been attempted, and
                // before the batch gets its final status.
                SqlCloseHelper.UpdateCloseAccountSubset(id);

                // The batch is marked "Error" if any account's shipping response has Result false,
                // even when the others closed. A response with no AccountResponse or no
                // ShippingResponse does not count as a failure.
                if (accounts != null && accounts.Any(x => x.AccountResponse != null && x.AccountResponse.ShippingResponse != null && !x.AccountResponse.ShippingResponse.Result))
                {
                    SqlCloseHelper.UpdateCloseAccountSubsetLog(id, "Error");
                }
                else
                {
                    SqlCloseHelper.UpdateCloseAccountSubsetLog(id, "Complete");
                }

                return new CloseCarrierResponse
                {
                    CloseAccountResponses = accounts.ToArray()
                };
            }
            catch
            {
                // Both batch calls sit in their own try so that a failure while recording the
                // error cannot hide the original exception, which the bare throw below rethrows
                // with its stack intact.
                try
                {
                    // On failure the status is set before the batch is finalized, the reverse of
                    // the success path, where FinalizeBatch runs before CompleteBatch.
                    SqlCloseHelper.UpdateCloseAccountSubsetLog(id, "Error");
                    SqlCloseHelper.UpdateCloseAccountSubset(id);
                }
                catch { } //No op - this is an error handling condition

                throw;
            }
        }
        #endregion

        #region Account
        public static CloseCarrierResponse CloseByTrackingNumbers(string siteName, string carrierAbbreviation, IEnumerable<string> trackingNumbers, CloseCarrierTrackingNumbersMode mode, string closeReference1, string closeReference2)
        {
            if (String.IsNullOrEmpty(siteName))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteName");
            }

            if (String.IsNullOrEmpty(carrierAbbreviation))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "CarrierAbbreviation");
            }

            // Count() walks the whole sequence. A lazy sequence is therefore enumerated here and
            // again inside GetSingleBatch.
            if (trackingNumbers == null || trackingNumbers.Count() == 0)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required,  "TrackingNumbers");
            }

            var accounts = new List<CloseAccountResponse>();
            int id;
            // GetSingleBatch sets id through its out parameter, and id is used after the loop to
            // complete the batch. That holds even when no accounts come back.
            foreach(var account in SqlCloseHelper.CreateCloseSubsetFromTrackingNumbers(siteName, carrierAbbreviation, mode, closeReference1, closeReference2, trackingNumbers, out id))
            {
                var close = CloseAccountBatch(id, account);

                int? closeNumber = ShipmentHelpers.ParseInt(close.CloseNumber);
                if (closeNumber.HasValue)
                {
                    // Unlike CloseByReference, the close references are written only when at least
                    // one of them is non-empty.
                    if (!String.IsNullOrEmpty(closeReference1) || !String.IsNullOrEmpty(closeReference2))
                    {
                        SqlCloseHelper.UpdateCloseSummary(account.SiteName, account.CarrierAbbreviation, account.SiteAccountNumber, closeNumber.Value, closeReference1, closeReference2);
                    }
                }
                accounts.Add(close);
            }

            // The batch status is set once, after all accounts are processed. No FinalizeBatch
            // call is made here, and no catch block marks the batch "Error" if an exception
            // escapes.
            if (accounts != null && accounts.Any(x => x.AccountResponse != null && x.AccountResponse.ShippingResponse != null && !x.AccountResponse.ShippingResponse.Result))
            {
                SqlCloseHelper.UpdateCloseAccountSubsetLog(id, "Error");
            }
            else
            {
                SqlCloseHelper.UpdateCloseAccountSubsetLog(id, "Complete");
            }        

            // When no account was closed, the caller still gets one response: close number "0",
            // the site and carrier only, and a success carrying the "no results" message.
            if (accounts.Count() == 0)
            {
                return new CloseCarrierResponse()
                {
                    CloseAccountResponses = new CloseAccountResponse[] 
                    { 
                        new CloseAccountResponse()
                        {
                            CloseNumber = "0",
                            AccountResponse = new AccountResponse()
                            {
                                AccountIdentifier = new AccountIdentifier() { SiteName = siteName, CarrierAbbreviation = carrierAbbreviation},
                                ShippingResponse = ShippingResponseBuilder.GetSuccess(MessageManager.GetMessage(MessageKeys.Feedback.SuccessNoResults))
                            }
                        } 
                    }
                };
            }

            return new CloseCarrierResponse()
            {
                CloseAccountResponses = accounts.ToArray()
            };
        }

        /// <summary>
        /// This never throws for a carrier-side failure. A WeltaZoException becomes a fault
        /// inside the returned response, so batch callers keep going with the other accounts. Other
        /// exception types still propagate.
        /// </summary>
        public static CloseAccountResponse CloseAccountBatch(int subsetId, AccountIdentifier identifier)
        {
            if (identifier == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "AccountIdentifier");
            }

            CloseAccountResponse response = new CloseAccountResponse();
            response.AccountResponse = new AccountResponse()
            {
                AccountIdentifier = identifier,
                ShippingResponse = ShippingResponseBuilder.GetSuccess()
            };

            try
            {
                response.CloseNumber = CarrierServiceFactory.CreateCarrier(identifier.SiteName, identifier.CarrierAbbreviation).CloseAccountBatch(subsetId, identifier);

                // An empty or null close number from the data access means nothing was closed. It
                // is reported as "0" with a success "no results" message, not as a fault.
                if (String.IsNullOrEmpty(response.CloseNumber))
                {
                    response.CloseNumber = "0";
                    response.AccountResponse.ShippingResponse = ShippingResponseBuilder.GetSuccess(MessageManager.GetMessage(MessageKeys.Feedback.SuccessNoResults));
                }
            }
            catch (WeltaZoException exc)
            {
                response.AccountResponse.ShippingResponse = ShippingResponseBuilder.GetFaultResponse(exc);
            }

            return response;
        }

        /// <summary>
        /// Accounts are closed one by one. Each failure is recorded in its own response, so one
        /// failing account does not stop the rest.
        /// </summary>
        public static CloseCarrierResponse CloseAllAccounts(string siteName, string carrierAbbreviation)
        {
            var close = new List<CloseAccountResponse>();

            var accounts = at.dD.dK.eA(siteName).GetSiteAccountIdentifier(carrierAbbreviation);
            foreach (var account in accounts)
            {
                close.Add(CloseAccount(account));
            }

            return new CloseCarrierResponse()
            {
                CloseAccountResponses = close.ToArray()
            };
        }

        public static CloseAccountResponse CloseAccount(AccountIdentifier identifier)
        {
            if (identifier == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "AccountIdentifier");
            }

            CloseAccountResponse response = new CloseAccountResponse()
            {
                AccountResponse = new AccountResponse()
                {
                    AccountIdentifier = identifier,
                    ShippingResponse = ShippingResponseBuilder.GetSuccess()
                }
            };

            try
            {
                // The account is resolved first, so an unknown identifier comes back as a NotFound
                // fault in the response rather than reaching the close data access.
                var account = at.dD.dK.eA(identifier.SiteName).GetAccount(identifier);
                if (account == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Account");
                }

                // The data access is chosen by the resolved account's site and carrier, but it is
                // handed the caller's identifier.
                response.CloseNumber = CarrierServiceFactory.CreateCarrier(account.SiteName, account.CarrierAbbreviation).CloseAccount(identifier);
                if (String.IsNullOrEmpty(response.CloseNumber))
                {
                    response.CloseNumber = "0";
                    response.AccountResponse.ShippingResponse = ShippingResponseBuilder.GetSuccess(MessageManager.GetMessage(MessageKeys.Feedback.SuccessNoResults));
                }
            }
            catch (WeltaZoException exc)
            {
                response.AccountResponse.ShippingResponse = ShippingResponseBuilder.GetFaultResponse(exc);
            }


            return response;
        }
        #endregion

        #region Close Services
        /// <summary>
        /// Validation here throws faults through CreateFault, not the exceptions that the batch
        /// methods create.
        /// </summary>
        public static void TransmitClose(ClosedAccount close, bool sendCloseDataToCarrier, bool sendExisting)
        {
            if (close.AccountIdentifier == null)
            {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "AccountIdentifier");
            }

            if (string.IsNullOrEmpty(close.CloseNumber))
            {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "CloseNumber");
            }

            CarrierServiceFactory.CreateCarrier(close.AccountIdentifier.SiteName, close.AccountIdentifier.CarrierAbbreviation).TransmitClose(close.AccountIdentifier, close.CloseNumber, sendCloseDataToCarrier, sendExisting);
        }

        public static List<ClosedAccount> GetClosedAccounts(AccountIdentifier identifier, DateFilter dates)
        {
            if (identifier == null)
            {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "AccountIdentifier");
            }

            if (dates == null)
            {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "DateFilter");
            }

            return rN.xV.dB(identifier, dates);
        }

        /// <summary>
        /// Only the site name is required. The other filters pass through to the query as given,
        /// including null or empty values.
        /// </summary>
        public static List<CloseSummary> GetCloseSummaries(string siteName, string carrierAbbreviation, string accountNumber, string closeNumber, DateTime? closeDate, CloseSummaryTransmitStatus transmitStatus)
        {
            if (string.IsNullOrEmpty(siteName))
            {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Site Name");
            }

            return rN.xV.dC(siteName, carrierAbbreviation, accountNumber, closeNumber, closeDate, transmitStatus);
        }

        public static IEnumerable<CloseCarrierDocument> GetCloseDocuments(GetCloseDocumentsRequest request)
        {
            if (request == null)
            {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Close Document Request");
            }

            if (string.IsNullOrEmpty(request.SiteName))
            {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Site Name");
            }

            if (string.IsNullOrEmpty(request.CarrierAbbreviation))
            {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Carrier Abbreviation");
            }

            if (string.IsNullOrEmpty(request.AccountNumber))
            {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Account Number");
            }

            if (string.IsNullOrEmpty(request.CloseNumber))
            {
                throw ShipmentHelpers.CreateFault(MessageKeys.Exceptions.Parameters.Required, "Close Number");
            }

            return CarrierServiceFactory.CreateCarrier(request.SiteName, request.CarrierAbbreviation).GetCloseDocuments(request);
        }
        #endregion
    }
}
