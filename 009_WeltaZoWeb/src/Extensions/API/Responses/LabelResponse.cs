/*
 * Label result identifying the package by order, shipment and package number, with its tracking
 * number; Label pairs the label bytes with a type text.
 */
namespace WeltaZo.Web.Extensions.API.Responses
{
    public class LabelResponse : BaseResponse
    {
        public string OrderNumber { get; set; }

        public string ShipmentNumber { get; set; }

        public int PackageNumber { get; set; }

        public string TrackingNumber { get; set; }

        public Label Label { get; set; }
    }

    public class Label
    {
        public byte []EncodedLabel { get; set; }

        public string Type { get; set; }
    }
}
