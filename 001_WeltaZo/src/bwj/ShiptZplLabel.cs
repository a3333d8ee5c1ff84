/*
 * Holds the text of one shipping label and writes it out as ZPL in ToZpl. Most string properties
 * keep the raw value and, when read, replace null with empty text and upper-case it. Package
 * number and count fall back to "1" and reference labels to "REF n:". Dates and reference labels
 * and values are returned without upper-casing. ToZpl reads the properties rather than the fields,
 * so these defaults reach the print. It also relies on BuildShipToLines returning exactly six
 * ship-to lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;

namespace bwj
{
    internal class ShiptZplLabel
    {
        private string shipFromCompany;
        private string shipFromContact;
        private string shipFromAddress1;
        private string shipFromCity;
        private string shipFromState;
        private string shipFromPostalCode;
        private string shipFromPhone;
        private string shipToCompany;
        private string shipToContact;
        private string shipToAddress1;
        private string shipToAddress2;
        private string shipToAddress3;
        private string shipToCity;
        private string shipToState;
        private string shipToPostalCode;
        private string shipToCountry;
        private string shipToPhone;
        private string serviceText;
        private string packageCount;
        private string packageNumber;
        private string weight;
        private string description;
        private string trackingNumber;

        private string reference1Label;
        private string reference1Value;
        private string reference2Label;
        private string reference2Value;
        private string reference3Label;
        private string reference3Value;

        public SiteService SiteService { get; set; }
        /// <summary>
        /// ToUpper with no culture argument uses the current culture, so the printed case of
        /// non-ASCII letters can depend on the thread's culture settings.
        /// </summary>
        public string ShipFromCompany { get { return (shipFromCompany ?? string.Empty).ToUpper(); } set { shipFromCompany = value; } }
        public string ShipFromContact { get { return (shipFromContact ?? string.Empty).ToUpper(); } set { shipFromContact = value; } }
        public string ShipFromAddress1 { get { return (shipFromAddress1 ?? string.Empty).ToUpper(); } set { shipFromAddress1 = value; } }
        public string ShipFromCity { get { return (shipFromCity ?? string.Empty).ToUpper(); } set { shipFromCity = value; } }
        public string ShipFromState { get { return (shipFromState ?? string.Empty).ToUpper(); } set { shipFromState = value; } }
        public string ShipFromPostalCode { get { return (shipFromPostalCode ?? string.Empty).ToUpper(); } set { shipFromPostalCode = value; } }
        public string ShipFromPhone { get { return (shipFromPhone ?? string.Empty).ToUpper(); } set { shipFromPhone = value; } }

        public string ShipToCompany { get { return (shipToCompany ?? string.Empty).ToUpper(); } set { shipToCompany = value; } }
        public string ShipToContact { get { return (shipToContact ?? string.Empty).ToUpper(); } set { shipToContact = value; } }
        public string ShipToAddress1 { get { return (shipToAddress1 ?? string.Empty).ToUpper(); } set { shipToAddress1 = value; } }
        public string ShipToAddress2 { get { return (shipToAddress2 ?? string.Empty).ToUpper(); } set { shipToAddress2 = value; } }
        public string ShipToAddress3 { get { return (shipToAddress3 ?? string.Empty).ToUpper(); } set { shipToAddress3 = value; } }
        public string ShipToCity { get { return (shipToCity ?? string.Empty).ToUpper(); } set { shipToCity = value; } }
        public string ShipToState { get { return (shipToState ?? string.Empty).ToUpper(); } set { shipToState = value; } }
        public string ShipToPostalCode { get { return (shipToPostalCode ?? string.Empty).ToUpper(); } set { shipToPostalCode = value; } }
        public string ShipToCountry { get { return (shipToCountry ?? string.Empty).ToUpper(); } set { shipToCountry = value; } }
        public string ShipToPhone { get { return (shipToPhone ?? string.Empty).ToUpper(); } set { shipToPhone = value; } }
        public string ServiceText { get { return (serviceText ?? string.Empty).ToUpper(); } set { serviceText = value; } }
        public string Weight { get { return (weight ?? string.Empty).ToUpper(); } set { weight = value; } }
        /// <summary>
        /// An unset number or count prints as 1, so a label with neither set reads "PKG 1 of 1".
        /// </summary>
        public string PackageNumber { get { return (packageNumber ?? "1").ToUpper(); } set { packageNumber = value; } }
        public string PackageCount { get { return (packageCount ?? "1").ToUpper(); } set { packageCount = value; } }

        public string Description { get { return (description ?? string.Empty).ToUpper(); } set { description = value; } }
        public string TrackingNumber { get { return (trackingNumber ?? string.Empty).ToUpper(); } set { trackingNumber = value; } }
        /// <summary>
        /// Groups a 9-character tracking number as 3-3-3, for example "ABCDEFGHI" becomes "SOLMEREN DEF
        /// GHI". The space at 6 is inserted first so that index 3 still points into the original
        /// text. Any other length is returned as is.
        /// </summary>
        public string FormattedTrackingNumber
        {
            get
            {
                if ((TrackingNumber ?? string.Empty).Length == 9) return TrackingNumber.Insert(6, " ").Insert(3, " ");
                return TrackingNumber;
            }
        }
        private string shipDate;
        private string deliveryDate;
        /// <summary>
        /// Ship and delivery dates have no default and no upper-casing; a null prints as empty
        /// text, since string formatting treats a null argument as empty.
        /// </summary>
        public string ShipDate { get { return shipDate; } set { shipDate = value; } }

        public string DeliveryDate { get { return deliveryDate; } set { deliveryDate = value; } }

        /// <summary>
        /// The default applies only to null; an empty label text stays empty, and the printed line
        /// then begins with the separating space.
        /// </summary>
        public string Reference1Label { get { return reference1Label ?? "REF 1:"; } set { reference1Label = value; } }
        public string Reference2Label { get { return reference2Label ?? "REF 2:"; } set { reference2Label = value; } }
        public string Reference3Label { get { return reference3Label ?? "REF 3:"; } set { reference3Label = value; } }
        public string Reference1Value { get { return reference1Value ?? string.Empty; } set { reference1Value = value; } }
        public string Reference2Value { get { return reference2Value ?? string.Empty; } set { reference2Value = value; } }
        public string Reference3Value { get { return reference3Value ?? string.Empty; } set { reference3Value = value; } }

        private bool signatureRequired;
        
        public bool SignatureRequired { get { return signatureRequired; } set { signatureRequired = value; } }
        
        /// <summary>
        /// Empty when no signature is required, so the row at y 840 prints a blank field.
        /// </summary>
        public string SignatureText
        {
            get
            {
                if (signatureRequired) return "SIGNATURE REQUIRED";
                return string.Empty;
            }
        }

        /// <summary>
        /// Fixed text printed in the small font at the bottom right, position 600,1200.
        /// </summary>
        public string VersionText { get { return "PELRETO V5 08/21"; } }

        private string[] BuildShipToLines(string contact, string phone, string name, string one, string two, string three)
        {
            List<string> lines = new List<string>(new[]{ contact, phone, name, three, two, one });
            List<string> filled = lines.Where(x => !string.IsNullOrEmpty(x)).ToList();
            // Number of dropped entries, from 0 to 6; padding by that many keeps the result at six
            // items, which ToZpl indexes 0 to 5.
            int i = lines.Count - filled.Count;
            if (i > 0)
            {
                for (int j = 0; j < i; j++) filled.Insert(0, string.Empty);
            }
            return filled.ToArray();
        }

        /// <summary>
        /// In ^FO the numbers are x,y in printer dots from the home set by ^LH. ^A0N selects font 0
        /// upright, followed by height and width. ^FD to ^FS holds each field's text.
        /// </summary>
        public string ToZpl() 
        {
            string[] shipToArray = BuildShipToLines(ShipToContact, ShipToPhone, ShipToCompany, ShipToAddress1, ShipToAddress2, ShipToAddress3);

            StringBuilder sb = new StringBuilder();
            sb.Append("^XA^LH0,0");
            // Embedded graphic in ZPL's ASCII-compressed form, placed at 20,30 to the left of the
            // sender block; its header and data belong together, so replace the whole command
            // rather than editing it.
            sb.Append("^FO20,30^GFA,2688,2688,32,hT03FF8,:hT0JF,hS01JF8,hS03JFC,hS07JFE,hS0LF,hR01LF,hR01LF8,gJ01F8gK03FFC3FF,gJ03F8gK03FF83FF,gJ07FEgK03FF01FC,I01JF8I03FFCN0IFgK03FF006007,I03JFEI03FFEN0IFgK03FFK0F8,001LFC003FFEM01IF8gJ03FFJ07FC,007MF007FFEM03IF8gJ03FFJ0FFE,00NFC07FFEM03IF8gJ03FFI07FFE,01NFC07FFEM03IF8Q01FFEO03FFI0IFE,03NFE07FFEM01IF8Q01IFO03FFC07IFE,07OF07FFEM01IF8Q01IFO01NFE,07OF87FFEN0IFR01IFO01OF,0OFE07FFEN0FFER01IFP0OF,0OFC07FFEN07FCR01IFP0OF,1OFC07FFEN01F8R01IFP07NF,1IFE00IF807FFEgI01IFP03NF,1IFC001FF007FFEgI01IFQ0KF3FF,1IFCI0FE007FFEgI01IFL01FF007IFC3FF,1IFCI03C007FFE03FES0FF8I01IF8K01FF001FFE03FF,1IFCM07FFE3IFCI0IF03FFC7IF8001LFI01FFM03FF,1IFCM07FFE7IFEI0IF03FFEJF8001LFI01FFM03FF,1JF8L07NF801IF03NF001LFI01FFM01FF,1KFL07NFC01IF03NF001LFI01FFM01FF,1LFK07NFE01IF03NFC01LFI01FFM01FF,1MF8I07NFE01IF03NFC01LFI01FFM01FF,0MFEI07OF01IF03NFE01LFI01FFM01FF,07MFC007OF81IF03OF01LFI01FFM01FF,07MFE007OF81IF03OF01LFI01FFM01FF8,03NF807OF81IF03OF81LFI01FFM01FF8,01NFC07OFC1IF03OFC1KFEI01FFM01FF8,00NFE07JF0JFC1IF03JF0JFC1IF8K01FFM01FFC,007NF07IFC01IFC1IF03IFC03IFC1IFL03FFN0FFC,003NF87IF801IFC1IF03IF801IFC1IFL03FFN0FFC,I07MF87FFEI0IFE1IF03IFI0IFC1IFL03FFN0FFC,I01MF87FFEI07FFE1IF03FFEI07FFC1IFL03FFN0FFC,K0LF87FFEI07FFE1IF03FFEI07FFC1IFL03FFN0FFC,L07JFC7FFEI07FFE1IF03FFCI07FFC1IFL03FFN0FFC,L01JFC7FFEI07FFE1IF03FFCI07FFC1IFL03FFN0FFC,M03IFC7FFEI07FFE1IF03FFCI07FFC1IFL03FFN0FFC,007J03IFC7FFEI07FFE1IF03FFCI07FFC1IFL03FFN07FC,01F8I03IFC7FFEI07FFE1IF03FFCI07FFC1IFL03FEN07FC,01FCI03IFC7FFEI07FFE1IF03FFCI07FFC1IFL03FEN07FC,07FFI03IFC7FFEI07FFE1IF03FFCI0IFC1IFL03FEN07FC,0IF8003IFC7FFEI07FFE1IF03FFC001IFC1IFL03FEN07FC,0IFC003IF87FFEI07FFE1IF03FFC003IFC1IF838I03FEN07FC,3PF87FFEI07FFE1IF03FFC0KFC1KFCI03FEN07FC,3PF87FFEI07FFE1IF03FFC0KF81KFCI03FEN07FC,QF87FFEI07FFE1IF03FFC1KF01KFEI03FFM01FFC,7PF07FFEI07FFE1IF03FFC1KF01LFI03FFEL0IFC,3OFE07FFEI07FFE1IF03FFC1JFE01LFI03IFEJ0JFC,1OFC07FFEI07FFE1IF03FFC1JFC00LF8003RFC,07NF807FFEI07FFE1IF03FFC1JFC007KFI01RFC,03NF007FFEI07FFE1IF03FFC1JF8007KFI01RF,01MFE007FFEI07FFE1IF03FFC1JFI07KFI01RF,001LFI07FFEI07FFE1IF03FFC1IF8J0JFCJ07PF8,I0KFEI03FFEI03FFC0IF03FFC1IF8J07IF8J03PF8,J0JFg03FFC0FFCK01FFCL07NF8,gN03FFCg07LFC,gN03FFCg01LF,gN03FFC,::::::::::::gN01FFC,,:^FS");
            // Two 760-dot horizontal bars, 3 dots thick, at y 210 and 260, frame the service title
            // printed between them at y 225.
            sb.Append("^FO30,210^GB760,3,3^FS");
            sb.Append("^FO30,260^GB760,3,3^FS");
            sb.Append("^FO155,225^A0N,33,52^FDSHIPT DELIVERY SERVICE^FS");
            // The sender block sits at x 380 in rows 30 dots apart, from y 30 to y 150.
            sb.AppendFormat("^FO380,30^A0N,23,28^FD{0}^FS", ShipFromContact);
            sb.AppendFormat("^FO380,60^A0N,23,28^FD{0}^FS", ShipFromCompany);
            sb.AppendFormat("^FO380,90^A0N,23,28^FD{0}^FS", ShipFromAddress1);
            // Joined as city, state and postal code with a comma only after the city.
            sb.AppendFormat("^FO380,120^A0N,23,28^FD{0}, {1} {2}^FS", ShipFromCity, ShipFromState, ShipFromPostalCode);
            sb.AppendFormat("^FO380,150^A0N,23,28^FD{0}^FS", ShipFromPhone);
            sb.Append("^FO045,280^A0N,28,28^FDSHIP TO:^FS");
            // Six rows 30 dots apart from y 300 to y 450; blank entries from BuildShipToLines
            // leave the top rows empty.
            sb.AppendFormat("^FO160,300^A0N,28,28^FD{0}^FS", shipToArray[0]);
            sb.AppendFormat("^FO160,330^A0N,28,28^FD{0}^FS", shipToArray[1]);
            sb.AppendFormat("^FO160,360^A0N,28,28^FD{0}^FS", shipToArray[2]);
            sb.AppendFormat("^FO160,390^A0N,28,28^FD{0}^FS", shipToArray[3]);
            sb.AppendFormat("^FO160,420^A0N,28,28^FD{0}^FS", shipToArray[4]);
            sb.AppendFormat("^FO160,450^A0N,28,28^FD{0}^FS", shipToArray[5]);
            // Unlike the sender line, city, state and postal code are all separated by commas.
            sb.AppendFormat("^FO160,480^A0N,28,28^FD{0}, {1}, {2}^FS", ShipToCity, ShipToState, ShipToPostalCode);
            // Ship date and package count sit at x 530, to the right of the ship-to block; the
            // literal "of" is not upper-cased.
            sb.AppendFormat("^FO530,280^A0N,28,28^FDSHIP DATE: {0}^FS", ShipDate);
            sb.AppendFormat("^FO530,320^A0N,28,28^FDPKG {0} of {1}^FS", PackageNumber, PackageCount);
            // ^BY3 sets a 3-dot module width. ^BCN,150,N,N draws an upright Code 128 barcode 150
            // dots high with no interpretation line, so the readable number is printed separately
            // on the next line.
            sb.AppendFormat("^FO200,0550^BY3,2.0^BCN,150,N,N^FD{0}^FS", TrackingNumber);
            // The readable number goes below the barcode at y 725, grouped by
            // FormattedTrackingNumber, while the barcode encodes it without spaces.
            sb.AppendFormat("^FO330,0725^A0N,28,28^FD{0}^FS", FormattedTrackingNumber);
            sb.AppendFormat("^FO045,800^A0N,28,28^FDDELIVERY DATE: {0}^FS", DeliveryDate);
            sb.AppendFormat("^FO045,840^A0N,28,28^FD{0}^FS", SignatureText);
            sb.AppendFormat("^FO045,880^A0N,28,28^FD{0}^FS", string.Empty);
            // Reference rows sit at y 1090, 1130 and 1170, each label and value joined by one
            // space, e.g. "REF 1: " when nothing was set.
            sb.AppendFormat("^FO045,1090^A0N,28,28^FD{0} {1}^FS", Reference1Label, Reference1Value);
            sb.AppendFormat("^FO045,1130^A0N,28,28^FD{0} {1}^FS", Reference2Label, Reference2Value);
            sb.AppendFormat("^FO045,1170^A0N,28,28^FD{0} {1}^FS", Reference3Label, Reference3Value);
            sb.AppendFormat("^FO600,1200^ABN,11,07^FD{0}^FS", VersionText);
            // ^XZ closes the format opened by ^XA, so the returned string holds exactly one label.
            sb.Append("^XZ");
            return sb.ToString(); 
        }
    }
}
