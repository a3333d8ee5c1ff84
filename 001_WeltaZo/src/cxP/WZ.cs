/*
 * Fills one carrier ship request for a single package, using the members rq, rs, WN, WO, WP and aa
 * together with application settings. The method hp drives the work. It calls GetShipTimestamp for
 * the ship time, GetShipper and GetPrintedLabelOrigin to choose addresses, and
 * GetResidentialDelivery for the recipient flag. It calls GetManifestDetail only after all
 * customer references are gathered. Names found in WN, such as "Shipment Induction" and "Print
 * Return Label", steer both the shipper and the printed label origin, so changing how those names
 * are checked affects several places at once.
 */
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.CompilerServices;

namespace cxP
{
    /// <summary>
    /// Builds the request by overriding hp. Every constructor argument goes straight to the cqF
    /// base, and this class declares no fields of its own.
    /// </summary>
    internal class WZ : cqF
    {
        public WZ(WeltaZo.Integration.Managers.Site site, cwp.FdxCredential fwsCredentials, WeltaZo.Integration.DataObjects.Management.FdxAccountProperties accountProperties, crw.cto service, WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, App.Shipping.Support.ShipmentReferenceLookup accessorials)
            : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
        {
        }

        /// <summary>
        /// Writes into the request passed in rather than returning a new one, so
        /// request.RequestedShipment must already exist. The steps run in a fixed order: service
        /// and packaging, timestamp, drop-off type, rate types, shipper and payment, recipient,
        /// package line and references, label options, shipping documents, and finally the
        /// references and manifest detail. Later steps read objects set by earlier ones.
        /// </summary>
        public override void hp(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request)
        {

            // The service type and the packaging type both come from the one mapping found for
            // aa.Abbreviation. Each enum value is sent as its member name through ToString.
            FwsServiceMapping accessorials = FdxServiceMap.Lookup(aa.Abbreviation);

            request.RequestedShipment.ServiceType = accessorials.ShipServiceType.ToString();

            request.RequestedShipment.PackagingType = accessorials.ShipPackagingType.ToString();
            // PackageCount is sent as text, taken from the shipment's label package count, while
            // only one package line item is built further down.
            request.RequestedShipment.PackageCount = rq.ShipmentInfo.PackageCountForLabels.ToString();
            // Only the date part of the package's ship time is passed in, so the timestamp starts
            // from midnight before GetShipTimestamp adjusts it.
            request.RequestedShipment.ShipTimestamp = GetShipTimestamp(rs.ShipDateTime.Date);

            //Handling how to mimic the S3 Carrier Service way of handling Drop Off Types
            request.RequestedShipment.DropoffType = DropoffType.REGULAR_PICKUP;
            // The REGULAR_PICKUP default stays unless cqF.aLi() is true and ReferenceS3 holds one
            // of four single letters, matched without regard to case. For example, "d" gives
            // DROP_BOX, while "X" or an empty value keeps REGULAR_PICKUP.
            if (cqF.aLi())
            {
                string fields3 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(rq.ShipmentInfo, rs, "ReferenceS3");                             //S3 is used for DropOffType
                if (!String.IsNullOrEmpty(fields3))
                {
                    //S is Station
                    if (fields3.Equals("S", StringComparison.InvariantCultureIgnoreCase))
                        request.RequestedShipment.DropoffType = DropoffType.STATION;
                    //C is Request Courier
                    if (fields3.Equals("C", StringComparison.InvariantCultureIgnoreCase))
                        request.RequestedShipment.DropoffType = DropoffType.REQUEST_COURIER;
                    //D is Drop Box
                    if (fields3.Equals("D", StringComparison.InvariantCultureIgnoreCase))
                        request.RequestedShipment.DropoffType = DropoffType.DROP_BOX;
                    //B is Business Service Center
                    if (fields3.Equals("B", StringComparison.InvariantCultureIgnoreCase))
                        request.RequestedShipment.DropoffType = DropoffType.BUSINESS_SERVICE_CENTER;

                }
            }

            // Preferred rates and list rates are both asked for in the same request.
            request.RequestedShipment.RateRequestTypes = new RateRequestType[] { RateRequestType.PREFERRED, RateRequestType.LIST };
            request.RequestedShipment.Shipper = GetShipper();
            // The sender pays, and the responsible party reuses the very Contact and Address
            // objects just set on the shipper. GetShipper must therefore run before this block,
            // and the same object references appear in both places of the request.
            request.RequestedShipment.ShippingChargesPayment = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Payment
            {
                PaymentType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PaymentType.SENDER,
                Payor = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Payor
                {
                    ResponsibleParty = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Party
                    {
                        AccountNumber = WP.FwsAccountNumber,
                        Contact = request.RequestedShipment.Shipper.Contact,
                        Address = request.RequestedShipment.Shipper.Address
                    }
                }
            };

            // When the result is null, Residential is false and ResidentialSpecified is false, so
            // under the usual Specified pattern of generated proxies the flag is left out. When
            // the result is true, both are set. GetResidentialDelivery never returns false, so a
            // recipient is never marked explicitly non-residential.
            bool? isResidential = GetResidentialDelivery(WN);
            request.RequestedShipment.Recipient = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Party
            {
                Contact = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Contact
                {
                    CompanyName = rq.ShipmentInfo.ShipToAddress.CompanyName,
                    PersonName = rq.ShipmentInfo.ShipToAddress.ContactName,
                    EMailAddress = rq.ShipmentInfo.ShipToAddress.EmailAddress,
                    FaxNumber = rq.ShipmentInfo.ShipToAddress.FaxNumber,
                    PhoneNumber = rq.ShipmentInfo.ShipToAddress.PhoneNumber
                },
                Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
                {
                    StreetLines = ciL(new string[]
                    {
                            rq.ShipmentInfo.ShipToAddress.AddressLine1,
                            rq.ShipmentInfo.ShipToAddress.AddressLine2,
                            rq.ShipmentInfo.ShipToAddress.AddressLine3
                    }),
                    City = rq.ShipmentInfo.ShipToAddress.City,
                    StateOrProvinceCode = rq.ShipmentInfo.ShipToAddress.State,
                    PostalCode = rq.ShipmentInfo.ShipToAddress.PostalCode,
                    CountryCode = RatingLookups.CountryLookup.ResolveCountry(rq.ShipmentInfo.ShipToAddress.CountryName).IsoAlpha2,
                    Residential = isResidential ?? false,
                    ResidentialSpecified = isResidential.HasValue
                }
            };

            // A single line item carries the package's length, width, height, actual weight and
            // package number. The units for dimensions and weight come from cpo and cpn.
            RequestedPackageLineItem requestedPackageLineItem_1 = new RequestedPackageLineItem
            {
                Dimensions = new Dimensions
                {
                    Length = rs.Length.ToString(),
                    Width = rs.Width.ToString(),
                    Height = rs.Height.ToString(),
                    Units = cpo()
                },
                Weight = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Weight
                {
                    Value = rs.ActualWeight,
                    Units = cpn()
                },
                SequenceNumber = rs.PackageIdentifier.PackageNumber.ToString()
            };

            // The item was just built without references, so this list starts empty. References
            // are collected here and written back to the item only near the end of hp.
            List<CustomerReference> customerReferences = new List<CustomerReference>(requestedPackageLineItem_1.CustomerReferences ?? new CustomerReference[0]);

            // Each reference value is read through a field name held in WP and added only when it
            // is non-empty. Values are added in the order customer reference, PO number, invoice
            // number, shipment integrity and department, and they keep that order on the item.
            string cr = App.Shipping.Support.ShipmentHelpers.GetFieldValue(rq.ShipmentInfo, rs, WP.FwsReferenceCR) ?? String.Empty;
            if (!String.IsNullOrEmpty(cr))
            {
                customerReferences.Add(new CustomerReference
                {
                    CustomerReferenceType = CustomerReferenceType.CUSTOMER_REFERENCE,
                    Value = cr
                });
            }

            string po = App.Shipping.Support.ShipmentHelpers.GetFieldValue(rq.ShipmentInfo, rs, WP.FwsReferencePO) ?? String.Empty;
            if (!String.IsNullOrEmpty(po))
            {
                customerReferences.Add(new CustomerReference
                {
                    CustomerReferenceType = CustomerReferenceType.P_O_NUMBER,
                    Value = po
                });
            }

            string inv = App.Shipping.Support.ShipmentHelpers.GetFieldValue(rq.ShipmentInfo, rs, WP.FwsReferenceIN) ?? String.Empty;
            if (!String.IsNullOrEmpty(inv))
            {
                customerReferences.Add(new CustomerReference
                {
                    CustomerReferenceType = CustomerReferenceType.INVOICE_NUMBER,
                    Value = inv
                });
            }

            string si = App.Shipping.Support.ShipmentHelpers.GetFieldValue(rq.ShipmentInfo, rs, WP.FwsReferenceSI) ?? String.Empty;
            if (!String.IsNullOrEmpty(si))
            {
                customerReferences.Add(new CustomerReference
                {
                    CustomerReferenceType = CustomerReferenceType.SHIPMENT_INTEGRITY,
                    Value = si
                });
            }

            // The department value read here can still be replaced by the custom field below, so
            // it is not added yet.
            string dt = App.Shipping.Support.ShipmentHelpers.GetFieldValue(rq.ShipmentInfo, rs, WP.FwsReferenceDT) ?? String.Empty;

            // When the named custom field has a ThirdValue, that value wins over the configured
            // department field. Spaces are removed, and "ARN" is prefixed unless the value already
            // starts with it in any letter case. So "12 345" becomes "ARN12345", and "arn 9"
            // becomes "arn9".
            App.Shipping.Support.ReferenceValue customField = WN.FindByName("Australian Tax Office (ATO)");
            if (customField != null && !String.IsNullOrEmpty(customField.ThirdValue))
            {
                dt = customField.ThirdValue.Replace(" ", String.Empty);
                if (!dt.StartsWith("ARN", StringComparison.InvariantCultureIgnoreCase))
                    dt = "ARN" + dt;
            }

            if (!String.IsNullOrEmpty(dt))
            {
                customerReferences.Add(new CustomerReference
                {
                    CustomerReferenceType = CustomerReferenceType.DEPARTMENT_NUMBER,
                    Value = dt
                });
            }

            // The array holds the one item built above. Its CustomerReferences are still unset at
            // this point and are filled in at the end of hp.
            request.RequestedShipment.RequestedPackageLineItems = new RequestedPackageLineItem[] { requestedPackageLineItem_1 };
            // The Specified flags are set so that the stock type and image type are sent with the
            // request. Labels come back as ZPLII images on 4x6 stock in the COMMON2D format.
            request.RequestedShipment.LabelSpecification = new LabelSpecification
            {
                LabelFormatType = LabelFormatType.COMMON2D,
                LabelStockType = LabelStockType.STOCK_4X6,
                LabelStockTypeSpecified = true,
                ImageType = ShippingDocumentImageType.ZPLII,
                ImageTypeSpecified = true
            };


            // Return labels get no printed label origin. For other labels the origin follows
            // GetPrintedLabelOrigin's order: alternate return address, then induction address,
            // then ship-from address.
            if (!WN.ContainsName("Print Return Label"))
            {
                request.RequestedShipment.LabelSpecification.PrintedLabelOrigin = GetPrintedLabelOrigin();

                if (cqF.aLi())
                {
                    // GetPrintedLabelOrigin always returns an object with an Address, so the
                    // country code can be overwritten directly. The three site names are compared
                    // without regard to case. Any of them forces the origin country to CA,
                    // whichever address was chosen.
                    if (String.Compare(rq.SiteName, "MISSISSAUGA DC", true) == 0 || String.Compare(rq.SiteName, "MISSISSAUGA FREIGHT", true) == 0 || String.Compare(rq.SiteName, "CANADA FREIGHT DC", true) == 0)
                    {
                        request.RequestedShipment.LabelSpecification.PrintedLabelOrigin.Address.CountryCode = "CA";
                    }
                }
            }

            if (cqF.aLi())
            {

                // ReferenceS4 is scanned with case-sensitive substring tests. One value such as
                // "RMA MASKS" can therefore trigger several of the blocks below, while "rma"
                // triggers none.
                string fields4 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(rq.ShipmentInfo, rs, "ReferenceS4");
                if (!String.IsNullOrEmpty(fields4))
                {
                    // creates a returned packages reference if value contains RMA token.
                    if (fields4.Contains("RMA"))
                    {
                        // The reference joins the same list as the others, so it reaches the
                        // package item when the list is copied to an array at the end.
                        customerReferences.Add(new CustomerReference
                        {
                            CustomerReferenceType = CustomerReferenceType.RMA_ASSOCIATION,
                            Value = "1234567"
                        });
                    }
                    // Masking set on barcode. 
                    if (fields4.Contains("MASKS"))
                    {
                        // Each mask block assigns a fresh CustomerSpecifiedDetail that holds one
                        // data type. When several tokens appear, the last matching block in the
                        // order S, T, D, H, C decides what is masked. For example, "MASKS MASKD"
                        // masks only the duties and taxes payor account number.
                        request.RequestedShipment.LabelSpecification.CustomerSpecifiedDetail = new CustomerSpecifiedLabelDetail
                        {
                            MaskedData = new LabelMaskableDataType[] { LabelMaskableDataType.SECONDARY_BARCODE }
                        };
                    }
                    // Masking set on Transportation Charges Payor Account Number - To mask transportation charges payor account number
                    if (fields4.Contains("MASKT"))
                    {
                        request.RequestedShipment.LabelSpecification.CustomerSpecifiedDetail = new CustomerSpecifiedLabelDetail
                        {
                            MaskedData = new LabelMaskableDataType[] { LabelMaskableDataType.TRANSPORTATION_CHARGES_PAYOR_ACCOUNT_NUMBER }
                        };
                    }
                    // Masking set on Duties & Taxes Payor Account Number - To mask duties & taxes charges payor account number
                    if (fields4.Contains("MASKD"))
                    {
                        request.RequestedShipment.LabelSpecification.CustomerSpecifiedDetail = new CustomerSpecifiedLabelDetail
                        {
                            MaskedData = new LabelMaskableDataType[] { LabelMaskableDataType.DUTIES_AND_TAXES_PAYOR_ACCOUNT_NUMBER }
                        };
                    }
                    // Masking set on To mask shipper value added account number
                    if (fields4.Contains("MASKH"))
                    {
                        request.RequestedShipment.LabelSpecification.CustomerSpecifiedDetail = new CustomerSpecifiedLabelDetail
                        {
                            MaskedData = new LabelMaskableDataType[] { LabelMaskableDataType.SHIPPER_ACCOUNT_NUMBER }
                        };
                    }
                    // Masking set on none
                    if (fields4.Contains("MASKC"))
                    {
                        request.RequestedShipment.LabelSpecification.CustomerSpecifiedDetail = new CustomerSpecifiedLabelDetail
                        {
                            MaskedData = new LabelMaskableDataType[1]
                        };
                    }
                }
            }

            // Only a label is requested as a shipping document.
            request.RequestedShipment.ShippingDocumentSpecification = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentSpecification
            {
                ShippingDocumentTypes = new RequestedShippingDocumentType[] { RequestedShippingDocumentType.LABEL }
            };

            // The list is copied to an array here, so a reference added after this line would not
            // reach the package item. GetManifestDetail reads the same list.
            requestedPackageLineItem_1.CustomerReferences = customerReferences.ToArray();
            // ManifestDetail is assigned only when an invoice, customer or PO reference was found;
            // otherwise the request is left without one.
            ShipmentManifestDetail ShipmentManifestDetail = GetManifestDetail(customerReferences);
            if (ShipmentManifestDetail != null)
                request.RequestedShipment.ManifestDetail = ShipmentManifestDetail;
        }

        /// <summary>
        /// Builds the timestamp text by hand. The date is converted into the WO.TimeZone zone, and
        /// that zone's offset at the converted time is appended. The sign is added separately
        /// because the TimeSpan "hh" format drops it: an offset of minus five hours first gives
        /// "05:00" and then "-05:00", while a zero offset gives "+00:00".
        /// </summary>
        protected string FormatShipTimestamp(System.DateTime requestShipDate)
        {
            //Use this TimeZone with a DateTimeOffset
            TimeZoneInfo servicediscover = TimeZoneInfo.FindSystemTimeZoneById(WO.TimeZone);
            DateTime convertedRequestShipDate = TimeZoneInfo.ConvertTime(requestShipDate, servicediscover); //works with the current time zone (such as EST).
            TimeSpan offset = servicediscover.GetUtcOffset(convertedRequestShipDate);
            string timeZoneOffset = offset.ToString(@"hh\:mm");

            // This logic must be used since we want to convert date time to string, while retaining the local timezone offset.
            // Recommended formatting per documentation: https://www.fedex.com/en-us/developer/web-services/process/plan-ship.html#DateTime
            // Fedex endpoint will rely on the timezone offset to determine the freshness of the request.
            timeZoneOffset = (offset >= TimeSpan.Zero ? "+" : "-") + timeZoneOffset;

            return convertedRequestShipDate.ToString("yyyy-MM-ddTHH:mm:ss") + timeZoneOffset;
        }

        /// <summary>
        /// Converts the date into the WO.TimeZone zone and pairs it with that zone's offset for
        /// that moment, so daylight saving is taken from the converted date.
        /// </summary>
        protected string GetShipTimestamp(System.DateTime requestShipDate)
        {
            TimeZoneInfo servicediscover = TimeZoneInfo.FindSystemTimeZoneById(WO.TimeZone);
            // TimeZoneInfo.ConvertTime treats a value of unspecified or local kind as server local
            // time. The conversion therefore runs from the server's zone to the configured zone.
            DateTime convertedRequestShipDate = TimeZoneInfo.ConvertTime(requestShipDate, servicediscover);
            DateTimeOffset convertedLocalTime = new DateTimeOffset(convertedRequestShipDate, servicediscover.GetUtcOffset(convertedRequestShipDate));
            //Use this TimeZone with a DateTimeOffset
            DateTimeOffset timeZoneConvertedTime = convertedLocalTime.ToLocalTime();
            // The zone-aware value is brought back to the server's local clock and compared with
            // the server's today. Only a later date counts as a future shipment.
            if (timeZoneConvertedTime.Date > DateTime.Today)
            {
                // Future shipments get a fixed time of day from application settings, defaulting
                // to 15:00 when a setting is missing or fails to parse. With the defaults and a
                // zone five hours behind UTC, the text ends in "T15:00:00-05:00". The year, month
                // and day come from requestShipDate itself, not from the converted value.
                int facilityShipHour = App.Shipping.Support.ShipmentHelpers.ParseInt(ConfigurationManager.AppSettings["FacilityFutureShipTimeHour"]) ?? 15;
                int facilityShipMin = App.Shipping.Support.ShipmentHelpers.ParseInt(ConfigurationManager.AppSettings["FacilityFutureShipTimeMinute"]) ?? 0;
                timeZoneConvertedTime = new DateTimeOffset(requestShipDate.Year, requestShipDate.Month, requestShipDate.Day, facilityShipHour, facilityShipMin, 0, servicediscover.GetUtcOffset(convertedRequestShipDate));
                return timeZoneConvertedTime.ToString("yyyy-MM-ddTHH:mm:sszzz");
            }

            // Same-day or past dates keep the converted time unchanged. The "zzz" format writes
            // the signed offset, such as "-05:00".
            return convertedLocalTime.ToString("yyyy-MM-ddTHH:mm:sszzz");
        }

        /// <summary>
        /// Chooses the address printed as the label origin. It tries the alternate return address
        /// when either of two names is in WN, then the carrier induction address when "Shipment
        /// Induction" is present, and otherwise the ship-from address. A step falls through to the
        /// next when ReferenceAddresses is null or holds no address of the wanted type; when
        /// several match, the first one is used.
        /// </summary>
        protected WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ContactAndAddress GetPrintedLabelOrigin()
        {
            //If an alternate return address is requested, use the Alternate Return Address in this Shipment if it exists
            if (WN.ContainsName("Shipment Alternate Return Address") || WN.ContainsName("Alternate Return Address"))
            {
                if (rq.ShipmentInfo.ReferenceAddresses != null)
                {
                    WeltaZo.Integration.DataObjects.Shipping.Address alternateReturnAddress = rq.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.AlternateReturImporter);
                    if (alternateReturnAddress != null)
                    {
                        return new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ContactAndAddress
                        {
                            Contact = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Contact
                            {
                                CompanyName = alternateReturnAddress.CompanyName,
                                PersonName = fk(new string[] { alternateReturnAddress.ContactName, alternateReturnAddress.CustomerName }),
                                PhoneNumber = alternateReturnAddress.PhoneNumber,
                                FaxNumber = alternateReturnAddress.FaxNumber,
                                EMailAddress = alternateReturnAddress.EmailAddress
                            },
                            Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
                            {
                                StreetLines = ciL(new string[]
                                {
                                        alternateReturnAddress.AddressLine1,
                                        alternateReturnAddress.AddressLine2,
                                        alternateReturnAddress.AddressLine3
                                }),
                                City = alternateReturnAddress.City,
                                StateOrProvinceCode = alternateReturnAddress.State,
                                PostalCode = alternateReturnAddress.PostalCode,
                                CountryCode = RatingLookups.CountryLookup.ResolveCountry(alternateReturnAddress.CountryName).IsoAlpha2
                            }
                        };
                    }
                }
            }
            // This check runs even when an alternate return address was requested but not found,
            // so the induction address can still be used.
            if (WN.ContainsName("Shipment Induction"))
            {
                //If Shipment Induction, Use the Carrier Induction Address
                if (rq.ShipmentInfo.ReferenceAddresses != null)
                {
                    WeltaZo.Integration.DataObjects.Shipping.Address carrierInductionAddress = rq.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.CarrierInductionAddress);
                    if (carrierInductionAddress != null)
                    {
                        return new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ContactAndAddress
                        {
                            Contact = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Contact
                            {
                                CompanyName = carrierInductionAddress.CompanyName,
                                PersonName = fk(new string[] { carrierInductionAddress.ContactName, carrierInductionAddress.CustomerName }),
                                PhoneNumber = carrierInductionAddress.PhoneNumber,
                                FaxNumber = carrierInductionAddress.FaxNumber,
                                EMailAddress = carrierInductionAddress.EmailAddress
                            },
                            Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
                            {
                                StreetLines = ciL(new string[]
                                {
                                        carrierInductionAddress.AddressLine1,
                                        carrierInductionAddress.AddressLine2,
                                        carrierInductionAddress.AddressLine3
                                }),
                                City = carrierInductionAddress.City,
                                StateOrProvinceCode = carrierInductionAddress.State,
                                PostalCode = carrierInductionAddress.PostalCode,
                                CountryCode = RatingLookups.CountryLookup.ResolveCountry(carrierInductionAddress.CountryName).IsoAlpha2
                            }
                        };
                    }
                }
            }

            // None of the origin addresses set Residential, unlike the shipper and recipient
            // addresses.
            return new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ContactAndAddress
            {
                Contact = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Contact
                {
                    CompanyName = rq.ShipmentInfo.ShipFromAddress.CompanyName,
                    PersonName = fk(new string[] { rq.ShipmentInfo.ShipFromAddress.ContactName, rq.ShipmentInfo.ShipFromAddress.CustomerName }),
                    PhoneNumber = rq.ShipmentInfo.ShipFromAddress.PhoneNumber,
                    FaxNumber = rq.ShipmentInfo.ShipFromAddress.FaxNumber,
                    EMailAddress = rq.ShipmentInfo.ShipFromAddress.EmailAddress
                },
                Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
                {
                    StreetLines = ciL(new string[]
                    {
                            rq.ShipmentInfo.ShipFromAddress.AddressLine1,
                            rq.ShipmentInfo.ShipFromAddress.AddressLine2,
                            rq.ShipmentInfo.ShipFromAddress.AddressLine3
                    }),
                    City = rq.ShipmentInfo.ShipFromAddress.City,
                    StateOrProvinceCode = rq.ShipmentInfo.ShipFromAddress.State,
                    PostalCode = rq.ShipmentInfo.ShipFromAddress.PostalCode,
                    CountryCode = RatingLookups.CountryLookup.ResolveCountry(rq.ShipmentInfo.ShipFromAddress.CountryName).IsoAlpha2
                }
            };
        }

        /// <summary>
        /// The shipper is chosen in this priority: the carrier induction address when present, then
        /// the ship-from address for return labels, and otherwise the facility address WO.SiteAddress. All
        /// three use the same account number.
        /// </summary>
        protected WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Party GetShipper()
        {
            // Read once before the branches. The induction branch ignores it and always sends an
            // unspecified residential flag, while the return-label and facility branches use it.
            bool? isResidential = GetResidentialPickup(WN);
            // When "Shipment Induction" is present but no induction address exists, control falls
            // through to the return-label or facility address.
            if (WN.ContainsName("Shipment Induction"))
            {
                //If Shipment Induction, Use the Carrier Induction Address
                if (rq.ShipmentInfo.ReferenceAddresses != null)
                {
                    WeltaZo.Integration.DataObjects.Shipping.Address carrierInductionAddress = rq.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.CarrierInductionAddress);
                    if (carrierInductionAddress != null)
                    {
                        return new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Party
                        {
                            AccountNumber = WP.FwsAccountNumber,
                            Contact = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Contact
                            {
                                CompanyName = carrierInductionAddress.CompanyName,
                                PersonName = carrierInductionAddress.ContactName,
                                EMailAddress = carrierInductionAddress.EmailAddress,
                                FaxNumber = carrierInductionAddress.FaxNumber,
                                PhoneNumber = carrierInductionAddress.PhoneNumber
                            },
                            Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
                            {
                                StreetLines = ciL(new string[]
                                {
                                      carrierInductionAddress.AddressLine1,
                                      carrierInductionAddress.AddressLine2,
                                      carrierInductionAddress.AddressLine3
                                }),
                                City = carrierInductionAddress.City,
                                StateOrProvinceCode = carrierInductionAddress.State,
                                PostalCode = carrierInductionAddress.PostalCode,
                                CountryCode = RatingLookups.CountryLookup.ResolveCountry(carrierInductionAddress.CountryName).IsoAlpha2,
                                Residential = false,
                                ResidentialSpecified = false
                            }
                        };
                    }
                }
            }

            // This is checked only after induction, so a shipment carrying both names takes the
            // induction address whenever one exists.
            if (WN.ContainsName("Print Return Label"))
            {
                //When printing a return label the address ya'll want is the ship from address.
                return new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Party
                {
                    AccountNumber = WP.FwsAccountNumber,
                    Contact = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Contact
                    {
                        CompanyName = rq.ShipmentInfo.ShipFromAddress.CompanyName,
                        PersonName = rq.ShipmentInfo.ShipFromAddress.ContactName,
                        EMailAddress = rq.ShipmentInfo.ShipFromAddress.EmailAddress,
                        FaxNumber = rq.ShipmentInfo.ShipFromAddress.FaxNumber,
                        PhoneNumber = rq.ShipmentInfo.ShipFromAddress.PhoneNumber
                    },
                    Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
                    {
                        StreetLines = ciL(new string[]
                        {
                                rq.ShipmentInfo.ShipFromAddress.AddressLine1,
                                rq.ShipmentInfo.ShipFromAddress.AddressLine2,
                                rq.ShipmentInfo.ShipFromAddress.AddressLine3
                        }),
                        City = rq.ShipmentInfo.ShipFromAddress.City,
                        StateOrProvinceCode = rq.ShipmentInfo.ShipFromAddress.State,
                        PostalCode = rq.ShipmentInfo.ShipFromAddress.PostalCode,
                        CountryCode = RatingLookups.CountryLookup.ResolveCountry(rq.ShipmentInfo.ShipFromAddress.CountryName).IsoAlpha2,
                        Residential = isResidential ?? false,
                        ResidentialSpecified = isResidential.HasValue
                    }
                };
            }

            // The fallback reads the WO.SiteAddress fields directly, so WO.SiteAddress must be set
            // for ordinary outbound labels.
            return new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Party
            {
                AccountNumber = WP.FwsAccountNumber,
                Contact = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Contact
                {
                    CompanyName = WO.SiteAddress.CompanyName,
                    PersonName = WO.SiteAddress.ContactName,
                    EMailAddress = WO.SiteAddress.EmailAddress,
                    FaxNumber = WO.SiteAddress.FaxNumber,
                    PhoneNumber = WO.SiteAddress.PhoneNumber
                },
                Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
                {
                    StreetLines = ciL(new string[]
                    {
                            WO.SiteAddress.AddressLine1,
                            WO.SiteAddress.AddressLine2,
                            WO.SiteAddress.AddressLine3
                    }),
                    City = WO.SiteAddress.City,
                    StateOrProvinceCode = WO.SiteAddress.State,
                    PostalCode = WO.SiteAddress.PostalCode,
                    CountryCode = RatingLookups.CountryLookup.ResolveCountry(WO.SiteAddress.CountryName).IsoAlpha2,
                    Residential = isResidential ?? false,
                    ResidentialSpecified = isResidential.HasValue
                }
            };
        }

        /// <summary>
        /// Returns true when "Residential Delivery" is present and null otherwise, never false. A
        /// null result tells callers to leave the residential flag unspecified.
        /// </summary>
        protected bool? GetResidentialDelivery(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            if (accessorials.ContainsName("Residential Delivery"))
            {
                return true;
            }

            return null;
        }

        /// <summary>
        /// Works like GetResidentialDelivery but for "Residential Pickup": true when present,
        /// otherwise null.
        /// </summary>
        protected bool? GetResidentialPickup(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            if (accessorials.ContainsName("Residential Pickup"))
            {
                return true;
            }

            return null;
        }

        /// <summary>
        /// Chooses the manifest reference type by priority: invoice number first, then customer
        /// reference, then PO number. For a list holding a customer reference and an invoice
        /// number, the result is INVOICE_NUMBER. It returns null for a null or empty list, or when
        /// only other types, such as department or shipment integrity, are present.
        /// </summary>
        protected WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentManifestDetail GetManifestDetail(List<CustomerReference> customerReferences)
        {
            if (customerReferences != null && customerReferences.Count > 0)
            {
                if (customerReferences.Any(x => x.CustomerReferenceType == CustomerReferenceType.INVOICE_NUMBER))
                {
                    return new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentManifestDetail
                    {
                        ManifestReferenceTypeSpecified = true,
                        ManifestReferenceType = CustomerReferenceType.INVOICE_NUMBER
                    };
                }
                else if (customerReferences.Any(x => x.CustomerReferenceType == CustomerReferenceType.CUSTOMER_REFERENCE))
                {
                    return new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentManifestDetail
                    {
                        ManifestReferenceTypeSpecified = true,
                        ManifestReferenceType = CustomerReferenceType.CUSTOMER_REFERENCE
                    };
                }
                else if (customerReferences.Any(x => x.CustomerReferenceType == CustomerReferenceType.P_O_NUMBER))
                {
                    return new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentManifestDetail
                    {
                        ManifestReferenceTypeSpecified = true,
                        ManifestReferenceType = CustomerReferenceType.P_O_NUMBER
                    };
                }
            }
            return null;
        }

        private static bool ShouldConvertShipTime()
        {
            var doNotConvertValue = ConfigurationManager.AppSettings["FwsDoNotConvertShipTime"];
            if (doNotConvertValue != null)
                if (bool.TryParse(doNotConvertValue, out bool boolDoNotConvert))
                    if (boolDoNotConvert)
                        return false;

            return true;
        }
    }
}
