namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Reflection;

    // The Deliv API's names that its requests and the DLV shipment use, with the members they name.

    /// <summary>
    /// How a store is named in a request: by its id or by its alias.
    /// </summary>
    internal enum StoreIdType
    {
        Id,
        Alias,
    }

    /// <summary>
    /// The signature a delivery asks of its customer (the API's values).
    /// </summary>
    internal enum DeliverySignatureType
    {
        any_signature,
        recipient_signature,
        leave_at_door,
    }

    /// <summary>
    /// The query arguments of the list and get requests (the API's names).
    /// </summary>
    internal enum DataArgument
    {
        expand,
        page,
        per_page,
        store_id,
        status,
        order_reference,
        since,
        until,
    }

    /// <summary>
    /// The related data a get or list request may ask to be expanded.
    /// </summary>
    internal enum AdditionalData
    {
        store,
        driver,
    }

    /// <summary>
    /// The status a list of deliveries is filtered by.
    /// </summary>
    internal enum DeliveryStatus
    {
        pending,
        dispatched,
        delivered,
        returned,
        canceled,
    }

    /// <summary>
    /// The status a list of fetches is filtered by.
    /// </summary>
    internal enum FetchStatus
    {
        pending,
        dispatched,
        fetched,
        canceled,
    }

    internal static class DlvObjectExtensions
    {
        /// <summary>
        /// Copies the readable and writable public properties of T from the source onto the target (a
        /// reference copy: lists are shared).
        /// </summary>
        public static void SetPropertiesFrom<T>(this T target, T source)
        {
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(target, property.GetValue(source, null), null);
                }
            }
        }
    }
}
