/*
 * Keeps Dorveren host responses in the ASP.NET session between requests, keyed by site name, an
 * order-side number and the fixed shipment part "00". It also holds a per-session lookup order
 * type string. Every member needs HttpContext.Current with an active session.
 */
using WeltaZo.Dorveren.Services;
using System;
using System.Collections.Generic;
using System.Web;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Dorveren
{
    public sealed class ShipmentStateManager
    {
        private ShipmentStateManager(){ }
        /// <summary>
        /// Returns null when nothing is stored under the key; a stored response that is not an
        /// OrderHostResponse makes the cast throw.
        /// </summary>
        public static OrderHostResponse Item(dsBaseClass dsBase)
        {
            var key = ResponseKey(dsBase);
            var hostResponseHolder = HttpContext.Current.Session[key];
            return hostResponseHolder != null ? (OrderHostResponse)hostResponseHolder : null;
        } 

        /// <summary>
        /// Session.Add overwrites any response already stored under the same key.
        /// </summary>
        public static void Add(dsBaseClass dsBase, IHostResponse response)
        {
             HttpContext.Current.Session.Add(ResponseKey(dsBase), response);
        }

        public static void Remove(dsBaseClass dsBase)
        {
            var key = ResponseKey(dsBase);
            HttpContext.Current.Session.Remove(key);
        }

        /// <summary>
        /// The getter stores an empty string when the entry is missing, so it never returns null.
        /// </summary>
        public static string LookupOrderType
        {
            get
            {
                //Guard against null refs
                if (HttpContext.Current.Session["LookupOrderType"] == null)
                    HttpContext.Current.Session["LookupOrderType"] = string.Empty;

                return HttpContext.Current.Session["LookupOrderType"].ToString();
            }
            set { HttpContext.Current.Session.Add("LookupOrderType", value); }
        }

        private static string ResponseKey(dsBaseClass dsBase)
        {
            // Users whose SxeTwl is "Twl" (any case) are keyed by ReferenceP2, all others by
            // InternalShipmentNumber; site "A" with "123-00" gives "A.123-00.00".
            var efUser = UserInfo.GetUserInfo(dsBase.UserName);
            //Twl orders come through the shipping order number
            if (efUser.SxeTwl.Equals("Twl", StringComparison.InvariantCultureIgnoreCase))
            {
                return ResponseKey(dsBase.SiteName, dsBase.ReferenceP2, "00");
            }
            //Sxe orders come back with the shipping order number as well when the package response. Use the internal shipmentnumber
            return ResponseKey(dsBase.SiteName, dsBase.InternalShipmentNumber, "00");
        }

        private static string ResponseKey(string siteName, string orderNumber, string shipmentNumber)
        {
            return string.Format("{0}.{1}.{2}", siteName, orderNumber, shipmentNumber);
        }
    }
}
