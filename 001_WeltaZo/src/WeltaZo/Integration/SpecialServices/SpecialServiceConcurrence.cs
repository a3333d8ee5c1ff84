namespace WeltaZo.Integration.SpecialServices
{
    /// <summary>
    /// Two special services of a carrier that must go together or must not.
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
            return other != null && other.CarrierAbbreviation == CarrierAbbreviation && other.X == X && other.Y == Y && other.Type == Type;
        }

        public override int GetHashCode()
        {
            return string.Concat(CarrierAbbreviation, "|", X, "|", Y, "|", Type).GetHashCode();
        }
    }

    internal enum SpecialServiceConcurrenceType
    {
        MutuallyExclusive,
        MutuallyInclusive,
    }
}
