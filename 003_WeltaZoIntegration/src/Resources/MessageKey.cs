/*
 * Wraps a key string that ToString returns exactly as given to the constructor, null included.
 */
namespace WeltaZo.Integration.Resources
{
    public sealed class MessageKey
    {
        private string key;

        public MessageKey(string key)
        {
            this.key = key;
        }

        public override string ToString()
        {
            return this.key;
        }
    }
}
