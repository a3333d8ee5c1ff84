/*
 * Holds one package label's values as ready-made text and renders them as printer command strings
 * in EPL or ZPL. Callers set the properties first and then call GetEplLabel or GetZplLabel. Each
 * of those rebuilds the whole label from the current values. Both layouts print the same content,
 * but they handle blank ship-to lines differently. EPL moves a running y coordinate upward, while
 * ZPL first packs the non-blank lines into fixed slots.
 */
using System;
namespace boy;

#pragma warning restore 436

internal class PittOhioLabel
{
	/// <summary>
	/// Every field is plain text that the build methods insert exactly as given; nothing here
	/// parses, trims or validates it.
	/// </summary>
	private string accountNumber;
	private string shipFromName;
	private string shipFromContact;
	private string shipFromAddress;

	private string shipFromCity;
	private string shipFromState;
	private string shipFromPostalCode;
	private string shipFromPhone;
	private string shipFromMisc;

	private string orderNumber;
	private string trackingNumber;
	private string weight;
	private string shipToContact;
	private string shipToCompany;

	private string shipToAddress1;
	private string shipToAddress2;
	private string shipToAddress3;
	private string shipToCity;
	private string shipToState;

	private string shipToPostalCode;
	private string shipToPhone;
	private string referenceNumber;
	private string shipToCountry;
	private string packageCount;

	private string packageNumber;
	private string packageMisc;
	private string routeCode;
	private string carrierName;
	private string serviceDescription;

	private string codAmount;
	private string codOption;

	public string AccountNumber
	{
		get
		{
			return accountNumber;
		}
		set
		{
			accountNumber = value;
		}
	}
	public string ShipFromName
	{
		get
		{
			return shipFromName;
		}
		set
		{
			shipFromName = value;
		}
	}
	public string ShipFromContact
	{
		get
		{
			return shipFromContact;
		}
		set
		{
			shipFromContact = value;
		}
	}
	public string ShipFromAddress
	{
		get
		{
			return shipFromAddress;
		}
		set
		{
			shipFromAddress = value;
		}
	}
	public string ShipFromCity
	{
		get
		{
			return shipFromCity;
		}
		set
		{
			shipFromCity = value;
		}
	}
	public string ShipFromState
	{
		get
		{
			return shipFromState;
		}
		set
		{
			shipFromState = value;
		}
	}
	public string ShipFromPostalCode
	{
		get
		{
			return shipFromPostalCode;
		}
		set
		{
			shipFromPostalCode = value;
		}
	}
	public string ShipFromPhone
	{
		get
		{
			return shipFromPhone;
		}
		set
		{
			shipFromPhone = value;
		}
	}
	public string ShipFromMisc
	{
		get
		{
			return shipFromMisc;
		}
		set
		{
			shipFromMisc = value;
		}
	}
	public string OrderNumber
	{
		get
		{
			return orderNumber;
		}
		set
		{
			orderNumber = value;
		}
	}
	public string TrackingNumber
	{
		get
		{
			return trackingNumber;
		}
		set
		{
			trackingNumber = value;
		}
	}
	/// <summary>
	/// Both layouts print this value with " LBS" appended.
	/// </summary>
	public string Weight
	{
		get
		{
			return weight;
		}
		set
		{
			weight = value;
		}
	}
	public string ShipToContact
	{
		get
		{
			return shipToContact;
		}
		set
		{
			shipToContact = value;
		}
	}
	public string ShipToCompany
	{
		get
		{
			return shipToCompany;
		}
		set
		{
			shipToCompany = value;
		}
	}
	public string ShipToAddress1
	{
		get
		{
			return shipToAddress1;
		}
		set
		{
			shipToAddress1 = value;
		}
	}
	public string ShipToAddress2
	{
		get
		{
			return shipToAddress2;
		}
		set
		{
			shipToAddress2 = value;
		}
	}
	public string ShipToAddress3
	{
		get
		{
			return shipToAddress3;
		}
		set
		{
			shipToAddress3 = value;
		}
	}
	public string ShipToCity
	{
		get
		{
			return shipToCity;
		}
		set
		{
			shipToCity = value;
		}
	}
	public string ShipToState
	{
		get
		{
			return shipToState;
		}
		set
		{
			shipToState = value;
		}
	}
	public string ShipToPostalCode
	{
		get
		{
			return shipToPostalCode;
		}
		set
		{
			shipToPostalCode = value;
		}
	}
	public string ShipToPhone
	{
		get
		{
			return shipToPhone;
		}
		set
		{
			shipToPhone = value;
		}
	}
	public string ReferenceNumber
	{
		get
		{
			return referenceNumber;
		}
		set
		{
			referenceNumber = value;
		}
	}
	public string ShipToCountry
	{
		get
		{
			return shipToCountry;
		}
		set
		{
			shipToCountry = value;
		}
	}
	public string PackageCount
	{
		get
		{
			return packageCount;
		}
		set
		{
			packageCount = value;
		}
	}
	public string PackageNumber
	{
		get
		{
			return packageNumber;
		}
		set
		{
			packageNumber = value;
		}
	}
	public string PackageMisc
	{
		get
		{
			return packageMisc;
		}
		set
		{
			packageMisc = value;
		}
	}
	public string RouteCode
	{
		get
		{
			return routeCode;
		}
		set
		{
			routeCode = value;
		}
	}
	public string CarrierName
	{
		get
		{
			return carrierName;
		}
		set
		{
			carrierName = value;
		}
	}
	public string ServiceDescription
	{
		get
		{
			return serviceDescription;
		}
		set
		{
			serviceDescription = value;
		}
	}
	/// <summary>
	/// PittOhioLabelBuilder sets this to text such as "COD:7.50", or to an empty string when no COD
	/// service applies, which prints as a blank field.
	/// </summary>
	public string CodAmount
	{
		get
		{
			return codAmount;
		}
		set
		{
			codAmount = value;
		}
	}
	public string CodOption
	{
		get
		{
			return codOption;
		}
		set
		{
			codOption = value;
		}
	}
	/// <summary>
	/// Builds EPL with one command per line. The header clears the buffer (N), sets form length and
	/// gap (Q 1230,24), reference point (R), density (D), speed (S) and direction (Z). Each A line
	/// places text at x,y with rotation, font, multipliers and N for normal print, with the value
	/// in double quotes (char 34).
	/// </summary>
	public string BuildEplLabel()
	{
		string Label = string.Empty;
		int yValue = 0;
		Label = "M" + "132" + ",5" + ",5" + System.Convert.ToString((char)10);
		Label += "N" + System.Convert.ToString((char)10);
		Label += "Q" + "1230" + "," + "24" + System.Convert.ToString((char)10);
		Label += "R" + "20" + "," + "0" + System.Convert.ToString((char)10);
		Label += "D" + "10" + System.Convert.ToString((char)10);
		Label += "S" + "6" + System.Convert.ToString((char)10);
		Label += "Z" + "B" + System.Convert.ToString((char)10);
		// Ship-from lines sit at x 10, spaced 20 dots apart from y 20 to y 100, in font 2.
		Label += "A" + "010" + "," + "020" + ",0,2,1,1,N," + System.Convert.ToString((char)34) + ShipFromContact + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "A" + "010" + "," + "040" + ",0,2,1,1,N," + System.Convert.ToString((char)34) + ShipFromName + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "A" + "010" + "," + "060" + ",0,2,1,1,N," + System.Convert.ToString((char)34) + ShipFromAddress + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "A" + "010" + "," + "080" + ",0,2,1,1,N," + System.Convert.ToString((char)34) + ShipFromCity + ", " + ShipFromState + " " + ShipFromPostalCode + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "A" + "010" + "," + "100" + ",0,2,1,1,N," + System.Convert.ToString((char)34) + ShipFromPhone + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "A" + "0400" + "," + "020" + ",0,3,1,2,N," + System.Convert.ToString((char)34) + Weight + " LBS" + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "A" + "0550" + "," + "020" + ",0,3,1,2,N," + System.Convert.ToString((char)34) + PackageNumber + " of " + PackageCount + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "A" + "010" + "," + "200" + ",0,3,1,2,N," + System.Convert.ToString((char)34) + "SHIP TO:" + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		// Ship-to lines are drawn from the bottom up. The first non-blank line goes at y 305, and
		// each printed line moves the next one 35 dots higher. Example: with Address3 and Phone
		// blank, Address2 prints at 305, Address1 at 270, Company at 235 and Contact at 200. All
		// six fields must be non-null because each one is trimmed.
		yValue = 305;
		if ( ShipToAddress3.Trim().Length > 0)
		{
			Label += "A" + "140" + "," + yValue + ",0,2,1,2,N," + System.Convert.ToString((char)34) + ShipToAddress3 + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
			yValue -= 35;
		}
		if ( ShipToAddress2.Trim().Length > 0)
		{
			Label += "A" + "140" + "," + yValue + ",0,2,1,2,N," + System.Convert.ToString((char)34) + ShipToAddress2 + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
			yValue -= 35;
		}
		if ( ShipToAddress1.Trim().Length > 0)
		{
			Label += "A" + "140" + "," + yValue + ",0,2,1,2,N," + System.Convert.ToString((char)34) + ShipToAddress1 + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
			yValue -= 35;
		}
		if ( ShipToCompany.Trim().Length > 0)
		{
			Label += "A" + "140" + "," + yValue + ",0,2,1,2,N," + System.Convert.ToString((char)34) + ShipToCompany + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
			yValue -= 35;
		}
		if ( ShipToPhone.Trim().Length > 0)
		{
			Label += "A" + "140" + "," + yValue + ",0,2,1,2,N," + System.Convert.ToString((char)34) + ShipToPhone + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
			yValue -= 35;
		}
		if ( ShipToContact.Trim().Length > 0)
		{
			Label += "A" + "140" + "," + yValue + ",0,2,1,2,N," + System.Convert.ToString((char)34) + ShipToContact + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
			yValue -= 35;
		}
		// City, state and postal code always print at y 340, just below the lowest stacked line,
		// in the larger font 4.
		Label += "A" + "140" + "," + "340" + ",0,4,1,2,N," + System.Convert.ToString((char)34) + ShipToCity + ", " + ShipToState + " " + ShipToPostalCode + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "A" + "0430" + "," + "140" + ",0,4,2,2,N," + System.Convert.ToString((char)34) + CodAmount + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		// LE draws an XOR box at x,y with the given width and height, here a rule 790 dots wide
		// and 3 high. This command and the P command end with LF then CR; the other commands end
		// with LF only.
		Label += "LE" + "010" + "," + "440" + "," + "790" + "," + "3" + System.Convert.ToString((char)10) + System.Convert.ToString((char)13);
		Label += "A" + "010" + "," + "460" + ",0,3,1,2,N," + System.Convert.ToString((char)34) + "(420) " + ShipToPostalCode + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		// The barcode data is "420" plus the first five characters of the postal code, so
		// ShipToPostalCode needs at least five characters or Substring throws. Example:
		// "12345-6789" prints the text "(420) 12345-6789" and the barcode data "42012345". The B
		// arguments are x, y, rotation, type, narrow and wide widths, height 102 and N for no
		// readable line.
		Label += "B" + "040" + "," + "520" + ",0,1,4,4,102,N," + System.Convert.ToString((char)34) + "420" + ShipToPostalCode.Substring(0, 5) + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "A" + "0540" + "," + "570" + ",0,3,3,3,N," + System.Convert.ToString((char)34) + RouteCode + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "LE" + "010" + "," + "640" + "," + "790" + "," + "12" + System.Convert.ToString((char)10) + System.Convert.ToString((char)13);
		// Unlike the ZPL layout, this line prints the CarrierName property.
		Label += "A" + "0010" + "," + "670" + ",0,3,1,2,N," + System.Convert.ToString((char)34) + CarrierName + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "A" + "0010" + "," + "720" + ",0,3,1,2,N," + System.Convert.ToString((char)34) + ServiceDescription + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "A" + "0010" + "," + "770" + ",0,3,1,2,N," + System.Convert.ToString((char)34) + "TRACKING #: " + TrackingNumber + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "LE" + "010" + "," + "825" + "," + "790" + "," + "3" + System.Convert.ToString((char)10) + System.Convert.ToString((char)13);
		// The tracking barcode is 170 dots high and is emitted even when TrackingNumber is empty.
		Label += "B" + "040" + "," + "860" + ",0,1,4,4,170,N," + System.Convert.ToString((char)34) + TrackingNumber + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "LE" + "010" + "," + "1065" + "," + "790" + "," + "12" + System.Convert.ToString((char)10) + System.Convert.ToString((char)13);
		Label += "A" + "010" + "," + "1120" + ",0,3,1,2,N," + System.Convert.ToString((char)34) + CodOption + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "A" + "010" + "," + "1190" + ",0,2,1,1,N," + System.Convert.ToString((char)34) + "REF: " + ReferenceNumber + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		Label += "A" + "0550" + "," + "1190" + ",0,1,1,1,N," + System.Convert.ToString((char)34) + "PELRETO V4.0 E200DPI 10/09" + System.Convert.ToString((char)34) + System.Convert.ToString((char)10);
		// P1 prints one copy of the buffered label.
		Label += "P" + "1" + System.Convert.ToString((char)10) + System.Convert.ToString((char)13);
		return Label;
	}

	/// <summary>
	/// Builds ZPL between ^XA and ^XZ. Each field is an ^FO origin, a font or graphic command, ^FD
	/// data and ^FS. The ship-from and ship-to lines are packed first so that blank values leave no
	/// gaps inside either block.
	/// </summary>
	public string BuildZplLabel()
	{
		string ret;
		string[] obligatory = new string[5];
		string[] temporary = new string[5];
		string[] optional = new string[7];
		string[] work = new string[7];
		obligatory[0] = ShipFromContact;
		obligatory[1] = ShipFromName;
		obligatory[2] = ShipFromAddress;
		obligatory[3] = ShipFromCity + ", " + ShipFromState + " " + ShipFromPostalCode;
		obligatory[4] = ShipFromPhone;
		uint j = default;
		uint i = 0;
		j = 0;
		// Copies the non-empty ship-from lines, in order, into temporary, which pushes blanks to
		// the end. The trailing slots that stay null print as nothing. Only "" is skipped, so a
		// null entry is copied. Entry 3 is never empty because it always contains ", ".
		for (i = 0; i <= 4; i++)
		{
			if ( obligatory[i] != "")
			{
				temporary[j] = obligatory[i];
				j++;
			}
		}
		
		optional[0] = ShipToCity + " " + ShipToState + " " + ShipToPostalCode;
		optional[1] = ShipToAddress3;
		optional[2] = ShipToAddress2;
		optional[3] = ShipToAddress1;
		optional[4] = ShipToCompany;
		optional[5] = ShipToPhone;
		optional[6] = ShipToContact;
		i = 0;
		j = 0;
		// Packs the non-empty ship-to lines into work from the last slot downward. The city line
		// always contains spaces, so it always lands in work[6] at y 328 in the large font, and
		// the other lines stack above it. Example: with Address3 and Address2 blank, Address1 goes
		// to work[5], Company to work[4], Phone to work[3] and Contact to work[2], while work[0]
		// and work[1] stay null.
		for (i = 0; i <= 6; i++)
		{
			if ( optional[i] != "")
			{
				work[6 - j] = optional[i];
				j++;
			}
		}
		
		ret = "";
		ret += "^XA^LH000,000^PRD";
		ret += "^FO" + "020,0010" + "^ADN,18,10^FD" + temporary[0] + "^FS";
		ret += "^FO" + "020,0030" + "^ADN,18,10^FD" + temporary[1] + "^FS";
		ret += "^FO" + "020,0050" + "^ADN,18,10^FD" + temporary[2] + "^FS";
		ret += "^FO" + "020,0070" + "^ADN,18,10^FD" + temporary[3] + "^FS";
		ret += "^FO" + "020,0090" + "^ADN,18,10^FD" + temporary[4] + "^FS";
		ret += "^FO" + "020,0142" + "^A0N,45,38^FDSHIP To:^FS";
		// work[0] uses the small 18-dot font and is filled only when all seven ship-to lines are
		// non-empty.
		ret += "^FO" + "170,0131" + "^ADN,18,10^FD" + work[0] + "^FS";
		ret += "^FO" + "170,0151" + "^ADN,36,10^FD" + work[1] + "^FS";
		ret += "^FO" + "170,0186" + "^ADN,36,10^FD" + work[2] + "^FS";
		ret += "^FO" + "170,0221" + "^ADN,36,10^FD" + work[3] + "^FS";
		ret += "^FO" + "170,0256" + "^ADN,36,10^FD" + work[4] + "^FS";
		ret += "^FO" + "170,0291" + "^ADN,36,10^FD" + work[5] + "^FS";
		ret += "^FO" + "168,0328" + "^A0N,60,38^FD" + work[6] + "^FS";
		ret += "^FO" + "470,0100" + "^ADN,60,20^FD" + CodAmount + "^FS";
		// This comparison is exact and case-sensitive. Any other value, null included, prints the
		// country name at y 380 in place of the rule, postal text, route code and postal barcode.
		if ( ShipToCountry != "UNITED STATES")
		{
			ret += "^FO" + "168,0380" + "^A0N,60,38^FD" + ShipToCountry + "^FS";
		}
		else
		{
			ret += "^FO" + "000,0380" + "^GB820,0,3^FS";
			ret += "^FO" + "070,0410" + "^ADN,36,10^FD(420) " + ShipToPostalCode + "^FS";
			ret += "^FO" + "490,0490" + "^A0N,100,90^FD" + RouteCode + "^FS";
			// ^BY3 sets the bar module width and ^BC prints Code 128 at 120 dots with no readable
			// line. The >; code starts the data in subset C.
			ret += "^FO" + "060,0470" + "^BY3,2.0^BCN,120,N,N^FD>;420" + ShipToPostalCode + "^FS";
		}
		
		ret += "^FO" + "475,0020" + "^ADN,36,10^FD" + Weight + " LBS^FS";
		ret += "^FO" + "640,0020" + "^ADN,36,10^FD" + PackageNumber + " OF " + PackageCount + "^FS";
		ret += "^FO" + "020,0610" + "^GB790,0,14^FS";
		// This layout prints fixed carrier text and does not read CarrierName.
		ret += "^FO" + "020,0640" + "^ADN,72,20^FDPITT OHIO EXPRESS^FS";
		ret += "^FO" + "020,0730" + "^ADN,72,20^FD" + ServiceDescription + "^FS";
		// Only an empty string skips the tracking text, rule and barcode; a null value still
		// enters this block.
		if ( TrackingNumber != "")
		{
			ret += "^FO" + "020,0805" + "^ADN,36,10^FDTRACKING #: " + TrackingNumber + "^FS";
			ret += "^FO" + "020,0845" + "^GB820,0,3^FS";
			ret += "^FO" + "060,0870" + "^BY3,2.0^BCN,220,N,N^FD" + TrackingNumber + "^FS";
		}
		
		ret += "^FO" + "020,01118" + "^GB790,0,14^FS";
		ret += "^FO" + "020,1145" + "^ADN,36,10^FD" + CodOption + "^FS";
		if ( ReferenceNumber != "")
		{
			ret += "^FO" + "020,1190" + "^ADN,18,10^FDREFERENCE #: " + ReferenceNumber + "^FS";
		}
		
		ret += "^FO" + "575,1190" + "^ABN,11,07^FDRSE v4.0 Z200dpi 10/09^FS";
		ret += "^XZ";
		return ret;
	}

	/// <summary>
	/// Each call rebuilds the string from the current property values; nothing is cached.
	/// </summary>
	public string GetZplLabel()
	{
		return BuildZplLabel();
	}

	public string GetEplLabel()
	{
		return BuildEplLabel();
	}
}
