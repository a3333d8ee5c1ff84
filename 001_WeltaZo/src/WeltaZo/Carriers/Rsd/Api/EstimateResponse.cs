/*
 * Holds a price estimate read from JSON by a data-contract serializer, mapping the price, size and
 * estimated_distance members onto Price, Size and EstimatedDistance.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace WeltaZo.Carriers.Rsd.Api
{
    [DataContract]
    class EstimateResponse
    {
        private string _error;

        /// <summary>
        /// Error has no DataMember attribute, so the data-contract serializer neither reads nor
        /// writes it, and its value can only come from code that sets it.
        /// </summary>
        public string Error
        {
            get { return _error; }
            set { _error = value; }
        }

        private double _price;

        [DataMember(Name = "price")]
        public double Price
        {
            get { return _price; }
            set { _price = value; }
        }

        private string _size;

        [DataMember(Name = "size")]
        public string Size
        {
            get { return _size; }
            set { _size = value; }
        }

        private double _estimatedDistance;

        [DataMember(Name = "estimated_distance")]
        public double EstimatedDistance
        {
            get { return _estimatedDistance; }
            set { _estimatedDistance = value; }
        }
    }
}
