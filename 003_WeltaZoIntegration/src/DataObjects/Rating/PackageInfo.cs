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
    [System.Xml.Serialization.XmlRootAttribute("packageInfo", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class PackageInfo
    {
        public PackageInfo()
        {
            this.declaredValueField = ((decimal)(0));
            this.isUnboxedField = false;
        }
        private decimal actualWeightField;

        private int dimHeightField;

        private int dimLengthField;

        private int dimWidthField;

        private string freightClassField;

        private System.Nullable<decimal> declaredValueField;

        private System.Nullable<bool> isUnboxedField;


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

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string FreightClass
        {
            get
            {
                return this.freightClassField;
            }
            set
            {
                this.freightClassField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> DeclaredValue
        {
            get
            {
                return this.declaredValueField;
            }
            set
            {
                this.declaredValueField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public System.Nullable<bool> IsUnboxed
        {
            get
            {
                return this.isUnboxedField;
            }
            set
            {
                this.isUnboxedField = value;
            }
        }
    }
}
