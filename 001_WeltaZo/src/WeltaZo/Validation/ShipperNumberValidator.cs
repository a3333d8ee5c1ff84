namespace WeltaZo.Validation
{
    using System.Linq;

    /// <summary>
    /// Validates the format of a DALSALOR shipper number.
    /// </summary>
    internal sealed class ShipperNumberValidator
    {
        private ShipperNumberValidator()
        {
        }

        /// <summary>
        /// Determines whether the shipper number has a valid format.
        /// </summary>
        /// <param name="shipperNumber">The shipper number to check.</param>
        /// <returns><c>true</c> if the shipper number is valid.</returns>
        public static bool IsValid(string shipperNumber)
        {
            if (string.IsNullOrEmpty(shipperNumber))
            {
                return false;
            }

            if (shipperNumber.Length != 6)
            {
                return false;
            }

            if (shipperNumber == "000000")
            {
                return false;
            }

            if (!shipperNumber.All(x => char.IsLetterOrDigit(x)))
            {
                return false;
            }

            char[] restricted = new char[] { 'I', 'O', 'Q', 'S' };
            if (shipperNumber.Any(x => restricted.Contains(x)))
            {
                return false;
            }

            return true;
        }
    }
}
