/*
 * Data contract for one package, linking the Weight, Dimension and ShippingCost contracts under a
 * single object referenced by RateRequest. Identity, description, weight and dimension are always
 * written, while service and shippingCost are left out when null.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request
{
    [DataContract]
    public class PackageDetail
    {
        private string packageId;
        private string packageDescription;
        private Weight weight;
        private Dimension dimension;
        private string service;
        private ShippingCost shippingCost;

        /// <summary>
        /// Always emitted, so an unset PackageId is written as an explicit null rather than
        /// omitted.
        /// </summary>
        [DataMember(Name = "packageId")]
        public string PackageId
        {
            get { return packageId; }
            set { packageId = value; }
        }

        [DataMember(Name = "packageDescription")]
        public string PackageDescription
        {
            get { return packageDescription; }
            set { packageDescription = value; }
        }

        /// <summary>
        /// Nested objects are serialized in place; a null Weight or Dimension is written as null,
        /// not skipped.
        /// </summary>
        [DataMember(Name = "weight")]
        public Weight Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        [DataMember(Name = "dimension")]
        public Dimension Dimension
        {
            get { return dimension; }
            set { dimension = value; }
        }

        /// <summary>
        /// Left out when null, so the package carries no service member unless one is assigned.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "service")]
        public string Service
        {
            get { return service; }
            set { service = value; }
        }

        /// <summary>
        /// Optional nested block: a null ShippingCost removes the shippingCost member from the
        /// output entirely.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "shippingCost")]
        public ShippingCost ShippingCost
        {
            get { return shippingCost; }
            set { shippingCost = value; }
        }
    }
}
