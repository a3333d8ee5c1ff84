/*
 * Models the full rate response as a data contract and is the root that ties the other types
 * together: top-level strings for pickup, distributionCenter and orderedProductId, one each of
 * ConsigneeAddress, ReturnAddress, PackageDetail, Rate and EstimatedDeliveryDate, plus lists of
 * CustomsDetail and Product. A nested object or list exists only when its key is present in the
 * payload, so every reference or list member may be null. No member is derived from another; the
 * top-level rate and each product's rate are kept independently.
 */
using System.Collections.Generic;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response
{
    [System.Runtime.Serialization.DataContract]
    public class RateResponse
    {
        /// <summary>
        /// pickup and distributionCenter are kept as plain strings; nothing here parses or
        /// validates them.
        /// </summary>
        private string pickup;

        private string distributionCenter;

        /// <summary>
        /// orderedProductId also appears on each Product; the two copies are stored separately and
        /// nothing here checks that they agree.
        /// </summary>
        private string orderedProductId;

        private ConsigneeAddress consigneeAddress;

        private ReturnAddress returnAddress;

        private PackageDetail packageDetail;

        /// <summary>
        /// customsDetails and products are Lists that stay null, not empty, when their keys are
        /// missing, so callers should null-check before counting or iterating.
        /// </summary>
        private List<CustomsDetail> customsDetails;

        private Rate rate;

        private EstimatedDeliveryDate estimatedDeliveryDate;

        private List<Product> products;

        [System.Runtime.Serialization.DataMember(Name = "pickup")]
        public string Pickup
        {
            get
            {
                return this.pickup;
            }
            set
            {
                this.pickup = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "distributionCenter")]
        public string DistributionCenter
        {
            get
            {
                return this.distributionCenter;
            }
            set
            {
                this.distributionCenter = value;
            }
        }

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

        [System.Runtime.Serialization.DataMember(Name = "consigneeAddress")]
        public ConsigneeAddress ConsigneeAddress
        {
            get
            {
                return this.consigneeAddress;
            }
            set
            {
                this.consigneeAddress = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "returnAddress")]
        public ReturnAddress ReturnAddress
        {
            get
            {
                return this.returnAddress;
            }
            set
            {
                this.returnAddress = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "packageDetail")]
        public PackageDetail PackageDetail
        {
            get
            {
                return this.packageDetail;
            }
            set
            {
                this.packageDetail = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "customsDetails")]
        public List<CustomsDetail> CustomsDetails
        {
            get
            {
                return this.customsDetails;
            }
            set
            {
                this.customsDetails = value;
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

        /// <summary>
        /// estimatedDeliveryDate, like the other nested objects, reads as null if the payload omits
        /// it, so reading Calculate or ExpectedTransit through it needs a guard.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "estimatedDeliveryDate")]
        public EstimatedDeliveryDate EstimatedDeliveryDate
        {
            get
            {
                return this.estimatedDeliveryDate;
            }
            set
            {
                this.estimatedDeliveryDate = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "products")]
        public List<Product> Products
        {
            get
            {
                return this.products;
            }
            set
            {
                this.products = value;
            }
        }
    }
}
