/*
 * Data contract for a weight number and its unit, where both members are always serialized, even
 * as zero or null.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request
{
    [DataContract]
    public class Weight
    {
        private double weightValue;
        private string unitOfMeasure;

        /// <summary>
        /// The backing field is named weightValue, but this property serializes under the name
        /// "value".
        /// </summary>
        [DataMember(Name = "value")]
        public double Value
        {
            get { return weightValue; }
            set { weightValue = value; }
        }

        [DataMember(Name = "unitOfMeasure")]
        public string UnitOfMeasure
        {
            get { return unitOfMeasure; }
            set { unitOfMeasure = value; }
        }
    }
}
