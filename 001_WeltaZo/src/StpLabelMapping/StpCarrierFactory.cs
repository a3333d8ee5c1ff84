using System;
using System.Collections.Specialized;
using System.Web;
using App.Shipping.Support;
using aLe;
using StpValidationRules;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace StpLabelMapping
{
    /// <summary>
    /// Creates this carrier's providers and handles label retrieval, postage purchase and balance
    /// messages.
    /// </summary>
    internal class StpCarrierFactory : ShippingServices.CarrierModule
    {
        public override AccountManagerBase GetAccountRepository()
        {
            return new StpAccountManager();
        }

#if STP_MESSAGE_AND_BALANCE_PROVIDERS // the message and balance providers stand nowhere, nor do these members on the module base
        public override MessageProviderBase CreateMessageProvider()
        {
            return new StpMessageProvider();
        }
#endif

        public override ShippingServices.PackageProcessor GetPackageProcessor()
        {
            return new StpPackageVoider();
        }

        public override ShippingServices.PackageShipper GetPackageShipper(WeltaZo.Core.Shipment shipment, Package package)
        {
            return new StpShipping(shipment, package);
        }

        public override ShippingServices.CloseProcessor GetCloseProcessor()
        {
            return new aMO();
        }

        public override ShippingServices.CloseTransmitter GetCloseTransmitter()
        {
            return new aMK(this.CarrierName);
        }

        public override ShippingServices.CloseDocumentProvider GetCloseDocumentProvider()
        {
            return new StpCloseManager();
        }

        /// <summary>
        /// The requested LabelType is only a starting point. PDF or PNG content found in the stored
        /// label overrides it.
        /// </summary>
        public override PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, Package package, LabelType labelType)
        {
            StpPackageTracker manager = new StpPackageTracker();

            PackageLabel response = new PackageLabel();
            response.PackageIdentifier = package.PackageIdentifier;
            response.Package = package;  
            response.Label = manager.GetPackageLabel(shipment, package, labelType);
            response.LabelType = labelType;

            // The encoding is first derived from the requested type. The content checks below may
            // replace both the type and the encoding.
            response.Encoding = LabelImageMapper.ToLabelEncoding(labelType);

            if (response == null ||
                response.Label == null ||
                response.Label.Length == 0)
            {
                // When there is no label, a past expiration date gives the more specific error. A
                // future or missing date gives "not found". Both paths throw.
                DateTime? expirationDate = manager.GetLabelExpirationDate(package.PackageIdentifier);
                if (expirationDate != null) 
                {
                    // The expiration date is compared against local time.
                    TimeSpan duration = ((DateTime)expirationDate).Subtract(DateTime.Now);
                    if (duration.TotalMinutes <= 0)
                        throw new CarrierModuleException(string.Format("No label available. Package label expired at {0}", (DateTime)expirationDate));
                }
                throw new CarrierModuleException("No label available. Package label not found");
            }

            // Content wins over the request, so a PDF label asked for as ZPL comes back as Pdf
            // with Base64 encoding.
            if (ShipmentHelpers.IsPdf(response.Label))
            {
                response.LabelType = LabelType.Pdf;
                response.Encoding = LabelEncoding.Base64;
                return response;
            }
            if (ShipmentHelpers.IsPng(response.Label))
            {
                response.LabelType = LabelType.Png;
                response.Encoding = LabelEncoding.Image;
                return response;
            }

            return response;        
        }

#if STP_MESSAGE_AND_BALANCE_PROVIDERS // the message and balance providers stand nowhere, nor do these members on the module base
        public override BalanceProviderBase CreateBalanceProvider()
        {
            return new StpBalanceProvider(this.license);
        }
#endif

        public override qg.rh cT(qg.qZ context)
        {
            return new StpShipmentValidationRules(context);
        }

        /// <summary>
        /// Only a key that parses as a query string with Type=Purchase buys postage. An empty key,
        /// or an account without a username, returns without error.
        /// </summary>
        public override void AcknowledgeAccountMessage(AccountIdentifier account, string messageType, string messageKey)
        {
            if (string.IsNullOrEmpty(messageKey))
                return;

            StpAccountProperties properties = StpAccountManager.GetAccountProperties(account);

            if (string.IsNullOrEmpty(properties.Username))
                return;

            NameValueCollection parameters = HttpUtility.ParseQueryString(messageKey);

            // The Type comparison is case-sensitive, so "purchase" is ignored.
            if (string.IsNullOrEmpty(parameters["Type"]) ||
                (!parameters["Type"].Equals("Purchase")))
                return;

            if (string.IsNullOrEmpty(parameters["Amount"]))
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Purchase Amount"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            if (string.IsNullOrEmpty(parameters["Id"]))
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Customer Id"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            decimal amount = ShipmentHelpers.ft(parameters["Amount"]);

            // A zero or negative amount is rejected with the same "required" message as a missing
            // amount.
            if (amount <= 0)
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Purchase Amount"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            // The Id must equal this account's username, ignoring case. Otherwise nothing is
            // bought.
            if (!properties.Username.Equals(parameters["Id"], StringComparison.InvariantCultureIgnoreCase))
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.IsNotValid, "Customer Id"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.IsNotValid));

            using (StpSoapAgent manager = new StpSoapAgent(properties))
            {
                // The balance is fetched first because PurchasePostage takes its ControlTotal.
                WeltaZo.Carriers.Stp.Proxy.PostageBalance balance = manager.GetPostageBalance();
                manager.PurchasePostage(account.SiteName, account.SiteAccountNumber, amount, balance.ControlTotal);
            }
        }

        /// <summary>
        /// Returns a single "Balance" message. The array is empty when the account has no username
        /// or no balance comes back.
        /// </summary>
        public override MessageProperties[] GetAccountMessages(AccountIdentifier account)
        {
            StpAccountProperties properties = StpAccountManager.GetAccountProperties(account);

            if (string.IsNullOrEmpty(properties.Username))
                return new MessageProperties[0];

            using (StpSoapAgent manager = new StpSoapAgent(properties))
            {
                WeltaZo.Carriers.Stp.Proxy.PostageBalance balance = manager.GetPostageBalance();

                if (balance == null)
                    return new MessageProperties[0];

                StpMessageProperties message = new StpMessageProperties();

                message.Type = "Balance";
                message.Amount = Convert.ToDecimal(balance.AvailablePostage);
                message.ControlTotal = Convert.ToDecimal(balance.ControlTotal);
                message.Message = "Available postage";
                message.IsProcessed = true;

                return new MessageProperties[1] 
                    {
                        new MessageProperties(){ Item = message }
                    };
            }
        }
    }
}
