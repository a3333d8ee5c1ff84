/*
 * Contract whose hp method takes a V21 Fxf ProcessShipmentRequest and returns nothing.
 */
namespace WeltaZo.Carriers.Fdx.Fws.V21.Customization {
    internal interface IShipmentRequestCustomizer {
        void hp(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request);
    }
}
