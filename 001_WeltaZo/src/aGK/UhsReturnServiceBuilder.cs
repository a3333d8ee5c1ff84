/*
 * Sets the return-service code on a shipment request when the shipment carries one of four return
 * accessorials, and leaves the request alone otherwise.
 */
using at;
using WeltaZo.Carriers.Uhs;
using WeltaZo.Carriers.Uhs.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;

namespace aGK
{
    class UhsReturnServiceBuilder : WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.IShipmentRequestCustomizer
    {
        readonly Shipment _shipment;
        readonly App.Shipping.Support.ShipmentReferenceLookup _accessorials;
        readonly UhsAccountProperties _accountProperties;

        public UhsReturnServiceBuilder(Shipment shipment, App.Shipping.Support.ShipmentReferenceLookup accessorials, UhsAccountProperties accountProperties)
        {
            _shipment = shipment;
            _accessorials = accessorials;
            _accountProperties = accountProperties;
        }

        public void Customize(ShipmentRequest shipRequest)
        {
            // A null code means no return accessorial matched, so no ReturnService element is
            // added.
            string returnServiceCode = GetReturnServiceCode();
            if (string.IsNullOrEmpty(returnServiceCode))
                return;

            shipRequest.Shipment.ReturnService = new ReturnServiceType { Code = returnServiceCode };
        }

        /// <summary>
        /// Names are tested in a fixed order and the first match wins: print-and-mail gives 02, one
        /// attempt 03, three attempts 05 and print label 09. With both one-attempt and
        /// three-attempt present, 03 is returned.
        /// </summary>
        private string GetReturnServiceCode()
        {
            if (_accessorials.ContainsName("Returns Print and Mail Return Label"))
            {
                return "02";
            }
            if (_accessorials.ContainsName("Returns Service One Attempt"))
            {
                return "03";
            }
            if (_accessorials.ContainsName("Returns Service Three Attempts"))
            {
                return "05";
            }
            if (_accessorials.ContainsName("Returns Print Return Label"))
            {
                return "09";
            }
            return null;
        }
    }
}
