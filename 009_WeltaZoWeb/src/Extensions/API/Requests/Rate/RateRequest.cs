/*
 * Request models for the two rate endpoints. RateRequest, posted to the Parcel Rate route, carries
 * a list of packages, while LegacyRateRequest, posted to the Rate controller, carries a single
 * package. Both share RateShipTo and RatePackage. Data annotations mark the required fields and
 * bound lengths and weights.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace WeltaZo.Web.Extensions.API.Requests.Rate
{
    public class RateRequest : BaseRequest
    {
        [Required] public string SiteName { get; set; }

        [Required] public string RequestedService { get; set; }

        [Required] public string ShipDate { get; set; }

        /// <summary>
        /// Ten characters fits a yyyy-MM-dd date such as "2025-07-18".
        /// </summary>
        [MaxLength(10)] public string InHandDate { get; set; }

        [Required] public RateShipTo ShipTo { get; set; }

        [MaxLength(5)] public string IsResidential { get; set; }

        [MaxLength(5)] public string IsSaturdayDelivery { get; set; }

        [Required] public List<RatePackage> Packages { get; set; }
    }

    /// <summary>
    /// Same fields as RateRequest, but with one Package instead of a list and no length limits on
    /// InHandDate or the yes/no flags.
    /// </summary>
    public class LegacyRateRequest : BaseRequest
    {
        [Required]
        public string SiteName { get; set; }

        [Required]
        public string RequestedService { get; set; }

        [Required]
        public string ShipDate { get; set; }

        public string InHandDate { get; set; }

        [Required]
        public RateShipTo ShipTo { get; set; }

        public string IsResidential { get; set; }

        public string IsSaturdayDelivery { get; set; }

        [Required]
        public RatePackage Package { get; set; }
    }

    public class RatePackage
    {
        /// <summary>
        /// Required cannot catch a missing decimal because the property always holds a value, so
        /// the Range does the check: an omitted weight stays 0 and falls below the 0.01 minimum.
        /// </summary>
        [Required] [Range(.01, 10000)] public decimal ActualWeight { get; set; }
        public int DimHeight { get; set; }
        public int DimLength { get; set; }
        public int DimWidth { get; set; }
        public decimal DeclaredValue { get; set; }
        public string IsUnboxed { get; set; }
    }

    public class RateShipTo
    {
        [Required]
        public string StreetAddress { get; set; }

        [Required]
        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        /// <summary>
        /// StringLength sets only a maximum, so "U" passes and "USA" fails; Required rejects null
        /// and empty.
        /// </summary>
        [Required]
        [StringLength(2)]
        public string CountryCode { get; set; }
    }
}
