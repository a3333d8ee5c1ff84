/*
 * Produces a ZPL receipt for a returns exchange package, showing sender and recipient addresses,
 * tracking number, carrier service and weight. The constructor turns both addresses into
 * AddressLines, which drops empty parts so the printed lines close up. BuildReceipt then writes a
 * single fixed-layout format from those lines and the ship results. The receipt always states one
 * package and prints a banner saying it is not a shipping label at both top and bottom.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using awD;
using Bx;
using WeltaZo.Integration.Resources;
using Zd;

namespace awD
{
    class DalsalorReturnsReceipt
    {
        WeltaZo.Integration.DataObjects.Shipping.Shipment shipment;
        WeltaZo.Integration.DataObjects.Shipping.Package package;

        AddressLines shipToAddress;
        AddressLines shipFromAddress;

        public DalsalorReturnsReceipt(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.Address theShipToAddress, WeltaZo.Integration.DataObjects.Shipping.Address theShipFromAddress)
        {
            this.shipment = shipment;
            this.package = package;
            shipToAddress = new AddressLines(theShipToAddress);
            shipFromAddress = new AddressLines(theShipFromAddress);
        }

        /// <summary>
        /// DALSALOR Returns exchange receipt
        /// </summary>
        /// <returns></returns>
        public string BuildReceipt()
        {
            // Most fields use ^FT, which places text by its baseline, so their y values are
            // baselines rather than top edges.
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            // Start label
            builder.Append("^XA");

            builder.Append("^FO145,040^A0N,40,40^FDUPS Returns   Exchange Receipt^FS");
            builder.Append("^FO352,040^A0N,20,20^FDSM^FS");

            // A box 40 dots thick draws a solid bar, and ^FR on the next field reverses the text
            // over it so it prints light on dark.
            builder.Append("^FT50,120^GB705,0,40^FS");
            builder.Append("^FT60,115^A0N,34,24^FR^FDTHIS IS NOT A SHIPPING LABEL.  PLEASE SAVE FOR YOUR RECORDS.^FS");

            builder.Append("^FO10,120^GB790,0,3^FS");

            // The sender block shows at most five compacted lines, while the recipient block below
            // shows up to seven.
            builder.Append("^FT30,160^A0N,24,24^FDFROM:^FS");
            builder.AppendFormat("^FT30,190^A0N,24,24^FD{0}^FS", shipFromAddress.Line1);
            builder.AppendFormat("^FT30,220^A0N,24,24^FD{0}^FS", shipFromAddress.Line2);
            builder.AppendFormat("^FT30,250^A0N,24,24^FD{0}^FS", shipFromAddress.Line3);
            builder.AppendFormat("^FT30,280^A0N,24,24^FD{0}^FS", shipFromAddress.Line4);
            builder.AppendFormat("^FT30,310^A0N,24,24^FD{0}^FS", shipFromAddress.Line5);
            builder.AppendFormat("^FT30,340^A0N,24,24^FD^FS");

            builder.Append("^FO10,340^GB790,0,3^FS");

            builder.Append("^FT30,390^A0N,24,24^FH^FDTO:^FS");
            builder.AppendFormat("^FT30,420^A0N,24,24^FD{0}^FS", shipToAddress.Line1);
            builder.AppendFormat("^FT30,450^A0N,24,24^FD{0}^FS", shipToAddress.Line2);
            builder.AppendFormat("^FT30,480^A0N,24,24^FD{0}^FS", shipToAddress.Line3);
            builder.AppendFormat("^FT30,510^A0N,24,24^FD{0}^FS", shipToAddress.Line4);
            builder.AppendFormat("^FT30,540^A0N,24,24^FD{0}^FS", shipToAddress.Line5);
            builder.AppendFormat("^FT30,570^A0N,24,24^FD{0}^FS", shipToAddress.Line6);
            builder.AppendFormat("^FT30,600^A0N,24,24^FD{0}^FS", shipToAddress.Line7);

            builder.Append("^FT395,730^A0N,24,24^FDTOTAL PACKAGES:^FS");
            // The package count is fixed text because the receipt covers only the one package
            // passed in.
            builder.Append("^FT680,730^A0N,24,24^FD1 pkg^FS");

            builder.Append("^FO10,750^GB790,0,3^FS");
            builder.Append("^FT20,790^A0N,24,24^FDTRACKING NUMBER^FS");
            builder.Append("^FT280,790^A0N,24,24^FDCARRIER & SERVICE^FS");
            builder.Append("^FT670,790^A0N,24,24^FDwt(lbs)^FS");

            // Tracking number, service description and weight are read from the package and
            // shipment ship results, so both must be set before BuildReceipt is called.
            builder.AppendFormat("^FT20,825^ADN,18,10^FD{0}^FS", package.ShipResult.TrackingNumber);
            builder.AppendFormat("^FT280,825^ADN,18,10^FD{0}^FS", shipment.ShipResult.ShippingService.CarrierServiceDescription);
            builder.AppendFormat("^FT670,825^ADN,18,10^FD{0}^FS", package.ActualWeight);

            builder.Append("^FO10,1100^GB790,0,3^FS");

            builder.Append("^FT50,1140^GB705,0,40^FS");
            builder.Append("^FT60,1135^A0N,34,24^FR^FDTHIS IS NOT A SHIPPING LABEL.  PLEASE SAVE FOR YOUR RECORDS.^FS");

            // ^PQ1,0,1,Y requests a single copy, and ^XZ ends the format.
            builder.Append("^PQ1,0,1,Y^XZ");

            return builder.ToString();
        }

        /// <summary>
        /// Compacts an address into consecutive non-empty lines in a fixed order: company, contact,
        /// three address lines, the city-state-postal line, then country. The address passed in
        /// must not be null, since every field is read from it.
        /// </summary>
        class AddressLines
        {
            List<string> lines = new List<string>();

            public AddressLines(WeltaZo.Integration.DataObjects.Shipping.Address address)
            {
                lines.Add(address.CompanyName);
                lines.Add(address.ContactName);
                lines.Add(address.AddressLine1);
                lines.Add(address.AddressLine2);
                lines.Add(address.AddressLine3);
                // This line always contains two spaces, so it is never removed, even when city,
                // state and postal code are all empty.
                lines.Add(string.Format("{0} {1} {2}", address.City, address.State, address.PostalCode));
                lines.Add(address.CountryName);
                // Removes only null and empty entries, so a line made of spaces stays. For
                // example, with no company and empty second and third address lines, Line1 is the
                // contact, Line2 the first address line, Line3 the city line and Line4 the
                // country.
                lines.RemoveAll(x => string.IsNullOrEmpty(x));
            }

            /// <summary>
            /// Each LineN returns the Nth remaining line, or an empty string past the end, so
            /// callers can print all seven without checking the count.
            /// </summary>
            public string Line1 { get { if (lines.Count > 0) { return lines.ElementAt(0); } return string.Empty; } }
            public string Line2 { get { if (lines.Count > 1) { return lines.ElementAt(1); } return string.Empty; } }
            public string Line3 { get { if (lines.Count > 2) { return lines.ElementAt(2); } return string.Empty; } }
            public string Line4 { get { if (lines.Count > 3) { return lines.ElementAt(3); } return string.Empty; } }
            public string Line5 { get { if (lines.Count > 4) { return lines.ElementAt(4); } return string.Empty; } }
            public string Line6 { get { if (lines.Count > 5) { return lines.ElementAt(5); } return string.Empty; } }
            public string Line7 { get { if (lines.Count > 6) { return lines.ElementAt(6); } return string.Empty; } }
        }
    }
}
