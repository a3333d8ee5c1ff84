/*
 * Holds the container label reply, where the container id and the label sit inside a nested data
 * object; LabelData is kept as a string for the caller to decode.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pbi.Api.ContainerLabel.Response
{
    [DataContract]
    public class Data
    {
        [DataMember(Name = "pbContainerId")]
        public string PbContainerId { get; set; }

        [DataMember(Name = "labelData")]
        public string LabelData { get; set; }
    }

    [DataContract]
    public class ContainerLabelResponse
    {
        [DataMember(Name = "data")]
        public Data Data { get; set; }
    }
}
