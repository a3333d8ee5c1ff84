/*
 * Builds the SOAP request objects for the carrier's open-shipment flow from one shipment, one
 * package, the carrier credential and the account properties. It makes four requests: a create
 * request that carries one package line item, an add-packages request that carries one more, a
 * confirm request, and a request for the results of a confirm job. The constructor resolves the
 * site service, the carrier service mapping, the shipment option lookup and the site record once,
 * and every builder reads those fields. All builders share the same helpers for client detail,
 * authentication and transaction id, so those parts match across calls. The create and
 * add-packages requests also share the shipper and recipient helpers. The confirm and add-packages
 * requests read the master tracking number from the shipment's ShipResult, so that result must be
 * filled before they are built; the results request takes a job id from its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip;

namespace cxP
{
    /// <summary>
    /// Logic around creating requests
    /// </summary>
    internal partial class OpenShipmentRequestBuilder
    {
        /// <summary>
        /// Built in the constructor from the shipment's site name and requested service. Its
        /// Abbreviation picks carrierService. A true ctA switches the create request's drop-off
        /// type to REQUEST_COURIER. The object itself is handed to AddShippingDocuments in the
        /// confirm request.
        /// </summary>
        private readonly crw.cto siteService;

        /// <summary>
        /// Carrier web service credentials
        /// </summary>
        private readonly cwp.FdxCredential fwsCredentials;

        /// <summary>
        /// Account information for this area
        /// </summary>
        private readonly WeltaZo.Integration.DataObjects.Management.FdxAccountProperties accountProperties;

        /// <summary>
        /// Shipment from system
        /// </summary>
        private WeltaZo.Core.Shipment shipment;

        /// <summary>
        /// Carrier service definition
        /// </summary>
        private readonly FwsServiceMapping carrierService;

        /// <summary>
        /// Site Information
        /// </summary>
        private readonly WeltaZo.Integration.Managers.Site siteInfo;

        /// <summary>
        /// Shipment Options
        /// </summary>
        private readonly App.Shipping.Support.ShipmentReferenceLookup shipmentOptions;

        /// <summary>
        /// Package being processed
        /// </summary>
        private readonly WeltaZo.Integration.DataObjects.Shipping.Package package;

        /// <summary>
        /// Constructor
        /// </summary>
        public OpenShipmentRequestBuilder(cwp.FdxCredential fwsCredentials, WeltaZo.Integration.DataObjects.Management.FdxAccountProperties accountProperties, WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            // The carrier credential becomes the parent credential in every
            // WebAuthenticationDetail, while the user key and password come from
            // accountProperties.
            this.fwsCredentials = fwsCredentials;
            // Account properties supply the account number and meter number for ClientDetail, the
            // default payor and shipper account, and the user credential pair.
            this.accountProperties = accountProperties;
            // The as cast gives null instead of throwing when RequestedService.Item holds
            // something other than a SiteService, and that null is passed on to the crw.cto
            // constructor as is.
            siteService = new crw.cto(shipment.SiteName, shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService);
            // Builders only read the shipment. Order and shipment numbers form the transaction id,
            // ShipmentInfo gives addresses and options, and ShipResult gives the master tracking
            // number.
            this.shipment = shipment;
            // This must run after siteService is set, because the lookup key is its Abbreviation.
            // The mapping's ShipServiceType and ShipPackagingType become the create request's
            // service and packaging strings.
            carrierService = FdxServiceMap.Lookup(siteService.Abbreviation);
            // The package gives dimensions, actual weight and ship date to the single line item in
            // both the create and add-packages requests.
            this.package = package;
            // The option lookup is built once from ShipmentInfo and this package. Every named
            // option the builders check is read through it, so the drop-off, billing, insurance,
            // return-label and induction choices all depend on what it holds.
            shipmentOptions = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);
            // The site record returned by at.dD.dK.eA supplies the default shipper contact and
            // address in BuildShipper and the time zone used by GetShipTimestamp.
            siteInfo = at.dD.dK.eA(shipment.SiteName);
        }

        /// <summary>
        /// Create the request for soap delivery
        /// </summary>
        public WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CreateOpenShipmentRequest BuildCreateOpenShipmentRequest(decimal? totalWeight)
        {
            // Shipper and recipient are built once. The same objects are placed in
            // RequestedShipment and later passed to BuildSpecialServices and cyB, so any change
            // the billing step makes to RequestedShipment.Shipper is also seen by those two calls.
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Party shipper = BuildShipper();
            // The recipient's residential flag is settled inside BuildRecipient, and nothing below
            // replaces this object before it reaches BuildSpecialServices and cyB.
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Party recipient = BuildRecipient();

            // This sequence may be enumerated twice, once by ToArray and once by ToList below, so
            // each pass sees the references that GetCustomerReferenceList() yields.
            IEnumerable<WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CustomerReference> customerReferences = GetCustomerReferenceList();

            // The request starts synchronous-only, with the single CREATE_PACKAGE action and
            // transaction code CR. The international check and the option steps further down may
            // replace parts of it, so the values set here act as defaults.
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CreateOpenShipmentRequest request = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CreateOpenShipmentRequest()
            {
                // Client details
                ClientDetail = BuildClientDetail(),
                WebAuthenticationDetail = BuildWebAuthenticationDetail(),
                // Request version information
                Version = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.VersionId(),
                // Transaction details
                TransactionDetail = BuildTransactionDetail("CR"),
                // The open shipment creation actions that will be executed for the request
                Actions = new CreateOpenShipmentActionType[] { WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CreateOpenShipmentActionType.CREATE_PACKAGE },
                AsynchronousProcessingOptions = new AsynchronousProcessingOptionType[] { AsynchronousProcessingOptionType.SYNCHRONOUS_ONLY }
            };

            // The generated proxy serializes a value-type field only when its matching Specified
            // flag is true, which is why each enum or number set here is paired with one. The
            // payor's responsible party starts out sharing the shipper's Contact and Address
            // objects, so it holds the same data as the shipper until billing options replace it.
            // PackageCount and SequenceNumber are both 1 because the request carries one line
            // item.
            request.RequestedShipment = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RequestedShipment
            {
                ServiceType = carrierService.ShipServiceType.ToString(),
                PackagingType = carrierService.ShipPackagingType.ToString(),
                PackageCount = "1",
                ShipTimestamp = GetShipTimestamp(package.ShipDateTime.Date),
                DropoffType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.DropoffType.REGULAR_PICKUP,
                Shipper = shipper,
                ShipTimestampSpecified = true,
                DropoffTypeSpecified = true,
                ShippingChargesPayment = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Payment()
                {
                    PaymentType = PaymentType.SENDER,
                    PaymentTypeSpecified = true,
                    Payor = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Payor()
                    {
                        ResponsibleParty = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Party()
                        {
                            AccountNumber = accountProperties.FwsAccountNumber,
                            Contact = shipper.Contact,
                            Address = shipper.Address
                        }
                    }
                },
                Recipient = recipient,
                RequestedPackageLineItems = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RequestedPackageLineItem[]{ new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RequestedPackageLineItem()
                {
                    // Dimensions and weight come straight from the package, with units chosen by
                    // GetDimensionUnit and GetWeightUnit. The same block appears in
                    // BuildAddPackagesRequest, so both requests describe a package the same way.
                    Dimensions = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Dimensions()
                    {
                        Length = package.Length.ToString(),
                        Width = package.Width.ToString(),
                        Height = package.Height.ToString(),
                        Units = GetDimensionUnit(),
                        UnitsSpecified = true
                    },
                    Weight = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Weight()
                    {
                        Value = package.ActualWeight,
                        Units = GetWeightUnit(),
                        UnitsSpecified = true,
                        ValueSpecified = true
                    },
                    SequenceNumber = "1",
                    CustomerReferences = customerReferences.ToArray(),
                    SpecialServicesRequested = new PackageSpecialServicesRequested() {
                        SpecialServiceTypes = new string[0]
                    }
                }},
                RateRequestTypes = GetRateRequestTypes(),
                LabelSpecification = GetLabelSpecification(),
                SpecialServicesRequested = new ShipmentSpecialServicesRequested()
                {
                    SpecialServiceTypes = new string[0]
                },
                PreferredCurrency = "USD", 
                EdtRequestTypeSpecified = HasElectronicTradeDocuments(),
                EdtRequestType = HasElectronicTradeDocuments() ? EdtRequestType.ALL : EdtRequestType.NONE
            };

            // Add total weight for multipiece bundles
            if (totalWeight.HasValue && totalWeight.Value > 0)
            {
                // A null, zero or negative total is left out, so a single package sends only its
                // own line-item weight. For example, a total of 12.5 is sent in the GetWeightUnit() units.
                request.RequestedShipment.TotalWeight = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Weight() { Units = GetWeightUnit(), UnitsSpecified = true, Value = totalWeight.Value, ValueSpecified = true };
            }

            // When IsFedexInternational returns true, the synchronous-only option set above is
            // replaced by a one-element array whose element keeps the enum's default value.
            if (IsFedexInternational())
            {
                // must have at least one entry
                request.AsynchronousProcessingOptions = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.AsynchronousProcessingOptionType[1];
            }

            {
                // Common shipment details
                request.RequestedShipment.ShippingDocumentSpecification = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.ShippingDocumentSpecification()
                {
                    ShippingDocumentTypes = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RequestedShippingDocumentType[] { WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RequestedShippingDocumentType.LABEL }
                };

                // Include the edt packages if need be
                WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.ShipmentManifestDetail manifestDetail = cqM(customerReferences.ToList());
                // cqM receives a list built from the same customer references. When it returns
                // null, ManifestDetail stays unset.
                if (manifestDetail != null)
                {
                    request.RequestedShipment.ManifestDetail = manifestDetail;
                }

                // Check for a request for a courier
                if (siteService.ctA)
                {
                    // This runs before the Drop Off Type option is read, so an option value below
                    // overrides the courier setting. With ctA false, the REGULAR_PICKUP from the
                    // initializer stays unless the option changes it.
                    request.RequestedShipment.DropoffType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.DropoffType.REQUEST_COURIER;
                }

                // Check to see if a drop off type was selected
                App.Shipping.Support.ReferenceValue dropOffTypeModifier = shipmentOptions.FindByName("Drop Off Type");
                // A null result is treated as the option being absent, and the drop-off type set
                // so far is then kept.
                if (dropOffTypeModifier != null)
                {
                    // Codes are compared with ==, so the match is case-sensitive, and a code
                    // outside B, D, P, C and S leaves the earlier choice. For example, ctA true
                    // with option D ends as DROP_BOX, while option d stays REQUEST_COURIER.
                    if (dropOffTypeModifier.OptionValue == "B")
                        request.RequestedShipment.DropoffType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.DropoffType.BUSINESS_SERVICE_CENTER;
                    if (dropOffTypeModifier.OptionValue == "D")
                        request.RequestedShipment.DropoffType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.DropoffType.DROP_BOX;
                    // P sets REGULAR_PICKUP again, which changes the result only when ctA had
                    // already switched the type to REQUEST_COURIER.
                    if (dropOffTypeModifier.OptionValue == "P")
                        request.RequestedShipment.DropoffType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.DropoffType.REGULAR_PICKUP;
                    if (dropOffTypeModifier.OptionValue == "C")
                        request.RequestedShipment.DropoffType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.DropoffType.REQUEST_COURIER;
                    if (dropOffTypeModifier.OptionValue == "S")
                        request.RequestedShipment.DropoffType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.DropoffType.STATION;
                }

                // Check to see if billing options have been selected
                if (shipmentOptions.ContainsName("Billing Options"))
                {
                    // Billing codes are compared ignoring case, unlike the drop-off codes. In the
                    // steps below, SecondValue is used as the billing account number and
                    // ThirdValue as that account's country name.
                    App.Shipping.Support.ReferenceValue billingElement = shipmentOptions.FindByName("Billing Options");

                    // Check to see if there is a sender option
                    if (billingElement.OptionValue.Equals("S", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Check to see if information was sent
                        WeltaZo.Integration.DataObjects.Shipping.Address senderAddress = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.SenderBillAddress);
                        // The sender billing address is used only when an account number and every
                        // required address part are present; AddressLine2 and AddressLine3 may be
                        // missing. If any check fails, the sender branch changes nothing and the
                        // payment type stays SENDER.
                        if (
                            senderAddress != null &&
                            !string.IsNullOrEmpty(billingElement.SecondValue) &&
                            !string.IsNullOrEmpty(senderAddress.AddressLine1) &&
                            !string.IsNullOrEmpty(senderAddress.City) &&
                            !string.IsNullOrEmpty(senderAddress.State) &&
                            !string.IsNullOrEmpty(senderAddress.PostalCode) &&
                            !string.IsNullOrEmpty(senderAddress.CountryName)
                        )
                        {
                            // When this lookup yields null, the address below falls back to the US
                            // country code.
                            WeltaZo.Integration.DataObjects.Rating.Country country = RatingLookups.CountryLookup.ResolveCountry(senderAddress.CountryName, WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Alpha2);

                            // Now set the data in the actual request
                            request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.AccountNumber = billingElement.SecondValue;
                            // The same account number is copied to the shipper and to
                            // ClientDetail, so all three carry the billing account. Because
                            // Shipper is the same object as the local shipper,
                            // BuildSpecialServices and cyB later see this account number too.
                            request.RequestedShipment.Shipper.AccountNumber = request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.AccountNumber;
                            // Only this request's ClientDetail changes, since BuildClientDetail
                            // returns a new object on each call.
                            request.ClientDetail.AccountNumber = request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.AccountNumber;
                            request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Address()
                            {
                                StreetLines = new string[] { senderAddress.AddressLine1, senderAddress.AddressLine2 ?? string.Empty, senderAddress.AddressLine3 ?? string.Empty },
                                City = senderAddress.City,
                                StateOrProvinceCode = senderAddress.State,
                                PostalCode = senderAddress.PostalCode,
                                CountryCode = (object)country == null ? "US" : country.IsoAlpha2
                            };

                            // overwrite the return addresses if a return shipment isn't recorded
                            if (!shipmentOptions.ContainsName("Print Return Label"))
                            {
                                // Without a Print Return Label option, both the shipper's address
                                // and the printed label origin point to the sender billing address
                                // object. With that option, the site or induction address stays as
                                // the shipper address.
                                request.RequestedShipment.Shipper.Address = request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address;
                                // PrintedLabelOrigin is set directly on the object from
                                // GetLabelSpecification, so that method must have returned a
                                // non-null specification.
                                request.RequestedShipment.LabelSpecification.PrintedLabelOrigin = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.ContactAndAddress()
                                {
                                    Address = request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address
                                };
                            }
                        }
                    }

                    // Check to see if there is a collect option
                    if (billingElement.OptionValue.Equals("C", StringComparison.InvariantCultureIgnoreCase))
                        request.RequestedShipment.ShippingChargesPayment.PaymentType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PaymentType.COLLECT;

                    // Check to see if there is a receiver option
                    if (billingElement.OptionValue.Equals("R", StringComparison.InvariantCultureIgnoreCase))
                        request.RequestedShipment.ShippingChargesPayment.PaymentType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PaymentType.RECIPIENT;

                    // Check to see if there is a third party option
                    if (billingElement.OptionValue.Equals("T", StringComparison.InvariantCultureIgnoreCase))
                        request.RequestedShipment.ShippingChargesPayment.PaymentType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PaymentType.THIRD_PARTY;

                    // Check to see if there is a collect option and if there is not account; then force this shipment back to the account holder
                    if (request.RequestedShipment.ShippingChargesPayment.PaymentType == WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PaymentType.COLLECT && string.IsNullOrEmpty(billingElement.SecondValue))
                        request.RequestedShipment.ShippingChargesPayment.Payor = null;
                    else
                    {
                        // This branch runs for every billing code except collect with no account,
                        // including S. It replaces the Payor built above with one that holds only
                        // SecondValue and a country. The Shipper and PrintedLabelOrigin set in the
                        // S branch keep their own references to the sender address. An empty
                        // ThirdValue falls back to UNITED STATES.
                        string country = string.IsNullOrEmpty(billingElement.ThirdValue) ? "UNITED STATES" : billingElement.ThirdValue;
                        // As in the sender branch, a null lookup result leads to US as the country
                        // code. CountryName keeps the raw text, such as UNITED STATES when
                        // ThirdValue is empty.
                        WeltaZo.Integration.DataObjects.Rating.Country countryObject = RatingLookups.CountryLookup.ResolveCountry(country, WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Alpha2);

                        // Set the accounts on the shipping/account attributes
                        request.RequestedShipment.ShippingChargesPayment.Payor = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Payor()
                        {
                            ResponsibleParty = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Party()
                            {
                                AccountNumber = billingElement.SecondValue,
                                Address = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Address()
                                {
                                    CountryCode = (object)countryObject == null ? "US" : countryObject.IsoAlpha2,
                                    CountryName = country
                                }
                            }
                        };
                    }
                }

                // Add insurance if value
                if (shipmentOptions.ContainsName("Insurance"))
                {
                    // Insurance is applied only when the option's Amount parses as a decimal under
                    // the current culture. A missing or unparseable amount adds no insured value.
                    App.Shipping.Support.ReferenceValue insuranceElement = shipmentOptions.FindByName("Insurance");
                    decimal amount;
                    if (decimal.TryParse(insuranceElement.Amount, out amount))
                    {
                        // DeclaredValue puts the amount on the single line item, while
                        // DeclaredValueFirstPackage, checked next, puts it on the shipment's
                        // TotalInsuredValue instead. Any other service type adds nothing. For
                        // example, Amount 250.00 with DeclaredValue gives an InsuredValue of
                        // 250.00 in the GetCurrency() currency.
                        if (
                            insuranceElement.Service.SpecialServiceType ==
                            WeltaZo.Integration.DataObjects.Shipping.SpecialServiceType.DeclaredValue)
                        {
                            request.RequestedShipment.RequestedPackageLineItems[0].InsuredValue =
                                new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Money()
                                {
                                    Amount = amount,
                                    AmountSpecified = true,
                                    Currency = GetCurrency()
                                };
                        }

                        // Only the create request handles this type. BuildAddPackagesRequest
                        // checks DeclaredValue alone, so TotalInsuredValue appears only in the
                        // create request.
                        if (insuranceElement.Service.SpecialServiceType ==
                            WeltaZo.Integration.DataObjects.Shipping.SpecialServiceType.DeclaredValueFirstPackage)
                        {
                            request.RequestedShipment.TotalInsuredValue =
                                new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Money()
                                {
                                    Amount = amount,
                                    AmountSpecified = true,
                                    Currency = GetCurrency()
                                };
                        }
                    }
                }

                // Set the special services
                request.RequestedShipment.SpecialServicesRequested = BuildSpecialServices(shipper, recipient);

                // Add in item descriptions
                request.RequestedShipment.RequestedPackageLineItems[0].ItemDescription = GetReturnEmailAddress();

                // Set the special services
                request.RequestedShipment.RequestedPackageLineItems[0].SpecialServicesRequested = cyB(shipper, recipient);

                // Add fields associated with each package
                ApplyDangerousGoodsInfo(request.RequestedShipment.RequestedPackageLineItems[0]);

                // Final request for package and edt
                cyD(request.RequestedShipment);
            }

            // Before this return, the shipment-level special services, item description,
            // per-package special services, dangerous goods info and cyD all run on
            // RequestedShipment, in that order. Because they run after the billing and insurance
            // steps, those calls see the final payor, shipper and insured values.
            return request;
        }

        /// <summary>
        /// Confirm the shipment
        /// </summary>
        public WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.ConfirmOpenShipmentRequest BuildConfirmOpenShipmentRequest()
        {
            // The confirm request identifies the open shipment by the master tracking number and
            // uses transaction code CN. Unlike the create request, it carries at the top level a
            // ShippingDocumentSpecification from GetShippingDocumentSpecification.
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.ConfirmOpenShipmentRequest request = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.ConfirmOpenShipmentRequest
            {
                ClientDetail = BuildClientDetail(),
                WebAuthenticationDetail = BuildWebAuthenticationDetail(),
                Version = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.VersionId(),
                TransactionDetail = BuildTransactionDetail("CN"),
                Index = shipment.ShipmentInfo.ShipResult.MasterTrackingNumber,
                AsynchronousProcessingOptions = new AsynchronousProcessingOptionType[] { WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.AsynchronousProcessingOptionType.SYNCHRONOUS_ONLY },
                ShippingDocumentSpecification = GetShippingDocumentSpecification(),

                LabelSpecification = GetLabelSpecification(),
                RateRequestTypes = GetRateRequestTypes(),

                EdtRequestTypeSpecified = HasElectronicTradeDocuments(),
                EdtRequestType = HasElectronicTradeDocuments() ? EdtRequestType.ALL : EdtRequestType.NONE
            };

            // Log it
            WeltaZo.Carriers.Fdx.LegacyXmlServices.FwsOpenShipDocuments.AddShippingDocuments(siteService, request, cxG() || cxH(), cyC());


            // AddShippingDocuments above runs before this override, so it sees the
            // synchronous-only option. For international shipments the request then leaves with a
            // one-element array holding the enum's default value, as in the create request.
            if (IsFedexInternational())
            {
                // must have at least one entry
                request.AsynchronousProcessingOptions = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.AsynchronousProcessingOptionType[1];
            }

            // The same HasElectronicTradeDocuments check as in the create request decides
            // EdtRequestType, so both requests agree on whether trade documents are requested.
            return request;
        }

        /// <summary>
        /// Create the request for soap delivery
        /// </summary>
        public WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.AddPackagesToOpenShipmentRequest BuildAddPackagesRequest()
        {
            // Shipper and recipient are built here only to be passed to cyB. Unlike the create
            // request, this request has no shipment-level parties, payment, drop-off or billing
            // settings.
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Party shipper = BuildShipper();
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Party recipient = BuildRecipient();
            // GetCustomerReferenceList is enumerated once here, by the ToArray in the line item.
            IEnumerable<WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CustomerReference> customerReferences = GetCustomerReferenceList();

            // Add-packages uses transaction code AP and the master tracking number as its index.
            // Its Actions array holds one element left at the enum's default value.
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.AddPackagesToOpenShipmentRequest request = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.AddPackagesToOpenShipmentRequest
            {
                // Client details
                ClientDetail = BuildClientDetail(),
                WebAuthenticationDetail = BuildWebAuthenticationDetail(),

                // Request version information
                Version = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.VersionId(),

                // Transaction details
                TransactionDetail = BuildTransactionDetail("AP"),

                // Use the index
                Index = shipment.ShipmentInfo.ShipResult.MasterTrackingNumber,

                // The actions that will be executed for the request
                Actions = new AddPackagesToOpenShipmentActionType[1],

                RequestedPackageLineItems = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RequestedPackageLineItem[]
                {
                    new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RequestedPackageLineItem
                    {
                        // Dimensions, weight, sequence number and the empty special-service list
                        // match the create request's line item, so an added package is described
                        // the same way as the first one.
                        Dimensions = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Dimensions
                        {
                            Length = package.Length.ToString(),
                            Width = package.Width.ToString(),
                            Height = package.Height.ToString(),
                            Units = GetDimensionUnit(),
                            UnitsSpecified = true
                        },
                        Weight = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Weight
                        {
                            Value = package.ActualWeight,
                            Units = GetWeightUnit(),
                            UnitsSpecified = true,
                            ValueSpecified = true
                        },
                        SequenceNumber = "1",
                        CustomerReferences = customerReferences.ToArray(),
                        SpecialServicesRequested = new PackageSpecialServicesRequested() {
                            SpecialServiceTypes = new string[0]
                        }
                    }
                }
            };

            // Add insurance if value
            if (shipmentOptions.ContainsName("Insurance"))
            {
                // Only DeclaredValue is handled here, placing the parsed amount on this package's
                // line item. A DeclaredValueFirstPackage option adds nothing to an added package.
                App.Shipping.Support.ReferenceValue insuranceElement = shipmentOptions.FindByName("Insurance");
                decimal amount;
                // An Amount that does not parse leaves InsuredValue unset, as in the create
                // request.
                if (decimal.TryParse(insuranceElement.Amount, out amount))
                {
                    if (
                        insuranceElement.Service.SpecialServiceType ==
                        WeltaZo.Integration.DataObjects.Shipping.SpecialServiceType.DeclaredValue)
                    {
                        request.RequestedPackageLineItems[0].InsuredValue =
                            new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Money()
                            {
                                Amount = amount,
                                AmountSpecified = true,
                                Currency = GetCurrency()
                            };
                    }
                }
            }

            // Add in item descriptions
            request.RequestedPackageLineItems[0].ItemDescription = GetReturnEmailAddress();

            // Set the special services
            request.RequestedPackageLineItems[0].SpecialServicesRequested = cyB(shipper, recipient);

            // Add fields associated with each package
            ApplyDangerousGoodsInfo(request.RequestedPackageLineItems[0]);

            // No international override is applied here, so this request always leaves with the
            // single default Actions element and without AsynchronousProcessingOptions.
            return request;
        }

        /// <summary>
        /// Gets results for create shipment for jobid
        /// </summary>
        public WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.GetConfirmOpenShipmentResultsRequest BuildConfirmResultsRequest(string jobId)
        {
            // The results request needs only client detail, authentication, transaction code GC
            // and the caller's job id. It reads no package, option or site data.
            return new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.GetConfirmOpenShipmentResultsRequest
            {
                // Client details
                ClientDetail = BuildClientDetail(),

                // Request version information
                Version = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.VersionId(),

                // Transaction details
                TransactionDetail = BuildTransactionDetail("GC"),

                WebAuthenticationDetail = BuildWebAuthenticationDetail(),
                JobId = jobId
            };
        }

        /// <summary>
        /// General client detail
        /// </summary>
        private WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.ClientDetail BuildClientDetail()
        {
            // A new ClientDetail is returned on every call, so the sender-billing step in the
            // create request can change its AccountNumber without affecting other requests.
            return new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.ClientDetail()
            {
                AccountNumber = accountProperties.FwsAccountNumber,
                MeterNumber = accountProperties.MeterNumber
            };
        }

        /// <summary>
        /// Grab current authentication details
        /// </summary>
        private WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.WebAuthenticationDetail BuildWebAuthenticationDetail()
        {
            // Two credential pairs are sent: the parent pair from the carrier credential passed to
            // the constructor, and the user pair from the account properties.
            return new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.WebAuthenticationDetail()
            {
                ParentCredential = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.WebAuthenticationCredential()
                {
                    Key = fwsCredentials.Key,
                    Password = fwsCredentials.Password
                },
                UserCredential = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.WebAuthenticationCredential
                {
                    Key = accountProperties.FwsUserKey,
                    Password = accountProperties.FwsUserPwd
                }
            };
        }
        
        /// <summary>
        /// Transaction details
        /// </summary>
        private WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.TransactionDetail BuildTransactionDetail(string actionCode)
        {
            // The id joins order number, shipment number and action code with hyphens, so order
            // 1001, shipment 2 and code CR give 1001-2-CR. The four builders use CR, CN, AP and
            // GC, so each step for one shipment gets its own id.
            return new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.TransactionDetail()
            {
                CustomerTransactionId = $"{ shipment.OrderNumber }-{ shipment.ShipmentNumber }-{ actionCode }",
                Localization = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Localization()
                {
                    LanguageCode = "EN"
                }
            };
        }

        /// <summary>
        /// Retrieve the rate request
        /// </summary>
        private WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RateRequestType[] GetRateRequestTypes()
        {
            // Both preferred and list rates are requested, in that order, by the create and
            // confirm requests.
            return new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RateRequestType[]
            {
                WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RateRequestType.PREFERRED,
                WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RateRequestType.LIST
            };
        }

        /// <summary>
        /// The sending address
        /// </summary>
        protected WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Party BuildShipper()
        {
            // Check to see if this is a pickup
            if (shipmentOptions.ContainsName("Shipment Induction") && shipment.ShipmentInfo.ReferenceAddresses != null)
            {
                // Get the sender address if there is one
                WeltaZo.Integration.DataObjects.Shipping.Address shipperReferenceAddress = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.Sender);

                // If there is a location; use it
                if (shipperReferenceAddress != null)
                {
                    // The induction path needs the Shipment Induction option, a non-null
                    // ReferenceAddresses list and a Sender entry in it. If any of these is
                    // missing, the site address below is used instead, and when there are several
                    // Sender entries the first one wins. Residential is not sent here because
                    // ResidentialSpecified is false. The country name must resolve, because
                    // IsoAlpha2 is read from the lookup result without a null check.
                    return new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Party()
                    {
                        AccountNumber = accountProperties.FwsAccountNumber,
                        Contact = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Contact()
                        {
                            CompanyName = shipperReferenceAddress.CompanyName,
                            PersonName = shipperReferenceAddress.ContactName,
                            EMailAddress = shipperReferenceAddress.EmailAddress,
                            FaxNumber = shipperReferenceAddress.FaxNumber,
                            PhoneNumber = shipperReferenceAddress.PhoneNumber
                        },
                        Address = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Address()
                        {
                            StreetLines = GetAddressLines(new string[]
                            {
                                shipperReferenceAddress.AddressLine1,
                                shipperReferenceAddress.AddressLine2,
                                shipperReferenceAddress.AddressLine3
                            }),
                            City = shipperReferenceAddress.City,
                            StateOrProvinceCode = shipperReferenceAddress.State,
                            PostalCode = shipperReferenceAddress.PostalCode,
                            CountryCode = RatingLookups.CountryLookup.ResolveCountry(shipperReferenceAddress.CountryName, WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Alpha2).IsoAlpha2,
                            Residential = false,
                            ResidentialSpecified = false
                        }
                    };
                }
            }

            // The nullable flag decides what is sent: null leaves Residential unsent, while true
            // or false is sent as given.
            bool? isSenderResidentialOrDefault = ConvertToFedexResidentialPickup();

            // The default shipper is the site's own contact and address from siteInfo, under the
            // account's number. As in the induction path, the site's country name must resolve to
            // a country for IsoAlpha2 to be read.
            return new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Party()
            {
                AccountNumber = accountProperties.FwsAccountNumber,
                Contact = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Contact()
                {
                    CompanyName = siteInfo.SiteAddress.CompanyName,
                    PersonName = siteInfo.SiteAddress.ContactName,
                    EMailAddress = siteInfo.SiteAddress.EmailAddress,
                    FaxNumber = siteInfo.SiteAddress.FaxNumber,
                    PhoneNumber = siteInfo.SiteAddress.PhoneNumber
                },
                Address = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Address()
                {
                    StreetLines = GetAddressLines(new string[]
                    {
                        siteInfo.SiteAddress.AddressLine1,
                        siteInfo.SiteAddress.AddressLine2,
                        siteInfo.SiteAddress.AddressLine3
                    }),
                    City = siteInfo.SiteAddress.City,
                    StateOrProvinceCode = siteInfo.SiteAddress.State,
                    PostalCode = siteInfo.SiteAddress.PostalCode,
                    CountryCode = RatingLookups.CountryLookup.ResolveCountry(siteInfo.SiteAddress.CountryName, WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Alpha2).IsoAlpha2,
                    Residential = isSenderResidentialOrDefault.GetValueOrDefault(),
                    ResidentialSpecified = isSenderResidentialOrDefault.HasValue
                }
            };
        }

        /// <summary>
        /// The recipient
        /// </summary>
        private WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Party BuildRecipient()
        {
            // A null from ConvertToFedexResidentialDelivery means the Residential flag is not
            // sent. For example, true gives Residential true with ResidentialSpecified true.
            bool? isRecipientResidentialOrDefault = ConvertToFedexResidentialDelivery();

            // Build the recipient
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Party party = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Party
            {
                Contact = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Contact()
                {
                    CompanyName = shipment.ShipmentInfo.ShipToAddress.CompanyName,
                    PersonName = shipment.ShipmentInfo.ShipToAddress.ContactName,
                    EMailAddress = shipment.ShipmentInfo.ShipToAddress.EmailAddress,
                    FaxNumber = shipment.ShipmentInfo.ShipToAddress.FaxNumber,
                    PhoneNumber = shipment.ShipmentInfo.ShipToAddress.PhoneNumber
                },
                Address = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Address()
                {
                    StreetLines = GetAddressLines(new string[]
                    {
                        shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                        shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                        shipment.ShipmentInfo.ShipToAddress.AddressLine3
                    }),
                    City = shipment.ShipmentInfo.ShipToAddress.City,
                    StateOrProvinceCode = shipment.ShipmentInfo.ShipToAddress.State,
                    PostalCode = shipment.ShipmentInfo.ShipToAddress.PostalCode,
                    CountryCode = RatingLookups.CountryLookup.ResolveCountry(shipment.ShipmentInfo.ShipToAddress.CountryName, WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Alpha2).IsoAlpha2,
                    Residential = isRecipientResidentialOrDefault.GetValueOrDefault(),
                    ResidentialSpecified = isRecipientResidentialOrDefault.HasValue
                }
            };

            // Unlike the shipper, the recipient carries no account number. Its data comes only
            // from ShipToAddress, whose country name must resolve for IsoAlpha2 to be read.
            return party;
        }

        /// <summary>
        /// Returns the ship date
        /// </summary>
        protected DateTime GetShipTimestamp(DateTime requestShipDate)
        {
            // Check for adjustment
            if (cyA())
            {
                // ConvertTime reads the input's Kind: Utc converts from UTC, while Local or
                // Unspecified converts from the machine's local zone. Because the input is
                // midnight, the result can land on another day; midnight on a UTC machine
                // converted to a zone at UTC−5 gives 19:00 the day before. An id the system does
                // not know makes FindSystemTimeZoneById throw TimeZoneNotFoundException.
                return TimeZoneInfo.ConvertTime(requestShipDate, TimeZoneInfo.FindSystemTimeZoneById(siteInfo.TimeZone));
            }

            // Return the date
            return requestShipDate;
        }

        /// <summary>
        /// The ship time is moved to the site's time zone when the site names one.
        /// </summary>
        private bool cyA()
        {
            // Any non-empty TimeZone counts, including whitespace, so such a value goes on to
            // FindSystemTimeZoneById. A null or empty value keeps the date unconverted.
            return !string.IsNullOrEmpty(siteInfo.TimeZone);
        }
    }
}
