/*
 * Applies the "Billing Options" accessorial to a ship request whose shipper, payment payor and
 * label specification are already filled in, as Ws2018Implementation.SetRequestOptions builds
 * them. Option "S" puts another sender account and the shipper reference address in place, then
 * returns. Options "C", "R" and "T" change the payment type. After that the payor is either
 * removed, for a collect shipment without an account, or rebuilt from the accessorial's account
 * number and country name. Without the accessorial the request is left as it is.
 */
using System;
using System.Linq;
using WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration.Carriers.Factory;
using WeltaZo.Integration.Carriers.Shipping.Fdx;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using JetBrains.Annotations;

namespace WeltaZo.Integration.Carriers.Fdx_WS2017.Fws
{
    using Address = WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.Address;

    /// <summary>
    /// Only SetRequestOptions is overridden; the state it reads (_accessorials, _shipment) is held
    /// by the base class and passed in through the constructor.
    /// </summary>
    internal class BillingOptionsImplementation : FwsImplementation
    {
        public BillingOptionsImplementation([NotNull] Site site, [NotNull] FwsCredentials fwsCredentials, [NotNull] FdxAccountProperties accountProperties,
            [NotNull] IShippingService service, Shipment shipment, Package package, [NotNull] IAccessorialList accessorials)
            : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
        { }

        public override void SetRequestOptions(ProcessShipmentRequest request)
        {
            if (_accessorials.Has("Billing Options"))
            {
                var billingOptions = _accessorials.Find("Billing Options");

                // Sender billing with another account and address
                if (billingOptions.Option.Equals("S", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The alternate billing address is the shipment's first reference address of
                    // type Shipper. If there is none, the method returns and the request keeps the
                    // payor and shipper it already had.
                    var billingAddress = _shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.Shipper);
                    if (billingAddress == null)
                    {
                        return;
                    }

                    // The account number and every address field except AddressLine2 and
                    // AddressLine3 must be non-empty. If any is missing nothing is changed, and
                    // the return below still skips the C/R/T handling.
                    if (!string.IsNullOrEmpty(billingOptions.AccountNumber)
                        && !string.IsNullOrEmpty(billingAddress.AddressLine1)
                        && !string.IsNullOrEmpty(billingAddress.City)
                        && !string.IsNullOrEmpty(billingAddress.State)
                        && !string.IsNullOrEmpty(billingAddress.PostalCode)
                        && !string.IsNullOrEmpty(billingAddress.CountryName))
                    {
                        var country = CountryLookup.FindByName(billingAddress.CountryName);

                        // The same account number is written to payor, shipper and client detail,
                        // so all three carry the alternate account.
                        request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.AccountNumber = billingOptions.AccountNumber;
                        request.RequestedShipment.Shipper.AccountNumber = billingOptions.AccountNumber;
                        request.ClientDetail.AccountNumber = billingOptions.AccountNumber;

                        // Null second and third address lines become empty strings, so StreetLines
                        // always holds three entries. A country name the lookup does not find
                        // falls back to "US".
                        request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address = new Address
                        {
                            StreetLines = new[]
                            {
                                billingAddress.AddressLine1,
                                billingAddress.AddressLine2 ?? string.Empty,
                                billingAddress.AddressLine3 ?? string.Empty,
                            },
                            City = billingAddress.City,
                            StateOrProvinceCode = billingAddress.State,
                            PostalCode = billingAddress.PostalCode,
                            CountryCode = country == null ? "US" : country.IsoAlpha2,
                        };

                        // When "Print Return Label" is present, the shipper and label origin stay
                        // as built earlier. Otherwise both reuse the payor's Address object, so
                        // all three share one instance and a later edit to one shows in all.
                        if (!_accessorials.Has("Print Return Label"))
                        {
                            request.RequestedShipment.Shipper.Address = request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address;
                            request.RequestedShipment.LabelSpecification.PrintedLabelOrigin = new ContactAndAddress
                            {
                                Address = request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address
                            };
                        }
                    }

                    return;
                }

                // Every option other than S reaches this point. C, R and T set the payment type,
                // and any other value keeps the type already on the request.
                if (billingOptions.Option.Equals("C", StringComparison.InvariantCultureIgnoreCase))
                {
                    request.RequestedShipment.ShippingChargesPayment.PaymentType = PaymentType.COLLECT;
                }

                if (billingOptions.Option.Equals("R", StringComparison.InvariantCultureIgnoreCase))
                {
                    request.RequestedShipment.ShippingChargesPayment.PaymentType = PaymentType.RECIPIENT;
                }

                if (billingOptions.Option.Equals("T", StringComparison.InvariantCultureIgnoreCase))
                {
                    request.RequestedShipment.ShippingChargesPayment.PaymentType = PaymentType.THIRD_PARTY;
                }

                // A collect shipment with no account number is sent with no payor at all.
                if (request.RequestedShipment.ShippingChargesPayment.PaymentType == PaymentType.COLLECT
                    && string.IsNullOrEmpty(billingOptions.AccountNumber))
                {
                    request.RequestedShipment.ShippingChargesPayment.Payor = null;
                    return;
                }

                // Value holds the payor's country name and defaults to "UNITED STATES". For
                // example, Option "T", AccountNumber "123" and Value "CANADA" give THIRD_PARTY,
                // payor account 123, CountryName CANADA and the code the lookup finds, or "US" if
                // it finds none.
                var countryName = string.IsNullOrEmpty(billingOptions.Value) ? "UNITED STATES" : billingOptions.Value;
                var payorCountry = CountryLookup.FindByName(countryName);

                // The new payor replaces the earlier one outright, so the earlier contact and
                // street address are dropped and only the account number and country remain.
                request.RequestedShipment.ShippingChargesPayment.Payor = new Payor
                {
                    ResponsibleParty = new Party
                    {
                        AccountNumber = billingOptions.AccountNumber,
                        Address = new Address
                        {
                            CountryCode = payorCountry == null ? "US" : payorCountry.IsoAlpha2,
                            CountryName = countryName,
                        }
                    }
                };
            }
        }
    }
}
