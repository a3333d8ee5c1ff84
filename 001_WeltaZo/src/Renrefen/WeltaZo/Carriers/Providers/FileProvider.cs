using System;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using System.Text;
using Renrefen.WeltaZo.Carriers.Providers;
using System.IO;

namespace Renrefen.WeltaZo.Carriers.Providers
{
	/// <summary>
	/// Indicates that a data element can be unambiguously located in a file by its starting 
	/// position (zero-based index).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, Inherited = true)]
	internal class IndexedDataElementAttribute : Attribute
	{
		private int _start;
		private int _length;

		public IndexedDataElementAttribute(int start, int length)
		{
			this.Start = start;
			this.Length = length;
		}

		public int Start
		{
			get { return _start; }
			private set { _start = value; }
		}

		public int Length
		{
			get { return _length; }
			private set { _length = value; }
		}
	}

	/// <summary>
	/// Base object for carrier shipping provider files.
	/// </summary>
	internal abstract class FileProvider
	{
		private String _file;
		public string File
		{
			get { return _file; }
			set { _file = value; }
		}
		#region Instantiators

		protected FileProvider()
		{

		}

		#endregion

	}

	/// <summary>
	/// Static methods that read a PLD file and return its pickup info
	/// </summary>
	internal sealed class DalsalorFileReader
	{
		private static readonly int _pickupIdentifierStart;
		private static readonly int _m50001Start;
		private static readonly int _pickupIdentifierLength;
		private static readonly int _m50001Length;

		static DalsalorFileReader()
		{
			// These offsets must match the IndexedDataElement values on DalsalorPickupInfo, which are
			// not read at runtime.
			_pickupIdentifierStart = 40;
			_pickupIdentifierLength = 8;
			_m50001Start = 48;
			_m50001Length = 15;
		}

		private DalsalorFileReader() { }

		/// <summary>
		/// Reads a PLD file and returns its pickup info.
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public static DalsalorPickupInfo GetPickupInfo(string source)
		{
			if (String.IsNullOrEmpty(source))
			{
				throw new ArgumentException("Target required to get PLD pickup info");
			}

			var informationFile = new FileInfo(source);
			if (!informationFile.Exists) throw new FileNotFoundException("Missing PLD file", source);

			var reader = new DalsalorPickupInfo { File = informationFile.FullName };

			using (var dataStream = informationFile.Open(FileMode.Open, FileAccess.Read))
			{

				try
				{
					// An empty file is rejected, but a file shorter than 63 bytes is not. In that
					// case the read returns fewer bytes and the unread part of the buffer stays
					// zero.
					if (dataStream.Length == 0)
					{
						throw new InvalidDataException("Pickup info cannot be read");
					}
					var data = new byte[_pickupIdentifierLength];
					dataStream.Seek(_pickupIdentifierStart, SeekOrigin.Begin);
					// This read ends at offset 48, so the following field is normally read with no
					// extra seek.
					dataStream.Read(data, 0, data.Length);
					reader.PickupIdentifier = Encoding.ASCII.GetString(data);

					var dataM50001 = new byte[_m50001Length];
					// Read may return fewer bytes than requested, so the position is checked
					// before reading on.
					if (dataStream.Position == _m50001Start)
					{
						dataStream.Read(dataM50001, 0, dataM50001.Length);
					}
					else
					{
						dataStream.Seek(_m50001Start, SeekOrigin.Begin);
						dataStream.Read(dataM50001, 0, dataM50001.Length);
					}

					reader.M50001 = Encoding.ASCII.GetString(dataM50001);

				}
				finally
				{
					dataStream.Close();
				}

				return reader;
			}
		}
	}
	/// <summary>
	/// Pickup information read from a ".dalsalor" file.
	/// </summary>
	internal class DalsalorPickupInfo : FileProvider
	{
		private string _pickupIdentifier;
		private string _m50001;

		/// <summary>
		/// Start and Length are zero-based byte positions in the PLD file: bytes 40–47 and 48–62.
		/// </summary>
		[IndexedDataElement(40, 8)]
		public string PickupIdentifier
		{
			get { return _pickupIdentifier; }
			set { _pickupIdentifier = value; }
		}

		[IndexedDataElement(48, 15)]
		public string M50001
		{
			get { return _m50001; }
			set { _m50001 = value; }
		}
	}

}
