/*
 * Builds a carrier web-service rate request for one package, either from a rating context (site,
 * service, addresses, package, date) or from a shipping context (a shipment and one of its
 * packages). Only the shipping constructor sets the shipment, the package and the special-services
 * helper, so the COD, dry ice, priority alert, insurance, freight and certification unit branches
 * only take effect for instances built that way. BuildCreateRateRequest is the entry point: it
 * assembles credentials, client data, shipper and recipient, a single package line item and
 * shipment-level services, and calls GetDeclaredValue, GetPackageSpecialServices, GetCodDetail and
 * GetShipDateTime along the way. Currency and units follow the site account's country: CA gives
 * CAD, KG and CM, and any other country gives USD, LB and IN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;
using WeltaZo.Carriers.Fdx.Helpers;
using WeltaZo.Core;
using WeltaZo.Integration.Core.Base;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Management;
using Utility;

using FdxAddress = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.Address;
using AddressType = WeltaZo.Integration.DataObjects.Shipping.AddressType;

namespace WeltaZo.Carriers.Fdx.Fws.V20.Fdx.Helpers
{
    /// <summary>
    /// Contains methods for creating Fedex Rating fws requests.
    /// </summary>
    internal class FdxRateRequestHelper
    {
        #region Private Variables

        /// <summary>
        /// Set only by the shipping constructor and null in rating mode, which is why the
        /// certification site check and the COD recipient lookup test it first.
        /// </summary>
        private readonly Core.Shipment _shipment;

        /// <summary>
        /// Resolved from the site name in both constructors; its account country drives the
        /// currency and the default weight and dimension units.
        /// </summary>
        private readonly ISiteManagementProvider _siteManagementProvider;

        private readonly FwsCredentials _fwsCredentials;

        private readonly FdxAccountProperties _accountProperties;

        /// <summary>
        /// Supplies the service name, service code and the one-rate, freight and express flags used
        /// by the request builder and the ship date logic.
        /// </summary>
        private readonly FdxServiceTypeHelper _fdxServiceType;

        private AddressInfo _shipFromAddress;

        private AddressInfo _shipToAddress;

        /// <summary>
        /// In shipping mode this holds only the date part of the package ship time; GetShipDateTime
        /// may move it forward to a later weekday.
        /// </summary>
        private DateTime _shipDate;

        /// <summary>
        /// Source of the weight, dimensions and declared value for the single line item.
        /// </summary>
        private readonly PackageInfo _packageInfo;

        /// <summary>
        /// Null in rating mode, so each lookup in the builder methods first checks it for null and
        /// a nonzero Count; within this class GetCodDetail is only reached from inside those
        /// checks.
        /// </summary>
        private ShipmentSpecialServicesHelper _shipmentSpecialServices;

        /// <summary>
        /// Non-null only in shipping mode; it gates the certification overrides in GetWeightUnits
        /// and GetLinearUnits.
        /// </summary>
        private readonly Package _package;

        #endregion

        #region Constructors/Destructors

        /// <summary>
        /// Constructor. Typically used when requesting rates.
        /// </summary>
        /// <param name="fwsCredentials"></param>
        /// <param name="accountProperties"></param>
        /// <param name="siteName"></param>
        /// <param name="siteService"></param>
        /// <param name="shipFrom"></param>
        /// <param name="shipTo"></param>
        /// <param name="packageInfo"></param>
        /// <param name="shipDate"></param>
        public FdxRateRequestHelper(FwsCredentials fwsCredentials, FdxAccountProperties accountProperties, string siteName, SiteService siteService, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo packageInfo, DateTime shipDate)
        {
            // No shipment or package is given here, so no special-services helper is created and
            // every shipment-driven option is left out of the request.
            _siteManagementProvider = SsmBll.GetSiteManagementProviderBySite(siteName);
            _fwsCredentials = fwsCredentials;
            _accountProperties = accountProperties;
            _fdxServiceType = new FdxServiceTypeHelper(siteName, siteService);
            _packageInfo = packageInfo;
            _shipFromAddress = shipFrom;
            _shipToAddress = shipTo;
            _shipDate = shipDate;
        }

        /// <summary>
        /// Constructor. Typically used when shipping.
        /// </summary>
        /// <param name="fwsCredentials"></param>
        /// <param name="accountProperties"></param>
        /// <param name="shipment"></param>
        /// <param name="package"></param>
        /// <param name="masterTrackingNumber"></param>
        /// <param name="totalWeight"></param>
        public FdxRateRequestHelper(FwsCredentials fwsCredentials, FdxAccountProperties accountProperties, Core.Shipment shipment, Package package, string masterTrackingNumber, decimal? totalWeight)
        {
            _shipment = shipment;
            _siteManagementProvider = SsmBll.GetSiteManagementProviderBySite(shipment.SiteName);
            _fwsCredentials = fwsCredentials;
            _accountProperties = accountProperties;

            // The requested service is cast with 'as', so an item that is not a SiteService
            // reaches the service-type helper as null.
            var services = shipment.ShipmentInfo.RequestedService.Item as SiteService;
            _fdxServiceType = new FdxServiceTypeHelper(shipment.SiteName, services);
            _packageInfo = package.ToPackageInfo();
            _shipmentSpecialServices = new ShipmentSpecialServicesHelper(shipment.ShipmentInfo, package);
            _shipFromAddress = shipment.ShipmentInfo.ShipFromAddress.ToAddressInfo();
            _shipToAddress = shipment.ShipmentInfo.ShipToAddress.ToAddressInfo();
            // The time of day is dropped because GetShipDateTime only reasons in whole days.
            _shipDate = package.ShipDateTime.Date;
            _package = package;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Creates a rate request using the properties that are available in this instance.
        /// </summary>
        /// <returns></returns>
        public RateRequest BuildCreateRateRequest()
        {
            // Maps the site service name to the carrier's service type, packaging type and
            // optional SmartPost indicia, all of which are read further down.
            var soapServiceType = FdxServiceTypeHelper.GetSoapServiceType(_fdxServiceType.ServiceName);

            var request = new RateRequest();
            // Two credential pairs are sent: the integration's key and password as the parent
            // credential and the account's user key and password as the user credential.
            request.WebAuthenticationDetail = new WebAuthenticationDetail()
            {
                ParentCredential = new WebAuthenticationCredential()
                {
                    Key = _fwsCredentials.AuthKey,
                    Password = _fwsCredentials.Password
                },
                UserCredential = new WebAuthenticationCredential()
                {
                    Key = _accountProperties.FwsUserKey,
                    Password = _accountProperties.FwsUserPwd
                }
            };

            request.ClientDetail = new ClientDetail()
            {
                AccountNumber = _accountProperties.FwsAccountNumber,
                MeterNumber = _accountProperties.MeterNumber
            };

            // A random seven-character id tags this transaction; it is generated fresh on every
            // call and not kept by this class.
            request.TransactionDetail = new TransactionDetail()
            {
                CustomerTransactionId = General.GenerateRandomString(7)
            };

            request.Version = new VersionId();

            // Both PREFERRED and LIST rate types are requested. Country codes are resolved from
            // the address country names to two-letter ISO codes, and Residential is only marked as
            // specified when the ship-to address carries a value, so an unknown flag is left out
            // rather than sent as false.
            request.RequestedShipment = new RequestedShipment()
            {
                ServiceType = soapServiceType.ServiceType.ToString(),
                DropoffType = DropoffType.REGULAR_PICKUP,
                DropoffTypeSpecified = true,
                PackagingType = soapServiceType.PackagingType.ToString(),
                PreferredCurrency = GetCurrencyCode(),

                RateRequestTypes = new[] { RateRequestType.PREFERRED, RateRequestType.LIST },

                PackageCount = "1",

                Shipper = new Party()
                {
                    Address = new FdxAddress()
                    {
                        City = _shipFromAddress.City,
                        StateOrProvinceCode = _shipFromAddress.State,
                        PostalCode = _shipFromAddress.Zip,
                        CountryCode = Countries.TryGetCountryByName(_shipFromAddress.Country, _shipFromAddress.CountryIsoType).IsoAlpha2
                    }
                },

                Recipient = new Party()
                {
                    Address = new FdxAddress()
                    {
                        City = _shipToAddress.City,
                        StateOrProvinceCode = _shipToAddress.State,
                        PostalCode = _shipToAddress.Zip,

                        CountryCode = Countries.TryGetCountryByName(_shipToAddress.Country, _shipToAddress.CountryIsoType).IsoAlpha2,
                        Residential = _shipToAddress.IsResidential ?? false,
                        ResidentialSpecified = _shipToAddress.IsResidential.HasValue
                    }
                },

                RequestedPackageLineItems = new RequestedPackageLineItem[]
                {
                    new RequestedPackageLineItem()
                    {
                        // The group count of 1 matches the PackageCount above. Dimensions are sent
                        // as text in the units chosen by GetLinearUnits, and the insured value and
                        // package services come from the helpers below.
                        GroupPackageCount = "1",
                        Weight = new Weight()
                        {
                            Value = _packageInfo.ActualWeight,
                            ValueSpecified = true,
                            Units = GetWeightUnits(),
                            UnitsSpecified = true
                        },
                        Dimensions = new Dimensions()
                        {
                            Length = _packageInfo.DimLength.ToString(),
                            Width = _packageInfo.DimWidth.ToString(),
                            Height = _packageInfo.DimHeight.ToString(),
                            Units = GetLinearUnits(),
                            UnitsSpecified = true
                        },
                        InsuredValue = GetDeclaredValue(),
                        SpecialServicesRequested = GetPackageSpecialServices()
                    }
                }
            };

            // Asks the response to include transit time and delivery commitment data.
            request.ReturnTransitAndCommit = true;
            request.ReturnTransitAndCommitSpecified = true;

            //special case to meet fedex certification standards
            if (IsCertificationInUse() && _shipment != null && string.Compare(_shipment.SiteName, "MISSISSAUGA DC", true) == 0)
            {
                // In certification mode, and only for a shipment from one specific site name
                // matched case-insensitively, the shipper country is forced to CA whatever the
                // ship-from address says.
                request.RequestedShipment.Shipper.Address.CountryCode = "CA";
            }

            // The shipment-level services object is always created, even if its list of types ends
            // up empty.
            request.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();
            var shipSpecList = new List<ShipmentSpecialServiceType>();

            // A null Saturday-delivery flag on the ship-to address means no request; only an
            // explicit true adds the service.
            if (_shipToAddress.IsSaturdayDelivery.HasValue)
            {
                if (_shipToAddress.IsSaturdayDelivery.Value == true)
                {
                    shipSpecList.Add(ShipmentSpecialServiceType.SATURDAY_DELIVERY);
                }
            }

            // One-rate adds its own service type and switches the drop-off type from regular
            // pickup to a courier request.
            if (_fdxServiceType.IsOneRate)
            {
                shipSpecList.Add(ShipmentSpecialServiceType.FEDEX_ONE_RATE);
                request.RequestedShipment.DropoffType = DropoffType.REQUEST_COURIER;
            }

            if (_shipmentSpecialServices != null && _shipmentSpecialServices.Count > 0)
            {
                // Saturday delivery can also come from the shipment's special services,
                // independently of the ship-to address flag checked above.
                if (_shipmentSpecialServices.ContainsAny("Saturday Delivery"))
                {
                    shipSpecList.Add(ShipmentSpecialServiceType.SATURDAY_DELIVERY);
                }
                // The plain COD service is looked up first; the electronic variant is used only
                // when the plain one is absent.
                var codSpecialService = _shipmentSpecialServices.GetSpecialService("Collect On Delivery");

                if (codSpecialService == null)
                {
                    codSpecialService = _shipmentSpecialServices.GetSpecialService("Electronic Collect On Delivery");
                }

                if (codSpecialService != null)
                {
                    var codDetail = GetCodDetail(codSpecialService);

                    // COD goes on the shipment only when its add-charges detail sums packages, or
                    // when there is no add-charges detail and the service is shipment-type.
                    // GetPackageSpecialServices takes the piece-level cases, so a given COD is
                    // placed on at most one level. For example, a piece-type COD with add freight
                    // charges gets INDIVIDUAL_PACKAGE from GetCodDetail, fails both tests here and
                    // is attached to the package instead.
                    if (codDetail.AddTransportationChargesDetail != null && codDetail.AddTransportationChargesDetail.ChargeBasisLevel == ChargeBasisLevelType.SUM_OF_PACKAGES)
                    {
                        shipSpecList.Add(ShipmentSpecialServiceType.COD);
                        request.RequestedShipment.SpecialServicesRequested.CodDetail = GetCodDetail(codSpecialService);
                    }
                    else if (codDetail.AddTransportationChargesDetail == null && codSpecialService.SpecialService.SpecialServiceType == SpecialServiceType.Shipment)
                    {
                        shipSpecList.Add(ShipmentSpecialServiceType.COD);
                        request.RequestedShipment.SpecialServicesRequested.CodDetail = GetCodDetail(codSpecialService);
                    }
                }

                // Express freight details are built only for freight services, and only when
                // special services exist, because this block sits inside that check.
                if (_fdxServiceType.IsFreight)
                {
                    request.RequestedShipment.ExpressFreightDetail = new ExpressFreightDetail();

                    if (_shipmentSpecialServices.ContainsAny("Packing List Enclosed"))
                    {
                        request.RequestedShipment.ExpressFreightDetail.PackingListEnclosed = true;
                        request.RequestedShipment.ExpressFreightDetail.PackingListEnclosedSpecified = true;
                    }

                    var shipOrLoad = _shipmentSpecialServices.GetSpecialService("Freight Shippers Load and Count");

                    if (shipOrLoad != null)
                    {
                        // The stored value is parsed by name into ShipOrLoadCountType, and the
                        // enum's integer value is then sent as text.
                        request.RequestedShipment.ExpressFreightDetail.ShippersLoadAndCount = ((int)EnumUtil.Parse<ShipOrLoadCountType>((String)shipOrLoad.Value)).ToString();
                    }

                    var bolNum = _shipmentSpecialServices.GetSpecialService("Freight Booking Number");

                    if (bolNum != null)
                    {
                        // The booking confirmation number is taken from the special service's
                        // code, not from its value.
                        request.RequestedShipment.ExpressFreightDetail.BookingConfirmationNumber = bolNum.Code;
                    }
                }
            }

            // The proxy expects type names as strings, so the collected enum values are converted
            // with ToString.
            request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = shipSpecList.Select(x => x.ToString()).ToArray();

            // SmartPost details are added only when the mapped service defines an indicia; the hub
            // id comes from the account properties.
            if (soapServiceType.SmartPostIndicia.HasValue)
            {
                request.RequestedShipment.SmartPostDetail = new SmartPostShipmentDetail()
                {
                    HubId = _accountProperties.FwsHubID,

                    Indicia = soapServiceType.SmartPostIndicia.Value,
                    IndiciaSpecified = soapServiceType.SmartPostIndicia.HasValue
                };
            }

            // The timestamp may be later than the requested ship date when Saturday delivery
            // shifts it.
            request.RequestedShipment.ShipTimestamp = GetShipDateTime();
            request.RequestedShipment.ShipTimestampSpecified = true;

            return request;
        }

        /// <summary>
        /// Gets the package special services required for the rate request.
        /// </summary>
        /// <returns></returns>
        protected PackageSpecialServicesRequested GetPackageSpecialServices()
        {
            // Always returns an object; with no special services (for example in rating mode), its
            // type list is empty.
            var specialServices = new PackageSpecialServicesRequested();
            var packageSpecialServices = new List<PackageSpecialServiceType>();

            if (_shipmentSpecialServices != null && _shipmentSpecialServices.Count > 0)
            {
                var codSpecialService = _shipmentSpecialServices.GetSpecialService("Collect On Delivery");
                if (codSpecialService == null)
                {
                    codSpecialService = _shipmentSpecialServices.GetSpecialService("Electronic Collect On Delivery");
                }
                
                if (codSpecialService != null)
                {
                    var codDetail = GetCodDetail(codSpecialService);
                    // This mirrors the shipment-level rule in BuildCreateRateRequest: a piece-type
                    // COD without add charges, or one whose add charges are billed per individual
                    // package, is attached here.
                    if (codDetail.AddTransportationChargesDetail == null && codSpecialService.SpecialService.SpecialServiceType == SpecialServiceType.Piece)
                    {
                        packageSpecialServices.Add(PackageSpecialServiceType.COD);
                        specialServices.CodDetail = codDetail;
                    }
                    else if (codDetail.AddTransportationChargesDetail != null && codDetail.AddTransportationChargesDetail.ChargeBasisLevel == ChargeBasisLevelType.INDIVIDUAL_PACKAGE)
                    {
                        packageSpecialServices.Add(PackageSpecialServiceType.COD);
                        specialServices.CodDetail = codDetail;
                    }
                }

                var dryIceSpecialService = _shipmentSpecialServices.GetSpecialService("Dry Ice");
                if (dryIceSpecialService != null)
                {
                    packageSpecialServices.Add(PackageSpecialServiceType.DRY_ICE);

                    decimal value;
                    // A dry-ice value that does not parse leaves the weight at 0, and the weight
                    // is always sent in KG whatever the site's units.
                    decimal.TryParse(dryIceSpecialService.Value, out value);

                    specialServices.DryIceWeight = new Weight()
                    {
                        Units = WeightUnits.KG, UnitsSpecified = true,
                        Value = value, ValueSpecified = true
                    };
                }

                var priorityAlertSpecialService = _shipmentSpecialServices.GetSpecialService("Priority Alert");
                if (priorityAlertSpecialService != null)
                {
                    packageSpecialServices.Add(PackageSpecialServiceType.PRIORITY_ALERT);
                    // The alert content is the special service's description text.
                    specialServices.PriorityAlertDetail = new PriorityAlertDetail()
                    {
                        Content = new [] { priorityAlertSpecialService.Description }
                    };
                }
            }

            specialServices.SpecialServiceTypes = packageSpecialServices.Select(x => x.ToString()).ToArray();
            return specialServices;
        }

        /// <summary>
        /// Gets the insured value to be used in the rate request.
        /// </summary>
        /// <returns></returns>
        protected Money GetDeclaredValue()
        {
            // The amount defaults to 0 but is only marked as specified when a declared value
            // exists, so a missing value is left out of the request.
            var money = new Money()
            {
                Amount = _packageInfo.DeclaredValue ?? 0,
                AmountSpecified = _packageInfo.DeclaredValue.HasValue,
                Currency = GetCurrencyCode()
            };

            if (_shipmentSpecialServices != null && _shipmentSpecialServices.Count > 0)
            {
                // An Insurance special service overrides the declared value only when its value
                // parses as a decimal. For example, declared 100 with insurance "250" sends 250;
                // with insurance "abc" it sends 100.
                var insuranceSpecialService = _shipmentSpecialServices.GetSpecialService("Insurance");
                if (insuranceSpecialService != null)
                {
                    decimal value;
                    if (decimal.TryParse(insuranceSpecialService.Value, out value))
                    {
                        money.Amount = value;
                        money.AmountSpecified = true;
                    }
                }
            }

            return money;
        }

        /// <summary>
        /// Gets the COD information to be used in the rate request.
        /// </summary>
        /// <param name="cod">Specialservice that contains the cod information.</param>
        /// <returns></returns>
        protected CodDetail GetCodDetail(SpecialServiceInfo cod)
        {
            // A piece-type service bills per package and every other type sums packages; this
            // level is used only if an add-charges detail is built below.
            var chargeBasisLevelType = cod.SpecialService.SpecialServiceType == SpecialServiceType.Piece
                ? ChargeBasisLevelType.INDIVIDUAL_PACKAGE
                : ChargeBasisLevelType.SUM_OF_PACKAGES;

            // Service code C maps to cash and M to guaranteed funds. N, any other code and a null
            // code all leave the collection type at ANY.
            var codCollectionType = CodCollectionType.ANY;
            switch (cod.ServiceCode)
            {
                case "C":
                    codCollectionType = CodCollectionType.CASH;
                    break;
                case "M":
                    codCollectionType = CodCollectionType.GUARANTEED_FUNDS;
                    break;
                case "N":
                    codCollectionType = CodCollectionType.ANY;
                    break;
            }

            decimal codAmount;
            codAmount = 0;
            // A COD value that does not parse leaves the collection amount at 0.
            decimal.TryParse(cod.Value, out codAmount);

            var codDetail = new CodDetail()
            {
                CollectionType = codCollectionType,
                CollectionTypeSpecified = true,
                CodCollectionAmount = new Money()
                {
                    Amount = codAmount,
                    Currency = GetCurrencyCode()

                }
            };

            if (_shipment != null)
            {
                // In shipping mode the COD recipient is the first reference address of type
                // ThirdPartyCollect. At most two non-empty street lines are sent, and the person
                // name falls back to the customer name when the contact name is empty.
                var codReturn = _shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.ThirdPartyCollect);
                if (codReturn != null)
                {
                    codDetail.CodRecipient = new Party()
                    {
                        Address = new FdxAddress()
                        {
                            StreetLines = GetStreetAddressLines(codReturn.AddressLine1, codReturn.AddressLine2, codReturn.AddressLine3),
                            City = codReturn.City,
                            StateOrProvinceCode = codReturn.State,
                            PostalCode = codReturn.PostalCode,
                            CountryCode = Countries.TryGetCountryByName(codReturn.CountryName).IsoAlpha2
                        },
                        Contact = new Contact()
                        {
                            CompanyName = codReturn.CompanyName,
                            PersonName = GetFirstValidString(codReturn.ContactName, codReturn.CustomerName),
                            PhoneNumber = codReturn.PhoneNumber,
                            FaxNumber = codReturn.FaxNumber,
                            EMailAddress = codReturn.EmailAddress
                        }
                    };
                }
            }

            // Service codes 01 to 06 choose the charge basis and rate basis: 01 net charge and
            // account, 02 net charge and list, 03 COD surcharge and account, 04 COD surcharge and
            // list, 05 net freight and account, 06 net freight and list. Any other code still
            // attaches a detail that carries only the charge basis level.
            if (_shipmentSpecialServices.ContainsAny("C.O.D. Add Freight Charges"))
            {
                var codCharges = _shipmentSpecialServices.GetSpecialService("C.O.D. Add Freight Charges");

                var addTransChargesDetail = new CodAddTransportationChargesDetail();

                addTransChargesDetail.ChargeBasisLevel = chargeBasisLevelType;
                addTransChargesDetail.ChargeBasisLevelSpecified = true;

                if (codCharges.ServiceCode == "01")
                {
                    addTransChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                    addTransChargesDetail.ChargeBasisSpecified = true;
                    addTransChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                    addTransChargesDetail.RateTypeBasisSpecified = true;
                }
                if (codCharges.ServiceCode == "02")
                {
                    addTransChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                    addTransChargesDetail.ChargeBasisSpecified = true;
                    addTransChargesDetail.RateTypeBasis = RateTypeBasisType.LIST;
					addTransChargesDetail.RateTypeBasisSpecified = true;
				}
                if (codCharges.ServiceCode == "03")
                {
                    addTransChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                    addTransChargesDetail.ChargeBasisSpecified = true; 
                    addTransChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                    addTransChargesDetail.RateTypeBasisSpecified = true;
                }
                if (codCharges.ServiceCode == "04")
                {
                    addTransChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                    addTransChargesDetail.ChargeBasisSpecified = true;
                    addTransChargesDetail.RateTypeBasis = RateTypeBasisType.LIST;
                    addTransChargesDetail.RateTypeBasisSpecified = true;
                }
                if (codCharges.ServiceCode == "05")
                {
                    addTransChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                    addTransChargesDetail.ChargeBasisSpecified = true;
                    addTransChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                    addTransChargesDetail.RateTypeBasisSpecified = true;
                }
                if (codCharges.ServiceCode == "06")
                {
                    addTransChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                    addTransChargesDetail.ChargeBasisSpecified = true;
                    addTransChargesDetail.RateTypeBasis = RateTypeBasisType.LIST;
                    addTransChargesDetail.RateTypeBasisSpecified = true;
                }

                // Callers test whether this detail is present to decide whether the COD belongs on
                // the shipment or on the package.
                codDetail.AddTransportationChargesDetail = addTransChargesDetail;
            }

            return codDetail;
        }

        /// <summary>
        /// Returns a datetime to be used as the date for the rate request. This sets the date so saturday delivery can be requested.
        /// </summary>
        /// <returns></returns>
        protected DateTime GetShipDateTime()
        {
            // The date changes only for an express service with Saturday delivery requested. Code
            // 20 moves to Wednesday when shipping Sunday to Wednesday, codes 03 and 49 move to
            // Thursday when shipping Sunday to Thursday, and code 01 moves to Friday when shipping
            // Sunday to Friday. For example, a Monday ship date with code 03 becomes Thursday,
            // three days later, while a Saturday ship date is left unchanged.
            if (_shipToAddress.IsSaturdayDelivery.HasValue)
            {
                if (_shipToAddress.IsSaturdayDelivery.Value == true && _fdxServiceType.IsExpress)
                {
                    if (_fdxServiceType.ServiceCode == "20" && _shipDate.DayOfWeek <= DayOfWeek.Wednesday)
                    {
                        return GetDayOf(_shipDate, DayOfWeek.Wednesday);
                    }
                    if ((_fdxServiceType.ServiceCode == "03" || _fdxServiceType.ServiceCode == "49") && _shipDate.DayOfWeek <= DayOfWeek.Thursday)
                    {
                        return GetDayOf(_shipDate, DayOfWeek.Thursday);
                    }
                    if ((_fdxServiceType.ServiceCode == "01" || _fdxServiceType.ServiceCode == "01") && _shipDate.DayOfWeek <= DayOfWeek.Friday)
                    {
                        return GetDayOf(_shipDate, DayOfWeek.Friday);
                    }
                }
            }

            return _shipDate;
        }

        /// <summary>
        /// Gets the specific week day given a date.
        /// </summary>
        /// <param name="shipDate"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        protected DateTime GetDayOf(DateTime shipDate, DayOfWeek target)
        {
            // Calculate the number of days until the target day.
            int days = ((int)target - (int)shipDate.DayOfWeek + 7) % 7;

            // Return the target day.
            return shipDate.AddDays(days);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Returns true if the FedEx certification mode is enabled.
        /// </summary>
        /// <returns></returns>
        public static bool IsCertificationInUse()
        {
            // Takes the first certification entry whose abbreviation matches "FDX"
            // case-insensitively. The result is true only when such an entry exists and is
            // enabled, and the configuration is read again on every call.
            var cert = WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));

            if (cert != null && cert.Enabled)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the currency code used for rating.
        /// </summary>
        /// <returns></returns>
        protected virtual string GetCurrencyCode()
        {
            // Only the site account's country decides the currency; the ship-from and ship-to
            // countries are not considered.
            return Countries.TryGetCountryByName(_siteManagementProvider.SiteAccountProperties.CountryName).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase) ? "CAD" : "USD";
        }

        /// <summary>
        /// Returns the weight units used for rating.
        /// </summary>
        /// <returns></returns>
        protected virtual WeightUnits GetWeightUnits()
        {
            // In certification mode with a package, the package's formatted ReferenceS4 reference
            // can set the units. LB is checked before KG, so a reference containing both gives LB;
            // otherwise the site country decides.
            if (IsCertificationInUse() && _package != null)
            {
                var draft = _shipment.ShipmentInfo.GetFormattedPackageReferences(_package, "ReferenceS4");
                if (!string.IsNullOrEmpty(draft))
                {
                    if (draft.Contains("LB")) return WeightUnits.LB;
                    if (draft.Contains("KG")) return WeightUnits.KG;
                }
            }

            return Countries.TryGetCountryByName(_siteManagementProvider.SiteAccountProperties.CountryName).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase)
                ? WeightUnits.KG
                : WeightUnits.LB;
        }

        /// <summary>
        /// Returns the dimensional units used for rating.
        /// </summary>
        /// <returns></returns>
        protected virtual LinearUnits GetLinearUnits()
        {
            // The same override as for weight, with CM checked before IN.
            if (IsCertificationInUse() && _package != null)
            {
                var draft = _shipment.ShipmentInfo.GetFormattedPackageReferences(_package, "ReferenceS4");
                if (!string.IsNullOrEmpty(draft))
                {
                    if (draft.Contains("CM")) return LinearUnits.CM;
                    if (draft.Contains("IN")) return LinearUnits.IN;
                }
            }

            return Countries.TryGetCountryByName(_siteManagementProvider.SiteAccountProperties.CountryName).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase)
                ? LinearUnits.CM
                : LinearUnits.IN;
        }

        /// <summary>
        /// Gets the street/address lines to be used in the rate request.
        /// Will return a maximum of two lines and only if they are not empty.
        /// </summary>
        /// <param name="addressLines"></param>
        /// <returns></returns>
        protected virtual string[] GetStreetAddressLines(params string[] addressLines)
        {
            // Null and empty lines are dropped and the first two of the rest are kept. For
            // example, ("", "Suite 5", "Bldg 2") gives ["Suite 5", "Bldg 2"], and a null array
            // gives an empty array.
            var addressList = new List<string>();
            if (addressLines != null)
            {
                foreach (var line in addressLines)
                {
                    if (string.IsNullOrEmpty(line) == false)
                    {
                        addressList.Add(line);
                    }
                }
            }
            return addressList.Take(2).ToArray();
        }

        /// <summary>
        /// Returns the first string that is not empty or null. If all are empty, than empty is returned.
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        protected virtual string GetFirstValidString(params string[] values)
        {
            // Whitespace-only strings count as valid here, because only null and empty strings are
            // skipped.
            if (values == null)
            {
                return string.Empty;
            }
            return values.FirstOrDefault(x => string.IsNullOrEmpty(x) == false) ?? string.Empty;
        }

        #endregion
    }
}
