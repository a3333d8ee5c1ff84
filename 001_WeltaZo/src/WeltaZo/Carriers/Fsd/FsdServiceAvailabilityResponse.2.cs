/*
 * Reply holding a single availability flag; a reply without the key leaves it false.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Fsd
{
    [DataContract]
    internal class FsdServiceAvailabilityResponse
    {
        private bool _available;

        [DataMember]
        public bool available
        {
            get { return _available; }
            set { _available = value; }
        }
    }
}
