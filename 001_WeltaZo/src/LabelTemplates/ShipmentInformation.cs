#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using Common;
#endif
using System;
using System.Linq;
using WeltaZo.Modules.RrdGeneric;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;
using PackageItem = WeltaZo.Integration.DataObjects.Shipping.PackageCommodity;

namespace LabelTemplates
{
    /// <summary>
    /// Declares the Shipment class.
    /// </summary>
    internal class ShipmentInformation
    {
        private DateTime shipDate;
        private String customerRef;
        private String customerTag;
        private String weight;
        private String serviceBanner;
        private String wayBill;
        private CustomsForm customsDocumentForm;
        protected System.Collections.Generic.IEnumerable<string> fromLines;
        protected System.Collections.Generic.IEnumerable<string> toLines;
        private String customerRefText;
        private String customerRefValue;
        private String serviceCode;
        private String dsInstructions;
        private String dsApMerchandise;
        private String dsInstructionsSelectValue;
        private String dsApMerchandiseSelectValue;
        private String dsInstructionsOtherValue;
        private String dsApMerchandiseOther;

        private Package package;
        private System.Collections.Generic.List<PackageItem> items;

        /// <summary>
        /// Initializes a new instance of the ShipmentInformation class.
        /// </summary>
        public ShipmentInformation() { return; }

        /// <summary>
        /// Method to format a string.
        /// </summary>
        /// <param name="text">Property to be formatted.</param>
        /// <returns>Returns a formatted string.</returns>
        protected String FormatText(String text)
        {
            if (String.IsNullOrEmpty(text)) { return String.Empty; }

            // Everything except letters, digits, hyphen, space and slash is stripped before
            // upper-casing, so punctuation such as commas or '#' never reaches the label, e.g.
            // "Apt. #4, Main St." becomes "APT 4 MAIN ST".
            var alnumstring = new System.Text.RegularExpressions.Regex("[^A-Z\\d\\- /]", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
            var returnString = alnumstring.Replace(text, String.Empty).ToUpper().Trim();
            // Clean runs after the regex and Trim, so whatever it does works on text that is
            // already upper case and limited to the allowed characters.
            returnString = App.Shipping.Support.ShipmentHelpers.fO(returnString, true);

            // Only the first matching form of spaced slash is collapsed: if the text holds " / ",
            // any lone " /" or "/ " elsewhere is left as it is. The same holds for the hyphen
            // forms below, e.g. "A - B -C" becomes "A-B -C".
            if (returnString.IndexOf(" / ") > -1) { returnString = returnString.Replace(" / ", "/"); }
            else if (returnString.IndexOf(" /") > -1) { returnString = returnString.Replace(" /", "/"); }
            else if (returnString.IndexOf("/ ") > -1) { returnString = returnString.Replace("/ ", "/"); }
            if (returnString.IndexOf(" - ") > -1) { returnString = returnString.Replace(" - ", "-"); }
            else if (returnString.IndexOf(" -") > -1) { returnString = returnString.Replace(" -", "-"); }
            else if (returnString.IndexOf("- ") > -1) { returnString = returnString.Replace("- ", "-"); }
            return returnString;
        }

        /// <summary>
        /// Converts the zero indexed params array into a generic IEnumerable return.
        /// </summary>
        /// <param name="values">The zero indexed params array that will be assigned to each Address line.</param>
        /// <returns>Zero indexed generic IEnumerable.</returns>
        protected System.Collections.Generic.IEnumerable<string> ToLineList(params string[] values)
        {
            // Both null and an empty array give an empty sequence, so GetLine later returns an
            // empty string for every index.
            if (values == null || values.Count() == 0) { return new String[0]; }

            var addLines = new System.Collections.Generic.List<string>(values);
            // Blank entries are moved to the end while the order of the non-blank lines is kept,
            // so the lines print without gaps; e.g. {"A", "", "B"} becomes {"A", "B", ""}.
            var usedLines = addLines.Where(x => { return !String.IsNullOrEmpty(x); }).ToList();

            var diff = addLines.Count - usedLines.Count;

            // The list is padded back to its original length, so the number of lines does not
            // change, only where the blanks fall.
            if (diff > 0) { for (int i = 0; i < diff; i++) { usedLines.Add(String.Empty); } }

            return usedLines;
        }

        /// <summary>
        /// Method to for allow the indexer to stringify an IEnumerable parameter.
        /// </summary>
        /// <param name="items">The IEnumerable to be used for the return.</param>
        /// <param name="index">The zero indexed index of the 'items' parameter to be pulled.</param>
        /// <returns>A valid string item from the passed in IEnumerable.</returns>
        protected virtual String GetLine(System.Collections.Generic.IEnumerable<string> items, int index)
        {
            // A negative index or one past the end gives an empty string instead of throwing, so
            // templates can ask for more lines than were set.
            if (items != null && items.Count() > 0 && index >= 0 && items.Count() > index)
            {
                // Lines are cleaned when they are read, not when they are stored, so fromLines and
                // toLines hold the raw caller text.
                return FormatText(items.ElementAt(index));
            }
            return String.Empty;
        }

        /// <summary>
        /// Returns each element of the 'FromLine' sub lines by position.
        /// </summary>
        /// <param name="index">Zero indexed position of the 'FromLine' item to be returned.</param>
        /// <returns>A valid form string item.</returns>
        public String GetFromLine(int index) { return GetLine(fromLines, index); }

        /// <summary>
        /// Returns each element of the 'ToLine' sub lines by position.
        /// </summary>
        /// <param name="index">Zero indexed position of the 'ToLine' attribute item to be returned.</param>
        /// <returns>A valid truncated string item.</returns>
        public String GetToLine(int index) { return GetLine(toLines, index); }

        /// <summary>
        /// Method that allows the assignment of the IEnumerable based on the string array.
        /// </summary>
        /// <param name="lines">The 'FromLine' values that will be used to create this IEnumerable.</param>
        public void SetFromLines(params String[] lines) { if (lines != null) { fromLines = ToLineList(lines); } }

        /// <summary>
        /// Method that allows the assignment of the IEnumerable based on the string array.
        /// </summary>
        /// <param name="lines">The 'ToLine' values that will be used to create this IEnumerable.</param>
        public void SetToLines(params String[] lines) { if (lines != null) { toLines = ToLineList(lines); } }

        /// <summary>
        /// Gets or sets the 'ShipDate' attribute.
        /// </summary>
        public DateTime ShipDate { get { return shipDate; } set { shipDate = value; } }

        /// <summary>
        /// Gets or sets the 'CustomerRef' attribute.
        /// </summary>
        public String CustomerRef { get { return customerRef; } set { customerRef = value; } }

        /// <summary>
        /// Gets or sets the 'CustomerTag' attribute.
        /// </summary>
        public String CustomerTag { get { return customerTag; } set { customerTag = value; } }

        /// <summary>
        /// Gets or sets the custom 'CustomerRefText' used on the zpl label templates.
        /// </summary>
        public String CustomerRefText
        {
            get
            {
                // With no custom label set, this falls back to CustomerRef and adds no trailing
                // colon.
                if (String.IsNullOrEmpty(customerRefText)) { return (CustomerRef ?? String.Empty); }
                
                var refText = customerRefText;
                // A custom label always ends with exactly one added colon; "PO" becomes "PO:",
                // while "PO:" is left unchanged.
                if (!refText.EndsWith(":")) { return (refText += ":"); }
                else { return refText; }
            }
            set { customerRefText = value; }
        }

        /// <summary>
        /// Gets or sets the custom 'CustomerRefValue' used on the zpl label templates.
        /// </summary>
        public String CustomerRefValue
        {
            get
            {
                // CustomerTag is used only when neither custom field is set; if only the label is
                // set, this returns customerRefValue, which may be null.
                if (String.IsNullOrEmpty(customerRefText) && String.IsNullOrEmpty(customerRefValue)) { return (CustomerTag ?? String.Empty); }
                else { return customerRefValue; }
            }
            set { customerRefValue = value; }
        }

        /// <summary>
        /// Gets or sets the Actual 'Weight' attribute.
        /// </summary>
        public String ActualWeight { get { return weight; } set { weight = value; } }

        /// <summary>
        /// Gets or sets the 'ServiceBanner' used as a replaceable field on the label templates.
        /// </summary>
        public String ServiceBanner { get { return serviceBanner; } set { serviceBanner = value; } }

        /// <summary>
        /// Gets or sets the 'ServiceCode' attribute.
        /// </summary>
        public String ServiceCode { get { return serviceCode; } set { serviceCode = value; } }

        /// <summary>
        /// Gets or sets the 'WayBill' attribute.
        /// </summary>
        public String WayBill { get { return wayBill; } set { wayBill = value; } }

        /// <summary>
        /// Gets or sets the 'DsInstructions' property.
        /// </summary>
        public String DsInstructions { get { return dsInstructions ?? "REF 1:"; } set { dsInstructions = value; } }

        /// <summary>
        /// Gets or sets the 'DsInstructionsSelectValue' property.
        /// </summary>
        public String DsInstructionsSelectValue { get { return dsInstructionsSelectValue ?? "REF 2:"; } set { dsInstructionsSelectValue = value; } }

        /// <summary>
        /// Gets or sets the 'DsInstructionsOtherValue' property.
        /// </summary>
        public String DsInstructionsOtherValue { get { return dsInstructionsOtherValue ?? "REF 3:"; } set { dsInstructionsOtherValue = value; } }

        /// <summary>
        /// Gets or sets the 'DsAPMerchandise' property.
        /// </summary>
        public String DsAPMerchandise { get { return dsApMerchandise ?? String.Empty; } set { dsApMerchandise = value; } }

        /// <summary>
        /// Gets or sets the 'DsAPMerchandiseSelectValue' property.
        /// </summary>
        public String DsAPMerchandiseSelectValue { get { return dsApMerchandiseSelectValue ?? String.Empty; } set { dsApMerchandiseSelectValue = value; } }

        /// <summary>
        /// Gets or sets the 'DsAPMerchandiseOther' property.
        /// </summary>
        public String DsAPMerchandiseOther { get { return dsApMerchandiseOther ?? String.Empty; } set { dsApMerchandiseOther = value; } }

        /// <summary>
        /// Gets or sets the 'Package' property.
        /// </summary>
        public Package Package { get { return package; } set { package = value; } }

        /// <summary>
        /// Gets or sets the generic List of 'PackageItem' objects.
        /// </summary>
        public System.Collections.Generic.List<PackageItem> Items { get { return items; } set { items = value; } }

        /// <summary>
        /// Declares the 'CustomsDocumentForm' property.
        /// </summary>
        public CustomsForm CustomsDocumentForm { get { return customsDocumentForm; } set { customsDocumentForm = value; } }

        /// <summary>
        /// Method to return the service zpl template.
        /// </summary>
        /// <returns>A string zpl template.</returns>
        public String GetLabelTemplate()
        {
            System.Text.StringBuilder bdvalue = new System.Text.StringBuilder("^XA^FT60,87^A0N,47,45^FDNorthwind Print^FS\r\n^FT637,89^A0N,39,38^FD{ServiceCode}^FS\r\n^FO10,140^GB780,0,2^FS\r\n^FO396,142^GB0,214,2^FS\r\n^FO10,357^GB780,0,2^FS\r\n^FT20,190^A0N,24,24^FDFROM:^FS\r\n^FT85,190^A0N,24,24^FD{FromLine1}^FS\r\n^FT85,220^A0N,24,24^FD{FromLine2}^FS\r\n^FT85,250^A0N,24,24^FD{FromLine3}^FS\r\n^FT85,280^A0N,24,24^FD{FromLine4}^FS\r\n^FT85,310^A0N,24,24^FD{FromLine5}^FS\r\n^FT20,400^A0N,34,36^FDTO:^FS\r\n^FT85,400^A0N,34,36^FD{ToLine1}^FS\r\n^FT85,440^A0N,34,36^FD{ToLine2}^FS\r\n^FT85,480^A0N,34,36^FD{ToLine3}^FS\r\n^FT85,520^A0N,34,36^FD{ToLine4}^FS\r\n^FT85,560^A0N,34,36^FD{ToLine5}^FS\r\n^FT85,600^A0N,34,36^FD{ToLine6}^FS\r\n^FT480,200^A0N,24,24^FD{CustomerRefText}^FS\r\n^FT480,250^A0N,24,24^FD{CustomerRefValue}^FS\r\n^FO10,610^GB780,0,4^FS\r\n^FT20,650^A0N,24,24^FDPackage Weight: {ActualWeight} lb^FS\r\n^FT475,650^A0N,24,24^FDShip Date: {ShipDate}^FS\r\n^FO10,660^GB799,0,4^FS\r\n^FT283,735^A0N,34,36^FDNorthwind Print^FS\r\n^BY3,3,146^FT075,901^BCN,,N,N^FD{TrackingNumber}^FS\r\n^FO80,680^GB660,0,8^FS\r\n^FO80,965^GB660,0,8^FS\r\n^FT236,949^A0N,28,28^FD{TrackingNumber}^FS\r\n^XZ");

            //Replace the string entries.
            bdvalue.Replace("{ServiceCode}", ServiceCode);
            // Five sender lines and six recipient lines are placed; any extra lines set by the
            // caller are never printed.
            bdvalue.Replace("{FromLine1}", GetFromLine(0));
            bdvalue.Replace("{FromLine2}", GetFromLine(1));
            bdvalue.Replace("{FromLine3}", GetFromLine(2));
            bdvalue.Replace("{FromLine4}", GetFromLine(3));
            bdvalue.Replace("{FromLine5}", GetFromLine(4));
            bdvalue.Replace("{ToLine1}", GetToLine(0));
            bdvalue.Replace("{ToLine2}", GetToLine(1));
            bdvalue.Replace("{ToLine3}", GetToLine(2));
            bdvalue.Replace("{ToLine4}", GetToLine(3));
            bdvalue.Replace("{ToLine5}", GetToLine(4));
            bdvalue.Replace("{ToLine6}", GetToLine(5));
            bdvalue.Replace("{CustomerRefText}", CustomerRefText);
            bdvalue.Replace("{CustomerRefValue}", CustomerRefValue);
            bdvalue.Replace("{ActualWeight}", ActualWeight);
            // The date is printed as month/day/year with the current culture's separator; e.g. 3
            // July 2024 prints as 07/03/2024 under a culture that uses "/".
            bdvalue.Replace("{ShipDate}", ShipDate.ToString("MM/dd/yyyy"));
            // StringBuilder.Replace swaps every match, so both the barcode field and the printed
            // text take the tracking number.
            bdvalue.Replace("{TrackingNumber}", WayBill);

            //Return the string object.
            return (bdvalue.ToString());
        }

        /// <summary>
        /// Method to return the service zpl template.
        /// </summary>
        /// <returns>A string zpl template.</returns>
        public String GetCustomsLabelTemplate()
        {
            // Every field uses ^FH, so a '_' in any substituted text is read as the start of a hex
            // escape. FormatText removes '_' from address lines, but reference, weight and customs
            // values are inserted unchanged.
            System.Text.StringBuilder bdvalue = new System.Text.StringBuilder("^XA\r\n^FO10,10^A0N,30,30^FH^FD{ServiceBanner}^FS\r\n^FO650,10^A0N,24,24^FH^FD{ServiceCode}^FS\r\n^FO10,75^GB780,0,2^FS\r\n^FO10,220^GB780,0,2^FS\r\n^FO10,410^GB780,0,2^FS\r\n^FO10,455^GB780,0,2^FS\r\n^FO10,701^GB780,0,2^FS\r\n^FO10,621^GB780,0,2^FS\r\n^FO10,738^GB780,0,2^FS\r\n^FO10,666^GB780,0,2^FS\r\n^FO396,76^GB0,138,2^FS\r\n^FT32,100^ADN,26,12^FH^FDFROM:^FS\r\n^FT90,100^ADN,26,12^FH^FD{FromLine1}^FS\r\n^FT90,125^ADN,26,12^FH^FD{FromLine2}^FS\r\n^FT90,150^ADN,26,12^FH^FD{FromLine3}^FS\r\n^FT90,175^ADN,26,12^FH^FD{FromLine4}^FS\r\n^FT90,200^ADN,26,12^FH^FD{FromLine5}^FS\r\n\r\n^FT450,125^A0N,24,24^FH^FD{CustomerRefText}:^FS\r\n^FT450,175^A0N,24,24^FH^FD{CustomerRefValue}^FS\r\n\r\n^FT32,258^A0N,24,24^FH^FDTO:^FS\r\n^FT90,258^A0N,24,24^FH^FD{ToLine1}^FS\r\n^FT90,288^A0N,24,24^FH^FD{ToLine2}^FS\r\n^FT90,318^A0N,24,24^FH^FD{ToLine3}^FS\r\n^FT90,348^A0N,24,24^FH^FD{ToLine4} ^FS\r\n^FT90,378^A0N,24,24^FH^FD{ToLine5}^FS\r\n^FT90,408^A0N,24,24^FH^FD{ToLine6}^FS\r\n\r\n^FT032,445^ADN,26,12^FH^FDPackage Weight: {ActualWeight} lb^FS\r\n^FT450,445^ADN,26,12^FH^FDShip Date: {ShipDate}^FS\r\n\r\n^FT325,485^A0N,28,28^FH^FDNorthwind Print^FS\r\n\r\n^FO050,500^BY3^BCN,70,N,N^FD{TrackingNumber}^FS\r\n^FT300,600^A0N,28,28^FH^FD{TrackingNumber}^FS\r\n\r\n^FT725,652^A0N,28,28^FH^FDCN22^FS\r\n^FT32,652^A0N,25,24^FH^FDCUSTOMS DECLARATION^FS\r\n^FT350,652^ADN,26,12^FH^FDMay be opened officially^FS\r\n^FO32,667^GB0,72,2^FS\r\n\r\n^FT15,694^A0N,24,24^FH^FD{ContentIsGift}^FS\r\n^FT73,695^ADN,26,12^FH^FDGift^FS\r\n\r\n^FT15,727^A0N,24,24^FH^FD{ContentIsDocument}^FS\r\n^FT73,728^ADN,26,12^FH^FDDocuments^FS\r\n\r\n^FO250,670^GB0,64,2^FS\r\n^FO280,670^GB0,64,2^FS\r\n\r\n^FT259,694^A0N,24,24^FH^FD{ContentIsSample}^FS\r\n^FT295,695^ADN,26,12^FH^FDCommercial Samples^FS\r\n\r\n^FT259,727^A0N,24,24^FH^FD{ContentIsOther}^FS\r\n^FT295,728^ADN,26,12^FH^FDOther:^FS\r\n^FT375,728^ADN,26,12^FH^FD{OtherDesc}^FS\r\n\r\n^FT32,760^A0N,17,16^FH^FDDetailed description of contents^FS\r\n^FT355,760^A0N,17,16^FH^FDQty^FS\r\n^FT440,760^A0N,17,16^FH^FDCofO^FS\r\n^FT540,760^A0N,17,16^FH^FDWeight (LBS)^FS\r\n^FT695,760^A0N,17,16^FH^FDValue (USD)^FS\r\n^FO10,765^GB780,0,2^FS\r\n\r\n^FT32,790^A0N,17,16^FH^FD{ItemDesc1}^FS\r\n^FT32,820^A0N,17,16^FH^FD{ItemDesc2}^FS\r\n^FT32,850^A0N,17,16^FH^FD{ItemDesc3}^FS\r\n^FT32,880^A0N,17,16^FH^FD{ItemDesc4}^FS\r\n^FT32,910^A0N,17,16^FH^FD{ItemDesc5}^FS\r\n^FT32,940^A0N,17,16^FH^FD{ItemDesc6}^FS\r\n^FT32,970^A0N,17,16^FH^FD{ItemDesc7}^FS\r\n\r\n\r\n^FT355,790^A0N,17,16^FH^FD{ItemQty1}^FS\r\n^FT355,820^A0N,17,16^FH^FD{ItemQty2}^FS\r\n^FT355,850^A0N,17,16^FH^FD{ItemQty3}^FS\r\n^FT355,880^A0N,17,16^FH^FD{ItemQty4}^FS\r\n^FT355,910^A0N,17,16^FH^FD{ItemQty5}^FS\r\n^FT355,940^A0N,17,16^FH^FD{ItemQty6}^FS\r\n^FT355,970^A0N,17,16^FH^FD{ItemQty7}^FS\r\n\r\n^FT440,790^A0N,17,16^FH^FD{CofO1}^FS\r\n^FT440,820^A0N,17,16^FH^FD{CofO2}^FS\r\n^FT440,850^A0N,17,16^FH^FD{CofO3}^FS\r\n^FT440,880^A0N,17,16^FH^FD{CofO4}^FS\r\n^FT440,910^A0N,17,16^FH^FD{CofO5}^FS\r\n^FT440,940^A0N,17,16^FH^FD{CofO6}^FS\r\n^FT440,970^A0N,17,16^FH^FD{CofO7}^FS\r\n\r\n^FT540,790^A0N,17,16^FH^FD{ItemWeight1}^FS\r\n^FT540,820^A0N,17,16^FH^FD{ItemWeight2}^FS\r\n^FT540,850^A0N,17,16^FH^FD{ItemWeight3}^FS\r\n^FT540,880^A0N,17,16^FH^FD{ItemWeight4}^FS\r\n^FT540,910^A0N,17,16^FH^FD{ItemWeight5}^FS\r\n^FT540,940^A0N,17,16^FH^FD{ItemWeight6}^FS\r\n^FT540,970^A0N,17,16^FH^FD{ItemWeight7}^FS\r\n\r\n^FT695,790^A0N,17,16^FH^FD{ItemValue1}^FS\r\n^FT695,820^A0N,17,16^FH^FD{ItemValue2}^FS\r\n^FT695,850^A0N,17,16^FH^FD{ItemValue3}^FS\r\n^FT695,880^A0N,17,16^FH^FD{ItemValue4}^FS\r\n^FT695,910^A0N,17,16^FH^FD{ItemValue5}^FS\r\n^FT695,940^A0N,17,16^FH^FD{ItemValue6}^FS\r\n^FT695,970^A0N,17,16^FH^FD{ItemValue7}^FS\r\n\r\n^FT510,1000^A0N,17,16^FH^FDTotal Weight:^FS\r\n^FT510,1020^A0N,17,16^FH^FD{TotalWeight}^FS\r\n^FT685,1000^A0N,17,16^FH^FDTotal Value:^FS\r\n^FT685,1020^A0N,17,16^FH^FD{TotalValue}^FS\r\n\r\n^FO318,740^GB0,230,2^FS\r\n^FO406,740^GB0,230,2^FS\r\n^FO500,740^GB0,290,2^FS\r\n^FO661,740^GB0,290,2^FS\r\n\r\n^FO10,975^GB780,0,2^FS  \r\n^FO10,1025^GB780,0,2^FS  \r\n\r\n^FT26,1000^A0N,17,16^FH^FDFor commercial items only, if known, HS tariff^FS\r\n^FT26,1020^A0N,17,16^FH^FDnumber and Country of origin of goods^FS\r\n\r\n^FT19,1051^A0N,17,16^FH^FDI, the undersigned, whose name and address are given on the item, certify that the ^FS\r\n^FT19,1072^A0N,17,16^FH^FDparticulars given in this declaration are correct and that this item does not contain^FS\r\n^FT19,1093^A0N,17,16^FH^FDany dangerous article or articles prohibited by legislation or by postal or customs regulartions^FS\r\n^FT19,1114^A0N,17,16^FH^FDwhose name and address are given on the item, certify that the particulars given in this ^FS\r\n^FT19,1135^A0N,17,16^FH^FDdeclaration are correct and that this item does not contain any dangerous article or articles^FS\r\n^FT19,1156^A0N,17,16^FH^FDprohibited by legislation or by postal or customs regulations.^FS\r\n^FT19,1177^A0N,17,16^FH^FDDate and sender's signature: ^FS\r\n^XZ");

            //Replace the string entries.
            bdvalue.Replace("{ServiceBanner}", ServiceBanner);
            bdvalue.Replace("{ServiceCode}", ServiceCode);
            bdvalue.Replace("{FromLine1}", GetFromLine(0));
            bdvalue.Replace("{FromLine2}", GetFromLine(1));
            bdvalue.Replace("{FromLine3}", GetFromLine(2));
            bdvalue.Replace("{FromLine4}", GetFromLine(3));
            bdvalue.Replace("{FromLine5}", GetFromLine(4));
            bdvalue.Replace("{ToLine1}", GetToLine(0));
            bdvalue.Replace("{ToLine2}", GetToLine(1));
            bdvalue.Replace("{ToLine3}", GetToLine(2));
            bdvalue.Replace("{ToLine4}", GetToLine(3));
            bdvalue.Replace("{ToLine5}", GetToLine(4));
            bdvalue.Replace("{ToLine6}", GetToLine(5));
            // This template already adds a ':' after the placeholder, and a custom CustomerRefText
            // gets its own colon as well, so a custom label prints with two colons.
            bdvalue.Replace("{CustomerRefText}", CustomerRefText);
            bdvalue.Replace("{CustomerRefValue}", CustomerRefValue);
            bdvalue.Replace("{ActualWeight}", ActualWeight);
            bdvalue.Replace("{ShipDate}", ShipDate.ToString("MM/dd/yyyy"));
            bdvalue.Replace("{TrackingNumber}", WayBill);

            //Custom Documents Form 'ContentIs' switch statement.
            bdvalue.Replace("{ContentIsGift}", ((CustomsDocumentForm.ItemCategory == CustomsForm.Category.Gift) ? "X" : ""));
            bdvalue.Replace("{ContentIsDocument}", ((CustomsDocumentForm.ItemCategory == CustomsForm.Category.Documents) ? "X" : ""));
            bdvalue.Replace("{ContentIsSample}", ((CustomsDocumentForm.ItemCategory == CustomsForm.Category.Sample) ? "X" : ""));
            bdvalue.Replace("{ContentIsOther}", ((CustomsDocumentForm.ItemCategory == CustomsForm.Category.Other) ? "X" : ""));
            // CustomsDocumentForm must be set, because it is dereferenced with no null check; its
            // seven content lines are never null.
            bdvalue.Replace("{OtherDesc}", CustomsDocumentForm.DescriptionOfContents);

            //Replace the 'Item' 1-7 pertinent information.
            bdvalue.Replace("{ItemDesc1}", CustomsDocumentForm.Content1.Description);
            bdvalue.Replace("{ItemQty1}", CustomsDocumentForm.Content1.Quantity);
            bdvalue.Replace("{CofO1}", CustomsDocumentForm.Content1.CountryOfOrigin);
            // Weights are left-padded to 3 and values to 8 characters, so short numbers line up on
            // the right in their columns; e.g. "12.5" becomes "    12.5". Longer strings are not
            // cut.
            bdvalue.Replace("{ItemWeight1}", CustomsDocumentForm.Content1.WeightText.PadLeft(3, ' '));
            bdvalue.Replace("{ItemValue1}", CustomsDocumentForm.Content1.Value.PadLeft(8, ' '));
            bdvalue.Replace("{ItemDesc2}", CustomsDocumentForm.Content2.Description);
            bdvalue.Replace("{ItemQty2}", CustomsDocumentForm.Content2.Quantity);
            bdvalue.Replace("{CofO2}", CustomsDocumentForm.Content2.CountryOfOrigin);
            bdvalue.Replace("{ItemWeight2}", CustomsDocumentForm.Content2.WeightText.PadLeft(3, ' '));
            bdvalue.Replace("{ItemValue2}", CustomsDocumentForm.Content2.Value.PadLeft(8, ' '));
            bdvalue.Replace("{ItemDesc3}", CustomsDocumentForm.Content3.Description);
            bdvalue.Replace("{ItemQty3}", CustomsDocumentForm.Content3.Quantity);
            bdvalue.Replace("{CofO3}", CustomsDocumentForm.Content3.CountryOfOrigin);
            bdvalue.Replace("{ItemWeight3}", CustomsDocumentForm.Content3.WeightText.PadLeft(3, ' '));
            bdvalue.Replace("{ItemValue3}", CustomsDocumentForm.Content3.Value.PadLeft(8, ' '));
            bdvalue.Replace("{ItemDesc4}", CustomsDocumentForm.Content4.Description);
            bdvalue.Replace("{ItemQty4}", CustomsDocumentForm.Content4.Quantity);
            bdvalue.Replace("{CofO4}", CustomsDocumentForm.Content4.CountryOfOrigin);
            bdvalue.Replace("{ItemWeight4}", CustomsDocumentForm.Content4.WeightText.PadLeft(3, ' '));
            bdvalue.Replace("{ItemValue4}", CustomsDocumentForm.Content4.Value.PadLeft(8, ' '));
            bdvalue.Replace("{ItemDesc5}", CustomsDocumentForm.Content5.Description);
            bdvalue.Replace("{ItemQty5}", CustomsDocumentForm.Content5.Quantity);
            bdvalue.Replace("{CofO5}", CustomsDocumentForm.Content5.CountryOfOrigin);
            bdvalue.Replace("{ItemWeight5}", CustomsDocumentForm.Content5.WeightText.PadLeft(3, ' '));
            bdvalue.Replace("{ItemValue5}", CustomsDocumentForm.Content5.Value.PadLeft(8, ' '));
            bdvalue.Replace("{ItemDesc6}", CustomsDocumentForm.Content6.Description);
            bdvalue.Replace("{ItemQty6}", CustomsDocumentForm.Content6.Quantity);
            bdvalue.Replace("{CofO6}", CustomsDocumentForm.Content6.CountryOfOrigin);
            bdvalue.Replace("{ItemWeight6}", CustomsDocumentForm.Content6.WeightText.PadLeft(3, ' '));
            bdvalue.Replace("{ItemValue6}", CustomsDocumentForm.Content6.Value.PadLeft(8, ' '));
            bdvalue.Replace("{ItemDesc7}", CustomsDocumentForm.Content7.Description);
            bdvalue.Replace("{ItemQty7}", CustomsDocumentForm.Content7.Quantity);
            bdvalue.Replace("{CofO7}", CustomsDocumentForm.Content7.CountryOfOrigin);
            bdvalue.Replace("{ItemWeight7}", CustomsDocumentForm.Content7.WeightText.PadLeft(3, ' '));
            bdvalue.Replace("{ItemValue7}", CustomsDocumentForm.Content7.Value.PadLeft(8, ' '));
            bdvalue.Replace("{TotalWeight}", CustomsDocumentForm.TotalWeight.Pounds);
            bdvalue.Replace("{TotalValue}", CustomsDocumentForm.TotalValue);

            //Return the string object.
            return (bdvalue.ToString());
        }

        /// <summary>
        /// Method to return the service zpl template.
        /// </summary>
        /// <returns>A string zpl template.</returns>
        public String GetDalsalorCustomsLabelTemplate()
        {
            // This variant prints no reference, weight, date or service code fields, and shows the
            // tracking number only through the serial-number barcode and its readable text.
            System.Text.StringBuilder bdvalue = new System.Text.StringBuilder("^XA\r\n^FO32,10^A0N,40,40^FH^FD{ServiceBanner}^FS\r\n^FO10,75^GB780,0,2^FS\r\n^FO10,220^GB780,0,2^FS\r\n^FO10,701^GB780,0,2^FS\r\n^FO10,621^GB780,0,2^FS\r\n^FO10,738^GB780,0,2^FS\r\n^FO10,666^GB780,0,2^FS\r\n^FT32,100^ADN,26,12^FH^FDFROM:^FS\r\n^FT90,100^ADN,26,12^FH^FD{FromLine1}^FS\r\n^FT90,125^ADN,26,12^FH^FD{FromLine2}^FS\r\n^FT90,150^ADN,26,12^FH^FD{FromLine3}^FS\r\n^FT90,175^ADN,26,12^FH^FD{FromLine4}^FS\r\n^FT90,200^ADN,26,12^FH^FD{FromLine5}^FS\r\n\r\n^FT32,258^A0N,24,24^FH^FDTO:^FS\r\n^FT90,258^A0N,24,24^FH^FD{ToLine1}^FS\r\n^FT90,288^A0N,24,24^FH^FD{ToLine2}^FS\r\n^FT90,318^A0N,24,24^FH^FD{ToLine3}^FS\r\n^FT90,348^A0N,24,24^FH^FD{ToLine4} ^FS\r\n^FT90,378^A0N,24,24^FH^FD{ToLine5}^FS\r\n^FT90,408^A0N,24,24^FH^FD{ToLine6}^FS\r\n\r\n^FO140,450^BY3,2.0^BCN,100,N,N,N^FD{SerialNumberBarcode}^FS\r\n^FO240,575^A0N,34,34^FD{ReadableSerialNumber}^FS\r\n\r\n^FT725,652^A0N,28,28^FH^FDCN22^FS\r\n^FT32,652^A0N,25,24^FH^FDCUSTOMS DECLARATION^FS\r\n^FT350,652^ADN,26,12^FH^FDMay be opened officially^FS\r\n^FO32,667^GB0,72,2^FS\r\n\r\n^FT15,694^A0N,24,24^FH^FD{ContentIsGift}^FS\r\n^FT73,695^ADN,26,12^FH^FDGift^FS\r\n\r\n^FT15,727^A0N,24,24^FH^FD{ContentIsDocument}^FS\r\n^FT73,728^ADN,26,12^FH^FDDocuments^FS\r\n\r\n^FO250,670^GB0,64,2^FS\r\n^FO280,670^GB0,64,2^FS\r\n\r\n^FT259,694^A0N,24,24^FH^FD{ContentIsSample}^FS\r\n^FT295,695^ADN,26,12^FH^FDCommercial Samples^FS\r\n\r\n^FT259,727^A0N,24,24^FH^FD{ContentIsOther}^FS\r\n^FT295,728^ADN,26,12^FH^FDOther:^FS\r\n^FT375,728^ADN,26,12^FH^FD{OtherDesc}^FS\r\n\r\n^FT32,760^A0N,17,16^FH^FDDetailed description of contents^FS\r\n^FT355,760^A0N,17,16^FH^FDQty^FS\r\n^FT440,760^A0N,17,16^FH^FDCofO^FS\r\n^FT540,760^A0N,17,16^FH^FDWeight (LBS)^FS\r\n^FT695,760^A0N,17,16^FH^FDValue (USD)^FS\r\n^FO10,765^GB780,0,2^FS\r\n\r\n^FT32,790^A0N,17,16^FH^FD{ItemDesc1}^FS\r\n^FT32,820^A0N,17,16^FH^FD{ItemDesc2}^FS\r\n^FT32,850^A0N,17,16^FH^FD{ItemDesc3}^FS\r\n^FT32,880^A0N,17,16^FH^FD{ItemDesc4}^FS\r\n^FT32,910^A0N,17,16^FH^FD{ItemDesc5}^FS\r\n^FT32,940^A0N,17,16^FH^FD{ItemDesc6}^FS\r\n^FT32,970^A0N,17,16^FH^FD{ItemDesc7}^FS\r\n\r\n\r\n^FT355,790^A0N,17,16^FH^FD{ItemQty1}^FS\r\n^FT355,820^A0N,17,16^FH^FD{ItemQty2}^FS\r\n^FT355,850^A0N,17,16^FH^FD{ItemQty3}^FS\r\n^FT355,880^A0N,17,16^FH^FD{ItemQty4}^FS\r\n^FT355,910^A0N,17,16^FH^FD{ItemQty5}^FS\r\n^FT355,940^A0N,17,16^FH^FD{ItemQty6}^FS\r\n^FT355,970^A0N,17,16^FH^FD{ItemQty7}^FS\r\n\r\n^FT440,790^A0N,17,16^FH^FD{CofO1}^FS\r\n^FT440,820^A0N,17,16^FH^FD{CofO2}^FS\r\n^FT440,850^A0N,17,16^FH^FD{CofO3}^FS\r\n^FT440,880^A0N,17,16^FH^FD{CofO4}^FS\r\n^FT440,910^A0N,17,16^FH^FD{CofO5}^FS\r\n^FT440,940^A0N,17,16^FH^FD{CofO6}^FS\r\n^FT440,970^A0N,17,16^FH^FD{CofO7}^FS\r\n\r\n^FT540,790^A0N,17,16^FH^FD{ItemWeight1}^FS\r\n^FT540,820^A0N,17,16^FH^FD{ItemWeight2}^FS\r\n^FT540,850^A0N,17,16^FH^FD{ItemWeight3}^FS\r\n^FT540,880^A0N,17,16^FH^FD{ItemWeight4}^FS\r\n^FT540,910^A0N,17,16^FH^FD{ItemWeight5}^FS\r\n^FT540,940^A0N,17,16^FH^FD{ItemWeight6}^FS\r\n^FT540,970^A0N,17,16^FH^FD{ItemWeight7}^FS\r\n\r\n^FT695,790^A0N,17,16^FH^FD{ItemValue1}^FS\r\n^FT695,820^A0N,17,16^FH^FD{ItemValue2}^FS\r\n^FT695,850^A0N,17,16^FH^FD{ItemValue3}^FS\r\n^FT695,880^A0N,17,16^FH^FD{ItemValue4}^FS\r\n^FT695,910^A0N,17,16^FH^FD{ItemValue5}^FS\r\n^FT695,940^A0N,17,16^FH^FD{ItemValue6}^FS\r\n^FT695,970^A0N,17,16^FH^FD{ItemValue7}^FS\r\n\r\n^FT510,1000^A0N,17,16^FH^FDTotal Weight:^FS\r\n^FT510,1020^A0N,17,16^FH^FD{TotalWeight}^FS\r\n^FT685,1000^A0N,17,16^FH^FDTotal Value:^FS\r\n^FT685,1020^A0N,17,16^FH^FD{TotalValue}^FS\r\n\r\n^FO318,740^GB0,230,2^FS\r\n^FO406,740^GB0,230,2^FS\r\n^FO500,740^GB0,290,2^FS\r\n^FO661,740^GB0,290,2^FS\r\n\r\n^FO10,975^GB780,0,2^FS  \r\n^FO10,1025^GB780,0,2^FS  \r\n\r\n^FT26,1000^A0N,17,16^FH^FDFor commercial items only, if known, HS tariff^FS\r\n^FT26,1020^A0N,17,16^FH^FDnumber and Country of origin of goods^FS\r\n\r\n^FT19,1051^A0N,17,16^FH^FDI, the undersigned, whose name and address are given on the item, certify that the ^FS\r\n^FT19,1072^A0N,17,16^FH^FDparticulars given in this declaration are correct and that this item does not contain^FS\r\n^FT19,1093^A0N,17,16^FH^FDany dangerous article or articles prohibited by legislation or by postal or customs regulartions^FS\r\n^FT19,1114^A0N,17,16^FH^FDwhose name and address are given on the item, certify that the particulars given in this ^FS\r\n^FT19,1135^A0N,17,16^FH^FDdeclaration are correct and that this item does not contain any dangerous article or articles^FS\r\n^FT19,1156^A0N,17,16^FH^FDprohibited by legislation or by postal or customs regulations.^FS\r\n^FT19,1177^A0N,17,16^FH^FDDate and sender's signature: ^FS\r\n^XZ");

            //Replace the string entries.
            bdvalue.Replace("{ServiceBanner}", ServiceBanner);
            bdvalue.Replace("{FromLine1}", GetFromLine(0));
            bdvalue.Replace("{FromLine2}", GetFromLine(1));
            bdvalue.Replace("{FromLine3}", GetFromLine(2));
            bdvalue.Replace("{FromLine4}", GetFromLine(3));
            bdvalue.Replace("{FromLine5}", GetFromLine(4));
            bdvalue.Replace("{ToLine1}", GetToLine(0));
            bdvalue.Replace("{ToLine2}", GetToLine(1));
            bdvalue.Replace("{ToLine3}", GetToLine(2));
            bdvalue.Replace("{ToLine4}", GetToLine(3));
            bdvalue.Replace("{ToLine5}", GetToLine(4));
            bdvalue.Replace("{ToLine6}", GetToLine(5));

            //Define and populate pertinent string objects.
            var arthStrings = new System.Collections.Generic.List<string>();
            // WayBill is split as 2 chars, 8 chars, then the rest, so it must be at least 10
            // characters long or Substring throws; e.g. "AB12345678XY" gives "AB", "12345678" and
            // "XY".
            arthStrings.Add(WayBill.Substring(0, 2)); //Gets the first 2 characters of the tracking number.
            arthStrings.Add(WayBill.Substring(2, 8)); //Gets the next 8 characters of the tracking number.
            arthStrings.Add(WayBill.Substring(10)); //Gets the remainder of the tracking number.
            // The three parts are joined with ">:", ">5" and ">6" into one Code 128 field, so the
            // barcode encodes the same value that ReadableSerialNumber prints below it.
            bdvalue.Replace("{SerialNumberBarcode}", String.Format(">:{0}>5{1}>6{2}", arthStrings[0], arthStrings[1], arthStrings[2]));
            bdvalue.Replace("{ReadableSerialNumber}", WayBill);

            //DALSALOR logic for CN22 item lines.
            //DALSALOR 'ContentIs' switch statement.
            bdvalue.Replace("{ContentIsGift}", ((CustomsDocumentForm.ItemCategory == CustomsForm.Category.Gift) ? "X" : ""));
            bdvalue.Replace("{ContentIsDocument}", ((CustomsDocumentForm.ItemCategory == CustomsForm.Category.Documents) ? "X" : ""));
            bdvalue.Replace("{ContentIsSample}", ((CustomsDocumentForm.ItemCategory == CustomsForm.Category.Sample) ? "X" : ""));
            bdvalue.Replace("{ContentIsOther}", ((CustomsDocumentForm.ItemCategory == CustomsForm.Category.Other) ? "X" : ""));
            bdvalue.Replace("{OtherDesc}", CustomsDocumentForm.DescriptionOfContents);

            //Replace the 'Item' 1-7 pertinent information.
            bdvalue.Replace("{ItemDesc1}", CustomsDocumentForm.Content1.Description);
            bdvalue.Replace("{ItemQty1}", CustomsDocumentForm.Content1.Quantity);
            bdvalue.Replace("{CofO1}", CustomsDocumentForm.Content1.CountryOfOrigin);
            bdvalue.Replace("{ItemWeight1}", CustomsDocumentForm.Content1.WeightText.PadLeft(3, ' '));
            bdvalue.Replace("{ItemValue1}", CustomsDocumentForm.Content1.Value.PadLeft(8, ' '));
            bdvalue.Replace("{ItemDesc2}", CustomsDocumentForm.Content2.Description);
            bdvalue.Replace("{ItemQty2}", CustomsDocumentForm.Content2.Quantity);
            bdvalue.Replace("{CofO2}", CustomsDocumentForm.Content2.CountryOfOrigin);
            bdvalue.Replace("{ItemWeight2}", CustomsDocumentForm.Content2.WeightText.PadLeft(3, ' '));
            bdvalue.Replace("{ItemValue2}", CustomsDocumentForm.Content2.Value.PadLeft(8, ' '));
            bdvalue.Replace("{ItemDesc3}", CustomsDocumentForm.Content3.Description);
            bdvalue.Replace("{ItemQty3}", CustomsDocumentForm.Content3.Quantity);
            bdvalue.Replace("{CofO3}", CustomsDocumentForm.Content3.CountryOfOrigin);
            bdvalue.Replace("{ItemWeight3}", CustomsDocumentForm.Content3.WeightText.PadLeft(3, ' '));
            bdvalue.Replace("{ItemValue3}", CustomsDocumentForm.Content3.Value.PadLeft(8, ' '));
            bdvalue.Replace("{ItemDesc4}", CustomsDocumentForm.Content4.Description);
            bdvalue.Replace("{ItemQty4}", CustomsDocumentForm.Content4.Quantity);
            bdvalue.Replace("{CofO4}", CustomsDocumentForm.Content4.CountryOfOrigin);
            bdvalue.Replace("{ItemWeight4}", CustomsDocumentForm.Content4.WeightText.PadLeft(3, ' '));
            bdvalue.Replace("{ItemValue4}", CustomsDocumentForm.Content4.Value.PadLeft(8, ' '));
            bdvalue.Replace("{ItemDesc5}", CustomsDocumentForm.Content5.Description);
            bdvalue.Replace("{ItemQty5}", CustomsDocumentForm.Content5.Quantity);
            bdvalue.Replace("{CofO5}", CustomsDocumentForm.Content5.CountryOfOrigin);
            bdvalue.Replace("{ItemWeight5}", CustomsDocumentForm.Content5.WeightText.PadLeft(3, ' '));
            bdvalue.Replace("{ItemValue5}", CustomsDocumentForm.Content5.Value.PadLeft(8, ' '));
            bdvalue.Replace("{ItemDesc6}", CustomsDocumentForm.Content6.Description);
            bdvalue.Replace("{ItemQty6}", CustomsDocumentForm.Content6.Quantity);
            bdvalue.Replace("{CofO6}", CustomsDocumentForm.Content6.CountryOfOrigin);
            bdvalue.Replace("{ItemWeight6}", CustomsDocumentForm.Content6.WeightText.PadLeft(3, ' '));
            bdvalue.Replace("{ItemValue6}", CustomsDocumentForm.Content6.Value.PadLeft(8, ' '));
            bdvalue.Replace("{ItemDesc7}", CustomsDocumentForm.Content7.Description);
            bdvalue.Replace("{ItemQty7}", CustomsDocumentForm.Content7.Quantity);
            bdvalue.Replace("{CofO7}", CustomsDocumentForm.Content7.CountryOfOrigin);
            bdvalue.Replace("{ItemWeight7}", CustomsDocumentForm.Content7.WeightText.PadLeft(3, ' '));
            bdvalue.Replace("{ItemValue7}", CustomsDocumentForm.Content7.Value.PadLeft(8, ' '));
            bdvalue.Replace("{TotalWeight}", CustomsDocumentForm.TotalWeight.Pounds);
            bdvalue.Replace("{TotalValue}", CustomsDocumentForm.TotalValue);

            //Return the string object.
            return (bdvalue.ToString());
        }
    }
}
