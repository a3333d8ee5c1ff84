/*
 * Static accessors over BatchOrderShippingInfo built from the default configuration entry, re-read
 * on every call with nothing cached. IsLicensed needs a non-empty token that passes
 * Crypto.VerifyHashedPassword against a fixed phrase, and the other properties hand back single
 * settings.
 */
using System.Data.OleDb;
using System.Web;

namespace WeltaZo.Web.Batch
{
    internal class BatchOrderShippingSettings
    {
        private const string BATCH_TOKEN = "PELRETO BATCH FEATURE";

        public static bool IsLicensed()
        {
            var license = BatchOrderShippingInfo.FromConnectionString();
            // Fails when the entry is missing or has no token, before any hash check runs.
            if (license != null && license.HasValues && TokenIsValid(license.Token))
            {
                return true;
            }
            return false;
        }

        public static bool LogBatchOrderTimeTaken
        {
            get
            {
                // "true" or "True" enables logging, and any other text, including an empty value,
                // gives false.
                if (bool.TryParse(BatchOrderShippingInfo.FromConnectionString().TimeTaken, out bool v))
                {
                    return v;
                }
                return false;
            }
        }

        public static string MaxColumnErrorDisplay
        {
            get
            {
                // Returned unparsed, and empty when the key is absent, so callers must handle
                // both.
                return BatchOrderShippingInfo.FromConnectionString().MaxColErrorCount;
            }
        }

        public static string QueryCommandTimeout
        {
            get
            {
                return BatchOrderShippingInfo.FromConnectionString().Timeout;
            }
        }

        public static string ContinueRateOnAddressFailure
        {
            get
            {
                return BatchOrderShippingInfo.FromConnectionString().AvContinue;
            }
        }

        private static bool TokenIsValid(string token)
        {
            // The configured token is passed as the stored hash and the constant as the password
            // it must match.
            if (System.Web.Helpers.Crypto.VerifyHashedPassword(token, BATCH_TOKEN))
            {
                return true;
            }
            return false;
        }
    }
}
