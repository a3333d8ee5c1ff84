using System;

namespace WeltaZo.EvsaDex
{
    // Serves as the proxy and agent for connecting to the Pbs service and 
    // interacting with it.  This is a mock service.
    public sealed class MockPbsServiceAgent : IPbsServiceAgent, IDisposable
    {
        /// <summary>
        /// Each call goes straight to the static MockHost, so exceptions from GetShipment, such as
        /// a digit-less order or a bad test file, reach the caller unhandled.
        /// </summary>
        public ShipResponseData GetShippingInfo(ShipRequestData data)
        {
            return MockHost.GetShipment(data);
        }

        public CompleteResponseData GetShipComplete(CompleteRequestData data)
        {
            return MockHost.OutputShipmentToHost(data);
        }

        public DeclineResponseData GetShipDecline(DeclineRequestData data)
        {
            return MockHost.DeclinePackage(data);
        }

        /// <summary>
        /// There is nothing to release; this exists so callers can treat it like the real agent in
        /// a using block.
        /// </summary>
        public void Dispose() 
        {
        }
    }
}
