using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.CourierPortal.Services.DalsalorOnlineInterfaceV1.BusinessObjects
{
    /// <summary>
    /// An error returned by DALSALOR.
    /// </summary>
    internal class DalsalorResponseError
    {
		private string code;
		private string description;

        /// <summary>
        /// The error code, e.g. 155
        /// </summary>
        public string Code
		{
			get { return code; }
			set { code = value; }
		}

        /// <summary>
        /// Error description.
        /// </summary>
        public string Description
		{
			get { return description; }
			set { description = value; }
		}

        /// <summary>
        /// Severity is the first character of Code read as a digit, e.g. "155" gives 1; a null,
        /// empty or non-digit start gives DefaultSeverity, 3.
        /// </summary>
        public int Severity
		{
			get { int severity; if (!String.IsNullOrEmpty(this.Code) && Int32.TryParse(this.Code.PadLeft(1, ' ').Substring(0, 1), out severity)) { return severity; } return DefaultSeverity; }
		}
		protected int DefaultSeverity = 3;
	}

    internal class DalsalorRateResponse
	{
		private bool success;
		private string statusDescription;
		private string allowedMethod;
		private string grandTotal;
		private string currency;
		private DalsalorResponseError error;

		/// <summary>
		/// Whether the request was successful, in terms of getting through the DALSALOR services.
		/// Examine the respective properties for the specific result of the request.
		/// </summary>
		public bool Success
		{
			get { return success; }
			set { success = value; }
		}

		/// <summary>
		/// Status description from DALSALOR
		/// </summary>
		public string StatusDescription
		{
			get { return statusDescription; }
			set { statusDescription = value; }
		}

		/// <summary>
		/// Allowed Method value from DALSALOR
		/// </summary>
		public string AllowedMethod
		{
			get { return allowedMethod; }
			set { allowedMethod = value; }
		}

		/// <summary>
		/// Needs both a code and a description; an Error object with either one empty does not
		/// count as an error.
		/// </summary>
		public bool HasError
		{
			get
			{
				// Error is null-checked first, so a null Error gives false rather than throwing.
				if (Error != null && !String.IsNullOrEmpty(Error.Code)
					&& !String.IsNullOrEmpty(Error.Description)
				)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Decimal value of the GrandTotal string.
		/// </summary>
		public decimal GrandTotalValue
		{
			get { return ParseDecimal(GrandTotal); }
		}

		/// <summary>
		/// Grand Total charge of the rate.
		/// </summary>
		public string GrandTotal
		{
			get { return grandTotal; }
			set { grandTotal = value; }
		}

		/// <summary>
		/// Currency of the charge.
		/// </summary>
		public string Currency
		{
			get { return currency; }
			set { currency = value; }
		}

        /// <summary>
        /// Returns 0 when Currency is empty or not a whole number, so an alphabetic currency code
        /// such as "USD" also yields 0.
        /// </summary>
        public int NumericCurrencyCode
		{
			get
			{
				int number;
				if (!string.IsNullOrEmpty(this.Currency) && Int32.TryParse(this.Currency, out number))
				{
					return number;
				}
				return 0;
			}
		}

		/// <summary>
		/// Empty or unparsable text yields zero rather than throwing, so a missing total reads as
		/// 0. Parsing uses the current culture's number format.
		/// </summary>
		protected virtual decimal ParseDecimal(string value)
		{
			decimal result;
			if (!string.IsNullOrEmpty(value) && Decimal.TryParse(value, out result))
			{
				return result;
			}
			return Decimal.Zero;
		}

		public DalsalorResponseError Error
		{
			get { return error; }
			set { error = value; }
		}
	}

	/// <summary>
	/// Export information for the customs forms of a DALSALOR shipment.
	/// </summary>
	internal class DalsalorExportInformation
	{
		private string aesExemptId;
		private string aesLicenseNumber;
		private string reasonForExportCode;
		private string reasonForExportDescription;
		private readonly System.Collections.Generic.List<DalsalorCommodity> commodityList = new System.Collections.Generic.List<DalsalorCommodity>();

		/// <summary>
		/// Documents-only shipments take the DOCUMENTS reason and return early, so no AES
		/// exemption, license number or commodities are set for them.
		/// </summary>
		public DalsalorExportInformation(ShipmentExport export, IEnumerable<PackageCommodity> commodities)
		{
			// Get the AES transaction code, if available.
			if (export.IsDocumentsOnly)
			{
				SetReasonForExport("DOCUMENTS", export.DescriptionOfGoods);
				return;
			}
			// The exemption is set before the commodities are added; the license number itself
			// comes only from the commodity loop.
			SetAesExemption(export.AESExemptionLegend, export.AESTransNumber);
			SetReasonForExport(export.ReasonForExport, export.DescriptionOfGoods);
			AddCommodities(commodities);
		}

		public IEnumerable<DalsalorCommodity> Commodities { get { return commodityList; } }

		/// <summary>
		/// Gets the AESProrataWaiver/AESExemptID
		/// </summary>
		public string AesExemptId
		{
			get { return aesExemptId; }
			private set { aesExemptId = value; }
		}

		/// <summary>
		/// Gets the AESLicenseNumber
		/// </summary>
		public string AesLicenseNumber
		{
			get { return aesLicenseNumber; }
			private set { aesLicenseNumber = value; }
		}

		/// <summary>
		/// Gets the ReasonForExport/Code
		/// </summary>
		public string ReasonForExportCode
		{
			get { return reasonForExportCode; }
			private set { reasonForExportCode = value; }
		}

		/// <summary>
		/// Gets the ReasonForExport/Description
		/// </summary>
		public string ReasonForExportDescription
		{
			get { return reasonForExportDescription; }
			private set { reasonForExportDescription = value; }
		}

		private void AddCommodities(IEnumerable<PackageCommodity> commodities)
		{
			// A null commodities sequence throws here; an empty one leaves the list empty and the
			// license number unset.
			foreach (var commodity in commodities)
			{
				var po = new DalsalorCommodity
				{
					CountryOfManufacture = commodity.CountryOfManufacture,
					Description = commodity.CommodityDesc,
					HarmonizedCode = commodity.HarmonizedCode.Left(6),
					Weight = Convert.ToInt32(commodity.CommodityWeight),
					Quantity = commodity.CommodityQuantity,
					Value = commodity.CommodityValue
				};
				commodityList.Add(po);

				// Grab the first license number available
				if (String.IsNullOrEmpty(AesLicenseNumber) && !String.IsNullOrEmpty(commodity.LicenseExportNumber))
				{
					AesLicenseNumber = commodity.LicenseExportNumber;
				}
			}
		}

		/// <summary>
		/// A transaction number takes precedence over the exemption legend; with neither, the fixed
		/// NOEEI exemption text is used.
		/// </summary>
		private void SetAesExemption(string AESExemptionLegend, string AESTransNumber)
		{
			if (!String.IsNullOrEmpty(AESTransNumber))
			{
				AesExemptId = AESTransNumber;
			}
			else if (!String.IsNullOrEmpty(AESExemptionLegend))
			{
				AesExemptId = AESExemptionLegend;
			}
			else
			{
				// No transaction number or AES exempt legend is required for value less than US $2500
				AesExemptId = "NOEEI 30.37(a)";
			}
		}

		private void SetReasonForExport(string reasonForExport, string descriptionOfGoods)
		{
			// A null or blank reason falls through to the MERCHANDISE default.
			if (!String.IsNullOrWhiteSpace(reasonForExport))
			{
				// Matching ignores case and surrounding spaces, e.g. " sale " becomes MERCHANDISE.
				switch (reasonForExport.Trim().ToUpper())
				{
					case "SALE":
					case "MERCHANDISE":
						ReasonForExportCode = "MERCHANDISE";
						break;
					case "GIFT":
					case "DOCUMENTS":
					case "SAMPLE":
					case "RETURN":
					case "HUMANITARIAN":
					case "DANGEROUSGOODS":
						// Recognized reasons are stored trimmed and in upper case.
						ReasonForExportCode = reasonForExport.Trim().ToUpper();
						break;
					default:
						// This will require "Explanatory description", aka reasonForExportDescription
						// https://www.dalsalor.com/assets/resources/webcontent/en_US/soldeu/doc/r09/E_0067V3.pdf.
						ReasonForExportCode = "OTHER";
						// The description of goods is preferred over the raw reason text and is
						// cut to 25 characters.
						ReasonForExportDescription = (!String.IsNullOrEmpty(descriptionOfGoods) ? descriptionOfGoods : reasonForExport).Truncate(25);
						break;
				}
				return;
			}
			// ReasonForExport is optional and can be omitted.
			ReasonForExportCode = "MERCHANDISE";
		}
	}
}
