/*
 * Label helpers: ZPL conversion, header and body encoding into a buffer with stated lengths, and
 * addresses split into three lines.
 */
namespace WeltaZo.Integration.Labels {
	internal interface IZplConvertible {
		string ToZpl();
	}

	internal interface IBufferEncoder {
		void EncodeHeader(EncodingBuffer buffer, EncodingData data);

		void EncodeBody(EncodingBuffer buffer, EncodingData data);

		int HeaderLength { get; }

		int BodyLength { get; }
	}

	internal interface IAddressLines {
		string GetFirstLine();

		string GetSecondLine();

		string GetThirdLine();
	}
}
