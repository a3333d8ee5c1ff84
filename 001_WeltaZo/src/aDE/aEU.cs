namespace aDE
{
    using WeltaZo.Carriers.Upg.FreightRate;
    using System;
    using System.Linq;

    /// <summary>
    /// Maps accessorials onto the rate request's service options. It writes into
    /// request.ShipmentServiceOptions, so that object must already exist before hp runs.
    /// </summary>
    internal class aEU : aEG
    {
        private readonly WeltaZo.Core.Shipment shipment;
        private readonly at.aR accessorials;

        public aEU(WeltaZo.Core.Shipment shipment, at.aR accessorials)
        {
            this.shipment = shipment;
            this.accessorials = accessorials;
        }

        public void hp(WeltaZo.Carriers.Upg.FreightRate.FreightRateRequest request)
        {
            if (this.accessorials.aS("Declared Value"))
            {
                // Amounts are parsed through at.eW.ft and formatted with two decimals, so "150" is
                // sent as "150.00". The currency is always USD.
                request.ShipmentServiceOptions.DeclaredValue = new DeclaredValueType
                {
                    CurrencyCode = "USD",
                    MonetaryValue = at.eW.ft(this.accessorials.aU("Declared Value").aC).ToString("0.00")
                };
            }
            if (this.accessorials.aS("Extreme Length"))
            {
                request.ShipmentServiceOptions.ExtremeLengthIndicator = "Y";
                request.ShipmentServiceOptions.LinearFeet = this.accessorials.aU("Extreme Length").aG;
            }
            if (this.accessorials.aS("Freezable Protection"))
            {
                request.ShipmentServiceOptions.FreezableProtectionIndicator = "Y";
            }
            // "F" sends the accessorial value as a fixed USD amount and "P" sends it as a
            // percentage. Any other value adds no handling charge.
            if (this.accessorials.aS("Handling Charge"))
            {
                at.au accessorial = this.accessorials.aU("Handling Charge");
                if (string.Compare(accessorial.aM, "F", true) == 0)
                {
                    request.ShipmentServiceOptions.HandlingCharge = new HandlingChargeType
                    {
                        Amount = new HandlingChargeAmountType
                        {
                            CurrencyCode = "USD",
                            MonetaryValue = at.eW.ft(accessorial.aC).ToString("0.00")
                        }
                    };
                }
                if (string.Compare(accessorial.aM, "P", true) == 0)
                {
                    // The percentage is passed through unparsed and unformatted, while the fixed
                    // amount above is parsed and formatted.
                    request.ShipmentServiceOptions.HandlingCharge = new HandlingChargeType {
                        Percentage = accessorial.aC
                    };
                }
            }
            if (this.accessorials.aS("Sorting and Segregating Pieces"))
            {
                request.ShipmentServiceOptions.SortingAndSegregating = new SortingAndSegregatingType {
                    Quantity = this.accessorials.aU("Sorting and Segregating Pieces").aG
                };
            }
            if (this.accessorials.aS("Collect On Delivery"))
            {
                at.au accessorial = this.accessorials.aU("Collect On Delivery");
                // Defaults are billing option "01" and payment method "R". The COD amount is
                // formatted the same way as the declared value.
                request.ShipmentServiceOptions.COD = new CODType
                {
                    CODBillingOption = new RateCodeDescriptionType {
                        Code = "01"
                    },
                    CODPaymentMethod = new RateCodeDescriptionType {
                        Code = "R"
                    },
                    CODValue = new CODValueType
                    {
                        CurrencyCode = "USD",
                        MonetaryValue = at.eW.ft(accessorial.aC).ToString("0.00")
                    }
                };
                // A "COD Type" accessorial replaces the default billing option code with its raw
                // value. This has to come after the COD object is created, or it would have
                // nothing to update.
                if (this.accessorials.aS("COD Type"))
                {
                    at.au accessorial2 = this.accessorials.aU("COD Type");
                    request.ShipmentServiceOptions.COD.CODBillingOption.Code = accessorial2.aM;
                }
                // Without a CODRemitTo reference address, the COD is sent with no RemitTo.
                WeltaZo.Integration.DataObjects.Shipping.Address address = this.shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault<WeltaZo.Integration.DataObjects.Shipping.Address>(x => x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.CODRemitTo);
                if (address != null)
                {
                    request.ShipmentServiceOptions.COD.RemitTo = new RemitToType
                    {
                        Address = new AddressType
                        {
                            AddressLine = (from x in new string[] { address.AddressLine1, address.AddressLine2, address.AddressLine3 }
                                where !string.IsNullOrWhiteSpace(x)
                                select x).ToArray<string>(),
                            City = address.City,
                            StateProvinceCode = address.State,
                            PostalCode = address.PostalCode,
                            CountryCode = new at.jU(address.CountryName).jA
                        },
                        AttentionName = address.ContactName,
                        Name = address.CompanyName
                    };
                }
            }
            // Delivery and pickup options are always created, even when no indicator inside them
            // is set.
            request.ShipmentServiceOptions.DeliveryOptions = new DeliveryOptionsType();
            if (this.accessorials.aS("Inside Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.InsideDeliveryIndicator = "Y";
            }
            if (this.accessorials.aS("Residential Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.ResidentialDeliveryIndicator = "Y";
            }
            if (this.accessorials.aS("Weekend Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.WeekendDeliveryIndicator = "Y";
            }
            if (this.accessorials.aS("Holiday Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.HolidayDeliveryIndicator = "Y";
            }
            if (this.accessorials.aS("Call Before Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.CallBeforeDeliveryIndicator = "Y";
            }
            if (this.accessorials.aS("Limited Access Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.LimitedAccessDeliveryIndicator = "Y";
            }
            if (this.accessorials.aS("Liftgate service Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.LiftGateRequiredIndicator = "Y";
            }
            if (this.accessorials.aS("Saturday Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.SaturdayDeliveryIndicator = "Y";
            }
            request.ShipmentServiceOptions.PickupOptions = new PickupOptionsType();
            if (this.accessorials.aS("Inside Pickup"))
            {
                request.ShipmentServiceOptions.PickupOptions.InsidePickupIndicator = "Y";
            }
            if (this.accessorials.aS("Weekend Pickup"))
            {
                request.ShipmentServiceOptions.PickupOptions.WeekendPickupIndicator = "Y";
            }
            if (this.accessorials.aS("Limited Access Pickup"))
            {
                request.ShipmentServiceOptions.PickupOptions.LimitedAccessPickupIndicator = "Y";
            }
            if (this.accessorials.aS("Liftgate Service Pickup"))
            {
                request.ShipmentServiceOptions.PickupOptions.LiftGateRequiredIndicator = "Y";
            }
        }
    }
}
