/*
 * Data shapes for a rate request, checked with data annotations. The site, service, ship date,
 * destination and package are required, and the optional flags are kept as strings.
 */
using System.ComponentModel.DataAnnotations;

namespace WeltaZo.Web.Extensions.RpgActionServices.Requests.Rate {
    
    public class Package {        
        /// <summary>
        /// The bounds are doubles on an int property, so 0 fails and 1 through 10000 pass.
        /// </summary>
        [Required]        
        [Range(0.01d, 10000d)]        
        public int ActualWeight { get; set; }

        public int DimHeight { get; set; }

        public int DimLength { get; set; }

        public int DimWidth { get; set; }

        public decimal DeclaredValue { get; set; }

        public string IsUnboxed { get; set; }
    }

    public class RpgRateRequest {

        [Required]
        public string SiteName { get; set; }

        public string TransactionId { get; set; } = string.Empty;

        [Required]
        public string RequestedService { get; set; }

        [Required]
        public string ShipDate { get; set; }

        public string InHandDate { get; set; }

        [Required]
        public ShipTo ShipTo { get; set; }

        public string IsResidential { get; set; }

        public string IsSaturdayDelivery { get; set; }

        [Required]
        public Package Package { get; set; }
    }

    public class ShipTo {        
        [Required]
        public string StreetAddress { get; set; }

        [Required]
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }

        /// <summary>
        /// StringLength sets only a maximum, so one or two characters pass, while Required rejects
        /// null and empty.
        /// </summary>
        [Required]
        [StringLength(2)]
        public string CountryCode { get; set; }
    }
}
