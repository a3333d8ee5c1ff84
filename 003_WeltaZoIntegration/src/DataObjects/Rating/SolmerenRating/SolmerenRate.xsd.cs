namespace WeltaZo.Integration.DataObjects.Rating.SolmerenRating {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/SolmerenRating.xsd")]
    public class PackageInfo {
        public decimal ActualWeight { get; set; }
        public int DimHeight { get; set; }
        public int DimLength { get; set; }
        public int DimWidth { get; set; }
        public string FreightClass { get; set; }
        public System.Nullable<decimal> DeclaredValue { get; set; }
        public System.Nullable<bool> IsUnboxed { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/SolmerenRating.xsd")]
    public class SolmerenRate {
        public string CarrierAbbreviation { get; set; }
        public string CarrierServiceCode { get; set; }
        public string CarrierServiceDescription { get; set; }
        public int ServiceLevel { get; set; }
        public System.DateTime ShipDate { get; set; }
        public decimal PubRate { get; set; }
        public decimal NegRate { get; set; }
        public Zone Zone { get; set; }
        public PackageWeight PackageWeight { get; set; }
        public bool IsFreightRate { get; set; }
        public string FreightClass { get; set; }
        public System.Nullable<decimal> FreightMinimumCharge { get; set; }
        public System.Nullable<decimal> FreightDiscount { get; set; }
        public System.Nullable<decimal> FreightRatePerHundred { get; set; }
        public System.Nullable<decimal> FreightTotalWeight { get; set; }
        public System.Nullable<decimal> FreightDeficitWeight { get; set; }
        public System.Nullable<decimal> FreightDeficitRatePerHundred { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/SolmerenRating.xsd")]
    public class UnavailableRate {
        public string CarrierAbbreviation { get; set; }
        public string RequestedService { get; set; }
        public string Reason { get; set; }
    }
}
