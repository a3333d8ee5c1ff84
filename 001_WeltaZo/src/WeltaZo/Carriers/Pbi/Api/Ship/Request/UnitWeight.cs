/*
 * Pairs a double weight with a unit string for one customs item. Both this Weight property and
 * Amount in the response Weight class map to the same serialized key, weight.
 */
using System.Runtime.Serialization;


namespace WeltaZo.Carriers.Pbi.Api.Ship.Request
{
    [DataContract]
    public class UnitWeight
    {
        private double weight;
        [DataMember(Name = "weight")]
        public double Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
            }
        }
        private string unitOfMeasurement;
        [DataMember(Name = "unitOfMeasurement")]
        public string UnitOfMeasurement
        {
            get
            {
                return unitOfMeasurement;
            }
            set
            {
                unitOfMeasurement = value;
            }
        }
    }
}
