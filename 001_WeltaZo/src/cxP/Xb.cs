/*
 * Adjusts a carrier ship request's payment and shipper data from the shipment's "Billing Options"
 * reference value before the request is sent. The option code in OptionValue picks the mode,
 * matched case-insensitively: "S" moves the shipper and payor account to SecondValue and copies
 * the shipper reference address onto them. "C", "R" and "T" set the payment type, and the payor is
 * then rebuilt from SecondValue and ThirdValue. The constructor only forwards its arguments to
 * cqF, which supplies WN and rq.
 */
namespace cxP
{
    using System;
    using System.Linq;
    using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
    using WeltaZo.Integration.DataObjects.Rating;
    using WeltaZo.Integration.DataObjects.Shipping;

    internal class Xb : cqF
    {
        public Xb(
            WeltaZo.Integration.Managers.Site site,
            cwp.FdxCredential fwsCredentials,
            WeltaZo.Integration.DataObjects.Management.FdxAccountProperties accountProperties,
            crw.cto service,
            WeltaZo.Core.Shipment shipment,
            WeltaZo.Integration.DataObjects.Shipping.Package package,
            App.Shipping.Support.ShipmentReferenceLookup accessorials)
            : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
        {
        }

        /// <summary>
        /// Does nothing when there is no "Billing Options" reference.
        /// </summary>
        public override void hp(ProcessShipmentRequest request)
        {
            if (WN.ContainsName("Billing Options"))
            {
                App.Shipping.Support.ReferenceValue billingOptions = WN.FindByName("Billing Options");
                if (billingOptions.OptionValue.Equals("S", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The "S" branch needs a shipper-type reference address; without one the
                    // request is left unchanged.
                    WeltaZo.Integration.DataObjects.Shipping.Address erzAddress = rq.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.Shipper);
                    if (erzAddress == null)
                    {
                        return;
                    }

                    // Every field checked here must be non-empty, or the branch changes nothing
                    // and only returns. AddressLine2 and AddressLine3 may be missing and become
                    // empty street lines.
                    if (!string.IsNullOrEmpty(billingOptions.SecondValue) && !string.IsNullOrEmpty(erzAddress.AddressLine1) && !string.IsNullOrEmpty(erzAddress.City) && !string.IsNullOrEmpty(erzAddress.State) && !string.IsNullOrEmpty(erzAddress.PostalCode) && !string.IsNullOrEmpty(erzAddress.CountryName))
                    {
                        // Assumes ShippingChargesPayment.Payor.ResponsibleParty already exists on
                        // the request, since the lines below write into it without creating it.
                        Country country = RatingLookups.CountryLookup.ResolveCountry(erzAddress.CountryName, CountryIsoType.Alpha2);
                        request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.AccountNumber = billingOptions.SecondValue;
                        request.RequestedShipment.Shipper.AccountNumber = billingOptions.SecondValue;
                        request.ClientDetail.AccountNumber = billingOptions.SecondValue;
                        Party responsibleParty = request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty;
                        // A country name the lookup cannot resolve falls back to "US".
                        responsibleParty.Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
                        {
                            StreetLines = new string[] { erzAddress.AddressLine1, erzAddress.AddressLine2 ?? string.Empty, erzAddress.AddressLine3 ?? string.Empty },
                            City = erzAddress.City,
                            StateOrProvinceCode = erzAddress.State,
                            PostalCode = erzAddress.PostalCode,
                            CountryCode = country == null ? "US" : country.IsoAlpha2
                        };

                        // Without "Print Return Label", the shipper address and the label origin
                        // are given the same Address instance as the responsible party. A later
                        // change to one of them shows up in all three.
                        if (!WN.ContainsName("Print Return Label"))
                        {
                            request.RequestedShipment.Shipper.Address = request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address;
                            request.RequestedShipment.LabelSpecification.PrintedLabelOrigin = new ContactAndAddress
                            {
                                Address = request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address
                            };
                        }
                    }

                    // The "S" branch always stops here, so the payor rebuild below never replaces
                    // what it set.
                    return;
                }
                else if (billingOptions.OptionValue.Equals("C", StringComparison.InvariantCultureIgnoreCase))
                {
                    request.RequestedShipment.ShippingChargesPayment.PaymentType = PaymentType.COLLECT;
                }
                else if (billingOptions.OptionValue.Equals("R", StringComparison.InvariantCultureIgnoreCase))
                {
                    request.RequestedShipment.ShippingChargesPayment.PaymentType = PaymentType.RECIPIENT;
                }
                else if (billingOptions.OptionValue.Equals("T", StringComparison.InvariantCultureIgnoreCase))
                {
                    request.RequestedShipment.ShippingChargesPayment.PaymentType = PaymentType.THIRD_PARTY;
                }

                // PaymentType may still be COLLECT from before this method if the option code is
                // not "C", "R" or "T". With no account number in that case, the payor is removed
                // entirely.
                if (request.RequestedShipment.ShippingChargesPayment.PaymentType == PaymentType.COLLECT &&
                    string.IsNullOrEmpty(billingOptions.SecondValue))
                {
                    request.RequestedShipment.ShippingChargesPayment.Payor = null;
                    return;
                }

                // For example, an empty ThirdValue gives "UNITED STATES", which is resolved to an
                // alpha-2 code, or "US" if the lookup returns null.
                var billToCountry = string.IsNullOrEmpty(billingOptions.ThirdValue) ? "UNITED STATES" : billingOptions.ThirdValue;

                var country1 = RatingLookups.CountryLookup.ResolveCountry(billToCountry, CountryIsoType.Alpha2);
                // Replaces any existing payor. The new responsible party carries only the account
                // number and the country code and name, with no street address.
                request.RequestedShipment.ShippingChargesPayment.Payor = new Payor
                {
                    ResponsibleParty = new Party
                    {
                        AccountNumber = billingOptions.SecondValue,
                        Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
                        {
                            CountryCode = country1 == null ? "US" : country1.IsoAlpha2,
                            CountryName = billToCountry
                        }
                    }
                };
            }
        }
    }
}
