using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System;

namespace WeltaZo.Plugins.Devices
{
    [Serializable()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlRoot(Namespace="http://postea.com/WebServices/QubeVu", IsNullable=true)]
    [XmlInclude(typeof(QVSystemTime))]
    [XmlInclude(typeof(QVDeviceInfo))]
    [XmlInclude(typeof(QVCaptureDefinitionList))]
    [XmlInclude(typeof(QVStatus))]
    public partial class QVServiceResponse
    {
        private Error errorField;
        
        public Error Error
        {
            get
            {
                return this.errorField;
            }
            set
            {
                this.errorField = value;
            }
        }
    }
    
    
    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class HighResCamCapture
    {
        private int minDpiField;
        private int maxDpiField;
        private BarcodeCapture barcodeCaptureField;
        private string imageNameField;
        
        public int MinDpi
        {
            get
            {
                return this.minDpiField;
            }
            set
            {
                this.minDpiField = value;
            }
        }
        
        public int MaxDpi
        {
            get
            {
                return this.maxDpiField;
            }
            set
            {
                this.maxDpiField = value;
            }
        }
        
        public BarcodeCapture BarcodeCapture
        {
            get
            {
                return this.barcodeCaptureField;
            }
            set
            {
                this.barcodeCaptureField = value;
            }
        }
        
        [XmlAttribute()]
        public string ImageName
        {
            get
            {
                return this.imageNameField;
            }
            set
            {
                this.imageNameField = value;
            }
        }
    }
    
    
    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class Markings
    {
        private SerialNumber serialNumberField;
        private DateTimeStamp dateTimeStampField;
        private ScanId scanIdField;
        private Markings_Dimensions dimensionsField;
        private Indicators indicatorsField;
        private ItemOutline itemOutlineField;
        
        public SerialNumber SerialNumber
        {
            get
            {
                return this.serialNumberField;
            }
            set
            {
                this.serialNumberField = value;
            }
        }
        
        public DateTimeStamp DateTimeStamp
        {
            get
            {
                return this.dateTimeStampField;
            }
            set
            {
                this.dateTimeStampField = value;
            }
        }
        
        public ScanId ScanId
        {
            get
            {
                return this.scanIdField;
            }
            set
            {
                this.scanIdField = value;
            }
        }
        
        public Markings_Dimensions Dimensions
        {
            get
            {
                return this.dimensionsField;
            }
            set
            {
                this.dimensionsField = value;
            }
        }
        
        public Indicators Indicators
        {
            get
            {
                return this.indicatorsField;
            }
            set
            {
                this.indicatorsField = value;
            }
        }
        
        public ItemOutline ItemOutline
        {
            get
            {
                return this.itemOutlineField;
            }
            set
            {
                this.itemOutlineField = value;
            }
        }
    }
    
    
    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class LowResCamCapture
    {
        private int resXField;
        
        private int resYField;
        
        private Markings markingsField;
        
        private string imageNameField;
        
        public int ResX
        {
            get
            {
                return this.resXField;
            }
            set
            {
                this.resXField = value;
            }
        }
        
        public int ResY
        {
            get
            {
                return this.resYField;
            }
            set
            {
                this.resYField = value;
            }
        }
        
        public Markings Markings
        {
            get
            {
                return this.markingsField;
            }
            set
            {
                this.markingsField = value;
            }
        }
        
        [XmlAttribute()]
        public string ImageName
        {
            get
            {
                return this.imageNameField;
            }
            set
            {
                this.imageNameField = value;
            }
        }
    }
    
    
    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class NetworkInfo
    {
        private string ipField;
        private string networkMaskField;
        private string gatewayField;
        private bool isDhcpField;
        private string leaseExpiresField;
        private string macAddressField;
        private string hostnameField;
        private bool sslEnabledField;

        public string Ip
        {
            get
            {
                return this.ipField;
            }
            set
            {
                this.ipField = value;
            }
        }

        public string NetworkMask
        {
            get
            {
                return this.networkMaskField;
            }
            set
            {
                this.networkMaskField = value;
            }
        }

        public string Gateway
        {
            get
            {
                return this.gatewayField;
            }
            set
            {
                this.gatewayField = value;
            }
        }

        public bool IsDhcp
        {
            get
            {
                return this.isDhcpField;
            }
            set
            {
                this.isDhcpField = value;
            }
        }

        public string LeaseExpires
        {
            get
            {
                return this.leaseExpiresField;
            }
            set
            {
                this.leaseExpiresField = value;
            }
        }

        public string MacAddress
        {
            get
            {
                return this.macAddressField;
            }
            set
            {
                this.macAddressField = value;
            }
        }

        public string Hostname
        {
            get
            {
                return this.hostnameField;
            }
            set
            {
                this.hostnameField = value;
            }
        }

        public bool SslEnabled
        {
            get
            {
                return this.sslEnabledField;
            }
            set
            {
                this.sslEnabledField = value;
            }
        }
    }
    
    
    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class DeviceInfo
    {
        private string modelNoField;
        private string manufacturerField;
        private string firmwareVersionField;
        private string serialNoField;
        private string certificateNoField;
        private string certificateTypeField;
        private string firmwareCrcField;
        
        public string ModelNo
        {
            get
            {
                return this.modelNoField;
            }
            set
            {
                this.modelNoField = value;
            }
        }
        
        public string Manufacturer
        {
            get
            {
                return this.manufacturerField;
            }
            set
            {
                this.manufacturerField = value;
            }
        }
        
        public string FirmwareVersion
        {
            get
            {
                return this.firmwareVersionField;
            }
            set
            {
                this.firmwareVersionField = value;
            }
        }
        
        public string SerialNo
        {
            get
            {
                return this.serialNoField;
            }
            set
            {
                this.serialNoField = value;
            }
        }
        
        public string CertificateNo
        {
            get
            {
                return this.certificateNoField;
            }
            set
            {
                this.certificateNoField = value;
            }
        }
        
        public string CertificateType
        {
            get
            {
                return this.certificateTypeField;
            }
            set
            {
                this.certificateTypeField = value;
            }
        }
        
        public string FirmwareCrc
        {
            get
            {
                return this.firmwareCrcField;
            }
            set
            {
                this.firmwareCrcField = value;
            }
        }
    }
    
    
    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    public partial class QVRect
    {
        
        private int centerXField;
        
        private int centerYField;
        
        private float d1Field;
        
        private float d2Field;
        
        private float thetaField;
        
        public int CenterX
        {
            get
            {
                return this.centerXField;
            }
            set
            {
                this.centerXField = value;
            }
        }
        
        public int CenterY
        {
            get
            {
                return this.centerYField;
            }
            set
            {
                this.centerYField = value;
            }
        }
        
        public float D1
        {
            get
            {
                return this.d1Field;
            }
            set
            {
                this.d1Field = value;
            }
        }
        
        public float D2
        {
            get
            {
                return this.d2Field;
            }
            set
            {
                this.d2Field = value;
            }
        }
        
        public float Theta
        {
            get
            {
                return this.thetaField;
            }
            set
            {
                this.thetaField = value;
            }
        }
    }
    
    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    [XmlInclude(typeof(ItemImage))]
    [XmlInclude(typeof(LowResImage))]
    [XmlInclude(typeof(HighResImage))]
    [XmlInclude(typeof(TrackerImage))]
    public partial class Image 
    {
        private string urlField;
        
        private string nameField;
        
        private string camLocationField;       
        
        [XmlAttribute()]
        public string Url
        {
            get
            {
                return this.urlField;
            }
            set
            {
                this.urlField = value;
            }
        }
        
        [XmlAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        
        [XmlAttribute()]
        public string CamLocation
        {
            get
            {
                return this.camLocationField;
            }
            set
            {
                this.camLocationField = value;
            }
        }
    }
    
    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(Namespace="http://postea.com/WebServices/QubeVu")]
    [XmlInclude(typeof(LowResImage))]
    [XmlInclude(typeof(HighResImage))]
    [XmlInclude(typeof(TrackerImage))]    
    public partial class ItemImage : Image
    {
        
        private QVRect itemRectField;
        
        private WireFrame itemWireFrameField;       
        
        public QVRect ItemRect
        {
            get
            {
                return this.itemRectField;
            }
            set
            {
                this.itemRectField = value;
            }
        }
        
        public WireFrame ItemWireFrame
        {
            get
            {
                return this.itemWireFrameField;
            }
            set
            {
                this.itemWireFrameField = value;
            }
        }
    }
}
