/*
 * Exposes four batch shipping timing values, named in milliseconds. Each is read from a support
 * setting by name on every access and falls back to a built-in default. A setting is used only if
 * it parses as an integer greater than zero; missing, non-numeric, zero or negative text gives the
 * default.
 */
using WeltaZo.Plugins.Support;

namespace WeltaZo.Web.Components
{
    public sealed class BatchShippingSettings
    {
        static readonly int DefaultBatchShipHeadStartMilliseconds = 600;
        static readonly int DefaultBatchShipRequestDelayMilliseconds = 125;
        static readonly int DefaultBatchLabelRequestDelayMilliseconds = 75;
        static readonly int DefaultBatchLabelFinalizeDelayMilliseconds = 2000;

        /// <summary>
        /// The private constructor prevents instances; all members are static.
        /// </summary>
        private BatchShippingSettings() { }

        public static int BatchShipHeadStartMilliseconds
        {
            get 
            {
                int value;
                // For example, "0" or "abc" returns 600, while "900" returns 900.
                if (int.TryParse(SettingsHelper.GetSupportSetting("BatchShipHeadStartMilliseconds"), out value) && value > 0)
                    return value;
                return DefaultBatchShipHeadStartMilliseconds;
            }
        }
        public static int BatchShipRequestDelayMilliseconds
        {
            get
            {
                int value;
                // The same rule applies here, so "-5" yields 125.
                if (int.TryParse(SettingsHelper.GetSupportSetting("BatchShipRequestDelayMilliseconds"), out value) && value > 0)
                    return value;
                return DefaultBatchShipRequestDelayMilliseconds;
            }
        }
        public static int BatchLabelRequestDelayMilliseconds
        {
            get
            {
                int value;
                if (int.TryParse(SettingsHelper.GetSupportSetting("BatchLabelRequestDelayMilliseconds"), out value) && value > 0)
                    return value;
                return DefaultBatchLabelRequestDelayMilliseconds;
            }
        }
        public static int BatchLabelFinalizeDelayMilliseconds
        {
            get
            {
                int value;
                // A setting of "2500" replaces the 2000 default, while "2.5" does not parse as an
                // int and gives 2000.
                if (int.TryParse(SettingsHelper.GetSupportSetting("BatchLabelFinalizeDelayMilliseconds"), out value) && value > 0)
                    return value;
                return DefaultBatchLabelFinalizeDelayMilliseconds;
            }
        }
    }
}
