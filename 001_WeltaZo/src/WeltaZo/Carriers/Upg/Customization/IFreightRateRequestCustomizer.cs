/*
 * Contract for in-place changes to a FreightRateRequest; Customize returns nothing.
 */
namespace WeltaZo.Carriers.Upg.Customization {
	internal interface IFreightRateRequestCustomizer {
		void Customize(WeltaZo.Carriers.Upg.FreightRate.FreightRateRequest request);
	}
}
