/*
 * Body of a create-shipment call: order identity, requested service, packages, ship-to, optional
 * ship-from and bill-to parties, billing and delivery options, reference fields and export customs
 * data. ShipTo is the only required party, and BillTo uses its own class with the same address
 * fields.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace WeltaZo.Web.Extensions.API.Requests.Ship
{
    public class ShipRequest : BaseRequest
    {
        [Required] public string SiteName { get; set; }

        [Required] public string OrderNumber { get; set; }

        public string ShipmentNumber { get; set; }

        public string WorkstationName { get; set; }

        public string ShipDate { get; set; }

        [Required] public string RequestedService { get; set; }

        /// <summary>
        /// Packages has no Required attribute; its only check is AtLeastOneElement.
        /// </summary>
        [AtLeastOneElement] public List<PackageRequest> Packages { get; set; }

        [Required] public ShippingParty ShipTo { get; set; }
        public string ShipToReference { get; set; }

        public ShippingParty ShipFrom { get; set; }

        public BillTo BillTo { get; set; }  
        /// <summary>
        /// These defaults mean a property left out of the JSON reads as "" rather than null. An
        /// explicit null in the JSON still overwrites the default.
        /// </summary>
        public string BillingType { get; set; } = string.Empty;
        public string BillingAccountNumber { get; set; } = string.Empty;
        public string IsResidentialDelivery { get; set; } 
        public string SignatureOption { get; set; } = string.Empty;
        /// <summary>
        /// An omitted charge stays 0, and no range check rejects negative values.
        /// </summary>
        public decimal ShipmentHandlingCharge { get; set; } 
        public string InHandDate { get; set; } = string.Empty;
        public string ReferenceS1 { get; set; }
        public string ReferenceS2 { get; set; }
        public string ReferenceS3 { get; set; }
        public string ReferenceS4 { get; set; }
        public ExportInfo ExportInfo { get; set; }
        public string SpecialInstructions { get; set; }
        public string PreferenceCode { get; set; }
    }

    public class BillTo
    {
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string City { get; set; }
        public string CompanyName { get; set; }
        public string ContactName { get; set; }
        public string CountryCode { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNumber { get; set; }
        public string PostalCode { get; set; }
        public string State { get; set; }
    }

    public class ExportInfo
    {
        public string ContentType { get; set; }
        public string DescriptionOfGoods { get; set; }  
        public string DestinationControlStatement { get; set; } 
        public string AESExemptionOrNumber { get; set; }
        public string LicenseNumber { get; set; }
        /// <summary>
        /// Per-line customs detail. Nothing here requires the list, so it may be null when
        /// ExportInfo is sent without items.
        /// </summary>
        public List<Item> Items { get; set; }
    }   

    public class Item
    {
        public string PartNumber { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Quantity is whole units, while Value and Weight are decimals; none of the three has a
        /// range check, so zero passes.
        /// </summary>
        public int Quantity { get; set; }
        public decimal Value { get; set; }
        public decimal Weight { get; set; } 
        public string HSTariffCode { get; set; }    
        public string CountryOfOrigin { get; set; }
    }
}
