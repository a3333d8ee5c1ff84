/*
 * Data contract for a time window: an id plus start_time and end_time, kept as unparsed strings.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Sds.Api
{
    [DataContract]
    internal class Window
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "start_time")]
        public string StartTime { get; set; }

        [DataMember(Name = "end_time")]
        public string EndTime { get; set; }
    }
}
