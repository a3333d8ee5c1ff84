/*
 * Builds one carrier transaction request and holds the shared helpers its subclasses use. The
 * constructor fixes the order of work: it takes a transaction number from cUl.cUm, creates the
 * node named for the transaction type, and writes the number, meter number and Open Ship fields.
 * It then stores the shipment, package and server info, creates the site API object and the
 * special-service lookup, and calls the abstract czX last so the subclass can append its own
 * fields. The many protected helpers turn selected special services and export data into code
 * strings or small value structs, and every field ends up in the last cUe overload, which writes
 * it to the node.
 */
namespace cyZ
{
	using System;
	using System.Collections.Generic;
	using System.Configuration;
	using System.Linq;
	using System.Text;
	using System.Text.RegularExpressions;
	using WeltaZo.Integration.DataObjects;
	using WeltaZo.Integration.DataObjects.Shipping;
	using WeltaZo.Integration.Resources;
	using crw = Fz.MM;
	using at = ASb.at;

	/// <summary>
	/// The superclass for all FedEx transaction types.
	/// </summary>
	internal abstract class cSc : cUB
	{
		#region Data Members

		/// <summary>
		/// Transaction number, which is incremented sequentially for each transaction instance.
		/// </summary>
		private int transactionNumber;

		#region readonly Attributes

		/// <summary>
		/// The Transaction item.
		/// </summary>
		protected readonly cUi hn;

		/// <summary>
		/// The FedEx API configured for the shipment site.
		/// </summary>
		protected readonly crw.cto bDK;

		/// <summary>
		/// Shipment details of the transaction.
		/// </summary>
		protected readonly Shipment gz;

		/// <summary>
		/// Package details of the transaction.
		/// </summary>
		protected readonly Package gA;

		/// <summary>
		/// The FedEx server info that is read from the web.config file.
		/// </summary>
		protected readonly cRE cuE;

		/// <summary>
		/// The Special Service Object.
		/// </summary>
		protected readonly App.Shipping.Support.ShipmentReferenceLookup cuH;

		#endregion readonly Attributes

		#endregion Data Members

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="cSc"/> class.
		/// </summary>
		/// <param name="transactionType">Transaction type.</param>
		/// <param name="openShipFlags">The Open Ship flags.</param>
		/// <param name="openShipIndex">The Open Ship index.</param>
		/// <param name="serverInfo">Server information.</param>
		/// <param name="meterNumber">The system-generated meter number for your test account.</param>
		/// <param name="shipment">Shipment information.</param>
		/// <param name="package">Package information.</param>
		public cSc(string transactionType, string openShipFlags, string openShipIndex, cRE serverInfo, int meterNumber, Shipment shipment, Package package) :
			this(transactionType, openShipFlags, openShipIndex, serverInfo, meterNumber.ToString(), true, shipment, package)
		{
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="cSc"/> class.
		/// </summary>
		/// <param name="transactionType">Transaction type.</param>
		/// <param name="openShipFlags">The Open Ship flags.</param>
		/// <param name="openShipIndex">The Open Ship index.</param>
		/// <param name="serverInfo">Server information.</param>
		/// <param name="meterNumber">The system-generated meter number for your test account.</param>
		/// <param name="doPreShipValidation">if set to <c>true</c> [do pre ship validation]. Default value is <c>true</c>, otherwise use V13.</param>
		/// <param name="shipment">Shipment information.</param>
		/// <param name="package">Package information.</param>
		public cSc(string transactionType, string openShipFlags, string openShipIndex, cRE serverInfo, string meterNumber, bool doPreShipValidation, Shipment shipment, Package package)
		{
			// establish the transaction number
			this.bBg = cUl.cUm();

			// create the node
			this.hn = new cUi(transactionType);

			// add the general attributes for the request
			this.cUe(cAk.bAz, this.bBg.ToString());

			// add common attributes for each transaction
			this.cUe(cAk.cCM, meterNumber, true);         // Meter number
			// Like the meter number line above it, this passes ignoreEmptyValue as true, so a null
			// or empty Open Ship flag or index adds nothing to the node; the transaction number is
			// written without that flag.
			this.cUe(cAk.cCW, openShipFlags, true);        // Open Ship format

			this.cUe(cAk.cCX, openShipIndex, true);        // Open Ship Index Number

			cuE = serverInfo;
			// gz has to be set before the site API object is built a few lines below, because that
			// call reads the site name and requested service through gC, which only returns this
			// field; moving these assignments later would make that call dereference null.
			gz = shipment;
			gA = package;

			// instantiate the configured API for the site
			bDK = new crw.cto(this.gC.ShipmentIdentifier.SiteName, this.gC.RequestedService.Item as SiteService);
			// Every special-service helper below reads this lookup through cuJ, so it must exist
			// before czX runs at the end of the constructor.
			cuH = new App.Shipping.Support.ShipmentReferenceLookup(shipment, package);
			// The field is written only when the caller asks for validation, ig.ky is true and
			// ig.bTA is false; the int meter-number constructor always passes true here. The char
			// overload turns 'Y' into the string "Y" before it reaches the node.
			if (doPreShipValidation && bDK.ky && !bDK.bTA)
			{
				//-------------------------------------------------------
				// DSFedEx v5.x
				// enable pre-ship validation if ProductionAPI == true and is also International
				this.cUe(cAk.cBZ, 'Y');
				//-------------------------------------------------------
			}
			// czX runs as a virtual call from the base constructor, so the subclass override sees
			// every field set above, but its own constructor body has not run yet; fields it
			// assigns there are still at their defaults inside czX.
			this.czX();
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets the Shipment details.
		/// </summary>
		protected Shipment gC
		{
			// Read-only access to the shipment stored by the constructor; the helpers use this
			// property rather than the field.
			get { return this.gz; }
		}

		/// <summary>
		/// Gets the Package details.
		/// </summary>
		protected Package gE
		{
			get { return this.gA; }
		}

		/// <summary>
		/// Gets the configured site API.
		/// </summary>
		protected crw.cto ig
		{
			get { return bDK; }
		}

		/// <summary>
		/// Gets the Service Commitment.
		/// </summary>
		protected string kw
		{
			// Gives "1P" only when ig.ky is true, ig.kw equals "01" ignoring case, and the
			// shipment has the "FedEx International Priority Express" service; for example kw "01"
			// without that service, or with ky false, passes "01" through unchanged.
			get
			{
				// check the certification and service type
				if (ig.ky && string.Compare(ig.kw, "01", true) == 0 && cuJ.aS("FedEx International Priority Express"))
				{
					// overwrite the OverNight commitment for [FedEx International Priority Express]
					return "1P";
				}

				// return the service commitment
				return ig.kw;
			}
		}

		/// <summary>
		/// Gets the Special Services object.
		/// </summary>
		protected App.Shipping.Support.ShipmentReferenceLookup cuJ
		{
			get { return this.cuH; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// The template method for generating transaction-specific blocks of XML.
		/// </summary>
		protected abstract void czX();

		/// <summary>
		/// Parses the transaction response.
		/// </summary>
		/// <param name="transactionString">The transaction string.</param>
		public abstract cQW cuM(string transactionString);

		/// <summary>
		/// Returns a string representation of the XML: with the exception of Transaction 65 - Stop PreSchedulePickup, each transaction will begin with the following:
		/// ==BEGIN WrappedString==
		/// &lt;AirWaybillNumber/&gt;
		/// &lt;TrackingMPS/&gt;
		/// &lt;PrintLabelBarcode/&gt;
		/// &lt;FormID/&gt;
		/// ===BEGIN- Inventory Tracking Number===
		/// &lt;InventoryTrackingNumber&gt;&lt;/InventoryTrackingNumber&gt;
		/// ===END- Inventory Tracking Number===
		/// | &lt;ReprintHeader&gt;
		/// |   &lt;Reason&gt;&lt;/Reason&gt;
		/// | &lt;/ReprintHeader&gt;
		/// | &lt;StealthOption&gt;
		/// |   &lt;Indicator&gt;&lt;/Indicator&gt;
		/// | &lt;/StealthOption&gt;
		/// | &lt;CarrierTrackID&gt;&lt;/CarrierTrackID&gt;
		/// | &lt;ShipTime&gt;&lt;/ShipTime&gt;
		/// | &lt;TotalWeight&gt;&lt;/TotalWeight&gt;
		/// | &lt;HomeDelivery&gt;
		/// |   &lt;Type&gt;&lt;/Type&gt;
		/// |   &lt;Date&gt;&lt;/Date&gt;
		/// |   &lt;PhoneNumber&gt;&lt;/PhoneNumber&gt;
		/// |   &lt;Account&gt;&lt;/Account&gt;
		/// |   &lt;Instructions&gt;&lt;/Instructions&gt;
		/// | &lt;/HomeDelivery&gt;
		/// | &lt;GroundAirWayBill&gt;
		/// |   &lt;TrackingID&gt;&lt;/TrackingID&gt;
		/// | &lt;/GroundAirWayBill&gt;
		/// ==END WrappedString==
		/// </summary>
		/// <returns>A string representation of the node, which is named for the transaction type.</returns>
		public override string ToString()
		{
			// return this node's representation
			return this.hn.ToString();
		}

		/// <summary>
		/// Gets the pre-ship validation flag.
		/// </summary>
		protected string cSP()
		{
			// Returns "N" only when ig.ky and ig.bTA are both true; the other three combinations
			// give "Y". The constructor adds its own pre-ship field in a different case, when ky
			// is true and bTA is false.
			if (ig.ky && ig.bTA)
			{
				return "N";
			}
			return "Y";
		}

		/// <summary>
		/// Gets the alocoholic beverage info.
		/// </summary>
		/// <returns>AlocoholicBeverageInfo.</returns>
		protected AlocoholicBeverageInfo cTc()
		{
			// When the alcohol service is not selected, the struct comes back with every field
			// null; callers can tell "no alcohol" by AlcoholFlag being null rather than "N".
			AlocoholicBeverageInfo model = new AlocoholicBeverageInfo();
			if (cuJ.aS("Alcoholic Beverages"))
			{
				var action = cuJ.aU("Alcoholic Beverages");
				model.AlcoholFlag = "Y";
				// The type comes from the first option of the service definition, so at least one
				// option must exist; volume goes through czy.czG while packaging and package count
				// are copied raw.
				model.AlcoholType = action.aA.SpecialServiceOptions[0].Value;
				model.AlcoholPackaging = action.aG;
				model.AlcoholPackages = action.aC;
				model.AlcoholVolume = czy.czG(action.aI);

				// Recipient type and label type are separate services; each is looked up on its
				// own and left null when its lookup returns null.
				var recipientServiceType = cuJ.aU("Alcohol Recipient Type");
				if (recipientServiceType != null)
				{
					model.AlcoholRecipientType = recipientServiceType.aM;
				}

				var labelServiceType = cuJ.aU("Alcohol Label Type");
				if (labelServiceType != null)
				{
					model.AlcoholShipmentLabel = labelServiceType.aM;
				}
			}
			return model;
		}

		/// <summary>
		/// Gets the signature option.
		/// </summary>
		protected string cTd()
		{
			if (cuJ.aS("Signature Required"))
			{
				switch (cuJ.aU("Signature Required").aA.SpecialServiceOptions[0].Value.ToUpper())
				{
					case "I":
						return "2";
					case "D":
						return "3";
					case "A":
						return "4";
					default:
						return "1";
				}
			}
			// The specific services are checked adult first, then direct, indirect and none, so if
			// several are selected the stronger code is returned.
			if (cuJ.aS("Signature Options Adult Signature Required"))
			{
				return "4";
			}
			if (cuJ.aS("Signature Options Direct Signature Required"))
			{
				return "3";
			}
			if (cuJ.aS("Signature Options Indirect Signature Required"))
			{
				return "2";
			}
			if (cuJ.aS("Signature Options No Signature Required"))
			{
				return "1";
			}
			// An empty string, not null, means no signature service was selected at all.
			return string.Empty;
		}

		/// <summary>
		/// Returns "Y" when pharmacy delivery is selected and an empty string otherwise; the same
		/// "Y" or empty pattern is used by the other one-flag helpers in this class.
		/// </summary>
		protected string cTe()
		{
			if (cuJ.aS("Pharmacy Delivery"))
			{
				return "Y";
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets the broker options.
		/// </summary>
		/// <returns>BrokerOptions.</returns>
		protected BrokerOptions cTy()
		{
			BrokerOptions model = new BrokerOptions();
			if (cuJ.aS("Broker Options"))
			{
				// The service value is a two-character code: "01" sets nothing, "02" marks the
				// non-residential importer, "03" selects a broker and "04" does both. Any other
				// code, like "05", falls out of the switch and leaves both fields null.
				switch (cuJ.aU("Broker Options").aM)
				{
					case "01":
						break;
					case "02":
						model.NonResidentialImporter = "Y";
						break;
					case "03":
						model.BrokerSelect = "Y";
						break;
					case "04":
						model.BrokerSelect = "Y";
						model.NonResidentialImporter = "Y";
						break;
				}
			}
			return model;
		}

		/// <summary>
		/// Gets the returns clearance info.
		/// </summary>
		/// <returns>ReturnsClearanceInfo.</returns>
		protected ReturnsClearanceInfo cTz()
		{
			// Returns an all-null struct unless "Returns Clearance" is selected; then the outbound
			// tracking number comes from aG and the outbound ship date is formatted by czy.czB
			// from aI.
			ReturnsClearanceInfo model = new ReturnsClearanceInfo();
			if (cuJ.aS("Returns Clearance"))
			{
				var action = cuJ.aU("Returns Clearance");
				model.ReturnsClearanceFlag = "Y";
				model.AssociatedOutboundTrackingNumber = action.aG;
				model.AssociatedOutboundShipDate = czy.czB(action.aI);
			}
			return model;
		}

		/// <summary>
		/// "Y" when a third-party consignee service is selected, empty otherwise.
		/// </summary>
		protected string cTA()
		{
			if (cuJ.aS("Third Party Consignee"))
			{
				return "Y";
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets the commercial invoice info.
		/// </summary>
		/// <returns>CommercialInvoiceInfo.</returns>
		protected CommercialInvoiceInfo cTB()
		{
			// initialize the model
			var model = new CommercialInvoiceInfo();

			// appends Commercial Invoice Export details
			if (this.ky)
			{
				// appends Commercial Invoice Export details

				// default values
				model.CommercialInvoicePrintAndUploadFlag = "N";

				// pass the additional export information from Shipment Export
				if (this.gC.ShipmentExport != null)
				{
					// default values
					model.CommercialInvoicePrintAndUploadFlag = "N";

					// apply data from the Commercial Invoice
					if (this.gC.ShipmentExport.CommercialInvoice != null)
					{
						// CommercialInvoice data
						model.CommercialInvoicePrintAndUploadFlag = this.gC.ShipmentExport.CommercialInvoiceFlag ? "Y" : "N";
						// Each charge goes through czy.czD; these lines run only when ky is true,
						// export data exists and a commercial invoice object is present, and
						// otherwise the charges stay null while the print flag stays "N".
						model.CIFreightCharge = czy.czD(this.gC.ShipmentExport.CommercialInvoice.FreightCharge);
						model.CIInsuranceCharge = czy.czD(this.gC.ShipmentExport.CommercialInvoice.InsuranceCharge);
						model.CIOtherCharge = czy.czD(this.gC.ShipmentExport.CommercialInvoice.OtherCharge);
						model.MiscellaneousCharges = czy.czD(this.gC.ShipmentExport.CommercialInvoice.MiscCharge);

						// A null transaction count becomes 0 through GetValueOrDefault, and zero
						// or a negative count is sent as empty; a count of 3 becomes "3".
						var countOfTransactions = this.gC.ShipmentExport.CommercialInvoice.NumberOfTransactions.GetValueOrDefault();
						model.CommercialInvoiceTransactionCount = countOfTransactions > 0 ? countOfTransactions.ToString() : string.Empty;
					}
				}
			}

			// When ky is false, every field of the returned struct is null, including the print
			// flag.
			return model;
		}

		/// <summary>
		/// Gets the commodities items of the package.
		/// </summary>
		/// <returns>The list of commodities.</returns>
		protected List<Commodity> cSQ()
		{
			// An empty list, never null, is returned when the package has no commodity list, so
			// callers can loop over the result without a null check.
			var model = new List<Commodity>();

			// don't proceed if commodities do not exist
			if (this.gE.PackageCommodityList == null) return model;

			// loop through the entries to add them to the commodity list
			foreach (var commodity in this.gE.PackageCommodityList)
			{
				// append commodity info
				Commodity data = new Commodity();
				// The line weight is formatted by czy.czJ from the commodity weight together with
				// its unit of measure, so both must describe the same unit.
				data.CommodityLineItemWeight = czy.czJ(commodity.CommodityWeight, commodity.CommodityUOM);
				data.DescriptionOfContents = commodity.CommodityDesc;
				// Ul is called in its non-optional form, so a country name it cannot resolve
				// throws out of this method rather than giving an empty code.
				data.CountryOfManufacture = this.Ul(commodity.CountryOfManufacture);
				data.ScheduleBExportHarmonizedCode = commodity.HarmonizedCode;
				data.CommodityQuantity = commodity.CommodityQuantity.ToString();
				data.UnitofMeasure = commodity.CommodityUOM;
				data.CommodityLineItemUnitValue = commodity.CommodityValue.ToString();
				data.CommodityLineItemPartNumber = commodity.PartNumber;
				data.ExportLicenseNumber = commodity.LicenseExportNumber;
				// A missing expiration date becomes an empty string; a present one is formatted by
				// czy.czB.
				data.LicenseExpirationDate = !commodity.LicenseExpirationDate.HasValue ? string.Empty : czy.czB(commodity.LicenseExpirationDate.Value);
				data.MarksAndNumbers = commodity.MarksAndNumbers;
				model.Add(data);
			}

			return model;
		}

		/// <summary>
		/// A Country is considered CPR when it is either United States or Canada or Mexico
		/// </summary>
		/// <param name="country"></param>
		/// <returns></returns>
		protected bool cqU(string country)
		{
			// Null or empty input gives false without a lookup; otherwise the name is resolved to
			// an ISO alpha-2 code and only US, MX and CA, compared ignoring case, give true.
			if (!string.IsNullOrEmpty(country))
			{
				var sender = RatingLookups.CountryLookup.ResolveCountry(country);
				if (sender.IsoAlpha2.Equals("US", StringComparison.InvariantCultureIgnoreCase)) return true;
				if (sender.IsoAlpha2.Equals("MX", StringComparison.InvariantCultureIgnoreCase)) return true;
				if (sender.IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase)) return true;
			}

			return false;
		}

		/// <summary>
		/// Formats the address's postal code.
		/// </summary>
		/// <param name="address">The address.</param>
		/// <returns>A formatted postal code string.</returns>
		protected string cej(Address address)
		{
			// A null address or empty postal code gives an empty string. For a country in US
			// jurisdiction every non-digit is removed, so "12345-6789" becomes "123456789"; for
			// other countries the code is returned exactly as stored, spaces included.
			if (address != null && !string.IsNullOrEmpty(address.PostalCode))
			{
				if (!string.IsNullOrEmpty(address.CountryName) && RatingLookups.CountryLookup.IsUsJurisdiction(address.CountryName))
				{
					// strip-out all non-digit values (the law of the land: 5 digits or 11 (xxxxx-xxxx))
					return Regex.Replace(address.PostalCode, @"[^\d]", string.Empty);
				}

				// otherwise return the value
				return address.PostalCode;
			}

			// default null value
			return string.Empty;
		}

		/// <summary>
		/// Gets the Hazardous Materials Info.
		/// </summary>
		/// <returns>HazardousMaterialsInfo.</returns>
		protected HazardousMaterialsInfo cSR()
		{
			// initialize the model
			var model = new HazardousMaterialsInfo { Items = new List<HazardousMaterialsItem>() };

			// only proceed if the Hazardous Material special service is selected and hazardous materials data has been specified.
			if (this.cuJ.aS("Hazardous Materials"))
			{
				// don't proceed if commodities do not exist
				if (this.gE.PackageHazmatList == null || this.gE.PackageHazmatList.Length == 0) return model;

				// The hazmat list is known to be non-empty here because of the early return just
				// above, which hands back a model with an empty Items list and every flag null.
				if (this.cSS())
				{
					//if there is a container with a regulation indicator of ORM-D, the hazmat flag should be N and regulation indicator in Description of Goods block should be ORM-D
					model.DangerousGoodsHazMatFlag = "N";
					// With any ORM-D entry in the package, the flag becomes "N", the regulation
					// indicator "O" and the count "0", whatever the number of entries.
					model.DangerousGoodsRegulationIndicator = "O";
					model.DangerousGoodsCommodityCount = "0"; // this value is required by Fedex and will nullify the hazmat package data
				}
				else
				{
					model.DangerousGoodsHazMatFlag = "Y";
					// Without ORM-D, the commodity count is the length of the hazmat list; three
					// entries give "3".
					int commodityCount = this.gE.PackageHazmatList.Length;
					model.DangerousGoodsCommodityCount = commodityCount.ToString();
				}

				// only ReportCode = 040 and FormPrinterType = 2 are used
				model.ReportCode = "040";
				// Report code and printer type are fixed for every hazmat request built here.
				model.DGFormPrinterType = "02";
				model.DGHazmatFormPrintFlag = "Y";

				// This runs after the ORM-D decision on purpose: the small quantity exception
				// forces the flag back to "N" even when the non-ORM-D branch set it to "Y".
				if (this.cuJ.aS("Hazardous Small Quantity Exception"))
				{
					model.SmallQuantityException = "1";
					model.DangerousGoodsHazMatFlag = "N";
				}

				// loop through the entries to add them to the commodity list
				foreach (var hazmatItem in this.gE.PackageHazmatList)
				{
					// create dangerous goods item
					var dgItem = new HazardousMaterialsItem();
					// dGH keeps only the first run of digits, so "UN1845" becomes "1845"; a value
					// with no digits gives an empty string.
					dgItem.DangerousGoodsUNNumber = new dGH(hazmatItem.UNIDNumber).dGL;
					// Quantity is turned into a string first and then passed through czy.czD.
					dgItem.DangerousGoodsQuantity = czy.czD(hazmatItem.Quantity.ToString());
					dgItem.DangerousGoodsUnitofMeasure = hazmatItem.UnitOfMeasure;
					dgItem.DangerousGoodsEmergencyPhone = czy.czM(hazmatItem.EmergencyPhone);
					dgItem.DangerousGoodsPackingGroup = hazmatItem.PackingGroup;
					dgItem.DangerousGoodsClass = hazmatItem.ClassDivisionNumber;
					dgItem.DangerousGoodsSubsidiaryRisk = hazmatItem.SubriskClass;
					dgItem.DangerousGoodsProperShippingName = hazmatItem.ProperShippingName;
					dgItem.TypeDOTLabelsRequiredLtdQtyOr = hazmatItem.LabelsRequired;
					// When packaging type is empty and the UN id contains "8000", a single space
					// is sent instead of the empty value; in every other case the packaging type
					// is copied as is, even when empty.
					dgItem.HazmatPackageQuantityAndType = string.IsNullOrEmpty(hazmatItem.PackagingType) && hazmatItem.UNIDNumber.Contains("8000") ? " " : hazmatItem.PackagingType;
					dgItem.DangerousGoodsTechnicalName = hazmatItem.TechnicalName;
					dgItem.DangerousGoodsAllPackedInOneFlag = czy.czN(hazmatItem.AllPackedInOneFlag);

					// add to the list
					model.Items.Add(dgItem);
				}
			}
			// Items are added in the order of the package's hazmat list, one per entry.
			return model;
		}

		/// <summary>
		/// Checks whether any hazmat entry of the package has the ORM-D regulation indicator.
		/// </summary>
		protected bool cSS()
		{
			// A null or empty hazmat list gives false; otherwise the loop stops at the first entry
			// whose regulation indicator is set and equals ORMD.
			if (this.gE.PackageHazmatList == null || this.gE.PackageHazmatList.Length == 0) return false;

			foreach (var hazmatItem in this.gE.PackageHazmatList)
			{
				if (hazmatItem.RegulationIndicator.HasValue && hazmatItem.RegulationIndicator.Value == RegulationIndicator.ORMD)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Gets the LTL declared value info.
		/// </summary>
		/// <returns>LtlDeclaredValueInfo.</returns>
		protected LtlDeclaredValueInfo cST()
		{
			// Returns an all-null struct unless "LTL Declared Value" is selected; both amounts go
			// through czy.czD, while article type and units are copied raw.
			LtlDeclaredValueInfo model = new LtlDeclaredValueInfo();
			if (cuJ.aS("LTL Declared Value"))
			{
				var action = cuJ.aU("LTL Declared Value");
				model.ArticleType = action.aM;
				model.DeclaredValueAmount = czy.czD(action.aC);
				model.DeclaredValueUnits = action.aG;
				model.ExcessLiabilityAmount = czy.czD(action.aI);
			}
			return model;
		}

		/// <summary>
		/// Gets the dangerous goods info.
		/// </summary>
		/// <returns>DangerousGoodsInfo.</returns>
		protected DangerousGoodsInfo cSU()
		{
			// initialize the model
			var model = new DangerousGoodsInfo { Items = new List<DangerousGoodsItem>() };

			// adding to DangerousGoodsItem Block when choosing ORM-D special service
			if (this.cuJ.aS("ORM-D Indicator"))
			{
				// Selecting "ORM-D Indicator" adds one placeholder item with only a shipping name.
				// If a dangerous-goods service is also selected, that item stays first in Items
				// and the regulation indicator is set again further down.
				model.DangerousGoodsRegulationIndicator = "O";
				var dgItem = new DangerousGoodsItem();
				dgItem.DangerousGoodsProperShippingName =  "Consumer Commodity";
				model.Items.Add(dgItem);
			}
			
			// only proceed if the Hazardous Material special service is selected and hazardous materials data has been specified.
			if (this.cuJ.aS("Accessible Dangerous Goods") || this.cuJ.aS("Inaccessible Dangerous Goods"))
			{
                // don't proceed if commodities do not exist
                if (this.gE.PackageHazmatList == null || this.gE.PackageHazmatList.Length == 0) return model;

                // The early return just above hands back the model as built so far, possibly
                // holding only the ORM-D placeholder, when the dangerous-goods service is selected
                // but the package has no hazmat entries.
                bool isExist_OBD = this.cSS();

                // Any ORM-D entry turns the shipment-level flag to "N" and the regulation
                // indicator to "O"; otherwise they are "Y" and "I".
                model.DangerousGoodsHazMatFlag = isExist_OBD ? "N" : "Y";

				// only ReportCode = 040 and FormPrinterType = 2 are used
				model.ReportCode = "040";
				model.DGFormPrinterType = "02";
				model.DGHazmatFormPrintFlag = "Y";
				// Every shipment-level field from here on is taken from the first hazmat entry
				// only; values that differ on later entries are not seen at this level.
				model.DangerousGoodsEmergencyPhone = gE.PackageHazmatList[0].EmergencyPhone;
				model.DangerousGoodsTitleofSignatory = gE.PackageHazmatList[0].AuthorizedContactTitle;
				model.DangerousGoodsAdditionalHandling = gE.PackageHazmatList[0].HandlingInformation;
				model.DangerousGoodsClass = gE.PackageHazmatList[0].ClassDivisionNumber;
				model.DangerousGoodsRegulationIndicator = isExist_OBD ? "O" : "I";
				model.DangerousGoodsNameofSignatory = gE.PackageHazmatList[0].AuthorizedContactName;
				model.DangerousGoodsPlaceofSignatory = gE.PackageHazmatList[0].PlaceOfSignature;
				model.DangerousGoodsConsignmentofOverpacks = gE.PackageHazmatList[0].ConsignOfOverpacks;
				model.DangerousGoodsPackingTypeofOuter = gE.PackageHazmatList[0].OuterContPackingType;
				model.ExceptedPackagesRadioactiveMaterials = gE.PackageHazmatList[0].RAMaterialsIndicator;
				model.DangerousGoodsResponsibleParty = gE.PackageHazmatList[0].ResponsibleParty;
				model.DangerousGoodsInfectiousSubstanceTelephoneNumber = gE.PackageHazmatList[0].InfectiousPhone;
				model.DangerousGoodsA81Indicator = gE.PackageHazmatList[0].A81Flag ? "Y" : "N";
				// The commodity count is the number of hazmat entries and does not include the
				// ORM-D placeholder item.
				int commodityCount = gE.PackageHazmatList.Length;
				model.DangerousGoodsCommodityCount = commodityCount.ToString();
				model.DangerousGoodsAllPackedinOneFlag = gE.PackageHazmatList[0].AllPackedInOneFlag ? "Y" : "N";
				// A null overpack flag counts as "N", and true gives "Y".
				model.DangerousGoodsOverpackFlag = gE.PackageHazmatList[0].OverpackFlag != null ? gE.PackageHazmatList[0].OverpackFlag.Value ? "Y" : "N" : "N";
				if (model.DangerousGoodsOverpackFlag == "Y")
				{
					// The count variable is reused for the number of overpacks;
					// DangerousGoodsCommodityCount was already written above, so it keeps the
					// entry count.
					commodityCount = gE.PackageHazmatList[0].NumberOfOverpacks;
					model.DangerousGoodsNumberofOverpacks = commodityCount.ToString();
				}

				// loop through the entries to add them to the commodity list
				foreach (var hazmatItem in this.gE.PackageHazmatList)
				{
					// create dangerous goods item
					var dgItem = new DangerousGoodsItem();
					dgItem.DangerousGoodsTechnicalName = hazmatItem.TechnicalName;
					dgItem.DangerousGoodsClass = hazmatItem.ClassDivisionNumber;
					dgItem.DangerousGoodsSubsidiaryRisk = hazmatItem.SubriskClass;
					dgItem.DangerousGoodsUNNumber = new dGH(hazmatItem.UNIDNumber).dGL;
					// The full UNID string is kept as the sequence number while the UN number
					// holds only its digits, so "UN3480" gives "UN3480" and "3480".
					dgItem.DangerousGoodsIATASequenceNumber = hazmatItem.UNIDNumber;
					// GetNumberOfUnits does not depend on the current entry, so every item gets
					// the same value.
					dgItem.DangerousGoodsNumberofUnits = this.GetNumberOfUnits();
					dgItem.DangerousGoodsPackingType = string.IsNullOrEmpty(hazmatItem.PackingType) && hazmatItem.UNIDNumber.Contains("8000") ? " " : hazmatItem.PackagingType;
					dgItem.DangerousGoodsQuantity = czy.czD(hazmatItem.Quantity.ToString());
					dgItem.DangerousGoodsUnitofMeasure = hazmatItem.UnitOfMeasure;
					dgItem.DangerousGoodsPackingInstructions = hazmatItem.PackingInstructions;
					dgItem.DangerousGoodsAuthorization = hazmatItem.DGAuthorization;
					dgItem.DGCargoAircraftOnlyFlag = hazmatItem.CargoAircraftOnlyFlag ? "Y" : "N";
					// Packing group is normalized by GetPackingGroup, which blanks it for UNIDs
					// containing "8000".
					dgItem.DangerousGoodsPackingGroup = this.GetPackingGroup(hazmatItem.UNIDNumber, hazmatItem.PackingGroup);
					dgItem.DangerousGoodsReportableQuantityFlag = hazmatItem.ReportableQuantity;
					dgItem.DangerousGoodsProperShippingName = hazmatItem.ProperShippingName;
					// Dimensions are converted with plain ToString, so they follow the current
					// culture's decimal separator.
					dgItem.DangerousGoodsPackageDimLength = hazmatItem.DGPackageLength.ToString();
					dgItem.DangerousGoodsPackageDimWidth = hazmatItem.DGPackageWidth.ToString();
					dgItem.DangerousGoodsPackageDimHeight = hazmatItem.DGPackageHeight.ToString();
					dgItem.DangerousGoodsDimUnits = hazmatItem.DimUnits;
					// A concentration of zero or below is sent as empty rather than "0".
					dgItem.DangerousGoodsPercentageNumber = hazmatItem.ConcentrationPercent <= 0 ? string.Empty : hazmatItem.ConcentrationPercent.ToString();

					// Radioactive fields are filled only for entries with a radionuclide name or a
					// positive activity; other items leave them null.
					if (HasRadioactiveMaterials(hazmatItem))
					{
						// Radioactive Materials Fields
						dgItem.DangerousGoodsTransportIndex = cSY(hazmatItem.TransportIndex);
						dgItem.DangerousGoodsActivity = cSZ(hazmatItem.RAActivity);
						dgItem.DangerousGoodsActivityMeasurement = hazmatItem.RAActivityMeasurement;
						dgItem.DangerousGoodsRadionuclide = hazmatItem.RARadionuclideName;
						dgItem.DangerousGoodsRadioactiveLabelType = hazmatItem.LabelsRequired;
						dgItem.DangerousGoodsPhysicalForm = hazmatItem.PhysicalForm;
						dgItem.DangerousGoodsChemicalFormula = hazmatItem.ChemicalFormFormula;
						dgItem.DangerousGoodsSurfaceReading = hazmatItem.SurfaceReading;
						// Radioactive packaging uses the same rule as the hazmat helper: a single
						// space for an empty packaging type on an "8000" UNID.
						dgItem.DangerousGoodsRadioactivePackaging = string.IsNullOrEmpty(hazmatItem.PackagingType) && hazmatItem.UNIDNumber.Contains("8000") ? " " : hazmatItem.PackagingType;
					}

					// add to the list
					model.Items.Add(dgItem);
				}
			}

			return model;
		}

		/// <summary>
		/// Gets packing group on the basis of the UNID Number and the packing group
		/// </summary>
		private string GetPackingGroup(string unid, string packingGroup)
		{
			// Any UNID containing "8000" gets a single space no matter what the group is.
			// Otherwise the group is trimmed and upper-cased, so " ii " becomes "II"; null or any
			// value other than I, II or III becomes a space.
			if (!string.IsNullOrEmpty(unid) && unid.Contains("8000")) return " ";
			switch ((packingGroup ?? string.Empty).Trim().ToUpper())
			{
				case "I": return "I";
				case "II": return "II";
				case "III": return "III";
				default: return " ";
			}
		}

		private string GetNumberOfUnits()
		{
			// Single-package shipments always get "1"; the lookups below apply only when
			// PackageCountForLabels is above 1.
			if (gC.PackageCountForLabels > 1)
			{
				// if Single Number of Units Service is selected
				if (cuJ.aS("Dangerous Goods Number of Units"))
				{
					// A non-empty aE on the "Dangerous Goods Number of Units" service wins over
					// anything taken from the hazmat entries.
					var action = cuJ.aU("Dangerous Goods Number of Units");
					if (!string.IsNullOrEmpty(action.aE))
					{
						return action.aE;
					}
				}

				// if Number of Units for Multiple Packages is there
				if (gE.PackageHazmatList != null)
				{
					// Takes the entry with the largest DGPackagesInShipment; entries with 2 and 5
					// give "5", while a largest value of 0 or less falls through to "1".
					var dangerousGood = gE.PackageHazmatList.OrderByDescending(x => x.DGPackagesInShipment).FirstOrDefault();
					if (dangerousGood.DGPackagesInShipment > 0)
					{
						return dangerousGood.DGPackagesInShipment.ToString();
					}
				}
			}

			// default is 1
			return "1";
		}

		private bool HasRadioactiveMaterials(PackageHazmat haz)
		{
			// A radionuclide name is enough on its own. Without one, the activity text must parse
			// as a decimal in the current culture and be above zero, so "0" or "abc" give false.
			if (!string.IsNullOrEmpty(haz.RARadionuclideName)) return true;
			decimal activity;
			return decimal.TryParse(haz.RAActivity, out activity) && activity > decimal.Zero;
		}

		protected string cSY(string value)
		{
			// Transport index keeps one decimal place by scaling by 10^1 before rounding.
			return ScaleToInteger(value, 1);
		}

		protected string cSZ(string value)
		{
			// Activity keeps five decimal places by scaling by 10^5 before rounding.
			return ScaleToInteger(value, 5);
		}

		private string ScaleToInteger(string decimalValue, int decimalPlaces)
		{
			// Null or empty input is returned unchanged, and text that does not parse as a double
			// under the current culture gives an empty string.
			if (string.IsNullOrEmpty(decimalValue)) return decimalValue;
			double parsed = 0;
			if (!double.TryParse(decimalValue, out parsed)) return string.Empty;
			double mult = Math.Pow(10, Convert.ToDouble(decimalPlaces));
			var result = parsed * mult;
			// "F0" formats with no decimals, so the scaled value is rounded: "2.46" with one place
			// becomes 24.6, which is sent as "25".
			return result.ToString("F0");
		}

		/// <summary>
		/// Gets the battery type.
		/// </summary>
		/// <returns></returns>
		protected string cTb()
		{
			// Services are checked in a fixed order and the first selected one decides the code
			// from "1" to "4", so selecting two gives the earlier code.
			if (this.cuJ.aS("Section II Lithium Batteries/Cells Ion Packed with Equipment"))
			{
				return "1";
			}
			else if (this.cuJ.aS("Section II Lithium Batteries/Cells Ion Contained in Equipment"))
			{
				return "2";
			}
			else if (this.cuJ.aS("Section II Lithium Batteries/Cells Metal Packed with Equipment"))
			{
				return "3";
			}
			else if (this.cuJ.aS("Section II Lithium Batteries/Cells Metal Contained in Equipment"))
			{
				return "4";
			}

			// Returns null, not an empty string, when no lithium battery service is selected.
			return null;
		}

		/// <summary>
		/// Gets the dry ice info.
		/// </summary>
		/// <returns>DryIceInfo.</returns>
		protected DryIceInfo cTx()
		{
			DryIceInfo model = new DryIceInfo();
			if (cuJ.aS("Dry Ice"))
			{
				var action = cuJ.aU("Dry Ice");
				// A null unit on the service counts as pounds; only "KG", compared ignoring case,
				// skips the conversion.
				decimal weight = new decimal();
				// weight is already in kilograms
				if ((action.aM ?? "LB").Equals("KG", StringComparison.CurrentCultureIgnoreCase))
				{
					// The weight text converts with the current culture; null converts to zero and
					// non-numeric text throws FormatException.
					weight = Convert.ToDecimal(action.aC);
				}
				else
				{
					// Pounds are turned into kilograms by dividing by 2.205, so 11.025 lb gives 5
					// kg before czy.czD formats it.
					weight = Convert.ToDecimal(action.aC) / 2.205M;  //converting weight into kilograms if units are in lbs
				}
				model.DryIceFlag = "Y";
				model.DryIceWeight = czy.czD(weight);
			}
			return model;
		}

		/// <summary>
		/// Gets the B13A Filing info.
		/// </summary>
		/// <returns>B13AFilingInfo.</returns>
		protected B13AFilingInfo cUd()
		{
			B13AFilingInfo model = new B13AFilingInfo();
			// cSC gives the FTSR exemption number when present, otherwise the XTN suffix, and it
			// is empty unless ky is true and export data exists.
			if (!string.IsNullOrEmpty(this.cSC) && this.cSC.Length > 0)
			{
				if (this.cSC.Contains("-"))
				{
					// The value must split on '-' into exactly two parts: "AB-123" gives filing
					// type "AB" and data "123", while "A-B-C" or a value without a dash leaves
					// both fields null.
					string[] objFilingData = this.cSC.Split(new char[] { '-' });
					if (objFilingData.Count() == 2)
					{
						model.FilingType = objFilingData[0];
						model.ExportStatementData = objFilingData[1];
					}
				}
			}
			return model;
		}

		#region IGD ( Ground Services V12 APIs )

		/// <summary>
		/// Gets the IGD broker info.
		/// </summary>
		/// <returns>IGDBrokerInfo.</returns>
		protected IGDBrokerInfo cTY()
		{
			IGDBrokerInfo model = new IGDBrokerInfo();
			// The broker address is always a non-null Address, even when no broker service is
			// selected, so callers can read its fields without a null check.
			model.ThirdPartyBrokerAddress = new Address();
			if (cuJ.aS("FedEx Trade Networks Broker Option"))
			{
				var action = cuJ.aU("FedEx Trade Networks Broker Option");
				model.TradeNetworkBrokerOption = action.aM;
				// If both broker services are selected, the billing options block below runs later
				// and its account number replaces this one.
				model.TradeNetworkBrokerAccountNumber = action.aG;
			}
			if (cuJ.aS("FedEx Trade Networks Billing Options"))
			{
				var action = cuJ.aU("FedEx Trade Networks Billing Options");
				model.TradeNetworkBrokerPaymentType = action.aM;
				model.TradeNetworkBrokerAccountNumber = action.aG;
				// The broker address is copied field by field from the first DutyTaxAndFeesPayor
				// reference address, if there is one.
				var address = cTM(AddressType.DutyTaxAndFeesPayor);
				if (address != null)
				{
					model.ThirdPartyBrokerAddress.ContactName = address.ContactName;
					model.ThirdPartyBrokerAddress.AddressLine1 = address.AddressLine1;
					model.ThirdPartyBrokerAddress.City = address.City;
					model.ThirdPartyBrokerAddress.State = address.State;
					model.ThirdPartyBrokerAddress.PostalCode = address.PostalCode;
					model.ThirdPartyBrokerAddress.PhoneNumber = address.PhoneNumber;
					model.ThirdPartyBrokerAddress.CountryName = address.CountryName;
				}
			}
			return model;
		}

		/// <summary>
		/// Gets the IGD line haul info.
		/// </summary>
		/// <returns>IGDLineHaulInfo.</returns>
		protected IGDLineHaulInfo cTZ()
		{
			// The flag becomes "Y" only when "Linehaul Billing Options" is selected; type and
			// account come from aM and aG of that service.
			IGDLineHaulInfo model = new IGDLineHaulInfo();
			if (cuJ.aS("Linehaul Billing Options"))
			{
				model.LineHaulBillingFlag = "Y";
				var action = cuJ.aU("Linehaul Billing Options");
				model.LineHaulBillingType = action.aM;
				model.LineHaulBillingAccount = action.aG;
			}
			return model;
		}

		/// <summary>
		/// Gets the ATO reference.
		/// </summary>
		/// <param name="referenceValue">The reference value.</param>
		/// <returns>System.String.</returns>
		protected string cUa(string referenceValue)
		{
			// Without an ATO service, or when its aI is null or empty, the method falls back to
			// referenceValue, with null turned into an empty string.
			if (cuJ.aS("Australian Tax Office (ATO)"))
			{
				var action = cuJ.aU("Australian Tax Office (ATO)");
				if (!string.IsNullOrEmpty(action.aI))
				{
					// Spaces are removed and "ARN" is put in front unless the value already starts
					// with it in any case: "12 345" gives "ARN12345" and "arn999" stays "arn999".
					string atoNumb = action.aI.Replace(" ", string.Empty);
					if (!atoNumb.StartsWith("ARN", StringComparison.InvariantCultureIgnoreCase))
					{
						return "ARN" + atoNumb;
					}
					return atoNumb;
				}
			}
			return referenceValue ?? string.Empty;
		}

		/// <summary>
		/// Gets the pay info.
		/// </summary>
		/// <returns>PayInfo.</returns>
		protected PayInfo cUb()
		{
			PayInfo model = new PayInfo();
			// "1" is kept when "Billing Options" is not selected, or when its first option matches
			// no mapping in the branch that runs.
			model.PayTypeCode = "1";        // Sender by default                                   
			if (cuJ.aS("Billing Options"))
			{
				var action = cuJ.aU("Billing Options");
				// The option letter is mapped differently depending on ig.bTA: with it, c gives
				// "2", t gives "3" and r gives "5"; without it, r gives "2" and t gives "3", so
				// "c" stays "1". Each mapping is a separate if, and at most one can match.
				if (ig.bTA)
				{
                    if (action.aA.SpecialServiceOptions[0].Value.ToLower() == "c") // Convert to the pay type code for COLLECT                     
                        model.PayTypeCode = "2";

                    if (action.aA.SpecialServiceOptions[0].Value.ToLower() == "t") // Convert to the pay CODE
                        model.PayTypeCode = "3";

                    if (action.aA.SpecialServiceOptions[0].Value.ToLower() == "r") // Convert to the THIRD_PARTY
                        model.PayTypeCode = "5";
                }
                else
                {
					if (action.aA.SpecialServiceOptions[0].Value.ToLower() == "r") // Convert to the pay type code for RECIPIENT                    
                        model.PayTypeCode = "2";

					if (action.aA.SpecialServiceOptions[0].Value.ToLower() == "t") // Convert to the pay type code for THIRD PARTY                   
                        model.PayTypeCode = "3";

                    var countryCode = action.aI;
					if (!string.IsNullOrEmpty(countryCode))
					{
						// The bill-to country is resolved only in the branch without bTA, and
						// optionally, so a name that cannot be resolved leaves an empty code
						// instead of throwing.
						model.BillToCountryCode = Ul(countryCode, true, false);
					}
				}

				// The payor account is copied from aG in both branches.
				model.PayorAccountNumber = action.aG;
			}
			return model;
		}

		/// <summary>
		/// Gets the insurance.
		/// </summary>
		/// <returns>System.String.</returns>
		protected string cUc()
		{
			if (cuJ.aS("Insurance"))
			{
				var action = cuJ.aU("Insurance");

				// if special service is priced on a per package basis do not amortize
				if (action.aA.SpecialServiceType == SpecialServiceType.PerPackage)
				{
					// return each package insurance value
					return czy.czC(action.aC, gE.PackageIdentifier.PackageNumber, this.gC.PackageCountForLabels);
				}

				return czy.czD(action.aC);
			}
			// Empty when no insurance service is selected.
			return string.Empty;
		}

		/// <summary>
		/// Gets the home delivery info.
		/// </summary>
		/// <returns>HomeDeliveryInfo.</returns>
		protected HomeDeliveryInfo cTW()
		{
			HomeDeliveryInfo model = new HomeDeliveryInfo();

			// Can only use for HomeDelivery API ( Ground Services V12 APIs )
			if (!this.ig.ctI) return model;

			if (cuJ.aS("Date Certain Home Delivery"))
			{
				var action = cuJ.aU("Date Certain Home Delivery");
				// The services are checked in order and later ones overwrite DeliveryType;
				// selecting both date-certain and appointment gives type "3" while the date from
				// the date-certain service stays set.
				model.DeliveryType = "1";
				model.DeliveryDate = czy.czB(action.aG);
				model.DeliveryPhone = action.aI;
			}
			if (cuJ.aS("Evening Home Delivery"))
			{
				model.DeliveryType = "2";
			}
			if (cuJ.aS("Appointment Home Delivery"))
			{
				var action = cuJ.aU("Appointment Home Delivery");
				model.DeliveryType = "3";
				model.DeliveryPhone = action.aI;
			}

			// Instructions are independent of the delivery type and come from the aI of their own
			// service.
			if (cuJ.aS("Home Delivery Instructions"))
			{
				var action = cuJ.aU("Home Delivery Instructions");
				model.DeliveryInstructions = action.aI;
			}
			return model;
		}

		/// <summary>
		/// Gets the label info.
		/// </summary>
		/// <returns>LabelInfo.</returns>
		protected LabelInfo cTX(Shipment shipment)
		{
			LabelInfo model = new LabelInfo();
			// Format code, buffer path and print mode come from crw.crZ helpers; the buffer path
			// is the FullName of the object csq returns for the stored server info.
			model.LabelFormatCode = crw.crZ.cso(shipment);
			model.LabelBufferPath = crw.crZ.csq(cuE).FullName;
			model.LabelPrintMode = crw.crZ.cse(ig, shipment);
			// Only print mode "3" carries the shipment's package total; any other mode leaves
			// PackageTotal null.
			if (model.LabelPrintMode == "3")
			{
				model.PackageTotal = this.gC.PackageCountForLabels.ToString();
			}
			model.AirWaybillLabelIndicator = null;
			return model;
		}
		#endregion IGD  ( Ground Services V12 APIs )

		/// <summary>
		/// Gets electronic trade documents info.
		/// </summary>
		/// <returns></returns>
		protected ElectronicTradeDocumentInfo cuR()
		{
			ElectronicTradeDocumentInfo model = new ElectronicTradeDocumentInfo();
			// special service to pull associated electronic trade documents
			var electronicTradeDocuments = cuJ.FindAll(x => x.ay.StartsWith("Electronic Trade Document", StringComparison.InvariantCultureIgnoreCase));
			if (electronicTradeDocuments != null && electronicTradeDocuments.Count() > 0)
			{
				// With at least one such service, the three fixed values are set; with none, every
				// field stays at its default.
				model.ETDIndicator = "Y"; //if special service present logically this means true
				model.ETDWaitForConfirmation = "Y"; //hard-coded value
				model.ETDDocumentGeneration = "F"; //hard-coded value
				List<string> documentTypes = new List<string> { };
				foreach (var etd in electronicTradeDocuments)
				{
					if (etd.ay.EndsWith("Commercial Invoice", StringComparison.InvariantCultureIgnoreCase))
					{
						// 1-Commercial Invoice
						documentTypes.Add("1");
						model.GenerateCommercialInvoice = true;
					}

					// The certificate of origin branch reads ShipmentExport.IsNAFTA without a null
					// check, so export data must exist whenever that service is selected.
					if (etd.ay.EndsWith("Certificate Of Origin", StringComparison.InvariantCultureIgnoreCase))
					{
						// 2-CertificateOfOrigin
						if (gC.ShipmentExport.IsNAFTA == true)
						{
							// 4-NaftaCertificateOfOrigin
							documentTypes.Add("4");
							model.GenerateNaftaCertificateOfOrigin = true;
						}
						else
						{
							// 2-CertificateOfOrigin
							documentTypes.Add("2");
							model.GenerateCertificateOfOrigin = true;
						}
					}

					// Document codes are added in service order. For example, a commercial invoice
					// plus a certificate of origin on a NAFTA shipment gives types "1" and "4",
					// and ShipmentDocumentationType becomes "YNNNY".
					if (etd.ay.EndsWith("Pro forma Invoice", StringComparison.InvariantCultureIgnoreCase))
					{
						// 3-ProformaInvoice
						documentTypes.Add("3");
						model.GenerateProformaInvoice = true;
					}
				}

				//assigned type of invoice generated
				model.ETDDocumentTypes = documentTypes;
			}

			return model;
		}

		/// <summary>
		/// Gets the ship alert info.
		/// </summary>
		/// <returns>ShipAlertInfo.</returns>
		protected ShipAlertInfo cTf()
		{
			// The blocks below run in a fixed order and each can overwrite the email, language and
			// message set by an earlier one, so when several alert services are selected, the last
			// matching block decides those fields.
			ShipAlertInfo model = new ShipAlertInfo();
			if (cuJ.aS("Ship Alert for Shipper"))
			{
				var action = cuJ.aU("Ship Alert for Shipper");
				// The first option is upper-cased: "S" turns on the ship alert, "B" turns on the
				// ship alert and the delivery notification, and any other value turns on only the
				// delivery notification.
				switch (action.aA.SpecialServiceOptions[0].Value.ToUpper())
				{
					case "S":
						model.ShipperShipAlertFlag = "Y";
						break;
					case "B":
						model.ShipperShipAlertFlag = "Y";
						model.ShipperDeliveryNotificationFlag = "Y";
						break;
					default:
						model.ShipperDeliveryNotificationFlag = "Y";
						break;
				}
				model.SendersEmailAddress = action.aI;
			}
			if (cuJ.aS("Ship Alert"))
			{
				var action = cuJ.aU("Ship Alert");
				switch (action.aA.SpecialServiceOptions[0].Value.ToUpper())
				{
					case "S":
						model.RecipientShipAlertFlag = "Y";
						break;
					case "B":
						model.RecipientShipAlertFlag = "Y";
						model.RecipientDeliveryNotificationFlag = "Y";
						break;
					default:
						model.RecipientDeliveryNotificationFlag = "Y";
						break;
				}
				// For "Ship Alert" the email comes from aI and the message from aG; the
				// notification services below read them the other way round, email from aG and
				// message from aI.
				model.RecipientsEmailAddress = action.aI;
				model.PersonalMessage = action.aG;
			}
			if (cuJ.aS("Ship Alert Shipment Notification"))
			{
				var action = cuJ.aU("Ship Alert Shipment Notification");
				model.RecipientShipAlertFlag = "Y";
				model.RecipientsEmailAddress = action.aG;
				model.RecipientLanguageCode = action.aM;
				model.PersonalMessage = action.aI;
			}
			if (cuJ.aS("Ship Alert Delivery Notification"))
			{
				var action = cuJ.aU("Ship Alert Delivery Notification");
				model.RecipientDeliveryNotificationFlag = "Y";
				model.RecipientsEmailAddress = action.aG;
				model.RecipientLanguageCode = action.aM;
				model.PersonalMessage = action.aI;
			}
			if (cuJ.aS("Ship Alert Shipment and Delivery Notification"))
			{
				var action = cuJ.aU("Ship Alert Shipment and Delivery Notification");
				model.ShipperShipAlertFlag = "Y";
				model.RecipientShipAlertFlag = "Y";
				model.RecipientsEmailAddress = action.aG;
				model.RecipientLanguageCode = action.aM;
				model.PersonalMessage = action.aI;
			}
			if (cuJ.aS("Ship Alert for Shipper Shipment Notification"))
			{
				var action = cuJ.aU("Ship Alert for Shipper Shipment Notification");
				model.ShipperShipAlertFlag = "Y";
				model.SendersEmailAddress = action.aG;
				model.ShipperLanguageCode = action.aM;
				model.PersonalMessage = action.aI;
			}
			if (cuJ.aS("Ship Alert for Shipper Delivery Notification"))
			{
				// This is the one notification block that leaves PersonalMessage untouched, so a
				// message set by an earlier block remains.
				var action = cuJ.aU("Ship Alert for Shipper Delivery Notification");
				model.ShipperDeliveryNotificationFlag = "Y";
				model.SendersEmailAddress = action.aG;
				model.ShipperLanguageCode = action.aM;
			}
			if (cuJ.aS("Ship Alert for Shipper Shipment and Delivery Notification"))
			{
				var action = cuJ.aU("Ship Alert for Shipper Shipment and Delivery Notification");
				model.ShipperShipAlertFlag = "Y";
				model.ShipperDeliveryNotificationFlag = "Y";
				model.SendersEmailAddress = action.aG;
				model.ShipperLanguageCode = action.aM;
				model.PersonalMessage = action.aI;
			}
			if (cuJ.aS("Ship Alert Exception Notification"))
			{
				var action = cuJ.aU("Ship Alert Exception Notification");
				model.ShipperShipAlertFlag = "Y";
				model.ShipperDeliveryNotificationFlag = "Y";
				model.SendersEmailAddress = action.aG;
				model.ShipperLanguageCode = action.aM;
				model.PersonalMessage = action.aI;
			}
			if (cuJ.aS("Ship Alert for Shipper Exception Notification"))
			{
				var action = cuJ.aU("Ship Alert for Shipper Exception Notification");
				model.ShipperShipAlertFlag = "Y";
				model.ShipperDeliveryNotificationFlag = "Y";
				model.SendersEmailAddress = action.aG;
				model.ShipperLanguageCode = action.aM;
				model.PersonalMessage = action.aI;
			}
			// The "Other" blocks have their own address and flags but write the recipient language
			// code, so they can overwrite a language set by a recipient block.
			if (cuJ.aS("Ship Alert for Other Shipment Notification"))
			{
				var action = cuJ.aU("Ship Alert for Other Shipment Notification");
				model.OtherShipAlertFlag = "Y";
				model.OtherEmailAddress = action.aG;
				model.RecipientLanguageCode = action.aM;
				model.PersonalMessage = action.aI;
			}
			if (cuJ.aS("Ship Alert for Other Delivery Notification"))
			{
				var action = cuJ.aU("Ship Alert for Other Delivery Notification");
				model.OtherDeliveryNotificationFlag = "Y";
				model.OtherEmailAddress = action.aG;
				model.RecipientLanguageCode = action.aM;
				model.PersonalMessage = action.aI;
			}
			if (cuJ.aS("Ship Alert for Other Shipment and Delivery Notification"))
			{
				var action = cuJ.aU("Ship Alert for Other Shipment and Delivery Notification");
				model.OtherShipAlertFlag = "Y";
				model.OtherDeliveryNotificationFlag = "Y";
				model.OtherEmailAddress = action.aG;
				model.RecipientLanguageCode = action.aM;
				model.PersonalMessage = action.aI;
			}
			return model;
		}

		/// <summary>
		/// Gets the return info.
		/// </summary>
		/// <returns>ReturnInfo.</returns>
		protected ReturnInfo cTg()
		{
			// ShipperAddress is always a new Address copied field by field from the ship-to
			// address, which must not be null; cTh uses it as the shipper only for return
			// shipments.
			ReturnInfo model = new ReturnInfo
			{
				ShipperAddress = new Address
				{
					AddressLine1 = gC.ShipToAddress.AddressLine1,
					AddressLine2 = gC.ShipToAddress.AddressLine2,
					CompanyName = gC.ShipToAddress.CompanyName,
					City = gC.ShipToAddress.City,
					State = gC.ShipToAddress.State,
					PostalCode = gC.ShipToAddress.PostalCode,
					ContactName = gC.ShipToAddress.ContactName,
					PhoneNumber = gC.ShipToAddress.PhoneNumber,
					CountryName = gC.ShipToAddress.CountryName,
					ReferenceNumber = gC.ShipToAddress.ReferenceNumber
				}
			};

			if (cuJ.aS("Print Return Label"))
			{
				var action = cuJ.aU("Print Return Label");
				// Indicator "2" is a printed return label and "3" an emailed one; these are the
				// two values ReturnInfo.IsReturnShipment accepts, and if both services are
				// selected the email block runs last and leaves "3".
				model.ReturnShipmentIndicator = "2";
				model.RMANumber = action.aG;
			}
			if (cuJ.aS("Email Return Label"))
			{
				var action = cuJ.aU("Email Return Label");
				model.ReturnShipmentIndicator = "3";
				model.EmailReturnAddress = action.aG;
				model.ItemDescription = action.aI;
				// The emailed label expires 30 days after the local time on the server, formatted
				// by czy.czB.
				model.LabelExpirationDate = czy.czB(DateTime.Now.AddDays(30));
			}
			return model;
		}

		/// <summary>
		/// Gets the shipper address.
		/// </summary>
		protected Address cTh()
		{
			return cTh(null);
		}

		/// <summary>
		/// Gets the shipper address, which is the return address for return shipments.
		/// </summary>
		protected Address cTh(ReturnInfo ri)
		{
			// Return shipments use the copied ship-to address as shipper; everything else,
			// including a null ReturnInfo, uses the site address from cTi.
			if (ri != null && ri.IsReturnShipment)
			{
				return ri.ShipperAddress;
			}
			return cTi();
		}

		/// <summary>
		/// Gets the address of the shipment site.
		/// </summary>
		protected Address cTi()
		{
			// The site is found by the shipment's site name through at.dD.dK.eA, and its lA is
			// returned.
			return at.dD.dK.eA(gC.ShipmentIdentifier.SiteName).lA;
		}

		private bool IsCanadaSite()
		{
			// Canada status is checked only while aLi is true; otherwise every site counts as
			// non-Canadian.
			if (aLi())
			{
				WeltaZo.Integration.Managers.Site site = at.dD.dK.eA(gC.ShipmentIdentifier.SiteName);
				// The site's bX must equal one of the two names exactly, case included.
				if (site.bX == "MISSISSAUGA DC" || site.bX == "CANADA FREIGHT DC")
				{
					return true;
				}
			}
			return false;
		}

		protected string cTk(string uom)
		{
			// The ReferenceS4 value overrides the unit only while aLi is true, and "LB" is checked
			// before "KG". A reference with neither, or no reference, returns uom unchanged.
			if (aLi())
			{
				string reference = App.Shipping.Support.ShipmentHelpers.gg(gC, gE, "ReferenceS4");
				if (!string.IsNullOrEmpty(reference))
				{
					if (reference.Contains("LB"))
					{
						return "LBS";
					}
					if (reference.Contains("KG"))
					{
						return "KGS";
					}
				}
			}
			return uom;
		}

		private string GetDimensionUnits()
		{
			// "CM" is tested before "IN", giving "C" or "I"; this method is not gated by
			// certification itself, and cSu calls it only when aLi is true.
			string reference = App.Shipping.Support.ShipmentHelpers.gg(gC, gE, "ReferenceS4");
			if (!string.IsNullOrEmpty(reference))
			{
				if (reference.Contains("CM"))
				{
					return "C";
				}
				if (reference.Contains("IN"))
				{
					return "I";
				}
			}
			return string.Empty;
		}

		protected Address cTm(ReturnInfo ri, AddressType addressType)
		{
			// ri must not be null. For return shipments, ship-to and ship-from are swapped, so the
			// original sender becomes the destination.
			if (ri.IsReturnShipment && addressType == AddressType.ShipTo)
			{
				return gC.ShipFromAddress;
			}
			if (ri.IsReturnShipment && addressType == AddressType.ShipFrom)
			{
				return gC.ShipToAddress;
			}
			if (addressType == AddressType.ShipTo)
			{
				return gC.ShipToAddress;
			}
			if (addressType == AddressType.ShipFrom)
			{
				return gC.ShipFromAddress;
			}
			// Any address type other than ShipTo or ShipFrom gives null.
			return null;
		}

		/// <summary>
		/// returns currency of the transaction
		/// refer: WeltaZo.Integration.Resources > FedExCountryCodes.xml
		/// Major cerrency list https://en.wikipedia.org/wiki/World_currency
		/// </summary>
		protected string cSy
		{
			// With ky true and export data present, the export currency is returned even if it is
			// empty; otherwise Canada sites get "CAD" and the rest get an empty string. cSo
			// handles the same inputs but falls back to "USD".
			get
			{
				//Currency value for the shipment - if ExportData is not there the value is empty (CAD for Canadian sites).
				if ((this.ky == true) && (this.gC.ShipmentExport != null))
				{
					return this.gC.ShipmentExport.CurrencyType;
				}
				if (this.IsCanadaSite())
				{
					return "CAD";
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the parties related.
		/// </summary>
		/// <returns>System.String.</returns>
		protected string cSA
		{
			// "Y" only when ky is true, export data exists and the parties are related; every
			// other case gives an empty string.
			get
			{
				if ((this.ky == true) && (this.gC.ShipmentExport != null))
				{
					if (!this.gC.ShipmentExport.IsPartiesRelated)
					{
						return string.Empty;
					}
					return "Y";
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the export exception document number.
		/// </summary>
		protected string cSC
		{
			// The FTSR exemption number takes priority over the XTN suffix; when both are empty,
			// or ky is false, or there is no export data, an empty string is returned.
			get
			{
				if ((this.ky == true) && (this.gC.ShipmentExport != null))
				{
					if (!string.IsNullOrEmpty(this.gC.ShipmentExport.FTSRExcemptionNumber))
					{
						return this.gC.ShipmentExport.FTSRExcemptionNumber;
					}
					else if (!string.IsNullOrEmpty(this.gC.ShipmentExport.XTNSuffixNumber))
					{
						return this.gC.ShipmentExport.XTNSuffixNumber;
					}
					
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the sender identification number.
		/// </summary>
		protected string cSE
		{
			get
			{
				// Empty unless ky is true and both the export data and its sender identification
				// object exist; the number itself may still be null.
				if (this.ky && this.gC.ShipmentExport != null && this.gC.ShipmentExport.SenderIdentificationNumber != null)
				{
					return this.gC.ShipmentExport.SenderIdentificationNumber.Number;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the sender identification number type.
		/// </summary>
		protected string cSG
		{
			get
			{
				if (this.ky && this.gC.ShipmentExport != null && this.gC.ShipmentExport.SenderIdentificationNumber != null)
				{
					// Only the EIN identification type has a code, "E"; every other type gives an
					// empty string.
					if (this.gC.ShipmentExport.SenderIdentificationNumber.Type == IdentificationNumberType.EIN)
					{
						return "E";
					}
					return string.Empty;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the AES transaction number.
		/// </summary>
		protected string cSI
		{
			get
			{
				// The AES transaction number passes through as stored, which may be null, when ky
				// is true and export data exists.
				if (this.ky && this.gC.ShipmentExport != null)
				{
					return this.gC.ShipmentExport.AESTransNumber;
				}
				return string.Empty;
			}
		}

		protected string cSK
		{
			get
			{
				// "S" whenever ky is true, with no other condition.
				if (this.ky)
				{
					return "S";
				}
				return string.Empty;
			}
		}

		protected string cSM
		{
			get
			{
				// "1" only when ky is true and a printed return label is requested; an emailed
				// return label does not set it.
				if (this.ky && cuJ.aS("Print Return Label"))
				{
					return "1";
				}
				return string.Empty;
			}
		}

		protected string cSO
		{
			get
			{
				// "Y" only for NAFTA export data while ky is true.
				if (this.ky && this.gC.ShipmentExport != null && this.gC.ShipmentExport.IsNAFTA)
				{
					return "Y";
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the collect on delivery info.
		/// </summary>
		/// <param name="fromAddress">The address used when no COD return address is given.</param>
		/// <returns>CODInfo.</returns>
		protected CODInfo cTJ(Address fromAddress)
		{
			CODInfo model = new CODInfo();
			// cTL prefers standard COD over electronic COD, and with neither selected the struct
			// comes back with every field null.
			var action = cTL();
			if (action == null) return model;

			// Only the exact service name "Collect On Delivery" sets CODFlag; the other service
			// cTL can return sets ECODFlag.
			if (action.ay == "Collect On Delivery")
			{
				model.CODFlag = "Y";
			}
			else
			{
				model.ECODFlag = "Y";
			}
			model.CODAddFreightCharges = cTK();
			model.CODCollectAmount = czy.czD(action.aC);

			// The collection type comes from the first service option. With ig.bTA it maps N, M
			// and C to "1", "2" and "3" and leaves other letters unset; without bTA only "M",
			// compared ignoring case, sets the cashier check flag.
			string collectionType = action.aA.SpecialServiceOptions[0].Value;
			if (ig.bTA)
			{
				switch (collectionType.ToUpper())
				{
					case "N":
						model.CODCollectionType = "1";
						break;
					case "M":
						model.CODCollectionType = "2";
						break;
					case "C":
						model.CODCollectionType = "3";
						break;
				}
			}
			else if (string.Compare(collectionType, "M", true) == 0)
			{
				model.CODCashierCheckOrMoneyOrder = "Y";
			}

			// A CODReturn reference address wins; otherwise the fields come from fromAddress,
			// which must then be non-null. The department is taken from AddressLine3 in both
			// cases.
			var returnAddress = cTM(AddressType.CODReturn);
			if (returnAddress != null)
			{
				model.CODRemitPayorName = returnAddress.ContactName;
				model.CODReturnPhoneNumber = returnAddress.PhoneNumber;
				model.CODReturnCompanyName = returnAddress.CompanyName;
				model.CODReturnDepartment = returnAddress.AddressLine3;
				model.CODReturnAddressLine1 = returnAddress.AddressLine1;
				model.CODReturnAddressLine2 = returnAddress.AddressLine2;
				model.CODReturnCity = returnAddress.City;
				model.CODReturnState = returnAddress.State;
				model.CODReturnPostalCode = returnAddress.PostalCode;
			}
			else
			{
				model.CODRemitPayorName = fromAddress.ContactName;
				model.CODReturnPhoneNumber = fromAddress.PhoneNumber;
				model.CODReturnCompanyName = fromAddress.CompanyName;
				model.CODReturnDepartment = fromAddress.AddressLine3;
				model.CODReturnAddressLine1 = fromAddress.AddressLine1;
				model.CODReturnAddressLine2 = fromAddress.AddressLine2;
				model.CODReturnCity = fromAddress.City;
				model.CODReturnState = fromAddress.State;
				model.CODReturnPostalCode = fromAddress.PostalCode;
			}
			// The reference indicator is "2" on every COD model that gets this far.
			model.CODReturnReferenceIndicator = "2";
			return model;
		}

		protected string cTK()
		{
			if (cuJ.aS("C.O.D. Add Freight Charges"))
			{
				// The freight charge option is taken from aM and formatted by czy.czS; it is empty
				// when that service is absent.
				return czy.czS(cuJ.aU("C.O.D. Add Freight Charges").aM);
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets the selected collect on delivery special service.
		/// </summary>
		protected App.Shipping.Support.ReferenceValue cTL()
		{
			if (cuJ.aS("Collect On Delivery"))
			{
				// Standard COD is checked first, so if both COD services are selected only the
				// standard one is returned.
				return cuJ.aU("Collect On Delivery");
			}
			if (cuJ.aS("Electronic Collect On Delivery"))
			{
				return cuJ.aU("Electronic Collect On Delivery");
			}
			return null;
		}

		/// <summary>
		/// Gets the first reference address of the given type.
		/// </summary>
		protected Address cTM(AddressType target)
		{
			// A null reference list gives null; otherwise the first address with the requested
			// type, in array order, is returned, and null when none match.
			if (gC.ReferenceAddresses == null) return null;

			var addresses = new List<Address>(gC.ReferenceAddresses).FindAll(address => address.AddressType == target);
			if (addresses.Count == 0) return null;

			return addresses[0];
		}

		protected string cTN()
		{
			// Either the nonstandard container or the additional handling service gives "Y".
			if (cuJ.aS("Nonstandard Container"))
			{
				return "Y";
			}
			if (cuJ.aS("Additional Handling"))
			{
				return "Y";
			}
			return string.Empty;
		}

		protected DutyInfo cTG()
		{
			DutyInfo model = new DutyInfo();
			// The returned struct stays all null when ky is false; otherwise a payment type is
			// always set, "2" when no duty billing service is selected.
			if ((this.ky == true))
			{
				// Get Tax and Duty options
				if (cuJ.aS("Duty and Tax Billing Options"))
				{
					var action = cuJ.aU("Duty and Tax Billing Options");
					// aM must be non-null here because it is upper-cased. S, R and T map to "1",
					// "2" and "3", and any other letter defaults to "2".
					switch (action.aM.ToUpper())
					{
						case "S":
							model.DutyTaxPaymentType = "1";
							break;
						case "R":
							model.DutyTaxPaymentType = "2";
							break;
						case "T":
							model.DutyTaxPaymentType = "3";
							break;
						default:
							model.DutyTaxPaymentType = "2";
							break;
					}
					model.DutyTaxPayorAccountNumber = action.aG; //additional data to be added w/ Duty/Tax payor account
					string payorCountryCode = action.aI;
					if (!string.IsNullOrEmpty(payorCountryCode))
					{
						// The payor country is resolved in the non-optional form, so a name that
						// cannot be resolved throws.
						model.DutyPayorCountryCode = Ul(payorCountryCode);
					}
				}
				else
				{
					model.DutyTaxPaymentType = "2";
				}
			}
			return model;
		}

		protected CustomsProcessingTypeInfo cTH()
		{
			CustomsProcessingTypeInfo model = new CustomsProcessingTypeInfo();
			// Returns an all-null struct unless "Customs Processing Type" is selected; then the
			// type comes from aM and the reason description from aG.
			if (cuJ.aS("Customs Processing Type"))
			{
				var action = cuJ.aU("Customs Processing Type");
				model.CustomsProcessingType = action.aM;
				model.CustomsProcessingReasonDescription = action.aG;
			}
			return model;
		}

		protected TenderedNotificationInfo cTI()
		{
			TenderedNotificationInfo model = new TenderedNotificationInfo();
			// Each service starting with "Tendered Notification" is sorted by its ending: Sender,
			// Recipient, Other or Broker. Two services with the same ending leave the later one's
			// email.
			var tenders = cuJ.FindAll(x => x.ay.StartsWith("Tendered Notification", StringComparison.InvariantCultureIgnoreCase));
			foreach (var tender in tenders)
			{
				if (tender.ay.EndsWith("Sender", StringComparison.InvariantCultureIgnoreCase))
				{
					model.SenderTenderedNotificationFlag = "Y";
					model.SenderEmailAddress = tender.aI;
				}
				if (tender.ay.EndsWith("Recipient", StringComparison.InvariantCultureIgnoreCase))
				{
					model.RecipientTenderedNotificationFlag = "Y";
					model.RecipientEmailAddress = tender.aI;
				}
				if (tender.ay.EndsWith("Other", StringComparison.InvariantCultureIgnoreCase))
				{
					model.OtherTenderedNotificationFlag = "Y";
					model.OtherEmailAddress = tender.aI;
				}
				if (tender.ay.EndsWith("Broker", StringComparison.InvariantCultureIgnoreCase))
				{
					model.BrokerTenderedNotificationFlag = "Y";
					model.BrokerEmailAddress = tender.aI;
				}
			}
			return model;
		}

		protected string cTn()
		{
			// "Y" when priority alert plus is selected and empty otherwise; the plain "Priority
			// Alert" service is handled separately by cTp.
			if (cuJ.aS("Priority Alert Plus"))
			{
				return "Y";
			}
			return string.Empty;
		}

		protected SignatureReleaseInfo cTo()
		{
			SignatureReleaseInfo model = new SignatureReleaseInfo();
			// Returns an all-null struct unless "Signature Release" is selected; then the flag is
			// "Y" and the release number comes from aG.
			if (cuJ.aS("Signature Release"))
			{
				var action = cuJ.aU("Signature Release");
				model.SignatureReleaseFlag = "Y";
				model.SignatureReleaseNumber = action.aG;
			}
			return model;
		}

		protected PriorityAlertInfo cTp()
		{
			PriorityAlertInfo model = new PriorityAlertInfo();
			// Returns an all-null struct unless "Priority Alert" is selected; the package content
			// text comes from aI.
			if (cuJ.aS("Priority Alert"))
			{
				var action = cuJ.aU("Priority Alert");
				model.PriorityAlertFlag = "Y";
				model.PackageContentInformation = action.aI;
			}
			return model;
		}

		protected FedxInsightInfo cTq()
		{
			FedxInsightInfo model = new FedxInsightInfo();
			if (cuJ.aS("FedEx Insight"))
			{
				var action = cuJ.aU("FedEx Insight");
				// The sender email is taken from the ship-from address, which must not be null
				// when this service is selected; the recipient email comes from the service's aI.
				model.SendersEmailAddress = gC.ShipFromAddress.EmailAddress;
				model.RecipientsEmailAddress = action.aI;
			}
			return model;
		}

		protected ITARInfo cTr()
		{
			ITARInfo model = new ITARInfo();
			// The ITAR flag is "Y" and the exemption number comes from aG only when that service
			// is selected; otherwise both stay null.
			if (cuJ.aS("ITAR (International Traffic in Arms Regulations)"))
			{
				var action = cuJ.aU("ITAR (International Traffic in Arms Regulations)");
				model.ITARFlag = "Y";
				model.ITARLicenseExemptionNumber = action.aG;
			}
			return model;
		}

		protected string cTs()
		{
			// "Y" for inside delivery and empty otherwise; cTt does the same for inside pickup.
			if (cuJ.aS("Inside Delivery"))
			{
				return "Y";
			}
			return string.Empty;
		}

		protected string cTt()
		{
			if (cuJ.aS("Inside Pickup"))
			{
				return "Y";
			}
			return string.Empty;
		}

		protected bool cSe
		{
			get
			{
				// Missing, empty or unparsable settings give true. bool.TryParse accepts "true" or
				// "false" in any case, so "False" gives false, while "no" or "0" fall back to
				// true.
				string value = ConfigurationManager.AppSettings["FsmsAdjustRecipientForHAL"];
				if (!string.IsNullOrEmpty(value))
				{
					bool target;
					if (bool.TryParse(value, out target))
					{
						return target;
					}
				}
				return true;
			}
		}

		protected bool cSg
		{
			get
			{
				// True whenever the "Hold At Location" service is selected, with no other
				// condition.
				return cuJ.aS("Hold At Location");
			}
		}

		protected string cTu()
		{
			// "Y" only while aLi is true and the product code equals "HOLD" ignoring case;
			// gC.Reference must be non-null when certification is on.
			if (this.aLi() && string.Compare(gC.Reference.ProductCode, "HOLD", true) == 0)
			{
				return "Y";
			}
			return string.Empty;
		}

		protected string cTv()
		{
			// "Y" for Saturday delivery and empty otherwise; cTw does the same for Saturday
			// pickup.
			if (cuJ.aS("Saturday Delivery"))
			{
				return "Y";
			}
			return string.Empty;
		}

		protected string cTw()
		{

			if (cuJ.aS("Saturday Pickup"))
			{
				return "Y";
			}
			return string.Empty;
		}

		protected string cSi
		{
			get
			{
				//compare todays date with shipment date i.e ShipabbleDate, 
				//if todays date is greater or equal then ApplyDate will be 'N'
				// if todays date is less than ShipabbleDate , 
				//then pass ApplyDate as 'Y'
				
				if (DateTime.Compare(DateTime.Today, gE.ShipDateTime.Date) < 0)
				{
					return "Y";
				}
				return "N";
			}
		}

		protected string cTO(string countryName)
		{
			// Resolves a ship-from country: it is non-optional, so failures throw, and Canada
			// sites always get "CA" whatever name is passed.
			string valuereturn = Ul(countryName, false, true);// isShipFromCountry = true
			return valuereturn;
		}

		protected string Ul(string countryName)
		{
			// Short form of Ul: non-optional and not a ship-from country, so a name that cannot be
			// resolved throws.
			return this.Ul(countryName, false, false);
		}

		protected string Ul(string countryName, bool optional, bool isShipFromCountry)
		{
			// The Canada check sits inside the try, so an exception from the site lookup is
			// handled the same way as a failed country lookup: an empty string when optional, a
			// rethrow otherwise.
			try
			{
				// for FedEx Canada, ship from country is always CA
				if (isShipFromCountry && IsCanadaSite()) return "CA";
				// The code comes from jA on a new at.jU built from the country name; no other
				// conversion is done here.
				return new at.jU(countryName).jA;
			}
			catch
			{
				if (optional)
				{
					return string.Empty;
				}
				throw;
			}
		}

		protected string cTP()
		{
			if (this.ky == true)
			{
				// "P" whenever ky is true, with no other condition.
				return "P";
			}
			return string.Empty;
		}

		protected int cTQ()
		{
			if (this.ig.bTA)
			{
				return 20;
			}
			return 35;
		}

		protected string cTR()
		{
			// The IPD importer service is checked before importer of record; the value is aG of
			// the first selected one, or an empty string.
			if (this.cuJ.aS("IPD Importer"))
			{
				return this.cuJ.aU("IPD Importer").aG;
			}

			if (this.cuJ.aS("Importer of Record"))
			{
				return this.cuJ.aU("Importer of Record").aG;
			}

			return string.Empty;
		}

		protected string cTS()
		{
			if (this.cuJ.aS("Residential Delivery"))
			{
				return "Y";
			}
			return string.Empty;
		}

		protected string cTT()
		{
			if (this.cuJ.aS("Delivery Confirmation"))
			{
				return "Y";
			}
			// Unlike most flag helpers, this one gives "N" rather than an empty string when the
			// service is absent, so the field always has a value.
			return "N";
		}

		protected string cTU()
		{
			if (this.cuJ.aS("Secondary Barcode Type"))
			{
				// The barcode type is the raw aM of the service, or empty when the service is
				// absent.
				return this.cuJ.aU("Secondary Barcode Type").aM;
			}
			return string.Empty;
		}

		protected string cTV()
		{
			// The first selected service in this order decides the code from "1" to "5"; later
			// matches are ignored.
			if (this.cuJ.aS("Carrier Leave If No Response"))
			{
				return "1";
			}
			else if (this.cuJ.aS("Address Service Requested"))
			{
				return "2";
			}
			else if (this.cuJ.aS("Forwarding Service Requested"))
			{
				return "3";
			}
			else if (this.cuJ.aS("Return Service Requested"))
			{
				return "4";
			}
			else if (this.cuJ.aS("Change Service Requested"))
			{
				return "5";
			}
			return string.Empty;
		}

		protected string cuL()
		{
			if (this.cuJ.aS("Nafta Roles"))
			{
				// The first option of the NAFTA roles service is returned upper-cased; the service
				// must have at least one option.
				return this.cuJ.aU("Nafta Roles").aA.SpecialServiceOptions[0].Value.ToUpper();
			}
			return string.Empty;
		}

		protected string cSk
		{
			get
			{
				if ((this.ky == true) && (this.gC.ShipmentExport != null))
				{
					// "BOX" whenever ky is true and export data exists, otherwise empty.
					return "BOX";
				}
				return string.Empty;
			}
		}

		protected string cTC()
		{
			if (!cuJ.aS("Freight Booking Number"))
			{
				return string.Empty;
			}
			var action = cuJ.aU("Freight Booking Number");
			// The booking number is aG of the service; cTD below returns the service's aC the same
			// way.
			return action.aG;
		}

		protected string cTD()
		{
			if (!cuJ.aS("Freight Shippers Load and Count"))
			{
				return string.Empty;
			}
			var action = cuJ.aU("Freight Shippers Load and Count");
			return action.aC;
		}

		protected string cSm
		{
			get
			{
				if ((this.ky == true) && (this.gC.ShipmentExport != null))
				{
					// "Y" only for documents-only exports while ky is true; every other case gives
					// an empty string.
					if (this.gC.ShipmentExport.IsDocumentsOnly)
					{
						return "Y";
					}
					else
					{
						return string.Empty;
					}
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the currency of the shipment, USD by default.
		/// </summary>
		protected string cSo
		{
			get
			{
				if (this.ky && this.gC.ShipmentExport != null)
				{
					// With ky true and export data present, an empty export currency becomes
					// "USD"; without export data, Canada sites give "CAD" and everything else
					// "USD", so this never returns an empty string.
					if (string.IsNullOrEmpty(this.gC.ShipmentExport.CurrencyType))
					{
						return "USD";
					}
					return this.gC.ShipmentExport.CurrencyType;
				}
				if (this.IsCanadaSite())
				{
					return "CAD";
				}
				return "USD";
			}
		}

		/// <summary>
		/// Gets the customs value.
		/// </summary>
		protected string cTE()
		{
			// Empty when ky is false. A "Customs Value" service amount takes priority over
			// anything computed from the commodities.
			if (!this.ky) return string.Empty;

			if (cuJ.aS("Customs Value"))
			{
				return czy.czD(cuJ.aU("Customs Value").aC);
			}

			// A package with no commodity list gets czD("0") rather than an empty string.
			if (this.gE.PackageCommodityList == null) return czy.czD("0");

			decimal total = decimal.Zero;
			foreach (var commodity in this.gE.PackageCommodityList)
			{
				// Each line adds value times quantity: 10.50 x 3 plus 2.00 x 4 gives 39.50, which
				// is then formatted by czy.czD.
				total += commodity.CommodityValue * (decimal)commodity.CommodityQuantity;
			}
			return czy.czD(total);
		}

		protected string cTF()
		{
			// "1" only when ky is true, the ship-to country name is "Brazil" ignoring case, export
			// data exists and it is not documents-only; ShipToAddress.CountryName must be non-null
			// when ky is true.
			if (this.ky && gC.ShipToAddress.CountryName.Equals("Brazil", StringComparison.InvariantCultureIgnoreCase) && gC.ShipmentExport != null && !gC.ShipmentExport.IsDocumentsOnly)
			{
				return "1";
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets the recipient identification number.
		/// </summary>
		protected string cSq
		{
			get
			{
				// Empty unless ky is true and the recipient identification object exists; the
				// number itself may still be null.
				if (this.ky && this.gC.ShipmentExport != null && this.gC.ShipmentExport.RecipientIdentificationNumber != null)
				{
					return this.gC.ShipmentExport.RecipientIdentificationNumber.Number;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the ultimate destination country code.
		/// </summary>
		protected string cSs
		{
			get
			{
				// The ultimate destination is resolved with the non-optional Ul, so a name that
				// cannot be resolved throws; an empty name gives an empty string.
				if (this.ky && this.gC.ShipmentExport != null && !string.IsNullOrEmpty(this.gC.ShipmentExport.UltimateDestinationCountryName))
				{
					return Ul(this.gC.ShipmentExport.UltimateDestinationCountryName);
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the dimension units.
		/// </summary>
		protected string cSu
		{
			get
			{
				// With certification on, a CM or IN reference unit wins, then Canada sites get
				// "C". Without a result there, sites where ig.ctC and ig.ky are both true get "I",
				// and all others get an empty string.
				if (aLi())
				{
					string units = GetDimensionUnits();
					if (!string.IsNullOrEmpty(units))
					{
						return units;
					}
					if (IsCanadaSite())
					{
						return "C";
					}
				}
				if (ig.ctC && ig.ky)
				{
					return "I";
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the terms of sale.
		/// </summary>
		protected string cSw
		{
			get
			{
				// Empty when ky is false. The service letter is tried first; an unknown letter or
				// a missing service falls through to the shipment's TermsOfShipment.
				if (!this.ky) return string.Empty;

				if (cuJ.aS("Terms Of Sale"))
				{
					// aM must be non-null because it is upper-cased; for example "U" gives "5"
					// directly, while "X" falls through to the export terms below.
					switch (cuJ.aU("Terms Of Sale").aM.ToUpper())
					{
						case "B":
							return "1";
						case "I":
							return "2";
						case "F":
							return "3";
						case "W":
							return "4";
						case "U":
							return "5";
						case "P":
							return "6";
						case "O":
							return "9";
					}
				}

				if (this.gC.ShipmentExport != null && this.gC.ShipmentExport.TermsOfShipment.HasValue)
				{
					// Incoterms map to codes, with FCA and FOB giving "1" and CIF and CIP giving
					// "2"; any value not listed gives "9", and "5" can only come from the service
					// letter.
					switch (this.gC.ShipmentExport.TermsOfShipment.Value)
					{
						case TermsOfShipment.FCA:
						case TermsOfShipment.FOB:
							return "1";
						case TermsOfShipment.CIF:
						case TermsOfShipment.CIP:
							return "2";
						case TermsOfShipment.CFR:
							return "3";
						case TermsOfShipment.EXW:
							return "4";
						case TermsOfShipment.DDP:
							return "6";
						case TermsOfShipment.DAP:
							return "7";
						case TermsOfShipment.DAT:
							return "8";
						default:
							return "9";
					}
				}
				// Empty when neither a recognised service letter nor export terms are present.
				return string.Empty;
			}
		}

		protected virtual void cUe(cAk field, int value)
		{
			// The numeric and char overloads turn the value into a string with ToString and pass a
			// null sequence. Decimal and double follow the current culture, so 1.5 can become
			// "1,5" under a comma-decimal culture.
			cUe(field, null, value.ToString());
		}

		protected virtual void cUe(cAk field, int? sequence, int value)
		{
			cUe(field, sequence, value.ToString());
		}

		protected virtual void cUe(cAk field, decimal value)
		{
			cUe(field, null, value.ToString());
		}

		protected virtual void cUe(cAk field, int? sequence, decimal value)
		{
			cUe(field, sequence, value.ToString());
		}

		protected virtual void cUe(cAk field, double value)
		{
			cUe(field, null, value.ToString());
		}

		protected virtual void cUe(cAk field, int? sequence, double value)
		{
			cUe(field, sequence, value.ToString());
		}

		protected virtual void cUe(cAk field, char value)
		{
			cUe(field, null, value.ToString());
		}

		protected virtual void cUe(cAk field, int? sequence, char value)
		{
			cUe(field, sequence, value.ToString());
		}

		protected virtual void cUe(cAk field, string value)
		{
			// The string overloads without extra arguments default to keeping empty values, no
			// truncation (-1) and no replacement pattern.
			cUe(field, null, value, false);
		}

		protected virtual void cUe(cAk field, int? sequence, string value)
		{
			cUe(field, sequence, value, false);
		}

		protected virtual void cUe(cAk field, string value, bool ignoreEmptyValue)
		{
			cUe(field, null, value, ignoreEmptyValue, -1);
		}

		protected virtual void cUe(cAk field, int? sequence, string value, bool ignoreEmptyValue)
		{
			cUe(field, sequence, value, ignoreEmptyValue, -1);
		}

		protected virtual void cUe(cAk field, string value, bool ignoreEmptyValue, int truncateIfGreaterThan)
		{
			cUe(field, null, value, ignoreEmptyValue, truncateIfGreaterThan);
		}

		protected virtual void cUe(cAk field, int? sequence, string value, bool ignoreEmptyValue, int truncateIfGreaterThan)
		{
			cUe(field, sequence, value, ignoreEmptyValue, truncateIfGreaterThan, string.Empty, string.Empty);
		}

		protected virtual void cUe(cAk field, string value, bool ignoreEmptyValue, int truncateIfGreaterThan, string replacePattern, string replacement)
		{
			cUe(field, null, value, ignoreEmptyValue, truncateIfGreaterThan, replacePattern, replacement);
		}

		/// <summary>
		/// Adds a field value to the transaction node.
		/// </summary>
		protected virtual void cUe(cAk field, int? sequence, string value, bool ignoreEmptyValue, int truncateIfGreaterThan, string replacePattern, string replacement)
		{
			// skip empty values if requested
			if (ignoreEmptyValue && string.IsNullOrEmpty(value)) return;

			// truncate the value to the maximum length
			if (truncateIfGreaterThan > 0 && value.Length > truncateIfGreaterThan)
			{
				// This runs only when the limit is positive; with limit 5, "ABCDEFG" becomes
				// "ABCDE". A null value with ignoreEmptyValue false fails on value.Length in the
				// test above.
				value = value.Substring(0, truncateIfGreaterThan);
			}

			// apply the replacement pattern
			if (!string.IsNullOrEmpty(replacePattern))
			{
				// The replacement runs after truncation, so a replacement longer than its match
				// can push the value past the limit again; the regex is built anew on every call.
				Regex regex = new Regex(replacePattern);
				value = regex.Replace(value, replacement);
			}

			// The value is formatted by czy.czA and wrapped with its sequence, which is null for
			// fields that do not repeat, before being handed to the node's own cUe.
			this.hn.cUe(field, new cKl(sequence, czy.czA(value)));
		}

		#endregion Methods

		#region CastDelegate Methods

		/// <summary>
		/// Indicates the transaction numbering.
		/// </summary>
		public string cuS()
		{
			// Returns the transaction number taken in the constructor, as a decimal string.
			return this.bBg.ToString();
		}

		#endregion CastDelegate Methods

		/// <summary>
		/// The setter is private, and in the shown code only the constructor assigns it.
		/// </summary>
		public int bBg { get { return this.transactionNumber; } private set { this.transactionNumber = value; } }

		/// <summary>
		/// Passes ig.ky straight through, so it follows the site API object created in the
		/// constructor.
		/// </summary>
		protected bool ky
		{
			get
			{
				// do not have to worry about certification validation at this point since
				// it will be verfied by the time protected methods are invoked
				return ig.ky;
			}
		}

		/// <summary>
		/// Protected method to check if Certification is enabled for FedEx
		/// </summary>
		protected bool aLi()
		{
			// The certification list is read on every call; the first entry whose abbreviation is
			// "FDX", ignoring case, decides the result, and a missing entry gives false.
			var enabledCert = WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
			if ((enabledCert != null) && enabledCert.Enabled) return true;
			return false;
		}

		/// <summary>
		/// Like most models here this is a struct, so helpers return copies. Fields a helper never
		/// sets stay null, which is how an unselected service shows up.
		/// </summary>
		protected struct HazardousMaterialsInfo
		{
			public string ReportCode;
			public string DGHazmatFormPrintFlag;
			public string DGFormPrinterType;
			public string DangerousGoodsHazMatFlag;
			public string DangerousGoodsRegulationIndicator;
			public string DangerousGoodsCommodityCount;
			public string SmallQuantityException;
			public List<HazardousMaterialsItem> Items;

			public bool ExistsAllPackedInOne
			{
				// Items must be non-null; cSR always creates the list, but a default-constructed
				// struct would fail here.
				get { return Items.Exists(x => x.DangerousGoodsAllPackedInOneFlag == "Y"); }
			}

			public string AllPackedInOneQuantity
			{
				get
				{
					if (ExistsAllPackedInOne)
					{
						// When several items are flagged "Y", only the first one's quantity is
						// returned.
						return Items.Find(x => x.DangerousGoodsAllPackedInOneFlag == "Y").DangerousGoodsQuantity;
					}
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Shipment-level fields are filled from the first hazmat entry by cSU, and Items holds one
		/// entry per hazmat line, plus the ORM-D placeholder first when that service is selected.
		/// </summary>
		protected struct DangerousGoodsInfo
		{
			public string ReportCode;
			public string DGHazmatFormPrintFlag;
			public string DGFormPrinterType;
			public string DangerousGoodsEmergencyPhone;
			public string DangerousGoodsTitleofSignatory;
			public string DangerousGoodsAdditionalHandling;
			public string DangerousGoodsClass;
			public string DangerousGoodsHazMatFlag;
			public string DangerousGoodsRegulationIndicator;
			public string DangerousGoodsNameofSignatory;
			public string DangerousGoodsPlaceofSignatory;
			public string DangerousGoodsAllPackedinOneFlag;
			public string DangerousGoodsOverpackFlag;
			public string DangerousGoodsNumberofOverpacks;
			public string DangerousGoodsConsignmentofOverpacks;
			public string DangerousGoodsPackingTypeofOuter;
			public string ExceptedPackagesRadioactiveMaterials;
			public string DangerousGoodsResponsibleParty;
			public string DangerousGoodsInfectiousSubstanceTelephoneNumber;
			public string DangerousGoodsA81Indicator;
			public string DangerousGoodsCommodityCount;
			public List<DangerousGoodsItem> Items;
		}

		protected struct LtlDeclaredValueInfo
		{
			public string ArticleType;
			public string DeclaredValueAmount;
			public string DeclaredValueUnits;
			public string ExcessLiabilityAmount;
		}

		protected struct DryIceInfo
		{
			public string DryIceFlag;
			public string DryIceWeight;
		}

		protected struct BrokerOptions
		{
			public string NonResidentialImporter;
			public string BrokerSelect;
		}

		protected struct HazardousMaterialsItem
		{
			public string DangerousGoodsUNNumber;
			public string DangerousGoodsQuantity;
			public string DangerousGoodsUnitofMeasure;
			public string DangerousGoodsEmergencyPhone;
			public string DangerousGoodsPackingGroup;
			public string DangerousGoodsClass;
			public string DangerousGoodsSubsidiaryRisk;
			public string DangerousGoodsProperShippingName;
			public string DangerousGoodsTechnicalName;
			public string TypeDOTLabelsRequiredLtdQtyOr;
			public string HazmatPackageQuantityAndType;
			public string DangerousGoodsAllPackedInOneFlag;
		}

		protected struct DangerousGoodsItem
		{
			public string DangerousGoodsTechnicalName;
			public string DangerousGoodsUNNumber;
			public string DangerousGoodsNumberofUnits;
			public string DangerousGoodsPackingType;
			public string DangerousGoodsQuantity;
			public string DangerousGoodsClass;
			public string DangerousGoodsSubsidiaryRisk;
			public string DangerousGoodsUnitofMeasure;
			public string DangerousGoodsPackingInstructions;
			public string DangerousGoodsAuthorization;
			public string DGCargoAircraftOnlyFlag;
			public string DangerousGoodsPackingGroup;
			public string DangerousGoodsReportableQuantityFlag;
			public string DangerousGoodsProperShippingName;
			public string DangerousGoodsPercentageNumber;
			public string DangerousGoodsRadionuclide;
			public string DangerousGoodsActivity;
			public string DangerousGoodsActivityMeasurement;
			public string DangerousGoodsRadioactivePackaging;
			public string DangerousGoodsTransportIndex;
			public string DangerousGoodsRadioactiveLabelType;
			public string DangerousGoodsSurfaceReading;
			public string DangerousGoodsPackageDimLength;
			public string DangerousGoodsPackageDimWidth;
			public string DangerousGoodsPackageDimHeight;
			public string DangerousGoodsDimUnits;
			public string DangerousGoodsPhysicalForm;
			public string DangerousGoodsChemicalFormula;
			public string DangerousGoodsIATASequenceNumber;
		}

		protected struct CommercialInvoiceInfo
		{
			public string CommercialInvoicePrintAndUploadFlag;
			public string CIFreightCharge;
			public string CIInsuranceCharge;
			public string CIOtherCharge;
			public string MiscellaneousCharges;
			public string CommercialInvoiceTransactionCount;
		}

		/// <summary>
		/// A class, unlike most models here, so cuR builds and returns a single mutable instance.
		/// </summary>
		protected class ElectronicTradeDocumentInfo
		{
			public string ETDIndicator { get; set; }
			public string ETDWaitForConfirmation { get; set; }
			public string ETDDocumentGeneration { get; set; }
			public bool GenerateCommercialInvoice { get; set; }
			public bool GenerateProformaInvoice { get; set; }
			public bool GenerateCertificateOfOrigin { get; set; }
			public bool GenerateShipmentDetail { get; set; }
			public bool GenerateNaftaCertificateOfOrigin { get; set; }

			/// <summary>
			/// Gives one letter per flag in a fixed order: commercial invoice, pro forma,
			/// certificate of origin, shipment detail, NAFTA certificate. GenerateShipmentDetail is
			/// not set anywhere in this class, so with only an invoice the result is "YNNNN".
			/// </summary>
			public string ShipmentDocumentationType { get { return TrueFalseString(this.GenerateCommercialInvoice, this.GenerateProformaInvoice, this.GenerateCertificateOfOrigin, this.GenerateShipmentDetail, this.GenerateNaftaCertificateOfOrigin); } } //pas at entry level to subsequent 5.35 block
			public IEnumerable<string> ETDDocumentTypes { get; set; }

			private string TrueFalseString(params bool[] values)
			{
				StringBuilder sb = new StringBuilder();
				foreach (bool b in values)
				{
					// "Y" for true and "N" for false, appended in argument order, so the result is
					// as long as the number of flags passed.
					sb.Append(b ? "Y" : "N");
				}
				return sb.ToString();
			}
		}

        protected struct HomeDeliveryInfo
        {
			public string DeliveryType;
			public string DeliveryDate;
			public string DeliveryPhone;
			public string DeliveryInstructions;
		}

		protected struct LabelInfo
		{
			public string LabelFormatCode;
			public string LabelBufferPath;
			public string LabelPrintMode;
			public string PackageTotal;
			public string AirWaybillLabelIndicator;
		}

		protected struct IGDBrokerInfo
		{
			public string TradeNetworkBrokerOption;
			public string TradeNetworkBrokerAccountNumber;
			public Address ThirdPartyBrokerAddress;
			public string TradeNetworkBrokerPaymentType;
		}

		protected struct IGDLineHaulInfo
		{
			public string LineHaulBillingFlag;
			public string LineHaulBillingType;
			public string LineHaulBillingAccount;
		}

		protected struct PayInfo
		{
			public string PayTypeCode;
			public string PayorAccountNumber;
			public string BillToCountryCode;
		}

		protected struct FedxInsightInfo
		{
			public string SendersEmailAddress;
			public string RecipientsEmailAddress;
		}

		protected struct ITARInfo
		{
			public string ITARFlag;
			public string ITARLicenseExemptionNumber;
		}

		protected struct DutyInfo
		{
			public string DutyTaxPaymentType;
			public string DutyTaxPayorAccountNumber;
			public string DutyPayorCountryCode;
		}

		protected struct CustomsProcessingTypeInfo
		{
			public string CustomsProcessingType;
			public string CustomsProcessingReasonDescription;
		}

		protected struct TenderedNotificationInfo
		{
			public string SenderTenderedNotificationFlag;
			public string SenderEmailAddress;
			public string RecipientTenderedNotificationFlag;
			public string RecipientEmailAddress;
			public string OtherTenderedNotificationFlag;
			public string OtherEmailAddress;
			public string BrokerTenderedNotificationFlag;
			public string BrokerEmailAddress;
		}

		protected struct AlocoholicBeverageInfo
		{
			public string AlcoholFlag;
			public string AlcoholType;
			public string AlcoholPackaging;
			public string AlcoholVolume;
			public string AlcoholPackages;
			public string AlcoholRecipientType;
			public string AlcoholShipmentLabel;
		}

		protected struct SignatureReleaseInfo
		{
			public string SignatureReleaseFlag;
			public string SignatureReleaseNumber;
		}

		protected struct PriorityAlertInfo
		{
			public string PriorityAlertFlag;
			public string PackageContentInformation;
		}

		/// <summary>
		/// A class, so cTh and cTm can take a null ReturnInfo; the two methods handle null
		/// differently.
		/// </summary>
		protected class ReturnInfo
		{
			public string ReturnShipmentIndicator { get; set; }
			public string RMANumber { get; set; }
			public string ItemDescription { get; set; }
			public string EmailReturnAddress { get; set; }
			public string LabelExpirationDate { get; set; }
			public Address ShipperAddress { get; set; }

			public bool IsReturnShipment
			{
				// True only for indicator "2" or "3", the two values cTg sets; null, empty or any
				// other value means not a return shipment.
				get { return !string.IsNullOrEmpty(this.ReturnShipmentIndicator) && (this.ReturnShipmentIndicator == "2" || this.ReturnShipmentIndicator == "3"); }
			}
		}

		protected struct ReturnsClearanceInfo
		{
			public string ReturnsClearanceFlag;
			public string AssociatedOutboundTrackingNumber;
			public string AssociatedOutboundShipDate;
		}

		protected struct ShipAlertInfo
		{
			public string ShipperShipAlertFlag;
			public string ShipperDeliveryNotificationFlag;
			public string SendersEmailAddress;
			public string RecipientShipAlertFlag;
			public string RecipientDeliveryNotificationFlag;
			public string RecipientsEmailAddress;
			public string OtherShipAlertFlag;
			public string OtherDeliveryNotificationFlag;
			public string OtherEmailAddress;
			public string PersonalMessage;
			public string ShipperLanguageCode;
			public string RecipientLanguageCode;
		}

		#region commodities

		protected struct Commodity
		{
			public string CommodityLineItemWeight;
			public string DescriptionOfContents;
			public string CountryOfManufacture;
			public string ScheduleBExportHarmonizedCode;
			public string CommodityQuantity;
			public string UnitofMeasure;
			public string CommodityLineItemUnitValue;
			public string CommodityLineItemPartNumber;
			public string ExportLicenseNumber;
			public string LicenseExpirationDate;
			public string MarksAndNumbers;
		}
		#endregion

		#region structs for v12.0 shipbody

		/// <summary>
		/// Filled by cTJ; exactly one of CODFlag and ECODFlag is set to "Y" whenever a COD service
		/// is selected.
		/// </summary>
		protected struct CODInfo
		{
			public string ECODFlag;
			public string CODFlag;
			public string CODCollectAmount;
			public string CODCashierCheckOrMoneyOrder;
			public string CODCollectionType;
			public string CODRemitPayorName;
			public string CODReturnPhoneNumber;
			public string CODReturnCompanyName;
			public string CODReturnDepartment;
			public string CODReturnAddressLine1;
			public string CODReturnAddressLine2;
			public string CODReturnCity;
			public string CODReturnState;
			public string CODReturnPostalCode;
			public string CODAddFreightCharges;
			public string CODReturnReferenceIndicator;
		}

		#endregion

		/// <summary>
		/// Filled by cUd only when the export exception number splits into exactly two
		/// dash-separated parts.
		/// </summary>
		protected struct B13AFilingInfo
		{
			public string FilingType;
			public string ExportStatementData;
		}

		internal class dGH
		{
			public dGH(string input)
			{
				// The pattern finds the first run of digits, with any letters directly before it
				// taken as the prefix: "NA1993" gives prefix "NA" and id "1993", while "UN 1234"
				// gives an empty prefix and id "1234" because of the space. A null input throws.
				Regex regex = new Regex(@"(?<prefix>[a-zA-Z]+)?(?<id>\d+)");
				var match = regex.Match(input);

				// With no match, both groups return empty strings, so id and prefix are never
				// null.
				this.id = match.Groups["id"].Value;
				this.prefix = match.Groups["prefix"].Value;
			}

			private string id;
			private string prefix;

			public string dGL
			{
				get { return this.id; }
			}

			public NumberType dGN
			{
				get
				{
					// Only a prefix of "NA", in any case, gives NA; an empty or any other prefix
					// counts as UN.
					if (this.prefix != null && this.prefix.Equals("NA", StringComparison.InvariantCultureIgnoreCase))
					{
						return NumberType.NA;
					}
					return NumberType.UN;
				}
			}

			public enum NumberType
			{
				UN,
				NA
			}
		}
	}
}
