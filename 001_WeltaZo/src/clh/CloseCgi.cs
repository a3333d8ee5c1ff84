using System;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Subsets;
using WeltaZo.Integration.Resources.Logging;

namespace clh
{
    class CloseCgi : DS.Eh
    {
        public override string cP(int subsetId, Account account)
        {
            throw at.eW.gi(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Closing.ClosingSubsetNotSupported);
        }

        protected override void En(Account account, int closeNumber, DateTime closeDateTime)
        {
            // The base close step runs first, so the site is cleaned only after the close itself
            // has completed without throwing.
            base.En(account, closeNumber, closeDateTime);
            this.CleanUpSite(account.SiteName);
        }

        protected virtual void CleanUpSite(string siteName)
        {
            // A null or empty site name skips cleanup entirely.
            if (String.IsNullOrEmpty(siteName))
            {
                return;
            }

            try
            {
                using (zq.Bq p = new zq.Bq())
                {
                    p.Af(siteName);
                }
                clm.aIe(siteName);
            }
            catch (Exception ex)
            {
                SimpleLogging logging = new SimpleLogging();
                logging.Log(ex);
            }
        }
    }
}
