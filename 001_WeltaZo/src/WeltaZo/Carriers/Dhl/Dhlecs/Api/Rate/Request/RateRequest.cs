/*
 * Top-level data contract for a rate request, linking the address, package, customs, rate and
 * delivery-date contracts into one object graph that is serialized in a single pass. Only
 * returnAddress has EmitDefaultValue = false; every other member is always written, so leaving one
 * unset produces an explicit null in the output. Callers build the nested objects first and assign
 * them here, and nothing in the class checks that they are consistent with one another.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request
{
    [DataContract]
    public class RateRequest
    {
        /// <summary>
        /// The three identifier strings are always emitted, so an unset value goes out as an
        /// explicit null.
        /// </summary>
        private string pickup;
        private string orderedProductId;
        private string distributionCenter;
        /// <summary>
        /// Holds a reference to the assigned ConsigneeAddress; serialization reads its current
        /// state at the moment this request is written.
        /// </summary>
        private ConsigneeAddress consigneeAddress;
        private ReturnAddress returnAddress;
        private PackageDetail packageDetail;
        /// <summary>
        /// Always emitted: a null list is written as null, an empty list as an empty collection,
        /// and each element follows CustomsDetail's own omission rules.
        /// </summary>
        private List<CustomsDetail> customsDetails;
        private Rate rate;
        private EstimatedDeliveryDate estimatedDeliveryDate;

        [DataMember(Name = "pickup")]
        public string Pickup
        {
            get { return pickup; }
            set { pickup = value; }
        }

        [DataMember(Name = "orderedProductId")]
        public string OrderedProductId
        {
            get { return orderedProductId; }
            set { orderedProductId = value; }
        }

        [DataMember(Name = "distributionCenter")]
        public string DistributionCenter
        {
            get { return distributionCenter; }
            set { distributionCenter = value; }
        }

        [DataMember(Name = "consigneeAddress")]
        public ConsigneeAddress ConsigneeAddress
        {
            get { return consigneeAddress; }
            set { consigneeAddress = value; }
        }

        /// <summary>
        /// The only optional member here: a null ReturnAddress drops returnAddress from the output
        /// entirely.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "returnAddress")]
        public ReturnAddress ReturnAddress
        {
            get { return returnAddress; }
            set { returnAddress = value; }
        }

        [DataMember(Name = "packageDetail")]
        public PackageDetail PackageDetail
        {
            get { return packageDetail; }
            set { packageDetail = value; }
        }

        [DataMember(Name = "customsDetails")]
        public List<CustomsDetail> CustomsDetails
        {
            get { return customsDetails; }
            set { customsDetails = value; }
        }

        /// <summary>
        /// Always emitted, so a null Rate is written as null rather than skipped.
        /// </summary>
        [DataMember(Name = "rate")]
        public Rate Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        /// <summary>
        /// Always emitted, including a null value, in the same way as Rate.
        /// </summary>
        [DataMember(Name = "estimatedDeliveryDate")]
        public EstimatedDeliveryDate EstimatedDeliveryDate
        {
            get { return estimatedDeliveryDate; }
            set { estimatedDeliveryDate = value; }
        }
    }
}
