using System;
using System.Text;

namespace ajy
{
	/// <summary>
	/// Link Center DATA_1A (QP)
	/// </summary>
	internal sealed class LinkCenterData1AMessage : anP
	{
		private string shipperNumber;
		private string computerSystemName;
		private string mailerId;
		private string startSequenceNumber;
		private string endSequenceNumber;

		/// <summary>
		/// Construct a default, but uninitialized message
		/// </summary>
		public LinkCenterData1AMessage()
		{
		}

		/// <summary>
		/// Shipper account number (maxlen: 6)
		/// </summary>
		public string ShipperNumber
		{
			get {return shipperNumber;}
			set {shipperNumber = value;}
		}

		/// <summary>
		/// Computer system name (maxlen: 24)
		/// </summary>
		public string ComputerSystemName
		{
			get {return computerSystemName;}
			set {computerSystemName = value;}
		}

		/// <summary>
		/// MI Mailer ID (maxlen: 6)
		/// </summary>
		public string MailerId
		{
			get {return mailerId;}
			set {mailerId = value;}
		}

		/// <summary>
		/// MI Start Sequence Number (maxlen: 7)
		/// </summary>
		public string StartSequenceNumber
		{
			get {return startSequenceNumber;}
			set {startSequenceNumber = value;}
		}

		/// <summary>
		/// MI End Sequence Number (maxlen: 7)
		/// </summary>
		public string EndSequenceNumber
		{
			get {return endSequenceNumber;}
			set {endSequenceNumber = value;}
		}

		/// <summary>
		/// Build the message content
		/// </summary>
		/// <returns></returns>
		public string BuildContent()
		{
			// Build the body
			StringBuilder bodySBLocal = new StringBuilder();
			// Same layout as DATA_1 except the MI key names (miMailerID, startSeqNum, endSeqNum)
			// in the body.
			bodySBLocal.AppendLine(String.Format("{{shipper={0}}}", ShipperNumber));
			bodySBLocal.AppendLine("miMailerID="      + MailerId);
			bodySBLocal.AppendLine("startSeqNum="     + StartSequenceNumber);
			bodySBLocal.AppendLine("endSeqNum="       + EndSequenceNumber);
			string body = bodySBLocal.ToString();

			// Build the content
			StringBuilder msgContentSB = new StringBuilder();
			// Header is "0000", "Set" padded to 15 and the yyyyMMdd date; the header and body use
			// separate builders here.
			msgContentSB.Append("0000" + "Set".PadRight(15) + DateTime.Today.ToString("yyyyMMdd"));
			msgContentSB.Append(String.Format("{0:000000000000000}", 2048));
			// A name over 24 chars is not truncated and would shift the length field that follows.
			msgContentSB.Append(ComputerSystemName.PadRight(24));
			// Length of the body in chars, zero-padded to 8 digits.
			msgContentSB.Append(String.Format("{0:00000000}", body.Length));
			msgContentSB.Append(body);
			return msgContentSB.ToString();
		}
	}
}
