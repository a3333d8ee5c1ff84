/*
 * A controller contract reads, assigns and counts a warehouse order's items, each call keyed by
 * warehouse, order number and suffix, with items passed as rows of strings; a signature-required
 * option sits beside it.
 */
using System.Collections.Generic;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Plugins.Extensions {
    public interface IPdsnController {
        IEnumerable<IEnumerable<string>> GetItemOrders(string warehouse, string orderNumber, string orderSuffix);
        void AssignOrderItem(string warehouse, string orderNumber, string orderSuffix, IEnumerable<IEnumerable<string>> items);
        int GetOrderAssignedQuantity(string warehouse, string orderNumber, string orderSuffix);
    }

    public enum SignatureRequiredOption {
        None,
        AnyResident,
        AddresseeOnly,
    }
}
