#pragma warning disable 1591

namespace crp
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using cmb;
    using clh;
    using at;
    using WeltaZo.Core;
    using WeltaZo.Integration.DataObjects.Logging;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Rating;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Resources;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Carriers.Fxf.Transaction.V20.Proxy;
    using CloseProxy = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close;
    using RateProxy = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;
    using RegistrationProxy = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Registration;
    using ShipProxy = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship;
    using UploadProxy = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.UploadDocument;
    using FDX = WeltaZo.Integration.DataObjects.Shipping.FreightUnit;
    using SD = WeltaZo.Integration.DataObjects.Shipping;
    using CloseDocument = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocument;
    using GCDocument = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.CloseDocument;

    /// <summary>
    ///     Defines the framework and methods available for interacting with the FXF web service functions.
    /// </summary>
    internal class FxfTransactionClient : IDisposable
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="FxfTransactionClient"/> class.
        /// </summary>
        /// <param name="accountProperties">Account information, e.g. Account number.</param>
        public FxfTransactionClient(WeltaZo.Integration.DataObjects.Management.FxfAccountProperties accountProperties)
        {
            AccountProperties = accountProperties;
            //to access the config settings

            Settings = cmb.cmd.cmj();

            // Transport security with no client credential type, so HTTPS is used and
            // authentication rides in the request bodies. All five clients share this one binding
            // instance.
            var binding = new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.Transport);
            binding.Security.Transport.ClientCredentialType = System.ServiceModel.HttpClientCredentialType.None;
            // Raised to int.MaxValue so that large replies, such as label images and close
            // documents, are not rejected by the default size limit.
            binding.MaxReceivedMessageSize = 2147483647;

            registrationClient = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Registration.RegistrationPortTypeClient(binding, Settings.cmu.cmI);
            rateClient = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.RatePortTypeClient(binding, Settings.cmu.cmE);
            shipClient = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.ShipPortTypeClient(binding, Settings.cmu.cmK);
            closeClient = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.ClosePortTypeClient(binding, Settings.cmu.cmM);
            uploadDocumentClient = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.UploadDocument.UploadDocumentPortTypeClient(binding, Settings.cmu.cmO);

            // Certification mode swaps in different endpoint behaviors per service. Close and
            // upload share the same inner behavior type.
            if (IsCertificationEnabled())
            {
                registrationClient.Endpoint.EndpointBehaviors.Add(new cmS(new cmY()));
                rateClient.Endpoint.EndpointBehaviors.Add(new cmS(new cmZ()));
                shipClient.Endpoint.EndpointBehaviors.Add(new cmS(new cna()));
                closeClient.Endpoint.EndpointBehaviors.Add(new cmS(new cne()));
                uploadDocumentClient.Endpoint.EndpointBehaviors.Add(new cmS(new cne()));
            }
            else
            {

                // Outside certification, every client gets the same behavior.
                registrationClient.Endpoint.EndpointBehaviors.Add(new aEf(UV.hp));
                rateClient.Endpoint.EndpointBehaviors.Add(new aEf(UV.hp));
                shipClient.Endpoint.EndpointBehaviors.Add(new aEf(UV.hp));
                closeClient.Endpoint.EndpointBehaviors.Add(new aEf(UV.hp));
                uploadDocumentClient.Endpoint.EndpointBehaviors.Add(new aEf(UV.hp));
            }
        }
        protected readonly WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.ClosePortTypeClient closeClient;
        protected WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.ClosePortTypeClient CloseClient
        {
            get
            {
                // The client is opened on first use and reused afterwards. A client that is Closed
                // or Faulted is passed to Open again, and WCF throws for those states.
                if (closeClient != null
                    && closeClient.State != System.ServiceModel.CommunicationState.Opening
                    && closeClient.State != System.ServiceModel.CommunicationState.Opened)
                {
                    closeClient.Open();
                }

                return closeClient;
            }
        }

        protected readonly WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.RatePortTypeClient rateClient;
        protected WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.RatePortTypeClient RateClient
        {
            get
            {
                if (rateClient != null
                    && rateClient.State != System.ServiceModel.CommunicationState.Opening
                    && rateClient.State != System.ServiceModel.CommunicationState.Opened)
                {
                    rateClient.Open();
                }

                return rateClient;
            }
        }

        protected readonly WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Registration.RegistrationPortTypeClient registrationClient;
        protected WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Registration.RegistrationPortTypeClient RegistrationClient
        {
            get
            {
                if (registrationClient != null
                    && registrationClient.State != System.ServiceModel.CommunicationState.Opening
                    && registrationClient.State != System.ServiceModel.CommunicationState.Opened)
                {
                    registrationClient.Open();
                }

                return registrationClient;
            }
        }

        protected readonly WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.ShipPortTypeClient shipClient;
        protected WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.ShipPortTypeClient ShipClient
        {
            get
            {
                if (shipClient != null 
                    && shipClient.State != System.ServiceModel.CommunicationState.Opening
                    && shipClient.State != System.ServiceModel.CommunicationState.Opened)
                {
                    shipClient.Open();
                }

                return shipClient;
            }
        }

        protected readonly WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.UploadDocument.UploadDocumentPortTypeClient uploadDocumentClient;
        protected WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.UploadDocument.UploadDocumentPortTypeClient UploadDocumentClient
        {
            get
            {
                if (uploadDocumentClient != null
                    && uploadDocumentClient.State != System.ServiceModel.CommunicationState.Opening
                    && uploadDocumentClient.State != System.ServiceModel.CommunicationState.Opened)
                {
                    uploadDocumentClient.Open();
                }

                return uploadDocumentClient;
            }
        }

        protected cmb.cml Settings;

        protected WeltaZo.Integration.DataObjects.Management.FxfAccountProperties AccountProperties;

        private static bool IsCertificationEnabled()
        {
            // The first certification entry whose abbreviation matches "FDX" (ignoring case)
            // decides. With no entry, certification is off.
            CertificationInfo certificationInfo = WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
            if (certificationInfo != null && certificationInfo.Enabled)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///     Gets the rate for a package.
        /// </summary>
        /// <param name="siteName">Site Name.</param>
        /// <param name="siteService">Service information.</param>
        /// <param name="shipFrom">The Ship From address.</param>
        /// <param name="shipTo">The Ship To address.</param>
        /// <param name="packageInfo">Dimension information.</param>
        /// <param name="packageRate">Rating information; discounts, fuel, etc.</param>
        /// <param name="shipDate">The date the package will be shipped.</param>
        public void GetRates(string siteName, WeltaZo.Integration.DataObjects.Management.SiteService siteService, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo packageInfo, ref PackageRate packageRate, DateTime shipDate)
        {
            // This copies the management site service into the shipping type used by the overload
            // below. Only these six fields carry over.
            var service = new WeltaZo.Integration.DataObjects.Shipping.SiteService
            {
                CarrierServiceCode = siteService.CarrierServiceCode,
                CarrierAbbreviation = siteService.CarrierAbbreviation,
                ServiceLevel = siteService.ServiceLevel,
                ServiceType = siteService.ServiceType,
                ServiceTypeCode = siteService.ServiceTypeCode,
                SiteServiceCode = siteService.SiteServiceCode,
            };

            GetRates(siteName, service, shipFrom, shipTo, packageInfo, ref packageRate, shipDate);
        }

        /// <summary>
        ///     Gets the rate for a package.
        /// </summary>
        /// <param name="siteName">Site Name.</param>
        /// <param name="siteService">Service information.</param>
        /// <param name="shipFrom">The Ship From address.</param>
        /// <param name="shipTo">The Ship To address.</param>
        /// <param name="packageInfo">Dimension information.</param>
        /// <param name="packageRate">Rating information; discounts, fuel, etc.</param>
        /// <param name="shipDate">The date the package will be shipped.</param>
        public void GetRates(string siteName, SD.SiteService siteService, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo packageInfo, ref PackageRate packageRate, DateTime shipDate)
        {
            // The request is built outside the try, so errors while building it are not wrapped
            // like service errors.
            var request = new cpi(Settings.cmr, AccountProperties, siteName, siteService, shipFrom, shipTo, packageInfo, shipDate).WS();

            try
            {
                RateProxy.RateReply reply = RateClient.getRates(request);

                if (null == reply) { throw new cnv(); }

                // A reply counts as usable only when its severity names a member of the enum and
                // is SUCCESS, WARNING or NOTE. A WARNING reply still produces a rate.
                if(IsValid<RateProxy.NotificationSeverityType>(reply.HighestSeverity.ToString()))
                {
                    var rateReplyDetail =
                        reply.RateReplyDetails.FirstOrDefault();

                    // An empty reply detail list, with a success severity, means the service does
                    // not serve this destination.
                    if (null == rateReplyDetail)
                    {
                        throw Fz.eW.HV(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, siteService.SiteServiceCode);
                    }

                    // GetAmount tries the shipment-level rate type first and the package-level
                    // type second. Null means neither appears in the reply.
                    decimal? inBoundEntitlementFee = GetAmount(rateReplyDetail.RatedShipmentDetails,
                        RateProxy.ReturnedRateType.PAYOR_ACCOUNT_SHIPMENT,
                        RateProxy.ReturnedRateType.PAYOR_ACCOUNT_PACKAGE);

                    decimal? listRate = GetAmount(rateReplyDetail.RatedShipmentDetails,
                        RateProxy.ReturnedRateType.PAYOR_LIST_SHIPMENT,
                        RateProxy.ReturnedRateType.PAYOR_LIST_PACKAGE);

                    RateProxy.TransitTimeType transitTime = rateReplyDetail.TransitTime;
                    // Zone and billed weight are read only from the first rated detail, even when
                    // the amounts above came from a later one.
                    var rateZone = rateReplyDetail.RatedShipmentDetails[0].ShipmentRateDetail.RateZone;
                    var chargeableWeight = rateReplyDetail.RatedShipmentDetails[0].ShipmentRateDetail.TotalBillingWeight;
                    // The billed weight from the carrier is used when present. Otherwise the
                    // actual package weight stands in for both dim and ship weight. For example, a
                    // billed weight of 12 on a 9 lb package gives DimWeight = ShipWeight = 12.
                    var dimWeight = chargeableWeight != null ? chargeableWeight.Value : packageInfo.ActualWeight;

                    // The argument order sets which rate wins. The negotiated rate prefers the
                    // account amount and falls back to the list amount. The published rate prefers
                    // the list amount and falls back to the account amount. When both are missing
                    // or zero, both rates are zero.
                    packageRate.NegRate = GetHighestValue(inBoundEntitlementFee, listRate);
                    packageRate.PubRate = GetHighestValue(listRate, inBoundEntitlementFee);
                    packageRate.Zone = new Zone { ZoneNumber = at.eW.fr(rateZone) };
                    packageRate.PackageWeight = new PackageWeight
                                                {
                                                    ActualWeight = packageInfo.ActualWeight,
                                                    DimHeight = packageInfo.DimHeight,
                                                    DimLength = packageInfo.DimLength,
                                                    DimWidth = packageInfo.DimWidth,
                                                    DimWeightFactor = 1,
                                                    DimWeight = dimWeight,
                                                    ShipWeight = dimWeight,
                                                };

                    packageRate.ServiceLevel = GetServiceLevel(transitTime);
                    return;
                }

                throw MakeOperationFailure(reply.Notifications);
            }
            catch (System.ServiceModel.FaultException faultException)
            {
                // The rates failed validation and the WCF service gave us little-to-no useful information.
                // Use the standard FaultException to see if the the service has given more details.
                StringBuilder inlineMessage = new StringBuilder();

                System.ServiceModel.Channels.MessageFault messageFault = faultException.CreateMessageFault();

                if (null != messageFault)
                {
                    using (XmlDictionaryReader reader = messageFault.GetReaderAtDetailContents())
                    {
                        while (reader.Read())
                        {
                            if (string.IsNullOrEmpty(reader.Value)) { continue; }

                            inlineMessage.Append(reader.Value);
                        }
                    }
                }

                // All text nodes in the fault detail are joined with no separator, so a detail
                // holding "8403" and "Saturday" becomes "8403Saturday". Empty nodes (element
                // boundaries) are skipped.
                throw new cnq("FedEx validation failed. Verify rate details.", new cns(inlineMessage.ToString()));
            }
            catch (System.Net.WebException ex)
            {
                throw new cnw(ex);
            }
        }

        /// <summary>
        /// This maps the carrier transit enum to a day count, for example THREE_DAYS gives 3.
        /// </summary>
        protected int GetServiceLevel(RateProxy.TransitTimeType tnt)
        {
            switch (tnt)
            {
                case RateProxy.TransitTimeType.EIGHT_DAYS:
                    return 8;
                case RateProxy.TransitTimeType.EIGHTEEN_DAYS:
                    return 18;
                case RateProxy.TransitTimeType.ELEVEN_DAYS:
                    return 11;
                case RateProxy.TransitTimeType.FIFTEEN_DAYS:
                    return 15;
                case RateProxy.TransitTimeType.FIVE_DAYS:
                    return 5;
                case RateProxy.TransitTimeType.FOUR_DAYS:
                    return 4;
                case RateProxy.TransitTimeType.FOURTEEN_DAYS:
                    return 14;
                case RateProxy.TransitTimeType.NINE_DAYS:
                    return 9;
                case RateProxy.TransitTimeType.NINETEEN_DAYS:
                    return 19;
                case RateProxy.TransitTimeType.ONE_DAY:
                    return 1;
                case RateProxy.TransitTimeType.SEVEN_DAYS:
                    return 7;
                case RateProxy.TransitTimeType.SEVENTEEN_DAYS:
                    return 17;
                case RateProxy.TransitTimeType.SIX_DAYS:
                    return 6;
                case RateProxy.TransitTimeType.SIXTEEN_DAYS:
                    return 16;
                case RateProxy.TransitTimeType.TEN_DAYS:
                    return 10;
                case RateProxy.TransitTimeType.THIRTEEN_DAYS:
                    return 13;
                case RateProxy.TransitTimeType.THREE_DAYS:
                    return 3;
                case RateProxy.TransitTimeType.TWELVE_DAYS:
                    return 12;
                case RateProxy.TransitTimeType.TWENTY_DAYS:
                    return 20;
                case RateProxy.TransitTimeType.TWO_DAYS:
                    return 2;
                default:
                    // Any transit value not listed, including a null-like or newer enum member,
                    // maps to 9 days.
                    return 9;
            }
        }

        /// <summary>
        /// The first matching entry wins. If several details share a rate type, the later ones are
        /// ignored.
        /// </summary>
        protected decimal? GetAmount(IEnumerable<RateProxy.RatedShipmentDetail> result, RateProxy.ReturnedRateType kind, RateProxy.ReturnedRateType alt)
        {
            if (null != result)
            {
                var detail = result.FirstOrDefault(x => x.ShipmentRateDetail.RateType == kind);

                if (null != detail)
                {
                    return detail.ShipmentRateDetail.TotalNetCharge.Amount;
                }

                var altDetail = result.FirstOrDefault(x => x.ShipmentRateDetail.RateType == alt);

                if (null != altDetail)
                {
                    return altDetail.ShipmentRateDetail.TotalNetCharge.Amount;
                }
            }

            return default(decimal?);
        }

        protected decimal GetHighestValue(params decimal?[] values)
        {
            if (null != values && values.Length > 0)
            {
                // This returns the first positive value in argument order, not the largest one.
                // For (0, 12.50) it returns 12.50, and for (15.00, 12.50) it returns 15.00. Nulls
                // and non-positive values are passed over.
                var compiledValues = values.FirstOrDefault(x => x > decimal.Zero);

                if (compiledValues != null && compiledValues.HasValue)
                {
                    return compiledValues.Value;
                }
            }

            // To get around the costs sent back after the negotiation doesn't show any
            // increase in cost (zero) in the weight record kind, but if GetHighestValue does not return a value, then those transactions
            // with zero become a rating error 29100 - 368 - There is no negotiated or published rate associated with this shipment.
            // even though the FedEx web service indicates success.
            return decimal.Zero;
        }

        /// <summary>
        ///     Creates a label.
        /// </summary>
        /// <param name="shipment">The shipment.</param>
        /// <param name="freightUnit">The freight unit.</param>
        /// <param name="currentHandlingUnit">The current handling unit.</param>
        /// <returns>
        ///     Results from the creation of a package shipment label.
        /// </returns>
        public ckM CreateLabel(WeltaZo.Core.Shipment shipment, FDX freightUnit, int currentHandlingUnit)
        {
            var request = new cqB(Settings.cmr, AccountProperties, shipment, freightUnit, currentHandlingUnit).WS();

            // The shipment request is handed off here before the electronic trade check and the
            // service call.
            cpp.cpw(shipment, new clw(shipment.SiteName, shipment.ShipmentInfo.RequestedService.Item as SD.SiteService), request);

            // Trade documents are uploaded before the shipment request is sent. Upload failures
            // are logged inside that method and never stop the label.
            if (IsElectricTrade(request)) { UploadElectricTradeDocuments(shipment.ShipmentInfo.SiteAccount); }

            try
            {
                var response = ShipClient.processShipment(request);

                if (null == response)
                {
                    throw new cnv();
                }


                // A success severity alone is not enough. The reply must also carry completed
                // shipment details, or the notifications are raised.
                if(IsValid<ShipProxy.NotificationSeverityType>(response.HighestSeverity.ToString()) && response.CompletedShipmentDetail != null)
                {
                    // The package passed along is number 1, whatever handling unit was requested.
                    return new ckM(response.CompletedShipmentDetail, new aR(shipment.ShipmentInfo, shipment.GetPackage(1)));
                }


                throw MakeOperationFailure(response.Notifications);
            }
            catch (System.ServiceModel.FaultException faultException)
            {
                // The rates failed validation and the WCF service gave us little-to-no useful information.
                // Use the standard FaultException to see if the the service has given more details.
                StringBuilder inlineMessage = new StringBuilder();
                System.ServiceModel.Channels.MessageFault messageFault = faultException.CreateMessageFault();

                if (null != messageFault)
                {
                    using (XmlDictionaryReader reader = messageFault.GetReaderAtDetailContents())
                    {
                        while (reader.Read())
                        {
                            if (string.IsNullOrEmpty(reader.Value)) { continue; }

                            inlineMessage.Append(reader.Value);
                        }
                    }
                }

                throw new cnq("FedEx validation failed. Verify shipment details.", new cns(inlineMessage.ToString()));
            }
            catch (System.Net.WebException ex)
            {
                throw new cnw(ex);
            }
        }

        private bool IsElectricTrade(ShipProxy.ProcessShipmentRequest request)
        {
            // Any missing level in the request chain means no electronic trade documents.
            if (null == request || null == request.RequestedShipment) { return false; }
            if (null == request.RequestedShipment.SpecialServicesRequested) { return false; }
            if (null == request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes 
                || request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes.Length == 0) 
            { return false; }

            // The special service types are strings, so the match is against the enum member's
            // name.
            return request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes
                        .Any(x => x == ShipProxy.ShipmentSpecialServiceType.ELECTRONIC_TRADE_DOCUMENTS.ToString());
        }

        /// <summary>
        ///     Closes the current transactions on FedEx.
        /// </summary>
        /// <returns>Request for service, etc.</returns>
        public CloseDocument[] Close()
        {
            var request = new cpd(Settings.cmr, AccountProperties).WS();
            var groundShipRequest = new cpf(Settings.cmr, AccountProperties).WS();
            
            try
            {
                // The ground close runs first. Its reply alone decides the result.
                CloseProxy.GroundCloseDocumentsReply response = CloseClient.groundCloseWithDocuments(request);

                // The second close always runs after the ground close returns. Its reply is not
                // inspected, but a fault or web error from it still reaches the handlers below.
                CloseClient.smartPostClose(groundShipRequest);

                // The null check on the ground reply comes after both calls, so the second close
                // has already been sent when this throws.
                if (null == response) { throw new cnv(); }

                if(IsValid<CloseProxy.NotificationSeverityType>(response.HighestSeverity.ToString()))
                {
                    return response.CloseDocuments;
                }

                throw MakeOperationFailure(response.Notifications);
            }
            catch (System.ServiceModel.FaultException faultException)
            {
                // The close failed validation and the WCF service gave us little-to-no useful information.
                // Use the standard FaultException to see if the the service has given more details.
                StringBuilder inlineMessage = new StringBuilder();
                System.ServiceModel.Channels.MessageFault messageFault = faultException.CreateMessageFault();

                if (null != messageFault)
                {
                    using (XmlDictionaryReader reader = messageFault.GetReaderAtDetailContents())
                    {
                        while (reader.Read())
                        {
                            if (string.IsNullOrEmpty(reader.Value)) { continue; }

                            inlineMessage.Append(reader.Value);
                        }
                    }
                }

                throw new cnq("FedEx validation failed. Verify close details.", new cns(inlineMessage.ToString()));
            }
            catch (System.Net.WebException ex)
            {
                throw new cnw(ex);
            }
        }

        /// <summary>
        ///     Reprints the close out.
        /// </summary>
        /// <param name="siteName">Site name.</param>
        /// <param name="accountNumber">Account number.</param>
        /// <param name="closeDateTime">Close date and time.</param>
        /// <returns>Results from the close out.</returns>
        public CloseDocument[] ReprintClose(string siteName, string accountNumber, DateTime closeDateTime)
        {
            var factory = new cpg(Settings.cmr, AccountProperties, closeDateTime);
            // Each document type is requested separately, so one failing type does not stop the
            // others.
            var requests = new[] 
            {
                factory.WS(CloseProxy.CloseDocumentType.COD_REPORT),
                factory.WS(CloseProxy.CloseDocumentType.DETAILED_DELIVERY_MANIFEST),
                factory.WS(CloseProxy.CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION),
                factory.WS(CloseProxy.CloseDocumentType.MANIFEST),
                factory.WS(CloseProxy.CloseDocumentType.MULTIWEIGHT_REPORT),
                factory.WS(CloseProxy.CloseDocumentType.OP_950)
            };

            var documents = new List<GCDocument>();

            foreach (var request in requests)
            {
                try
                {
                    CloseProxy.GroundCloseDocumentsReply response = CloseClient.reprintGroundCloseDocuments(request);

                    // A null reply is skipped without a log entry.
                    if (null == response) { continue; }

                    if(IsValid<CloseProxy.NotificationSeverityType>(response.HighestSeverity.ToString()))
                    {
                        documents.AddRange(response.CloseDocuments);
                    }
                    else
                    {
                        // A failed reply without notifications is logged once with severity
                        // UNKNOWN.
                        if (null == response.Notifications)
                        {
                            clN.YS.clT(siteName, accountNumber, "UNKNOWN", "No notifications found from FedEx Web Service identifying the failure.");
                            continue;
                        }

                        foreach (var notification in response.Notifications)
                        {
                            // Null notifications and ones with empty messages are not logged.
                            if (null != notification && !string.IsNullOrEmpty(notification.Message))
                            {
                                clN.YS.clT(siteName, accountNumber, notification.Severity.ToString(), notification.Message);
                            }
                        }
                    }
                }
                catch (System.ServiceModel.FaultException faultException)
                {
                    // The close failed validation and the WCF service gave us little-to-no useful information.
                    // Use the standard FaultException to see if the the service has given more details.
                    clN.YS.clT(siteName, accountNumber, "FaultException", faultException.Message);
                }
                catch (System.Net.WebException ex)
                {
                    clN.YS.clT(siteName, accountNumber, "WebException", ex.Message);
                }
            }

            // This holds only the documents from successful replies. If every type failed, the
            // array is empty.
            return documents.ToArray();
        }

        /// <summary>
        ///     Voids a draft label.
        /// </summary>
        /// <param name="service">Service value for the shipment.</param>
        /// <param name="trackingNumber">Label identification.</param>
        public void VoidLabel(SD.SiteService service, string trackingNumber)
        {
            // The boolean flag is the only difference from CancelShipment. Both send the same
            // delete operation.
            var request = new crj(Settings.cmr, AccountProperties, false, service, trackingNumber).WS();

            try
            {
                var response = ShipClient.deleteShipment(request);

                if (null == response) { throw new cnv(); }

                if(IsValid<ShipProxy.NotificationSeverityType>(response.HighestSeverity.ToString()))
                {
                    return;
                }

                throw MakeOperationFailure(response.Notifications);
            }
            catch (System.ServiceModel.FaultException faultException)
            {
                // The shipment failed validation and the WCF service gave us little-to-no useful information.
                // Use the standard FaultException to see if the the service has given more details.
                StringBuilder inlineMessage = new StringBuilder();

                System.ServiceModel.Channels.MessageFault messageFault = faultException.CreateMessageFault();

                if (null != messageFault)
                {
                    using (XmlDictionaryReader reader = messageFault.GetReaderAtDetailContents())
                    {
                        while (reader.Read())
                        {
                            if (string.IsNullOrEmpty(reader.Value)) { continue; }

                            inlineMessage.Append(reader.Value);
                        }
                    }
                }

                throw new cnq("FedEx validation failed. Verify void details.", new cns(inlineMessage.ToString()));
            }
            catch (System.Net.WebException ex)
            {
                throw new cnw(ex);
            }
        }

        /// <summary>
        ///     Cancels an active FedEx shipment that has yet been closed.
        /// </summary>
        /// <param name="service">Service value for the shipment.</param>
        /// <param name="trackingNumber">The shipments' label / tracking number.</param>
        public void CancelShipment(SD.SiteService service, string trackingNumber)
        {
            // The true flag separates this from VoidLabel, which passes false with the same
            // service and tracking number.
            var request = new crj(Settings.cmr, AccountProperties, true, service, trackingNumber).WS();

            try
            {
                var response = ShipClient.deleteShipment(request);

                if (null == response) { throw new cnv(); }

                if(IsValid<ShipProxy.NotificationSeverityType>(response.HighestSeverity.ToString()))
                {
                    return;
                }

                throw MakeOperationFailure(response.Notifications);
            }
            catch (System.ServiceModel.FaultException faultException)
            {
                // The shipment failed validation and the WCF service gave us little-to-no useful information.
                // Use the standard FaultException to see if the the service has given more details.
                StringBuilder inlineMessage = new StringBuilder();

                System.ServiceModel.Channels.MessageFault messageFault = faultException.CreateMessageFault();

                if (null != messageFault)
                {
                    using (XmlDictionaryReader reader = messageFault.GetReaderAtDetailContents())
                    {
                        while (reader.Read())
                        {
                            if (string.IsNullOrEmpty(reader.Value)) { continue; }

                            inlineMessage.Append(reader.Value);
                        }
                    }
                }

                throw new cnq("FedEx validation failed. Verify void details.", new cns(inlineMessage.ToString()));
            }
            catch (System.Net.WebException ex)
            {
                throw new cnw(ex);
            }
        }

        /// <summary>
        ///     Tests connectivity settings for shipment creation.
        /// </summary>
        public void TestConnectivity()
        {
            try
            {
                var request = new crh(Settings.cmr, AccountProperties).WS();
                var response = RegistrationClient.versionCapture(request);

                if (null == response) { throw new cnv(); }

                // The registration reply's severity is parsed by name against the ship enum. This
                // works because only the name string is compared.
                if(IsValid<ShipProxy.NotificationSeverityType>(response.HighestSeverity.ToString()))
                {
                    return;
                }

                throw MakeOperationFailure(response.Notifications);
            }
            catch (System.ServiceModel.FaultException faultException)
            {
                // The version capture failed validation and the WCF service gave us little-to-no useful information.
                // Use the standard FaultException to see if the the service has given more details.
                StringBuilder inlineMessage = new StringBuilder();

                System.ServiceModel.Channels.MessageFault messageFault = faultException.CreateMessageFault();

                if (null != messageFault)
                {
                    using (XmlDictionaryReader reader = messageFault.GetReaderAtDetailContents())
                    {
                        while (reader.Read())
                        {
                            if (string.IsNullOrEmpty(reader.Value)) { continue; }

                            inlineMessage.Append(reader.Value);
                        }
                    }
                }

                // Unlike the other operations, the fault detail text is thrown directly, without
                // the wrapper validation message.
                throw new cns(inlineMessage.ToString());
            }
            catch (System.Net.WebException ex)
            {
                throw new cnw(ex);
            }
        }

        /// <summary>
        ///     Uploads electric trade forms.
        /// </summary>
        /// <param name="account">Account to use in communicating with the FXF web service.</param>
        public void UploadElectricTradeDocuments(AccountIdentifier account)
        {
            // We don't have a way of obtaining any electric trade form information for FXF on Demand accounts.
            // Since we can't actually upload any electric trade forms for these types of accounts, don't try.
            if (cpp.cpD(AccountProperties.FwsAccountNumber)) { return; }

            try
            {
                var toUpload = cpp.cpC();

                // Nothing queued means nothing is sent and nothing is logged.
                if (null == toUpload || toUpload.Count == 0) { return; }

                var factory = new crc(Settings.cmr, AccountProperties);

                foreach (var item in toUpload)
                {
                    // Entries with null or empty content are skipped, so a list of only empty
                    // items ends at the crf check below.
                    if (null != item.Value && item.Value.Length > 0)
                    {
                        factory.crg(item.Key, item.Value);
                    }
                }

                // Make sure that we have something to upload.
                if (!factory.crf) { return; }

                var request = factory.WS();
                // The raw client field is used, not the opening property. A WCF proxy opens itself
                // on the first call.
                var response = uploadDocumentClient.uploadImages(request);

                if (null == response) { throw new cnv(); }

                if(IsValid<UploadProxy.NotificationSeverityType>(response.HighestSeverity.ToString()))
                {
                    // This step runs only after a success severity, so a failed upload leaves the
                    // account's state untouched.
                    cpp.cpF(AccountProperties.FwsAccountNumber);
                    return;
                }

                throw MakeOperationFailure(response.Notifications);
            }
            catch (Exception e)
            {
                // Every exception, including the ones thrown just above, ends here. It is written
                // to the account log, and the method returns normally.
                new aW(new WeltaZo.Integration.DataObjects.Management.Account
                {
                   AccountName = account.SiteAccountName,
                   AccountNumber = account.SiteAccountNumber,
                   CarrierAbbreviation = account.CarrierAbbreviation,
                   SiteName = account.SiteName,
                }).aY(e.Message, false);
            }
        }

        /// <summary>
        ///     Erros an operation failure.
        /// </summary>
        /// <param name="messages">Messages to hold in the exception.</param>
        /// <returns>
        ///     <see cref="WeltaZoException"/>.
        /// </returns>
        protected virtual WeltaZoException MakeOperationFailure(IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Registration.Notification> messages)
        {
            if (null != messages && messages.Count() > 0)
            {
                return MakeOperationFailure(messages.Select(x => new SimpleNotification(x.Code, x.Message, x.Severity.ToString())));
            }

            return new cnv();
        }

        /// <summary>
        ///     Erros an operation failure.
        /// </summary>
        /// <param name="messages">Messages to hold in the exception.</param>
        /// <returns>
        ///     <see cref="WeltaZoException"/>.
        /// </returns>
        protected virtual WeltaZoException MakeOperationFailure(IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.Notification> messages)
        {
            if (null != messages && messages.Count() > 0)
            {
                // Only the first notification is used, whatever its severity. Later notifications
                // are dropped from the exception.
                var wtf = messages.ElementAt(0);

                // For a known code, the exception gets a local message and number, and the carrier
                // notification is kept as the inner exception.
                if (IsWellKnownError(wtf.Code))
                {
                    MessageKey messageKey = GetWellKnownMessageKey(wtf.Code);

                    if (null != messageKey)
                    {
                        // Custom creation is needed for these situations as the user information is neccessary -- comming from FedEx and not known to our services.
                        return new WeltaZoException(MessageManager.GetMessage(messageKey), MessageManager.GetMessageNumber(messageKey), new cnz(wtf));
                    }
                }

                return new cnz(wtf);
            }

            return new cnv();
        }

        /// <summary>
        ///     Erros an operation failure.
        /// </summary>
        /// <param name="messages">Messages to hold in the exception.</param>
        /// <returns>
        ///     <see cref="WeltaZoException"/>.
        /// </returns>
        protected virtual WeltaZoException MakeOperationFailure(IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.Notification> messages)
        {
            if (null != messages && messages.Count() > 0)
            {
                var wtf = messages.ElementAt(0);

                if (IsWellKnownError(wtf.Code))
                {
                    MessageKey messageKey = GetWellKnownMessageKey(wtf.Code);

                    if (null != messageKey)
                    {
                        // Custom creation is needed for these situations as the user information is neccessary -- comming from FedEx and not known to our services.
                        return new WeltaZoException(MessageManager.GetMessage(messageKey), MessageManager.GetMessageNumber(messageKey), new cnx(wtf));
                    }
                }

                return new cnx(wtf);
            }

            return new cnv();
        }

        /// <summary>
        ///     Erros an operation failure.
        /// </summary>
        /// <param name="messages">Messages to hold in the exception.</param>
        /// <returns>
        ///     <see cref="WeltaZoException"/>.
        /// </returns>
        protected virtual WeltaZoException MakeOperationFailure(IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Notification> messages)
        {
            if (null != messages && messages.Count() > 0)
            {
                var wtf = messages.ElementAt(0);

                if (IsWellKnownError(wtf.Code))
                {
                    MessageKey messageKey = GetWellKnownMessageKey(wtf.Code);

                    if (null != messageKey)
                    {
                        // Custom creation is needed for these situations as the user information is neccessary -- comming from FedEx and not known to our services.
                        return new WeltaZoException(MessageManager.GetMessage(messageKey), MessageManager.GetMessageNumber(messageKey), new cny(wtf));
                    }
                }

                return new cny(wtf);
            }

            return new cnv();
        }

        /// <summary>
        ///     Gathers a failure operation.
        /// </summary>
        /// <param name="items">Items from the web service function.</param>
        /// <returns>Exception.</returns>
        protected virtual WeltaZoException MakeOperationFailure(IEnumerable<SimpleNotification> items)
        {
            // The first FAILURE or ERROR item decides the exception. If there is none, the first
            // item's severity and message are used. A null or empty list gives the generic
            // exception.
            if (null != items && items.Count() > 0)
            {
                foreach (SimpleNotification item in items)
                {
                    if (IndicatesFailure(item.Severity))
                    {
                        // The item's code goes into the first parameter of the two-string
                        // overload, which that overload labels as severity in the message text.
                        return MakeOperationFailure(item.Code, item.Message);
                    }
                }

                return MakeOperationFailure(items.ElementAt(0).Severity, items.ElementAt(0).Message);
            }

            return new cnv();
        }

        /// <summary>
        ///     Gathers a failure operation.
        /// </summary>
        /// <param name="severity">Severity level, e.g. Warning.</param>
        /// <param name="message">Display message.</param>
        /// <returns>Exception.</returns>
        protected virtual WeltaZoException MakeOperationFailure(string severity, string message)
        {
            // A null severity is shown as "N/A ". A null message is concatenated as empty.
            return new cnu("Severity: " + (severity ?? "N/A ") + " Message: " + message);
        }

        protected virtual WeltaZoException MakeOperationFailure(IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.UploadDocument.Notification> messages)
        {
            if (null != messages && messages.Count() > 0)
            {
                var wtf = messages.ElementAt(0);

                if (IsWellKnownError(wtf.Code))
                {
                    MessageKey messageKey = GetWellKnownMessageKey(wtf.Code);

                    if (null != messageKey)
                    {
                        // Custom creation is needed for these situations as the user information is neccessary -- comming from FedEx and not known to our services.
                        return new WeltaZoException(MessageManager.GetMessage(messageKey), MessageManager.GetMessageNumber(messageKey), new cnB(wtf));
                    }
                }

                return new cnB(wtf);
            }

            return new cnv();
        }

        protected virtual bool IsWellKnownError(string code)
        {
            // A code is well known exactly when it maps to a message key. The two methods must
            // stay in step.
            return null != GetWellKnownMessageKey(code);
        }

        protected virtual MessageKey GetWellKnownMessageKey(string code)
        {
            if (!string.IsNullOrEmpty(code))
            {
                switch (code)
                {
                    // Both codes map to the same Saturday delivery message. Every other code, and
                    // null or empty, yields null.
                    case "8403":
                    case "8404":
                        {
                            return MessageKeys.Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceAndDestination;
                        }
                    default:
                        {
                            break;
                        }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a value indicating whether the severity is a known value that indicates success.
        /// </summary>
        /// <typeparam name="T">Type of value to test.</typeparam>
        /// <param name="highestSeverity">Severity to check.</param>
        /// <returns>Bool on whether it is.</returns>
        protected virtual bool IsValid<T>(string highestSeverity) where T : struct
        {
            T parsed;

            // Parsing is by name and case-insensitive, so only the string value matters. Both the
            // parse and the success check must pass.
            return typeof(T).IsEnum
                && Enum.TryParse<T>(highestSeverity, true, out parsed)
                && IndicatesSuccess(highestSeverity);
        }

        /// <summary>
        ///     Determines if a given value indicates success.
        /// </summary>
        /// <param name="value">Value being checked.</param>
        /// <returns>Bool indicating that this was indeed a success.</returns>
        protected virtual bool IndicatesSuccess(string value)
        {
            // WARNING and NOTE are treated as success along with SUCCESS. Null, empty or unknown
            // values are failures.
            if (!string.IsNullOrEmpty(value))
            {
                switch (value.ToUpper())
                {
                    case "SUCCESS":
                    case "WARNING":
                    case "NOTE":
                        {
                            return true;
                        }
                    default:
                        {
                            break;
                        }
                }
            }

            return false;
        }

        /// <summary>
        ///     Determines if a given value indicates failure.
        /// </summary>
        /// <param name="value">Value being checked.</param>
        /// <returns>Bool indicating that this was indeed a failure.</returns>
        protected virtual bool IndicatesFailure(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Only FAILURE and ERROR are failures here. Everything else, including null, is
                // not a failure.
                switch (value.ToUpper())
                {
                    case "FAILURE":
                    case "ERROR":
                        {
                            return true;
                        }
                    default:
                        {
                            break;
                        }
                }
            }

            return false;
        }

        /// <summary>
        /// Represents a light wrapper over a client notification from a FXF web service function.
        /// </summary>
        protected class SimpleNotification
        {
            /// <summary>
            ///     Initializes a new instance of the <see cref="SimpleNotification"/> class.
            /// </summary>
            /// <param name="code">Code to hold</param>
            /// <param name="message">Message to hold</param>
            /// <param name="severity">Severity level to hold, e.g. Warning</param>
            public SimpleNotification(string code, string message, string severity)
            {
                Code = code;
                Message = message;
                Severity = severity;
            }

            /// <summary>
            ///     Gets or sets the code from the notification.
            /// </summary>
            public string Code { get; set; }

            /// <summary>
            ///     Gets or sets the message from the notification.
            /// </summary>
            public string Message { get; set; }

            /// <summary>
            ///     Gets or sets the severity level from the notification.
            /// </summary>
            public string Severity { get; set; }
        }

        /// <summary>
        ///     Disposes of the object.
        /// </summary>
        public void Dispose() 
        { 
            Dispose(true);

            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        private bool disposed;

        /// <summary>
        ///     Disposes of the clients.
        /// </summary>
        /// <param name="disposing">Bool indicating whether it is disposing</param>
        public void Dispose(bool disposing)
        {
            // Clients are disposed only on the explicit Dispose path. The finalizer only marks the
            // object disposed.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Dispose managed resources.
                    using (closeClient) { }
                    using (rateClient) { }
                    using (registrationClient) { }
                    using (shipClient) { }
                    using (uploadDocumentClient) { }
                }
            }

            // This is set on both paths, so a later Dispose(true) after finalization does nothing.
            this.disposed = true;
        }

        /// <summary>
        ///     Disposes of finalization.
        /// </summary>
        ~FxfTransactionClient()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) method.
            Dispose(false);
        }
    }
}
