using System.Text;
using System;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Carriers.Seko.R800Label;
#endif

namespace WeltaZo.Carriers.Umi.Label
{
    /// <summary>
    /// Format "05". It is the 30-character payload plus the tracking number and destination postal
    /// code.
    /// </summary>
    internal class DataMatrix36Character
    {
        private static readonly string SelfClosingTag = "_09";

        private string _mailManifestId;
        private string _customerId;
        private string _costCenter = string.Empty;
        private string _orderNumber = string.Empty;
        private string _processingCategoryCode = string.Empty;
        private string _trackingNumber = string.Empty;
        private string _postalCode = string.Empty;

        public DataMatrix36Character()
        {
        }

        public DataMatrix36Character(UmiDalsalorReadyLabel label)
        {
            MailManifestID = label.DataMatrixMailManifestID;
            CustomerID = label.DataMatrixCustomerID;
            CostCenter = label.CostCenter;
            ProcessingCategoryCode = label.DataMatrixProcessesingCategoryCode;
            OrderNumber = label.OrderNumber;
            DestinationAddressPostalCode = label.DataMatrixDestinationAddressPostalCode;

            // The tracking number is copied whatever IsFlatOrInternational says.
            TrackingNumber = label.TrackingNumber;
        }

        public string FormatIndicator
        {
            get { return "05"; }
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
            get { return Validate(_costCenter, 4).PadLeft(4, '0'); }
            set { _costCenter = value ?? string.Empty; }
        }

        public string OrderNumber
        {
            get { return Validate(_orderNumber, 30); }
            set { _orderNumber = value ?? string.Empty; }
        }
        
        public string ProcessingCategoryCode
        {
            get { return _processingCategoryCode; }
            set { _processingCategoryCode = value ?? String.Empty; }
        }



        public string TrackingNumber
        {
        get { return _trackingNumber; }
        set { _trackingNumber = value ?? String.Empty; }
        }


        public string DestinationAddressPostalCode
        {
        // Postal code is returned as set, with no truncation, unlike DataMatrix.
        get { return _postalCode; }
        set { _postalCode = value ?? String.Empty; }
        }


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

        /// <summary>
        /// Eight fields, with the postal code last and no separator after it.
        /// </summary>
        public string ToMux()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}{1}", FormatIndicator, SelfClosingTag);
            sb.AppendFormat("{0}{1}", MailManifestID, SelfClosingTag);
            sb.AppendFormat("{0}{1}", CustomerID, SelfClosingTag);
            sb.AppendFormat("{0}{1}", ProcessingCategoryCode, SelfClosingTag);
            sb.AppendFormat("{0}{1}", CostCenter, SelfClosingTag);
            sb.AppendFormat("{0}{1}", OrderNumber, SelfClosingTag);
            sb.AppendFormat("{0}{1}", TrackingNumber, SelfClosingTag);
            sb.AppendFormat("{0}", DestinationAddressPostalCode);
            return sb.ToString();
        }
    }
}
