using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace WeltaZo.Integration.DataObjects.Rating
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("packageWeight", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class PackageWeight
    {
        private decimal actualWeightField;

        private decimal shipWeightField;

        private decimal dimWeightField;

        private int dimWeightFactorField;

        private int dimHeightField;

        private int dimLengthField;

        private int dimWidthField;

        public decimal ActualWeight
        {
            get
            {
                return this.actualWeightField;
            }
            set
            {
                this.actualWeightField = value;
            }
        }

        public decimal ShipWeight
        {
            get
            {
                return this.shipWeightField;
            }
            set
            {
                this.shipWeightField = value;
            }
        }

        public decimal DimWeight
        {
            get
            {
                return this.dimWeightField;
            }
            set
            {
                this.dimWeightField = value;
            }
        }

        public int DimWeightFactor
        {
            get
            {
                return this.dimWeightFactorField;
            }
            set
            {
                this.dimWeightFactorField = value;
            }
        }

        public int DimHeight
        {
            get
            {
                return this.dimHeightField;
            }
            set
            {
                this.dimHeightField = value;
            }
        }

        public int DimLength
        {
            get
            {
                return this.dimLengthField;
            }
            set
            {
                this.dimLengthField = value;
            }
        }

        public int DimWidth
        {
            get
            {
                return this.dimWidthField;
            }
            set
            {
                this.dimWidthField = value;
            }
        }
    }
}
