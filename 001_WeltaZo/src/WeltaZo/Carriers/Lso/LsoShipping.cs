/*
 * Builds an LSO airbill label request from a shipment, one package and the selected service, sends
 * it through a SOAP printing client, and turns the reply into a ShippingResult with tracking data,
 * decoded label images and a fee breakdown. The constructor fixes the account number, the
 * simple-service flag and an opened client, and every PrintAirbill call on the instance reuses
 * them. Helper methods turn accessorials into a declared value and a signature level, map billing
 * codes to service types, and rename returned fees. SOAP faults and timeouts are rethrown as the
 * application's own exception types, and Dispose releases the client.
 */
using WeltaZo.Integration.Cache;
using WeltaZo.Integration.DataAccess;
using WeltaZo.Integration.DataObjects.Common;
using WeltaZo.Integration.DataObjects.Interoperability;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Messaging.ShippingServices;
using WeltaZo.Integration.Resources;
using WeltaZo.Carriers.Lso.PartnerShippingServices.Printing;
using WeltaZo.Integration.Resources.LogUtilities.MessageLogging.Serialization;
using System;
using System.Configuration;
using System.Data.Common;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;

namespace WeltaZo.Carriers.Lso
{
    /// <summary>
    /// Holds one opened printing client for its whole lifetime, so each instance is meant to be
    /// disposed after use.
    /// </summary>
    internal class LsoShipping : IDisposable
    {
        #region Fields

        private readonly LsoAccountProperties _accountProperties;
        private readonly LsoCredentials _credentials;
        /// <summary>
        /// Created and opened in the constructor, and released only in Dispose.
        /// </summary>
        private PrintingServiceSoapClient _wsClient;
        /// <summary>
        /// Copied from accountProperties.IsSimple, with null read as false, and sent as UseSimple
        /// on each request.
        /// </summary>
        protected bool SimpleService;
        /// <summary>
        /// Resolved once at construction; ResolveAccountNumber decides which source wins.
        /// </summary>
        protected int AccountNumber;
        /// <summary>
        /// Lets Dispose(bool) run its release step at most once.
        /// </summary>
        private bool _disposed;

        #endregion

        #region Constructor

        public LsoShipping(LsoCredentials credentials, string accountNumber, LsoAccountProperties accountProperties)
        {
            _credentials = credentials;
            // Resolved from the parameters before the fields are set, so it does not depend on
            // _accountProperties being assigned yet.
            AccountNumber = ResolveAccountNumber(accountNumber, accountProperties.BillingAccountNumber);
            _accountProperties = accountProperties;
            SimpleService = accountProperties.IsSimple ?? false;
            #region Shipping

            // Transport mode means HTTPS with no HTTP-level credential; the username and password
            // travel inside each request body instead.
            var lsoShippingBinding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            lsoShippingBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            // Reads the virtual TransactionSendTimeout during construction, so a subclass override
            // takes effect here.
            lsoShippingBinding.SendTimeout = TransactionSendTimeout;

            // The endpoint is always the production address; test mode only swaps the account
            // number.
            var lsoServiceAddress = new EndpointAddress(LsoConstants.PrintingEndpoints.Production);

            _wsClient = new PrintingServiceSoapClient(lsoShippingBinding, lsoServiceAddress);
            // Both logging behaviors are added before Open so they are in place for every call;
            // the second one is labelled "Ship".
            _wsClient.Endpoint.Behaviors.Add(
                new WcfSerializableMessageLoggingBehavior(new LogContext.LogMessageDelegate(LogManager.LogMessage)));
            _wsClient.Endpoint.EndpointBehaviors.Add(
                new WcfMessageLoggingOnFaultBehavior("Ship",
                    new WeltaZoLogMessageLogger.LogMessageDelegate(WeltaZoLogMessageLogger.LogMessage)));
            _wsClient.Open();

            #endregion            

        }

        #endregion

        #region Methods        

        /// <summary>
        /// Everything before the try block, including the site lookup and the service-type mapping,
        /// runs unguarded, so its exceptions reach the caller unwrapped; only the service call and
        /// reply parsing are translated.
        /// </summary>
        public ShippingResult PrintAirbill(ServiceInformation service, Shipment shipment, Package package)
        {
            var accessorials = new ShipmentAccessorialHelpers(shipment, package);
            // Sender address, contact and phone come from the site configuration for the
            // shipment's site name, while FromCompany below still comes from the shipment's own
            // ship-from address.
            var shipFromInfo = WeltaZoConfig.GetSiteInfo(shipment.ShipmentIdentifier.SiteName).ShipFrom;

            // Both countries are fixed to the United States and ZIP codes are cut to five digits;
            // the label is requested as encoded ZPL at 4x5, which is why the images are
            // base64-decoded later.
            var labelRequest = new PrintingServiceRequest
            {
                AddSaturdayService = accessorials.ExecuteQuery("Saturday Delivery"),
                AuthenticationInfo = new AuthenticationContext
                {
                    Username = _credentials.Username,
                    Password = _credentials.Password
                },
                BillRef = MessageHelpers.GetCustomerReferenceInfo(shipment, package, _accountProperties.BillingReference1),
                BillRef2 = MessageHelpers.GetCustomerReferenceInfo(shipment, package, _accountProperties.BillingReference2),
                BillRef3 = MessageHelpers.GetCustomerReferenceInfo(shipment, package, _accountProperties.BillingReference3),
                BillRef4 = MessageHelpers.GetCustomerReferenceInfo(shipment, package, _accountProperties.BillingReference4),
                Customer = new CustomerContext
                {
                    AccountNumber = AccountNumber
                },
                DeclaredValue = GetDeclaredValue(accessorials),
                DeliveryNotification = false,
                EncodeLabel = true,
                Format = LabelFormat.ZPL,
                FromAddress1 = shipFromInfo.AddressLine1,
                FromAddress2 = shipFromInfo.AddressLine2,
                FromCity = shipFromInfo.City,
                FromCompany = shipment.ShipFromAddress.CompanyName,
                FromCountry = Country.UnitedStates,
                FromName = shipFromInfo.ContactName,
                FromPhone = shipFromInfo.PhoneNumber,
                FromState = shipFromInfo.State,
                FromZipCode = Get5DigitZip(shipFromInfo.PostalCode),
                Height = package.Height,
                LabelSize = PrintingSize.s4x5,
                Length = package.Length,
                LsoSuppliesUsed = false,
                NotificationEmailAddress = "",
                PONumber = shipment.ShipToAddress.ReferenceNumber,
                PromoCode = "",
                ResidentialDelivery = accessorials.ExecuteQuery("Residential Delivery"),
                ServiceType = GetServiceTypeFromService(service),
                SignatureRequirement = GetSignatureRequirement(accessorials),
                ToAddress1 = shipment.ShipToAddress.AddressLine1,
                ToAddress2 = shipment.ShipToAddress.AddressLine2,
                ToCity = shipment.ShipToAddress.City,
                ToCompany = shipment.ShipToAddress.CompanyName,
                ToCountry = Country.UnitedStates,
                ToName = shipment.ShipToAddress.ContactName,
                ToPhone = shipment.ShipToAddress.PhoneNumber,
                ToState = shipment.ShipToAddress.State,
                ToZipCode = Get5DigitZip(shipment.ShipToAddress.PostalCode),
                UseSimple = SimpleService,
                Weight = package.ActualWeight,
                Width = package.Width
            };

            // The initializer leaves notification off with an empty address; a "Delivery
            // Notification" accessorial turns it on and supplies the e-mail address through its
            // AccessorialCode.
            var notification = accessorials.GetAccessorialDynamicFee("Delivery Notification");

            if (notification != null)
            {
                labelRequest.DeliveryNotification = true;
                labelRequest.NotificationEmailAddress = notification.AccessorialCode;
            }

            // The promo code also travels in the accessorial's AccessorialCode and stays empty
            // when that accessorial is absent.
            var promoCode = accessorials.GetAccessorialDynamicFee("Promo Code");

            if (promoCode != null)
            {
                labelRequest.PromoCode = promoCode.AccessorialCode;
            }

            try
            {
                var result = _wsClient.PrintAirbill(labelRequest);

                var shippingResult = new ShippingResult
                {
                    TotalCharge = result.EstimatedTotalCharge
                };

                // Only the first label entry is read, and charges are parsed only when at least
                // one label came back, so a reply with no labels yields just TotalCharge and any
                // images.
                if (result.LabelsData != null && result.LabelsData.Length > 0)
                {
                    shippingResult.WeightCharge = result.LabelsData[0].Weight;
                    shippingResult.RawSortCode = result.LabelsData[0].SortCode;
                    shippingResult.TrackingNumber = result.LabelsData[0].AirbillNo;

                    if (result.LabelsData[0].PartnerData != null)
                    {
                        shippingResult.DsSortCode = result.LabelsData[0].PartnerData.SortCode;
                        shippingResult.DsTrackingNumber = result.LabelsData[0].PartnerData.TrackingNo;
                    }

                    // Runs after TotalCharge is set, because ParseCharges derives the shipping
                    // charge from it.
                    ParseCharges(result.ChargesAndFees, shippingResult);
                }

                if (result.Images != null)
                {
                    // Select is lazy, so each image is decoded when the caller enumerates
                    // LabelData, after this method and its exception handling have returned.
                    shippingResult.LabelData = result.Images.Select(x => Convert.FromBase64String(x.Base64data));
                }

                return shippingResult;
            }
            catch (FaultException ex)
            {
                // This handler sits before the general one so SOAP faults get code-based messages
                // rather than the generic failure.
                var messageFault = ex.CreateMessageFault();

                // Without a detail element there is no code to read, so the fault is wrapped using
                // the not-available-to-destination message for the service name.
                if (!messageFault.HasDetail)
                {
                    throw new WeltaZoFaultException(
                        MessageHelpers.GetMessageException(
                            MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, service.Name).Message,
                        LsoCarrierNumber,
                        new CarrierModuleException("LSO Shipping failed with an unknown response"));
                }

                // The detail is read as raw XML and searched for "code" and "action" elements at
                // any depth; missing ones come back as empty strings.
                var element = messageFault.GetDetail<XmlElement>();
                var code = GetElementValue(element, "code");
                var action = GetElementValue(element, "action");

                if (!string.IsNullOrEmpty(code))
                {
                    // Code 601120 is reported with the localized not-available-to-destination
                    // message for the service name.
                    if (code == "601120")
                    {
                        throw new WeltaZoRuleException(
                            MessageManager.GetMessage(
                                MessageKeys.Exceptions.Rating
                                    .CarrierServiceNotAvailableToDestination, service.Name),
                            LsoCarrierNumber, ex);
                    }

                    // Any other code is passed through with its action text, e.g. code "X1" and
                    // action "Check ZIP" give "X1: Check ZIP(LSO)".
                    throw new WeltaZoRuleException(
                        $"{code}: {action}(LSO)", LsoCarrierNumber, ex);
                }

                // A detail whose code is empty or missing falls through to this generic fault.
                throw new WeltaZoFaultException("LSO Shipping failed with an unknown response", LsoCarrierNumber, ex);
            }
            catch (Exception ex)
            {
                // Timeouts become a dedicated timeout exception that carries no carrier number or
                // inner exception; anything else is wrapped as a generic fault.
                if (ex is TimeoutException)
                {
                    throw new ExternalCarrierTimeoutDataAccessException("External carrier timeout (LSO)");
                }
                throw new WeltaZoFaultException("LSO operation failed with an unknown response", LsoCarrierNumber, ex);
            }
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Maps four known charge descriptions, compared case-insensitively, onto the application's
        /// fee names; other descriptions are skipped but stay inside TotalCharge.
        /// result.AccessorialFees must already exist.
        /// </summary>
        protected void ParseCharges(PrintingServiceCharge[] charges, ShippingResult result)
        {
            if (charges == null)
            {
                return;
            }

            foreach (var charge in charges)
            {
                if (charge.Description.Equals("Estimated Fuel Charges", StringComparison.InvariantCultureIgnoreCase))
                {
                    result.AccessorialFees.Add("Fuel Surcharge", charge.Amount);
                }
                else if (charge.Description.Equals("Estimated Remote Delivery Fee",
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    result.AccessorialFees.Add("Remote Delivery Area Surcharge", charge.Amount);
                }
                else if (charge.Description.Equals("Estimated Residential Delivery Fee",
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    result.AccessorialFees.Add("Residential Delivery", charge.Amount);
                }
                else if (charge.Description.Equals("Estimated Signature Fee",
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    result.AccessorialFees.Add("Signature Required", charge.Amount);
                }
            }

            // Shipping charge is what remains after the mapped fees, e.g. total 20.00 with fuel
            // 2.00 and residential 3.00 gives 15.00. With a null charges array this line is never
            // reached and ShippingCharge stays unset.
            result.ShippingCharge = result.TotalCharge - result.AccessorialFees.Sum(x => x.Value);
        }

        /// <summary>
        /// Declared Value takes priority over Insurance; the amount is parsed from the
        /// accessorial's AccessorialCode, and with neither present zero is sent.
        /// </summary>
        protected decimal GetDeclaredValue(ShipmentAccessorialHelpers accessorials)
        {
            var dv = accessorials.FirstOrDefault(x => x.AccessorialName == "Declared Value");

            if (dv != null)
            {
                return MessageHelpers.ParseDecimal(dv.AccessorialCode);
            }

            var ins = accessorials.FirstOrDefault(x => x.AccessorialName == "Insurance");

            if (ins != null)
            {
                return MessageHelpers.ParseDecimal(ins.AccessorialCode);
            }

            return decimal.Zero;
        }

        /// <summary>
        /// Checks run from strictest to loosest, so a shipment carrying both Adult and plain
        /// Signature Required gets Signature.Adult; with none of the three it returns
        /// Signature.None.
        /// </summary>
        protected Signature GetSignatureRequirement(ShipmentAccessorialHelpers accessorials)
        {
            // There is no optional so we must use the most strict requirement
            if (accessorials.ExecuteQuery("Adult Signature Required"))
            {
                return Signature.Adult;
            }
            if (accessorials.ExecuteQuery("Direct Signature Required"))
            {
                return Signature.Recipient;
            }
            if (accessorials.ExecuteQuery("Signature Required"))
            {
                return Signature.General;
            }
            accessorials.ExecuteQuery("Signature Release");
            return Signature.None;
        }

        /// <summary>
        /// Maps the service's one-character billing code to the carrier's service type, comparing
        /// case-sensitively.
        /// </summary>
        protected static ServiceType GetServiceTypeFromService(ServiceInformation service)
        {
            switch (service.BillingCode)
            {
                case "C":
                    return ServiceType.ECommerce;
                case "E":
                    return ServiceType.PriorityEarly;
                case "B":
                    return ServiceType.PriorityBasic;
                case "G":
                    return ServiceType.GroundEarly;
                case "2":
                    return ServiceType.Priority2ndDay;
                case "N":
                    return ServiceType.PriorityNoon;
                case "S":
                    return ServiceType.PrioritySaturday;
                case "V":
                    return ServiceType.LSOPlus;
                case "M":
                    return ServiceType.Mexico;
                case "W":
                    return ServiceType.GroundBasic;
                default:
                    // An unrecognised code throws a plain Exception; because this runs while the
                    // request is built, outside PrintAirbill's try, it is not wrapped.
                    throw new Exception($"Unknown service type {service.Description} - {service.BillingCode}");
            }
        }

        /// <summary>
        /// Sent as the account number whenever IsTesting reports LSO certification enabled,
        /// overriding both configured numbers.
        /// </summary>
        protected static readonly int LsoTestingAccountNumber = 111111;

        /// <summary>
        /// Identifies this carrier in the rule and fault exceptions thrown from PrintAirbill.
        /// </summary>
        private const int LsoCarrierNumber = 903;

        /// <summary>
        /// Tries sources in order: the testing account, then the billing account number when it
        /// converts to a value above zero, and finally the plain account number.
        /// </summary>
        protected static int ResolveAccountNumber(string accountNumber, string billingAccountNumber)
        {
            if (IsTesting())
            {
                return LsoTestingAccountNumber;
            }

            if (!string.IsNullOrEmpty(billingAccountNumber))
            {
                var parsedAccountNumber = billingAccountNumber.ToInt(0);

                if (parsedAccountNumber > 0)
                {
                    return parsedAccountNumber;
                }
            }

            // Reached when billingAccountNumber is empty or converts to zero or less.
            return accountNumber.ToInt(0);
        }

        /// <summary>
        /// Keeps the first five characters, e.g. "78701-1234" becomes "78701"; shorter values pass
        /// through unchanged, and null or empty give an empty string.
        /// </summary>
        protected static string Get5DigitZip(string zip)
        {
            if (!string.IsNullOrEmpty(zip))
            {
                if (zip.Length > 5)
                {
                    return zip.Substring(0, 5);
                }

                return zip;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the inner text of the first element with the given tag name anywhere under
        /// element, or an empty string when element is null or nothing matches.
        /// </summary>
        private static string GetElementValue(XmlElement element, string tag)
        {
            if (element != null)
            {
                var nl = element.GetElementsByTagName(tag);
                if (nl != null && nl.Count > 0)
                {
                    return nl[0].InnerText;
                }
            }
            return string.Empty;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reads the "LsoSendTimeout" app setting as milliseconds, e.g. "60000" gives 60 seconds; a
        /// missing or non-integer value falls back to 300 seconds.
        /// </summary>
        virtual protected TimeSpan TransactionSendTimeout
        {
            get
            {
                const string sendTimeout = "LsoSendTimeout";
                String timeout = ConfigurationManager.AppSettings[sendTimeout];
                int timeoutMiliseconds;

                if (!string.IsNullOrEmpty(timeout) && int.TryParse(timeout, out timeoutMiliseconds))
                {
                    return new TimeSpan(0, 0, 0, 0, timeoutMiliseconds);
                }

                return new TimeSpan(0, 0, 300);
            }
        }

        /// <summary>
        /// True only when the certification list has an enabled entry whose abbreviation is "LSO",
        /// ignoring case; SingleOrDefault throws if more than one such entry exists.
        /// </summary>
        protected static bool IsTesting()
        {
            var certInfo = WeltaZoConfig.GetCertificationInfo().SingleOrDefault(c => c.Abbreviation.Equals("LSO", StringComparison.CurrentCultureIgnoreCase));

            if (certInfo != null && certInfo.Enabled)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the client through a using block when called with true; _disposed is set either
        /// way, so later calls do nothing.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    using (_wsClient)
                    {
                    }
                }
            }

            _disposed = true;
        }

        #endregion
    }
}
