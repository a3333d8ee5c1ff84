namespace UW
{
    /// <summary>
    /// The XPO carrier module (XPO Logistics freight): its accounts (the rstSiteAccountXpo row of
    /// WeltaZo.Integration.Logic.Carrier.Xpo.AccountHelper) and the core close. Its bill of lading
    /// client and freight rater stay out of the build (see README), so its shipments ship and rate
    /// as the standard ones do.
    /// </summary>
    internal class Ww : ShippingServices.CarrierModule
    {
        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new XpoAccountHandler();
        }

        public override ShippingServices.CloseProcessor GetCloseProcessor()
        {
            return new WeltaZo.CarrierCoreServices.ShipmentClose();
        }
    }
}
