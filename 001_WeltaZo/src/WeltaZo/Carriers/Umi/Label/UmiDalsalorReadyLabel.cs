/*
 * Holds the sender, recipient, weight, tracking and manifest values from which labels and their
 * barcode payloads are built, and leaves the printer output to subclasses through ToZpl. Many
 * string setters turn null into an empty string, and many getters upper-case on read, so the
 * fields keep the caller's case. The DataMatrix* address and customer getters read the same fields
 * as the To* and AccountNumber properties. The destination country code is the exception and has a
 * field of its own. UspsPic, STC and the service flags are worked out again on each read from
 * TrackingNumber and ServiceTypeCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Carriers.Umi.Label
{
    public abstract class UmiDalsalorReadyLabel : AmazonLabel
    {
        /// <summary>
        /// Returned unchanged by ServiceTypeCode and may be null.
        /// </summary>
        private string _originalServiceTypeCode;
        /// <summary>
        /// DataMatrix reads this when it builds its payload, and true blanks the tracking number
        /// and processing category code there. The constructor makes true the default, so a label
        /// must set false to keep them.
        /// </summary>
        public bool IsFlatOrInternational;

        /// <summary>
        /// Reference captions. Null makes the getters fall back to "REF n:".
        /// </summary>
        private string _toLabelRef1;
        private string _toLabelRef2;
        private string _toLabelRef3;
        /// <summary>
        /// Reference values. Null makes the first fall back to ToReference and the other two fall
        /// back to an empty string.
        /// </summary>
        private string _labelRef1;
        private string _labelRef2;
        private string _labelRef3;

        private AddressLines _cn22ShipFromAddressLines;
        private AddressLines _cn22ShipToAddressLines;
        private Export _cn22Export;
        private List<Commodity> _cn22Commodities;

        /// <summary>
        /// These fields start empty, and most of their setters turn null into empty, so their
        /// getters can call ToUpper without a null check. The weight, date and tracking setters
        /// accept null and their getters turn it into empty instead.
        /// </summary>
        private string _orderNumber = string.Empty;
        private string _fromCompany = string.Empty;
        private string _fromContact = string.Empty;
        private string _fromAddress1 = string.Empty;
        private string _fromAddress2 = string.Empty;
        private string _fromCity = string.Empty;
        private string _fromState = string.Empty;
        private string _fromPostalCode = string.Empty;
        private string _fromCountry = string.Empty;
        private string _toCompany = string.Empty;
        private string _toContact = string.Empty;
        private string _toAddress1 = string.Empty;
        private string _toAddress2 = string.Empty;
        private string _toCity = string.Empty;
        private string _toState = string.Empty;
        private string _toPostalCode = string.Empty;
        private string _toCountry = string.Empty;
        private string _packageID = string.Empty;
        private string _costCenter = string.Empty;
        private string _refPlaceHolderCode = string.Empty;
        private string _actualWeight = string.Empty;
        private string _shipWeight = string.Empty;
        private string _shipDate = string.Empty;
        private string _tracking = string.Empty;
        private string _accountNumber = string.Empty;
        private string _mailClassTrans = string.Empty;
        private string _mailClass = string.Empty;
        private string _mailerAlphaCode = string.Empty;
        private string _mmid = string.Empty;
        private string _pcc_fpcc = string.Empty;
        /// <summary>
        /// Kept apart from _toCountry, so the payload country code and the printed ToCountry can
        /// differ.
        /// </summary>
        private string _destinationCountryCode = string.Empty;
        private string _toReference = string.Empty;
        private string _cn22SerialNumber = string.Empty;

        public UmiDalsalorReadyLabel()
        {
            IsFlatOrInternational = true;
        }

        public string OrderNumber
        {
            // Upper-cased on each read, while the field keeps the caller's case.
            get { return _orderNumber.ToUpper(); }
            set { _orderNumber = value ?? string.Empty; }
        }

        public string FromCompany
        {
            get { return _fromCompany.ToUpper(); }
            set { _fromCompany = value ?? string.Empty; }
        }

        public string FromContact
        {
            get { return _fromContact.ToUpper(); }
            set { _fromContact = value ?? string.Empty; }
        }

        public string FromAddress1
        {
            get { return _fromAddress1.ToUpper(); }
            set { _fromAddress1 = value ?? string.Empty; }
        }

        public string FromAddress2
        {
            get { return _fromAddress2.ToUpper(); }
            set { _fromAddress2 = value ?? string.Empty; }
        }

        public string FromCity
        {
            get { return _fromCity.ToUpper(); }
            set { _fromCity = value ?? string.Empty; }
        }

        public string FromState
        {
            get { return _fromState.ToUpper(); }
            set { _fromState = value ?? string.Empty; }
        }

        public string FromPostalCode
        {
            get { return _fromPostalCode.ToUpper(); }
            set { _fromPostalCode = value ?? string.Empty; }
        }

        public string FromCountry
        {
            get { return _fromCountry.ToUpper(); }
            set { _fromCountry = value ?? string.Empty; }
        }

        public string ToCompany
        {
            get { return _toCompany.ToUpper(); }
            set { _toCompany = value ?? string.Empty; }
        }

        public string ToContact
        {
            get { return _toContact.ToUpper(); }
            set { _toContact = value ?? string.Empty; }
        }

        public string ToAddress1
        {
            get { return _toAddress1.ToUpper(); }
            set { _toAddress1 = value ?? string.Empty; }
        }

        public string ToAddress2
        {
            get { return _toAddress2.ToUpper(); }
            set { _toAddress2 = value ?? string.Empty; }
        }

        public string ToCity
        {
            get { return _toCity.ToUpper(); }
            set { _toCity = value ?? string.Empty; }
        }

        public string ToStateRegion
        {
            get { return _toState.ToUpper(); }
            set { _toState = value ?? string.Empty; }
        }

        public string ToPostalCode
        {
            get { return _toPostalCode.ToUpper(); }
            set { _toPostalCode = value ?? string.Empty; }
        }

        public string ToCountry
        {
            get { return _toCountry.ToUpper(); }
            set { _toCountry = value ?? string.Empty; }
        }

        public string ReferencePostalCode
        {
            get { return _refPlaceHolderCode.ToUpper(); }
            set { _refPlaceHolderCode = value ?? string.Empty; }
        }

        public string CostCenter
        {
            get { return _costCenter.ToUpper(); }
            set { _costCenter = value ?? string.Empty; }
        }

        public string PackageID
        {
            get { return _packageID.ToUpper(); }
            set { _packageID = value ?? string.Empty; }
        }

        public string ActualWeight
        {
            // These four getters keep the stored case.
            get { return _actualWeight ?? string.Empty; }
            set { _actualWeight = value; }
        }

        /// <summary>
        /// DataMatrix parses this with decimal.Parse, so it must hold a number before a
        /// full-address payload is built.
        /// </summary>
        public string ShipWeight
        {
            get { return _shipWeight ?? string.Empty; }
            set { _shipWeight = value; }
        }

        public string ShipDate
        {
            get { return _shipDate ?? string.Empty; }
            set { _shipDate = value; }
        }

        public string TrackingNumber
        {
            get { return _tracking ?? string.Empty; }
            set { _tracking = value; }
        }

        public string AccountNumber
        {
            get { return _accountNumber.ToUpper(); }
            set { _accountNumber = value ?? string.Empty; }
        }

        public string UspsEndorsement
        {
            get { return _mailClassTrans; }
            set { _mailClassTrans = value ?? string.Empty; }
        }

        public string ServiceTypeCode
        {
            get { return this._originalServiceTypeCode; }
            set { this._originalServiceTypeCode = value; }
        }

        public string UspsPic
        {
            get
            {
                // Only a tracking number that starts with "420" and is longer than 8 characters
                // gives a value. For example, "42012345" followed by "9200190123" gives
                // "9200190123".
                if (!String.IsNullOrEmpty(this.TrackingNumber) && 
                    this.TrackingNumber.StartsWith("420") &&
                    this.TrackingNumber.Length > 8)
                {
                    return this.TrackingNumber.Substring(8);
                }

                return String.Empty;
            }
        }

        public string STC
        {
            get
            {
                // Takes the three characters that start at index 2, so "9200190123" gives "001". A
                // UspsPic under 5 characters, which comes from a 9 to 12 character tracking
                // number, makes Substring throw.
                string usps_pic = this.UspsPic;

                if (!String.IsNullOrEmpty(usps_pic))
                {
                    return usps_pic.Substring(2, 3);
                }

                return String.Empty;
            }
        }

        public bool IsGroundAdvantageOffshore
        {
            get
            {
                // Inherits STC's empty result and its exception on short tracking numbers.
                if (this.STC == "346")
                {
                    return true;
                }

                return false;
            }
        }

        public bool IsGroundAdvantage
        {
            // A null code counts as empty, so both flags are false until a code is set. The
            // comparison is case-sensitive.
            get { return (this._originalServiceTypeCode ?? String.Empty) == "M2"; }
        }

        public bool IsPriorityMail
        {
            get { return (this._originalServiceTypeCode ?? String.Empty) == "M3"; }
        }

        public string ServiceBanner
        {
            get 
            {
                // MailClass is already upper-cased, so stored case does not matter. An empty or
                // unlisted class gets the default banner.
                switch (this.MailClass)
                {
                    case "PRSRT BPM":
                        return  "USPS PRESORTED BPM";

                    case "PRSRT MEDIA MAIL":
                        return "USPS PRSRT MEDIA MAIL";

                    case "PRIORITY MAIL":
                        return "USPS PRIORITY MAIL_AE";

                    case "USPS GROUND ADVANTAGE":
                        return "USPS GROUND ADVANTAGE";

                    default:
                        return "USPS PARCEL SELECT";
                }
            }
        }

        public string MailClass
        {
            get { return _mailClass.ToUpper(); }
            set { _mailClass = value ?? string.Empty; }
        }

        public string MailerAlphaCode
        {
            get { return _mailerAlphaCode.ToUpper(); }
            set { _mailerAlphaCode = value ?? string.Empty; }
        }

        public string LabelRef1Text
        {
            // Setting null brings back the default caption, while an empty string prints no
            // caption.
            get { return _toLabelRef1 ?? "REF 1:"; }
            set { _toLabelRef1 = value; }
        }

        public string LabelRef2Text
        {
            get { return _toLabelRef2 ?? "REF 2:"; }
            set { _toLabelRef2 = value; }
        }

        public string LabelRef3Text
        {
            get { return _toLabelRef3 ?? "REF 3:"; }
            set { _toLabelRef3 = value; }
        }

        public string LabelRef1Field
        {
            get { return _labelRef1 ?? ToReference; }
            set { _labelRef1 = value; }
        }

        public string LabelRef2Field
        {
            get { return _labelRef2 ?? string.Empty; }
            set { _labelRef2 = value; }
        }

        public string LabelRef3Field
        {
            get { return _labelRef3 ?? string.Empty; }
            set { _labelRef3 = value; }
        }

        public string ToReference
        {
            get { return _toReference.ToUpper(); }
            set { _toReference = value ?? string.Empty; }
        }

        /// <summary>
        /// These address getters have no setter. Set the values through ToCity, ToAddress1,
        /// ToAddress2, ToPostalCode and ToStateRegion.
        /// </summary>
        public string DataMatrixDestinationAddressCity
        {
            get { return _toCity.ToUpper(); }
        }

        public string DataMatrixDestinationAddressCountryCode
        {
            // Never returns null, so DataMatrix's rule that null means domestic does not apply to
            // it. The payload state stays empty unless this holds a code that DataMatrix accepts
            // as United States or Canada.
            get { return _destinationCountryCode.ToUpper(); }
            set { _destinationCountryCode = value ?? string.Empty; }
        }

        public string DataMatrixDestinationAddressLine1
        {
            get { return _toAddress1.ToUpper(); }
        }

        public string DataMatrixDestinationAddressLine2
        {
            get { return _toAddress2.ToUpper(); }
        }

        public string DataMatrixDestinationAddressPostalCode
        {
            get { return _toPostalCode.ToUpper(); }
        }

        public string DataMatrixDestinationAddressState
        {
            get { return _toState.ToUpper(); }
        }

        public string DataMatrixCustomerID
        {
            get { return _accountNumber.ToUpper(); }
        }

        public string DataMatrixMailManifestID
        {
            // Returned in stored case. DataMatrix, the Cn22Label constructor and ToZpl2016 all
            // read it.
            get { return _mmid; }
            set { _mmid = value ?? string.Empty; }
        }

        public string DataMatrixProcessesingCategoryCode
        {
            get { return _pcc_fpcc; }
            set { _pcc_fpcc = value ?? string.Empty; }
        }

		public string CN22SerialNumber
		{
			get { return _cn22SerialNumber; }
			set { _cn22SerialNumber = value ?? string.Empty; }
		}
		
        public AddressLines CN22ShipFromAddressLines
        {
            get { return _cn22ShipFromAddressLines; }
            set { _cn22ShipFromAddressLines = value; }
        }

        public AddressLines CN22ShipToAddressLines
        {
            get { return _cn22ShipToAddressLines; }
            set { _cn22ShipToAddressLines = value; }
        }

        public Export CN22Export
        {
            get { return _cn22Export; }
            set { _cn22Export = value; }
        }

        public List<Commodity> CN22Commodities
        {
            get { return _cn22Commodities; }
            set { _cn22Commodities = value; }
        }

        public abstract string ToZpl();

        /// <summary>
        /// Always returns four entries. Blanks are removed and as many empty strings are added at
        /// the front, so filled lines keep their order and move to the bottom. For example, ("",
        /// "SHOP", "1 MAIN ST", "") gives ["", "", "SHOP", "1 MAIN ST"].
        /// </summary>
        protected string[] ShuffleToAddressLines(string contact, string name, string one, string two)
        {
            var input = new List<string>(new[] { contact, name, one, two });
            var output = input.Where(x => !string.IsNullOrEmpty(x)).ToList();

            int delta = input.Count - output.Count;
            if(delta > 0)
            {
                for(int i = 0; i < delta; i++)
                {
                    output.Insert(0, string.Empty);
                }
            }
            return output.ToArray();
        }

        /// <summary>
        /// Always returns six entries. Blanks are removed and empty strings are appended, so filled
        /// lines keep their order and move to the top. For example, ("SENDER", "", "1 MAIN", "",
        /// "CITY ST 123", "US") gives ["SENDER", "1 MAIN", "CITY ST 123", "US", "", ""].
        /// </summary>
        protected string[] ShuffleFromAddressLines(string contact, string name, string one, string two, string cityStateZip, string country)
        {
            var output = new List<string>(new[] { contact, name, one, two, cityStateZip, country });
            output.RemoveAll(string.IsNullOrEmpty);
            while(output.Count < 6)
            {
                output.Add(string.Empty);
            }
            return output.ToArray();
        }

        /// <summary>
        /// True when the recipient country is empty, and otherwise only for "United States" in any
        /// case, so "US" and "USA" give false. DataMatrix.IsInUnitedStates accepts more codes but
        /// treats an empty string as foreign.
        /// </summary>
        protected bool DestinationIsUnitedStates
        {
            get
            {
                if(string.IsNullOrEmpty(_toCountry))
                {
                    return true;
                }
                return _toCountry.Equals("United States", StringComparison.InvariantCultureIgnoreCase);
            }
        }
    }
}
