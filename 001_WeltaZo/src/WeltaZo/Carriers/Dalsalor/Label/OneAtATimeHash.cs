/*
 * Computes the 32-bit Jenkins one-at-a-time hash: each byte is added and mixed, then a final
 * avalanche step runs. The uint arithmetic wraps modulo 2^32, and an empty array yields 0.
 */
namespace WeltaZo.Carriers.Dalsalor.Label
{
    /// <summary>
    /// One-at-a-time hash over a byte array.
    /// </summary>
    internal class OneAtATimeHash
    {
        private OneAtATimeHash()
        {
        }

        public static uint Compute(byte[] data)
        {
            uint hash = 0u;
            foreach (byte value in data)
            {
                hash += value;
                hash += hash << 10;
                hash ^= hash >> 6;
            }
            hash += hash << 3;
            hash ^= hash >> 11;
            hash += hash << 15;
            return hash;
        }
    }
}
