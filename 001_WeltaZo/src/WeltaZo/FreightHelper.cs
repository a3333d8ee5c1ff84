/*
 * Translates a shipment's accessorial selections and freight details into the express-freight and
 * LTL freight sections of a carrier ProcessShipmentRequest. The override hp is the entry point: it
 * reads flags and lookups supplied by the base class and writes them into
 * request.RequestedShipment, then relies on the two helper methods to map free-text freight class
 * and packaging values onto the proxy enums. The express section and the freight section are
 * guarded by separate flags, so one call may fill either, both or neither. Within the freight
 * section, special service codes are gathered in a local list and written back to the request only
 * at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;

// ReSharper disable once CheckNamespace
namespace WeltaZo
{
    /// <summary>
    /// Request builder for freight shipments; all state it reads (flags, accessorial lookups,
    /// account data, shipment info) comes through the base class, and this class only adds the
    /// freight-specific request population.
    /// </summary>
    internal class FreightHelper : cxP.cqF
    {
        #region Constructors

        /// <summary>
        /// Passes every argument unchanged to the base constructor; this class keeps no state of
        /// its own.
        /// </summary>
        public FreightHelper(
            WeltaZo.Integration.Managers.Site site              ,
            cwp.FdxCredential        fwsCredentials    ,
            FdxAccountProperties     accountProperties ,
            crw.cto                  service           ,
            Shipment                 shipment          ,
            Package                  package           ,
            App.Shipping.Support.ShipmentReferenceLookup accessorials
        )
            : base(
                 site              ,
                 fwsCredentials    ,
                 accountProperties ,
                 service           ,
                 shipment          ,
                 package           ,
                 accessorials
             ) { }

        #endregion

        /// <summary>
        /// Mutates the supplied request in place and returns nothing; request.RequestedShipment
        /// must already be set, and the freight branch also dereferences its Shipper,
        /// ShippingDocumentSpecification and LabelSpecification without null checks.
        /// </summary>
        public override void hp(ProcessShipmentRequest request)
        {
            // Express freight section: a fresh ExpressFreightDetail replaces any existing one, so
            // values set on it before this call are discarded.
            if (aa.ctE)
            {
                request.RequestedShipment.ExpressFreightDetail = new ExpressFreightDetail();
                // The packing-list flag and its Specified companion are set together; leaving
                // Specified false would keep the true value out of the serialized request.
                if (WN.ContainsName("Packing List Enclosed"))
                {
                    request.RequestedShipment.ExpressFreightDetail.PackingListEnclosed = true;
                    request.RequestedShipment.ExpressFreightDetail.PackingListEnclosedSpecified = true;
                }

                App.Shipping.Support.ReferenceValue accWAS;
                accWAS = WN.FindByName("Freight Shippers Load and Count");
                if (null != accWAS)
                {
                    // If ft yields a fractional amount, the int cast drops the fraction before
                    // formatting, so 12.9 would be sent as "12".
                    request.RequestedShipment.ExpressFreightDetail.ShippersLoadAndCount = ((int)App.Shipping.Support.ShipmentHelpers.ft(accWAS.Amount)).ToString();
                }

                accWAS = WN.FindByName("Freight Booking Number");
                if (null != accWAS)
                {
                    // The booking number comes from SecondValue of the lookup entry, not from its
                    // amount.
                    request.RequestedShipment.ExpressFreightDetail.BookingConfirmationNumber = accWAS.SecondValue;
                }
            }

            // Freight (LTL) section, evaluated independently of the express section above.
            if (aa.ctG)
            {
                request.RequestedShipment.FreightShipmentDetail = new FreightShipmentDetail();

                // Special services are created on demand so the later list handling and the
                // guarantee detail always have an object to attach to.
                if (null == request.RequestedShipment.SpecialServicesRequested)
                {
                    request.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();
                }

                if (null == request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes)
                {
                    request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = new string[0];
                }

                // Existing special service codes are copied into a mutable list; new codes are
                // appended below without a duplicate check, and the list is written back only at
                // the end of this block.
                var sstTypes = request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes?.ToList<string>() ??
                                        new List<string>();

                // Billing for the freight account uses the shipper's own contact and address,
                // reusing the same objects already on the request.
                request.RequestedShipment.FreightShipmentDetail.FedExFreightAccountNumber = WP.FwsAccountNumber;
                request.RequestedShipment.FreightShipmentDetail.FedExFreightBillingContactAndAddress = new ContactAndAddress
                {
                    Contact = request.RequestedShipment.Shipper.Contact,
                    Address = request.RequestedShipment.Shipper.Address
                };

                // Role defaults to SHIPPER and is only changed to CONSIGNEE in the branch below.
                request.RequestedShipment.FreightShipmentDetail.Role = FreightShipmentRoleType.SHIPPER;
                request.RequestedShipment.FreightShipmentDetail.RoleSpecified = true;

                // When aLi() is true, the ReferenceS4 field decides the role; the check is a
                // case-sensitive substring match, so "CONSIGNEE-PAYS" selects CONSIGNEE but
                // "consignee" does not.
                if (aLi())
                {
                    string refS4 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(rq.ShipmentInfo, rs, "ReferenceS4");
                    if (!string.IsNullOrEmpty(refS4) && refS4.Contains("CONSIGNEE"))
                    {
                        request.RequestedShipment.FreightShipmentDetail.Role = FreightShipmentRoleType.CONSIGNEE;
                    }

                    request.RequestedShipment.FreightShipmentDetail.CollectTermsType = FreightCollectTermsType.NON_RECOURSE_SHIPPER_SIGNED;
                    request.RequestedShipment.FreightShipmentDetail.CollectTermsTypeSpecified = true;
                }

                // The collect terms are set here regardless of the aLi() result, so every freight
                // request carries NON_RECOURSE_SHIPPER_SIGNED.
                request.RequestedShipment.FreightShipmentDetail.CollectTermsType = FreightCollectTermsType.NON_RECOURSE_SHIPPER_SIGNED;
                request.RequestedShipment.FreightShipmentDetail.CollectTermsTypeSpecified = true;

                // Overall dimensions come from rs and are formatted with the current culture's
                // ToString; the unit code comes from cpo().
                request.RequestedShipment.FreightShipmentDetail.ShipmentDimensions = new Dimensions
                {
                    Units  = cpo(),
                    Length = rs.Length.ToString(),
                    Width  = rs.Width.ToString(),
                    Height = rs.Height.ToString()
                };

                // Line items are built only when at least one freight item exists; delivery
                // instructions and hazmat contacts are copied inside this branch, so they are left
                // unset otherwise.
                if (null != rq.ShipmentInfo.FreightDetail &&
                    null != rq.ShipmentInfo.FreightDetail.FreightItems &&
                    rq.ShipmentInfo.FreightDetail.FreightItems.Count() > 0)
                {
                    request.RequestedShipment.DeliveryInstructions = rq.ShipmentInfo.FreightDetail.DeliveryInstructions;
                    request.RequestedShipment.FreightShipmentDetail.HazardousMaterialsEmergencyContactNumber = rq.ShipmentInfo.FreightDetail.HazmatPhone;
                    request.RequestedShipment.FreightShipmentDetail.HazardousMaterialsOfferor = rq.ShipmentInfo.FreightDetail.HazmatContact;

                    var lineItems = new List<FreightShipmentLineItem>();
                    foreach (var item in rq.ShipmentInfo.FreightDetail.FreightItems)
                    {
                        // Both lookups return null for unrecognized input; the packaging lookup
                        // needs a non-null HandlingUnitsUOM because it calls Equals on it.
                        PhysicalPackagingType? packagingType = GetPhysicalPackaginTypeValue(item.HandlingUnitsUOM);
                        FreightClassType? freightClass = GetFreightClassTypeValue(item.FreightClass);

                        // Unrecognized packaging falls back to OTHER and unrecognized class to
                        // CLASS_050, but their Specified flags stay false, so these placeholders
                        // are not serialized and the carrier sees no value.
                        lineItems.Add(new FreightShipmentLineItem()
                        {
                            NmfcCode = item.NmfcItem,
                            HandlingUnits = item.HandlingUnits.ToString(),
                            Packaging = null != packagingType ? packagingType.Value : PhysicalPackagingType.OTHER,
                            PackagingSpecified = packagingType != null,
                            FreightClass = null != freightClass ? freightClass.Value : FreightClassType.CLASS_050,
                            FreightClassSpecified = freightClass != null,
                            Pieces = item.SubUnits.ToString(),
                            Weight = new Weight()
                            {
                                Units = cpn(),
                                Value = item.Weight
                            },
                            Description = item.DescriptionOfGoods,
                            HazardousMaterials = HazardousCommodityOptionType.HAZARDOUS_MATERIALS,
                            HazardousMaterialsSpecified = item.HazmatFlag,
                            PurchaseOrderNumber = item.ItemReference
                        });
                    }

                    request.RequestedShipment.FreightShipmentDetail.LineItems = lineItems.ToArray();
                }

                // Totals handling units across LineItems, which are only filled by the branch
                // above, so this step needs at least one freight item. Text that fails to parse
                // counts as zero: items "3", "2" and "x" give 3 + 2 + 0 = 5, sent as "5".
                request.RequestedShipment.FreightShipmentDetail.TotalHandlingUnits = request.RequestedShipment.FreightShipmentDetail
                                                                                             .LineItems
                                                                                             .Sum(x => {
                        int hu = 0;
                        int.TryParse(x.HandlingUnits, out hu);
                        return hu;
                    }).ToString();

                // A zero discount is sent explicitly by setting Specified to true rather than
                // being left out.
                request.RequestedShipment.FreightShipmentDetail.ClientDiscountPercent           = 0M;
                request.RequestedShipment.FreightShipmentDetail.ClientDiscountPercentSpecified = true;
                
                // Each accessorial name found adds one special service code; the names must match
                // exactly as written here.
                if (WN.ContainsName("Lift Gate At Delivery"))
                {
                    sstTypes.Add(ShipmentSpecialServiceType.LIFTGATE_DELIVERY.ToString());
                }

                if (WN.ContainsName("Lift Gate At Pickup"))
                {
                    sstTypes.Add(ShipmentSpecialServiceType.LIFTGATE_PICKUP.ToString());
                }

                if (WN.ContainsName("Limited Access Delivery"))
                {
                    sstTypes.Add(ShipmentSpecialServiceType.LIMITED_ACCESS_DELIVERY.ToString());
                }

                if (WN.ContainsName("Limited Access Pickup"))
                {
                    sstTypes.Add(ShipmentSpecialServiceType.LIMITED_ACCESS_PICKUP.ToString());
                }

                // This accWAS lives in the freight block's own scope, separate from the variable
                // in the express section.
                App.Shipping.Support.ReferenceValue accWAS = WN.FindByName("Guaranteed Service Upgrade");
                if(null != accWAS)
                {
                    // OptionValue "01" selects a guaranteed date; any other value, including null,
                    // selects a guaranteed time. The detail is attached to
                    // SpecialServicesRequested, which was ensured non-null earlier.
                    request.RequestedShipment.SpecialServicesRequested.FreightGuaranteeDetail = new FreightGuaranteeDetail
                    {
                       Type          = accWAS.OptionValue == "01" ? FreightGuaranteeType.GUARANTEE_DATE : FreightGuaranteeType.GUARANTEE_TIME,
                       TypeSpecified = true
                    };
                }

                if (WN.ContainsName("Poison"))
                {
                    sstTypes.Add(ShipmentSpecialServiceType.POISON.ToString());
                }

                if (WN.ContainsName("Oversize And/Or Extreme Length"))
                {
                    sstTypes.Add(ShipmentSpecialServiceType.EXTREME_LENGTH.ToString());
                }

                if (WN.ContainsName("Top Load Only"))
                {
                    sstTypes.Add(ShipmentSpecialServiceType.TOP_LOAD.ToString());
                }

                if (WN.ContainsName("Freezable Protection"))
                {
                    sstTypes.Add(ShipmentSpecialServiceType.PROTECTION_FROM_FREEZING.ToString());
                }

                if (WN.ContainsName("Do Not Stack Pallets"))
                {
                    sstTypes.Add(ShipmentSpecialServiceType.DO_NOT_STACK_PALLETS.ToString());
                }

                if (WN.ContainsName("Do Not Break Down Pallet"))
                {
                    sstTypes.Add(ShipmentSpecialServiceType.DO_NOT_BREAK_DOWN_PALLETS.ToString());
                }

                if (WN.ContainsName("Call Before Delivery"))
                {
                    sstTypes.Add(ShipmentSpecialServiceType.CALL_BEFORE_DELIVERY.ToString());
                }
                
                // Existing document types are kept and the straight bill of lading is appended; a
                // null type array is treated as empty.
                var docSpec = new List<RequestedShippingDocumentType>(request.RequestedShipment.ShippingDocumentSpecification
                                                                             .ShippingDocumentTypes ?? new RequestedShippingDocumentType[0]);
                
                docSpec.Add(RequestedShippingDocumentType.FEDEX_FREIGHT_STRAIGHT_BILL_OF_LADING);

                request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes = docSpec.ToArray();

                // The freight address label is requested as a PNG image, replacing any label
                // detail already present.
                request.RequestedShipment.ShippingDocumentSpecification.FreightAddressLabelDetail = new FreightAddressLabelDetail
                {
                    Format = new ShippingDocumentFormat()
                    {
                        ImageType = ShippingDocumentImageType.PNG,
                        ImageTypeSpecified = true                        
                    }
                };

                // Either bill-of-lading format accessorial switches the label to a PDF on letter
                // paper with bottom-edge-first orientation; the two checks set identical values,
                // so selecting both has the same effect as selecting one.
                if (WN.ContainsName("Bill of Lading Format - Vics"))
                {
                    request.RequestedShipment.LabelSpecification.ImageType = ShippingDocumentImageType.PDF;
                    request.RequestedShipment.LabelSpecification.ImageTypeSpecified = true;
                    request.RequestedShipment.LabelSpecification.LabelStockType = LabelStockType.PAPER_LETTER;
                    request.RequestedShipment.LabelSpecification.LabelStockTypeSpecified = true;
                    request.RequestedShipment.LabelSpecification.LabelPrintingOrientation = LabelPrintingOrientationType.BOTTOM_EDGE_OF_TEXT_FIRST;
                    request.RequestedShipment.LabelSpecification.LabelPrintingOrientationSpecified = true;
                }

                // The name tested here is matched exactly as written, including its spacing around
                // the hyphen.
                if (WN.ContainsName("Bill of Lading Format- Uniform"))
                {
                    request.RequestedShipment.LabelSpecification.ImageType = ShippingDocumentImageType.PDF;
                    request.RequestedShipment.LabelSpecification.ImageTypeSpecified = true;
                    request.RequestedShipment.LabelSpecification.LabelStockType = LabelStockType.PAPER_LETTER;
                    request.RequestedShipment.LabelSpecification.LabelStockTypeSpecified = true;
                    request.RequestedShipment.LabelSpecification.LabelPrintingOrientation = LabelPrintingOrientationType.BOTTOM_EDGE_OF_TEXT_FIRST;
                    request.RequestedShipment.LabelSpecification.LabelPrintingOrientationSpecified = true;
                }

                // The collected special service codes are written back last so every code added
                // above is included; codes appended after this line would not reach the request.
                request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = sstTypes.ToArray();
            }
        }

        #region Helper Methods

        /// <summary>
        /// Maps a freight class given as text to the proxy enum by exact string comparison; "77.5"
        /// maps to CLASS_077_5, while "77.50", " 50" or null return null, which the caller treats
        /// as no class specified.
        /// </summary>
        public FreightClassType? GetFreightClassTypeValue(string value)
        {
            if (value == "50")
            { return FreightClassType.CLASS_050; }

            if (value == "55")
            { return FreightClassType.CLASS_055; }

            if (value == "60")
            { return FreightClassType.CLASS_060; }

            if (value == "65")
            { return FreightClassType.CLASS_065; }

            if (value == "70")
            { return FreightClassType.CLASS_070; }

            if (value == "77.5")
            { return FreightClassType.CLASS_077_5; }

            if (value == "85")
            { return FreightClassType.CLASS_085; }

            if (value == "92.5")
            { return FreightClassType.CLASS_092_5; }

            if (value == "100")
            { return FreightClassType.CLASS_100; }

            if (value == "110")
            { return FreightClassType.CLASS_110; }

            if (value == "125")
            { return FreightClassType.CLASS_125; }

            if (value == "150")
            { return FreightClassType.CLASS_150; }

            if (value == "175")
            { return FreightClassType.CLASS_175; }

            if (value == "200")
            { return FreightClassType.CLASS_200; }

            if (value == "250")
            { return FreightClassType.CLASS_250; }

            if (value == "300")
            { return FreightClassType.CLASS_300; }

            if (value == "400")
            { return FreightClassType.CLASS_400; }

            if (value == "500")
            { return FreightClassType.CLASS_500; }

            // Any value not in the list above, null included, ends up here.
            return null;
        }

        /// <summary>
        /// Maps a handling-unit name to the packaging enum without regard to case, accepting the
        /// enum name or its plural form: "Pallets" and "pallet" both give PALLET.
        /// </summary>
        public PhysicalPackagingType? GetPhysicalPackaginTypeValue(string value)
        {
            // Starts as null so unmatched input returns null; the caller then sends no packaging
            // value.
            PhysicalPackagingType? pkgValue = null;

            // Each check compares against the enum's own name and a fixed plural; because all
            // names are distinct, at most one check can match and later assignments never
            // overwrite an earlier match.
            if (value.Equals(PhysicalPackagingType.BAG.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("BAGS", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.BAG; }

            if (value.Equals(PhysicalPackagingType.BARREL.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("BARRELS", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.BARREL; }

            if (value.Equals(PhysicalPackagingType.BASKET.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("BASKETS", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.BASKET; }

            if (value.Equals(PhysicalPackagingType.BOX.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("BOXES", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.BOX; }

            if (value.Equals(PhysicalPackagingType.BUCKET.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("BUCKETS", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.BUCKET; }

            if (value.Equals(PhysicalPackagingType.BUNDLE.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("BUNDLES", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.BUNDLE; }

            if (value.Equals(PhysicalPackagingType.CARTON.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("CARTONS", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.CARTON; }

            if (value.Equals(PhysicalPackagingType.CASE.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("CASES", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.CASE; }

            if (value.Equals(PhysicalPackagingType.CONTAINER.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("CONTAINERS", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.CONTAINER; }

            if (value.Equals(PhysicalPackagingType.CRATE.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("CRATES", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.CRATE; }

            if (value.Equals(PhysicalPackagingType.CYLINDER.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("CYLINDERS", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.CYLINDER; }

            if (value.Equals(PhysicalPackagingType.DRUM.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("DRUMS", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.DRUM; }

            if (value.Equals(PhysicalPackagingType.ENVELOPE.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("ENVELOPES", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.ENVELOPE; }

            if (value.Equals(PhysicalPackagingType.HAMPER.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("HAMPERS", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.HAMPER; }

            if (value.Equals(PhysicalPackagingType.PAIL.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("PAILS", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.PAIL; }

            if (value.Equals(PhysicalPackagingType.PALLET.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("PALLETS", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.PALLET; }

            if (value.Equals(PhysicalPackagingType.PIECE.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("PIECES", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.PIECE; }

            if (value.Equals(PhysicalPackagingType.REEL.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("REELS", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.REEL; }

            if (value.Equals(PhysicalPackagingType.ROLL.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("ROLLS", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.ROLL; }

            if (value.Equals(PhysicalPackagingType.SKID.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("SKIDS", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.SKID; }

            if (value.Equals(PhysicalPackagingType.TANK.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("TANKS", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.TANK; }

            if (value.Equals(PhysicalPackagingType.TUBE.ToString(), StringComparison.InvariantCultureIgnoreCase) ||
                value.Equals("TUBES", StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.TUBE; }

            // OTHER is accepted only in its singular form, with no plural alternative.
            if (value.Equals(PhysicalPackagingType.OTHER.ToString(), StringComparison.InvariantCultureIgnoreCase))
            { pkgValue = PhysicalPackagingType.OTHER; }

            // Returns the single matched value, or null when no name matched.
            return pkgValue;
        }
        #endregion
    }
}
