/*
 * Translates special-service names into one-letter reference address type codes and back, using
 * one static table that the static constructor fills once. Name lookups ignore case, and because
 * several names share a code, the reverse lookup returns whichever of them sorts first.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace WeltaZo.Web
{
    public class ReferenceAddressHelper
    {
        private static SortedDictionary<string, string> items;

        static ReferenceAddressHelper()
        {
            // Keys compare case-insensitively under the invariant culture, so "return to" finds
            // "Return To"; a repeated name here would make Add throw during type initialization.
            items = new SortedDictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            items.Add("Broker Options", "R");
            items.Add("Collect On Delivery", "D");
            items.Add("Hold At Location", "H");
            items.Add("DALSALOR Access Point", "H");
            items.Add("Billing Options", "B");
            items.Add("Quantum View Ship Notification", "Q");
            items.Add("Quantum View Exception Notification", "Q");
            items.Add("Quantum View Delivery Notification", "Q");
            items.Add("International Billing Options", "B");
            items.Add("Returns Electronic Return Label", "S");
            items.Add("Return To", "S");
            items.Add("Shipment Alternate Return Address", "S");
            items.Add("Producer", "P");
            items.Add("Importer of Record", "I");
            items.Add("Induction", "N");
            items.Add("Shipment Induction", "N");
        }

        public static bool HasReferenceAddress(string specialServiceName)
        {
            return items.ContainsKey(specialServiceName);
        }

        public static string GetReferenceAddressType(string specialServiceName)
        {
            if (!HasReferenceAddress(specialServiceName))
            {
                // Unknown names give an empty string instead of an exception.
                return string.Empty;
            }

            return items[specialServiceName].ToString();
        }

        public static string GetSpecialServiceName(string referenceType)
        {
            if (string.IsNullOrEmpty(referenceType))
            {
                return string.Empty;
            }

            // Entries come out in sorted key order, so "Q" yields "Quantum View Delivery
            // Notification", the first of its three names.
            foreach (var kvp in items)
            {
                if (string.Compare(kvp.Value.ToString(), referenceType, true) == 0)
                {
                    return kvp.Key.ToString();
                }
            }

            return string.Empty;
        }
    }
}
