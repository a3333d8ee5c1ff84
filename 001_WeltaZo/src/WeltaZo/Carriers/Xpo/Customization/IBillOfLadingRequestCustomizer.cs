/*
 * Contract for in-place changes to a CreateBillOfLadingRequest before further use.
 */
using WeltaZo.Carriers.Xpo.Proxy.Create;

namespace WeltaZo.Carriers.Xpo.Customization {
	internal interface IBillOfLadingRequestCustomizer {
		void Customize(CreateBillOfLadingRequest request);
	}
}
