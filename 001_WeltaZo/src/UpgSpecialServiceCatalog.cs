/// <summary>
/// Shipping service with its carrier abbreviation fixed to "UPG". It lists the special services
/// that shipments on this carrier always get and resolves them by name through the base class. It
/// also holds the special-service name constants and two static helpers that turn free-text units
/// of measure into three-letter codes.
/// </summary>
internal class UpgSpecialServiceCatalog : at.ShippingService
{
	/// <summary>
	/// Each read returns a new two-element array. Hazmat is left out because UpgShipmentProcess
	/// adds it only for flagged freight.
	/// </summary>
	public System.Collections.Generic.IEnumerable<System.String> SpecialServiceNames
	{
		get
		{
			return new System.String[]
			{
                ServiceNames.FuelSurchargeName,
				ServiceNames.AdditionalFeesName
			};
		}
	}
    /// <summary>
    /// Both constructors pass "UPG" as the carrier abbreviation; this one takes the code from a
    /// SiteService, which must not be null.
    /// </summary>
    public UpgSpecialServiceCatalog(System.String siteName, WeltaZo.Integration.DataObjects.Shipping.SiteService service)
		: base(siteName, "UPG", service.SiteServiceCode)
	{
	}
	public UpgSpecialServiceCatalog(System.String siteName, System.String siteServiceCode) : base(siteName, "UPG", siteServiceCode)
	{
	}
	/// <summary>
	/// Uses only the first character after trimming, and the match is case-sensitive. For example,
	/// "Pallet" gives "PLT", "Crate" gives "CBY", "pallet" gives "OTH", and null or blank gives
	/// "OTH".
	/// </summary>
	public static System.String GetUnitCodeByPrefix(System.String unitOfMeasure)
	{
		if (!System.String.IsNullOrWhiteSpace(unitOfMeasure))
		{
			System.String text = unitOfMeasure.Trim();
			if (text.StartsWith("P"))
			{
				return "PLT";
			}
			if (text.StartsWith("S"))
			{
				return "SKD";
			}
			if (text.StartsWith("L"))
			{
				return "LOO";
			}
			if (text.StartsWith("C"))
			{
				return "CBY";
			}
			if (text.StartsWith("T"))
			{
				return "TOT";
			}
		}
		return "OTH";
	}

    /// <summary>
    /// Trims and upper-cases first, so " pallets " becomes "PALLETS" and maps to "PLT". A code, its
    /// singular or its plural all map to the same code.
    /// </summary>
    public static System.String GetUnitOfMeasureCode(System.String unitOfMeasure)
    {
        if (!System.String.IsNullOrWhiteSpace(unitOfMeasure))
        {
            switch (unitOfMeasure.Trim().ToUpper())
            {
             case "BAG":
             case "BAGS":
              return "BAG";
             case "BAL":
             case "BALE":
             case "BALES":
              return "BAL";
             case "BAR":
             case "BARREL":
             case "BARRELS":
              return "BAR";
             case "BDL":
             case "BUNDLE":
             case "BUNDLES":
              return "BDL";
             case "BIN":
             case "BINS":
              return "BIN";
             case "BOX":
             case "BOXES":
              return "BOX";
             case "BSK":
             case "BASKET":
             case "BASKETS":
              return "BSK";
             case "BUN":
             case "BUNCH":
             case "BUNCHES":
              return "BUN";
             case "CAB":
             case "CABINET":
             case "CABINETS":
              return "CAB";
             case "CAN":
             case "CANS":
              return "CAN";
             case "CAR":
             case "CARRIER":
             case "CARRIERS":
              return "CAR";
             case "CAS":
             case "CASE":
             case "CASES":
              return "CAS";
             case "CBY":
             case "CARBOY":
             case "CARBOYS":
              return "CBY";
             case "CON":
             case "CONTAINER":
             case "CONTAINERS":
              return "CON";
             case "CRT":
             case "CRATE":
             case "CRATES":
              return "CRT";
             case "CSK":
             case "CASK":
             case "CASKS":
              return "CSK";
             case "CTN":
             case "CARTON":
             case "CARTONS":
              return "CTN";
             case "CYL":
             case "CYLINDER":
             case "CYLINDERS":
              return "CYL";
             case "DRM":
             case "DRUM":
             case "DRUMS":
              return "DRM";
             case "LOO":
             case "LOOSE":
             case "LOOSES":
              return "LOO";
             case "OTH":
             case "OTHER":
             case "OTHERS":
              return "OTH";
             case "PAL":
             case "PAIL":
             case "PAILS":
              return "PAL";
             case "PCS":
             case "PIECE":
             case "PIECES":
              return "PCS";
             case "PKG":
             case "PACKAGE":
             case "PACKAGES":
              return "PKG";
             case "PLN":
             case "PIPELINE":
             case "PIPELINES":
             // Trim removes only outer spaces, so the inner space in "PIPE LINE" has to match as
             // written.
             case "PIPE LINE":
             case "PIPE LINES":
              return "PLN";
             case "PLT":
             case "PALLET":
             case "PALLETS":
              return "PLT";
             case "RCK":
             case "RACK":
             case "RACKS":
              return "RCK";
             case "REL":
             case "REEL":
             case "REELS":
              return "REL";
             case "ROL":
             case "ROLL":
             case "ROLLS":
              return "ROL";
             case "SKD":
             case "SKID":
             case "SKIDS":
              return "SKD";
             case "SPL":
             case "SPOOL":
             case "SPOOLS":
              return "SPL";
             default:
              // Unknown text falls back to "PCS", while blank input also gives "PCS" below;
              // GetUnitCodeByPrefix falls back to "OTH" instead.
              return "PCS";
            }
        }
        return "PCS";
    }

    /// <summary>
    /// These names are compared with the shipment's special services and passed to the catalog
    /// lookup, so they must match those names exactly.
    /// </summary>
    internal class ServiceNames
    {
        public static System.String FuelSurchargeName = "Fuel Surcharge";

        public static System.String AdditionalFeesName = "Additional Fees and Charges";

        public static System.String HazmatName = "Hazardous Materials";
    }
}
