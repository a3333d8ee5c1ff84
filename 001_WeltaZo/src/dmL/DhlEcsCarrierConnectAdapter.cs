/*
 * Builds DHL eCommerce requests for one package of a shipment, sends them through DhlEcsClient and
 * writes the carrier's answers into the audit results. ApplyCarrierResults is the entry point. For
 * a return service it builds and sends a return-label request. Otherwise it first rates the
 * package, unless ServiceDefinition.IsBexOrBgnService is set, and then requests an outbound label.
 * The request builders take addresses from the shipment, per-package choices from named service
 * options, and defaults from the DHL account properties resolved once in the constructor; label or
 * QR bytes are stored as shipping documents that expire 14 days after the ship date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Request;
using WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Response;
using WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request;
using WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response;
using WeltaZo.Carriers.Dhl.Dhlecs.Api.ReturnLabel.Request;
using WeltaZo.Carriers.Dhl.Dhlecs.Api.ReturnLabel.Response;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using PackageCommodity = WeltaZo.Integration.DataObjects.Shipping.PackageCommodity;
using ShipperAddress = WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Request.ShipperAddress;
using CountryIsoType = WeltaZo.Integration.DataObjects.Rating.CountryIsoType;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;
using RateRequest = WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request.RateRequest;
using RateResponse = WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response.RateResponse;

namespace dmL
{
    /// <summary>
    /// Package shipper for DHL eCommerce. All its state is read-only and set in the constructor
    /// from one shipment and one package.
    /// </summary>
    internal class DhlEcsCarrierConnectAdapter : WeltaZo.Core.Processing.PackageShipper
    {
        /// <summary>
        /// Rules for the requested site service. They supply ServiceProvider, ServiceCode and
        /// SiteServiceCode, plus the IsReturnService, IsInternational and IsBexOrBgnService flags
        /// that decide which requests are built.
        /// </summary>
        protected readonly DhlCarrierIntegration.DhlServiceRules ServiceDefinition;
        /// <summary>
        /// Named options chosen for this shipment and package. Most getters below look up an option
        /// by its exact name, so a name that does not match falls back to the account default or an
        /// empty value.
        /// </summary>
        protected readonly App.Shipping.Support.ShipmentReferenceLookup ServiceOptions;
        /// <summary>
        /// Site record looked up by site name. It provides the carrier account and the site address
        /// used as the phone fallback and the pickup address.
        /// </summary>
        protected readonly WeltaZo.Integration.Managers.Site SiteConfiguration;
        /// <summary>
        /// Carrier account matched by service provider, site account name and site account number.
        /// </summary>
        protected readonly Account CarrierAccount;
        /// <summary>
        /// DHL properties of CarrierAccount. They hold the client transaction mode, distribution
        /// center, pickup number, merchant and order-source defaults, and the package ID,
        /// description and reference settings.
        /// </summary>
        protected readonly DhlAccountProperties DhlProperties;

        /// <summary>
        /// Resolves everything the request builders need, in dependency order. The service
        /// definition comes first because its ServiceProvider is needed to find CarrierAccount,
        /// which in turn holds DhlProperties.
        /// </summary>
        public DhlEcsCarrierConnectAdapter(WeltaZo.Core.Shipment shipment, Package package)
            : base(shipment, package)
        {
            // The requested service item must be a SiteService. With any other type the as-cast
            // yields null and the next line throws a NullReferenceException.
            var service = Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            ServiceDefinition = new DhlCarrierIntegration.DhlServiceRules(Shipment.SiteName, service.SiteServiceCode);
            ServiceOptions = new App.Shipping.Support.ShipmentReferenceLookup(Shipment.ShipmentInfo, Package);
            SiteConfiguration = at.dD.dK.eA(Shipment.SiteName);

            // Account lookup combines the provider from ServiceDefinition with the shipment's site
            // account name and number.
            CarrierAccount = SiteConfiguration.GetAccountByIdentifier(ServiceDefinition.ServiceProvider, Shipment.ShipmentInfo.SiteAccount.SiteAccountName, Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            // Null when the account's properties are not DhlAccountProperties. Every request
            // builder and client call dereferences this field, so such an account fails on first
            // use.
            DhlProperties = CarrierAccount.AccountProperties.Item as DhlAccountProperties;
        }

        /// <summary>
        /// Rates the package locally with CwtPackageRateCalculator, without calling DHL. It passes
        /// the ship-to address, the origin country name, the actual weight, the dimensions and the
        /// ship date, with the origin ISO type fixed to US.
        /// </summary>
        protected override PackageRate GetRate()
        {
            var rater = new CwtRating.CwtPackageRateCalculator(Shipment.SiteName, ServiceDefinition.ServiceProvider, ServiceDefinition.SiteServiceCode, 
            Shipment.ShipmentInfo.SiteAccount.SiteAccountName,
            Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, 
            Shipment.ShipmentInfo.ShipToAddress.AddressLine1, 
            Shipment.ShipmentInfo.ShipToAddress.City,
            Shipment.ShipmentInfo.ShipToAddress.State, 
            Shipment.ShipmentInfo.ShipToAddress.PostalCode, 
            Shipment.ShipmentInfo.ShipToAddress.CountryName,
            Shipment.ShipmentInfo.ShipFromAddress.CountryName,
            CountryIsoType.US, 
            Package.ActualWeight, Package.Length, Package.Width, Package.Height, Package.ShipDateTime.Date,
            null);

            return rater.GetRate();
        }

        /// <summary>
        /// Runs the carrier transaction, then fills in tracking numbers, rates and zone or route
        /// code, and stores the label. A missing response or an empty label list throws
        /// ShipmentRuleException instead of leaving tracking fields blank.
        /// </summary>
        protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
        {
            // Return services skip rating entirely, so no weight, rate, zone or route fields are
            // written for them.
            if (ServiceDefinition.IsReturnService)
            {
                // The printerless QR option changes both the client call and how LabelData is
                // decoded below.
                var qr = ServiceOptions.ContainsName("Printerless QR Code");
                var returnLabelRequest = BuildReturnLabelRequest();
                var returnLabelResponse = RequestReturnLabel(returnLabelRequest, qr)
                                         ?? throw new DhlCarrierIntegration.ShipmentRuleException("Unable to complete transaction - no response");

                // Only the first label is read, and a null or empty list counts as a failed
                // transaction.
                if (returnLabelResponse.Labels == null || returnLabelResponse.Labels.Count() == 0)
                    throw new DhlCarrierIntegration.ShipmentRuleException("Unable to complete transaction - no label");
                // For returns, the carrier's TrackingId becomes the tracking number and its
                // DhlPackageId goes to ReturnTrackingNumber.
                packageResults.ShipResult.TrackingNumber = returnLabelResponse.Labels[0].TrackingId;
                packageResults.ShipResult.ReturnTrackingNumber = returnLabelResponse.Labels[0].DhlPackageId;

                if (qr)
                {
                    var labelData = returnLabelResponse.Labels[0].LabelData;
                    // QR data comes back base64-encoded and is decoded to raw bytes before it is
                    // saved as a return QR document.
                    SaveQrCode(Package, Convert.FromBase64String(labelData));
                }
                else
                {
                    var labelData = returnLabelResponse.Labels[0].LabelData;
                    // Non-QR label data is stored as the ASCII bytes of the text itself, with no
                    // decoding.
                    SaveLabel(Package, System.Text.Encoding.ASCII.GetBytes(labelData));
                }
            }
            else
            {
                // Rating runs before labeling. RequestRate throws when DHL offers no product, so a
                // destination without service stops here before any label request is sent.
                if (!ServiceDefinition.IsBexOrBgnService)
                {
                    var rateRequest = BuildRateRequest();
                    var rateResponse = RequestRate(rateRequest);
                    // Weights under one pound keep up to four decimals, and heavier ones round up
                    // to the next whole pound. For example 0.53125 becomes 0.5313 (midpoint away
                    // from zero) and 2.1 becomes 3. DimWeight uses the same formula, so no
                    // dimensional weight is computed from the package size.
                    packageResults.ShipResult.ShipWeight = Package.ActualWeight < 1 ? Math.Round(Package.ActualWeight, 4, MidpointRounding.AwayFromZero) : Math.Ceiling(Package.ActualWeight);
                    packageResults.ShipResult.DimWeight = Package.ActualWeight < 1 ? Math.Round(Package.ActualWeight, 4, MidpointRounding.AwayFromZero) : Math.Ceiling(Package.ActualWeight);
                    // The published and negotiated rates both take the first product's amount, so
                    // the order of DHL's product list decides the value.
                    packageResults.ShipResult.ShipPubRate = Convert.ToDecimal(rateResponse.Products[0].Rate.Amount);
                    packageResults.ShipResult.ShipNegRate = Convert.ToDecimal(rateResponse.Products[0].Rate.Amount);
                    // International shipments keep the price zone as a route code, while domestic
                    // ones parse it into an integer zone.
                    if (ServiceDefinition.IsInternational)
                    {
                        shipmentResults.ShipResult.RouteCode = App.Shipping.Support.ShipmentHelpers.fd(rateResponse.Products[0].Rate.PriceZone, 24);
                    }
                    else
                    {
                        shipmentResults.ShipResult.Zone = ParseZone(rateResponse.Products[0].Rate.PriceZone);
                    }
                }

                // BuildLabelRequest calls GetPackageId again. When that falls back to the random
                // generator, the label's package ID differs from the one sent in the rate request.
                var labelRequest = BuildLabelRequest();
                var labelResponse = RequestLabel(labelRequest)
                                    ?? throw new DhlCarrierIntegration.ShipmentRuleException("Unable to complete transaction - no response");

                if (labelResponse.Labels == null || labelResponse.Labels.Count() == 0)
                    throw new DhlCarrierIntegration.ShipmentRuleException("Unable to complete transaction - no label");
                // Tracking and master tracking numbers come from the built request's PackageId,
                // not from the response, because a random ID exists only in the request that was
                // actually sent.
                packageResults.ShipResult.TrackingNumber = labelRequest.PackageDetail.PackageId;
                packageResults.ShipResult.ReturnTrackingNumber = labelResponse.Labels[0].DhlPackageId;
                shipmentResults.ShipResult.MasterTrackingNumber = labelRequest.PackageDetail.PackageId;

                var labelData = labelResponse.Labels[0].LabelData;
                // Outbound labels are stored as the ASCII bytes of LabelData, the same way as
                // non-QR return labels.
                SaveLabel(Package, System.Text.Encoding.ASCII.GetBytes(labelData));
            }
        }

        /// <summary>
        /// Sends the return-label request through a new client for the account's transaction mode.
        /// A null response throws ShipmentRuleException, which is not caught here.
        /// ShipperFailureException is replaced by a service-not-available-to-destination exception
        /// that carries the site service code.
        /// </summary>
        protected ReturnLabelResponse RequestReturnLabel(ReturnLabelRequest request, bool qr)
        {
            try
            {
                var gateway = new dnI.DhlEcsClient(DhlProperties.TransactionMode);
                var response = gateway.CreateReturnLabel(request, qr)
                                          ?? throw new DhlCarrierIntegration.ShipmentRuleException("Unable to complete transaction - no response");

                return response;
            }
            catch (DhlCarrierIntegration.ShipperFailureException)  
            {
                // The caught exception is discarded, so callers see only the message key and the
                // site service code.
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, ServiceDefinition.SiteServiceCode);
            }
        }

        /// <summary>
        /// Works like RequestReturnLabel for outbound labels. It creates a new client per call,
        /// rejects a null response, and maps ShipperFailureException to the destination-not-served
        /// exception.
        /// </summary>
        protected LabelResponse RequestLabel(LabelRequest request)
        {
            try
            {
                var gateway        = new dnI.DhlEcsClient(DhlProperties.TransactionMode);
                var labelResponse = gateway.CreateLabel(request)
                                          ?? throw new DhlCarrierIntegration.ShipmentRuleException("Unable to complete transaction - no response");

                return labelResponse;
            }
            catch (DhlCarrierIntegration.ShipperFailureException)  
            {
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, ServiceDefinition.SiteServiceCode);
            }
        }

        /// <summary>
        /// Builds a rate request from the same consignee, package, weight and return-address
        /// sources as the label request, so DHL quotes the package that will be labeled.
        /// </summary>
        protected RateRequest BuildRateRequest()
        {
            // The delivery estimate is switched off (Calculate false) but still filled in, with
            // delivery-by 28 days after the ship date and a fixed transit of 99. Rate calculation
            // is on, in USD, dated on the ship date, with MaxPrice 9999999. Dimensions are sent in
            // inches as stored on the package. Customs details are an empty list, not null, for
            // domestic services.
            var request = new RateRequest
            {
                ConsigneeAddress = new WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request.ConsigneeAddress
                {
                    Address1 = Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                    Address2 = Shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                    Address3 = Shipment.ShipmentInfo.ShipToAddress.AddressLine3,
                    City = Shipment.ShipmentInfo.ShipToAddress.City,
                    CompanyName = Shipment.ShipmentInfo.ShipToAddress.CompanyName,
                    Country = RatingLookups.CountryLookup.ResolveCountry(Shipment.ShipmentInfo.ShipToAddress.CountryName).IsoAlpha2,
                    Email = Shipment.ShipmentInfo.ShipToAddress.EmailAddress,
                    Name = GetConsigneeName(),
                    Phone = App.Shipping.Support.ShipmentHelpers.fe(Shipment.ShipmentInfo.ShipToAddress.PhoneNumber),
                    PostalCode = Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                    State = Shipment.ShipmentInfo.ShipToAddress.State,
                    IsBusiness = !IsResidential(),
                    TaxId = GetConsigneeTaxId(),
                    TaxIdType = GetConsigneeTaxIdType(),
                },

                CustomsDetails = GetRateCustomsDetails(),
                DistributionCenter = DhlProperties.EcsDistributionCenter,

                EstimatedDeliveryDate = new WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request.EstimatedDeliveryDate 
                {
                    Calculate = false,
                    DeliveryBy = Package.ShipDateTime.Date.AddDays(28).ToString("yyyy-MM-dd"),
                    ExpectedShipDate = Package.ShipDateTime.Date.ToString("yyyy-MM-dd"),
                    ExpectedTransit = 99
                },

                OrderedProductId = ServiceDefinition.ServiceCode,

                PackageDetail = new WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request.PackageDetail
                {
                    PackageId = GetPackageId(),
                    PackageDescription = GetPackageDescription(),
                    Service = GetDeliveryService(),
                    ShippingCost = new WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request.ShippingCost { Currency = "USD" },
                    Weight = GetRateWeight(),
                    Dimension = new WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request.Dimension
                    {
                        Height = Package.Height,
                        Width = Package.Width,
                        Length = Package.Length,
                        UnitOfMeasure = "IN"
                    },
                },

                Pickup = DhlProperties.EcsPickupNumber,

                Rate = new WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request.Rate
                {
                    Calculate = true,
                    Currency = "USD",
                    RateDate = Package.ShipDateTime.Date.ToString("yyyy-MM-dd"),
                    MaxPrice = 9999999
                },

                ReturnAddress = new WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request.ReturnAddress
                {
                    Address1 = Shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
                    Address2 = Shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
                    City = Shipment.ShipmentInfo.ShipFromAddress.City,
                    Country = GetCountryCode(Shipment.ShipmentInfo.ShipFromAddress.CountryName),
                    Email = Shipment.ShipmentInfo.ShipFromAddress.EmailAddress,
                    Name = Shipment.ShipmentInfo.ShipFromAddress.CompanyName,
                    PostalCode = Shipment.ShipmentInfo.ShipFromAddress.PostalCode,
                    State = Shipment.ShipmentInfo.ShipFromAddress.State,
                    Phone = GetReturnPhoneNumber()
                }
            };

            return request;
        }

        /// <summary>
        /// Returns only a response with at least one product. A null Products list throws
        /// ShipmentRuleException("no rates available"), and an empty list throws the same
        /// destination-not-served exception as a ShipperFailureException. Callers can therefore
        /// read Products[0] without further checks.
        /// </summary>
        protected RateResponse RequestRate(RateRequest request)
        {
            try
            {
                var gateway = new dnI.DhlEcsClient(DhlProperties.TransactionMode);
                var response = gateway.GetRate(request)
                                        ?? throw new DhlCarrierIntegration.ShipmentRuleException("Unable to complete transaction - no response");

                if (response == null || response.Products == null)
                    throw new DhlCarrierIntegration.ShipmentRuleException("no rates available");

                if (response.Products.Count == 0)
                    throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, ServiceDefinition.SiteServiceCode);
                return response;
            }
            catch (DhlCarrierIntegration.ShipperFailureException)  
            {
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, ServiceDefinition.SiteServiceCode);
            }
        }

        /// <summary>
        /// Residential delivery is opt-in. Without the option, consignees are sent with IsBusiness
        /// true.
        /// </summary>
        protected bool IsResidential() => ServiceOptions.ContainsName("Residential Delivery");

        /// <summary>
        /// Declared value is the option's Amount passed through a helper, or 0 when the option is
        /// absent.
        /// </summary>
        protected decimal GetDeclaredValue()
        {
            var declaredValue = ServiceOptions.FindByName("Declared Value");
            if (declaredValue != null)
                return App.Shipping.Support.ShipmentHelpers.ft(declaredValue.Amount);
            return 0;
        }

        /// <summary>
        /// Thin wrapper over CreateLabelRequest. Each call builds a new request and may generate a
        /// new random package ID.
        /// </summary>
        protected LabelRequest BuildLabelRequest()
        {
            var request = CreateLabelRequest();
            return request;
        }

        /// <summary>
        /// For returns the addresses swap roles. The original ship-from becomes the return address
        /// the parcel goes back to, and the ship-to becomes the shipper. The order number is
        /// OrderNumber.ShipmentNumber, so order 1001 with shipment 2 gives "1001.2".
        /// </summary>
        protected ReturnLabelRequest BuildReturnLabelRequest()
        {
            var returnLabelRequest = new ReturnLabelRequest
            {
                MerchantId = GetMerchantId(), 
                OrderedProductId = ServiceDefinition.ServiceCode,
                
                PackageDetail = new WeltaZo.Carriers.Dhl.Dhlecs.Api.ReturnLabel.Request.PackageDetail
                {
                    AuthorizationNumber = GetAuthorizationNumber(),
                    OrderNumber = Shipment.OrderNumber + "." + Shipment.ShipmentNumber,
                    ReturnReason = GetReturnReason(),
                    Weight = GetReturnLabelWeight()
                },
    
                Pickup = DhlProperties.EcsPickupNumber,
                
                ReturnAddress = new WeltaZo.Carriers.Dhl.Dhlecs.Api.ReturnLabel.Request.ReturnAddress
                {
                    Address1 = Shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
                    Address2 = Shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
                    City = Shipment.ShipmentInfo.ShipFromAddress.City,
                    Country = GetCountryCode(Shipment.ShipmentInfo.ShipFromAddress.CountryName),
                    Email = Shipment.ShipmentInfo.ShipFromAddress.EmailAddress,
                    Name = Shipment.ShipmentInfo.ShipFromAddress.CompanyName,
                    PostalCode = Shipment.ShipmentInfo.ShipFromAddress.PostalCode,
                    State = Shipment.ShipmentInfo.ShipFromAddress.State,
                    Phone = Shipment.ShipmentInfo.ShipFromAddress.PhoneNumber
                },

                ShipperAddress = new WeltaZo.Carriers.Dhl.Dhlecs.Api.ReturnLabel.Request.ShipperAddress
                {
                    Address1 = Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                    Address2 = Shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                    Address3 = Shipment.ShipmentInfo.ShipToAddress.AddressLine3,
                    City = Shipment.ShipmentInfo.ShipToAddress.City,
                    CompanyName = Shipment.ShipmentInfo.ShipToAddress.CompanyName,
                    Country = RatingLookups.CountryLookup.ResolveCountry(Shipment.ShipmentInfo.ShipToAddress.CountryName).IsoAlpha2,
                    Email = Shipment.ShipmentInfo.ShipToAddress.EmailAddress,
                    Name = GetConsigneeName(),
                    Phone = App.Shipping.Support.ShipmentHelpers.fe(Shipment.ShipmentInfo.ShipToAddress.PhoneNumber),
                    PostalCode = Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                    State = Shipment.ShipmentInfo.ShipToAddress.State
                },
            };

            return returnLabelRequest;
        }
        
        /// <summary>
        /// Assembles the outbound label request. Declared value, duty, freight and tax are all sent
        /// as 0, while the declared-value option feeds InsuredValue. The pickup address is always
        /// null because IncludePickupAddress returns false. ShipperAddress is filled only for
        /// international services.
        /// </summary>
        protected LabelRequest CreateLabelRequest()
        {
            var labelRequest = new LabelRequest
            {
                ConsigneeAddress = new WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Request.ConsigneeAddress
                {
                    Address1 = Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                    Address2 = Shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                    Address3 = Shipment.ShipmentInfo.ShipToAddress.AddressLine3,
                    City = Shipment.ShipmentInfo.ShipToAddress.City,
                    CompanyName = Shipment.ShipmentInfo.ShipToAddress.CompanyName,
                    Country = RatingLookups.CountryLookup.ResolveCountry(Shipment.ShipmentInfo.ShipToAddress.CountryName).IsoAlpha2,
                    Email = Shipment.ShipmentInfo.ShipToAddress.EmailAddress,
                    Name = GetConsigneeName(),
                    Phone = App.Shipping.Support.ShipmentHelpers.fe(Shipment.ShipmentInfo.ShipToAddress.PhoneNumber),
                    PostalCode = Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                    State = Shipment.ShipmentInfo.ShipToAddress.State,
                    IsBusiness = !IsResidential(),
                    TaxId = GetConsigneeTaxId(),
                    TaxIdType = GetConsigneeTaxIdType(),
                },

                CustomsDetails = GetLabelCustomsDetails(),
                DistributionCenter = DhlProperties.EcsDistributionCenter,
                OrderedProductId = ServiceDefinition.ServiceCode,

                PackageDetail = new WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Request.PackageDetail
                {
                    BillingReference1 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(Shipment.ShipmentInfo, Package, DhlProperties.EcsBillingReference1),
                    BillingReference2 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(Shipment.ShipmentInfo, Package, DhlProperties.EcsBillingReference2),
                    ContentCategory = GetContentCategory(),
                    CustomsCertificate = GetCustomsCertificate(),
                    CustomsLicense = GetCustomsLicense(),
                    
                    Dimension = new WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Request.Dimension
                    {
                        Height = Package.Height,
                        Width = Package.Width,
                        Length = Package.Length,
                        UnitOfMeasure = "IN"
                    },

                    OrderSource = GetOrderSource(),
                    PackageDescription = GetPackageDescription(),
                    PackageReference = GetPackageReference(),
                    PackageId = GetPackageId(),
                    Service = GetDeliveryService(),
                    ServiceEndorsement = GetServiceEndorsement(),
                    
                    ShippingCost = new WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Request.ShippingCost
                    {
                        Currency = "USD",
                        DeclaredValue = 0,
                        DutiesPaid = AreDutiesPaid(),
                        Duty = 0,
                        Freight = 0,
                        InsuredValue = GetInsuredValue(),
                        Tax = 0,
                        TaxesPaid = AreTaxesPaid()
                    },

                    Weight = GetLabelWeight()
                },

                Pickup = DhlProperties.EcsPickupNumber,
                PickupAddress = GetPickupAddress(),

                ReturnAddress = new WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Request.ReturnAddress
                {
                    Address1 = Shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
                    Address2 = Shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
                    City = Shipment.ShipmentInfo.ShipFromAddress.City,
                    Country = GetCountryCode(Shipment.ShipmentInfo.ShipFromAddress.CountryName),
                    Email = Shipment.ShipmentInfo.ShipFromAddress.EmailAddress,
                    Name = Shipment.ShipmentInfo.ShipFromAddress.CompanyName,
                    PostalCode = Shipment.ShipmentInfo.ShipFromAddress.PostalCode,
                    State = Shipment.ShipmentInfo.ShipFromAddress.State,
                    Phone = GetReturnPhoneNumber()
                },

                ShipperAddress = GetShipperAddress()
            };

            return labelRequest;
        }

        /// <summary>
        /// Uses the ship-from phone, or the site address phone when the ship-from phone is null,
        /// empty or whitespace. Both go through the same helper.
        /// </summary>
        protected string GetReturnPhoneNumber()
        {
            if (!string.IsNullOrWhiteSpace(Shipment.ShipmentInfo.ShipFromAddress.PhoneNumber))
                return App.Shipping.Support.ShipmentHelpers.fe(Shipment.ShipmentInfo.ShipFromAddress.PhoneNumber);
            return App.Shipping.Support.ShipmentHelpers.fe(SiteConfiguration.SiteAddress.PhoneNumber);
        }

        /// <summary>
        /// The shipper address, with its tax ID, is sent only for international services.
        /// </summary>
        protected bool IncludeShipperAddress()
        {
            if (ServiceDefinition.IsInternational)
                return true;
            return false;
        }

        /// <summary>
        /// Returns the ship-from address plus the shipper tax ID and type. For domestic services it
        /// returns null, which leaves ShipperAddress unset in the label request.
        /// </summary>
        protected ShipperAddress GetShipperAddress()
        {
            if (!IncludeShipperAddress())
                return null;
            return new ShipperAddress
            {
                Address1 = Shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
                Address2 = Shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
                City = Shipment.ShipmentInfo.ShipFromAddress.City,
                Country = GetCountryCode(Shipment.ShipmentInfo.ShipFromAddress.CountryName),
                Email = Shipment.ShipmentInfo.ShipFromAddress.EmailAddress,
                Name = Shipment.ShipmentInfo.ShipFromAddress.CompanyName,
                Phone = App.Shipping.Support.ShipmentHelpers.fe(Shipment.ShipmentInfo.ShipFromAddress.PhoneNumber),
                PostalCode = Shipment.ShipmentInfo.ShipFromAddress.PostalCode,
                State = Shipment.ShipmentInfo.ShipFromAddress.State,
                TaxId = GetShipperTaxId(),
                TaxIdType = GetShipperTaxIdType()
            };
        }

        /// <summary>
        /// Always false, so GetPickupAddress returns null and the label request carries no pickup
        /// address.
        /// </summary>
        protected bool IncludePickupAddress()
        {
            return false;
        }

        /// <summary>
        /// Builds the site address as the pickup point, with country fixed to "US", but only when
        /// IncludePickupAddress returns true.
        /// </summary>
        protected PickupAddress GetPickupAddress()
        {
            if (!IncludePickupAddress())
                return null;
            return new PickupAddress
            {
                Address1 = SiteConfiguration.SiteAddress.AddressLine1,
                Address2 = SiteConfiguration.SiteAddress.AddressLine2,
                Address3 = SiteConfiguration.SiteAddress.AddressLine3,
                City = SiteConfiguration.SiteAddress.City,
                Country = "US",
                Email = SiteConfiguration.SiteAddress.EmailAddress,
                Name = SiteConfiguration.SiteAddress.ContactName,
                Phone = App.Shipping.Support.ShipmentHelpers.fe(SiteConfiguration.SiteAddress.PhoneNumber),
                PostalCode = SiteConfiguration.SiteAddress.PostalCode,
                State = SiteConfiguration.SiteAddress.State
            };
        }

        /// <summary>
        /// Returns the first value of the first customs-reference option present, checked in a
        /// fixed order: Other/Unknown, GST/VAT, EORI, IOSS, PAN. Returns empty when none is set.
        /// GetShipperTaxIdType checks the same order, so the ID and its type code come from the
        /// same option.
        /// </summary>
        protected string GetShipperTaxId()
        {
            if (ServiceOptions.ContainsName("Customs Reference - Other/Unknown"))
                return ServiceOptions.FindByName("Customs Reference - Other/Unknown").FirstValue;
            if (ServiceOptions.ContainsName("Customs Reference - GST/VAT"))
                return ServiceOptions.FindByName("Customs Reference - GST/VAT").FirstValue;
            if (ServiceOptions.ContainsName("Customs Reference - EORI"))
                return ServiceOptions.FindByName("Customs Reference - EORI").FirstValue;
            if (ServiceOptions.ContainsName("Customs Reference - IOSS"))
                return ServiceOptions.FindByName("Customs Reference - IOSS").FirstValue;
            if (ServiceOptions.ContainsName("Customs Reference - PAN"))
                return ServiceOptions.FindByName("Customs Reference - PAN").FirstValue;
            return string.Empty;
        }

        /// <summary>
        /// Type code for the option GetShipperTaxId picks: Other/Unknown 0, GST/VAT 1, EORI 2, IOSS
        /// 3, PAN 5. No option also yields 0, so only an empty ID tells that case apart from
        /// Other/Unknown.
        /// </summary>
        protected int GetShipperTaxIdType()
        {
            if (ServiceOptions.ContainsName("Customs Reference - Other/Unknown"))
                return 0;
            if (ServiceOptions.ContainsName("Customs Reference - GST/VAT"))
                return 1;
            if (ServiceOptions.ContainsName("Customs Reference - EORI"))
                return 2;
            if (ServiceOptions.ContainsName("Customs Reference - IOSS"))
                return 3;
            if (ServiceOptions.ContainsName("Customs Reference - PAN"))
                return 5;
            return 0;
        }

        /// <summary>
        /// Consignee tax ID type is the option's OptionValue converted by a helper, or 0 when the
        /// option is absent.
        /// </summary>
        protected int GetConsigneeTaxIdType()
        {
            var consigneeTaxId = ServiceOptions.FindByName("Consignee Tax Id");
            if (consigneeTaxId != null)
                return App.Shipping.Support.ShipmentHelpers.fr(consigneeTaxId.OptionValue);
            return 0;
        }

        /// <summary>
        /// The consignee tax ID itself is the option's first value, or an empty string when the
        /// option or the value is missing.
        /// </summary>
        protected string GetConsigneeTaxId() => ServiceOptions.FindByName("Consignee Tax Id")?.FirstValue ?? string.Empty;

        /// <summary>
        /// Declared-value amount rounded to cents, midpoint away from zero: 12.3456 becomes 12.35.
        /// Returns 0 without the option.
        /// </summary>
        protected double GetInsuredValue()
        {
            var declaredValue = ServiceOptions.FindByName("Declared Value");
            if (declaredValue != null)
            {
                return Math.Round(Convert.ToDouble(declaredValue.Amount), 2, MidpointRounding.AwayFromZero);
            }

            return 0;
        }

        /// <summary>
        /// True only when the "Taxes Paid" option is present. AreDutiesPaid applies the same rule
        /// to "Duties Paid".
        /// </summary>
        protected bool AreTaxesPaid()
        {
            if (ServiceOptions.ContainsName("Taxes Paid"))
                return true;
            return false;
        }

        protected bool AreDutiesPaid()
        {
            if (ServiceOptions.ContainsName("Duties Paid"))
                return true;
            return false;
        }

        /// <summary>
        /// A "Package Description" option wins outright: its first value is the ID, even when
        /// empty. Otherwise EcsPackageId decides: "0" gives empty, "1" the order number, "2"
        /// order.shipment, "3" the internal shipment number if present. Any other setting, or "3"
        /// without a number, gets a random token. The result becomes the tracking number.
        /// </summary>
        protected string GetPackageId()
        {
            var simPackDesc = ServiceOptions.FindByName("Package Description");
            if (simPackDesc != null)
                return simPackDesc.FirstValue ?? string.Empty;
            switch (DhlProperties.EcsPackageId)
            {
                case "0":
                    return string.Empty;
                case "1":
                    return Shipment.OrderNumber;
                case "2":
                    return $"{Shipment.OrderNumber}.{Shipment.ShipmentNumber}";
                case "3":
                    if (Shipment.ShipmentInfo.Reference != null && !string.IsNullOrEmpty(Shipment.ShipmentInfo.Reference.InternalShipmentNumber))
                        return Shipment.ShipmentInfo.Reference.InternalShipmentNumber;
                    break;
            }
            return RandomAlphaNumericGenerator();
        }

        /// <summary>
        /// Draws up to 99 ShortGuid strings from new Guids and keeps the first whose first and last
        /// characters are letters or digits. If none qualifies, the 99th draw is kept anyway. The
        /// result is upper-cased.
        /// </summary>
        public static string RandomAlphaNumericGenerator()
        {
            string token = string.Empty;
            for (int i = 0; i < 99; ++i)
            {
                token = new WeltaZo.Core.Resources.ShortGuid(Guid.NewGuid()).ToString();
                if (validChar(token[0]) && validChar(token[token.Length - 1]))
                    break;
            }
            return token.ToUpper();
        }

        /// <summary>
        /// Uses char.IsLetter and char.IsDigit, which also accept non-ASCII letters and digits.
        /// </summary>
        private static bool validChar(char c)
        {
            return char.IsLetter(c) || char.IsDigit(c);
        }

        /// <summary>
        /// Follows the same option-first rule as GetPackageId but reads the option's second value.
        /// EcsPackageDescription "1" to "4" select order number, order.shipment, internal shipment
        /// number or product code. Any other setting, including "0", and a missing reference value
        /// fall back to the order number.
        /// </summary>
        protected string GetPackageDescription()
        {
            var simPackDesc = ServiceOptions.FindByName("Package Description");
            if (simPackDesc != null)
                return simPackDesc.SecondValue ?? string.Empty;
            switch (DhlProperties.EcsPackageDescription)
            {
                case "1":
                    return Shipment.OrderNumber;
                case "2":
                    return $"{Shipment.OrderNumber}.{Shipment.ShipmentNumber}";
                case "3":
                    if (Shipment.ShipmentInfo.Reference != null && !string.IsNullOrEmpty(Shipment.ShipmentInfo.Reference.InternalShipmentNumber))
                        return Shipment.ShipmentInfo.Reference.InternalShipmentNumber;
                    break;
                case "4":
                    if (Shipment.ShipmentInfo.Reference != null && !string.IsNullOrEmpty(Shipment.ShipmentInfo.Reference.ProductCode))
                        return Shipment.ShipmentInfo.Reference.ProductCode;
                    break;
            }
            return Shipment.OrderNumber;
        }

        /// <summary>
        /// Returns the option's third value when the "Package Description" option exists, else the
        /// account's EcsPackageReference unchanged.
        /// </summary>
        protected string GetPackageReference()
        {
            var simPackDesc = ServiceOptions.FindByName("Package Description");
            if (simPackDesc != null)
                return simPackDesc.ThirdValue ?? string.Empty;
            return DhlProperties.EcsPackageReference;
        }

        /// <summary>
        /// From the CN23 option, the first value is the customs certificate and the second
        /// (GetCustomsLicense) is the license. Both are empty when the option is absent.
        /// </summary>
        protected string GetCustomsCertificate() => ServiceOptions.FindByName("CN23 Numbers")?.FirstValue ?? string.Empty;

        protected string GetCustomsLicense() => ServiceOptions.FindByName("CN23 Numbers")?.SecondValue ?? string.Empty;

        /// <summary>
        /// Maps dangerous-goods options to two-digit content category codes, with the first match
        /// in the listed order winning. Returns null when none is chosen. Option names must match
        /// exactly, including spacing such as "Stand - Alone".
        /// </summary>
        protected string GetContentCategory()
        {
            if (ServiceOptions.ContainsName("DG - Lithium Metal / Alloy Batteries Contained in Equipment"))
                return "01";
            if (ServiceOptions.ContainsName("DG - Lithium Metal / Alloy Batteries Packed with Equipment"))
                return "02";
            if (ServiceOptions.ContainsName("DG - Lithium Metal / Alloy Batteries Stand-Alone"))
                return "03";
            if (ServiceOptions.ContainsName("DG - Lithium - ion or Lithium Polymer Batteries Contained in Equipment"))
                return "04";
            if (ServiceOptions.ContainsName("DG - Lithium - ion or Lithium Polymer Batteries with Equipment"))
                return "05";
            if (ServiceOptions.ContainsName("DG - Lithium - ion or Lithium Polymer Batteries Stand - Alone"))
                return "06";
            if (ServiceOptions.ContainsName("DG - Limited Quantity / ORM - D"))
                return "08";
            if (ServiceOptions.ContainsName("DG - Small Quantity Provision"))
                return "09";
            return null;
        }

        /// <summary>
        /// "Signature Confirmation" gives SIGCON, and every other package gets DELCON.
        /// </summary>
        protected string GetDeliveryService()
        {
            if (ServiceOptions.ContainsName("Signature Confirmation"))
                return "SIGCON";
            return "DELCON";
        }

        /// <summary>
        /// Explicit endorsement options win in the order Address, Forwarding, Change, Return,
        /// mapped to "1" through "4". Otherwise the account default is matched ignoring case and
        /// outer spaces, so " return service requested " gives "4". An unmatched or empty default
        /// gives null.
        /// </summary>
        protected string GetServiceEndorsement()
        {
            if (ServiceOptions.ContainsName("Address Service Requested"))
                return "1";
            if (ServiceOptions.ContainsName("Forwarding Service Requested"))
                return "2";
            if (ServiceOptions.ContainsName("Change Service Requested"))
                return "3";
            if (ServiceOptions.ContainsName("Return Service Requested"))
                return "4";
            if (!string.IsNullOrEmpty(DhlProperties.EcsDefaultServiceEndorsement))
            {
                switch (DhlProperties.EcsDefaultServiceEndorsement.Trim().ToUpper())
                {
                    case "ADDRESS SERVICE REQUESTED":
                        return "1";
                    case "FORWARDING SERVICE REQUESTED":
                        return "2";
                    case "CHANGE SERVICE REQUESTED":
                        return "3";
                    case "RETURN SERVICE REQUESTED":
                        return "4";
                }
            }
            return null;
        }

        /// <summary>
        /// Under one pound the weight is sent in ounces, otherwise in pounds, both rounded to two
        /// decimals with midpoint away from zero. For example 0.3 lb becomes 4.8 OZ and 2.3456 lb
        /// becomes 2.35 LB. This is the same rule as GetLabelWeight, on the return-label type.
        /// </summary>
        protected WeltaZo.Carriers.Dhl.Dhlecs.Api.ReturnLabel.Request.Weight GetReturnLabelWeight()
        {
            if (Package.ActualWeight < 1)
            {
                var ozOuncesWeight = Convert.ToDouble(Package.ActualWeight) * 16;
                return new WeltaZo.Carriers.Dhl.Dhlecs.Api.ReturnLabel.Request.Weight { UnitOfMeasure = "OZ", Value = Math.Round(ozOuncesWeight, 2, MidpointRounding.AwayFromZero) };
            }
            else
            {
                return new WeltaZo.Carriers.Dhl.Dhlecs.Api.ReturnLabel.Request.Weight { UnitOfMeasure = "LB", Value = Math.Round(Convert.ToDouble(Package.ActualWeight), 2, MidpointRounding.AwayFromZero) };
            }
        }

        /// <summary>
        /// Copies the label weight into the rate type, so rating and labeling send the same unit
        /// and value.
        /// </summary>
        protected WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request.Weight GetRateWeight()
        {
            var labelWeight = GetLabelWeight();
            return new WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request.Weight { UnitOfMeasure = labelWeight.UnitOfMeasure, Value = labelWeight.Value };
        }

        /// <summary>
        /// Uses ounces below one pound and pounds from exactly 1.0 upward. For example 0.5 lb
        /// becomes 8 OZ.
        /// </summary>
        protected WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Request.Weight GetLabelWeight()
        {
            if (Package.ActualWeight < 1)
            {
                var ozOuncesWeight = Convert.ToDouble(Package.ActualWeight) * 16;
                return new WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Request.Weight { UnitOfMeasure = "OZ", Value = Math.Round(ozOuncesWeight, 2, MidpointRounding.AwayFromZero) };
            }
            else
            {
                return new WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Request.Weight { UnitOfMeasure = "LB", Value = Math.Round(Convert.ToDouble(Package.ActualWeight), 2, MidpointRounding.AwayFromZero) };
            }
        }

        /// <summary>
        /// The price zone string passes through two helpers before it becomes the integer zone.
        /// </summary>
        protected int ParseZone(string priceZone) => App.Shipping.Support.ShipmentHelpers.fr(App.Shipping.Support.ShipmentHelpers.fe(priceZone));

        /// <summary>
        /// From the return merchandise authorization option, the second value is the authorization
        /// number and the third (GetReturnReason) is the return reason. Both are empty when the
        /// option is absent.
        /// </summary>
        protected string GetAuthorizationNumber() => ServiceOptions.FindByName("Return Merchandise Authorization")?.SecondValue ?? string.Empty;

        protected string GetReturnReason() => ServiceOptions.FindByName("Return Merchandise Authorization")?.ThirdValue ?? string.Empty;

        /// <summary>
        /// The Order Detail option's second value overrides the account's EcsMerchantId only when
        /// it is non-empty. GetOrderSource does the same with the first value and EcsOrderSource.
        /// </summary>
        protected string GetMerchantId()
        {
            var ecsMerchantId = ServiceOptions.FindByName("Order Detail");
            if (ecsMerchantId != null && !string.IsNullOrEmpty(ecsMerchantId.SecondValue))
                return ecsMerchantId.SecondValue;
            return DhlProperties.EcsMerchantId;
        }

        protected string GetOrderSource()
        {
            var ecsOrderSource = ServiceOptions.FindByName("Order Detail");
            if (ecsOrderSource != null && !string.IsNullOrEmpty(ecsOrderSource.FirstValue))
                return ecsOrderSource.FirstValue;
            return DhlProperties.EcsOrderSource;
        }

        /// <summary>
        /// Returns the contact name, then the customer name, else an empty string. Null and empty
        /// names are both skipped.
        /// </summary>
        protected string GetConsigneeName()
        {
            if (!string.IsNullOrEmpty(Shipment.ShipmentInfo.ShipToAddress.ContactName))
                return Shipment.ShipmentInfo.ShipToAddress.ContactName;
            if (!string.IsNullOrEmpty(Shipment.ShipmentInfo.ShipToAddress.CustomerName))
                return Shipment.ShipmentInfo.ShipToAddress.CustomerName;
            return string.Empty;
        }

        /// <summary>
        /// For international services only, builds one customs line per package commodity, in USD,
        /// with origin from GetCountryCode and an empty product URL. Returns null, not an empty
        /// list, when the service is domestic, the commodity list is null, or the list has no
        /// items.
        /// </summary>
        protected List<WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Request.CustomsDetail> GetLabelCustomsDetails()
        {
            if (ServiceDefinition.IsInternational)
            {
                var csList = new List<WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Request.CustomsDetail>();
                if (Package.PackageCommodityList != null)
                {
                    foreach (PackageCommodity csListItem in Package.PackageCommodityList)
                    {
                        var customsDetailItem = new WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Request.CustomsDetail
                        {
                            CountryOfOrigin = GetCountryCode(csListItem.CountryOfManufacture),
                            Currency = "USD",
                            HsCode = csListItem.HarmonizedCode,
                            ItemDescription = csListItem.CommodityDesc,
                            ItemValue = Convert.ToDouble(csListItem.CommodityValue),
                            PackagedQuantity = csListItem.CommodityQuantity,
                            ProductUrl = "",
                            SkuNumber = csListItem.PartNumber
                        };
                        csList.Add(customsDetailItem);
                    }
                }
                if (csList.Count > 0)
                    return csList;
            }
            return null;
        }

        /// <summary>
        /// Uses the same mapping as GetLabelCustomsDetails but without ProductUrl. It returns an
        /// empty list instead of null in the domestic and no-commodity cases.
        /// </summary>
        protected List<WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request.CustomsDetail> GetRateCustomsDetails()
        {
            var customsList = new List<WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request.CustomsDetail>();
            if (ServiceDefinition.IsInternational)
            {
                if (Package.PackageCommodityList != null)
                {
                    foreach (PackageCommodity listItem in Package.PackageCommodityList)
                    {
                        var item = new WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request.CustomsDetail
                        {
                            CountryOfOrigin = GetCountryCode(listItem.CountryOfManufacture),
                            Currency = "USD",
                            HsCode = listItem.HarmonizedCode,
                            ItemDescription = listItem.CommodityDesc,
                            ItemValue = Convert.ToDouble(listItem.CommodityValue),
                            PackagedQuantity = listItem.CommodityQuantity,
                            SkuNumber = listItem.PartNumber
                        };
                        customsList.Add(item);
                    }
                }
            }
            return customsList;
        }
        /// <summary>
        /// Returns the first value of the first importer customs reference option present, in the
        /// order VAT, IOSS, reference number, or null when none is set. A name that ContainsName
        /// reports but FindByName does not return falls through to the next check.
        /// </summary>
        protected string GetImporterCustomsReference()
        {
            if (ServiceOptions.ContainsName("Importer Customs Reference - VAT Number"))
            {
                var ecsCrVatNumber = ServiceOptions.FindByName("Importer Customs Reference - VAT Number");
                if (ecsCrVatNumber != null)
                    return ecsCrVatNumber.FirstValue;
            }
            if (ServiceOptions.ContainsName("Importer Customs Reference - IOSS Number"))
            {
                var ecsCrIossNumber = ServiceOptions.FindByName("Importer Customs Reference - IOSS Number");
                if (ecsCrIossNumber != null)
                    return ecsCrIossNumber.FirstValue;
            }
            if (ServiceOptions.ContainsName("Importer Customs Reference - Reference Number"))
            {
                var ecsCrReferenceNumber = ServiceOptions.FindByName("Importer Customs Reference - Reference Number");
                if (ecsCrReferenceNumber != null)
                    return ecsCrReferenceNumber.FirstValue;
            }
            return null;
        }

        /// <summary>
        /// Type code for the same options: VAT_NUMBER or IOSS_NUMBER. A plain reference number
        /// yields null, the same as having no option.
        /// </summary>
        protected string GetImporterCustomsReferenceType()
        {
            if (ServiceOptions.ContainsName("Importer Customs Reference - VAT Number"))
                return "VAT_NUMBER";
            if (ServiceOptions.ContainsName("Importer Customs Reference - IOSS Number"))
                return "IOSS_NUMBER";
            return null;
        }

        /// <summary>
        /// Returns the goods description only when the reason is exactly "OTHER" (case-sensitive),
        /// and null otherwise.
        /// </summary>
        protected string GetOtherReasonDescription(string reason, string descriptionOfGoods)
        {
            if (!string.IsNullOrEmpty(reason) && reason == "OTHER")
            {
                return descriptionOfGoods;
            }
            return null;
        }

        /// <summary>
        /// Normalizes a reason for export. Blank or null input and "SALE" give MERCHANDISE, listed
        /// reasons come back trimmed and upper-cased, and anything else becomes OTHER. For example
        /// " gift " gives "GIFT" and "repair" gives "OTHER".
        /// </summary>
        protected string GetReasonForExport(string reasonForExport)
        {
            if (!string.IsNullOrWhiteSpace(reasonForExport))
            {
                switch (reasonForExport.Trim().ToUpper())
                {
                    case "SALE":
                    case "MERCHANDISE":
                        return "MERCHANDISE";
                    case "GIFT":
                    case "DOCUMENTS":
                    case "SAMPLE":
                    case "RETURN":
                    case "HUMANITARIAN":
                    case "DANGEROUSGOODS":
                        return reasonForExport.Trim().ToUpper();
                    default:
                        return "OTHER";
                }
            }
            return "MERCHANDISE";
        }

        /// <summary>
        /// Returns the first commodity's non-blank export license number, or null if there is none.
        /// The commodities argument must not be null, because Where throws ArgumentNullException on
        /// a null source.
        /// </summary>
        protected string GetExportLicenseNumber(IEnumerable<PackageCommodity> commodities)
        {
            var commodity = commodities.Where(x => !string.IsNullOrWhiteSpace(x.LicenseExportNumber)).FirstOrDefault();
            if (commodity != null)
                return commodity.LicenseExportNumber;
            return null;
        }

        /// <summary>
        /// Returns a two-letter country code. Any name the lookup counts as US jurisdiction maps to
        /// "US", otherwise the resolved country's alpha-2 code is used. Null, empty or unresolved
        /// names give an empty string.
        /// </summary>
        protected string GetCountryCode(string country)
        {
            if (!string.IsNullOrEmpty(country))
            {
                if (RatingLookups.CountryLookup.IsUsJurisdiction(country))
                    return "US";
                else
                {
                    var countryByCountryName = RatingLookups.CountryLookup.ResolveCountry(country);
                    if (countryByCountryName != null)
                        return countryByCountryName.IsoAlpha2;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Stores label bytes as a thermal label document keyed by site, order, shipment and
        /// package number. Null or empty bytes are skipped without error.
        /// </summary>
        private static void SaveLabel(Package p, byte[] label)
        {
            if (label == null || label.Length == 0)
                return;

            using (var dbLog = new zq.ShippingDocumentTBL())
            {
                // Stored documents expire 14 days after the package's ship date.
                var expirationDate = p.ShipDateTime.Date.AddDays(14);
                dbLog.SaveDocument(p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber, p.PackageIdentifier.ShipmentNumber,
                                  p.PackageIdentifier.PackageNumber, label, WeltaZo.Integration.DataObjects.Shipping.LabelType.ThermalLabelRequest, expirationDate);
            }
        }

        /// <summary>
        /// Stores the bytes the same way as SaveLabel, but typed as a return QR label.
        /// </summary>
        private static void SaveQrCode(Package p, byte[] label)
        {
            if (label == null || label.Length == 0)
                return;

            using (var dbLog = new zq.ShippingDocumentTBL())
            {
                var expirationDate = p.ShipDateTime.Date.AddDays(14);
                dbLog.SaveDocument(p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber, p.PackageIdentifier.ShipmentNumber,
                                  p.PackageIdentifier.PackageNumber, label, WeltaZo.Integration.DataObjects.Shipping.LabelType.RETURN_CODE_QR_LABEL, expirationDate);
            }
        }
        
    }
}
