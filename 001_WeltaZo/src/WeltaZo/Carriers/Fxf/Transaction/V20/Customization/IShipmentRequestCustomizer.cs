/*
 * Contract for in-place changes to a V20 Fxf ProcessShipmentRequest; Customize returns nothing.
 */
namespace WeltaZo.Carriers.Fxf.Transaction.V20.Customization {
    internal interface IShipmentRequestCustomizer {
        void Customize(WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.ProcessShipmentRequest request);
    }
}
