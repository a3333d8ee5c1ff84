/*
 * Connects Pbi account property handling to the LsoAccountPropertiesListId base class. Each
 * override forwards the account to the matching Pbi call on the shared ApiHelper.Instance, and two
 * static GetPbiLsoAccountProperties overloads give the same lookup without an instance.
 */
using WeltaZo.Carriers.Pbi.Api.Closeout.Request;
using WeltaZo.Integration.Utility;

namespace WeltaZo.CarrierSettings.Pbi
{
    internal class PbiUtility : LsoAccountPropertiesListId
    {
        protected override void UpdateLsoAccountProperties(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            ApiHelper.Instance.UpdatePbiLSoAccountProperties(account);
        }

        protected override void RemoveLsoAccountProperties(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            ApiHelper.Instance.RemovePbiLSoAccountProperties(account);
        }

        protected override object GetLsoAccountPropertiesObject(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return ApiHelper.Instance.GetPbiLSoAccountProperties(account);
        }

        public static WeltaZo.Integration.DataObjects.Management.LsoAccountProperties GetPbiLsoAccountProperties(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return ApiHelper.Instance.GetPbiLSoAccountProperties(account);
        }

        /// <summary>
        /// Upload sends the account through the same UpdatePbiLSoAccountProperties call as
        /// UpdateLsoAccountProperties, so both base-class paths do the same thing here.
        /// </summary>
        protected override void UploadLsoAccountProperties(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            ApiHelper.Instance.UpdatePbiLSoAccountProperties(account);
        }

        /// <summary>
        /// Builds a throwaway Account from the identifier and copies SiteAccountNumber into
        /// AccountNumber; no other Account fields are set before the lookup.
        /// </summary>
        public static WeltaZo.Integration.DataObjects.Management.LsoAccountProperties GetPbiLsoAccountProperties(WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier identifier)
        {
            return ApiHelper.Instance.GetPbiLSoAccountProperties(new WeltaZo.Integration.DataObjects.Management.Account { SiteName = identifier.SiteName, CarrierAbbreviation = identifier.CarrierAbbreviation, AccountNumber = identifier.SiteAccountNumber });
        }
    }
}
