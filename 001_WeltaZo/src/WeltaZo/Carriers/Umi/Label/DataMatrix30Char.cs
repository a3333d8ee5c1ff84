using System.Text;
using System;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Carriers.Seko.R800Label;
#endif

namespace WeltaZo.Carriers.Umi.Label
{
    /// <summary>
    /// Shorter payload with format "04". It has the manifest, customer, category, cost center and
    /// order number, with no address.
    /// </summary>
    internal class DataMatrix30Char
    {
        private static readonly string SelfClosingTag = "_09";

        private string _mailManifestId;
        private string _customerId;
        private string _costCenter = string.Empty;
        private string _orderNumber = string.Empty;
        private string _processingCategoryCode = string.Empty;

        public DataMatrix30Char()
        {
        }

        /// <summary>
        /// Unlike DataMatrix, this keeps the processing category code whatever
        /// IsFlatOrInternational says.
        /// </summary>
        public DataMatrix30Char(UmiDalsalorReadyLabel label)
        {
            MailManifestID = label.DataMatrixMailManifestID;
            CustomerID = label.DataMatrixCustomerID;
            CostCenter = label.CostCenter;
            ProcessingCategoryCode = label.DataMatrixProcessesingCategoryCode;
            OrderNumber = label.OrderNumber;

        }

        public string FormatIndicator
        {
            get { return "04"; }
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
            // Cost center is always 4 characters. Longer values are cut and shorter ones are
            // left-padded with zeros, so "12" gives "0012" and an empty value gives "0000".
            get { return Validate(_costCenter, 4).PadLeft(4, '0'); }
            set { _costCenter = value ?? string.Empty; }
        }

        public string OrderNumber
        {
            // Order number is cut to 30 characters, which gives the class its name.
            get { return Validate(_orderNumber, 30); }
            set { _orderNumber = value ?? string.Empty; }
        }
        
        public string ProcessingCategoryCode
        {
            get { return _processingCategoryCode; }
            set { _processingCategoryCode = value ?? String.Empty; }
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
        /// The field order differs from DataMatrix: the category code comes before the cost center.
        /// The order number is last and has no separator.
        /// </summary>
        public string ToMux()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}{1}", FormatIndicator, SelfClosingTag);
            sb.AppendFormat("{0}{1}", MailManifestID, SelfClosingTag);
            sb.AppendFormat("{0}{1}", CustomerID, SelfClosingTag);
            sb.AppendFormat("{0}{1}", ProcessingCategoryCode, SelfClosingTag);
            sb.AppendFormat("{0}{1}", CostCenter, SelfClosingTag);
            sb.AppendFormat("{0}", OrderNumber);
            return sb.ToString();
        }
    }
}
