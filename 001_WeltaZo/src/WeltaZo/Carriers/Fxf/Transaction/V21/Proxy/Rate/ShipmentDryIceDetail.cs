using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    public class ShipmentDryIceDetail
    {
        private string packageCountField;

        private Weight totalWeightField;

        private ShipmentDryIceProcessingOptionType[] processingOptionsField;

        [XmlElement(DataType = "nonNegativeInteger", Order = 0)]
        public string PackageCount
        {
            get
            {
                return this.packageCountField;
            }
            set
            {
                this.packageCountField = value;
            }
        }

        [XmlElement(Order = 1)]
        public Weight TotalWeight
        {
            get
            {
                return this.totalWeightField;
            }
            set
            {
                this.totalWeightField = value;
            }
        }

        [XmlArray(Order = 2)]
        [XmlArrayItem("Options", IsNullable = false)]
        public ShipmentDryIceProcessingOptionType[] ProcessingOptions
        {
            get
            {
                return this.processingOptionsField;
            }
            set
            {
                this.processingOptionsField = value;
            }
        }
    }
}
