/*
 * Builds the single shipment charge that says who pays for a shipment request. Customize replaces
 * the request's charge list with the result of BuildShipmentCharge. That method reads the billing
 * options accessorial and the shipment's bill-to reference address, and falls back to billing the
 * shipper's own account.
 */
using at;
using WeltaZo.Carriers.Uhs;
using WeltaZo.Carriers.Uhs.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Linq;
using Shipment = WeltaZo.Core.Shipment;

namespace aGK
{
    class UhsPaymentBuilder : WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.IShipmentRequestCustomizer
    {
        readonly Shipment _shipment;
        readonly App.Shipping.Support.ShipmentReferenceLookup _accessorials;
        readonly UhsAccountProperties _accountProperties;

        public UhsPaymentBuilder(Shipment shipment, App.Shipping.Support.ShipmentReferenceLookup accessorials, UhsAccountProperties accountProperties)
        {
            _shipment = shipment;
            _accessorials = accessorials;
            _accountProperties = accountProperties;
        }

        public void Customize(ShipmentRequest shipRequest)
        {
            shipRequest.Shipment.PaymentInformation.ShipmentCharge = new[] { BuildShipmentCharge() };
        }

        /// <summary>
        /// Type 01 is set on the charge in every path.
        /// </summary>
        private ShipmentChargeType BuildShipmentCharge()
        {
            ShipmentChargeType sct = new ShipmentChargeType { Type = "01" };
            if (_accessorials.ContainsName("Billing Options"))
            {
                App.Shipping.Support.ReferenceValue obj = _accessorials.FindByName("Billing Options");
                // The branches depend on whether a bill-to address exists. With one, option T
                // bills a third party and R bills the receiver; both use SecondValue as the
                // account number and match the option case-insensitively.
                Address address = _shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.Bill);
                if (address != null)
                {
                    if (string.Compare(obj.OptionValue, "T", true) == 0)
                    {
                        // The third-party country code comes from building a Country from the
                        // address's country name and taking its two-letter ISO code; the receiver
                        // branch sends only the postal code.
                        sct.BillThirdParty = new BillThirdPartyChargeType()
                        {
                            AccountNumber = obj.SecondValue,
                            Address = new AccountAddressType()
                            {
                                CountryCode = new WeltaZo.Core.Countries.Country(address.CountryName).IsoAlpha2,
                                PostalCode = address.PostalCode
                            }
                        };
                    }
                    if (string.Compare(obj.OptionValue, "R", true) == 0)
                    {
                        sct.BillReceiver = new BillReceiverType()
                        {
                            AccountNumber = obj.SecondValue,
                            Address = new BillReceiverAddressType()
                            {
                                PostalCode = address.PostalCode
                            }
                        };
                    }
                    return sct;
                }
                else if (string.Compare(obj.OptionValue, "C", true) == 0)
                {
                    // Without a bill-to address, option C marks the consignee as billed and skips
                    // the shipper account.
                    sct.ConsigneeBilledIndicator = "Y";
                    return sct;
                }
            }
            // Reached when there is no billing options accessorial, or when there is no bill-to
            // address and the option is not C; the shipper number comes from the account
            // properties.
            sct.BillShipper = new BillShipperType { AccountNumber = _accountProperties.ShipperNumber };
            return sct;
        }
    }
}
