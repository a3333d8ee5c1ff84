/*
 * Connects the DALSALOR carrier to the shipping framework. The factory overrides hand out
 * processors, a label builder, a service catalog, a rule engine and rate and tracking providers,
 * while the rest of the class drives account commissioning and host messages through the link
 * client. Commissioning and message handling share static state in DalsalorLinkState.Commission,
 * which holds the mailbox credentials: a master commission stores them, and later child
 * commissions, host-message polling and Send requests read them back. Message keys are query
 * strings parsed with HttpUtility, and their Type field routes each request. After a state change,
 * most paths rewrite the site's cached account properties through the RefreshAccount helpers so
 * the new status becomes visible.
 */
using WeltaZo.Carriers.Dalsalor.Labels;
using WeltaZo.Carriers.Dalsalor.Link;
using WeltaZo.Carriers.Dalsalor.Rules;
using WeltaZo.Das;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Modules;
using WeltaZo.Rating;
using WeltaZo.RuleEngines;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using Shipment = WeltaZo.Core.Shipment;

namespace WeltaZo.Carriers.Dalsalor
{
    /// <summary>
    /// Carrier module that builds the DALSALOR processors, labels and rate providers, and drives
    /// commissioning and host-message handling through the link client.
    /// </summary>
    internal class DalsalorCarrierModule : CarrierModuleBase
    {
        /// <summary>
        /// Each call builds a new DalsalorPackageProcessor bound to the given shipment and package,
        /// and nothing is cached between calls.
        /// </summary>
        public override PackageProcessor CreatePackageProcessor(Shipment shipment, Package package)
        {
            PackageProcessor packageProcessor =
                new DalsalorPackageProcessor(shipment, package);
            return packageProcessor;
        }

        public override ShipmentProcessor CreateShipmentProcessor(Shipment shipment)
        {
            ShipmentProcessor shipmentProcessor
            = new DalsalorShipmentProcessor
           (shipment);
            return shipmentProcessor;
        }

        public override ServiceCatalog CreateServiceCatalog()
        {
            return new DalsalorServiceCatalog();
        }

        /// <summary>
        /// Packs the four key parts into a PackageIdentifier and hands it to the identifier
        /// overload, which loads the shipment itself.
        /// </summary>
        public PackageLabel GetPackageLabel(string siteName, string orderNumber, string shipmentNumber, int packageNumber, LabelType labelType)
        {
            PackageIdentifier identifier =
                new PackageIdentifier
            {
                SiteName=siteName,
                OrderNumber=orderNumber,
                ShipmentNumber=shipmentNumber,
                PackageNumber=packageNumber
            };
            return GetPackageLabel(identifier, labelType);
        }

        public PackageLabel GetPackageLabel(PackageIdentifier identifier, LabelType labelType)
        {
            // The shipment is looked up in ShipmentRepository by identifier, and its package is
            // picked by the identifier's PackageNumber before the label is built.
            Shipment shipment = ShipmentRepository.GetShipment(identifier);
            Package package = shipment.GetPackage(identifier.PackageNumber);
            return this.GetPackageLabel(shipment, package, labelType);
        }

        public override PackageLabel GetPackageLabel(Shipment shipment, Package package, LabelType labelType)
        {
            // The builder derives the label data from the shipment info, the package and the label
            // type. The base class's CreatePackageLabel then wraps that data in a PackageLabel
            // keyed by the package identifier.
            DalsalorLabelBuilder labelBuilder
                = new DalsalorLabelBuilder
               (
                    shipment.ShipmentInfo,
                    package, 
                    labelType);
            PackageLabel packageLabel =
                CreatePackageLabel(package.PackageIdentifier, labelBuilder.LabelData);
            // CreatePackageLabel may return null. Only a non-null label gets the package attached,
            // and a null result is passed back to the caller unchanged.
            if (packageLabel != null)
            {
                packageLabel.Package = package;
            }
            return packageLabel;
        }

        public override AccountSetup CreateAccountSetup()
        {
            return new DalsalorAccountSetup();
        }

        public override RuleEngine CreateRuleEngine(RuleEngineContext context)
        {
            RuleEngine ruleEngine = new DalsalorRuleEngine(context);
            return ruleEngine;
        }

        public override RateProvider CreateRateProvider()
        {
            // The provider receives the module's current CarrierAbbreviation. CommissionAccount
            // and GetMessages fill that value in only when it is empty, so it may still be unset
            // at this point.
            DalsalorRateProvider rateProvider
                = new DalsalorRateProvider(CarrierAbbreviation);
            return rateProvider;
        }

        public override TrackingProvider CreateTrackingProvider()
        {
            return new DalsalorTrackingProvider();
        }

        /// <summary>
        /// With reset set, this clears the link state and every DALSALOR account on the site. Otherwise
        /// it commissions one account: as a child when a master mailbox already exists, else as the
        /// master.
        /// </summary>
        public override void CommissionAccount(AccountIdentifier identifier, bool reset)
        {
            // The abbreviation is copied from the identifier only when empty, so a value already
            // held by the module wins.
            if (string.IsNullOrEmpty(CarrierAbbreviation))
            {
                CarrierAbbreviation = identifier.CarrierAbbreviation;
            }
            // A single link client serves both branches, and its settings come from the static
            // DalsalorHostMessageProcessor.Settings.
            DalsalorLinkClient linkClient = new DalsalorLinkClient(DalsalorHostMessageProcessor.Settings);
            if (reset)
            {
                // Reset runs in this order: the link client first, then the shared commission
                // state, then each account's stored properties.
                linkClient.Reset();
                DalsalorLinkState.Commission.Reset();
                IEnumerable<Account> enumerable = SiteManager.Instance.GetSite(identifier.SiteName).GetAccounts(new AccountFilterParameter[]
                    {
                        new AccountFilterParameter
                        {
                            // Accounts are filtered by the literal "DALSALOR", not by
                            // CarrierAbbreviation, so a reset touches DALSALOR accounts whatever
                            // abbreviation this module holds.
                            AccountFilterAttribute = AccountFilterAttribute.CarrierAbbreviation,
                            AccountFilterValue = "DALSALOR"
                        }
                    });
                // When GetAccounts returns null, the reset ends with no account touched. Otherwise
                // each account whose properties item is a DalsalorAccountProperties is cleared,
                // marked "Reset" and given book number "000000"; other accounts are skipped.
                if (enumerable != null)
                {
                    foreach (Account account in enumerable)
                    {
                        if (account.AccountProperties != null && account.AccountProperties.Item != null)
                        {
                            DalsalorAccountProperties dalsalorAccountProperties = account.AccountProperties.Item as DalsalorAccountProperties;
                            if (dalsalorAccountProperties != null)
                            {
                                // Clear runs before the two assignments so that the Reset status
                                // and the zeroed book number are what remain stored.
                                DalsalorAccountPropertiesHelper.Clear(dalsalorAccountProperties);
                                dalsalorAccountProperties.CommissionStatus = "Reset";
                                dalsalorAccountProperties.BookNumberCurrent = "000000";
                            }
                        }
                    }
                    return;
                }
            }
            else
            {
                Site site = SiteManager.Instance.GetSite(identifier.SiteName);
                // This starts as the identifier's number but is overwritten below with the shipper
                // number from the account properties, and that shipper number is what the link
                // client receives.
                string siteAccountNumber = identifier.SiteAccountNumber;
                Address siteAddress = site.Address;
                // An unrecognised site country name falls back to the "United States" entry, so
                // that an IsoAlpha2 code is available for the link calls.
                Country country = CountryCatalog.GetCountry(siteAddress.CountryName);
                if (country == null)
                {
                    country = CountryCatalog.GetCountry("United States");
                }
                Account account2 = site.FindAccount(identifier);
                // Commissioning requires an account whose properties item is a
                // DalsalorAccountProperties, because the shipper number is read from it. Anything else
                // throws.
                if (account2 == null || account2.AccountProperties == null || account2.AccountProperties.Item == null || !(account2.AccountProperties.Item is DalsalorAccountProperties))
                {
                    throw new CarrierModuleException("Unable to commission. No DALSALOR Account found");
                }
                siteAccountNumber = ((DalsalorAccountProperties)account2.AccountProperties.Item).ShipperNumber;
                // An existing commission means a master mailbox exists. The account then joins as
                // a child using the stored mailbox credentials and is saved with code "P".
                // Otherwise it becomes the master and is saved with code "M" and the credentials
                // returned by the host.
                if (DalsalorLinkState.Commission.IsCommissioned())
                {
                    string mailboxId;
                    string mailboxPassword;
                    DalsalorLinkState.Commission.GetMailboxCredentials(out mailboxId, out mailboxPassword);
                    // CommissionChild and CommissionMaster take their address fields in different
                    // positional orders, so each argument list must be checked against its own
                    // link client method.
                    linkClient.CommissionChild(mailboxId, mailboxPassword, siteAddress.AddressLine1, siteAddress.City, siteAddress.ContactName, siteAddress.PhoneNumber, country.IsoAlpha2, siteAddress.PostalCode, siteAddress.CompanyName, siteAccountNumber, siteAddress.State);
                    DalsalorLinkState.Commission.SaveCommission("P", identifier, mailboxId, mailboxPassword);
                    // RefreshAccount reloads the properties so that the site's cached account
                    // reflects the new commission.
                    this.RefreshAccount(identifier);
                }
                else
                {
                    CommissionResponse commissionResponse = linkClient.CommissionMaster(siteAccountNumber, DalsalorLinkConstants.ProductCode, siteAddress.AddressLine1, siteAddress.City, siteAddress.ContactName, country.IsoAlpha2, identifier.SiteName, siteAddress.PhoneNumber, siteAddress.PostalCode, siteAddress.State);
                    // SaveCommission stores the new mailbox credentials, so later
                    // GetMailboxCredentials calls return them. SaveResponse then keeps the full
                    // commission response in shared state.
                    DalsalorLinkState.Commission.SaveCommission("M", identifier, commissionResponse.MailboxId, commissionResponse.MailboxPassword);
                    DalsalorLinkState.Commission.SaveResponse(commissionResponse);
                    this.RefreshAccount(identifier);
                    return;
                }
            }
        }

        /// <summary>
        /// Only "DalsalorReady" accounts, including those with no stored version, depend on commission
        /// status. Any other version counts as complete.
        /// </summary>
        public override AccountInitializationStatus GetInitializationStatus(AccountIdentifier account)
        {
            // Statuses are compared ignoring case under the current culture. Example: with no
            // stored version, which counts as DalsalorReady, the status "pending" gives
            // CommissionPending, "CHILD" gives CommissionComplete, and "Reset" (set by
            // CommissionAccount) falls through to Pending.
            DalsalorAccountProperties dalsalorAccountProperties = DalsalorAccountSetup.GetAccountProperties(account);
            if (GetDalsalorVersion(dalsalorAccountProperties).Equals("DalsalorReady", StringComparison.CurrentCultureIgnoreCase))
            {
                if (dalsalorAccountProperties.CommissionStatus.Equals("Pending", StringComparison.CurrentCultureIgnoreCase))
                {
                    return AccountInitializationStatus.CommissionPending;
                }
                if (dalsalorAccountProperties.CommissionStatus.Equals("Master", StringComparison.CurrentCultureIgnoreCase) || dalsalorAccountProperties.CommissionStatus.Equals("Child", StringComparison.CurrentCultureIgnoreCase))
                {
                    return AccountInitializationStatus.CommissionComplete;
                }
                return AccountInitializationStatus.Pending;
            }
            else
            {
                return AccountInitializationStatus.CommissionComplete;
            }
        }

        /// <summary>
        /// A missing or empty DalsalorVersion setting is treated as "DalsalorReady".
        /// </summary>
        private static string GetDalsalorVersion(DalsalorAccountProperties properties)
        {
            string version = DalsalorAccountPropertiesHelper.GetValue(properties, "DalsalorVersion");
            if (string.IsNullOrEmpty(version))
            {
                return "DalsalorReady";
            }
            return version;
        }

        /// <summary>
        /// Builds the list of messages shown for an account. With no stored mailbox credentials the
        /// result is an empty array. Only an account whose status is "Master" (ignoring case)
        /// contacts the host, and every other status also yields an empty array.
        /// </summary>
        public override MessageProperties[] GetMessages(AccountIdentifier account)
        {
            List<MessageProperties> list = new List<MessageProperties>();
            string mailboxId;
            string mailboxPassword;
            DalsalorLinkState.Commission.GetMailboxCredentials(out mailboxId, out mailboxPassword);
            if (string.IsNullOrEmpty(mailboxId) || string.IsNullOrEmpty(mailboxPassword))
            {
                return list.ToArray();
            }
            DalsalorAccountProperties dalsalorAccountProperties = DalsalorAccountSetup.GetAccountProperties(account);
            DalsalorLinkClient linkClient = new DalsalorLinkClient(DalsalorHostMessageProcessor.Settings);
            if (string.Compare(dalsalorAccountProperties.CommissionStatus, "Master", true) == 0)
            {
                if (string.IsNullOrEmpty(this.CarrierAbbreviation))
                {
                    this.CarrierAbbreviation = account.CarrierAbbreviation;
                }
                // A pending software upgrade is carried out before messages are fetched. A
                // processed HOST_CONFIG_MSG entry reporting the new version is then placed first
                // in the list.
                if (DalsalorLinkState.Software.IsUpgradePending())
                {
                    linkClient.UpgradeSoftware(mailboxId, mailboxPassword);
                    DalsalorLinkState.Software.SetSoftwareVersion(DalsalorLinkConstants.SoftwareVersion);
                    MessageProperties messageProperties = new MessageProperties();
                    messageProperties.Item = new DalsalorMessageProperties
                    {
                        Message = "Software Upgrade Completed " + DalsalorLinkConstants.SoftwareVersion,
                        IsProcessed = true,
                        ReferenceNumber = DalsalorLinkConstants.SoftwareVersion,
                        Type = "HOST_CONFIG_MSG"
                    };
                    list.Add(messageProperties);
                }
                // Each host message becomes one list entry, unprocessed by default. Only the
                // message types checked below are acted on here.
                HostMessage[] collection = linkClient.GetHostMessages(mailboxId, mailboxPassword);
                DalsalorHostMessageProcessor messageProcessor
                    = new DalsalorHostMessageProcessor
                   (mailboxId, mailboxPassword);
                
                foreach (HostMessage hostMessage in collection)
                {
                    MessageProperties hostMessageProperties = new MessageProperties();
                    DalsalorMessageProperties dalsalorMessageProperties = new DalsalorMessageProperties
                    {
                        Message=hostMessage.Message,
                        IsProcessed=false,
                        ReferenceNumber=hostMessage.ReferenceNumber,
                        Type=hostMessage.Type
                    };

                    // A distribution request is processed here only when its text ends with "TAC
                    // UPDATE", matched case-sensitively. Any other HOST_DIST_REQ is listed
                    // unprocessed; ProcessMessage can handle it by type and key.
                    if (hostMessage.Type == "HOST_DIST_REQ" && hostMessage.Message.EndsWith("TAC UPDATE"))
                    {
                        messageProcessor.Process(hostMessage);
                        dalsalorMessageProperties.IsProcessed = true;
                    }
                    // Config and CN22 result messages are processed with rule errors caught. A
                    // WeltaZoRuleException turns the entry into an "Error" entry carrying the
                    // exception text and records that text in the DALSALOR account message store.
                    // Exceptions of other types propagate and end the whole poll.
                    if (hostMessage.Type == "HOST_CONFIG_MSG" || hostMessage.Type == "HOST_CN22_RES")
                    {
                        try
                        {
                            messageProcessor.Process(hostMessage);
                            dalsalorMessageProperties.IsProcessed = true;
                            // When the message names a different account number (compared ignoring
                            // case), that account is refreshed as well. The polled account is
                            // refreshed after it.
                            if (!string.IsNullOrEmpty(hostMessage.AccountNumber) && string.Compare(account.SiteAccountNumber, hostMessage.AccountNumber, true) != 0)
                            {

                                this.RefreshAccountByNumber(hostMessage.AccountNumber);
                            }
                            this.RefreshAccount(account);
                            DalsalorAccountSetup.GetAccountProperties(account);
                        }
                        catch (WeltaZoRuleException ex)
                        {
                            dalsalorMessageProperties.IsProcessed = false;
                            dalsalorMessageProperties.Message = ex.Message;
                            dalsalorMessageProperties.Type = "Error";
                            new AccountMessageStore
                           (
                                new CarrierAccountIdentifier
                                {
                                    CarrierAbbreviation = "DALSALOR",
                                    SiteName = account.SiteName,
                                    SiteAccountNumber = account.SiteAccountNumber,
                                    SiteAccountName = account.SiteAccountName
                                }
                                ).AddMessage(ex.Message, false);
                        }
                    }

                    // AccountNumber is copied only after any processing, so the entry carries
                    // whatever value the message holds at that point.
                    dalsalorMessageProperties.AccountNumber = hostMessage.AccountNumber;
                    hostMessageProperties.Item = dalsalorMessageProperties;
                    list.Add(hostMessageProperties);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Routes admin requests. Empty type or key does nothing. Override and ReloadDasIndex keys
        /// are checked first and apply whatever messageType says. After that, messageType selects
        /// RefreshAccount, Send, Commission or one of the two host message types, and any other
        /// type does nothing.
        /// </summary>
        public override void ProcessMessage(AccountIdentifier account, string messageType, string messageKey)
        {
            if (string.IsNullOrEmpty(messageType) || string.IsNullOrEmpty(messageKey))
            {
                return;
            }
            DalsalorAccountProperties dalsalorAccountProperties = DalsalorAccountSetup.GetAccountProperties(account);
            if (this.IsOverrideRequest(messageKey))
            {
                this.ApplyOverride(account, dalsalorAccountProperties.ShipperNumber, messageKey);
                return;
            }
            if (this.IsReloadDasIndexRequest(messageKey))
            {
                this.ReloadDasIndex();
                return;
            }
            string mailboxId;
            string mailboxPassword;
            // The shared credentials are read once here and reused by the Send, child-commission
            // and host-message branches. Each of those branches returns without acting when the
            // credentials are empty.
            DalsalorLinkState.Commission.GetMailboxCredentials(out mailboxId, out mailboxPassword);
            if (string.Compare(messageType, "RefreshAccount", true) == 0)
            {
                this.RefreshAccount(account);
                return;
            }
            if (string.Compare(messageType, "Send", true) == 0)
            {
                if (string.IsNullOrEmpty(mailboxId) || string.IsNullOrEmpty(mailboxPassword))
                {
                    return;
                }
                // Send requests act only for commissioned accounts (Master or Child). Any other
                // status, a missing Type or an unrecognised Type does nothing. Example key:
                // "Type=NotifyPrinter&ThermalPrinter=ZP1" notifies printer ZP1 for the account's
                // shipper number.
                if (string.Compare(dalsalorAccountProperties.CommissionStatus, "Master", true) == 0 || string.Compare(dalsalorAccountProperties.CommissionStatus, "Child", true) == 0)
                {
                    NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(messageKey);
                    if (!string.IsNullOrEmpty(nameValueCollection["Type"]))
                    {
                        if (nameValueCollection["Type"].Equals("SoftwareUpgrade", StringComparison.OrdinalIgnoreCase))
                        {
                            DalsalorLinkClient linkClient = new DalsalorLinkClient(DalsalorHostMessageProcessor.Settings);
                            linkClient.UpgradeSoftware(mailboxId, mailboxPassword);
                            // After a manual upgrade, an empty DalsalorLinkResponse is saved as
                            // the shared response.
                            DalsalorLinkState.Commission.SaveResponse(new DalsalorLinkResponse());
                            return;
                        }
                        if (nameValueCollection["Type"].Equals("NotifyPrinter", StringComparison.OrdinalIgnoreCase))
                        {
                            string thermalPrinter = nameValueCollection["ThermalPrinter"];
                            DalsalorHostMessageProcessor printerProcessor = new DalsalorHostMessageProcessor(mailboxId, mailboxPassword);
                            printerProcessor.NotifyPrinter(dalsalorAccountProperties.ShipperNumber, thermalPrinter);
                            return;
                        }
                        if (nameValueCollection["Type"].Equals("SurePostSequenceRefresh", StringComparison.OrdinalIgnoreCase))
                        {
                            SurePostSequenceUpdate surePostSequenceUpdate = 
                                new SurePostSequenceUpdate
                               (account.SiteAccountNumber, dalsalorAccountProperties);
                            // The update object decides whether the SurePost range needs a
                            // refresh. BeginRefresh and CompleteRefresh bracket the link call, so
                            // if UpdateSurePostSequence throws, CompleteRefresh is never called.
                            if (surePostSequenceUpdate.SurePostRefreshNeeded)
                            {
                                surePostSequenceUpdate.BeginRefresh();
                                // The mailer ID and sequence bounds are read from the account
                                // properties, while the mailbox credentials passed to the link are
                                // the shared ones read earlier.
                                string mailerId = DalsalorAccountPropertiesHelper.GetValue(dalsalorAccountProperties, "lwsMailerID");
                                string startSequence = DalsalorAccountPropertiesHelper.GetValue(dalsalorAccountProperties, "lwsStartSeqNum");
                                string endSequence = DalsalorAccountPropertiesHelper.GetValue(dalsalorAccountProperties, "lwsEndSeqNum");
                                DalsalorAccountPropertiesHelper.GetValue(dalsalorAccountProperties, "mailboxID");
                                DalsalorAccountPropertiesHelper.GetValue(dalsalorAccountProperties, "mailboxPassword");
                                DalsalorLinkClient linkClient = new DalsalorLinkClient(DalsalorHostMessageProcessor.Settings);
                                linkClient.UpdateSurePostSequence(mailboxId, mailboxPassword, dalsalorAccountProperties.ShipperNumber, mailerId, startSequence, endSequence);
                                surePostSequenceUpdate.CompleteRefresh();
                            }
                            return;
                        }
                        if (nameValueCollection["Type"].Equals("UmiSequenceRefresh", StringComparison.OrdinalIgnoreCase))
                        {
                            UmiSequenceUpdate umiSequenceUpdate = 
                                new UmiSequenceUpdate
                               (account.SiteAccountNumber, dalsalorAccountProperties);
                            // Uses the same bracket as the SurePost branch, with its own property
                            // keys. When no refresh is needed, control leaves the Send branch and
                            // reaches the later checks, and those do nothing for a Send message.
                            if (umiSequenceUpdate.UmiRefreshNeeded)
                            {
                                umiSequenceUpdate.BeginRefresh();
                                string mailerId = DalsalorAccountPropertiesHelper.GetValue(dalsalorAccountProperties, "miMailerID");
                                string startSequence = DalsalorAccountPropertiesHelper.GetValue(dalsalorAccountProperties, "startSeqNum");
                                string endSequence = DalsalorAccountPropertiesHelper.GetValue(dalsalorAccountProperties, "endSeqNum");
                                DalsalorAccountPropertiesHelper.GetValue(dalsalorAccountProperties, "mailboxID");
                                DalsalorAccountPropertiesHelper.GetValue(dalsalorAccountProperties, "mailboxPassword");
                                DalsalorLinkClient linkClient = new DalsalorLinkClient(DalsalorHostMessageProcessor.Settings);
                                linkClient.UpdateUmiSequence(mailboxId, mailboxPassword, dalsalorAccountProperties.ShipperNumber, mailerId, startSequence, endSequence);
                                umiSequenceUpdate.CompleteRefresh();
                                return;
                            }
                        }
                        else if (nameValueCollection["Type"].Equals("Cn22SequenceRefresh", StringComparison.OrdinalIgnoreCase))
                        {

                            // A CN22 range is requested every time, with no refresh-needed check.
                            // All DALSALOR accounts are then refreshed because the saved response is
                            // shared state.
                            Cn22SequenceUpdate cn22SequenceUpdate
                                = new Cn22SequenceUpdate
                               (account.SiteAccountNumber, dalsalorAccountProperties);
                            string startSequence = DalsalorAccountPropertiesHelper.GetValue(dalsalorAccountProperties, "cn22StartSeqNum");
                            string endSequence = DalsalorAccountPropertiesHelper.GetValue(dalsalorAccountProperties, "cn22EndSeqNum");
                            DalsalorAccountPropertiesHelper.GetValue(dalsalorAccountProperties, "mailboxID");
                            DalsalorAccountPropertiesHelper.GetValue(dalsalorAccountProperties, "mailboxPassword");
                            DalsalorLinkClient linkClient = new DalsalorLinkClient(DalsalorHostMessageProcessor.Settings);
                            DalsalorLinkState.Commission.SaveResponse(linkClient.RequestCn22Sequence(mailboxId, mailboxPassword, startSequence, endSequence));
                            this.RefreshAllAccounts();
                            return;
                        }
                    }
                }
            }
            // A Commission key carries the shipper and address fields. An omitted Country looks up
            // "United States", and a lookup that returns null gives the code "US". When the
            // shipper number fails DalsalorRuleHelper validation, nothing happens.
            if (string.Compare(messageType, "Commission", true) == 0)
            {
                NameValueCollection nameValueCollection2 = HttpUtility.ParseQueryString(messageKey);
                string shipperNumber = nameValueCollection2["ShipperNumber"];
                string companyName = nameValueCollection2["CompanyName"];
                string contact = nameValueCollection2["Contact"];
                string phone = nameValueCollection2["Phone"];
                string addressLine1 = nameValueCollection2["AddressLine1"];
                string city = nameValueCollection2["City"];
                string state = nameValueCollection2["State"];
                string zip = nameValueCollection2["Zip"];
                Country country = CountryCatalog.GetCountry(nameValueCollection2["Country"] ?? "United States");
                string countryCode = ((country == null) ? "US" : country.IsoAlpha2);
                if (DalsalorRuleHelper.IsValidShipperNumber(shipperNumber))
                {
                    // Without an existing commission, the account becomes the master through
                    // DalsalorCommissionService. Otherwise it joins as a child, which needs the
                    // stored credentials and returns quietly when they are missing.
                    if (!DalsalorLinkState.Commission.IsCommissioned())
                    {
                        new DalsalorCommissionService
                            ().CommissionMaster(account, shipperNumber, DalsalorLinkConstants.ProductCode, addressLine1, city, state, zip, countryCode, contact, phone, companyName);
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(mailboxId) || string.IsNullOrEmpty(mailboxPassword))
                        {
                            return;
                        }
                        new DalsalorCommissionService
                            ().CommissionChild(account, mailboxId, mailboxPassword, shipperNumber, addressLine1, city, state, zip, countryCode, contact, phone, companyName);
                    }
                    this.RefreshAccount(account);
                    return;
                }
            }
            else
            {
                // Only HOST_DIST_REQ and HOST_CONFIG_MSG are acted on here. A HostMessage is
                // rebuilt with the key as its ReferenceNumber and processed with exceptions
                // uncaught. The account named in the message is then refreshed if it differs,
                // followed by this account.
                if (messageType == "HOST_DIST_REQ" || messageType == "HOST_CONFIG_MSG")
                {
                    if (string.IsNullOrEmpty(mailboxId) || string.IsNullOrEmpty(mailboxPassword))
                    {
                        return;
                    }
                    HostMessage hostMessage = new HostMessage
                    {
                        Type = messageType,
                        ReferenceNumber = messageKey
                    };
                    DalsalorHostMessageProcessor messageProcessor
                        = new DalsalorHostMessageProcessor
                       (mailboxId, mailboxPassword);
                    messageProcessor.Process(hostMessage);
                    if (!string.IsNullOrEmpty(hostMessage.AccountNumber) && string.Compare(account.SiteAccountNumber, hostMessage.AccountNumber, true) != 0 && string.Compare(account.SiteAccountNumber, hostMessage.AccountNumber, true) != 0)
                    {
                        this.RefreshAccountByNumber(hostMessage.AccountNumber);
                    }
                    this.RefreshAccount(account);
                }
            }
        }

        /// <summary>
        /// Returns true only when the query-string key has Type=ReloadDasIndex, compared ordinally
        /// ignoring case. A null or empty key returns false.
        /// </summary>
        protected bool IsReloadDasIndexRequest(string messageKey)
        {
            if (!string.IsNullOrEmpty(messageKey))
            {
                NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(messageKey);
                if (!string.IsNullOrEmpty(nameValueCollection["Type"]) && nameValueCollection["Type"].Equals("ReloadDasIndex", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        protected void ReloadDasIndex()
        {
            // The DAS index singleton is reloaded before the link software state is told to
            // refresh its index.
            DasIndex.Instance.Reload();
            DalsalorLinkState.Software.RefreshDasIndex();
        }

        /// <summary>
        /// Uses the same parsing as IsReloadDasIndexRequest but looks for Type=Override.
        /// ProcessMessage checks this first, so an Override key is never treated as a reload or as
        /// a normal message.
        /// </summary>
        protected bool IsOverrideRequest(string messageKey)
        {
            if (!string.IsNullOrEmpty(messageKey))
            {
                NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(messageKey);
                if (!string.IsNullOrEmpty(nameValueCollection["Type"]) && nameValueCollection["Type"].Equals("Override", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// SurePostTestMode takes precedence. When it is present, it is parsed with
        /// BooleanConverter and applied for the given shipper number, and any CommissionStatusCode
        /// in the same key is ignored. Example:
        /// "Type=Override&amp;SurePostTestMode=true&amp;CommissionStatusCode=..." sets only test
        /// mode, while dropping SurePostTestMode makes the status code apply.
        /// </summary>
        protected void ApplyOverride(AccountIdentifier account, string shipperNumber, string messageKey)
        {
            if (!string.IsNullOrEmpty(messageKey))
            {
                NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(messageKey);
                if (!string.IsNullOrEmpty(nameValueCollection["Type"]) && nameValueCollection["Type"].Equals("Override", StringComparison.OrdinalIgnoreCase))
                {
                    if (!string.IsNullOrEmpty(nameValueCollection["SurePostTestMode"]))
                    {
                        bool surePostTestMode = BooleanConverter.Parse(nameValueCollection["SurePostTestMode"]);
                        DalsalorLinkState.Commission.SetSurePostTestMode(shipperNumber, surePostTestMode);
                        this.RefreshAccount(account);
                        return;
                    }
                    if (!string.IsNullOrEmpty(nameValueCollection["CommissionStatusCode"]))
                    {
                        string commissionStatusCode = nameValueCollection["CommissionStatusCode"];
                        DalsalorLinkState.Commission.SetCommissionStatus(account, commissionStatusCode);
                        this.RefreshAccount(account);
                    }
                }
            }
        }

        /// <summary>
        /// Skips, without any error, a null identifier, an identifier missing site, carrier or
        /// account number, and any account the site cannot find. Otherwise it replaces the
        /// account's AccountProperties with a new wrapper around properties reloaded through
        /// DalsalorAccountSetup.
        /// </summary>
        protected void RefreshAccount(AccountIdentifier identifier)
        {
            if (identifier != null && !string.IsNullOrEmpty(identifier.SiteName) && !string.IsNullOrEmpty(identifier.CarrierAbbreviation) && !string.IsNullOrEmpty(identifier.SiteAccountNumber))
            {
                Account account = SiteManager.Instance.GetSite(identifier.SiteName).GetAccount(identifier);
                if (account != null)
                {
                    account.AccountProperties = new AccountProperties
                    {
                        Item = DalsalorAccountSetup.GetAccountProperties(identifier)
                    };
                }
            }
        }

        /// <summary>
        /// Only the first DALSALOR account matching the number is refreshed, and it reuses the
        /// properties already on the found record instead of reloading them.
        /// </summary>
        protected void RefreshAccountByNumber(string accountNumber)
        {
            // Matches on carrier DALSALOR and the given account number through Site.FindAccounts,
            // and the site to update is taken from the first match's SiteName.
            List<Account> list = Site.FindAccounts(new AccountFilterParameter[]
            {
                new AccountFilterParameter
                {
                    AccountFilterAttribute = AccountFilterAttribute.CarrierAbbreviation,
                    AccountFilterValue = "DALSALOR"
                },
                new AccountFilterParameter
                {
                    AccountFilterAttribute = AccountFilterAttribute.AccountNumber,
                    AccountFilterValue = accountNumber
                }
            });
            if (list != null && list.Count > 0)
            {
                Account account = SiteManager.Instance.GetSite(list[0].SiteName).GetAccount(list[0]);
                if (account != null)
                {
                    account.AccountProperties = new AccountProperties
                    {
                        Item = list[0].AccountProperties.Item
                    };
                }
            }
        }

        /// <summary>
        /// Refreshes each DALSALOR account that Site.FindAccounts returns, skipping any whose live
        /// record has no AccountProperties. Unlike RefreshAccount, it sets Item on the existing
        /// wrapper instead of replacing the wrapper.
        /// </summary>
        protected void RefreshAllAccounts()
        {
            List<Account> list = Site.FindAccounts(new AccountFilterParameter[]
            {
                new AccountFilterParameter
                {
                    AccountFilterAttribute = AccountFilterAttribute.CarrierAbbreviation,
                    AccountFilterValue = "DALSALOR"
                }
            });
            if (list != null && list.Count > 0)
            {
                foreach (Account account in list)
                {
                    Account account2 = SiteManager.Instance.GetSite(account.SiteName).GetAccount(account);
                    if (account2 != null && account2.AccountProperties != null)
                    {
                        // The identifier is built from the found record, with the carrier fixed to
                        // DALSALOR.
                        account2.AccountProperties.Item = DalsalorAccountSetup.GetAccountProperties(new AccountIdentifier
                        {
                            CarrierAbbreviation = "DALSALOR",
                            SiteAccountName = account.AccountName,
                            SiteAccountNumber = account.AccountNumber,
                            SiteName = account.SiteName
                        });
                    }
                }
            }
        }
    }
}
