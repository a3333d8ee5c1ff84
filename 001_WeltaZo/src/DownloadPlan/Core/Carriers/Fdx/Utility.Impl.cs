/*
 * Builds the label and customer-reference parts of an OpenShip request from the partial class's
 * shared fields: shipment, package, shipmentOptions and accountProperties. GetLabelSpecification
 * fixes a 4x6 ZPLII COMMON2D label and, unless a return label is being printed, fills the printed
 * label origin from GetLabelPrintedByContactAndAddress. That origin is an alternate return
 * address, then an induction address, then the ship-from address, whichever is found first.
 * GetCustomerReferenceList reads reference values through account-configured field mappings and
 * adds one typed reference per non-blank value, with the department value possibly replaced by the
 * ATO option.
 */
using D = WeltaZo.Integration.DataObjects;
using P = WeltaZo.Carriers.Fdx.Fws.V21.Proxy;
using WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip;
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Linq;

namespace cxP
{
    internal partial class OpenShipmentRequestBuilder
    {
        /// <summary>
        /// Each source is tried in priority order. A source falls through to the next when its
        /// option is absent, when ReferenceAddresses is null, or when no entry has the wanted
        /// AddressType. Only the first matching entry is used, so a second entry of the same type
        /// is ignored.
        /// </summary>
        protected ContactAndAddress GetLabelPrintedByContactAndAddress()
        {
            // Either of the two option names turns on the alternate return lookup.
            if (shipmentOptions.ContainsName("Shipment Alternate Return Address") ||
                shipmentOptions.ContainsName("Alternate Return Address"))
            {
                if (shipment.ShipmentInfo.ReferenceAddresses != null)
                {
                    var referenceAddress = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(
                        x => x.AddressType == D.Shipping.AddressType.ALTERNATE_RETURN_ADDRESS);
                    if (referenceAddress != null)
                    {
                        var c1 = new ContactAndAddress();
                        // PersonName is given the contact name ahead of the customer name, so a
                        // set contact name wins over the customer name.
                        c1.Contact = new Contact
                        {
                            CompanyName = referenceAddress.CompanyName,
                            PersonName = FirstNotEmpty(referenceAddress.ContactName, referenceAddress.CustomerName),
                            PhoneNumber = referenceAddress.PhoneNumber,
                            FaxNumber = referenceAddress.FaxNumber,
                            EMailAddress = referenceAddress.EmailAddress
                        };

                        // GetAddressLines gets all three address lines, and the country name is
                        // resolved through CountryLookup with a default CountryIsoType as the
                        // second argument. Only the IsoAlpha2 code of the result is sent.
                        c1.Address = new P.OpenShip.Address
                        {
                            StreetLines = GetAddressLines(
                                referenceAddress.AddressLine1,
                                referenceAddress.AddressLine2,
                                referenceAddress.AddressLine3),
                            City = referenceAddress.City,
                            StateOrProvinceCode = referenceAddress.State,
                            PostalCode = referenceAddress.PostalCode,
                            CountryCode = RatingLookups.CountryLookup.ResolveCountry(referenceAddress.CountryName, default(D.Rating.CountryIsoType)).IsoAlpha2
                        };

                        return c1;
                    }
                }
            }

            // This is reached only when no alternate return address was returned. The induction
            // entry is mapped field for field the same way.
            if (shipmentOptions.ContainsName("Shipment Induction"))
            {
                if (shipment.ShipmentInfo.ReferenceAddresses != null)
                {
                    var shipFromAddress = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(
                        x => x.AddressType == D.Shipping.AddressType.INDUCTION_ADDRESS);
                    if (shipFromAddress != null)
                    {
                        var c1 = new ContactAndAddress();
                        c1.Contact = new Contact
                        {
                            CompanyName = shipFromAddress.CompanyName,
                            PersonName = FirstNotEmpty(shipFromAddress.ContactName, shipFromAddress.CustomerName),
                            PhoneNumber = shipFromAddress.PhoneNumber,
                            FaxNumber = shipFromAddress.FaxNumber,
                            EMailAddress = shipFromAddress.EmailAddress
                        };

                        c1.Address = new P.OpenShip.Address
                        {
                            StreetLines = GetAddressLines(
                                shipFromAddress.AddressLine1,
                                shipFromAddress.AddressLine2,
                                shipFromAddress.AddressLine3),
                            City = shipFromAddress.City,
                            StateOrProvinceCode = shipFromAddress.State,
                            PostalCode = shipFromAddress.PostalCode,
                            CountryCode = RatingLookups.CountryLookup.ResolveCountry(shipFromAddress.CountryName, default(D.Rating.CountryIsoType)).IsoAlpha2
                        };

                        return c1;
                    }
                }
            }

            // This is the final fallback. ShipFromAddress is dereferenced with no null check, so a
            // shipment reaching this point must carry one.
            var c = new ContactAndAddress();

            c.Contact = new Contact
            {
                CompanyName = shipment.ShipmentInfo.ShipFromAddress.CompanyName,
                PersonName = FirstNotEmpty(shipment.ShipmentInfo.ShipFromAddress.ContactName,
                    shipment.ShipmentInfo.ShipFromAddress.CustomerName),
                PhoneNumber = shipment.ShipmentInfo.ShipFromAddress.PhoneNumber,
                FaxNumber = shipment.ShipmentInfo.ShipFromAddress.FaxNumber,
                EMailAddress = shipment.ShipmentInfo.ShipFromAddress.EmailAddress
            };
            c.Address = new P.OpenShip.Address
            {
                StreetLines = GetAddressLines(shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
                    shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
                    shipment.ShipmentInfo.ShipFromAddress.AddressLine3),
                City = shipment.ShipmentInfo.ShipFromAddress.City,
                StateOrProvinceCode = shipment.ShipmentInfo.ShipFromAddress.State,
                PostalCode = shipment.ShipmentInfo.ShipFromAddress.PostalCode,
                CountryCode = RatingLookups.CountryLookup.ResolveCountry(shipment.ShipmentInfo.ShipFromAddress.CountryName, default(D.Rating.CountryIsoType)).IsoAlpha2
            };

            return c;
        }

        /// <summary>
        /// The format, stock and image type are constant for every request. Each enum is paired
        /// with a Specified flag set to true, following the XML serialization convention where a
        /// value-type member is only emitted when its Specified flag is true.
        /// </summary>
        private LabelSpecification GetLabelSpecification()
        {
            var spec = new LabelSpecification
            {
                LabelFormatType = LabelFormatType.COMMON2D,
                LabelStockType = LabelStockType.STOCK_4X6,
                LabelStockTypeSpecified = true,
                ImageType = ShippingDocumentImageType.ZPLII,
                ImageTypeSpecified = true,
                LabelFormatTypeSpecified = true
            };

            // When the "Print Return Label" option exists, PrintedLabelOrigin is left unset and no
            // origin lookup runs.
            if (!shipmentOptions.ContainsName("Print Return Label"))
            {
                spec.PrintedLabelOrigin = GetLabelPrintedByContactAndAddress();
            }

            return spec;
        }

        private ShippingDocumentSpecification GetShippingDocumentSpecification()
        {
            var spec = new ShippingDocumentSpecification();
            // Only the LABEL document type is requested, so no other shipping documents are asked
            // for.
            spec.ShippingDocumentTypes = new[] { RequestedShippingDocumentType.LABEL };
            return spec;
        }

        /// <summary>
        /// Entries are added in a fixed order: customer reference, PO number, invoice number,
        /// shipment integrity, department number. Each value comes from GetFieldValue using the
        /// field named by the matching account property. A null result becomes empty, and empty or
        /// whitespace-only values add no entry, so the list may be empty but is never null.
        /// </summary>
        private IEnumerable<CustomerReference> GetCustomerReferenceList()
        {
            var refs = new List<CustomerReference>();

            var refCR = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.FwsReferenceCR) ?? string.Empty;
            if (!string.IsNullOrWhiteSpace(refCR))
            {
                refs.Add(new CustomerReference
                {
                    CustomerReferenceType = CustomerReferenceType.CUSTOMER_REFERENCE,
                    CustomerReferenceTypeSpecified = true,
                    Value = refCR
                });
            }

            var refPO = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.FwsReferencePO) ?? string.Empty;
            if (!string.IsNullOrWhiteSpace(refPO))
            {
                refs.Add(new CustomerReference
                {
                    CustomerReferenceType = CustomerReferenceType.P_O_NUMBER,
                    CustomerReferenceTypeSpecified = true,
                    Value = refPO
                });
            }

            var refIN = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.FwsReferenceIN) ?? string.Empty;
            if (!string.IsNullOrWhiteSpace(refIN))
            {
                refs.Add(new CustomerReference
                {
                    CustomerReferenceType = CustomerReferenceType.INVOICE_NUMBER,
                    CustomerReferenceTypeSpecified = true,
                    Value = refIN
                });
            }

            var refSI = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.FwsReferenceSI) ?? string.Empty;
            if (!string.IsNullOrWhiteSpace(refSI))
            {
                refs.Add(new CustomerReference
                {
                    CustomerReferenceType = CustomerReferenceType.SHIPMENT_INTEGRITY,
                    CustomerReferenceTypeSpecified = true,
                    Value = refSI
                });
            }

            // The department value is read first because a filled ATO option below replaces it
            // entirely, not just appends to it.
            var refDT = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.FwsReferenceDT) ?? string.Empty;

            var atoParameter = shipmentOptions.FindByName("Australian Tax Office (ATO)");
            // The ATO option counts only when its ThirdValue has visible text. Spaces are stripped
            // and "ARN" is prefixed if missing. For example, " 12 345" becomes "ARN12345". Because
            // the prefix check ignores case, "arn123" is kept as "arn123" rather than getting a
            // second prefix. Only space characters are removed, so tabs stay.
            if (atoParameter != null && !string.IsNullOrWhiteSpace(atoParameter.ThirdValue))
            {
                refDT = atoParameter.ThirdValue.Replace(" ", string.Empty);
                if (!refDT.StartsWith("ARN", StringComparison.InvariantCultureIgnoreCase))
                {
                    refDT = "ARN" + refDT;
                }
            }

            // Without a usable ATO value and with a blank mapped field, no department reference is
            // sent.
            if (!string.IsNullOrWhiteSpace(refDT))
            {
                refs.Add(new CustomerReference
                {
                    CustomerReferenceType = CustomerReferenceType.DEPARTMENT_NUMBER,
                    CustomerReferenceTypeSpecified = true,
                    Value = refDT
                });
            }

            return refs;
        }
    }
}
