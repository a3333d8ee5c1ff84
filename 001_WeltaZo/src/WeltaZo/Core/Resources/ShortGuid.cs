using System;

namespace WeltaZo.Core.Resources
{
    /// <summary>
    /// A GUID written short for message and transaction ids: its 16 bytes in URL-safe Base64
    /// without padding (22 characters).
    /// </summary>
    internal struct ShortGuid
    {
        private readonly string value;

        public ShortGuid(Guid guid)
        {
            this.value = Convert.ToBase64String(guid.ToByteArray()).Replace("/", "_").Replace("+", "-").Substring(0, 22);
        }

        public override string ToString()
        {
            return this.value;
        }

        public static implicit operator string(ShortGuid shortGuid)
        {
            return shortGuid.value;
        }
    }
}
