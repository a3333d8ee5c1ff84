/*
 * Pairs a numeric weight with its unitOfMeasure string; PackageDetail holds one, and no conversion
 * between units is done here.
 */
namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response
{
    [System.Runtime.Serialization.DataContract]
    public class Weight
    {
        private double value;

        private string unitOfMeasure;

        [System.Runtime.Serialization.DataMember(Name = "value")]
        public double Value
        {
            get
            {
                return this.value;
            }
            set
            {
                // The this. qualifier is required: the setter parameter is also called value, so
                // without it the assignment would write the parameter to itself and leave the
                // field unchanged.
                this.value = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "unitOfMeasure")]
        public string UnitOfMeasure
        {
            get
            {
                return this.unitOfMeasure;
            }
            set
            {
                this.unitOfMeasure = value;
            }
        }
    }
}
