#pragma warning disable 1591

namespace Edi
{
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using Common;
#endif
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using Validation;
#endif
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    
    
    /// <summary>
    ///Data Accessor for EDI 3.6 records.
    ///</summary>
    internal class Edi36Accessor
    {
        
        private readonly int shipmentIndex;
        
        private readonly int packageIndex;
        
        private readonly DataSet edi;
        
        private readonly Account account;
        
        private readonly PosAccountProperties properties;
        
        private readonly Address siteAddress;
        
        private Dictionary<string, string> serviceFlags = new Dictionary<string, string>();
        
        private Dictionary<string, string> processingCategories = new Dictionary<string, string>();
        
        private Dictionary<string, string> rateIndicators = new Dictionary<string, string>();
        
        /// <summary>
        /// These services turn zone "0" into "LC" in ZoneCode.
        /// </summary>
        private List<string> zonedServiceCodes = new List<string>(new string[] {
                    "POS2",
                    "POS2N",
                    "POSPPAM",
                    "POSPPAN",
                    "POSBPM"});

        private Dictionary<string, string> specialServiceCodes = new Dictionary<string, string>();
        
        private List<SpecialService> specialServices = new List<SpecialService>();
        
        private ExtraServiceSet extraServices = new ExtraServiceSet();
        
        private EdiCodeTables codeTables = new EdiCodeTables();
        
        /// <summary>
        /// Construct a new instance of the EDI accessor.
        /// </summary>
        /// <param name="account">Web Services Account</param>
        /// <param name="properties">Account Properties</param>
        /// <param name="edi">DataSet Containing Orders and Shipments</param>
        /// <param name="shipmentIndex">Current Shipment in the DataSet</param>
        /// <param name="packageIndex">Current Package in the DataSet</param>
        public Edi36Accessor(Account account, PosAccountProperties properties, DataSet edi, int shipmentIndex, int packageIndex)
        {
            this.edi = edi;
            this.account = account;
            this.properties = properties;
            this.shipmentIndex = shipmentIndex;
            this.packageIndex = packageIndex;
            this.siteAddress = at.dD.dK.eA(account.SiteName).SiteAddress;
            this.serviceFlags = this.codeTables.ServiceFlags;
            this.processingCategories = this.codeTables.ProcessingCategories;
            this.rateIndicators = this.codeTables.RateIndicators;
            this.specialServiceCodes = this.codeTables.SpecialServiceCodes;
            this.LoadSpecialServices();
            this.LoadExtraServices();
            // Non-standard dimension fees run before the hazmat code, so they get the earlier free
            // slots. If fewer slots are free than are needed, the later services are dropped.
            this.AddNonStandardFees();
            this.AddHazmatService();
        }
        
        public bool IsPos2NService
        {
            get
            {
                return this.ServiceCode == "POS2N";
            }
        }
        
        public bool IsDimWeightRated
        {
            get
            {
                // DateTime.Parse uses the current culture and throws if CloseDateTime cannot be
                // parsed. Every date-based rule in this class depends on it.
                DateTime closeDate = DateTime.Parse(Shipment["CloseDateTime"].ToString());
                // Shipments closed before the cutoff keep the older rule: only PM service in zone
                // 5 or higher, with ship weight equal to dimensional weight.
                if (closeDate.Date < DateTime.Parse("2019-06-23").Date)
                {
                    return this.ServiceTypeCode == "PM" && this.Zone >= 5 && Convert.ToDecimal(this.Package["ShipWeight"]) == Convert.ToDecimal(this.Package["DimWeight"]);
                }
                var shipWeight = Convert.ToDecimal(this.Package["ShipWeight"]);
                var dimWeight = Convert.ToDecimal(this.Package["DimWeight"]);
                // After the cutoff, ship weight is capped at 70. When the dimensional weight is
                // over 70 and the ship weight is exactly 70, the package is still treated as
                // dimensionally rated.
                if (dimWeight > 70 && shipWeight == 70)
                {
                    return true;
                }
                return shipWeight == dimWeight;
            }
        }
        
        public bool IsBalloonRated
        {
            get
            {
                DateTime closeDate = DateTime.Parse(Shipment["CloseDateTime"].ToString());
                // Balloon rating applies only to shipments closed before its cutoff. Later
                // shipments always return false.
                if (closeDate.Date < DateTime.Parse("2019-01-27").Date)
                {
                    if (this.ServiceTypeCode == "PM" || this.ServiceTypeCode == "PS")
                    {
                        // PM beyond zone 4 is never balloon rated, even if it is oversized.
                        if (this.ServiceTypeCode == "PM" && this.Zone > 4)
                        {
                            return false;
                        }
                        // Length plus girth (2×height + 2×width) over 84 with actual weight under
                        // 20 counts as balloon. For example, 30 + 2×15 + 2×14 = 88 qualifies.
                        if (((this.Length + (2 * this.Height)) + (2 * this.Width)) > 84 && this.ActualWeight < 20)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
        
        /// <summary>
        /// Returns identifier code.
        /// </summary>
        public string RateIndicator
        {
            get
            {
                // A blank two-character indicator is used when no table entry matches.
                string empty = "  ";
                // The checks run in order of precedence: balloon, then dimensional weight, then
                // the 10:30 variant, then the plain service lookup.
                if (this.IsBalloonRated)
                {
                    return "BN";
                }
                if (this.IsDimWeightRated)
                {
                    if (this.IsPos2NService)
                    {
                        return "DN";
                    }
                    return "DR";
                }
                if ((this.ServiceTypeCode == "EX" && (this.HasSpecialService("10:30 AM Delivery") == true)))
                {
                    // The 10:30 entry is looked up under the service code with "_10:30" added. If
                    // there is no entry, the plain service code lookup below is used.
                    string key51 = (this.ServiceCode + "_10:30");
                    if (this.rateIndicators.ContainsKey(key51))
                    {
                        return this.rateIndicators[key51];
                    }
                }

				if (rateIndicators.ContainsKey(ServiceCode)) {
					return rateIndicators[ServiceCode];
				}
				return empty;
            }
        }
        
        public string MailerAccountNumber
        {
            get
            {
                return this.account.AccountNumber;
            }
        }
        
        public string FormatVersion
        {
            get
            {
                return "01";
            }
        }
        
        /// <summary>
        /// Entry Facility Zip Code.
        /// </summary>
        public string EntryFacilityZip
        {
            get
            {
                string postage = this.PostageTypeCode;
                // For postage types "1" and "3" the entry facility is a fixed ZIP instead of the
                // account's entry ZIP.
                if (postage == "1" || postage == "3")
                {
                    return "20260";
                }
                return this.EntryZip ?? string.Empty;
            }
        }
        
        public string DunsNumber
        {
            get
            {
                return this.properties.DUNSNumber.Trim();
            }
        }
        
        public string MasterMailerId
        {
            get
            {
                // The master mailer id falls back to the trimmed DUNS number when it is unset or
                // whitespace. Its length then decides the "93"/"92" prefix and the padding.
                if (!string.IsNullOrWhiteSpace(this.properties.MasterMailerID))
                {
                    return this.properties.MasterMailerID.Trim();
                }
                return this.DunsNumber;
            }
        }
        
        /// <summary>
        /// Postage Type Code.
        /// </summary>
        public string PostageTypeCode
        {
            get
            {
                // Only Standard mode gives postage type "1". So the "3" test in EntryFacilityZip
                // never matches here.
                if ((this.IsStandardMode == true))
                {
                    return "1";
                }
                return "2";
            }
        }
        
        public string ElectronicFileNumber
        {
            get
            {
                if ((this.UsesImpbTracking == true))
                {
                    string invoiceNumber = this.Shipment["InvoiceNumber"].ToString();
                    DateTime closeDateTime = DateTime.Parse(this.Shipment["CloseDateTime"].ToString());
                    int zeroPadLength = 0;
                    // The padding keeps the number the same length for both id sizes. A 6-digit id
                    // gives 2+3+6+4+10 = 25 digits, and a 9-digit id gives 2+3+9+4+7 = 25. The
                    // check digit brings either one to 26.
                    if ((this.DunsNumber.Length == 6))
                    {
                        zeroPadLength = 10;
                    }
                    else
                    {
                        zeroPadLength = 7;
                    }
                    string mailClassId = "750";
                    var barcode = new string[5];
                    // The prefix follows the id length: a 6-digit id gets "93" and any other
                    // length gets "92".
                    barcode[0] = ((this.DunsNumber.Length == 6) ? "93" : "92");
                    barcode[1] = mailClassId;
                    barcode[2] = this.DunsNumber;
                    // The date segment is the last digit of the year followed by the zero-padded
                    // day of the year. A close date on the 45th day of a year ending in 1 gives
                    // "1045".
                    barcode[3] = string.Format("{0}{1:d3}", (closeDateTime.Year % 10), closeDateTime.DayOfYear);
                    barcode[4] = invoiceNumber.PadLeft(zeroPadLength, '0');
                    string fullBarcode = string.Join(string.Empty, barcode);
                    int calculatedCheckDigit = byk.PosBarcodeGenerator.CalculateCheckDigit(fullBarcode);
                    return fullBarcode + calculatedCheckDigit;
                }
                // This branch is for accounts that do not use IMpb tracking. It builds 4 + 9 + 8 =
                // 21 digits, and the check digit brings it to 22. A DUNS number or invoice longer
                // than its pad width is not cut.
                string barcode2 = ("9150" + (this.properties.DUNSNumber.PadLeft(9, '0') + this.properties.InvoiceCurrent.PadLeft(8, '0')));
                int barcodeCheckDigit = byk.PosBarcodeGenerator.CalculateLegacyCheckDigit(barcode2);
                return barcode2 + barcodeCheckDigit;
            }
        }
        
        public string MasterElectronicFileNumber
        {
            get
            {
                string invoiceNumber = this.Shipment["InvoiceNumber"].ToString();
                DateTime closeDateTime = DateTime.Parse(this.Shipment["CloseDateTime"].ToString());
                int zeroPadLength;
                if ((this.MasterMailerId.Length == 6)) 
                {
                    zeroPadLength = 10;
                }
				else 
                {
                    zeroPadLength = 7;
                }
                // A non-empty IdCode replaces the year/day segment and is left-padded to 4
                // characters. A longer IdCode is not cut, so the number gets longer.
                string calculatedDate = !string.IsNullOrEmpty(this.IdCode) ? this.IdCode.PadLeft(4, '0') : string.Format("{0}{1:d3}", (closeDateTime.Year % 10), closeDateTime.DayOfYear);
                string mailClassId = "750";
                var barcode = new string[5];
                barcode[0] = ((this.MasterMailerId.Length == 6) ? "93" : "92");
                barcode[1] = mailClassId;
                barcode[2] = this.MasterMailerId;
                barcode[3] = calculatedDate;
                barcode[4] = invoiceNumber.PadLeft(zeroPadLength, '0');
                string fullBarcode = string.Join(string.Empty, barcode);
                int calculatedCheckDigit = byk.PosBarcodeGenerator.CalculateCheckDigit(fullBarcode);
                return fullBarcode + calculatedCheckDigit;
            }
        }
        
        public string SenderId
        {
            get
            {
                if ((this.edi.Tables[byk.PosCloseTables.Other].Rows.Count > 0))
                {
                    // The sender id comes from the first column of the first header row. If it is
                    // missing or empty, 12 spaces are used.
                    string senderId = this.edi.Tables[byk.PosCloseTables.Other].Rows[0][0].ToString();
                    if (!string.IsNullOrEmpty(senderId))
                    {
                        return senderId;
                    }
                }
                return new string(' ', 12);
            }
        }
        
        public string EntryZip
        {
            get
            {
                return this.properties.EntryZip;
            }
        }
        
        public string IdCode
        {
            get
            {
                return this.properties.IDCode;
            }
        }
        
        public int ShipmentCount
        {
            get
            {
                return edi.Tables[byk.PosCloseTables.Shipments].Rows.Count;
            }
        }
        
        /// <summary>
        /// Account Number.
        /// </summary>
        public string AccountNumber
        {
            get
            {
                return this.account.AccountNumber;
            }
        }
        
        /// <summary>
        /// Service Code.
        /// </summary>
        public string ServiceCode
        {
            get
            {
                return this.Shipment["ServiceCode"].ToString();
            }
        }
        
        /// <summary>
        /// Service Type Code.
        /// </summary>
        public string ServiceTypeCode
        {
            get
            {
                return this.Shipment["ServiceTypeCode"].ToString();
            }
        }

        public bool IsInternational
        {
            get
            {
                string destType = this.Shipment["ServiceIndicator"].ToString();
                return destType.Equals("I", System.StringComparison.InvariantCultureIgnoreCase);
            }
        }
        
        public bool IsDestinationRecognized
        {
            get
            {
                // Puerto Rico counts as domestic even when the shipment is marked international.
                // So it must pass the state check to be recognized.
                if (((IsInternational == true) && (this.DestinationCountryCode != "PR")))
                {
                    return true;
                }
                if ((RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsUsStateOrTerritory(this.ShipToAddress.State) && (this.ShipToAddress.State != "PR")))
                {
                    return true;
                }
                return false;
            }
        }
        
        /// <summary>
        /// Destination ZIP Code.
        /// </summary>
        public string DestinationZip
        {
            get
            {
                string defaultZip = new string('0', 5);
                // International destinations other than Puerto Rico get all-zero ZIP fields.
                // Invalid ZIP codes do too.
                if (IsInternational && DestinationCountryCode != "PR") 
                {
                    return defaultZip;
                }
                var rawZipCode = new at.PostalCodeParser(Shipment["ShipToZip"].ToString());
                if (!rawZipCode.IsValid()) 
                {
                    return defaultZip;
                }
                return rawZipCode.Zip5;
            }
        }
        
        /// <summary>
        /// Destination ZIP+4.
        /// </summary>
        public string DestinationZipPlus4
        {
            get
            {
                string defaultPlusFour = new string('0', 4);
                if (IsInternational == true && DestinationCountryCode != "PR")
                {
                    return defaultPlusFour;
                }
                var rawZipCode = new at.PostalCodeParser(Shipment["ShipToZip"].ToString());
                if (!rawZipCode.IsValid()) 
                {
                    return defaultPlusFour;
                }
                // A valid ZIP without a +4 part falls back to four zeros.
                return (string.IsNullOrEmpty(rawZipCode.Plus4) ? defaultPlusFour : rawZipCode.Plus4);
            }
        }
        
        public string DestinationCountryCode
        {
            get
            {
                return this.Shipment["ShipToCountryCode"].ToString();
            }
        }
        
        public string ForeignCountryCode
        {
            get
            {
                var countryCode = this.DestinationCountryCode;
                // blank for destinations in the USA
                if ((String.Compare("US", countryCode, true) == 0))
                {
                    return string.Empty;
                }
                return (countryCode ?? string.Empty);
            }
        }
        
        public string PackageSizeCode
        {
            get
            {
                return this.codeTables.GetPackageSizeCode(this.ServiceCode, this.ServiceTypeCode, this.ActualWeight, this.Length, this.Width, this.Height);
            }
        }
        
        public string ProcessingCategory
        {
            get
            {
                string code = "3";
                if (this.processingCategories.ContainsKey(ServiceCode))
                {
                    return this.processingCategories[ServiceCode];
                }
                return code;
            }
        }
        
        public string ServiceFlag
        {
            get
            {
                string code = "N";
                if (this.serviceFlags.ContainsKey(ServiceCode))
                {
                    return this.serviceFlags[ServiceCode];
                }
                return code;
            }
        }
        
        public int Zone
        {
            get
            {
                var zone = 0;
                // A zone that is missing or not numeric becomes 0. The balloon and dimensional
                // rules then treat it as the lowest zone.
                if (int.TryParse(this.Shipment["Zone"].ToString(), out zone))
                {
                    return zone;
                }
                return zone;
            }
        }
        
        public string ZoneCode
        {
            get
            {
                if (this.zonedServiceCodes.Contains(this.ServiceCode))
                {
                    // For zoned services, zone "0" is written as "LC". Every other value,
                    // including blank, is passed through as text.
                    if (this.Shipment["Zone"].ToString().Equals("0"))
                    {
                        return "LC";
                    }
                    return this.Shipment["Zone"].ToString();
                }
                return this.Shipment["Zone"].ToString();
            }
        }

        /// <summary>
        /// Waiver of Signature
        /// </summary>
        public string WaiverOfSignature
        {
            get
            {
                if (this.HasSpecialService("Waiver of Signature"))
                {
                    return "Y";
                }
                // A barcode service code of "701" forces the waiver even if no waiver service was
                // requested.
                if (this.BarcodeServiceCode == "701")
                {
                    return "Y";
                }
                return "N";
            }
        }
        
        /// <summary>
        /// Delivery Restrict Code
        /// </summary>
        public string DeliveryRestrictionCode
        {
            get
            {
                // Only EX and EM service types carry a restriction. All others get "1".
                if (((this.ServiceTypeCode == "EX" || this.ServiceTypeCode == "EM")))
                {
                    return this.ExpressDeliveryRestrictionCode;
                }
                return "1";
            }
        }
        
        /// <summary>
        /// Delivery Restrict Code
        /// </summary>
        public string ExpressDeliveryRestrictionCode
        {
            get
            {
                // Only the first matching restriction is reported. The combined weekend/holiday
                // service is checked last, so the separate ones win when both kinds are present.
                if (this.HasSpecialService("No Weekend Delivery"))
                {
                    return "2";
                }
                if (this.HasSpecialService("No Holiday Delivery"))
                {
                    return "3";
                }
                if (this.HasSpecialService("No Weekend/Holiday Delivery"))
                {
                    return "4";
                }
                return "1";
            }
        }
        
        /// <summary>
        /// Postage Acceptance Date.
        /// </summary>
        public string AcceptanceDate
        {
            get
            {
                DateTime close = DateTime.Parse(this.Shipment["CloseDateTime"].ToString());
                return close.Date.ToString("yyyyMMdd");
            }
        }
        
        /// <summary>
        /// Postage Acceptance Time.
        /// </summary>
        public string AcceptanceTime
        {
            get
            {
                DateTime close = DateTime.Parse(this.Shipment["CloseDateTime"].ToString());
                return close.ToString("HHmmss");
            }
        }
        
        public string ShipDate
        {
            get
            {
                DateTime shipDate = DateTime.Parse(this.Package["ShipDateTime"].ToString());
                return shipDate.Date.ToString("yyyyMMdd");
            }
        }
        
        public string ShipTime
        {
            get
            {
                DateTime shipDate = DateTime.Parse(this.Package["ShipDateTime"].ToString());
                return shipDate.ToString("HHmmss");
            }
        }
        
        public string ForeignRecipientName
        {
            get
            {
                if (this.IsInternational == true && DestinationCountryCode != "PR")
                {
                    // The contact name is used when present, and the company name otherwise.
                    if (!string.IsNullOrEmpty(this.ShipToAddress.ContactName))
                    {
                        return this.ShipToAddress.ContactName;
                    }
                    return this.ShipToAddress.CompanyName;
                }
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Firstname of the Shipment Ship To Location.
        /// </summary>
        public string RecipientFirstName
        {
            get
            {
                if (!string.IsNullOrEmpty(this.ShipToAddress.ContactName))
                {
                    // The name is split at the first space. The first name is the part before it,
                    // and the last name is the rest, trimmed. A single word gives both parts
                    // empty.
                    int index = this.ShipToAddress.ContactName.IndexOf(" ");
                    if (index > -1)
                    {
                        return this.ShipToAddress.ContactName.Substring(0, index);
                    }
                }
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Lastname of the Shipment Ship To Location.
        /// </summary>
        public string RecipientLastName
        {
            get
            {
                if (!string.IsNullOrEmpty(this.ShipToAddress.ContactName))
                {
                    int index = this.ShipToAddress.ContactName.IndexOf(" ");
                    if (index > -1)
                    {
                        return this.ShipToAddress.ContactName.Substring(index).Trim();
                    }
                }
                return string.Empty;
            }
        }
        
        public string SenderFirstName
        {
            get
            {
                if (!string.IsNullOrEmpty(this.SiteAddress.ContactName))
                {
                    int index = this.SiteAddress.ContactName.IndexOf(" ");
                    if (index > -1)
                    {
                        return this.SiteAddress.ContactName.Substring(0, index);
                    }
                }
                return string.Empty;
            }
        }
        
        public string SenderLastName
        {
            get
            {
                if (!string.IsNullOrEmpty(this.SiteAddress.ContactName))
                {
                    int index = this.SiteAddress.ContactName.IndexOf(" ");
                    if (index > -1)
                    {
                        return this.SiteAddress.ContactName.Substring(index).Trim();
                    }
                }
                return string.Empty;
            }
        }
        
        public Address SiteAddress
        {
            get
            {
                return this.siteAddress;
            }
        }
        
        public Address ShipToAddress
        {
            get
            {
                return new Address
                {
                    AddressType = AddressType.ShipTo,
                    AddressLine1 = this.Shipment["ShipToAddress1"].ToString(),
                    AddressLine2 = this.Shipment["ShipToAddress2"].ToString(),
                    AddressLine3 = this.Shipment["ShipToAddress3"].ToString(),
                    City = this.Shipment["ShipToCity"].ToString(),
                    CompanyName = this.Shipment["ShipToCompany"].ToString(),
                    ContactName = this.Shipment["ShipToContact"].ToString(),
                    CountryName = this.Shipment["ShipToCountryName"].ToString(),
                    CustomerName = this.Shipment["ShipToCustomer"].ToString(),
                    PhoneNumber = this.Shipment["ShipToPhone"].ToString(),
                    PostalCode = this.Shipment["ShipToZip"].ToString(),
                    ReferenceNumber = this.Shipment["ShipToReference"].ToString(),
                    State = this.Shipment["ShipToState"].ToString(),
                };
            }
        }
        
        public Address FromAddress
        {
            get
            {
                return new Address
                {
                    AddressType = AddressType.Site,
                    AddressLine1 = this.Shipment["FromAddress1"].ToString(),
                    AddressLine2 = string.Empty,
                    AddressLine3 = string.Empty,
                    City = this.Shipment["FromCity"].ToString(),
                    CompanyName = this.Shipment["FromCompany"].ToString(),
                    ContactName = this.Shipment["FromContact"].ToString(),
                    CountryName = this.Shipment["FromCountryName"].ToString(),
                    CustomerName = string.Empty,
                    PhoneNumber = this.Shipment["FromPhone"].ToString(),
                    PostalCode = this.Shipment["FromZip"].ToString(),
                    ReferenceNumber = this.Shipment["FromReference"].ToString(),
                    State = this.Shipment["FromState"].ToString(),
                };
            }
        }
        
        public int Length
        {
            get
            {
                // Convert.ToInt32 rounds to the nearest even number at .5, so 12.5 becomes 12. The
                // rules that use these values see whole numbers.
                return Convert.ToInt32(this.Package["Length"]);
            }
        }
        
        public int Width
        {
            get
            {
                return Convert.ToInt32(this.Package["Width"]);
            }
        }
        
        public int Height
        {
            get
            {
                return Convert.ToInt32(this.Package["Height"]);
            }
        }
        
        public string LengthHundredths
        {
            get
            {
                // The value is rounded up to whole hundredths, so 12.341 becomes 1234.1, then
                // 1235, then "01235". This field uses the decimal value, while Length uses whole
                // numbers.
                return (Math.Ceiling((Convert.ToDecimal(this.Package["Length"]) * 100))).ToString("00000");
            }
        }
        
        public string WidthHundredths
        {
            get
            {
                return (Math.Ceiling((Convert.ToDecimal(this.Package["Width"]) * 100))).ToString("00000");
            }
        }
        
        public string HeightHundredths
        {
            get
            {
                return (Math.Ceiling((Convert.ToDecimal(this.Package["Height"]) * 100))).ToString("00000");
            }
        }
        
        public string DimensionalWeight
        {
            get
            {
                if (this.ServiceCode == "POS1")
                {
                    // For this service, ship weight under 1 leaves the field blank no matter what
                    // the dimensions are.
                    if (Convert.ToDecimal(this.Package["ShipWeight"]) < 1)
                    {
                        return string.Empty;
                    }
                    decimal length = Convert.ToDecimal(this.Package["Length"]);
                    decimal width = Convert.ToDecimal(this.Package["Width"]);
                    decimal height = Convert.ToDecimal(this.Package["Height"]);
                    // Dimensional weight is volume divided by 166, rounded up. For example,
                    // 12×12×12 = 1728, 1728 / 166 ≈ 10.41, which rounds up to 11. It is compared
                    // with the actual weight, and the value written is ship weight in hundredths,
                    // not this quotient.
                    if ((Math.Ceiling(((length * width) * height) / 166) > Convert.ToDecimal(this.Package["ActualWeight"])))
                    {
                        // Ship weight is rounded to 2 places and shown in hundredths, so 11.5
                        // becomes "001150".
                        return ((Math.Round(Convert.ToDecimal(this.Package["ShipWeight"]), 2) * 100)).ToString("000000");
                    }
                }
                if (this.ServiceCode == "POS2" || this.ServiceCode == "POSEMC")
                {
                    decimal length = Convert.ToDecimal(this.Package["Length"]);
                    decimal width = Convert.ToDecimal(this.Package["Width"]);
                    decimal height = Convert.ToDecimal(this.Package["Height"]);
                    if ((Math.Ceiling(((length * width) * height) / 166) > Convert.ToDecimal(this.Package["ActualWeight"])))
                    {
                        return ((Math.Round(Convert.ToDecimal(this.Package["ShipWeight"]), 2) * 100)).ToString("000000");
                    }
                }
                if ((this.ServiceCode == "POS2N"))
                {
                    decimal length = Convert.ToDecimal(this.Package["Length"]);
                    decimal width = Convert.ToDecimal(this.Package["Width"]);
                    decimal height = Convert.ToDecimal(this.Package["Height"]);
                    // This service multiplies the volume by 0.785 and does not round up before
                    // comparing. For example, 1728 × 0.785 / 166 ≈ 8.17.
                    if ((((((length * width) * height) * 0.785m)
                                / 166) > Convert.ToDecimal(this.Package["ActualWeight"])))
                    {
                        return ((Math.Round(Convert.ToDecimal(this.Package["ShipWeight"]), 2) * 100)).ToString("000000");
                    }
                }
                // A blank value means the package is not dimensionally weighted, or its service is
                // not one of those listed.
                return string.Empty;
            }
        }
        
        public string DimensionalWeightTypeCode
        {
            get
            {
                return "1";
            }
        }
        
        public string ShippingWeight
        {
            get
            {
                // Weight is rounded to 4 places and scaled by 10000, so 2.5 becomes "000025000".
                return (Math.Round(Convert.ToDecimal(this.Package["ShipWeight"]), 4) * 10000).ToString("000000000");
            }
        }
        
        public string PieceWeight
        {
            get
            {
                return (Math.Round(Convert.ToDecimal(this.Package["ActualWeight"]), 4) * 10000).ToString("000000000");
            }
        }
        
        public decimal ActualWeight
        {
            get
            {
                return Convert.ToDecimal(this.Package["ActualWeight"]);
            }
        }
        
        public string PostageAmount
        {
            get
            {
                // Negotiated rates are used only for rate type "C". Every other rate type,
                // including the blank one, uses published rates.
                if ((this.RateType == "C"))
                {
                    // The direct cast needs the column to hold a decimal. DBNull or another
                    // numeric type throws. The amount is rounded to 3 places and scaled by 1000,
                    // so 7.35 becomes "0007350".
                    return (Math.Round(((decimal)(this.Package["ShipNegRate"])), 3) * 1000).ToString("0000000");
                }
                return (Math.Round(((decimal)(this.Package["ShipPubRate"])), 3) * 1000).ToString("0000000");
            }
        }
        
        public string TotalPostageAmount
        {
            get
            {
                if ((this.RateType == "C"))
                {
                    return (Math.Round(((decimal)(this.Package["TotalNegRate"])), 3) * 1000).ToString("0000000");
                }
                return (Math.Round(((decimal)(this.Package["TotalPubRate"])), 3) * 1000).ToString("0000000");
            }
        }
        
        public string ExtraServiceCode1
        {
            get
            {
                if ((this.extraServices != null))
                {
                    return this.extraServices.Code1;
                }
                return new string(' ', 3);
            }
        }
        
        public string ExtraServiceFee1
        {
            get
            {
                if ((this.extraServices != null))
                {
                    if ((this.RateType == "C"))
                    {
                        // The fee is rounded to 2 places and shown in cents, so 3.45 becomes
                        // "000345".
                        return (Math.Round(this.extraServices.NegFee1, 2) * 100).ToString("000000");
                    }
                    return (Math.Round(this.extraServices.PubFee1, 2) * 100).ToString("000000");
                }
                return "000000";
            }
        }
        
        public string ExtraServiceCode2
        {
            get
            {
                if ((this.extraServices != null))
                {
                    return this.extraServices.Code2;
                }
                return new string(' ', 3);
            }
        }
        
        public string ExtraServiceFee2
        {
            get
            {
                if ((this.extraServices != null))
                {
                    if ((this.RateType == "C"))
                    {
                        return (Math.Round(this.extraServices.NegFee2, 2) * 100).ToString("000000");
                    }
                    return (Math.Round(this.extraServices.PubFee2, 2) * 100).ToString("000000");
                }
                return "000000";
            }
        }
        
        public string ExtraServiceCode3
        {
            get
            {
                if ((this.extraServices != null))
                {
                    return this.extraServices.Code3;
                }
                return new string(' ', 3);
            }
        }
        
        public string ExtraServiceFee3
        {
            get
            {
                if ((this.extraServices != null))
                {
                    if ((this.RateType == "C"))
                    {
                        return (Math.Round(this.extraServices.NegFee3, 2) * 100).ToString("000000");
                    }
                    return (Math.Round(this.extraServices.PubFee3, 2) * 100).ToString("000000");
                }
                return "000000";
            }
        }
        
        public string ExtraServiceCode4
        {
            get
            {
                if ((this.extraServices != null))
                {
                    return this.extraServices.Code4;
                }
                return new string(' ', 3);
            }
        }
        
        public string ExtraServiceFee4
        {
            get
            {
                if ((this.extraServices != null))
                {
                    if ((this.RateType == "C"))
                    {
                        return (Math.Round(this.extraServices.NegFee4, 2) * 100).ToString("000000");
                    }
                    return (Math.Round(this.extraServices.PubFee4, 2) * 100).ToString("000000");
                }
                return "000000";
            }
        }
        
        public string ExtraServiceCode5
        {
            get
            {
                if ((this.extraServices != null))
                {
                    return this.extraServices.Code5;
                }
                return new string(' ', 3);
            }
        }
        
        public string ExtraServiceFee5
        {
            get
            {
                if ((this.extraServices != null))
                {
                    if ((this.RateType == "C"))
                    {
                        return (Math.Round(this.extraServices.NegFee5, 2) * 100).ToString("000000");
                    }
                    return (Math.Round(this.extraServices.PubFee5, 2) * 100).ToString("000000");
                }
                return "000000";
            }
        }
        
        public string InsuredValue
        {
            get
            {
                // The amount is shown in cents without rounding, so 125.00 becomes "012500".
                return (this.GetInsuredAmount() * 100).ToString("000000");
            }
        }
        
        public string ReservedCode
        {
            get
            {
                return string.Empty;
            }
        }
        
        public string ReservedAmount
        {
            get
            {
                return "0000000";
            }
        }
        
        public string PremiumCode
        {
            get
            {
                // A premium applies only to EX with the 10:30 delivery service. PremiumAmount
                // depends on this code.
                if (ServiceTypeCode == "EX" && HasSpecialService("10:30 AM Delivery") == true)
                {
                    return "G2";
                }
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Premium amount for code G2.
        /// </summary>
        public string PremiumAmount
        {
            get
            {
                if (PremiumCode == "G2")
                {
                    // The premium amount for code G2 is fixed rather than read from the package.
                    return "0005000";
                }
                return "0000000";
            }
        }
        
        public string RateType
        {
            get
            {
                // The rate type is blank outside Standard mode. Inside it, "C" means commercial
                // and "B" is used otherwise.
                if ((this.IsStandardMode == true))
                {
                    if ((this.properties.PostageType == UspsPostageType.Commercial))
                    {
                        return "C";
                    }
                    return "B";
                }
                return " ";
            }
        }
        
        /// <summary>
        /// Customized rate contract number.
        /// </summary>
        public string CustomizedRateContractNumber
        {
            get
            {
                return this.properties.CustomizedRateContractNumber;
            }
        }
        
        public string TrackingNumber
        {
            get
            {
                return this.Package["TrackingNumber"].ToString();
            }
        }
        
        public string BarcodeConstructCode
        {
            get
            {
                if ((this.UsesImpbTracking == true))
                {
                    if ((this.properties.DUNSNumber.StartsWith("6") == true))
                    {
                        // The construct code depends on whether the DUNS number starts with "6"
                        // and whether the tracking number is 30 characters long. Any other length
                        // counts as the short form.
                        if ((this.TrackingNumber.Length == 30))
                        {
                            return "C07";
                        }
                        return "C06";
                    }
                    if ((this.TrackingNumber.Length == 30))
                    {
                        return "C03";
                    }
                    return "C02";
                }
                return "L01";
            }
        }
        
        public string BarcodeServiceCode
        {
            get
            {
                if ((this.UsesImpbTracking == true))
                {
                    // The IMpb service code is read from characters 10–12 and the legacy one from
                    // characters 2–3. A tracking number shorter than that throws.
                    return this.TrackingNumber.Substring(10, 3);
                }
                return this.TrackingNumber.Substring(2, 2);
            }
        }
        
        public bool UsesImpbTracking
        {
            get
            {
                // IMpb tracking covers both Standard and StandardOrderNumber modes. IsStandardMode
                // covers only Standard.
                return ((this.properties.TrackingNumberMode == UspsTrackingNumberMode.Standard) || (this.properties.TrackingNumberMode == UspsTrackingNumberMode.StandardOrderNumber));
            }
        }
        
        public bool IsStandardMode
        {
            get
            {
                return (this.properties.TrackingNumberMode == UspsTrackingNumberMode.Standard);
            }
        }
        
        public bool IsStandardOrderNumberMode
        {
            get
            {
                return (this.properties.TrackingNumberMode == UspsTrackingNumberMode.StandardOrderNumber);
            }
        }
        
        public bool IsParcelSelectMode
        {
            get
            {
                return (this.properties.TrackingNumberMode == UspsTrackingNumberMode.ParcelSelect);
            }
        }
        
        public string GetSpecialServiceCode(int index)
        {
            // An index past the end of the list returns the blank defaults of SpecialService, so
            // callers can ask for a fixed number of positions.
            if ((index > (specialServices.Count - 1)))
            {
                return new SpecialService().Code;
            }
            return specialServices[index].Code;
        }
        
        public string GetSpecialServiceFee(int index)
        {
            if ((index > (specialServices.Count - 1)))
            {
                return new SpecialService().Fee;
            }
            return specialServices[index].Fee;
        }
        
        public string CustomerReference
        {
            get
            {
                if (string.IsNullOrEmpty(this.properties.ReferenceField))
                {
                    return string.Empty;
                }
                return this.GetReferenceValue(this.properties.ReferenceField);
            }
        }
        
        public string CustomerReference2
        {
            get
            {
                if (string.IsNullOrEmpty(this.properties.CustomerRef2Field))
                {
                    // An unset second reference gives 30 spaces, while the other reference fields
                    // give an empty string. The width is fixed for this field.
                    return new string(' ', 30);
                }
                return this.GetReferenceValue(this.properties.CustomerRef2Field);
            }
        }
        
        public string CostCenter
        {
            get
            {
                if (string.IsNullOrEmpty(this.properties.CostCenterRefField))
                {
                    return string.Empty;
                }
                return this.GetReferenceValue(this.properties.CostCenterRefField) ?? string.Empty;
            }
        }
        
        private string GetReferenceValue(string referenceField)
        {
            // Each field can be named either plainly or with its table prefix. An unknown name
            // gives an empty string.
            switch (referenceField)
            {
                case "OrderNumber":
                case "rstOrders.OrderNumber":
                    return this.Shipment["OrderNumber"].ToString();
                case "ShipmentNumber":
                case "rstShipments.ShipmentNumber":
                    return this.Shipment["ShipmentNumber"].ToString();
                case "InternalShipmentNumber":
                case "rstShipments.InternalShipmentNumber":
                    return this.Shipment["InternalShipmentNumber"].ToString();
                case "FromReference":
                case "rstShipments.FromReference":
                    return this.Shipment["FromReference"].ToString();
                case "ProductCode":
                case "rstShipments.ProductCode":
                    return this.Shipment["ProductCode"].ToString();
                case "ShipToReference":
                case "rstShipments.ShipToReference":
                    return this.Shipment["ShipToReference"].ToString();
                case "ShipToCustomer":
                case "rstShipments.ShipToCustomer":
                    return this.Shipment["ShipToCustomer"].ToString();
                case "ReferenceS1":
                case "rstShipments.ReferenceS1":
                    return this.Shipment["ReferenceS1"].ToString();
                case "ReferenceS2":
                case "rstShipments.ReferenceS2":
                    return this.Shipment["ReferenceS2"].ToString();
                case "ReferenceS3":
                case "rstShipments.ReferenceS3":
                    return this.Shipment["ReferenceS3"].ToString();
                case "ReferenceS4":
                case "rstShipments.ReferenceS4":
                    return this.Shipment["ReferenceS4"].ToString();

                // Packages
                case "PackageNumber":
                case "rstPackages.PackageNumber":
                    return this.Package["PackageNumber"].ToString();
                case "Packer":
                case "rstPackages.Packer":
                    return this.Package["Packer"].ToString();
                case "Picker":
                case "rstPackages.Picker":
                    return this.Package["Picker"].ToString();
                case "ReferenceP1":
                case "rstPackages.ReferenceP1":
                    return this.Package["ReferenceP1"].ToString();
                case "ReferenceP2":
                case "rstPackages.ReferenceP2":
                    return this.Package["ReferenceP2"].ToString();
                case "Shipper":
                case "rstPackages.Shipper":
                    return this.Package["Shipper"].ToString();
                default:
                    return string.Empty;
            }
        }
        
        private DataRow Shipment
        {
            get
            {
                // shipmentIndex must be a valid row of the shipments table, or every shipment
                // field throws.
                return this.edi.Tables[byk.PosCloseTables.Shipments].Rows[this.shipmentIndex];
            }
        }
        
        private DataRow Package
        {
            get
            {
                // The child rows are read again each time this is used. packageIndex counts within
                // this shipment's packages, not the whole table, and an index past the end throws.
                DataRow[] rows = this.Shipment.GetChildRows("Packages", DataRowVersion.Current);
                return rows[this.packageIndex];
            }
        }

        private bool HasSpecialService(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // Special services are matched by name without regard to case. Shipment-level rows are
            // checked first, then package-level rows.
            if ((Shipment.GetChildRows("ShipmentSpecialServices", System.Data.DataRowVersion.Current)
                .FirstOrDefault(x => x["SpecialServiceName"].ToString().Equals(name, System.StringComparison.InvariantCultureIgnoreCase)) != null))
            {
                return true;
            }
            if ((Package.GetChildRows("PackageSpecialServices", System.Data.DataRowVersion.Current)
                .FirstOrDefault(x => x["SpecialServiceName"].ToString().Equals(name, System.StringComparison.InvariantCultureIgnoreCase)) != null))
            {
                return true;
            }
            return false;
        }
        
        private decimal GetInsuredAmount()
        {
            // Only package-level rows are searched for insurance. The first match is used.
            var insuranceRow = Package.GetChildRows("PackageSpecialServices", System.Data.DataRowVersion.Current)
                .FirstOrDefault(x => x["SpecialServiceName"].ToString().Equals("Insurance", System.StringComparison.InvariantCultureIgnoreCase));
            if ((insuranceRow != null))
            {
                // The "as decimal?" conversion gives 0 for DBNull or for a value that is not
                // stored as decimal.
                return (insuranceRow["SSAmount"] as decimal?) ?? 0m;
            }
            return Decimal.Zero;
        }


        private void LoadSpecialServices()
        {
            // Only names found in the special service code table are kept. The list follows the
            // order of the child rows.
            var specialServiceRows = Package.GetChildRows("PackageSpecialServices", System.Data.DataRowVersion.Current)?.ToList();
            foreach (var item in specialServiceRows)
            {
                string name = item["SpecialServiceName"].ToString();
                if (this.specialServiceCodes.ContainsKey(name))
                {
                    SpecialService service = new SpecialService();
                    service.Code = this.specialServiceCodes[name];
                    // The fee is rounded up to whole dollars and then shown in cents, so 2.10
                    // becomes "300". The direct cast throws if PubCharge is DBNull.
                    service.Fee = (Math.Ceiling(((decimal)(item["PubCharge"]))) * 100).ToString();
                    this.specialServices.Add(service);
                }
            }
        }
        
        private void LoadExtraServices()
        {
            /* get extra services code line */
            DataRow[] rows = this.Package.GetChildRows("PackageExtraServices", DataRowVersion.Current);
            // Only the first extra-services row is read. If there are no rows, every slot stays
            // null and the appenders can fill it.
            if ((((rows != null)
                        && (rows.Length > 0))))
            {
                this.extraServices.Stc = rows[0]["STC"].ToString();
                this.extraServices.Code1 = rows[0]["ExtraServiceCode1"].ToString();
                this.extraServices.PubFee1 = (rows[0]["esc1pub"] as decimal?) ?? 0m;
                this.extraServices.NegFee1 = (rows[0]["esc1neg"] as decimal?) ?? 0m;
                this.extraServices.Code2 = rows[0]["ExtraServiceCode2"].ToString();
                this.extraServices.PubFee2 = (rows[0]["esc2pub"] as decimal?) ?? 0m;
                this.extraServices.NegFee2 = (rows[0]["esc2neg"] as decimal?) ?? 0m;
                this.extraServices.Code3 = rows[0]["ExtraServiceCode3"].ToString();
                this.extraServices.PubFee3 = (rows[0]["esc3pub"] as decimal?) ?? 0m;
                this.extraServices.NegFee3 = (rows[0]["esc3neg"] as decimal?) ?? 0m;
                this.extraServices.Code4 = rows[0]["ExtraServiceCode4"].ToString();
                this.extraServices.PubFee4 = (rows[0]["esc4pub"] as decimal?) ?? 0m;
                this.extraServices.NegFee4 = (rows[0]["esc4neg"] as decimal?) ?? 0m;
                this.extraServices.Code5 = rows[0]["ExtraServiceCode5"].ToString();
                this.extraServices.PubFee5 = (rows[0]["esc5pub"] as decimal?) ?? 0m;
                this.extraServices.NegFee5 = (rows[0]["esc5neg"] as decimal?) ?? 0m;
            }
        }
        
        private void AddHazmatService()
        {
            // The hazmat TypeValue itself is written as an extra service code, with both fees set
            // to zero. A blank TypeValue adds nothing.
            var contentHazmat = Package.GetChildRows("PackageSpecialServices", System.Data.DataRowVersion.Current)
                .FirstOrDefault(x => x["SpecialServiceName"].ToString().Equals("Content - Hazmat", StringComparison.OrdinalIgnoreCase));
            if ((contentHazmat != null))
            {
                string hazmatType = contentHazmat["TypeValue"].ToString();
                if ((string.IsNullOrWhiteSpace(hazmatType) == false))
                {
                    AddExtraService(hazmatType, decimal.Zero, decimal.Zero);
                }
            }
        }
        
        private void AddNonStandardFees()
        {
            DateTime closeDate = DateTime.Parse(this.Shipment["CloseDateTime"].ToString());
            // Non-standard dimension fees apply only to shipments closed on or after the cutoff.
            if (closeDate.Date < DateTime.Parse("2022-04-03").Date)
            {
                return;
            }
            var barcodeNonStdDimsCharge = this.Package.GetChildRows("PackageSpecialServices", System.Data.DataRowVersion.Current);
            var nonStdDimsCharge = barcodeNonStdDimsCharge.FirstOrDefault(x => x["SpecialServiceName"].ToString().Equals("Non-standard dimensions Length 1", System.StringComparison.OrdinalIgnoreCase));
            if ((nonStdDimsCharge != null))
            {
                // Each non-standard charge uses its own code. The published and negotiated fees
                // come from the row, and a missing value becomes 0.
                this.AddExtraService("880", (nonStdDimsCharge["PubCharge"] as decimal?) ?? 0m, (nonStdDimsCharge["NegCharge"] as decimal?) ?? 0m);
            }
            var nonStdDimsCharge2 = barcodeNonStdDimsCharge.FirstOrDefault(x => x["SpecialServiceName"].ToString().Equals("Non-standard dimensions Length 2", System.StringComparison.OrdinalIgnoreCase));
            if ((nonStdDimsCharge2 != null))
            {
                this.AddExtraService("881", (nonStdDimsCharge2["PubCharge"] as decimal?) ?? 0m, (nonStdDimsCharge2["NegCharge"] as decimal?) ?? 0m);
            }
            var nonStdDimsCharge3 = barcodeNonStdDimsCharge.FirstOrDefault(x => x["SpecialServiceName"].ToString().Equals("Non-standard dimensions Volume", System.StringComparison.OrdinalIgnoreCase));
            if ((nonStdDimsCharge3 != null))
            {
                this.AddExtraService("883", (nonStdDimsCharge3["PubCharge"] as decimal?) ?? 0m, (nonStdDimsCharge3["NegCharge"] as decimal?) ?? 0m);
            }
        }
        
        /// <summary>
        /// Puts a code and its fees into the first slot whose code is null, empty or whitespace. A
        /// DBNull code column becomes an empty string through ToString, so that slot counts as
        /// free. When all five slots are filled, the service is silently ignored.
        /// </summary>
        private void AddExtraService(string esc, decimal pub, decimal neg)
        {
            if ((string.IsNullOrWhiteSpace(this.extraServices.Code1)))
            {
                this.extraServices.Code1 = esc;
                this.extraServices.PubFee1 = pub;
                this.extraServices.NegFee1 = neg;
                return;
            }
            if ((string.IsNullOrWhiteSpace(this.extraServices.Code2)))
            {
                this.extraServices.Code2 = esc;
                this.extraServices.PubFee2 = pub;
                this.extraServices.NegFee2 = neg;
                return;
            }
            if ((string.IsNullOrWhiteSpace(this.extraServices.Code3)))
            {
                this.extraServices.Code3 = esc;
                this.extraServices.PubFee3 = pub;
                this.extraServices.NegFee3 = neg;
                return;
            }
            if ((string.IsNullOrWhiteSpace(this.extraServices.Code4)))
            {
                this.extraServices.Code4 = esc;
                this.extraServices.PubFee4 = pub;
                this.extraServices.NegFee4 = neg;
                return;
            }
            if ((string.IsNullOrWhiteSpace(this.extraServices.Code5)))
            {
                this.extraServices.Code5 = esc;
                this.extraServices.PubFee5 = pub;
                this.extraServices.NegFee5 = neg;
                return;
            }
        }
        
        private class SpecialService
        {
            
            /// <summary>
            /// The defaults are blank fillers with the field widths: 2 for the code and 5 for the
            /// fee.
            /// </summary>
            public string Code = new string(' ', 2);
            
            public string Fee = new string(' ', 5);
        }
        
        /// <summary>
        /// Holds up to five extra service codes, each with a published and a negotiated fee. A slot
        /// with a blank code counts as free.
        /// </summary>
        private class ExtraServiceSet
        {
            private string stc;
            private string code1;
            private decimal pubFee1;
            private decimal negFee1;
            private string code2;
            private decimal pubFee2;
            private decimal negFee2;
            private string code3;
            private decimal pubFee3;
            private decimal negFee3;
            private string code4;
            private decimal pubFee4;
            private decimal negFee4;
            private string code5;
            private decimal pubFee5;
            private decimal negFee5;
            
            public string Stc
            {
                get
                {
                    return this.stc;
                }
                set
                {
                    this.stc = value;
                }
            }
            
            public string Code1
            {
                get
                {
                    return this.code1;
                }
                set
                {
                    this.code1 = value;
                }
            }
            
            public decimal PubFee1
            {
                get
                {
                    return this.pubFee1;
                }
                set
                {
                    this.pubFee1 = value;
                }
            }
            
            public decimal NegFee1
            {
                get
                {
                    return this.negFee1;
                }
                set
                {
                    this.negFee1 = value;
                }
            }
            
            public string Code2
            {
                get
                {
                    return this.code2;
                }
                set
                {
                    this.code2 = value;
                }
            }
            
            public decimal PubFee2
            {
                get
                {
                    return this.pubFee2;
                }
                set
                {
                    this.pubFee2 = value;
                }
            }
            
            public decimal NegFee2
            {
                get
                {
                    return this.negFee2;
                }
                set
                {
                    this.negFee2 = value;
                }
            }
            
            public string Code3
            {
                get
                {
                    return this.code3;
                }
                set
                {
                    this.code3 = value;
                }
            }
            
            public decimal PubFee3
            {
                get
                {
                    return this.pubFee3;
                }
                set
                {
                    this.pubFee3 = value;
                }
            }
            
            public decimal NegFee3
            {
                get
                {
                    return this.negFee3;
                }
                set
                {
                    this.negFee3 = value;
                }
            }
            
            public string Code4
            {
                get
                {
                    return this.code4;
                }
                set
                {
                    this.code4 = value;
                }
            }
            
            public decimal PubFee4
            {
                get
                {
                    return this.pubFee4;
                }
                set
                {
                    this.pubFee4 = value;
                }
            }
            
            public decimal NegFee4
            {
                get
                {
                    return this.negFee4;
                }
                set
                {
                    this.negFee4 = value;
                }
            }
            
            public string Code5
            {
                get
                {
                    return this.code5;
                }
                set
                {
                    this.code5 = value;
                }
            }
            
            public decimal PubFee5
            {
                get
                {
                    return this.pubFee5;
                }
                set
                {
                    this.pubFee5 = value;
                }
            }
            
            public decimal NegFee5
            {
                get
                {
                    return this.negFee5;
                }
                set
                {
                    this.negFee5 = value;
                }
            }
        }
    }
}
