using System;
using System.Text.RegularExpressions;

namespace WeltaZo.Dorveren
{
    /// <summary>
    /// This class represents the known components about a full order number.
    /// </summary>
    public class TwlOrderIdentifier : IOrderIdentifier
    {
        /// <summary>
        /// Sets up the identifier from one of three accepted shapes, tried in turn: full package
        /// number, then order number with suffix, then carton number. Input that fits none of them
        /// throws FormatException.
        /// </summary>
        public TwlOrderIdentifier(String fullOrderNumber)
        {
            if (!IsValid(fullOrderNumber))
                throw new FormatException("Order Number format is not valid");

            //Full order number? 
            if (OrderNumberExpressions.FullPackageNumber.IsMatch(fullOrderNumber))
            {
                // The full package pattern has to be tried before the order pattern. The order
                // pattern also matches the start of "A1-2-3", so trying it first would drop the
                // package part.
                var match = OrderNumberExpressions.FullPackageNumber.Match(fullOrderNumber);
                OrderNumber = match.Groups["ordernumber"].Value;
                OrderSuffix = match.Groups["ordersuffix"].Value;
                PackageIdentifier = match.Groups["packageNumber"].Value;
                // The order type is just the first character, taken as it is. No case folding and
                // no mapping are applied, unlike the Sxe parser.
                OrderType = char.Parse(fullOrderNumber.Substring(0, 1));
                FullOrderNumber = fullOrderNumber;
                ShippingOrderNumber = OrderNumber + "-" + OrderSuffix;
                return;
            }

            //shipping order number
            if (OrderNumberExpressions.OrderNumber.IsMatch(fullOrderNumber))
            {
                var match = OrderNumberExpressions.OrderNumber.Match(fullOrderNumber);
                OrderNumber = match.Groups["ordernumber"].Value;
                OrderSuffix = match.Groups["ordersuffix"].Value;
                PackageIdentifier = "0"; //use 0 for package identifier
                OrderType = char.Parse(fullOrderNumber.Substring(0, 1));
                FullOrderNumber = fullOrderNumber;
                ShippingOrderNumber = OrderNumber + "-" + OrderSuffix;
            }

            //carton number
            else
            {
                OrderNumber = fullOrderNumber;
                OrderSuffix = "0";//use 0 for order suffix
                PackageIdentifier = "0"; //use 0 for package identifier
                OrderType = char.Parse(fullOrderNumber.Substring(0, 1));
                FullOrderNumber = fullOrderNumber;

            }
        }

        /// <summary>
        /// Parases an string and returns an TwlOrderIdentifier.
        /// </summary>
        /// <param name="input">A string in the form of an order number that needs to be parsed into an TwlOrderIdentifier.</param>
        /// <returns>An instance of TwlOrderIdentifier.</returns>
        public static TwlOrderIdentifier Parse(string input)
        {
            return new TwlOrderIdentifier(input);
        }
        /// <summary>
        /// This is the full 7 digit order number.
        /// </summary>
        public virtual string FullOrderNumber { get; set; }
        /// <summary>
        /// This is the Shipping Order Number equal to Ordernumber + OrderSuffix format.
        /// </summary>
        public virtual string ShippingOrderNumber { get; set; }
        /// <summary>
        /// This is the shipping order number.
        /// </summary>
        public virtual string OrderNumber { get; set; }
        /// <summary>
        /// This is the two character suffix on the order.
        /// </summary>
        public virtual string OrderSuffix { get; set; }
        /// <summary>
        /// This is the th 4 digit package number.
        /// </summary>
        public virtual string PackageIdentifier { get; set; }
        /// <summary>
        /// This is a single character identifying the type of the order.
        /// </summary>
        public virtual char OrderType { get; set; }
        /// <summary>
        /// Determines whether or not the input string is in the form of an order number.
        /// </summary>
        /// <param name="input">A string that represents and order number and needs to be validated.</param>
        /// <returns>True if the input is a valid order number, else false.</returns>
        public bool IsValid(string input)
        {
            if (OrderNumberExpressions.FullPackageNumber.IsMatch(input))
                return true;

            if (OrderNumberExpressions.OrderNumber.IsMatch(input))
                return true;

            return OrderNumberExpressions.CartonIdentifier.IsMatch(input);
        }

        /// <summary>
        /// These patterns have no anchors, so IsMatch succeeds if any part of the input fits. For
        /// example, "xx c12 yy" passes the carton check.
        /// </summary>
        private class OrderNumberExpressions
        {
            public static Regex CartonIdentifier = new Regex(@"[cpsCPS]\d+", RegexOptions.None);
            public static Regex FullPackageNumber = new Regex(@"(?<ordernumber>[0-9a-zA-Z]+)[\.-](?<ordersuffix>\d+)[\.-](?<packageNumber>\d+)", RegexOptions.None);
            public static Regex OrderNumber = new Regex(@"(?<ordernumber>[0-9a-zA-Z]+)[\.-](?<ordersuffix>\d+)", RegexOptions.None);
        }
    }
}
