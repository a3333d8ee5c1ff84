using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace aOv
{
    /// <summary>
    /// The fields of a call tag label (the package to be picked up at the ship-to address and
    /// brought back to the shipper) and the label in EPL, ZPL and PNG, each in two parts: the
    /// addresses and package lines, then the tracking number barcode.
    /// </summary>
    internal class CallTagLabelFields
    {
        public string ShipToCompany { get; set; }
        public string ShipToContact { get; set; }
        public string ShipToAddress1 { get; set; }
        public string ShipToAddress2 { get; set; }
        public string ShipToAddress3 { get; set; }
        public string ShipToPhone { get; set; }
        public string ShipToCityStateZip { get; set; }
        public string ShipDate { get; set; }
        public string PackageOf { get; set; }
        public string TrackingNumberText { get; set; }
        public string TrackingNumber { get; set; }
        public string ShipFromCompany { get; set; }
        public string ShipFromAddress1 { get; set; }
        public string ShipFromCity { get; set; }
        public string ShipFromStateZip { get; set; }
        public string Weight { get; set; }
        public string RouteCode { get; set; }

        /// <summary>
        /// The label's text lines, top to bottom: the pickup address, the return address and the
        /// package lines.
        /// </summary>
        private string[] Lines
        {
            get
            {
                return new[]
                {
                    "CALL TAG",
                    "PICK UP FROM:",
                    ShipToCompany, ShipToContact, ShipToAddress1, ShipToAddress2, ShipToAddress3, ShipToCityStateZip, ShipToPhone,
                    "RETURN TO:",
                    ShipFromCompany, ShipFromAddress1, (ShipFromCity ?? string.Empty) + " " + (ShipFromStateZip ?? string.Empty),
                    "DATE: " + ShipDate + "  WT: " + Weight + " LBS  PKG: " + PackageOf,
                    "ROUTE: " + RouteCode,
                    "TRACKING #: " + TrackingNumberText
                };
            }
        }

        public string GetEplHeader()
        {
            var text = new StringBuilder("\r\nN\r\nq812\r\nQ1218,24\r\n");
            var y = 20;
            foreach (var line in Lines)
            {
                text.AppendFormat("A20,{0},0,3,1,1,N,\"{1}\"\r\n", y, Escape(line));
                y += 40;
            }
            return text.ToString();
        }

        public string GetEplBody()
        {
            return string.Format("B60,900,0,1,3,7,200,N,\"{0}\"\r\nP1\r\n", Escape(TrackingNumber));
        }

        public string GetZplBody()
        {
            return string.Format("^FO60,900^BY3^BCN,200,N,N,N^FD{0}^FS\r\n^XZ\r\n", TrackingNumber);
        }

        public string GetZplHeader()
        {
            var text = new StringBuilder("^XA\r\n^PW812\r\n^LL1218\r\n");
            var y = 20;
            foreach (var line in Lines)
            {
                text.AppendFormat("^FO20,{0}^A0N,30,30^FD{1}^FS\r\n", y, line);
                y += 40;
            }
            return text.ToString();
        }

        /// <summary>
        /// The whole label as a PNG image of 4x6 inches at 203 dpi, in Base64; the text lines
        /// and the tracking number below them.
        /// </summary>
        public string GetPngHeader()
        {
            using (var bitmap = new Bitmap(812, 1218))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 20, GraphicsUnit.Pixel))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                var y = 20;
                foreach (var line in Lines)
                {
                    graphics.DrawString(line ?? string.Empty, font, Brushes.Black, 20, y);
                    y += 40;
                }
                graphics.DrawString(TrackingNumber ?? string.Empty, font, Brushes.Black, 60, 900);
                bitmap.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public string GetPngBody()
        {
            return string.Empty;
        }

        private static string Escape(string value)
        {
            return (value ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
