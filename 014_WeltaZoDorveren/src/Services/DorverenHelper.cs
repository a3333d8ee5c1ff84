using System;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Dorveren.Services
{
    /// <summary>
    /// This class provides static helper methods for the dorveren2 plugin
    /// </summary>
    public sealed class DorverenHelper
    {
        /// <summary>
        /// Static and private constructors leave the class with static members only, so it is never
        /// instantiated.
        /// </summary>
        static DorverenHelper() { }
        private DorverenHelper() { }

        /// <summary>
        /// This method returns the order identifier from the given order number
        /// based on the given user settings for TWL or Sxe
        /// </summary>
        /// <param name="user">The dorveren user with or without Print and other settings</param>
        /// <param name="orderNumber">The order number to evaluate</param>
        /// <returns>The order identifier</returns>
        public static IOrderIdentifier GetOrderIdentifier(IDorverenUser user, string orderNumber)
        {
            // The user is only needed for its SxeTwl setting, so a null user is rejected before
            // that setting is read.
            if (user == null) throw new ArgumentNullException("IDorverenUser");
            return GetOrderIdentifier(user.SxeTwl, orderNumber);
        }
        
        /// <summary>
        /// This method returns the order identifier from the given order number
        /// based on the given user settings for TWL or Sxe
        /// </summary>
        /// <param name="dorverenUserIsTwl">A String indicating if the user plugin should be TWL or Sxe</param>
        /// <param name="orderNumber">The order number to evaluate</param>
        /// <returns>The order identifier</returns>
        public static IOrderIdentifier GetOrderIdentifier(string dorverenUserIsTwl, string orderNumber)
        {
            if (dorverenUserIsTwl == null) throw new ArgumentNullException("dorverenUserIsTwl");
            // Only the value "Twl", compared without regard to case, selects the TWL format. Any
            // other non-null value, including an empty string, falls through to the Sxe format.
            if ("Twl".Equals(dorverenUserIsTwl, StringComparison.InvariantCultureIgnoreCase))
            {
                return TwlOrderIdentifier.Parse(orderNumber);
            }
            return SxeOrderIdentifier.Parse(orderNumber);
        }

        /// <summary>
        /// This method returns the order identifier from the given order number
        /// based on the given user settings for TWL or Sxe
        /// </summary>
        /// <param name="isTwl">A flag indicating if the order number is a TWL order number</param>
        /// <param name="orderNumber">The order number to evaluate</param>
        /// <returns>The order identifier</returns>
        public static IOrderIdentifier GetOrderIdentifier(bool isTwl, string orderNumber)
        {
            // Same choice as the string overload, for callers that have already resolved the
            // setting to a flag.
            if (isTwl)
            {
                return TwlOrderIdentifier.Parse(orderNumber);
            }
            return SxeOrderIdentifier.Parse(orderNumber);
        }

        /// <summary>
        /// This method returns the request builder that is used to
        /// build request strings for the Dorveren Web Services
        /// </summary>
        /// <param name="user">The dorveren user with user settings</param>
        /// <returns>The helper that builds requests</returns>
        public static IRequestBuilder GetRequestBuilder(IDorverenUser user)
        {
            if (user == null) throw new ArgumentNullException("IDorverenUser");
            // This uses the same "Twl" test as GetOrderIdentifier, so the request builder and the
            // order format always agree for a given user.
            if ("Twl".Equals(user.SxeTwl, StringComparison.InvariantCultureIgnoreCase))
            {
                return new TwlRequestBuilder();
            }
            return new SxeRequestBuilder();
        }

        /// <summary>
        /// This method determines if all of the packages have been shipped
        /// </summary>
        /// <param name="user">The dorveren user with user settings</param>
        /// <param name="dsBase">The weltazo base class</param>
        /// <returns>True if all packages have been shipped</returns>
        public static bool AllPackagesShipped(IDorverenUser user, dsBaseClass dsBase)
        {
            // The user is checked but not otherwise used. The result comes entirely from dsBase.
            if (user == null) throw new ArgumentNullException("IDorverenUser");
            return dsBase.AllPackagesShipped;
        }

    }
}
