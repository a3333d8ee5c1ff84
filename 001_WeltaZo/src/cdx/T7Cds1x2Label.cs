/*
 * Produces a shipping label as ZPL or EPL printer commands from inherited shipment properties. The
 * layout is split into bands by horizontal rules: shipper and account, ship-to with routing data,
 * service site, PRO barcode, weight and pieces, then comment and reference lines. Both builders
 * call BuildAddressLines with an empty phone, because the consignee phone is placed on its own
 * beside the address. They also call BuildCommentLines to gather COD text, two special-service
 * values and shipping instructions into four lines. IsDomestic chooses between layouts that differ
 * mainly in the country line and, in ZPL, the QR code settings. EPL prints a consignee zip barcode
 * where ZPL prints the routing barcode.
 */
using System.Text;
using WeltaZo.Integration.DataObjects.Management;
using ThermalLabels;
namespace cdx
{
 /// <summary>
 /// Ties this template to LabelTemplateOption.T3_CDS through the factory's LabelTemplate attribute,
 /// whatever the class name suggests.
 /// </summary>
 [LabelTemplateFactory.LabelTemplate(LabelTemplateOption.T3_CDS)]

 /// <summary>
 /// Report to generate a shipping label
 /// </summary>
 class T7Cds1x2Label: LabelTemplateFactory.ThermalLabelTemplate
 {
 /// <summary>
 /// Keeps no state of its own; all printed data comes from inherited properties read when a Build
 /// method runs.
 /// </summary>
 public T7Cds1x2Label():base()
 {}

 /// <summary>
 /// Return the ZPL code for the label
 /// </summary>
 public override string BuildZplLabel()
 {
// Passing an empty phone keeps the consignee phone out of the address lines; it is printed
// separately at 450,540, and only when present. Indexes 0 to 5 below need at least six returned
// lines.
string[] shipToLines=BuildAddressLines(ConsigneeName,"",ConsigneeCompany,ConsigneeAddress1,ConsigneeAddress2,ConsigneeAddress3);
	// Indexes 0 to 3 are read below, so BuildCommentLines must return at least four entries; how
	// the four inputs spread over them is decided there.
	string[] comments=BuildCommentLines(CodText,SpecialServices1,SpecialServices2,ShippingInstructions);

	System.Text.StringBuilder labelBuffer=new System.Text.StringBuilder();

	if(IsDomestic)
	{
	labelBuffer.Append("^XA^LH0,0");
	// The account number heads the label. The shipper block follows at y 90 in 30-dot steps, with
	// the phone at 200, leaving the top-right corner for the QR code.
	labelBuffer.AppendFormat("^FO020,0030^A0N,28,28^FDShipped By Acct#: {0}^FS",AccountNumber);
	labelBuffer.AppendFormat("^FO020,0090^A0N,25,24^FD{0}^FS",ShipperName);
	labelBuffer.AppendFormat("^FO020,0120^A0N,25,24^FD{0}^FS",ShipperAddress);
	labelBuffer.AppendFormat("^FO020,0150^A0N,25,24^FD{0} {1} {2}^FS",ShipperCity,ShipperState, ShipperZip);
	labelBuffer.AppendFormat("^FO020,0200^A0N,28,28^FDPhone: {0}^FS",ShipperPhone);

	// The QR code is optional: when QrCodeData is null or empty no ^BQ field is written and the
	// top-right corner stays blank.
	if(!string.IsNullOrEmpty(QrCodeData))
	{
	 // ^BQN,2,5 sets normal orientation, model 2 and magnification 5. The field data starts with
	 // the QR settings before QrCodeData.
	 labelBuffer.AppendFormat("^FO580,0010^BQN,2,5^FDQ,A{0}^FS",QrCodeData);
	}

	labelBuffer.AppendFormat("^FO450,0200^A0N,25,24^FD{0}^FS",ShipDate);

	// ^GB with height 0 and thickness 6 draws a 769-dot horizontal rule under the shipper block;
	// rules at y 700 and 926 split the later bands the same way.
	labelBuffer.AppendFormat("^FO015,0230^GB769,0,6^FS");

	if(!string.IsNullOrEmpty(RouteCode))
	{
	 labelBuffer.AppendFormat("^FO400,0250^A0N,45,30^FD{0}^FS",RouteCode);
	}

	// The routing barcode is written even when RoutingBarcodeData is empty; only the RouteCode
	// text above it is conditional.
	labelBuffer.AppendFormat("^FO400,0300^BY3,2.0^BCN,102,N,N^FD{0}^FS",RoutingBarcodeData);

	labelBuffer.AppendFormat("^FO020,0285^A0N,30,30^FDShip To:^FS");


	 if(!string.IsNullOrEmpty(ConsigneePhone))
	 {
	 // Printed right of the address block, level with the city line, and only when ConsigneePhone
	 // has text.
	 labelBuffer.AppendFormat(" ^FO450,0540^A0N,28,28^FDPhone: {0}^FS",ConsigneePhone);
	 }


// Address lines step 40 dots from 315 to 515, so the city/state/zip line lands at 555.
labelBuffer.AppendFormat("^FO020,0315^A0N,28,28^FD{0}^FS",shipToLines[0]);
labelBuffer.AppendFormat("^FO020,0355^A0N,28,28^FD{0}^FS",shipToLines[1]);
labelBuffer.AppendFormat("^FO020,0395^A0N,28,28^FD{0}^FS",shipToLines[2]);
labelBuffer.AppendFormat("^FO020,0435^A0N,28,28^FD{0}^FS",shipToLines[3]);
labelBuffer.AppendFormat("^FO020,0475^A0N,28,28^FD{0}^FS",shipToLines[4]);
labelBuffer.AppendFormat("^FO020,0515^A0N,28,28^FD{0}^FS",shipToLines[5]);


labelBuffer.AppendFormat("^FO020,0555^A0N,28,28^FD{0} {1} {2}^FS",ConsigneeCity, ConsigneeState, ConsigneeZip);

// ServiceSite sits between the address block and the rule at y 700, in a tall narrow font (60 by
// 38).
labelBuffer.AppendFormat("^FO150,0645^A0N,60,38^FD{0}^FS",ServiceSite);

labelBuffer.AppendFormat("^FO015,0700^GB769,0,6^FS");

if(!string.IsNullOrEmpty(ProNumber))
{
 // The barcode is 150 dots tall from y 720, and the same number is printed as text at y 895 under
 // it. Both are skipped when ProNumber is null or empty.
 labelBuffer.AppendFormat("^FO050,0720^BY3,2.0^BCN,150,N,N^FD{0}^FS",ProNumber);
 labelBuffer.AppendFormat("^FO300,0895^A0N,28,28^FD{0}^FS",ProNumber);
}


		labelBuffer.AppendFormat("^FO020,0926^GB768,0,6^FS");
	
	 labelBuffer.AppendFormat("^FO020,0935^A0N,28,28^FDWeight: {0}^FS",Weight); 
	  labelBuffer.AppendFormat("^FO350,0935^A0N,28,28^FDPieces: {0} / {1}^FS",PieceNumber,PieceCount);

		// Comment lines use the small ^AD font in 20-dot steps, 1020 to 1080; references start 60
		// dots lower at 1140.
		labelBuffer.AppendFormat("^FO020,1020^ADN,18,10^FD{0}^FS",comments[0]);
		labelBuffer.AppendFormat("^FO020,1040^ADN,18,10^FD{0}^FS",comments[1]);
		labelBuffer.AppendFormat("^FO020,1060^ADN,18,10^FD{0}^FS",comments[2]);
		labelBuffer.AppendFormat("^FO020,1080^ADN,18,10^FD{0}^FS",comments[3]);

		labelBuffer.AppendFormat("^FO020,1140^ADN,18,10^FD{0} {1}^FS", Reference1Label, Reference1Value);
		labelBuffer.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", Reference2Label, Reference2Value);
		labelBuffer.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", Reference3Label, Reference3Value);

		labelBuffer.Append("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");

	// ^XZ closes the format; every field must be appended before it.
	labelBuffer.Append("^XZ");
	}
	else
	{
	labelBuffer.Append("^XA^LH0,0");
	labelBuffer.AppendFormat("^FO020,0030^A0N,28,28^FDShipped By Acct#: {0}^FS",AccountNumber);
	labelBuffer.AppendFormat("^FO020,0090^A0N,25,24^FD{0}^FS",ShipperName);
	labelBuffer.AppendFormat("^FO020,0120^A0N,25,24^FD{0}^FS",ShipperAddress);
	labelBuffer.AppendFormat("^FO020,0150^A0N,25,24^FD{0} {1} {2}^FS",ShipperCity,ShipperState, ShipperZip);
	labelBuffer.AppendFormat("^FO020,0200^A0N,28,28^FDPhone: {0}^FS",ShipperPhone);

	if(!string.IsNullOrEmpty(QrCodeData))
	{
	 // Compared with the domestic branch, this QR code sits 10 dots further right and 20 lower,
	 // uses magnification 6 instead of 5, omits the N orientation letter and uses a different
	 // settings prefix in the field data.
	 labelBuffer.AppendFormat("^FO590,0030^BQ,2,6^FDQM,A{0}^FS",QrCodeData);
	}       

	labelBuffer.AppendFormat("^FO450,0200^A0N,25,24^FD{0}^FS",ShipDate);

	labelBuffer.AppendFormat("^FO015,0230^GB769,0,6^FS");

	if(!string.IsNullOrEmpty(RouteCode))
	{
	 labelBuffer.AppendFormat("^FO400,0250^A0N,45,30^FD{0}^FS",RouteCode);
	}

	labelBuffer.AppendFormat("^FO400,0300^BY3,2.0^BCN,102,N,N^FD{0}^FS",RoutingBarcodeData);

	labelBuffer.AppendFormat("^FO020,0285^A0N,30,30^FDShip To:^FS");


	 if(!string.IsNullOrEmpty(ConsigneePhone))
	 {
	 labelBuffer.AppendFormat(" ^FO450,0540^A0N,28,28^FDPhone: {0}^FS",ConsigneePhone);
	 }


labelBuffer.AppendFormat("^FO020,0315^A0N,28,28^FD{0}^FS",shipToLines[0]);
labelBuffer.AppendFormat("^FO020,0355^A0N,28,28^FD{0}^FS",shipToLines[1]);
labelBuffer.AppendFormat("^FO020,0395^A0N,28,28^FD{0}^FS",shipToLines[2]);
labelBuffer.AppendFormat("^FO020,0435^A0N,28,28^FD{0}^FS",shipToLines[3]);
labelBuffer.AppendFormat("^FO020,0475^A0N,28,28^FD{0}^FS",shipToLines[4]);
labelBuffer.AppendFormat("^FO020,0515^A0N,28,28^FD{0}^FS",shipToLines[5]);


labelBuffer.AppendFormat("^FO020,0555^A0N,28,28^FD{0} {1} {2}^FS",ConsigneeCity, ConsigneeState, ConsigneeZip);
// The country line continues the 40-dot step (555 + 40 = 595), just above ServiceSite at 645.
labelBuffer.AppendFormat("^FO020,0595^A0N,28,28^FD{0}^FS",ConsigneeCountry);

labelBuffer.AppendFormat("^FO150,0645^A0N,60,38^FD{0}^FS",ServiceSite);

labelBuffer.AppendFormat("^FO015,0700^GB769,0,6^FS");

if(!string.IsNullOrEmpty(ProNumber))
{
 labelBuffer.AppendFormat("^FO050,0720^BY3,2.0^BCN,150,N,N^FD{0}^FS",ProNumber);
 labelBuffer.AppendFormat("^FO300,0895^A0N,28,28^FD{0}^FS",ProNumber);
}
		
		labelBuffer.AppendFormat("^FO020,0926^GB768,0,6^FS");
	
	 labelBuffer.AppendFormat("^FO020,0935^A0N,28,28^FDWeight: {0}^FS",Weight); 
	  labelBuffer.AppendFormat("^FO350,0935^A0N,28,28^FDPieces: {0} / {1}^FS",PieceNumber,PieceCount);
	

		labelBuffer.AppendFormat("^FO020,1020^ADN,18,10^FD{0}^FS",comments[0]);
		labelBuffer.AppendFormat("^FO020,1040^ADN,18,10^FD{0}^FS",comments[1]);
		labelBuffer.AppendFormat("^FO020,1060^ADN,18,10^FD{0}^FS",comments[2]);
		labelBuffer.AppendFormat("^FO020,1080^ADN,18,10^FD{0}^FS",comments[3]);

		labelBuffer.AppendFormat("^FO020,1140^ADN,18,10^FD{0} {1}^FS", Reference1Label, Reference1Value);
		labelBuffer.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", Reference2Label, Reference2Value);
		labelBuffer.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", Reference3Label, Reference3Value);

		labelBuffer.Append("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");

		labelBuffer.Append("^XZ");

	}

	return labelBuffer.ToString();
 }

 /// <summary>
 /// Builds the same bands in EPL, with the setup commands first so fields draw into a cleared
 /// buffer of the set length. The routing slot carries a zip barcode instead of RoutingBarcodeData.
 /// </summary>
 public override string BuildEplLabel() // intermec EasyCoder
 {
  
	string[] shipToLines=BuildAddressLines(ConsigneeName,"",ConsigneeCompany,ConsigneeAddress1,ConsigneeAddress2,ConsigneeAddress3);
	string[] comments=BuildCommentLines(CodText,SpecialServices1,SpecialServices2,ShippingInstructions);

	System.Text.StringBuilder labelBuffer=new System.Text.StringBuilder();
	
	if(IsDomestic)
	{
	
		labelBuffer.Append("M132,5,5\n");              // set home on maximum media
		labelBuffer.Append("N\n");                     // clear label
		labelBuffer.Append("Q1230,24\n");
		labelBuffer.Append("R00,0\n");                 // Horizontal, Vertical reference
		labelBuffer.Append("D10\n");                   // print density level 10
		labelBuffer.Append("S6\n");                    // 6 inches per second print speed
		labelBuffer.Append("ZB\n");

	// The upper blocks use font 2 stretched 1x2; comments and references later drop to 1x1.
	labelBuffer.AppendFormat("A020,0030,0,2,1,2,N,\"Shipped By: Acct# {0}\"\n", AccountNumber);
	labelBuffer.AppendFormat("A020,0080,0,2,1,2,N,\"{0}\"\n",  ShipperName);
	labelBuffer.AppendFormat("A020,0120,0,2,1,2,N,\"{0}\"\n",  ShipperAddress);
	labelBuffer.AppendFormat("A020,0160,0,2,1,2,N,\"{0} {1} {2}\"\n",  ShipperCity, ShipperState, ShipperZip);
	labelBuffer.AppendFormat("A015,0200,0,2,1,2,N,\"Phone: {0}\"\n", ShipperPhone);
	
	labelBuffer.AppendFormat("A450,0200,0,2,1,2,N,\"{0}\"\n",  ShipDate);
	
	labelBuffer.AppendFormat("LE010,0230,790,5\n");
	
	// Unlike the ZPL builder, RouteCode is printed without a check; a null value gives an empty
	// quoted string.
	labelBuffer.AppendFormat("A450,0260,0,3,3,3,N,\"{0}\"\n", RouteCode);

	// ConsigneeZip fills the slot where the ZPL layout prints RoutingBarcodeData, as a 90-dot
	// barcode with no readable line.
	labelBuffer.AppendFormat("B450,0350,0,1B,3,3,90,N,\"{0}\"\n",  ConsigneeZip);
	
	if(!string.IsNullOrEmpty(ConsigneePhone))
	{
	 // Only the number is printed, without the "Phone:" prefix the ZPL layout adds.
	 labelBuffer.AppendFormat("A450,0540,0,2,1,2,N,\"{0}\"\n",  ConsigneePhone);
	}

	labelBuffer.AppendFormat("A020,0285,0,2,1,2,N,\"SHIP TO:\"\n");
	labelBuffer.AppendFormat("A020,0315,0,2,1,2,N,\"{0}\"\n",  shipToLines[0]);
	labelBuffer.AppendFormat("A020,0355,0,2,1,2,N,\"{0}\"\n",  shipToLines[1]);
	labelBuffer.AppendFormat("A020,0395,0,2,1,2,N,\"{0}\"\n",  shipToLines[2]);
	labelBuffer.AppendFormat("A020,0435,0,2,1,2,N,\"{0}\"\n",  shipToLines[3]);
	labelBuffer.AppendFormat("A020,0475,0,2,1,2,N,\"{0}\"\n",  shipToLines[4]);
	labelBuffer.AppendFormat("A020,0515,0,2,1,2,N,\"{0}\"\n",  shipToLines[5]);
	labelBuffer.AppendFormat("A020,0555,0,2,1,2,N,\"{0} {1} {2}\"\n",  ConsigneeCity, ConsigneeState, ConsigneeZip);
	
	labelBuffer.AppendFormat("A150,0655,0,3,2,2,N,\"{0}\"\n",  ServiceSite);

	labelBuffer.AppendFormat("LE015,0700,790,5\n");

	if(!string.IsNullOrEmpty(ProNumber))
	{
	 // Starts at x 150 rather than the ZPL's x 50. The text copy at y 895 sits under the
	 // 150-dot-tall bars, and both depend on ProNumber being set.
	 labelBuffer.AppendFormat("B150,0720,0,1B,3,3,150,N,\"{0}\"\n", ProNumber);	
	 labelBuffer.AppendFormat("A300,0895,0,2,1,2,N,\"{0}\"\n",ProNumber);
	}
	
			labelBuffer.AppendFormat("LE020,0926,790,5\n");

	// Weight and pieces sit just below the rule at y 926, the same positions the ZPL builder uses.
	labelBuffer.AppendFormat("A020,0935,0,2,1,2,N,\"Weight: {0}\"\n", Weight);
	labelBuffer.AppendFormat( "A350,0935,0,2,1,2,N,\"Pieces: {0} / {1} \"\n", PieceNumber, PieceCount);

	// Comments and references drop to font 2 at 1x1 in 20-dot steps, so the four comments (1020 to
	// 1080) and three references (1140 to 1180) fit above the footer at 1200.
	labelBuffer.AppendFormat("A020,1020,0,2,1,1,N,\"{0}\"\n",  comments[0]);
	labelBuffer.AppendFormat("A020,1040,0,2,1,1,N,\"{0}\"\n",  comments[1]);
	labelBuffer.AppendFormat("A020,1060,0,2,1,1,N,\"{0}\"\n",  comments[2]);
	labelBuffer.AppendFormat("A020,1080,0,2,1,1,N,\"{0}\"\n",  comments[3]);

	labelBuffer.AppendFormat("A020,1140,0,2,1,1,N,\"{0} {1}\"\n", Reference1Label, Reference1Value);
	labelBuffer.AppendFormat("A020,1160,0,2,1,1,N,\"{0} {1}\"\n", Reference2Label, Reference2Value);
	labelBuffer.AppendFormat("A020,1180,0,2,1,1,N,\"{0} {1}\"\n", Reference3Label, Reference3Value);

	labelBuffer.Append("A500,1200,0,2,1,1,N,\"PELRETO V5.0 E200DPI 10/12\"\n");
	// P1 must come last: fields appended after it would not be on this printed label.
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

	labelBuffer.AppendFormat("A020,0030,0,2,1,2,N,\"Shipped By: Acct# {0}\"\n", AccountNumber);
	labelBuffer.AppendFormat("A020,0080,0,2,1,2,N,\"{0}\"\n",  ShipperName);
	labelBuffer.AppendFormat("A020,0120,0,2,1,2,N,\"{0}\"\n",  ShipperAddress);
	labelBuffer.AppendFormat("A020,0160,0,2,1,2,N,\"{0} {1} {2}\"\n",  ShipperCity, ShipperState, ShipperZip);
	labelBuffer.AppendFormat("A015,0200,0,2,1,2,N,\"Phone: {0}\"\n", ShipperPhone);
	
	labelBuffer.AppendFormat("A450,0200,0,2,1,2,N,\"{0}\"\n",  ShipDate);
	
	labelBuffer.AppendFormat("LE010,0230,790,5\n");
	
	labelBuffer.AppendFormat("A450,0260,0,3,3,3,N,\"{0}\"\n", RouteCode);

	labelBuffer.AppendFormat("B450,0350,0,1B,3,3,90,N,\"{0}\"\n",  ConsigneeZip);
	
	if(!string.IsNullOrEmpty(ConsigneePhone))
	{
	 labelBuffer.AppendFormat("A450,0540,0,2,1,2,N,\"{0}\"\n",  ConsigneePhone);
	}

	labelBuffer.AppendFormat("A020,0285,0,2,1,2,N,\"SHIP TO:\"\n");
	labelBuffer.AppendFormat("A020,0315,0,2,1,2,N,\"{0}\"\n",  shipToLines[0]);
	labelBuffer.AppendFormat("A020,0355,0,2,1,2,N,\"{0}\"\n",  shipToLines[1]);
	labelBuffer.AppendFormat("A020,0395,0,2,1,2,N,\"{0}\"\n",  shipToLines[2]);
	labelBuffer.AppendFormat("A020,0435,0,2,1,2,N,\"{0}\"\n",  shipToLines[3]);
	labelBuffer.AppendFormat("A020,0475,0,2,1,2,N,\"{0}\"\n",  shipToLines[4]);
	labelBuffer.AppendFormat("A020,0515,0,2,1,2,N,\"{0}\"\n",  shipToLines[5]);
	labelBuffer.AppendFormat("A020,0555,0,2,1,2,N,\"{0} {1} {2}\"\n",  ConsigneeCity, ConsigneeState, ConsigneeZip);

	labelBuffer.AppendFormat("A020,0595,0,2,1,2,N,\"{0}\"\n",  ConsigneeCountry);
	labelBuffer.AppendFormat("A150,0655,0,3,2,2,N,\"{0}\"\n",  ServiceSite);

	labelBuffer.AppendFormat("LE015,0700,790,5\n");

	if(!string.IsNullOrEmpty(ProNumber))
	{
	 labelBuffer.AppendFormat("B150,0720,0,1B,3,3,150,N,\"{0}\"\n", ProNumber);	
	 labelBuffer.AppendFormat("A300,0895,0,2,1,2,N,\"{0}\"\n",ProNumber);
	}
	
		labelBuffer.AppendFormat("LE020,0926,790,5\n");
	
	labelBuffer.AppendFormat("A020,0935,0,2,1,2,N,\"Weight: {0}\"\n", Weight);
	labelBuffer.AppendFormat( "A350,0935,0,2,1,2,N,\"Pieces: {0} / {1} \"\n", PieceNumber, PieceCount);

	labelBuffer.AppendFormat("A020,1020,0,2,1,1,N,\"{0}\"\n",  comments[0]);
	labelBuffer.AppendFormat("A020,1040,0,2,1,1,N,\"{0}\"\n",  comments[1]);
	labelBuffer.AppendFormat("A020,1060,0,2,1,1,N,\"{0}\"\n",  comments[2]);
	labelBuffer.AppendFormat("A020,1080,0,2,1,1,N,\"{0}\"\n",  comments[3]);

	labelBuffer.AppendFormat("A020,1140,0,2,1,1,N,\"{0} {1}\"\n", Reference1Label, Reference1Value);
	labelBuffer.AppendFormat("A020,1160,0,2,1,1,N,\"{0} {1}\"\n", Reference2Label, Reference2Value);
	labelBuffer.AppendFormat("A020,1180,0,2,1,1,N,\"{0} {1}\"\n", Reference3Label, Reference3Value);

	labelBuffer.Append("A500,1200,0,2,1,1,N,\"PELRETO V5.0 E200DPI 10/12\"\n");
	labelBuffer.Append("P1\n");	// print label, once only
	}

	// The same buffer serves both branches, so the returned text holds exactly one label's command
	// set.
	return labelBuffer.ToString();
 }

 }
}
