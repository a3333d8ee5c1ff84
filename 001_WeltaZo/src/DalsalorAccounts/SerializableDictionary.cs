using System.Collections.Generic;

namespace DalsalorAccounts
{
    /// <summary>
    /// A dictionary of the DALSALOR account data that can be kept with the account's properties.
    /// </summary>
    internal class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
