/*
 * Translates the shipment's accessorials into the service options of a freight rate request.
 * Customize looks up each accessorial by name and, when it is present, sets the matching indicator
 * to "Y" or copies its amount, option or second value; absent accessorials leave their option
 * untouched. Money values go out in USD with two decimals, and COD also adds a remit-to address
 * from the shipment's CODRemitTo reference address. Delivery and pickup options are rebuilt from
 * scratch on every call. The request's ShipmentServiceOptions must already exist, since every
 * branch writes into it.
 */
namespace aDE
{
    using WeltaZo.Carriers.Upg.FreightRate;
    using System;
    using System.Linq;

    internal class aEU : WeltaZo.Carriers.Upg.Customization.IFreightRateRequestCustomizer
    {
        private readonly WeltaZo.Core.Shipment shipment;
        private readonly App.Shipping.Support.ShipmentReferenceLookup accessorials;

        public aEU(WeltaZo.Core.Shipment shipment, App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            this.shipment = shipment;
            this.accessorials = accessorials;
        }

        public void Customize(WeltaZo.Carriers.Upg.FreightRate.FreightRateRequest request)
        {
            if (this.accessorials.ContainsName("Declared Value"))
            {
                // The amount passes through ShipmentHelpers.ft and is formatted with two decimals,
                // so 125.5 becomes "125.50"; the currency is always USD.
                request.ShipmentServiceOptions.DeclaredValue = new DeclaredValueType
                {
                    CurrencyCode = "USD",
                    MonetaryValue = App.Shipping.Support.ShipmentHelpers.ft(this.accessorials.FindByName("Declared Value").Amount).ToString("0.00")
                };
            }
            if (this.accessorials.ContainsName("Extreme Length"))
            {
                request.ShipmentServiceOptions.ExtremeLengthIndicator = "Y";
                // The Extreme Length accessorial's second value is copied into LinearFeet without
                // conversion.
                request.ShipmentServiceOptions.LinearFeet = this.accessorials.FindByName("Extreme Length").SecondValue;
            }
            if (this.accessorials.ContainsName("Freezable Protection"))
            {
                request.ShipmentServiceOptions.FreezableProtectionIndicator = "Y";
            }
            if (this.accessorials.ContainsName("Handling Charge"))
            {
                App.Shipping.Support.ReferenceValue accessorial = this.accessorials.FindByName("Handling Charge");
                // "F" (in any case) sends a flat USD amount, while "P" sends the raw Amount as a
                // percentage. Any other option value leaves HandlingCharge unset even though the
                // accessorial exists.
                if (string.Compare(accessorial.OptionValue, "F", true) == 0)
                {
                    request.ShipmentServiceOptions.HandlingCharge = new HandlingChargeType
                    {
                        Amount = new HandlingChargeAmountType
                        {
                            CurrencyCode = "USD",
                            MonetaryValue = App.Shipping.Support.ShipmentHelpers.ft(accessorial.Amount).ToString("0.00")
                        }
                    };
                }
                if (string.Compare(accessorial.OptionValue, "P", true) == 0)
                {
                    request.ShipmentServiceOptions.HandlingCharge = new HandlingChargeType {
                        Percentage = accessorial.Amount
                    };
                }
            }
            if (this.accessorials.ContainsName("Sorting and Segregating Pieces"))
            {
                // The piece count is the accessorial's second value, copied unchanged.
                request.ShipmentServiceOptions.SortingAndSegregating = new SortingAndSegregatingType {
                    Quantity = this.accessorials.FindByName("Sorting and Segregating Pieces").SecondValue
                };
            }
            if (this.accessorials.ContainsName("Collect On Delivery"))
            {
                App.Shipping.Support.ReferenceValue accessorial = this.accessorials.FindByName("Collect On Delivery");
                // COD starts with billing option "01" and payment method "R". The amount uses the
                // same two-decimal USD formatting as the declared value.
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
                        MonetaryValue = App.Shipping.Support.ShipmentHelpers.ft(accessorial.Amount).ToString("0.00")
                    }
                };
                // A COD Type accessorial overrides only the billing option code with its option
                // value, and the payment method stays "R". This step must follow the creation of
                // the COD object above because it writes into it.
                if (this.accessorials.ContainsName("COD Type"))
                {
                    App.Shipping.Support.ReferenceValue accessorial2 = this.accessorials.FindByName("COD Type");
                    request.ShipmentServiceOptions.COD.CODBillingOption.Code = accessorial2.OptionValue;
                }
                // Only the first CODRemitTo reference address is used; without one, COD is sent
                // with no RemitTo.
                WeltaZo.Integration.DataObjects.Shipping.Address address = this.shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault<WeltaZo.Integration.DataObjects.Shipping.Address>(x => x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.CODRemitTo);
                if (address != null)
                {
                    // Address lines that are null, empty or whitespace-only are dropped here. This
                    // is stricter than the payment customizer's payers, which keep whitespace-only
                    // lines.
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
                            CountryCode = new WeltaZo.Core.Countries.Country(address.CountryName).IsoAlpha2
                        },
                        AttentionName = address.ContactName,
                        Name = address.CompanyName
                    };
                }
            }
            // DeliveryOptions is replaced unconditionally. It is sent as an empty object when none
            // of the delivery accessorials below are present, and any delivery flags set earlier
            // are lost.
            request.ShipmentServiceOptions.DeliveryOptions = new DeliveryOptionsType();
            if (this.accessorials.ContainsName("Inside Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.InsideDeliveryIndicator = "Y";
            }
            if (this.accessorials.ContainsName("Residential Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.ResidentialDeliveryIndicator = "Y";
            }
            if (this.accessorials.ContainsName("Weekend Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.WeekendDeliveryIndicator = "Y";
            }
            if (this.accessorials.ContainsName("Holiday Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.HolidayDeliveryIndicator = "Y";
            }
            if (this.accessorials.ContainsName("Call Before Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.CallBeforeDeliveryIndicator = "Y";
            }
            if (this.accessorials.ContainsName("Limited Access Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.LimitedAccessDeliveryIndicator = "Y";
            }
            // Accessorial names are looked up exactly as written, and this name has a lower-case
            // "service" while the pickup name below has "Service".
            if (this.accessorials.ContainsName("Liftgate service Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.LiftGateRequiredIndicator = "Y";
            }
            if (this.accessorials.ContainsName("Saturday Delivery"))
            {
                request.ShipmentServiceOptions.DeliveryOptions.SaturdayDeliveryIndicator = "Y";
            }
            // PickupOptions is likewise rebuilt on each call, so it is always present, possibly
            // with no indicators set.
            request.ShipmentServiceOptions.PickupOptions = new PickupOptionsType();
            if (this.accessorials.ContainsName("Inside Pickup"))
            {
                request.ShipmentServiceOptions.PickupOptions.InsidePickupIndicator = "Y";
            }
            if (this.accessorials.ContainsName("Weekend Pickup"))
            {
                request.ShipmentServiceOptions.PickupOptions.WeekendPickupIndicator = "Y";
            }
            if (this.accessorials.ContainsName("Limited Access Pickup"))
            {
                request.ShipmentServiceOptions.PickupOptions.LimitedAccessPickupIndicator = "Y";
            }
            if (this.accessorials.ContainsName("Liftgate Service Pickup"))
            {
                request.ShipmentServiceOptions.PickupOptions.LiftGateRequiredIndicator = "Y";
            }
        }
    }
}
