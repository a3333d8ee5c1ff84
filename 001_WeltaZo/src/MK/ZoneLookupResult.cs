namespace MK
{
    /// <summary>
    /// One zone row found for a lane: the service, both postal codes, the zone, the transit days,
    /// the sort code and the delivery options of the lane.
    /// </summary>
    internal class ZoneLookupResult
    {
        /// <summary>The carrier service.</summary>
        public Fz.CarrierServiceInfo Jf { get; set; }

        /// <summary>The origin postal code.</summary>
        public string GD { get; set; }

        /// <summary>The destination postal code.</summary>
        public string Nj { get; set; }

        /// <summary>The zone.</summary>
        public int Nm { get; set; }

        /// <summary>The transit days.</summary>
        public int Np { get; set; }

        /// <summary>The sort code.</summary>
        public string Ns { get; set; }

        /// <summary>Whether Saturday delivery is offered.</summary>
        public bool Nv { get; set; }

        /// <summary>Whether early delivery is offered.</summary>
        public bool Ny { get; set; }

        /// <summary>The lane marker ("EC" or empty).</summary>
        public string NB { get; set; }
    }
}
