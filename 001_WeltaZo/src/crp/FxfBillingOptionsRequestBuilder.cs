/*
 * Adjusts an already built ProcessShipmentRequest according to a "Billing Options" accessorial,
 * choosing who pays for transportation by its TransportationAccountType code. Code S bills the
 * given account as shipper using the ShipFrom reference address. Code R makes the recipient the
 * payor. Code T makes a third party the payor, taking the address and contact from the ShipFrom
 * reference address. Build writes into existing Payor, Shipper, Recipient and LabelSpecification
 * objects, so these must already be on the request, as FxfShipmentRequestBuilder.Build leaves
 * them; running that builder afterwards would replace these changes.
 */
using WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Linq;
using Address = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Address;

namespace crp
{
    /// <summary>
    /// Keeps no state of its own; Accessorials and Shipment come from the base class constructor.
    /// </summary>
    internal class FxfBillingOptionsRequestBuilder : FxfRequestBuilderBase
    {
        public FxfBillingOptionsRequestBuilder(Domain.Site site, FwsSecurity.Credentials fwsCredentials, FxfAccountProperties accountProperties, FxfServices.ServiceDefinition service, WeltaZo.Core.Shipment shipment, Package package, Domain.Accessorials accessorials, FreightUnit freightUnit, int currentHandlingUnit)
            : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit)
        {
        }

        /// <summary>
        /// The request is left unchanged when there is no "Billing Options" accessorial or when the
        /// type code is not S, R or T (compared case-insensitively).
        /// </summary>
        public override void Build(ProcessShipmentRequest request)
        {
            if (Accessorials.HasAccessorial("Billing Options"))
            {
                var bill = Accessorials.GetAccessorial("Billing Options");
                if (bill.TransportationAccountType.Equals("S", StringComparison.InvariantCultureIgnoreCase))
                {
                    // In the S branch the billing address comes from the ShipFrom entry of
                    // ReferenceAddresses, not from ShipFromAddress; if there is no such entry the
                    // method returns without changing anything.
                    WeltaZo.Integration.DataObjects.Shipping.Address shipFrom = Shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.ShipFrom);
                    if (shipFrom == null)
                        return;
                    // All six values must be non-empty; if any is missing, the S branch changes
                    // nothing and the payor keeps the account and address it already had.
                    if (!string.IsNullOrEmpty(bill.Account) && !string.IsNullOrEmpty(shipFrom.AddressLine1) && !string.IsNullOrEmpty(shipFrom.City) && !string.IsNullOrEmpty(shipFrom.State) && !string.IsNullOrEmpty(shipFrom.PostalCode) && !string.IsNullOrEmpty(shipFrom.CountryName))
                    {
                        // An unrecognised country name yields null here, and the address then
                        // falls back to country code "US".
                        WeltaZo.Integration.DataObjects.Rating.Country country = Geography.CountryHelper.GetCountry(shipFrom.CountryName);
                        // The account is written to the payor, the shipper and the client detail,
                        // so all three name the billed account.
                        request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.AccountNumber = bill.Account;
                        request.RequestedShipment.Shipper.AccountNumber = bill.Account;
                        request.ClientDetail.AccountNumber = bill.Account;
                        request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address = new Address
                        {
                            StreetLines = new[]
                            {
                                shipFrom.AddressLine1,shipFrom.AddressLine2  ?? string.Empty,  shipFrom.AddressLine3 ?? string.Empty
                            },
                            City = shipFrom.City,
                            StateOrProvinceCode = shipFrom.State,
                            PostalCode = shipFrom.PostalCode,
                            CountryCode = country == null ? "US" : country.IsoAlpha2
                        };

                        // When a return label is printed, the shipper address and printed label
                        // origin keep their earlier values; otherwise both take the billing
                        // address built above.
                        if (!Accessorials.HasAccessorial("Print Return Label"))
                        {
                            request.RequestedShipment.Shipper.Address = request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address;
                            request.RequestedShipment.LabelSpecification.PrintedLabelOrigin = new ContactAndAddress
                            {
                                Address = request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address
                            };
                        }

                    }
                }
                else if (bill.TransportationAccountType.Equals("R", StringComparison.InvariantCultureIgnoreCase))
                {
                    // In the R branch the whole Payor is replaced, so any account or address set
                    // earlier on the responsible party is dropped; the address and contact are
                    // read from Recipient, which must already be set.
                    request.RequestedShipment.ShippingChargesPayment.PaymentType = PaymentType.RECIPIENT;
                    request.RequestedShipment.ShippingChargesPayment.Payor = new Payor
                    {
                        ResponsibleParty = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Party
                        {
                            AccountNumber = bill.Account,
                            Address = request.RequestedShipment.Recipient.Address,
                            Contact = request.RequestedShipment.Recipient.Contact
                        }
                    };
                }
                else if (bill.TransportationAccountType.Equals("T", StringComparison.InvariantCultureIgnoreCase))
                {
                    // In the T branch the payment type changes even when no ShipFrom reference
                    // address exists; in that case the responsible party keeps its earlier
                    // account, contact and address.
                    request.RequestedShipment.ShippingChargesPayment.PaymentType = PaymentType.THIRD_PARTY;
                    WeltaZo.Integration.DataObjects.Shipping.Address refShipFrom = Shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.ShipFrom);
                    if (refShipFrom != null)
                    {
                        // Unlike the S branch, the account is set only on the payor, not on the
                        // shipper or the client detail.
                        request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.AccountNumber = bill.Account;
                        request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Contact = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Contact
                        {
                            CompanyName = refShipFrom.CompanyName,
                            PersonName = refShipFrom.ContactName,
                            PhoneNumber = refShipFrom.PhoneNumber,
                            EMailAddress = refShipFrom.EmailAddress
                        };

                        // Street lines here go through the base class's StripNonPrintableText
                        // instead of the null-to-empty substitution used in the S branch.
                        request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address = new Address
                        {
                            StreetLines = StripNonPrintableText(new[] { refShipFrom.AddressLine1, refShipFrom.AddressLine2, refShipFrom.AddressLine3 }),
                            City = refShipFrom.City,
                            StateOrProvinceCode = refShipFrom.State,
                            PostalCode = refShipFrom.PostalCode,
                            CountryCode = Geography.CountryHelper.GetCountry(refShipFrom.CountryName).IsoAlpha2
                        };
                    }
                }
            }
        }
    }
}
