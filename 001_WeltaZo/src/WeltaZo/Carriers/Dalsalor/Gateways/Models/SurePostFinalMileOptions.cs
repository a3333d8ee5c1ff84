namespace WeltaZo.Carriers.Dalsalor.Gateways.Models
{
    /// <summary>
    /// Who delivers a SurePost package's final mile to a consignee ZIP code, and the post office
    /// that takes it when that is USPS (a row of the final mile routes, rstRouteDalsalorFMD).
    /// </summary>
    internal class SurePostFinalMileOptions
    {
        public SurePostFinalMileDeliveryCarrier Carrier { get; set; }

        /// <summary>The consignee ZIP code.</summary>
        public string PostalCode { get; set; }

        public string FacilityType { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        /// <summary>The post office's ZIP code.</summary>
        public string PostalCode2 { get; set; }
    }
}
