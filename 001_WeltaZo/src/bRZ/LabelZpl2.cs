/*
 * Turns one shipment package into carrier label printer commands, and adjusts carrier rating for
 * some accounts. Three label layouts derived from bSv read values stored in their fields and write
 * them out as ZPL (aUf), EPL (bFe) or DPL (aUe) command strings, and a layout throws
 * CarrierModuleException for a language it does not draw. LoneStarLabelBuilder copies shipper,
 * consignee, package and account reference data into a label's fields in its constructor, then
 * ToString picks the renderer from the requested LabelType. LoneStarRateCalculator wraps the base
 * rate manager and skips special-service and shipment charges when the account properties call for
 * it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace bRZ
{
    /// <summary>
    /// LoneStar LabelZpl
    /// </summary>
    class LoneStarLabel : bSv
    {
        /// <summary>
        /// Builds a ZPL II label: sender block top left, carrier banner top right, consignee block,
        /// reference, a route code in reverse video, a Code 128 barcode with its text, then up to
        /// six instruction lines and three label reference lines.
        /// </summary>
        public override string aUf()
        {
            string[] CT = bSF(new string[] { aSM, aTa, aSK, aSO, aSQ, aSS });

            StringBuilder sb = new StringBuilder();
            // ^XA opens the format and ^XZ at the end closes it; every field between them is ^FO
            // (origin x,y), a font command, ^FD data and ^FS.
            sb.Append(string.Format("^XA"));
            sb.Append(string.Format("^LH000,000"));
            // The y coordinate is passed as a zero-padded string, so the sender lines fall at y
            // 40, 60, 80 and 100, 20 dots apart in font D.
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1}^FS", "0040", azK));
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1}^FS", "0060", VQ));
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1}, {2} {3}^FS", "0080", aSC, aSE, aSG));
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1}^FS", "0100", aSI));
            sb.Append(string.Format("^FO470,{0}^A0N,60,38^FDLone Star Overnight^FS", "0040"));
            sb.Append(string.Format("^FO510,{0}^A0N,50,27^FD1-800-800-8984^FS", "0100"));
            sb.Append(string.Format("^FO040,{0}^A0N,45,38^FDSHIP^FS", "0142"));
            sb.Append(string.Format("^FO040,{0}^A0N,45,38^FDTO:^FS", "0182"));
            sb.Append(string.Format("^FO150,{0}^ADN,18,10^FD{1}^FS", "0141", CT[0]));
            sb.Append(string.Format("^FO150,{0}^ADN,36,10^FD{1}^FS", "0161", CT[1]));
            sb.Append(string.Format("^FO150,{0}^ADN,36,10^FD{1}^FS", "0196", CT[2]));
            sb.Append(string.Format("^FO150,{0}^ADN,36,10^FD{1}^FS", "0231", CT[3]));
            sb.Append(string.Format("^FO150,{0}^ADN,36,10^FD{1}^FS", "0266", CT[4]));
            sb.Append(string.Format("^FO150,{0}^ADN,36,10^FD{1}^FS", "0301", CT[5]));
            // City, state and postal code share one line under the six consignee lines, which step
            // 35 dots from y 161 to 301.
            sb.Append(string.Format("^FO148,{0}^A0N,50,27^FD{1} {2} {3}^FS", "0338", aSU, aSW, aSY));
            sb.Append(string.Format("^FO040,{0}^ADN,36,10^FDREF #: {1}^FS", "0420", aYg));
            // ^GB790,0,4 draws a horizontal rule 790 dots wide and 4 dots thick across the label.
            sb.Append(string.Format("^FO020,{0}^GB790,0,4^FS", "0460"));
            // bEO is upper-cased here but, unlike the EPL and DPL versions, not stripped of the
            // text "LSO".
            sb.Append(string.Format("^FO040,{0}^A0N,56,55^FD{1}^FS", "0500", bEO.ToUpper()));
            // A box whose border thickness (135) equals its height (135) is drawn solid black, 210
            // dots wide.
            sb.Append(string.Format("^FO660,{0}^GB210,135,135^FS", "0465"));
            // ^FR reverses the field against what is beneath it, so the route code at 675,480
            // prints white inside the black box drawn at 660,465.
            sb.Append(string.Format("^FR^FO675,{0}^A0N,120,60^FD{1}^FS", "0480", aTe));
            sb.Append(string.Format("^FO020,{0}^GB790,0,10^FS", "0590"));
            // ^BCN,200,N,N prints a 200-dot-high Code 128 barcode with no interpretation line, and
            // the ">:" prefix starts it in subset B; the next line prints the same value as plain
            // text at y 855.
            sb.Append(string.Format("^FO110,{0}^BY3^BCN,200,N,N,N^FD>:{1}^FS", "0640", VZ));
            sb.Append(string.Format("^FO210,{0}^ADN,40,15^FD{1}^FS", 855, VZ));
            sb.Append(string.Format("^FO020,{0}^GB790,0,10^FS", 900));

            // bSE supplies the instruction lines and bSD fetches one line by index, so the six
            // slots below are read as indices 0 to 5 whatever the list holds.
            List<string> instruction = bSE();

            // 0940 is the integer 940, since C# has no octal literals; the six instruction lines
            // run from y 940 to 1090 in 30-dot steps.
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1}^FS", 0940, bSD(instruction, 0)));
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1}^FS", 0970, bSD(instruction, 1)));
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1}^FS", 1000, bSD(instruction, 2)));
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1}^FS", 1030, bSD(instruction, 3)));
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1}^FS", 1060, bSD(instruction, 4)));
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1}^FS", 1090, bSD(instruction, 5)));
            // Each reference line joins caption and value with a space, e.g. aYo "PO" and aYx
            // "1234" print as "PO 1234"; FillLabel fills these pairs only when the account has
            // carrier account properties.
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1} {2}^FS", 1140, aYo, aYx));
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1} {2}^FS", 1170, aYr, aYA));
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1} {2}^FS", 1200, aYu, aYD));
            sb.Append(string.Format("^FO600,1200^ABN,11,07^FDDSE V5.0 Z200dpi 06/11^FS", 1200));
            sb.Append(string.Format("^XZ"));

            return sb.ToString();
        }
        /// <summary>
        /// Builds the same layout in EPL, with each command ending in a newline.
        /// </summary>
        public override string bFe()
        {
            string[] CT = bSF(new string[] { aSM, aTa, aSK, aSO, aSQ, aSS });

            StringBuilder sb = new StringBuilder();
            // N clears the image buffer before anything is drawn; Q1230,24 sets a 1230-dot label
            // length with a 24-dot gap, D10 the darkness, S6 the speed, ZB the print orientation.
            sb.Append("M132,5,5\n");
            sb.Append("N\n");
            sb.Append("Q1230,24\n");
            sb.Append("D10\n");
            sb.Append("S6\n");
            sb.Append("ZB\n");
            // EPL text is A x,y,rotation,font,horizontal multiplier,vertical multiplier,N for
            // normal or R for reverse, then quoted data.
            sb.Append(string.Format("A040,{0},0,2,1,1,N,\"{1}\"\n", "040", azK));
            sb.Append(string.Format("A040,{0},0,2,1,1,N,\"{1}\"\n", "060", VQ));
            sb.Append(string.Format("A040,{0},0,2,1,1,N,\"{1} {2} {3}\"\n", "080", aSC, aSE, aSG));
            sb.Append(string.Format("A040,{0},0,2,1,1,N,\"{1}\"\n", 100, aSI));
            sb.Append(string.Format("A500,040,0,3,1,2,N,\"Lone Star Overnight\"\n"));
            sb.Append(string.Format("A540,105,0,3,2,3,N,\"1-800-800-8984\"\n"));
            sb.Append(string.Format("A030,190,0,3,1,2,N,\"SHIP\"\n"));
            sb.Append(string.Format("A030,235,0,3,1,2,N,\"TO:\"\n"));
            sb.Append(string.Format("A110,{0},0,2,1,2,N,\"{1}\"\n", 190, CT[0]));
            sb.Append(string.Format("A110,{0},0,2,1,2,N,\"{1}\"\n", 225, CT[1]));
            sb.Append(string.Format("A110,{0},0,2,1,2,N,\"{1}\"\n", 260, CT[2]));
            sb.Append(string.Format("A110,{0},0,2,1,2,N,\"{1}\"\n", 295, CT[3]));
            sb.Append(string.Format("A110,{0},0,2,1,2,N,\"{1}\"\n", 330, CT[4]));
            sb.Append(string.Format("A110,{0},0,2,1,2,N,\"{1}\"\n", 365, CT[5]));
            // Consignee lines use font 2 at double height and step 35 dots from y 190 to 365; the
            // city line uses the larger font 3.
            sb.Append(string.Format("A110,{0},0,3,1,2,N,\"{1} {2} {3}\"\n", 400, aSU, aSW, aSY));
            sb.Append(string.Format("A040,{0},0,3,1,2,N,\"REF #:\"\n", 465));
            sb.Append(string.Format("A140,{0},0,3,1,2,N,\"{1}\"\n", 465, aYg));

            // LE draws a line by exclusive-OR: x 30, y 505, 760 dots long and 3 thick; the later
            // rules at 610 and 950 are 16 thick.
            sb.Append(string.Format("LE030,{0},760,3\n", 505));

            // Upper-casing first lets Replace remove every "LSO" whatever its case, e.g. "lso
            // priority" becomes " PRIORITY".
            sb.Append(string.Format("A0040,{0},0,3,2,3,N,\"{1}\"\n", 535, bEO.ToUpper().Replace("LSO", string.Empty)));
            // The R flag prints the route code as white on black by itself; EPL needs no separate
            // box here.
            sb.Append(string.Format("A628,{0},0,3,4,5,R,\"{1}\"\n", 508, aTe));

            sb.Append(string.Format("LE030,{0},760,16\n", 610));
            // Barcode at 120,660, rotation 0, type 1B, narrow and wide bar widths 3, height 220, N
            // for no human-readable line; the text copy is printed at y 890.
            sb.Append(string.Format("B120,{0},0,1B,3,3,220,N,\"{1}\"\n", 660, VZ));

            sb.Append(string.Format("A250,{0},0,3,1,2,N,\"{1}\"\n", 890, VZ));
            sb.Append(string.Format("LE030,{0},760,16\n", 950));

            // The six instruction slots are spaced 20 dots apart from y 980 to 1080, tighter than
            // the ZPL version.
            List<string> instruction = bSE();
            sb.Append(string.Format("A040,{0},0,2,1,1,N,\"{1}\"\n", 980, bSD(instruction, 0)));
            sb.Append(string.Format("A040,{0},0,2,1,1,N,\"{1}\"\n", 1000, bSD(instruction, 1)));
            sb.Append(string.Format("A040,{0},0,2,1,1,N,\"{1}\"\n", 1020, bSD(instruction, 2)));
            sb.Append(string.Format("A040,{0},0,2,1,1,N,\"{1}\"\n", 1040, bSD(instruction, 3)));
            sb.Append(string.Format("A040,{0},0,2,1,1,N,\"{1}\"\n", 1060, bSD(instruction, 4)));
            sb.Append(string.Format("A040,{0},0,2,1,1,N,\"{1}\"\n", 1080, bSD(instruction, 5)));
            sb.Append(string.Format("A0040,{0},0,2,1,1,N,\"{1} {2}\"\n", 1145, aYo, aYx));
            sb.Append(string.Format("A0040,{0},0,2,1,1,N,\"{1} {2}\"\n", 1165, aYr, aYA));
            sb.Append(string.Format("A0040,{0},0,2,1,1,N,\"{1} {2}\"\n", 1185, aYu, aYD));
            sb.Append(string.Format("A0550,1190,0,1,1,1,N,\"PELRETO V5.0 E200DPI 06/11\"\n"));
            // P1 prints one copy of the buffered label; without it nothing is printed.
            sb.Append(string.Format("P1\n"));

            return sb.ToString();
        }
        /// <summary>
        /// Builds the same layout in DPL, with each record ending in a carriage return.
        /// </summary>
        public override string aUe()
        {
            string[] CT = bSF(new string[] { aSM, aTa, aSK, aSO, aSQ, aSS });

            var sb = new StringBuilder();
            // STX followed by L switches the printer into label-formatting mode, so this must come
            // before any record; E at the end closes the format and prints.
            sb.Append(string.Format("\u0002L\r"));
            sb.Append(string.Format("W\r"));
            sb.Append(string.Format("D11\r"));
            // Text records read as rotation, font, width multiplier, height multiplier,
            // three-digit size, four-digit row, four-digit column, then data; this one is rotation
            // 1, font 2, multipliers 1 and 1, size 000, row 0570, column 0007.
            sb.Append(string.Format("121100005700007{0}\r", azK));
            sb.Append(string.Format("121100005580007{0}\r", VQ));
            // Rows fall as content moves down the label, from 570 for the first sender line to 005
            // for the last reference line.
            sb.Append(string.Format("121100005460007{0}, {1} {2}\r", aSC, aSE, aSG));
            sb.Append(string.Format("121100005340007{0}\r", aSI));
            sb.Append(@"192400005600225Lone Star Overnight" + "\r");
            sb.Append(@"1212000053502501-800-800-8984" + "\r");
            sb.Append(@"131100004930007SHIP" + "\r");
            sb.Append(@"131100004770007TO:" + "\r");
            sb.Append(string.Format("121100005100050{0}\r", CT[0]));
            sb.Append(string.Format("131100004930050{0}\r", CT[1]));
            sb.Append(string.Format("131100004770050{0}\r", CT[2]));
            sb.Append(string.Format("131100004610050{0}\r", CT[3]));
            sb.Append(string.Format("131100004450050{0}\r", CT[4]));
            sb.Append(string.Format("131100004290050{0}\r", CT[5]));
            sb.Append(string.Format("131200003990050{0} {1} {2}\r", aSU, aSW, aSY));
            sb.Append(string.Format(@"131100003790007REF #: {0}" + "\r", aYg));

            // The X records draw graphics: L records are rules 380 wide, and the B record on the
            // next line draws the box that frames the route code.
            sb.Append(@"1X1100003720004L380002" + "\r");
            sb.Append(@"3X1100003120274B110060110060" + "\r");
            // The route code sits at row 316, column 282, 4 rows and 8 columns inside the box
            // corner at 312,274, and is printed at four times width and height.
            sb.Append(string.Format(@"134400003160282{0}" + "\r", aTe));
            sb.Append(string.Format(@"151100003320030{0}" + "\r", bEO.ToUpper().Replace("LSO", string.Empty)));
            sb.Append(@"1X1100003070004L380005" + "\r");

            // Barcode record for VZ at row 190; the following record prints the same value as text
            // at row 170, column 140.
            sb.Append(string.Format("1e9310001900050B{0}\r", VZ));
            sb.Append(string.Format(@"131100001700140{0}" + "\r", VZ));

            sb.Append(@"1X1100001550004L380005" + "\r");

            List<string> instruction = bSE();
            // The six instruction records step down 15 rows each, from 135 to 60.
            sb.Append(string.Format(@"121100001350007{0}" + "\r", bSD(instruction, 0)));
            sb.Append(string.Format(@"121100001200007{0}" + "\r", bSD(instruction, 1)));
            sb.Append(string.Format(@"121100001050007{0}" + "\r", bSD(instruction, 2)));
            sb.Append(string.Format(@"121100000900007{0}" + "\r", bSD(instruction, 3)));
            sb.Append(string.Format(@"121100000750007{0}" + "\r", bSD(instruction, 4)));
            sb.Append(string.Format(@"121100000600007{0}" + "\r", bSD(instruction, 5)));
            sb.Append(string.Format(@"121100000350007{0} {1}" + "\r", aYo, aYx));
            sb.Append(string.Format(@"121100000200007{0} {1}" + "\r", aYr, aYA));
            sb.Append(string.Format(@"121100000050007{0} {1}" + "\r", aYu, aYD));
            sb.Append(string.Format(@"101200000050320PELRETO V5.0 DPM 06/11" + "\r"));
            sb.Append(string.Format(@"E" + "\r"));
            return sb.ToString();
        }
    }

    /// <summary>
    /// LoneStar LabelExpeditors
    /// </summary>
    class LoneStarExpeditorsLabel : bSv
    {
        /// <summary>
        /// Builds a ZPL layout with sender and consignee blocks, a barcode with interpretation
        /// line, piece count, weight, a reversed route code and two instruction lines; only ZPL is
        /// produced by this type.
        /// </summary>
        public override string aUf()
        {
            var sb = new StringBuilder();
            // City, state and postal code join into one line, e.g. "Springfield, ST 12345", so the
            // sender block fits five indexed slots.
            var shipper1 = string.Format("{0}, {1} {2}", aSC, aSE, aSG);
            // aRJ receives the five sender values and its result is read as SR[0] to SR[4]; the
            // consignee call passes seven values read as CT[0] to CT[6].
            var SR = aRJ(new string[] { aXQ, azK, VQ, shipper1, aSI });
            var shipper2 = string.Format("{0}, {1} {2}", aSU, aSW, aSY);
            var CT = aRJ(new string[] { aSM, aSK, aSO, aSQ, aSS, shipper2, aTa });

            // Two instruction values are passed, and the result is read as ins[0] and ins[1] at y
            // 915 and 940.
            var ins = aRJ(new string[] { bSA, bSC });

            sb.Append("^XA");
            // ^FT places a field by its text baseline rather than its top-left corner as ^FO does,
            // so these y values mark where the text sits.
            sb.Append("^FT570,54^A0N,28,28^FH^FDLone Star Overnight^FS");
            sb.Append("^FT570,91^A0N,28,28^FH^FD1-800-800-8984^FS");
            sb.Append("^FT630,129^A0N,28,28^FH^FDwww.lso.com^FS");

            // ^BY4,3,160 sets the barcode module width to 4, the wide-to-narrow ratio to 3 and the
            // default height to 160; ^BCN,,Y,N on the next line takes that height and prints the
            // interpretation line below the bars.
            sb.Append("^BY4,3,160");
            sb.Append(string.Format("^FT49,185^BCN,,Y,N^FD{0}^FS", VZ));
            // Resets the barcode defaults after the one barcode so they do not carry into later
            // fields.
            sb.Append("^BY2,3,10");

            sb.Append("^FT272,281^A0N,17,16^FH^FDTo:^FS");
            sb.Append(string.Format("^FT280,329^A0N,40,32^FH^FD{0}^FS", CT[0]));
            sb.Append(string.Format("^FT280,375^A0N,40,32^FH^FD{0}^FS", CT[1]));
            sb.Append(string.Format("^FT280,421^A0N,40,32^FH^FD{0}^FS", CT[2]));
            sb.Append(string.Format("^FT280,467^A0N,40,32^FH^FD{0}^FS", CT[3]));
            sb.Append(string.Format("^FT280,513^A0N,40,32^FH^FD{0}^FS", CT[4]));
            sb.Append(string.Format("^FT280,559^A0N,40,32^FH^FD{0}^FS", CT[5]));
            sb.Append(string.Format("^FT280,605^A0N,40,32^FH^FD{0}^FS", CT[6]));

            sb.Append("^FT16,281^A0N,17,16^FH^FDFrom:^FS");
            sb.Append(string.Format("^FT16,311^A0N,23,24^FH^FD{0}^FS", SR[0]));
            sb.Append(string.Format("^FT16,335^A0N,23,24^FH^FD{0}^FS", SR[1]));
            sb.Append(string.Format("^FT16,359^A0N,23,24^FH^FD{0}^FS", SR[2]));
            sb.Append(string.Format("^FT16,383^A0N,23,24^FH^FD{0}^FS", SR[3]));
            sb.Append(string.Format("^FT16,407^A0N,23,24^FH^FD{0}^FS", SR[4]));

            sb.Append(string.Format("^FT527,606^A0N,23,24^FH^FDRef: {0}^FS", aYg));
            // Prints piece position against the total, e.g. aTc "2" and ayA "3" give "Pieces: 2 of
            // 3".
            sb.Append(string.Format("^FT527,642^A0N,23,24^FH^FDPieces: {0} of {1}^FS", aTc, ayA));
            sb.Append(string.Format("^FT527,678^A0N,23,24^FH^FDPrinted Date: {0}^FS", bmJ));
            sb.Append(string.Format("^FT21,570^A0N,23,24^FH^FDWeight: {0}^FS", aED));

            sb.Append("^FO21,770^GB763,0,8^FS");
            sb.Append(string.Format("^FT30,841^A0N,68,67^FH^FD{0}^FS", kw));
            // A filled black box 130 by 85 at 90,770, between the rules at y 770 and 867; the
            // route code on the next line is reversed with ^FR so it prints white on it.
            sb.Append("^FO90,770^GB130,85,85^FS");
            sb.Append(string.Format("^FT90,838^A0N,68,67^FR^FH^FD{0}^FS", aTe));
            sb.Append(string.Format("^FT260,838^A0N,56,55^FH^FD{0}^FS", bEO));
            sb.Append("^FO21,867^GB763,0,8^FS");
            sb.Append("^FT23,900^A0N,17,16^FH^FDSpecial Instructions:^FS");
            sb.Append(string.Format("^FT23,915^A0N,17,16^FH^FD{0}^FS", ins[0]));
            sb.Append(string.Format("^FT23,940^A0N,28,28^FH^FD{0}^FS", ins[1]));

            // The three reference lines keep the coordinates of the first label type (y 1140 to
            // 1200), below the instruction lines.
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1} {2}^FS", 1140, aYo, aYx));
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1} {2}^FS", 1170, aYr, aYA));
            sb.Append(string.Format("^FO040,{0}^ADN,18,10^FD{1} {2}^FS", 1200, aYu, aYD));

            sb.Append("^XZ ");

            return sb.ToString();
        }

        /// <summary>
        /// DPL output is not drawn for this layout; requesting it always throws
        /// CarrierModuleException.
        /// </summary>
        public override string aUe()
        {
            throw new WeltaZo.Integration.Exceptions.CarrierModuleException("Label Type not supported.");
        }

        /// <summary>
        /// EPL output is not drawn for this layout either and throws the same exception.
        /// </summary>
        public override string bFe()
        {
            throw new WeltaZo.Integration.Exceptions.CarrierModuleException("Label Type not supported.");
        }
    }
    /// <summary>
    /// LoneStar LabelDeliver
    /// </summary>
    class LoneStarDeliverLabel : bSv
    {
        /// <summary>
        /// Builds the ZPL layout the builder uses: logo graphic, large barcode with airbill text,
        /// ship-to and from blocks, a reversed route code band, dates, references, weight, package
        /// count and optional special instructions.
        /// </summary>
        public override string aUf()
        {
            var sb = new StringBuilder();
            var shipper1 = string.Format("{0}, {1} {2}", aSC, aSE, aSG);
            var SR = aRJ(new string[] { aXQ, azK, VQ, shipper1, aSI });
            var shipper2 = string.Format("{0}, {1} {2}", aSU, aSW, aSY);
            var CT = aRJ(new string[] { aSM, aSK, aSO, aSQ, aSS, shipper2, aTa });

            // The instruction fields are built before the format starts and appended later at y
            // 750, after the rule at 740; an empty string leaves that area blank.
            var bar = GetSpecialInstructions();

            sb.Append("^XA");
            // ^GFA places an inline bitmap at 10,30; its header gives the total byte count and
            // bytes per row, followed by compressed ASCII data.
            sb.Append(@"^FO10,30^GFA,2912,2912,32,,::::gU07IFCR0JF,V0100FFER07KFCP0LF,03UF00FFEQ01MFO07LFC,01UF00FFEQ07MFCM03NF8,01UF00FFEQ0OFM07NFE,01UF00FFEP03OFCK01PF,01UF00FFEP03OFEK03PF8,00UF00FFEP07PFK07PFE,00UF00FFEP0JF003JF8J0KF00JFE,00UF00FFEP0IF8I03IF8I01JFI01JF,Y0FFEO01FFEK0IFCI03IFCJ07IF8,Y0FFEO01FFEK07FF8I07IF8J03IFC,Y0FFEO01FFCK03F8J07IFK01IFC,Y0FFEO01FFCK018K0IFEL0IFE,K0CP0F00FFEO01FFCR0IFCL07FFE,K0RF00FFEO01FFCR0IF8L03FFE,K07QF00FFEO01FFEQ01IFM01IF,K07QF00FFEO01IFQ01IFM01IF,K07QF00FFEO01IFEP01FFEN0IF,K07QF00FFEP0KFO01FFEN0IF8,K07QF00FFEP0LFCM03FFEN0IF8,K03QF00FFEP07LFEL03FFEN07FF8,K03QF00FFEP07NFK03FFCN07FF8,Y0FFEP03NFEJ03FFCN07FF8,Y0FFEQ0OF8I03FFCN07FF8,Y0FFEQ07NFCI03FFCN07FF8,Y0FFEQ01NFEI03FFCN07FF8,Y0FFER03NFI03FFCN07FF8,N03NF00FFES01MFI03FFCN07FF8,N03NF00FFEU07KF8003FFEN0IF8,N01NF00FFEV01JF8003FFEN0IF8,N01NF00FFEW01IF8001FFEN0IF,N01NF00FFEX07FFC001FFEN0IF,N01NF00FFEX03FFC001IFM01IF,O0NF00FFEX03FFC001IFM01FFE,O0NF00FFEP03CL01FFCI0IF8L03FFE,Y0FFEO01FEL03FFCI0IFCL07FFE,Y0FFEN01IFL03FFCI07FFEL0IFC,Y0FFEO0IF8K03FF8I07IFK01IFC,Y0FFEO0IFCK07FF8I03IF8J03IF8,Y0IFO07IFJ01IF8I01IFCJ0JF,R0KF00OFE003JFI0JFJ01JF8003JF,R07JF00OFC001QFK0QFE,R07JF00OFCI0PFEK07PFC,R07JF00OFCI07OFCK03PF8,R07JF00OFCI03OF8L0OFE,R07JF00OFCI01OFM07NFC,R03JF00OFCJ07MFCM01NF,R03JF00OFEJ01MFO03LFC,gT03KF8P07JFE,gV0FFES03FF8,,:::::::::Y0803L011004K02N080022,Y0841L011N02Q02,Y0841L011M042Q02,:Y09F01F003E110045E00F2783E003C07822418F84D04,Y084030806I100463004388430063086226110C7104,Y084020804I10044100430CC100C110J213046188,Y08403J0I10044100420C81008110J232044088,Y08401F001F110044100420CFF00801FE22323FC4088,Y084001806I10044100420C8I0809002216200405,Y084020804I10044100420CCI0811002214300405,Y084030804I10044100420C4100C108I20C1044071,Y0860198067910044100620C2600770CC220C0884021,hY02,hY06,hY04,hY0C,hX018,,::::::^FS");
            // ^BY4,2.0 sets module width 4 and ratio 2.0; ^BCN,120,N,N prints a 120-dot barcode
            // with no interpretation line, so VZ is printed separately after the "Airbill No."
            // caption.
            sb.AppendFormat(@"^FO280,034^BY4,2.0^BCN,120,N,N^FD{0}^FS", VZ);
            sb.Append(@"^FO400,168^A0N,28,28^FDAirbill No.^FS");
            sb.AppendFormat(@"^FO540,168^A0N,28,28^FD{0}^FS", VZ);

            sb.Append("^FT090,136^A0N,22,20^FH^FD1-800-800-8984^FS");
            sb.Append("^FT110,156^A0N,24,24^FH^FDwww.lso.com^FS");

            sb.Append("^FO020,220^A0N,28,28^FDSHIP TO:^FS");
            sb.Append(string.Format("^FO020,250^A0N,28,28^FD{0}^FS", CT[0]));
            sb.Append(string.Format("^FO020,280^A0N,28,28^FD{0}^FS", CT[1]));
            sb.Append(string.Format("^FO020,310^A0N,28,28^FD{0}^FS", CT[2]));
            sb.Append(string.Format("^FO020,340^A0N,28,28^FD{0}^FS", CT[3]));
            sb.Append(string.Format("^FO020,370^A0N,28,28^FD{0}^FS", CT[4]));
            sb.Append(string.Format("^FO020,400^A0N,28,28^FD{0}^FS", CT[5]));
            sb.Append(string.Format("^FO020,430^A0N,28,28^FD{0}^FS", CT[6]));

            sb.Append("^FO510,220^A0N,22,22^FDFROM:^FS");
            sb.Append(string.Format("^FO510,240^A0N,22,22^FD{0}^FS", SR[0]));
            sb.Append(string.Format("^FO510,260^A0N,22,22^FD{0}^FS", SR[1]));
            sb.Append(string.Format("^FO510,280^A0N,22,22^FD{0}^FS", SR[2]));
            sb.Append(string.Format("^FO510,300^A0N,22,22^FD{0}^FS", SR[3]));
            sb.Append(string.Format("^FO510,320^A0N,22,22^FD{0}^FS", SR[4]));

            sb.Append("^FO20,500^GB763,0,8^FS");
            // ^GB165,100,100 is a solid box because thickness equals height; the route code at
            // 107,530 is reversed with ^FR to print white inside it.
            sb.Append("^FO90,500^GB165,100,100^FS");
            sb.Append(string.Format("^FO030,530^A0N,56,55^FD{0}^FS", kw));
            sb.Append(string.Format("^FR^FO107,530^A0N,56,55^FD{0}^FS", aTe));
            sb.Append(string.Format("^FT270,568^A0N,56,55^FH^FD{0}^FS", bEO));
            sb.Append("^FO20,597^GB763,0,8^FS");

            sb.Append(string.Format(@"^FO020,620^A0N,24,24^FDSHIP DATE: {0}^FS", bmJ));
            sb.Append(string.Format(@"^FO020,680^A0N,24,24^FDRef 1: {0}^FS", aYg));
            sb.Append(string.Format(@"^FO020,710^A0N,24,24^FDRef 2: {0}^FS", aQE));
            // Weight is printed as FillLabel stores it, rounded up to whole units, followed by
            // "LBS".
            sb.Append(string.Format(@"^FO600,650^A0N,24,24^FDWEIGHT: {0}LBS^FS", aED));
            sb.Append(string.Format(@"^FO600,680^A0N,24,24^FDPKG {0} of {1}^FS", aTc, ayA));
            sb.Append("^FO20,740^GB763,0,2^FS");

            sb.Append(bar);

            sb.Append(string.Format("^FO020,{0}^A0N,22,22^FD{1} {2}^FS", 1140, aYo, aYx));
            sb.Append(string.Format("^FO020,{0}^A0N,22,22^FD{1} {2}^FS", 1160, aYr, aYA));
            sb.Append(string.Format("^FO020,{0}^A0N,22,22^FD{1} {2}^FS", 1180, aYu, aYD));

            // ^FWN sets default field orientation to normal just before the format closes with
            // ^XZ.
            sb.Append("^FO550,1200^ABN,11,07^FDDSE V5.6.3 Z200dpi 07/19^FS");
            sb.Append("^LH0,0^FWN");
            sb.Append("^XZ");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the ZPL for up to two instruction lines at y 750 and 770, or an empty string
        /// when the first value from aRJ is null, empty or whitespace.
        /// </summary>
        private string GetSpecialInstructions()
        {
            var ind = aRJ(new string[] { bSA, bSC });

            if (!string.IsNullOrWhiteSpace(ind[0]))
            {
                var sb = new StringBuilder();

                // When bSA has text, the first line gets the "SPECIAL INSTRUCTIONS:" caption;
                // otherwise both lines print without a caption.
                if (!string.IsNullOrEmpty(bSA))
                {
                    sb.AppendFormat("^FO020,750^A0N,20,20^FDSPECIAL INSTRUCTIONS: {0}^FS", ind[0]);
                    sb.AppendFormat("^FO020,770^A0N,20,20^FD{0}^FS", ind[1]);
                }
                else
                {
                    sb.AppendFormat("^FO020,750^A0N,20,20^FD{0}^FS", ind[0]);
                    sb.AppendFormat("^FO020,770^A0N,20,20^FD{0}^FS", ind[1]);
                }

                return sb.ToString();

            }

            return string.Empty;
        }
        public override string aUe()
        {
            throw new WeltaZo.Integration.Exceptions.CarrierModuleException("Label Type not supported.");
        }

        public override string bFe()
        {
            throw new WeltaZo.Integration.Exceptions.CarrierModuleException("Label Type not supported.");
        }
    }
    /// <summary>
    /// Builds a LoneStar label for a package
    /// </summary>
    class LoneStarLabelBuilder
    {
        /// <summary>
        /// Shipment and package are kept for FillLabel; the label type chooses which renderer
        /// ToString calls.
        /// </summary>
        WeltaZo.Core.Shipment _shipment;
        WeltaZo.Integration.DataObjects.Shipping.Package _package;
        WeltaZo.Integration.DataObjects.Shipping.LabelType _labelType;
        bSv _label;

        /// <summary>
        /// Creates a LoneStarDeliverLabel and fills it at once, so ToString can be called right
        /// after construction.
        /// </summary>
        public LoneStarLabelBuilder(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType, WeltaZo.Integration.DataObjects.Management.LsoLabelType lsoLabelType)
        {
            _shipment = shipment;
            _package = package;
            _labelType = labelType;

            _label = new LoneStarDeliverLabel();
            FillLabel();
        }

        /// <summary>
        /// Maps ZPL_ZEBRA to aUf, EPL_ZEBRA to bFe and DPL_DATAMAX to aUe, and throws for any other
        /// type; since the label is a LoneStarDeliverLabel, the EPL and DPL branches also end in
        /// its CarrierModuleException.
        /// </summary>
        public override string ToString()
        {
            if (_labelType == WeltaZo.Integration.DataObjects.Shipping.LabelType.ZPL_ZEBRA)
            {
                return _label.aUf();
            }
            else if (_labelType == WeltaZo.Integration.DataObjects.Shipping.LabelType.EPL_ZEBRA)
            {
                return _label.bFe();
            }
            else if (_labelType == WeltaZo.Integration.DataObjects.Shipping.LabelType.DPL_DATAMAX)
            {
                return _label.aUe();
            }
            else
            {
                throw new WeltaZo.Integration.Exceptions.CarrierModuleException("Label Type not supported.");
            }
        }

        /// <summary>
        /// Copies shipper, consignee, package and service-option data into the label's fields, then
        /// overrides the reference fields from the carrier account's properties when they exist.
        /// </summary>
        private void FillLabel()
        {
            // One lookup over the shipment info and package answers every option and
            // special-instruction query below.
            var myDictionaryServiceOptionsHelper = new App.Shipping.Support.ShipmentReferenceLookup(_shipment.ShipmentInfo, _package);

            _label.aXQ = _shipment.ShipmentInfo.ShipFromAddress.ContactName;
            _label.azK = _shipment.ShipmentInfo.ShipFromAddress.CompanyName;
            _label.VQ = _shipment.ShipmentInfo.ShipFromAddress.AddressLine1;
            _label.aSC = _shipment.ShipmentInfo.ShipFromAddress.City;
            _label.aSE = _shipment.ShipmentInfo.ShipFromAddress.State;
            _label.aSG = _shipment.ShipmentInfo.ShipFromAddress.PostalCode;
            _label.aSI = _shipment.ShipmentInfo.ShipFromAddress.PhoneNumber;
            _label.Hj = _package.ShipDateTime.Date;
            _label.aSK = _shipment.ShipmentInfo.ShipToAddress.CompanyName;
            _label.aSM = _shipment.ShipmentInfo.ShipToAddress.ContactName;
            _label.aSO = _shipment.ShipmentInfo.ShipToAddress.AddressLine1;
            _label.aSQ = _shipment.ShipmentInfo.ShipToAddress.AddressLine2;
            _label.aSS = _shipment.ShipmentInfo.ShipToAddress.AddressLine3;
            _label.aSU = _shipment.ShipmentInfo.ShipToAddress.City;
            _label.aSW = _shipment.ShipmentInfo.ShipToAddress.State;
            _label.aSY = _shipment.ShipmentInfo.ShipToAddress.PostalCode;
            _label.aTa = _shipment.ShipmentInfo.ShipToAddress.PhoneNumber;
            _label.aFZ = _shipment.ShipmentInfo.ShipToAddress.CountryName;
            _label.aTc = _package.PackageIdentifier.PackageNumber.ToString();
            _label.ayA = _shipment.ShipmentInfo.PackageCountForLabels.ToString();
            // Weight is rounded up before conversion to text, e.g. 2.1 becomes "3" and 4.0 stays
            // "4".
            _label.aED = Math.Ceiling(_package.ActualWeight).ToString();
            _label.ig = _shipment.ShipmentInfo.ShipResult.ShippingService;
            _label.aTe = _shipment.ShipmentInfo.ShipResult.RouteCode;
            _label.VZ = _package.ShipResult.TrackingNumber;
            // Each flag is true when an option with that exact name is present in the lookup.
            _label.bnr = myDictionaryServiceOptionsHelper.ContainsName("Signature Required");
            _label.aYG = myDictionaryServiceOptionsHelper.ContainsName("Adult Signature Required");
            _label.aYJ = myDictionaryServiceOptionsHelper.ContainsName("Direct Signature Required");
            _label.aHT = myDictionaryServiceOptionsHelper.ContainsName("Saturday Delivery");

            App.Shipping.Support.ReferenceValue specialInstructions = myDictionaryServiceOptionsHelper.FindByName("Special Instructions");
            // bSA is set only when the option exists and its ThirdValue has text, stored in upper
            // case; otherwise it keeps its prior value.
            if (specialInstructions != null && !string.IsNullOrEmpty(specialInstructions.ThirdValue))
            {
                _label.bSA = specialInstructions.ThirdValue.ToUpper();
            }

            // Defaults used when the account has no carrier account properties: the ship-to
            // reference number and an empty second reference.
            _label.aYg = _shipment.ShipmentInfo.ShipToAddress.ReferenceNumber;
            _label.aQE = string.Empty;

            // The "as" cast yields null when the account's property item is of another type, which
            // leaves the defaults above in place.
            var accountProperties = at.dD.dK.eA(_shipment.SiteName).GetAccount(_shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.LsoAccountProperties;
            if (accountProperties != null)
            {
                // Both billing references and the three label reference values are resolved
                // through GetFieldValue from field selectors in the account properties, while the
                // three captions are copied as stored.
                _label.aYg = App.Shipping.Support.ShipmentHelpers.GetFieldValue(_shipment.ShipmentInfo, _package, accountProperties.BillingReference1);
                _label.aQE = App.Shipping.Support.ShipmentHelpers.GetFieldValue(_shipment.ShipmentInfo, _package, accountProperties.BillingReference2);

                _label.aYo = accountProperties.LabelRef1Text;
                _label.aYx = App.Shipping.Support.ShipmentHelpers.GetFieldValue(_shipment.ShipmentInfo, _package, accountProperties.LabelRef1Field);
                _label.aYr = accountProperties.LabelRef2Text;
                _label.aYA = App.Shipping.Support.ShipmentHelpers.GetFieldValue(_shipment.ShipmentInfo, _package, accountProperties.LabelRef2Field);
                _label.aYu = accountProperties.LabelRef3Text;
                _label.aYD = App.Shipping.Support.ShipmentHelpers.GetFieldValue(_shipment.ShipmentInfo, _package, accountProperties.LabelRef3Field);
            }
        }
    }
    /// <summary>
    /// Rates packages like the base manager but leaves out special-service and shipment charges in
    /// the cases SkipsSpecialServices and ApplyShipmentCharge test.
    /// </summary>
    class LoneStarRateCalculator : NE.WrappedRateManager
    {
        public LoneStarRateCalculator(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, DateTime shipDate, WeltaZo.Integration.DataObjects.Rating.AddressInfo shipTo, IEnumerable<WeltaZo.Integration.DataObjects.Rating.PackageInfo> items, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal freightShipmentMinimumRate) : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipDate, shipTo, items, freightCompany, freightDiscount, freightTotalWeight, freightShipmentMinimumRate)
        {
        }

        /// <summary>
        /// Returns early with the rate untouched when the account skips special services; otherwise
        /// the base calculation applies.
        /// </summary>
        protected override void ApplySpecialServices(WeltaZo.Integration.DataObjects.Rating.PackageInfo item, ref WeltaZo.Integration.DataObjects.Rating.PackageRate rate, WeltaZo.Core.Rating.Rates.SpecialServiceScope scope)
        {
            if (SkipsSpecialServices())
                return;

            base.ApplySpecialServices(item, ref rate, scope);
        }
        /// <summary>
        /// The service-code test runs first, so the service resolving to code "LSOP" never gets a
        /// shipment charge, whatever the account settings.
        /// </summary>
        protected override void ApplyShipmentCharge(WeltaZo.Integration.DataObjects.Rating.ServiceInfo service, WeltaZo.Integration.DataObjects.Rating.PackageRate rate)
        {
            if (Fz.CarrierServiceInfo.GetCarrierService(service.SiteName, service.RequestedService).ServiceCode == "LSOP")
                return;

            if (SkipsSpecialServices())
                return;

            base.ApplyShipmentCharge(service, rate);
        }
        /// <summary>
        /// Looks up the account from the site, carrier and account name and number on each call;
        /// returns true when its carrier properties set LsoMode to Shipment or IsSimple to true,
        /// and false when the account, its properties or the item is null, the item is of another
        /// type, or IsSimple is null or false.
        /// </summary>
        protected bool SkipsSpecialServices()
        {
            var dictionaryAccountManager = at.dD.dK.eA(siteName).GetAccount(new WeltaZo.Integration.DataObjects.Management.Account() { SiteName = siteName, CarrierAbbreviation = carrierAbbreviation, AccountName = siteAccountName, AccountNumber = siteAccountNumber });
            if (dictionaryAccountManager != null && dictionaryAccountManager.AccountProperties != null && dictionaryAccountManager.AccountProperties.Item != null)
            {
                var acctProps = dictionaryAccountManager.AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.LsoAccountProperties;
                if (acctProps != null)
                {
                    if (acctProps.LsoMode == WeltaZo.Integration.DataObjects.Management.LsoMode.Shipment)
                    {
                        return true;
                    }

                    if (acctProps.IsSimple.HasValue)
                    {
                        if (acctProps.IsSimple.Value)
                            return true;
                    }
                }
            }
            return false;
        }
    }
}
