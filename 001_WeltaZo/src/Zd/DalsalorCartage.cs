using sW = WeltaZo.Integration.DataObjects.Shipping;
using sL = WeltaZo.Integration.DataObjects.Management;
using vP = WeltaZo.Core;

namespace Zd
{
    /// <summary>
    /// DALSALOR package exception checks; the flags come from the current data.
    /// </summary>
    internal class DalsalorCartage : at.jU
    {
        private agu exceptionRate;
        public DalsalorCartage(string countryName)
            : base(countryName, "DALSALOR")
        {
        }

        /// <summary>
        /// Does nothing unless the base check passes; when results exist, the exception rate is
        /// taken from the first one.
        /// </summary>
        protected override void ke()
        {
            if (!jZ) return;

            jW.jK = aAN.tU.aBw(jW.cq);
            if (jW.jK.Count > 0)
            {
                // A value of "1" selects one rate kind and any other value selects the other.
                if (jW.jK[0].jP == "1")
                    ExceptionRate = agu.agv;
                else
                    ExceptionRate = agu.agw;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is reweigh.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is reweigh; otherwise, <c>false</c>.
        /// </value>
        public bool IsReweigh
        {
            get
            {
                return aAN.tU.aBy(jA);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is additional handling.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is additional handling; otherwise, <c>false</c>.
        /// </value>
        public bool IsAdditionalHandling
        {
            get
            {
                return aAN.tU.aBz(jA);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is oversize.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is oversize; otherwise, <c>false</c>.
        /// </value>
        public bool IsOversize
        {
            get
            {
                return aAN.tU.aBA(jA);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is unauthorized packages.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is unauthorized packages; otherwise, <c>false</c>.
        /// </value>
        public bool IsUnauthorizedPackages
        {
            get
            {
                return aAN.tU.aBB(jA);
            }
        }

        /// <summary>
        /// DALSALOR exception rate
        /// </summary>

        public agu ExceptionRate
        {
            get { return exceptionRate; }
            set { exceptionRate = value; }
        }
    }
}
