namespace WeltaZo.Carriers.Fdx.Fws.V21.Customization {
    internal interface IShipmentRequestCustomizer {
        void Customize(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request);
    }
}
