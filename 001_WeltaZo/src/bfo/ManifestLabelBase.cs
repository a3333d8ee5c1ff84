/*
 * Gathers the text a manifest shipping label needs from a shipment and one of its packages, then
 * substitutes it into a label template through ReplaceFields. The constructor does every lookup up
 * front: account label settings, sender and recipient lines, route codes and the tracking number.
 * The derived properties then format these on demand, for example splitting the tracking number,
 * turning weight into pound-and-ounce text, or choosing an endorsement. Address lines pass through
 * NormalizeLines, so blank entries move to the end, and GetLine formats each line as it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;

namespace bfo
{
    using at = DS;

    internal abstract class ManifestLabelBase
    {
        private string permitHolder;
        private string trackingNumber;
        private string trackingNumberBanner;
        private string secondaryRouteCode;
        private string routeCode;
        private string labelRef1Text;
        private string labelRef1Value;
        private string labelRef2Text;
        private string labelRef2Value;
        private string labelRef3Text;
        private string labelRef3Value;

        /// <summary>
        /// The constructor fills both lists through NormalizeLines with five entries each, matching
        /// the five placeholders per block in ReplaceFields.
        /// </summary>
        protected IEnumerable<string> fromLines;
        protected IEnumerable<string> toLines;

        /// <summary>
        /// Queried by AncillaryEndorsement for which service names the shipment carries.
        /// </summary>
        private App.Shipping.Support.ShipmentReferenceLookup specialServices;
        private readonly Shipment shipment;
        private readonly Package package;
        private readonly WeltaZo.Integration.Managers.Site site;

        public ManifestLabelBase(Shipment shipment, Package package)
        {
            this.shipment = shipment;
            this.package = package;
            site = global::at.dD.dK.eA(shipment.SiteName);

            // When the account's properties are not PwtAccountProperties, the permit holder and
            // label reference fields stay null. ReplaceFields then removes their placeholders,
            // because StringBuilder.Replace with a null value replaces with nothing.
            PwtAccountProperties properties = site.GetAccount(shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as PwtAccountProperties;
            if (properties != null)
            {
                PermitHolder = properties.PermitHolderName;
                LabelRef1Text = properties.LabelRef1Text;
                // Each reference value is read from the shipment or package field that the account
                // names for that slot.
                LabelRef1Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, properties.LabelRef1Field);
                LabelRef2Text = properties.LabelRef2Text;
                LabelRef2Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, properties.LabelRef2Field);
                LabelRef3Text = properties.LabelRef3Text;
                LabelRef3Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, properties.LabelRef3Field);
            }

            var from = shipment.ShipmentInfo.ShipFromAddress;
            // The city line always holds at least its commas, so NormalizeLines never drops it. An
            // empty phone or second address line shifts the later lines up.
            SetFromLines(new string[]
            {
                from.CompanyName,
                from.PhoneNumber,
                from.AddressLine1,
                from.AddressLine2,
                from.City + ", " + from.State + ", " + from.PostalCode
            });

            // A route code string such as 'A1, B2' gives RouteCode 'A1' and SecondaryRouteCode
            // 'B2'. Further entries are ignored, and an empty string leaves both null.
            string[] routeCodes = !string.IsNullOrEmpty(shipment.ShipmentInfo.ShipResult.RouteCode)
                ? shipment.ShipmentInfo.ShipResult.RouteCode.Split(new char[] { ',' })
                : new string[0];
            if (routeCodes.Length != 0)
            {
                RouteCode = routeCodes[0].Trim();
            }
            if (routeCodes.Length > 1)
            {
                SecondaryRouteCode = routeCodes[1].Trim();
            }

            var to = shipment.ShipmentInfo.ShipToAddress;
            // The name line prefers the company and falls back to the contact.
            SetToLines(new string[]
            {
                GetAttentionLine(),
                string.IsNullOrEmpty(to.CompanyName) ? to.ContactName : to.CompanyName,
                to.AddressLine1,
                to.AddressLine2,
                to.City + " " + to.State + ", " + to.PostalCode
            });

            TrackingNumberBanner = "USPS TRACKING # EP";
            TrackingNumber = package.ShipResult.TrackingNumber;
            specialServices = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);
        }

        /// <summary>
        /// Returns an empty string unless a derived class overrides it.
        /// </summary>
        public virtual string GetLabel()
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns the contact only when both a contact and a company exist. Otherwise any contact
        /// is printed as the name line instead, so it never appears twice.
        /// </summary>
        protected virtual string GetAttentionLine()
        {
            if (!string.IsNullOrEmpty(shipment.ShipmentInfo.ShipToAddress.CompanyName) && !string.IsNullOrEmpty(shipment.ShipmentInfo.ShipToAddress.ContactName))
            {
                return shipment.ShipmentInfo.ShipToAddress.ContactName;
            }
            return string.Empty;
        }

        /// <summary>
        /// A null builder is ignored. FromLine placeholders count from 1 and ToLine placeholders
        /// from 0, but both read list indexes 0 to 4. Each Replace changes every occurrence, and a
        /// placeholder the template lacks is simply not matched.
        /// </summary>
        protected virtual void ReplaceFields(StringBuilder sb)
        {
            if (sb == null)
            {
                return;
            }

            sb.Replace("{PermitHolder}", PermitHolder);
            sb.Replace("{FromLine1}", GetFromLine(0));
            sb.Replace("{FromLine2}", GetFromLine(1));
            sb.Replace("{FromLine3}", GetFromLine(2));
            sb.Replace("{FromLine4}", GetFromLine(3));
            sb.Replace("{FromLine5}", GetFromLine(4));
            sb.Replace("{AncillaryEndorsement}", AncillaryEndorsement);
            // Only the date part of the ship time is printed, as a two-digit month, day and year.
            sb.Replace("{ShipDate}", package.ShipResult.ShipDateTime.Date.ToString("MM/dd/yy"));
            sb.Replace("{SiteZip}", site.SiteAddress.PostalCode);
            sb.Replace("{WeightMarkings}", WeightMarkings);
            sb.Replace("{RouteCode}", RouteCode);
            sb.Replace("{ToLine0}", GetToLine(0));
            sb.Replace("{ToLine1}", GetToLine(1));
            sb.Replace("{ToLine2}", GetToLine(2));
            sb.Replace("{ToLine3}", GetToLine(3));
            sb.Replace("{ToLine4}", GetToLine(4));
            sb.Replace("{TrackingNumberBanner}", TrackingNumberBanner);
            sb.Replace("{TrackingNumberSection1}", TrackingNumberSection1);
            sb.Replace("{TrackingNumberSection2}", TrackingNumberSection2);
            sb.Replace("{FormattedTrackingNumber}", FormattedTrackingNumber);
            sb.Replace("{LabelRef1Text}", LabelRef1Text);
            sb.Replace("{LabelRef1Field}", LabelRef1Value);
            sb.Replace("{LabelRef2Text}", LabelRef2Text);
            sb.Replace("{LabelRef2Field}", LabelRef2Value);
            sb.Replace("{LabelRef3Text}", LabelRef3Text);
            sb.Replace("{LabelRef3Field}", LabelRef3Value);
            // RouteBox supplies a fixed ZPL fragment only when a route code exists.
            sb.Replace("{RouteBox}", RouteBox);
        }

        public string GetFromLine(int index)
        {
            return GetLine(fromLines, index);
        }

        public string GetToLine(int index)
        {
            return GetLine(toLines, index);
        }

        public string PermitHolder
        {
            get { return permitHolder; }
            set { permitHolder = value; }
        }

        public string TrackingNumber
        {
            get { return trackingNumber; }
            set { trackingNumber = value; }
        }

        public string TrackingNumberBanner
        {
            get { return trackingNumberBanner; }
            set { trackingNumberBanner = value; }
        }

        /// <summary>
        /// The tracking number is split after its eighth character. A number of eight or fewer
        /// characters is returned whole here, and Section2 is then empty.
        /// </summary>
        public string TrackingNumberSection1
        {
            get
            {
                if (TrackingNumber.Length <= 8)
                {
                    return TrackingNumber;
                }
                return TrackingNumber.Substring(0, 8);
            }
        }

        public string TrackingNumberSection2
        {
            get
            {
                if (TrackingNumber.Length <= 8)
                {
                    return string.Empty;
                }
                return TrackingNumber.Substring(8);
            }
        }

        /// <summary>
        /// Drops the first eight characters and groups the rest in fours. Each insert index is five
        /// past the previous one, which accounts for the space just added. With the 14 remaining
        /// characters '12345678901234' the result is '1234 5678 9012 34', because InsertAt skips
        /// the inserts at 19 and beyond.
        /// </summary>
        public string FormattedTrackingNumber
        {
            get
            {
                // A null or empty tracking number is returned unchanged.
                if (string.IsNullOrEmpty(TrackingNumber))
                {
                    return TrackingNumber;
                }

                string separator = " ";
                StringBuilder formatted = new StringBuilder(TrackingNumber.Substring(8));
                InsertAt(formatted, 4, separator);
                InsertAt(formatted, 9, separator);
                InsertAt(formatted, 14, separator);
                InsertAt(formatted, 19, separator);
                InsertAt(formatted, 24, separator);
                InsertAt(formatted, 29, separator);
                return formatted.ToString();
            }
        }

        /// <summary>
        /// ShipWeight is treated as pounds and converted to ounces rounded to one decimal. Up to 16
        /// oz the ounces are shown, raised to at least 1: 0.02 lb gives 0.3 oz, shown as '1 oz',
        /// and 1 lb shows as '16 oz'. Above that, whole pounds come from the floor of the weight
        /// and the rest from ounces modulo 16: 2.3 lb gives 36.8 oz and '2 lb 4.8 oz', and 3 lb
        /// gives '3 lb'.
        /// </summary>
        public string WeightMarkings
        {
            get
            {
                decimal ounces = Math.Round(package.ShipResult.ShipWeight * 16m, 1);
                decimal shownOunces = ounces < 1m ? 1m : ounces;
                if (ounces <= 16m)
                {
                    return string.Format("{0:0.#} oz", shownOunces);
                }

                string pounds = Convert.ToInt32(Math.Floor(package.ShipResult.ShipWeight)).ToString();
                shownOunces = ounces % 16m;
                if (shownOunces == 0m)
                {
                    return string.Format("{0} lb", pounds);
                }
                return string.Format("{0} lb {1:0.#} oz", pounds, shownOunces);
            }
        }

        /// <summary>
        /// A null array leaves the current lines unchanged.
        /// </summary>
        public void SetFromLines(string[] lines)
        {
            if (lines != null)
            {
                fromLines = NormalizeLines(lines);
            }
        }

        public void SetToLines(string[] lines)
        {
            if (lines != null)
            {
                toLines = NormalizeLines(lines);
            }
        }

        /// <summary>
        /// The four endorsements are checked in this fixed order, and the first one present wins,
        /// upper-cased. If none is present the result is an empty string.
        /// </summary>
        public string AncillaryEndorsement
        {
            get
            {
                foreach (string endorsement in new string[] { "Address Service Requested", "Change Service Requested", "Forwarding Service Requested", "Return Service Requested" })
                {
                    if (specialServices.ContainsName(endorsement))
                    {
                        return endorsement.ToUpper();
                    }
                }
                return string.Empty;
            }
        }

        public string SecondaryRouteCode
        {
            get { return secondaryRouteCode; }
            set { secondaryRouteCode = value; }
        }

        public string RouteBox
        {
            get
            {
                if (!string.IsNullOrEmpty(RouteCode))
                {
                    return "^FO550,380^GB150,75,3^FS";
                }
                return string.Empty;
            }
        }

        public string RouteCode
        {
            get { return routeCode; }
            set { routeCode = value; }
        }

        public string LabelRef1Text
        {
            get { return labelRef1Text; }
            set { labelRef1Text = value; }
        }

        public string LabelRef1Value
        {
            get { return labelRef1Value; }
            set { labelRef1Value = value; }
        }

        public string LabelRef2Text
        {
            get { return labelRef2Text; }
            set { labelRef2Text = value; }
        }

        public string LabelRef2Value
        {
            get { return labelRef2Value; }
            set { labelRef2Value = value; }
        }

        public string LabelRef3Text
        {
            get { return labelRef3Text; }
            set { labelRef3Text = value; }
        }

        public string LabelRef3Value
        {
            get { return labelRef3Value; }
            set { labelRef3Value = value; }
        }

        /// <summary>
        /// An index equal to the current length appends the value at the end. A larger index or a
        /// null buffer does nothing.
        /// </summary>
        private static void InsertAt(StringBuilder buffer, int index, string value)
        {
            if (buffer == null)
            {
                return;
            }
            if (buffer.Length < index)
            {
                return;
            }
            buffer.Insert(index, value);
        }

        /// <summary>
        /// Non-empty entries keep their order and are followed by one empty string per dropped
        /// entry, so the count never changes: {'A', '', 'B'} becomes {'A', 'B', ''}. A null or
        /// empty input gives an empty array.
        /// </summary>
        protected IEnumerable<string> NormalizeLines(params string[] values)
        {
            if (values == null || values.Length == 0)
            {
                return new string[0];
            }

            List<string> lines = values.Where(x => !string.IsNullOrEmpty(x)).ToList();
            int missing = values.Length - lines.Count;
            for (int i = 0; i < missing; i++)
            {
                lines.Add(string.Empty);
            }
            return lines;
        }

        /// <summary>
        /// Returns empty for a null or empty list or a negative index; otherwise the entry at that
        /// index is formatted.
        /// </summary>
        protected virtual string GetLine(IEnumerable<string> items, int index)
        {
            if (items != null && items.Count() > 0 && index >= 0 && items.Count() >= index)
            {
                return FormatLine(items.ElementAt(index));
            }
            return string.Empty;
        }

        /// <summary>
        /// Null or empty text returns empty without calling the helpers. Other text is upper-cased
        /// and trimmed between the two helper calls.
        /// </summary>
        protected string FormatLine(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            return App.Shipping.Support.ShipmentHelpers.fO(App.Shipping.Support.ShipmentHelpers.ff(text).ToUpper().Trim(), true);
        }
    }
}
