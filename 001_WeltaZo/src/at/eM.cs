namespace at
{
    /// <summary>
    /// Brings a shipment's stored status up to date after a shipping attempt.
    /// </summary>
    internal interface eM
    {
        void bj();
    }
}
