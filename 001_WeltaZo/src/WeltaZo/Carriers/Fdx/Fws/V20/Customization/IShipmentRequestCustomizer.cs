/*
 * Contract for in-place changes to a V20 Fdx ProcessShipmentRequest; Customize returns nothing.
 */
namespace WeltaZo.Carriers.Fdx.Fws.V20.Customization {
    internal interface IShipmentRequestCustomizer {
        void Customize(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship.ProcessShipmentRequest request);
    }
}
