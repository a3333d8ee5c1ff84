/*
 * Builds a FreightRateRequest from a Shipment by creating a base request and passing it through a
 * fixed list of customizers. The builder's constructor resolves what the customizers need: the
 * first package, a reference lookup over the shipment info, site settings, a special-service
 * catalog for the requested service and the account's UpgAccountProperties. Build creates the
 * request envelope, runs each customizer in turn on that same request and returns it.
 * ShipmentAddressBuilder runs first and sets the service, account type and both addresses.
 */
using System;
using System.Linq;
using WeltaZo.Carriers.Upg.FreightRate;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;
using Shipment = WeltaZo.Core.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;
using RequestType = WeltaZo.Carriers.Upg.FreightShip.RequestType;
using TransactionReferenceType = WeltaZo.Carriers.Upg.FreightShip.TransactionReferenceType;
using AddressType = WeltaZo.Carriers.Upg.FreightRate.AddressType;

namespace aDE {
/// <summary>
/// All inputs are resolved once in the constructor; each Build call returns a new request with a
/// new transaction identifier.
/// </summary>
internal class FreightRateRequestBuilder {
    private readonly Shipment      shipment;
    private readonly Package       package;
    private readonly App.Shipping.Support.ShipmentReferenceLookup         shipmentDetails;
    private readonly WeltaZo.Integration.Managers.Site         siteSettings;
    private readonly UpgSpecialServiceCatalog           service;
    private readonly UpgAccountProperties accountProperties;

    public FreightRateRequestBuilder(Shipment shipment){
        this.shipment = shipment;
        package = shipment.GetPackage(1);
        shipmentDetails = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo);
        siteSettings = at.dD.dK.eA(shipment.SiteName);
        // The requested service's Item is cast with as, so if it is not a SiteService the catalog
        // receives null.
        service = new UpgSpecialServiceCatalog(shipment.SiteName, shipment.ShipmentInfo.RequestedService.Item as SiteService);
        // If the site account's properties are not UpgAccountProperties, accountProperties is null
        // and that null reaches aER.
        accountProperties = siteSettings.GetAccount(shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as UpgAccountProperties;
    }

    public FreightRateRequest Build(){
        FreightRateRequest request;

        // Only the envelope is set here: the request option, a new GUID transaction identifier and
        // the time-in-transit flag. ShipmentServiceOptions starts empty so that customizers can
        // fill it in without creating it.
        request = new FreightRateRequest {
            Request = new RequestType {
                RequestOption = new[] {"1"},
                TransactionReference = new TransactionReferenceType {
                    TransactionIdentifier = Guid.NewGuid().ToString()
                }
            },
            TimeInTransitIndicator = "1",
            ShipmentServiceOptions = new ShipmentServiceOptionsType()
        };

        // Customizers run in array order on one shared request, so a later one can overwrite what
        // an earlier one set.
        var builders = new WeltaZo.Carriers.Upg.Customization.IFreightRateRequestCustomizer[] {
            new ShipmentAddressBuilder(service, shipment, package),
            new aER(shipment, shipmentDetails, accountProperties),
            new aEU(shipment, shipmentDetails),
            new aEW(shipment)
        };

        foreach (var builder in builders){
            builder.Customize(request);
        }

        return request;
    }
}

/// <summary>
/// First customizer in FreightRateRequestBuilder; it fills in the service, account type and both
/// addresses from the shipment info.
/// </summary>
internal class ShipmentAddressBuilder : WeltaZo.Carriers.Upg.Customization.IFreightRateRequestCustomizer {
    private readonly Shipment shipment;
    private readonly Package package;
    private readonly UpgSpecialServiceCatalog service;

    public ShipmentAddressBuilder(UpgSpecialServiceCatalog service, Shipment shipment, Package package) {
        this.service = service;
        this.shipment = shipment;
        this.package = package;
    }

    /// <summary>
    /// Replaces any existing Service, AccountType, ShipFrom and ShipTo on the request.
    /// </summary>
    public void Customize(FreightRateRequest request){
        // ServiceCode comes from the UpgSpecialServiceCatalog built for the shipment's requested
        // SiteService.
        request.Service = new RateCodeDescriptionType {
            Code = service.ServiceCode
        };

        request.AccountType = new WeltaZo.Carriers.Upg.FreightRate.AccountType {
            Code = "01"
        };

        // Null or empty address lines are dropped; for example "12 Main", "" and null give a
        // one-element AddressLine array. The country name is converted through
        // Country(...).IsoAlpha2.
        request.ShipFrom = new ShipFromType {
            Address = new AddressType {
                AddressLine = new[] {
                        shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
                        shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
                        shipment.ShipmentInfo.ShipFromAddress.AddressLine3
                    }
                    .Where(x => !string.IsNullOrEmpty(x)).ToArray(),
                City = shipment.ShipmentInfo.ShipFromAddress.City,
                StateProvinceCode = shipment.ShipmentInfo.ShipFromAddress.State,
                PostalCode = shipment.ShipmentInfo.ShipFromAddress.PostalCode,
                CountryCode = new WeltaZo.Core.Countries.Country(shipment.ShipmentInfo.ShipFromAddress.CountryName).IsoAlpha2
            },
            AttentionName = shipment.ShipmentInfo.ShipFromAddress.ContactName,
            Name = shipment.ShipmentInfo.ShipFromAddress.CompanyName,
        };

        // Unlike FreightRateService.BuildRequest, this fills in the ship-to address lines, contact
        // and company names from the shipment, with the same filtering and country conversion as
        // ship-from.
        request.ShipTo = new ShipToType {
            Address = new AddressType {
                AddressLine = new[] {
                        shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                        shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                        shipment.ShipmentInfo.ShipToAddress.AddressLine3
                    }
                    .Where(x => !string.IsNullOrEmpty(x)).ToArray(),
                StateProvinceCode = shipment.ShipmentInfo.ShipToAddress.State,
                City = shipment.ShipmentInfo.ShipToAddress.City,
                PostalCode = shipment.ShipmentInfo.ShipToAddress.PostalCode,
                CountryCode = new WeltaZo.Core.Countries.Country(shipment.ShipmentInfo.ShipToAddress.CountryName).IsoAlpha2,
            },
            AttentionName = shipment.ShipmentInfo.ShipToAddress.ContactName,
            Name = shipment.ShipmentInfo.ShipToAddress.CompanyName,
        };
    }
}
}
