using System;
using System.Text;

namespace ajy
{
	/// <summary>
	/// Represents the INSTALLATION Configuration message (UWS-398)
	/// </summary>
	internal sealed class InstallationConfigMessage : anP
	{
		/// <summary>
		/// The computer system name field
		/// </summary>
		private string computerSystemName;

		/// <summary>
		/// Gets and sets the computer system name
		/// </summary>
		public string ComputerSystemName
		{
			get {return computerSystemName;}
			set {computerSystemName = value;}
		}

		/// <summary>
		/// Build the message content
		/// </summary>
		/// <returns></returns>
		public string BuildContent()
		{
			// Build the body
			StringBuilder bodySBLocal = new StringBuilder();
			// The body is a sequence of CRLF-terminated key=value lines under an "{installation}"
			// section header.
			bodySBLocal.AppendLine("{installation}");
			bodySBLocal.AppendLine("systemVendor="			+	ame.alo);
			bodySBLocal.AppendLine("systemModel="			+	ame.all);
			bodySBLocal.AppendLine("shippingSoftwareVersion="	+	ame.akN);
			bodySBLocal.AppendLine("commSoftwareVersion="		+	aqV.arv());
			string body = bodySBLocal.ToString();

			// Build the content
			StringBuilder msgContentSB = new StringBuilder();
			// Header layout: a 4-char "0000" field, "Set" padded to 15, then today's date as 8
			// digits yyyyMMdd, giving 27 chars before the 15-digit field.
			msgContentSB.Append("0000" + "Set".PadRight(15) + DateTime.Today.ToString("yyyyMMdd"));
			// 2048 is written zero-padded to 15 digits as 000000000000002048 trimmed to width,
			// i.e. "000000000002048".
			msgContentSB.Append(String.Format("{0:000000000000000}", 2048));
			// PadRight never truncates, so a name longer than 24 chars shifts every later field; a
			// null name throws here.
			msgContentSB.Append(ComputerSystemName.PadRight(24));
			// The body length is counted in UTF-16 chars including the CRLF line ends, zero-padded
			// to 8 digits, e.g. 120 becomes "00000120".
			msgContentSB.Append(String.Format("{0:00000000}", body.Length));
			msgContentSB.Append(body);
			return msgContentSB.ToString();
		}
	}
}
