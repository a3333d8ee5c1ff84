/*
 * Carrier close handling: batch closing by subset always throws a not-supported exception. A
 * normal close runs the base close and then calls CleanupShippingDocuments for the account's site.
 */
using WeltaZo.Integration.DataObjects.Management;

namespace aDE {
internal class UpgClosing : WeltaZo.CarrierCoreServices.ShipmentClose {
    /// <summary>
    /// Not supported by the API
    /// </summary>
    /// <param name="subsetId"></param>
    /// <param name="account"></param>
    /// <returns></returns>
    public override string CloseAccountBatch(int subsetId, Account account){
        throw App.Shipping.Support.ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Closing.ClosingSubsetNotSupported);
    }

    protected override void Close(
        Account account,
        int closeNumber,
        System.DateTime closeDateTime){
        // Cleanup runs only after base.Close returns; if the base close throws, no cleanup
        // happens.
        base.Close(account, closeNumber, closeDateTime);
        OnSiteClosed(account.SiteName);
    }

    protected virtual void OnSiteClosed(string siteName){
        // A null or empty site name skips cleanup.
        if (string.IsNullOrEmpty(siteName)){
            return;
        }

        // Cleanup errors are logged and not rethrown, so a failed cleanup does not fail the close.
        try{
            using (var jt = new zq.FreightLtlDocumentTBL()){
                jt.CleanupShippingDocuments(siteName);
            }
        }
        catch (System.Exception e){
            var aa = new WeltaZo.Integration.Resources.Logging.SimpleLogging();
            aa.Log(e);
        }
    }
}
}
