/*
 * Data contract for the delivery side of a shipment: a shared Location, optional commit start and
 * end times and free-text instructions, each serialized under its property name.
 */
namespace WeltaZo.Carriers.Fsd
{
    using System.Data.SqlClient;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Newtonsoft.Json;

    [DataContract]
    class DeliveryDetail
    {
        Location _location;
        /// <summary>
        /// Both commit times are nullable longs, and _commitEndTime starts null even without an
        /// initializer, so either can be left unset instead of holding 0.
        /// </summary>
        long? _commitStartTime = null;
        long? _commitEndTime;
        string _instructions = null;

        [DataMember]
        public Location location
        {
            get { return _location; }
            set { _location = value; }
        }

        [DataMember]
        public long? commitStartTime
        {
            get { return _commitStartTime; }
            set { _commitStartTime = value; }
        }

        [DataMember]
        public long? commitEndTime
        {
            get { return _commitEndTime; }
            set { _commitEndTime = value; }
        }

        [DataMember]
        public string instructions
        {
            get { return _instructions; }
            set { _instructions = value; }
        }
    } //Class
}
