/*
 * Wraps six SOAP clients for a carrier web service and turns the application's rating, shipping,
 * void, close, reprint, version-capture, hold-at-location lookup and image-upload requests into
 * calls on them. Each public operation builds a request with a builder type and sends it through a
 * client property that opens the client on demand. It then checks the reply's highest severity and
 * converts failure notifications, SOAP faults, web errors and timeouts into the application's own
 * exception types. Rate replies can be cached under a hash of the serialized request. Shipping may
 * first upload trade-document images and resolve a hold-at-location id, and both steps change
 * state before the shipment request is sent.
 */
using cwp;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
namespace cxP
{
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Carriers.Fdx.Fws.Exceptions;
    using WeltaZo.Integration.Resources;

    /// <summary>
    /// Owns its clients for its whole lifetime. Each instance is bound to one set of account
    /// properties and to the API settings read when it is constructed. Dispose releases all six
    /// clients, and the rate client is also closed at the end of every rating call.
    /// </summary>
    internal class crq : IDisposable
    {
        /// <summary>
        /// Set by Ai on its first run, whatever the disposing flag, so the clients are disposed at
        /// most once.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Passed to every request builder. It also supplies FwsAccountNumber, which is the key for
        /// the image-upload record in cnZ.
        /// </summary>
        protected FdxAccountProperties accountProperties;
        /// <summary>
        /// Loaded once in the constructor. It supplies the endpoint addresses and the credential
        /// given to every request builder.
        /// </summary>
        protected FdxApiSettings fwsConfig;
        /// <summary>
        /// Each readonly client is created in the constructor and reached through its matching
        /// service property, which opens it on first use.
        /// </summary>
        protected readonly ClosePortTypeClient closeClient;
        protected readonly LocationsPortTypeClient locationsClient;
        protected readonly RatePortTypeClient rateClient;
        protected readonly RegistrationPortTypeClient registrationClient;
        protected readonly ShipPortTypeClient shipClient;
        protected readonly UploadDocumentPortTypeClient uploadDocumentClient;

        /// <summary>
        /// Builds two transport-secured HTTPS bindings with no client credential type. The first is
        /// shared by the registration, close, locations and upload clients. The second adds
        /// TransactionSendTimeout and is shared by the rate and ship clients. Endpoint behaviors
        /// take effect when a client's channel factory opens, so they are all added here, before
        /// any service property opens a client.
        /// </summary>
        public crq(FdxAccountProperties accountProperties)
        {
            this.accountProperties = accountProperties;
            // Called once per instance, so the endpoint addresses are fixed from then on.
            this.fwsConfig = FdxApiConfiguration.GetApiSettings();
            BasicHttpBinding httpsBinding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            httpsBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            // 2147483647 is Int32.MaxValue, so replies of any size up to that bound are accepted
            // instead of failing at the smaller default limit.
            httpsBinding.MaxReceivedMessageSize = 2147483647L;
            this.registrationClient = new RegistrationPortTypeClient(httpsBinding, this.fwsConfig.Endpoints.Base);
            this.closeClient = new ClosePortTypeClient(httpsBinding, this.fwsConfig.Endpoints.Close);
            this.locationsClient = new LocationsPortTypeClient(httpsBinding, this.fwsConfig.Endpoints.Locations);
            this.uploadDocumentClient = new UploadDocumentPortTypeClient(httpsBinding, this.fwsConfig.Endpoints.UploadDocument);
            // A separate binding, so the send timeout applies only to rate and ship calls.
            BasicHttpBinding transactionalHttpsBinding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            transactionalHttpsBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            transactionalHttpsBinding.MaxReceivedMessageSize = 2147483647L;
            // This virtual property is read while the object is still being constructed. An
            // override in a derived class therefore runs before that class's own constructor body
            // has executed. With no setting, the timeout is 300 seconds.
            transactionalHttpsBinding.SendTimeout = this.TransactionSendTimeout;
            this.rateClient = new RatePortTypeClient(transactionalHttpsBinding, this.fwsConfig.Endpoints.Rate);
            this.shipClient = new ShipPortTypeClient(transactionalHttpsBinding, this.fwsConfig.Endpoints.Ship);
            // Timing behaviors go on the locations, rate and ship clients whatever the logging
            // settings, tagged Loc, Rate and Ship.
            this.locationsClient.Endpoint.EndpointBehaviors.Add(new App.Fws.Logging.LoggingEndpointBehavior("Loc", App.Fws.Logging.TimeTakenLogger.WriteLogLine));
            this.rateClient.Endpoint.EndpointBehaviors.Add(new App.Fws.Logging.LoggingEndpointBehavior("Rate", App.Fws.Logging.TimeTakenLogger.WriteLogLine));
            this.shipClient.Endpoint.EndpointBehaviors.Add(new App.Fws.Logging.LoggingEndpointBehavior("Ship", App.Fws.Logging.TimeTakenLogger.WriteLogLine));
            // IsLoggingEnabled is true whenever certification is enabled, so the certification
            // branch below is reached only through this check. When neither message logging nor
            // certification is on, only the timing behaviors above are attached.
            if (crq.IsLoggingEnabled)
            {
                // Certification mode attaches one message inspector per client. Otherwise each
                // client gets an FwsLoggingBehavior writing to FwsApiLog under its own label. The
                // two sets are never both attached.
                if (crq.IsCertificationEnabled())
                {
                    this.registrationClient.Endpoint.EndpointBehaviors.Add(new MessageInspectorBehavior(new App.Fws.Logging.RegistrationLoggingInspector()));
                    this.rateClient.Endpoint.EndpointBehaviors.Add(new MessageInspectorBehavior(new App.Fws.Logging.RateLoggingInspector()));
                    this.shipClient.Endpoint.EndpointBehaviors.Add(new MessageInspectorBehavior(new App.Fws.Logging.ShipLoggingInspector()));
                    this.closeClient.Endpoint.EndpointBehaviors.Add(new MessageInspectorBehavior(new App.Fws.Logging.CloseLoggingInspector()));
                    this.locationsClient.Endpoint.EndpointBehaviors.Add(new MessageInspectorBehavior(new App.Fws.Logging.LocationsLoggingInspector()));
                    this.uploadDocumentClient.Endpoint.EndpointBehaviors.Add(new MessageInspectorBehavior(new App.Fws.Logging.CloseLoggingInspector()));
                }
                else
                {
                    this.registrationClient.Endpoint.EndpointBehaviors.Add(new FwsLoggingBehavior(FwsApiLog.Write, "Registration Service"));
                    this.rateClient.Endpoint.EndpointBehaviors.Add(new FwsLoggingBehavior(FwsApiLog.Write, "Rate  Service"));
                    this.shipClient.Endpoint.EndpointBehaviors.Add(new FwsLoggingBehavior(FwsApiLog.Write, "Ship  Service"));
                    this.closeClient.Endpoint.EndpointBehaviors.Add(new FwsLoggingBehavior(FwsApiLog.Write, "Close  Service"));
                    this.locationsClient.Endpoint.EndpointBehaviors.Add(new FwsLoggingBehavior(FwsApiLog.Write, "Locations  Service"));
                    this.uploadDocumentClient.Endpoint.EndpointBehaviors.Add(new FwsLoggingBehavior(FwsApiLog.Write, "Upload  Service"));
                }
            }
        }

        /// <summary>
        /// Overload for the management-side service type. It copies the six service fields into a
        /// shipping SiteService and delegates to the main rating overload, which fills packageRate
        /// in place.
        /// </summary>
        public void aEs(string siteName, WeltaZo.Integration.DataObjects.Management.SiteService siteService, WeltaZo.Integration.DataObjects.Rating.AddressInfo shipFrom, WeltaZo.Integration.DataObjects.Rating.AddressInfo shipTo, WeltaZo.Integration.DataObjects.Rating.PackageInfo packageInfo, ref WeltaZo.Integration.DataObjects.Rating.PackageRate packageRate, DateTime shipDate)
        {
            WeltaZo.Integration.DataObjects.Shipping.SiteService siteService2 = new WeltaZo.Integration.DataObjects.Shipping.SiteService
            {
                CarrierServiceCode = siteService.CarrierServiceCode,
                CarrierAbbreviation = siteService.CarrierAbbreviation,
                ServiceLevel = siteService.ServiceLevel,
                ServiceType = siteService.ServiceType,
                ServiceTypeCode = siteService.ServiceTypeCode,
                SiteServiceCode = siteService.SiteServiceCode
            };
            this.aEs(siteName, siteService2, shipFrom, shipTo, packageInfo, ref packageRate, shipDate);
        }

        /// <summary>
        /// Sends a rate request through a shared cache unless FwsRateNoCache parses as true. On the
        /// cached path the request is first changed in place. ServiceType is blanked, so the key
        /// does not depend on the requested service, and the caller picks its service from the
        /// reply's details. The ship timestamp and transaction id are rewritten from the value
        /// ShipmentHelpers.gj returns for a ten-minute span. The key hashes the whole serialized
        /// request, so any field that varies between calls causes a miss. Callers see the changed
        /// request afterwards.
        /// </summary>
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RateReply GetRates(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RateRequest request)
        {
            if (this.IsRateCacheDisabled)
            {
                // With caching off, the request is sent exactly as built, including its
                // ServiceType.
                return this.RateService.getRates(request);
            }
            request.RequestedShipment.ServiceType = "";
            // The incoming ShipTimestamp must parse as a DateTimeOffset. The rewritten text keeps
            // the offset through the zzz specifier.
            var offset = App.Shipping.Support.ShipmentHelpers.gj(DateTimeOffset.Parse(request.RequestedShipment.ShipTimestamp), TimeSpan.FromMinutes(10.0));
            request.RequestedShipment.ShipTimestamp = offset.ToString("yyyy-MM-ddTHH:mm:sszzz");
            // The transaction id is derived from the same value down to milliseconds. Two requests
            // given equal timestamps therefore also get equal ids and serialize identically.
            request.TransactionDetail.CustomerTransactionId = offset.ToString("yyyyMMddHHmmssfff");
            int cacheKey = this.GetCacheKey(request);
            // The key parts are a fixed pair of prefixes followed by the decimal text of the int
            // hash.
            App.Shipping.Support.CacheKey bucc = new App.Shipping.Support.CacheKey(new string[]
			{
				"fws",
				"rate",
				cacheKey.ToString()
			});
            // A cache hit is used only if it is a RateReply. Any other cached object falls through
            // to a live call, whose reply then overwrites the entry.
            object cached = App.Shipping.Support.CacheAccessor.Get(bucc);
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RateReply reply;
            if (cached != null)
            {
                reply = (cached as WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RateReply);
                if (reply != null)
                {
                    return reply;
                }
            }
            reply = this.RateService.getRates(request);
            // Each reply from the live call is stored with an expiry RateCacheDuration seconds
            // from now, which is 24 seconds with the default. A null reply is also handed to Set,
            // and the caller then throws FwsNoResponseException.
            App.Shipping.Support.CacheAccessor.Set(bucc, reply, DateTime.Now.AddSeconds(this.RateCacheDuration));
            return reply;
        }

        /// <summary>
        /// Rates one package for one service and writes the result into packageRate's members:
        /// negotiated and published rates, zone, weights and, when the reply supplies it, the
        /// transit days. The rate client is closed in the finally block after every attempt,
        /// including failed ones. The request is built before the try, so exceptions from the cpi
        /// builder reach the caller unwrapped.
        /// </summary>
        public void aEs(string siteName, WeltaZo.Integration.DataObjects.Shipping.SiteService siteService, WeltaZo.Integration.DataObjects.Rating.AddressInfo shipFrom, WeltaZo.Integration.DataObjects.Rating.AddressInfo shipTo, WeltaZo.Integration.DataObjects.Rating.PackageInfo packageInfo, ref WeltaZo.Integration.DataObjects.Rating.PackageRate packageRate, DateTime shipDate)
        {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RateRequest rateRequest = new cpi(this.fwsConfig.Credential, this.accountProperties, siteName, siteService, shipFrom, shipTo, packageInfo, shipDate).WS();
            try
            {
                // This reply may come from the cache, and in that case GetRates has already
                // changed the request.
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RateReply rateReply = this.GetRates(rateRequest);
                if (rateReply == null)
                {
                    throw new FwsNoResponseException();
                }
                // A rate notification with code 924 triggers one resend with service type
                // GROUND_HOME_DELIVERY. The resend calls the service directly, so its reply is
                // neither read from nor stored in the cache.
                if (this.IsHomeDeliveryRequired(rateReply))
                {
                    rateRequest.RequestedShipment.ServiceType = "GROUND_HOME_DELIVERY";
                    rateReply = this.RateService.getRates(rateRequest);
                    if (rateReply == null)
                    {
                        throw new FwsNoResponseException();
                    }
                }
                // The checks run in order. A non-success severity throws from the notifications. A
                // success with no details but with notifications also throws from them. Details
                // and notifications both missing give a rule exception. Success here means
                // SUCCESS, WARNING or NOTE.
                if (!this.IsValid<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.NotificationSeverityType>(rateReply.HighestSeverity.ToString()))
                {
                    throw this.MakeOperationFailure(rateReply.Notifications);
                }
                if ((rateReply.RateReplyDetails == null) && !(rateReply.Notifications == null))
                {
                    throw this.MakeOperationFailure(rateReply.Notifications);
                }
                if (rateReply.RateReplyDetails == null)
                {
                    throw new FwsRuleException("There are no valid services available.");
                }
                // The site's carrier service code is mapped to a rate service type, whose text
                // must equal a detail's ServiceType exactly, and the first match wins. No match
                // throws the not-available-to-destination error naming the site service code.
                FwsServiceMapping mapped = FdxServiceMap.Lookup(siteService.CarrierServiceCode);
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RateReplyDetail rrd = (from x in rateReply.RateReplyDetails
                                                                                      where x.ServiceType == mapped.RateServiceType.ToString()
                                                                                      select x).FirstOrDefault<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RateReplyDetail>();
                if (rrd == null)
                {
                    throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, siteService.SiteServiceCode);
                }
                // The account charge prefers the shipment-level entry and falls back to the
                // package-level one; the list charge is found the same way. Either is null when
                // neither of its two rate types is present.
                decimal? shipmentRate = this.FindNetCharge(rrd.RatedShipmentDetails, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ReturnedRateType.PAYOR_ACCOUNT_SHIPMENT, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ReturnedRateType.PAYOR_ACCOUNT_PACKAGE);
                decimal? listRate = this.FindNetCharge(rrd.RatedShipmentDetails, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ReturnedRateType.PAYOR_LIST_SHIPMENT, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ReturnedRateType.PAYOR_LIST_PACKAGE);
                // TransitTime takes precedence over DeliveryTimestamp. With neither specified,
                // ServiceLevel keeps whatever the caller set. From a timestamp only calendar dates
                // count, so a delivery three dates after shipDate gives 3 whatever the times of
                // day.
                if (rrd.TransitTimeSpecified)
                {
                    packageRate.ServiceLevel = this.ToTransitDays(rrd.TransitTime);
                }
                else if (rrd.DeliveryTimestampSpecified)
                {
                    packageRate.ServiceLevel = (rrd.DeliveryTimestamp.Date - shipDate.Date).Days;
                }
                // The matched detail must carry at least one rated entry. Zone and billing weight
                // come from the first one, whatever its rate type.
                string zone = rrd.RatedShipmentDetails[0].ShipmentRateDetail.RateZone;
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Weight weight = rrd.RatedShipmentDetails[0].ShipmentRateDetail.TotalBillingWeight;
                // Billing weight falls back to the package's actual weight when the reply gives
                // none. It is then used as both DimWeight and ShipWeight.
                decimal billWeight = (weight != null) ? weight.Value : packageInfo.ActualWeight;
                // NegRate prefers the account charge and PubRate the list charge, and each falls
                // back to the other when it is missing or not positive. For example, account 10.00
                // and list 12.50 give NegRate 10.00 and PubRate 12.50. Account null and list 12.50
                // give 12.50 for both, and both null give 0 for both.
                packageRate.NegRate = this.FirstPositive(new decimal?[]
				{
					shipmentRate,
					listRate
				});
                packageRate.PubRate = this.FirstPositive(new decimal?[]
				{
					listRate,
					shipmentRate
				});
                packageRate.Zone = new WeltaZo.Integration.DataObjects.Rating.Zone
                {
                    ZoneNumber = App.Shipping.Support.ShipmentHelpers.fr(zone)
                };
                // DimWeightFactor is fixed at 1, and the dimensions are copied from the input
                // package unchanged.
                packageRate.PackageWeight = new WeltaZo.Integration.DataObjects.Rating.PackageWeight
                {
                    ActualWeight = packageInfo.ActualWeight,
                    DimHeight = packageInfo.DimHeight,
                    DimLength = packageInfo.DimLength,
                    DimWidth = packageInfo.DimWidth,
                    DimWeightFactor = 1,
                    DimWeight = billWeight,
                    ShipWeight = billWeight
                };
            }
            catch (FaultException faultException)
            {
                // The faulted channel is aborted before the fault detail is read, and the finally
                // block still calls Close afterwards.
                this.rateClient.Abort();
                StringBuilder builder = new StringBuilder();
                // Collects every non-empty node value inside the fault detail, joined with no
                // separator. For a detail holding elements with the texts A and B, the inner
                // message becomes AB. The other operations extract fault text the same way.
                MessageFault messageFault = faultException.CreateMessageFault();
                if (messageFault != null)
                {
                    using (XmlDictionaryReader xmlReader = messageFault.GetReaderAtDetailContents())
                    {
                        while (xmlReader.Read())
                        {
                            if (!string.IsNullOrEmpty(xmlReader.Value))
                            {
                                builder.Append(xmlReader.Value);
                            }
                        }
                    }
                }
                // A SOAP fault surfaces as a rule exception, with the detail text carried in the
                // inner FwsSystemException. Exceptions of any type not caught here propagate
                // unchanged.
                throw new FwsRuleException("FedEx validation failed. Verify rate details.", new FwsSystemException(builder.ToString()));
            }
            catch (WebException webException)
            {
                throw new FwsCommunicationException(webException);
            }
            catch (TimeoutException)
            {
                throw new FedExServiceCatalog.FwsCarrierTimeoutException();
            }
            finally
            {
                this.rateClient.Close();
            }
        }

        /// <summary>
        /// Maps the transit-time enum to a day count by member name, covering one to twenty days.
        /// Any value without a case, including an unknown enum member, yields 9.
        /// </summary>
        protected int ToTransitDays(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransitTimeType tnt)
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
        /// Returns the total net charge of the first rated detail whose rate type equals kind,
        /// failing that alt, and null when result is null or neither type occurs. For example,
        /// details of types PAYOR_LIST_PACKAGE at 15.00 and PAYOR_ACCOUNT_PACKAGE at 12.00,
        /// searched with PAYOR_ACCOUNT_SHIPMENT then PAYOR_ACCOUNT_PACKAGE, give 12.00. Every entry
        /// scanned must have a ShipmentRateDetail.
        /// </summary>
        protected decimal? FindNetCharge(IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RatedShipmentDetail> result, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ReturnedRateType kind, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ReturnedRateType alt)
        {
            if (result != null)
            {
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RatedShipmentDetail rsd = result.FirstOrDefault((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RatedShipmentDetail x) => x.ShipmentRateDetail.RateType == kind);
                if (rsd != null)
                {
                    return new decimal?(rsd.ShipmentRateDetail.TotalNetCharge.Amount);
                }
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RatedShipmentDetail rsdalt = result.FirstOrDefault((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RatedShipmentDetail x) => x.ShipmentRateDetail.RateType == alt);
                if (rsdalt != null)
                {
                    return new decimal?(rsdalt.ShipmentRateDetail.TotalNetCharge.Amount);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first value greater than zero, in argument order. GetValueOrDefault treats a
        /// null as zero, so nulls, zeros and negatives are all skipped. When none qualify, or the
        /// array is null or empty, the result is 0.
        /// </summary>
        protected decimal FirstPositive(params decimal?[] values)
        {
            if (values != null && values.Length != 0)
            {
                decimal? result = values.FirstOrDefault((decimal? x) => x.GetValueOrDefault() > 0m);
                if (result != null && result.HasValue)
                {
                    return result.Value;
                }
            }
            return 0m;
        }

        /// <summary>
        /// Shipping entry point for one package. For a single-package shipment, the package's
        /// actual weight is passed on as the total weight. For a multi-package shipment, the total
        /// is passed as null.
        /// </summary>
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CompletedShipmentDetail da(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, string masterTrackingNumber)
        {
            if (shipment.TotalPackages == 1)
            {
                return this.da(shipment, package, masterTrackingNumber, new decimal?(package.ActualWeight));
            }
            return this.da(shipment, package, masterTrackingNumber, null);
        }

        /// <summary>
        /// Ships one package and returns the completed detail from the reply. Shipping documents
        /// are added to the request first. If the request asks for electronic trade documents, cnZ
        /// uploads the account's images; if it asks for hold-at-location, cwR may fill in a
        /// location id. cnZ logs and swallows its own failures, and cwR swallows search failures
        /// unless the hold-at-location setting is Error. Unlike rating, this method does not close
        /// its client.
        /// </summary>
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CompletedShipmentDetail da(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, string masterTrackingNumber, decimal? totalWeight)
        {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest processShipRequest = new cqB(this.fwsConfig.Credential, this.accountProperties, shipment, package, masterTrackingNumber, totalWeight).WS();
            // The SiteService passed here is the requested service item cast with as, so it is
            // null when that item is of another type.
            dalneNor.FwsShippingDocuments.AddShippingDocuments(shipment, package, new crw.cto(shipment.SiteName, shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService), processShipRequest);
            if (this.HasElectronicTradeDocuments(processShipRequest))
            {
                this.cnZ(shipment.ShipmentInfo.SiteAccount);
            }
            if (this.HasHoldAtLocation(processShipRequest))
            {
                string locId;
                this.cwR(processShipRequest, out locId);
                // An empty string still counts as found. It is written to the shipment's location
                // reference address, if there is one, and passed to rN.xV.yl with the shipment's
                // internal id.
                if (locId != null)
                {
                    WeltaZo.Integration.DataObjects.Shipping.Address r = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault((WeltaZo.Integration.DataObjects.Shipping.Address x) => x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.LocationId);
                    if (r != null)
                    {
                        r.ReferenceNumber = locId;
                    }
                    rN.xV.yl(shipment.InternalShipmentIdentifier, WeltaZo.Integration.DataObjects.Shipping.AddressType.LocationId, locId);
                }
            }
            try
            {
                // Everything from here on is wrapped. Faults, web errors and timeouts become the
                // same exception types as in rating, with a shipment-specific fault message.
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentReply processShipReply = this.ShipService.processShipment(processShipRequest);
                if (processShipReply == null)
                {
                    throw new FwsNoResponseException();
                }
                // A ship notification with code 2502 leads to one resend of the same request with
                // service type GROUND_HOME_DELIVERY, and its reply replaces the first.
                if (this.IsHomeDeliveryRequired(processShipReply))
                {
                    processShipRequest.RequestedShipment.ServiceType = "GROUND_HOME_DELIVERY";
                    processShipReply = this.ShipService.processShipment(processShipRequest);
                    if (processShipReply == null)
                    {
                        throw new FwsNoResponseException();
                    }
                }
                // Success needs an accepted severity and a non-null CompletedShipmentDetail. A
                // success severity without the detail still throws from the notifications, and an
                // empty notification list then gives FwsNoResponseException.
                if (this.IsValid<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.NotificationSeverityType>(processShipReply.HighestSeverity.ToString()) && processShipReply.CompletedShipmentDetail != null)
                {
                    if (crq.IsCertificationEnabled())
                    {
                        // In certification mode, a rate request is also sent after a successful
                        // shipment when the reference's product code is Rate. Its reply is
                        // discarded, and any exception from it goes through the same handlers as
                        // the shipment call.
                        this.SendCertificationRateRequest(shipment, package, masterTrackingNumber, totalWeight, processShipReply);
                    }
                    return processShipReply.CompletedShipmentDetail;
                }
                throw this.MakeOperationFailure(processShipReply.Notifications);
            }
            catch (FaultException faultException)
            {
                StringBuilder builder = new StringBuilder();
                MessageFault messageFault = faultException.CreateMessageFault();
                if (messageFault != null)
                {
                    using (XmlDictionaryReader xmlReader = messageFault.GetReaderAtDetailContents())
                    {
                        while (xmlReader.Read())
                        {
                            if (!string.IsNullOrEmpty(xmlReader.Value))
                            {
                                builder.Append(xmlReader.Value);
                            }
                        }
                    }
                }
                throw new FwsRuleException("FedEx validation failed. Verify shipment details.", new FwsSystemException(builder.ToString()));
            }
            catch (WebException webException)
            {
                throw new FwsCommunicationException(webException);
            }
            catch (TimeoutException)
            {
                throw new FedExServiceCatalog.FwsCarrierTimeoutException();
            }
        }

        /// <summary>
        /// True when any ship notification carries code 2502. A null reply or a null notification
        /// list gives false.
        /// </summary>
        private bool IsHomeDeliveryRequired(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentReply response)
        {
            if (response != null && response.Notifications != null && response.Notifications.Any((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Notification x) => x.Code == "2502"))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The same test for rate replies, using code 924.
        /// </summary>
        private bool IsHomeDeliveryRequired(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RateReply response)
        {
            if (response != null && response.Notifications != null && response.Notifications.Any((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Notification x) => x.Code == "924"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a rate request from the shipped data with the cpi builder and sends it straight
        /// to the service, bypassing the cache. The product-code comparison ignores case, so rate
        /// and RATE also match.
        /// </summary>
        private void SendCertificationRateRequest(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, string masterTrackingNumber, decimal? totalWeight, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentReply response)
        {
            if (shipment.ShipmentInfo.Reference != null && string.Compare(shipment.ShipmentInfo.Reference.ProductCode, "Rate", true) == 0)
            {
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RateRequest rateRequest = new cpi(this.fwsConfig.Credential, this.accountProperties, shipment, package, masterTrackingNumber, totalWeight).WS();
                this.RateService.getRates(rateRequest);
            }
        }

        /// <summary>
        /// True when the requested special services include the ELECTRONIC_TRADE_DOCUMENTS name.
        /// Any null level along the path, or an empty list, gives false.
        /// </summary>
        private bool HasElectronicTradeDocuments(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request)
        {
            return request != null && request.RequestedShipment != null && request.RequestedShipment.SpecialServicesRequested != null && request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes != null && request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes.Length != 0 && request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes.Any((string x) => x == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentSpecialServiceType.ELECTRONIC_TRADE_DOCUMENTS.ToString());
        }

        /// <summary>
        /// The same test for HOLD_AT_LOCATION, using Contains instead of Any. Both compare the enum
        /// member's name with the strings in the request.
        /// </summary>
        private bool HasHoldAtLocation(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request)
        {
            return request != null && request.RequestedShipment != null && request.RequestedShipment.SpecialServicesRequested != null && request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes != null && request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes.Length != 0 && request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes.Contains(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentSpecialServiceType.HOLD_AT_LOCATION.ToString());
        }

        /// <summary>
        /// Closes the day for the account by sending a ground close that returns documents, then a
        /// SmartPost close. The SmartPost reply is not examined. The ground reply is checked only
        /// after both calls, so a SmartPost exception ends the method before the ground result is
        /// looked at. On success, the ground reply's CloseDocuments array is returned as received.
        /// </summary>
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocument[] cnX()
        {
            var closeGroundRequest = new cpd(this.fwsConfig.Credential, this.accountProperties).WS();
            var closeSmartPostRequest = new cpf(this.fwsConfig.Credential, this.accountProperties).WS();
            try
            {
                var groundCloseDocumentsReply = this.CloseService.groundCloseWithDocuments(closeGroundRequest);
                this.CloseService.smartPostClose(closeSmartPostRequest);
                if (groundCloseDocumentsReply == null)
                {
                    throw new FwsNoResponseException();
                }
                if (!this.IsValid<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.NotificationSeverityType>(groundCloseDocumentsReply.HighestSeverity.ToString()))
                {
                    throw this.MakeOperationFailure(groundCloseDocumentsReply.Notifications);
                }
                else
                {
                    return groundCloseDocumentsReply.CloseDocuments;
                }
            }
            catch (FaultException faultException)
            {
                StringBuilder builder = new StringBuilder();
                MessageFault messageFault = faultException.CreateMessageFault();
                if (messageFault != null)
                {
                    using (XmlDictionaryReader xmlReader = messageFault.GetReaderAtDetailContents())
                    {
                        while (xmlReader.Read())
                        {
                            if (!string.IsNullOrEmpty(xmlReader.Value))
                            {
                                builder.Append(xmlReader.Value);
                            }
                        }
                    }
                }
                throw new FwsRuleException("FedEx validation failed. Verify close details.", new FwsSystemException(builder.ToString()));
            }
            catch (WebException webException)
            {
                throw new FwsCommunicationException(webException);
            }
            catch (TimeoutException)
            {
                throw new FedExServiceCatalog.FwsCarrierTimeoutException();
            }
        }

        /// <summary>
        /// Reprints ground close documents for closeDateTime, sending one request for each of six
        /// document types and returning every document gathered. Each request is handled on its
        /// own. A null reply is skipped; a failure reply, fault, web error or timeout is logged and
        /// the loop moves on. The result can therefore be empty without any exception. siteName and
        /// accountNumber are used only for that logging.
        /// </summary>
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocument[] cR(string siteName, string accountNumber, DateTime closeDateTime)
        {
            // One builder is reused, and each WS call is given a different document type.
            cpg reprintCloseRequest = new cpg(this.fwsConfig.Credential, this.accountProperties, closeDateTime);
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ReprintGroundCloseDocumentsRequest[] closeRequests = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ReprintGroundCloseDocumentsRequest[]
			{
				reprintCloseRequest.WS(new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType?(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.COD_REPORT)),
				reprintCloseRequest.WS(new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType?(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.DETAILED_DELIVERY_MANIFEST)),
				reprintCloseRequest.WS(new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType?(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION)),
				reprintCloseRequest.WS(new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType?(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.MANIFEST)),
				reprintCloseRequest.WS(new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType?(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.MULTIWEIGHT_REPORT)),
				reprintCloseRequest.WS(new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType?(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.OP_950))
			};
            List<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocument> docs = new List<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocument>();
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ReprintGroundCloseDocumentsRequest[] array = closeRequests;
            for (int i = 0; i < array.Length; i++)
            {
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.ReprintGroundCloseDocumentsRequest rgcdr = array[i];
                try
                {
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.GroundCloseDocumentsReply groundCloseReply = this.CloseService.reprintGroundCloseDocuments(rgcdr);
                    if (groundCloseReply == null)
                    {
                        continue;
                    }
                    if (this.IsValid<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.NotificationSeverityType>(groundCloseReply.HighestSeverity.ToString()))
                    {
                        docs.AddRange(groundCloseReply.CloseDocuments);
                    }
                    else
                    {
                        if (groundCloseReply.Notifications == null)
                        {
                            // A failure reply with no notifications is logged once with severity
                            // UNKNOWN. Otherwise each notification with a non-empty message is
                            // logged with its own severity.
                            DSFdx.FdxAccountData.LogCloseDocumentFailure(siteName, accountNumber, "UNKNOWN", "No notifications found from FedEx Web Service identifying the failure.");
                        }
                        else
                        {
                            foreach (WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.Notification ntfn in groundCloseReply.Notifications)
                            {
                                if (ntfn != null && !string.IsNullOrEmpty(ntfn.Message))
                                {
                                    DSFdx.FdxAccountData.LogCloseDocumentFailure(siteName, accountNumber, ntfn.Severity.ToString(), ntfn.Message);
                                }
                            }
                        }
                    }
                }
                catch (FaultException faultException)
                {
                    // Transport failures are logged with the exception type name in the severity
                    // field and do not end the loop.
                    DSFdx.FdxAccountData.LogCloseDocumentFailure(siteName, accountNumber, "FaultException", faultException.Message);
                }
                catch (WebException webException)
                {
                    DSFdx.FdxAccountData.LogCloseDocumentFailure(siteName, accountNumber, "WebException", webException.Message);
                }
                catch (TimeoutException timeoutException)
                {
                    DSFdx.FdxAccountData.LogCloseDocumentFailure(siteName, accountNumber, "TimeoutException", timeoutException.Message);
                }
            }
            return docs.ToArray();
        }

        /// <summary>
        /// Voids a shipment by tracking number, passing false as the builder's third argument; cK
        /// makes the same call with true. Any failure severity throws from the notifications.
        /// </summary>
        public void cL(WeltaZo.Integration.DataObjects.Shipping.SiteService service, string trackingNumber)
        {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.DeleteShipmentRequest delGround = new FwsVoidRequest(this.fwsConfig.Credential, this.accountProperties, false, service, trackingNumber).CreateRequest();
            try
            {
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentReply reply = this.ShipService.deleteShipment(delGround);
                if (reply == null)
                {
                    throw new FwsNoResponseException();
                }
                if (!this.IsValid<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.NotificationSeverityType>(reply.HighestSeverity.ToString()))
                {
                    throw this.MakeOperationFailure(reply.Notifications);
                }
            }
            catch (FaultException faultException)
            {
                StringBuilder builder = new StringBuilder();
                MessageFault messageFault = faultException.CreateMessageFault();
                if (messageFault != null)
                {
                    using (XmlDictionaryReader xmlReader = messageFault.GetReaderAtDetailContents())
                    {
                        while (xmlReader.Read())
                        {
                            if (!string.IsNullOrEmpty(xmlReader.Value))
                            {
                                builder.Append(xmlReader.Value);
                            }
                        }
                    }
                }
                throw new FwsRuleException("FedEx validation failed. Verify void details.", new FwsSystemException(builder.ToString()));
            }
            catch (WebException webException)
            {
                throw new FwsCommunicationException(webException);
            }
            catch (TimeoutException)
            {
                throw new FedExServiceCatalog.FwsCarrierTimeoutException();
            }
        }

        /// <summary>
        /// Voids with the builder flag set to true. A failure reply is accepted silently when any
        /// of its notifications has code 8149. Without such a notification, or with no
        /// notifications at all, it throws from the notifications.
        /// </summary>
        public void cK(WeltaZo.Integration.DataObjects.Shipping.SiteService service, string trackingNumber)
        {
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.DeleteShipmentRequest delEP = new FwsVoidRequest(this.fwsConfig.Credential, this.accountProperties, true, service, trackingNumber).CreateRequest();
            try
            {
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentReply reply = this.ShipService.deleteShipment(delEP);
                if (reply == null)
                {
                    throw new FwsNoResponseException();
                }
                if (this.IsValid<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.NotificationSeverityType>(reply.HighestSeverity.ToString()))
                {
                    return;
                }
                if (reply.Notifications == null || !reply.Notifications.Any((WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Notification x) => x.Code == "8149"))
                {
                    throw this.MakeOperationFailure(reply.Notifications);
                }
            }
            catch (FaultException faultException)
            {
                StringBuilder builder = new StringBuilder();
                MessageFault messageFault = faultException.CreateMessageFault();
                if (messageFault != null)
                {
                    using (XmlDictionaryReader xmlReader = messageFault.GetReaderAtDetailContents())
                    {
                        while (xmlReader.Read())
                        {
                            if (!string.IsNullOrEmpty(xmlReader.Value))
                            {
                                builder.Append(xmlReader.Value);
                            }
                        }
                    }
                }
                throw new FwsRuleException("FedEx validation failed. Verify void details.", new FwsSystemException(builder.ToString()));
            }
            catch (WebException webException)
            {
                throw new FwsCommunicationException(webException);
            }
            catch (TimeoutException)
            {
                throw new FedExServiceCatalog.FwsCarrierTimeoutException();
            }
        }

        /// <summary>
        /// Sends a version-capture request through the registration client. Unlike the other
        /// operations, a SOAP fault here becomes an FwsSystemException holding the fault detail
        /// text, not a rule exception. The reply severity is parsed against the ship service's
        /// severity enum.
        /// </summary>
        public void cnY()
        {
            try
            {
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration.VersionCaptureRequest versionCaptureRequest = new FwsVersionRequest(this.fwsConfig.Credential, this.accountProperties).CreateRequest();
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration.VersionCaptureReply versionCaptureReply = this.RegistrationService.versionCapture(versionCaptureRequest);
                if (versionCaptureReply == null)
                {
                    throw new FwsNoResponseException();
                }
                if (!this.IsValid<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.NotificationSeverityType>(versionCaptureReply.HighestSeverity.ToString()))
                {
                    throw this.MakeOperationFailure(versionCaptureReply.Notifications);
                }
            }
            catch (FaultException faultException)
            {
                StringBuilder stringBuilder = new StringBuilder();
                MessageFault messageFault = faultException.CreateMessageFault();
                if (messageFault != null)
                {
                    using (XmlDictionaryReader xmlDictionaryReader = messageFault.GetReaderAtDetailContents())
                    {
                        while (xmlDictionaryReader.Read())
                        {
                            if (!string.IsNullOrEmpty(xmlDictionaryReader.Value))
                            {
                                stringBuilder.Append(xmlDictionaryReader.Value);
                            }
                        }
                    }
                }
                throw new FwsSystemException(stringBuilder.ToString());
            }
            catch (WebException webException)
            {
                throw new FwsCommunicationException(webException);
            }
            catch (TimeoutException)
            {
                throw new FedExServiceCatalog.FwsCarrierTimeoutException();
            }
        }

        /// <summary>
        /// Fills in a hold-at-location id when the request asks for hold-at-location with an
        /// address but no id. It returns early, leaving locId null, when any level of the path is
        /// missing, an id is already present or the contact has no address. Otherwise it searches
        /// for locations near that address, and on success writes the chosen id into both the
        /// request and locId.
        /// </summary>
        public void cwR(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request, out string locId)
        {
            locId = null;
            if (request == null || request.RequestedShipment == null || request.RequestedShipment.SpecialServicesRequested == null)
            {
                return;
            }
            if (request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationId))
            {
                return;
            }
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ContactAndAddress cInfo = request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationContactAndAddress;
            if (cInfo == null || cInfo.Address == null)
            {
                return;
            }
            // The request is built outside the try, so an exception from the builder propagates
            // whatever the no-match setting.
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.SearchLocationsRequest searchLocationsRequest = new WeltaZo.Carriers.Fdx.Fws.HoldAtLocation.HalSearchLocationsRequestBuilder(this.fwsConfig.Credential, this.accountProperties, cInfo.Address).CreateRequest();
            try
            {
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.SearchLocationsReply searchLocationsReply = this.LocationsService.searchLocations(searchLocationsRequest);
                if (searchLocationsReply != null)
                {
                    // Results are used only when the severity is accepted, ResultsReturned is not
                    // the text 0 and relationships are present.
                    if (this.IsValid<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.NotificationSeverityType>(searchLocationsReply.HighestSeverity.ToString()) && searchLocationsReply.ResultsReturned != "0" && searchLocationsReply.AddressToLocationRelationships != null)
                    {
                        foreach (WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.AddressToLocationRelationshipDetail al in searchLocationsReply.AddressToLocationRelationships)
                        {
                            // Within each relationship, details are scanned nearest first by
                            // distance value, and relationships are taken in reply order. The
                            // first detail with a HOLD_AT_LOCATION capability wins. For example,
                            // locations at 2.0 and 0.5 where only the 2.0 one can hold packages
                            // give the 2.0 one.
                            foreach (WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.DistanceAndLocationDetail dl in from x in al.DistanceAndLocationDetails
                                                                                                                       orderby x.Distance.Value
                                                                                                                       select x)
                            {
                                if (dl.LocationDetail != null && dl.LocationDetail.LocationCapabilities != null && (from x in dl.LocationDetail.LocationCapabilities
                                                                                                                   where x.TransferOfPossessionType == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationTransferOfPossessionType.HOLD_AT_LOCATION
                                                                                                                   select x).FirstOrDefault<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.LocationCapabilityDetail>() != null)
                                {
                                    // A chosen location without an id yields an empty string,
                                    // which callers still treat as found.
                                    locId = (dl.LocationDetail.LocationId ?? string.Empty);
                                    request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationId = locId;
                                    return;
                                }
                            }
                        }
                    }
                }
                // Reached only when no site matched. With Error this throws, but the throw is
                // caught below and rewrapped as FwsHalLocationException.
                if (this.HoldAtLocationNoMatchAction == "Error")
                {
                    throw new FwsHalLocationNotFoundException();
                }
            }
            catch (Exception ex)
            {
                // Every exception in the search, including the not-found one, is rethrown wrapped
                // only under Error. Under Continue it is dropped and locId stays null.
                if (this.HoldAtLocationNoMatchAction == "Error")
                {
                    throw new FwsHalLocationException(ex);
                }
            }
        }

        /// <summary>
        /// Uploads the account's document images for electronic trade documents. An account already
        /// recorded as uploaded is skipped. Images with null or empty bytes are left out, and if
        /// none remain nothing is sent. Every exception inside the try, including failure replies,
        /// is logged to the account event log and swallowed, so shipping continues.
        /// </summary>
        public void cnZ(WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier account)
        {
            if (!dalneNor.FwsShippingDocuments.IsImageUploadedAccount(this.accountProperties.FwsAccountNumber))
            {
                try
                {
                    Dictionary<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId, byte[]> images = dalneNor.FwsShippingDocuments.GetUploadImages();
                    if (images == null || images.Count == 0)
                    {
                        return;
                    }
                    FwsUploadRequest cRes1 = new FwsUploadRequest(this.fwsConfig.Credential, this.accountProperties);
                    foreach (KeyValuePair<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId, byte[]> img in images)
                    {
                        if (img.Value != null && img.Value.Length != 0)
                        {
                            cRes1.AddImage(img.Key, img.Value);
                        }
                    }
                    if (!cRes1.HasImages)
                    {
                        return;
                    }
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.UploadImagesRequest uploadImageRequest = cRes1.CreateRequest();
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.UploadImagesReply uploadImageReply = this.UploadDocumentService.uploadImages(uploadImageRequest);
                    if (uploadImageReply == null)
                    {
                        throw new FwsNoResponseException();
                    }
                    if (this.IsValid<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.NotificationSeverityType>(uploadImageReply.HighestSeverity.ToString()))
                    {
                        // The account is recorded only after a successful reply, so a failed
                        // upload is tried again on the next shipment with trade documents.
                        dalneNor.FwsShippingDocuments.AddUploadedImageAccount(this.accountProperties.FwsAccountNumber);
                    }
                    else
                    {
                        throw this.MakeOperationFailure(uploadImageReply.Notifications);
                    }
                }
                catch (Exception ex)
                {
                    // The event logger gets an account built from the site account details, plus
                    // the exception message marked as unsuccessful.
                    new App.Shipping.Support.AccountEventLogger(new WeltaZo.Integration.DataObjects.Management.Account
                    {
                        AccountName = account.SiteAccountName,
                        AccountNumber = account.SiteAccountNumber,
                        CarrierAbbreviation = account.CarrierAbbreviation,
                        SiteName = account.SiteName
                    }).LogResult(ex.Message, false);
                }
            }
        }

        /// <summary>
        /// Registration notifications are turned into SimpleNotification values and judged by the
        /// generic overload. Unlike the typed overloads, that overload looks for the first failing
        /// entry rather than simply taking the first one.
        /// </summary>
        protected virtual WeltaZoException MakeOperationFailure(IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration.Notification> messages)
        {
            if (messages != null && messages.Count<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration.Notification>() > 0)
            {
                return this.MakeOperationFailure(from x in messages
                                                 select new SimpleNotification(x.Code, x.Message, x.Severity.ToString()));
            }
            return new FwsNoResponseException();
        }

        /// <summary>
        /// The close, rate, ship and upload overloads share one shape, in which only the first
        /// notification counts. If its code is well known, the result is a WeltaZoException with
        /// the configured message text and number, wrapping the typed exception. Otherwise the
        /// typed exception itself is returned. No notifications at all gives
        /// FwsNoResponseException.
        /// </summary>
        protected virtual WeltaZoException MakeOperationFailure(IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.Notification> messages)
        {
            if (messages != null && messages.Count<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.Notification>() > 0)
            {
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.Notification failureMessage = messages.ElementAt(0);
                if (this.IsWellKnownError(failureMessage.Code))
                {
                    MessageKey wellKnownMessageKey = this.GetWellKnownMessageKey(failureMessage.Code);
                    if (wellKnownMessageKey != null)
                    {
                        return new WeltaZoException(global::WeltaZo.Integration.Resources.MessageManager.GetMessage(wellKnownMessageKey), global::WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(wellKnownMessageKey), new FwsCloseException(failureMessage));
                    }
                }
                return new FwsCloseException(failureMessage);
            }
            return new FwsNoResponseException();
        }

        /// <summary>
        /// Rate variant, wrapping FwsRateException; codes 8403 and 8404 are the only well-known
        /// ones.
        /// </summary>
        protected virtual WeltaZoException MakeOperationFailure(IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Notification> messages)
        {
            if (messages != null && messages.Count<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Notification>() > 0)
            {
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Notification failureMessage = messages.ElementAt(0);
                if (this.IsWellKnownError(failureMessage.Code))
                {
                    MessageKey wellKnownMessageKey = this.GetWellKnownMessageKey(failureMessage.Code);
                    if (wellKnownMessageKey != null)
                    {
                        return new WeltaZoException(global::WeltaZo.Integration.Resources.MessageManager.GetMessage(wellKnownMessageKey), global::WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(wellKnownMessageKey), new FwsRateException(failureMessage));
                    }
                }
                return new FwsRateException(failureMessage);
            }
            return new FwsNoResponseException();
        }

        /// <summary>
        /// Ship variant, wrapping FwsShipException. The first notification is used even when a
        /// later one has a higher severity.
        /// </summary>
        protected virtual WeltaZoException MakeOperationFailure(IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Notification> messages)
        {
            if (messages != null && messages.Count<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Notification>() > 0)
            {
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Notification failureMessage = messages.ElementAt(0);
                if (this.IsWellKnownError(failureMessage.Code))
                {
                    MessageKey wellKnownMessageKey = this.GetWellKnownMessageKey(failureMessage.Code);
                    if (wellKnownMessageKey != null)
                    {
                        return new WeltaZoException(global::WeltaZo.Integration.Resources.MessageManager.GetMessage(wellKnownMessageKey), global::WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(wellKnownMessageKey), new FwsShipException(failureMessage));
                    }
                }
                return new FwsShipException(failureMessage);
            }
            return new FwsNoResponseException();
        }

        /// <summary>
        /// Returns the two-string overload's result for the first entry whose severity is FAILURE
        /// or ERROR in any letter case, given that entry's code and message. If no entry fails, the
        /// first entry's severity and message are used. An empty or null sequence gives
        /// FwsNoResponseException.
        /// </summary>
        protected virtual WeltaZoException MakeOperationFailure(IEnumerable<SimpleNotification> items)
        {
            if (items != null && items.Count<SimpleNotification>() > 0)
            {
                foreach (SimpleNotification ntfn in items)
                {
                    if (this.IndicatesFailure(ntfn.Severity))
                    {
                        return this.MakeOperationFailure(ntfn.Code, ntfn.Message);
                    }
                }
                return this.MakeOperationFailure(items.ElementAt(0).Severity, items.ElementAt(0).Message);
            }
            return new FwsNoResponseException();
        }

        /// <summary>
        /// Formats the text as Severity then Message, printing N/A for a null first argument. A
        /// null message leaves its part empty.
        /// </summary>
        protected virtual WeltaZoException MakeOperationFailure(string severity, string message)
        {
            return new FwsGeneralRuleException(string.Format("Severity: {0} Message: {1}", severity ?? "N/A", message));
        }

        /// <summary>
        /// Upload variant, wrapping FwsUploadImageException.
        /// </summary>
        protected virtual WeltaZoException MakeOperationFailure(IEnumerable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.Notification> messages)
        {
            if (messages != null && messages.Count<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.Notification>() > 0)
            {
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.Notification failureMessage = messages.ElementAt(0);
                if (this.IsWellKnownError(failureMessage.Code))
                {
                    MessageKey wellKnownMessageKey = this.GetWellKnownMessageKey(failureMessage.Code);
                    if (wellKnownMessageKey != null)
                    {
                        return new WeltaZoException(global::WeltaZo.Integration.Resources.MessageManager.GetMessage(wellKnownMessageKey), global::WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(wellKnownMessageKey), new FwsUploadImageException(failureMessage));
                    }
                }
                return new FwsUploadImageException(failureMessage);
            }
            return new FwsNoResponseException();
        }

        /// <summary>
        /// A code is well known when GetWellKnownMessageKey returns a key for it, so overriding
        /// that method alone changes both.
        /// </summary>
        protected virtual bool IsWellKnownError(string code)
        {
            return this.GetWellKnownMessageKey(code) != null;
        }

        /// <summary>
        /// Codes 8403 and 8404 both map to the Saturday-delivery-not-valid message key. Any other
        /// code, or a null or empty one, gives null, and the typed exception is then used without a
        /// configured message.
        /// </summary>
        protected virtual MessageKey GetWellKnownMessageKey(string code)
        {
            if (!string.IsNullOrEmpty(code))
            {
                if (code == "8403" || code == "8404")
                {
                    return MessageKeys.Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceAndDestination;
                }
            }
            return null;
        }

        /// <summary>
        /// Read from app settings on every access, so a changed setting applies to the next lookup.
        /// FwsHalLocationNoMatch is matched without regard to case: Error or error gives Error,
        /// while a missing, empty or unrecognized value gives Continue.
        /// </summary>
        private string HoldAtLocationNoMatchAction
        {
            get
            {
                string cProp = ConfigurationManager.AppSettings["FwsHalLocationNoMatch"];
                if (!string.IsNullOrEmpty(cProp))
                {
                    if (string.Compare(cProp, "Continue", true) == 0)
                    {
                        return "Continue";
                    }
                    if (string.Compare(cProp, "Error", true) == 0)
                    {
                        return "Error";
                    }
                }
                return "Continue";
            }
        }

        /// <summary>
        /// True only when FwsRateNoCache parses as a boolean true, such as True or true. Missing or
        /// unparsable values leave caching on.
        /// </summary>
        private bool IsRateCacheDisabled
        {
            get
            {
                string cProp = ConfigurationManager.AppSettings["FwsRateNoCache"];
                bool value;
                if (!string.IsNullOrEmpty(cProp) && bool.TryParse(cProp, out value))
                {
                    return value;
                }
                return false;
            }
        }

        /// <summary>
        /// A positive FwsRateCacheDuration, parsed with the current culture, is used as given;
        /// anything else, such as 0 or -3, falls back to 24. GetRates adds this value as seconds to
        /// the current time.
        /// </summary>
        private double RateCacheDuration
        {
            get
            {
                string cProp = ConfigurationManager.AppSettings["FwsRateCacheDuration"];
                double value;
                if (!string.IsNullOrEmpty(cProp) && double.TryParse(cProp, out value) && value > 0.0)
                {
                    return value;
                }
                return 24.0;
            }
        }

        /// <summary>
        /// FwsSendTimeout is read as whole milliseconds, so 60000 gives one minute, and a missing
        /// or non-integer value gives 300 seconds. It is read only when the constructor builds the
        /// transactional binding, so later setting changes do not affect an existing instance.
        /// </summary>
        protected virtual TimeSpan TransactionSendTimeout
        {
            get
            {
                string cProp = ConfigurationManager.AppSettings["FwsSendTimeout"];
                int value;
                if (!string.IsNullOrEmpty(cProp) && int.TryParse(cProp, out value))
                {
                    return TimeSpan.FromMilliseconds((double)value);
                }
                return TimeSpan.FromSeconds(300.0);
            }
        }

        /// <summary>
        /// True only when T is an enum type, the text parses as a member of T ignoring case, and
        /// IndicatesSuccess accepts it. For example, WARNING gives true when T has that member;
        /// ERROR, FAILURE and an empty string give false.
        /// </summary>
        protected virtual bool IsValid<T>(string highestSeverity) where T : struct
        {
            T result;
            return typeof(T).IsEnum && Enum.TryParse<T>(highestSeverity, true, out result) && this.IndicatesSuccess(highestSeverity);
        }

        /// <summary>
        /// Accepts SUCCESS, WARNING and NOTE after upper-casing with the current culture; null or
        /// empty is not success.
        /// </summary>
        protected virtual bool IndicatesSuccess(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                string cv = value.ToUpper();
                if (cv == "SUCCESS" || cv == "WARNING" || cv == "NOTE")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Failure means FAILURE or ERROR in any letter case. Within this class it only picks an
        /// entry in the SimpleNotification overload, where a WARNING counts as neither success nor
        /// failure.
        /// </summary>
        protected virtual bool IndicatesFailure(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                string cv = value.ToUpper();
                if (cv == "FAILURE" || cv == "ERROR")
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Disposes the clients and suppresses the finalizer, which would otherwise run Ai(false)
        /// later.
        /// </summary>
        public void Dispose()
        {
            this.Ai(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// With disposing true, each client is disposed through an empty using block, which
        /// tolerates a null field. With disposing false, as from the finalizer, the clients are
        /// left alone. Either way disposed is set, so any later call does nothing.
        /// </summary>
        public void Ai(bool disposing)
        {
            if (!this.disposed && disposing)
            {
                using (this.closeClient)
                {
                }
                using (this.locationsClient)
                {
                }
                using (this.rateClient)
                {
                }
                using (this.registrationClient)
                {
                }
                using (this.shipClient)
                {
                }
                using (this.uploadDocumentClient)
                {
                }
            }
            this.disposed = true;
        }
        /// <summary>
        /// On the finalizer path the instance is only marked as disposed.
        /// </summary>
        ~crq()
        {
            this.Ai(false);
        }

        /// <summary>
        /// Each service property opens its client on demand when the state is neither Opening nor
        /// Opened, so the first use of a Created client opens it. WCF does not reopen a client that
        /// is Closed or Faulted, so Open throws in those states. This one is used by cnX and cR.
        /// </summary>
        protected ClosePortTypeClient CloseService
        {
            get
            {
                if (this.closeClient != null && this.closeClient.State != CommunicationState.Opening && this.closeClient.State != CommunicationState.Opened)
                {
                    this.closeClient.Open();
                }
                return this.closeClient;
            }
        }

        /// <summary>
        /// Used only by cwR for the hold-at-location search.
        /// </summary>
        protected LocationsPortTypeClient LocationsService
        {
            get
            {
                if (this.locationsClient != null && this.locationsClient.State != CommunicationState.Opening && this.locationsClient.State != CommunicationState.Opened)
                {
                    this.locationsClient.Open();
                }
                return this.locationsClient;
            }
        }

        /// <summary>
        /// Used by GetRates, the home-delivery resend in aEs and the certification rate request.
        /// </summary>
        protected RatePortTypeClient RateService
        {
            get
            {
                if (this.rateClient != null && this.rateClient.State != CommunicationState.Opening && this.rateClient.State != CommunicationState.Opened)
                {
                    this.rateClient.Open();
                }
                return this.rateClient;
            }
        }

        /// <summary>
        /// Used only by cnY.
        /// </summary>
        protected RegistrationPortTypeClient RegistrationService
        {
            get
            {
                if (this.registrationClient != null && this.registrationClient.State != CommunicationState.Opening && this.registrationClient.State != CommunicationState.Opened)
                {
                    this.registrationClient.Open();
                }
                return this.registrationClient;
            }
        }

        /// <summary>
        /// Used by da and both void methods.
        /// </summary>
        protected ShipPortTypeClient ShipService
        {
            get
            {
                if (this.shipClient != null && this.shipClient.State != CommunicationState.Opening && this.shipClient.State != CommunicationState.Opened)
                {
                    this.shipClient.Open();
                }
                return this.shipClient;
            }
        }

        /// <summary>
        /// Used only by cnZ.
        /// </summary>
        protected UploadDocumentPortTypeClient UploadDocumentService
        {
            get
            {
                if (this.uploadDocumentClient != null && this.uploadDocumentClient.State != CommunicationState.Opening && this.uploadDocumentClient.State != CommunicationState.Opened)
                {
                    this.uploadDocumentClient.Open();
                }
                return this.uploadDocumentClient;
            }
        }

        /// <summary>
        /// True when message logging is on or certification is enabled. It is read only in the
        /// constructor, so the choice of logging behaviors is fixed per instance.
        /// </summary>
        private static bool IsLoggingEnabled
        {
            get
            {
                if (FwsMessageLogger.IsEnabled)
                {
                    return true;
                }
                if (crq.IsCertificationEnabled())
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Finds the first certification entry whose abbreviation is FDX, ignoring case, and
        /// reports its Enabled flag; no such entry means false. It is evaluated on each call, so
        /// the constructor and the shipping path read the configuration separately.
        /// </summary>
        private static bool IsCertificationEnabled()
        {
            CertificationInfo certInfo = WeltaZoConfig.GetCertificationInfo().FirstOrDefault((CertificationInfo c) => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
            if (certInfo != null && certInfo.Enabled)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Serializes the object with an XmlSerializer for its runtime type and hashes the
        /// resulting bytes. Equal serialized requests give equal keys, and a different value in any
        /// serialized field gives a different key.
        /// </summary>
        private int GetCacheKey(object obj)
        {
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            int result;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                serializer.Serialize(memoryStream, obj);
                result = crq.Hash(memoryStream.ToArray());
            }
            return result;
        }

        /// <summary>
        /// Folds each byte into a running 32-bit value by XOR and then multiplication, relying on
        /// unchecked integer overflow to wrap. The final steps mix the value by adding or XORing
        /// shifted copies of itself, and the last add happens in the return. An empty array still
        /// goes through that final mixing of the starting value.
        /// </summary>
        private static int Hash(params byte[] data)
        {
            int num = -2128831035;
            for (int i = 0; i < data.Length; i++)
            {
                num = (num ^ (int)data[i]) * 16777619;
            }
            num += num << 13;
            num ^= num >> 7;
            num += num << 3;
            num ^= num >> 17;
            return num + (num << 5);
        }

        /// <summary>
        /// Holds severity, code and message as plain strings, so registration notifications can
        /// reach the generic failure overload.
        /// </summary>
        protected class SimpleNotification
        {
            private string code;
            private string message;
            private string severity;

            public SimpleNotification(string code, string message, string severity)
            {
                this.Code = code;
                this.Message = message;
                this.Severity = severity;
            }

            public string Code
            {
                get
                {
                    return this.code;
                }
                set
                {
                    this.code = value;
                }
            }

            public string Message
            {
                get
                {
                    return this.message;
                }
                set
                {
                    this.message = value;
                }
            }

            public string Severity
            {
                get
                {
                    return this.severity;
                }
                set
                {
                    this.severity = value;
                }
            }
        }
    }
}
