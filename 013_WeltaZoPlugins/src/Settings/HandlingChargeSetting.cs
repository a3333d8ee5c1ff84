/*
 * Holds one handling charge rule for a site, carrier, service and level, with its type, its amount
 * stored as text and a pending change operation.
 */
using System;

namespace WeltaZo.Plugins.Settings
{
    public class HandlingChargeSetting
    {
        public string Site { get; set; }
        public string Carrier { get; set; }
        public string Service { get; set; }
        public string Level { get; set; }
        public string Type { get; set; }
        public string Amount { get; set; }
        public HandlingChargeSettingChangeOperation ChangeOperation { get; set; }
    }
}
