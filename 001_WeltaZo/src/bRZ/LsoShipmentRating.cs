using System.Collections.Generic;
using at;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;

namespace bRZ
{
    /// <summary>
    /// LSO shipment rating.
    /// </summary>
    internal class LsoShipmentRating : iX
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="shipment">The shipment being rated.</param>
        public LsoShipmentRating(Shipment shipment)
            : base(shipment)
        {
        }


        /// <summary>
        /// Creates no surcharge info for a special service.
        /// </summary>
        /// <param name="serviceInfo"></param>
        /// <param name="specialServiceInfo"></param>
        /// <param name="rate"></param>
        /// <param name="specialServiceInfoList"></param>
        /// <returns>Always null.</returns>
        protected override NE.RV jb(ServiceInfo serviceInfo, NE.Se specialServiceInfo, PackageRate rate, List<NE.Se> specialServiceInfoList)
        {
            // Returning null means this rating adds no per-special-service surcharge object.
            return null;
        }
    }
}
