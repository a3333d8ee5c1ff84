/*
 * Renders a CN22 customs declaration for one package as a single ZPL label. The constructor
 * condenses both addresses into ShipToAddress line lists. It also condenses the package
 * commodities into a Label, which holds up to five rows, the total weight and value, and a
 * declaration category read from the shipment export. ZPLBuildCn22FormLabel then emits, in order:
 * a barcode and grouped text of the return tracking number, the from and to blocks, the category
 * check boxes, five item rows, the totals and fixed declaration text. Weights print as pounds and
 * ounces and values as currency.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Carriers.Dalsalor.Label
{
    #region CLASS: SurepostCn22
    /// <summary>
    /// CN22 customs declaration label (ZPL) for SurePost parcels.
    /// </summary>
    internal class SurepostCn22
    {
        private readonly Shipment _shipment;
        private readonly string _trackingNumber;
        private readonly Package _package;
        private readonly ShipToAddress _theShippingAddress;
        private readonly ShipToAddress _theShipFromAddress;
        private readonly Label _label;

        public SurepostCn22(Shipment shipment, Package package, Address theShipToAddress, Address theShipFromAddress)
        {
            _shipment = shipment;
            _package = package;
            // Both addresses go through the same condensing, so the from and to blocks follow the
            // same line-shifting rules.
            _theShippingAddress = new ShipToAddress(theShipToAddress);
            _theShipFromAddress = new ShipToAddress(theShipFromAddress);
            // The barcode and the printed number use ReturnTrackingNumber, while
            // PackageTrackingNumber reads TrackingNumber; both drop the first eight characters.
            _trackingNumber = _package.ShipResult.ReturnTrackingNumber;
            // Commodity rows and totals are computed once here, so later changes to the package's
            // commodity list do not reach the label.
            _label = new Label(shipment.ShipmentExport, package.PackageCommodityList);
        }

        /// <summary>
        /// Tracking number without its first eight characters, split into groups of four.
        /// </summary>
        private string FormattedTrackingNumber()
        {
            // Needs a tracking number of at least 32 characters: each Insert index already counts
            // the spaces added before it, and an insert past the end throws. Example: a
            // 24-character tail becomes 1234 5678 9012 3456 7890 1234, and the last insert appends
            // a trailing space.
            var formatted = new StringBuilder(_trackingNumber.Substring(8));
            formatted.Insert(4, " ", 1);
            formatted.Insert(9, " ", 1);
            formatted.Insert(14, " ", 1);
            formatted.Insert(19, " ", 1);
            formatted.Insert(24, " ", 1);
            formatted.Insert(29, " ", 1);
            return formatted.ToString();
        }

        #region Properties
        /// <summary>
        /// Each value becomes the border thickness of a 30 by 25 ^GB box: 25 fills the box as a
        /// checked mark, and 3 draws an empty outline. CurrentCategory is recomputed for each
        /// property, and only the matching one returns 25.
        /// </summary>
        public string GiftRadioButton { get { return Label.Category.Gift == _label.CurrentCategory ? "25" : "3"; } }
        public string CommercialSampleRadioButton { get { return Label.Category.Sample == _label.CurrentCategory ? "25" : "3"; } }
        public string DocumentsRadioButton { get { return Label.Category.Documents == _label.CurrentCategory ? "25" : "3"; } }
        public string OtherRadioButton { get { return Label.Category.Other == _label.CurrentCategory ? "25" : "3"; } }
        #endregion

        public string ZPLBuildCn22FormLabel()
        {
            var zpl = new StringBuilder();
            // ^XA opens the label format and the closing ^XZ ends it; everything appended between
            // them forms one label.
            zpl.Append("^XA");

            // A Code 128 barcode, 100 dots tall, with no interpretation line. >; starts subset C
            // and >8 inserts FNC1 before the tracking digits; subset C encodes the digits in
            // pairs.
            zpl.AppendFormat("^FO100,38^BY3,2.0^BCN,100,N,N,N^FD>;>8{0}^FS", _trackingNumber.Substring(8));
            zpl.AppendFormat("^FO120,153^A0N,34,34^FD{0}^FS", FormattedTrackingNumber());

            zpl.Append("^FT30,210^A0N,24,24^FDFROM^FS");
            // ShipToAddress returns empty strings, never null, for missing lines, so ToUpper just
            // prints nothing for them.
            zpl.AppendFormat("^FT30,240^A0N,24,24^FD{0}^FS", _theShipFromAddress.Name1.ToUpper());
            zpl.AppendFormat("^FT30,270^A0N,24,24^FD{0}^FS", _theShipFromAddress.Name2.ToUpper());
            zpl.AppendFormat("^FT30,300^A0N,24,24^FD{0}^FS", _theShipFromAddress.Address1.ToUpper());
            zpl.AppendFormat("^FT30,330^A0N,24,24^FD{0}^FS", _theShipFromAddress.Address2.ToUpper());
            zpl.AppendFormat("^FT30,360^A0N,24,24^FD{0}^FS", _theShipFromAddress.Address3.ToUpper());
            zpl.AppendFormat("^FT30,390^A0N,24,24^FD{0}^FS", _theShipFromAddress.City.ToUpper());

            zpl.Append("^FT400,210^A0N,24,24^FDSHIP TO^FS");
            zpl.AppendFormat("^FT400,240^A0N,24,24^FD{0}^FS", _theShippingAddress.Name1.ToUpper());
            zpl.AppendFormat("^FT400,270^A0N,24,24^FD{0}^FS", _theShippingAddress.Name2.ToUpper());
            zpl.AppendFormat("^FT400,300^A0N,24,24^FD{0}^FS", _theShippingAddress.Address1.ToUpper());
            zpl.AppendFormat("^FT400,330^A0N,24,24^FD{0}^FS", _theShippingAddress.Address2.ToUpper());
            zpl.AppendFormat("^FT400,360^A0N,24,24^FD{0}^FS", _theShippingAddress.Address3.ToUpper());
            zpl.AppendFormat("^FT400,390^A0N,24,24^FD{0}^FS", _theShippingAddress.City.ToUpper());

            // Horizontal rules are ^GB boxes 794 dots wide with height 0 and thickness 3.
            zpl.Append("^FO05,415^GB794,0,3^FS");
            zpl.Append("^FT15,446^A0N,28,28^FDUnited States Postal Service^FS");
            zpl.Append("^FT715,446^A0N,28,28^FDCN 22^FS");
            zpl.Append("^FT15,476^A0N,28,28^FDCustoms Declaration^FS");
            zpl.Append("^FT515,476^A0N,28,28^FDMay be opened officially^FS");
            zpl.Append("^FO05,487^GB794,0,3^FS");

            zpl.AppendFormat("^FO20,500^GB30,25,{0},B,0^FS", GiftRadioButton);
            zpl.Append("^FT60,525^A0N,24,24^FDGift^FS");
            zpl.AppendFormat("^FO300,500^GB30,25,{0},B,0^FS", CommercialSampleRadioButton);
            zpl.Append("^FT340,525^A0N,24,24^FDCommercial Sample^FS");
            zpl.AppendFormat("^FO20,540^GB30,25,{0},B,0^FS", DocumentsRadioButton);
            zpl.Append("^FT60,565^A0N,24,24^FDDocuments^FS");
            zpl.AppendFormat("^FO300,540^GB30,25,{0},B,0^FS", OtherRadioButton);
            zpl.Append("^FT340,560^A0N,24,24^FDOther:^FS");
            // Filled only when the category is Other; the text is DescriptionOfGoods from the
            // export.
            zpl.AppendFormat("^FT420,560^A0N,24,24^FD{0}^FS", _label.OtherDescription);
            zpl.Append("^FO420,567^GB384,0,3^FS");

            zpl.Append("^FT495,600^A0N,24,24^FDWeight^FS");
            zpl.Append("^FT15,630^A0N,24,24^FDQty^FS");
            zpl.Append("^FT80,630^A0N,24,24^FDDetailed description of contents^FS");
            zpl.Append("^FT490,630^A0N,24,24^FDLbs^FS");
            zpl.Append("^FT555,630^A0N,24,24^FDOz^FS");
            zpl.Append("^FT648,630^A0N,24,24^FDValue(US$)^FS");
            zpl.Append("^FO05,643^GB794,0,3^FS");

            // A row with no commodity uses an empty LabelItem, so its fields print blank. Quantity
            // and Pounds are right-aligned to 3 characters and Value to 8.
            zpl.AppendFormat("^FT15,675^ADN,18,10^FD{0}^FS", _label.Item1.Quantity.PadLeft(3, ' '));
            zpl.AppendFormat("^FT80,675^ADN,18,10^FD{0}^FS", _label.Item1.Description);
            zpl.AppendFormat("^FT490,675^ADN,18,10^FD{0}^FS", _label.Item1.Pounds.PadLeft(3, ' '));
            zpl.AppendFormat("^FT555,675^ADN,18,10^FD{0}^FS", _label.Item1.Ounces);
            zpl.AppendFormat("^FT650,675^ADN,18,10^FD{0}^FS", _label.Item1.Value.PadLeft(8, ' '));

            // Rows 2 to 5 repeat the row 1 layout, each 30 dots lower.
            zpl.AppendFormat("^FT15,705^ADN,18,10^FD{0}^FS", _label.Item2.Quantity.PadLeft(3, ' '));
            zpl.AppendFormat("^FT80,705^ADN,18,10^FD{0}^FS", _label.Item2.Description);
            zpl.AppendFormat("^FT490,705^ADN,18,10^FD{0}^FS", _label.Item2.Pounds.PadLeft(3, ' '));
            zpl.AppendFormat("^FT555,705^ADN,18,10^FD{0}^FS", _label.Item2.Ounces);
            zpl.AppendFormat("^FT650,705^ADN,18,10^FD{0}^FS", _label.Item2.Value.PadLeft(8, ' '));

            zpl.AppendFormat("^FT15,735^ADN,18,10^FD{0}^FS", _label.Item3.Quantity.PadLeft(3, ' '));
            zpl.AppendFormat("^FT80,735^ADN,18,10^FD{0}^FS", _label.Item3.Description);
            zpl.AppendFormat("^FT490,735^ADN,18,10^FD{0}^FS", _label.Item3.Pounds.PadLeft(3, ' '));
            zpl.AppendFormat("^FT555,735^ADN,18,10^FD{0}^FS", _label.Item3.Ounces);
            zpl.AppendFormat("^FT650,735^ADN,18,10^FD{0}^FS", _label.Item3.Value.PadLeft(8, ' '));

            zpl.AppendFormat("^FT15,765^ADN,18,10^FD{0}^FS", _label.Item4.Quantity.PadLeft(3, ' '));
            zpl.AppendFormat("^FT80,765^ADN,18,10^FD{0}^FS", _label.Item4.Description);
            zpl.AppendFormat("^FT490,765^ADN,18,10^FD{0}^FS", _label.Item4.Pounds.PadLeft(3, ' '));
            zpl.AppendFormat("^FT555,765^ADN,18,10^FD{0}^FS", _label.Item4.Ounces);
            zpl.AppendFormat("^FT650,765^ADN,18,10^FD{0}^FS", _label.Item4.Value.PadLeft(8, ' '));

            zpl.AppendFormat("^FT15,795^ADN,18,10^FD{0}^FS", _label.Item5.Quantity.PadLeft(3, ' '));
            zpl.AppendFormat("^FT80,795^ADN,18,10^FD{0}^FS", _label.Item5.Description);
            zpl.AppendFormat("^FT490,795^ADN,18,10^FD{0}^FS", _label.Item5.Pounds.PadLeft(3, ' '));
            zpl.AppendFormat("^FT555,795^ADN,18,10^FD{0}^FS", _label.Item5.Ounces);
            zpl.AppendFormat("^FT650,795^ADN,18,10^FD{0}^FS", _label.Item5.Value.PadLeft(8, ' '));

            zpl.Append("^FO05,848^GB794,0,3^FS");
            zpl.Append("^FT20,880^A0N,24,24^FDFor commercial use only. If known, HS tariff^FS");
            zpl.Append("^FT650,880^A0N,24,24^FDTotal Value^FS");
            zpl.Append("^FT20,910^A0N,24,24^FDnumber and country of origin of goods.^FS");
            zpl.Append("^FT440,910^A0N,24,24^FDTotal Weight^FS");
            zpl.Append("^FT704,910^A0N,24,24^FD(US$)^FS");
            zpl.Append("^FO05,917^GB794,0,3^FS");
            // The totals cover only the first five commodities, the same ones printed in the rows.
            zpl.AppendFormat("^FT440,945^ADN,18,10^FD{0} LBS {1} Oz^FS", _label.SummaryTotal.Pounds, _label.SummaryTotal.Ounces);
            zpl.AppendFormat("^FT650,945^ADN,18,10^FD{0}^FS", _label.SummaryTotalValue.PadLeft(10, ' '));
            zpl.Append("^FO05,959^GB794,0,3^FS");
            zpl.Append("^FT15,992^A0N,28,28^FDExemption/Exclusion Legend^FS");
            zpl.Append("^FT535,992^A0N,28,28^FDNOEEI^FS");
            zpl.Append("^FT610,990^AFN,26,13^FDS^FS");
            zpl.Append("^FT608,998^AFN,26,13^FDS^FS");
            zpl.Append("^FT635,992^A0N,28,28^FD30.37 (a)^FS");
            zpl.Append("^FO05,1002^GB794,0,3^FS");

            zpl.Append("^FT15,1030^A0N,24,23^FDI certify the particulars given in this customs declaration are correct. This item^FS");
            zpl.Append("^FT15,1060^A0N,24,23^FDdoes not contain any dangerous articles, or articles prohibited by legislation or by^FS");
            zpl.Append("^FT15,1090^A0N,24,23^FDpostal or customs regulations. I have met all applicable export filing requirements^FS");
            zpl.Append("^FT15,1120^A0N,24,23^FDunder the Foreign Trade Regulations.^FS");
            zpl.Append("^FO05,1130^GB794,0,3^FS");
            zpl.Append("^FT15,1160^A0N,24,24^FDSender's Signature and Date^FS");
            zpl.Append("^FO20,1210^GB765,0,3^FS");
            // ^PQ1 prints one copy before ^XZ ends the format.
            zpl.Append("^PQ1,0,1,Y^XZ");
            return zpl.ToString();
        }

        /// <summary>
        /// Drops the first eight characters of TrackingNumber; a value shorter than eight
        /// characters throws ArgumentOutOfRangeException.
        /// </summary>
        public string PackageTrackingNumber
        {
            get
            {
                string packageTrackingNumber = _package.ShipResult.TrackingNumber;

                return packageTrackingNumber.Substring(8);
            }
        }

        #region CLASS: ToAddress
        /// <summary>
        /// SHIP TO address object.  
        /// </summary>
        class ShipToAddress
        {
            private List<string> mAddress = new List<string>();

            /// <summary>
            /// Keeps the lines in print order and removes null or empty ones, so later lines move
            /// up into earlier properties. The city line is three parts joined by two spaces, so it
            /// is never empty and is always kept.
            /// </summary>
            public ShipToAddress(Address address)
            {
                mAddress.Add(address.CompanyName); // 1
                mAddress.Add(address.ContactName); // 2
                mAddress.Add(address.AddressLine1); // 3
                mAddress.Add(address.AddressLine2); // 4
                mAddress.Add(address.AddressLine3); // 5
                mAddress.Add(String.Format("{0} {1} {2}", address.City, address.State, address.PostalCode));
                mAddress.Add(address.CountryName); // 7
                mAddress.RemoveAll(x => String.IsNullOrEmpty(x));
            }

            public string Name1 { get { return mAddress.Count > 1 ? mAddress.ElementAt(0) : string.Empty; } }
            public string Name2 { get { return mAddress.Count > 2 ? mAddress.ElementAt(1) : string.Empty; } }
            public string Address1 { get { return mAddress.Count > 3 ? mAddress.ElementAt(2) : string.Empty; } }
            public string Address2 { get { return mAddress.Count > 4 ? mAddress.ElementAt(3) : string.Empty; } }
            public string Address3 { get { return mAddress.Count > 5 ? mAddress.ElementAt(4) : string.Empty; } }
            public string City { get { return mAddress.Count > 6 ? mAddress.ElementAt(5) : string.Empty; } }
            public string Country { get { return mAddress.Count > 7 ? mAddress.ElementAt(6) : string.Empty; } }
        }
        #endregion

        #region CLASS: Label
        /// <summary>
        /// Label is a wrapper class for the commodities in a package.
        /// </summary>
        class Label
        {
            private readonly decimal mTotalValue;
            private readonly decimal mTotalWeight;
            private readonly ShipmentExport mExport;
            private readonly List<LabelItem> mItems = new List<LabelItem>();

            /// <summary>
            /// Constructor which takes in values from the commodities
            /// properties in a package.
            /// Constructor sums total weight and value from the first five commodities.
            /// </summary>
            /// <param name="commodities"></param>
            public Label(ShipmentExport export, IEnumerable<PackageCommodity> commodities)
            {
                // Reads at most five commodities. Count and ElementAt are called for each index,
                // so a lazily built sequence is enumerated again each time. With fewer than five,
                // mItems stays shorter and the Item properties fill the gap.
                this.mExport = export;

                for (int commodity = 0; commodity < 5; commodity++)
                {
                    if (commodity < commodities.Count())
                    {
                        PackageCommodity item = commodities.ElementAt(commodity);

                        // Label Item
                        LabelItem labelItem = new LabelItem();
                        labelItem.Quantity = item.CommodityQuantity.ToString();
                        labelItem.Description = item.CommodityDesc;

                        decimal value = ApplyValueMultiplier(item);
                        // Formatted with the current culture's currency format, as
                        // SummaryTotalValue is.
                        labelItem.Value = value.ToString("c");

                        decimal weight = ApplyWeightMultiplier(item);
                        labelItem.TotalItemWeight = new TotalItemWeight(weight);

                        mItems.Add(labelItem);

                        // Value accumulator
                        mTotalValue += value;
                        // The totals add the already multiplied value and weight, so they match
                        // the row figures before formatting.
                        mTotalWeight += weight;
                    }
                }
            }

            public enum Category { Gift, Sample, Documents, Other };

            /// <summary>
            /// Recomputed on every read. Documents-only wins over the reason. The reason must equal
            /// Gift exactly, ignoring case, while Sample may appear anywhere in it. A null export
            /// or any other reason gives Other.
            /// </summary>
            public Category CurrentCategory
            {
                get
                {
                    if(null != mExport)
                    {
                        if(mExport.IsDocumentsOnly)
                        {
                            return Category.Documents;
                        }
                        else if(true == mExport.ReasonForExport.Equals("Gift", StringComparison.InvariantCultureIgnoreCase))
                        {
                            return Category.Gift;
                        }
                        else if(-1 != mExport.ReasonForExport.IndexOf("Sample", StringComparison.InvariantCultureIgnoreCase))
                        {
                            return Category.Sample;
                        }
                    }

                    return Category.Other;
                }
            }

            public string OtherDescription { get { return (Label.Category.Other == CurrentCategory) ? mExport.DescriptionOfGoods : string.Empty; } }
            /// <summary>
            /// Built fresh from the summed weight on each read, with the same pound and ounce split
            /// as a row.
            /// </summary>
            public TotalItemWeight SummaryTotal { get { return new TotalItemWeight(mTotalWeight); } }
            public string SummaryTotalValue { get { return mTotalValue.ToString("c"); } }

            /// <summary>
            /// A missing row gets a new empty LabelItem; its TotalItemWeight is null, so its Pounds
            /// and Ounces are empty.
            /// </summary>
            public LabelItem Item1 { get { return (mItems.Count < 1) ? new LabelItem() : mItems[0]; } }
            public LabelItem Item2 { get { return (mItems.Count < 2) ? new LabelItem() : mItems[1]; } }
            public LabelItem Item3 { get { return (mItems.Count < 3) ? new LabelItem() : mItems[2]; } }
            public LabelItem Item4 { get { return (mItems.Count < 4) ? new LabelItem() : mItems[3]; } }
            public LabelItem Item5 { get { return (mItems.Count < 5) ? new LabelItem() : mItems[4]; } }

            #region MULTIPLIER
            private decimal ApplyValueMultiplier(PackageCommodity item)
            {
                // Example: quantity 3 at value 10 gives 30, or 10 when the setting is true.
                return SurepostCn22DoNotMultiply ? item.CommodityValue : item.CommodityQuantity * item.CommodityValue;
            }
            private decimal ApplyWeightMultiplier(PackageCommodity item)
            {
                // KG weights are converted to pounds with the factor 2.2046; any other unit is
                // taken as pounds. Example: 1 KG becomes 2.2046 lb, printed as 2 lb 3.3 oz.
                decimal value = item.CommodityUOM.Equals("KG", StringComparison.InvariantCultureIgnoreCase)
                   ? item.CommodityWeight * (decimal)2.2046
                   : item.CommodityWeight;

                return SurepostCn22DoNotMultiply ? value : item.CommodityQuantity * value;
            }
            /// <summary>
            /// Client configured multiplier
            /// </summary>
            private static bool SurepostCn22DoNotMultiply
            {
                get
                {
                    // Read from the application settings on each access; a missing, empty or
                    // unparsable value means values and weights are multiplied by quantity.
                    string setting = ConfigurationManager.AppSettings["DalsalorSurepostCn22DoNotMultiply"];
                    bool doNotMultiply;
                    if (!string.IsNullOrEmpty(setting) && bool.TryParse(setting, out doNotMultiply))
                    {
                        return doNotMultiply;
                    }
                    return false;
                }
            }
            #endregion MULTIPLIER
        }
        #endregion CLASS: Label

        #region Item Formatters
        /// <summary>
        /// LabelItem encapsulates a commodity in the package along with the 
        /// total weight and total value of this commodity.
        /// </summary>
        internal class LabelItem
        {
            private TotalItemWeight mWeight;
            private string mQuantity = string.Empty;
            private string mDescription = string.Empty;
            private string mValue = string.Empty;

            #region CONSTRUCTIONS
            public LabelItem() { }
            #endregion CONSTRUCTIONS

            public string Quantity { get { return mQuantity; } set { mQuantity = value; } }
            public string Description { get { return mDescription; } set { mDescription = value; } }
            public TotalItemWeight TotalItemWeight { get { return mWeight; } set { mWeight = value; } }
            /// <summary>
            /// A null TotalItemWeight marks an empty row, so both Pounds and Ounces read as empty
            /// strings.
            /// </summary>
            public string Pounds { get { return (TotalItemWeight == null) ? string.Empty : TotalItemWeight.Pounds; } }
            public string Ounces { get { return (TotalItemWeight == null) ? string.Empty : TotalItemWeight.Ounces; } }
            public string Value { get { return mValue; } set { mValue = value; } }
        }

        /// <summary>
        /// Corresponds to total weight of a commodity in a package.
        /// </summary>
        internal class TotalItemWeight
        {
            public TotalItemWeight(decimal weight)
            {
                // Pounds is the whole part. Ounces is the fraction times 16, rounded to one
                // decimal with midpoints rounded to even. Example: 2.75 gives 2 pounds and 12
                // ounces.
                Pounds = Convert.ToInt32(Math.Floor(weight)).ToString();
                Ounces = Math.Round((weight - decimal.Truncate(weight)) * 16, 1).ToString();
            }

            public string Pounds { get; private set; }

            public string Ounces { get; private set; }
        }
        #endregion Item Formatters
    }
    #endregion CLASS: SurepostCn22
}
