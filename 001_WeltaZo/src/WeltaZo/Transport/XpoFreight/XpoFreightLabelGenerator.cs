/*
 * Builds a ZPL printer label for one freight package from a shipment and the carrier settings of
 * its site account. The constructor does all the data gathering up front. It resolves the account
 * settings and normalises the ship-from and ship-to blocks to five upper-cased lines each. It also
 * formats the pickup date and derives the tracking, PRO and customer reference strings into
 * private fields. GenerateZpl then places those stored values, plus weight, piece count and the
 * label references computed on read, at fixed coordinates in one of two layouts chosen by the
 * account's label format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Helpers;

namespace WeltaZo.Transport.XpoFreight
{
	/// <summary>
	/// Built once per package; the constructor gathers the label values and GenerateZpl reads them
	/// back, so nothing needs to be called in between.
	/// </summary>
	internal class XpoFreightLabelGenerator
	{
		/// <summary>
		/// Order matters here: accountProperties has to be resolved before the reference lookups
		/// below, because they read its field names and codes.
		/// </summary>
		public XpoFreightLabelGenerator( WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package )
		{
			this.shipment = shipment;
			this.package = package;
			// The account must carry the carrier-specific properties type, since the `as` cast
			// yields null for any other type and the reference lookups below read it directly.
			WeltaZo.Integration.DataObjects.Management.Account account = WeltaZo.Integration.AccountsCache.AccountsCache.Instance.GetSiteAccounts( shipment.ShipmentInfo.ShipmentIdentifier.SiteName ).GetAccount( shipment.ShipmentInfo.SiteAccount );
			this.accountProperties = ( account.AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.XpoAccountProperties );
			// Ship-from lines keep their order and get blanks appended at the end, so the block
			// stays top-aligned. For example, an empty contact name gives company, street, city
			// line, phone, then one blank.
			this.ShipFromLines = this.PadAddressLines( new string[]
			{
				shipment.ShipmentInfo.ShipFromAddress.CompanyName,
				shipment.ShipmentInfo.ShipFromAddress.ContactName,
				shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
				this.FormatCityStateZip( shipment.ShipmentInfo.ShipFromAddress.City, shipment.ShipmentInfo.ShipFromAddress.State, shipment.ShipmentInfo.ShipFromAddress.PostalCode ),
				shipment.ShipmentInfo.ShipFromAddress.PhoneNumber
			} );
			// Ship-to lines get their blanks inserted at the front instead, so the block sits
			// against the bottom of its area. Two missing entries give two blank rows followed by
			// the three present ones.
			this.ShipToLines = this.PadAddressLinesTop( new string[]
			{
				shipment.ShipmentInfo.ShipToAddress.CompanyName,
				shipment.ShipmentInfo.ShipToAddress.ContactName,
				shipment.ShipmentInfo.ShipToAddress.AddressLine1,
				this.FormatCityStateZip( shipment.ShipmentInfo.ShipToAddress.City, shipment.ShipmentInfo.ShipToAddress.State, shipment.ShipmentInfo.ShipToAddress.PostalCode ),
				shipment.ShipmentInfo.ShipToAddress.PhoneNumber
			} );
			// Only the date part is kept. In a custom .NET format the '/' is replaced by the
			// current culture's date separator, so the printed separator follows the thread
			// culture.
			this.PickupDate = package.ShipDateTime.Date.ToString( "MM/dd/yyyy" );
			// The route code from the shipment-level ship result is what the destination box
			// prints.
			this.DestinationSic = shipment.ShipmentInfo.ShipResult.RouteCode;
			// Tracking always comes from package 1 of the shipment, not from the package passed
			// in. When it is null or empty, both TrackingNumber and ProNumber stay null and print
			// as empty fields.
			if ( !string.IsNullOrEmpty( shipment.GetPackage( 1 ).ShipResult.TrackingNumber ) )
			{
				this.TrackingNumber = shipment.GetPackage( 1 ).ShipResult.TrackingNumber;
				// The PRO number is the tracking number with a dash after the third character,
				// e.g. 123456789 becomes 123-456789. Insert throws if the tracking number is
				// shorter than three characters.
				this.ProNumber = shipment.GetPackage( 1 ).ShipResult.TrackingNumber.Insert( 3, "-" );
			}
			// Each of the three reference slots names a request field in the account settings. The
			// value is looked up for this shipment and package and is kept only when it has
			// non-whitespace text.
			string text = Shipping.GetRequestShipField( shipment.ShipmentInfo, package, this.accountProperties.AdditionalReference1Field );
			if ( !string.IsNullOrWhiteSpace( text ) )
			{
				// Formatted as value, dash, code; a null code leaves the trailing separator, e.g.
				// value PO123 with no code gives 'PO123 - '.
				this.AdditionalReference1 = string.Format( "{0} - {1}", text, this.accountProperties.AdditionalReference1Code ?? string.Empty );
			}
			string requestShipField = Shipping.GetRequestShipField( shipment.ShipmentInfo, package, this.accountProperties.AdditionalReference2Field );
			if ( !string.IsNullOrWhiteSpace( requestShipField ) )
			{
				this.AdditionalReference2 = string.Format( "{0} - {1}", requestShipField, this.accountProperties.AdditionalReference2Code ?? string.Empty );
			}
			string requestShipField2 = Shipping.GetRequestShipField( shipment.ShipmentInfo, package, this.accountProperties.AdditionalReference3Field );
			if ( !string.IsNullOrWhiteSpace( requestShipField2 ) )
			{
				this.AdditionalReference3 = string.Format( "{0} - {1}", requestShipField2, this.accountProperties.AdditionalReference3Code ?? string.Empty );
			}
		}

		/// <summary>
		/// Returns the whole label as one ^XA … ^XZ ZPL block. The two layouts are tested
		/// independently, and a label format other than these two produces an empty string rather
		/// than an error.
		/// </summary>
		public string GenerateZpl()
		{
			StringBuilder stringBuilder = new StringBuilder();
			bool flag = this.accountProperties.LabelFormat == WeltaZo.Integration.DataObjects.Management.XpoLabelFormat.FourBySix;
			if ( flag )
			{
				// ^XA opens the label format. Each field after it is a ^FO origin, a font command,
				// ^FD data and a closing ^FS.
				stringBuilder.Append( "^XA" );
				// Address rows are read at indices 0 to 4; the constructor's padding guarantees at
				// least five entries, so these reads stay inside the array.
				stringBuilder.AppendFormat( "^FO0040,0040^CF0,28,28^FD{0}^FS", this.ShipFromLines[ 0 ] );
				stringBuilder.AppendFormat( "^FO0040,0068^CF0,28,28^FD{0}^FS", this.ShipFromLines[ 1 ] );
				stringBuilder.AppendFormat( "^FO0040,0094^CF0,28,28^FD{0}^FS", this.ShipFromLines[ 2 ] );
				stringBuilder.AppendFormat( "^FO0040,0124^CF0,28,28^FD{0}^FS", this.ShipFromLines[ 3 ] );
				stringBuilder.AppendFormat( "^FO0040,0152^CF0,28,28^FD{0}^FS", this.ShipFromLines[ 4 ] );
				stringBuilder.AppendFormat( "^FO0400,0047^CF0,28,28^FDPickup: {0}^FS", this.PickupDate );
				// Weight is the shipment total from the ship result, not the weight of this
				// package.
				stringBuilder.AppendFormat( "^FO0400,0075^CF0,28,28^FDWeight: {0}^FS", this.shipment.ShipmentInfo.ShipResult.TotalShipWeight );
				// Pieces sums HandlingUnits over every freight item of the shipment, e.g. items
				// with 2 and 3 units print 5.
				stringBuilder.AppendFormat( "^FO0400,0103^CF0,28,28^FDPieces: {0}^FS", this.shipment.ShipmentInfo.FreightDetail.FreightItems.Sum( ( WeltaZo.Integration.DataObjects.Shipping.FreightItem x ) => x.HandlingUnits ) );
				stringBuilder.AppendFormat( "^FO0040,0189^A0N,30,33^FDTo:^FS" );
				stringBuilder.AppendFormat( "^FO0120,0194^CF0,28,28^FD{0}^FS", this.ShipToLines[ 0 ] );
				stringBuilder.AppendFormat( "^FO0120,0221^CF0,28,28^FD{0}^FS", this.ShipToLines[ 1 ] );
				stringBuilder.AppendFormat( "^FO0120,0248^CF0,28,28^FD{0}^FS", this.ShipToLines[ 2 ] );
				stringBuilder.AppendFormat( "^FO0120,0275^CF0,28,28^FD{0}^FS", this.ShipToLines[ 3 ] );
				stringBuilder.AppendFormat( "^FO0120,0302^CF0,28,28^FD{0}^FS", this.ShipToLines[ 4 ] );
				stringBuilder.AppendFormat( "^FO0040,350^A0N,30,33^FDCustomer Reference Numbers:^FS" );
				// An empty reference slot prints as an empty field, because a null format argument
				// renders as an empty string.
				stringBuilder.AppendFormat( "^FO0120,0384^A0N,25,25^FD{0}^FS", this.AdditionalReference1 );
				stringBuilder.AppendFormat( "^FO0120,0410^A0N,25,25^FD{0}^FS", this.AdditionalReference2 );
				stringBuilder.AppendFormat( "^FO0120,0436^A0N,25,25^FD{0}^FS", this.AdditionalReference3 );
				stringBuilder.AppendFormat( "^FO0290,0480^A0N,30,33^FDPRO#:^FS" );
				stringBuilder.AppendFormat( "^FO0290,0504^CFT,0,0^FD{0}^FS", this.ProNumber );
				// This layout encodes the tracking number as a DataMatrix symbol (^BX); the second
				// layout uses a Code 39 barcode (^B3) instead.
				stringBuilder.AppendFormat( "^FO0040,0480^CF0,0,0^BXN,17,200^FD{0}^FS", this.TrackingNumber );
				// ^GB draws the boxed column on the right that holds the destination code and the
				// two values below it.
				stringBuilder.AppendFormat( "^FO0660,0110^GB90,40,2^FS" );
				stringBuilder.AppendFormat( "^FO0688,0116^CF0,16,22^FDXPO^FS" );
				stringBuilder.AppendFormat( "^FO0666,0133^CF0,16,22^FDUse Only^FS" );
				stringBuilder.AppendFormat( "^FO0660,0148^GB90,116,2^FS" );
				stringBuilder.AppendFormat( "^FO0680,0155^CF0,12,15^FDDest SIC^FS" );
				stringBuilder.AppendFormat( "^FO0677,0200^CF0,30,30^FD{0}^FS", this.DestinationSic );
				stringBuilder.AppendFormat( "^FO0660,0262^GB90,116,2^FS" );
				stringBuilder.AppendFormat( "^FO0685,0275^CF0,12,15^FDSingle^FS" );
				stringBuilder.AppendFormat( "^FO0678,0290^CF0,12,15^FDShipment?^FS" );
				stringBuilder.AppendFormat( "^FO0690,0325^CF0,30,30^FD{0}^FS", this.SingleShipment );
				stringBuilder.AppendFormat( "^FO0660,0376^GB90,116,2^FS" );
				stringBuilder.AppendFormat( "^FO0690,0385^CF0,12,15^FDMotor^FS" );
				stringBuilder.AppendFormat( "^FO0690,0400^CF0,12,15^FDMoves^FS" );
				stringBuilder.AppendFormat( "^FO0690,0425^CF0,30,30^FD{0}^FS", this.MotorMoves );
				stringBuilder.AppendFormat( "^FO0340,0622^CFV^FDXPO^FS" );
				stringBuilder.AppendFormat( "^FO0570,0670^ADN,0,8^FDltl.xpo.com^FS" );
				// Each label reference property runs its own request-field lookup at this point,
				// at print time, rather than in the constructor.
				stringBuilder.AppendFormat( "^FO0020,1120^A0N,22,22^FD{0}^FS", this.LabelReference1 );
				stringBuilder.AppendFormat( "^FO0020,1150^A0N,22,22^FD{0}^FS", this.LabelReference2 );
				stringBuilder.AppendFormat( "^FO0020,1180^A0N,22,22^FD{0}^FS", this.LabelReference3 );
				stringBuilder.AppendFormat( "^XZ" );
			}
			// Second layout: the same data with larger fonts, different positions and a linear
			// barcode.
			bool flag2 = this.accountProperties.LabelFormat == WeltaZo.Integration.DataObjects.Management.XpoLabelFormat.FourBySixPdf;
			if ( flag2 )
			{
				stringBuilder.Append( "^XA" );
				stringBuilder.AppendFormat( "^FO0040,0040^CF0,30,35^FD{0}^FS", this.ShipFromLines[ 0 ] );
				stringBuilder.AppendFormat( "^FO0040,0067^CF0,30,35^FD{0}^FS", this.ShipFromLines[ 1 ] );
				stringBuilder.AppendFormat( "^FO0040,0094^CF0,30,35^FD{0}^FS", this.ShipFromLines[ 2 ] );
				stringBuilder.AppendFormat( "^FO0040,0121^CF0,30,35^FD{0}^FS", this.ShipFromLines[ 3 ] );
				stringBuilder.AppendFormat( "^FO0040,0148^CF0,30,35^FD{0}^FS", this.ShipFromLines[ 4 ] );
				stringBuilder.AppendFormat( "^FO0510,0043^CF0,30,35^FDPickup: {0}^FS", this.PickupDate );
				stringBuilder.AppendFormat( "^FO0510,0073^CF0,30,35^FDWeight: {0}^FS", this.shipment.ShipmentInfo.ShipResult.TotalShipWeight );
				stringBuilder.AppendFormat( "^FO0510,0103^CF0,30,35^FDPieces: {0}^FS", this.shipment.ShipmentInfo.FreightDetail.FreightItems.Sum( ( WeltaZo.Integration.DataObjects.Shipping.FreightItem x ) => x.HandlingUnits ) );
				stringBuilder.AppendFormat( "^FO0580,0180^GB170,66,2^FS" );
				stringBuilder.AppendFormat( "^FO0600,0186^CF0,30,35^FDXPO^FS" );
				stringBuilder.AppendFormat( "^FO0600,0213^CF0,30,35^FDUse Only^FS" );
				stringBuilder.AppendFormat( "^FO0580,0246^GB170,166,2^FS" );
				stringBuilder.AppendFormat( "^FO0605,0255^CF0,30,35^FDDest SIC^FS" );
				stringBuilder.AppendFormat( "^FO0615,0320^AD0,50,30^FD{0}^FS", this.DestinationSic );
				stringBuilder.AppendFormat( "^FO0580,0412^GB170,166,2^FS" );
				stringBuilder.AppendFormat( "^FO0625,0425^CF0,30,35^FDSingle^FS" );
				stringBuilder.AppendFormat( "^FO0590,0453^CF0,30,35^FDShipment?^FS" );
				stringBuilder.AppendFormat( "^FO0650,0425^CF0,30,35^FD{0}^FS", this.SingleShipment );
				stringBuilder.AppendFormat( "^FO0580,0578^GB170,166,2^FS" );
				stringBuilder.AppendFormat( "^FO0630,0585^CF0,30,35^FDMotor^FS" );
				stringBuilder.AppendFormat( "^FO0625,0610^CF0,30,35^FDMoves^FS" );
				stringBuilder.AppendFormat( "^FO0650,0540^CF0,30,35^FD{0}^FS", this.MotorMoves );
				stringBuilder.AppendFormat( "^FO0040,0200^CF0,30,35^FDTo:^FS" );
				stringBuilder.AppendFormat( "^FO0100,0200^CF0,30,35^FD{0}^FS", this.ShipToLines[ 0 ] );
				stringBuilder.AppendFormat( "^FO0100,0230^CF0,30,35^FD{0}^FS", this.ShipToLines[ 1 ] );
				stringBuilder.AppendFormat( "^FO0100,0260^CF0,30,35^FD{0}^FS", this.ShipToLines[ 2 ] );
				stringBuilder.AppendFormat( "^FO0100,0290^CF0,30,35^FD{0}^FS", this.ShipToLines[ 3 ] );
				stringBuilder.AppendFormat( "^FO0100,0320^CF0,30,35^FD{0}^FS", this.ShipToLines[ 4 ] );
				stringBuilder.AppendFormat( "^FO0040,0380^CF0,30,35^FDCustomer Reference Numbers:^FS" );
				stringBuilder.AppendFormat( "^FO0200,0410^CF0,30,35^FD{0}^FS", this.AdditionalReference1 );
				stringBuilder.AppendFormat( "^FO0200,0440^CF0,30,35^FD{0}^FS", this.AdditionalReference2 );
				stringBuilder.AppendFormat( "^FO0200,0470^CF0,30,35^FD{0}^FS", this.AdditionalReference3 );
				stringBuilder.AppendFormat( "^FO0020,0585^AD0,50,30^FDPRO#:^FS" );
				stringBuilder.AppendFormat( "^FO0210,0585^AD0,50,30^FD{0}^FS", this.ProNumber );
				// Code 39 barcode of the tracking number with the printed interpretation line
				// turned off.
				stringBuilder.AppendFormat( "^FO0100,0642^BY3^B3N,N,100,N,N^FD{0}^FS", this.TrackingNumber );
				// The page count text is a fixed literal in this layout.
				stringBuilder.AppendFormat( "^FO0040,0800^CF0,30,35^FDLabel 1 of 1^FS" );
				stringBuilder.AppendFormat( "^FO0290,0775^CF0,75,125^FDXPO^FS" );
				stringBuilder.AppendFormat( "^FO0605,0800^CF0,35,35^FDltl.xpo.com^FS" );
				stringBuilder.AppendFormat( "^FO0020,1120^A0N,22,22^FD{0}^FS", this.LabelReference1 );
				stringBuilder.AppendFormat( "^FO0020,1150^A0N,22,22^FD{0}^FS", this.LabelReference2 );
				stringBuilder.AppendFormat( "^FO0020,1180^A0N,22,22^FD{0}^FS", this.LabelReference3 );
				stringBuilder.AppendFormat( "^XZ" );
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Joins the parts as 'City, ST 12345'. Null parts become empty but the comma and space
		/// remain, so the result is never empty and the padding methods always keep it.
		/// </summary>
		protected string FormatCityStateZip( string city, string state, string zip )
		{
			return string.Format( "{0}, {1} {2}", city, state, zip );
		}

		/// <summary>
		/// Drops null and empty entries, pads the end with empty strings up to five and upper-cases
		/// everything. A null array yields five empty strings. More than five non-empty inputs come
		/// back unpadded and longer than five.
		/// </summary>
		protected string[] PadAddressLines( params string[] values )
		{
			List< string > list = new List< string >();
			bool flag = values != null;
			if ( flag )
			{
				list = values.ToList< string >();
			}
			List< string > source = list.Where( ( string x ) => !string.IsNullOrEmpty( x ) ).ToList< string >();
			int num = 5 - source.Count< string >();
			bool flag2 = num > 0;
			if ( flag2 )
			{
				for ( int i = 0; i < num; i++ )
				{
					source.Add( string.Empty );
				}
			}
			return ( from x in source
			select x.ToUpper() ).ToArray< string >();
		}

		/// <summary>
		/// Same filtering and upper-casing as PadAddressLines, but each blank is inserted at index
		/// 0, so the present lines keep their order at the end. For example, three values give two
		/// blanks and then the three values.
		/// </summary>
		protected string[] PadAddressLinesTop( params string[] values )
		{
			List< string > list = new List< string >();
			bool flag = values != null;
			if ( flag )
			{
				list = values.ToList< string >();
			}
			List< string > source = list.Where( ( string x ) => !string.IsNullOrEmpty( x ) ).ToList< string >();
			int num = 5 - source.Count< string >();
			bool flag2 = num > 0;
			if ( flag2 )
			{
				for ( int i = 0; i < num; i++ )
				{
					source.Insert( 0, string.Empty );
				}
			}
			return ( from x in source
			select x.ToUpper() ).ToArray< string >();
		}

		protected string AdditionalReference1
		{
			get
			{
				return additionalReference1;
			}
			set
			{
				additionalReference1 = value;
			}
		}

		protected string AdditionalReference2
		{
			get
			{
				return additionalReference2;
			}
			set
			{
				additionalReference2 = value;
			}
		}

		protected string AdditionalReference3
		{
			get
			{
				return additionalReference3;
			}
			set
			{
				additionalReference3 = value;
			}
		}

		protected string PickupDate
		{
			get
			{
				return pickupDate;
			}
			set
			{
				pickupDate = value;
			}
		}

		protected string[] ShipFromLines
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

		protected string[] ShipToLines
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

		protected string DestinationSic
		{
			get
			{
				return destinationSic;
			}
			set
			{
				destinationSic = value;
			}
		}

		protected string TrackingNumber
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

		protected string ProNumber
		{
			get
			{
				return proNumber;
			}
			set
			{
				proNumber = value;
			}
		}

		protected string SingleShipment
		{
			get
			{
				return singleShipment;
			}
			set
			{
				singleShipment = value;
			}
		}

		protected string MotorMoves
		{
			get
			{
				return motorMoves;
			}
			set
			{
				motorMoves = value;
			}
		}

		/// <summary>
		/// Computed on every read as the configured caption, a space and the upper-cased request
		/// field value; caption 'PO:' and value 'ab12' give 'PO: AB12'. It is empty when the
		/// account settings are null, no field is configured or the value is empty.
		/// </summary>
		protected string LabelReference1
		{
			get
			{
				bool flag = this.accountProperties != null && !string.IsNullOrEmpty( this.accountProperties.LabelRef1Field );
				if ( flag )
				{
					string requestShipField = Shipping.GetRequestShipField( this.shipment.ShipmentInfo, this.package, this.accountProperties.LabelRef1Field );
					bool flag2 = !string.IsNullOrEmpty( requestShipField );
					if ( flag2 )
					{
						return string.Format( "{0} {1}", this.accountProperties.LabelRef1Text, requestShipField.ToUpper() );
					}
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Same rule as LabelReference1, using the second configured field and caption.
		/// </summary>
		protected string LabelReference2
		{
			get
			{
				bool flag = this.accountProperties != null && !string.IsNullOrEmpty( this.accountProperties.LabelRef2Field );
				if ( flag )
				{
					string requestShipField = Shipping.GetRequestShipField( this.shipment.ShipmentInfo, this.package, this.accountProperties.LabelRef2Field );
					bool flag2 = !string.IsNullOrEmpty( requestShipField );
					if ( flag2 )
					{
						return string.Format( "{0} {1}", this.accountProperties.LabelRef2Text, requestShipField.ToUpper() );
					}
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Same rule as LabelReference1, using the third configured field and caption.
		/// </summary>
		protected string LabelReference3
		{
			get
			{
				bool flag = this.accountProperties != null && !string.IsNullOrEmpty( this.accountProperties.LabelRef3Field );
				if ( flag )
				{
					string requestShipField = Shipping.GetRequestShipField( this.shipment.ShipmentInfo, this.package, this.accountProperties.LabelRef3Field );
					bool flag2 = !string.IsNullOrEmpty( requestShipField );
					if ( flag2 )
					{
						return string.Format( "{0} {1}", this.accountProperties.LabelRef3Text, requestShipField.ToUpper() );
					}
				}
				return string.Empty;
			}
		}

		private string additionalReference1;

		private string additionalReference2;

		private string additionalReference3;

		private string pickupDate;

		/// <summary>
		/// Holds at least five entries once the constructor has run; GenerateZpl reads indices 0 to
		/// 4.
		/// </summary>
		private string[] shipFromLines;

		private string[] shipToLines;

		private string destinationSic;

		private string trackingNumber;

		private string proNumber;

		private string singleShipment;

		private string motorMoves;

		/// <summary>
		/// Kept so the label reference getters can look up request fields for this shipment and
		/// package on each read.
		/// </summary>
		private readonly WeltaZo.Core.Shipment shipment;

		private readonly WeltaZo.Integration.DataObjects.Shipping.Package package;

		/// <summary>
		/// Resolved once in the constructor; its LabelFormat selects the layout in GenerateZpl and
		/// its field settings drive every reference value.
		/// </summary>
		private readonly WeltaZo.Integration.DataObjects.Management.XpoAccountProperties accountProperties;
	}
}
