/*
 * Holds a package's cost figures as a data contract: a currency, freight, declared and insured
 * values as doubles, and a dutiesPaid flag. PackageDetail holds one in shippingCost, and nothing
 * here adds the figures together or checks them against each other.
 */
namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response
{
    [System.Runtime.Serialization.DataContract]
    public class ShippingCost
    {
        private string currency;

        /// <summary>
        /// The three amounts share the single currency member; a missing key yields 0.0, which
        /// cannot be told apart from a stated zero.
        /// </summary>
        private double freight;

        private double declaredValue;

        private double insuredValue;

        /// <summary>
        /// dutiesPaid defaults to false when absent, the same value as an explicit false.
        /// </summary>
        private bool dutiesPaid;

        [System.Runtime.Serialization.DataMember(Name = "currency")]
        public string Currency
        {
            get
            {
                return this.currency;
            }
            set
            {
                this.currency = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "freight")]
        public double Freight
        {
            get
            {
                return this.freight;
            }
            set
            {
                this.freight = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "declaredValue")]
        public double DeclaredValue
        {
            get
            {
                return this.declaredValue;
            }
            set
            {
                this.declaredValue = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "insuredValue")]
        public double InsuredValue
        {
            get
            {
                return this.insuredValue;
            }
            set
            {
                this.insuredValue = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "dutiesPaid")]
        public bool DutiesPaid
        {
            get
            {
                return this.dutiesPaid;
            }
            set
            {
                this.dutiesPaid = value;
            }
        }
    }
}
