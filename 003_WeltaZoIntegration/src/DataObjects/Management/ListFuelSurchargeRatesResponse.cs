#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listFuelSurchargeRatesResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class ListFuelSurchargeRatesResponse {
        
        private ManagementResponse managementResponseField;
        
        private FuelSurchargeRate[] fuelSurchargeRatesField;
        
        /// <remarks/>
        public ManagementResponse ManagementResponse {
            get {
                return this.managementResponseField;
            }
            set {
                this.managementResponseField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FuelSurchargeRates")]
        public FuelSurchargeRate[] FuelSurchargeRates {
            get {
                return this.fuelSurchargeRatesField;
            }
            set {
                this.fuelSurchargeRatesField = value;
            }
        }
    }
}

#pragma warning restore 1591
