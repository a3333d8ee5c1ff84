/*
 * Connects the account manager base to SDS account storage through SdsAccountData. Update and save
 * both write the account properties, and delete removes them. Property creation and the public
 * static lookup both return what SdsAccountData loads for the account.
 */
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Shipping;
using at;
using App.Shipping.Support;
using WeltaZo.Carriers.Sds.Data;

namespace bwj
{
    internal class ShiptCarrierProvider : AccountManagerBase
    {
        protected override void UpdateAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            SdsAccountData.SaveAccountProperties(account);
        }

        protected override void DeleteAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            SdsAccountData.DeleteAccountProperties(account);
        }

        protected override object CreateProperties(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return SdsAccountData.GetAccountProperties(account);
        }

        public static WeltaZo.Integration.DataObjects.Management.SdsAccountProperties GetShiptAccountPropertiesByAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return SdsAccountData.GetAccountProperties(account);
        }

        protected override void SaveAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            SdsAccountData.SaveAccountProperties(account);
        }
    }
}
