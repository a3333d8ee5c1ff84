namespace aWR
{
    /// <summary>
    /// The RSD carrier module (Roadie same day): its accounts (the rstSiteAccountRsd row of
    /// RsdStoredProceduresRepository), its rules and its package voider (a package that has a tracking
    /// number is voided only with its shipment). Its shipment integration and shipment voider stay out
    /// of the build (see README), so its packages ship and rate as the standard ones do.
    /// </summary>
    internal class aZy : ShippingServices.CarrierModule
    {
        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new WeltaZo.TmsPelreto.Roadie.RoadieAccountPropertyCredentialConverter();
        }

        public override ShippingServices.PackageProcessor GetPackageProcessor()
        {
            return new WeltaZo.Carriers.Rsd.Native.RsdPackageVoidManager();
        }

        public override qg.rh cT(qg.qZ context)
        {
            return new WeltaZo.Carriers.Rsd.Validation.RsdValidationManager(context);
        }
    }
}
