/*
 * Exception that records the Type of the plugin it concerns alongside the message. There is no
 * parameterless constructor, so every thrower must pass a type argument, though it may be null.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins
{
	[Serializable]
	public class PluginException : Exception
	{
		public Type PluginType { get; set; }

		public PluginException(Type plugin, string message)
			: base(message) { this.PluginType = plugin; }
		public PluginException(Type plugin, string message, Exception innerException) :
			base(message, innerException) { this.PluginType = plugin; }
		protected PluginException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
