/*
 * Carries a box size as length, width and height plus a unit string, each under an explicit
 * serialized name. The three measures are decimal, unlike the double weights and prices in the
 * sibling contracts, so a value such as 10.1 is kept exactly when set and read back.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pbi.Api.Ship.Request
{
    [DataContract]
    public class Dimension
    {
        /// <summary>
        /// No unit is implied anywhere. The three decimals are stored as given, only this string
        /// says which unit they are in, and null is accepted.
        /// </summary>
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
        private decimal length;
        [DataMember(Name = "length")]
        public decimal Length
        {
            get
            {
                return length;
            }
            set
            {
                length = value;
            }
        }
        private decimal width;
        [DataMember(Name = "width")]
        public decimal Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
        private decimal height;
        [DataMember(Name = "height")]
        public decimal Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }
    }
}
