/*
 * Contract for in-place changes to a FreightShipRequest; Customize returns nothing.
 */
namespace WeltaZo.Carriers.Upg.Customization {
	internal interface IFreightShipRequestCustomizer {
		void Customize(WeltaZo.Carriers.Upg.FreightShip.FreightShipRequest shipRequest);
	}
}
