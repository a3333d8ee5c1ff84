/*
 * Turns the numeric error code from a Dorveren response into a fixed message text through one
 * static, stateless switch. A mapped code always wins over the text that came with the response.
 * Only unmapped codes fall back to that text, and when it is missing a generic message naming the
 * code is built instead, so callers never get an empty or null string back.
 */
namespace WeltaZo.Dorveren
{
    /// <summary>
    /// Sealed and holds only a static method, so there is nothing to subclass or to keep per
    /// instance.
    /// </summary>
    public sealed class DorverenErrorNumberMessages
    {
        /// <summary>
        /// Maps an error number from the Dorveren response returns an out of box WeltaZo error message or an empty string if it is not mapped. This does not include errors at the transaction response level.
        /// </summary>
        /// <param name="errorNumber">This is the error number associated with the error information received back in a response.</param>
        /// <param name="originalErrorMessage">This is the error description associated with the response.</param>
        /// <returns>A standard WeltaZo error message if one is mapped to the error number being passed passes, else an empty string.</returns>
        public static string GetMappedErrorMessage(int errorNumber, string originalErrorMessage)
        {
            // Each case returns at once, so the matching label alone decides the result and no
            // case falls through. The originalErrorMessage argument is only read in the default
            // branch, so (101, "anything") still yields "Order not found.".
            switch (errorNumber)
            {
                // -1 is the only negative code handled; any other negative value goes to the
                // default branch.
                case -1:
                    return "Server timeout error.";
                // Codes 101 through 122 form one consecutive block, each with its own message. The
                // 101 text differs from the 4605 text only in letter case ("not found" versus "Not
                // Found"), so exact string comparisons by callers will tell them apart.
                case 101:
                    return "Order not found.";
                case 102:
                    return "Customer Number must match all orders in package.";
                case 103:
                    return "Ship To must match all orders in package.";
                case 104:
                    return "Carton not found.";
                case 105:
                    return "No orders in request.";
                case 106:
                    return "No cartons in request.";
                case 107:
                    return "Warehouses must match for all orders in package.";
                case 108:
                    return "Customer not found in TREND ARSA.";
                case 109:
                    return "Order Not Approved in OEEH.";
                case 110:
                    return "Orders and Transfers Mixed in Package.";
                case 111:
                    return "Regular Order mixed with COD.";
                case 112:
                    return "Only one COD per package allowed.";
                case 113:
                    return "COD order is not completely packed.";
                case 114:
                    return "Carton already shipped.";
                case 115:
                    return "Cartons and Pallets cannot be mixed.";
                case 116:
                    return "No PAK transaction received.";
                case 117:
                    return "(Ship Complete):: No PAK transaction received.";
                case 118:
                    return "Order (Ship Complete): was picked short. Cannot process.";
                case 119:
                    return "An order in this package/pallet is on hold. Cannot process.";
                case 120:
                    return "Package record locked, please try again.";
                case 121:
                    return "Package record not found.";
                case 122:
                    return "Package already voided.";
                case 200:
                    return "Login invalid.";
                case 300:
                    return "Shipping Request Not Found.";
                case 1000:
                    return "Unknown Transaction Type.";
                case 1001:
                    return "Progress Error.";
                case 1003:
                    return "Unknown Value passed in.";
                case 1104:
                    return "Log-in failed - access denied.";
                // 4605, 4607 and 4728 all return the same "Order Not Found." text, so the message
                // alone does not show which code was received.
                case 4601:
                    return "Warehouse Not Set Up in Warehouse Setup - ICSD.";
                case 4605:
                    return "Order Not Found.";
                case 4607:
                    return "Order Not Found.";
                case 4728:
                    return "Order Not Found.";
                case 4761:
                    return "Package Not Found.";
                // 5010 shares its text with 5971 and 6240, and 5659 shares "Invalid Stage." with
                // 5815; keep these in step if one of the texts is edited.
                case 5010:
                    return "Record Is In Use.";
                case 5607:
                    return "Warehouse Must be Same as Operator Warehouse.";
                case 5659:
                    return "Invalid Stage.";
                case 5815:
                    return "Invalid Stage.";
                case 5845:
                    return "Order is Not Finished.";
                case 5846:
                    return "Order Not Approved.";
                case 5847:
                    return "Serials or Lots Not Fully Allocated/Over Allocated.";
                case 5848:
                    return "Catch Weights Not Entered.";
                case 5851:
                    return "Inbound Freight Required, Not Entered.";
                case 5852:
                    return "Outbound Freight Required, Not Entered.";
                case 5873:
                    return "All Serial Numbers or Lots Must be Assigned.";
                case 5921:
                    return "Down Payment is > Invoice Amt.";
                case 5924:
                    return "Cost Not Entered on a Non Stock Product.";
                // 5950 is listed ahead of 5933; because every case label is a distinct constant,
                // their order in the switch has no effect on the lookup.
                case 5950:
                    return "Order is Suspended.";
                case 5933:
                    return "Ship Complete/Tag and Hold Order is Not Complete.";
                case 5971:
                    return "Record Is In Use.";
                case 6081:
                    return "Cannot Ship Transfer From Another Company.";
                case 6083:
                    return "Shipping Cannot be Done on CR, FO, ST, BL, CS, or QU.";
                case 6123:
                    return "JIT Orders Must Be Picked Before Shipping or Invoice Processing.";
                case 6218:
                    return "Cannot Ship Order; Nothing to Ship.";
                case 6240:
                    return "Record Is In Use.";
                case 6468:
                    return "PO/WT Direct Order Tied to Suspended OE Direct Order/Line, Cannot Process.";
                case 6485:
                    return "Order tied to WIP SRO; Cannot Ship.";
                case 6651:
                    return "Cannot Ship, Credit Card has Expired.";
                case 6753:
                    return "Credit Card Approval has Expired.";
                case 8669:
                    return "Attempted to Write Duplicate Tracker Number to Package Table.";
                // For unmapped codes, a non-empty originalErrorMessage is returned unchanged,
                // while a null or empty one produces text built from the number; errorNumber 999
                // with null gives "Error : 999 Unknown error number".
                default:
                    return (!string.IsNullOrEmpty(originalErrorMessage)) ? originalErrorMessage : "Error : " + errorNumber + " Unknown error number";
            }
        }
    }
}
