using System;
using System.Linq;

namespace WeltaZo.Integration
{
    /// <summary>
    /// Base Algo for Check Digits
    /// </summary>
    internal abstract class ProNumberCheckDigit : ICheckDigitCalculator
    {
        /// <summary>
        /// Checks for false inputs and Parses a digit. Throws an exception for invalid inputs.
        /// </summary>
        public static class ParseSequence
        {
            /// <summary>
            /// Parses a digit. Checks for false inputs and Throws an exception for invalid inputs.
            /// </summary>
            /// <param name="input">digit passed in</param>
            /// <returns>Returns a valid sequence</returns>
            public static  string StringOfDigits(string input)
            {
                // Null and empty strings are rejected before any digit check.
                if (string.IsNullOrEmpty(input))
                {
                    throw new Core.InvalidSequenceException("No Sequence number was passed.");
                }
                // char.IsDigit accepts any Unicode decimal digit, not only '0' through '9'.
                if (input.Any(x => !char.IsDigit(x)))
                {
                    throw new Core.InvalidSequenceException("Sequence must only containt digits.");
                }
                return input;
            }

            /// <summary>
            /// Tries to parse a number, and throws a more appropriate exception for error handling.
            /// </summary>
            /// <param name="input">input Sequence</param>
            /// <returns>returns an integer</returns>
            public static  long GetNumber(string input)
            {
                // Any parse failure is rethrown as InvalidSequenceException, with the original
                // exception kept as the inner exception. Values beyond the range of a long count
                // as too large.
                try
                {
                    // try to parse it
                    return long.Parse(input);
                }
                catch (FormatException ex)
                {
                    // handle it
                    throw new Core.InvalidSequenceException("Sequence number is not formatted correctly.", ex);
                }
                catch (ArgumentNullException ex)
                {
                    // handle it
                    throw new Core.InvalidSequenceException("No Sequence number was passed.", ex);
                }
                catch (OverflowException ex)
                {
                    // handle it
                    throw new Core.InvalidSequenceException("Sequence number is too large.", ex);
                }
            }
        }

        /// <summary>
        /// Evaluates the given ProNumber using the current algorithm.
        /// </summary>
        /// <param name="baseNumber">The number to calculate the check digit for.</param>
        /// <returns>The check digit for the number.</returns>
        public abstract string Calculate(string baseNumber);

        /// <summary>
        /// Method Calculates and returns the Check Digit using a Mod.
        /// </summary>
        /// <param name="input">Baseline number input</param>
        /// <param name="mod"> input mod</param>
        /// <returns> returns the calclulated checkdigit</returns>
        protected string RemainderTo(string input, int mod)
        {
            // The remainder is taken from the whole number, not from its digits. For example,
            // 12345 % 7 = 4, which gives "4".
            var sum = (int)(ParseSequence.GetNumber(input) % mod);

            // Only modulus 11 can give a remainder of 10, which is written as "X" to keep the
            // result to one character.
            if (mod == 11)
            {
                if (sum == 10)
                {
                    return "X";
                }
            }
            return sum.ToString();
        }

        /// <summary>
        /// Method Calculates and returns the Check Digit using a Mod.
        /// </summary>
        /// <param name="input">Baseline number input</param>
        /// <param name="mod"> input mod</param>
        /// <returns> returns the calclulated checkdigit</returns>
        protected string RemainderFrom(string input, int mod)
        {
            //checks the number and returns it as an int.
            var sum = (int)(ParseSequence.GetNumber(input) % mod);

            if (mod == 11)
            {
                // With modulus 11, a remainder of 1 would give 11 - 1 = 10, so it is written as
                // "X". A remainder of 0 is kept as "0" so the result is never "11".
                if (sum == 1)
                {
                    return "X";
                }
                if (sum == 0)
                {
                    return "0";
                }
            }
            if (mod == 10)
            {
                if (sum == 0)
                {
                    return "0";
                }
            }

            // The result is the modulus minus the remainder. For example, 12345 % 7 = 4 gives "3".
            // With modulus 7, a remainder of 0 gives "7".
            return (mod - (int)sum).ToString();
        }

        /// <summary>
        ///  Validates each individual number.
        /// </summary>
        /// <param name="input">the overall input</param>
        /// <param name="mod"> The modifier to use on each of the checks</param>
        /// <param name="weight">are you punching the number or what not</param>
        /// <returns>Returns the Check Digit as a string</returns>
        protected string SumProductDigitsTo(string input,  int mod, int weight)
        {
            //converts input to string.
            var number = ParseSequence.StringOfDigits(input);

            // prepend with a 0.
            if (input.Length % 2 == 1)
            {
                number = "0" + number;
            }
            var sum = 0;

            for (var i = 0; i < number.Length; i++)
            {
                //Gets the Index of the character and Converts it to an Int 32
                var currentNumber = Convert.ToInt32(number[i].ToString());

                // check to see if its odd.
                if (i % 2 == 1)
                {
                    //check to see if number when multiplied will have 2 digits.
                    var tempNumber = (currentNumber * weight).ToString();
                    // Digits of a product are split only into its first two digits, which is
                    // enough while digit × weight stays below 100. With weight 2 the largest
                    // product is 18, which gives 1 + 8.
                    if (tempNumber.Length > 1)
                    {
                        sum += ToDigit(tempNumber[0]) + ToDigit(tempNumber[1]);
                    }
                    else
                    {
                        sum += currentNumber * weight;
                    }

                    continue;
                }

                sum += currentNumber;
            }

            // Example: "48" gives 4 + (1 + 6) = 11, and 11 % 10 = 1, so the result is "1".
            var checkDigit = sum % mod;

            // if its divided by 11.
            if (mod == 11 && checkDigit == 10)
            {
                return "X";
            }
            return checkDigit.ToString();
        }
        /// <summary>
        ///  Validates each individual number.
        /// </summary>
        /// <param name="input">the overall input</param>
        /// <param name="mod"> The modifier to use on each of the checks</param>
        /// <param name="weight">are you punching the number or what not</param>
        /// <returns>Returns the Check Digit as a string</returns>
        protected string SumProductDigitsFrom(string input, int mod, int weight)
        {
            //converts input to string.
            var number = ParseSequence.StringOfDigits(input);

            // prepend with a 0.
            if (input.Length % 2 == 1)
            {
                number = "0" + number;
            }
            var sum = 0;

            for (var i = 0; i < number.Length; i++)
            {
                //Gets the Index of the character and Converts it to an Int 32
                var currentNumber = Convert.ToInt32(number[i].ToString());

                // check to see if its odd.
                if (i % 2 == 1)
                {
                    //check to see if number when multiplied will have 2 digits.
                    var tempNumber = (currentNumber * weight).ToString();
                    if (tempNumber.Length > 1)
                    {
                        sum += ToDigit(tempNumber[0]) + ToDigit(tempNumber[1]);
                    }
                    else
                    {
                        sum += currentNumber * weight;
                    }
                    continue;
                }

                sum += currentNumber;
            }

            var checkDigit = sum % mod;

            // if its divided by 11.
            if (mod == 11)
            {
                if (checkDigit == 1)
                {
                    return "X";
                }
                if (checkDigit == 0)
                {
                    return "0";
                }
            }
            if (mod == 10)
            {
                if (checkDigit == 0)
                {
                    return "0";
                }
            }

            // Example: "48" has a sum of 11, which leaves 1 after % 10, so the result is 10 - 1 =
            // "9". With modulus 7, a remainder of 0 gives "7".
            return ((int)mod - (int)checkDigit).ToString();
        }

        /// <summary>
        ///  Validates each individual number.
        /// </summary>
        /// <param name="input">the overall input</param>
        /// <param name="mod"> The modifier to use on each of the checks</param>
        /// <param name="weight">are you punching the number or what not</param>
        /// <returns>Returns the Check Digit as a string</returns>
        protected string SumProductsTo(string input, int mod, int weight)
        {
            //converts input to string.
            var number = ParseSequence.StringOfDigits(input);

            // prepend with a 0.
            if (input.Length % 2 == 1)
            {
                number = "0" + number;
            }
            var sum = 0;

            for (var i = 0; i < number.Length; i++)
            {
                //Gets the Index of the character and Converts it to an Int 32
                var currentNumber = Convert.ToInt32(number[i].ToString());

                // check to see if its odd.
                if (i % 2 == 1)
                {
                    // Unlike the SumProductDigits methods, the whole product is added here without
                    // splitting its digits. For example, "48" gives 4 + 16 = 20.
                    currentNumber = currentNumber * weight;
                    
                }

                sum += currentNumber; 
            }

            var checkDigit = sum % mod;

            // if its divided by 11 checkDigit is 10.
            if (mod == 11)
            {
                if (checkDigit == 10)
                {
                    return "X";
                }
            }

            // return our digit
            return checkDigit.ToString();
        }

        /// <summary>
        ///  validates each individual number.
        /// </summary>
        /// <param name="input">the overall input</param>
        /// <param name="mod"> The modifier to use on each of the checks</param>
        /// <param name="weight">are you punching the number or what not</param>
        /// <returns>Returns the Check Digit as a string</returns>
        protected string SumProductsFrom(string input, int mod, int weight)
        {
            //converts input to string.
            var number = ParseSequence.StringOfDigits(input);

            // prepend with a 0.
            if (input.Length % 2 == 1)
            {
                number = "0" + number;
            }

            var sum = 0;

            for (var i = 0; i < number.Length; i++)
            {
                //Gets the Index of the character and Converts it to an Int 32
                var currentNumber = Convert.ToInt32(number[i].ToString());

                // check to see if its odd.
                if (i % 2 == 1)
                {
                    currentNumber = currentNumber * weight;
                    
                }
                sum += currentNumber;
            }

            var checkDigit = sum % mod;

            if (mod == 11)
            {
                if (checkDigit == 1)
                {
                    return "X";
                }
                if (checkDigit == 0)
                {
                    return "0";
                }
            }
            if (mod == 10)
            {
                if (checkDigit == 0)
                {
                    return "0";
                }
            }

            // Return the value of our digit.
            return ((int)mod - (int)checkDigit).ToString();
        }

        /// <summary>
        ///  Validates each individual number.
        /// </summary>
        /// <param name="input">the overall input</param>
        /// <param name="mod"> The modifier to use on each of the checks</param>
        /// <param name="weight">are you punching the number or what not</param>
        /// <returns>Returns the Check Digit as a string</returns>
        protected string SumCornerDigitsTo(string input, int mod, int weight)
        {
            //converts input to string.
            var number = ParseSequence.StringOfDigits(input);

            // prepend with a 0.
            if (input.Length % 2 == 1)
            {
                number = "0" + number;
            }
            var sum = 0;

            // Positions count from 1 here, so the even positions are the same digits as the odd
            // indices in the SumProductDigits methods, and the results match for the same input.
            for (var i = 1; i <= number.ToCharArray().Length; i += 1)
            {
                // we get the digit based on the circle
                var digit = ToDigit(number[i - 1]);

                // if its even
                if (i % 2 == 0)
                {
                    // Digit splitting here has the same two-digit limit as SumProductDigitsTo.
                    var currentnumber = (digit * weight).ToString();

                    //if greater than 1
                    if (currentnumber.Length > 1)
                    {
                        sum += ToDigit(currentnumber[0]) + ToDigit(currentnumber[1]);
                    }
                    else
                    {
                        sum += (digit * weight);
                    }
                    continue;
                }
                sum += digit;
            }

            var checkDigit = sum % mod;

            // if its divided by 11.
            if (mod == 11)
            {
                if (checkDigit == 10)
                {
                    return "X";
                }
            }
            //return the calculated value.
            return checkDigit.ToString();
        }

        /// <summary>
        ///  Validates each individual number.
        /// </summary>
        /// <param name="input">the overall input</param>
        /// <param name="mod"> The modifier to use on each of the checks</param>
        /// <param name="weight">are you punching the number or what not</param>
        /// <returns>Returns the Check Digit as a string</returns>
        protected string SumCornerDigitsFrom(string input, int mod, int weight)
        {
            //converts input to string.
            var number = ParseSequence.StringOfDigits(input);

            // prepend with a 0.
            if (input.Length % 2 == 1)
            {
                number = "0" + number;
            }
            var sum = 0;

            for (var i = 1; i <= number.ToCharArray().Length; i += 1)
            {
                // we get the digit based on the circle
                var digit = ToDigit(number[i - 1]);

                // if its even
                if (i % 2 == 0)
                {
                    var currentnumber = (digit * weight).ToString();

                    //if greater than 1
                    if (currentnumber.Length > 1)
                    {
                        sum += ToDigit(currentnumber[0]) + ToDigit(currentnumber[1]);
                    }
                    else
                    {
                        sum += (digit * weight);
                    }

                    continue;
                }
                sum += digit;
            }

            var checkDigit = sum % mod;

            // if its divided by 11.
            if (mod == 11)
            {
                if (checkDigit == 1)
                {
                    return "X";
                }
                if (checkDigit == 0)
                {
                    return "0";
                }
            }
            if (mod == 10)
            {
                if (checkDigit == 0)
                {
                    return "0";
                }
            }

            //return the calculated number
            return ((int)mod - (int)checkDigit).ToString();
        }

        /// <summary>
        ///  Validates each individual number.
        /// </summary>
        /// <param name="input">the overall input</param>
        /// <param name="mod"> The modifier to use on each of the checks</param>
        /// <param name="weight">are you punching the number or what not</param>
        /// <returns>Returns the Check Digit as a string</returns>
        protected string SumCornersTo(string input,  int mod, int weight)
        {
            //converts input to string.
            var number = ParseSequence.StringOfDigits(input);

            // prepend with a 0.
            if (input.Length % 2 == 1)
            {
                number = "0" + number;
            }
            var sum = 0;

            for (var i = 1; i <= number.ToCharArray().Length; i += 1)
            {
                // we get the digit based on the circle
                var digit = ToDigit(number[i - 1]);

                // if its even
                if (i % 2 == 0)
                {
                    // The product is added without splitting its digits, the same as in
                    // SumProductsTo.
                    digit = digit * weight;
                }


                sum += digit;
            }

            // Get the Check Digit
            var checkDigit = sum % mod;

            // if its divided by 11.
            if (mod == 11)
            {
                if (checkDigit == 10)
                {
                    return "X";
                }
            }
            //Return the chec digit as a string.
            return checkDigit.ToString();
        }

        /// <summary>
        ///  Validates each individual number.
        /// </summary>
        /// <param name="input">the overall input</param>
        /// <param name="mod"> The modifier to use on each of the checks</param>
        /// <param name="weight">are you punching the number or what not</param>
        /// <returns>Returns the Check Digit as a string</returns>
        protected string SumCornersFrom(string input, int mod, int weight)
        {
            //converts input to string.
            var number = ParseSequence.StringOfDigits(input);

            // prepend with a 0.
            if (input.Length % 2 == 1)
            {
                number = "0" + number;
            }

            var sum = 0;

            for (var i = 1; i <= number.ToCharArray().Length; i += 1)
            {
                // we get the digit based on the circle
                var digit = ToDigit(number[i - 1]);

                // if its even
                if (i % 2 == 0)
                {
                    digit = digit * weight;
                }

                sum += digit;
            }

            //Get the check digit
            var checkDigit = sum % mod;

            if (mod == 11)
            {
                if (checkDigit == 1)
                {
                    return "X";
                }
                if (checkDigit == 0)
                {
                    return "0";
                }
            }
            if (mod == 10)
            {
                if (checkDigit == 0)
                {
                    return "0";
                }
            }

            // Example: "48" gives 4 + 16 = 20, and 20 % 7 = 6, so the result is 7 - 6 = "1".
            return (mod - checkDigit).ToString();
        }

        /// <summary>
        /// Casts Characters to their respective Integer representations.
        /// </summary>
        /// <param name="item">digit to be converted to Int Representation.</param>
        /// <returns>Returns an Integer representation of the char passed in.</returns>
        public static int ToDigit(char item)
        {
            // Characters that are not digits are mapped to (character code - 63) % 10. Inputs from
            // StringOfDigits contain only characters that char.IsDigit accepts.
            int result;

            // Try to parse it as an int
            if (int.TryParse(item.ToString(), out result) == false)
            {
                // if the number isnt a digit get the ascii value
                // and returns the modded version.
                return (Convert.ToInt32(item) - 63) % 10;
            }

            // if it parses a digit we are done.
            return result;
        }
    }
}
