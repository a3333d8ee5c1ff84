using System;
using System.IO;

namespace ajy
{
	/// <summary>
	/// Parse the DALSALOR Supplied Information File
	/// </summary>
	internal sealed class DalsalorInfoFileParser
	{
		// This class is not instantiated
		private DalsalorInfoFileParser() { }
		/// <summary>
		/// Empty static constructor; the class only exposes the static Parse.
		/// </summary>
		static DalsalorInfoFileParser() { }

		/// <summary>
		/// Parses the respons from the specified path.
		/// </summary>
		/// <param name="path">The path to the file to be parsed.</param>
		/// <returns>A response object with the data in the file</returns>
		public static FileParserResponse Parse(string path)
		{
			using (StreamReader sr = new StreamReader(path))
			{
				FileParserResponse dalsalorData = new FileParserResponse();
				string fileData = sr.ReadToEnd();

				int lastDataPosition = 23;
				int chunkSize = 0;

				// Layout: 23-char reference number, CRLF, 20-char message type, CRLF, 50-char
				// description; the file must be at least 95 chars or Substring throws.
				dalsalorData.ReferenceNumber = fileData.Substring(0, 23);
				lastDataPosition = 23;
				chunkSize = 20;

				// The type therefore starts at offset 25.
				dalsalorData.MessageType = fileData.Substring(lastDataPosition + 2, chunkSize).Trim();	// Add "+ 2" to account for the CRLF
				lastDataPosition = lastDataPosition + chunkSize + 2;						// Add "2" to account for the CRLF
				chunkSize = 50;

				// The description starts at offset 23 + 20 + 2 = 45; AdditionalInfo is never
				// filled from the file.
				dalsalorData.Description = fileData.Substring(lastDataPosition, chunkSize).Trim();

				return dalsalorData;
			}
		}
	}
}
