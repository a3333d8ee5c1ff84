/*
 * Builds one shipping label as a printer command string, in ZPL or EPL, from shipment properties
 * inherited from LabelTemplateFactory.ThermalLabelTemplate. Each builder first turns the consignee
 * fields into address lines with BuildAddressLines. It then appends fixed-position commands to a
 * StringBuilder and returns the text. IsDomestic picks one of two layouts that share the shipper
 * block, weight and pieces, service code, ship-to block, optional PRO barcode and three reference
 * lines; the non-domestic layout adds the consignee country under the city line. The third builder
 * throws, so only the ZPL and EPL paths produce output.
 */
using System;
using System.Text;
using WeltaZo.Integration.DataObjects.Management;
using ThermalLabels;
namespace cdx
{
/// <summary>
/// Ties this template to LabelTemplateOption.T7_CDS through the factory's LabelTemplate attribute;
/// the option value, not the class name, is what the attribute carries.
/// </summary>
[LabelTemplateFactory.LabelTemplate(LabelTemplateOption.T7_CDS)]

 /// <summary>
 /// Report to generate a shipping label
 /// </summary>
class T12Cds1x2Label: LabelTemplateFactory.ThermalLabelTemplate
 {

 /// <summary>
 /// Keeps no state of its own: every printed value is read from inherited properties when a Build
 /// method runs, and an unset string prints as empty text because String.Format writes null
 /// arguments as empty.
 /// </summary>
 public T12Cds1x2Label():base()
 {}

 /// <summary>
 /// Return the ZPL code for the label
 /// </summary>
 public override string BuildZplLabel()
 {
// The consignee phone is passed in, so it may appear inside the address block. The six indexes
// read below need BuildAddressLines to return at least six entries, or indexing throws
// IndexOutOfRangeException.
string[] shipToLines=BuildAddressLines(ConsigneeName,ConsigneePhone,ConsigneeCompany,ConsigneeAddress1,ConsigneeAddress2,ConsigneeAddress3);

	 System.Text.StringBuilder labelBuffer=new System.Text.StringBuilder();

	// The two layouts differ in three ways: the service code (250-dot font at y 190 here, 300-dot
	// font at y 170 otherwise), the COD text (only this branch prints it, at 450,530) and the
	// country line (only the other branch prints it).
	if(IsDomestic)
	{


	// ^XA opens the format and ^LH0,0 sets label home to the top-left, so every ^FO coordinate
	// below counts in dots from that corner.
	labelBuffer.Append("^XA^LH0,0");
	labelBuffer.AppendFormat("^FO020,0030^A0N,30,30^FD{0}^FS",ShipperName);
	labelBuffer.AppendFormat("^FO020,0060^A0N,30,30^FD{0}^FS",ShipperPhone);
	labelBuffer.AppendFormat("^FO020,090^A0N,30,30^FD{0}^FS",ShipperAddress);
	labelBuffer.AppendFormat("^FO020,0120^A0N,30,30^FD{0} {1} {2}^FS",ShipperCity,ShipperState, ShipperZip);

	labelBuffer.AppendFormat("^FO450,030^A0N,30,30^FDWeight: {0}^FS",Weight); 
	labelBuffer.AppendFormat("^FO450,060^A0N,30,30^FDPieces: {0} / {1}^FS",PieceNumber,PieceCount);
	
	// ShippingService must not be null here, or the property access throws NullReferenceException
	// and no label text is returned.
	labelBuffer.AppendFormat("^FO020,0190^A0N,250,250^FD{0}^FS",ShippingService.SiteServiceCode);


	labelBuffer.AppendFormat("^FO020,0420^A0N,55,55^FD{0}^FS",ServiceSite);

	labelBuffer.AppendFormat("^FO450,0530^A0N,30,30^FD{0}^FS",CodText);

	labelBuffer.AppendFormat("^FO020,0530^A0N,50,50^FDShip To:^FS");

	// The address lines step down 40 dots at a time, 590, 630 and so on to 790, and the
	// city/state/zip line at 830 continues the same step.
	labelBuffer.AppendFormat("^FO075,0590^A0N,40,33^FD{0}^FS",shipToLines[0]);
	labelBuffer.AppendFormat("^FO075,0630^A0N,40,33^FD{0}^FS",shipToLines[1]);
	labelBuffer.AppendFormat("^FO075,0670^A0N,40,33^FD{0}^FS",shipToLines[2]);
	labelBuffer.AppendFormat("^FO075,0710^A0N,40,33^FD{0}^FS",shipToLines[3]);
	labelBuffer.AppendFormat("^FO075,0750^A0N,40,33^FD{0}^FS",shipToLines[4]);
	labelBuffer.AppendFormat("^FO075,0790^A0N,40,33^FD{0}^FS",shipToLines[5]);

	labelBuffer.AppendFormat("^FO075,0830^A0N,40,33^FD{0} {1} {2}^FS", ConsigneeCity, ConsigneeState, ConsigneeZip);

	// The PRO number appears as readable text and, 60 dots lower, as a Code 128 barcode (^BC);
	// when ProNumber is null or empty both are skipped and that band stays blank.
	if(!string.IsNullOrEmpty(ProNumber))
	{
	labelBuffer.AppendFormat("^FO020,0950^A0N,55,55^FDPRO#: {0}^FS",ProNumber);
	labelBuffer.AppendFormat("^FO020,1010^BY3,2.0^BCN,105,N,N^FD{0}^FS",ProNumber);
	}
	
	// Reference lines use the small ^AD font at 20-dot spacing. A null label and value still print
	// a single space between them.
	labelBuffer.AppendFormat("^FO020,1140^ADN,18,10^FD{0} {1}^FS", Reference1Label, Reference1Value);
	labelBuffer.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", Reference2Label, Reference2Value);
	labelBuffer.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", Reference3Label, Reference3Value);

	labelBuffer.Append("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
	// ^XZ ends the format; every field above must come before it to be printed on this label.
	labelBuffer.Append("^XZ");

	}else
	{
	labelBuffer.Append("^XA^LH0,0");
	labelBuffer.AppendFormat("^FO020,0030^A0N,30,30^FD{0}^FS",ShipperName);
	labelBuffer.AppendFormat("^FO020,0060^A0N,30,30^FD{0}^FS",ShipperPhone);
	labelBuffer.AppendFormat("^FO020,0090^A0N,30,30^FD{0}^FS",ShipperAddress);
	labelBuffer.AppendFormat("^FO020,0120^A0N,30,30^FD{0} {1} {2}^FS",ShipperCity,ShipperState, ShipperZip);

	labelBuffer.AppendFormat("^FO450,030^A0N,30,30^FDWeight: {0}^FS",Weight); 
	labelBuffer.AppendFormat("^FO450,060^A0N,30,30^FDPieces: {0} / {1}^FS",PieceNumber,PieceCount);
	// Larger than the domestic service code (300 versus 250 dots) and starts 20 dots higher, so it
	// still ends above ServiceSite at y 420.
	labelBuffer.AppendFormat("^FO020,0170^A0N,300,300^FD{0}^FS",ShippingService.SiteServiceCode);

	labelBuffer.AppendFormat("^FO020,0420^A0N,55,55^FD{0}^FS",ServiceSite);

	labelBuffer.AppendFormat("^FO020,0530^A0N,50,50^FDShip To:^FS");

	labelBuffer.AppendFormat("^FO075,0590^A0N,40,33^FD{0}^FS",shipToLines[0]);
	labelBuffer.AppendFormat("^FO075,0630^A0N,40,33^FD{0}^FS",shipToLines[1]);
	labelBuffer.AppendFormat("^FO075,0670^A0N,40,33^FD{0}^FS",shipToLines[2]);
	labelBuffer.AppendFormat("^FO075,0710^A0N,40,33^FD{0}^FS",shipToLines[3]);
	labelBuffer.AppendFormat("^FO075,0750^A0N,40,33^FD{0}^FS",shipToLines[4]);
	labelBuffer.AppendFormat("^FO075,0790^A0N,40,33^FD{0}^FS",shipToLines[5]);

	labelBuffer.AppendFormat("^FO075,0830^A0N,40,33^FD{0} {1} {2}^FS", ConsigneeCity, ConsigneeState, ConsigneeZip);
	
// The country continues the 40-dot step after the city line (830 + 40 = 870).
labelBuffer.AppendFormat("^FO075,0870^A0N,40,33^FD{0}^FS",ConsigneeCountry);

		if(!string.IsNullOrEmpty(ProNumber))
	{
	labelBuffer.AppendFormat("^FO020,0950^A0N,55,55^FDPRO#: {0}^FS",ProNumber);
	labelBuffer.AppendFormat("^FO020,1010^BY3,2.0^BCN,105,N,N^FD{0}^FS",ProNumber);
	}

	labelBuffer.AppendFormat("^FO020,1140^ADN,18,10^FD{0} {1}^FS", Reference1Label, Reference1Value);
	labelBuffer.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", Reference2Label, Reference2Value);
	labelBuffer.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", Reference3Label, Reference3Value);

	labelBuffer.Append("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");

	labelBuffer.Append("^XZ");
	}

	return labelBuffer.ToString();

 }

 /// <summary>
 /// Builds the same two layouts in EPL, one newline-terminated command per line. The setup commands
 /// come first, so every text and barcode command draws into a cleared buffer with the label length
 /// already set.
 /// </summary>
 public override string BuildEplLabel() // intermec EasyCoder
 {
string[] shipToLines=BuildAddressLines(ConsigneeName,ConsigneePhone,ConsigneeCompany,ConsigneeAddress1,ConsigneeAddress2,ConsigneeAddress3);

	System.Text.StringBuilder labelBuffer=new System.Text.StringBuilder();

	if(IsDomestic)	
	{
	labelBuffer.Append("M132,5,5\n");              // set home on maximum media
	labelBuffer.Append("N\n");                     // clear label
	// Q sets label length and gap in dots; the lowest field below starts at y 1200, inside the
	// 1230 length.
	labelBuffer.Append("Q1230,24\n");
	labelBuffer.Append("R00,0\n");                 // Horizontal, Vertical reference
	labelBuffer.Append("D10\n");                   // print density level 10
	labelBuffer.Append("S6\n");                    // 6 inches per second print speed
	labelBuffer.Append("ZB\n");

	labelBuffer.AppendFormat("A020,0030,0,2,1,1,N,\"{0}\"\n",  ShipperName);
	labelBuffer.AppendFormat("A020,0060,0,2,1,1,N,\"{0}\"\n",  ShipperPhone);
	labelBuffer.AppendFormat("A020,0090,0,2,1,1,N,\"{0}\"\n",  ShipperAddress);
	labelBuffer.AppendFormat("A020,0120,0,2,1,1,N,\"{0} {1} {2}\"\n",  ShipperCity, ShipperState, ShipperZip);

	labelBuffer.AppendFormat("A450,0030,0,2,1,1,N,\"Weight: {0}\"\n", Weight);
	labelBuffer.AppendFormat("A450,0060,0,2,1,1,N,\"Pieces: {0} / {1} \"\n", PieceNumber, PieceCount);
	
	// A text fields read x, y, rotation, font, horizontal and vertical multipliers, N for normal
	// print, then the quoted data. Here font 5 at 4x4 gives the service code its large size.
	labelBuffer.AppendFormat("A020,0170,0,5,4,4,N,\"{0}\"\n", ShippingService.SiteServiceCode); 
	labelBuffer.AppendFormat("A020,0420,0,4,2,2,N,\"{0}\"\n",  ServiceSite);
	// Unlike the ZPL builder, both EPL layouts print CodText.
	labelBuffer.AppendFormat("A450,0530,0,2,1,1,N,\"{0}\"\n", CodText);

	labelBuffer.Append("A020,0530,0,3,2,2,N,\"SHIP TO:\"\n");
	// In the domestic layout the first address line uses font 4 at 1x1 and the rest use font 3
	// stretched 1x2. The non-domestic layout uses font 3 at 1x2 for all six.
	labelBuffer.AppendFormat("A075,0590,0,4,1,1,N,\"{0}\"\n",  shipToLines[0]);
	labelBuffer.AppendFormat("A075,0630,0,3,1,2,N,\"{0}\"\n",  shipToLines[1]);
	labelBuffer.AppendFormat("A075,0670,0,3,1,2,N,\"{0}\"\n",  shipToLines[2]);
	labelBuffer.AppendFormat("A075,0710,0,3,1,2,N,\"{0}\"\n",  shipToLines[3]);
	labelBuffer.AppendFormat("A075,0750,0,3,1,2,N,\"{0}\"\n",  shipToLines[4]);
	labelBuffer.AppendFormat("A075,0790,0,3,1,2,N,\"{0}\"\n",  shipToLines[5]);
	labelBuffer.AppendFormat("A075,0830,0,3,1,2,N,\"{0} {1} {2}\"\n",  ConsigneeCity, ConsigneeState, ConsigneeZip);

		if(!string.IsNullOrEmpty(ProNumber))
	{
	labelBuffer.AppendFormat("A020,0950,0,3,1,2,N,\"Pro#:{0}\"\n",ProNumber);
	// B fields read x, y, rotation, barcode type 1B, narrow and wide bar widths, height in dots
	// (90 here), N for no human-readable line, then the data.
	labelBuffer.AppendFormat("B020,1010,0,1B,3,3,90,N,\"{0}\"\n",ProNumber);
	}


	labelBuffer.AppendFormat("A020,1140,0,2,1,1,N,\"{0} {1}\"\n", Reference1Label, Reference1Value);
	labelBuffer.AppendFormat("A020,1160,0,2,1,1,N,\"{0} {1}\"\n", Reference2Label, Reference2Value);
	labelBuffer.AppendFormat("A020,1180,0,2,1,1,N,\"{0} {1}\"\n", Reference3Label, Reference3Value);

	labelBuffer.Append("A500,1200,0,2,1,1,N,\"PELRETO V5.0 E200DPI 10/12\"\n");
	labelBuffer.Append("P1\n");	// print label, once only

	}else
	{
	labelBuffer.Append("M132,5,5\n");              // set home on maximum media
	labelBuffer.Append("N\n");                     // clear label
	labelBuffer.Append("Q1230,24\n");
	labelBuffer.Append("R00,0\n");                 // Horizontal, Vertical reference
	labelBuffer.Append("D10\n");                   // print density level 10
	labelBuffer.Append("S6\n");                    // 6 inches per second print speed
	labelBuffer.Append("ZB\n");

	labelBuffer.AppendFormat("A020,0030,0,2,1,1,N,\"{0}\"\n",  ShipperName);
	labelBuffer.AppendFormat("A020,0060,0,2,1,1,N,\"{0}\"\n",  ShipperPhone);
	labelBuffer.AppendFormat("A020,0090,0,2,1,1,N,\"{0}\"\n",  ShipperAddress);
	labelBuffer.AppendFormat("A020,0120,0,2,1,1,N,\"{0} {1} {2}\"\n",  ShipperCity, ShipperState, ShipperZip);

	labelBuffer.AppendFormat("A450,0030,0,2,1,1,N,\"Weight: {0}\"\n", Weight);
	labelBuffer.AppendFormat("A450,0060,0,2,1,1,N,\"Pieces: {0} / {1} \"\n", PieceNumber, PieceCount);
	
	labelBuffer.AppendFormat("A020,0170,0,5,4,4,N,\"{0}\"\n", ShippingService.SiteServiceCode); 
	labelBuffer.AppendFormat("A020,0420,0,4,2,2,N,\"{0}\"\n",  ServiceSite);
	labelBuffer.AppendFormat("A450,0530,0,2,1,1,N,\"{0}\"\n", CodText);

	labelBuffer.Append("A020,0530,0,3,2,2,N,\"SHIP TO:\"\n");
	labelBuffer.AppendFormat("A075,0590,0,3,1,2,N,\"{0}\"\n",  shipToLines[0]);
	labelBuffer.AppendFormat("A075,0630,0,3,1,2,N,\"{0}\"\n",  shipToLines[1]);
	labelBuffer.AppendFormat("A075,0670,0,3,1,2,N,\"{0}\"\n",  shipToLines[2]);
	labelBuffer.AppendFormat("A075,0710,0,3,1,2,N,\"{0}\"\n",  shipToLines[3]);
	labelBuffer.AppendFormat("A075,0750,0,3,1,2,N,\"{0}\"\n",  shipToLines[4]);
	labelBuffer.AppendFormat("A075,0790,0,3,1,2,N,\"{0}\"\n",  shipToLines[5]);
	labelBuffer.AppendFormat("A075,0830,0,3,1,2,N,\"{0} {1} {2}\"\n",  ConsigneeCity, ConsigneeState, ConsigneeZip);
labelBuffer.AppendFormat("A075,0870,0,3,1,2,N,\"{0}\"\n",  ConsigneeCountry);

		if(!string.IsNullOrEmpty(ProNumber))
	{
	labelBuffer.AppendFormat("A020,0950,0,3,1,2,N,\"Pro#:{0}\"\n",ProNumber);
	labelBuffer.AppendFormat("B020,1010,0,1B,3,3,90,N,\"{0}\"\n",ProNumber);
	}


	labelBuffer.AppendFormat("A020,1140,0,2,1,1,N,\"{0} {1}\"\n", Reference1Label, Reference1Value);
	labelBuffer.AppendFormat("A020,1160,0,2,1,1,N,\"{0} {1}\"\n", Reference2Label, Reference2Value);
	labelBuffer.AppendFormat("A020,1180,0,2,1,1,N,\"{0} {1}\"\n", Reference3Label, Reference3Value);

	labelBuffer.Append("A500,1200,0,2,1,1,N,\"PELRETO V5.0 E200DPI 10/12\"\n");
	labelBuffer.Append("P1\n");	// print label, once only

	}

	return labelBuffer.ToString();
 }

 /// <summary>
 /// Always throws NotSupportedException, so callers of this template must use the ZPL or EPL
 /// builder.
 /// </summary>
 public override string BuildOtherLabel() //EPL2 code for Zebra
 {
 throw new NotSupportedException();
 }


 }
}
