using cyZ;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Security;
using WeltaZo.Integration.DataObjects.Shipping;

namespace cyZ
{
    /// <summary>
    /// Static factory class with no instances; callers use cOW to get a request builder.
    /// </summary>
    internal sealed class cOV
    {
        /// <summary>
        /// Private utility constructor to prevent instantiation by other classes.
        /// </summary>
        private cOV()
        {
        }

        /// <summary>
        /// Always returns a new cOY typed as cOT.
        /// </summary>
        public static cOT cOW()
        {
            return new cOY();
        }
    }
}
