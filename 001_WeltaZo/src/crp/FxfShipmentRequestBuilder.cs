/*
 * Builds the core of a ProcessShipmentRequest for the FreightExpress service from the current
 * shipment, the site and its accessorials. Build sets service and dropoff data and takes the
 * shipper from the site address. It adds a SENDER payment billed to the account's
 * FwsAccountNumber, a recipient from the ship-to address, one package line item, the label and
 * document specification, and, for packages after the first, the master tracking number. The
 * nullable residential helpers and GetManifestReference turn accessorials and customer references
 * into request values. The billing options builder edits these objects in place, so it depends on
 * this Build having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship;
using WeltaZo.Integration.DataObjects.Shipping;
using Address = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Address;

namespace crp
{
    /// <summary>
    /// Holds no state of its own; it reads Site, Shipment, ShipmentContext, Accessorials,
    /// AccountProperties and SequenceCounter from the base class, set through the constructor.
    /// </summary>
    internal class FxfShipmentRequestBuilder : FxfRequestBuilderBase
    {
        public FxfShipmentRequestBuilder(Domain.Site site, FwsSecurity.Credentials fwsCredentials, WeltaZo.Integration.DataObjects.Management.FxfAccountProperties accountProperties, FxfServices.ServiceDefinition service, WeltaZo.Core.Shipment shipment, Package package, Domain.Accessorials accessorials, FreightUnit freightUnit, int currentHandlingUnit)
            : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit)
        {
        }

        /// <summary>
        /// Replaces Shipper, ShippingChargesPayment, Recipient, RequestedPackageLineItems,
        /// LabelSpecification and ShippingDocumentSpecification with new objects. It expects
        /// SpecialServicesRequested to exist already and appends to it when a freight guarantee
        /// applies.
        /// </summary>
        public override void Build(ProcessShipmentRequest request)
        {
            // Settings are always looked up for FreightExpress, whatever service definition was
            // passed to the constructor.
            var serviceSettings = FxfServiceMap.GetSettings(CarrierService.FreightExpress);

            request.RequestedShipment.ServiceType = serviceSettings.ServiceType.ToString();
            request.RequestedShipment.PackagingType = serviceSettings.PackagingType.ToString();
            // Only the date part of the ship time is sent, so 14:30 on a given day becomes
            // midnight of that day.
            request.RequestedShipment.ShipTimestamp = ShipmentContext.ShipDateTime.Date;
            request.RequestedShipment.DropoffType = DropoffType.REGULAR_PICKUP;
            // The count covers all freight units on the shipment, not just this handling unit, and
            // is sent as a string; for example, three units give "3".
            request.RequestedShipment.PackageCount = Shipment.ShipmentInfo.FreightDetail.FreightUnits.Count().ToString();

            // When the service settings carry a guarantee type, FREIGHT_GUARANTEE is appended to
            // the existing special service types by copying the array into a list, adding the
            // entry and converting back. The guarantee detail is set with TypeSpecified true so
            // the value is serialized.
            if (serviceSettings.FreightGuaranteeType != null)
            {
                request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = new List<string>(request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes)
                        {
                            ShipmentSpecialServiceType.FREIGHT_GUARANTEE.ToString()
                        }.ToArray();

                request.RequestedShipment.SpecialServicesRequested.FreightGuaranteeDetail = new FreightGuaranteeDetail
                {
                    Type = serviceSettings.FreightGuaranteeType.Value,
                    TypeSpecified = true
                };
            }

            // When CBSA handling is enabled, the ReferenceS3 shipment reference can override the
            // REGULAR_PICKUP dropoff set above.
            if (IsCbsaImplicationEnabled())
            {
                var referenceS3 = Domain.ShipmentReferences.GetValue(Shipment.ShipmentInfo, ShipmentContext, "ReferenceS3");

                // Tells FedEx what the customer needs
                if (!string.IsNullOrEmpty(referenceS3))
                {
                    // Codes are matched case-insensitively and are mutually exclusive: S gives
                    // STATION, C gives REQUEST_COURIER, D gives DROP_BOX and B gives
                    // BUSINESS_SERVICE_CENTER; any other value keeps REGULAR_PICKUP.
                    if (referenceS3.Equals("S", StringComparison.InvariantCultureIgnoreCase))
                    {
                        request.RequestedShipment.DropoffType = DropoffType.STATION;
                    }

                    if (referenceS3.Equals("C", StringComparison.InvariantCultureIgnoreCase))
                    {
                        request.RequestedShipment.DropoffType = DropoffType.REQUEST_COURIER;
                    }

                    if (referenceS3.Equals("D", StringComparison.InvariantCultureIgnoreCase))
                    {
                        request.RequestedShipment.DropoffType = DropoffType.DROP_BOX;
                    }

                    if (referenceS3.Equals("B", StringComparison.InvariantCultureIgnoreCase))
                    {
                        request.RequestedShipment.DropoffType = DropoffType.BUSINESS_SERVICE_CENTER;
                    }
                }
            }

            // Both preferred and list rates are requested.
            request.RequestedShipment.RateRequestTypes = new[]
            {
                RateRequestType.PREFERRED,
                RateRequestType.LIST
            };

            // The helper returns true or null, never false, so Residential is marked as specified
            // only when the Residential Pickup accessorial is present.
            var residentialPickup = GetResidentialPickup(Accessorials);
            request.RequestedShipment.Shipper = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Party
            {
                AccountNumber = AccountProperties.FwsAccountNumber,
                Contact = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Contact
                {
                    CompanyName = Site.Address.CompanyName,
                    PersonName = Site.Address.ContactName,
                    EMailAddress = Site.Address.EmailAddress,
                    FaxNumber = Site.Address.FaxNumber,
                    PhoneNumber = Site.Address.PhoneNumber
                },
                Address = new Address
                {
                    StreetLines = StripNonPrintableText(new[] { Site.Address.AddressLine1, Site.Address.AddressLine2, Site.Address.AddressLine3 }),
                    City = Site.Address.City,
                    StateOrProvinceCode = Site.Address.State,
                    PostalCode = Site.Address.PostalCode,
                    CountryCode = Geography.CountryHelper.GetCountry(Site.Address.CountryName).IsoAlpha2,
                    Residential = residentialPickup.GetValueOrDefault(),
                    ResidentialSpecified = residentialPickup.HasValue
                }
            };

            // Payment defaults to SENDER on the site's account and reuses the shipper's contact
            // and address; the billing options builder may later change the payor.
            request.RequestedShipment.ShippingChargesPayment = new Payment
            {
                PaymentType = PaymentType.SENDER,
                Payor = new Payor
                {
                    ResponsibleParty = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Party
                    {
                        AccountNumber = AccountProperties.FwsAccountNumber,
                        Contact = request.RequestedShipment.Shipper.Contact,
                        Address = request.RequestedShipment.Shipper.Address
                    }
                }
            };

            // Follows the same true-or-null rule as the pickup flag, driven here by the
            // Residential Delivery accessorial.
            var ResidentialDelivery = GetResidentialDelivery(Accessorials);
            request.RequestedShipment.Recipient = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Party
            {
                Contact = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Contact
                {
                    CompanyName = Shipment.ShipmentInfo.ShipToAddress.CompanyName,
                    PersonName = Shipment.ShipmentInfo.ShipToAddress.ContactName,
                    EMailAddress = Shipment.ShipmentInfo.ShipToAddress.EmailAddress,
                    FaxNumber = Shipment.ShipmentInfo.ShipToAddress.FaxNumber,
                    PhoneNumber = Shipment.ShipmentInfo.ShipToAddress.PhoneNumber
                },
                Address = new Address
                {
                    StreetLines = StripNonPrintableText(new[] { Shipment.ShipmentInfo.ShipToAddress.AddressLine1, Shipment.ShipmentInfo.ShipToAddress.AddressLine2, Shipment.ShipmentInfo.ShipToAddress.AddressLine3 }),
                    City = Shipment.ShipmentInfo.ShipToAddress.City,
                    StateOrProvinceCode = Shipment.ShipmentInfo.ShipToAddress.State,
                    PostalCode = Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                    CountryCode = Geography.CountryHelper.GetCountry(Shipment.ShipmentInfo.ShipToAddress.CountryName).IsoAlpha2,
                    Residential = ResidentialDelivery.GetValueOrDefault(),
                    ResidentialSpecified = ResidentialDelivery.HasValue
                }
            };

            // Each call builds a single line item numbered by SequenceCounter, so one request
            // describes one handling unit.
            var line = new RequestedPackageLineItem
            {
                SequenceNumber = Convert.ToString(SequenceCounter)
            };
            // A newly created line has null CustomerReferences, so this list starts empty; because
            // it is a copy, it has to be assigned back to the line further down.
            var customerReferences = new List<CustomerReference>(line.CustomerReferences ?? new CustomerReference[0]);

            // The department number reference defaults to the ShipFrom address's ReferenceNumber.
            var ipMultiBoxCustomerReference = Shipment.ShipmentInfo.ShipFromAddress.ReferenceNumber;
            var configuration = Accessorials.GetAccessorial("Australian Tax Office (ATO)");
            // An ATO accessorial with a company registration replaces that default. Spaces are
            // removed and "ARN" is prefixed unless the value already starts with it in any letter
            // case, so "12 345 678" becomes "ARN12345678" while "arn 99" becomes "arn99".
            if (configuration != null && !string.IsNullOrEmpty(configuration.CompanyRegistration))
            {
                ipMultiBoxCustomerReference = configuration.CompanyRegistration.Replace(" ", string.Empty);
                if (!ipMultiBoxCustomerReference.StartsWith("ARN", StringComparison.InvariantCultureIgnoreCase))
                {
                    ipMultiBoxCustomerReference = string.Format("ARN{0}", ipMultiBoxCustomerReference);
                }
            }

            // No reference is added when both sources are empty.
            if (!string.IsNullOrEmpty(ipMultiBoxCustomerReference))
            {
                customerReferences.Add
                (
                    new CustomerReference
                    {
                        CustomerReferenceType = CustomerReferenceType.DEPARTMENT_NUMBER,
                        Value = ipMultiBoxCustomerReference
                    }
                );
            }


            // The array holds the line object itself, so the CustomerReferences set on it later
            // still reach the request.
            request.RequestedShipment.RequestedPackageLineItems = new[]{ line };

            // Labels use 4x6 stock in ZPLII format, with their Specified flags set so these
            // optional values are sent.
            request.RequestedShipment.LabelSpecification = new LabelSpecification
            {
                LabelFormatType = LabelFormatType.COMMON2D,
                LabelStockType = LabelStockType.STOCK_4X6,
                LabelStockTypeSpecified = true,
                ImageType = ShippingDocumentImageType.ZPLII,
                ImageTypeSpecified = true
            };

            // Without a return label, the printed label origin is the ShipFrom address and
            // contact, with ContactName passed ahead of CustomerName for the person name; with a
            // return label, no origin is set here.
            if (!Accessorials.HasAccessorial("Print Return Label"))
            {
                request.RequestedShipment.LabelSpecification.PrintedLabelOrigin = new ContactAndAddress
                {
                    Address = new Address()
                    {
                        StreetLines = StripNonPrintableText(new[] { Shipment.ShipmentInfo.ShipFromAddress.AddressLine1, Shipment.ShipmentInfo.ShipFromAddress.AddressLine2, Shipment.ShipmentInfo.ShipFromAddress.AddressLine3 }),
                        City = Shipment.ShipmentInfo.ShipFromAddress.City,
                        StateOrProvinceCode = Shipment.ShipmentInfo.ShipFromAddress.State,
                        PostalCode = Shipment.ShipmentInfo.ShipFromAddress.PostalCode,
                        CountryCode = Geography.CountryHelper.GetCountry(Shipment.ShipmentInfo.ShipFromAddress.CountryName).IsoAlpha2
                    },
                    Contact = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Contact
                    {
                        CompanyName = Shipment.ShipmentInfo.ShipFromAddress.CompanyName,
                        PersonName = GetFirstAvailableValue(new[] { Shipment.ShipmentInfo.ShipFromAddress.ContactName, Shipment.ShipmentInfo.ShipFromAddress.CustomerName }),
                        PhoneNumber = Shipment.ShipmentInfo.ShipFromAddress.PhoneNumber,
                        FaxNumber = Shipment.ShipmentInfo.ShipFromAddress.FaxNumber,
                        EMailAddress = Shipment.ShipmentInfo.ShipFromAddress.EmailAddress
                    }
                };

                if (IsCbsaImplicationEnabled())
                {
                    // Site names are compared case-insensitively; for these three sites the label
                    // origin country is forced to CA whatever the ShipFrom country is.
                    if (string.Compare(Shipment.SiteName, "MISSISSAUGA DC", true) == 0 ||
                        string.Compare(Shipment.SiteName, "MISSISSAUGA FREIGHT", true) == 0 ||
                        string.Compare(Shipment.SiteName, "CANADA FREIGHT DC", true) == 0)
                    {
                        request.RequestedShipment.LabelSpecification.PrintedLabelOrigin.Address.CountryCode = "CA";
                    }
                }
            }

            // Only the LABEL document type is requested.
            request.RequestedShipment.ShippingDocumentSpecification = new ShippingDocumentSpecification
            {
                ShippingDocumentTypes = new[] { RequestedShippingDocumentType.LABEL },
            };

            // This is assigned only after all references are added, because the line holds no link
            // to the list.
            line.CustomerReferences = customerReferences.ToArray();

            // A null result leaves ManifestDetail as it already was on the request.
            var manifestType = GetManifestReference(customerReferences);
            if (manifestType != null) request.RequestedShipment.ManifestDetail = manifestType;

            // From the second package on, the request points to the master tracking number already
            // on the shipment's ShipResult. With SequenceCounter 2 it sends that number, while
            // with 1 it sends none.
            if (SequenceCounter > 1)
            {
                request.RequestedShipment.MasterTrackingId = new TrackingId
                {
                    TrackingIdTypeSpecified = true,
                    TrackingIdType = TrackingIdType.FEDEX,
                    TrackingNumber = Shipment.ShipmentInfo.ShipResult.MasterTrackingNumber
                };
            }
        }

        /// <summary>
        /// Returns null rather than false when the accessorial is absent, so the caller leaves
        /// ResidentialSpecified false.
        /// </summary>
        protected bool? GetResidentialDelivery(Domain.Accessorials accessorials)
        {
            if (accessorials.HasAccessorial("Residential Delivery"))
            {
                return true;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Mirrors GetResidentialDelivery for the Residential Pickup accessorial.
        /// </summary>
        protected bool? GetResidentialPickup(Domain.Accessorials accessorials)
        {
            if (accessorials.HasAccessorial("Residential Pickup"))
            {
                return true;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Picks one manifest reference type by fixed priority: INVOICE_NUMBER first, then
        /// CUSTOMER_REFERENCE, then P_O_NUMBER. A null or empty list, or a list holding none of
        /// these types (for example only DEPARTMENT_NUMBER), gives null.
        /// </summary>
        protected ShipmentManifestDetail GetManifestReference(List<CustomerReference> customerReferences)
        {
            if (customerReferences != null && customerReferences.Count > 0)
            {
                if (customerReferences.Any(x => x.CustomerReferenceType == CustomerReferenceType.INVOICE_NUMBER))
                {
                    return new ShipmentManifestDetail
                    {
                        ManifestReferenceTypeSpecified = true,
                        ManifestReferenceType = CustomerReferenceType.INVOICE_NUMBER
                    };
                }
                else if (customerReferences.Any(x => x.CustomerReferenceType == CustomerReferenceType.CUSTOMER_REFERENCE))
                {
                    return new ShipmentManifestDetail
                    {
                        ManifestReferenceTypeSpecified = true,
                        ManifestReferenceType = CustomerReferenceType.CUSTOMER_REFERENCE
                    };
                }
                else if (customerReferences.Any(x => x.CustomerReferenceType == CustomerReferenceType.P_O_NUMBER))
                {
                    return new ShipmentManifestDetail
                    {
                        ManifestReferenceTypeSpecified = true,
                        ManifestReferenceType = CustomerReferenceType.P_O_NUMBER
                    };
                }
            }

            return null;
        }
    }
}
