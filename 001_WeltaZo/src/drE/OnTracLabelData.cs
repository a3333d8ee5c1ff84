/*
 * Holds every value printed on a label and gives it back in printer-ready form. Most string
 * getters turn null into an empty string and uppercase it, and ToPostalCode forces a
 * five-character value. The service code on Service decides the description, the level code and
 * the width of the service box. Pdf417Data joins a fixed sequence of truncated fields into the
 * barcode payload. qb gathers the getters into a dictionary whose keys match the {Name}
 * placeholders in OnTracLabelTemplate. Setters store raw values, so every read normalises again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;
using at;

namespace drE
{
	internal class OnTracLabelData : qa
	{
		public SiteService Service
		{
			get
			{
				return this.service;
			}
			set
			{
				this.service = value;
			}
		}

		public string FromCompany
		{
			get
			{
				// The ?? keeps ToUpper from throwing on an unset value. The same null-to-empty and
				// uppercase pattern repeats in the other uppercase string getters.
				string text = this.fromCompany ?? "";
				return text.ToUpper();
			}
			set
			{
				this.fromCompany = value;
			}
		}

		public string FromAddress
		{
			get
			{
				string text = this.fromAddress ?? "";
				return text.ToUpper();
			}
			set
			{
				this.fromAddress = value;
			}
		}

		public string FromCity
		{
			get
			{
				string text = this.fromCity ?? "";
				return text.ToUpper();
			}
			set
			{
				this.fromCity = value;
			}
		}

		public string FromState
		{
			get
			{
				string text = this.fromState ?? "";
				return text.ToUpper();
			}
			set
			{
				this.fromState = value;
			}
		}

		public string FromPostalCode
		{
			get
			{
				string text = this.fromPostalCode ?? "";
				return text.ToUpper();
			}
			set
			{
				this.fromPostalCode = value;
			}
		}

		public string FromPhone
		{
			get
			{
				string text = this.fromPhone ?? "";
				return text.ToUpper();
			}
			set
			{
				this.fromPhone = value;
			}
		}

		public string OriginPostalCode
		{
			get
			{
				string text = this.originPostalCode ?? "";
				return text.ToUpper();
			}
			set
			{
				this.originPostalCode = value;
			}
		}

		public string ToCompany
		{
			get
			{
				string text = this.toCompany ?? "";
				return text.ToUpper();
			}
			set
			{
				this.toCompany = value;
			}
		}

		public string ToContact
		{
			get
			{
				string text = this.toContact ?? "";
				return text.ToUpper();
			}
			set
			{
				this.toContact = value;
			}
		}

		public string ToAddressLine1
		{
			get
			{
				string text = this.toAddressLine1 ?? "";
				return text.ToUpper();
			}
			set
			{
				this.toAddressLine1 = value;
			}
		}

		public string ToAddressLine2
		{
			get
			{
				string text = this.toAddressLine2 ?? "";
				return text.ToUpper();
			}
			set
			{
				this.toAddressLine2 = value;
			}
		}

		public string ToAddressLine3
		{
			get
			{
				string text = this.toAddressLine3 ?? "";
				return text.ToUpper();
			}
			set
			{
				this.toAddressLine3 = value;
			}
		}

		public string ToCity
		{
			get
			{
				string text = this.toCity ?? "";
				return text.ToUpper();
			}
			set
			{
				this.toCity = value;
			}
		}

		public string ToState
		{
			get
			{
				string text = this.toState ?? "";
				return text.ToUpper();
			}
			set
			{
				this.toState = value;
			}
		}

		public string ToPostalCode
		{
			get
			{
				// Always gives five characters or fewer. Null or empty becomes "00000", and
				// "90210-1234" becomes "90210". A value shorter than five characters is returned
				// unpadded and not uppercased.
				if (string.IsNullOrEmpty(this.toPostalCode))
				{
					return "00000";
				}
				if (this.toPostalCode.Length > 5)
				{
					return this.toPostalCode.Substring(0, 5);
				}
				return this.toPostalCode;
			}
			set
			{
				this.toPostalCode = value;
			}
		}

		public string ToCountry
		{
			get
			{
				string text = this.toCountry ?? "";
				return text.ToUpper();
			}
			set
			{
				this.toCountry = value;
			}
		}

		public string ToCountryNumericCode
		{
			get
			{
				string text = this.toCountryNumericCode ?? "";
				return text.ToUpper();
			}
			set
			{
				this.toCountryNumericCode = value;
			}
		}

		public string ToPhone
		{
			get
			{
				// Not uppercased like the other address values: the stored phone value is passed
				// to ShipmentHelpers.fe on every read.
				return App.Shipping.Support.ShipmentHelpers.fe(this.toPhone);
			}
			set
			{
				this.toPhone = value;
			}
		}

		public string Reference
		{
			get
			{
				string text = this.reference ?? "";
				return text.ToUpper();
			}
			set
			{
				this.reference = value;
			}
		}

		public decimal Weight
		{
			get
			{
				return this.weight;
			}
			set
			{
				this.weight = value;
			}
		}

		public string PackageNumber
		{
			get
			{
				string text = this.packageNumber ?? "";
				return text.ToUpper();
			}
			set
			{
				this.packageNumber = value;
			}
		}

		public string PackageCount
		{
			get
			{
				string text = this.packageCount ?? "";
				return text.ToUpper();
			}
			set
			{
				this.packageCount = value;
			}
		}

		public string RouteCode
		{
			get
			{
				string text = this.routeCode ?? "";
				return text.ToUpper();
			}
			set
			{
				this.routeCode = value;
			}
		}

		public string TrackingNumber
		{
			get
			{
				string text = this.trackingNumber ?? "";
				return text.ToUpper();
			}
			set
			{
				this.trackingNumber = value;
			}
		}

		public string LabelRef1Text
		{
			get
			{
				// An empty or unset caption falls back to "REF 1:". A caption that is set is
				// returned as stored, without uppercasing.
				if (!string.IsNullOrEmpty(this.labelRef1Text))
				{
					return this.labelRef1Text;
				}
				return "REF 1:";
			}
			set
			{
				this.labelRef1Text = value;
			}
		}

		public string LabelRef2Text
		{
			get
			{
				if (!string.IsNullOrEmpty(this.labelRef2Text))
				{
					return this.labelRef2Text;
				}
				return "REF 2:";
			}
			set
			{
				this.labelRef2Text = value;
			}
		}

		public string LabelRef3Text
		{
			get
			{
				if (!string.IsNullOrEmpty(this.labelRef3Text))
				{
					return this.labelRef3Text;
				}
				return "REF 3:";
			}
			set
			{
				this.labelRef3Text = value;
			}
		}

		public string LabelRef1Field
		{
			get
			{
				// Null becomes empty, so OnTracLabel.ToString's IsNullOrEmpty test only drops the
				// line when no value was found.
				return this.labelRef1Field ?? string.Empty;
			}
			set
			{
				this.labelRef1Field = value;
			}
		}

		public string LabelRef2Field
		{
			get
			{
				return this.labelRef2Field ?? string.Empty;
			}
			set
			{
				this.labelRef2Field = value;
			}
		}

		public string LabelRef3Field
		{
			get
			{
				return this.labelRef3Field ?? string.Empty;
			}
			set
			{
				this.labelRef3Field = value;
			}
		}

		public bool IsCod
		{
			get
			{
				return this.isCod;
			}
			set
			{
				this.isCod = value;
			}
		}

		public bool IsCodSecured
		{
			get
			{
				return this.isCodSecured;
			}
			set
			{
				this.isCodSecured = value;
			}
		}

		public decimal CodAmount
		{
			get
			{
				return this.codAmount;
			}
			set
			{
				this.codAmount = value;
			}
		}

		public bool IsSaturdayDelivery
		{
			get
			{
				return this.isSaturdayDelivery;
			}
			set
			{
				this.isSaturdayDelivery = value;
			}
		}

		public bool IsLetter
		{
			get
			{
				// Requires Service and its ServiceType to be non-null, or the read throws. "ltr"
				// also matches because case is ignored. The result feeds flag 22Z of the PDF417
				// data.
				return this.Service.ServiceType.Equals("LTR", StringComparison.InvariantCultureIgnoreCase);
			}
		}

		public bool SignatureRequired
		{
			get
			{
				return this.signatureRequired;
			}
			set
			{
				this.signatureRequired = value;
			}
		}

		public bool AdultSignatureRequired
		{
			get
			{
				return this.adultSignatureRequired;
			}
			set
			{
				this.adultSignatureRequired = value;
			}
		}

		public bool ResidentialSignatureRequired
		{
			get
			{
				return this.residentialSignatureRequired;
			}
			set
			{
				this.residentialSignatureRequired = value;
			}
		}

		public string Instructions
		{
			get
			{
				// Returned unchanged and may be null; OnTracLabel uppercases it before storing.
				return this.instructions;
			}
			set
			{
				this.instructions = value;
			}
		}

		public string ServiceDescription
		{
			get
			{
				// The == comparison is case-sensitive, so only "G" and "S" select the Sunrise
				// texts. Any other code, including "g" or null, gives GROUND.
				if (this.Service.ServiceTypeCode == "G")
				{
					return "SUNRISE GOLD";
				}
				if (this.Service.ServiceTypeCode == "S")
				{
					return "SUNRISE";
				}
				return "GROUND";
			}
		}

		public string ServiceLevelCode
		{
			get
			{
				// Pairs with ServiceDescription: G gives 03, S gives 02, anything else gives 01.
				// The code is used in both the ServiceCode barcode value and the PDF417 data.
				if (this.Service.ServiceTypeCode == "G")
				{
					return "03";
				}
				if (this.Service.ServiceTypeCode == "S")
				{
					return "02";
				}
				return "01";
			}
		}

		public string AccountNumber
		{
			get
			{
				string text = this.accountNumber ?? "";
				return text.ToUpper();
			}
			set
			{
				this.accountNumber = value;
			}
		}

		public string ThirdPartyAccount
		{
			get
			{
				string text = this.thirdPartyAccount ?? "";
				return text.ToUpper();
			}
			set
			{
				this.thirdPartyAccount = value;
			}
		}

		public decimal DeclaredValue
		{
			get
			{
				return this.declaredValue;
			}
			set
			{
				this.declaredValue = value;
			}
		}

		public string Pdf417Data
		{
			get
			{
				// The template prints this field with ^FH, so each "_" followed by two hex digits
				// becomes that single byte on the printer. Field order and the empty positions are
				// part of the layout: adding or removing an Append shifts every later field.
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("[)>_1E");
				stringBuilder.Append("01_1D02");
				stringBuilder.Append(this.Truncate(this.ToPostalCode, 6) + "_1D");
				stringBuilder.Append(this.Truncate(this.ToCountryNumericCode, 3) + "_1D");
				stringBuilder.Append(this.Truncate(this.ServiceLevelCode, 3) + "_1D");
				stringBuilder.Append(this.Truncate(this.TrackingNumber, 15) + "_1D");
				stringBuilder.Append("EMSY_1D");
				stringBuilder.Append(this.Truncate(this.AccountNumber, 8) + "_1D");
				// The day of the year is written without padding, so the 32nd day of the year
				// gives "32".
				stringBuilder.Append(this.Truncate(this.ShipDate.DayOfYear.ToString(), 3) + "_1D");
				stringBuilder.Append("_1D");
				stringBuilder.Append("1/1_1D");
				// The "####.##" format drops trailing zeros and has no digit before the point that
				// must print. 12.5 becomes "12.5", and 0 becomes an empty string.
				stringBuilder.Append(this.Weight.ToString("####.##") + "LB_1D");
				stringBuilder.Append("N_1D");
				stringBuilder.Append(this.Truncate(this.ToAddressLine1, 30) + "_1D");
				stringBuilder.Append(this.Truncate(this.ToCity, 30) + "_1D");
				stringBuilder.Append(this.Truncate(this.ToState, 2) + "_1D");
				stringBuilder.Append(this.Truncate(this.ToContact, 35));
				stringBuilder.Append("_1E");
				stringBuilder.Append("06_1D");
				stringBuilder.Append("3Z01_1D");
				// ToCompany never returns null, so the contact name is used only when the company
				// is empty.
				stringBuilder.Append("11Z" + this.Truncate(string.IsNullOrEmpty(this.ToCompany) ? this.ToContact : this.ToCompany, 25) + "_1D");
				stringBuilder.Append("12Z" + this.Truncate(this.ToPhone, 10) + "_1D");
				stringBuilder.Append("14Z" + this.Truncate(this.ToAddressLine2, 30) + "_1D");
				stringBuilder.Append("15Z" + this.Truncate(this.OriginPostalCode, 5) + "_1D");
				// S for secured COD and U for unsecured. When the package is not COD the slot
				// stays empty, and the amount formats as empty because it is still 0.
				string codType = this.IsCod ? (this.IsCodSecured ? "S" : "U") : string.Empty;
				// The COD amount, its type and the declared value share one element, separated by
				// _1C. For example, 150 secured COD with no insurance gives "20Z150_1CS_1C_1D".
				stringBuilder.Append("20Z" + this.Truncate(this.CodAmount.ToString("####.##"), 8) + "_1C" + codType + "_1C" + this.Truncate(this.DeclaredValue.ToString("####.##"), 10) + "_1D");
				stringBuilder.Append("21Z" + (this.SignatureRequired || this.AdultSignatureRequired || this.ResidentialSignatureRequired ? "1" : "0") + "_1D");
				stringBuilder.Append("22Z" + (this.IsLetter ? "1" : "0") + "_1D");
				stringBuilder.Append("23Z" + this.Truncate(this.ThirdPartyAccount, 8) + "_1D");
				stringBuilder.Append("24Z" + (this.IsSaturdayDelivery ? "1" : "0") + "_1D");
				stringBuilder.Append("9K" + this.Truncate(this.Reference, 30) + "_1D");
				stringBuilder.Append("_1E");
				stringBuilder.Append("_04");
				return stringBuilder.ToString();
			}
		}

		public DateTime ShipDate
		{
			get
			{
				return this.shipDate;
			}
			set
			{
				this.shipDate = value;
			}
		}

		public Dictionary<string, string> qb()
		{
			this.GetNotes();
			// Always exactly five entries, so indexes 0 to 4 below are safe.
			string[] addressLines = this.GetAddressLines(this.ToContact, this.ToCompany, this.ToAddressLine1, this.ToAddressLine2, this.ToAddressLine3);
			// Keys must match the {Name} placeholders in OnTracLabelTemplate. A repeated key would
			// make the initialiser throw. For example, ServiceCode for level 02 and postal code
			// 90210 is "0" + "02" + "90210" = "00290210".
			Dictionary<string, string> values = new Dictionary<string, string>
			{
				{
					"ServiceCode",
					"0" + this.ServiceLevelCode + this.ToPostalCode
				},
				{
					"FromCompany",
					this.FromCompany
				},
				{
					"FromAddress",
					this.FromAddress
				},
				{
					"FromCity",
					this.FromCity
				},
				{
					"FromState",
					this.FromState
				},
				{
					"FromPostalCode",
					this.FromPostalCode
				},
				{
					"FromPhone",
					this.FromPhone
				},
				{
					"AddressLine1",
					addressLines[0]
				},
				{
					"AddressLine2",
					addressLines[1]
				},
				{
					"AddressLine3",
					addressLines[2]
				},
				{
					"AddressLine4",
					addressLines[3]
				},
				{
					"AddressLine5",
					addressLines[4]
				},
				{
					"ToCity",
					this.ToCity
				},
				{
					"ToStateRegion",
					this.ToState
				},
				{
					"ToPostalCode",
					this.ToPostalCode
				},
				{
					"Reference",
					this.Reference
				},
				{
					"ServiceDescription",
					this.ServiceDescription
				},
				{
					"RoutingCode",
					this.RouteCode
				},
				{
					"TrackingNumber",
					this.TrackingNumber
				},
				{
					"Weight",
					this.Weight.ToString("####.##")
				},
				{
					"COD",
					this.GetCodText()
				},
				{
					"PDF",
					this.Pdf417Data
				},
				{
					"Instructions",
					this.Instructions
				}
			};
			// Only the first set flag supplies the text. The template asks for {Signature} only
			// when one of these flags is true, so the key exists whenever it is used.
			if (this.SignatureRequired)
			{
				values.Add("Signature", "SIGNATURE REQUIRED");
			}
			else if (this.AdultSignatureRequired)
			{
				values.Add("Signature", "ADULT SIGNATURE REQUIRED");
			}
			else if (this.ResidentialSignatureRequired)
			{
				values.Add("Signature", "RESIDENTIAL SIGNATURE REQUIRED");
			}
			// In a custom .NET format string, "/" is replaced by the current culture's date
			// separator.
			values.Add("ShipDate", this.ShipDate.ToString("MM/dd/yyyy"));
			// Gives the width of the filled box that the template draws behind the service
			// description.
			values.Add("ServiceLength", this.GetServiceLength());
			values.Add("LabelRef1Text", this.LabelRef1Text);
			values.Add("LabelRef1Field", this.LabelRef1Field);
			values.Add("LabelRef2Text", this.LabelRef2Text);
			values.Add("LabelRef2Field", this.LabelRef2Field);
			values.Add("LabelRef3Text", this.LabelRef3Text);
			values.Add("LabelRef3Field", this.LabelRef3Field);
			return values;
		}

		/// <summary>
		/// Keeps at most takeVal characters. For example, ("ABCDEFGH", 3) gives "ABC", and a null
		/// or empty input gives "".
		/// </summary>
		private string Truncate(string val, int takeVal)
		{
			if (string.IsNullOrEmpty(val))
			{
				return "";
			}
			return new string(val.Take(takeVal).ToArray<char>());
		}

		private string GetServiceLength()
		{
			// Fixed box widths matched to the three description texts. For example, SUNRISE gives
			// 175.
			string serviceDescription = this.ServiceDescription;
			if (serviceDescription == "SUNRISE GOLD")
			{
				return "285";
			}
			if (serviceDescription == "SUNRISE")
			{
				return "175";
			}
			if (serviceDescription == "GROUND")
			{
				return "173";
			}
			return (this.ServiceDescription.Length * 26).ToString();
		}

		private string GetCodText()
		{
			if (this.IsCod)
			{
				// For example, a secured COD of 1234.5 gives "COD-S $1,234.50", with the group
				// separator taken from the current culture. Non-COD labels get an empty string.
				return string.Format("{0} {1}", this.IsCodSecured ? "COD-S" : "COD-U", this.CodAmount.ToString("$#,##0.00"));
			}
			return string.Empty;
		}

		private string GetItem(List<string> items, int index)
		{
			if (items == null || items.Count == 0)
			{
				return string.Empty;
			}
			if (index > items.Count - 1)
			{
				return string.Empty;
			}
			return items[index];
		}

		private List<string> GetNotes()
		{
			List<string> list = new List<string>();
			if (!string.IsNullOrEmpty(this.Instructions))
			{
				list.Add(this.Instructions);
			}
			if (this.IsSaturdayDelivery)
			{
				list.Add("SATURDAY");
			}
			if (this.SignatureRequired)
			{
				list.Add("SIGNATURE REQUIRED");
			}
			if (this.AdultSignatureRequired)
			{
				list.Add("ADULT SIGNATURE REQUIRED");
			}
			if (this.ResidentialSignatureRequired)
			{
				list.Add("RESIDENTIAL SIGNATURE REQUIRED");
			}
			if (this.IsCod)
			{
				list.Add(string.Format("{0} - {1}", this.IsCodSecured ? "COD S" : "COD U", this.CodAmount));
			}
			list.Add(string.Format("LBS: {0}    {1} of {2}", this.Weight, this.PackageNumber, this.PackageCount));
			return list;
		}

		private string[] GetAddressLines(string contact, string name, string one, string two, string three)
		{
			// The street lines are listed in reverse, so AddressLine1 from the shipment ends up
			// lowest on the label, just above the city line.
			List<string> items = new List<string>
			{
				contact,
				name,
				three,
				two,
				one
			};
			List<string> lines = (from x in items
			where !string.IsNullOrEmpty(x)
			select x).ToList<string>();
			// Empty entries are removed and the same number of blanks is inserted at the front,
			// which pushes text to the bottom. For example, contact "C" and line one "L1" alone
			// give "", "", "", "C", "L1".
			int missingCount = items.Count - lines.Count;
			if (missingCount > 0)
			{
				for (int i = 0; i < missingCount; i++)
				{
					lines.Insert(0, string.Empty);
				}
			}
			return lines.ToArray();
		}

		private SiteService service;

		private string fromCompany;

		private string fromAddress;

		private string fromCity;

		private string fromState;

		private string fromPostalCode;

		private string fromPhone;

		private string originPostalCode;

		private string toCompany;

		private string toContact;

		private string toAddressLine1;

		private string toAddressLine2;

		private string toAddressLine3;

		private string toCity;

		private string toState;

		private string toPostalCode;

		private string toCountry;

		private string toCountryNumericCode;

		private string toPhone;

		private string reference;

		private string packageCount;

		private string packageNumber;

		private decimal weight;

		private string routeCode;

		private string trackingNumber;

		private string labelRef1Text;

		private string labelRef1Field;

		private string labelRef2Text;

		private string labelRef2Field;

		private string labelRef3Text;

		private string labelRef3Field;

		private bool isCod;

		private bool isCodSecured;

		private decimal codAmount;

		private bool isSaturdayDelivery;

		private string thirdPartyAccount;

		private bool signatureRequired;

		private bool adultSignatureRequired;

		private bool residentialSignatureRequired;

		private string instructions;

		private string accountNumber;

		private decimal declaredValue;

		private DateTime shipDate;
	}
}
