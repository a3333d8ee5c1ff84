namespace ajy
{
    /// <summary>
    /// What this shipping software tells the carrier's link about itself: amg is the link
    /// interface level it implements.
    /// </summary>
    internal static class ame
    {
        public const int amg = 5130;
    }
}
