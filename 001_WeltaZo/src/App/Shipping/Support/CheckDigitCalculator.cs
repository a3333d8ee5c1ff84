namespace App.Shipping.Support
{
    /// <summary>
    /// The mod 10 check digit of a tracking number that may hold letters, as the carriers' 1Z
    /// numbers take it: the second, fourth, ... characters count double, and a letter counts as
    /// (character code - 63) % 10.
    /// </summary>
    internal class CheckDigitCalculator
    {
        public string GetCheckDigit(string number)
        {
            int sum = 0;
            for (int i = 0; i < number.Length; i++)
            {
                int value = WeltaZo.Integration.ProNumberCheckDigit.ToDigit(number[i]);
                sum += i % 2 == 1 ? value * 2 : value;
            }
            return ((10 - sum % 10) % 10).ToString();
        }
    }
}
