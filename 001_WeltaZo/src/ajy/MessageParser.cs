using System;
using System.IO;

namespace ajy
{
	/// <summary>
	/// Utility class for parsing message type specific messages.
	/// </summary>
	internal static class MessageParser
	{
		/// <summary>
		/// Parses the message from the specified path.
		/// </summary>
		/// <param name="path">The path to the file to be parsed.</param>
		/// <returns></returns>
		public static ane Parse(string path)
		{
			ane msg = new ane();
			
			// StreamReader detects the encoding from a byte order mark and otherwise reads UTF-8.
			using (StreamReader sr = new StreamReader(path))
			{
				string content = sr.ReadToEnd();

				// An installation configuration message stored without a header is
				// recognized by its leading section name and parsed specially.
				if (content.StartsWith("{installation}", StringComparison.InvariantCultureIgnoreCase))
				{
					// Headerless installation content gets a synthesized header and keeps the
					// whole text, section line included, as its body.
					msg.anl = "0000";
					msg.ano = "Set";
					msg.anr = "installation";
					msg.anu = content;
				}
				else
				{
					// A headed message needs at least 50 chars, else Substring throws
					// ArgumentOutOfRangeException.
					msg.anl = content.Substring(0, 4);
					// Chars 4-18 hold the padded "Set" action; chars 19-26 (the date) are skipped.
					msg.ano = content.Substring(4, 15).Trim();
					// Chars 27-41 are the 15-digit field and are kept untrimmed; chars 42-49, the
					// 8-digit body length, are skipped and not checked against the body.
					msg.anr = content.Substring(27, 15);
					msg.anu = content.Substring(50);
				}
				return msg;
			}
		}
	}
}
