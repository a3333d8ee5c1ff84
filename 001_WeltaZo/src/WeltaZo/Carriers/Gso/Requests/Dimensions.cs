/*
 * Whole-number length, width and height, serialized under these field names.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Requests
{
    [DataContract]
    public class Dimensions
    {
        [DataMember]
        public int Length;

        [DataMember]
        public int Width;

        [DataMember]
        public int Height;
    }
}
