/*
 * Builds a carrier rate request object, either from loose rating inputs (site name, service,
 * addresses, package info, date) or from a stored shipment and one of its packages. Both
 * constructors fill the same fields, and BuildRateRequest then assembles credentials, shipper,
 * recipient, a single package line item and the shipment-level special services, calling
 * BuildInsuredValue, BuildPackageSpecialServices and BuildCodDetail as it goes. Special services
 * are read only on the shipment path, because only that constructor sets the reference lookup.
 * Currency and units follow the site's country: a site in CA gets CAD, KG and CM, and any other
 * site gets USD, LB and IN. Collect-on-delivery lands at shipment or package level depending on
 * the charge basis level that BuildCodDetail derives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using at;
using clh;
using cmb;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using Fz;
using Address = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Address;
using ShippingAddress = WeltaZo.Integration.DataObjects.Shipping.Address;
using Shipment = WeltaZo.Core.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;
using RateRequest = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.RateRequest;

namespace cnr
{
    internal class FxfRateRequestBuilder
    {
        /// <summary>
        /// Stays null when the first constructor is used; BuildRateRequest's certification check
        /// and BuildCodDetail's third-party recipient step test for null before using it.
        /// </summary>
        private readonly Shipment shipment;
        /// <summary>
        /// Only its site address is read, to choose currency, weight units and linear units.
        /// </summary>
        private readonly WeltaZo.Integration.Managers.Site siteProfile;
        private readonly cwp.FdxCredential fwsCredentials;
        private readonly FxfAccountProperties accountProperties;
        private readonly clw serviceMapping;
        private AddressInfo shipFrom;
        private AddressInfo shipTo;
        private DateTime shipDate;
        private readonly PackageInfo packageInfo;
        /// <summary>
        /// Set only by the shipment constructor, so on the loose-input path every special-service
        /// branch is skipped through the null checks in the callers.
        /// </summary>
        private App.Shipping.Support.ShipmentReferenceLookup specialServices;

        /// <summary>
        /// Rating path without a stored shipment: no special services are known, so the request
        /// carries no COD, dry ice, priority alert or insurance override, though Saturday delivery
        /// can still come from the ship-to flag.
        /// </summary>
        public FxfRateRequestBuilder(cwp.FdxCredential fwsCredentials, FxfAccountProperties accountProperties, string siteName, SiteService siteService, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo packageInfo, DateTime shipDate)
        {
            dD siteProfiles = dD.dK;
            this.siteProfile = this.siteProfile = siteProfiles.eA(siteName);
            this.fwsCredentials = fwsCredentials;
            this.accountProperties = accountProperties;
            this.serviceMapping = new clw(siteName, siteService);
            this.packageInfo = packageInfo;
            this.shipFrom = shipFrom;
            this.shipTo = shipTo;
            this.shipDate = shipDate;
        }

        /// <summary>
        /// Rating path for one package of a stored shipment; the requested service must be a
        /// SiteService for the mapping to get one, since the cast at the next step yields null
        /// otherwise.
        /// </summary>
        public FxfRateRequestBuilder(cwp.FdxCredential fwsCredentials, FxfAccountProperties accountProperties, Shipment shipment, Package package, string masterTrackingNumber)
        {
            this.shipment = shipment;
            dD siteProfiles = dD.dK;
            this.siteProfile = this.siteProfile = siteProfiles.eA(shipment.SiteName);
            this.fwsCredentials = fwsCredentials;
            this.accountProperties = accountProperties;
            SiteService siteService = shipment.ShipmentInfo.RequestedService.Item as SiteService;
            this.serviceMapping = new clw(shipment.SiteName, siteService);
            // Package dimensions, weight and declared value come from this one package, which
            // matches the single line item the request carries.
            this.packageInfo = WeltaZo.Core.RateShopping.RateShopExtensions.CreatePackageInfo(package);
            this.specialServices = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);
            this.shipFrom = WeltaZo.Core.RateShopping.RateShopExtensions.CreateAddressInfo(shipment.ShipmentInfo.ShipFromAddress);
            this.shipTo = WeltaZo.Core.RateShopping.RateShopExtensions.CreateAddressInfo(shipment.ShipmentInfo.ShipToAddress);
            // Only the date part is kept, so the ship timestamp written by BuildRateRequest always
            // has a midnight time of day.
            this.shipDate = package.ShipDateTime.Date;
        }

        /// <summary>
        /// Builds the whole request in one pass; the three local request variables all point to the
        /// same object, so edits through any of them change the returned request.
        /// </summary>
        public RateRequest BuildRateRequest()
        {
            // The service abbreviation selects the service type and packaging type strings used in
            // the requested shipment.
            WeltaZo.Carriers.Fxf.Shared.FxfServiceMapping serviceCode = WeltaZo.Carriers.Fxf.Shared.FxfServiceMap.Get(this.serviceMapping.Abbreviation);
            RateRequest rateRequest1 = new RateRequest()
            {
                WebAuthenticationDetail = new WebAuthenticationDetail()
                {
                    ParentCredential = (new WebAuthenticationCredential()
                    {
                        Key = this.fwsCredentials.Key,
                        Password = this.fwsCredentials.Password
                    }),
                    UserCredential = (new WebAuthenticationCredential()
                    {
                        Key = accountProperties.FwsUserKey,
                        Password = accountProperties.FwsUserPwd
                    })
                },
                ClientDetail = (new ClientDetail()
                {
                    AccountNumber = accountProperties.FwsAccountNumber,
                    MeterNumber = accountProperties.MeterNumber
                }),
                Version = (new VersionId())
            };
            RateRequest rateRequest2 = rateRequest1;
            // Both preferred and list rates are asked for; the country codes come from resolving
            // each address's country with its stated ISO type down to a two-letter code.
            RequestedShipment requestedShipment1 = new RequestedShipment()
            {
                ServiceType = serviceCode.RateServiceType.ToString(),
                DropoffType = DropoffType.REGULAR_PICKUP,
                DropoffTypeSpecified = true,
                PackagingType = serviceCode.RatePackagingType.ToString(),
                PreferredCurrency = GetCurrency(),
                RateRequestTypes = (new RateRequestType[2]
                {
                    RateRequestType.PREFERRED,
                    RateRequestType.LIST
                }),
                PackageCount = "1",
                Shipper = (new Party()
                {
                    Address = (new Address()
                    {
                        City = this.shipFrom.City,
                        StateOrProvinceCode = this.shipFrom.State,
                        PostalCode = this.shipFrom.Zip,
                        CountryCode = RatingLookups.CountryLookup.ResolveCountry(this.shipFrom.Country, this.shipFrom.CountryIsoType).IsoAlpha2
                    })
                }),
                Recipient = (new Party()
                {
                    Address = (new Address()
                    {
                        City = this.shipTo.City,
                        StateOrProvinceCode = this.shipTo.State,
                        PostalCode = this.shipTo.Zip,
                        CountryCode = RatingLookups.CountryLookup.ResolveCountry(this.shipTo.Country, this.shipTo.CountryIsoType).IsoAlpha2,
                        Residential = this.shipTo.IsResidential.GetValueOrDefault(),
                        ResidentialSpecified = this.shipTo.IsResidential.HasValue
                    })
                }),
                RequestedPackageLineItems = (new RequestedPackageLineItem[1]
                {
                    new RequestedPackageLineItem()
                    {
                        // Package count and group count are both fixed at one, so each request
                        // rates exactly one package; a multi-package shipment needs one builder
                        // per package.
                        GroupPackageCount = "1",
                        Weight = (new Weight()
                        {
                            Value = this.packageInfo.ActualWeight,
                            ValueSpecified = true,
                            Units = GetWeightUnits(),
                            UnitsSpecified = true
                        }),
                        Dimensions = (new Dimensions()
                        {
                            Length = this.packageInfo.DimLength.ToString(),
                            Width = this.packageInfo.DimWidth.ToString(),
                            Height = this.packageInfo.DimHeight.ToString(),
                            Units = GetLinearUnits(),
                            UnitsSpecified = true
                        }),
                        InsuredValue = BuildInsuredValue(),
                        SpecialServicesRequested = BuildPackageSpecialServices()
                    }
                })
            };
            rateRequest2.RequestedShipment = requestedShipment1;
            // Asks for transit and commitment details alongside the rates; the Specified flag is
            // needed or the value is not sent.
            rateRequest1.ReturnTransitAndCommit = true;
            rateRequest1.ReturnTransitAndCommitSpecified = true;
            RateRequest rateRequest3 = rateRequest1;
            // When certification is on for the matching configuration entry and the shipment's
            // site name equals "MISSISSAUGA DC" ignoring case, the shipper country resolved above
            // is overwritten with CA; the loose-input path never matches because shipment is null.
            if (IsCertificationEnabled() && this.shipment != null && string.Compare(this.shipment.SiteName, "MISSISSAUGA DC", true) == 0)
            {
                rateRequest3.RequestedShipment.Shipper.Address.CountryCode = "CA";
            }
            // The shipment-level block is always created, so with no services it still goes out
            // with an empty type array.
            rateRequest3.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();
            List<ShipmentSpecialServiceType> list = new List<ShipmentSpecialServiceType>();
            // The ship-to flag and the "Saturday Delivery" reference are checked separately, so
            // when both are set the list holds SATURDAY_DELIVERY twice.
            if ((this.shipTo.IsSaturdayDelivery.HasValue) && (this.shipTo.IsSaturdayDelivery.Value))
            {
                list.Add(ShipmentSpecialServiceType.SATURDAY_DELIVERY);
            }
            if (this.specialServices != null && this.specialServices.Count > 0)
            {
                if (this.specialServices.ContainsName("Saturday Delivery"))
                {
                    list.Add(ShipmentSpecialServiceType.SATURDAY_DELIVERY);
                }
                // "Collect On Delivery" is preferred and "Electronic Collect On Delivery" is the
                // fallback; only one COD reference is ever used.
                App.Shipping.Support.ReferenceValue codService = this.specialServices.FindByName("Collect On Delivery");
                if (codService == null)
                {
                    codService = this.specialServices.FindByName("Electronic Collect On Delivery");
                }
                if (codService != null)
                {
                    // Shipment-level COD is chosen when freight charges are added with basis
                    // SUM_OF_PACKAGES, which BuildCodDetail gives to any service type other than
                    // COD, or when no freight detail exists and the type is ECOD.
                    // BuildPackageSpecialServices covers the COD type, so a given reference lands
                    // at one level or the other, never both; other types without a freight detail
                    // land at neither.
                    CodDetail codDetail1 = BuildCodDetail(codService);
                    if (codDetail1.AddTransportationChargesDetail != null && (codDetail1.AddTransportationChargesDetail.ChargeBasisLevel == ChargeBasisLevelType.SUM_OF_PACKAGES))
                    {
                        list.Add(ShipmentSpecialServiceType.COD);
                        // A second CodDetail is built rather than reusing the one above; both come
                        // from the same inputs and hold the same values.
                        rateRequest3.RequestedShipment.SpecialServicesRequested.CodDetail = BuildCodDetail(codService);
                    }
                    else if (codDetail1.AddTransportationChargesDetail == null && codService.Service.SpecialServiceType == SpecialServiceType.ECOD)
                    {
                        list.Add(ShipmentSpecialServiceType.COD);
                        rateRequest3.RequestedShipment.SpecialServicesRequested.CodDetail = BuildCodDetail(codService);
                    }
                }
            }
            // The proxy takes special service types as strings, so the enum names are written out.
            rateRequest3.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = (from x in list
                                                                                           select x.ToString()).ToArray();
            // The shared proxy carries the timestamp as text; this is the text XmlSerializer
            // wrote for the DateTime before.
            rateRequest3.RequestedShipment.ShipTimestamp = System.Xml.XmlConvert.ToString(shipDate, System.Xml.XmlDateTimeSerializationMode.RoundtripKind);
            // Without the Specified flag the timestamp would not be serialized.
            rateRequest3.RequestedShipment.ShipTimestampSpecified = true;
            return rateRequest3;
        }

        /// <summary>
        /// Package-level services for the single line item: COD, dry ice and priority alert, each
        /// added only when its named reference exists.
        /// </summary>
        protected PackageSpecialServicesRequested BuildPackageSpecialServices()
        {
            PackageSpecialServicesRequested specialServicesRequested1 = new PackageSpecialServicesRequested();
            List<PackageSpecialServiceType> list = new List<PackageSpecialServiceType>();
            if (this.specialServices != null && this.specialServices.Count > 0)
            {
                App.Shipping.Support.ReferenceValue codService = this.specialServices.FindByName("Collect On Delivery");
                if (codService == null)
                {
                    codService = this.specialServices.FindByName("Electronic Collect On Delivery");
                }
                if (codService != null)
                {
                    CodDetail codDetail = BuildCodDetail(codService);
                    // Mirrors the shipment-level test in BuildRateRequest: CURRENT_PACKAGE comes
                    // from a reference whose type is COD, and with no freight detail only the COD
                    // type qualifies here.
                    if (codDetail.AddTransportationChargesDetail != null && codDetail.AddTransportationChargesDetail.ChargeBasisLevel == ChargeBasisLevelType.CURRENT_PACKAGE)
                    {
                        list.Add(PackageSpecialServiceType.COD);
                        specialServicesRequested1.CodDetail = codDetail;
                    }
                    else if (codDetail.AddTransportationChargesDetail == null && codService.Service.SpecialServiceType == SpecialServiceType.COD)
                    {
                        list.Add(PackageSpecialServiceType.COD);
                        specialServicesRequested1.CodDetail = codDetail;
                    }
                }
                // If the amount text does not parse, TryParse leaves the weight at 0 and the
                // service is still requested; the weight is always in KG, whatever units the site
                // uses.
                App.Shipping.Support.ReferenceValue dryIceService = this.specialServices.FindByName("Dry Ice");
                if (dryIceService != null)
                {
                    list.Add(PackageSpecialServiceType.DRY_ICE);
                    decimal result;
                    decimal.TryParse(dryIceService.Amount, out result);
                    specialServicesRequested1.DryIceWeight = (new Weight()
                    {
                        Units = WeightUnits.KG,
                        UnitsSpecified = true,
                        Value = result,
                        ValueSpecified = true
                    });
                }
                // The alert content is a one-element array holding the reference's third value,
                // which may be null.
                App.Shipping.Support.ReferenceValue priorityAlertService = this.specialServices.FindByName("Priority Alert");
                if (priorityAlertService != null)
                {
                    list.Add(PackageSpecialServiceType.PRIORITY_ALERT);
                    specialServicesRequested1.PriorityAlertDetail = (new PriorityAlertDetail()
                    {
                        Content = new string[]
                        {
                            priorityAlertService.ThirdValue
                        }
                    });
                }
            }
            // Always assigned, so a package with no services sends an empty type array rather than
            // none.
            specialServicesRequested1.SpecialServiceTypes = (from x in list
                                                             select x.ToString()).ToArray();
            return specialServicesRequested1;
        }

        /// <summary>
        /// The declared value is the default; an "Insurance" reference whose amount parses
        /// overrides it. For example, DeclaredValue null with amount "250" gives 250 and Specified
        /// true, while amount "abc" keeps the declared value and its flag.
        /// </summary>
        protected Money BuildInsuredValue()
        {
            Money insuredValue = new Money()
            {
                Amount = this.packageInfo.DeclaredValue.GetValueOrDefault(),
                AmountSpecified = this.packageInfo.DeclaredValue.HasValue,
                Currency = GetCurrency()
            };
            if (this.specialServices != null && this.specialServices.Count > 0)
            {
                App.Shipping.Support.ReferenceValue insuranceService = this.specialServices.FindByName("Insurance");
                if (insuranceService != null)
                {
                    decimal result;
                    if (decimal.TryParse(insuranceService.Amount, out result))
                    {
                        insuredValue.Amount = result;
                        insuredValue.AmountSpecified = true;
                    }
                }
            }
            return insuredValue;
        }

        /// <summary>
        /// Callers pass a reference they already found, and they only reach this after checking
        /// that specialServices is non-null, which the freight-charges step relies on.
        /// </summary>
        protected CodDetail BuildCodDetail(App.Shipping.Support.ReferenceValue cod)
        {
            // Only the COD type maps to CURRENT_PACKAGE; every other type, ECOD for example, maps
            // to SUM_OF_PACKAGES, and that choice drives where the callers place the COD.
            ChargeBasisLevelType chargeBasisLevelType = cod.Service.SpecialServiceType == SpecialServiceType.COD ? ChargeBasisLevelType.CURRENT_PACKAGE : ChargeBasisLevelType.SUM_OF_PACKAGES;
            CodCollectionType code = CodCollectionType.ANY;
            // "C" gives cash and "M" gives guaranteed funds; "N", null or any unlisted code leaves
            // the default ANY.
            switch (cod.OptionValue)
            {
                case "C":
                    code = CodCollectionType.CASH;
                    break;
                case "M":
                    code = CodCollectionType.GUARANTEED_FUNDS;
                    break;
                case "N":
                    code = CodCollectionType.ANY;
                    break;
            }
            decimal result;
            // An unparsable or missing amount leaves the collection amount at 0.
            decimal.TryParse(cod.Amount, out result);
            CodDetail codDetail = new CodDetail()
            {
                CollectionType = code,
                CollectionTypeSpecified = true,
                CodCollectionAmount = (new Money()
                {
                    Amount = result,
                    Currency = GetCurrency()
                })
            };
            // A recipient is set only on the shipment path, from the first reference address of
            // the third-party payment type; with no such address the detail has no recipient.
            if (this.shipment != null)
            {
                ShippingAddress thirdPartyAddress = this.shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.ThirdPartyPayment);
                if (thirdPartyAddress != null)
                {
                    codDetail.CodRecipient = (new Party()
                    {
                        Address = (new Address()
                        {
                            StreetLines = this.GetStreetLines(thirdPartyAddress.AddressLine1, thirdPartyAddress.AddressLine2, thirdPartyAddress.AddressLine3),
                            City = thirdPartyAddress.City,
                            StateOrProvinceCode = thirdPartyAddress.State,
                            PostalCode = thirdPartyAddress.PostalCode,
                            CountryCode = RatingLookups.CountryLookup.ResolveCountry(thirdPartyAddress.CountryName, CountryIsoType.IsoAlpha2).IsoAlpha2
                        }),
                        Contact = (new Contact()
                        {
                            CompanyName = thirdPartyAddress.CompanyName,
                            PersonName = this.FirstNonEmpty(thirdPartyAddress.ContactName, thirdPartyAddress.CustomerName),
                            PhoneNumber = thirdPartyAddress.PhoneNumber,
                            FaxNumber = thirdPartyAddress.FaxNumber,
                            EMailAddress = thirdPartyAddress.EmailAddress
                        })
                    });
                }
            }
            // The presence of this reference is what makes AddTransportationChargesDetail
            // non-null, which in turn decides the level checks in both callers.
            if (this.specialServices.ContainsName("C.O.D. Add Freight Charges"))
            {
                App.Shipping.Support.ReferenceValue freightChargesService = this.specialServices.FindByName("C.O.D. Add Freight Charges");
                CodAddTransportationChargesDetail addTransportationChargesDetail = new CodAddTransportationChargesDetail();
                addTransportationChargesDetail.ChargeBasisLevel = chargeBasisLevelType;
                addTransportationChargesDetail.ChargeBasisLevelSpecified = true;
                // Codes run in pairs: 01 and 02 are NET_CHARGE, 03 and 04 COD_SURCHARGE, 05 and 06
                // NET_FREIGHT, with odd codes on ACCOUNT rates and even ones on LIST. Any other
                // code leaves charge basis and rate basis unspecified, but the charge basis level
                // is still set.
                if (freightChargesService.OptionValue == "01")
                {
                    addTransportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                    addTransportationChargesDetail.ChargeBasisSpecified = true;
                    addTransportationChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                    addTransportationChargesDetail.RateTypeBasisSpecified = true;
                }
                if (freightChargesService.OptionValue == "02")
                {
                    addTransportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                    addTransportationChargesDetail.ChargeBasisSpecified = true;
                    addTransportationChargesDetail.RateTypeBasis = RateTypeBasisType.LIST;
                    addTransportationChargesDetail.RateTypeBasisSpecified = true;
                }
                if (freightChargesService.OptionValue == "03")
                {
                    addTransportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                    addTransportationChargesDetail.ChargeBasisSpecified = true;
                    addTransportationChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                    addTransportationChargesDetail.RateTypeBasisSpecified = true;
                }
                if (freightChargesService.OptionValue == "04")
                {
                    addTransportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                    addTransportationChargesDetail.ChargeBasisSpecified = true;
                    addTransportationChargesDetail.RateTypeBasis = RateTypeBasisType.LIST;
                    addTransportationChargesDetail.RateTypeBasisSpecified = true;
                }
                if (freightChargesService.OptionValue == "05")
                {
                    addTransportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                    addTransportationChargesDetail.ChargeBasisSpecified = true;
                    addTransportationChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                    addTransportationChargesDetail.RateTypeBasisSpecified = true;
                }
                if (freightChargesService.OptionValue == "06")
                {
                    addTransportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                    addTransportationChargesDetail.ChargeBasisSpecified = true;
                    addTransportationChargesDetail.RateTypeBasis = RateTypeBasisType.LIST;
                    addTransportationChargesDetail.RateTypeBasisSpecified = true;
                }
                codDetail.AddTransportationChargesDetail = addTransportationChargesDetail;
            }
            return codDetail;
        }

        /// <summary>
        /// Takes the first certification entry whose abbreviation equals "FDX" ignoring case under
        /// the current culture; it returns false when there is no entry or the entry is disabled.
        /// </summary>
        public static bool IsCertificationEnabled()
        {
            CertificationInfo certification = (from c in WeltaZoConfig.GetCertificationInfo()
                                               where c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase)
                                               select c).FirstOrDefault();
            if (certification != null && certification.Enabled)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each of the three unit helpers resolves the site country again on every call; only an
        /// exact CA code switches to the metric or Canadian value, and subclasses may override
        /// them.
        /// </summary>
        protected virtual string GetCurrency()
        {
            if (RatingLookups.CountryLookup.ResolveCountry(this.siteProfile.SiteAddress.CountryName, CountryIsoType.IsoAlpha2).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return "CAD";
            }
            return "USD";
        }

        protected virtual WeightUnits GetWeightUnits()
        {
            if (RatingLookups.CountryLookup.ResolveCountry(this.siteProfile.SiteAddress.CountryName, CountryIsoType.IsoAlpha2).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return WeightUnits.KG;
            }
            return WeightUnits.LB;
        }

        protected virtual LinearUnits GetLinearUnits()
        {
            if (RatingLookups.CountryLookup.ResolveCountry(this.siteProfile.SiteAddress.CountryName, CountryIsoType.IsoAlpha2).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return LinearUnits.CM;
            }
            return LinearUnits.IN;
        }

        /// <summary>
        /// Drops null and empty lines and keeps at most the first two that remain. For example,
        /// (null, "Suite 5", "Bldg 2") gives ["Suite 5", "Bldg 2"], and ("A", "B", "C") gives ["A",
        /// "B"]; a null array gives an empty result.
        /// </summary>
        protected virtual string[] GetStreetLines(params string[] addressLines)
        {
            List<string> list = new List<string>();
            if (addressLines != null)
            {
                foreach (string text in addressLines)
                {
                    if (!string.IsNullOrEmpty(text))
                    {
                        list.Add(text);
                    }
                }
            }
            return list.Take(2).ToArray();
        }

        /// <summary>
        /// Returns the first value that is neither null nor empty, or an empty string when there is
        /// none. For example, (null, "Jo") gives "Jo" and ("", null) gives "".
        /// </summary>
        protected virtual string FirstNonEmpty(params string[] values)
        {
            if (values == null)
            {
                return string.Empty;
            }
            return values.FirstOrDefault((string x) => !string.IsNullOrEmpty(x)) ?? string.Empty;
        }
    }
}
