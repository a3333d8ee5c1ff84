using WeltaZo.Carrier.Dlv.Data;
using WeltaZo.Integration.DataObjects.Management;

namespace DeliveryTimeLogging
{
    /// <summary>
    /// The DLV carrier module (the Deliv courier): its accounts (the rstSiteAccountDlv row of
    /// DlvAccountData) and its rules (ShipmentValidation.ShipmentValidationRules). Its shipment
    /// shipper and voider stay out of the build (see README), so its packages ship, rate and void as
    /// the standard ones do.
    /// </summary>
    internal class dam : ShippingServices.CarrierModule
    {
        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new DlvAccountRepository();
        }

        public override qg.rh cT(qg.qZ context)
        {
            return new ShipmentValidation.ShipmentValidationRules(context);
        }
    }

    /// <summary>
    /// The DLV accounts: their properties are kept by DlvAccountData.
    /// </summary>
    internal class DlvAccountRepository : App.Shipping.Support.AccountManagerBase
    {
        protected override void SaveAccount(Account account)
        {
            DlvAccountData.SetAccountProperties(account);
        }

        protected override void UpdateAccount(Account account)
        {
            DlvAccountData.SetAccountProperties(account);
        }

        protected override void DeleteAccount(Account account)
        {
            DlvAccountData.DeleteAccount(account);
        }

        protected override object CreateProperties(Account account)
        {
            return DlvAccountData.GetAccountProperties(account);
        }
    }
}
