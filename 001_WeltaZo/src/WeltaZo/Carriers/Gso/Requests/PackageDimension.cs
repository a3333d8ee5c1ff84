/*
 * Whole-number length, width and height; this is the dimension shape that
 * GsoRatesAndTransitRequest carries.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Requests
{
    [DataContract]
    public class PackageDimension
    {
        [DataMember]
        public int Length;

        [DataMember]
        public int Width;

        [DataMember]
        public int Height;
    }
}
