namespace WeltaZo.Web.Extensions.API.Services
{
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using System.Linq;
    using Components;
    using WeltaZo.Plugins;
    using WeltaZo.Plugins.Helpers;
    using WeltaZo.Web.Extensions.API.Enums;
    using WeltaZo.Web.Extensions.API.Exceptions;
    using WeltaZo.Web.Extensions.API.Helpers;
    using WeltaZo.Web.Extensions.API.Models;
    using WeltaZo.Web.Extensions.API.Requests;
    using WeltaZo.Web.Extensions.API.Responses;
    using Integration.DataObjects.Shipping;
    using Integration.Resources;

    using Requests.Ship;

    using Repositories;

    /// <summary>
    /// Return service.
    /// </summary>
    public class ReturnService : BaseService
    {
        /// <summary>
        /// Do the return shipment.
        /// </summary>
        /// <param name="returnShipmentRequest">
        /// The return shipment request.
        /// </param>
        /// <returns>
        /// The return shipment response: <see cref="ReturnShipmentResponse"/>.
        /// </returns>
        /// <exception cref="ValidationException">
        /// A validation exception.
        /// </exception>
        public static ReturnShipmentResponse DoReturn(ReturnShipmentRequest returnShipmentRequest)
        {
            ValidateRequest(returnShipmentRequest);
            if (SiteNameIsNotValid(returnShipmentRequest.SiteName))
            {
                HandleActionNotCompletedResponse("Site name is not valid", returnShipmentRequest.TransactionId);
            }

            if (InvalidCountryCode(returnShipmentRequest))
            {
                HandleActionNotCompletedResponse("Sender and recipient country code must be US", returnShipmentRequest.TransactionId);
            }

            var siteService = ResolveRequestedService(returnShipmentRequest);
            if (siteService == null)
            {
                HandleActionNotCompletedResponse(string.Format("There is no available return service for the carrier ({0}) and service level ({1}) combination.", returnShipmentRequest.ReturnDetail.Carrier, returnShipmentRequest.ReturnDetail.ServiceLevel), returnShipmentRequest.TransactionId);
            }

            // The site service code becomes the ship request's requested service. The full site
            // service goes to the creator as well.
            var returnShipmentCreator = new ReturnShipmentCreator(
                                        ConvertReturnToShipRequest(
                                            returnShipmentRequest,
                                            siteService.SiteServiceCode),
                                        siteService);
            var shipRequest = returnShipmentCreator.CreateShipment();
            // The returns special service is added after the shipment is built, so it reaches the
            // request that is sent to the engine.
            returnShipmentCreator.AddReturnsSpecialServiceToRequest(shipRequest, returnShipmentRequest);

            // The shipping service proxy is created lazily, once per key, and reused by later
            // calls.
            var shipResponse = shipProxy.GetOrAdd("ApiShip", new Lazy<IShippingService>(() => ServiceLocator.GetShippingService())).Value.Ship(shipRequest);
            if (shipResponse == null || shipResponse.ShippingResponse == null)
            {
                HandleActionNotCompletedResponse(MessagesNullResponseFromServer, returnShipmentRequest.TransactionId);
            }

            // ShippingResponse is used here and below without a null guard, so the check above
            // must stop the flow when it is null.
            if (shipResponse.ShippingResponse.Result)
            {
                return ConvertShipResponse(shipResponse, returnShipmentRequest, siteService.SiteServiceCode);
            }
              
            // This reads the last message, so an empty Messages list would throw here.
            HandleActionNotCompletedResponse(shipResponse == null ? "" : shipResponse.ShippingResponse.Messages.Last().Description, returnShipmentRequest.TransactionId);
            return null;
        }

        /// <summary>
        /// Convert to return shipment request to generic shipment request.
        /// </summary>
        /// <param name="returnShipmentRequest">
        /// The return shipment request.
        /// </param>
        /// <returns>
        /// The generic shipment request: <see cref="Requests.Ship.ShipRequest"/>.
        /// </returns>
        private static Requests.Ship.ShipRequest ConvertReturnToShipRequest(ReturnShipmentRequest returnShipmentRequest, string requestedService)
        {
            return new Requests.Ship.ShipRequest
            {
                OrderNumber = returnShipmentRequest.OrderNumber,
                ShipmentNumber = SelectShipmentNumber(returnShipmentRequest.SiteName, returnShipmentRequest.OrderNumber, returnShipmentRequest.ShipmentNumber),
                SiteName = returnShipmentRequest.SiteName,
                WorkstationName = returnShipmentRequest.WorkstationName,
                TransactionId = returnShipmentRequest.TransactionId,
                RequestedService = requestedService,
                ShipDate = returnShipmentRequest.ShipDate,
                ShipFrom = SelectShipFrom(returnShipmentRequest),
                ShipTo = SelectShipTo(returnShipmentRequest),
                Packages = new List<PackageRequest> { returnShipmentRequest.Package },
                BillingAccountNumber = returnShipmentRequest.ReturnDetail.AccountNumber
            };
        }

        /// <summary>
        /// Select shipment number.
        /// </summary>
        /// <param name="siteName">
        /// The site name.
        /// </param>
        /// <param name="orderNumber">
        /// The order number.
        /// </param>
        /// <param name="shipmentNumber">
        /// The shipment number.
        /// </param>
        /// <returns>
        /// The shipment number: <see cref="string"/>.
        /// </returns>
        private static string SelectShipmentNumber(string siteName, string orderNumber, string shipmentNumber)
        {
            // A caller-supplied shipment number is used as is. Only a blank one, meaning null,
            // empty or whitespace, takes the next number from the helper.
            if (!string.IsNullOrWhiteSpace(shipmentNumber))
            {
                return shipmentNumber;
            }

            return ShipmentNumberHelper.GetNext(siteName, orderNumber).ToString();
        }

        /// <summary>
        /// Select ship from.
        /// </summary>
        /// <param name="returnShipmentRequest">
        /// The return shipment request.
        /// </param>
        /// <returns>
        /// The shipment: <see cref="ShippingParty"/>.
        /// </returns>
        private static ShippingParty SelectShipFrom(ReturnShipmentRequest returnShipmentRequest)
        {
            // For "UMI", and for DALSALOR Economy, the request's ReturnFrom party becomes the
            // ship-from. For every other carrier and level the two parties are reversed.
            // SelectShipTo must always make the opposite choice, or both ends get the same
            // address.
            if (SwitchAddresses(returnShipmentRequest.ReturnDetail.Carrier, returnShipmentRequest.ReturnDetail.ServiceLevel))
            {
                return returnShipmentRequest.ReturnFrom;
            }

            return returnShipmentRequest.ReturnTo;
        }

        /// <summary>
        /// Select ship to.
        /// </summary>
        /// <param name="returnShipmentRequest">
        /// The return Shipment Request.
        /// </param>
        /// <returns>
        /// The ship to: <see cref="ShippingParty"/>.
        /// </returns>
        private static ShippingParty SelectShipTo(ReturnShipmentRequest returnShipmentRequest)
        {
            if (SwitchAddresses(returnShipmentRequest.ReturnDetail.Carrier, returnShipmentRequest.ReturnDetail.ServiceLevel))
            {
                return returnShipmentRequest.ReturnTo;
            }

            return returnShipmentRequest.ReturnFrom;
        }

        /// <summary>
        /// Switch addresses.
        /// </summary>
        /// <param name="carrier">
        /// The carrier.
        /// </param>
        /// <param name="serviceLevel">
        /// The service level.
        /// </param>
        /// <returns>
        /// A value indicating whether to switch addresses: <see cref="bool"/>.
        /// </returns>
        private static bool SwitchAddresses(string carrier, ServiceLevelType serviceLevel)
        {
            if (carrier == "UMI")
            {
                return true;
            }

            if (carrier == "DALSALOR" && serviceLevel == ServiceLevelType.Economy)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true is the country codes in the request aren't US
        /// </summary>
        /// <param name="returnShipmentRequest"></param>
        /// <returns></returns>
        private static bool InvalidCountryCode(ReturnShipmentRequest returnShipmentRequest)
        {
            // CountryCode.Equals is ordinal and case-sensitive, so "us" fails. A null CountryCode
            // on either party makes this check throw rather than return true.
            if (returnShipmentRequest != null && returnShipmentRequest.ReturnFrom != null && returnShipmentRequest.ReturnTo != null && returnShipmentRequest.ReturnFrom.CountryCode.Equals("US") && returnShipmentRequest.ReturnTo.CountryCode.Equals("US"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Convert the DS ship response to a return shipment response.
        /// </summary>
        /// <param name="dsShipResponse">
        /// The DS ship response.
        /// </param>
        /// <param name="returnShipmentRequest">
        /// The return shipment request.
        /// </param>
        /// <param name="requestedService">
        /// The requested service.
        /// </param>
        /// <returns>
        /// The return shipment response: <see cref="ReturnShipmentResponse"/>.
        /// </returns>
        private static ReturnShipmentResponse ConvertShipResponse(Integration.DataObjects.Shipping.ShipResponse dsShipResponse, ReturnShipmentRequest returnShipmentRequest, string requestedService)
        {
            // Map everything except the packages
            var returnShipmentResponse = new ReturnShipmentResponse
            {
                Success = dsShipResponse.ShippingResponse.Result,
                Message = dsShipResponse.ShippingResponse.Result ? "" : dsShipResponse.ShippingResponse.Messages == null ? "" : dsShipResponse.ShippingResponse.Messages.Last().Description.ToString(),
                TransactionId = returnShipmentRequest.TransactionId,
                ActualService = dsShipResponse.Shipment.ShipResult.ShippingService.CarrierServiceCode,
                ActualServiceName = dsShipResponse.Shipment.ShipResult.ShippingService.CarrierServiceDescription,
                BillingAccountNumber = returnShipmentRequest.ReturnDetail.AccountNumber,
                CarrierAbbreviation = dsShipResponse.Shipment.ShipResult.ShippingService.CarrierAbbreviation,
                CarrierName = SimpleCarrierInfoHelper.GetSimpleCarrierInfo(dsShipResponse.Shipment.ShipResult.ShippingService.CarrierAbbreviation).NameInfo.CarrierName,
                OrderNumber = dsShipResponse.Shipment.ShipmentIdentifier.OrderNumber,
                ReferenceS1 = dsShipResponse.Shipment.Reference.ReferenceS1,
                ReferenceS2 = dsShipResponse.Shipment.Reference.ReferenceS2,
                ReferenceS3 = dsShipResponse.Shipment.Reference.ReferenceS3,
                ReferenceS4 = dsShipResponse.Shipment.Reference.ReferenceS4,
                RequestedService = requestedService,
                ShipDateHourMinute = dsShipResponse.Shipment.Packages[0].ShipDateTime.Date.ToString("HH:mm"),
                ShipDateTime = dsShipResponse.Shipment.Packages[0].ShipDateTime.Date,
                ShipDateYearMonthDay = dsShipResponse.Shipment.Packages[0].ShipDateTime.Date.ToString("yyyy-MM-dd"),
                ShipmentNumber = dsShipResponse.Shipment.ShipmentIdentifier.ShipmentNumber,
                ShipmentTotalActualWeight = dsShipResponse.Shipment.ShipResult.TotalActualWeight,
                ShipmentTotalShipWeight = dsShipResponse.Shipment.ShipResult.TotalShipWeight,
                ShipmentTotalAmountNeg = Math.Round(dsShipResponse.Shipment.ShipResult.GrandTotalNegRate, 2),
                ShipmentTotalAmountPub = Math.Round(dsShipResponse.Shipment.ShipResult.GrandTotalPubRate, 2),
                ShipToReference = dsShipResponse.Shipment.ShipToAddress.ReferenceNumber,
                SiteName = dsShipResponse.Shipment.SiteAccount.SiteName,
                TotalPackages = dsShipResponse.Shipment.ShipResult.TotalPackages,
                ShipTo = new ShippingPartyResponse
                {
                    AddressLine1 = dsShipResponse.Shipment.ShipToAddress.AddressLine1,
                    AddressLine2 = dsShipResponse.Shipment.ShipToAddress.AddressLine2,
                    AddressLine3 = dsShipResponse.Shipment.ShipToAddress.AddressLine3,
                    City = dsShipResponse.Shipment.ShipToAddress.City,
                    CompanyName = dsShipResponse.Shipment.ShipToAddress.CompanyName,
                    ContactName = dsShipResponse.Shipment.ShipToAddress.ContactName,
                    CountryCode = CountryHelper.GetCountryInfo(dsShipResponse.Shipment.ShipToAddress.CountryName, false).IsoAlpha2,
                    EmailAddress = dsShipResponse.Shipment.ShipToAddress.EmailAddress,
                    PhoneNumber = dsShipResponse.Shipment.ShipToAddress.PhoneNumber,
                    PostalCode = dsShipResponse.Shipment.ShipToAddress.PostalCode,
                    State = dsShipResponse.Shipment.ShipToAddress.State
                },
                Packages = new List<ResponsePackage>()
            };

            // Map the packages
            foreach (var pack in dsShipResponse.Shipment.Packages)
            {
                var responsePackage = new ResponsePackage
                {
                    PackageNumber = pack.PackageIdentifier.PackageNumber,
                    TrackingNumber = pack.ShipResult.TrackingNumber,
                    AlTrackingNumber = pack.ShipResult.ReturnTrackingNumber,
                    ShipWeight = pack.ActualWeight,                                          // Package shipping weight
                    ShipTimestamp = (long)(pack.ShipDateTime.Date - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds,        // JSON date
                    PubRate = pack.ShipResult.ShipPubRate,
                    NegRate = pack.ShipResult.ShipNegRate,
                    ReferenceP1 = pack.Reference.ReferenceP1,
                    ReferenceP2 = pack.Reference.ReferenceP2,
                    Height = pack.Height,
                    Width = pack.Width,
                    Length = pack.Length
                };

                // Add the label response object if there is one
                var label = dsShipResponse.CarrierLabel.FirstOrDefault(l => l.PackageNumber.Equals(pack.PackageIdentifier.PackageNumber));
                if (label != null)
                {
                    responsePackage.Label = new Label
                    {
                        EncodedLabel = label.Label,
                        Type = label.LabelType.ToString()
                    };
                }

                returnShipmentResponse.Packages.Add(responsePackage);
            }

            return returnShipmentResponse;
        }

        /// <summary>
        /// Generate a site carrier service based on the request
        /// </summary>
        /// <param name="returnShipmentRequest">The return shipment request.</param>
        /// <returns>The site carrier service.</returns>
        /// <exception cref="ValidationException">A validation exception.</exception>
        private static SiteService ResolveRequestedService(ReturnShipmentRequest returnShipmentRequest)
        {
            var serviceCodeForReturns = string.Empty;
            var carrier = returnShipmentRequest.ReturnDetail.Carrier;

            var siteCarriers = SiteCarrierHelper.ListSiteCarrierAbbreviations(returnShipmentRequest.SiteName);

            // If the reqested carrier isn't on this site, throw an exception
            if (!siteCarriers.Any(c => c.Key.Equals(carrier)))
            {
                throw new ValidationException
                {
                    ErrorResponse = new ErrorResponse
                    {
                        TransactionId = returnShipmentRequest.TransactionId,
                        Message = "The specified carrier (" + carrier + ") is not available for this site (" + returnShipmentRequest.SiteName + ")"
                    }
                };
            }

            // Map the requested service from the request to the actual service on the server for returns
            switch (carrier)
            {
                case "DHL":
                    // The decimal compare splits DHL by weight. For example, 0.99 uses the first
                    // code and exactly 1.0 uses the second.
                    if (returnShipmentRequest.Package.ActualWeight < 1.0m)
                    {
                        serviceCodeForReturns = "DHLSMPRL";
                    }
                    else
                    {
                        serviceCodeForReturns = "DHLSMPRG";
                    }

                    break;
                case "END":
                    serviceCodeForReturns = "ENDPOSPSP";
                    break;
                case "FDX":
                    // Every FedEx level other than Standard maps to the second code.
                    if (returnShipmentRequest.ReturnDetail.ServiceLevel == ServiceLevelType.Standard)
                    {
                        serviceCodeForReturns = "FDXG";
                    }
                    else
                    {
                        serviceCodeForReturns = "FDXSPR";
                    }

                    break;
                case "POS":
                    serviceCodeForReturns = "POSRS";
                    break;
                case "SDD":
                    serviceCodeForReturns = "SDDEZR";
                    break;
                case "UMI":
                    serviceCodeForReturns = "UPSMIRS";
                    break;

                case "DALSALOR":
                    // SwitchAddresses applies to the same DALSALOR Economy case. However, it swaps the
                    // parties whether or not the fallback code was chosen here.
                    if (returnShipmentRequest.ReturnDetail.ServiceLevel == ServiceLevelType.Economy)
                    {
                        // Economy DALSALOR is sent to the "UMI" return service only when the site has a
                        // "UMI" carrier whose value does not contain "Generic". Otherwise it falls
                        // back to the same code as the standard level.
                        if (siteCarriers.Any(c => c.Key.Equals("UMI") && !(c.Value.Contains("Generic"))))
                        {
                            serviceCodeForReturns = "UPSMIRS";
                        }
                        else
                        {
                            serviceCodeForReturns = "UPSG";
                        }
                    }
                    else
                    {
                        serviceCodeForReturns = "UPSG";
                    }

                    break;
                default:
                    if (SimpleCarrierInfoHelper.IsGenericCarrier(carrier) == true)
                    {
                        // Dictionaries do not promise any enumeration order, so the insertion
                        // order from ORDER BY is not a reliable way to choose among several "G"
                        // rows. If no "G" row exists, FirstOrDefault yields a default pair whose
                        // Key is null. The empty-code check below then turns that into "no
                        // service".
                        serviceCodeForReturns = GetGenericReturnServices(returnShipmentRequest.SiteName, carrier).FirstOrDefault(s => s.Value.Equals("G")).Key;
                    }

                    break;
            }

            // If no return service code was resolved, there is no service
            if (string.IsNullOrEmpty(serviceCodeForReturns))
            {
                return null;
            }

            // A code is only usable if the site has it configured. Otherwise the caller reports
            // that no service exists for the combination.
            var siteServiceSummary = SiteCarrierHelper.GetSiteServiceSummary(returnShipmentRequest.SiteName, serviceCodeForReturns);
            if (siteServiceSummary == null)
            {
                return null;
            }

            // Build and return the site carrier service
            return new SiteService
            {
                CarrierAbbreviation = siteServiceSummary.CarrierAbbreviation,
                CarrierServiceCode = siteServiceSummary.CarrierServiceCode,
                SiteServiceCode = siteServiceSummary.SiteServiceCode
            };
        }

        /// <summary>
        /// Gets a list of all the available return services for a datagroup-carrier combination
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="carrier"></param>
        /// <returns></returns>
        private static Dictionary<string, string> GetGenericReturnServices(string siteName, string carrier)
        {
            // The loaded dictionary is cached under the site and carrier pair. Rows changed in the
            // database are only seen once this entry is reloaded. Callers must not change the
            // returned dictionary, since it may be the cached instance.
            return CacheManager.Get(new GenericCarrierReturnServicefoLookupCacheKey(siteName, carrier), LoadGenericReturnServices);
        }

        /// <summary>
        /// Loads the list of return services from the data base for caching
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static Dictionary<string, string> LoadGenericReturnServices(CacheKey key)
        {
            // The cache passes the base key type back to the loader. Any other key type yields an
            // empty dictionary, which resolves to "no service" rather than failing.
            var cacheKey = key as GenericCarrierReturnServicefoLookupCacheKey;
            if (cacheKey == null)
            {
                return new Dictionary<string, string>();
            }

            return GetGenericReturnServicesFromDB(cacheKey.SiteName, cacheKey.CarrierAbbreviation);
        }

        /// <summary>
        /// Gets a list of all the available return services for a datagroup-carrier combination from the database
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="carrier"></param>
        /// <returns></returns>
        private static Dictionary<string, string> GetGenericReturnServicesFromDB(string siteName, string carrier)
        {
            var returnServices = new Dictionary<string, string>();
            // The query keeps only rows with a carrier ID of 9000 or more, the given abbreviation,
            // service level 0, service indicator 'D', and a link to the special service named
            // 'Return Service'. The site name is not a query parameter, so every site asking for
            // the same carrier gets the same rows. Only the cache key tells the sites apart.
            var query = @"
                           select 
	cs.ServiceCode,	
	cs.ServiceTypeCode
from 
	rstCarriers (nolock) c 
	inner join rstCarrierServices (nolock)  cs on c.CarrierID = cs.Carrier_ID 
	inner join rstSpecialServices (nolock)  ss on c.CarrierID = ss.Carrier_ID 
	inner join rstCarrierServicesSpecialServices (nolock) t on cs.CarrierServiceID = t.CarrierService_ID and ss.SpecialServiceID = t.SpecialService_ID 
where 
	c.CarrierID >= 9000 and
	c.CarrierAbbreviation  = ? and 
	cs.ServiceLevel = 0 and
	ss.SpecialServiceName = 'Return Service' and
	cs.ServiceIndicator = 'D'
    ORDER BY cs.ServiceCode";

            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (var command = new OleDbCommand(query, connection))
                {
                    // OleDb parameters are bound by position to the "?" in the query, not by name.
                    // The name given here is only a label, and the order of added parameters must
                    // match the order of the placeholders.
                    command.Parameters.AddWithValue("@CarrierAbbreviation", carrier);
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var code = reader["ServiceCode"].ToString();
                            // A service code can come back more than once when it links to several
                            // matching special services. Only the first row for each code is kept,
                            // and in ServiceCode order. Dictionary.Add would throw on a duplicate
                            // key.
                            if (!returnServices.ContainsKey(code))
                            {
                                // The second column is ServiceTypeCode. The default case in
                                // ResolveRequestedService picks the code whose type is "G".
                                returnServices.Add(code, reader[1].ToString());
                            }
                        }
                    }
                }
            }

            return returnServices;
        }

        /// <summary>
        /// Cache key for return services for generic carriers
        /// </summary>
        internal class GenericCarrierReturnServicefoLookupCacheKey : CacheKey
        {
            public GenericCarrierReturnServicefoLookupCacheKey(string siteName, string carrierAbbreviation)
                : base(siteName, carrierAbbreviation, "gen.returnservice.info.lookup")
            {
                this.SiteName = siteName;
                this.CarrierAbbreviation = carrierAbbreviation;
            }

            public string SiteName { get; private set; }

            public string CarrierAbbreviation { get; private set; }
        }
    }
}
