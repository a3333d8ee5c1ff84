/*
 * Describes one package in a rate response: an id, a description, a nested Weight, a nested
 * ShippingCost and a service string, each mapped through its DataMember key. RateResponse holds
 * one instance in packageDetail, and the nested objects are filled only when their keys appear;
 * otherwise they stay null.
 */
namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response
{
    [System.Runtime.Serialization.DataContract]
    public class PackageDetail
    {
        private string packageId;

        private string packageDescription;

        /// <summary>
        /// weight and shippingCost are reference types, so reading Weight.Value or
        /// ShippingCost.Freight needs a null check first when the payload omits them.
        /// </summary>
        private Weight weight;

        private ShippingCost shippingCost;

        private string service;

        [System.Runtime.Serialization.DataMember(Name = "packageId")]
        public string PackageId
        {
            get
            {
                return this.packageId;
            }
            set
            {
                this.packageId = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "packageDescription")]
        public string PackageDescription
        {
            get
            {
                return this.packageDescription;
            }
            set
            {
                this.packageDescription = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "weight")]
        public Weight Weight
        {
            get
            {
                return this.weight;
            }
            set
            {
                this.weight = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "shippingCost")]
        public ShippingCost ShippingCost
        {
            get
            {
                return this.shippingCost;
            }
            set
            {
                this.shippingCost = value;
            }
        }

        /// <summary>
        /// service is a free string; nothing here limits it to known values.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "service")]
        public string Service
        {
            get
            {
                return this.service;
            }
            set
            {
                this.service = value;
            }
        }
    }
}
