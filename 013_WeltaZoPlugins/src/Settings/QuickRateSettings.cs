/*
 * Serializable set of display flags for quick rating. A new object has ShowFreightClass,
 * ShowNegRate, ShowPubRate and ShowDims set to true, and ShowServiceDays and ShowZones set to
 * false.
 */
using System;

namespace WeltaZo.Plugins.Settings
{
    [Serializable]
    public class QuickRateSettings
    {
        public QuickRateSettings()
        {
            this.ShowFreightClass = true;
            this.ShowNegRate = true;
            this.ShowPubRate = true;
            this.ShowDims = true;
            this.ShowServiceDays = false;
            this.ShowZones = false;
        }
        public bool ShowServiceDays { get; set; }
        public bool ShowFreightClass{get;set;}
        public bool ShowZones { get; set; }
        public bool ShowPubRate { get; set; }
        public bool ShowNegRate { get; set; }
        public bool ShowDims { get; set; }
    }
}
