using System;
using System.Collections.Generic;

namespace bVg
{
    /// <summary>
    /// An LSO rate (WeltaZo.Framework.Lso.LsoRateService): the total charge, the billed weight, the
    /// expected delivery date, the zone, the surcharges by name and the base charge they leave.
    /// </summary>
    internal class bVf
    {
        public decimal aEA { get; set; }

        public int? aQN { get; set; }

        public DateTime? aYl { get; set; }

        public int Nm { get; set; }

        public Dictionary<string, decimal> bUT { get; set; }

        public decimal aFl { get; set; }
    }
}
