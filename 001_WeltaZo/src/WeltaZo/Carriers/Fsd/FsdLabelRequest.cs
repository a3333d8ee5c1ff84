namespace WeltaZo.Carriers.Fsd
{
    using System.Diagnostics.CodeAnalysis;

    using WeltaZo.Integration.DataObjects.Shipping;

    // CHANGE: Request Class
    internal class FsdLabelRequest
    {
        /// <summary>
        /// Fields are readonly and set only by the constructor, so one instance builds for one
        /// shipment and package.
        /// </summary>
        protected readonly WeltaZo.Core.Shipment shipment;
        protected readonly WeltaZo.Integration.DataObjects.Shipping.Package package;
        protected readonly WeltaZo.Integration.DataObjects.Shipping.LabelType labelType;

        // CHANGE: Constructor to set shipment variables
        public FsdLabelRequest(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
        {
            this.shipment = shipment;
            this.package = package;
            this.labelType = labelType;
        }

        // CHANGE: Returns a string representing the request object
        public string GetRequestString()
        {
            // CHANGE: Check if label type is set to PDF
            if (this.labelType == WeltaZo.Integration.DataObjects.Shipping.LabelType.PDF)
            {
                // Only PDF labels produce a request body.
                return new FsdShipmentRequest(this.shipment, this.package).ToJson();
            }

            // Every other label type yields an empty string, so callers must check for it before
            // sending.
            return string.Empty;
        }
    }
}
