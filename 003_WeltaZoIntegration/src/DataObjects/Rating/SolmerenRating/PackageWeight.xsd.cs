namespace WeltaZo.Integration.DataObjects.Rating.SolmerenRating {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/SolmerenRating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("packageWeight", Namespace="http://WeltaZo.com/SolmerenRating.xsd", IsNullable=false)]
    public class PackageWeight {
        
        private decimal actualWeightField;
        
        private decimal shipWeightField;
        
        private decimal dimWeightField;
        
        private int dimWeightFactorField;
        
        private int dimHeightField;
        
        private int dimLengthField;
        
        private int dimWidthField;

        /// <remarks/>
        public decimal ActualWeight {
            get {
                return this.actualWeightField;
            }
            set {
                this.actualWeightField = value;
            }
        }
        
        /// <remarks/>
        public decimal ShipWeight {
            get {
                return this.shipWeightField;
            }
            set {
                this.shipWeightField = value;
            }
        }
        
        /// <remarks/>
        public decimal DimWeight {
            get {
                return this.dimWeightField;
            }
            set {
                this.dimWeightField = value;
            }
        }
        
        /// <remarks/>
        public int DimWeightFactor {
            get {
                return this.dimWeightFactorField;
            }
            set {
                this.dimWeightFactorField = value;
            }
        }
        
        /// <remarks/>
        public int DimHeight {
            get {
                return this.dimHeightField;
            }
            set {
                this.dimHeightField = value;
            }
        }
        
        /// <remarks/>
        public int DimLength {
            get {
                return this.dimLengthField;
            }
            set {
                this.dimLengthField = value;
            }
        }
        
        /// <remarks/>
        public int DimWidth {
            get {
                return this.dimWidthField;
            }
            set {
                this.dimWidthField = value;
            }
        }
    }
}
