/*
 * Finishes an Xpo end-of-day close by running the base close logic and then clearing the cached
 * token for the account's site. Closing subsets are refused with an exception.
 */
namespace UW
{
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.Resources.Extensions;
    using System;
    using WeltaZo.Integration.Resources.Logging;
    using WeltaZo.Integration.Resources.Options;

    /// <summary>
    /// Provides methods to interact with closing objects.
    /// </summary>
    internal class XpoEndOfDayCloseHandler : EndOfDayCloseHandler
    {
        /// <summary>
        /// Closing subsets are not supported.
        /// </summary>
        public override string GetCloseSubsetDescription(int subsetId, Account account)
        {
            throw CommonExtensions.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Closing.ClosingSubsetNotSupported);
        }

        protected override void EndCloseLogic(Account account, int closeNumber, DateTime closeDateTime)
        {
            // The base close runs first, so the token is cleared only when the base logic returns
            // without throwing.
            base.EndCloseLogic(account, closeNumber, closeDateTime);

            InvalidateToken(account.SiteName);
        }

        protected virtual void InvalidateToken(string siteName)
        {
            // A null or empty site name skips clearing instead of passing an empty key to
            // TokenManager.
            if (string.IsNullOrEmpty(siteName))
            {
                return;
            }

            try
            {
                using (TokenManager client = new TokenManager())
                {
                    client.ClearToken(siteName);
                }
            }
            catch (Exception exc)
            {
                // A failure to clear the token is logged and swallowed, so token cleanup never
                // fails a close that has already completed.
                SimpleLogging log = new SimpleLogging();
                log.Log(exc);
            }
        }
    }
}
