/*
 * Holds the result of a label (indicium) request. StpSoapAgent.CreateIndicium fills
 * PartnerTransactionId from the container GUID the service returns, ResponseUrl from the returned
 * image URL, and Images from the returned image bytes.
 */
using System;

namespace aLe
{
	internal class StampsNewIndicium
	{
		private Guid partnerTransactionId;
		private string transactionId;
		private byte[][] images;
		private string responseUrl;

		public Guid PartnerTransactionId { get { return partnerTransactionId; } set { partnerTransactionId = value; } }
		public string TransactionId { get { return transactionId; } set { transactionId = value; } }
		public byte[][] Images { get { return images; } set { images = value; } }
		public string ResponseUrl { get { return responseUrl; } set { responseUrl = value; } }
	}
}
