using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pbi.Api.Rate.Response
{
    [DataContract]
    public class InputParameter
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "value")]
        public string Value { get; set; }
    }
}
