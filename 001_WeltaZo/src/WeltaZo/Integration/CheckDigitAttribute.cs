using WeltaZo.Integration.DataObjects.Management;
using System;

namespace WeltaZo.Integration
{
    /// <summary>
    /// Inherited = true means a subclass of a tagged calculator carries the same option unless it
    /// declares its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    internal class CheckDigitAttribute : Attribute
    {
        /// <summary>
        /// initalizes attribute with the check digit option
        /// </summary>
        /// <param name="option">Check Digit Option</param>
        public CheckDigitAttribute(ProNumerCheckDigitOption option)
        {
            // The option is set once, here; the private setter keeps it fixed after construction.
            Option = option;
        }

        /// <summary>
        /// The Check Digit Option
        /// </summary>
        public ProNumerCheckDigitOption Option { get; private set; }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumProductsMod10To10)]
    internal class SumProductsMod10To10CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            // Weight 2 applies to every second digit, counting from the right of the zero-padded
            // number.
            return SumProductDigitsTo(baseNumber, 10, 2);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumProductsMod10From10)]
    internal class SumProductsMod10From10CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            return SumProductDigitsFrom(baseNumber, 10, 2);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumProductsMod11To10)]
    internal class SumProductsMod11To10CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            // The modulus passed in is 10, so no "X" result is possible here.
            return SumProductsTo(baseNumber, 10, 2);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumProductsMod11From10)]
    internal class SumProductsMod11From10CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            // The modulus passed in is 10, so results run from "0" to "9".
            return SumProductsFrom(baseNumber, 10, 2);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumCornersMod10To10)]
    internal class SumCornersMod10To10CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            // This gives the same result as SumProductsMod10To10 for the same input, because the
            // digit positions line up.
            return SumCornerDigitsTo(baseNumber, 10, 2);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumCornersMod10From10)]
    internal class SumCornersMod10From10CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            return SumCornerDigitsFrom(baseNumber, 10, 2);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumCornersMod11To10)]
    internal class SumCornersMod11To10CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            // The modulus passed in is 10, so no "X" result is possible here.
            return SumCornersTo(baseNumber, 10, 2);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumCornersMod11From10)]
    internal class SumCornersMod11From10CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            // The modulus passed in is 10, so results run from "0" to "9".
            return SumCornersFrom(baseNumber, 10, 2);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumDigitsMod10To7)]
    internal class SumDigitsMod10To7CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            // This is the remainder of the whole number divided by 7, not a sum of its digits. The
            // result is always a digit from "0" to "6".
            return RemainderTo(baseNumber, 7);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumDigitsMod10From7)]
    internal class SumDigitsMod10From7CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            // The result runs from "1" to "7". A remainder of 0 gives "7".
            return RemainderFrom(baseNumber, 7);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumProductsMod10To7)]
    internal class SumProductsMod10To7CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            // With modulus 7, the result is a digit from "0" to "6".
            return SumProductDigitsTo(baseNumber, 7, 2);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumProductsMod10From7)]
    internal class SumProductsMod10From7CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            // With modulus 7, the result runs from "1" to "7".
            return SumProductDigitsFrom(baseNumber, 7, 2);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumProductsMod11To7)]
    internal class SumProductsMod11To7CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            // The modulus passed in is 7, so no "X" result is possible here.
            return SumProductsTo(baseNumber, 7, 2);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumProductsMod11From7)]
    internal class SumProductsMod11From7CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            // The modulus passed in is 7, so a remainder of 0 gives "7".
            return SumProductsFrom(baseNumber, 7, 2);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumCornersMod10To7)]
    internal class SumCornersMod10To7CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            return SumCornerDigitsTo(baseNumber, 7, 2);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumCornersMod10From7)]
    internal class SumCornersMod10From7CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            // With modulus 7, the result runs from "1" to "7".
            return SumCornerDigitsFrom(baseNumber, 7, 2);
        }
    }

    /// <summary>
    ///     A Check Digit value calculator.
    /// </summary>
    [CheckDigit(ProNumerCheckDigitOption.SumCornersMod11To7)]
    internal class SumCornersMod11To7CheckDigit : ProNumberCheckDigit
    {
        /// <summary>
        ///     Returns a new check digit value for the specified number.
        /// </summary>
        public override string Calculate(string baseNumber)
        {
            // The modulus passed in is 7, so the result is a digit from "0" to "6".
            return SumCornersTo(baseNumber, 7, 2);
        }
    }
}
