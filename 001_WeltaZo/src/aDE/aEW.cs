/*
 * Fills the freight-specific parts of a rate request from the shipment's bill of lading items: the
 * handling unit, the dangerous goods contact, the total weight, and one commodity entry per
 * freight item. It refuses to build anything when the freight detail or its item list is missing
 * or empty, so every later step can read the items without further checks. Weights are sent in
 * pounds as plain strings.
 */
namespace aDE
{
    using WeltaZo.Carriers.Upg.FreightRate;
    using System;
    using System.Linq;

    internal class aEW : WeltaZo.Carriers.Upg.Customization.IFreightRateRequestCustomizer
    {
        private readonly WeltaZo.Core.Shipment shipment;

        public aEW(WeltaZo.Core.Shipment shipment)
        {
            this.shipment = shipment;
        }

        public void Customize(WeltaZo.Carriers.Upg.FreightRate.FreightRateRequest request)
        {
            // A missing FreightDetail, a null item list or an empty item list raises
            // UpgRuleException before any field of the request is touched.
            if (((this.shipment.ShipmentInfo.FreightDetail == null) || (this.shipment.ShipmentInfo.FreightDetail.FreightItems == null)) || (this.shipment.ShipmentInfo.FreightDetail.FreightItems.Count<WeltaZo.Integration.DataObjects.Shipping.FreightItem>() == 0))
            {
                throw new UpgRuleException("Bill of Lading items are required.");
            }
            if (this.shipment.ShipmentInfo.FreightDetail != null)
            {
                // The handling unit quantity is the detail's total, and its type code is looked up
                // from the unit-of-measure text through UpgSpecialServiceCatalog.
                request.HandlingUnitOne = new HandlingUnitType {
                    Quantity = this.shipment.ShipmentInfo.FreightDetail.TotalHandlingUnits.ToString(),
                    Type = new RateCodeDescriptionType {
                        Code = UpgSpecialServiceCatalog.GetUnitCodeByPrefix(this.shipment.ShipmentInfo.FreightDetail.TotalHandlingUnitsUOM)
                    }
                };
                // A single hazardous item is enough to add the dangerous goods block, and its
                // contact name and phone come from the freight detail rather than from the item.
                if (this.shipment.ShipmentInfo.FreightDetail.FreightItems.Any<WeltaZo.Integration.DataObjects.Shipping.FreightItem>(x => x.HazmatFlag))
                {
                    request.ShipmentServiceOptions.DangerousGoods = new DangerousGoodsType {
                        Name = this.shipment.ShipmentInfo.FreightDetail.HazmatContact,
                        Phone = new PhoneType {
                            Number = this.shipment.ShipmentInfo.FreightDetail.HazmatPhone
                        }
                    };
                }
            }
            // Total weight is the sum of the item weights plus the detail's additional weight, so
            // items of 100 and 250 with 20 additional give "370".
            request.ShipmentTotalWeight = new ShipmentTotalWeightType {
                UnitOfMeasurement = new UnitOfMeasurementType {
                    Code = "LBS"
                },
                Value = (this.shipment.ShipmentInfo.FreightDetail.FreightItems.Sum<WeltaZo.Integration.DataObjects.Shipping.FreightItem>(x => x.Weight) + this.shipment.ShipmentInfo.FreightDetail.AdditionalWeight).ToString()
            };
            System.Collections.Generic.List<WeltaZo.Carriers.Upg.FreightRate.CommodityType> commodities = new System.Collections.Generic.List<WeltaZo.Carriers.Upg.FreightRate.CommodityType>();
            // Commodities keep the order of the freight items. An item not flagged hazmat gets a
            // null indicator rather than "N", and its piece count and packaging code come from its
            // sub-units.
            foreach (WeltaZo.Integration.DataObjects.Shipping.FreightItem item in this.shipment.ShipmentInfo.FreightDetail.FreightItems)
            {
                commodities.Add(new WeltaZo.Carriers.Upg.FreightRate.CommodityType {
                    CommodityID = null,
                    DangerousGoodsIndicator = item.HazmatFlag ? "Y" : null,
                    Description = item.DescriptionOfGoods,
                    FreightClass = item.FreightClass,
                    NMFCCommodity = null,
                    NMFCCommodityCode = App.Shipping.Support.ShipmentHelpers.fe(item.NmfcItem),
                    NumberOfPieces = item.SubUnits.ToString(),
                    PackagingType = new RateCodeDescriptionType {
                        Code = UpgSpecialServiceCatalog.GetUnitOfMeasureCode(item.SubUnitsUOM)
                    },
                    Weight = new WeltaZo.Carriers.Upg.FreightRate.WeightType {
                        UnitOfMeasurement = new UnitOfMeasurementType {
                            Code = "LBS"
                        },
                        Value = item.Weight.ToString()
                    }
                });
            }
            // The array replaces any commodities already on the request.
            request.Commodity = commodities.ToArray();
        }
    }
}
