namespace WeltaZo.Carriers.End {
    using System;
    using System.Web;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using WeltaZo.Carriers.Common;
    using WeltaZo.Carriers.Common.Validation;
#endif
    using WeltaZo.Carriers.End.Validation;
    using WeltaZo.Core;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.Resources;
    using App.Shipping.Support;
    using Package = WeltaZo.Integration.DataObjects.Shipping.Package;
    using Shipment = WeltaZo.Core.Shipment;

    /// <summary>
    /// Endicia implementation of the <see cref="ShippingServices.CarrierModule"/>
    /// </summary>
    internal class EndiciaWrapperFactory : ShippingServices.CarrierModule {

        #region Public methods

#if ENDICIA_WRAPPER_SERVICES // the rate, proxy, pickup, ground manifest and tracking wrappers stand nowhere, nor do these members on the module base
        /// <summary>
        /// Creates the rate wrapper.
        /// </summary>
        /// <returns><see cref="IRateServiceWrapper"/></returns>
        public override IRateServiceWrapper CreateRateWrapper() {
            return new EndiciaRateServiceWrapper();
        }

        /// <summary>
        /// Creates the proxy wrapper.
        /// </summary>
        /// <returns><see cref="ManagementServiceWrapper"/></returns>
        public override ManagementServiceWrapper CreateProxyWrapper() {
            return new EndiciaManagementServiceWrapper();
        }

        /// <summary>
        /// Creates the pickup wrapper.
        /// </summary>
        /// <returns><see cref="IPickupService"/></returns>
        public override IPickupService CreatePickupWrapper() {
            return new EndiciaPickupService();
        }
#endif

        /// <summary>
        /// Creates the package shipper.
        /// </summary>
        /// <param name="shipment">The shipment.</param>
        /// <param name="package">The package.</param>
        /// <returns><see cref="ShippingServices.PackageShipper"/></returns>
        public override ShippingServices.PackageShipper GetPackageShipper(Shipment shipment, Package package) {
            return new cUD.EndPackageShipper(shipment, package);
        }

        public override ShippingServices.PackageProcessor GetPackageProcessor() {
            return new cUD.EndPackageVoider();
        }

        public override AccountManagerBase GetAccountRepository() {
            return new cUD.cUK();
        }

        public override ShippingServices.CloseProcessor GetCloseProcessor() {
            return new WeltaZo.CarrierCoreServices.ShipmentClose();
        }

        /// <summary>
        /// Gets the label of the package.
        /// </summary>
        /// <param name="shipment">The shipment.</param>
        /// <param name="package">The package.</param>
        /// <param name="labelType">The label type.</param>
        /// <returns><see cref="PackageLabel"/></returns>
        public override PackageLabel GetPackageLabel(Shipment shipment, Package package, LabelType labelType) {
            // The label service is created per call and reused below so the expiration lookup goes
            // to the same service that failed to return a label.
            cUD.EndLabelRepository labelService = new cUD.EndLabelRepository();
            PackageLabel result;

            PackageLabel label = new PackageLabel {
                                             PackageIdentifier = package.PackageIdentifier,
                                             Package = package,
                                             Label = labelService.GetLabel(shipment, package, labelType),
                                             LabelType = labelType,
                                             Encoding = cUD.EndLabelFormat.GetLabelEncoding(labelType)
                                         };

            // An empty or missing label is an error, not a null result. When the service reports
            // an expiration time that has already passed, the message says the label expired.
            // Otherwise, including when no expiration is known, it says the label was not found.
            if (label == null || label.Label == null || label.Label.Length == 0) {
                DateTime? expiration = labelService.GetLabelDate(package.PackageIdentifier);

                if (expiration != null) {
                    // Compares against local time, so the expiration value is taken to be in local
                    // time too. A remaining span of zero minutes or less counts as expired.
                    TimeSpan remaining = expiration.Value.Subtract(DateTime.Now);

                    if (remaining.TotalMinutes <= 0) {
                        throw new CarrierModuleException(string.Format("No label available. Package label expired at {0}", expiration.Value));
                    }
                }

                throw new CarrierModuleException("No label available. Package label not found");
            }

            // The label bytes decide the final type and encoding, overriding the requested
            // labelType. A GIF is reported as Base64, EPL as ASCII, and any other content keeps
            // the encoding derived from the request.
            if (ShipmentHelpers.IsGif(label.Label)) {
                label.LabelType = LabelType.Gif;
                label.Encoding = LabelEncoding.Base64;
            } else if (ShipmentHelpers.IsEpl(label.Label)) {
                label.LabelType = LabelType.Epl;
                label.Encoding = LabelEncoding.Ascii;
            }

            result = label;

            return result;
        }

#if ENDICIA_WRAPPER_SERVICES // the rate, proxy, pickup, ground manifest and tracking wrappers stand nowhere, nor do these members on the module base
        /// <summary>
        /// Creates the ground manifest document wrapper.
        /// </summary>
        /// <returns><see cref="IGroundManifestDocumentWrapper"/></returns>
        public override IGroundManifestDocumentWrapper CreateGroundManifestDocumentWrapper() {
            return new EndiciaGroundManifestDocumentWrapper(CarrierSettings);
        }

        /// <summary>
        /// Creates the tracking wrapper.
        /// </summary>
        /// <returns><see cref="ITrackingService"/></returns>
        public override ITrackingService CreateTrackingWrapper() {
            return new EndiciaTrackingService();
        }
#endif

        /// <summary>
        /// Creates the error validator.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns><see cref="qg.rh"/></returns>
        public override qg.rh cT(qg.qZ context) {
            return new EndiciaRuleChain(context);
        }

        /// <summary>
        /// Setups the carrier account using the specified message key.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="messageKey">The message key.</param>
        public override void AcknowledgeAccountMessage(AccountIdentifier account, string messageType, string messageKey) {
            // The message key is a query string, for example "Type=Purchase&Id=123&Amount=25.00".
            // An empty key, an account with no AccountID, or a missing Type is silently ignored.
            if (string.IsNullOrEmpty(messageKey)) {
                return;
            }

            EndAccountProperties endAccount = cUD.cUK.bo(account);

            if (string.IsNullOrEmpty(endAccount.AccountID)) {
                return;
            }

            var childElements = HttpUtility.ParseQueryString(messageKey);

            if (string.IsNullOrEmpty(childElements["Type"])) {
                return;
            }

            // Type is matched case-sensitively. Both the ChangePassPhrase block and the Purchase
            // block are checked in turn, and an unknown Type does nothing.
            if (childElements["Type"].Equals("ChangePassPhrase")) {
                if (string.IsNullOrEmpty(childElements["Id"])) {
                    throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account ID"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
                }

                if (string.IsNullOrEmpty(childElements["OldPassPhrase"])) {
                    throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Old Pass Phrase"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
                }

                if (string.IsNullOrEmpty(childElements["NewPassPhrase"])) {
                    throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "New Pass Phrase"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
                }

                // The Id and the old pass phrase are compared case-insensitively against the
                // stored account before any remote call is made.
                if (!endAccount.AccountID.Equals(childElements["Id"], StringComparison.InvariantCultureIgnoreCase)) {
                    throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.IsNotValid, "Account Id"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.IsNotValid));
                }

                if (!endAccount.PassPhrase.Equals(childElements["OldPassPhrase"], StringComparison.InvariantCultureIgnoreCase)) {
                    throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.IsNotValid, "Old Pass Phrase Id"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.IsNotValid));
                }

                using (var accountService = new cUD.cUR(endAccount)) {
                    string newPassPhrase = childElements["NewPassPhrase"];

                    // The remote change runs first. The cache and the stored account properties
                    // are updated only if it returns without throwing, so a failure leaves the
                    // local pass phrase unchanged.
                    accountService.ChangePassPhrase(newPassPhrase);

                    WeltaZo.End.Persistence.EndAccountRepository.SavePassPhrase(account.SiteName, account.SiteAccountNumber, newPassPhrase);

                    // Updates the in-memory stored account so later lookups see the new pass
                    // phrase. Whether this is persisted depends on AccountManager.
                    Account storedAccount = at.dD.dK.eA(account.SiteName).GetAccount(account);

                    if (storedAccount.AccountProperties != null && storedAccount.AccountProperties.Item != null) {
                        var storedProperties = storedAccount.AccountProperties.Item as EndAccountProperties;

                        if (storedProperties != null) {
                            storedProperties.PassPhrase = newPassPhrase;
                        }
                    }
                }
            }

            if (childElements["Type"].Equals("Purchase")) {
                if (string.IsNullOrEmpty(childElements["Amount"])) {
                    throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Purchase Amount"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
                }

                if (string.IsNullOrEmpty(childElements["Id"])) {
                    throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Customer Id"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
                }

                // A value that converts to zero or less, such as "0" or "-5", is rejected with the
                // same "required" message as a missing amount.
                decimal amount = ShipmentHelpers.ft(childElements["Amount"]);

                if (amount <= 0) {
                    throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Purchase Amount"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
                }

                if (!endAccount.AccountID.Equals(childElements["Id"], StringComparison.InvariantCultureIgnoreCase)) {
                    throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.IsNotValid, "Customer Id"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.IsNotValid));
                }

                using (var accountService = new cUD.cUR(endAccount)) {
                    accountService.PurchasePostage(account.SiteName, account.SiteAccountNumber, amount);
                }
            }
        }

        /// <summary>
        /// Gets the account messages using the specified account.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <returns>An array of <see cref="MessageProperties"/></returns>
        public override MessageProperties[] GetAccountMessages(AccountIdentifier account) {
            // An account without an AccountID gets an empty array rather than a balance request.
            EndAccountProperties endAccount = cUD.cUK.bo(account);

            if (string.IsNullOrEmpty(endAccount.AccountID)) {
                return new MessageProperties[] { };
            }

            using (var wrapper = new cUD.cUR(endAccount)) {
                decimal balance = wrapper.GetPostageBalance();

                // Amount and ControlTotal both carry the current balance, and IsProcessed is true,
                // so the single balance message needs no further handling.
                var message = new EndMessageProperties {
                                                          Type = "Balance",
                                                          Amount = balance,
                                                          ControlTotal = balance,
                                                          Message = "Available postage",
                                                          IsProcessed = true
                                                      };

                return new MessageProperties[] {
                                                   new MessageProperties {
                                                                           Item = message
                                                                       }
                                               };
            }
        }

        #endregion
    }
}
