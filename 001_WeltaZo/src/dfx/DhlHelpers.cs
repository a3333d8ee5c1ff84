/*
 * Maps a peripheral name to the LabelType used for DHL labels. Names are compared with invariant
 * culture and ignoring case, so "zebra200DPI" matches "Zebra200dpi". A null, empty or unrecognised
 * name gets the Zebra 200 dpi text format.
 */
using System;
using WeltaZo.Integration.DataObjects.Shipping;

namespace dfx
{
    internal sealed class DhlHelpers
    {
        #region Constructors
        static DhlHelpers()
        {
        }

        private DhlHelpers()
        {
        }
        #endregion

        /// <summary>
        /// The checks run in order and the first match wins. For example, "ELTRON200DPI" skips the
        /// Zebra checks and returns Eltron200dpiTxt.
        /// </summary>
        public static LabelType GetLabelType(string peripheralName)
        {
            if (string.IsNullOrEmpty(peripheralName))
            {
                return LabelType.Zebra200dpiTxt;
            }
            if (peripheralName.Equals("Zebra200dpi", StringComparison.InvariantCultureIgnoreCase))
            {
                return LabelType.Zebra200dpiTxt;
            }
            // The EPL variant of the Zebra printer gets the Eltron format, not the Zebra one.
            if (peripheralName.Equals("Zebra200dpi Epl", StringComparison.InvariantCultureIgnoreCase))
            {
                return LabelType.Eltron200dpiTxt;
            }
            if (peripheralName.Equals("Eltron200dpi", StringComparison.InvariantCultureIgnoreCase))
            {
                return LabelType.Eltron200dpiTxt;
            }
            if (peripheralName.Equals("Png", StringComparison.InvariantCultureIgnoreCase))
            {
                return LabelType.Png;
            }
            if (peripheralName.Equals("Pdf", StringComparison.InvariantCultureIgnoreCase))
            {
                return LabelType.Png;
            }
            // Any name not listed above falls back to the same format as an empty name.
            return LabelType.Zebra200dpiTxt;
        }
    }
}
