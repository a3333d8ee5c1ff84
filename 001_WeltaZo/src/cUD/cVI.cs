namespace cUD
{
    /// <summary>
    /// The label settings of an Endicia service (rstServiceMapEnd): label type and subtype, mail
    /// class, mailpiece shape, integrated customs form, package type indicator, sort type and entry
    /// facility, as the rate and label requests send them.
    /// </summary>
    internal class cVI
    {
        public cVI(string serviceCode)
        {
            this.ServiceCode = serviceCode;
        }

        public string ServiceCode { get; private set; }

        /// <summary>Label type.</summary>
        public string cbt { get; set; }

        /// <summary>Label subtype; null when none.</summary>
        public string cVR { get; set; }

        /// <summary>Mail class.</summary>
        public string byV { get; set; }

        /// <summary>Mailpiece shape.</summary>
        public string cVV { get; set; }

        /// <summary>Integrated customs form type.</summary>
        public string cVY { get; set; }

        /// <summary>Package type indicator; null when none.</summary>
        public string cWb { get; set; }

        /// <summary>Sort type; null when none.</summary>
        public string dalneNor { get; set; }

        /// <summary>Entry facility; null when none.</summary>
        public string cWh { get; set; }
    }
}
