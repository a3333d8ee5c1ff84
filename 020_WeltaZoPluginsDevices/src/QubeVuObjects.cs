namespace WeltaZo.Plugins.Devices
{
    using System;
    using System.Diagnostics;
    using System.ComponentModel;


    /// <summary>
    /// Utility class to perform the conversion.
    /// </summary>
    public sealed class UnitsConverter
    {
        #region Private constant members
        // Factors to convert length units to inches...
        private static decimal MM_ToInches_Factor;
        private static decimal CM_ToInches_Factor;
        private static decimal M_ToInches_Factor;

        // Factors to convert weight units to pounds...
        private static decimal G_ToPounds_Factor;
        private static decimal OZ_ToPounds_Factor;
        private static decimal KG_ToPounds_Factor;
        #endregion

        #region Static Constructor -- initializes constant members
        static UnitsConverter()
        {
            MM_ToInches_Factor = 0.0393701M;
            CM_ToInches_Factor = 0.393701M;
            M_ToInches_Factor = 39.3701M;
            G_ToPounds_Factor = 0.00220462M;
            OZ_ToPounds_Factor = 0.0625M;
            KG_ToPounds_Factor = 2.2046M;
        }
        #endregion

        #region Private parameterless constructor to prevent instantiation outside of the class
        private UnitsConverter()
        {
        }
        #endregion

        #region Inches conversion methods
        public static int ConvertToInches(string uom, string value)
        {
            if (string.IsNullOrEmpty(value))
                return 0;

            decimal sValue = 0;
            decimal.TryParse(value, out sValue);

            return ConvertToInches(uom, sValue);
        }

        public static int ConvertToInches(string uom, decimal value)
        {
            decimal factor = GetInchesFactor(uom);

            return Convert.ToInt32(Math.Ceiling(value * factor));
        }
        #endregion

        #region Pounds conversion methods
        public static decimal ConvertToPounds(string uom, string value)
        {
            if (string.IsNullOrEmpty(value))
                return decimal.Zero;
            
            decimal sValue = 0;
            decimal.TryParse(value, out sValue);

            return ConvertToPounds(uom, sValue);
        }

        public static decimal ConvertToPounds(string uom, decimal value)
        {
            decimal factor = GetPoundsFactor(uom);
            return factor * value;
        }
        #endregion

        #region Private methods
        private static decimal GetInchesFactor(string uom)
        {
            if (!string.IsNullOrEmpty(uom))
            {
                if (uom.Equals("M", StringComparison.InvariantCultureIgnoreCase))
                    return UnitsConverter.M_ToInches_Factor;
                else if (uom.Equals("CM", StringComparison.InvariantCultureIgnoreCase))
                    return UnitsConverter.CM_ToInches_Factor;
                else if (uom.Equals("MM", StringComparison.InvariantCultureIgnoreCase))
                    return UnitsConverter.MM_ToInches_Factor;
            }

            return decimal.One;
        }

        private static decimal GetPoundsFactor(string uom)
        {
            if (!string.IsNullOrEmpty(uom))
            {
                if (uom.Equals("KG", StringComparison.InvariantCultureIgnoreCase) || 
                    uom.Equals("KGS", StringComparison.InvariantCultureIgnoreCase))
                    return UnitsConverter.KG_ToPounds_Factor;
                else if (uom.Equals("OZ", StringComparison.InvariantCultureIgnoreCase))
                    return UnitsConverter.OZ_ToPounds_Factor;
                else if (uom.Equals("G", StringComparison.InvariantCultureIgnoreCase))
                    return UnitsConverter.G_ToPounds_Factor;
            }
            return decimal.One;
        }        
        #endregion
    }

    #region Web message response class definition

    /// <summary>
    /// Generic message response class
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://postea.com/WebServices/QubeVu")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    public class Barcode
    {
        
        private string rawDataField;
        
        private string encodedDataField;
        
        private string decodedDataField;
        
        private string textDataField;

        public string RawData
        {
            get
            {
                return this.rawDataField;
            }
            set
            {
                this.rawDataField = value;
            }
        }
        
        public string EncodedData
        {
            get
            {
                return this.encodedDataField;
            }
            set
            {
                this.encodedDataField = value;
            }
        }
        
        public string DecodedData
        {
            get
            {
                return this.decodedDataField;
            }
            set
            {
                this.decodedDataField = value;
            }
        }
        
        public string TextData
        {
            get
            {
                return this.textDataField;
            }
            set
            {
                this.textDataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://postea.com/WebServices/QubeVu")]
    public class RawDimensions
    {
        
        private decimal lengthField;
        
        private decimal widthField;
        
        private decimal heightField;
        
        private string dimUnitField;

        public decimal Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        public decimal Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        public decimal Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DimUnit {
            get {
                return this.dimUnitField;
            }
            set {
                this.dimUnitField = value;
            }
        }
    }
    #endregion

    #region Response object definition

    /// <summary>
    /// Generic message response class
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://postea.com/WebServices/QubeVu")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    public class Dimensions {
        
        private decimal lengthField;
        
        private decimal widthField;
        
        private decimal heightField;
        
        private bool unknownDimensionsField;
        
        private bool unknownDimensionsFieldSpecified;
        
        private string unknownDimensionsReasonField;
        
        private bool irregularField;
        
        private int undersizeField;
        
        private int oversizeField;
        
        private int refinementField;
        
        private string dimUnitField;
        
        private int outOfBoundsField;
        
        public decimal Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        public decimal Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        public decimal Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UnknownDimensions {
            get {
                return this.unknownDimensionsField;
            }
            set {
                this.unknownDimensionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnknownDimensionsSpecified {
            get {
                return this.unknownDimensionsFieldSpecified;
            }
            set {
                this.unknownDimensionsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UnknownDimensionsReason {
            get {
                return this.unknownDimensionsReasonField;
            }
            set {
                this.unknownDimensionsReasonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Irregular {
            get {
                return this.irregularField;
            }
            set {
                this.irregularField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Undersize {
            get {
                return this.undersizeField;
            }
            set {
                this.undersizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Oversize {
            get {
                return this.oversizeField;
            }
            set {
                this.oversizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Refinement {
            get {
                return this.refinementField;
            }
            set {
                this.refinementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DimUnit {
            get {
                return this.dimUnitField;
            }
            set {
                this.dimUnitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int OutOfBounds {
            get {
                return this.outOfBoundsField;
            }
            set {
                this.outOfBoundsField = value;
            }
        }
    }
    #endregion

    #region Response object definition

    /// <summary>
    /// Generic message response class
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://postea.com/WebServices/QubeVu")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    public class ScaleData : object
    {
        
        private Error errorField;
        
        private int weightField;
        
        private int scaleFactorField;
        
        private bool isStableField;
        
        private string weightUnitField;
        
        private string rawDataField;
        
        private string displayWeightField;
        
        private string nameField;
        
        public Error Error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
        
        public int Weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }

        public int ScaleFactor
        {
            get
            {
                return this.scaleFactorField;
            }
            set
            {
                this.scaleFactorField = value;
            }
        }

        public bool IsStable {
            get {
                return this.isStableField;
            }
            set {
                this.isStableField = value;
            }
        }

        public string WeightUnit
        {
            get
            {
                return this.weightUnitField;
            }
            set
            {
                this.weightUnitField = value;
            }
        }

        public string RawData {
            get {
                return this.rawDataField;
            }
            set {
                this.rawDataField = value;
            }
        }
        
        public string DisplayWeight {
            get {
                return this.displayWeightField;
            }
            set {
                this.displayWeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    #endregion

    #region Response object definition

    /// <summary>
    /// Generic message response class
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://postea.com/WebServices/QubeVu")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    public class CapturedData : object
    {
        
        private ExternalData externalDataField;

        private string dateTimeField;

        private decimal weightField;
        
        private ScaleData scaleDataField;
        
        private Dimensions dimensionsField;

        private RawDimensions rawDimensionsField;

        private TrackerImage trackerImageField;

        private LowResImage[] lowResImagesField;
        
        private HighResImage[] highResImagesField;
        
        private string captureDefinitionNameField;
        
        private string captureIdField;
        
        public ExternalData ExternalData {
            get {
                return this.externalDataField;
            }
            set {
                this.externalDataField = value;
            }
        }

        public string DateTime
        {
            get
            {
                return this.dateTimeField;
            }
            set
            {
                this.dateTimeField = value;
            }
        }

        public decimal Weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }

        public ScaleData ScaleData {
            get {
                return this.scaleDataField;
            }
            set {
                this.scaleDataField = value;
            }
        }

        public Dimensions Dimensions {
            get {
                return this.dimensionsField;
            }
            set {
                this.dimensionsField = value;
            }
        }

        public RawDimensions RawDimensions {
            get {
                return this.rawDimensionsField;
            }
            set {
                this.rawDimensionsField = value;
            }
        }

        public TrackerImage TrackerImage {
            get {
                return this.trackerImageField;
            }
            set {
                this.trackerImageField = value;
            }
        }

        public LowResImage[] LowResImages {
            get {
                return this.lowResImagesField;
            }
            set {
                this.lowResImagesField = value;
            }
        }

        public HighResImage[] HighResImages {
            get {
                return this.highResImagesField;
            }
            set {
                this.highResImagesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CaptureDefinitionName {
            get {
                return this.captureDefinitionNameField;
            }
            set {
                this.captureDefinitionNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CaptureId {
            get {
                return this.captureIdField;
            }
            set {
                this.captureIdField = value;
            }
        }
    }

    /// <summary>
    /// Generic message response class
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://postea.com/WebServices/QubeVu")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://postea.com/WebServices/QubeVu", IsNullable=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    public class QVStatus : QVServiceResponse
    {
        
        private string dateTimeField;
        
        private CapturedData capturedDataField;

        private string crcField;

        private string captureIdField;
        
        private string statusField;

        private string extendedStatusField;

        private int outOfBoundsField;

        public string DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
            }
        }
        
        public CapturedData CapturedData {
            get {
                return this.capturedDataField;
            }
            set {
                this.capturedDataField = value;
            }
        }

        public string Crc {
            get {
                return this.crcField;
            }
            set {
                this.crcField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CaptureId {
            get {
                return this.captureIdField;
            }
            set {
                this.captureIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExtendedStatus {
            get {
                return this.extendedStatusField;
            }
            set {
                this.extendedStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int OutOfBounds {
            get {
                return this.outOfBoundsField;
            }
            set {
                this.outOfBoundsField = value;
            }
        }
    }
    #endregion

    #region CaptureDefinition Detail Info (for Asynch command)

    /// <summary>
    /// Generic message response class
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://postea.com/WebServices/QubeVu")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://postea.com/WebServices/QubeVu", IsNullable=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    public class CaptureDefinitionDetail
    {
        
        private int timeoutMsecsField;
        
        private bool timeoutMsecsFieldSpecified;
        
        private LowResCamCapture[] lowResImagesField;
        
        private HighResCamCapture[] highResImagesField;
        
        private ItemTypeEnum noDimItemsField;
        
        private string nameField;
        
        public int TimeoutMsecs {
            get {
                return this.timeoutMsecsField;
            }
            set {
                this.timeoutMsecsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeoutMsecsSpecified {
            get {
                return this.timeoutMsecsFieldSpecified;
            }
            set {
                this.timeoutMsecsFieldSpecified = value;
            }
        }
        
        public LowResCamCapture[] LowResImages {
            get {
                return this.lowResImagesField;
            }
            set {
                this.lowResImagesField = value;
            }
        }
        
        public HighResCamCapture[] HighResImages {
            get {
                return this.highResImagesField;
            }
            set {
                this.highResImagesField = value;
            }
        }
        
        public ItemTypeEnum NoDimItems {
            get {
                return this.noDimItemsField;
            }
            set {
                this.noDimItemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

    #endregion

    #region Supported QubeVu Barcodes (Typed as Enums)

    /// <summary>
    /// Supported set of barcodes
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://postea.com/WebServices/QubeVu")]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    public enum BCTypeEnum {
        
        None = 1,
        
        EAN13 = 2,
        
        CODE128 = 4,

        CODE39 = 8,

        CODE93 = 16,
        
        EAN8 = 32,

        UPCE = 64,

        UPCX = 128,

        INT25 = 256,

        CODABAR = 512,

        PATCHCODE = 1024,

        QRCODE = 2048,

        DATAMATRIX = 4096,

        PDF417 = 8192,
    }
    #endregion

    #region Item type

    /// <summary>
    /// Item type list
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://postea.com/WebServices/QubeVu")]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    public enum ItemTypeEnum {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item = 1,
        
        None = 2,
        
        Flat = 4,
        
        Parcel = 8,

        All = 16
    }

    #endregion

    #region Request status

    /// <summary>
    /// Request status list
    /// </summary>
    public enum ReadStatus {
        
        OK = 0,
        
        ERROR = 1,

        DEVICE_NOT_SUPPORTED = 2
    }

    #endregion
}
