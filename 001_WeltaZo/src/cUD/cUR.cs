using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using App.Shipping.Support;
using WeltaZo.Carriers.End;
using WeltaZo.Carriers.End.Proxy;
using WeltaZo.End.Logging;
using WeltaZo.End.Persistence;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Address = WeltaZo.Integration.DataObjects.Shipping.Address;

namespace cUD
{
    /// <summary>
    /// The Endicia label service client of one account: rates, labels, refunds, the postage balance,
    /// postage purchases and pass phrase changes. The account, pass phrase, requester id and service
    /// address come from EndiciaCredentials; a reply with a non-zero status is an EndiciaRuleException
    /// (EndiciaUnspecifiedErrorException when it gives no message), no reply an
    /// EndiciaServiceUnavailableException.
    /// </summary>
    internal class cUR : IDisposable
    {
        private readonly EndAccountProperties properties;
        private readonly EndiciaCredentials credentials;
        private EwsLabelServiceSoapClient client;

        public cUR(EndAccountProperties accountProperties)
        {
            this.properties = accountProperties;
            this.credentials = EndiciaCredentials.Create(accountProperties.AccountID, accountProperties.PassPhrase);
        }

        /// <summary>The postage of a package: its service's mail class and shape, weight in ounces, size and value.</summary>
        public PostageRateResponse cUY(cVI serviceType, string fromPostalCode, string toCity, string toState, string toPostalCode, string toCountryCode, DateTime shipDate,
            decimal weight, int length, int width, int height, decimal declaredValue)
        {
            var request = new PostageRateRequest
            {
                RequesterID = credentials.RequesterID,
                CertifiedIntermediary = CreateIntermediary(),
                MailClass = serviceType.byV,
                MailpieceShape = serviceType.cVV,
                PackageTypeIndicator = serviceType.cWb,
                SortType = serviceType.dalneNor,
                EntryFacility = serviceType.cWh,
                WeightOz = (double)LN.WeightCalculator.PoundsToOunces(weight),
                MailpieceDimensions = new Dimensions { Length = length, Width = width, Height = height },
                Value = (float)declaredValue,
                FromPostalCode = fromPostalCode,
                ToCity = toCity,
                ToState = toState,
                ToPostalCode = toPostalCode,
                ToCountryCode = toCountryCode,
                ShipDate = shipDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)
            };

            var response = Send(() => Client.CalculatePostageRate(request));
            CheckStatus(response.Status, response.ErrorMessage);
            if (response.PostagePrice == null || response.PostagePrice.Length == 0)
            {
                throw new EndiciaUnspecifiedErrorException();
            }
            return response;
        }

        /// <summary>Buys the label of a package (see CreateLabelRequest).</summary>
        public LabelRequestResponse cM(string requestId, at.ShippingService service, cVI serviceMap, Shipment shipment, Package package, LabelType labelType)
        {
            var request = CreateLabelRequest(requestId, service, serviceMap, shipment, package, labelType);
            var response = Send(() => Client.GetPostageLabel(request));
            CheckStatus(response.Status, response.ErrorMessage);
            return response;
        }

        /// <summary>
        /// The label request of a package: the account, the service's label and mail settings, the
        /// weight in ounces and size, the sender (the site's address when the account ships from it)
        /// and recipient, the extra services and insured value of the package, the account's
        /// reference, rubber stamp and cost center fields, and the customs lines of an export.
        /// </summary>
        public LabelRequest CreateLabelRequest(string requestId, at.ShippingService service, cVI serviceMap, Shipment shipment, Package package, LabelType labelType)
        {
            Address from = properties.FromAddressMode == FromAddressMode.SiteAddress ? at.dD.dK.eA(shipment.ShipmentIdentifier.SiteName).SiteAddress : shipment.ShipFromAddress;
            Address to = shipment.ShipToAddress;
            var specialServices = new ShipmentReferenceLookup(shipment, package);

            var request = new LabelRequest
            {
                RequesterID = credentials.RequesterID,
                AccountID = credentials.AccountID,
                PassPhrase = credentials.PassPhrase,
                PartnerTransactionID = requestId,
                Test = properties.SampleOnly ? "YES" : "NO",
                LabelType = serviceMap.cbt,
                LabelSubtype = serviceMap.cVR,
                ImageFormat = cVb(service, shipment, labelType),
                IntegratedFormType = serviceMap.cVY,
                MailClass = serviceMap.byV,
                MailpieceShape = serviceMap.cVV,
                PackageTypeIndicator = serviceMap.cWb,
                SortType = serviceMap.dalneNor,
                WeightOz = (double)LN.WeightCalculator.PoundsToOunces(package.ActualWeight),
                MailpieceDimensions = new Dimensions { Length = package.Length, Width = package.Width, Height = package.Height },
                ShipDate = package.ShipDateTime == null ? null : package.ShipDateTime.Date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                FromName = from.ContactName,
                FromCompany = from.CompanyName,
                ReturnAddress1 = from.AddressLine1,
                ReturnAddress2 = from.AddressLine2,
                ReturnAddress3 = from.AddressLine3,
                FromCity = from.City,
                FromState = from.State,
                FromPostalCode = from.PostalCode,
                FromPhone = ShipmentHelpers.fe(from.PhoneNumber),
                FromEMail = from.EmailAddress,
                ToName = to.ContactName,
                ToCompany = to.CompanyName,
                ToAddress1 = to.AddressLine1,
                ToAddress2 = to.AddressLine2,
                ToAddress3 = to.AddressLine3,
                ToCity = to.City,
                ToState = to.State,
                ToPostalCode = to.PostalCode,
                ToCountryCode = new WeltaZo.Core.Countries.Country(to.CountryName).IsoAlpha2,
                ToPhone = ShipmentHelpers.fe(to.PhoneNumber),
                ToEMail = to.EmailAddress,
                Stealth = new ShipmentReferenceLookup(shipment).ContainsName("Stealth Postage") ? "TRUE" : "FALSE",
                Services = CreateServices(specialServices),
                ReferenceID = ShipmentHelpers.GetFieldValue(shipment, package, properties.Reference1Field),
                ReferenceID2 = ShipmentHelpers.GetFieldValue(shipment, package, properties.Reference2Field),
                ReferenceID3 = ShipmentHelpers.GetFieldValue(shipment, package, properties.Reference3Field),
                ReferenceID4 = ShipmentHelpers.GetFieldValue(shipment, package, properties.Reference4Field),
                RubberStamp1 = ShipmentHelpers.GetFieldValue(shipment, package, properties.RubberStamp1Field),
                RubberStamp2 = ShipmentHelpers.GetFieldValue(shipment, package, properties.RubberStamp2Field),
                RubberStamp3 = ShipmentHelpers.GetFieldValue(shipment, package, properties.RubberStamp3Field),
                CostCenter = ShipmentHelpers.fr(ShipmentHelpers.GetFieldValue(shipment, package, properties.CostCenterField))
            };

            var insurance = specialServices.FindByName("Insured Mail Endicia") ?? specialServices.FindByName("Insured Mail USPS");
            if (insurance != null)
            {
                request.Value = (float)ShipmentHelpers.ft(insurance.Amount);
            }

            if (shipment.ShipmentExport != null && package.PackageCommodityList != null && package.PackageCommodityList.Length > 0)
            {
                request.CustomsCertify = "TRUE";
                request.CustomsSigner = from.ContactName;
                request.CustomsInfo = new CustomsInfo
                {
                    ContentsType = GetContentsType(shipment.ShipmentExport),
                    ContentsExplanation = shipment.ShipmentExport.DescriptionOfGoods,
                    CustomsItems = package.PackageCommodityList.Select(x => new CustomsItem
                    {
                        Description = x.CommodityDesc,
                        Quantity = (int)x.CommodityQuantity,
                        Weight = (float)LN.WeightCalculator.PoundsToOunces(x.CommodityWeight),
                        Value = x.CommodityValue,
                        CountryOfOrigin = new WeltaZo.Core.Countries.Country(x.CountryOfManufacture).IsoAlpha2
                    }).ToArray()
                };
            }

            return request;
        }

        /// <summary>Asks for the refund of a label's postage; an EndiciaFaultException when it is refused.</summary>
        public void cVa(string trackingNumber)
        {
            var request = new RefundRequest
            {
                RequesterID = credentials.RequesterID,
                RequestID = Ex.IdentifierGenerator.ES(9),
                CertifiedIntermediary = CreateIntermediary(),
                PicNumbers = new[] { trackingNumber }
            };

            var response = Send(() => Client.GetRefund(request));
            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                throw new EndiciaFaultException(response.ErrorMessage);
            }
        }

        /// <summary>
        /// The image format of a label: PDF for an international service, whose label carries the
        /// customs form; else the format of the printer's label type.
        /// </summary>
        public string cVb(at.ShippingService service, Shipment shipment, LabelType labelType)
        {
            return service.IsInternational ? "PDF" : EndLabelFormat.GetImageFormat(labelType);
        }

        public decimal GetPostageBalance()
        {
            var request = new AccountStatusRequest
            {
                RequesterID = credentials.RequesterID,
                RequestID = Ex.IdentifierGenerator.ES(9),
                CertifiedIntermediary = CreateIntermediary()
            };

            var response = Send(() => Client.GetAccountStatus(request));
            CheckStatus(response.Status, response.ErrorMessage);
            if (response.CertifiedIntermediary == null)
            {
                throw new EndiciaBalanceUnavailableException();
            }
            return response.CertifiedIntermediary.PostageBalance;
        }

        /// <summary>
        /// Buys postage for the account; the purchase is logged as succeeded or failed under its
        /// request id.
        /// </summary>
        public void PurchasePostage(string siteName, string accountNumber, decimal amount)
        {
            var request = new RecreditRequest
            {
                RequesterID = credentials.RequesterID,
                RequestID = Ex.IdentifierGenerator.ES(9),
                CertifiedIntermediary = CreateIntermediary(),
                RecreditAmount = amount.ToString("0.00", CultureInfo.InvariantCulture)
            };

            RecreditRequestResponse response;
            try
            {
                response = Send(() => Client.BuyPostage(request));
            }
            catch (Exception e)
            {
                EndAccountRepository.LogPurchaseFailed(siteName, accountNumber, e.Message, request.RequestID);
                throw;
            }

            if (response.Status != 0)
            {
                EndAccountRepository.LogPurchaseFailed(siteName, accountNumber, response.ErrorMessage, request.RequestID);
                CheckStatus(response.Status, response.ErrorMessage);
            }
            EndAccountRepository.LogPurchaseSucceeded(siteName, accountNumber, amount, request.RequestID);
        }

        public void ChangePassPhrase(string newPassPhrase)
        {
            var request = new ChangePassPhraseRequest
            {
                RequesterID = credentials.RequesterID,
                RequestID = Ex.IdentifierGenerator.ES(9),
                CertifiedIntermediary = CreateIntermediary(),
                NewPassPhrase = newPassPhrase
            };

            var response = Send(() => Client.ChangePassPhrase(request));
            CheckStatus(response.Status, response.ErrorMessage);
        }

        public void Dispose()
        {
            if (client == null)
            {
                return;
            }
            if (client.State == CommunicationState.Faulted)
            {
                client.Abort();
            }
            else
            {
                ((IDisposable)client).Dispose();
            }
            client = null;
        }

        private EwsLabelServiceSoapClient Client
        {
            get
            {
                if (client == null)
                {
                    if (string.IsNullOrEmpty(credentials.ServiceUrl))
                    {
                        throw new EndiciaServiceUnavailableException();
                    }
                    var binding = new BasicHttpBinding(credentials.ServiceUrl.StartsWith("https", StringComparison.OrdinalIgnoreCase) ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None)
                    {
                        MaxReceivedMessageSize = int.MaxValue,
                        MaxBufferSize = int.MaxValue
                    };
                    int timeout;
                    if (int.TryParse(ConfigurationManager.AppSettings["EndiciaSendTimeout"], out timeout))
                    {
                        binding.SendTimeout = TimeSpan.FromSeconds(timeout);
                    }
                    client = new EwsLabelServiceSoapClient(binding, new EndpointAddress(credentials.ServiceUrl));
                    client.Endpoint.Behaviors.Add(new MessageLoggingBehavior(EwsMessageLog.Write));
                }
                return client;
            }
        }

        private CertifiedIntermediary CreateIntermediary()
        {
            return new CertifiedIntermediary { AccountID = credentials.AccountID, PassPhrase = credentials.PassPhrase };
        }

        private static SpecialServices CreateServices(ShipmentReferenceLookup specialServices)
        {
            Func<string, string> on = name => specialServices.ContainsName(name) ? "ON" : "OFF";
            return new SpecialServices
            {
                CertifiedMail = on("Certified Mail"),
                DeliveryConfirmation = on("Delivery Confirmation"),
                SignatureConfirmation = on("Signature Confirmation"),
                RegisteredMail = on("Registered Mail"),
                RestrictedDelivery = on("Restricted Delivery"),
                ReturnReceipt = on("Return Receipt"),
                AdultSignature = on("Adult Signature"),
                AdultSignatureRestrictedDelivery = on("Adult Signature Restricted Delivery"),
                InsuredMail = specialServices.ContainsName("Insured Mail Endicia") ? "ENDICIA" : specialServices.ContainsName("Insured Mail USPS") ? "USPS" : "OFF"
            };
        }

        private static string GetContentsType(ShipmentExport export)
        {
            if (export.IsDocumentsOnly) return "Documents";
            string reason = export.ReasonForExport ?? string.Empty;
            if (reason.Equals("Gift", StringComparison.InvariantCultureIgnoreCase)) return "Gift";
            if (reason.IndexOf("Sample", StringComparison.InvariantCultureIgnoreCase) >= 0) return "Sample";
            if (reason.IndexOf("Return", StringComparison.InvariantCultureIgnoreCase) >= 0) return "ReturnedGoods";
            return "Other";
        }

        private static void CheckStatus(int status, string errorMessage)
        {
            if (status == 0) return;
            if (string.IsNullOrEmpty(errorMessage)) throw new EndiciaUnspecifiedErrorException();
            throw new EndiciaRuleException(errorMessage);
        }

        private static T Send<T>(Func<T> call) where T : class
        {
            T response;
            try
            {
                response = call();
            }
            catch (CommunicationException)
            {
                throw new EndiciaServiceUnavailableException();
            }
            catch (TimeoutException)
            {
                throw new EndiciaServiceUnavailableException();
            }
            if (response == null)
            {
                throw new EndiciaServiceUnavailableException();
            }
            return response;
        }
    }
}
