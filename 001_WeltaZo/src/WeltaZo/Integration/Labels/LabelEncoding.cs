namespace WeltaZo.Integration.Labels {
	/// <summary>
	/// The buffer that a label encoder (IBufferEncoder) writes a label's header and body into.
	/// </summary>
	internal class EncodingBuffer {
	}

	/// <summary>
	/// The label data that a label encoder (IBufferEncoder) encodes.
	/// </summary>
	internal class EncodingData {
	}
}
