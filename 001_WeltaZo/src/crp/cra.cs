/*
 * Fills in the freight part of a ship request. hp takes a ProcessShipmentRequest that already has
 * a shipper, a document specification and package line items, and adds the freight detail, line
 * items, the package line item, hazardous-material contacts, liability coverage, billing address,
 * shipping document types and special services. It reads state held by the base class: shipment,
 * package, freightUnit, accountProperties, accessorials and currentHandlingUnit. It relies on
 * three helpers: GetTotalHandlingUnits, which stops the build when the count is missing, and two
 * string mappers that turn freight class and packaging text into proxy enum values. Special
 * services collect in a local list and are written back only at the very end of hp.
 */
namespace crp
{
    using Shipment = WeltaZo.Core.Shipment;
    using Address = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address;
    using CountryIsoType = WeltaZo.Integration.DataObjects.Rating.CountryIsoType;

    using at;
    using clh;
    using cmb;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
    using WeltaZo.Core;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Exceptions;

    /// <summary>
    /// Holds no fields of its own. Everything hp reads besides the request comes from members set
    /// by the base constructor, so this class only works on an instance built through that
    /// constructor.
    /// </summary>
    internal class cra : crp.FxfShipRequestBuilderBase
    {
        /// <summary>
        /// Passes every argument to the base class unchanged and adds no logic. currentHandlingUnit
        /// matters later, because hp sends freight line items only when it equals 1.
        /// </summary>
        public cra(WeltaZo.Integration.Managers.Site site, cwp.FdxCredential fwsCredentials, FxfAccountProperties accountProperties, clw service, Shipment shipment, Package package, App.Shipping.Support.ShipmentReferenceLookup accessorials, FreightUnit freightUnit, int currentHandlingUnit) : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit)
        {
        }

        /// <summary>
        /// Changes the request in place and returns nothing. Steps that read earlier results must
        /// keep their order: the billing contact is first set to the shipper and may be replaced
        /// later, and the special-service list is assigned back only on the last line.
        /// </summary>
        public override void hp(ProcessShipmentRequest request)
        {
            // A new FreightShipmentDetail replaces whatever the request held before, so any
            // freight detail the caller set up front is discarded.
            request.RequestedShipment.FreightShipmentDetail = new FreightShipmentDetail();

            // These two null guards let the List constructor below copy the existing service
            // types. That constructor throws on a null collection, and the guards also keep
            // services added earlier by other code.
            if (request.RequestedShipment.SpecialServicesRequested == null)
            {
                request.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();
            }
            if (request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes == null)
            {
                request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = new string[0];
            }

            // Every service added in this method goes into this copy. It reaches the request only
            // when assigned back at the end of hp, so any addition placed after that assignment
            // would be lost.
            List<string> specialServices = new List<string>(request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes);
            request.RequestedShipment.FreightShipmentDetail.FedExFreightAccountNumber = accountProperties.FwsAccountNumber;
            // This is the default billing party, the shipper's own contact and address objects.
            // The "Billing Options" block further down replaces it when the shipment has a BillTo
            // reference address.
            request.RequestedShipment.FreightShipmentDetail.FedExFreightBillingContactAndAddress = new ContactAndAddress
            {
                Contact = request.RequestedShipment.Shipper.Contact,
                Address = request.RequestedShipment.Shipper.Address
            };
            // Prepaid values are set first and overwritten only for collect terms. The check below
            // is an exact, case-sensitive match on "C" or "COLLECT", so "collect" or "c" stays as
            // shipper with non-recourse terms.
            request.RequestedShipment.FreightShipmentDetail.Role = FreightShipmentRoleType.SHIPPER;
            request.RequestedShipment.FreightShipmentDetail.RoleSpecified = true;
            request.RequestedShipment.FreightShipmentDetail.CollectTermsType = FreightCollectTermsType.NON_RECOURSE_SHIPPER_SIGNED;
            request.RequestedShipment.FreightShipmentDetail.CollectTermsTypeSpecified = true;
            if ((shipment.ShipmentInfo.FreightDetail.FreightTerms == "C") || (shipment.ShipmentInfo.FreightDetail.FreightTerms == "COLLECT"))
            {
                request.RequestedShipment.FreightShipmentDetail.Role = FreightShipmentRoleType.CONSIGNEE;
                request.RequestedShipment.FreightShipmentDetail.CollectTermsType = FreightCollectTermsType.STANDARD;
            }

            // Uses this.package instead of plain package. The local variable named package,
            // declared further down, is in scope for the whole method body, so the unqualified
            // name would refer to that local and not compile here. These values are not rounded,
            // unlike the ceiling-rounded dimensions on the package line item.
            request.RequestedShipment.FreightShipmentDetail.ShipmentDimensions = new Dimensions();
            request.RequestedShipment.FreightShipmentDetail.ShipmentDimensions.Length = this.package.Length.ToString();
            request.RequestedShipment.FreightShipmentDetail.ShipmentDimensions.Width = this.package.Width.ToString();
            request.RequestedShipment.FreightShipmentDetail.ShipmentDimensions.Height = this.package.Height.ToString();
            request.RequestedShipment.FreightShipmentDetail.ShipmentDimensions.Units = GetLinearUnits();
            request.RequestedShipment.DeliveryInstructions = shipment.ShipmentInfo.FreightDetail.DeliveryInstructions;
            // Throws a CarrierModuleException before any line item is built if the shipment has no
            // total handling units.
            request.RequestedShipment.FreightShipmentDetail.TotalHandlingUnits = GetTotalHandlingUnits().ToString();
            List<PrintedReference> references = new List<PrintedReference>();
            // The bill of lading reference is always added, even when BOLNumber is empty. Shipper
            // and consignee references are added only when they contain non-whitespace text.
            references.Add(new PrintedReference { Type = PrintedReferenceType.BILL_OF_LADING, TypeSpecified = true, Value = shipment.ShipmentInfo.FreightDetail.BOLNumber });
            if (!string.IsNullOrWhiteSpace(shipment.ShipmentInfo.FreightDetail.ShipperReference))
            {
                references.Add(new PrintedReference { Type = PrintedReferenceType.SHIPPER_ID_NUMBER, TypeSpecified = true, Value = shipment.ShipmentInfo.FreightDetail.ShipperReference });
            }
            if (!string.IsNullOrWhiteSpace(shipment.ShipmentInfo.FreightDetail.ConsigneeReference))
            {
                references.Add(new PrintedReference { Type = PrintedReferenceType.CONSIGNEE_ID_NUMBER, TypeSpecified = true, Value = shipment.ShipmentInfo.FreightDetail.ConsigneeReference });
            }

            request.RequestedShipment.FreightShipmentDetail.PrintedReferences = references.ToArray();

            // Case-insensitive match, so "bolitemreference" also turns on per-item purchase order
            // numbers.
            bool useItemRefAsPO = string.Compare(accountProperties.ShipmentReferencePO, "BolItemReference", true) == 0;

            var lineItems = new List<FreightShipmentLineItem>();
            var impLineItems = new List<FreightShipmentLineItem>();
            // Records which UnitIds have already had a line item marked with HandlingUnits = "1",
            // so each unit is counted once across all its items.
            var impUnitsToCount = new List<string>();
            // Sorting by UnitId and then by weight, heaviest first, decides which item carries the
            // handling-unit count. For items A/10, A/30 and B/5 the order is A/30, A/10, B/5: A/30
            // and B/5 get HandlingUnits "1", and A/10 gets none.
            foreach (var freightItem in shipment.ShipmentInfo.FreightDetail.FreightItems.OrderBy(x => x.UnitId).ThenByDescending(x => x.Weight).ToArray())
            {
                // Null items are skipped before an Id is given out. Because Id is lineItems.Count,
                // taken before the item is added, the ids stay contiguous ("0", "1", "2", ...) and
                // match list positions.
                if (freightItem != null)
                {
                    // Unknown or null packaging text falls back to OTHER, and an unknown freight
                    // class falls back to CLASS_050. For example, class "77.50" does not match
                    // "77.5" and is sent as class 50.
                    PhysicalPackagingType? uom = GetFxfPackageUOMType(freightItem.HandlingUnitsUOM);
                    FreightClassType? nmfcClass = GetFxfClassType(freightItem.FreightClass);

                    // HazardousMaterials always holds the same value. Only
                    // HazardousMaterialsSpecified follows the item's HazmatFlag, and the
                    // dangerous-goods check after the loop reads that flag.
                    var item = new FreightShipmentLineItem
                    {
                        Id = lineItems.Count.ToString(),
                        NmfcCode = freightItem.NmfcItem,
                        Pieces = freightItem.HandlingUnits.ToString(),
                        Weight = new Weight
                        {
                            Value = freightItem.Weight,
                            Units = GetWeightUnits()
                        },
                        Packaging = uom ?? PhysicalPackagingType.OTHER,
                        PackagingSpecified = true,
                        Description = freightItem.DescriptionOfGoods,
                        FreightClass = nmfcClass ?? FreightClassType.CLASS_050,
                        FreightClassSpecified = true,
                        ClassProvidedByCustomer = true,
                        ClassProvidedByCustomerSpecified = true,
                        HazardousMaterials = HazardousCommodityOptionType.HAZARDOUS_MATERIALS,
                        HazardousMaterialsSpecified = freightItem.HazmatFlag
                    };

                    // Only the first item seen for each UnitId, which is the heaviest under the
                    // sort above, gets HandlingUnits set. Later items of the same unit leave it
                    // unset.
                    if (!impUnitsToCount.Contains(freightItem.UnitId))
                    {
                        item.HandlingUnits = "1";
                        impUnitsToCount.Add(freightItem.UnitId);
                    }

                    if (useItemRefAsPO)
                    {
                        item.PurchaseOrderNumber = freightItem.ItemReference;
                    }

                    // Items whose UnitId matches freightUnit.UnitId describe the package being built. They
                    // are also kept in lineItems, so they appear in both lists.
                    if (freightItem.UnitId == freightUnit.UnitId)
                    {
                        impLineItems.Add(item);
                    }
                    lineItems.Add(item);
                }
            }

            // Without per-item references, only the first line item gets a purchase order number.
            // It comes from the field named by ShipmentReferencePO and falls back to the shipper
            // reference when that value is blank or whitespace. If there are no line items,
            // nothing is set.
            if (!useItemRefAsPO)
            {
                var firstItem = lineItems.FirstOrDefault();
                if (firstItem != null)
                {
                    firstItem.PurchaseOrderNumber = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, this.package, accountProperties.ShipmentReferencePO);
                    if (string.IsNullOrWhiteSpace(firstItem.PurchaseOrderNumber))
                    {
                        firstItem.PurchaseOrderNumber = shipment.ShipmentInfo.FreightDetail.ShipperReference;
                    }
                }
            }


            // Line items go on the shipment detail only when currentHandlingUnit equals 1. For any other value, no
            // freight line items are sent, although the package below still lists its item ids.
            if (currentHandlingUnit == 1)
            {
                request.RequestedShipment.FreightShipmentDetail.LineItems = lineItems.ToArray();
            }

            // RequestedPackageLineItems is dereferenced without a null check, so it must already
            // exist. Only the first package line item is filled; others are left as they are.
            RequestedPackageLineItem package = request.RequestedShipment.RequestedPackageLineItems.FirstOrDefault();
            // The package weight is the sum of the matching unit's item weights, so it is 0 if no
            // item matched freightUnit.UnitId. Dimensions are rounded up before the integer
            // conversion: 40.2 becomes "41". Unknown unit packaging falls back to PIECE here, not
            // OTHER as on the line items.
            if (package != null)
            {
                package.Weight = new Weight
                {
                    Value = impLineItems.Sum(x => x.Weight.Value),
                    Units = GetWeightUnits(freightUnit.WeightUOM)
                };
                package.PhysicalPackaging = GetFxfPackageUOMType(freightUnit.UnitUOM) ?? PhysicalPackagingType.PIECE;
                package.Dimensions = new Dimensions
                {
                    Length = Convert.ToInt32(Math.Ceiling(freightUnit.DimLength)).ToString(),
                    Width = Convert.ToInt32(Math.Ceiling(freightUnit.DimWidth)).ToString(),
                    Height = Convert.ToInt32(Math.Ceiling(freightUnit.DimHeight)).ToString(),
                    Units = GetLinearUnits(freightUnit.DimUOM)
                };
                package.PhysicalPackagingSpecified = true;
                package.AssociatedFreightLineItems = impLineItems
                    .Select(x => new AssociatedFreightLineItemDetail()
                    {
                        Id = x.Id
                    }).ToArray();
            }

            // Checks every line item, not just those of the current unit. Any hazmat item in the
            // shipment therefore adds DANGEROUS_GOODS and the hazmat contact details to this
            // request.
            if (lineItems.Any(x => x.HazardousMaterialsSpecified))
            {
                specialServices.Add(ShipmentSpecialServiceType.DANGEROUS_GOODS.ToString());
                request.RequestedShipment.FreightShipmentDetail.HazardousMaterialsEmergencyContactNumber = shipment.ShipmentInfo.FreightDetail.HazmatPhone;
                request.RequestedShipment.FreightShipmentDetail.HazardousMaterialsOfferor = shipment.ShipmentInfo.FreightDetail.HazmatContact;
            }

            // If the accessorial exists, coverage is always sent with an amount and currency. The
            // coverage type is set only for option "01" (NEW) or "02" (USED_OR_RECONDITIONED),
            // compared case-insensitively; any other option leaves CoverageTypeSpecified false.
            var liabilityCoverage = accessorials.FindByName("Liability Coverage");
            if (liabilityCoverage != null)
            {
                request.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail = new LiabilityCoverageDetail
                {
                    CoverageAmount = new Money
                    {
                        Amount = App.Shipping.Support.ShipmentHelpers.ft(liabilityCoverage.Amount),
                        Currency = GetCurrencyCode()
                    }
                };
                if (string.Compare(liabilityCoverage.OptionValue, "01", true) == 0)
                {
                    request.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageType = LiabilityCoverageType.NEW;
                    request.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageTypeSpecified = true;
                }
                if (string.Compare(liabilityCoverage.OptionValue, "02", true) == 0)
                {
                    request.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageType = LiabilityCoverageType.USED_OR_RECONDITIONED;
                    request.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageTypeSpecified = true;
                }
            }

            // The accessorial only switches this override on. The address itself is the first
            // BillTo reference address, and if none exists, the shipper billing contact set
            // earlier stays in place.
            if (accessorials.FindByName("Billing Options") != null)
            {
                // ReferenceAddresses is enumerated without a null check, so it must be non-null
                // whenever the "Billing Options" accessorial is present.
                var billAddress = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.BillTo);
                if (billAddress != null)
                {
                    request.RequestedShipment.FreightShipmentDetail.FedExFreightBillingContactAndAddress = new ContactAndAddress
                    {
                        Contact = new Contact
                        {
                            CompanyName = billAddress.CompanyName,
                            PersonName = billAddress.ContactName,
                            PhoneNumber = billAddress.PhoneNumber,
                            EMailAddress = billAddress.EmailAddress
                        },
                        Address = new Address
                        {
                            StreetLines = GetAddressLines(new[] { billAddress.AddressLine1, billAddress.AddressLine2, billAddress.AddressLine3 }),
                            City = billAddress.City,
                            StateOrProvinceCode = billAddress.State,
                            PostalCode = billAddress.PostalCode,
                            CountryCode = RatingLookups.CountryLookup.ResolveCountry(billAddress.CountryName, CountryIsoType.NumericIso).IsoAlpha2
                        }
                    };
                }
            }

            // The discount is always sent explicitly as zero, with its Specified flag on. It is
            // never left out.
            request.RequestedShipment.FreightShipmentDetail.ClientDiscountPercent = 0M;
            request.RequestedShipment.FreightShipmentDetail.ClientDiscountPercentSpecified = true;

            // ShippingDocumentSpecification is dereferenced without a check, so it must already
            // exist. Existing document types are kept and the bill of lading type is added to
            // them.
            List<RequestedShippingDocumentType> rsdTypes = ToSafeList<RequestedShippingDocumentType>(request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes);
            // An accessorial takes priority over the account default. If the accessorial is
            // present with an option other than "F" or "V", no bill of lading type is added, and
            // the account setting is not consulted.
            var bOLFormat = accessorials.FindByName("Bill of Lading Format");
            if (bOLFormat != null)
            {
                if (string.Compare(bOLFormat.OptionValue, "F", true) == 0)
                {
                    rsdTypes.Add(RequestedShippingDocumentType.FEDEX_FREIGHT_STRAIGHT_BILL_OF_LADING);
                }
                if (string.Compare(bOLFormat.OptionValue, "V", true) == 0)
                {
                    rsdTypes.Add(RequestedShippingDocumentType.VICS_BILL_OF_LADING);
                }
            }
            else
            {
                // The account default is used only when no "Bill of Lading Format" accessorial
                // exists. Formats other than Straight or Vics add no document type.
                if (accountProperties.BOLFormat == FxfBOLFormat.Straight)
                {
                    rsdTypes.Add(RequestedShippingDocumentType.FEDEX_FREIGHT_STRAIGHT_BILL_OF_LADING);
                }
                if (accountProperties.BOLFormat == FxfBOLFormat.Vics)
                {
                    rsdTypes.Add(RequestedShippingDocumentType.VICS_BILL_OF_LADING);
                }
            }
            // Assigned here so the document list is complete before the bill of lading format
            // detail below is attached.
            request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes = rsdTypes.ToArray();

            // Each accessorial name maps to one special-service type. Some service types have two
            // accepted spellings, such as "Lift Gate At Delivery" and "Liftgate Delivery", and
            // either spelling adds the same value.
            if (accessorials.ContainsName("Lift Gate At Delivery"))
            {
                specialServices.Add(ShipmentSpecialServiceType.LIFTGATE_DELIVERY.ToString());
            }

            if (accessorials.ContainsName("Lift Gate At Pickup"))
            {
                specialServices.Add(ShipmentSpecialServiceType.LIFTGATE_PICKUP.ToString());
            }

            if (accessorials.ContainsName("Liftgate Delivery"))
            {
                specialServices.Add(ShipmentSpecialServiceType.LIFTGATE_DELIVERY.ToString());
            }

            if (accessorials.ContainsName("Liftgate Pickup"))
            {
                specialServices.Add(ShipmentSpecialServiceType.LIFTGATE_PICKUP.ToString());
            }

            if (accessorials.ContainsName("Limited Access Delivery"))
            {
                specialServices.Add(ShipmentSpecialServiceType.LIMITED_ACCESS_DELIVERY.ToString());
            }

            if (accessorials.ContainsName("Limited Access Pickup"))
            {
                specialServices.Add(ShipmentSpecialServiceType.LIMITED_ACCESS_PICKUP.ToString());
            }

            if (accessorials.ContainsName("Poison"))
            {
                specialServices.Add(ShipmentSpecialServiceType.POISON.ToString());
            }

            // Both the oversize wording and the plain "Extreme Length" name map to EXTREME_LENGTH.
            if (accessorials.ContainsName("Oversize And/Or Extreme Length"))
            {
                specialServices.Add(ShipmentSpecialServiceType.EXTREME_LENGTH.ToString());
            }

            if (accessorials.ContainsName("Extreme Length"))
            {
                specialServices.Add(ShipmentSpecialServiceType.EXTREME_LENGTH.ToString());
            }

            if (accessorials.ContainsName("Top Load Only"))
            {
                specialServices.Add(ShipmentSpecialServiceType.TOP_LOAD.ToString());
            }

            if (accessorials.ContainsName("Freezable Protection"))
            {
                specialServices.Add(ShipmentSpecialServiceType.PROTECTION_FROM_FREEZING.ToString());
            }

            if (accessorials.ContainsName("Do Not Stack Pallets"))
            {
                specialServices.Add(ShipmentSpecialServiceType.DO_NOT_STACK_PALLETS.ToString());
            }

            if (accessorials.ContainsName("Do Not Break Down Pallet"))
            {
                specialServices.Add(ShipmentSpecialServiceType.DO_NOT_BREAK_DOWN_PALLETS.ToString());
            }

            if (accessorials.ContainsName("Call Before Delivery"))
            {
                specialServices.Add(ShipmentSpecialServiceType.CALL_BEFORE_DELIVERY.ToString());
            }

            // The bill of lading output is fixed: a PDF on letter paper, returned in the response.
            // It does not change with the straight or VICS choice made above.
            request.RequestedShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail = new FreightBillOfLadingDetail
            {
                Format = new ShippingDocumentFormat
                {
                    ImageType = ShippingDocumentImageType.PDF,
                    ImageTypeSpecified = true,
                    Dispositions = new ShippingDocumentDispositionDetail[]
                    {
                        new ShippingDocumentDispositionDetail
                        {
                            DispositionType = ShippingDocumentDispositionType.RETURNED
                        },
                    },
                    StockType = ShippingDocumentStockType.PAPER_LETTER,
                    StockTypeSpecified = true
                },
            };

            // Writes back the copied list with every service added above, including any types the
            // request had before hp ran.
            request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = specialServices.ToArray();
        }

        /// <summary>
        /// Zero counts as a valid value and is returned. Only a missing value fails, with an
        /// exception that aborts hp at the point where the total is written.
        /// </summary>
        protected int GetTotalHandlingUnits()
        {
            if (shipment.ShipmentInfo.FreightDetail.TotalHandlingUnits.HasValue)
            {
                return shipment.ShipmentInfo.FreightDetail.TotalHandlingUnits.Value;
            }

            throw new
                CarrierModuleException("Total Handling Units are required for FedEx Freight Shipments.");
        }

        /// <summary>
        /// Needs an exact, case-sensitive string match with no trimming, so "50" maps to CLASS_050
        /// but "50.0" or " 50" returns null. Null input also returns null. hp turns null into
        /// CLASS_050.
        /// </summary>
        public FreightClassType? GetFxfClassType(string value)
        {
            if (value == "50")
                return FreightClassType.CLASS_050;
            if (value == "55")
                return FreightClassType.CLASS_055;
            if (value == "60")
                return FreightClassType.CLASS_060;
            if (value == "65")
                return FreightClassType.CLASS_065;
            if (value == "70")
                return FreightClassType.CLASS_070;
            if (value == "77.5")
                return FreightClassType.CLASS_077_5;
            if (value == "85")
                return FreightClassType.CLASS_085;
            if (value == "92.5")
                return FreightClassType.CLASS_092_5;
            if (value == "100")
                return FreightClassType.CLASS_100;
            if (value == "110")
                return FreightClassType.CLASS_110;
            if (value == "125")
                return FreightClassType.CLASS_125;
            if (value == "150")
                return FreightClassType.CLASS_150;
            if (value == "175")
                return FreightClassType.CLASS_175;
            if (value == "200")
                return FreightClassType.CLASS_200;
            if (value == "250")
                return FreightClassType.CLASS_250;
            if (value == "300")
                return FreightClassType.CLASS_300;
            if (value == "400")
                return FreightClassType.CLASS_400;
            if (value == "500")
                return FreightClassType.CLASS_500;
            return null;
        }
        /// <summary>
        /// Matches case-insensitively against the enum name or its plural, so "pallets" and
        /// "Pallet" both give PALLET. OTHER is accepted only in its singular form. Null or
        /// unrecognized text returns null, and hp replaces that with OTHER for line items or PIECE
        /// for the package.
        /// </summary>
        public PhysicalPackagingType? GetFxfPackageUOMType(string value)
        {
            if (value == null)
                return null;
            if (value.Equals(PhysicalPackagingType.BAG.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("BAGS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.BAG;
            if (value.Equals(PhysicalPackagingType.BARREL.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("BARRELS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.BARREL;
            if (value.Equals(PhysicalPackagingType.BASKET.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("BASKETS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.BASKET;
            if (value.Equals(PhysicalPackagingType.BOX.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("BOXES", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.BOX;
            if (value.Equals(PhysicalPackagingType.BUCKET.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("BUCKETS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.BUCKET;
            if (value.Equals(PhysicalPackagingType.BUNDLE.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("BUNDLES", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.BUNDLE;
            if (value.Equals(PhysicalPackagingType.CARTON.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("CARTONS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.CARTON;
            if (value.Equals(PhysicalPackagingType.CASE.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("CASES", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.CASE;
            if (value.Equals(PhysicalPackagingType.CONTAINER.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("CONTAINERS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.CONTAINER;
            if (value.Equals(PhysicalPackagingType.CRATE.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("CRATES", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.CRATE;
            if (value.Equals(PhysicalPackagingType.CYLINDER.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("CYLINDERS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.CYLINDER;
            if (value.Equals(PhysicalPackagingType.DRUM.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("DRUMS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.DRUM;
            if (value.Equals(PhysicalPackagingType.ENVELOPE.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("ENVELOPES", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.ENVELOPE;
            if (value.Equals(PhysicalPackagingType.HAMPER.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("HAMPERS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.HAMPER;
            if (value.Equals(PhysicalPackagingType.PAIL.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("PAILS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.PAIL;
            if (value.Equals(PhysicalPackagingType.PALLET.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("PALLETS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.PALLET;
            if (value.Equals(PhysicalPackagingType.PIECE.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("PIECES", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.PIECE;
            if (value.Equals(PhysicalPackagingType.REEL.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("REELS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.REEL;
            if (value.Equals(PhysicalPackagingType.ROLL.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("ROLLS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.ROLL;
            if (value.Equals(PhysicalPackagingType.SKID.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("SKIDS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.SKID;
            if (value.Equals(PhysicalPackagingType.TANK.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("TANKS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.TANK;
            if (value.Equals(PhysicalPackagingType.TUBE.ToString(), StringComparison.InvariantCultureIgnoreCase)
                || value.Equals("TUBES", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.TUBE;
            // Last named check before the fallback. Text such as "OTHERS" matches nothing here and
            // returns null, which the callers then replace with their own default.
            if (value.Equals(PhysicalPackagingType.OTHER.ToString(), StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.OTHER;
            return null;
        }
    }
}
