/*
 * Holds the fields read from a parsed information file as plain settable strings; the parser
 * creates it empty and then fills the reference number, message type and description.
 */
namespace ajy
{
	/// <summary>
	/// Summary description for FileParserResponse.
	/// </summary>
	internal class FileParserResponse
	{
		private string referenceNumber;
		private string messageType;
		private string description;
		private string additionalInfo;

		public FileParserResponse() { }

		/// <summary>
		/// Assigns through the properties, so each value is stored exactly as given, including
		/// null.
		/// </summary>
		public FileParserResponse(string referenceNumber, string messageType, string description)
		{
			this.ReferenceNumber = referenceNumber;
			this.MessageType = messageType;
			this.Description = description;
		}

		public string ReferenceNumber 
		{
			get { return referenceNumber; }
			set { referenceNumber = value; }
		}

		public string MessageType 
		{
			get { return messageType; }
			set { messageType = value; }
		}

		public string Description 
		{
			get { return description; }
			set { description = value; }
		}

		public string AdditionalInfo 
		{
			get { return additionalInfo; }
			set { additionalInfo = value; }
		}
	}
}
