using System;

namespace WeltaZo.Integration.SpecialServices
{
    /// <summary>Whether two special services of a carrier must not, or must, go together.</summary>
    internal enum SpecialServiceConcurrenceType
    {
        MutuallyExclusive,
        MutuallyInclusive,
    }

    /// <summary>
    /// A pair of special services X and Y of one carrier with the rule that binds them. Two pairs
    /// are equal when carrier, X, Y and rule are (names compared ignoring case).
    /// </summary>
    internal class SpecialServiceConcurrence
    {
        public string CarrierAbbreviation { get; set; }
        public string X { get; set; }
        public string Y { get; set; }
        public SpecialServiceConcurrenceType Type { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as SpecialServiceConcurrence;
            return other != null
                && string.Equals(CarrierAbbreviation, other.CarrierAbbreviation, StringComparison.OrdinalIgnoreCase)
                && string.Equals(X, other.X, StringComparison.OrdinalIgnoreCase)
                && string.Equals(Y, other.Y, StringComparison.OrdinalIgnoreCase)
                && Type == other.Type;
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(CarrierAbbreviation ?? string.Empty)
                ^ StringComparer.OrdinalIgnoreCase.GetHashCode(X ?? string.Empty)
                ^ StringComparer.OrdinalIgnoreCase.GetHashCode(Y ?? string.Empty)
                ^ Type.GetHashCode();
        }
    }
}
