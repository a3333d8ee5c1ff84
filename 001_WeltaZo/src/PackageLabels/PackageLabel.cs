using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;

namespace PackageLabels
{
    class PackageLabel : WeltaZo.Core.Processing.PackageShipper
    {
        public PackageLabel(WeltaZo.Core.Shipment shipment, Package package)
            : base(shipment, package) {
        }

        /// <summary>
        /// The tracking number is the one TrackingNumberProvider builds for the shipment and package.
        /// </summary>
        protected override string AssignTrackingNumber()
        {
            TrackingNumberProvider enVoid = new TrackingNumberProvider(Shipment, Package);
            return enVoid.BuildProNumber();
        }
    }
}
