/*
 * Builds the fallback label that is printed in place of a real shipping label, either as plain
 * text or as a ZPL document for a 200 dpi Zebra printer. The constructor resolves the printer type
 * once from the peripheral name, and GetLabel then fills the matching template from the request
 * fields and the error message.
 */
using System;
using System.Text;

namespace WeltaZo.Web.Components
{
    public class ErrorLabel
    {
        private readonly LabelPrinterType labelContent;

        public ErrorLabel(string peripheralName)
        {
            labelContent = GetLabelContent(peripheralName);
        }

        /// <summary>
        /// Removes all spaces before matching, so "Zebra 200dpi" becomes "Zebra200dpi". The match
        /// against enum names is case-sensitive, and a null name or any name that is not a defined
        /// member falls back to Text.
        /// </summary>
        private static LabelPrinterType GetLabelContent(string peripheralName)
        {
            var name = (peripheralName ?? "Text").Replace(" ", string.Empty);
            if (Enum.IsDefined(typeof (LabelPrinterType), name))
            {
                return (LabelPrinterType) Enum.Parse(typeof (LabelPrinterType), name);
            }
            return LabelPrinterType.Text;
        }

        private static string FillText(LabelDataRequest request, string msg)
        {
            StringBuilder doc = new StringBuilder();
            doc.AppendLine("No Label Available");
            doc.AppendLine("Site Name: " + request.SiteName);
            doc.AppendLine("Order Number: " + request.OrderNumber);
            doc.AppendLine("Shipment Number: " + request.ShipmentNumber);
            doc.AppendLine("Package Number: " + request.PackageNumber);
            doc.AppendLine("Message: " + msg);
            doc.AppendLine("Print Time: " + DateTime.Now.ToString());

            return doc.ToString();
        }

        /// <summary>
        /// Fills named placeholders in a fixed ZPL template that runs from ^XA to ^XZ and prints
        /// one copy via ^PQ. The error text goes into a ^FB field block 780 dots wide with up to
        /// five lines.
        /// </summary>
        private static string FillZebra200dpi(LabelDataRequest request, string error)
        {
            var doc = new StringBuilder(
    @"^XA
^FT33,1070^A0N,28,28^FH\^FDPrint Time: {PrintDateTime}^FS
^FT33,412^A0N,28,28^FH\^FDSite Name: {SiteName}^FS
^FT36,460^A0N,28,28^FH\^FDOrder Number: {OrderNumber}^FS
^FT36,510^A0N,28,28^FH\^FDShipment Number: {ShipmentNumber}^FS
^FB780,5,0,L,0^FT22,350^A0N,33,33^FH\^FD{ErrorText}^FS
^FT193,108^A0N,91,129^FH\^FDERROR^FS
^FT33,563^A0N,28,28^FH\^FDPackage Number: {PackageNumber}^FS
^FO4,354^GB807,0,2^FS
^FO0,140^GB807,0,1^FS
^FT183,1168^A0N,69,55^FH\^FDNot a package label^FS
^FO0,1076^GB798,0,2^FS
^PQ1,0,1,Y^XZ
");
            
            doc.Replace("{PrintDateTime}", DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss"));
            doc.Replace("{SiteName}", request.SiteName);
            doc.Replace("{OrderNumber}", request.OrderNumber);
            doc.Replace("{ShipmentNumber}", request.ShipmentNumber);
            doc.Replace("{ErrorText}", error);
            doc.Replace("{PackageNumber}", request.PackageNumber.ToString());

            return doc.ToString();
        }

        public string GetLabel(LabelDataRequest request, string error)
        {
            // Every type other than Zebra200dpi, including Text, gets the plain-text layout.
            if (labelContent == LabelPrinterType.Zebra200dpi)
            {
                return FillZebra200dpi(request, error);
            }
            return FillText(request, error);
        }


    }
}
