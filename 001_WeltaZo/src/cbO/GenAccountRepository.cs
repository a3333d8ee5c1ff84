using App.Shipping.Support;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Management;

namespace cbO
{
    /// <summary>
    /// The generic carrier's accounts: their properties are kept by GenAccountDataAccess.
    /// </summary>
    internal class GenAccountRepository : AccountManagerBase
    {
        protected override void SaveAccount(Account account)
        {
            GenAccountDataAccess.Save(account);
        }

        protected override void DeleteAccount(Account account)
        {
            GenAccountDataAccess.Delete(account);
        }

        protected override object CreateProperties(Account account)
        {
            return GenAccountDataAccess.GetProperties(account);
        }

        protected override void UpdateAccount(Account account)
        {
            GenAccountDataAccess.Save(account);
        }
    }
}
