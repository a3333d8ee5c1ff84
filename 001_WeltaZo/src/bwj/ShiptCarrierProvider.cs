using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Shipping;
using at;

namespace bwj
{
    internal class ShiptCarrierProvider : CarrierProvider
    {
        /// <summary>
        /// Update and save both just reload the account into the shared singleton. No separate save
        /// step happens here.
        /// </summary>
        protected override void UpdateCarrierAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            ShiptCarrierAccount.Singleton.LoadShiptCarrierAccount(account);
        }

        protected override void ValidateCarrierAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            ShiptCarrierAccount.Singleton.ValidateShiptCarrierAccount(account);
        }

        protected override object GetAccountProperties(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return ShiptCarrierAccount.Singleton.GetShiptAccountProperties(account);
        }

        /// <summary>
        /// Static entry point so callers outside the provider pipeline can read the Shipt
        /// properties.
        /// </summary>
        public static WeltaZo.Integration.DataObjects.Management.SdsAccountProperties GetShiptAccountPropertiesByAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return ShiptCarrierAccount.Singleton.GetShiptAccountProperties(account);
        }

        protected override void SaveCarrierAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            ShiptCarrierAccount.Singleton.LoadShiptCarrierAccount(account);
        }
    }
}
