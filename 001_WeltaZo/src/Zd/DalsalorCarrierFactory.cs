namespace Zd
{
    /// <summary>
    /// The DALSALOR carrier's module (the module the carrier factory names): its account data, its
    /// validation rules and the standard close. The module's shippers, labels and link messages
    /// come with their classes (see the README).
    /// </summary>
    internal class DalsalorCarrierFactory : ShippingServices.CarrierModule
    {
        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new DalsalorAccountManager();
        }

        public override ShippingServices.CloseProcessor GetCloseProcessor()
        {
            return new WeltaZo.CarrierCoreServices.ShipmentClose();
        }

        public override qg.rh cT(qg.qZ context)
        {
            return new Shipping.Ltl.DalsalorLtlValidationRules(context);
        }
    }

    /// <summary>
    /// The DALSALOR rating module (the one the rating factory names): the core's rating of the
    /// carrier's rate tables until the DALSALOR raters come in.
    /// </summary>
    internal class DalsalorRateFactory : Fz.DefaultRatingModule
    {
    }

    /// <summary>
    /// The DALSALOR account properties of a site account, kept in the DALSALOR account tables.
    /// </summary>
    internal class DalsalorAccountManager : App.Shipping.Support.AccountManagerBase
    {
        protected override void SaveAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            DalsalorAccounts.DalsalorAccountRepository.SaveDalsalorAccount(account);
        }

        protected override object CreateProperties(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return DalsalorAccounts.DalsalorAccountRepository.GetDalsalorAccountProperties(account);
        }

        protected override void UpdateAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            DalsalorAccounts.DalsalorAccountRepository.SaveDalsalorAccount(account);
        }

        protected override void DeleteAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            DalsalorAccounts.DalsalorAccountRepository.DeleteDalsalorAccount(account);
        }
    }
}
