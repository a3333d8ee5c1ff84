/*
 * Builds the contents section of a customs declaration from a shipment's export data and its
 * package commodities. The constructor turns at most the first five commodities into ContentLine
 * entries and adds up their values and weights as it goes. After that, the rest of the class only
 * reads this state. ItemCategory chooses the declaration's category from the export fields, and
 * DescriptionOfContents depends on that choice. The numbered ContentN properties act as fixed
 * slots and return a blank line when no commodity fills them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Utilities;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Modules.RrdGeneric
{
    class CustomsForm
    {
        private readonly decimal totalValue;
        private readonly decimal totalWeight;
        private readonly ShipmentExport shipmentExport;
        private readonly List<ContentLine> contents = new List<ContentLine>();

        public CustomsForm(ShipmentExport export, IEnumerable<PackageCommodity> commodities)
        {
            shipmentExport = export;
            // Only indexes 0 to 4 are visited, so commodities past the fifth are left out of the
            // lines and the totals.
            for (int i = 0; i < 5; i++)
            {
                if (i < commodities.Count())
                {
                    var c = commodities.ElementAt(i);
                    var content = new ContentLine();
                    content.Quantity = c.CommodityQuantity.ToString();
                    content.Description = c.CommodityDesc;
                    // A missing country of manufacture falls back to "United States" before it is
                    // resolved to its two-letter ISO code.
                    content.CountryOfOrigin = RatingLookups.CountryLookup.ResolveCountry(c.CountryOfManufacture ?? "United States").IsoAlpha2;
                    // The "c" format uses the current culture's currency format.
                    content.Value = c.CommodityValue.ToString("c");
                    // For KG the weight is multiplied by 2.20460; other units are used as given.
                    // For example, 2 KG becomes 4.40920, and that converted figure goes into both
                    // the line and the total.
                    var kgWeight = (c.CommodityUOM.Equals("KG", StringComparison.InvariantCultureIgnoreCase)) ? c.CommodityWeight * 2.20460m : c.CommodityWeight;
                    content.Weight = new Weight(kgWeight);

                    contents.Add(content);
                    totalValue += c.CommodityValue;
                    totalWeight += kgWeight;
                }
            }
        }

        /// <summary>
        /// A documents-only flag is checked first. Then an exact, case-insensitive "Gift" is
        /// checked, and then any reason containing "Sample". Everything else, including a null
        /// export, is Other.
        /// </summary>
        public Category ItemCategory
        {
            get
            {
                if (shipmentExport != null)
                {
                    if (shipmentExport.IsDocumentsOnly) return Category.Documents;
                    if (shipmentExport.ReasonForExport.Equals("Gift", StringComparison.InvariantCultureIgnoreCase)) return Category.Gift;
                    if (shipmentExport.ReasonForExport.IndexOf("Sample", StringComparison.InvariantCultureIgnoreCase) != -1) return Category.Sample;                    
                }

                return Category.Other;
            }
        }

        /// <summary>
        /// Only Other shipments with export data carry a free-text description; every other
        /// category gets an empty string.
        /// </summary>
        public string DescriptionOfContents
        {
            get
            {
                if (Category.Other == ItemCategory && shipmentExport != null)
                {
                    return shipmentExport.DescriptionOfGoods;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// A new Weight is built on each read from the summed weight.
        /// </summary>
        public Weight TotalWeight
        {
            get { return new Weight(totalWeight); }
        }

        public string TotalValue
        {
            get { return totalValue.ToString("c"); }
        }

        /// <summary>
        /// Each slot returns the stored line or a new blank ContentLine. Because the constructor
        /// adds at most five lines, Content6 and Content7 always return blanks.
        /// </summary>
        public ContentLine Content1
        {
            get 
            {
                if (contents.Count < 1) return new ContentLine();
                return contents[0];
            } 
        }

        public ContentLine Content2
        {
            get
            {
                if (contents.Count < 2) return new ContentLine();
                return contents[1];
            }
        }

        public ContentLine Content3
        {
            get
            {
                if (contents.Count < 3) return new ContentLine();
                return contents[2];
            }
        }

        public ContentLine Content4
        {
            get
            {
                if (contents.Count < 4) return new ContentLine();
                return contents[3];
            }
        }

        public ContentLine Content5
        {
            get
            {
                if (contents.Count < 5) return new ContentLine();
                return contents[4];
            }
        }

        public ContentLine Content6
        {
            get
            {
                if (contents.Count < 6) return new ContentLine();
                return contents[5];
            }
        }

        public ContentLine Content7
        {
            get
            {
                if (contents.Count < 7) return new ContentLine();
                return contents[6];
            }
        }

        public enum Category
        {
            Gift,
            Sample,
            Documents,
            Other,
        }
    }
}
