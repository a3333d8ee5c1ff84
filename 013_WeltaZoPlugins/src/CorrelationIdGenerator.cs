using System;

namespace WeltaZo.Plugins
{
    /// <summary>
    /// Hands out the correlation id that each new shipment record (dsBaseClass) carries as its
    /// TransactionId; no two calls return the same id.
    /// </summary>
    public static class CorrelationIdGenerator
    {
        public static string GetNextId()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
