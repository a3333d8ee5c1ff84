/*
 * Describes one line of a rate breakdown, with a rateComponentId, partId, description and amount;
 * Rate keeps a list of these in rateComponents.
 */
namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response
{
    [System.Runtime.Serialization.DataContract]
    public class RateComponent
    {
        private string rateComponentId;

        private string partId;

        private string description;

        /// <summary>
        /// amount is a double that defaults to 0 when the key is absent; the enclosing Rate does
        /// not sum these, so any total must be computed by the caller.
        /// </summary>
        private double amount;

        [System.Runtime.Serialization.DataMember(Name = "rateComponentId")]
        public string RateComponentId
        {
            get
            {
                return this.rateComponentId;
            }
            set
            {
                this.rateComponentId = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "partId")]
        public string PartId
        {
            get
            {
                return this.partId;
            }
            set
            {
                this.partId = value;
            }
        }

        /// <summary>
        /// description is stored as given; nothing here keys on it.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "description")]
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "amount")]
        public double Amount
        {
            get
            {
                return this.amount;
            }
            set
            {
                this.amount = value;
            }
        }
    }
}
