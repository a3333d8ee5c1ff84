namespace WeltaZo.Integration.Managers
{
    using App.Shipping.Support;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.Resources;

    /// <summary>
    /// The shipments side of a site account's removal, which Site.RemoveSiteAccount runs before the
    /// carrier's account repository deletes the carrier's rows and then the account row, which they
    /// join on.
    /// </summary>
    internal static class ParcelManager
    {
        /// <summary>
        /// An account that has shipments cannot be removed.
        /// </summary>
        public static void DeleteSiteAccount(Account account)
        {
            if (account.HasShipment)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Management.AccountCannotBeDeleted, account.AccountNumber);
            }
        }
    }
}
