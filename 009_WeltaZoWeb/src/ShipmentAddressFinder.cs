/*
 * Maps shipment address type codes to readable descriptions, using a static table filled once
 * before first use; codes not in the table come back as given.
 */
using System.Collections.Specialized;

namespace WeltaZo.Web;

public sealed class ShipmentAddressFinder {
    static ShipmentAddressFinder() {
        // Passing true makes key matching case-insensitive, so "shipto" and "SHIPTO" both match
        // "ShipTo".
        lookup = new HybridDictionary(true);
        lookup.Add("C", "Intermediate Consignee");
        lookup.Add("D", "Collect On Delivery Return");
        lookup.Add("E", "Exporter");
        lookup.Add("H", "Hold At Location");
        lookup.Add("I", "Importer");
        lookup.Add("B", "Billing");
        lookup.Add("P", "Producer");
        lookup.Add("Q", "Quantum View");
        lookup.Add("R", "Broker Options");
        lookup.Add("S", "Return To / Return Label");
        lookup.Add("U", "Ultimate Consignee");
        lookup.Add("From", "Ship From");
        lookup.Add("Site", "Shipping Site");
        lookup.Add("ShipTo", "Ship To");
        lookup.Add("N", "Shipment Induction");
    }
    private static HybridDictionary lookup;
    /// <summary>
    /// Returns the stored description when the code is a key; otherwise it returns the input itself
    /// unchanged.
    /// </summary>
    public static string LookupAddressType(string value) {
        if (lookup.Contains(value)) {
            return lookup[value].ToString();
        }
        return value;
    }
}
