/*
 * Exception for a lookup that finds no order. The parameterless constructor supplies the message
 * "Order not found", so callers need not pass one.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins
{
	[Serializable]
	public class OrderNotFoundException : Exception
	{
		public OrderNotFoundException() : this("Order not found") { }
		public OrderNotFoundException(string message) : base(message) { }
		public OrderNotFoundException(string message, Exception innerException) : base(message, innerException) { }
		protected OrderNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
