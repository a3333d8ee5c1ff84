namespace WeltaZo.Integration
{
    /// <summary>
    /// Calculates the check digit of a number.
    /// </summary>
    internal interface ICheckDigitCalculator
    {
        string Calculate(string baseNumber);
    }
}
