/*
 * Package size as three whole-number lengths and a unit string. No member sets EmitDefaultValue =
 * false, so zero lengths and a null unit are always written out.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request
{
    [DataContract]
    public class Dimension
    {
        /// <summary>
        /// Integer fields, so fractional sizes must be rounded by the caller before assignment.
        /// </summary>
        private int length;
        private int width;
        private int height;
        private string unitOfMeasure;

        [DataMember(Name = "length")]
        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        [DataMember(Name = "width")]
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        [DataMember(Name = "height")]
        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// One unit string covers all three lengths; nothing here converts between units or checks
        /// the value.
        /// </summary>
        [DataMember(Name = "unitOfMeasure")]
        public string UnitOfMeasure
        {
            get { return unitOfMeasure; }
            set { unitOfMeasure = value; }
        }
    }
}
