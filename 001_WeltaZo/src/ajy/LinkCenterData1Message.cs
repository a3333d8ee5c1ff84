using System;
using System.Text;

namespace ajy
{
	/// <summary>
	/// Link Center DATA_1 (QP)
	/// </summary>
	internal sealed class LinkCenterData1Message : anP
	{
		private string shipperNumber;
		private string computerSystemName;
		private string mailerId;
		private string startSequenceNumber;
		private string endSequenceNumber;

		/// <summary>
		/// Construct a default, but uninitialized message
		/// </summary>
		public LinkCenterData1Message()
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
		/// LWS Mailer ID (maxlen: 6)
		/// </summary>
		public string MailerId
		{
			get {return mailerId;}
			set {mailerId = value;}
		}

		/// <summary>
		/// LWS Start Sequence Number (maxlen: 7)
		/// </summary>
		public string StartSequenceNumber
		{
			get {return startSequenceNumber;}
			set {startSequenceNumber = value;}
		}

		/// <summary>
		/// LWS End Sequence Number (maxlen: 7)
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
			// The section header carries the shipper number inline, e.g. "{shipper=123456}";
			// doubled braces are literal braces in String.Format.
			bodySBLocal.AppendLine(String.Format("{{shipper={0}}}", ShipperNumber));
			// Null values append as an empty value after the equals sign rather than omitting the
			// line.
			bodySBLocal.AppendLine("lwsMailerID="    + MailerId);
			bodySBLocal.AppendLine("lwsStartSeqNum=" + StartSequenceNumber);
			bodySBLocal.AppendLine("lwsEndSeqNum="   + EndSequenceNumber);
			string body = bodySBLocal.ToString();

			// Build the content
			bodySBLocal.Clear();
			// Same 27-char header as the other Set messages: "0000", "Set" padded to 15, and the
			// yyyyMMdd date.
			bodySBLocal.Append("0000" + "Set".PadRight(15) + DateTime.Today.ToString("yyyyMMdd"));
			bodySBLocal.Append(String.Format("{0:000000000000000}", 2048));
			bodySBLocal.Append(ComputerSystemName.PadRight(24));
			// The 8-digit length covers only the body text captured above, CRLFs included.
			bodySBLocal.Append(String.Format("{0:00000000}", body.Length));
			bodySBLocal.Append(body);
			return bodySBLocal.ToString();
		}
	}
}
