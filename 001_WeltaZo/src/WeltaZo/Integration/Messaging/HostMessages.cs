/*
 * Host messaging types: a request or response direction, a source of message keys, and fixed
 * message type code strings.
 */
namespace WeltaZo.Integration.Messaging {
	internal enum MessageDirection {
		None,
		Request,
		Response
	}

	internal interface IMessageKeyProvider {
		string GetMessageKey();
	}

	internal struct HostMessageTypes {
		public const string Cn22Response = "HOST_CN22_RES";
		public const string ConfigMessage = "HOST_CONFIG_MSG";
		public const string DistributionRequest = "HOST_DIST_REQ";
		public const string AddressValidationMessage = "HOST_ADDR_VAL_MSG";
	}
}
