using System;
using System.Text;

namespace ajy
{
	/// <summary>
	/// Link Center INSTALLATION_2 (QP)
	/// </summary>
	internal sealed class LinkCenterInstallation2Message : anP
	{
		private string validationFilesVersion;
		private string phoneListVersion;
		private string ratesVersion;
		private string controlsSoftwareVersion;
		private string urcNumber;
		private string iscBevSerialNumber;
		private string acfVersion;
		private string paperlessDataVersion;
		private string signatureValidationVersion;
		private string countryExemptDataVersion;
		private string dimWeightDivisorVersion;
		private string thirdPartyDataVersion;
		private string letterWeightThresholdVersion;
		private string cirDataVersion;
		private string lwsFacilityDataVersion;
		private string shippingTermsDataVersion;
		private string poeNumber;
		private string thermalPrinterSerialNumber;
		private string computerSystemName;
		private string poeSerialNumber;
		private string pssVersion;

		/// <summary>
		/// Indentifier/Version number for validation files (optional)
		/// </summary>
		public string ValidationFilesVersion
		{
			get {return validationFilesVersion;}
			set {validationFilesVersion = value;}
		}

		/// <summary>
		/// Indentifier/Version number for phone list file (optional)
		/// </summary>
		public string PhoneListVersion
		{
			get {return phoneListVersion;}
			set {phoneListVersion = value;}
		}

		/// <summary>
		/// Indentifier/Version number for rates (optional)
		/// </summary>
		public string RatesVersion
		{
			get {return ratesVersion;}
			set {ratesVersion = value;}
		}

		/// <summary>
		/// Indentifier/Version number for controls software (optional)
		/// </summary>
		public string ControlsSoftwareVersion
		{
			get {return controlsSoftwareVersion;}
			set {controlsSoftwareVersion = value;}
		}

		/// <summary>
		/// String URC number (optional)
		/// </summary>
		public string UrcNumber
		{
			get {return urcNumber;}
			set {urcNumber = value;}
		}

		/// <summary>
		/// ISC-Bev Serial Number (optional)
		/// </summary>
		public string IscBevSerialNumber
		{
			get {return iscBevSerialNumber;}
			set {iscBevSerialNumber = value;}
		}

		/// <summary>
		/// ACF version number (optional)
		/// </summary>
		public string AcfVersion
		{
			get {return acfVersion;}
			set {acfVersion = value;}
		}

		/// <summary>
		/// Paperless Data Version (optional)
		/// </summary>
		public string PaperlessDataVersion
		{
			get {return paperlessDataVersion;}
			set {paperlessDataVersion = value;}
		}

		/// <summary>
		/// Signature Validation version number (optional)
		/// </summary>
		public string SignatureValidationVersion
		{
			get {return signatureValidationVersion;}
			set {signatureValidationVersion = value;}
		}

		/// <summary>
		/// Country Exempt Data Version (optional)
		/// </summary>
		public string CountryExemptDataVersion
		{
			get {return countryExemptDataVersion;}
			set {countryExemptDataVersion = value;}
		}

		/// <summary>
		/// Dim Weight Divisor Version (optional)
		/// </summary>
		public string DimWeightDivisorVersion
		{
			get {return dimWeightDivisorVersion;}
			set {dimWeightDivisorVersion = value;}
		}

		/// <summary>
		/// 3rd Party Data Version (optional)
		/// </summary>
		public string ThirdPartyDataVersion
		{
			get {return thirdPartyDataVersion;}
			set {thirdPartyDataVersion = value;}
		}

		/// <summary>
		/// Letter Weight Threshold Version (optional)
		/// </summary>
		public string LetterWeightThresholdVersion
		{
			get {return letterWeightThresholdVersion;}
			set {letterWeightThresholdVersion = value;}
		}

		/// <summary>
		/// Customer Invoice Release (CIR) Data Version (optional)
		/// </summary>
		public string CirDataVersion
		{
			get {return cirDataVersion;}
			set {cirDataVersion = value;}
		}

		/// <summary>
		/// UPSlinkCenter LWS Facility Data Version (optional)
		/// </summary>
		public string LwsFacilityDataVersion
		{
			get {return lwsFacilityDataVersion;}
			set {lwsFacilityDataVersion = value;}
		}

		/// <summary>
		/// Shipping Terms Data Version (optional)
		/// </summary>
		public string ShippingTermsDataVersion
		{
			get {return shippingTermsDataVersion;}
			set {shippingTermsDataVersion = value;}
		}

		/// <summary>
		/// String POE number (optional)
		/// </summary>
		public string PoeNumber
		{
			get {return poeNumber;}
			set {poeNumber = value;}
		}

		/// <summary>
		/// Thermal printer serial number (optional)
		/// </summary>
		public string ThermalPrinterSerialNumber
		{
			get {return thermalPrinterSerialNumber;}
			set {thermalPrinterSerialNumber = value;}
		}

		/// <summary>
		/// Computer system name (maxlen: 24)
		/// </summary>
		public string ComputerSystemName
		{
			get {return computerSystemName;}
			set {computerSystemName = value;}
		}

		/// <summary>
		/// Serial Number for POE (optional)
		/// </summary>
		public string PoeSerialNumber
		{
			get {return poeSerialNumber;}
			set {poeSerialNumber = value;}
		}

		/// <summary>
		/// PSS Version (optional)
		/// </summary>
		public string PssVersion
		{
			get {return pssVersion;}
			set {pssVersion = value;}
		}
		
		/// <summary>
		/// Build the message content
		/// </summary>
		/// <returns></returns>
		public string BuildContent()
		{
			// Build the body
			StringBuilder parmsSBLocal = new StringBuilder();
			// Key lines for empty optional values are skipped entirely, except rateVersion which
			// is always written.
			parmsSBLocal.AppendLine("{installation}");
			// The version keys are a subset of the fields; ValidationFilesVersion,
			// ControlsSoftwareVersion, PoeNumber and others are never written to the body.
			parmsSBLocal.AppendLine("commSoftwareVersion=" + aqV.arv());
			if (!String.IsNullOrEmpty(this.PhoneListVersion))					// Phonelist file
				parmsSBLocal.AppendLine("iccPhonelistVersion="				+	this.PhoneListVersion);
			// Written even when RatesVersion is null, producing "rateVersion=" with an empty
			// value.
			parmsSBLocal.AppendLine("rateVersion="			+	this.RatesVersion);
			parmsSBLocal.AppendLine("shippingSoftwareVersion="			+	ame.akN);
			if (!String.IsNullOrEmpty(this.UrcNumber))					// String URC number
				parmsSBLocal.AppendLine("URC="				+	this.UrcNumber);
			if (!String.IsNullOrEmpty(this.IscBevSerialNumber))					// ISC-Bev Serial Number
				parmsSBLocal.AppendLine("serialNumISCBev="			+	this.IscBevSerialNumber);
			if (!String.IsNullOrEmpty(this.AcfVersion))					// ACF version number
				parmsSBLocal.AppendLine("versionNumACF="			+	this.AcfVersion);
			if (!String.IsNullOrEmpty(this.PaperlessDataVersion))					// Paperless data Version
				parmsSBLocal.AppendLine("paperlessDataVer="			+	this.PaperlessDataVersion);
			if (!String.IsNullOrEmpty(this.SignatureValidationVersion))					// Signature Validation Version
				parmsSBLocal.AppendLine("versionNumSV="				+	this.SignatureValidationVersion);
			if (!String.IsNullOrEmpty(this.CountryExemptDataVersion))					// Country Exempt Data Version
				parmsSBLocal.AppendLine("countryExemptDataVer="		+	this.CountryExemptDataVersion);
			if (!String.IsNullOrEmpty(this.DimWeightDivisorVersion))					// Dim Weight Divisor Version
				parmsSBLocal.AppendLine("dimWeightDivVer="			+	this.DimWeightDivisorVersion);
			if (!String.IsNullOrEmpty(this.ThirdPartyDataVersion))					// 3rd Party Data Version
				parmsSBLocal.AppendLine("3rdPartyDataVer="			+	this.ThirdPartyDataVersion);
			if (!String.IsNullOrEmpty(this.LetterWeightThresholdVersion))					// Letter Weight Threshold Version
				parmsSBLocal.AppendLine("ltrWgtThresholdVer="		+	this.LetterWeightThresholdVersion);
			if (!String.IsNullOrEmpty(this.CirDataVersion))					// CIR Data Version
				parmsSBLocal.AppendLine("cirDataVer="				+	this.CirDataVersion);
			if (!String.IsNullOrEmpty(this.LwsFacilityDataVersion))					// LWS Facility Data Version
				parmsSBLocal.AppendLine("lwsFacilityDataVer="		+	this.LwsFacilityDataVersion);
			if (!String.IsNullOrEmpty(this.ShippingTermsDataVersion))					// Shipping Term Data Version
				parmsSBLocal.AppendLine("shippingTermsDataVer="		+	this.ShippingTermsDataVersion);
			if (!String.IsNullOrEmpty(this.PoeSerialNumber))					// String POE number
				parmsSBLocal.AppendLine("serialNumPOE="				+	this.PoeSerialNumber);
			if (!String.IsNullOrEmpty(this.PssVersion))					// PSS version number
				parmsSBLocal.AppendLine("pssVer="					+	this.PssVersion);
			// The thermal printer goes under its own "{workstation=1}" section, so it must stay
			// the last block: any key appended after it would belong to that section.
			if (!String.IsNullOrEmpty(this.ThermalPrinterSerialNumber))					// Thermal Serial Number
			{
				parmsSBLocal.AppendLine("{workstation=1}");
				parmsSBLocal.AppendLine("thermalPrt="				+	this.ThermalPrinterSerialNumber);
			}
			// Captured before the builder is cleared and reused for the header.
			string body = parmsSBLocal.ToString();

			// Build the content
			parmsSBLocal.Clear();
			// Header: "0000", "Set" padded to 15 and today's date as yyyyMMdd, the same as the
			// other Set messages.
			parmsSBLocal.Append("0000" + "Set".PadRight(15) + DateTime.Today.ToString("yyyyMMdd"));
			parmsSBLocal.Append(String.Format("{0:000000000000000}", 2048));
			parmsSBLocal.Append(ComputerSystemName.PadRight(24));
			// Body length in chars including CRLFs, zero-padded to 8 digits.
			parmsSBLocal.Append(String.Format("{0:00000000}", body.Length));
			parmsSBLocal.Append(body);
			return parmsSBLocal.ToString();
		}
	}
}
