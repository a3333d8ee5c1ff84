/*
 * Builds a carrier rate request object for a single package from site, account, address and
 * package inputs, plus reference-driven special services when the instance is created from a
 * shipment. Either constructor copies its inputs into fields, and WS then reads them to assemble
 * the parts of the request: authentication, client and transaction details, shipper and recipient
 * addresses, one package line item, shipment-level special services and the ship timestamp. The
 * protected helpers each build one part of that request from the same fields, so COD, insurance,
 * dry ice and unit choices all come from the aR lookup and the site's country. Certification mode,
 * read through aLi, turns on unit overrides from a package reference field and a shipper country
 * override for one named site. Nothing is sent here; the caller receives the populated request.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using cwp;
using at;
using crw;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using PackageInfo = WeltaZo.Integration.DataObjects.Rating.PackageInfo;
using aR = App.Shipping.Support.ShipmentReferenceLookup;
using au = App.Shipping.Support.ReferenceValue;
using lu = WeltaZo.Integration.Managers.Site;
using eW = App.Shipping.Support.ShipmentHelpers;
using cmx = cwp.FdxCredential;
using Shipment = WeltaZo.Core.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace cxP
{
    /// <summary>
    /// Each instance holds the inputs for one request; the fields are assigned only in the
    /// constructors, so repeated WS calls read the same inputs.
    /// </summary>
    internal class cpi
    {
        /// <summary>
        /// FedEx credentials required to authenticate each request.
        /// </summary>
        private readonly cmx credentials;

        /// <summary>
        /// Account properties required to take an action against account resources.
        /// </summary>
        private readonly FdxAccountProperties account;

        /// <summary>
        /// Properties of the service taking the action.
        /// </summary>
        private readonly cto serviceProperties;
        /// <summary>
        /// Site that is requesting the rate.
        /// </summary>
        private readonly lu site;

        /// <summary>
        /// Request properties of the Ship From address for the Rate request.
        /// </summary>
        private AddressInfo shipFromAddress;

        /// <summary>
        /// Request properties of the Ship To address for the Rate request.
        /// </summary>
        private AddressInfo shipToAddress;
        
        /// <summary>
        /// The date of Ship Date.
        /// </summary>
        private DateTime requestedShipDate;
        /// <summary>
        /// Request properties of the Package for the Rate request.
        /// </summary>
        private readonly PackageInfo ratePackage;
        /// <summary>
        /// The special services of the package for this transaction.
        /// </summary>
        private aR specialServices;
        /// <summary>
        /// Set only by the shipment constructor, together with currentShipment; GetWeightUnits and
        /// GetLinearUnits rely on this pairing when they read currentShipment after checking only
        /// this field.
        /// </summary>
        private readonly WeltaZo.Integration.DataObjects.Shipping.Package shipmentPackage;
        /// <summary>
        /// Null when the discrete-input constructor is used, which disables the COD recipient
        /// lookup in GetCodDetail and the site-name country override in WS.
        /// </summary>
        private readonly Shipment currentShipment;
        /// <summary>
        /// Constructor to create and initialize a new instance with the specified Site name and information to be sent to the 
        /// FedEx Ground Web Services.
        /// </summary>
        /// <param name="fwsCredentials">FedEx credentials.</param>
        /// <param name="accountProperties">FedEx account information.</param>
        /// <param name="siteName">Name of the Site that is requesting the rate.</param>
        /// <param name="siteService">Service of the site that will be used for this transaction.</param>
        /// <param name="shipFrom">Request address of ship from address.</param>
        /// <param name="shipTo">Request address of ship to address.</param>
        /// <param name="packageInfo">Request package for the rate.</param>
        /// <param name="shipDate">Ship date for the rate request.</param>
        public cpi(cmx fwsCredentials, FdxAccountProperties accountProperties, string siteName, SiteService siteService,
            AddressInfo shipFrom, AddressInfo shipTo, PackageInfo packageInfo, DateTime shipDate)
        {
            // This constructor leaves specialServices, shipmentPackage and currentShipment null,
            // so its requests carry no reference-driven services (COD, insurance override, dry
            // ice, priority alert, express freight) and always take units from the site's country.
            site = dD.dK.eA(siteName);
            credentials = fwsCredentials;
            account = accountProperties;
            // The cto built here supplies the Abbreviation, ServiceCode and flags that later pick
            // the service mapping, the extra shipment services and any Saturday ship-date shift.
            serviceProperties = new cto(siteName, siteService);
            ratePackage = packageInfo;
            shipFromAddress = shipFrom;
            shipToAddress = shipTo;
            requestedShipDate = shipDate;
        }
        /// <summary>
        /// Derives every input from the shipment and its package, and also keeps both so that
        /// reference values (special services, the COD receiver address, the unit reference field)
        /// can be read while building the request.
        /// </summary>
        public cpi(cmx fwsCredentials, FdxAccountProperties accountProperties, Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, string masterTrackingNumber, decimal? totalWeight)
        {
            currentShipment = shipment;
            site = dD.dK.eA(shipment.SiteName);
            credentials = fwsCredentials;
            account = accountProperties;
            // The as cast yields null when the requested service item is not a SiteService, and
            // that null is passed to cto unchanged.
            var siteService = shipment.ShipmentInfo.RequestedService.Item as SiteService;
            serviceProperties = new cto(shipment.SiteName, siteService);
            ratePackage = WeltaZo.Core.RateShopping.RateShopExtensions.CreatePackageInfo(package);
            // This is the only place specialServices is set, so every reference-driven branch in
            // WS and the helpers depends on this constructor.
            specialServices = new aR(shipment.ShipmentInfo, package);
            shipFromAddress = WeltaZo.Core.RateShopping.RateShopExtensions.CreateAddressInfo(shipment.ShipmentInfo.ShipFromAddress);
            shipToAddress = WeltaZo.Core.RateShopping.RateShopExtensions.CreateAddressInfo(shipment.ShipmentInfo.ShipToAddress);
            // Only the date part of the package ship date-time is kept; FormatShipTimestamp then
            // converts that midnight into the facility zone or replaces the time with the
            // configured future-ship hour.
            requestedShipDate = package.ShipDateTime.Date;
            shipmentPackage = package;
        }
        /// <summary>
        /// Method to serialize the appropriate request class that encapsulates all the properties required to make the rate 
        /// requst call to FedEx.
        /// </summary>
        /// <returns>FedEx rate request.</returns>
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RateRequest WS()
        {
            // The service abbreviation selects the mapping whose service type, packaging type and
            // optional indicia feed the request below.
            FwsServiceMapping rateService = FdxServiceMap.Lookup(serviceProperties.Abbreviation);
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RateRequest rateRequest;
            /// <summary>
            /// Instantiate the WebAuthenticationDetail with all the properties required to authenticate to FedEx web services.
            /// </summary>
            rateRequest = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RateRequest()
            {
                WebAuthenticationDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.WebAuthenticationDetail()
                {
                    ParentCredential = new WebAuthenticationCredential()
                    {
                        Key = credentials.Key,
                        Password = credentials.Password,
                    },
                    UserCredential = new WebAuthenticationCredential()
                    {
                        Key = account.FwsUserKey,
                        Password = account.FwsUserPwd,
                    },
                },

                ClientDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ClientDetail()
                {
                    AccountNumber = account.FwsAccountNumber,
                    MeterNumber = account.MeterNumber
                },

                TransactionDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.TransactionDetail()
                {
                    CustomerTransactionId = Ex.IdentifierGenerator.ES(7)
                },

                Version = new VersionId()
                {
                },
            };
            /// <summary>
            /// Instantiate the requested shipment. This is where all the package and shipment related properties are set.
            /// </summary>
            rateRequest.RequestedShipment = new RequestedShipment()
            {
                ServiceType = rateService.RateServiceType.ToString(),
                DropoffType = DropoffType.REGULAR_PICKUP,
                DropoffTypeSpecified = true,
                PackagingType = rateService.RatePackagingType.ToString(),
                PreferredCurrency = GetCurrency(),
                RateRequestTypes = new[] {
                    RateRequestType.PREFERRED,
                    RateRequestType.LIST
                },
                PackageCount = 1.ToString(),

                /// <summary>
                /// Populate the Shipper and Receipient parties in the requested Shipment.
                /// </summary>
                Shipper = new Party()
                {
                    Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Address()
                    {
                        StreetLines = GetStreetLines(shipFromAddress.StreetAddress),
                        City = shipFromAddress.City,
                        StateOrProvinceCode = shipFromAddress.State,
                        PostalCode = shipFromAddress.Zip,
                        CountryCode = RatingLookups.CountryLookup.ResolveCountry(shipFromAddress.Country, shipFromAddress.CountryIsoType).IsoAlpha2
                    }
                },

                Recipient = new Party()
                {
                     Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Address()
                    {
                        StreetLines = GetStreetLines(shipToAddress.StreetAddress),
                        City = shipToAddress.City,
                        StateOrProvinceCode = shipToAddress.State,
                        PostalCode = shipToAddress.Zip,
                        CountryCode = RatingLookups.CountryLookup.ResolveCountry(shipToAddress.Country, shipToAddress.CountryIsoType).IsoAlpha2,

                        Residential = shipToAddress.IsResidential.GetValueOrDefault(),
                        ResidentialSpecified = shipToAddress.IsResidential.HasValue
                    }
                },

                RequestedPackageLineItems = new[]
                {
                    new RequestedPackageLineItem()
                    {
                        // Counts are sent as strings; the request always describes exactly one
                        // package, matching the PackageCount of 1 set on the shipment.
                        GroupPackageCount = 1.ToString(),
                        Weight = new Weight()
                        {
                            Value = ratePackage.ActualWeight,
                            ValueSpecified = true,
                            Units = GetWeightUnits(),
                            UnitsSpecified = true
                            
                        },
                        Dimensions = new Dimensions()
                        {
                            Length = ratePackage.DimLength.ToString(),
                            Width = ratePackage.DimWidth.ToString(),
                            Height = ratePackage.DimHeight.ToString(),
                            Units = GetLinearUnits(),
                            UnitsSpecified = true
                            
                        },
                        InsuredValue = GetInsuredValue(),
                        /// <summary>
                        /// Request any special services for this package.
                        /// </summary>
                        SpecialServicesRequested = GetPackageSpecialServices(ratePackage.IsUnboxed)
                    },
                }
            };

            // In certification mode, a shipment from the named site (compared ignoring case) has
            // its shipper country replaced with the literal code after the address was resolved;
            // currentShipment is null for the first constructor, so this never applies there.
            if (aLi() && currentShipment != null && string.Compare(currentShipment.SiteName, "MISSISSAUGA DC", true) == 0)
            {
                rateRequest.RequestedShipment.Shipper.Address.CountryCode = "CA";
            }

            /////////////////////////////////////////////////////////////////////////////////////////////////////////
            // SpecialServicesRequested
            /////////////////////////////////////////////////////////////////////////////////////////////////////////
            rateRequest.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();
            // Shipment-level service codes are collected here and copied into SpecialServiceTypes
            // near the end, so an empty list still produces an empty array rather than null.
            var shipmentSpecialServices = new List<ShipmentSpecialServiceType>();
            // A null IsSaturdayDelivery and false behave the same way: the service is added only
            // for an explicit true.
            if (shipToAddress.IsSaturdayDelivery.HasValue)
            {
                if (shipToAddress.IsSaturdayDelivery.Value)
                {
                    shipmentSpecialServices.Add(ShipmentSpecialServiceType.SATURDAY_DELIVERY);
                }
            }
            // The ctA flag on the service properties adds the one-rate service type regardless of
            // any reference services.
            if (serviceProperties.ctA)
            {
                shipmentSpecialServices.Add(ShipmentSpecialServiceType.FEDEX_ONE_RATE);
            }

            // Reference-driven services need the aR lookup, which exists only for the shipment
            // constructor; a null or empty lookup skips this whole block, including the express
            // freight details.
            if (specialServices != null && specialServices.Count > 0)
            {

                // Saturday delivery can also come from the reference services, independently of
                // the address flag checked above.
                if (specialServices.ContainsName("Saturday Delivery"))
                {
                    shipmentSpecialServices.Add(ShipmentSpecialServiceType.SATURDAY_DELIVERY);
                }

                // The plain COD entry takes precedence; the electronic variant is looked up only
                // when the plain one is absent.
                au codService = specialServices.FindByName("Collect On Delivery");
                if (codService == null)
                {
                    codService = specialServices.FindByName("Electronic Collect On Delivery");
                }

                if (codService != null)
                {
                    CodDetail codDetail = GetCodDetail(codService);
                    // COD goes on the shipment only when it is not package-scoped: either its
                    // freight-charge detail uses SUM_OF_PACKAGES (GetCodDetail picks that for
                    // every type other than PACKAGE_SPECIAL_SERVICE), or there is no
                    // freight-charge detail and the type is ADDITIONAL_CHARGE.
                    // GetPackageSpecialServices applies the opposite tests, so a COD lands on at
                    // most one level, and a COD of any other type without freight charges lands on
                    // neither.
                    if (codDetail.AddTransportationChargesDetail != null && codDetail.AddTransportationChargesDetail.ChargeBasisLevel == ChargeBasisLevelType.SUM_OF_PACKAGES)
                    {
                        shipmentSpecialServices.Add(ShipmentSpecialServiceType.COD);
                        rateRequest.RequestedShipment.SpecialServicesRequested.CodDetail = GetCodDetail(codService);
                    }
                    else if (codDetail.AddTransportationChargesDetail == null && codService.Service.SpecialServiceType == SpecialServiceType.ADDITIONAL_CHARGE)
                    {
                        shipmentSpecialServices.Add(ShipmentSpecialServiceType.COD);
                        rateRequest.RequestedShipment.SpecialServicesRequested.CodDetail = GetCodDetail(codService);
                    }
                }

                // Handling Express Freight
                if (serviceProperties.ctE)
                {
                    // ExpressFreightDetail is created whenever the ctE flag is set, even when none
                    // of the three freight references below is present.
                    rateRequest.RequestedShipment.ExpressFreightDetail = new ExpressFreightDetail();

                    if (specialServices.ContainsName("Packing List Enclosed"))
                    {
                        // The Specified companion must be set as well, otherwise the boolean is
                        // left out when the proxy serializes the request.
                        rateRequest.RequestedShipment.ExpressFreightDetail.PackingListEnclosed = true;
                        rateRequest.RequestedShipment.ExpressFreightDetail.PackingListEnclosedSpecified = true;
                    }

                    au loadAndCount = specialServices.FindByName("Freight Shippers Load and Count");
                    if (loadAndCount != null)
                    {
                        // The reference Amount goes through eW.ft and is cast to int before being
                        // sent as a string.
                        rateRequest.RequestedShipment.ExpressFreightDetail.ShippersLoadAndCount = ((int)eW.ft(loadAndCount.Amount)).ToString();
                    }

                    au bookingNumber = specialServices.FindByName("Freight Booking Number");
                    if (bookingNumber != null)
                    {
                        // The booking number is taken from SecondValue, not from Amount.
                        rateRequest.RequestedShipment.ExpressFreightDetail.BookingConfirmationNumber = bookingNumber.SecondValue;
                    }
                }
            }
            // Transit and commit data are requested on every rate request, whichever constructor
            // was used.
            rateRequest.ReturnTransitAndCommit = true;
            rateRequest.ReturnTransitAndCommitSpecified = true;

            // Enum values are sent by name through ToString, so the request carries strings such
            // as SATURDAY_DELIVERY.
            rateRequest.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = shipmentSpecialServices.Select(x => x.ToString()).ToArray();
            if (rateService.RateSmartPostIndicia.HasValue)
            {
                // SmartPostDetail is attached only when the mapping carries an indicia value; the
                // hub id comes from the account, and IndiciaSpecified is therefore always true
                // here.
                rateRequest.RequestedShipment.SmartPostDetail =
                    new SmartPostShipmentDetail
                    {
                        HubId = account.FwsHubID,
                        Indicia = rateService.RateSmartPostIndicia.Value,
                        IndiciaSpecified = rateService.RateSmartPostIndicia.HasValue
                    };
            }

            // GetShipDate may move the date forward for Saturday delivery before
            // FormatShipTimestamp fixes the time and facility offset.
            rateRequest.RequestedShipment.ShipTimestamp = FormatShipTimestamp(GetShipDate());
            rateRequest.RequestedShipment.ShipTimestampSpecified = true;
            return rateRequest;
        }

        protected string FormatShipTimestamp(DateTime requestShipDate)
        {
            // site.TimeZone must be a system time zone id; FindSystemTimeZoneById throws for an id
            // the machine does not know.
            var facilityTimeZone = TimeZoneInfo.FindSystemTimeZoneById(site.TimeZone);
            // ConvertTime treats a DateTime of Unspecified or Local kind as machine-local time, so
            // a date-only value means local midnight converted into the facility zone.
            var convertedRequestTime = TimeZoneInfo.ConvertTime(requestShipDate, facilityTimeZone);
            // The offset is taken at the converted instant, so daylight saving in force on that
            // date is used.
            var shipTimestamp = new DateTimeOffset(convertedRequestTime, facilityTimeZone.GetUtcOffset(convertedRequestTime));
            var currentTimestamp = shipTimestamp.ToLocalTime();
            // The comparison runs in machine-local time against DateTime.Today: a date after today
            // gets a fixed facility time, while today or earlier keeps the converted timestamp.
            if (currentTimestamp.Date > DateTime.Today)
            {
                // When a setting yields no value the defaults 15 and 0 apply, giving 15:00:00
                // facility time; the date parts come from the unconverted requestShipDate and the
                // offset from the converted instant.
                var futureShipTimeHour = eW.ParseInt(ConfigurationManager.AppSettings["FacilityFutureShipTimeHour"]) ?? 15;
                var futureShipTimeMinute = eW.ParseInt(ConfigurationManager.AppSettings["FacilityFutureShipTimeMinute"]) ?? 00;
                currentTimestamp =
                    new DateTimeOffset(requestShipDate.Year, requestShipDate.Month, requestShipDate.Day, futureShipTimeHour,
                        futureShipTimeMinute, 00, facilityTimeZone.GetUtcOffset(convertedRequestTime));

                // The pattern renders a local time with its offset; for example the default future
                // time at a facility five hours behind UTC ends in T15:00:00-05:00.
                return currentTimestamp.ToString("yyyy-MM-ddTHH:mm:sszzz");
            }

            // Same-day and past dates keep the converted hour and minute, in the same format.
            return shipTimestamp.ToString("yyyy-MM-ddTHH:mm:sszzz");
        }

        protected PackageSpecialServicesRequested GetPackageSpecialServices(bool? isUnboxed)
        {
            var packageServices = new PackageSpecialServicesRequested();
            var packageSpecialServices = new List<PackageSpecialServiceType>();

            // The non-standard container service is added only for an explicit true; null and
            // false are treated alike.
            if (isUnboxed.HasValue && isUnboxed.Value)
            {
                packageSpecialServices.Add(PackageSpecialServiceType.NON_STANDARD_CONTAINER);
            }

            // As in WS, the reference block runs only when the aR lookup exists and is non-empty.
            if (specialServices != null && specialServices.Count > 0)
            {
                au codService = specialServices.FindByName("Collect On Delivery");

                if (codService == null)
                {
                    codService = specialServices.FindByName("Electronic Collect On Delivery");
                }

                if (codService != null)
                {
                    CodDetail codDetail = GetCodDetail(codService);
                    // Package-level mirror of the COD test in WS: a CURRENT_PACKAGE freight
                    // detail, or no detail with a PACKAGE_SPECIAL_SERVICE type, puts COD on the
                    // package.
                    if (codDetail.AddTransportationChargesDetail != null && codDetail.AddTransportationChargesDetail.ChargeBasisLevel == ChargeBasisLevelType.CURRENT_PACKAGE)
                    {
                        packageSpecialServices.Add(PackageSpecialServiceType.COD);
                        packageServices.CodDetail = codDetail;
                    }
                    else if (codDetail.AddTransportationChargesDetail == null && codService.Service.SpecialServiceType == SpecialServiceType.PACKAGE_SPECIAL_SERVICE)
                    {
                        packageSpecialServices.Add(PackageSpecialServiceType.COD);
                        packageServices.CodDetail = codDetail;
                    }	
                }

                au dryIce = specialServices.FindByName("Dry Ice");
                if (dryIce != null)
                {
                    packageSpecialServices.Add(PackageSpecialServiceType.DRY_ICE);
                    decimal dryIceWeight;
                    dryIceWeight = 0;
                    // TryParse leaves 0 on failure, so a missing or unparsable Amount sends a zero
                    // dry-ice weight instead of throwing; the unit is always KG, independent of
                    // GetWeightUnits.
                    decimal.TryParse(dryIce.Amount, out dryIceWeight);
                    packageServices.DryIceWeight = new Weight
                    {
                        Units = WeightUnits.KG,
                        UnitsSpecified = true,
                        Value = dryIceWeight,
                        ValueSpecified = true
                    };
                }

                au priorityAlert = specialServices.FindByName("Priority Alert");
                if (priorityAlert != null)
                {
                    packageSpecialServices.Add(PackageSpecialServiceType.PRIORITY_ALERT);

                    // The priority alert content is a single entry taken from ThirdValue.
                    packageServices.PriorityAlertDetail = new PriorityAlertDetail
                    {
                        Content = new[] { priorityAlert.ThirdValue }
                    };
                }
            }
            // The object is returned even with no services, and an empty list becomes an empty
            // array.
            packageServices.SpecialServiceTypes = packageSpecialServices.Select(x => x.ToString()).ToArray();
            return packageServices;
        }

        /// <summary>
        /// Method to instantiate and create a Money type object that represents the declared value of a package.
        /// </summary>
        /// <returns>Instance of a Money type.</returns>
        protected WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Money GetInsuredValue()
        {
            // The declared value is the base; with none given, AmountSpecified is false, so the 0
            // from GetValueOrDefault is not serialized.
            var insuredValue = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Money
            {
                Amount = ratePackage.DeclaredValue.GetValueOrDefault(),
                AmountSpecified = ratePackage.DeclaredValue.HasValue,
                Currency = GetCurrency()
            };
            if (specialServices != null && specialServices.Count > 0)
            {
                au insurance = specialServices.FindByName("Insurance");
                if (insurance != null)
                {
                    decimal insuredAmount;
                    insuredAmount = 0;

                    // An Insurance reference replaces the declared value only when its Amount
                    // parses as a decimal under the current culture; for example declared 100 with
                    // Amount "250" sends 250, while an empty Amount keeps 100.
                    if (decimal.TryParse(insurance.Amount, out insuredAmount))
                    {
                        insuredValue.Amount = insuredAmount;
                        insuredValue.AmountSpecified = true;
                    }

                }
            }
            return insuredValue;
        }
        /// <summary>
        /// Method to instantiate and create a CodDetail type object that represents all the COD related properties for a package.
        /// </summary>
        /// <returns>Instance of a CodDetail type.</returns>
        protected CodDetail GetCodDetail(au cod)
        {
            ChargeBasisLevelType chargeBasisLevel;

            // The scope follows the service type: PACKAGE_SPECIAL_SERVICE maps to CURRENT_PACKAGE
            // and every other type to SUM_OF_PACKAGES, but the level is used only if freight
            // charges are attached below.
            if (cod.Service.SpecialServiceType == SpecialServiceType.PACKAGE_SPECIAL_SERVICE)
            {
                chargeBasisLevel = ChargeBasisLevelType.CURRENT_PACKAGE;
            }
            else
            {
                chargeBasisLevel = ChargeBasisLevelType.SUM_OF_PACKAGES;
            }

            var collectionType = CodCollectionType.ANY;
            // Option codes C, M and N map to collection types; any other value, including null,
            // keeps ANY.
            switch (cod.OptionValue)
            {
                case "C":
                    collectionType = CodCollectionType.CASH;
                    break;
                case "M":
                    collectionType = CodCollectionType.GUARANTEED_FUNDS;
                    break;
                case "N":
                    collectionType = CodCollectionType.ANY;
                    break;
            }

            decimal codAmount;
            codAmount = 0;
            // A missing or unparsable Amount leaves codAmount at 0.
            decimal.TryParse(cod.Amount, out codAmount);

            var codDetail = new CodDetail
            {
                CollectionType = collectionType,
                CollectionTypeSpecified = true,
                CodCollectionAmount = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Money
                {
                    Amount = codAmount,
                    Currency = GetCurrency()
                }
            };

            // Only the shipment constructor sets currentShipment, so a COD recipient party is
            // built only there, from the first COD_RECEIVER reference address.
            if (currentShipment != null)
            {
                // Ensure that COD detail has the correct contact information
                var codAddress = currentShipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.COD_RECEIVER);
                if (codAddress != null)
                {
                    // The three address lines are cut to at most two non-empty ones, and the
                    // person name falls back to the customer name when the contact name is empty.
                    codDetail.CodRecipient = new Party
                    {
                        Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Address
                        {
                            StreetLines = GetStreetLines(codAddress.AddressLine1,
                                codAddress.AddressLine2, codAddress.AddressLine3),
                            City = codAddress.City,
                            StateOrProvinceCode = codAddress.State,
                            PostalCode = codAddress.PostalCode,
                            CountryCode = RatingLookups.CountryLookup.ResolveCountry(codAddress.CountryName, CountryIsoType.ALPHA2).IsoAlpha2
                        },
                        Contact = new Contact
                        {
                            CompanyName = codAddress.CompanyName,
                            PersonName = FirstNonEmpty(codAddress.ContactName, codAddress.CustomerName),
                            PhoneNumber = codAddress.PhoneNumber,
                            FaxNumber = codAddress.FaxNumber,
                            EMailAddress = codAddress.EmailAddress
                        }
                    };
                }
            }

            // Ensure that CODAddTransportationChargesDetail is only added when specified in SpecialService Segment
            if (specialServices.ContainsName("C.O.D. Add Freight Charges"))
            {
                // specialServices is dereferenced without a null check here; WS and
                // GetPackageSpecialServices call this method only after confirming the lookup
                // exists and is non-empty.
                var freightCharges = specialServices.FindByName("C.O.D. Add Freight Charges");
                // ChargeBasisLevel is always set, while ChargeBasis and RateTypeBasis stay unset
                // when OptionValue is not one of 01 to 06.
                var transportationCharges = new CodAddTransportationChargesDetail
                {
                    ChargeBasisLevel = chargeBasisLevel,
                    ChargeBasisLevelSpecified = true
                };
                // Odd codes 01, 03 and 05 use ACCOUNT rates and even codes 02, 04 and 06 use LIST,
                // paired in turn with NET_CHARGE, COD_SURCHARGE and NET_FREIGHT.
                if (freightCharges.OptionValue == "01")
                {
                    transportationCharges.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                    transportationCharges.ChargeBasisSpecified = true;
                    transportationCharges.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                    transportationCharges.RateTypeBasisSpecified = true;
                }

                if (freightCharges.OptionValue == "02")
                {
                    transportationCharges.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                    transportationCharges.ChargeBasisSpecified = true;
                    transportationCharges.RateTypeBasis = RateTypeBasisType.LIST;
                    transportationCharges.RateTypeBasisSpecified = true;
                }
                if (freightCharges.OptionValue == "03")
                {
                    transportationCharges.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                    transportationCharges.ChargeBasisSpecified = true;
                    transportationCharges.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                    transportationCharges.RateTypeBasisSpecified = true;
                }
                if (freightCharges.OptionValue == "04")
                {
                    transportationCharges.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                    transportationCharges.ChargeBasisSpecified = true;
                    transportationCharges.RateTypeBasis = RateTypeBasisType.LIST;
                    transportationCharges.RateTypeBasisSpecified = true;
                }
                if (freightCharges.OptionValue == "05")
                {
                    transportationCharges.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                    transportationCharges.ChargeBasisSpecified = true;
                    transportationCharges.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                    transportationCharges.RateTypeBasisSpecified = true;
                }
                if (freightCharges.OptionValue == "06")
                {
                    transportationCharges.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                    transportationCharges.ChargeBasisSpecified = true;
                    transportationCharges.RateTypeBasis = RateTypeBasisType.LIST;
                    transportationCharges.RateTypeBasisSpecified = true;
                }

                // The COD level tests in WS and GetPackageSpecialServices read this detail;
                // without the freight-charge reference it stays null.
                codDetail.AddTransportationChargesDetail = transportationCharges;
            }
            return codDetail;
        }
        protected DateTime GetShipDate()
        {
            // The date moves forward only for an explicit Saturday-delivery request on a service
            // whose ctC flag is set; in every other case the requested date is returned unchanged.
            if(shipToAddress.IsSaturdayDelivery.HasValue)
            {
                if (shipToAddress.IsSaturdayDelivery.Value && serviceProperties.ctC)
                {
                    // Service code 20 targets Wednesday, 03 and 49 Thursday, and 01 Friday.
                    // DayOfWeek numbering starts with Sunday as 0, so a Sunday request also
                    // qualifies. For example, code 20 on Monday moves to Wednesday, but on
                    // Thursday it matches no branch and the original date is returned.
                    if (serviceProperties.ServiceCode == "20" && requestedShipDate.DayOfWeek <= DayOfWeek.Wednesday)
                    {
                        return GetNextDayOfWeek(requestedShipDate, DayOfWeek.Wednesday);
                    }
                    else if ((serviceProperties.ServiceCode == "03" || serviceProperties.ServiceCode == "49") && requestedShipDate.DayOfWeek <= DayOfWeek.Thursday)
                    {
                        return GetNextDayOfWeek(requestedShipDate, DayOfWeek.Thursday);
                    }
                    else if ((serviceProperties.ServiceCode == "01" || serviceProperties.ServiceCode == "01") && requestedShipDate.DayOfWeek <= DayOfWeek.Friday)
                    {
                        return GetNextDayOfWeek(requestedShipDate, DayOfWeek.Friday);
                    }
                }
            }
            return requestedShipDate;
        }

        protected DateTime GetNextDayOfWeek(DateTime shipDate, DayOfWeek target)
        {
            // Adding 7 before the modulo keeps the result in 0 to 6: Monday (1) to Wednesday (3)
            // gives (3-1+7)%7 = 2, Friday (5) to Wednesday gives 5, and the same day gives 0, so
            // the date never moves backward.
            int daysUntilTarget = ((int)target - (int)shipDate.DayOfWeek + 7) % 7;
            return shipDate.AddDays(daysUntilTarget);
        }
        /// <summary>
        /// Static configuration check, true only when a certification entry matches the
        /// abbreviation literal (ignoring case under the current culture) and is enabled; it gates
        /// the unit overrides and the shipper country override.
        /// </summary>
        public static bool aLi()
        {
            // Check whether certification is enabled
            var cert = WeltaZoConfig.GetCertificationInfo().FirstOrDefault( x => x.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase) );
            if (cert != null && cert.Enabled)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Method to return the currency based on the origin country of the site.
        /// </summary>
        protected virtual string GetCurrency() => RatingLookups.CountryLookup.ResolveCountry(site.SiteAddress.CountryName, CountryIsoType.ALPHA2).IsoAlpha2.Equals( "CA", StringComparison.InvariantCultureIgnoreCase ) ? "CAD" : "USD";

        /// <summary>
        /// Method to return the weight units of the package.
        /// </summary>
        protected virtual WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.WeightUnits GetWeightUnits()
        {
            // Only the shipment constructor sets shipmentPackage and currentShipment, so the
            // reference override applies only to shipment-built requests in certification mode.
            if (aLi() && shipmentPackage != null)
            {
                // Get package weight unit from the reference, if present
                string weightUnit = eW.GetFieldValue(currentShipment.ShipmentInfo, shipmentPackage, "ReferenceS4");
                if (!string.IsNullOrEmpty(weightUnit))
                {
                    // Contains is an ordinal, case-sensitive match. LB is tested first, so a value
                    // holding both codes yields LB, and lower-case or other text falls back to the
                    // site's country.
                    if (weightUnit.Contains("LB"))
                    {
                        return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.WeightUnits.LB;
                    }
                    else if (weightUnit.Contains("KG"))
                    {
                        return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.WeightUnits.KG;
                    }
                }
            }
            // The fallback gives KG when the site country resolves to CA and LB otherwise, the
            // same country test GetCurrency uses.
            return RatingLookups.CountryLookup.ResolveCountry(site.SiteAddress.CountryName, CountryIsoType.ALPHA2).IsoAlpha2.Equals( "CA", StringComparison.InvariantCultureIgnoreCase ) ? WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.WeightUnits.KG : WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.WeightUnits.LB;
        }

        /// <summary>
        /// Method to return the dimension units of the package.
        /// </summary>
        protected virtual WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.LinearUnits GetLinearUnits()
        {
            if (aLi() && shipmentPackage != null)
            {
                // Get dimension unit from the reference, if present
                string linearUnit = eW.GetFieldValue(currentShipment.ShipmentInfo, shipmentPackage, "ReferenceS4");
                if (!string.IsNullOrEmpty(linearUnit))
                {
                    // CM is tested before IN, with the same case-sensitive matching as the weight
                    // codes.
                    if (linearUnit.Contains("CM"))
                    {
                        return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.LinearUnits.CM;
                    }
                    else if (linearUnit.Contains("IN"))
                    {
                        return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.LinearUnits.IN;
                    }
                }
            }
            // The fallback gives CM for a CA site and IN otherwise.
            return RatingLookups.CountryLookup.ResolveCountry(site.SiteAddress.CountryName, CountryIsoType.ALPHA2).IsoAlpha2.Equals( "CA", StringComparison.InvariantCultureIgnoreCase ) ? WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.LinearUnits.CM : WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.LinearUnits.IN;
        }
        /// <summary>
        /// Filter the list of all the strings passed into an array of strings, limit to the first 2 strings. This method
        /// is used to populate the address lines for the consignee and dispatcher address lines.
        /// </summary>
        /// <param name="addressLines">List of address lines grouped together as strings.</param>
        /// <returns>Array of strings limited to the first two entries of the input list.</returns>
        protected virtual string[] GetStreetLines(params string[] addressLines)
        {
            // A null array returns an empty array; for example ("A", "", "C") gives ["A", "C"] and
            // ("A", "B", "C") gives ["A", "B"].
            var values = new List<string>();
            if (addressLines != null)
            {
                foreach (var value in addressLines)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        values.Add(value);
                    }
                }
            }
            return values.Take(2).ToArray();
        }

        /// <summary>
        /// Utility function to return the first non-empty string of the specified values.
        /// </summary>
        /// <param name="values">Array of string values.</param>
        /// <returns>The first non-empty string.</returns>
        protected virtual string FirstNonEmpty(params string[] values)
        {
            // A null array, or one holding only null or empty entries, yields string.Empty, never
            // null.
            return values?.FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? string.Empty;
        }
        private static bool ShouldConvertShipTime()
        {
            // Returns false only when the setting exists and parses as true; a missing, unparsable
            // or false value gives true.
            var setting = ConfigurationManager.AppSettings["FwsDoNotConvertShipTime"];
            bool doNotConvert;
            if (setting != null && bool.TryParse(setting, out doNotConvert))
            {
                if (doNotConvert)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
