/*
 * Data shapes for a ship request: the order, service, destination and packages, plus optional
 * billing, sender, reference and export details. String fields that have an initializer default to
 * empty rather than null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace WeltaZo.Web.Extensions.RpgActionServices.Requests.Ship {
    /// <summary>
    /// Export details for the shipment; the Items list of goods carries no validation attributes.
    /// </summary>
    public class ExportInfo {
        public string ContentType { get; set; }
        public string DescriptionOfGoods { get; set; }

        public string DestinationControlStatement { get; set; }

        public string AESExemptionOrNumber { get; set; }

        public string LicenseNumber { get; set; }

        public List<Item> Items { get; set; }        
    }

    /// <summary>
    /// Unlike the rate package, weight here is a decimal, and each package carries a number and two
    /// references.
    /// </summary>
    public class Package {

        public int PackageNumber { get; set; }

        public string ReferenceP1 { get; set; } = string.Empty;
        
        public string ReferenceP2 { get; set; } = string.Empty;
       
        /// <summary>
        /// Accepts 0.01 through 10000 inclusive, so 0.005 or 0 fails.
        /// </summary>
        [Required]
        [Range(0.01d, 10000d)]
        public decimal ActualWeight { get; set; }

        public int DimHeight { get; set; }   
        
        public int DimLength { get; set; }

        public int DimWidth { get; set; }

        public decimal DeclaredValue { get; set; }

        public string IsUnboxed { get; set; }
    }

    public class RpgShipRequest {

        [Required]
        public string SiteName { get; set; }
        
        /// <summary>
        /// SiteName and OrderNumber are required, while ShipmentNumber and WorkstationName may be
        /// left out.
        /// </summary>
        [Required]
        public string OrderNumber { get; set; }

        public string ShipmentNumber { get; set; }

        public string WorkstationName { get; set; }

        public string TransactionId { get; set; } = string.Empty;

        public string ShipDate { get; set; }

        public string BillingType { get; set; } = string.Empty;

        public string BillingAccountNumber { get; set; } = string.Empty;

        [Required]        
        public string RequestedService { get; set; }

        public string SignatureOption { get; set; } = string.Empty;

        public string InHandDate { get; set; } = string.Empty;

        [AtLeastOneElement]
        public List<Package> Packages { get; set; }

        [Required]
        public ShipTo ShipTo { get; set; }

        public string ShipToReference { get; set; }

        public ShipFrom ShipFrom { get; set; }

        public BillTo BillTo { get; set; }

        public string IsResidentialDelivery { get; set; }

        /// <summary>
        /// A plain decimal, so it is 0 when omitted.
        /// </summary>
        public decimal ShipmentHandlingCharge { get; set; }

        public string ReferenceS1 { get; set; }
       
        public string ReferenceS2 { get; set; }

        public string ReferenceS3 { get; set; }
        
        public string ReferenceS4 { get; set; }

        public ExportInfo ExportInfo { get; set; }

        public string SpecialInstructions { get; set; }
    }
}
