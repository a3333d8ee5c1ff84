/*
 * Builds the ShippingResponse objects returned by service operations. The success overloads wrap
 * each description as an Instruction message numbered 0. GetFaultResponse logs unexpected
 * exceptions, sets Result to true exactly when the exception is a WeltaZoInstructionException, and
 * turns the exception chain into messages through BuildMessageList, capped by a configurable
 * count. CreateFaultResponse places that fault response on any response type that has a
 * ShippingResponse property.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Integration.DataObjects.Shipping {
	public sealed class ShippingResponseBuilder {
		private ShippingResponseBuilder() { }

		public static ShippingResponse GetSuccess() {
			return new ShippingResponse {
				Result = true
			};
		}

		public static ShippingResponse GetSuccess(string description) {
			var shippingResponse = GetSuccess();
			var message = GetInstructionMessage(description);
			shippingResponse.Messages = new[] { message };
			return shippingResponse;
		}

		/// <summary>
		/// Each item becomes an Instruction message through ToString, in list order; an empty list
		/// gives an empty Messages array, not null.
		/// </summary>
		public static ShippingResponse GetSuccess(System.Collections.IList descriptions) {
			var shippingResponse = GetSuccess();
			var messages = new List<Message>(descriptions.Count);
			foreach (var description in descriptions) {
				messages.Add(GetInstructionMessage(description.ToString()));
			}

			shippingResponse.Messages = messages.ToArray();
			return shippingResponse;
		}

		public static Message GetInstructionMessage(string description) {
			return new Message {
				Number = 0,
				Type =  MessageType.Instruction,
				Description = description
			};
		}

		public static ShippingResponse GetFaultResponse(Exception ex) {
			if (IsLoggable(ex)) {
				var logger = new Resources.Logging.SimpleLogging();
				logger.Log(ex);
			}

			var shippingResponse = new ShippingResponse {
				Result = ex is WeltaZoInstructionException
			};

			// Kept as the message number for exceptions that match none of the type checks in
			// BuildMessageList.
			const int number = -1;
			var messages = new List<Message>();
			BuildMessageList(ex, messages, number, true);
			shippingResponse.Messages = messages.ToArray();
			return shippingResponse;
		}

		/// <summary>
		/// Recurses down the InnerException chain, adding one message per exception, outermost
		/// first, and stops at a null inner exception or once the list holds
		/// ExceptionMessageListMaxCount entries. With the default of 7, a chain of ten exceptions
		/// yields seven messages. Entries already in the list count toward the cap.
		/// </summary>
		public static void BuildMessageList(Exception ex, List<Message> messages, int number, bool deep) {
			if (ex != null) {
				var message = new Message();
				message.Number = number;
				message.Type = MessageType.Fault;
				// The specific WeltaZo exception types are tested before the plain
				// WeltaZoException branch, so that branch only handles what they miss.
				if (ex is NotSupportedException) {
					message.Type = MessageType.Fault;
					message.Number = 950;
				} else if (ex is DataAccessException) {
					var de = ex as DataAccessException;
					message.Type = MessageType.Fault;
					message.Number = de.Number;
				} else if (ex is WeltaZoInstructionException) {
					var ie = ex as WeltaZoException;
					message.Type = MessageType.Instruction;
					message.Number = ie.Number;
				} else if (ex is WeltaZoRuleException) {
					var re = ex as WeltaZoException;
					message.Type = MessageType.Rule;
					message.Number = re.Number;
				} else if (ex is WeltaZoFaultException) {
					var fe = ex as WeltaZoException;
					message.Type = MessageType.Fault;
					message.Number = fe.Number;
				} else if (ex is WeltaZoException) {
					var ee = ex as WeltaZoException;
					// A plain WeltaZoException with Number zero or below becomes an Exception
					// message; a positive number marks it a Fault.
					message.Type = ee.Number <= 0 ? MessageType.Exception : MessageType.Fault;
					message.Number = ee.Number;
				}
				message.Description = ex.Message;
				messages.Add(message);

				if (deep && messages.Count < ExceptionMessageListMaxCount) {
					BuildMessageList(ex.InnerException, messages, number, deep);
				}
			}
		}

		/// <summary>
		/// The instance is made through T's parameterless constructor. If T has no ShippingResponse
		/// property, it comes back holding only default values.
		/// </summary>
		public static T CreateFaultResponse<T>(Exception ex) {
			var response = Activator.CreateInstance<T>();
			if (typeof(T) == typeof(ShippingResponse)) {
				return (T)(object)GetFaultResponse(ex);
			}

			var property = response.GetType().GetProperty("ShippingResponse");
			if (property != null) {
				property.SetValue(response, GetFaultResponse(ex), null);
			}
			return response;
		}

		private static bool IsLoggable(Exception ex) {
			// Data access errors are logged even when wrapped one level deep; other WeltaZo
			// exceptions and NotSupportedException are expected and not logged.
			if (ex is DataAccessException || ex.InnerException is DataAccessException) {
				return true;
			}

			if (ex is NotSupportedException) {
				return false;
			}

			return !(ex is WeltaZoException);
		}

		/// <summary>
		/// Reads the setting on every access. A missing, empty or non-numeric value falls back to
		/// 7, and a value of 1 or less keeps only the outermost exception.
		/// </summary>
		private static int ExceptionMessageListMaxCount {
			get {
				var setting = System.Configuration.ConfigurationManager.AppSettings["ExceptionMessageListMaxCount"];
				int intValue;
				if (!string.IsNullOrEmpty(setting) && int.TryParse(setting, out intValue)) {
					return intValue;
				}

				return EXCEPTION_MESSAGE_LIST_MAX_COUNT;
			}
		}
		private static readonly int EXCEPTION_MESSAGE_LIST_MAX_COUNT = 7;
	}
}
