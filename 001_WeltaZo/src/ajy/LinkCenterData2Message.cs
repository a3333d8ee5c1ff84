using System;
using System.Text;

namespace ajy
{
	/// <summary>
	/// Link Center DATA_2 (QP)
	/// </summary>
	internal sealed class LinkCenterData2Message : anP
	{
		private string shipperNumber;
		private string computerSystemName;
		private string adTrayStartSequenceNumber;
		private string adTrayEndSequenceNumber;

		/// <summary>
		/// Construct a default, but uninitialized message
		/// </summary>
		public LinkCenterData2Message()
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
		/// Advertising tray start sequence number (optional)
		/// </summary>
		public string AdTrayStartSequenceNumber
		{
			get {return adTrayStartSequenceNumber;}
			set {adTrayStartSequenceNumber = value;}
		}

		/// <summary>
		/// Advertising tray end sequence number (optional)
		/// </summary>
		public string AdTrayEndSequenceNumber
		{
			get {return adTrayEndSequenceNumber;}
			set {adTrayEndSequenceNumber = value;}
		}

		/// <summary>
		/// Build the message content
		/// </summary>
		/// <returns></returns>
		public string BuildContent()
		{
			// Unlike the other messages this has no Set header or key=value body: just "0000", the
			// 24-char name and optionally two 16 digits of sequence numbers.
			StringBuilder msgContentSB = new StringBuilder();
			msgContentSB.Append("0000");
			msgContentSB.Append(ComputerSystemName.PadRight(24));
			// Both sequence numbers must be present to be written; if either is null or empty both
			// are omitted, giving a 28-char message.
			if (!String.IsNullOrEmpty(this.AdTrayStartSequenceNumber) && !String.IsNullOrEmpty(this.AdTrayEndSequenceNumber))
			{			
				// Left-padded with zeros to 8, e.g. "42" becomes "00000042"; longer values are not
				// truncated.
				msgContentSB.Append(this.AdTrayStartSequenceNumber.PadLeft(8, '0'));
				msgContentSB.Append(this.AdTrayEndSequenceNumber.PadLeft(8, '0'));
			}
			return msgContentSB.ToString();
		}
	}
}
