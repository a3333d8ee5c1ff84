/*
 * Fills in the freight-specific parts of a FedEx Freight ship request that the base ship request
 * builder has already started. PopulateRequest reads the current shipment, package, freight unit
 * and accessorials held by the base class and writes freight shipment detail, printed references,
 * line items, piece details, special services, liability coverage, billing party and
 * bill-of-lading documents into the request. Special service types and shipping document types
 * that are already on the request are copied into lists first, extended during the method, and
 * written back near the end. The helper methods turn stored delivery, freight class and packaging
 * strings into the proxy's values, or throw when the total handling unit count is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Printing;
using WeltaZo.Integration.DataObjects.Tracking;
using ExtensionMethods;

namespace WeltaZo.Carriers.Fxf.Transaction.V21
{
    /// <summary>
    /// Adds no state of its own; everything it reads (site, account properties, shipment, package,
    /// accessorials, freight unit, handling unit number) comes from the base builder set up by the
    /// constructor.
    /// </summary>
    internal class FxfFreightShipRequestBuilder : FxfShipRequestBuilder
    {
        /// <summary>
        /// Passes every argument straight to the base builder; currentHandlingUnit decides later
        /// whether the full list of line items goes into this request.
        /// </summary>
        public FxfFreightShipRequestBuilder(ShipCommon.Site site, FxfAuth.FwsCredentials fwsCredentials, WeltaZo.Integration.DataObjects.Management.FxfAccountProperties accountProperties, FxfServices.ShipService service, WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, ShipCommon.AccessorialCollection accessorials, WeltaZo.Integration.DataObjects.Shipping.FreightUnit freightUnit, int currentHandlingUnit) : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit)
        {
        }

        /// <summary>
        /// Expects the base builder to have already set RequestedShipment, its Shipper,
        /// RequestedPackageLineItems and ShippingDocumentSpecification, since they are read or
        /// written here without null checks.
        /// </summary>
        public override void PopulateRequest(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request)
        {
            // Any freight detail already on the request is replaced, so everything freight-related
            // below starts from empty.
            request.RequestedShipment.FreightShipmentDetail = new FreightShipmentDetail();

            // Special services may already hold entries added earlier; the container is created
            // only when absent so those entries are kept.
            if (request.RequestedShipment.SpecialServicesRequested == null)
                request.RequestedShipment.SpecialServicesRequested = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentSpecialServicesRequested();

            if (request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes == null)
                request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = new string[0];
            // Copies the existing service types into a list so new ones can be appended; the list
            // is written back onto the request near the end of the method.
            var specialServices = new System.Collections.Generic.List<string>(request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes);
            request.RequestedShipment.FreightShipmentDetail.FedExFreightAccountNumber = AccountProperties.FwsAccountNumber;
            // The shipper's own contact and address are the default billing party; the Billing
            // Options accessorial further down may replace them with a third-party address.
            request.RequestedShipment.FreightShipmentDetail.FedExFreightBillingContactAndAddress = new ContactAndAddress()
            {
                Contact = request.RequestedShipment.Shipper.Contact,
                Address = request.RequestedShipment.Shipper.Address
            };
            // The paired Specified flags tell the proxy to send these value-type fields; without
            // them the values are left out of the request.
            request.RequestedShipment.FreightShipmentDetail.Role = FreightShipmentRoleType.SHIPPER;
            request.RequestedShipment.FreightShipmentDetail.RoleSpecified = true;
            request.RequestedShipment.FreightShipmentDetail.CollectTermsType = FreightCollectTermsType.NON_RECOURSE_SHIPPER_SIGNED;
            request.RequestedShipment.FreightShipmentDetail.CollectTermsTypeSpecified = true;
            // Only the exact, case-sensitive strings "C" and "COLLECT" switch to consignee billing
            // with standard collect terms; any other value, such as "c" or "Prepaid", keeps the
            // shipper role and non-recourse terms set above.
            if (this.CurrentShipment.ShipmentInfo.FreightDetail.FreightTerms == "C" || this.CurrentShipment.ShipmentInfo.FreightDetail.FreightTerms == "COLLECT")
            {
                request.RequestedShipment.FreightShipmentDetail.Role = FreightShipmentRoleType.CONSIGNEE;
                request.RequestedShipment.FreightShipmentDetail.CollectTermsType = FreightCollectTermsType.STANDARD;
            }
            // Shipment dimensions use the package's numbers as they are, with no rounding, unlike
            // the rounded piece dimensions set on the first package line item further down.
            request.RequestedShipment.FreightShipmentDetail.ShipmentDimensions = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Dimensions
            {
                Length = this.CurrentPackage.Length.ToString(),
                Width = this.CurrentPackage.Width.ToString(),
                Height = this.CurrentPackage.Height.ToString(),
                Units = this.GetDimensionUnits()
            };
            // An accessorial for a direct delivery level takes precedence over the shipment's
            // stored delivery instructions.
            request.RequestedShipment.DeliveryInstructions = this.GetDeliveryInstructions();
            // Throws a CarrierModuleException when the shipment has no total handling unit count,
            // which stops the rest of the request from being built.
            request.RequestedShipment.FreightShipmentDetail.TotalHandlingUnits = this.GetTotalHandlingUnits().ToString();
            // The bill of lading reference is always included, whatever BOLNumber holds; shipper
            // and consignee references are added only when they are not blank or whitespace.
            var printedReferences = new System.Collections.Generic.List<PrintedReference>()
            {
                new PrintedReference
                {
                    Type = PrintedReferenceType.BILL_OF_LADING,
                    TypeSpecified = true,
                    Value = this.CurrentShipment.ShipmentInfo.FreightDetail.BOLNumber
                }
            };
            if (!string.IsNullOrWhiteSpace(this.CurrentShipment.ShipmentInfo.FreightDetail.ShipperReference))
            {
                printedReferences.Add(new PrintedReference
                {
                    Type = PrintedReferenceType.SHIPPER_ID_NUMBER,
                    TypeSpecified = true,
                    Value = this.CurrentShipment.ShipmentInfo.FreightDetail.ShipperReference
                });
            }
            if (!string.IsNullOrWhiteSpace(this.CurrentShipment.ShipmentInfo.FreightDetail.ConsigneeReference))
            {
                printedReferences.Add(new PrintedReference
                {
                    Type = PrintedReferenceType.CONSIGNEE_ID_NUMBER,
                    TypeSpecified = true,
                    Value = this.CurrentShipment.ShipmentInfo.FreightDetail.ConsigneeReference
                });
            }
            request.RequestedShipment.FreightShipmentDetail.PrintedReferences = printedReferences.ToArray();
            // Case-insensitive match against the account setting; when true each line item carries
            // its own item reference as its purchase order number, otherwise only the first line
            // item gets a shipment-level reference below.
            var useFreightItemReferenceNumber = string.Compare(AccountProperties.ShipmentReferencePO, "BolItemReference", true) == 0;
            var allLineItems = new System.Collections.Generic.List<FreightShipmentLineItem>();
            var pkgLineItems = new System.Collections.Generic.List<FreightShipmentLineItem>();
            // Remembers which unit IDs already have a line item marked as starting a handling
            // unit.
            var handlingUnits = new System.Collections.Generic.List<string>();

            // Items are sorted by unit ID, then heaviest first, so items of one handling unit sit
            // together and the heaviest item of each unit is the one that gets HandlingUnits =
            // "1".
            var freightItms = this.CurrentShipment.ShipmentInfo.FreightDetail.FreightItems.OrderBy(x => x.UnitId)
                                                    .ThenByDescending(x => x.Weight).ToArray();
            for (var i = 0; i < this.CurrentShipment.ShipmentInfo.FreightDetail.FreightItems.Length; i++)
            {
                var itm = freightItms[i];
                if (itm == null)
                    continue;

                var packaging = this.GetPackagingType(itm.HandlingUnitsUOM);
                var freightClass = this.GetFreightClass(itm.FreightClass);

                var lineItm = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.FreightShipmentLineItem
                {
                    Id = i.ToString(),
                    NmfcCode = itm.NmfcItem,
                    Packaging = packaging.GetValueOrDefault(PhysicalPackagingType.OTHER),
                    PackagingSpecified = true,
                    FreightClass = freightClass.GetValueOrDefault(),
                    FreightClassSpecified = true,
                    Pieces = itm.HandlingUnits.ToString(),
                    Weight = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Weight
                    {
                        Units = this.GetWeightUnits(),
                        Value = itm.Weight
                    },
                    ClassProvidedByCustomer = true,
                    ClassProvidedByCustomerSpecified = true,
                    Description = itm.DescriptionOfGoods,
                    HazardousMaterials = HazardousCommodityOptionType.HAZARDOUS_MATERIALS,
                    HazardousMaterialsSpecified = itm.HazmatFlag
                };
                // Example: sorted items unit "A" 300, unit "A" 100, unit "B" 200 get Ids 0, 1 and
                // 2, and only Ids 0 and 2 get HandlingUnits = "1", so each unit ID counts once.
                if (!handlingUnits.Contains(itm.UnitId))
                {
                    lineItm.HandlingUnits = "1";
                    handlingUnits.Add(itm.UnitId);
                }
                if (useFreightItemReferenceNumber)
                    lineItm.PurchaseOrderNumber = itm.ItemReference;

                // Line items whose unit ID equals the current freight unit's ID are collected
                // separately to build the weight and links of this request's package piece.
                if (itm.UnitId == this.CurrentFreightUnit.UnitId)
                {
                    pkgLineItems.Add(lineItm);
                }
                allLineItems.Add(lineItm);
            }
            // Without per-item references, one shipment-level reference taken from the configured
            // reference field is placed on the first line item, falling back to the shipper
            // reference when it comes back blank.
            if (!useFreightItemReferenceNumber)
            {
                var first = allLineItems.FirstOrDefault();
                if (first != null)
                {
                    first.PurchaseOrderNumber = ShipCommon.ShipmentHelper.GetReference(this.CurrentShipment.ShipmentInfo, this.CurrentPackage, AccountProperties.ShipmentReferencePO);
                    if (string.IsNullOrWhiteSpace(first.PurchaseOrderNumber)) first.PurchaseOrderNumber = this.CurrentShipment.ShipmentInfo.FreightDetail.ShipperReference;
                }
            }

            // The full list of line items is attached only on the request for handling unit 1;
            // requests for later handling units carry only their own piece details.
            if (this.CurrentHandlingUnit == 1)
            {
                request.RequestedShipment.FreightShipmentDetail.LineItems = allLineItems.ToArray();
            }
            // Only the first requested package line item is changed, and nothing happens when the
            // base builder supplied none.
            var firstPiece = request.RequestedShipment.RequestedPackageLineItems.FirstOrDefault();
            if (firstPiece != null)
            {
                // Example: with current unit "A" holding items of 300 and 100, the piece weight is
                // 400, in the units given by the freight unit's weight UOM rather than the default
                // units used on the line items.
                firstPiece.Weight = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Weight
                {
                    Value = pkgLineItems.Sum(x => x.Weight.Value),
                    Units = this.GetWeightUnits(this.CurrentFreightUnit.WeightUOM)
                };
                // Unlike the line items, which fall back to OTHER, the piece falls back to PIECE
                // when the unit's packaging string is not recognised.
                var packaging = this.GetPackagingType(this.CurrentFreightUnit.UnitUOM);
                if (!packaging.HasValue)
                    packaging = PhysicalPackagingType.PIECE;
                firstPiece.PhysicalPackaging = packaging.Value;
                // Each dimension is rounded up to a whole number before conversion, so 40.2
                // becomes "41" and 40.0 stays "40".
                firstPiece.Dimensions = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Dimensions()
                {
                    Height = Convert.ToInt32(Math.Ceiling(this.CurrentFreightUnit.DimHeight)).ToString(),
                    Width = Convert.ToInt32(Math.Ceiling(this.CurrentFreightUnit.DimWidth)).ToString(),
                    Length = Convert.ToInt32(Math.Ceiling(this.CurrentFreightUnit.DimLength)).ToString(),
                    Units = this.GetDimensionUnits(this.CurrentFreightUnit.DimUOM)
                };
                firstPiece.PhysicalPackagingSpecified = true;

                // Links the piece to its line items through the Ids assigned in the loop; an empty
                // array results when no item matches the current unit.
                firstPiece.AssociatedFreightLineItems = pkgLineItems.Select(x => new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.AssociatedFreightLineItemDetail()
                {
                    Id = x.Id
                }).ToArray();
            }

            // The dangerous goods service and the hazmat emergency phone and offeror are added
            // only when at least one line item had its hazmat flag set.
            if (allLineItems.Any(x => x.HazardousMaterialsSpecified))
            {
                specialServices.Add(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentSpecialServiceType.DANGEROUS_GOODS.ToString());
                request.RequestedShipment.FreightShipmentDetail.HazardousMaterialsEmergencyContactNumber = this.CurrentShipment.ShipmentInfo.FreightDetail.HazmatPhone;
                request.RequestedShipment.FreightShipmentDetail.HazardousMaterialsOfferor = this.CurrentShipment.ShipmentInfo.FreightDetail.HazmatContact;
            }
            // The coverage amount comes from the accessorial's value in the shipment's currency;
            // codes "01" and "02" (case-insensitive) pick new or used/reconditioned, and any other
            // code leaves the coverage type unspecified.
            var liabilityAcc = this.Accessorials.Find("Liability Coverage");
            if (liabilityAcc != null)
            {
                request.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.LiabilityCoverageDetail()
                {
                    CoverageAmount = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Money()
                    {
                        Amount = ShipCommon.ShipmentHelper.ToDecimal(liabilityAcc.Value),
                        Currency = this.GetCurrency()
                    }
                };
                if (string.Compare(liabilityAcc.Code, "01", true) == 0)
                {
                    request.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageType = LiabilityCoverageType.NEW;
                    request.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageTypeSpecified = true;
                }
                if (string.Compare(liabilityAcc.Code, "02", true) == 0)
                {
                    request.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageType = LiabilityCoverageType.USED_OR_RECONDITIONED;
                    request.RequestedShipment.FreightShipmentDetail.LiabilityCoverageDetail.CoverageTypeSpecified = true;
                }
            }
            // Requesting Billing Options sends billing to the first third-party reference address;
            // if the shipment has none, the shipper billing set earlier stays in place.
            if (this.Accessorials.Find("Billing Options") != null)
            {
                var billToAddr = this.CurrentShipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType.Equals(WeltaZo.Integration.DataObjects.Shipping.AddressType.ThirdParty));
                if (billToAddr != null)
                {
                    request.RequestedShipment.FreightShipmentDetail.FedExFreightBillingContactAndAddress = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ContactAndAddress()
                    {
                        Contact = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Contact()
                        {
                            CompanyName = billToAddr.CompanyName,
                            PersonName = billToAddr.ContactName,
                            PhoneNumber = billToAddr.PhoneNumber,
                            EMailAddress = billToAddr.EmailAddress
                        },
                        Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address()
                        {
                            StreetLines = this.BuildStreetLines(new[] { billToAddr.AddressLine1, billToAddr.AddressLine2, billToAddr.AddressLine3 }),
                            City = billToAddr.City,
                            StateOrProvinceCode = billToAddr.State,
                            PostalCode = billToAddr.PostalCode,
                            CountryCode = billToAddr.CountryName.ConvertToCountry(CountryIsoType.Alpha2).IsoAlpha2
                        }
                    };
                }
            }
            // A zero client discount percentage is always sent and marked as specified.
            request.RequestedShipment.FreightShipmentDetail.ClientDiscountPercent = decimal.Zero;
            request.RequestedShipment.FreightShipmentDetail.ClientDiscountPercentSpecified = true;
            // Two accessorial names can lead to the same service type (for example both lift gate
            // delivery names); each requested name appends its own entry to the list.
            if (this.Accessorials.IsRequested("Lift Gate At Delivery"))
                specialServices.Add(ShipmentSpecialServiceType.LIFTGATE_DELIVERY.ToString());
            if (this.Accessorials.IsRequested("Lift Gate At Pickup"))
                specialServices.Add(ShipmentSpecialServiceType.LIFTGATE_PICKUP.ToString());
            if (this.Accessorials.IsRequested("Liftgate Delivery"))
                specialServices.Add(ShipmentSpecialServiceType.LIFTGATE_DELIVERY.ToString());
            if (this.Accessorials.IsRequested("Liftgate Pickup"))
                specialServices.Add(ShipmentSpecialServiceType.LIFTGATE_PICKUP.ToString());
            if (this.Accessorials.IsRequested("Limited Access Delivery"))
                specialServices.Add(ShipmentSpecialServiceType.LIMITED_ACCESS_DELIVERY.ToString());
            if (this.Accessorials.IsRequested("Limited Access Pickup"))
                specialServices.Add(ShipmentSpecialServiceType.LIMITED_ACCESS_PICKUP.ToString());
            if (this.Accessorials.IsRequested("Poison"))
                specialServices.Add(ShipmentSpecialServiceType.POISON.ToString());
            if (this.Accessorials.IsRequested("Oversize And/Or Extreme Length"))
                specialServices.Add(ShipmentSpecialServiceType.EXTREME_LENGTH.ToString());
            if (this.Accessorials.IsRequested("Extreme Length"))
                specialServices.Add(ShipmentSpecialServiceType.EXTREME_LENGTH.ToString());
            if (this.Accessorials.IsRequested("Top Load Only"))
                specialServices.Add(ShipmentSpecialServiceType.TOP_LOAD.ToString());
            if (this.Accessorials.IsRequested("Freezable Protection"))
                specialServices.Add(ShipmentSpecialServiceType.PROTECTION_FROM_FREEZING.ToString());
            if (this.Accessorials.IsRequested("Do Not Stack Pallets"))
                specialServices.Add(ShipmentSpecialServiceType.DO_NOT_STACK_PALLETS.ToString());
            if (this.Accessorials.IsRequested("Do Not Break Down Pallet"))
                specialServices.Add(ShipmentSpecialServiceType.DO_NOT_BREAK_DOWN_PALLETS.ToString());
            if (this.Accessorials.IsRequested("Call Before Delivery"))
                specialServices.Add(ShipmentSpecialServiceType.CALL_BEFORE_DELIVERY.ToString());

            // The freight bill of lading is asked for as a PDF on letter-size paper with a
            // RETURNED disposition, replacing any bill-of-lading detail already set.
            request.RequestedShipment.ShippingDocumentSpecification.FreightBillOfLadingDetail = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.FreightBillOfLadingDetail()
            {
                Format = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentFormat()
                {
                    ImageType = ShippingDocumentImageType.PDF,
                    ImageTypeSpecified = true,
                    Dispositions = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentDispositionDetail[] {
                        new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentDispositionDetail()
                        {
                            DispositionType = ShippingDocumentDispositionType.RETURNED
                        }
                    },
                    StockType = ShippingDocumentStockType.PAPER_LETTER,
                    StockTypeSpecified = true
                }
            };
            // Starts from any document types already requested so bill-of-lading types are
            // appended rather than replacing them.
            var requestedBols = this.ToMutableList(request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes);
            var bolFormatAcc = this.Accessorials.Find("Bill of Lading Format");
            // A Bill of Lading Format accessorial overrides the account's BOL format: code "F"
            // adds the FedEx Freight straight bill of lading, "V" adds the VICS bill, and any
            // other code adds neither; the account setting is read only when the accessorial is
            // absent.
            if (bolFormatAcc != null)
            {
                if (string.Compare(bolFormatAcc.Code, "F", true) == 0)
                {
                    requestedBols.Add(RequestedShippingDocumentType.FEDEX_FREIGHT_STRAIGHT_BILL_OF_LADING);
                }
                if (string.Compare(bolFormatAcc.Code, "V", true) == 0)
                {
                    requestedBols.Add(RequestedShippingDocumentType.VICS_BILL_OF_LADING);
                }
            }
            else
            {
                if (AccountProperties.BOLFormat == FxfBOLFormat.Standard)
                {
                    requestedBols.Add(RequestedShippingDocumentType.FEDEX_FREIGHT_STRAIGHT_BILL_OF_LADING);
                }
                if (AccountProperties.BOLFormat == FxfBOLFormat.VICS)
                {
                    requestedBols.Add(RequestedShippingDocumentType.VICS_BILL_OF_LADING);
                }
            }
            // The lists built above are written back here, so every document type and special
            // service added earlier in the method is included.
            request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes = requestedBols.ToArray();
            request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = specialServices.ToArray();
            // Adds up the weights of every freight unit in the shipment, not only the current one,
            // but labels the total with the current unit's weight UOM; a total of zero or less
            // leaves PalletWeight unset.
            var palletWeights = this.CurrentShipment.ShipmentInfo.FreightDetail.FreightUnits.Sum(x => x.Weight);
            if (palletWeights > decimal.Zero)
            {
                request.RequestedShipment.FreightShipmentDetail.PalletWeight = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Weight
                {
                    Value = palletWeights,
                    Units = this.GetWeightUnits(this.CurrentFreightUnit.WeightUOM)
                };
            }
        }

        /// <summary>
        /// The direct delivery accessorials are checked in this order and the first one found
        /// decides the result; with none present the shipment's own delivery instructions are
        /// returned, which may be null or empty.
        /// </summary>
        protected string GetDeliveryInstructions()
        {
            if (this.Accessorials.Find("FedEx Freight Direct Basic") != null)
            {
                return "BASIC";
            }
            if (this.Accessorials.Find("FedEx Freight Direct Basic by Appointment") != null)
            {
                return "BASIC BY APPOINTMENT";
            }
            if (this.Accessorials.Find("FedEx Freight Direct Standard") != null)
            {
                return "STANDARD";
            }
            if (this.Accessorials.Find("FedEx Freight Direct Premium") != null)
            {
                return "PREMIUM";
            }
            return this.CurrentShipment.ShipmentInfo.FreightDetail.DeliveryInstructions;
        }
        /// <summary>
        /// Returns the stored total handling unit count; a missing value throws instead of
        /// defaulting, since the request cannot be built without it.
        /// </summary>
        protected int GetTotalHandlingUnits()
        {
            if (this.CurrentShipment.ShipmentInfo.FreightDetail.TotalHandlingUnits.HasValue)
                return this.CurrentShipment.ShipmentInfo.FreightDetail.TotalHandlingUnits.Value;
            throw new CarrierModuleException("Total Handling Units are required for FedEx Freight Shipments.");

        }

        /// <summary>
        /// Matches the exact string only, so "77.5" gives CLASS_077_5 while "77.50", "050" or " 50"
        /// give null, which PopulateRequest then turns into the enum's default value.
        /// </summary>
        public FreightClassType? GetFreightClass(string value)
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
        /// Matches case-insensitively on the singular enum name or a plural form made by adding S
        /// or ES, so "pallets" gives PALLET; value must not be null because Equals is called on it.
        /// </summary>
        public PhysicalPackagingType? GetPackagingType(string value)
        {
            if (value.Equals(PhysicalPackagingType.BAG.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("BAGS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.BAG;
            if (value.Equals(PhysicalPackagingType.BARREL.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("BARRELS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.BARREL;
            if (value.Equals(PhysicalPackagingType.BASKET.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("BASKETS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.BASKET;
            if (value.Equals(PhysicalPackagingType.BOX.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("BOXES", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.BOX;
            if (value.Equals(PhysicalPackagingType.BUCKET.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("BUCKETS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.BUCKET;
            if (value.Equals(PhysicalPackagingType.BUNDLE.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("BUNDLES", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.BUNDLE;
            if (value.Equals(PhysicalPackagingType.CARTON.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("CARTONS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.CARTON;
            if (value.Equals(PhysicalPackagingType.CASE.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("CASES", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.CASE;
            if (value.Equals(PhysicalPackagingType.CONTAINER.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("CONTAINERS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.CONTAINER;
            if (value.Equals(PhysicalPackagingType.CRATE.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("CRATES", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.CRATE;
            if (value.Equals(PhysicalPackagingType.CYLINDER.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("CYLINDERS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.CYLINDER;
            if (value.Equals(PhysicalPackagingType.DRUM.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("DRUMS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.DRUM;
            if (value.Equals(PhysicalPackagingType.ENVELOPE.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("ENVELOPES", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.ENVELOPE;
            if (value.Equals(PhysicalPackagingType.HAMPER.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("HAMPERS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.HAMPER;
            if (value.Equals(PhysicalPackagingType.PAIL.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("PAILS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.PAIL;
            if (value.Equals(PhysicalPackagingType.PALLET.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("PALLETS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.PALLET;
            if (value.Equals(PhysicalPackagingType.PIECE.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("PIECES", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.PIECE;
            if (value.Equals(PhysicalPackagingType.REEL.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("REELS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.REEL;
            if (value.Equals(PhysicalPackagingType.ROLL.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("ROLLS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.ROLL;
            if (value.Equals(PhysicalPackagingType.SKID.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("SKIDS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.SKID;
            if (value.Equals(PhysicalPackagingType.TANK.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("TANKS", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.TANK;
            if (value.Equals(PhysicalPackagingType.TUBE.ToString(), StringComparison.InvariantCultureIgnoreCase) || value.Equals("TUBES", StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.TUBE;
            // OTHER accepts only the singular name, and any unmatched string returns null so each
            // caller applies its own fallback (OTHER for line items, PIECE for the package piece).
            if (value.Equals(PhysicalPackagingType.OTHER.ToString(), StringComparison.InvariantCultureIgnoreCase))
                return PhysicalPackagingType.OTHER;
            return null;
        }
    }
}
