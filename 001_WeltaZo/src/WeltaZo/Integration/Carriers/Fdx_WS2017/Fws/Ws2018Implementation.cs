/*
 * Builds the core ship request for one package. It sets service and packaging type from the
 * service map, the pickup type, the rate types, the shipper from the site address, a sender-paid
 * payor, the recipient, one package line item with its customer references, and the 4x6 ZPL label
 * with its printed origin. The payor's party reuses the shipper's Contact and Address objects.
 * References are collected in a list that is attached to the line item only at the end, after the
 * masking step may add one, and that list then selects the manifest reference type through
 * GetShipmentManifestDetail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration.Carriers.Factory;
using WeltaZo.Integration.Carriers.Shipping.Fdx;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using JetBrains.Annotations;

namespace WeltaZo.Integration.Carriers.Fdx_WS2017.Fws
{
    using Address = WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.Address;

    internal class Ws2018Implementation : FwsImplementation
    {
        public Ws2018Implementation(
            [NotNull] Site site, [NotNull] FwsCredentials fwsCredentials, [NotNull] FdxAccountProperties accountProperties,
            [NotNull] IShippingService service, Shipment shipment, Package package, [NotNull] IAccessorialList accessorials)
            : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
        { }

        /// <summary>
        /// Each call overwrites the shipper, payment, recipient, line items and label specification
        /// on the request instead of merging with what is already there.
        /// </summary>
        public override void SetRequestOptions(ProcessShipmentRequest request)
        {
            // The service and packaging types both come from the service map entry found by
            // _serviceList.Name. The entry is used without a null check, so the name must be
            // present in the map.
            var fdxService = FdxServiceMap.Find(_serviceList.Name);

            // Set the service type on the request.
            var serviceType = fdxService.ServiceType;
            request.RequestedShipment.ServiceType = serviceType.ToString();

            // The "FedEx International Priority Express" accessorial overrides whatever service
            // type the map gave.
            if (_accessorials.Has("FedEx International Priority Express"))
            {
                request.RequestedShipment.ServiceType = ServiceType.FEDEX_INTERNATIONAL_PRIORITY_EXPRESS.ToString();
            }

            // Set the package type on the request.
            var packagingType = fdxService.PackagingType;
            request.RequestedShipment.PackagingType = packagingType.ToString();
            request.RequestedShipment.PackageCount = _shipment.ShipmentInfo.PackageCountForLabels.ToString();
            // Only the date part of the package ship time is sent, so the time of day is midnight.
            request.RequestedShipment.ShipTimestamp = _package.ShipDateTime.Date;

            // REGULAR_PICKUP is the default. Only USA-origin shipments can change it through the
            // ReferenceS3 letter code.
            request.RequestedShipment.DropoffType = DropoffType.REGULAR_PICKUP;
            if (IsShippingFromUsa())
            {
                var dropOffType = _shipment.ShipmentInfo.GetReferenceValue(_package, "ReferenceS3");
                // The codes are compared case-insensitively: S is station, C is courier request, D
                // is drop box and B is business service center. Any other value keeps
                // REGULAR_PICKUP.
                if (!string.IsNullOrEmpty(dropOffType))
                {
                    if (dropOffType.Equals("S", StringComparison.InvariantCultureIgnoreCase))
                        request.RequestedShipment.DropoffType = DropoffType.STATION;
                    if (dropOffType.Equals("C", StringComparison.InvariantCultureIgnoreCase))
                        request.RequestedShipment.DropoffType = DropoffType.REQUEST_COURIER;
                    if (dropOffType.Equals("D", StringComparison.InvariantCultureIgnoreCase))
                        request.RequestedShipment.DropoffType = DropoffType.DROP_BOX;
                    if (dropOffType.Equals("B", StringComparison.InvariantCultureIgnoreCase))
                        request.RequestedShipment.DropoffType = DropoffType.BUSINESS_SERVICE_CENTER;
                }
            }

            request.RequestedShipment.RateRequestTypes = new[]
            {
                RateRequestType.PREFERRED, // < -- Preferred = negotiated rate, or list if none
                RateRequestType.LIST       // < -- List = always list
            };

            // The residential helpers return true or null, never false. ResidentialSpecified is
            // therefore true only when the accessorial is present, and otherwise the flag is left
            // unspecified rather than sent as false.
            var shipperResidential = GetShipperResidentialOption(_accessorials);
            // The shipper's country name must be found by CountryLookup, because IsoAlpha2 is read
            // from the result without a null check. The same rule applies to the recipient and the
            // printed label origin.
            request.RequestedShipment.Shipper = new Party
            {
                AccountNumber = _fwsCredentials.FwsAccountNumber,
                Contact = new Contact
                {
                    CompanyName = _site.Address.CompanyName,
                    PersonName = _site.Address.ContactName,
                    EMailAddress = _site.Address.EmailAddress,
                    FaxNumber = _site.Address.FaxNumber,
                    PhoneNumber = _site.Address.PhoneNumber,
                },
                Address = new Address
                {
                    StreetLines = GetStreetLines(new[]
                    {
                        _site.Address.AddressLine1,
                        _site.Address.AddressLine2,
                        _site.Address.AddressLine3,
                    }),
                    City = _site.Address.City,
                    StateOrProvinceCode = _site.Address.State,
                    PostalCode = _site.Address.PostalCode,
                    CountryCode = CountryLookup.FindByName(_site.Address.CountryName).IsoAlpha2,
                    Residential = shipperResidential.GetValueOrDefault(),
                    ResidentialSpecified = shipperResidential.HasValue,
                },
            };

            // Payment starts as SENDER on the credentials account. The payor's party points at the
            // shipper's own Contact and Address instances, so a change made through one is seen
            // through the other.
            request.RequestedShipment.ShippingChargesPayment = new Payment
            {
                PaymentType = PaymentType.SENDER,
                Payor = new Payor
                {
                    ResponsibleParty = new Party
                    {
                        AccountNumber = _fwsCredentials.FwsAccountNumber,
                        Contact = request.RequestedShipment.Shipper.Contact,
                        Address = request.RequestedShipment.Shipper.Address,
                    }
                }
            };

            var consigneeResidential = GetConsigneeResidentialOption(_accessorials);
            request.RequestedShipment.Recipient = new Party
            {
                Contact = new Contact
                {
                    CompanyName = _shipment.ShipmentInfo.ShipToAddress.CompanyName,
                    PersonName = _shipment.ShipmentInfo.ShipToAddress.ContactName,
                    EMailAddress = _shipment.ShipmentInfo.ShipToAddress.EmailAddress,
                    FaxNumber = _shipment.ShipmentInfo.ShipToAddress.FaxNumber,
                    PhoneNumber = _shipment.ShipmentInfo.ShipToAddress.PhoneNumber,
                },
                Address = new Address
                {
                    StreetLines = GetStreetLines(new[]
                    {
                        _shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                        _shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                        _shipment.ShipmentInfo.ShipToAddress.AddressLine3,
                    }),
                    City = _shipment.ShipmentInfo.ShipToAddress.City,
                    StateOrProvinceCode = _shipment.ShipmentInfo.ShipToAddress.State,
                    PostalCode = _shipment.ShipmentInfo.ShipToAddress.PostalCode,
                    CountryCode = CountryLookup.FindByName(_shipment.ShipmentInfo.ShipToAddress.CountryName).IsoAlpha2,
                    Residential = consigneeResidential.GetValueOrDefault(),
                    ResidentialSpecified = consigneeResidential.HasValue,
                },
            };

            // Dimensions are sent as strings, and weight is the package's actual weight. The units
            // come from the base-class helpers.
            var requestedPackageLineItem = new RequestedPackageLineItem
            {
                Dimensions = new Dimensions() { Length = _package.Length.ToString(), Width = _package.Width.ToString(), Height = _package.Height.ToString(), Units = GetDimensionalUnit() },
                Weight = new Weight { Value = _package.ActualWeight, Units = GetWeightUnit() },
                SequenceNumber = _package.PackageIdentifier.PackageNumber.ToString(),
            };

            // The list copies any references the new item already carries, and starts empty when
            // that property is null.
            var customerReferences = new List<CustomerReference>(requestedPackageLineItem.CustomerReferences ?? new CustomerReference[0]);

            // Each credentials field names which shipment reference feeds one reference type. A
            // missing or empty value adds nothing, so the list can end up anywhere from empty to
            // six entries.
            var customerReference = _shipment.ShipmentInfo.GetReferenceValue(_package, _fwsCredentials.FwsReferenceCR) ?? string.Empty;
            if (!string.IsNullOrEmpty(customerReference))
            {
                customerReferences.Add(new CustomerReference
                {
                    CustomerReferenceType = CustomerReferenceType.CUSTOMER_REFERENCE,
                    Value = customerReference
                });
            }

            var poNumberReference = _shipment.ShipmentInfo.GetReferenceValue(_package, _fwsCredentials.FwsReferencePO) ?? string.Empty;
            if (!string.IsNullOrEmpty(poNumberReference))
            {
                customerReferences.Add(new CustomerReference
                {
                    CustomerReferenceType = CustomerReferenceType.P_O_NUMBER,
                    Value = poNumberReference
                });
            }

            var invoiceReference = _shipment.ShipmentInfo.GetReferenceValue(_package, _fwsCredentials.FwsReferenceIN) ?? string.Empty;
            if (!string.IsNullOrEmpty(invoiceReference))
            {
                customerReferences.Add(new CustomerReference
                {
                    CustomerReferenceType = CustomerReferenceType.INVOICE_NUMBER,
                    Value = invoiceReference
                });
            }

            var shipmentIntegrityReference = _shipment.ShipmentInfo.GetReferenceValue(_package, _fwsCredentials.FwsReferenceSI) ?? string.Empty;
            if (!string.IsNullOrEmpty(shipmentIntegrityReference))
            {
                customerReferences.Add(new CustomerReference
                {
                    CustomerReferenceType = CustomerReferenceType.SHIPMENT_INTEGRITY,
                    Value = shipmentIntegrityReference
                });
            }

            // For example, an "Australian Tax Office (ATO)" value of "12 345" becomes "ARN12345"
            // and replaces whatever ReferenceDT gave. A value already beginning with "arn" in any
            // case is kept with its original casing.
            var departmentReference = _shipment.ShipmentInfo.GetReferenceValue(_package, _fwsCredentials.FwsReferenceDT) ?? string.Empty;
            // MGD-6877 If ARN is present sent value as ReferenceDT
            var arn = _accessorials.Find("Australian Tax Office (ATO)");
            if (arn != null && !string.IsNullOrEmpty(arn.Value))
            {
                departmentReference = arn.Value.Replace(" ", string.Empty);
                // Ensure it has an "ARN" at the beginning
                if (departmentReference.StartsWith("ARN", StringComparison.InvariantCultureIgnoreCase) == false)
                {
                    departmentReference = "ARN" + departmentReference;
                }
            }

            // The department reference is added only after the ATO override, so a non-empty ATO
            // value is sent even when ReferenceDT is empty.
            if (!string.IsNullOrEmpty(departmentReference))
            {
                customerReferences.Add(new CustomerReference
                {
                    CustomerReferenceType = CustomerReferenceType.DEPARTMENT_NUMBER,
                    Value = departmentReference
                });
            }

            // The line item is attached now, but its CustomerReferences are set near the end.
            // Because the request holds the same object, the later assignment still reaches the
            // request.
            request.RequestedShipment.RequestedPackageLineItems = new[] { requestedPackageLineItem };

            // ZPLII on 4x6 stock. Both Specified flags must be true, or those two values are not
            // sent.
            request.RequestedShipment.LabelSpecification = new LabelSpecification // ws2018
            {
                LabelFormatType = LabelFormatType.COMMON2D,
                LabelStockType = LabelStockType.STOCK_4X6,
                LabelStockTypeSpecified = true, // SCM-3208 - We need to set this so the label prints on the 4x6.
                ImageType = ShippingDocumentImageType.ZPLII,
                ImageTypeSpecified = true      // SCM-3208 - We need to set this so the label prints on the 4x6.
            };

            // These are applied during return feature Global_Connected_Returns_network_FedEx_MGD5515
            if (!_accessorials.Has("Print Return Label"))
            {
                // The printed origin is built from the ship-from address. ContactName is passed
                // ahead of CustomerName to FirstNonEmpty for the person name.
                request.RequestedShipment.LabelSpecification.PrintedLabelOrigin = new ContactAndAddress
                {
                    Contact = new Contact
                    {
                        CompanyName = _shipment.ShipmentInfo.ShipFromAddress.CompanyName,
                        PersonName = FirstNonEmpty(new[]
                        {
                            _shipment.ShipmentInfo.ShipFromAddress.ContactName,
                            _shipment.ShipmentInfo.ShipFromAddress.CustomerName,
                        }),
                        PhoneNumber = _shipment.ShipmentInfo.ShipFromAddress.PhoneNumber,
                        FaxNumber = _shipment.ShipmentInfo.ShipFromAddress.FaxNumber,
                        EMailAddress = _shipment.ShipmentInfo.ShipFromAddress.EmailAddress,
                    },
                    Address = new Address
                    {
                        StreetLines = GetStreetLines(new[]
                        {
                            _shipment.ShipmentInfo.ShipFromAddress.AddressLine1, _shipment.ShipmentInfo.ShipFromAddress.AddressLine2, _shipment.ShipmentInfo.ShipFromAddress.AddressLine3,
                        }),
                        City = _shipment.ShipmentInfo.ShipFromAddress.City,
                        StateOrProvinceCode = _shipment.ShipmentInfo.ShipFromAddress.State,
                        PostalCode = _shipment.ShipmentInfo.ShipFromAddress.PostalCode,
                        CountryCode = CountryLookup.FindByName(_shipment.ShipmentInfo.ShipFromAddress.CountryName).IsoAlpha2,
                    },
                };

                if (IsShippingFromUsa())
                {
                    // For USA-origin shipments from these three sites, compared
                    // case-insensitively, the label origin country is set to "CA" while the rest
                    // of the ship-from address is kept.
                    if (string.Compare(_shipment.SiteName, "MISSISSAUGA DC", true) == 0
                        || string.Compare(_shipment.SiteName, "MISSISSAUGA FREIGHT", true) == 0
                        || string.Compare(_shipment.SiteName, "CANADA FREIGHT DC", true) == 0)
                    {
                        request.RequestedShipment.LabelSpecification.PrintedLabelOrigin.Address.CountryCode = "CA";
                    }
                }
            }

            if (IsShippingFromUsa())
            {
                // ReferenceS4 is searched for substrings, so a single value can trigger several of
                // the branches below.
                var masking = _shipment.ShipmentInfo.GetReferenceValue(_package, "ReferenceS4");
                if (!string.IsNullOrEmpty(masking))
                {
                    // RMA Association
                    if (masking.Contains("RMA")) {
                        // Because this reference goes into the shared list, it is included in the
                        // line item and seen by the manifest choice later.
                        customerReferences.Add(new CustomerReference {
                            CustomerReferenceType = CustomerReferenceType.RMA_ASSOCIATION, Value = "1234567"
                        });
                    }

                    // Secondary Barcode Masking
                    if (masking.Contains("MASKS")) {
                        // Each masking branch assigns a new detail with one masked type. When the
                        // value holds several codes, the last matching branch decides; for
                        // example, "MASKS MASKH" leaves only SHIPPER_ACCOUNT_NUMBER.
                        request.RequestedShipment.LabelSpecification.CustomerSpecifiedDetail = new CustomerSpecifiedLabelDetail {
                            MaskedData = new[] { LabelMaskableDataType.SECONDARY_BARCODE }
                        };
                    }

                    // Transportation Charges Payor Account Number
                    if (masking.Contains("MASKT")) {
                        request.RequestedShipment.LabelSpecification.CustomerSpecifiedDetail = new CustomerSpecifiedLabelDetail {
                            MaskedData = new[] { LabelMaskableDataType.TRANSPORTATION_CHARGES_PAYOR_ACCOUNT_NUMBER }
                        };
                    }

                    // Duties and Taxes Payor Account Number
                    if (masking.Contains("MASKD")) {
                        request.RequestedShipment.LabelSpecification.CustomerSpecifiedDetail = new CustomerSpecifiedLabelDetail {
                            MaskedData = new[] { LabelMaskableDataType.DUTIES_AND_TAXES_PAYOR_ACCOUNT_NUMBER }
                        };
                    }

                    // Shipper Account Number
                    if (masking.Contains("MASKH")) {
                        request.RequestedShipment.LabelSpecification.CustomerSpecifiedDetail = new CustomerSpecifiedLabelDetail {
                            MaskedData = new[] { LabelMaskableDataType.SHIPPER_ACCOUNT_NUMBER }
                        };
                    }

                    // Customer References
                    if (masking.Contains("MASKC")) {
                        request.RequestedShipment.LabelSpecification.CustomerSpecifiedDetail = new CustomerSpecifiedLabelDetail {
                            MaskedData = new LabelMaskableDataType[1]
                        };
                    }
                }
            }

            // Only the label document is requested.
            request.RequestedShipment.ShippingDocumentSpecification = new ShippingDocumentSpecification
            {
                ShippingDocumentTypes = new[]
                {
                    RequestedShippingDocumentType.LABEL,
                },
            };

            // References are attached only here, so that the RMA entry added in the masking step
            // is included.
            requestedPackageLineItem.CustomerReferences = customerReferences.ToArray();

            // The manifest detail is set only when a suitable reference exists; otherwise
            // ManifestDetail is left untouched.
            var shipmentManifestDetail = GetShipmentManifestDetail(customerReferences); // SCM-5585 - WS2018: Global Commercial Invoice No Longer Prints on FedEx Commercial Label
            if (shipmentManifestDetail != null)
            {
                request.RequestedShipment.ManifestDetail = shipmentManifestDetail;
            }
        }

        /// <summary>
        /// MGD-11152 - GetConsigneeResidentialOption
        /// </summary>
        /// <param name="accessorials"></param>
        /// <returns></returns>
        protected bool? GetConsigneeResidentialOption([NotNull] IAccessorialList accessorials)
        {
            // Returns true only for the "Residential Delivery" accessorial and null otherwise, so
            // the recipient is never flagged as non-residential.
            if (accessorials.Has("Residential Delivery"))
            {
                return true;
            }

            return null;
        }

        /// <summary>
        /// MGD-11152 - GetShipperResidentialOption
        /// </summary>
        /// <param name="accessorials"></param>
        /// <returns></returns>
        protected bool? GetShipperResidentialOption([NotNull] IAccessorialList accessorials)
        {
            // Returns true only for the "Residential Pickup" accessorial and null otherwise, so
            // the shipper is never flagged as non-residential.
            if (accessorials.Has("Residential Pickup"))
            {
                return true;
            }

            return null;
        }

        /// <summary>
        /// SCM-5585 - WS2018: Global Commercial Invoice No Longer Prints on FedEx Commercial Label
        /// </summary>
        /// <param name="customerReferences"></param>
        /// <returns></returns>
        protected ShipmentManifestDetail GetShipmentManifestDetail(List<CustomerReference> customerReferences)
        {
            // Fixed priority: INVOICE_NUMBER, then CUSTOMER_REFERENCE, then P_O_NUMBER, whatever
            // order the list is in. For example, a list with a PO number and an invoice number
            // yields INVOICE_NUMBER.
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

                if (customerReferences.Any(x => x.CustomerReferenceType == CustomerReferenceType.CUSTOMER_REFERENCE))
                {
                    return new ShipmentManifestDetail
                    {
                        ManifestReferenceTypeSpecified = true,
                        ManifestReferenceType = CustomerReferenceType.CUSTOMER_REFERENCE
                    };
                }

                if (customerReferences.Any(x => x.CustomerReferenceType == CustomerReferenceType.P_O_NUMBER))
                {
                    return new ShipmentManifestDetail
                    {
                        ManifestReferenceTypeSpecified = true,
                        ManifestReferenceType = CustomerReferenceType.P_O_NUMBER
                    };
                }
            }

            // A null or empty list, or one holding only other types such as SHIPMENT_INTEGRITY,
            // DEPARTMENT_NUMBER or RMA_ASSOCIATION, yields null.
            return null;
        }
    }
}
