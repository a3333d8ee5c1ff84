using System;
using System.Text.RegularExpressions;

namespace WeltaZo.Dorveren
{
    /// <summary>
    /// This class represents the known components about a full order number.
    /// </summary>
    public class SxeOrderIdentifier : IOrderIdentifier
    {
        public SxeOrderIdentifier(String fullOrderNumber)
        {
            if (!IsValid(fullOrderNumber))
                throw new FormatException("Order Number format is not valid");

            this.FullOrderNumber = fullOrderNumber;
            this.OrderNumber = GetOrderNumberPart(fullOrderNumber);
            this.OrderSuffix = GetOrderSuffixPart(fullOrderNumber);
            this.OrderType = GetOrderTypePart(fullOrderNumber);
            this.PackageIdentifier = string.Empty;
            this.ShippingOrderNumber = this.OrderNumber + "." + this.OrderSuffix;
        }

        /// <summary>
        /// Parases an string and returns an SxeOrderIdentifier.
        /// </summary>
        /// <param name="input">A string in the form of an order number that needs to be parsed into an SxeOrderIdentifier.</param>
        /// <returns>An instance of SxeOrderIdentifier.</returns>
        public static SxeOrderIdentifier Parse(string input)
        {
            return new SxeOrderIdentifier(input);
        }

        /// <summary>
        /// This is the full 9 digit order number.
        /// </summary>
        public virtual string FullOrderNumber { get; set; }

        /// <summary>
        /// This is the Shipping Order Number equal to Ordernumber + OrderSuffix format.
        /// </summary>
        public virtual string ShippingOrderNumber { get; set; }

        /// <summary>
        /// This is the 7 digit order number.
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
        public virtual bool IsValid(string input)
        {
            // The whole string must fit: one leading 'o', 's' or 't' (either case) or digit, then
            // one or more digits, then '.' or '-', then exactly two suffix digits. For example,
            // "S123456-01" passes.
            var tester = new Regex(@"^[ostOST\d]{1}\d+[\.-]\d{2}$");
            return tester.IsMatch(input);
        }

        /// <summary>
        /// Walks the reversed string so that the first separator found is the last one in the
        /// input. Everything before that separator is the order number.
        /// </summary>
        protected virtual string GetOrderNumberPart(string orderNumber)
        {
            char[] myString = orderNumber.ToCharArray();
            Array.Reverse(myString);
            for (int i = 0; i < myString.Length; i++)//Loop until we find the seperator.
            {
                if (myString[i] == '.' || myString[i] == '-')// because it is reversed, the separator will be the first encounterd here.
                {
                    var startingIndex = i + 1;//We now know this should be the beginning of where we want to start. It is currently pointing towards the separator so we need to skip it, then start reading till the end.

                    //check for a significant character type 'T' 'O' or 'S'
                    if (myString[myString.Length - 1] == 's'
                        || myString[myString.Length - 1] == 'S'
                        || myString[myString.Length - 1] == 't'
                        || myString[myString.Length - 1] == 'T'
                        || myString[myString.Length - 1] == 'o'
                        || myString[myString.Length - 1] == 'O'
                        || myString[myString.Length - 1] == '0')
                    {
                        startingIndex++;
                    }

                    var holder = new char[myString.Length - startingIndex];
                    // The copy always begins just after the separator, so dropping one character
                    // cuts off the last reversed character, which is the first input character.
                    // For "S123456-01" the result is "123456".
                    Array.Copy(myString, i + 1, holder, 0, holder.Length);
                    Array.Reverse(holder);
                    return new string(holder);
                }
            }

            //potential suffix is not present. just return the input.
            return orderNumber;
        }

        protected virtual string GetOrderSuffixPart(string orderNumber)
        {
            // The suffix is whatever follows the last '.' or '-'. With no separator the default is
            // "00".
            var suffixParts = orderNumber.Split('.', '-');
            if (suffixParts.Length > 1)
                return suffixParts[suffixParts.Length - 1];

            //we did not have a suffix the default is 00
            return "00";
        }

        /// <summary>
        /// The type is taken from the first character with case folded. Only T, S, C and P are
        /// recognised. Anything else, including a digit, becomes 'O'.
        /// </summary>
        protected virtual char GetOrderTypePart(string orderNumber)
        {
            var tempOrderType = orderNumber.Substring(0, 1);

            if (tempOrderType == "t" || tempOrderType == "T")
                return 'T';

            if (tempOrderType == "s" || tempOrderType == "S")
                return 'S';

            if (tempOrderType == "c" || tempOrderType == "C")
                return 'C';

            if (tempOrderType == "p" || tempOrderType == "P")
                return 'P';

            return 'O';
        }
    }
}
