/*
 * Picks the service agent on each call: when the settings' TestMode flag is set it returns the
 * canned-data MockPbsServiceAgent, otherwise it returns a new PbsServiceAgent.
 */
using WeltaZo.Plugins.Extensions;

namespace WeltaZo.EvsaDex
{
    public sealed class ServiceAgentFinder
    {
        private ServiceAgentFinder() { }

        static ServiceAgentFinder() { }
        
        public static IPbsServiceAgent FindServiceAgent()
        {
            return TestMode() ? new MockPbsServiceAgent() : (IPbsServiceAgent)new PbsServiceAgent();
        }

        private static bool TestMode()
        {
            return EvsaDexConfigurationsLoader.GetEvsaDexSettings().TestMode;
        }

    }
}
