using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using System.Collections.Generic;

namespace bqc
{
    class UmiPackageLabelData : WeltaZo.Core.Processing.PackageShipper
    {
        bqo serviceProperties;
        public UmiPackageLabelData(Shipment shipment, Package package)
            : base(shipment, package)
        {
            // Service properties are loaded once, when the label data is constructed.
            serviceProperties = new bqo(gC.SiteName, gQ(gC));
        }
        /// <summary>
        /// The text is only produced when JH is set; otherwise it is empty.
        /// </summary>
        protected override string gT()
        {
            if (serviceProperties.JH)
                return new brY(gC, gE).gT();
            return string.Empty;
        }
        protected override string gV()
        {
            if (serviceProperties.JH)
                return new brY(gC, gE).brU();
            return string.Empty;
        }
        /// <summary>
        /// Returns the service's special services that the package does not already have, so none
        /// are listed twice.
        /// </summary>
        protected override List<SpecialService> gR()
        {
            List<SpecialService> ss = new List<SpecialService>();
            foreach (SpecialService s in serviceProperties.aeX(gC, gE))
            {
                if (!gC.HasPackageSpecialService(gE.PackageIdentifier.PackageNumber, s.SpecialServiceName))
                    ss.Add(s);
            }
            return ss;
        }
    }
}
