using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Sds.Api
{
    /// <summary>
    /// A package of an order; the API returns its label as Base64 ZPL.
    /// </summary>
    [DataContract]
    internal class Package
    {
        [DataMember(Name = "dimensions")]
        public Dimensions Dimensions { get; set; }

        [DataMember(Name = "label")]
        public string Label { get; set; }
    }
}
