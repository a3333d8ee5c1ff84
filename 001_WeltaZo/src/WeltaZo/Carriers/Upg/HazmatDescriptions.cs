namespace WeltaZo.Carriers.Upg
{
    /// <summary>
    /// The special service names that the carrier's hazardous materials surcharge covers.
    /// </summary>
    internal static class HazmatDescriptions
    {
        public const string DryIce = "Dry Ice";
    }
}
