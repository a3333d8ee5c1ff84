using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;

namespace PackageLabels
{
    class PackageLabel : App.Shipping.Support.CarrierShipperBase
    {
        public PackageLabel(Shipment shipment, Package package)
            : base(shipment, package) {
        }

        /// <summary>
        /// Label text is the tracking number built from PackageTracking and ExtraData.
        /// </summary>
        protected override string GetLabelText()
        {
            cbO.TrackingNumberProvider enVoid = new cbO.TrackingNumberProvider(PackageTracking, ExtraData);
            return enVoid.GetTrackingNumber();
        }
    }
}
