using System.Text;
using System;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Carriers.Seko.R800Label;
#endif

namespace WeltaZo.Carriers.Umi.Label
{
    /// <summary>
    /// Builds the 2D barcode payload for the full-address format. Getters truncate and upper-case
    /// each value on read, so the setters keep the raw input.
    /// </summary>
    internal class DataMatrix
    {
        /// <summary>
        /// Replaces spaces inside address fields. It is a hex escape that needs ^FH on the printed
        /// field.
        /// </summary>
        private static readonly string FS = "_20";
        /// <summary>
        /// Placed after every field except the last, so the field count never changes even when a
        /// value is empty.
        /// </summary>
        private static readonly string SelfClosingTag = "_09";

        private string _mailManifestId;
        private string _customerId;
        private string _addressLine1 = string.Empty;
        private string _addressLine2 = string.Empty;
        private string _city = string.Empty;
        private string _state = string.Empty;
        private string _postalCode = string.Empty;
        private string _countryCode = string.Empty;
        private string _packageId = string.Empty;
        private string _costCenter = string.Empty;
        private decimal _shipWeight;
        private string _processingCategoryCode = string.Empty;
        private string _trackingNumber = string.Empty;

        public DataMatrix()
        {
        }

        /// <summary>
        /// Copies the label values. For flat or international labels it then blanks the tracking
        /// number and processing category code. Both fields stay in the payload but are empty.
        /// </summary>
        public DataMatrix(UmiDalsalorReadyLabel label)
        {
            MailManifestID = label.DataMatrixMailManifestID;
            CustomerID = label.DataMatrixCustomerID;
            CostCenter = label.CostCenter;
            DestinationAddressLine1 = label.DataMatrixDestinationAddressLine1;
            DestinationAddressLine2 = label.DataMatrixDestinationAddressLine2;
            DestinationAddressCity = label.DataMatrixDestinationAddressCity;
            DestinationAddressState = label.DataMatrixDestinationAddressState;
            DestinationAddressPostalCode = label.DataMatrixDestinationAddressPostalCode;
            DestinationAddressCountryCode = label.DataMatrixDestinationAddressCountryCode;
            PackageID = label.PackageID;
            // decimal.Parse throws on an empty or non-numeric weight. The label's ShipWeight
            // returns an empty string when it is unset, so an unset weight makes this throw.
            ShipWeight = label.ShipWeight;
            ProcessingCategoryCode = label.DataMatrixProcessesingCategoryCode;
            TrackingNumber = label.TrackingNumber;

            if(label.IsFlatOrInternational)
            {
                TrackingNumber = string.Empty;
                ProcessingCategoryCode = string.Empty;
            }
        }

        public string FormatIndicator
        {
            // Format "3" marks the full-address layout. The 30-character class uses "04" and the
            // 36-character class uses "05".
            get { return "3"; }
        }

        public string MailManifestID
        {
            get { return _mailManifestId; }
            set { _mailManifestId = value; }
        }

        public string CustomerID
        {
            get { return _customerId; }
            set { _customerId = value; }
        }

        public string CostCenter
        {
            // At most 30 characters, upper-cased, after AlphaNumeric trimming.
            get { return Validate(_costCenter, 30); }
           set { _costCenter = value ?? string.Empty; }
        }

        public string DestinationAddressLine1
        {
            // At most 35 characters. Spaces become the FS escape after truncation, so the encoded
            // field can run longer than 35.
            get { return ValidateNonWhiteSpace(_addressLine1, 35); }
            set { _addressLine1 = value; }
        }

        public string DestinationAddressLine2
        {
            get { return ValidateNonWhiteSpace(_addressLine2, 35); }
            set { _addressLine2 = value; }
        }

        public string DestinationAddressCity
        {
            get { return ValidateNonWhiteSpace(_city, 35); }
            set { _city = value; }
        }

        public string DestinationAddressState
        {
            // State is sent only for United States or Canada codes, as set by IsInUnitedStates,
            // and is cut to 2 characters. Every other country gets an empty field.
            get { return IsInUnitedStates ? Validate(_state, 2) : string.Empty; }
            set { _state = value; }
        }

        public string DestinationAddressPostalCode
        {
            // Cut to 9 characters, for example a ZIP+4 without its hyphen once trimming has
            // removed it.
            get { return Validate(_postalCode, 9); }
            set { _postalCode = value; }
        }

        public string DestinationAddressCountryCode
        {
            // Passed through as set, without truncation or case change.
            get { return _countryCode; }
            set { _countryCode = value; }
        }

        public string PackageID
        {
            get { return Validate(_packageId, 30); }
            set { _packageId = value; }
        }

        public string ShipWeight
        {
            // Always four decimals, for example 1.5 gives "1.5000". The output follows the current
            // culture's decimal separator.
            get { return string.Format("{0:0.0000}", _shipWeight); }
            set { _shipWeight = decimal.Parse(value); }
        }

        public string ProcessingCategoryCode
        {
            get { return _processingCategoryCode; }
            set { _processingCategoryCode = value ?? String.Empty; }
        }

        public string TrackingNumber
        {
            get { return _trackingNumber; }
            set { _trackingNumber = value; }
        }

        protected bool IsInUnitedStates
        {
            get
            {
                // A null country code counts as "840", so it is treated as domestic. An empty
                // string is not null and counts as foreign.
                switch ((_countryCode ?? "840").ToUpper())
                {
                    case "840":
                    case "124":
                    case "USA":
                    case "CAN":
                    case "US":
                    case "CA":
                    case "UNITED STATES":
                    case "CANADA":
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Empty or null gives an empty string. Otherwise the value is trimmed, upper-cased and cut
        /// to maxLength.
        /// </summary>
        private static string Validate(string value, int maxLength)
        {
            if(string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            string returnValue = App.Shipping.Support.ShipmentHelpers.TrimmedString(value).ToUpper();
            if(returnValue.Length > maxLength)
            {
                return returnValue.Substring(0, maxLength);
            }
            return returnValue;
        }

        private static string ValidateNonWhiteSpace(string value, int maxLength)
        {

            // The value is normalized, upper-cased and cleaned of forbidden characters, then
            // truncated. The space escaping happens after this.
            string scrubbedValue = ValidateWhiteSpace(value, maxLength);

            if(string.IsNullOrEmpty(scrubbedValue))
            {
                return string.Empty;
            }

            if(scrubbedValue.IndexOf(' ') >= 0)
            {
                return scrubbedValue.Replace(" ", FS);
            }
            return scrubbedValue;
        }

        private static string ValidateWhiteSpace(string value, int maxLength)
        {
            if(string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            string returnValue = App.Shipping.Support.ShipmentHelpers.fO(App.Shipping.Support.ShipmentHelpers.ff(value).ToUpper(), true);
            if(returnValue.Length > maxLength)
            {
                return returnValue.Substring(0, maxLength);
            }
            return returnValue;
        }

        /// <summary>
        /// Field order is fixed and read by position. Keep the order and the separators as they
        /// are. The tracking number is last and has no separator after it.
        /// </summary>
        public string ToMux()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}{1}", FormatIndicator, SelfClosingTag);
            sb.AppendFormat("{0}{1}", MailManifestID, SelfClosingTag);
            sb.AppendFormat("{0}{1}", CustomerID, SelfClosingTag);
            sb.AppendFormat("{0}{1}", CostCenter, SelfClosingTag);
            sb.AppendFormat("{0}{1}", DestinationAddressLine1, SelfClosingTag);
            sb.AppendFormat("{0}{1}", DestinationAddressLine2, SelfClosingTag);
            sb.AppendFormat("{0}{1}", DestinationAddressCity, SelfClosingTag);
            sb.AppendFormat("{0}{1}", DestinationAddressState, SelfClosingTag);
            sb.AppendFormat("{0}{1}", DestinationAddressPostalCode, SelfClosingTag);
            sb.AppendFormat("{0}{1}", DestinationAddressCountryCode, SelfClosingTag);
            sb.AppendFormat("{0}{1}", PackageID, SelfClosingTag);
            sb.AppendFormat("{0}{1}", ShipWeight, SelfClosingTag);
            sb.AppendFormat("{0}{1}", ProcessingCategoryCode, SelfClosingTag);
            sb.AppendFormat("{0}{1}", TrackingNumber, string.Empty);
            return sb.ToString();
        }
    }
}
