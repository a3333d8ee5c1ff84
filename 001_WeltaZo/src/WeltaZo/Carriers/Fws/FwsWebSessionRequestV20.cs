/*
 * Fills in the freight-specific parts of a shipment request before it is sent, working on a
 * ProcessShipmentRequest whose RequestedShipment is already populated. BuildRequest reads service
 * flags, named accessorials, and the shipment's freight detail from fields held by the base class.
 * Express freight fills in ExpressFreightDetail. LTL freight fills in FreightShipmentDetail with
 * line items, special services, documents and label settings. The two lookup methods turn
 * free-text freight class and packaging values into proxy enum values, and return null when they
 * find no match, so BuildRequest can fall back to a default and mark the field as not specified.
 */
using WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship;
using WeltaZo.Carriers.Fws.Common;
using WeltaZo.Core;
using WeltaZo.Core.Utility;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Carriers.Fws
{
    /// <summary>
    /// Version-specific request builder. It holds no state of its own, and the fields it reads
    /// (service, accessorials, shipment, package, fwsCredentials) are inherited from
    /// FwsWebSessionRequest.
    /// </summary>
    internal class FwsWebSessionRequestV20 : FwsWebSessionRequest
    {

        /// <summary>
        /// Passes every argument to the base constructor, which keeps the values that BuildRequest
        /// later reads.
        /// </summary>
        public FwsWebSessionRequestV20(Site site, FwsCredentials fwsCredentials, FdxAccountProperties accountProperties, FwsService service, Shipment shipment, Package package, Accessorials accessorials) : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
        {
        }

        /// <summary>
        /// Changes the request in place and returns nothing. The express and LTL blocks are
        /// independent checks, so a service flagged as both gets both, and a service flagged as
        /// neither leaves the request untouched. It reads RequestedShipment.Shipper,
        /// ShippingDocumentSpecification and LabelSpecification, so those must already be set
        /// before this runs.
        /// </summary>
        public override void BuildRequest(ProcessShipmentRequest request)
        {
            if (service.IsExpressFreight)
            {
                // A new detail object is assigned each time, so any express freight detail set
                // earlier on this request is replaced.
                request.RequestedShipment.ExpressFreightDetail = new ExpressFreightDetail();

                // Each optional value is paired with its Specified flag, and both are set together
                // so the value counts as present in the request.
                if (accessorials.Has("Packing List Enclosed"))
                {
                    request.RequestedShipment.ExpressFreightDetail.PackingListEnclosed = true;
                    request.RequestedShipment.ExpressFreightDetail.PackingListEnclosedSpecified = true;
                }

                // First yields null when the accessorial is missing, and the null check then skips
                // the field entirely.
                Accessorial shipperLoadAndCount = accessorials.First("Freight Shippers Load and Count");
                if (shipperLoadAndCount != null)
                {
                    // The parsed value is cast to int, which truncates toward zero. For example, a
                    // value read as 12.7 is sent as "12".
                    request.RequestedShipment.ExpressFreightDetail
                        .ShippersLoadAndCount = ((int)shipperLoadAndCount.Value.ToFloat()).ToString();
                }

                Accessorial bookingNumber = accessorials.First("Freight Booking Number");
                if (bookingNumber != null)
                {
                    request.RequestedShipment.ExpressFreightDetail
                        .BookingConfirmationNumber = bookingNumber.StringValue;
                }
            }
            // The LTL branch builds the freight shipment detail, collects special service codes
            // into a working list, and writes that list back only at the end of the block.
            if (service.IsLtlFreight)
            {
                request.RequestedShipment.FreightShipmentDetail =
                    new FreightShipmentDetail();
                // The container has to exist here because the special service list and
                // FreightGuaranteeDetail below both write into it.
                if (request.RequestedShipment.SpecialServicesRequested == null)
                {
                    request.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();
                }


                // Swaps a null array for an empty one so the List copy on the next line starts
                // from something valid and keeps any codes already present.
                request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes ?? new string[0];

                // Codes are appended to this copy and assigned back to SpecialServiceTypes only at
                // the end of the block. Anything added after that assignment would be lost.
                // Entries are appended without checking whether they are already present.
                var serviceSpecialServiceTypes = new List<string>(request.RequestedShipment.SpecialServicesRequested
                    .SpecialServiceTypes);

                // Accessorial names are matched as exact strings through accessorials.Has and
                // First.
                const string LIFT_GATE_SERVICE = "Lift Gate At Delivery";
                const string GUARANTEED_SERVICE_UPGRADE = "Guaranteed Service Upgrade";

                // Uses the account number from the credentials, and uses the shipper's own contact
                // and address as the freight billing party.
                request.RequestedShipment.FreightShipmentDetail.FedExFreightAccountNumber = fwsCredentials.FwsAccountNumber;
                request.RequestedShipment.FreightShipmentDetail.FedExFreightBillingContactAndAddress = new ContactAndAddress()
                {
                    Contact = request.RequestedShipment.Shipper.Contact,
                    Address = request.RequestedShipment.Shipper.Address
                };
                // SHIPPER is the default role. The autotransport branch below can change it to
                // CONSIGNEE.
                request.RequestedShipment.FreightShipmentDetail.Role = FreightShipmentRoleType.SHIPPER;
                request.RequestedShipment.FreightShipmentDetail.RoleSpecified = true;

                if (FwsWebSessionRequest.IsAutotransportFormat())
                {
                    // The Contains check is case-sensitive. "SHIP-CONSIGNEE" switches the role,
                    // while "consignee" or an empty value leaves it as SHIPPER.
                    string refvalue = shipment.ShipmentInfo.GetFieldValue(package, "ReferenceS4");
                    if (!string.IsNullOrEmpty(refvalue) && refvalue.Contains("CONSIGNEE"))
                    {
                        request.RequestedShipment.FreightShipmentDetail.Role = FreightShipmentRoleType.CONSIGNEE;
                    }
                    request.RequestedShipment.FreightShipmentDetail.CollectTermsType = FreightCollectTermsType.NON_RECOURSE_SHIPPER_SIGNED;
                    request.RequestedShipment.FreightShipmentDetail.CollectTermsTypeSpecified = true;
                }
                request.RequestedShipment.FreightShipmentDetail.CollectTermsType = FreightCollectTermsType.NON_RECOURSE_SHIPPER_SIGNED;
                request.RequestedShipment.FreightShipmentDetail.CollectTermsTypeSpecified = true;

                // Overall dimensions come from the current package, with units supplied by the
                // base class's GetLinearMeasure.
                request.RequestedShipment.FreightShipmentDetail.ShipmentDimensions = new Dimensions()
                {
                    Units = GetLinearMeasure(),
                    Length = package.Length.ToString(),
                    Width = package.Width.ToString(),
                    Height = package.Height.ToString()
                };

                // Line items are built only when freight items exist. Otherwise LineItems stays
                // null and the handling-unit total below becomes "0".
                if (shipment.ShipmentInfo.FreightDetail != null &&
                    shipment.ShipmentInfo.FreightDetail.FreightItems != null &&
                    shipment.ShipmentInfo.FreightDetail.FreightItems.Count() > 0)
                {
                    // Delivery instructions and hazmat contact data are copied only in this
                    // branch, so shipments without freight items send none of them.
                    request.RequestedShipment.DeliveryInstructions =
                        shipment.ShipmentInfo.FreightDetail.DeliveryInstructions;

                    request.RequestedShipment.FreightShipmentDetail.HazardousMaterialsEmergencyContactNumber =
                        shipment.ShipmentInfo.FreightDetail.HazmatPhone;

                    request.RequestedShipment.FreightShipmentDetail.HazardousMaterialsOfferor =
                        shipment.ShipmentInfo.FreightDetail.HazmatContact;

                    // One line item per freight item, in the same order as FreightItems.
                    List<FreightShipmentLineItem> lineItems = new List<FreightShipmentLineItem>();

                    foreach (var item in shipment.ShipmentInfo.FreightDetail.FreightItems)
                    {
                        // Both lookups return null when there is no match.
                        // GetPhysicalPackagingType calls Equals on its argument, so
                        // HandlingUnitsUOM must not be null.
                        var unit = GetPhysicalPackagingType(item.HandlingUnitsUOM);
                        var freightClass = GetFreightClassType(item.FreightClass);

                        // An unmapped packaging type is sent as OTHER, and an unmapped class as
                        // CLASS_050, with the matching Specified flag left false.
                        // HazardousMaterials is always given a value, but
                        // HazardousMaterialsSpecified follows item.HazmatFlag.
                        FreightShipmentLineItem line = new FreightShipmentLineItem()
                        {
                            NmfcCode = item.NmfcItem,
                            HandlingUnits = item.HandlingUnits.ToString(),
                            Packaging = unit.HasValue ? (PhysicalPackagingType)unit
                                                      : PhysicalPackagingType.OTHER,
                            PackagingSpecified = unit.HasValue,

                            FreightClass = freightClass.HasValue ? (FreightClassType)freightClass
                                                                : FreightClassType.CLASS_050,
                            FreightClassSpecified = freightClass.HasValue,

                            Pieces = item.SubUnits.ToString(),
                            Weight = new Weight { Units = GetWeightUnit(), Value = item.Weight },
                            Description = item.DescriptionOfGoods,

                            HazardousMaterials = HazardousCommodityOptionType.HAZARDOUS_MATERIALS,
                            HazardousMaterialsSpecified = item.HazmatFlag,
                            PurchaseOrderNumber = item.ItemReference
                        };
                        lineItems.Add(line);
                    }
                    // Replaces LineItems with the newly built array. Nothing from any earlier
                    // LineItems value is merged in.
                    request.RequestedShipment.FreightShipmentDetail.LineItems = lineItems.ToArray();
                }

                // Sums the HandlingUnits strings of the line items. Text that fails int.TryParse
                // counts as 0, so "3", "2" and "x" give "5". A null LineItems array gives "0".
                request.RequestedShipment.FreightShipmentDetail.TotalHandlingUnits =
                    (request.RequestedShipment.FreightShipmentDetail.LineItems ?? new FreightShipmentLineItem[0]).Sum(x =>
                    {
                        var value = 0;
                        int.TryParse(x.HandlingUnits, out value);
                        return value;
                    }).ToString();

                // A zero discount is still sent, because its Specified flag is set explicitly.
                request.RequestedShipment.FreightShipmentDetail.ClientDiscountPercent = 0m;
                request.RequestedShipment.FreightShipmentDetail.ClientDiscountPercentSpecified = true;

                // Each accessorial that is present adds the enum name of one special service type
                // to the working list.
                if (accessorials.Has(LIFT_GATE_SERVICE))
                {
                    serviceSpecialServiceTypes.Add(ShipmentSpecialServiceType.LIFTGATE_DELIVERY.ToString());
                }

                if (accessorials.Has("Lift Gate At Pickup"))
                {
                    serviceSpecialServiceTypes.Add(ShipmentSpecialServiceType.LIFTGATE_PICKUP.ToString());
                }

                if (accessorials.Has("Limited Access Delivery"))
                {
                    serviceSpecialServiceTypes.Add(ShipmentSpecialServiceType.LIMITED_ACCESS_DELIVERY.ToString());
                }

                if (accessorials.Has("Limited Access Pickup"))
                {
                    serviceSpecialServiceTypes.Add(ShipmentSpecialServiceType.LIMITED_ACCESS_PICKUP.ToString());
                }

                // The guarantee goes straight onto SpecialServicesRequested rather than into the
                // code list. A Code of "01" selects guarantee by end of day, and any other code,
                // including null, selects time certain.
                Accessorial gsu = accessorials.First(GUARANTEED_SERVICE_UPGRADE);
                if (gsu != null)
                {
                    request.RequestedShipment.SpecialServicesRequested.FreightGuaranteeDetail = new FreightGuaranteeDetail
                    {
                        Type = gsu.Code == "01" ? FreightGuaranteeType.GUARANTEE_BY_END_OF_DAY : FreightGuaranteeType.TIME_CERTAIN,
                        TypeSpecified = true
                    };
                }

                if (accessorials.Has("Poison"))
                {
                    serviceSpecialServiceTypes.Add(ShipmentSpecialServiceType.POISON.ToString());
                }

                if (accessorials.Has("Oversize And/Or Extreme Length"))
                {
                    serviceSpecialServiceTypes.Add(ShipmentSpecialServiceType.EXTREME_LENGTH.ToString());
                }

                if (accessorials.Has("Top Load Only"))
                {
                    serviceSpecialServiceTypes.Add(ShipmentSpecialServiceType.TOP_LOAD.ToString());
                }

                if (accessorials.Has("Freezable Protection"))
                {
                    serviceSpecialServiceTypes.Add(ShipmentSpecialServiceType.PROTECTION_FROM_FREEZING.ToString());
                }

                if (accessorials.Has("Do Not Stack Pallets"))
                {
                    serviceSpecialServiceTypes.Add(ShipmentSpecialServiceType.DO_NOT_STACK_PALLETS.ToString());
                }

                if (accessorials.Has("Do Not Break Down Pallet"))
                {
                    serviceSpecialServiceTypes.Add(ShipmentSpecialServiceType.DO_NOT_BREAK_DOWN_PALLETS.ToString());
                }

                if (accessorials.Has("Call Before Delivery"))
                {
                    serviceSpecialServiceTypes.Add(ShipmentSpecialServiceType.CALL_BEFORE_DELIVERY.ToString());
                }

                // Existing document types are kept, with null treated as empty, and the straight
                // bill of lading is appended to them.
                var shippingDocumentTypes = new List<RequestedShippingDocumentType>(request.RequestedShipment.ShippingDocumentSpecification
                    .ShippingDocumentTypes ?? new RequestedShippingDocumentType[0]);

                shippingDocumentTypes.Add(RequestedShippingDocumentType.FEDEX_FREIGHT_STRAIGHT_BILL_OF_LADING);
                request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes = shippingDocumentTypes.ToArray();
                // The freight address label is requested as a PNG image, and any earlier
                // FreightAddressLabelDetail is replaced.
                request.RequestedShipment.ShippingDocumentSpecification.FreightAddressLabelDetail = new FreightAddressLabelDetail
                {
                    Format = new ShippingDocumentFormat
                    {
                        ImageType = ShippingDocumentImageType.PNG,
                        ImageTypeSpecified = true
                    }
                };
                // Either bill of lading accessorial switches the label output to PDF on letter
                // paper with the same orientation. If both are present, the second block writes
                // identical values.
                if (accessorials.Has("Bill of Lading Format - Vics"))
                {
                    request.RequestedShipment.LabelSpecification.ImageType = ShippingDocumentImageType.PDF;
                    request.RequestedShipment.LabelSpecification.ImageTypeSpecified = true;
                    request.RequestedShipment.LabelSpecification.LabelStockType = LabelStockType.PAPER_LETTER;
                    request.RequestedShipment.LabelSpecification.LabelStockTypeSpecified = true;
                    request.RequestedShipment.LabelSpecification.LabelPrintingOrientation = LabelPrintingOrientationType.BOTTOM_EDGE_OF_TEXT_FIRST;
                    request.RequestedShipment.LabelSpecification.LabelPrintingOrientationSpecified = true;
                }
                if (accessorials.Has("Bill of Lading Format- Uniform"))
                {
                    request.RequestedShipment.LabelSpecification.ImageType = ShippingDocumentImageType.PDF;
                    request.RequestedShipment.LabelSpecification.ImageTypeSpecified = true;
                    request.RequestedShipment.LabelSpecification.LabelStockType = LabelStockType.PAPER_LETTER;
                    request.RequestedShipment.LabelSpecification.LabelStockTypeSpecified = true;
                    request.RequestedShipment.LabelSpecification.LabelPrintingOrientation = LabelPrintingOrientationType.BOTTOM_EDGE_OF_TEXT_FIRST;
                    request.RequestedShipment.LabelSpecification.LabelPrintingOrientationSpecified = true;
                }

                // This write-back is what makes every code added above part of the request. It has
                // to stay after the last Add.
                request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = serviceSpecialServiceTypes.ToArray();
            }
        }

        /// <summary>
        /// Matches the text exactly, with no trimming or number parsing. For example, "77.5" maps
        /// to CLASS_077_5, but "77.50", " 50" or null return null. BuildRequest then sends
        /// CLASS_050 marked as not specified.
        /// </summary>
        public FreightClassType? GetFreightClassType(string value)
        {
            if (value == "50")
            {
                return FreightClassType.CLASS_050;
            }
            if (value == "55")
            {
                return FreightClassType.CLASS_055;
            }
            if (value == "60")
            {
                return FreightClassType.CLASS_060;
            }
            if (value == "65")
            {
                return FreightClassType.CLASS_065;
            }
            if (value == "70")
            {
                return FreightClassType.CLASS_070;
            }
            if (value == "77.5")
            {
                return FreightClassType.CLASS_077_5;
            }
            if (value == "85")
            {
                return FreightClassType.CLASS_085;
            }
            if (value == "92.5")
            {
                return FreightClassType.CLASS_092_5;
            }
            if (value == "100")
            {
                return FreightClassType.CLASS_100;
            }
            if (value == "110")
            {
                return FreightClassType.CLASS_110;
            }
            if (value == "125")
            {
                return FreightClassType.CLASS_125;
            }
            if (value == "150")
            {
                return FreightClassType.CLASS_150;
            }
            if (value == "175")
            {
                return FreightClassType.CLASS_175;
            }
            if (value == "200")
            {
                return FreightClassType.CLASS_200;
            }
            if (value == "250")
            {
                return FreightClassType.CLASS_250;
            }
            if (value == "300")
            {
                return FreightClassType.CLASS_300;
            }
            if (value == "400")
            {
                return FreightClassType.CLASS_400;
            }
            if (value == "500")
            {
                return FreightClassType.CLASS_500;
            }
            // Reached for any value outside the eighteen listed classes.
            return null;
        }

        /// <summary>
        /// Matches the enum name or its plural ignoring case, for example "pallets" maps to PALLET
        /// and "Boxes" maps to BOX. The first matching check wins, and anything unrecognised
        /// returns null. The value must not be null.
        /// </summary>
        public PhysicalPackagingType? GetPhysicalPackagingType(string value)
        {
            // Each check compares against the enum's own name through ToString, so the accepted
            // singular spellings follow the proxy enum member names.
            if (value.Equals(PhysicalPackagingType.BAG.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("BAGS", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.BAG;
            }

            if (value.Equals(PhysicalPackagingType.BARREL.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("BARRELS", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.BARREL;
            }

            if (value.Equals(PhysicalPackagingType.BASKET.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("BASKETS", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.BASKET;
            }

            if (value.Equals(PhysicalPackagingType.BOX.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("BOXES", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.BOX;
            }

            if (value.Equals(PhysicalPackagingType.BUCKET.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("BUCKETS", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.BUCKET;
            }

            if (value.Equals(PhysicalPackagingType.BUNDLE.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("BUNDLES", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.BUNDLE;
            }

            if (value.Equals(PhysicalPackagingType.CARTON.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("CARTONS", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.CARTON;
            }

            if (value.Equals(PhysicalPackagingType.CASE.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("CASES", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.CASE;
            }

            if (value.Equals(PhysicalPackagingType.CONTAINER.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("CONTAINERS", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.CONTAINER;
            }

            if (value.Equals(PhysicalPackagingType.CRATE.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("CRATES", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.CRATE;
            }

            if (value.Equals(PhysicalPackagingType.CYLINDER.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("CYLINDERS", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.CYLINDER;
            }

            if (value.Equals(PhysicalPackagingType.DRUM.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("DRUMS", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.DRUM;
            }

            if (value.Equals(PhysicalPackagingType.ENVELOPE.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("ENVELOPES", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.ENVELOPE;
            }

            if (value.Equals(PhysicalPackagingType.HAMPER.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("HAMPERS", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.HAMPER;
            }

            if (value.Equals(PhysicalPackagingType.PAIL.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("PAILS", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.PAIL;
            }

            if (value.Equals(PhysicalPackagingType.PALLET.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("PALLETS", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.PALLET;
            }

            if (value.Equals(PhysicalPackagingType.PIECE.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("PIECES", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.PIECE;
            }

            if (value.Equals(PhysicalPackagingType.REEL.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("REELS", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.REEL;
            }

            if (value.Equals(PhysicalPackagingType.ROLL.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("ROLLS", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.ROLL;
            }

            if (value.Equals(PhysicalPackagingType.SKID.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("SKIDS", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.SKID;
            }

            if (value.Equals(PhysicalPackagingType.TANK.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("TANKS", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.TANK;
            }

            if (value.Equals(PhysicalPackagingType.TUBE.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("TUBES", StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.TUBE;
            }
            // OTHER is accepted only in its singular form. It has no plural alternative like the
            // other types.
            if (value.Equals(PhysicalPackagingType.OTHER.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                return PhysicalPackagingType.OTHER;
            }
            // A null result makes BuildRequest send OTHER with PackagingSpecified false.
            return null;
        }
    }
}
