/*
 * Builds a shipping label for one package and renders it as printer command text in one of three
 * printer languages: ZPL (Zebra), EPL (Eltron) or DPL (Datamax). Callers set the public properties
 * first and then call one of the To* methods. Each renderer places the same fields (sender block,
 * route and service codes, recipient block, two message lines, reference, barcode, weight and
 * pieces, a fixed footer, up to four accessorial lines) at fixed positions. All three renderers
 * share CompactAddressLines, which moves the recipient's non-empty address lines to the top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using WeltaZo.Integration.DataObjects.Shipping;

namespace EasternConnection
{
    /// <summary>
    /// Holds label data only; the properties are read when a To* method runs, so later changes show
    /// up on the next render.
    /// </summary>
    class EasternConnectionLabelObject
    {
        public SiteService Service { get; set; }
        public string Account { get; set; }
        public string FromCompanyName { get; set; }

        public string FromAddress1 { get; set; }
        public string FromCity { get; set; }
        public string FromState { get; set; }

        public string FromZip { get; set; }
        public string FromPhone { get; set; }
        public DateTime ShippedDate { get; set; }

        public string Reference1 { get; set; }
        public string ProNbr { get; set; }
        public string Weight { get; set; }

        public string ToName { get; set; }
        public string ToCompanyName { get; set; }
        public string ToAddress1 { get; set; }

        public string ToAddress2 { get; set; }
        public string ToAddress3 { get; set; }
        public string ToCity { get; set; }

        public string ToState { get; set; }
        public string ToZip { get; set; }
        public string ToPhone { get; set; }

        public string EndPcs { get; set; }
        public string ShipmentPcs { get; set; }

        /// <summary>
        /// Has no setter, so every label from any renderer prints this same number in its footer.
        /// </summary>
        public string CarrierPhone => "1-800-877-4745";
        public string Svc { get; set; }
        public string Dlc { get; set; }

        public string Line1 { get; set; }
        public string Line2 { get; set; }

        public string Accessorial1 { get; set; }
        public string Accessorial2 { get; set; }
        public string Accessorial3 { get; set; }
        public string Accessorial4 { get; set; }

        /// <summary>
        /// Each text field is written as ^FT (position) and ^A0N (font and size), then ^FD with the
        /// data and ^FS to close it. Values go in through AppendFormat unescaped, and a null
        /// property prints as empty text.
        /// </summary>
        public string ToZpl()
        {
            StringBuilder stream = new StringBuilder();

            // ^XA opens the label format and the closing ^XZ ends it. Every command in between
            // belongs to this one label.
            stream.Append("^XA");
            stream.Append("^MMT");
            stream.Append("^LL1218");
            stream.Append("^LS0");

            stream.Append("^FT025,51^A0N,28,28^FDShipped By: Acct#^FS");
            stream.AppendFormat("^FT247,51^A0N,28,28^FD{0}^FS", Account);

            stream.AppendFormat("^FT025,104^A0N,25,24^FD{0}^FS", FromCompanyName);
            stream.AppendFormat("^FT465,109^A0N,102,100^FD{0}^FS", Dlc);

            stream.AppendFormat("^FT023,141^A0N,25,24^FD{0}^FS", FromAddress1);
            stream.AppendFormat("^FT464,165^A0N,25,24^FD{0}^FS", ShippedDate.ToString("G"));

            stream.AppendFormat("^FT021,182^A0N,25,24^FD{0}, {1} {2}^FS", FromCity, FromState, FromZip);
            stream.AppendFormat("^FT022,255^A0N,28,28^FDPhone:{0}^FS", FromPhone);
            stream.AppendFormat("^FT463,255^A0N,79,79^FD{0}^FS", Svc);

            // A ^GB box with zero height draws a horizontal rule, here separating the sender block
            // from the recipient block.
            stream.Append("^FO015,274^GB769,0,6^FS");

            stream.Append("^FT027,315^A0N,28,28^FDShip To:^FS");

            stream.Append("^FT433,315^A0N,28,28^FDPhone:^FS");
            stream.AppendFormat("^FT515,315^A0N,28,28^FD{0}^FS", ToPhone);

            // The six indexes below depend on CompactAddressLines always returning exactly six
            // entries.
            string[] toAddresses = CompactAddressLines(ToName, ToCompanyName, ToAddress1, ToAddress2, ToAddress3, string.Format("{0}, {1}, {2}", ToCity, ToState, ToZip));
            stream.AppendFormat("^FT025,355^A0N,28,28^FD{0}^FS", toAddresses[0]);
            stream.AppendFormat("^FT025,395^A0N,28,28^FD{0}^FS", toAddresses[1]);
            stream.AppendFormat("^FT025,435^A0N,28,28^FD{0}^FS", toAddresses[2]);
            stream.AppendFormat("^FT025,475^A0N,28,28^FD{0}^FS", toAddresses[3]);
            stream.AppendFormat("^FT025,515^A0N,28,28^FD{0}^FS", toAddresses[4]);
            stream.AppendFormat("^FT023,555^A0N,28,28^FD{0}^FS", toAddresses[5]);

            stream.AppendFormat("^FT025,605^A0N,28,28^FD{0}^FS", Line1);
            stream.AppendFormat("^FT025,645^A0N,28,28^FD{0}^FS", Line2);

            stream.Append("^FT023,685^A0N,28,28^FDReference:^FS");
            stream.AppendFormat("^FT181,685^A0N,28,28^FD{0}^FS", Reference1);

            stream.Append("^FO014,700^GB769,0,6^FS");

            // ^BC draws a Code 128 barcode of ProNbr with its human-readable line turned off. The
            // next field prints the number as text under the bars instead.
            stream.AppendFormat("^FT150,880^BY3,2.0^BCN,150,N,N^FD{0}^FS", ProNbr);
            stream.AppendFormat("^FT300,915^A0N,28,28^FD{0}^FS", ProNbr);

            stream.Append("^FO020,926^GB768,0,6^FS");

            stream.Append("^FT348,975^A0N,28,28^FDWeight:^FS");
            stream.AppendFormat("^FT448,975^A0N,28,28^FD{0} LBS^FS", Weight);

            stream.Append("^FT594,977^A0N,28,28^FDPieces:^FS");
            stream.AppendFormat("^FT690,977^A0N,28,28^FD{0}/{1}^FS", ShipmentPcs, EndPcs);

            stream.Append("^FT032,1041^A0N,39,38^FDEASTERN^FS");
            stream.Append("^FT033,1090^A0N,39,38^FDCONNECTION^FS");
            stream.Append("^FT242,1095^A0N,23,24^FDTM^FS");
            stream.Append("^FT033,1141^A0N,39,38^FDDELIVERS^FS");
            stream.AppendFormat("^FT032,1187^A0N,28,28^FD{0}^FS", CarrierPhone);

            stream.AppendFormat("^FT464,1025^A0N,25,24^FD{0}^FS", Accessorial1);
            stream.AppendFormat("^FT464,1060^A0N,25,24^FD{0}^FS", Accessorial2);
            stream.AppendFormat("^FT464,1095^A0N,25,24^FD{0}^FS", Accessorial3);
            stream.AppendFormat("^FT464,1130^A0N,25,24^FD{0}^FS", Accessorial4);

            stream.Append("^FO600,1200^ABN,11,07^FDDSE v5.0 Z200DPI 05/12^FS");

            // ^PQ sets the print quantity to one. ^XZ must come last or the printer does not end
            // the format.
            stream.Append("^PQ1,0,1,Y^XZ");

            return stream.ToString();
        }

        /// <summary>
        /// Lays out the same fields in EPL, one command per line ending in "\n". A commands are
        /// text at x,y with rotation, font and multipliers, with the data in double quotes. Unlike
        /// ZPL, the label and value share one quoted string, e.g. "Shipped By: Acct# 123".
        /// </summary>
        public string ToEpl()
        {
            StringBuilder stream = new StringBuilder();

            stream.Append("M132,5,5\n");
            // N clears the image buffer before anything is drawn. Q, D and S then set label length
            // and gap, print density and speed for this job.
            stream.Append("N\n");
            stream.Append("Q1230,24\n");
            stream.Append("D10\n");
            stream.Append("S6\n");
            stream.Append("ZB\n");
            stream.AppendFormat("A02,020,0,2,1,2,N,\"Shipped By: Acct# {0}\"\n", Account);
            stream.AppendFormat("A015,055,0,2,1,2,N,\"{0}\"\n", FromCompanyName);
            stream.AppendFormat("A015,090,0,2,1,2,N,\"{0}\"\n", FromAddress1);
            stream.AppendFormat("A015,125,0,2,1,2,N,\"{0}, {1} {2}\"\n", FromCity, FromState, FromZip);
            stream.AppendFormat("A015,200,0,2,1,2,N,\"{0}\"\n", FromPhone);
            stream.AppendFormat("A470,020,0,3,4,4,N,\"{0}\"\n", Dlc);
            stream.AppendFormat("A470,110,0,2,1,2,N,\"{0}\"\n", ShippedDate.ToString("G"));
            stream.AppendFormat("A470,160,0,3,3,3,N,\"{0}\"\n", Svc);
            // LE draws a filled line, used here as the horizontal rule between sections.
            stream.Append("LE010,245,790,5\n");
            stream.Append("A015,260,0,2,1,2,N,\"Ship To:\"\n");
            stream.AppendFormat("A440,260,0,2,1,2,N,\"Phone:{0}\"\n", ToPhone);

            string[] toAddresses = CompactAddressLines(ToName, ToCompanyName, ToAddress1, ToAddress2, ToAddress3, string.Format("{0}, {1}, {2}", ToCity, ToState, ToZip));
            stream.AppendFormat("A015,300,0,2,1,2,N,\"{0}\"\n", toAddresses[0]);
            stream.AppendFormat("A015,340,0,2,1,2,N,\"{0}\"\n", toAddresses[1]);
            stream.AppendFormat("A015,380,0,2,1,2,N,\"{0}\"\n", toAddresses[2]);
            stream.AppendFormat("A015,420,0,2,1,2,N,\"{0}\"\n", toAddresses[3]);
            stream.AppendFormat("A015,460,0,2,1,2,N,\"{0}\"\n", toAddresses[4]);
            stream.AppendFormat("A015,500,0,2,1,2,N,\"{0}\"\n", toAddresses[5]);

            stream.AppendFormat("A015,550,0,2,1,2,N,\"{0}\"\n", Line1);
            stream.AppendFormat("A015,590,0,2,1,2,N,\"{0}\"\n", Line2);

            stream.AppendFormat("A015,630,0,2,1,2,N,\"Reference: {0}\"\n", Reference1);

            stream.Append("LE010,670,790,5\n");
            // B prints ProNbr as a barcode, and the next line repeats the number as readable text.
            stream.AppendFormat("B140,690,0,1B,3,3,155,N,\"{0}\"\n", ProNbr);
            stream.AppendFormat("A300,860,0,2,1,2,N,\"{0}\"\n", ProNbr);
            stream.Append("LE010,900,790,5\n");
            stream.Append("A015,990,0,2,2,2,N,\"EASTERN\"\n");
            stream.Append("A015,1040,0,2,2,2,N,\"CONNECTION\"\n");
            stream.Append("A260,1060,0,2,1,1,N,\"TM\"\n");
            stream.Append("A015,1090,0,2,2,2,N,\"DELIVERS\"\n");
            stream.AppendFormat("A015,1140,0,2,2,2,N,\"{0}\"\n", CarrierPhone);

            stream.AppendFormat("A350,920,0,2,1,2,N,\"Weight: {0} LBS\"\n", Weight);
            stream.AppendFormat("A570,920,0,2,1,2,N,\"Pieces: {0}/{1}\"\n", ShipmentPcs, EndPcs);

            stream.AppendFormat("A460,960,0,2,1,2,N,\"{0}\"\n", Accessorial1);
            stream.AppendFormat("A460,1000,0,2,1,2,N,\"{0}\"\n", Accessorial2);
            stream.AppendFormat("A460,1040,0,2,1,2,N,\"{0}\"\n", Accessorial3);
            stream.AppendFormat("A460,1080,0,2,1,2,N,\"{0}\"\n", Accessorial4);
            stream.Append("A0550,1190,0,1,1,1,N,\"PELRETO V5.5 E200DPI 05/12\"\n");
            // P1 prints one copy of everything built so far. It must be the final command.
            stream.Append("P1\n");

            return stream.ToString();
        }

        /// <summary>
        /// Lays out the same fields in DPL, ending each record with a carriage return. Each text
        /// record is a fixed-width header of rotation, font, size and position digits, followed
        /// directly by the data. Editing a header without keeping its width shifts where the data
        /// starts. Unlike the other two formats, the weight here is printed without a unit.
        /// </summary>
        public string ToDpl()
        {
            StringBuilder stream = new StringBuilder();

            // STX followed by L puts the printer into label-formatting mode, and the E record at
            // the end prints the label and leaves that mode.
            stream.Append("\x0002L\r");
            stream.Append("W\r");
            stream.Append("D11\r");
            stream.AppendFormat("121100005700010Shipped By: Acct# {0}\r", Account);
            stream.AppendFormat("121100005400010{0}\r", FromCompanyName);
            stream.AppendFormat("121100005200010{0}\r", FromAddress1);
            stream.AppendFormat("121100005000010{0}, {1} {2}\r", FromCity, FromState, FromZip);
            stream.AppendFormat("121100004700010Phone:{0}\r", FromPhone);
            stream.AppendFormat("142200005400225{0}\r", Dlc);
            stream.AppendFormat("121100005200240{0}\r", ShippedDate.ToString("G"));
            stream.AppendFormat("142200004700225{0}\r", Svc);

            // The records starting with 1X draw the horizontal separator rules.
            stream.Append("1X1100004610004L380003\r");
            stream.Append("121100004450010Ship To:\r");
            stream.AppendFormat("121100004450230Phone:{0}\r", ToPhone);

            string[] toAddresses = CompactAddressLines(ToName, ToCompanyName, ToAddress1, ToAddress2, ToAddress3, string.Format("{0}, {1}, {2}", ToCity, ToState, ToZip));
            stream.AppendFormat("121100004250010{0}\r", toAddresses[0]);
            stream.AppendFormat("121100004050010{0}\r", toAddresses[1]);
            stream.AppendFormat("121100003850010{0}\r", toAddresses[2]);
            stream.AppendFormat("121100003650010{0}\r", toAddresses[3]);
            stream.AppendFormat("121100003450010{0}\r", toAddresses[4]);
            stream.AppendFormat("121100003250010{0}\r", toAddresses[5]);

            stream.AppendFormat("121100003050010{0}\r", Line1);
            stream.AppendFormat("121100002850010{0}\r", Line2);

            stream.AppendFormat("121100002650010Reference: {0}\r", Reference1);

            stream.Append("1X1100002550004L380003\r");
            // This record prints ProNbr as a barcode, and the record after it prints the same
            // number as text.
            stream.AppendFormat("1e7307001710080B{0}\r", ProNbr);
            stream.AppendFormat("121100001530145{0}\r", ProNbr);

            stream.Append("1X1100001460004L380003\r");
            stream.Append("122200001000010EASTERN\r");
            stream.Append("122200000700010CONNECTION\r");
            stream.Append("121100000680130TM\r");
            stream.Append("122200000400010DELIVERS\r");
            stream.AppendFormat("122200000100010{0}\r", CarrierPhone);

            stream.AppendFormat("121100001250180Weight: {0}\r", Weight);
            stream.AppendFormat("121100001250300Pieces: {0}/{1}\r", ShipmentPcs, EndPcs);

            stream.AppendFormat("121100001000240{0}\r", Accessorial1);
            stream.AppendFormat("121100000800240{0}\r", Accessorial2);
            stream.AppendFormat("121100000600240{0}\r", Accessorial3);
            stream.AppendFormat("121100000400240{0}\r", Accessorial4);
            stream.Append("101200000050320PELRETO V5.0 D200DPI 05/12\r");
            stream.Append("E\r");

            return stream.ToString();
        }

        /// <summary>
        /// Keeps the order of the non-empty lines, moves blanks to the end and always returns six
        /// entries. Example: ("A", null, "1 Main", "", null, "X, Y, Z") gives ["A", "1 Main", "X,
        /// Y, Z", "", "", ""]. Because callers build csz with literal commas, it is never empty and
        /// always keeps a line.
        /// </summary>
        string[] CompactAddressLines(string contact, string compay, string one, string two, string three, string csz)
        {
            List<string> addresses = new List<string>(new string[] { contact, compay, one, two, three, csz });
            List<string> notEmptySpaces = addresses.Where(x => !string.IsNullOrEmpty(x)).ToList();
            // This is the count of null or empty inputs that were dropped. Padding that many empty
            // strings back restores the length to six.
            int cnt = addresses.Count - notEmptySpaces.Count;
            if (cnt > 0)
            {
                for (int i = 0; i < cnt; i++)
                {
                    notEmptySpaces.Add(string.Empty);
                }
            }
            return notEmptySpaces.ToArray();
        }
    }
}
