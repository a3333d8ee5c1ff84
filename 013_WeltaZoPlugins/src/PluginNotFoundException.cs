/*
 * Builds its message from a name and a path. For example, name "Rates" and path "plugins" give
 * "Rates not found at plugins".
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins
{
    [Serializable]
    public class PluginNotFoundException : Exception
    {
        public PluginNotFoundException(string name, string path)
            : base(string.Format("{0} not found at {1}", name, path)) {}

        protected PluginNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }
}
