/// <summary>
/// Builds the ZPL text of one package label. The constructor reads the account's UPG properties and
/// fills every field BuildZpl needs: six ship-from lines, four ship-to lines, the city line,
/// country, route code, package 1's tracking number and two reference lines. BuildZpl then writes
/// them at fixed positions between ^XA and ^XZ. The three LabelRef properties are worked out each
/// time they are read.
/// </summary>
internal class ZplLabelBuilder
{
    /// <summary>
    /// Always at least six entries after PadLinesToSix; BuildZpl reads indexes 0 to 5.
    /// </summary>
    private string[] shipFromLines;

    /// <summary>
    /// At least four entries after PadLinesToFour; BuildZpl prints indexes 0 to 3.
    /// </summary>
    private string[] shipToLines;

    private string shipToCityLine;

    private string shipToCountry;

    private string routeCode;

    private string trackingNumber;

    private string shipperReference;

    private string consigneeReference;

    /// <summary>
    /// Always exactly two entries, because the constructor takes the first two of a list that
    /// starts with two blanks.
    /// </summary>
    private string[] referenceLines;

    private readonly WeltaZo.Core.Shipment sourceShipment;

    private readonly WeltaZo.Integration.DataObjects.Shipping.Package sourcePackage;

    /// <summary>
    /// Null when the account properties are not UpgAccountProperties; the LabelRef getters then
    /// return empty strings.
    /// </summary>
    private readonly WeltaZo.Integration.DataObjects.Management.UpgAccountProperties accountProperties;

    public ZplLabelBuilder(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
	{
		sourceShipment = shipment;
		sourcePackage = package;
		WeltaZo.Integration.DataObjects.Management.Account account = at.dD.dK.eA(sourceShipment.ShipmentInfo.ShipmentIdentifier.SiteName).GetAccount(sourceShipment.ShipmentInfo.SiteAccount);
		accountProperties = (account.AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.UpgAccountProperties);
        // Empty lines are removed and blanks are added at the end, so text moves up. For example,
        // a company, an empty contact, one address line and the city line give company, address,
        // city, "", "", "".
        ShipFromLines = PadLinesToSix(new string[]
        {
            shipment.ShipmentInfo.ShipFromAddress.CompanyName,
            shipment.ShipmentInfo.ShipFromAddress.ContactName,
            shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
            shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
            shipment.ShipmentInfo.ShipFromAddress.AddressLine3,
            FormatCityLine(shipment.ShipmentInfo.ShipFromAddress.City, shipment.ShipmentInfo.ShipFromAddress.State, shipment.ShipmentInfo.ShipFromAddress.PostalCode)
        });

        // The padding goes at the front, so the text sits in the lower lines just above the city
        // line. For example, a company and one address line give "", "", company, address.
        ShipToLines = PadLinesToFour(new string[]
        {
            shipment.ShipmentInfo.ShipToAddress.CompanyName,
            shipment.ShipmentInfo.ShipToAddress.ContactName,
            shipment.ShipmentInfo.ShipToAddress.AddressLine1,
            shipment.ShipmentInfo.ShipToAddress.AddressLine2,
            shipment.ShipmentInfo.ShipToAddress.AddressLine3
        });

        // Kept apart from the ship-to lines because BuildZpl prints it in a larger font.
        ShipToCityLine = FormatCityLine(shipment.ShipmentInfo.ShipToAddress.City, shipment.ShipmentInfo.ShipToAddress.State, shipment.ShipmentInfo.ShipToAddress.PostalCode);
		ShipToCountry = shipment.ShipmentInfo.ShipToAddress.CountryName;
		RouteCode = shipment.ShipmentInfo.ShipResult.RouteCode;
		// The tracking number always comes from package 1, whatever package this label is for.
		TrackingNumber = shipment.GetPackage(1).ShipResult.TrackingNumber;
		// Each reference found is inserted at the front, and the shipper reference goes in last.
		// With both references set, the list reads "SH s", "CO c", "", "", and Take(2) keeps the
		// two references. With only the consignee set it keeps "CO c", "". With neither it keeps
		// two blanks.
		System.Collections.Generic.List<System.String> list = 
            new System.Collections.Generic.List<System.String>
            {
                System.String.Empty, System.String.Empty
            };

        System.String text = App.Shipping.Support.ShipmentHelpers.GetFieldValue(sourceShipment.ShipmentInfo, sourcePackage, accountProperties.ConsigneeReferenceField);
		if (!System.String.IsNullOrWhiteSpace(text))
		{
            ConsigneeReference = text;
            list.Insert(0, "CO " + text);
		}

        System.String text2 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(sourceShipment.ShipmentInfo, sourcePackage, accountProperties.ShipperReferenceField);
		if (!System.String.IsNullOrWhiteSpace(text2))
		{
			ShipperReference = text2;
			list.Insert(0, "SH " + text2);
		}
        ReferenceLines = System.Linq.Enumerable.ToArray<System.String>(System.Linq.Enumerable.Take<System.String>(list, 2));
	}

    /// <summary>
    /// Each ^FO gives the x,y origin in dots, and ^A0N or ^ADN sets the font height and width.
    /// ^GB760,0,4 draws a horizontal rule 4 dots thick. ^BY3,2.0 with ^BCN,100,N,N,N prints a Code
    /// 128 barcode 100 dots high with no printed text line. The fixed indexes need the array
    /// lengths set in the constructor.
    /// </summary>
    public System.String BuildZpl()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		stringBuilder.Append("^XA");
		stringBuilder.AppendFormat("^FO040,030^A0N,24,24^FD{0}^FS", (object)ShipFromLines[0]);
		stringBuilder.AppendFormat("^FO040,055^A0N,24,24^FD{0}^FS", (object)ShipFromLines[1]);
		stringBuilder.AppendFormat("^FO040,080^A0N,24,24^FD{0}^FS", (object)ShipFromLines[2]);
		stringBuilder.AppendFormat("^FO040,105^A0N,24,24^FD{0}^FS", (object)ShipFromLines[3]);
		stringBuilder.AppendFormat("^FO040,130^A0N,24,24^FD{0}^FS", (object)ShipFromLines[4]);
		stringBuilder.AppendFormat("^FO040,155^A0N,24,24^FD{0}^FS", (object)ShipFromLines[5]);
		// "SHIP" and "TO:" are stacked at x 40, to the left of the ship-to block, which starts at
		// x 135.
		stringBuilder.Append("^FO040,248^A0N,38,36^FDSHIP^FS");
		stringBuilder.Append("^FO040,283^A0N,38,36^FDTO:^FS");
		stringBuilder.AppendFormat("^FO135,218^A0N,30,30^FD{0}^FS", (object)ShipToLines[0]);
		stringBuilder.AppendFormat("^FO135,248^A0N,30,30^FD{0}^FS", (object)ShipToLines[1]);
		stringBuilder.AppendFormat("^FO135,278^A0N,30,30^FD{0}^FS", (object)ShipToLines[2]);
		stringBuilder.AppendFormat("^FO135,308^A0N,30,30^FD{0}^FS", (object)ShipToLines[3]);
		stringBuilder.AppendFormat("^FO135,338^A0N,46,44^FD{0}^FS", (object)ShipToCityLine);
		stringBuilder.AppendFormat("^FO135,380^A0N,46,44^FD{0}^FS", (object)ShipToCountry);
		stringBuilder.Append("^FO030,440^GB760,0,4^FS");
		// The route code is printed large between the two rules at y 440 and y 560.
		stringBuilder.AppendFormat("^FO300,470^A0N,72,72^FD{0}^FS", (object)RouteCode);
		stringBuilder.Append("^FO030,560^GB760,0,4^FS");
		stringBuilder.AppendFormat("^FO135,575^ADN,26,14^FDPRO # {0}^FS", (object)TrackingNumber);
		stringBuilder.AppendFormat("^FO135,610^BY3,2.0^BCN,100,N,N,N^FD{0}^FS", (object)TrackingNumber);
		stringBuilder.Append("^FO030,745^GB760,0,4^FS");
		stringBuilder.AppendFormat("^FO040,760^ADN,26,14^FD{0}^FS", (object)ReferenceLines[0]);
		stringBuilder.AppendFormat("^FO040,790^ADN,26,14^FD{0}^FS", (object)ReferenceLines[1]);
		// When no shipper reference was found the field is null, and AppendFormat writes it as
		// empty data.
		stringBuilder.AppendFormat("^FO135,830^BY3,2.0^BCN,100,N,N,N^FD{0}^FS", (object)ShipperReference);
		stringBuilder.AppendFormat("^FO200,950^A0N,16,16^FD{0}^FS", (object)ShipperReference);
		// Each LabelRef getter looks up its field value again here.
		stringBuilder.AppendFormat("^FO040,1050^ADN,26,14^FD{0}^FS", (object)LabelRef1);
		stringBuilder.AppendFormat("^FO040,1080^ADN,26,14^FD{0}^FS", (object)LabelRef2);
		stringBuilder.AppendFormat("^FO040,1110^ADN,26,14^FD{0}^FS", (object)LabelRef3);
		stringBuilder.Append("^XZ");
		return stringBuilder.ToString();
	}

    /// <summary>
    /// For example, "Springfield", "IL", "62701" gives "Springfield, IL 62701". Null parts print as
    /// empty, so the result is never empty and always survives the padding filters.
    /// </summary>
    protected System.String FormatCityLine(System.String city, System.String state, System.String zip)
	{
		return System.String.Format("{0}, {1} {2}", city, state, zip);
	}

    /// <summary>
    /// Null input gives six blanks. Only null or empty strings are dropped, so whitespace-only
    /// lines stay. More than six lines are not cut.
    /// </summary>
    protected System.String[] PadLinesToSix(params System.String[] values)
	{
		System.Collections.Generic.List<System.String> list = new System.Collections.Generic.List<System.String>();
		if (values != null)
		{
			list = System.Linq.Enumerable.ToList<System.String>(values);
		}
		System.Collections.Generic.List<System.String> list2 = System.Linq.Enumerable.ToList<System.String>(
            System.Linq.Enumerable.Where<System.String>(list, 
                (System.String x) => !System.String.IsNullOrEmpty(x)));

		int num = 6 - list2.Count;
		if (num > 0)
		{
			for (int i = 0; i < num; i++)
			{
				list2.Add(System.String.Empty);
			}
		}
		return list2.ToArray();
	}

    /// <summary>
    /// With all five ship-to inputs filled the array has five entries, and BuildZpl prints the
    /// first four.
    /// </summary>
    protected System.String[] PadLinesToFour(params System.String[] values)
	{
		System.Collections.Generic.List<System.String> list = new System.Collections.Generic.List<System.String>();
		if (values != null)
		{
			list = System.Linq.Enumerable.ToList<System.String>(values);
		}
		System.Collections.Generic.List<System.String> list2 = System.Linq.Enumerable.ToList<System.String>(System.Linq.Enumerable.Where<System.String>(list, 
            (System.String x) => !System.String.IsNullOrEmpty(x)));

		int num = 4 - list2.Count;
		if (num > 0)
		{
			for (int i = 0; i < num; i++)
			{
				list2.Insert(0, System.String.Empty);
			}
		}
		return list2.ToArray();
	}

	protected System.String[] ShipFromLines
	{
		get
		{
			return shipFromLines;
		}
        set
        {
            shipFromLines = value;
        }
	}

	protected System.String[] ShipToLines
	{
		get
		{
			return shipToLines;
		}
        set
        {
            shipToLines = value;
        }
	}

	protected System.String ShipToCityLine
	{
		get
		{
			return shipToCityLine;
		}
        set
        {
            shipToCityLine = value;
        }
	}

	protected System.String ShipToCountry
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

	protected System.String RouteCode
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

	protected System.String TrackingNumber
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

	protected System.String ShipperReference
	{
		get
		{
			return shipperReference;
		}
        set
        {
            shipperReference = value;
        }
	}

	protected System.String ConsigneeReference
	{
		get
		{
			return consigneeReference;
		}
        set
        {
            consigneeReference = value;
        }
	}

	protected System.String[] ReferenceLines
	{
		get
		{
			return referenceLines;
		}
        set
        {
            referenceLines = value;
        }
	}

	/// <summary>
	/// Returns an empty string unless properties exist, a field is configured and it has a value.
	/// The result is the label text plus the upper-cased value; for example, text "PO" and value
	/// "ab12" give "PO AB12".
	/// </summary>
	protected System.String LabelRef1
	{
		get
		{
			if (accountProperties != null && !System.String.IsNullOrEmpty(accountProperties.LabelRef1Field))
			{
				System.String text = App.Shipping.Support.ShipmentHelpers.GetFieldValue(sourceShipment.ShipmentInfo, sourcePackage, accountProperties.LabelRef1Field);
				if (!System.String.IsNullOrEmpty(text))
				{
					return System.String.Format("{0} {1}", accountProperties.LabelRef1Text, text.ToUpper());
				}
			}
			return System.String.Empty;
		}
	}

	/// <summary>
	/// Same rule as LabelRef1, using the second field and its text.
	/// </summary>
	protected System.String LabelRef2
	{
		get
		{
			if (accountProperties != null && !System.String.IsNullOrEmpty(accountProperties.LabelRef2Field))
			{
				System.String text = App.Shipping.Support.ShipmentHelpers.GetFieldValue(sourceShipment.ShipmentInfo, sourcePackage, accountProperties.LabelRef2Field);
				if (!System.String.IsNullOrEmpty(text))
				{
					return System.String.Format("{0} {1}", accountProperties.LabelRef2Text, text.ToUpper());
				}
			}
			return System.String.Empty;
		}
	}

	/// <summary>
	/// Same rule as LabelRef1, using the third field and its text.
	/// </summary>
	protected System.String LabelRef3
	{
		get
		{
			if (accountProperties != null && !System.String.IsNullOrEmpty(accountProperties.LabelRef3Field))
			{
				System.String text = App.Shipping.Support.ShipmentHelpers.GetFieldValue(sourceShipment.ShipmentInfo, sourcePackage, accountProperties.LabelRef3Field);
				if (!System.String.IsNullOrEmpty(text))
				{
					return System.String.Format("{0} {1}", accountProperties.LabelRef3Text, text.ToUpper());
				}
			}
			return System.String.Empty;
		}
	}
}
