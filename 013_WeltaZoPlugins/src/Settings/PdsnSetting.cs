/*
 * Serializable holder for PDSN options: a UCC number, an instruction, and AssignAllItems and
 * OverPack values stored as strings.
 */
using System;

namespace WeltaZo.Plugins.Settings
{
    [Serializable]
    public class PdsnSetting
    {
        public string UCCNumber { get; set; }
        public string Instruction { get; set; }
        public string AssignAllItems { get; set; }
        public string OverPack { get; set; }
    }
}
