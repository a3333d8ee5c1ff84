/*
 * Adjusts an outgoing shipment request for the hold-at-access-point, addressee-only and
 * direct-delivery accessorials chosen on a shipment. The constructor keeps the shipment, its
 * accessorial lookup and the account properties. Customize then reads the shipment and the lookup
 * to add indication, service-option and alternate-address data onto the request passed in.
 */
using at;
using WeltaZo.Carriers.Uhs;
using WeltaZo.Carriers.Uhs.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using System.Linq;
using Shipment = WeltaZo.Core.Shipment;

namespace aGK
{
    class UhsAccessPointBuilder : WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.IShipmentRequestCustomizer
    {
        readonly Shipment _shipment;
        readonly App.Shipping.Support.ShipmentReferenceLookup _accessorials;
        readonly UhsAccountProperties _accountProperties;

        public UhsAccessPointBuilder(Shipment shipment, App.Shipping.Support.ShipmentReferenceLookup accessorials, UhsAccountProperties accountProperties)
        {
            _shipment = shipment;
            _accessorials = accessorials;
            _accountProperties = accountProperties;
        }

        /// <summary>
        /// Does nothing unless the hold accessorial is present. The addressee-only and
        /// direct-delivery checks further down come after that early return, so they are only
        /// applied to requests that also hold at an access point.
        /// </summary>
        public void Customize(ShipmentRequest shipRequest)
        {
            App.Shipping.Support.ReferenceValue holdAtAccessPoint = _accessorials.FindByName("Hold at DALSALOR Access Point");
            if (holdAtAccessPoint == null)
                return;

            // Replaces any existing indication list with a single entry of code 01.
            shipRequest.Shipment.ShipmentIndicationType = new[] { new IndicationType { Code = "01" } };

            if (!string.IsNullOrEmpty(holdAtAccessPoint.SecondValue))
            {
                // Service options may be null on the incoming request, so each block that writes
                // to them creates the object first, and later blocks reuse it.
                if (shipRequest.Shipment.ShipmentServiceOptions == null)
                    shipRequest.Shipment.ShipmentServiceOptions = new ShipmentTypeShipmentServiceOptions();
                shipRequest.Shipment.ShipmentServiceOptions.EPRAReleaseCode = holdAtAccessPoint.SecondValue;
            }
            // The access point comes from the first reference address typed AlternateDelivery;
            // without one, no alternate delivery address is sent.
            Address dalsalorAccessPoint = _shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.AlternateDelivery);
            if (dalsalorAccessPoint != null)
            {
                // All three address lines are passed even when empty, and the country is fixed to
                // US rather than read from the address.
                shipRequest.Shipment.AlternateDeliveryAddress = new AlternateDeliveryAddressType
                {
                    Address = new ADLAddressType
                    {
                        AddressLine = new string[] { dalsalorAccessPoint.AddressLine1, dalsalorAccessPoint.AddressLine2, dalsalorAccessPoint.AddressLine3 },
                        City = dalsalorAccessPoint.City,
                        CountryCode = "US",
                        PostalCode = dalsalorAccessPoint.PostalCode,
                        StateProvinceCode = dalsalorAccessPoint.State,
                    },
                    AttentionName = dalsalorAccessPoint.ContactName,
                    Name = dalsalorAccessPoint.CompanyName,
                    DALSALORAccessPointID = dalsalorAccessPoint.ReferenceNumber
                };
            }
            // Sets the flag to Y when the matching accessorial name is present.
            if (IsAddresseeOnlyDelivery())
            {
                if (shipRequest.Shipment.ShipmentServiceOptions == null)
                    shipRequest.Shipment.ShipmentServiceOptions = new ShipmentTypeShipmentServiceOptions();
                shipRequest.Shipment.ShipmentServiceOptions.DeliverToAddresseeOnlyIndicator = "Y";
            }
            if (IsDirectDeliveryOnly())
            {
                if (shipRequest.Shipment.ShipmentServiceOptions == null)
                    shipRequest.Shipment.ShipmentServiceOptions = new ShipmentTypeShipmentServiceOptions();
                shipRequest.Shipment.ShipmentServiceOptions.DirectDeliveryOnlyIndicator = "Y";
            }
        }

        private bool IsAddresseeOnlyDelivery()
        {
            if (_accessorials.ContainsName("Addressee Only Delivery"))
            {
                return true;
            }
            return false;
        }

        private bool IsDirectDeliveryOnly()
        {
            if (_accessorials.ContainsName("Direct Delivery Only"))
            {
                return true;
            }
            return false;
        }
    }
}
