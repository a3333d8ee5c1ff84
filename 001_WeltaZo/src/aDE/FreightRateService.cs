/*
 * Sends freight rate quotes to the carrier's SOAP rate service over WCF. The constructor turns the
 * account type's credentials into a security header, sets up an HTTPS binding with a timeout from
 * UpgEndpoints, attaches message logging and opens the client. The client is opened once so that
 * many Rate calls reuse it. Rate turns its arguments into a FreightRateRequest through
 * BuildRequest and sends it with that header. A null response or a status code other than "1" is
 * raised as a WeltaZo exception, as are WCF faults, while SOAP exceptions are parsed into Errors
 * for their message. Dispose and the finalizer both dispose the client.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using WeltaZo.Carriers.Upg;
using WeltaZo.Carriers.Upg.FreightRate;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using AccountType = WeltaZo.Integration.DataObjects.Management.AccountType;

namespace aDE {
/// <summary>
/// One instance serves a series of Rate calls for a single account type, using one opened channel
/// and one security header.
/// </summary>
internal class FreightRateService : IDisposable {
    /// <summary>
    /// Opened at the end of the constructor and disposed in Dispose(bool); every Rate call goes
    /// through this same client.
    /// </summary>
    private FreightRatePortTypeClient client;
    /// <summary>
    /// Built once from UpgCredentials and passed as the first argument of every ProcessFreightRate
    /// call.
    /// </summary>
    private readonly DALSALORSecurity security;

    public FreightRateService(AccountType accountType){
        // UpgCredentials reads the test or production connection-string entry by account type; a
        // missing entry leaves all three values null, and a missing key gives an empty string.
        var tc = new UpgCredentials(accountType);

        security = new DALSALORSecurity {
            ServiceAccessToken = new DALSALORSecurityServiceAccessToken {AccessLicenseNumber = tc.AccessLicenseNumber},
            UsernameToken = new DALSALORSecurityUsernameToken {Username = tc.Username, Password = tc.Password}
        };

        // The OR-assignment keeps protocols that are already enabled and adds TLS 1.2 and 1.3.
        // ServicePointManager is static, so this affects every HTTP connection in the AppDomain,
        // not just this client.
        System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls13;

        // Transport mode means HTTPS with no client certificate or HTTP authentication;
        // credentials travel only in the SOAP security header.
        var httpsBinding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
        httpsBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
        // Both limits are int.MaxValue (2147483647) so large responses are not rejected. In
        // buffered transfer mode WCF requires MaxBufferSize to equal MaxReceivedMessageSize.
        httpsBinding.MaxReceivedMessageSize = 2147483647;
        httpsBinding.MaxBufferSize = int.MaxValue;
        // GetTimeout reads UpgServiceTimeout as whole seconds and falls back to three minutes; for
        // example "90" gives 00:01:30, and a missing or non-numeric value gives 00:03:00.
        httpsBinding.SendTimeout = UpgEndpoints.GetTimeout();

        // A test account gets the test rate URL; every other account type gets the production URL.
        var endpointAddress = new EndpointAddress(UpgEndpoints.GetRateEndpoint(accountType));

        client = new FreightRatePortTypeClient(httpsBinding, endpointAddress);
        // The behavior installs a MessageLoggingInspector that passes each request, with
        // credentials masked, and each reply to UpgMessageLog.LogRate. LogRate writes only when
        // the LogUpgMessages app setting is true.
        client.Endpoint.Behaviors.Add(new MessageLoggingBehavior(UpgMessageLog.LogRate));

        // Open the connection once at creation. Keep this connection open during all the rating loop iterations
        client.Open();
    }

    /// <exception cref="WeltaZoFaultException">
    /// </exception>
    /// <exception cref="WeltaZoRuleException">
    /// </exception>
    public FreightRateResult Rate(
        string serviceCode,
        UpgAccountProperties accountProperties,
        Address shipFrom,
        AddressInfo shipTo,
        string actualWeight,
        string length,
        string width,
        string height,
        string shipDate,
        string freightClass,
        string freightCompany,
        decimal freightDiscount,
        decimal freightTotalWeight,
        decimal declaredValue,
        bool isResidential,
        bool isSaturdayDelivery){
        // The request is built before the try block, so an exception thrown while building it (for
        // example from a null address) propagates as is and is not turned into a carrier fault.
        var request = BuildRequest(
            serviceCode,
            accountProperties,
            shipFrom,
            shipTo,
            actualWeight,
            length,
            width,
            height,
            shipDate,
            freightClass,
            freightCompany,
            freightDiscount,
            freightTotalWeight,
            declaredValue,
            isResidential,
            isSaturdayDelivery);

        try{
            // Uses the client opened in the constructor; Rate is not expected to open or close it.
            var response = client.ProcessFreightRate(security, request);
            // A null response counts as a fault, not as an empty result.
            if (response == null){
                throw new WeltaZoFaultException();
            }


            // Only a status that is present with a code other than "1" counts as a rule failure; a
            // missing Response or ResponseStatus falls through to the success path.
            if (response.Response != null
                && response.Response.ResponseStatus != null
                && response.Response.ResponseStatus.Code != "1"){
                throw new WeltaZoRuleException();
            }

            return new FreightRateResult();
        }
        catch (FaultException ex){
            // Any exception raised while reading the fault detail is swallowed, so every
            // FaultException still ends in the WeltaZoFaultException thrown below.
            try{
                var detail = ex.CreateMessageFault().GetDetail<ErrorDetail[]>();

                var sb = new StringBuilder();
                foreach (var d in detail){
                    sb.AppendLine(
                        d.Severity + ": "
                                   + d.PrimaryErrorCode.Description + " Code: "
                                   + d.PrimaryErrorCode.Code + "(DALSALOR)");
                }
            }
            catch{
            }

            throw new WeltaZoFaultException();
        }
        catch (SoapException ex){
            // ex.Detail is the SOAP fault detail element; its inner XML is deserialized into
            // Errors, and only the primary error code's description goes into the thrown message.
            var errors = ParseErrors(ex.Detail.InnerXml);
            throw new Exception($"{errors.ErrorDetail.PrimaryErrorCode.Description} (DALSALOR)");
        }
    }

    /// <summary>
    /// A new XmlSerializer is created on each call; Deserialize throws InvalidOperationException if
    /// the XML does not match the Errors root element.
    /// </summary>
    private Errors ParseErrors(string xml){
        var serializer = new XmlSerializer(typeof(Errors));
        return (Errors) serializer.Deserialize(new StringReader(xml));
    }

    /// <summary>
    /// Fills in one commodity and one handling unit, and uses the ship-from address as the payer's
    /// address. A declared value of zero or less is left out. Ship-to gets only city, state, postal
    /// code and country, with one empty address line and empty names, and each call gets a new GUID
    /// as its transaction identifier.
    /// </summary>
    private FreightRateRequest BuildRequest(
        string serviceCode,
        UpgAccountProperties accountProperties,
        Address shipFrom,
        AddressInfo shipTo,
        string actualWeight,
        string length,
        string width,
        string height,
        string shipDate,
        string freightClass,
        string freightCompany,
        decimal freightDiscount,
        decimal freightTotalWeight,
        decimal declaredValue,
        bool isResidential,
        bool isSaturdayDelivery){
        // Delivery options are sent only when at least one flag is set; for example residential
        // true and Saturday false gives ResidentialDeliveryIndicator "Y" and
        // SaturdayDeliveryIndicator null.
        var isCombination = isResidential | isSaturdayDelivery;

        var request = new FreightRateRequest {
            AdjustedHeightIndicator = null,
            AdjustedWeightIndicator = null,
            AlternateRateOptions = null,
            DensityEligibleIndicator = null,
            GFPOptions = null,
            QuoteNumberIndicator = null,
            AccountType = new WeltaZo.Carriers.Upg.FreightRate.AccountType {Code = "01"},
            Commodity = new[] {
                new CommodityType {
                    // The single commodity carries the whole freightTotalWeight in pounds and the
                    // given freight class, with a fixed description, value, piece count and
                    // packaging code.
                    CommodityID = null,
                    CommodityValue = new CommodityValueType {
                        CurrencyCode = "USD",
                        MonetaryValue = "20"
                    },
                    DangerousGoodsIndicator = null,
                    Description = "Item",
                    Dimensions = null,
                    FreightClass = freightClass,
                    NMFCCommodity = null,
                    NMFCCommodityCode = null,
                    NumberOfPieces = "1",
                    PackagingType = new RateCodeDescriptionType {Code = "BOX"},
                    Weight = new WeightType {
                        UnitOfMeasurement = new UnitOfMeasurementType {Code = "LBS"},
                        Value = freightTotalWeight.ToString()
                    }
                }
            },
            HandlingUnitOne = new HandlingUnitType {
                Quantity = "1",
                Type = new RateCodeDescriptionType {Code = "SKD"}
            },
            PaymentInformation = new PaymentInformationType {
                Payer = new PayerType {
                    ShipperNumber = accountProperties.ShipperNumber,
                    Address = new AddressType {
                        AddressLine = new[] {shipFrom.AddressLine1, shipFrom.AddressLine2, shipFrom.AddressLine3}.Where(x => !string.IsNullOrEmpty(x))
                            .ToArray(),
                        City = shipFrom.City,
                        CountryCode = new at.jU(shipFrom.CountryName).jA,
                        PostalCode = shipFrom.PostalCode,
                        StateProvinceCode = shipFrom.State
                    },
                    AttentionName = shipFrom.ContactName,
                    Name = shipFrom.CompanyName
                },
                ShipmentBillingOption = new RateCodeDescriptionType {
                    Code = "10"
                }
            },
            PickupRequest = null,
            Service = new RateCodeDescriptionType {
                Code = serviceCode
            },
            ShipFrom = new ShipFromType {
                Address = new AddressType {
                    AddressLine = new[] {shipFrom.AddressLine1, shipFrom.AddressLine2, shipFrom.AddressLine3}.Where(x => !string.IsNullOrEmpty(x))
                        .ToArray(),
                    City = shipFrom.City,
                    CountryCode = new at.jU(shipFrom.CountryName).jA,
                    PostalCode = shipFrom.PostalCode,
                    StateProvinceCode = shipFrom.State
                },
                AttentionName = shipFrom.ContactName,
                Name = shipFrom.CompanyName
            },
            ShipmentServiceOptions = new ShipmentServiceOptionsType {
                COD = null,
                CustomsClearanceIndicator = null,
                CustomsValue = null,
                DangerousGoods = null,
                DeclaredValue = declaredValue <= 0
                    ? null
                    : new DeclaredValueType {
                        CurrencyCode = "USD",
                        MonetaryValue = declaredValue.ToString()
                    },
                DeliveryDutiesPaidIndicator = null,
                DeliveryDutiesUnpaidIndicator = null,
                DeliveryOptions = !isCombination ? null : new DeliveryOptionsType {
                    ResidentialDeliveryIndicator = isResidential ? "Y" : null,
                    SaturdayDeliveryIndicator = isSaturdayDelivery ? "Y" : null
                },
                ExcessDeclaredValue = null,
                ExtremeLengthIndicator = null,
                FreezableProtectionIndicator = null,
                HandlingCharge = null,
                LinearFeet = null,
                OverSeasLeg = null,
                PickupOptions = null,
                SortingAndSegregating = null
            },
            ShipmentTotalWeight = new ShipmentTotalWeightType {
                UnitOfMeasurement = new UnitOfMeasurementType {Code = "LBS"},
                Value = freightTotalWeight.ToString()
            },
            ShipTo = new ShipToType {
                Address = new AddressType {
                    AddressLine = new[] {string.Empty},
                    City = shipTo.City,
                    CountryCode = shipTo.Country,
                    PostalCode = shipTo.Zip,
                    StateProvinceCode = shipTo.State
                },
                AttentionName = string.Empty,
                Name = string.Empty
            },
            TimeInTransitIndicator = "1",
            Request = new RequestType {
                RequestOption = new[] {"1"},
                TransactionReference = new TransactionReferenceType {
                    TransactionIdentifier = Guid.NewGuid().ToString()
                }
            }
        };

        return request;
    }

    public void Dispose(){
        Dispose(true);
    }

    /// <summary>
    /// Disposes only when given true; both Dispose() and the finalizer pass true.
    /// </summary>
    public void Dispose(bool dispose){
        if (dispose){
            try{
                // The empty using block disposes the client; any exception raised while it closes
                // is swallowed.
                using (client){
                }
            }
            catch (Exception){
            }
        }
    }

    ~FreightRateService() {
        Dispose(true);
    }
}
}
