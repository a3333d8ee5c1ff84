/*
 * Describes one product entry in a rate response: ids, name, description, a tracking flag kept as
 * text, a nested Rate and a list of Message objects. RateResponse keeps a list of these in
 * products, so each product carries its own Rate alongside the top-level one. No member is
 * computed; all are filled by the serializer through their DataMember keys.
 */
using System.Collections.Generic;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response
{
    [System.Runtime.Serialization.DataContract]
    public class Product
    {
        private string orderedProductId;

        private string productName;

        private string description;

        /// <summary>
        /// trackingAvailable is a string, not a bool, so callers must compare its text rather than
        /// test it, and a missing key gives null rather than false.
        /// </summary>
        private string trackingAvailable;

        private Rate rate;

        /// <summary>
        /// messages stays null, not an empty list, when the key is missing, so iterate only after a
        /// null check.
        /// </summary>
        private List<Message> messages;

        [System.Runtime.Serialization.DataMember(Name = "orderedProductId")]
        public string OrderedProductId
        {
            get
            {
                return this.orderedProductId;
            }
            set
            {
                this.orderedProductId = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "productName")]
        public string ProductName
        {
            get
            {
                return this.productName;
            }
            set
            {
                this.productName = value;
            }
        }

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

        [System.Runtime.Serialization.DataMember(Name = "trackingAvailable")]
        public string TrackingAvailable
        {
            get
            {
                return this.trackingAvailable;
            }
            set
            {
                this.trackingAvailable = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "rate")]
        public Rate Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                this.rate = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "messages")]
        public List<Message> Messages
        {
            get
            {
                return this.messages;
            }
            set
            {
                this.messages = value;
            }
        }
    }
}
