namespace ajy
{
	/// <summary>
	/// Represents the Link Center Package Barcode DATA_4 (QP) V4.20 message (UPSlink)
	/// </summary>
	internal sealed class PackageBarcodeData4Record
	{
		// Length of  this record with absolute positioning of fields, only on duplicate label when alpha characters exist in address. 
		private int recordLength;

		// ASCII decimal digits; length of the data packet
		private string packetLength;	
		
		// Bytes 4-6: Positions 05-07 of the data are the ASCII characters 'VAR'.
		private string varTag;

		// Bytes 7-9: Length of Data (in ASCII decimal digits).
		private string dataLength;
		
		// Bytes 10-13: Current sequence number of the record.
		private string sequenceNumber;
		
		// Bytes 14-15: Connection terminator. Data Positions 13-14 of this data packet must be ‘\r’ ‘\n’ ('Double Alt 13' & 'Double Alt 10'). 
		private string terminator;

		// Bytes 16-18: 'SUI' for Shipping Union Information
		private string suiTag;

		// Bytes 19-20: Record length (current position to the last record.
		private string remainingLength;

		// Bytes 21-23: 'EQP' 
		private string eqpTag;
		
		/// <summary>
		/// Gets and sets the Length of  this record with absolute positioning of fields, only on duplicate label when alpha characters exist in address. 
		/// </summary>
		public int RecordLength
		{
			// Plain storage with no checks; none of the string fields below are validated against
			// their stated byte positions or lengths.
			get {return recordLength;}
			set {recordLength = value;}
		}

		/// <summary>
		/// Gets and sets the ASCII decimal digits; length of the data packet
		/// </summary>
		public string PacketLength
		{
			get {return packetLength;}
			set {packetLength = value;}
		}

		/// <summary>
		/// Gets and sets the Bytes 4-6: Positions 05-07 of the data are the ASCII characters 'VAR'.
		/// </summary>
		public string VarTag
		{
			get {return varTag;}
			set {varTag = value;}
		}
		
		/// <summary>
		/// Gets and sets the Bytes 7-9: Length of Data (in ASCII decimal digits).
		/// </summary>
		public string DataLength
		{
			get {return dataLength;}
			set {dataLength = value;}
		}

		/// <summary>
		/// Gets and sets the Bytes 10-13: Current sequence number of the record.
		/// </summary>
		public string SequenceNumber
		{
			get {return sequenceNumber;}
			set {sequenceNumber = value;}
		}
		
		/// <summary>
		/// Gets and sets the Bytes 14-15: Connection terminator. Data Positions 13-14 of this data packet must be '\r' '\n'
		/// </summary>
		public string Terminator
		{
			// The comment's required value is CR LF; nothing here enforces it.
			get {return terminator;}
			set {terminator = value;}
		}
	
		/// <summary>
		/// Gets and sets the Bytes 16-18: 'SUI' for Shipping Union Information
		/// </summary>
		public string SuiTag
		{
			get {return suiTag;}
			set {suiTag = value;}
		}
		
		/// <summary>
		/// Gets and sets the Bytes 19-20: Record length (current position to the last record.
		/// </summary>
		public string RemainingLength
		{
			get {return remainingLength;}
			set {remainingLength = value;}
		}

		/// <summary>
		/// Gets and sets the Bytes 21-23: 'EQP'
		/// </summary>
		public string EqpTag
		{
			get {return eqpTag;}
			set {eqpTag = value;}
		}

	}
}
