using WeltaZo.Integration.DataObjects.Management;
using System;
using WeltaZo.Integration.Resources.Logging;

namespace dfx
{
    /// <summary>
    /// End of day close out for DHL.
    /// </summary>
    internal class DhlCloseOut : DS.Eh
    {
        public DhlCloseOut()
        {
        }

        protected override string El(Account account)
        {
            return base.El(account);
        }

        /// <summary>
        /// The base close-out runs first. Any failure in the DHL site call after it is only logged,
        /// so the close-out that already happened stands.
        /// </summary>
        protected override void En(Account account, int closeNumber, DateTime closeDateTime)
        {
            base.En(account, closeNumber, closeDateTime);
            try
            {
                using (zq.Be service = new zq.Be())
                {
                    service.Af(account.SiteName);
                }
            }
            catch (Exception ex)
            {
                var log = new SimpleLogging();
                log.Log(ex);
            }
        }
    }
}
