/*
 * Pairs a unit string with a double amount for a weight read from a response.
 */
using System.Runtime.Serialization;


namespace WeltaZo.Carriers.Pbi.Api.Ship.Response
{
    [DataContract]
    public class Weight
    {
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
        /// <summary>
        /// The property is named Amount but serializes under the key weight, so the number from a
        /// payload's weight key lands here. Renaming the property does not change the key; only the
        /// attribute's Name does.
        /// </summary>
        private double amount;
        [DataMember(Name = "weight")]
        public double Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
            }
        }
    }
}
