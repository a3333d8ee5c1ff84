using System.Collections.Generic;

namespace ajy
{
    /// <summary>
    /// The configuration a DALSALOR host message sets for an account: the properties of its shipper
    /// and of the mailbox system.
    /// </summary>
    internal class HostConfiguration
    {
        public string AccountNumber { get; set; }

        public Dictionary<string, string> ShipperProperties { get; set; }

        public Dictionary<string, string> SystemProperties { get; set; }
    }
}
