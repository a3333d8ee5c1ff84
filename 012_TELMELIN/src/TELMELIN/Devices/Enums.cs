using System.CodeDom.Compiler;
using System;
using System.Xml.Serialization;

namespace TELMELIN.Devices
{
	[Serializable]
	[Flags]
	[GeneratedCode("xsd", "4.6.1055.0")]
	[XmlType(Namespace = "http://renriren.com/WebServices/QubeVu")]
	public enum BCTypeEnum
	{
		None = 1,
		EAN13 = 2,
		CODE128 = 4,
		CODE39 = 8,
		CODE93 = 0x10,
		EAN8 = 0x20,
		UPCE = 0x40,
		UPCX = 0x80,
		INT25 = 0x100,
		CODABAR = 0x200,
		PATCHCODE = 0x400,
		QRCODE = 0x800,
		DATAMATRIX = 0x1000,
		PDF417 = 0x2000
	}

	[Serializable]
	[Flags]
	[GeneratedCode("xsd", "4.6.1055.0")]
	[XmlType(Namespace = "http://renriren.com/WebServices/QubeVu")]
	public enum ItemTypeEnum
	{
		[XmlEnum("")]
		Item = 1,
		None = 2,
		Flat = 4,
		Parcel = 8,
		All = 16
	}
	public enum ReadStatus
	{
		OK,
		ERROR,
		DEVICE_NOT_SUPPORTED
	}
}
