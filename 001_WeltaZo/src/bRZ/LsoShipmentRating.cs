using System.Collections.Generic;
using at;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;

namespace bRZ
{
    /// <summary>
    /// LSO shipment rating.
    /// </summary>
    internal class LsoShipmentRating : at.ShippingBindingDalsalorInformation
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
        protected override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge DoRating(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            // Returning null means this rating adds no per-special-service surcharge object.
            return null;
        }
    }
}
