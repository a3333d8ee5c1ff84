/*
 * Maps one fuel-surcharge row read through a data-contract serializer, whose data uses the short
 * names F1 to F7.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dalsalor.WeeklyFuelSurcharge
{
    [DataContract]
    class FuelSurchargePercent
    {
        /// <summary>
        /// The serializer matches on the Name values, so renaming a property does not affect the
        /// mapping but changing a Name does.
        /// </summary>
        [DataMember(Name = "F1")]
        public string ExportCountry { get; set; }
        [DataMember(Name = "F2")]
        public string ImportCountry { get; set; }
        [DataMember(Name = "F3")]
        public string Movement { get; set; }
        [DataMember(Name = "F4")]
        public string Service { get; set; }
        [DataMember(Name = "F5")]
        public string RateType { get; set; }
        /// <summary>
        /// F6 must deserialize as a number because FSCPercentage is a double, while the effective
        /// date stays a string.
        /// </summary>
        [DataMember(Name = "F6")]
        public double FSCPercentage { get; set; }
        [DataMember(Name = "F7")]
        public string EffectiveDate { get; set; }
    }
}
