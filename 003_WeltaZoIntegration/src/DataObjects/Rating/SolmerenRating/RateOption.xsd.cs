namespace WeltaZo.Integration.DataObjects.Rating.SolmerenRating {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/SolmerenRating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("zone", Namespace="http://WeltaZo.com/SolmerenRating.xsd", IsNullable=false)]
    public class Zone {
        
        private int zoneNumberField;

        /// <remarks/>
        public int ZoneNumber
        {
            get { return this.zoneNumberField; }
            set { this.zoneNumberField = value; }
        }
    }
}
