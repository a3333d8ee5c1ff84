using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Sds.Api
{
    [DataContract]
    internal class Dimensions
    {
        [DataMember(Name = "length")]
        public string Length { get; set; }

        [DataMember(Name = "width")]
        public string Width { get; set; }

        [DataMember(Name = "height")]
        public string Height { get; set; }

        [DataMember(Name = "weight")]
        public string Weight { get; set; }
    }
}
