/*
 * Routes the base account manager's save, update, delete and create-properties hooks to aGE.YS,
 * and offers static helpers that read or save UpgAccountProperties by Account or by
 * AccountIdentifier.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace aDE {
 internal class UpgAccountManager : App.Shipping.Support.AccountManagerBase {
    /// <summary>
    /// Save and UpdateAccount both go through aGG.
    /// </summary>
    protected override void SaveAccount(Account account){
        aGE.YS.aGG(account);
    }

    protected override void DeleteAccount(Account account){
        aGE.YS.aGJ(account);
    }

    protected override object CreateProperties(Account account){
        return aGE.YS.aGF(account);
    }

    public static UpgAccountProperties GetAccountProperties(Account account){
        return aGE.YS.aGF(account);
    }

    protected override void UpdateAccount(Account account){
        aGE.YS.aGG(account);
    }

    /// <summary>
    /// Builds a temporary Account from the identifier's site, carrier and site account number, so
    /// the lookup matches the Account-based overload.
    /// </summary>
    public static UpgAccountProperties GetAccountProperties(AccountIdentifier identifier){
        return aGE.YS.aGF(new Account {
            SiteName = identifier.SiteName,
            CarrierAbbreviation = identifier.CarrierAbbreviation,
            AccountNumber = identifier.SiteAccountNumber
        });
    }

    /// <summary>
    /// Unlike the lookup, this also sets AccountName and wraps the properties in
    /// AccountProperties.Item before aGG stores them.
    /// </summary>
    public static void SaveAccountProperties(AccountIdentifier identifier, UpgAccountProperties accountProperties){
        aGE.YS.aGG(new Account {
            SiteName = identifier.SiteName,
            CarrierAbbreviation = identifier.CarrierAbbreviation,
            AccountNumber = identifier.SiteAccountNumber,
            AccountName = identifier.SiteAccountName,
            AccountProperties = new AccountProperties {Item = accountProperties}
        });
    }
}
}
