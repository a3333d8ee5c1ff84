using System;
using System.Xml.Serialization;

namespace WeltaZo.Plugins.Devices
{
    // The remaining types of the device's web-service schema. Only the members that the readers
    // use are carried; elements the schema holds beyond them are skipped when a reply is read.

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    [XmlRoot(Namespace="http://postea.com/WebServices/QubeVu", IsNullable=true)]
    public partial class QVSystemTime : QVServiceResponse
    {
    }

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    [XmlRoot(Namespace="http://postea.com/WebServices/QubeVu", IsNullable=true)]
    public partial class QVDeviceInfo : QVServiceResponse
    {
        public DeviceInfo DeviceInfo { get; set; }

        public NetworkInfo NetworkInfo { get; set; }
    }

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    [XmlRoot(Namespace="http://postea.com/WebServices/QubeVu", IsNullable=true)]
    public partial class QVCaptureDefinitionList : QVServiceResponse
    {
    }

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class Error
    {
    }

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class TrackerImage : ItemImage
    {
    }

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class LowResImage : ItemImage
    {
    }

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class HighResImage : ItemImage
    {
    }

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class ExternalData
    {
    }

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class BarcodeCapture
    {
    }

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class WireFrame
    {
    }

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class SerialNumber
    {
    }

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class DateTimeStamp
    {
    }

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class ScanId
    {
    }

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class Markings_Dimensions
    {
    }

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class Indicators
    {
    }

    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class ItemOutline
    {
    }
}
